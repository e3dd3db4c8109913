// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using IpPbx.Cloud.RegistrationApi.Model;

namespace IpPbx.Configuration.Model.Info
{
    /// <summary>A trunk, its trunk group and the kind of trunk group.</summary>
    public class TrunkInfo
    {
        public int TrunkId { get; set; }
        public string Name { get; set; }
        public int TrunkGroupId { get; set; }
        public int LocationId { get; set; }
        public PortBundleType TrunkType { get; set; }
    }
}
