// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
using System;

namespace IpPbx.Web.Model
{
    /// <summary>A file of the server's trace folder (instance/tracefolder).</summary>
    public class TraceFileInfo
    {
        public string Name { get; set; }

        public string Extension { get; set; }

        public DateTime CreationTimeUtc { get; set; }

        public DateTime LastWriteTimeUtc { get; set; }

        public long Length { get; set; }
    }
}
