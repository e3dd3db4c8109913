// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
namespace IpPbx.Configuration.Model.Parameters
{
    /// <summary>
    /// The desktop client's settings an administrator sets for users: each set value is written, a
    /// null one is left as it is (and reads back as null when the user has none).
    /// </summary>
    public class ClientSettingParameters
    {
        public bool? AlwaysOnTop { get; set; }
        public bool? MinimizeToTrayIcon { get; set; }
        public bool? MinimizeWhenInactive { get; set; }
        public bool? AppSharingEnabled { get; set; }
        public bool? CallNotificationInTray { get; set; }
        public bool? CallNotificationInTrayN { get; set; }
        public bool? PopUpOnIncomingCall { get; set; }
        public bool? PopUpWhenActive { get; set; }
        public bool? TransferViaHookOn { get; set; }
        public bool? IsSecondCallEnabled { get; set; }
        public bool? IsOwnNumberSuppressed { get; set; }
    }
}
