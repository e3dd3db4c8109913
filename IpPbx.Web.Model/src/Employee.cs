// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System.Collections.Generic;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// An entry of the PBX directory (employees/{siteId}/{employeeId}).
    /// </summary>
    public class Employee
    {
        public int EmployeeId { get; set; }

        /// <summary>
        /// Identifies one server in a set of linked installations.
        /// </summary>
        public int SiteId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The number the employee was found or called by.
        /// </summary>
        public string Number { get; set; }

        /// <summary>
        /// Every phone number and e-mail address of the employee.
        /// </summary>
        public ICollection<EmployeeNumber> AllEmployeeNumbers { get; set; } = new List<EmployeeNumber>();

        /// <summary>
        /// The employee's presence as the asking user may see it.
        /// </summary>
        public Presence Presence { get; set; }
    }
}
