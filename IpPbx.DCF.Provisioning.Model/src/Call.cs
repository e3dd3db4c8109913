/*
 * Holds one call of a user in the provisioning model, with enums for its direction, type and
 * outcome; several enum members are second names for the same value, so either name stores and
 * compares as one number.
 */
using System;
using IpPbx.DCF.Provisioning.Model.DataAnnotations;

namespace IpPbx.DCF.Provisioning.Model
{
    public class Call
    {
        public int CallId { get; set; }

        public int UserId { get; set; }

        public string CallingNumber { get; set; }

        public string CallingName { get; set; }

        public DateTime StartTime { get; set; }

        public TimeSpan? Duration { get; set; }

        public DateTime? ViewedAt { get; set; }

        public string ViewedBy { get; set; }

        public string CalledNumber { get; set; }

        public string CalledName { get; set; }

        public string ConnectedNumber { get; set; }

        public string ConnectedName { get; set; }

        public CallDirection Direction { get; set; }

        public CallType Type { get; set; }

        public CallState State { get; set; }
    }

    public enum CallDirection
    {
        Unknown = 0,
        Incoming = 1,
        Outgoing = 2,
        /// <summary>
        /// Inbound and Outbound equal Incoming and Outgoing, so values 1 and 2 read back under
        /// either name.
        /// </summary>
        Inbound = Incoming,
        Outbound = Outgoing
    }

    public enum CallType
    {
        Unknown = 0,

        Voice = 1,

        VoiceToGroup = 2,

        Fax = 3
    }

    public enum CallState
    {
        Accepted = 0,
        NotAccepted = 1,
        Forwarded = 2,
        Busy = 3,
        Failed = 4,
        ForwardedToVoicemail = 5,
        Unknown = 6,
        /// <summary>
        /// Connected is 0 like Accepted; the members below are numbered from 7 because Unknown
        /// already holds 6.
        /// </summary>
        Connected = Accepted,
        // states of the REST call lists (RenviLix's provisioning service)
        Cancelled = 7,
        Rejected = 8,
        Ringing = 9
    }
}
