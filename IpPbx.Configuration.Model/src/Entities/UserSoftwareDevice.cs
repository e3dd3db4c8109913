// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>A software client (e.g. a mobile app) a user has connected, by its device id.</summary>
    public class UserSoftwareDevice
    {
        public int UserId { get; set; }
        public string DeviceId { get; set; }

        /// <summary>Secret shared with the device for push notifications.</summary>
        public string SharedSecretePushNotification { get; set; }
    }
}
