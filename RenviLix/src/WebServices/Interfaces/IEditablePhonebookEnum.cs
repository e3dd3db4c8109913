/*
 * Declares a WCF service contract for reading and editing phonebook entries. It carries the same
 * ping, version, current-user, role and timeout operations as the other facades. Entries travel as
 * TEditablePhonebookEnum and its nested entry type. The update, reload and add operations take
 * them by ref, so WCF sends the object in the request and returns the server's version of it to
 * the caller in the reply.
 */
namespace RenviLix.WebServices.Interfaces
{
    using System;
    using System.ServiceModel;

    using RenviLix.Transport;
    using RenviLix.Transport.EditablePhonebook;
    using SWConfigDataSharedLib.Exceptions;
    using System.Net.Security;
    using LanvaNex.Datamanager;

    /// <summary>
    /// ProtectionLevel.None asks WCF for neither signing nor encryption of these messages, unlike
    /// the EncryptAndSign DCF contract.
    /// </summary>
    [ServiceContract(ProtectionLevel = ProtectionLevel.None)]
    public interface IEditablePhonebookEnum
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
        /// The entry comes back through its ref parameter after the call, whatever validateAndSave
        /// was set to.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEntry(ref TEditablePhonebookEnum.TEditablePhonebookEntry entry, bool validateAndSave);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void updateEnum(ref TEditablePhonebookEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void reloadEnum(ref TEditablePhonebookEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TEditablePhonebookEnum getEnum(int EntryID);

        [OperationContract]
        [FaultContract(typeof(TException))]
        TEditablePhonebookEnum getEnumAll();

        [OperationContract]
        [FaultContract(typeof(TException))]
        void addEditablePhoneBookEntry(ref TEditablePhonebookEnum.TEditablePhonebookEntry entry);

        /// <summary>
        /// The three number and description strings and the entry id are ref, so their server-side
        /// values return to the caller; rszName goes to the server only.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(TException))]
        void findEditablePhoneBookEntry(ref string rszNumber, ref string rszSearchNumber, ref string rszDesc, ref int rEntryId, string rszName);

        [OperationContract]
        [FaultContract(typeof(TException))]
        void deleteEditablePhoneBookEntry(int EntryId);
    }
}
