// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
using System.Collections.Generic;

namespace IpPbx.Web.Model
{
    /// <summary>The presence of one employee (siteId/employeeId as in employees/{siteId}/{employeeId}).</summary>
    public class EmployeePresence
    {
        public int EmployeeId { get; set; }

        public int SiteId { get; set; }

        public Presence Presence { get; set; }
    }

    /// <summary>
    /// The presences changed since a client timestamp (employees/presence?clientTimestamp=), with the
    /// same protocol as the Phonebook: pass the returned timestamp back; a changed ServerProcessRef
    /// tells the client to load the list again from timestamp 0.
    /// </summary>
    public class EmployeePresenceList
    {
        public long ServerProcessRef { get; set; }

        public long Timstamp { get; set; }

        public List<EmployeePresence> EmployeePresences { get; set; }
    }
}
