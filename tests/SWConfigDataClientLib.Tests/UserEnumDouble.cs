/*
 * Implements the user enumeration contract in memory for hosted client tests. Users live in a
 * static dictionary keyed by user id, which tests seed directly. The internal-name filter returns
 * copies of matching users, updateEnum applies deletions, gives new entries ids and stores
 * everything, and updateEntry stores a single entry. Every entry handed back goes through Bind,
 * which copies it and gives it a fresh row id, so the client always sees bound entries. Received
 * calls are recorded in static lists because the host creates instances itself, and the remaining
 * contract members throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using IpPbx.Configuration.Model.Info;
using IpPbx.Web.Model;
using LanvaNex.Datamanager;
using RenviLix.Transport;
using RenviLix.Transport.Users;
using RenviLix.WebServices.Interfaces;
using SWConfigDataSharedLib.Exceptions;
using Feature = SWConfigDataSharedLib.Config.Feature;

namespace SWConfigDataClientLib.Tests
{
    /// <summary>
    /// Stands in for the store's user enumeration (RenviLix's CUserEnumImpl needs SQL Server): users kept in
    /// memory, the filter and the writes the client library calls, each recorded. Named as the
    /// implementation ConfigDataStoreService hosts, so that its address is the one ConfigDataStoreService gives.
    /// </summary>
    public class CUserEnumImpl : IUserEnum
    {
        /// <summary>
        /// Keyed by m_UserID; the values are the entries as last sent or seeded, never the bound
        /// copies that are handed out.
        /// </summary>
        internal static readonly Dictionary<int, TUserEnum.TUserEntry> Users = new Dictionary<int, TUserEnum.TUserEntry>();
        /// <summary>
        /// Holds the received objects themselves, so new entries recorded here also show the ids
        /// assigned after recording, while their row id stays empty.
        /// </summary>
        internal static readonly List<TUserEnum> ReceivedEnums = new List<TUserEnum>();
        /// <summary>
        /// Each single-entry write, together with its validateAndSave flag.
        /// </summary>
        internal static readonly List<Tuple<TUserEnum.TUserEntry, bool>> ReceivedEntries = new List<Tuple<TUserEnum.TUserEntry, bool>>();
        /// <summary>
        /// Holds the last filter text, even when that call throws.
        /// </summary>
        internal static string LastFilter;
        /// <summary>
        /// The next id for an entry that arrives without a row id; ResetUsers sets it back to 100.
        /// </summary>
        internal static int NextUserID = 100;

        /// <summary>
        /// The row id, paging and ordering arguments are ignored. Matching is exact, case-sensitive
        /// equality on m_ShortName, and no match yields an empty array rather than null.
        /// </summary>
        public TUserEnum getEnumByInternalNameFilter(Guid aRowId, int firstRow, int maxRows, string szInternalName, TOrderBy[] orderByList)
        {
            LastFilter = szInternalName;
            // The filter text broken makes the call fail, which lets the client tests see how a
            // service exception arrives.
            if (szInternalName == "broken")
            {
                // as the store reports a failure: the exception's type and message as the fault's detail
                throw new FaultException<TException>(SSoapException.CreateTException(new SConfigException("no such user list")));
            }
            // Each match is returned as a Bind copy, so client changes never touch the stored
            // entry and every fetch gives new row ids.
            return new TUserEnum { UsersEntries = Users.Values.Where(u => u.m_ShortName == szInternalName).Select(Bind).ToArray(), UsersDeletedEntries = new TUserEnum.TUserEntry[0] };
        }

        /// <summary>
        /// The order of steps matters: deletions first, then ids for new entries, then storing by
        /// id, so an entry deleted and sent again in the same call stays stored. Example: with
        /// NextUserID at 100, an enumeration holding user 7 and one new entry leaves keys 7 and
        /// 100, with the counter at 101.
        /// </summary>
        public void updateEnum(ref TUserEnum tEnum)
        {
            // The record is made before any change but holds the same object, so the id
            // assignments below also show in it.
            ReceivedEnums.Add(tEnum);
            foreach (TUserEnum.TUserEntry deleted in tEnum.UsersDeletedEntries)
            {
                // Removing an id that is not present does nothing.
                Users.Remove(deleted.m_UserID);
            }
            // An empty row id marks an entry the client created; fetched entries carry the row id
            // that Bind gave them.
            foreach (TUserEnum.TUserEntry entry in tEnum.UsersEntries.Where(e => e.m_DataRowId == Guid.Empty))
            {
                // Post-increment: the first new entry gets the current value, and several new
                // entries get consecutive ids in array order.
                entry.m_UserID = NextUserID++;
            }
            foreach (TUserEnum.TUserEntry entry in tEnum.UsersEntries)
            {
                // Existing ids are overwritten and new ids are added, so the stored entry becomes
                // the client's version, nested accounts included.
                Users[entry.m_UserID] = entry;
            }
            // like the store: the enumeration rebuilt from the saved rows, bound again
            tEnum = new TUserEnum { UsersEntries = tEnum.UsersEntries.Select(Bind).ToArray(), UsersDeletedEntries = new TUserEnum.TUserEntry[0] };
        }

        /// <summary>
        /// No id is assigned here: the entry is stored under whatever m_UserID it carries.
        /// </summary>
        public void updateEntry(ref TUserEnum.TUserEntry entry, bool validateAndSave)
        {
            // The entry object is recorded as received, before the ref variable is replaced below.
            ReceivedEntries.Add(Tuple.Create(entry, validateAndSave));
            Users[entry.m_UserID] = entry;
            // The client gets back a copy with a new row id, not the stored object.
            entry = Bind(entry);
        }

        /// <summary>A copy of the entry bound to a (new) row, as the store sends its entries.</summary>
        private static TUserEnum.TUserEntry Bind(TUserEnum.TUserEntry entry)
        {
            // Writing and reading back through DataContractSerializer gives a deep copy that
            // includes the nested account enumeration, so the stored entry and the copy share no
            // objects.
            DataContractSerializer serializer = new DataContractSerializer(typeof(TUserEnum.TUserEntry));
            using (MemoryStream stream = new MemoryStream())
            {
                serializer.WriteObject(stream, entry);
                stream.Position = 0;
                TUserEnum.TUserEntry copy = (TUserEnum.TUserEntry)serializer.ReadObject(stream);
                // Every call gives a new row id, so the same stored user shows a different row id
                // on each fetch.
                copy.m_DataRowId = Guid.NewGuid();
                return copy;
            }
        }

        /// <summary>
        /// Every remaining member throws NotImplementedException, so a client call to any of them
        /// fails.
        /// </summary>
        void IUserEnum.Ping() { throw new NotImplementedException(); }
        string[] IUserEnum.GetSupportedClientVersions() { throw new NotImplementedException(); }
        int IUserEnum.GetCurrentUserID() { throw new NotImplementedException(); }
        int IUserEnum.GetCurrentUserName(out string UserName) { throw new NotImplementedException(); }
        void IUserEnum.CheckVersion() { throw new NotImplementedException(); }
        bool IUserEnum.HasRole(BuildInRoles role) { throw new NotImplementedException(); }
        string[] IUserEnum.GetPossibleIpPbxUserNames() { throw new NotImplementedException(); }
        TimeSpan IUserEnum.GetServerRequestTimeOut() { throw new NotImplementedException(); }
        void IUserEnum.Clear(Guid RowId) { throw new NotImplementedException(); }
        TOrderBy[] IUserEnum.getOrderByList() { throw new NotImplementedException(); }
        void IUserEnum.reloadEnum(ref TUserEnum tEnum) { throw new NotImplementedException(); }
        TValueList[] IUserEnum.getValueLists(uint ValueLists) { throw new NotImplementedException(); }
        void IUserEnum.deleteUserEntry(int UserID) { throw new NotImplementedException(); }
        void IUserEnum.LockUser(int userID, bool value) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumByNameFilter(Guid aRowId, int firstRow, int maxRows, string szFilter, TOrderBy[] orderByList) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumByLocationFilter(Guid aRowId, int firstRow, int maxRows, int LocationID, TOrderBy[] orderByList) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumByProfileFilter(Guid aRowId, int firstRow, int maxRows, int ProfileID, TOrderBy[] orderByList) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumUserIDFilter(Guid aRowId, int firstRow, int maxRows, int UserID) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumByNameOrH323Alias(Guid aRowId, int firstRow, int maxRows, string szFilter) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumByH323Alias(Guid aRowId, int firstRow, int maxRows, string szFilter, bool chekLoginPermission) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumByVanityNumberName(Guid aRowId, int firstRow, int maxRows, string szFilter) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumByUsersWithFaxNumber(Guid aRowId, TOrderBy[] orderByList, int firstRow, int maxRows) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumByObleRoPin(Guid aRowId, int firstRow, int maxRows, string ObleRoPin) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumByAutoLoginPhone(Guid aRowId, int firstRow, int maxRows, string AutoLoginPhone) { throw new NotImplementedException(); }
        TUserEnum.TUserEntry IUserEnum.removeUserFromDataSet(Guid aRowId) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumByNTAccountName(string ntAccount) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumByLongestNumber(string number) { throw new NotImplementedException(); }
        TUserEnum.TUserEntry[] IUserEnum.addUserByNTAccountName(Guid DataRowID, string ntAccount) { throw new NotImplementedException(); }
        TUserEnum IUserEnum.getEnumByGroupID(int GroupID, TOrderBy[] orderBy) { throw new NotImplementedException(); }
        TUserEnum.TUserEntry IUserEnum.addUserByUserID(Guid DataRowID, int UserID) { throw new NotImplementedException(); }
        TUserEnum.TUserEntry IUserEnum.addUserByName(Guid DataRowID, string UserName) { throw new NotImplementedException(); }
        TUserEnum.TUserEntry IUserEnum.addUserByH323Name(Guid DataRowID, string H323Alias, bool checkLoginPermission) { throw new NotImplementedException(); }
        TUserEnum.TUserEntry IUserEnum.addUserByObleRoPin(Guid DataRowID, string ObleRoPin) { throw new NotImplementedException(); }
        TUserEnum.TUserEntry IUserEnum.addUserByAutoLoginPhone(Guid DataRowID, string AutoLoginPhone) { throw new NotImplementedException(); }
        TRedialItemEnum IUserEnum.GetRedialItems(TUserEnum.TUserEntry tEntry) { throw new NotImplementedException(); }
        void IUserEnum.DeleteRedialItems(int UserID) { throw new NotImplementedException(); }
        void IUserEnum.AddRedialItem(TUserEnum.TUserEntry UserEntry, ref TRedialItemEnum.TRedialItemEntry RedialEntry) { throw new NotImplementedException(); }
        void IUserEnum.DeleteRedialItem(int RedialItemID) { throw new NotImplementedException(); }
        TUserSituationEnum IUserEnum.GetSituations(TUserEnum.TUserEntry tEntry) { throw new NotImplementedException(); }
        void IUserEnum.SetSituations(TUserEnum.TUserEntry tEntry, TUserSituationEnum situationItemList) { throw new NotImplementedException(); }
        TUserPhoneCallListEnum IUserEnum.GetUserPhoneCallList(int UserID) { throw new NotImplementedException(); }
        TUserPhoneCallListEnum IUserEnum.GetUserPhoneCallListEx(int UserID, bool OnlyNew) { throw new NotImplementedException(); }
        bool IUserEnum.HasUserNewPhoneCalls(int UserID) { throw new NotImplementedException(); }
        void IUserEnum.DeleteUserPhoneCalls(int UserID) { throw new NotImplementedException(); }
        TUserPhoneCallbackRequestEnum IUserEnum.GetUserPhoneCallbackRequests(int UserID) { throw new NotImplementedException(); }
        void IUserEnum.DeleteUserPhoneCallbackRequests(int UserID) { throw new NotImplementedException(); }
        void IUserEnum.DeleteUserPhoneCall(int UserID, int PhoneCallID) { throw new NotImplementedException(); }
        void IUserEnum.SetUserPhoneCallbackRequestState(int PhoneCallID, short CallBackState) { throw new NotImplementedException(); }
        void IUserEnum.DeleteUserPhoneCallbackRequest(int IpPbxPhoneCallID) { throw new NotImplementedException(); }
        void IUserEnum.SetUserPhoneCallsViewed(int UserID, bool value) { throw new NotImplementedException(); }
        TPhoneBookEnum IUserEnum.GetPhoneBook(TUserEnum.TUserEntry tEntry, string name) { throw new NotImplementedException(); }
        void IUserEnum.SetPhoneBook(TUserEnum.TUserEntry tEntry, TPhoneBookEnum tEntries) { throw new NotImplementedException(); }
        TUserFileNameEnum IUserEnum.GetUserFileNames(TUserEnum.TUserEntry tEntry) { throw new NotImplementedException(); }
        void IUserEnum.AddUserFile(ref TUserEnum.TUserEntry tEntry, string Name, string FileName, TFile tFile) { throw new NotImplementedException(); }
        byte[] IUserEnum.GetUserFileData(int FileID) { throw new NotImplementedException(); }
        void IUserEnum.RemoveFile(ref TUserEnum.TUserEntry tEntry, int FileID) { throw new NotImplementedException(); }
        TSignalRelationEnum IUserEnum.GetSignalRelations(TUserEnum.TUserEntry tEntry) { throw new NotImplementedException(); }
        void IUserEnum.SetSignalRelations(TUserEnum.TUserEntry tEntry, TSignalRelationEnum signalRelationItemList) { throw new NotImplementedException(); }
        void IUserEnum.DeleteSignalRelation(TSignalRelationEnum.TSignalRelationEntry tSignalRelationEntry) { throw new NotImplementedException(); }
        byte[] IUserEnum.getUserData(TUserEnum.TUserEntry tEntry) { throw new NotImplementedException(); }
        void IUserEnum.setUserData(TUserEnum.TUserEntry tEntry, byte[] userData) { throw new NotImplementedException(); }
        int IUserEnum.getUTCBias(int LocationID) { throw new NotImplementedException(); }
        int IUserEnum.getUTCBiasEx(int LocationID, out DateTime nextDLSTSwitchDate) { throw new NotImplementedException(); }
        void IUserEnum.CheckUserFolder(int UserID) { throw new NotImplementedException(); }
        void IUserEnum.CheckAllUsersFolder() { throw new NotImplementedException(); }
        string[] IUserEnum.getIntrusionNumbers(Guid RowID) { throw new NotImplementedException(); }
        TPublicNumbersWithOwnersViewEnum IUserEnum.GetPublicNumberWithOwnerView() { throw new NotImplementedException(); }
        TInternalNumbersWithOwnersViewEnum IUserEnum.GetInternalNumberWithOwnerView() { throw new NotImplementedException(); }
        int[] IUserEnum.GetAssignedUserCountsForFeatureProfile(int[] ProfileIDs) { throw new NotImplementedException(); }
        int IUserEnum.GetIpPbxUserByOwnerSID(string sid, string[] oldSids) { throw new NotImplementedException(); }
        void IUserEnum.SetADOwner(int UserID, string Sid) { throw new NotImplementedException(); }
        void IUserEnum.DeleteADOwner(int UserID) { throw new NotImplementedException(); }
        string IUserEnum.GetADOwner(int UserID) { throw new NotImplementedException(); }
        void IUserEnum.AutoAssignADOwners(string[] Sids) { throw new NotImplementedException(); }
        IList<string> IUserEnum.GetADUserSids(string suggestion) { throw new NotImplementedException(); }
        string IUserEnum.GetADUserAccountName(string sid) { throw new NotImplementedException(); }
        string IUserEnum.GetADUserSid(string samAccountName) { throw new NotImplementedException(); }
        bool IUserEnum.AddNtAccount(int userId, string ntAccount) { throw new NotImplementedException(); }
        bool IUserEnum.RemoveNtAccounts(int userId) { throw new NotImplementedException(); }
        string[] IUserEnum.GetNtAccounts(int userId) { throw new NotImplementedException(); }
        byte[] IUserEnum.GetStaticPSK(int UserID) { throw new NotImplementedException(); }
        void IUserEnum.SetStaticPSK(int UserID, byte[] PSK) { throw new NotImplementedException(); }
        bool IUserEnum.DeleteStaticPSK(int UserID) { throw new NotImplementedException(); }
        int IUserEnum.GetLocalSiteID() { throw new NotImplementedException(); }
        string[] IUserEnum.GetUserMINs(int UserID) { throw new NotImplementedException(); }
        void IUserEnum.SetUserMINs(int UserID, string[] MINs) { throw new NotImplementedException(); }
        void IUserEnum.RevokeRefreshToken(int? userId) { throw new NotImplementedException(); }
        bool IUserEnum.DeleteTwoFactorAuthKey(int userId) { throw new NotImplementedException(); }
        void IUserEnum.SetSipCredentials(int userId, string sipUserId, string sipUserName, string sipPassword) { throw new NotImplementedException(); }
        ICollection<TUserSipCredentialsShort> IUserEnum.GetAllSipCredentials() { throw new NotImplementedException(); }
        TUserSipCredentialsShort IUserEnum.GetSipCredentials(int userId) { throw new NotImplementedException(); }
        TUserSipCredentialsShort IUserEnum.GetSipCredentialsBySipUserId(string sipUserId) { throw new NotImplementedException(); }
        void IUserEnum.RemoveAllThirdPartySipCredentials() { throw new NotImplementedException(); }
        bool IUserEnum.DoesThirdPartySipCredentialsExist() { throw new NotImplementedException(); }
        List<Feature> IUserEnum.GetPossibleAddOnFeaturesForUser(int userId) { throw new NotImplementedException(); }
        List<Feature> IUserEnum.GetCurrentAddOnFeaturesForUser(int userId) { throw new NotImplementedException(); }
        bool IUserEnum.AssignAddOnFeaturesForUser(int userId, Guid featureId) { throw new NotImplementedException(); }
        int IUserEnum.RetainAddOnFeaturesForUser(int userId, List<Guid> featureIds) { throw new NotImplementedException(); }
        bool IUserEnum.AssignAddOnFeatureToUsers(Guid featureId, List<int> userIds) { throw new NotImplementedException(); }
        List<int> IUserEnum.GetUsersWithAddOnFeature(Guid featureId) { throw new NotImplementedException(); }
        ICollection<UserInfo> IUserEnum.GetUserInfoFromAdministrators() { throw new NotImplementedException(); }
    }
}
