// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    public class PhonebookEntry
    {
        public int PhonebookId { get; set; }

        public int SiteId { get; set; }

        public string Name { get; set; }

        public string DialNumber { get; set; }

        /// <summary>The number as it is shown; DialNumber is the one dialled.</summary>
        public string DisplayNumber { get; set; }

        public string Description { get; set; }

        /// <summary>The entry's reference id; RemovedGlobalPhonebookEntryReferenceIds of a phonebook update name these.</summary>
        public long EntryReference { get; set; }

        public bool Hide { get; set; }
    }
}
