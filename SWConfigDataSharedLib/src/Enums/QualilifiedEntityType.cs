namespace SWConfigDataSharedLib.Enums
{
    /// <summary>
    /// Kind of entity a stored reference (for example a favorite's IpPbxEntityType column) points at.
    /// 0 is no entity: a favorite that holds only a number keeps the default and maps to no employee.
    /// </summary>
    public enum QualilifiedEntityType
    {
        /// <summary>A user of the PBX.</summary>
        EntityUser = 1,
    }
}
