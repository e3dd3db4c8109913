/*
 * Defines the WCF service contract through which clients reach user phonebook data. It covers
 * session queries such as the current user, roles and supported versions, reads and writes of a
 * TUserPhoneBookEnum collection, adding, changing and deleting editable entries by ID, and
 * fetching PBX phonebook elements. Every operation except Ping declares TException as a fault, so
 * clients can catch that typed fault detail. The contract sets ProtectionLevel.None, so WCF
 * requires neither signing nor encryption of these messages at the contract level. Parameters
 * marked ref are sent in the request and written back from the reply, while out parameters and
 * return values come back only in the reply.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Net.Security;
using RenviLix.Transport;
using RenviLix.Transport.UserPhoneBook;
using RenviLix.Server.PhonebookManager;
using LanvaNex.Datamanager;

namespace RenviLix.WebServices.Interfaces
{
    [ServiceContract(ProtectionLevel = ProtectionLevel.None)]
    public interface IUserPhoneBookEnum
    {

        /// <summary>
        /// Ping declares no fault contract, so a failure here does not reach the client as a
        /// TException fault. It is still a request-reply call, not a one-way call.
        /// </summary>
        [OperationContract]
        void Ping();

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        string[] GetSupportedClientVersions();

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        int GetCurrentUserID();

        /// <summary>
        /// Two results come back in a single reply: the int return value and the UserName out
        /// parameter.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        int GetCurrentUserName(out string UserName);

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        void CheckVersion();

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        bool HasRole(BuildInRoles role);

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        string[] GetPossibleIpPbxUserNames();

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        TimeSpan GetServerRequestTimeOut();

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        void Clear(Guid RowId);

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        TOrderBy[] getOrderByList();

        /// <summary>
        /// The entry is sent to the service and, because it is passed by ref, the service's version
        /// of it is written back into the caller's variable when the reply arrives. validateAndSave
        /// is only sent, not returned.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        void updateEntry(ref TUserPhoneBookEnum.TUserPhoneBookEntry entry, bool validateAndSave);

        /// <summary>
        /// Unlike reloadEnum, this returns nothing, so any change the service makes to tEnum
        /// reaches the caller only through the ref write-back.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        void updateEnum(ref TUserPhoneBookEnum tEnum);

        /// <summary>
        /// Gives the caller two collections from one call: tEnum is written back through ref, and a
        /// separate TUserPhoneBookEnum is returned.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        TUserPhoneBookEnum reloadEnum(ref TUserPhoneBookEnum tEnum);

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        TUserPhoneBookEnum getEnum(TOrderBy[] orderByList);

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        TUserPhoneBookEnum getEnumNotForUpdate(TOrderBy[] orderByList);

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        TUserPhoneBookEnum getPersonalPhoneBook(int UserID, TOrderBy[] orderByList);

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        TUserPhoneBookEnum getPersonalPhoneBookForReadOnly(int UserID, TOrderBy[] orderByList);

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        int addEditablePhoneBookEntry(string Name, string Number, string SearchNumber, string Description, bool Hide);

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        void deleteEditablePhoneBookEntry(int EntryID);

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        void modifyEditablePhoneBookEntry(int EntryID, string Name, string Number, string SearchNumber, string Description, bool Hide);

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        int GetLocalSiteID();

        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        TPBXPhoneBookEntry GetPBXPhoneEntry();

        /// <summary>
        /// Takes five inputs and answers only through out parameters. Ten arrays, plus
        /// lServerTimeStamp and lServerProcessRef, all come back in the reply, and the void return
        /// carries nothing.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        void GetPBXPhonebookElements(int iUserID, bool bAllEntries, bool bStatus, bool bRichStatus, long lClientTimestamp, out TPBXEditablePhonebookEntryData[] aEntryList, out TPBXPhonebookExternalNumberData[] aExternalNumberEntryList
                                              , out TPBXPhonebookInternalNumberData[] aInternalNumberListEntryList, out TPBXPhonebookPublicNumberData[] aPublicNumberEntryList, out TPBXPhonebookUserData[] aUserEntryList, out TPBXPhonebookGroupData[] aGroupEntryList
                                              , out TPBXPhonebookSiteData[] aSiteList, out long[] aDeletedEntries, out TPBXPhonebookStatusEntry2[] aStatusEntries, out TPBXPhonebookRichStatusEntry[] aRichStatusEntries, out long lServerTimeStamp, out long lServerProcessRef);

        /// <summary>
        /// Has the same inputs and outputs as GetPBXPhonebookElements, plus aUserEmailAddressList
        /// after aSiteList, which makes eleven arrays. Because it is a separate operation, both
        /// versions stay callable.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SWConfigDataSharedLib.Exceptions.TException))]
        void GetPBXPhonebookElementsEx(int iUserID, bool bAllEntries, bool bStatus, bool bRichStatus, long lClientTimestamp, out TPBXEditablePhonebookEntryData[] aEntryList, out TPBXPhonebookExternalNumberData[] aExternalNumberEntryList
                                              , out TPBXPhonebookInternalNumberData[] aInternalNumberListEntryList, out TPBXPhonebookPublicNumberData[] aPublicNumberEntryList, out TPBXPhonebookUserData[] aUserEntryList, out TPBXPhonebookGroupData[] aGroupEntryList
                                              , out TPBXPhonebookSiteData[] aSiteList, out TPBXPhonebookUserEmailAddressData[] aUserEmailAddressList, out long[] aDeletedEntries, out TPBXPhonebookStatusEntry2[] aStatusEntries, out TPBXPhonebookRichStatusEntry[] aRichStatusEntries, out long lServerTimeStamp, out long lServerProcessRef);


    }


}
