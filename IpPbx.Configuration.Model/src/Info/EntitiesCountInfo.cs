// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>How many users and groups are configured and how many users are logged on.</summary>
    public class EntitiesCountInfo
    {
        public int UsersCount { get; set; }
        public int UsersLoggedOnCount { get; set; }
        public int GroupsCount { get; set; }
    }
}
