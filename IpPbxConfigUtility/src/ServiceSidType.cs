namespace IpPbxConfigUtility
{
    /// <summary>
    /// Type of the per-service SID of a service (SERVICE_SID_TYPE_*).
    /// </summary>
    public enum ServiceSidType
    {
        /// <summary>
        /// SERVICE_SID_TYPE_NONE: the service has no service SID.
        /// </summary>
        None = 0,

        /// <summary>
        /// SERVICE_SID_TYPE_UNRESTRICTED: the service SID is added to the process token.
        /// </summary>
        Unrestricted = 1,

        /// <summary>
        /// The Windows SDK name of <see cref="Unrestricted"/>.
        /// </summary>
        SERVICE_SID_TYPE_UNRESTRICTED = Unrestricted,

        /// <summary>
        /// SERVICE_SID_TYPE_RESTRICTED: like unrestricted, with a write-restricted token.
        /// </summary>
        Restricted = 3
    }
}
