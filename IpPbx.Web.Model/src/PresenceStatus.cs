// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Client.View, IpPbx.Client.ClMgr).
namespace IpPbx.Web.Model
{
    public enum PresenceStatus
    {
        /// <summary>The user has no presence of the PBX (e.g. an external contact).</summary>
        NoneIpPbxPresence = 0,
        Offline,
        Available,
        Speaking,
        Busy,
        Away,
        DoNotDisturb,

        /// <summary>The user's presence is not known or may not be shown to the asking user.</summary>
        Unavailable
    }
}
