namespace OutlookAccessLib
{
    /// <summary>
    /// Defines methods and properites for a phone number list
    /// </summary>
    public interface IPhoneNumList
    {
        #region properies
        /// <summary>
        /// Callers should check this before FindEntry, since lookups run against the loaded lists.
        /// </summary>
        bool ListsLoaded { get; }
        #endregion

        #region methods
        /// <summary>
        /// Either list can be skipped; when both flags are false, nothing is searched.
        /// </summary>
        bool FindEntry(string phoneNum, bool exactMatch, bool bSearchInPrivateList, bool bSearchInGlobalList, out ContactWrapperExtract extract);
        #endregion
    }
}
