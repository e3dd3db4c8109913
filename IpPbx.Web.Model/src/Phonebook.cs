// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System.Collections.Generic;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// The global phonebook, or its changes since a client timestamp (phonebook/?clientTimestamp=).
    /// A changed ServerProcessRef tells the client to load it again from timestamp 0.
    /// </summary>
    public class Phonebook
    {
        public long ServerProcessRef { get; set; }

        public long Timstamp { get; set; }

        public List<PhonebookEntry> GlobalPhonebookEntries { get; set; }

        public List<long> RemovedGlobalPhonebookEntryReferenceIds { get; set; }
    }
}
