namespace IpPbx.Client.Plugin.Outlook.RegistrySettings
{
    /// <summary>
    /// A contact folder chosen on the name resolution page: the folder's and its store's IDs plus the name shown
    /// for it.
    /// </summary>
    public class OutlookFolderIdPack
    {
        public string EntryId { get; }
        public string StoreId { get; }
        public string Name { get; }

        public OutlookFolderIdPack(string entryId, string storeId, string name)
        {
            EntryId = entryId;
            StoreId = storeId;
            Name = name;
        }
    }

    /// <summary>
    /// What an option lookup found: nothing stored, a stored value that says no, or a stored value that says yes.
    /// </summary>
    public enum OptionSearchResult
    {
        NotFound = 0,
        ClearedValue = 1,
        SetValue = 2
    }
}
