namespace ConfigurationTasks
{
    /// <summary>
    /// Names of the task parameters that several tasks read: global parameters of the configuration file, the
    /// ones the configuration program adds (OEM) and those given with /cp.
    /// </summary>
    public static class ParameterName
    {
        public const string OEM = "OEM";
        public const string IpPbxServerName = "IpPbxServerName";
        public const string ContainerAdminUserName = "ContainerAdminUserName";
        public const string ContainerAdminUserPassword = "ContainerAdminUserPassword";
        public const string DeleteCdrsUserName = "DeleteCdrsUserName";
        public const string DeleteCdrsPassword = "DeleteCdrsPassword";
        public const string UseNewIMService = "UseNewIMService";
    }
}
