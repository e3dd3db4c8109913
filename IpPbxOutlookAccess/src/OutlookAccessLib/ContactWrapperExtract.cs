/*
 * Holds a read-only copy of a matched contact's ids, store and name, created by FindNumber and set
 * once in the constructor.
 */
namespace OutlookAccessLib
{
    public class ContactWrapperExtract
    {
        public string EntryId
        {
            get;
        }

        public string OutlookEntryId
        {
            get;
        }

        public string StoreId
        {
            get;
        }

        public string Name
        {
            get;
        }

        public ContactWrapperExtract(string entryId, string outlookEntryId, string storeId, string name)
        {
            this.EntryId = entryId;
            this.OutlookEntryId = outlookEntryId;
            this.StoreId = storeId;
            this.Name = name;
        }
    }
}
