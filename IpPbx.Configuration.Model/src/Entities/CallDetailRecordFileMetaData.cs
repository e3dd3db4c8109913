// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
using System;

namespace IpPbx.Configuration.Model.Entities
{
    /// <summary>State of the call detail record file output: last rotation and last file id.</summary>
    public class CallDetailRecordFileMetaData
    {
        public int Id { get; set; }
        public DateTime? CdrFileRotationLastWrite { get; set; }
        public DateTime? CdrFileRotationPostfix { get; set; }
        public int? LastCdrFileId { get; set; }
    }
}
