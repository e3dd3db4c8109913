// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>A user's identity and the profiles and location assigned to it.</summary>
    public class UserInfo
    {
        public int UserId { get; set; }
        public string Name { get; set; }
        public string ShortName { get; set; }
        public int LocationId { get; set; }
        public int CallAccessProfileId { get; set; }
        public int FeatureProfileId { get; set; }
        public int AdminProfileId { get; set; }
    }
}
