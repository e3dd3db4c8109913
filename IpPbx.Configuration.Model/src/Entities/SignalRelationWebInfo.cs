// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>A signal relation (who is signalled calls of whom) as the web administration lists it.</summary>
    public class SignalRelationWebInfo
    {
        public int SigRelID { get; set; }
        public int? UserId { get; set; }
        public int? GroupId { get; set; }
        public byte Type { get; set; }
        public int? SignalToUserId { get; set; }
        public int? SignalToGroupId { get; set; }
        public int SignalToSiteId { get; set; }
        public int SiteId { get; set; }
        public string GlobalID { get; set; }
        public string FromUserName { get; set; }
        public string FromGroupsName { get; set; }
        public string ToUserName { get; set; }
        public string ToGroupsName { get; set; }
    }
}
