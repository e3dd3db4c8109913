/*
 * Declares a WCF service contract through which a client lists, looks up, adds, updates and
 * deletes TInternalNumberEnum entries. It also checks a proposed internal number, asks for a
 * following one, and fetches collision details and the port bundles that fit a public number. The
 * general operations, from Ping through getValueLists, have the same signatures as in IGroupEnum.
 * Every operation except Ping declares TException as its typed fault. Entries and enums passed by
 * ref are sent to the service and returned changed in the reply.
 */
using System;
using System.Web;
using System.Security.Cryptography;
using Microsoft.IdentityModel.Tokens;
using System.Net.Security;
using System.ServiceModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using LanvaNex.Datamanager;
using LanvaNex.Config;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport.InternalNumbers;
using RenviLix.Server;
using RenviLix.Transport;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Info;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// With ProtectionLevel.None, WCF requires no message-level signing or encryption here; the
    /// binding decides what protection applies.
    /// </summary>
    [ServiceContract(ProtectionLevel = ProtectionLevel.None)]
    public interface IInternalNumberEnum
    {
        /// <summary>
        /// Ping has no FaultContract, so TException is not part of its declared faults.
        /// </summary>
        [OperationContract]
        void Ping();

        [OperationContract]
        [FaultContract(typeof(TException))]
        String[] GetSupportedClientVersions();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserID();

        [OperationContract]
        [FaultContract(typeof(TException))]
        int GetCurrentUserName(out String UserName);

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

        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEntry(ref TInternalNumberEnum.TInternalNumberEntry tEntry, bool validateAndSave);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEnum(ref TInternalNumberEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void reloadEnum(ref TInternalNumberEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TValueList[] getValueLists(uint ValueLists);

        /// <summary>
        /// Because the entry is ref, the client receives the service's version of the added entry
        /// when the call returns; deleting needs only the int ID.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void addInternalNumberEntry(ref TInternalNumberEnum.TInternalNumberEntry tEntry);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void deleteInternalNumberEntry(int InternalNumberID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TInternalNumberEnum getEnumByID(int InternalNumberID);

        /// <summary>
        /// getEnumByNumber, getEnum, getEnumByUserID and getEnumByGroupID accept an orderByList;
        /// getEnumByID takes only the ID.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TInternalNumberEnum getEnumByNumber(string Number, TOrderBy[] orderByList);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TInternalNumberEnum getEnum(TOrderBy[] orderByList);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TInternalNumberEnum getEnumByUserID(int UserID, TOrderBy[] orderByList);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TInternalNumberEnum getEnumByGroupID(int GroupID, TOrderBy[] orderByList);

        /// <summary>
        /// Takes a public number, not an internal one, and returns the matching
        /// TValidPortBundleEnum.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TValidPortBundleEnum GetValidPortBundlesForPublicNumber(string number);

        [OperationContract]
        [FaultContract(typeof(TException))]
        bool CheckInternalNumber(string InternalNumber);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string GetNextInternalNumber(string InternalNumber);

        /// <summary>
        /// The return type is the ICollection interface, so the concrete collection a client gets
        /// depends on WCF serialization and the proxy settings, not on this signature.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        ICollection<InternalCollisionInfo> GetCollisionInfosForInternalNumber(string internalNumber);
    }
}
