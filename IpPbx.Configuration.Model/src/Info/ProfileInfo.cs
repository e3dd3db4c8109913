// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>The location and profiles assigned to one user.</summary>
    public class ProfileInfo
    {
        public int UserId { get; set; }
        public int LocationId { get; set; }
        public int CallRightsId { get; set; }
        public int FeatureId { get; set; }
        public int AdminProfileId { get; set; }
    }
}
