/*
 * Declares a WCF service contract through which a client reads, pages through, adds and edits
 * TGroupEnum group entries and their signal relations, and looks up public and internal numbers
 * together with their owners. It also carries general operations: Ping, current user, role check,
 * version checks, order-by list, value lists and server timeout. IInternalNumberEnum declares the
 * same operations with the same signatures. Every operation except Ping declares TException as its
 * typed fault. Entries and whole enums travel by ref, so WCF sends the client's object in the
 * request and hands the service's possibly changed copy back in the reply.
 */
using System;
using System.Web;
using System.Security.Cryptography;
using System.Net.Security;
using System.ServiceModel;
using System.Xml.Serialization;
using LanvaNex.Datamanager;
using LanvaNex.Config;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport.Groups;
using RenviLix.Server;
using RenviLix.Transport;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// ProtectionLevel.None means WCF requires no message signing or encryption for this contract;
    /// any protection comes from the binding in use.
    /// </summary>
    [ServiceContract(ProtectionLevel = ProtectionLevel.None)]
    public interface IGroupEnum
    {
        /// <summary>
        /// Ping alone has no FaultContract, so TException is not among its declared faults in the
        /// published metadata.
        /// </summary>
        [OperationContract]
        void Ping();

        [OperationContract]
        [FaultContract(typeof(TException))]
        String[] GetSupportedClientVersions();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserID();

        /// <summary>
        /// The int result and the out UserName come back together in one reply message.
        /// </summary>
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
        TimeSpan GetServerRequestTimeOut();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void Clear(Guid RowId);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TOrderBy[] getOrderByList();

        /// <summary>
        /// validateAndSave is passed alongside the ref entry; the entry the client holds after the
        /// call is the one the service returned.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEntry(ref TGroupEnum.TGroupEntry tEntry, bool validateAndSave);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEnum(ref TGroupEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void reloadEnum(ref TGroupEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TValueList[] getValueLists(uint ValueLists);

        /// <summary>
        /// The two add calls take the same DataRowID Guid and differ only in naming the group by
        /// int ID or by name; both return a TGroupEntry.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TGroupEnum.TGroupEntry addGroupByGroupID(Guid DataRowID, int GroupID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TGroupEnum.TGroupEntry addGroupByGroupName(Guid DataRowID, String GroupName);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TSignalRelationEnum GetSignalRelations(TGroupEnum.TGroupEntry tEntry);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void SetSignalRelations(TGroupEnum.TGroupEntry tEntry, TSignalRelationEnum tEntries);

        /// <summary>
        /// Of the four filter queries, only the name and internal-name ones take an orderByList;
        /// getOrderByList returns TOrderBy values of the type they accept.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TGroupEnum getEnumByNameFilter(Guid aRowId, int firstRow, int maxRows, String szFilter, TOrderBy[] orderByList);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TGroupEnum getEnumByInternalNameFilter(Guid aRowId, int firstRow, int maxRows, string szFilter, TOrderBy[] orderByList);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TGroupEnum getEnumByGroupIDFilter(Guid aRowId, int firstRow, int maxRows, int GroupID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TGroupEnum getEnumIsEveryoneGroups(Guid aRowId, int firstRow, int maxRows, bool IsEveryoneGroup);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TPublicNumbersWithOwnersViewEnum GetPublicNumberWithOwnerView();

        [OperationContract]
        [FaultContract(typeof(TException))]
        TInternalNumbersWithOwnersViewEnum GetInternalNumberWithOwnerView();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetLocalSiteID();
    }
}
