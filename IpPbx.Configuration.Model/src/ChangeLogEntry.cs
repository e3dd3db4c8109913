// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using System;

namespace IpPbx.Configuration.Model
{
    /// <summary>One row of the configuration change log: who changed what, when, from which value to which.</summary>
    public class ChangeLogEntry
    {
        public int ChangeLogId { get; set; }
        public DateTime Date { get; set; }

        /// <summary>Name of the user who made the change.</summary>
        public string User { get; set; }

        /// <summary>Kind of change (values of the change log's kind list).</summary>
        public int Kind { get; set; }

        public int ItemId { get; set; }
        public string ItemName { get; set; }
        public string ItemAttributeName { get; set; }
        public string OldValue { get; set; }
        public string NewValue { get; set; }
    }
}
