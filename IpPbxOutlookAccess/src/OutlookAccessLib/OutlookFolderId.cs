/*
 * An immutable pair of entry ID and store ID strings, set only by the constructor.
 */
namespace OutlookAccessLib
{
    public class OutlookFolderId
    {
        public string EntryId { get; }
        public string StoreId { get; }

        public OutlookFolderId( string entryId, string storeId )
        {
            EntryId = entryId;
            StoreId = storeId;
        }
    }
}
