namespace LanvaNex.Datamanager.Location
{
    /// <summary>
    /// The part of a location that a reseller (MSP) may change; handed to
    /// DMLocation.SetResellerLocationEntry by ILocationEnum.updateResellerLocationEntry.
    /// </summary>
    public class ResellerLocationEntry
    {
        /// <summary>ID of the location to change.</summary>
        public int LocationID { get; set; }

        /// <summary>The public access prefixes the location is to have; null leaves them as they are.</summary>
        public string[] PublicAccessPrefixes { get; set; }
    }
}
