/*
 * Declares the WCF service contract for public number records. After the shared session and
 * version operations, it offers the ref-based edit operations, single-entry add, deletion by ID or
 * by a collection of number strings, and lookups by ID, internal number ID, one number or a list
 * of numbers. Every operation except Ping declares TException as its fault type.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;

using RenviLix.Transport;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport.PublicNumbers;

namespace RenviLix.WebServices.Interfaces
{
    /// <summary>
    /// ProtectionLevel None applies to the whole contract, and no operation here overrides it.
    /// </summary>
    [ServiceContract(ProtectionLevel=System.Net.Security.ProtectionLevel.None)]
	public interface IPublicNumberEnum
	{
        [OperationContract]
        void Ping();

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
        bool HasRole(LanvaNex.Datamanager.BuildInRoles role);

        [OperationContract]
        [FaultContract(typeof(TException))]
        string[] GetPossibleIpPbxUserNames();

        [OperationContract]
        [FaultContract(typeof(TException))]
        TimeSpan GetServerRequestTimeOut();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void Clear(System.Guid RowId);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TOrderBy[] getOrderByList();

        /// <summary>
        /// The entry is passed by ref, so WCF returns it in the reply and the caller's copy is
        /// replaced with the service's version; validateAndSave is sent as a plain flag.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEntry(ref TPublicNumberEnum.TPublicNumberEntry entry, bool validateAndSave);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEnum(ref TPublicNumberEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void reloadEnum(ref TPublicNumberEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TValueList[] getValueLists(uint ValueLists);

        /// <summary>
        /// Because tEntry is passed by ref, the entry comes back in the reply, so any values the
        /// service sets on it during the add reach the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void addPublicNumberEntry(ref TPublicNumberEnum.TPublicNumberEntry tEntry);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void deletePublicNumberEntry(int PublicNumberID);

        /// <summary>
        /// Deletes by number strings rather than by the int ID that deletePublicNumberEntry takes;
        /// the collection is serialized as a sequence of strings.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void DeletePublicNumbers(ICollection<string> publicNumbers);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TPublicNumberEnum getEnumByID(int PublicNumberID);
        
        [OperationContract]
        [FaultContract(typeof(TException))]
        TPublicNumberEnum getEnumByInternalNumberID(int InternalNumberID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TPublicNumberEnum getEnumByNumber(string Number, TOrderBy[] orderByList);

        /// <summary>
        /// Unlike getEnumByNumber, this lookup takes an array of numbers and no orderByList, so the
        /// caller cannot choose an ordering for its result.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        TPublicNumberEnum getEnumByNumberList(string[] Numbers);
    }
}
