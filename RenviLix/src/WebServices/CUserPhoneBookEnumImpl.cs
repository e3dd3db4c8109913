/*
 * Serves phone clients over WCF. It covers a user's personal phone book entries, the public
 * editable phone book and the PBX phone book elements with presence status. Every operation
 * follows one pattern: record the call with SDiagnostics, trace it, check the caller's roles
 * through CalleNex, do the work through a data manager or PhonebookManager, and turn any exception
 * into a FaultException<TException>. Personal entries travel as TUserPhoneBookEnum and
 * TUserPhoneBookEntry objects tied to DataSetPhoneClient rows. Before any write, each entry's
 * owner must match the current IpPbx user ID unless isAdmin holds. The object keeps no per-call
 * state, so the static role arrays, trace and process reference are the only shared fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using System.ServiceModel.Description;
using IpPbxCDSSharedServiceLib.CommonModules;
using RenviLix.Transport;
using RenviLix.Transport.UserPhoneBook;
using RenviLix.WebServices.Interfaces;
using LanvaNex;
using LanvaNex.Datamanager;
using LanvaNex.Factories;
using RenviLix.Server.PhonebookManager;
using RenviLix.Server.SyncManager;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using RenviLix.WebServices.WCFUtils;

namespace RenviLix.WebServices
{
    /// <summary>
    /// InstanceContextMode.Single with ConcurrencyMode.Multiple means one instance of this class
    /// serves all clients at the same time. Any instance field added here would be shared across
    /// concurrent calls without locking. MaxItemsInObjectGraph is raised to int.MaxValue so large
    /// phone book results are not limited by the serializer's item count.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = int.MaxValue)]
    public class CUserPhoneBookEnumImpl : IUserPhoneBookEnum
    {
        #region members

        /// <summary>
        /// One trace source shared by all operations; each trace call passes the operation name, so
        /// log lines can be grouped per method.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.SWSConfigDataWS, typeof(CUserPhoneBookEnumImpl));

        /// <summary>
        /// Passed as a group to AssertCallingPrincipalRole for ordinary phone client access to a
        /// caller's own personal phone book. The same array guards reading, updating and reloading
        /// entries.
        /// </summary>
        private static LanvaNex.Datamanager.BuildInRoles[] accessRoles = new LanvaNex.Datamanager.BuildInRoles[] { LanvaNex.Datamanager.BuildInRoles.CDSPhoneClients_User, LanvaNex.Datamanager.BuildInRoles.CDSPhoneClients_PersonalUserPhoneBookOnlySearchLookup, LanvaNex.Datamanager.BuildInRoles.CDSPhoneClients_PersonalUserPhoneBookEdit };
        /// <summary>
        /// Checked by isAdmin to let a caller act on entries of other users.
        /// GetPBXPhonebookElementsEx also asserts it when a caller asks for another user's PBX
        /// elements.
        /// </summary>
        private static LanvaNex.Datamanager.BuildInRoles[] adminRoles = new LanvaNex.Datamanager.BuildInRoles[] { LanvaNex.Datamanager.BuildInRoles.CDSPhoneClients_PersonalUserPhoneBookEdit, LanvaNex.Datamanager.BuildInRoles.CDSAdmins_UserDetails_Edit };
#endregion

        #region IUserPhoneBookEnum Members
        /// <summary>
        /// Has no body, no role check and no trace, so the call only succeeds or fails at the
        /// transport level.
        /// </summary>
        public void Ping()
        {

        }
        #region GetSupportedClientVersions

        public string[] GetSupportedClientVersions()
        {
            // These two calls sit before the try block, so an exception from them reaches the
            // client unwrapped rather than as FaultException<TException>.
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions", false);
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");

            try
            {
                // Needs no role, so clients can ask for the supported versions before they have a
                // valid IpPbx user context.
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.PhoneClient);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", e.Message);

                // Every operation ends in this conversion: SSoapException.CreateTException maps
                // the exception to the transport type, and the client receives it as a typed fault
                // contract.
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region GetCurrentUserID

        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID", false);
            ClassTrace.TraceInfo("GetCurrentUserID", "()");

            try
            {
                // Only the basic CDSPhoneClients_User role is required here, not the wider
                // accessRoles set.
                CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.CDSPhoneClients_User);

                // Other methods treat a result of 0 as "no valid user context", so callers of this
                // method should do the same.
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion

        #region GetCurrentUserName

        /// <summary>
        /// The ID is the return value and the name comes back through the out parameter. On any
        /// failure the method throws, so the out value is never sent back half set.
        /// </summary>
        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName", false);
            ClassTrace.TraceInfo("GetCurrentUserName", "()");

            try
            {
                CalleNex.AssertCallingPrincipalRole(LanvaNex.Datamanager.BuildInRoles.CDSPhoneClients_User);

                int iUserID = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();

                return iUserID;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion

        #region CheckVersion

        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion", false);
            ClassTrace.TraceInfo("CheckVersion", "()");

            try
            {
                // The client version comes from the current server context and must match a key of
                // the supported-versions dictionary exactly. Any match returns at once.
                if (WSConfig.GetSupportedClientVersions(WSConfig.ClientType.PhoneClient).ContainsKey(IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.ClientVersion))
                {
                    return;
                }

                // This exception is thrown inside the try and caught by the handler below. The
                // client therefore receives it as a FaultException carrying the supported versions
                // and its own version.
                throw new SConfigDataException(SMessageResources.ClientVersionNotSupported, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.PhoneClient), IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.ClientVersion);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion

        #region HasRole

        /// <summary>
        /// Turns a failed role assertion into false. Only SSecurityAccessException counts as "no
        /// role"; any other error still reaches the client as a fault.
        /// </summary>
        public bool HasRole(BuildInRoles role)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "HasRole", false);
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch (SSecurityAccessException)
            {
                return false;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region GetPossibleIpPbxUserNames

        /// <summary>
        /// Get the possible IpPbx user names for the current Windows life session user.
        /// If a user is known in more then one IpPbx destination, a windows user maps possible to
        /// be more then one IpPbx user.
        /// (UserPrincipalName or SamAccountName)
        /// </summary>
        /// <returns></returns>
        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames", false);
                // No role check is made, so a caller can find its candidate IpPbx user names
                // before a user context is set up.
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region GetServerRequestTimeOut

        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut", false);
                // Reads the timeout through SCommon, passing this class's trace so messages appear
                // under this service.
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region Clear

        public void Clear(Guid RowId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "Clear", false);
                // Drops whatever the shared DataRowStore singleton keeps under RowId. No role is
                // asserted for this.
                DataRowStore.Instance.RemoveDataSet(RowId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region getOrderByList
        /// <summary>
        /// Returns an OrderBy list for the UserPhoneBook
        /// </summary>
        /// <returns>TOrderBy[] - OrderBy list</returns>
        public TOrderBy[] getOrderByList()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getOrderByList", false);
                // Builds the full order-by list from the schema of an empty PhoneBook table. No
                // data is read and no role is needed.
                return TOrderBy.CreateTransportOrderByList(OrderByFactory.generateCompleteOrderByList(new DataSetPhoneClient().PhoneBook));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getOrderByList", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion

        #region updateEntry
        /// <summary>
        /// Updates a UserPhoneBookEntry. An entry that is marked for deletion is deleted
        /// and an empty entry is returned.
        /// </summary>
        /// <param name="entry"></param>
        /// <param name="validateAndSave">If this flag is true the entry is stored in the database.
        /// Otherwise the entry is reloaded from the database.</param>
        public void updateEntry(ref TUserPhoneBookEnum.TUserPhoneBookEntry entry, bool validateAndSave)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEntry", false);
                ClassTrace.TraceInfo("updateEntry", "({0},{1})", entry.m_EntryID, validateAndSave);
                // Roles are checked before any data set is touched, for both the save path and the
                // reload path.
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPhoneClient dm = new DMPhoneClient();
                DataSetPhoneClient ds;

                // True writes the client's bound row to the database. False discards client
                // changes and reloads the entry by m_EntryID.
                if (validateAndSave)
                {
                    int _userID = CalleNex.GetCurrentIpPbxUserID();
                    // A user ID of 0 means the caller has no IpPbx user. Only callers that pass
                    // isAdmin may save without one.
                    if (_userID == 0 && !isAdmin)
                    {
                        throw new SSecurityException("No valid user context");
                    }

                    // Don't manipulate the entries of a different user
                    if (entry.m_UserID != _userID && !isAdmin)
                    {
                        throw new SArgumentException(SMessageResources.NoPrivilegedCaller);
                    }

                    // The entry refers to a server-side row and data set. Both are fetched from
                    // the entry rather than rebuilt from the transport fields.
                    DataSetPhoneClient.PhoneBookRow r = entry.GetBoundDataRow();

                    ds = entry.GetBoundDataSet();

                    // Fields of a DataRow in the Deleted state cannot be read, so a deleted entry
                    // is answered with a new empty entry. In the other branch the entry is
                    // refreshed from the saved row so values written during the save reach the
                    // client.
                    if (r.RowState == DataRowState.Deleted)
                    {
                        dm.updateDataSetWithUserPhoneBook(ds);
                        entry = new TUserPhoneBookEnum.TUserPhoneBookEntry();
                    }
                    else
                    {
                        dm.updateDataSetWithUserPhoneBook(ds);
                        entry.Init(r);
                    }
                }
                else
                {
                    // Any failure to get the bound data set, for example an entry never tied to
                    // one, falls back to a fresh data set, so the reload still runs.
                    try
                    {
                        ds = entry.GetBoundDataSet();
                    }
                    catch
                    {
                        ds = new DataSetPhoneClient();
                    }
                    // Loads the one row for m_EntryID into ds and copies it into the entry that
                    // goes back to the client.
                    entry.Init(dm.fillDataSetWithSinglePhoneBookEntry(ds, entry.m_EntryID));
                    // The owner is known only after loading, so the read check comes afterwards.
                    // If it fails, the call becomes a fault and the loaded values are not
                    // returned.
                    AssertPersonalPhoneBookReadAccess(entry.m_UserID);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("updateEntry", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion

        #region updateEnum

        /// <summary>
        /// Updates a UserPhoneBookEnum. - With validation and storage of the data set.
        /// </summary>
        /// <param name="tEnum"></param>
        public void updateEnum(ref TUserPhoneBookEnum tEnum)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEnum", false);
                ClassTrace.TraceInfo("updateEnum", "()");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPhoneClient dm = new DMPhoneClient();
                // Null means both the live and the deleted lists are empty. In that case nothing
                // is saved and tEnum goes back unchanged.
                TUserPhoneBookEnum.TUserPhoneBookEntry firstEntry = getFirstEntry(tEnum);
                int _userID = CalleNex.GetCurrentIpPbxUserID();
                if (_userID == 0 && !isAdmin)
                {
                    throw new SSecurityException("No valid user context");
                }

                // Check the client for all entries to avoid manipulation of entries of others
                foreach (TUserPhoneBookEnum.TUserPhoneBookEntry entry in tEnum.UserPhoneBookEntries)
                {
                    ClassTrace.TraceVerbose("updateEnum", "Entry: {0},{1},{2}", entry.m_Name, entry.m_Number, entry.m_Hide);
                    if (entry.m_UserID != _userID  && !isAdmin)
                    {
                        throw new SArgumentException(SMessageResources.NoPrivilegedCaller);
                    }
                }
                // Deleted entries get the same owner check, so a caller cannot remove another
                // user's rows by listing them only as deleted.
                foreach (TUserPhoneBookEnum.TUserPhoneBookEntry entry in tEnum.UserPhoneBookDeletedEntries)
                {
                    if (entry.m_UserID != _userID && !isAdmin)
                    {
                        throw new SArgumentException(SMessageResources.NoPrivilegedCaller);
                    }
                }

                if (firstEntry != null)
                {
                    // Finds the single data set that all bound entries share, or a new one when
                    // none is bound. Entries from two different data sets stop the update here.
                    DataSetPhoneClient ds = CheckEnumDataSet(tEnum, true);

                    // Applies the transport entries to ds. ds is passed by ref, so it may be
                    // replaced, and the saved set is the one coming back.
                    tEnum.UpdateDataSet(ref ds);

                    dm.updateDataSetWithUserPhoneBook(ds);
                    // Rebuilds the client's enum from the saved data set so it sees the stored
                    // state, not the state it sent.
                    tEnum = new TUserPhoneBookEnum(ds);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("updateEnum", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region reloadEnum

        /// <summary>
        /// Reloads the entries of a TUserPhoneBookEnum from the database.
        /// Deleted entries disappear from the list.
        /// </summary>
        /// <param name="tEnum"></param>
        public TUserPhoneBookEnum reloadEnum(ref TUserPhoneBookEnum tEnum)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "reloadEnum", false);
                ClassTrace.TraceInfo("reloadEnum", "()");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPhoneClient dm = new DMPhoneClient();
                // Starts from an empty data set and loads each entry by ID, one database call per
                // entry. Rows that no longer exist add nothing, so those entries are absent from
                // the result.
                DataSetPhoneClient ds = new DataSetPhoneClient();

                foreach (TUserPhoneBookEnum.TUserPhoneBookEntry entry in tEnum.UserPhoneBookEntries)
                {
                    dm.fillDataSetWithSinglePhoneBookEntry(ds, entry.m_EntryID);
                }

                // The result is a new enum built from the reloaded rows; the tEnum passed in is
                // not reassigned.
                TUserPhoneBookEnum result = new TUserPhoneBookEnum(ds);
                foreach (TUserPhoneBookEnum.TUserPhoneBookEntry loaded in result.UserPhoneBookEntries)
                {
                    // Owners are known only once rows are loaded. Each row owned by someone other
                    // than the caller needs the personal phone book roles, and one failure rejects
                    // the whole reload.
                    AssertPersonalPhoneBookReadAccess(loaded.m_UserID);
                }

                return result;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("reloadEnum", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion

        #region getEnum
        /// <summary>
        /// returns the TUserPhoneBookEnum of the current user.
        /// </summary>
        /// <param name="orderByList">Order by list for the result.</param>
        /// <returns>TUserPhoneBookEnum - an enum with the entries of the current user</returns>
        public TUserPhoneBookEnum getEnum(TOrderBy[] orderByList)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnum", false);
                ClassTrace.TraceInfo("getEnum", "()");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Unlike the update methods, a user ID of 0 is rejected here even for admins,
                // because this reads the caller's own phone book.
                int _userID = CalleNex.GetCurrentIpPbxUserID();
                if (_userID == 0)
                {
                    throw new SSecurityException("No valid user context");
                }

                DMPhoneClient dm = new DMPhoneClient();
                DataSetPhoneClient ds = new DataSetPhoneClient();

                dm.fillDataSetWithUserPhonebook(ds, _userID);

                // The one-argument constructor is the form used for editing; getEnumNotForUpdate
                // passes false instead.
                return new TUserPhoneBookEnum(ds);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getEnum", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region getEnumNotForUpdate

        public TUserPhoneBookEnum getEnumNotForUpdate(TOrderBy[] orderByList)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnum", false);
                ClassTrace.TraceInfo("getEnum", "()");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                int _userID = CalleNex.GetCurrentIpPbxUserID();
                // Same user check as getEnum; the only difference is the false passed when
                // building the result.
                if (_userID == 0)
                {
                    throw new SSecurityException("No valid user context");
                }

                DMPhoneClient dm = new DMPhoneClient();
                DataSetPhoneClient ds = new DataSetPhoneClient();

                dm.fillDataSetWithUserPhonebook(ds, _userID);

                return new TUserPhoneBookEnum(ds, false);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getEnum", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region getPersinalPhonebook
        /// <summary>
        /// Public entry point for the editable form of the result; it forwards readOnly false.
        /// </summary>
        public TUserPhoneBookEnum getPersonalPhoneBook(int UserID, TOrderBy[] orderByList)
        {
            return getPersonalPhoneBook(UserID, orderByList, false);
        }

        /// <summary>
        /// Public entry point for the read-only form; it forwards readOnly true, which becomes
        /// false in the enum constructor.
        /// </summary>
        public TUserPhoneBookEnum getPersonalPhoneBookForReadOnly(int UserID, TOrderBy[] orderByList)
        {
            return getPersonalPhoneBook(UserID, orderByList, true);
        }

        private TUserPhoneBookEnum getPersonalPhoneBook(int UserID, TOrderBy[] orderByList, bool readOnly)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getPersonalPhoneBook", false);
                ClassTrace.TraceInfo("getPersonalPhoneBook", "(UserID:{0}, ..., ReadOnly;: {1})", UserID, readOnly);

                // Reading one's own book needs accessRoles. Reading another user's book asserts
                // the two personal phone book roles instead. For example, caller 12 asking for
                // UserID 12 takes the else branch; asking for 15 takes this branch.
                if (CalleNex.GetCurrentIpPbxUserID() != UserID)
                {
                    CalleNex.AssertCallingPrincipalRole(new LanvaNex.Datamanager.BuildInRoles[] { LanvaNex.Datamanager.BuildInRoles.CDSPhoneClients_PersonalUserPhoneBookOnlySearchLookup, LanvaNex.Datamanager.BuildInRoles.CDSPhoneClients_PersonalUserPhoneBookEdit });
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }

                DMPhoneClient dm = new DMPhoneClient();
                DataSetPhoneClient ds = new DataSetPhoneClient();

                // The phone book of UserID is loaded whichever branch ran; the checks above are
                // the only gate.
                dm.fillDataSetWithUserPhonebook(ds, UserID);

                // The constructor flag is the inverse of readOnly, so true here means the enum is
                // built for update.
                return new TUserPhoneBookEnum(ds, !readOnly);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getPersonalPhoneBook", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region PBX Functionality

        #region GetPBXPhoneEntry

        /// <summary>
        /// Returns a new default entry with no role check and no trace.
        /// </summary>
        public TPBXPhoneBookEntry GetPBXPhoneEntry()
        {
            // Provide the existence in the interface to allow client and server to work!
            return new TPBXPhoneBookEntry();
        }

        #endregion

        #region GetPBXPhonebookElements

        /// <summary>
        /// Calls GetPBXPhonebookElementsEx and discards the user e-mail address list it returns.
        /// All checks and errors come from that method.
        /// </summary>
        public void GetPBXPhonebookElements(int iUserID, 
                                                bool bAllEntries,
                                                bool bStatus,
                                                bool bRichStatus,
                                                long lClientTimestamp, 
                                                out TPBXEditablePhonebookEntryData[] aEntryList,
                                                out TPBXPhonebookExternalNumberData[] aExternalNumberEntryList,
                                                out TPBXPhonebookInternalNumberData[] aInternalNumberListEntryList,
                                                out TPBXPhonebookPublicNumberData[] aPublicNumberEntryList,
                                                out TPBXPhonebookUserData[] aUserEntryList, 
                                                out TPBXPhonebookGroupData[] aGroupEntryList, 
                                                out TPBXPhonebookSiteData[] aSiteList,
                                                out long[] aDeletedEntries, 
                                                out TPBXPhonebookStatusEntry2[] aStatusEntries, 
                                                out TPBXPhonebookRichStatusEntry[] aRichStatusEntries, 
                                                out long lServerTimeStamp,
                                                out long lServerProcessRef)
        {
            // Receives the e-mail list only because the Ex signature requires it; it is never
            // returned.
            TPBXPhonebookUserEmailAddressData[] aUserEmailAddressList;

            GetPBXPhonebookElementsEx(iUserID, bAllEntries, bStatus, bRichStatus, lClientTimestamp,
                 out aEntryList, out aExternalNumberEntryList, out aInternalNumberListEntryList, out aPublicNumberEntryList,
                 out aUserEntryList, out aGroupEntryList, out aSiteList, out aUserEmailAddressList,
                 out aDeletedEntries, out aStatusEntries, out aRichStatusEntries, out lServerTimeStamp, out lServerProcessRef);
        }

        public void GetPBXPhonebookElementsEx(int iUserID,
                                                             bool bAllEntries,
                                                             bool bStatus,
                                                             bool bRichStatus,
                                                             long lClientTimestamp, 
                                                             out TPBXEditablePhonebookEntryData[] aEntryList,
                                                             out TPBXPhonebookExternalNumberData[] aExternalNumberEntryList,
                                                             out TPBXPhonebookInternalNumberData[] aInternalNumberListEntryList,
                                                             out TPBXPhonebookPublicNumberData[] aPublicNumberEntryList,
                                                             out TPBXPhonebookUserData[] aUserEntryList, 
                                                             out TPBXPhonebookGroupData[] aGroupEntryList, 
                                                             out TPBXPhonebookSiteData[] aSiteList, 
                                                             out TPBXPhonebookUserEmailAddressData[] aUserEmailAddressList, 
                                                             out long[] aDeletedEntries, 
                                                             out TPBXPhonebookStatusEntry2[] aStatusEntries, 
                                                             out TPBXPhonebookRichStatusEntry[] aRichStatusEntries, 
                                                             out long lServerTimeStamp,
                                                             out long lServerProcessRef)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPBXPhonebookElements", false);
                ClassTrace.TraceInfo("GetPBXPhonebookElements", "({0},{1},{2},{3},{4})", iUserID, bAllEntries, bStatus, bRichStatus, lClientTimestamp);

                // Set first from the static value fixed when the type was initialized. It stays
                // the same for the life of the process, so a client can compare it between calls.
                lServerProcessRef = ms_lServerProcessRef;

                // Any ID of 0 or below, for example -1, is replaced with the caller's own IpPbx
                // user ID before the role check.
                if (iUserID <= 0)  // use actual windows user phonebook - as all others 
                {
                    iUserID = CalleNex.GetCurrentIpPbxUserID();
                }

                // Asking for another user's elements needs adminRoles; asking for one's own needs
                // accessRoles.
                if (iUserID != CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(adminRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }

                // These are only starting capacities; the lists grow as PhonebookManager fills
                // them.
                const int iDfInitialNumberOfEntries = 200;

                List<TPBXEditablePhonebookEntryData> paEntryList = new List<TPBXEditablePhonebookEntryData>(iDfInitialNumberOfEntries);
                List<TPBXPhonebookExternalNumberData> paExternalNumberEntryList = new List<TPBXPhonebookExternalNumberData>(iDfInitialNumberOfEntries);
                List<TPBXPhonebookInternalNumberData> paInternalNumberListEntryList = new List<TPBXPhonebookInternalNumberData>(iDfInitialNumberOfEntries);
                List<TPBXPhonebookPublicNumberData> paPublicNumberEntryList = new List<TPBXPhonebookPublicNumberData>(iDfInitialNumberOfEntries);
                List<TPBXPhonebookUserData>      paUserEntryList = new List<TPBXPhonebookUserData>(iDfInitialNumberOfEntries);
                List<TPBXPhonebookGroupData> paGroupEntryList = new List<TPBXPhonebookGroupData>(20);
                List<TPBXPhonebookSiteData> paSiteList = new List<TPBXPhonebookSiteData>(2);
                List<TPBXPhonebookUserEmailAddressData> paUserEmailAddressList = new List<TPBXPhonebookUserEmailAddressData>(iDfInitialNumberOfEntries);
                // Stays empty here and is passed to GetRichStatusEntries as the filter list.
                List<QualilifiedEntityID> paFilterOnlyTheseEntries = new List<QualilifiedEntityID>();

                // Both branches make the same call. A full request only resets lClientTimestamp to
                // long.MinValue first. That reset also carries into the status queries below, so a
                // client timestamp of 5000 with bAllEntries true asks for everything since the
                // earliest time.
                if (bAllEntries)
                {
                    lClientTimestamp = long.MinValue;
                    // The public phone book fills the lists whatever iUserID is; the user ID only
                    // affects the status queries below.
                    PhonebookManager.GetPublicPhonebook(false, lClientTimestamp, out lServerTimeStamp, paEntryList, paInternalNumberListEntryList, paPublicNumberEntryList, paExternalNumberEntryList, paGroupEntryList, paUserEntryList, paSiteList, paUserEmailAddressList, out aDeletedEntries);
                }
                else
                {
                    PhonebookManager.GetPublicPhonebook(false, lClientTimestamp, out lServerTimeStamp, paEntryList, paInternalNumberListEntryList, paPublicNumberEntryList, paExternalNumberEntryList, paGroupEntryList, paUserEntryList, paSiteList, paUserEmailAddressList, out aDeletedEntries);
                }

                // Lists become arrays for the out parameters that the data contract serializes.
                aEntryList = paEntryList.ToArray(); 
                aExternalNumberEntryList = paExternalNumberEntryList.ToArray(); 
                aInternalNumberListEntryList = paInternalNumberListEntryList.ToArray();
                aPublicNumberEntryList = paPublicNumberEntryList.ToArray();
                aUserEntryList = paUserEntryList.ToArray(); 
                aGroupEntryList = paGroupEntryList.ToArray(); 
                aSiteList =  paSiteList.ToArray();
                aUserEmailAddressList = paUserEmailAddressList.ToArray();

                // Starts as true and is cleared only when the caller reads its own elements and
                // holds CDSAdmins_UserOrGroup or CDSAdmins_UserDetails_Edit. An admin reading
                // another user's ID keeps true.
                bool bInvisiblePrefixed = true;

                if ((iUserID == CalleNex.GetCurrentIpPbxUserID()))
                {
                    // Checks role names with IsInRole on the principal, using the enum's ToString
                    // names, rather than asserting. A missing role here does not throw.
                    if (CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.CDSAdmins_UserOrGroup.ToString()) ||
                        CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.CDSAdmins_UserDetails_Edit.ToString()))
                    {
                        bInvisiblePrefixed = false;
                    }
                }

                // When status is not wanted, an empty array is returned rather than null, so every
                // out array holds a value after success.
                if (bStatus)
                {
                    aStatusEntries = PhonebookManager.GetStatusEntriesEx(lClientTimestamp, SyncManager.iSideID, iUserID, bInvisiblePrefixed).ToArray();
                }
                else
                {
                    aStatusEntries = new TPBXPhonebookStatusEntry2[0];
                }

                if (bRichStatus)
                {
                    // Uses the same timestamp, site ID and visibility flag as the status query,
                    // plus the empty filter list.
                    aRichStatusEntries = PhonebookManager.GetRichStatusEntries(lClientTimestamp, SyncManager.iSideID, iUserID, bInvisiblePrefixed, paFilterOnlyTheseEntries).ToArray();
                }
                else
                {
                    aRichStatusEntries = new TPBXPhonebookRichStatusEntry[0];
                }

                ClassTrace.TraceInfo("GetPBXPhonebookElements", "done");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPBXPhonebookElements", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion

        #region GetLocalSiteID

        public int GetLocalSiteID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetLocalSiteID", false);
            ClassTrace.TraceInfo("GetLocalSiteID", "()");

            try
            {
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Returns the same site ID that GetPBXPhonebookElementsEx passes to the status
                // queries.
                return SyncManager.iSideID;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetLocalSiteID", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #endregion

        #endregion // PBX functionality

        #region addEditablePhoneBookEntry
        /// <summary>
        /// Creates a new PhonebookEntry in the EditablePhonebook
        /// </summary>
        /// <param name="Name">Name of entry</param>
        /// <param name="Number">Number of entry</param>
        /// <param name="SearchNumber">SearchNumber of entry</param>
        /// <param name="Description">Description of entry</param>
        /// <param name="Hide">Hide flag of entry</param>
        /// <returns>EntryID of the new entry</returns>
        public int addEditablePhoneBookEntry(string Name, string Number, string SearchNumber, string Description, bool Hide)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "addEditablePhoneBookEntry", false);
                ClassTrace.TraceInfo("addEditablePhoneBookEntry", "({0},{1},{2},{3},{4})", Name, Number, SearchNumber, Description, Hide);
                // Writing to the public editable phone book needs the CDSAdmins_PhonebookEditing
                // role, not the phone client roles.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSAdmins_PhonebookEditing);

                DMEditablePhoneBook dm = new DMEditablePhoneBook();

                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
                // The row is added to an empty data set, so updateDataSet sees exactly one new row
                // to insert.
                DataSetEditablePhoneBook.EditablePhonebookRow r = ds.EditablePhonebook.AddEditablePhonebookRow(Name, Number, SearchNumber, Description, Hide);

                dm.updateDataSet(ds);

                // Runs only after the save returned without error; a failed save skips the dirty
                // mark.
                PhonebookManager.SetDirty();

                // EntryID is read from the row after the save, so it is whatever value the save
                // left in the row.
                return r.EntryID;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("addEditablePhoneBookEntry", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region modifyEditablePhoneBookEntry
        /// <summary>
        /// Modifies the PhonebookEntry with the given EntryID in the given fashion
        /// </summary>
        /// <param name="EntryID">ID of TPhonebookEntry to modify</param>
        /// <param name="Name">Name of the PhonebookEntry</param>
        /// <param name="Number">Number of the PhonebookEntry</param>
        /// <param name="SearchNumber">SearchNumber of the PhonebookEntry</param>
        /// <param name="Description">Description of the PhonebookEntry</param>
        /// <param name="Hide">Hide flag of the PhonebookEntry</param>
        public void modifyEditablePhoneBookEntry(int EntryID, string Name, string Number, string SearchNumber, string Description, bool Hide)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "modifyEditablePhoneBookEntry", false);
                ClassTrace.TraceInfo("modifyEditablePhoneBookEntry", "({0},{1},{2},{3},{4},{5})", EntryID, Name, Number, SearchNumber, Description, Hide);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSAdmins_PhonebookEditing);

                DMEditablePhoneBook dm = new DMEditablePhoneBook();

                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
                // Loads the entry for EntryID into the fresh data set so the change applies to the
                // stored row.
                dm.fillDataSet(ref ds, EntryID, true);

                // Zero rows means the ID does not exist, and more than one is also rejected; both
                // give NoSuchEntry.
                if (ds.EditablePhonebook.Rows.Count != 1)
                {
                    throw new SArgumentException(SMessageResources.NoSuchEntry);
                }

                DataSetEditablePhoneBook.EditablePhonebookRow r = (DataSetEditablePhoneBook.EditablePhonebookRow)ds.EditablePhonebook.Rows[0];
                // All five fields are overwritten with the given values, so callers must send the
                // full entry, not just the changed fields.
                r.Name = Name;
                r.Number = Number;
                r.SearchNumber = SearchNumber;
                r.Description = Description;
                r.Hide = Hide;

                dm.updateDataSet(ds);

                PhonebookManager.SetDirty();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("modifyEditablePhoneBookEntry", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region deleteEditablePhoneBookEntry
        /// <summary>
        /// Marks the PhonebookEntry with the given EntryID as deleted
        /// </summary>
        /// <param name="EntryID">ID of TPhonebookEntry to mark as deleted</param>
        public void deleteEditablePhoneBookEntry(int EntryID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "deleteEditablePhoneBookEntry", false);
                ClassTrace.TraceInfo("deleteEditablePhoneBookEntry", "({0})", EntryID);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CDSAdmins_PhonebookEditing);

                DMEditablePhoneBook dm = new DMEditablePhoneBook();

                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
                dm.fillDataSet(ref ds, EntryID, true);

                if (ds.EditablePhonebook.Rows.Count != 1)
                {
                    throw new SArgumentException(SMessageResources.NoSuchEntry);
                }

                ((DataSetEditablePhoneBook.EditablePhonebookRow)ds.EditablePhonebook.Rows[0]).Delete();

                // DataRow.Delete only set the row's state to Deleted in memory; nothing reaches
                // storage until updateDataSet runs here.
                dm.updateDataSet(ds);

                PhonebookManager.SetDirty();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("modifyEditablePhoneBookEntry", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion
        #endregion

        #region Private Helper Member
        /// <summary>
        /// Asserts that the caller may read entries of the personal phonebook of the given user
        /// </summary>
        /// <param name="ownerUserID">UserID of the phonebook owner</param>
        private void AssertPersonalPhoneBookReadAccess(int ownerUserID)
        {
            // Entries owned by the caller pass without any extra role. For any other owner, the
            // personal phone book roles are asserted and a missing role throws.
            if (ownerUserID != CalleNex.GetCurrentIpPbxUserID())
            {
                CalleNex.AssertCallingPrincipalRole(new LanvaNex.Datamanager.BuildInRoles[] { LanvaNex.Datamanager.BuildInRoles.CDSPhoneClients_PersonalUserPhoneBookOnlySearchLookup, LanvaNex.Datamanager.BuildInRoles.CDSPhoneClients_PersonalUserPhoneBookEdit });
            }
        }

        /// <summary>
        /// Returns the first entry of the enum, taken from the entries or else from the deleted entries
        /// </summary>
        /// <param name="tEnum">Enum to check</param>
        /// <returns>First TUserPhoneBookEntry, or null if the enum holds no entries</returns>
        private TUserPhoneBookEnum.TUserPhoneBookEntry getFirstEntry(TUserPhoneBookEnum tEnum)
        {
            // Live entries win over deleted ones. The result is used only as a test for emptiness
            // and never read further.
            if (tEnum.UserPhoneBookEntries.Length > 0)
            {
                return tEnum.UserPhoneBookEntries[0];
            }
            else if (tEnum.UserPhoneBookDeletedEntries.Length > 0)
            {
                return tEnum.UserPhoneBookDeletedEntries[0];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Scans live entries first, then deleted ones, sharing one ds reference between both
        /// scans. With autoCreate false the result may be null when no entry is bound.
        /// </summary>
        private DataSetPhoneClient CheckEnumDataSet(TUserPhoneBookEnum tEnum, bool autoCreate)
        {
            DataSetPhoneClient ds = null;

            CheckEnumDataSet(ref ds, tEnum.UserPhoneBookEntries);
            CheckEnumDataSet(ref ds, tEnum.UserPhoneBookDeletedEntries);

            if (ds == null && autoCreate)
            {
                return new DataSetPhoneClient();
            }
            else
            {
                return ds;
            }
        }

        /// <summary>
        /// Entries whose m_DataRowId is Guid.Empty are not bound and are skipped. All bound entries
        /// must return the same data set object. For example, A and B bound to one set and C to
        /// another stops the update.
        /// </summary>
        private void CheckEnumDataSet(ref DataSetPhoneClient ds, TUserPhoneBookEnum.TUserPhoneBookEntry[] entries)
        {
            foreach (TUserPhoneBookEnum.TUserPhoneBookEntry entry in entries)
            {
                if (!entry.m_DataRowId.Equals(Guid.Empty))
                {
                    if (ds == null)
                    {
                        ds = entry.GetBoundDataSet();
                    }
                    else if (ds != entry.GetBoundDataSet())
                    {
                        throw new SSystemCodeException("Enum contains entries in more than one dataset. UpdateEnum is impossible.");
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Checked again on every read, and any exception counts as false. updateEntry may assert
        /// adminRoles twice in one call.
        /// </summary>
        private bool isAdmin
        {
            get
            {
                try
                {
                    CalleNex.AssertCallingPrincipalRole(adminRoles);

                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Fixed once per application domain when the type is initialized, from local time ticks.
        /// Every call in this process therefore reports the same value.
        /// </summary>
        internal static long ms_lServerProcessRef = DateTime.Now.Ticks;
    }
}
