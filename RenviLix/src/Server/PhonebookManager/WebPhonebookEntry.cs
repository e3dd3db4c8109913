/*
 * Holds one phonebook entry for web search, pairing an employee record with a list of telephone
 * strings. It decides whether the entry has callable numbers and whether it matches a search text.
 */
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbx.Web.Model;
using SWConfigDataSharedLib.Exceptions;
using IpPbx.Configuration.Controller;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RenviLix.Server.PhonebookManager
{
    class WebPhonebookEntry
    {
        public QualilifiedEntityID UserEntitiy { get; set; }
        public Employee Employee { get; set; }
        public List<string> Telephone { get; set; }

        /// <summary>
        /// The nested objects are created up front so IsEmpty and the Telephone loop in Match work
        /// on a new entry without null checks.
        /// </summary>
        public WebPhonebookEntry()
        {
            Employee = new Employee();
            Employee.Presence = new Presence();
            Employee.AllEmployeeNumbers = new List<EmployeeNumber>();
            Telephone = new List<string>();
        }

        /// <summary>
        /// Only Telephone and Mobile number types count; an entry holding only other types is
        /// treated as empty.
        /// </summary>
        internal bool IsEmpty()
        {
            return !Employee.AllEmployeeNumbers.Any(x => x.NumberType == EmployeeNumberType.Telephone || x.NumberType == EmployeeNumberType.Mobile);
        }

        public bool Match(string search)
        {
            // Searches shorter than three characters never match; a search of three or more
            // whitespace characters passes this check and then matches every entry.
            if (search.Length < 3)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(search))
            {
                return true;
            }
            if(Employee.Name.IndexOf(search, StringComparison.InvariantCultureIgnoreCase) >= 0)
            {
                return true;
            }
            foreach (string tel in Telephone)
            {
                if(tel.IndexOf(search, StringComparison.InvariantCultureIgnoreCase) >= 0)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
