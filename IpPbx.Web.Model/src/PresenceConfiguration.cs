// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// What the user sets about his presence: away, do not disturb, an appointment, and which
    /// kinds of device log him in.
    /// </summary>
    public class PresenceConfiguration
    {
        public bool IsAway { get; set; }

        public string AwayText { get; set; }

        public bool DoNotDisturb { get; set; }

        public DateTime? Expiration { get; set; }

        public string AppointmentText { get; set; }

        public DateTime? AppointmentExpiration { get; set; }

        public LoginDeviceType LoginDeviceType { get; set; }
    }
}
