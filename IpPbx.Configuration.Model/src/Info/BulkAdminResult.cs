// The configuration store model (IpPbx.Configuration.Model), written from its callers (RenviLix).
using System.Collections.Generic;

namespace IpPbx.Configuration.Model.Info
{
    /// <summary>The outcome of an administration applied to several users: one entry per user (a user may appear twice).</summary>
    public class BulkAdminResult
    {
        public List<SingleBulkAdminResult> ResultList { get; set; } = new List<SingleBulkAdminResult>();
    }

    public class SingleBulkAdminResult
    {
        public int UserId { get; set; }

        public bool Succeeded { get; set; }

        /// <summary>Why it failed; empty when it succeeded.</summary>
        public string Message { get; set; }
    }
}
