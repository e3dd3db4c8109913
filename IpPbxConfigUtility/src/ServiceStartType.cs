namespace IpPbxConfigUtility
{
    /// <summary>
    /// Start type of a service, with the values of the service control manager (SERVICE_*_START).
    /// </summary>
    public enum ServiceStartType : uint
    {
        /// <summary>
        /// SERVICE_AUTO_START: started by the service control manager at system start.
        /// </summary>
        Automatic = 2,

        /// <summary>
        /// SERVICE_DEMAND_START: started on request.
        /// </summary>
        ServiceDemandStart = 3,

        /// <summary>
        /// SERVICE_DISABLED: cannot be started.
        /// </summary>
        ServiceDisabled = 4
    }
}
