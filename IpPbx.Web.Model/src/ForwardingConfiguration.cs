// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System.Collections.Generic;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// The call forwardings of a user: unconditional, on no reply and on busy, plus parallel calls.
    /// </summary>
    public class ForwardingConfiguration
    {
        public Forwarding Unconditional { get; set; }

        public Forwarding NoReply { get; set; }

        public Forwarding Busy { get; set; }

        public bool? IsParallelCallsEnabled { get; set; }

        public ICollection<string> ParallelNumbers { get; set; }

        public string AnnouncementFilename { get; set; }

        public int? MaxRecordLengthForVoiceMail { get; set; }
    }
}
