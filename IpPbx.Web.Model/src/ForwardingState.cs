// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    public enum ForwardingState
    {
        Disabled = 0,

        /// <summary>Forwarded to the forwarding's number.</summary>
        Enabled,

        /// <summary>Forwarded to the voicemail.</summary>
        ToVoiceMail,

        /// <summary>Forwarded to the forwarding's number (RenviLix's name for Enabled).</summary>
        Number = Enabled,

        /// <summary>Forwarded to the voicemail (RenviLix's name for ToVoiceMail).</summary>
        VoiceMail = ToVoiceMail
    }
}
