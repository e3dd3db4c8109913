namespace IpPbx.Configuration.Model
{
    /// <summary>
    /// An entry in the free number pool: a public number not yet mapped, kept for one range.
    /// </summary>
    public class FreePublicNumber
    {
        /// <summary>Public Number as generated from the configured ranges and mapping</summary>
        public string Number { get; set; }

        /// <summary>Number space which this port belongs to</summary>
        public int PortNumberRangeID { get; set; }
    }
}
