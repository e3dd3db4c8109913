// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model
{
    /// <summary>A member of a group as the web administration lists it.</summary>
    public class GroupMemberWebInfo
    {
        public int GroupID { get; set; }
        public int UserID { get; set; }
        public string Username { get; set; }
        public int Position { get; set; }
    }
}
