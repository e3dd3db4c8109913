// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Model.Parameters
{
    /// <summary>New settings of a desk phone.</summary>
    public class UpdateDcfDeviceParameters
    {
        public bool FirmwareUpdateEnabled { get; set; }
        public DcfKeyModule? KeyModule { get; set; }
        public int ConfiguredKeyModules { get; set; }
    }
}
