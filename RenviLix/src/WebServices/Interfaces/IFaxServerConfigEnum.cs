/*
 * Declares a WCF service contract for fax server configuration: reading and saving configuration
 * lists, server info and status text, per-channel status, feature lists, the forwarding table
 * view, license counts and the last journal print time. After the eight shared operations, it
 * follows the same entry and list pattern as the fax job contract, where ref parameters return the
 * service's changes to the caller. Every operation except Ping may fail with a typed TException
 * fault.
 */
using System;
using System.ServiceModel;
using System.Security.Permissions;
using RenviLix.Transport.FaxServerConfig;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.WebServices.Interfaces
{
    [ServiceContractAttribute(ProtectionLevel = System.Net.Security.ProtectionLevel.None)]
    public interface IFaxServerConfigEnum
    {
        [OperationContract]
        void Ping();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        String[] GetSupportedClientVersions();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int GetCurrentUserID();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        int GetCurrentUserName(out String UserName);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        void CheckVersion();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        bool HasRole(LanvaNex.Datamanager.BuildInRoles role);

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();

        [OperationContract]
        [FaultContractAttribute(typeof(TException))]
        TimeSpan GetServerRequestTimeOut();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void Clear(System.Guid RowId);

        [OperationContract]
        [FaultContract(typeof(TException))]
        RenviLix.Transport.TOrderBy[] getOrderByList();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEntry(ref TFaxServerConfigEnum.TFaxServerConfigEntry entry, bool validateAndSave);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEnum(ref TFaxServerConfigEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void reloadEnum(ref TFaxServerConfigEnum tEnum);

        /// <summary>
        /// ValueLists is an unrestricted uint, so the implementation alone decides which values are
        /// accepted.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        RenviLix.Transport.TValueList[] getValueLists(uint ValueLists);

        /// <summary>
        /// Operation names must be unique within one WCF contract. That is why the variant with the
        /// same two flags has its own name, GetEnumNotForUpdate, instead of being an overload.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxServerConfigEnum GetEnum(bool IncludeChannels, bool IncludePrinters);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxServerConfigEnum GetEnumNotForUpdate(bool IncludeChannels, bool IncludePrinters);

        [OperationContract]
        [FaultContract(typeof(TException))]
        RenviLix.Transport.TFaxServerInfo GetServerInfo();

        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetServerStatusString();

        /// <summary>
        /// Channel status is read and written per ChannelID, in the same get and set pair that the
        /// job contract uses per JobID.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        RenviLix.Transport.FaxServerConfig.TFaxChannelStatusEnum.TFaxChannelStatusEntry getFaxChannelStatusEntry(int ChannelID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void setFaxChannelStatusEntry(int ChannelID, RenviLix.Transport.FaxServerConfig.TFaxChannelStatusEnum.TFaxChannelStatusEntry entry);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxChannelStatusEnum GetFaxChannelStatusEnum();

        /// <summary>
        /// Features is passed by ref: the array the client sends is replaced by the one the service
        /// returns, and the string result arrives in that same reply.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        String FillFeatureList(int UserID, ref RenviLix.Transport.TFeature[] Features);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TFaxFwdTableViewEnum GetFaxFwdTableView();

        /// <summary>
        /// The int result and both uint out values return together in a single reply.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetTotalLicenses(out uint EffectiveTotalFaxUsers, out uint EffectiveTotalFaxChannels);

        [OperationContract]
        [FaultContract(typeof(TException))]
        System.DateTime GetLastJournalPrintTime();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetLastJournalPrintTime(System.DateTime printTime);

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetAvailableLicenses();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetTotalLicensesCloudLicensed();
    }
}
