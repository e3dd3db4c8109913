namespace IpPbxConfig
{
    /// <summary>
    /// The exit codes of the program: 0 on success, else what went wrong.
    /// </summary>
    public enum ExitCode
    {
        Success = 0,
        Exception = 1,
        InvalidConfigurationFile = 2,
        InvalidParameter = 3,
        MissingAdminRights = 4,
        UserCancel = 5
    }
}
