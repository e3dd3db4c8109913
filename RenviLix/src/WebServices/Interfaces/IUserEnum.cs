/*
 * Declares the WCF service contract through which clients work with users: version and role
 * checks, paged user lookups by many filters keyed by a row Guid, and per-user data such as redial
 * items, situations, call lists, phone books, files, signal relations, AD owners, NT accounts,
 * PSKs, MINs, SIP credentials and add-on features. Most user operations take either a numeric user
 * ID or a TUserEnum.TUserEntry. Operations with ref parameters send the object to the service and
 * replace the caller's copy with the one in the reply. The contract is unprotected by default, and
 * only the SIP credential and administrator info operations require signing and encryption.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport;
using RenviLix.Transport.Users;
using IpPbx.Configuration.Model.Info;
using IpPbx.Web.Model;
using Feature = SWConfigDataSharedLib.Config.Feature;

namespace RenviLix.WebServices.Interfaces
{

    /// <summary>
    /// None is the default for each operation; operations that set ProtectionLevel themselves
    /// override it, and WCF refuses to open the service if the binding cannot give those operations
    /// the protection they ask for.
    /// </summary>
    [ServiceContract(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
    public interface IUserEnum
    {
        /// <summary>
        /// Ping is the only operation without a TException fault contract. It is not one-way, so
        /// the client still waits for the empty reply, and a returned call shows only that the
        /// channel and the service respond.
        /// </summary>
        [OperationContract]
        void Ping();

        /// <summary>
        /// Prüft, welche Versionen des Clients vom Server unterstützt werden. 
        /// </summary>
        /// <returns>Array mit en unterstützten Versionen oder leerer Array, wenn keine der aktuellen unterstützt wird.</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetSupportedClientVersions();

        /// <summary>
        /// Holt die ID eines Benutzers, der noch an den Konfigurations-Server angemeldet ist.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserID();

        /// <summary>
        /// Holt die ID eines Benutzers, der noch an den Konfigurations-Server angemeldet ist.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserName(out string UserName);
        /// <summary>
        /// Prüft, ob die angemeldete Version und die Version des Servers kompatibel sind.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void CheckVersion();

        /// <summary>
        /// Prüft, ob die aktuelle Sitzung eine bestimmte Benutzerrolle besitzt.
        /// </summary>
        /// <param name="role">Gesuchte Rolle</param>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool HasRole(BuildInRoles role);

        /// <summary>
        /// Returns a plain string array and takes no user or row key.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();

        /// <summary>
        /// Gibt das konfigurierte Timeout für WCF Requests zurück
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TimeSpan GetServerRequestTimeOut();

        /// <summary>
        /// Takes the same kind of Guid row key that the getEnumBy, addUserBy and
        /// removeUserFromDataSet operations pass as DataRowID or aRowId.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void Clear(Guid RowId);

        /// <summary>
        /// The TOrderBy array returned here has the element type that getEnumByNameFilter,
        /// getEnumByLocationFilter, getEnumByProfileFilter, getEnumByInternalNameFilter,
        /// getEnumByUsersWithFaxNumber and getEnumByGroupID accept for sorting.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TOrderBy[] getOrderByList();

        /// <summary>
        /// Because entry is passed by ref, WCF returns the service's version of the entry in the
        /// reply and overwrites the caller's variable with it. The meaning of validateAndSave is
        /// decided by the service.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEntry(ref TUserEnum.TUserEntry entry, bool validateAndSave);

        /// <summary>
        /// The whole TUserEnum goes to the service and the returned version replaces the caller's
        /// tEnum.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEnum(ref TUserEnum tEnum);

        /// <summary>
        /// The reply replaces the caller's tEnum in the same way as updateEnum, so a client must
        /// not rely on holding its old reference contents afterwards.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void reloadEnum(ref TUserEnum tEnum);

        /// <summary>
        /// The uint parameter arrives as a raw number; the contract itself does not say which
        /// values are valid.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TValueList[] getValueLists(uint ValueLists);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void deleteUserEntry(int UserID);

        /// <summary>
        /// The bool value is sent with the user ID, so the same operation covers both settings.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void LockUser(int userID, bool value);

        /// <summary>
        /// The getEnum filter operations share the leading aRowId, firstRow and maxRows parameters.
        /// The contract puts no bounds on firstRow or maxRows, and only some of the variants take
        /// an orderByList.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByNameFilter(Guid aRowId, int firstRow, int maxRows, string szFilter, TOrderBy[] orderByList);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByLocationFilter(Guid aRowId, int firstRow, int maxRows, int LocationID, TOrderBy[] orderByList);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByProfileFilter(Guid aRowId, int firstRow, int maxRows, int ProfileID, TOrderBy[] orderByList);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByInternalNameFilter(Guid aRowId, int firstRow, int maxRows, string szInternalName, TOrderBy[] orderByList);

        /// <summary>
        /// Unlike the name, location and profile filters, this variant takes no orderByList.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumUserIDFilter(Guid aRowId, int firstRow, int maxRows, int UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByNameOrH323Alias(Guid aRowId, int firstRow, int maxRows, string szFilter);

        /// <summary>
        /// The chekLoginPermission flag is passed through as given; addUserByH323Name has the
        /// matching flag under the name checkLoginPermission.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByH323Alias(Guid aRowId, int firstRow, int maxRows, string szFilter, bool chekLoginPermission);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByVanityNumberName(Guid aRowId, int firstRow, int maxRows, string szFilter);

        /// <summary>
        /// Here orderByList comes before firstRow and maxRows, which is the reverse of the other
        /// filter operations, so callers must follow this parameter order.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByUsersWithFaxNumber(Guid aRowId, TOrderBy[] orderByList, int firstRow, int maxRows);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByObleRoPin(Guid aRowId, int firstRow, int maxRows, string ObleRoPin);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByAutoLoginPhone(Guid aRowId, int firstRow, int maxRows, string AutoLoginPhone);
        
        /// <summary>
        /// Returns a single entry for the given row key rather than a TUserEnum.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum.TUserEntry removeUserFromDataSet(Guid aRowId);

        /// <summary>
        /// Takes no row key, paging or ordering, only the account name.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByNTAccountName(string ntAccount);

        /// <summary>
        /// Like getEnumByNTAccountName, it has no row key or paging parameters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByLongestNumber(string number);


        /// <summary>
        /// Returns an array, while every other addUserBy operation returns one entry, so a single
        /// account name may yield several entries.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum.TUserEntry[] addUserByNTAccountName(Guid DataRowID, string ntAccount);

        /// <summary>
        /// Sorting is passed here as orderBy, but there is no row key and no firstRow or maxRows
        /// paging.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum getEnumByGroupID(int GroupID, TOrderBy[] orderBy);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum.TUserEntry addUserByUserID(Guid DataRowID, int UserID);


        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum.TUserEntry addUserByName(Guid DataRowID, string UserName);


        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum.TUserEntry addUserByH323Name(Guid DataRowID, string H323Alias, bool checkLoginPermission);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum.TUserEntry addUserByObleRoPin(Guid DataRowID, string ObleRoPin);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserEnum.TUserEntry addUserByAutoLoginPhone(Guid DataRowID, string AutoLoginPhone);

        /// <summary>
        /// The whole entry is sent as input, not just a user ID as in DeleteRedialItems.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TRedialItemEnum GetRedialItems(TUserEnum.TUserEntry tEntry);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteRedialItems(int UserID);

        /// <summary>
        /// RedialEntry is passed by ref, so the version the service returns in the reply replaces
        /// the caller's redial entry, while UserEntry is sent one way only.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void AddRedialItem(TUserEnum.TUserEntry UserEntry, ref TRedialItemEnum.TRedialItemEntry RedialEntry);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteRedialItem(int RedialItemID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserSituationEnum GetSituations(TUserEnum.TUserEntry tEntry);

        /// <summary>
        /// Sends the whole situation list in one message together with the owning entry.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetSituations(TUserEnum.TUserEntry tEntry, TUserSituationEnum situationItemList);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserPhoneCallListEnum GetUserPhoneCallList(int UserID);

        /// <summary>
        /// With OnlyNew set to false the request carries the same inputs as GetUserPhoneCallList
        /// plus the flag; the service decides the filtering.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserPhoneCallListEnum GetUserPhoneCallListEx(int UserID, bool OnlyNew);

        [OperationContract]
        [FaultContract(typeof(TException))]
        bool HasUserNewPhoneCalls(int UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteUserPhoneCalls(int UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserPhoneCallbackRequestEnum GetUserPhoneCallbackRequests(int UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteUserPhoneCallbackRequests(int UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteUserPhoneCall(int UserID, int PhoneCallID);

        /// <summary>
        /// The callback state is a short, so values outside -32768 through 32767 cannot be sent.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetUserPhoneCallbackRequestState(int PhoneCallID, short CallBackState);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteUserPhoneCallbackRequest(int IpPbxPhoneCallID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetUserPhoneCallsViewed(int UserID, bool value);

        /// <summary>
        /// Takes both the owning entry and a name string.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TPhoneBookEnum GetPhoneBook(TUserEnum.TUserEntry tEntry, string name);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetPhoneBook(TUserEnum.TUserEntry tEntry, TPhoneBookEnum tEntries);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TUserFileNameEnum GetUserFileNames(TUserEnum.TUserEntry tEntry);

        /// <summary>
        /// tEntry is passed by ref and comes back from the service, so the caller's entry is
        /// replaced after a file is added. The file content itself travels inside the TFile.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void AddUserFile(ref TUserEnum.TUserEntry tEntry, string Name, string FileName, TFile tFile);

        /// <summary>
        /// The whole file content is returned as one byte array in a single reply, so its size is
        /// bound by the binding's message size limits.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        byte[] GetUserFileData(int FileID);

        /// <summary>
        /// Like AddUserFile, it replaces the caller's tEntry with the one returned by the service.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void RemoveFile(ref TUserEnum.TUserEntry tEntry, int FileID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TSignalRelationEnum GetSignalRelations(TUserEnum.TUserEntry tEntry);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetSignalRelations(TUserEnum.TUserEntry tEntry, TSignalRelationEnum signalRelationItemList);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteSignalRelation(TSignalRelationEnum.TSignalRelationEntry tSignalRelationEntry);

        /// <summary>
        /// The user data is an opaque byte array; getUserData and setUserData move it as a whole in
        /// one message.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        byte[] getUserData(TUserEnum.TUserEntry tEntry);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void setUserData(TUserEnum.TUserEntry tEntry, byte[] userData);

        [OperationContract]
        [FaultContract(typeof(TException))]
        int getUTCBias(int LocationID);

        /// <summary>
        /// nextDLSTSwitchDate is an out parameter, so WCF returns it in the reply next to the int
        /// result and never sends a value from the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int getUTCBiasEx(int LocationID, out DateTime nextDLSTSwitchDate);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void CheckUserFolder(int UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void CheckAllUsersFolder();

        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] getIntrusionNumbers(Guid RowID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TPublicNumbersWithOwnersViewEnum GetPublicNumberWithOwnerView();

        [OperationContract]
        [FaultContract(typeof(TException))]
        TInternalNumbersWithOwnersViewEnum GetInternalNumberWithOwnerView();

        /// <summary>
        /// Takes and returns int arrays in one round trip instead of one call per profile ID.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int[] GetAssignedUserCountsForFeatureProfile(int[] ProfileIDs);

        /// <summary>
        /// Takes the current SID together with an array of old SIDs in a single request.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetIpPbxUserByOwnerSID(string sid, string[] oldSids);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetADOwner(int UserID, string Sid);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeleteADOwner(int UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetADOwner(int UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void AutoAssignADOwners(string[] Sids);

        /// <summary>
        /// Declared as IList of string, but WCF serializes it as a plain list of strings, so a
        /// generated client proxy may see an array or a list depending on how it was built.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        IList<string> GetADUserSids(string suggestion);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetADUserAccountName(string sid);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetADUserSid(string samAccountName);

        [OperationContract]
        [FaultContract(typeof(TException))]
        bool AddNtAccount(int userId, string ntAccount);

        [OperationContract]
        [FaultContract(typeof(TException))]
        bool RemoveNtAccounts(int userId);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetNtAccounts(int userId);
        
        /// <summary>
        /// The PSK operations set no ProtectionLevel of their own, so they use the contract's None,
        /// unlike the SIP credential operations below.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        byte[] GetStaticPSK(int UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetStaticPSK(int UserID, byte[] PSK);

        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteStaticPSK(int UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetLocalSiteID();

        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetUserMINs(int UserID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetUserMINs(int UserID, string[] MINs);

        /// <summary>
        /// The nullable int lets a client send null as a valid value; what the service does with
        /// null is decided on the server.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void RevokeRefreshToken(int? userId);

        [OperationContract]
        [FaultContract(typeof(TException))]
        bool DeleteTwoFactorAuthKey(int userId);

        /// <summary>
        /// EncryptAndSign overrides the contract's None for this operation and the five SIP
        /// credential operations after it, so their messages must be signed and encrypted by the
        /// binding.
        /// </summary>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        void SetSipCredentials(int userId, string sipUserId, string sipUserName, string sipPassword);

        /// <summary>
        /// Returns every stored set of SIP credentials at once, as the short credential form, under
        /// the same required protection.
        /// </summary>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        ICollection<TUserSipCredentialsShort> GetAllSipCredentials();

        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        TUserSipCredentialsShort GetSipCredentials(int userId);

        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        TUserSipCredentialsShort GetSipCredentialsBySipUserId(string sipUserId);

        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        void RemoveAllThirdPartySipCredentials();

        /// <summary>
        /// Answers with a bool only, yet still requires signing and encryption like the other SIP
        /// credential operations.
        /// </summary>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        bool DoesThirdPartySipCredentialsExist();

        /// <summary>
        /// Feature here means SWConfigDataSharedLib.Config.Feature because of the using alias at
        /// the top, which settles any clash with a Feature type from another imported namespace.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]        
        List<Feature> GetPossibleAddOnFeaturesForUser(int userId);

        [OperationContract]
        [FaultContract(typeof(TException))]
        List<Feature> GetCurrentAddOnFeaturesForUser(int userId);

        [OperationContract]
        [FaultContract(typeof(TException))]
        bool AssignAddOnFeaturesForUser(int userId, Guid featureId);

        /// <summary>
        /// Sends the full list of feature IDs in one request and gets a count back as an int.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int RetainAddOnFeaturesForUser(int userId, List<Guid> featureIds);

        /// <summary>
        /// Assigns one feature to many user IDs in a single call and answers with a bool only.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        bool AssignAddOnFeatureToUsers(Guid featureId, List<int> userIds);

        [OperationContract]
        [FaultContract(typeof(TException))]
        List<int> GetUsersWithAddOnFeature(Guid featureId);


        /// <summary>
        /// The only operation outside the SIP credential group that requires EncryptAndSign. It
        /// returns UserInfo objects in a collection.
        /// </summary>
        [OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        [FaultContract(typeof(TException))]
        ICollection<UserInfo> GetUserInfoFromAdministrators();
    }
}
