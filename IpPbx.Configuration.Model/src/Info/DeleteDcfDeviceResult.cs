// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Model.Info
{
    /// <summary>Outcome of deleting a desk phone: the removed device and the SIP credentials removed with it (null if none).</summary>
    public class DeleteDcfDeviceResult
    {
        public bool SuccessDelete { get; set; }
        public UserDcfDevice RemovedUserDcfDevice { get; set; }
        public SipCredentials RemovedSipCredentials { get; set; }
    }
}
