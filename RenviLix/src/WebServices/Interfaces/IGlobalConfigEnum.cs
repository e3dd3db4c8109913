/*
 * Declares the WCF service contract for server-wide settings: reading, editing and reloading
 * TGlobalConfigEnum data, section/subsection/key items, license server and server property groups,
 * and remote connector configuration. It also holds change-notification subscriptions keyed by a
 * subscriber Guid and the processing of TCDSWorkItemList batches. The eight common queries from
 * Ping to GetServerRequestTimeOut appear first, as in the other contracts here. Enum objects are
 * edited through ref parameters, so the caller's copy is replaced by the service's version in the
 * reply.
 */
using LanvaNex.Datamanager;
using IpPbx.Configuration.Model.Entities;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport;
using RenviLix.Transport.DBChange;
using RenviLix.Transport.GlobalConfig;
using System;
using System.ServiceModel;
using LanvaNex.Datamanager.GlobalConfig;

namespace RenviLix.WebServices.Interfaces
{
    [ServiceContract(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
    public interface IGlobalConfigEnum
    {
        [OperationContract]
        /// <summary>
        /// Simple ping to determine if the server facade is available and if the connection is ok
        /// </summary>
        void Ping();

        /// <summary>
        /// Get a list of all client version numbers that are able to access this server
        /// </summary>
        /// <returns>List of supported version numbers</returns>
        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetSupportedClientVersions();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserID();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserName(out string UserName);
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
        System.TimeSpan GetServerRequestTimeOut();
        [OperationContract]
        [FaultContract(typeof(TException))]
        void Clear(Guid RowId);

    	[OperationContract]
    	[FaultContract(typeof(TException))]
    	TOrderBy[] getOrderByList();

    	[OperationContract]
    	[FaultContract(typeof(TException))]
		void CheckProfileFiles();

		/// <summary>
		/// AddInterests, RemoveSubscriber and CheckSubscriberInterests all key on the same
		/// SubscriberID, so a caller has to keep one Guid for the whole life of its subscription.
		/// </summary>
		[OperationContract]
    	[FaultContract(typeof(TException))]
    	TInterest[] AddInterests(Guid SubscriberID, TInterest[] interests);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void RemoveSubscriber(Guid SubscriberID);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	TInterest[] CheckSubscriberInterests(Guid SubscriberID);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void InitTriggers();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void ReinitChangeTable();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void GrantRoleInstallAdministrator(); 
		
		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void RevokeRoleInstallAdministrator();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void updateEntry(ref TGlobalConfigEnum.TGlobalConfigEntry entry, bool validateAndSave);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void updateEnum(ref TGlobalConfigEnum tEnum);

		[OperationContract]
		[FaultContract(typeof(TException))]
		void UpdateResellerGlobalConfigEntry(ResellerGlobalConfigEntry resellerGlobalConfigEntry);

		/// <summary>
		/// This operation both returns a TGlobalConfigEnum and sends tEnum back through ref, so the
		/// reply carries two copies of the enum, and the caller must decide which one it keeps.
		/// </summary>
		[OperationContract]
    	[FaultContract(typeof(TException))]
    	TGlobalConfigEnum reloadEnum(ref TGlobalConfigEnum tEnum);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	TValueList[] getValueLists(uint ValueLists);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	TGlobalConfigEnum getEnum(Guid rowID);

		[OperationContract]
    	[FaultContract(typeof(TException))]
		TGlobalConfigEnum GetEnumReadOnly(Guid rowId);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	int GetMaxRetentionDays();

		/// <summary>
		/// The value parameter is typed object, so the data contract serializer can only carry
		/// runtime types it knows, such as primitives; any other type fails to serialize unless it
		/// is registered as a known type. ReadGlobalConfigItem returns object under the same rule.
		/// </summary>
		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void WriteGlobalConfigItem(string section, string subsection, string key, object value);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void WriteGlobalConfigBinaryItem(string section, string subsection, string key, byte[] value);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	object ReadGlobalConfigItem(string section, string subsection, string key);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	byte[] ReadGlobalConfigBinaryItem(string section, string subsection, string key);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void DeleteGlobalConfigItem(string section, string subsection, string key);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	string GetServerDataDirectoryUNC();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	string GetUserRootDirectoryUNC();

		/// <summary>
		/// Combines adding interests, removing subscriptions and processing a work item list in one
		/// call; addInterests is ref, so the interest array returned in the reply replaces the one
		/// the caller sent.
		/// </summary>
		[OperationContract]
    	[FaultContract(typeof(TException))]
    	bool ProcessCDSWorkItemListAndChangeNotificationSubscriptions(Guid SubScriberID, ref TInterest[] addInterests, Guid[] removeSubscriptionIDs, TCDSWorkItemList workItemList);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	bool ProcessCDSWorkItemList(TCDSWorkItemList workItemList);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	string GetLicenseServer();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void SetLicenseServer(string server);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	int GetLicenseServerPort();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void SetLicenseServerPort(int port);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void SetServerType(int type);

		/// <summary>
		/// Each server property group, General, Recording and Sip, comes as three operations: one
		/// returns the whole enum, one returns a single entry, and one writes an entry back.
		/// </summary>
		[OperationContract]
    	[FaultContract(typeof(TException))]
    	TServerPropertiesGeneralEnum GetServerPropertiesGeneralEnum();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	TServerPropertiesGeneralEnum.TServerPropertiesGeneralEntry GetServerPropertiesGeneral();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void SetServerPropertiesGeneral(TServerPropertiesGeneralEnum.TServerPropertiesGeneralEntry entry);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	TServerPropertiesRecordingEnum GetServerPropertiesRecordingEnum();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	TServerPropertiesRecordingEnum.TServerPropertiesRecordingEntry GetServerPropertiesRecording();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void SetServerPropertiesRecording(TServerPropertiesRecordingEnum.TServerPropertiesRecordingEntry entry);

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	TServerPropertiesSipEnum GetServerPropertiesSipEnum();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	TServerPropertiesSipEnum.TServerPropertiesSipEntry GetServerPropertiesSip();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	void SetServerPropertiesSip(TServerPropertiesSipEnum.TServerPropertiesSipEntry entry);

		/// <summary>
		/// The config read here is the same RemoteConnectorConfig type that
		/// SaveRemoteConnectorConfig takes, and that call reports its result as a bool instead of a
		/// fault.
		/// </summary>
		[OperationContract]
    	[FaultContract(typeof(TException))]
    	RemoteConnectorConfig GetRemoteConnectorConfig();

		[OperationContract]
    	[FaultContract(typeof(TException))]
    	bool SaveRemoteConnectorConfig(RemoteConnectorConfig config);
	}
}
