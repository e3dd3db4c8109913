using System;


namespace IpPbxCDSSharedServiceLib.Interfaces.PresMgr
{
    /// <summary>
    /// Type of a registerless publication
    /// </summary>
    public enum ERegLessPublicationType
    {
        /// <summary>
        /// The numbers are explicit, so values already sent or stored keep their meaning if members
        /// are reordered.
        /// </summary>
        None = 0,
        LoggedIn = 1,
        Speaking = 2,
        /// <summary>A plain publication (no registerless device) of the presence manager itself.</summary>
        Unknown = 3
    }
}
