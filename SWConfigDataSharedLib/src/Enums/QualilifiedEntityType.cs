namespace SWConfigDataSharedLib.Enums
{
    /// <summary>
    /// Kind of entity a stored reference (for example a favorite's IpPbxEntityType column) points at.
    /// </summary>
    public enum QualilifiedEntityType
    {
        /// <summary>A user of the PBX.</summary>
        EntityUser = 0,
    }
}
