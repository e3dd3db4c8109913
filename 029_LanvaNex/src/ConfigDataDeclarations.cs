namespace LanvaNex
{
    namespace Datamanager
    {
        public enum ServerType
        {
            /// <summary>
            /// Values are numeric and may be stored, so a new server type goes at the end rather
            /// than shifting existing numbers.
            /// </summary>
            Enterprise = 0,
            Hosted = 1,
            Cloud = 2,
            CloudLicensed = 3
        };
    }

    namespace File
    {
    /// <summary>
    /// Handlers receive the manager that raised the change together with its event arguments.
    /// </summary>
    public delegate void OnProfileChanged(ProviderProfileManager sender, ProfileChangedEventArgs args);
    }
}
