// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model.Info
{
    /// <summary>A user whose phones are controlled through uaCSTA (view UserUaCstaView).</summary>
    public class UserEntryUaCsta
    {
        public int UserID { get; set; }
        public string Name { get; set; }
        public bool Locked { get; set; }
        public int FeatureProfileID { get; set; }

        /// <summary>The user's current login id; filled by the server, not stored.</summary>
        public int LoginId { get; set; }
    }
}
