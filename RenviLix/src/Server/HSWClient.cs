namespace RenviLix.Server
{
    /// <summary>
    /// A store that registered at this licensing and reporting server (a row of the reporting
    /// database's Client table). Its Status column holds one of these values; the registration
    /// facade tests the same numbers.
    /// </summary>
    public static class HSWClient
    {
        public enum StatusValue : short
        {
            /// <summary>Registered and verified: access is granted without a new check.</summary>
            Registered = 0,

            /// <summary>Deactivated by the reporting administrator: registration is refused.</summary>
            Deactivated = 3
        }
    }
}
