/*
 * One directory phone book entry: a name, a primary internal and public number, and lists of
 * further numbers of each kind that the cache appends to.
 */
using System.Collections.Generic;
using IpPbx.Configuration.Controller.Model;

namespace RenviLix.Server.LdapPhonebookSync
{
    public class LdapPhonebookEntry
    {
        public LdapPhonebookEntry()
        {
            OtherIpPhone = new List<string>();
            OtherTelephone = new List<string>();
        }

        public string Name { get; set; }

        public string IpPhone { get; set; }

        public string TelephoneNumber { get; set; }

        public List<string> OtherIpPhone { get; set; }

        public List<string> OtherTelephone { get; set; }

        /// <summary>
        /// Keeps Name and the list objects, so the cache refills the same entry.
        /// </summary>
        public void ClearNumbers()
        {
            IpPhone = string.Empty;
            TelephoneNumber = string.Empty;
            OtherIpPhone.Clear();
            OtherTelephone.Clear();
        }
    }
}
