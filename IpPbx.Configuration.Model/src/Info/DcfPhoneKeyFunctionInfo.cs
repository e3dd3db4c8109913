// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Model.Info
{
    /// <summary>A function a desk phone's key can have, with its label and description in a culture.</summary>
    public class DcfPhoneKeyFunctionInfo
    {
        public PhoneKeyFunction Function { get; set; }
        public string Culture { get; set; }
        public string DefaultLabel { get; set; }
        public string Description { get; set; }
    }
}
