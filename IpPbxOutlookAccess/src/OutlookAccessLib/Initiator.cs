using Microsoft.Office.Interop.Outlook;

namespace OutlookAccessLib
{
    /// <summary>
    /// Where the e-mail client keeps a folder.
    /// </summary>
    public static class Initiator
    {
        /// <summary>
        /// A folder is a network data folder when its store lives on the mail server (an Exchange mailbox or
        /// public folder) rather than in a local data file.
        /// </summary>
        public static bool IsNetworkDataFolder(MAPIFolder folder)
        {
            Store store = folder?.Store;
            return store != null && store.ExchangeStoreType != OlExchangeStoreType.olNotExchange;
        }
    }
}
