/*
 * Declares the WCF service contract through which remote callers reach the PBX server's data:
 * identity and version checks, number and port routing lookups, phonebook and call list edits,
 * presence, forwarding settings, credentials, devices and call detail records. Every member is a
 * request-reply operation, and every one except Ping declares TException as its typed fault, so
 * server errors reach a proxy as faults carrying that type. When a result doesn't fit in one
 * return value, the rest comes back through out or ref parameters, which WCF writes into the reply
 * message. The contract's default protection is none, and individual operations that return
 * certificates, credentials or device data raise it.
 */
using IpPbx.Cloud.RegistrationApi.Model;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Model.Parameters;
using IpPbx.DCF.Provisioning.Model;
using IpPbx.Model.Info;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.IpPbxServer;
using LanvaNex.File;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Server.Messages;
using RenviLix.Transport;
using RenviLix.Transport.IppbxServer;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace RenviLix.WebServices.Interfaces
{
	/// <summary>
	/// ProtectionLevel None is the default for every operation below that doesn't name its own
	/// level, so their messages need not be signed or encrypted. Operations marked EncryptAndSign
	/// still require both, and for them the binding must be able to provide message protection.
	/// </summary>
	[ServiceContract(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
	public interface IIppbxServerFacade
	{
		/// <summary>
		/// Ping is the only operation without a fault contract, so a client can't catch a failure
		/// here as a typed TException fault. It has no parameters and no return value, so the only
		/// thing a caller learns is whether the round trip completed.
		/// </summary>
		[OperationContract]
		void Ping();

		/// <summary>
		/// The array comes back as plain strings; the client does any comparison against its own
		/// version.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		string[] GetSupportedClientVersions();

		[OperationContract]
		[FaultContract(typeof(TException))]
		int GetCurrentUserID();

		/// <summary>
		/// The user name is returned only through the out parameter. The int return value is
		/// separate, and WCF sends both in the same reply.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		int GetCurrentUserName(out string UserName);

		/// <summary>
		/// This operation returns nothing, so any result other than success can only show up as a
		/// TException fault.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		void CheckVersion();
		[OperationContract]
		[FaultContract(typeof(TException))]
		bool HasRole(BuildInRoles role);

		[OperationContract]
		[FaultContract(typeof(TException))]
		string[] GetPossibleIpPbxUserNames();

		[OperationContract]
		[FaultContract(typeof(TException))]
		TimeSpan GetServerRequestTimeOut();

		/// <summary>
		/// The result is a single string built on the server side, so the caller can't read any
		/// structure from it beyond the text.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		string GetCurrentThreadOwner();

		[OperationContract]
		[FaultContract(typeof(TException))]
		TValueList[] getValueLists(uint ValueLists);

		/// <summary>
		/// The two counts and resultingNumber are written into the reply together with the returned
		/// enumeration, so a client can read them only after the call has completed.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		TMatchingRoutedNumberEnum GetMatchingRoutedNumberEntries(string number, string numberServerRepresentation, int callingPartyID, int callingPartyType, string callingPartyNumber, DateTime dateTime, bool ReturnAllPossible, out int PossibleMatchingEntries, out int PossibleMatchingPrefixes, out string resultingNumber);
		/// <summary>
		/// The caller's identity is passed as an ID plus a type code. The two out values, the hit
		/// count and whether the number is configured on a trunk, arrive with the returned owner
		/// list.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		TNumberOwnerListEnum GetMatchingNumberOwners(int callingPartyID, int callingPartyType, string number, bool includePublicNumbers, bool includeInternalNumbers, out int PossibleHits, out bool IsNumberConfiguredOnTrunk);
		/// <summary>
		/// This has the same shape as GetMatchingNumberOwners plus flags for mobile and external
		/// numbers. WCF doesn't allow overloaded operation names, so the wider form needs a name of
		/// its own.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		TNumberOwnerListEnum GetMatchingNumberOwnersEx(int callingPartyID, int callingPartyType, string number, bool includePublicNumbers, bool includeInternalNumbers, bool includeMobilePhoneNumbers, bool includeExternalNumbers, out int PossibleHits, out bool IsNumberConfiguredOnTrunk);
		[OperationContract]
		[FaultContract(typeof(TException))]
		int[] GetSimpleNumberOwnerList(string number, bool includePublicNumbers, bool includeInternalNumbers, bool includeMobilePhoneNumbers);
		/// <summary>
		/// requests is passed by ref and the method returns void. The array the client sends is
		/// replaced by the one the server puts in the reply, so results are read from the same
		/// variable after the call.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		void GetMultipleMatchingNumberOwners(ref TMatchingNumberOwnerRequest[] requests);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TSignalRelationForUser GetSignalRelations(int iUserID, bool bOnlyLocal, out int iLocalSiteID);
		/// <summary>
		/// A whole array of user IDs is handled in one round trip, but iLocalSiteID is a single out
		/// value shared by the batch, not one per user.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		TSignalRelationForUser[] GetMultipleSignalRelations(int[] UserIDs, bool bOnlyLocal, out int iLocalSiteID);
		/// <summary>
		/// Both arrays arrive only through out parameters, so a caller declares two variables to
		/// receive memberships and relations.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		void GetAllSignallingData(out Membership[] memberships, out SignalRelation[] relations);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TPBXPhonebookEnum GetPBXPhonebook(string nameFilter, bool showHidden);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TNamesByNumberEnum GetNamesByNumber(string numberFilter, bool showHidden, int UserID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void InitDatabase();
		[OperationContract]
		[FaultContract(typeof(TException))]
		void InitLicensing();
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetConfigurationLoadConfirmation(string service, bool withoutErrors);
		
		[OperationContract]
		[FaultContract(typeof(TException))]
		TProviderProfileEnum GetAllProviderProfiles();
		/// <summary>
		/// Looking up by ID still returns the enumeration type rather than a single profile, so its
		/// result is read the same way as the full list from GetAllProviderProfiles.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		TProviderProfileEnum GetProviderProfileByID(string providerID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TProviderProfileEnum GetProviderProfileByPortBundleType(int Type);

		[OperationContract]
		[FaultContract(typeof(TException))]
		TNumberProfileEnum GetAllNumberFormatProfiles();
		[OperationContract]
		[FaultContract(typeof(TException))]
		TNumberProfileEnum GetNumberFormatProfileByID(string providerID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		DateTime GetNextRoutingChangeTime();
		[OperationContract]
		[FaultContract(typeof(TException))]
		DateTime GetNextRoutingChangeTimeForPort(int PortID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TPortEnum GetAllPorts();
		/// <summary>
		/// ICollection&lt;int&gt; is serialized as a plain sequence of IDs. A generated proxy
		/// therefore sees an array or list, not the server's concrete collection type.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		ICollection<int> GetAllPortIds();
		[OperationContract]
		[FaultContract(typeof(TException))]
		TPortEnum GetPortsByName(string Name);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TPortEnum GetPortsBySIPUserID(string SIPUserID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TPortEnum GetPortsBySIPUserName(string SIPUserName);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TPortEnum GetPortsByPortID(int PortID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TPortEnum GetPortsByMatchingPublicNumber(string PublicNumber);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TPortSelectionEnum GetPortSelection(int PortBundleID, int CallingPartyID, int callingPartyType, string CallingNumber, string CalledParty);
		/// <summary>
		/// Unlike GetPortSelection, which takes one calling party, this form takes the originating
		/// and redirecting parties separately plus a network source number.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		TPortSelectionEnum GetPortSelectionEx(int PortBundleID, int OriginatingPartyID, int OriginatingPartyType, string OriginatingNumber, int RedirectingPartyID, string RedirectingNumber, string CalledParty, string NetworkSrcNumber);
		/// <summary>
		/// The bool return value and the Ambiguous out flag are separate results, and both come
		/// back in the same reply.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		bool IsPublicNumberConfiguredOnTrunk(string PublicNumber, out bool Ambiguous);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TPortEnum GetPortsByLoginID(Guid gLoginID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TUserNTAccountEnum getAllUserNTAccounts();
		[OperationContract]
		[FaultContract(typeof(TException))]
		bool SetUserAutoLoginPhone(int UserID, string AutoLoginPhone);
		/// <summary>
		/// The schema version and date come back as strings through out parameters. The next two
		/// operations return the schema as an int and its date as a DateTime instead.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		void GetSchemaVersion(out string SchemaVer, out string SchemaDate, out int OldVersions);
		[OperationContract]
		[FaultContract(typeof(TException))]
		int GetCurrentDBSchema();
		[OperationContract]
		[FaultContract(typeof(TException))]
		DateTime GetCurrentDBSchemaDate();
		[OperationContract]
		[FaultContract(typeof(TException))]
		int GetDatabaseEngine();
		[OperationContract]
		[FaultContract(typeof(TException))]
		TNumberMappingEnum getNumberMappings(int UserID);
		/// <summary>
		/// The lookup returns nothing directly. All five results, the two found flags, the entry ID
		/// and the name, are delivered as out values.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		void GetPublicNumberOwner(string PublicNumber, out bool userFound, out bool groupFound, out int FoundEntryID, out string FoundName);
		[OperationContract]
		[FaultContract(typeof(TException))]
		string GetMatchingPublicNumber(int UserID, int PortID, int PortBundleID, string InternalNumber);
		[OperationContract]
		[FaultContract(typeof(TException))]
		ixtenex_GetAllowedInternalNumberListResult[] GetAllAllowedInternalNumbers(bool includeGroups);
		/// <summary>
		/// The string return value and the updated Features array both come back in one reply.
		/// Because the array is ref, the client's variable is replaced by the server's version.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		string FillFeatureList(int UserID, ref TFeature[] Features);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TFeatureProfile[] GetAllFeatureInfo();
		[OperationContract]
		[FaultContract(typeof(TException))]
		List<UserAddOnFeature> GetUserAddOnFeatures(int userId);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TUserEnum GetUserEnum();
		[OperationContract]
		[FaultContract(typeof(TException))]
		ICollection<int> GetAllUserIds();
		/// <summary>
		/// value is typed object, so the serializer must know its runtime type. Primitive values
		/// such as int or string work without further declarations, but an unknown type fails
		/// serialization before the call reaches the server.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		TUserEnum.TUserEntry[] GetUserView(int QueryType, object value, bool CheckPermission);
		[OperationContract]
		[FaultContract(typeof(TException))]
		int[] GetUserByVanitiyNumberAndExistingFile(string VanityNumber, string FileName, string FileCategory, bool bIncludeHiddenFiles, bool bIncludePrivateFiles);
		/// <summary>
		/// One flag is returned for a whole array of user IDs in a single round trip.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		bool[] GetMEUEnabledFlags(int[] UserIDs);
		[OperationContract]
		[FaultContract(typeof(TException))]
		List<NumMessages> GetAllMessageCounts();
		[OperationContract]
		[FaultContract(typeof(TException))]
		NumMessages GetUserMessageCounts(int userId);
		/// <summary>
		/// The int returned is the only way this interface gives the caller the new entry's ID. The
		/// modify and delete operations that follow take that ID.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		int addEditablePhoneBookEntry(string Name, string Number, string SearchNumber, string Description, bool Hide);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void modifyEditablePhoneBookEntry(int EntryID, string Name, string Number, string SearchNumber, string Description, bool Hide);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void deleteEditablePhoneBookEntry(int EntryID);
		/// <summary>
		/// The call carries two DateTime values, the call time and EndDate, and returns a bool,
		/// separately from the state enum passed in.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		bool AddUserPhoneCall(int IpPbxPhoneCallID, int UserID, string CallingNumber, string CallingName, SPCState State, DateTime DateTime, string CalledNumber, string CalledName, string ConnectedName, string ConnectedNumber, DateTime EndDate);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void AddUserPhoneCallbackRequest(int IpPbxPhoneCallID, int UserID, string CalledNumber, string CalledName, int CalledUserID, SPCState State);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetUserPhoneCallState(int UserID, int IpPbxPhoneCallID, SPCState State);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetUserPhoneCallbackRequestState(int IpPbxPhoneCallID, SPCBState State);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void DeleteUserPhoneCallbackRequest(int IpPbxPhoneCallID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void DeleteUserPhoneCallbackRequestByPeers(int UserID1, int UserID2);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void GetNewOldPhoneCallCount(int iUserID, out int newCallCount, out int oldCallCount);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TRedialItemEnum GetRedialItemEnum();
		/// <summary>
		/// The entry is passed by ref, so whatever the server puts into it is sent back in the
		/// reply and overwrites the caller's copy.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		void AddRedialItem(int UserID, ref TRedialItemEnum.TRedialItemEntry RedialEntry);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TLocationEnum GetLocationEnum();
		/// <summary>
		/// Even a lookup by one location ID returns an array of entries, so callers must handle
		/// zero or several results.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		TLocationEnum.TLocationEntry[] GetLocationByID(int LocationID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		string GetLocationUndeliverableCallsNumberByID(int LocationID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		RecordingCodecType[] GetRecordingCodecs();
		[OperationContract]
		[FaultContract(typeof(TException))]
		string[] GetAllowedInternalNumbers(int UserID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		int GetUserIDAndInvalidateLoginID(Guid LoginID, LoginIdType type);
		[OperationContract]
		[FaultContract(typeof(TException))]
		Guid ResetPortLoginID(int UserID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		int GetTrunkIDByLoginID(Guid LoginID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		byte[] ResetDynamicUserPSK(int UserID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		byte[] ResetDynamicPortPSK(int PortID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		string GetFastDialDestination(string mobileId);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void FullSync(bool Public, bool Internal);

		[OperationContract]
		[FaultContract(typeof(TException))]
		TSiteContext[] GetAllPresenceContexts();
		[OperationContract]
		[FaultContract(typeof(TException))]
		string GetFreeStatusText(int iUserID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetFreeStatusText(int iUserID, string strText);
		/// <summary>
		/// The setter takes an expiration date, but GetRichPresenceInfo below returns only the away
		/// and do-not-disturb flags, so the expiration can't be read back through this interface.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetRichPresenceInfo(int iUserID, bool bIsAway, bool bDoNotDisturb, System.DateTime dExpirationDate);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void GetRichPresenceInfo(int iUserID, out bool bIsAway, out bool bDoNotDisturb);

		[OperationContract]
		[FaultContract(typeof(TException))]
		TUserNumberMapping[] GetAllUserNumberMappings(out TUserInternalNumberMapping[] internalUserMappings);

		[OperationContract]
		[FaultContract(typeof(TException))]
		bool IsCallAllowed(int iCallingPartyID, int iCallingPartyType, string sNumber, string sPublicAccessPrefix);
		[OperationContract]
		[FaultContract(typeof(TException))]
		string[] GetUserMINs(int UserID);
		/// <summary>
		/// The setter takes the full string array in one call, which matches the shape GetUserMINs
		/// returns.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetUserMINs(int UserID, string[] MINs);
		[OperationContract]
		[FaultContract(typeof(TException))]
		string[] GetUserParallelCalls(int UserID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetUserParallelCalls(int UserID, string[] Numbers);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TSyncPortsViewEnum GetSyncPortsView();
		[OperationContract]
		[FaultContract(typeof(TException))]
		int GetThisSiteID();
		[OperationContract]
		[FaultContract(typeof(TException))]
		TConnectedSiteEnum.TConnectedSiteEntry GetConnectedSiteBySiteGuid(Guid siteGuid);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TConnectedSiteEnum.TConnectedSiteEntry GetConnectedSiteBySiteId(int siteId);
		[OperationContract]
		[FaultContract(typeof(TException))]
		TConnectedSiteEnum GetConnectedSites();
		[OperationContract]
		[FaultContract(typeof(TException))]
		TNumberPossibleHitsResult GetNumberPossibleHits(string number, bool searchPublicNumbers, bool searchInternalNumbers, bool searchMobileNumbers, bool searchExternalNumbers);
		[OperationContract]
		[FaultContract(typeof(TException))]
		int IncreaseVoicemail(int userID);
		[OperationContract]
		[FaultContract(typeof(TException))]
		int SetNewVoicemailNum(int userID, int number);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetDefaultForwardingEnabled(int userID, bool value);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetDefaultForwardingNumber(int userID, string number);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetForwardOnBusyEnabled(int userID, bool value);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetForwardOnBusyNumber(int userID, string number);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetForwardOnNoAnswerEnabled(int userID, bool value);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetForwardOnNoAnswerNumber(int userID, string number);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetForwardOnNoAnswerTimeout(int userID, int timeout);
		/// <summary>
		/// All forwarding settings travel as one ForwardingConfigParameters object in a single
		/// call, whereas each setter above changes one value per round trip.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetForwardingConfig(int userID, ForwardingConfigParameters parameters);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetVoiceMailFile(int userID, string voiceMailFile);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetVoiceMailRecLen(int userID, int voiceMailFile);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetEmailAddress(int userID, string emailAddress);
		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetObleRoPin(int userID, string pin);
		[OperationContract]
		[FaultContract(typeof(TException))]
		Group[] GetAllGroups();
		[OperationContract]
		[FaultContract(typeof(TException))]
		string[] GetThumbprints();
		/// <summary>
		/// This operation overrides the contract default with EncryptAndSign. The certificate text
		/// arrives only through the out parameter, separately from the bool result.
		/// </summary>
		[OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
		[FaultContract(typeof(TException))]
		bool GetRootAndServerCertificate(out string Certificates);

		/// <summary>
		/// Credential collections require signed and encrypted messages regardless of the
		/// contract-wide None default.
		/// </summary>
		[OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
		[FaultContract(typeof(TException))]
		ICollection<SipCredentials> GetAllSipCredentials();

		[OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
		[FaultContract(typeof(TException))]
		ICollection<SipCredentials> GetUserSipCredentials(int userId);

		/// <summary>
		/// No protection level is named here, so the contract-wide None default applies to these
		/// user entries.
		/// </summary>
		[OperationContract]
		[FaultContract(typeof(TException))]
		ICollection<UserEntryUaCsta> GetUserEntriesUaCsta();

		[OperationContract]
		[FaultContract(typeof(TException))]
		UserEntryUaCsta GetUserEntryUaCstaByUserId(int userId);

		[OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
		[FaultContract(typeof(TException))]
		ICollection<DcfDeviceInfo> GetDcfDeviceInfos();

		[OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
		[FaultContract(typeof(TException))]
		ICollection<DcfDeviceInfo> GetDcfDeviceInfosByUserId(int userId);

		[OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
		[FaultContract(typeof(TException))]
		string GetDcfRegisterFailedContent(string macAddress);

		[OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
		[FaultContract(typeof(TException))]
		ICollection<UserSoftwareDevice> GetUserSoftwareDevices(int? userId);

		[OperationContract(ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
		[FaultContract(typeof(TException))]
		bool PutUserSoftwareDevice(UserSoftwareDevice device);

		[OperationContract]
		[FaultContract(typeof (TException))]
		ServerType GetCurrentServerType();

		[OperationContract]
		[FaultContract(typeof(TException))]
		void WriteCallDetailRecords(ICollection<CallDetailRecord> records);

		[OperationContract]
		[FaultContract(typeof(TException))]
		CallDetailRecordFileMetaData GetCallDetailRecordFileMetaData();

		[OperationContract]
		[FaultContract(typeof(TException))]
		void SetCallDetailRecordFileMetaData(CallDetailRecordFileMetaData data);
	}
}
