// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// One entry of the user's call journal (user/{userId}/calls). Times are UTC.
    /// </summary>
    public class Call
    {
        public int CallId { get; set; }

        public int UserId { get; set; }

        public CallType Type { get; set; }

        public CallDirection Direction { get; set; }

        public CallState State { get; set; }

        public string CallingName { get; set; }

        public string CallingNumber { get; set; }

        public string CalledName { get; set; }

        public string CalledNumber { get; set; }

        public string ConnectedName { get; set; }

        public string ConnectedNumber { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime? EndTime { get; set; }

        public bool Viewed { get; set; }

        /// <summary>
        /// Who marked the call as viewed; empty while nobody has.
        /// </summary>
        public string ViewedBy { get; set; }

        public DateTime? ViewedAt { get; set; }
    }

    public enum CallType
    {
        PhoneCall = 0
    }

    public enum CallDirection
    {
        Incoming = 0,
        Outgoing,
        MissedCall
    }

    public enum CallState
    {
        Incoming = 0,
        Outgoing,
        Connected,
        Cancelled,
        Rejected,
        NotAnswered,
        Forwarded,
        ForwardedToVoicemail
    }
}
