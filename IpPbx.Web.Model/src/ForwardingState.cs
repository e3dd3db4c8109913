// The per-user REST API model (IpPbx.Web.Model), written from its callers (028, 018) and the
// REST contracts of 011 (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    public enum ForwardingState
    {
        Disabled = 0,

        /// <summary>Forwarded to the forwarding's number.</summary>
        Enabled,

        /// <summary>Forwarded to the voicemail.</summary>
        ToVoiceMail,

        /// <summary>Forwarded to the forwarding's number (011's name for Enabled).</summary>
        Number = Enabled,

        /// <summary>Forwarded to the voicemail (011's name for ToVoiceMail).</summary>
        VoiceMail = ToVoiceMail
    }
}
