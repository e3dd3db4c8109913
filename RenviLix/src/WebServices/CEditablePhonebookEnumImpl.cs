/*
 * Serves the editable phonebook as a WCF service with one shared instance that may run calls
 * concurrently, together with session helpers for version checks, role probes and the current
 * user. Reads fill a DataSetEditablePhoneBook through DMEditablePhoneBook and return it wrapped in
 * a TEditablePhonebookEnum. Updates work on entries bound to a server-side DataSet through their
 * m_DataRowId, save it with updateDataSet and then mark PhonebookManager dirty, with updateEntry
 * and updateEnum also queuing a user reload. Each data operation checks accessRoles or writeRoles
 * through CalleNex before reading or writing data, and failures reach the client as
 * FaultException<TException>.
 */
using System;
using System.Data;
using System.ServiceModel;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;

using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;

using IpPbxCDSSharedServiceLib.Services.WCFUtils;

using LanvaNex.Datamanager;
using LanvaNex.Factories;

using RenviLix.Transport;
using RenviLix.Transport.EditablePhonebook;

using RenviLix.Server.PhonebookManager;

using RenviLix.Security;

using RenviLix.ChangeManagement;

namespace RenviLix.WebServices
{
    /// <summary>
    /// Implements the <see cref="IEditablePhonebookEnum"/> interface.
    /// </summary>
    [ServiceBehavior( IncludeExceptionDetailInFaults = true
                    , ConcurrencyMode = ConcurrencyMode.Multiple
                    , InstanceContextMode = InstanceContextMode.Single
                    , MaxItemsInObjectGraph = int.MaxValue
     )]
    public class CEditablePhonebookEnumImpl : IEditablePhonebookEnum
    {
        /// <summary>
        /// For tracing I.E. Logging Module for Server means ALL for now. Instance not yet required, since singleton as all webservice impl classes.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.PhonebookServerModule, typeof(CEditablePhonebookEnumImpl));

        /// <summary>
        /// Passed as a whole array to AssertCallingPrincipalRole on every read path: enumeration,
        /// the sort list, the name lookup and the discard branch of updateEntry.
        /// </summary>
        public BuildInRoles[] accessRoles = { BuildInRoles.DeviceRoleIpPbx, BuildInRoles.CoreAdmin };
        /// <summary>
        /// Checked instead of accessRoles wherever the phonebook changes: saving in updateEntry,
        /// updateEnum, insert and delete.
        /// </summary>
        public BuildInRoles[] writeRoles = { BuildInRoles.CoreAdmin };

        /// <summary>
        /// Does nothing and asserts no role, so a completed call only shows that the service
        /// answered.
        /// </summary>
        public void Ping() { }

        public string[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions", false); // Will not throw
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            try
            {
                // Lists the versions configured for AdminClient; CheckVersion tests the caller
                // against the same list.
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID", false); // Will not throw
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                // Only the ServerLogin role is needed; the ID is taken from the calling principal,
                // not from a parameter.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.ServerLogin);
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", ex.Message);
                // Unlike most catches in this class, the full exception is always traced here.
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName", false); // Will not throw
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.ServerLogin);
                int iResult = CalleNex.GetCurrentIpPbxUserID();
                // The ID is the return value and the name comes back through the out parameter,
                // both read from the same calling principal.
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return iResult;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion", false); // Will not throw
            ClassTrace.TraceInfo("CheckVersion", "()");
            try
            {
                var dic = WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient);
                // The caller's version from SServerContext.Current is looked up as a key of the
                // AdminClient version dictionary; when absent, an SConfigDataException carrying
                // the supported list and the caller's version is thrown and turned into a fault by
                // the catch.
                if (!dic.ContainsKey(SServerContext.Current.ClientVersion))
                {
                    throw new SConfigDataException(SMessageResources.NMP_ConfigDataAdminClientNotSupported,
                                                  new object[] { WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient),
                                                                 SServerContext.Current.ClientVersion
                                                  }
                                                   );
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public bool HasRole(BuildInRoles role)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "HasRole", false); // Will not throw
                // Turns the assertion into a boolean: true is returned only when it does not
                // throw.
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch (SSecurityAccessException)
            {
                // A denied role is an expected answer, so SSecurityAccessException yields false;
                // this catch must stay before the general one, since C# rejects a general catch
                // placed ahead of a more specific one.
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure still reaches the client as a fault, not as false.
                ClassTrace.TraceError("HasRole", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames", false); // Will not throw
                // The names are resolved by CalleNex for the current caller.
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut", false); // Will not throw
                // The timeout is computed by SCommon, which receives this class's trace object.
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void Clear(Guid RowId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "Clear", false); // Will not throw
                // Removes the DataSet held under RowId from the DataRowStore singleton, which is
                // shared by all calls on this single-instance service.
                DataRowStore.Instance.RemoveDataSet(RowId);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("Clear", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }

        }

        public TEditablePhonebookEnum getEnum(int EntryID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnum", false); // Will not throw
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMEditablePhoneBook manager = new DMEditablePhoneBook();
                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
                // Loads only EntryID, with true as the last argument; reloadEnum calls the same
                // overload with false, and the difference is defined in DMEditablePhoneBook.
                manager.fillDataSet(ref ds, EntryID, true);
                return new TEditablePhonebookEnum(ds);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getEnum", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TEditablePhonebookEnum getEnumAll()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumAll", false); // Will not throw
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMEditablePhoneBook manager = new DMEditablePhoneBook();
                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
                // The overload without an ID fills the whole editable phonebook into ds.
                manager.fillDataSet(ref ds);
                return new TEditablePhonebookEnum(ds);

            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getEnumAll", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TOrderBy[] getOrderByList()
        {
            try
            {
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // The DataSet is never filled: only its EditablePhonebook table is handed to
                // OrderByFactory to build the sort options sent to the client.
                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
                return TOrderBy.CreateTransportOrderByList(OrderByFactory.generateCompleteOrderByList(ds.EditablePhonebook));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getEnumAll", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void updateEntry(ref TEditablePhonebookEnum.TEditablePhonebookEntry entry, bool validateAndSave)
        {
            ClassTrace.Function = "updateEntry";
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEntry", false); // Will not throw
                ClassTrace.TraceInfo("updateEntry", "()");
                // The required role depends on the mode: saving needs writeRoles, while discarding
                // edits needs only accessRoles.
                if (validateAndSave)
                {
                    CalleNex.AssertCallingPrincipalRole(writeRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                DMEditablePhoneBook manager = new DMEditablePhoneBook();

                // When validateAndSave is false nothing is saved: the entry is reloaded with
                // selectSingleEntry by m_EntryID and re-initialised from the first row, so the
                // caller's edits are dropped and the stored values come back.
                if (validateAndSave)
                {
                    //Copy row info to dataset rows
                    DataSetEditablePhoneBook.EditablePhonebookRow rowEntry = entry.GetBoundDataRow();
                    //and get the existing dataset
                    DataSetEditablePhoneBook dataset = entry.GetBoundDataSet();

                    // The whole bound DataSet is saved, not just this row, so any other pending
                    // changes in it are written too. A row in state Deleted is gone after the
                    // save, so the caller gets a fresh empty entry instead of a re-initialised
                    // one.
                    if (rowEntry.RowState == DataRowState.Deleted)
                    {
                        //save
                        manager.updateDataSet(dataset);

                        //return empty object
                        entry = new TEditablePhonebookEnum.TEditablePhonebookEntry();
                    }
                    else
                    {
                        //save
                        manager.updateDataSet(dataset);

                        //and return the row as actually stored (including new IDs etc.)
                        entry.Init(rowEntry);
                    }
                    // The dirty flag and the reload notification are raised only on the save path,
                    // after updateDataSet has returned.
                    PhonebookManager.SetDirty();
                    UserNotifyQueue.NotifyPhonebookReload();

                }
                else
                {
                    // tell dataset to forget this row, since we obviously have a problem with it
                    try
                    {
                        // we need to do this to make selectSingleEntry work for a row that was not deleted but changed
                        DataSetEditablePhoneBook dataset = entry.GetBoundDataSet();
                    }
                    catch
                    {
                        //ignore for now
                    }
                    //and get a fresh dataset
                    DataSetEditablePhoneBook newDataset = manager.selectSingleEntry(entry.m_EntryID);
                    //and return the row as stored in database (not including changes made by the user)
                    entry.Init(newDataset.EditablePhonebook[0]);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("updateEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            // Reached only on success, because the catch always throws.
            ClassTrace.TraceVerbose("Done");
        }
        public void updateEnum(ref TEditablePhonebookEnum tEnum)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEnum", false); // Will not throw
                ClassTrace.TraceInfo("updateEnum", "()");
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                DMEditablePhoneBook manager = new DMEditablePhoneBook();
                // getFirstEntry returns null only when both the live and the deleted lists are
                // empty; then nothing is saved, but the phonebook is still flagged dirty and a
                // reload is notified.
                if (getFirstEntry(tEnum) != null)
                {
                    // All bound entries must share one DataSet or CheckEnumDataSet throws; with
                    // autoCreate true, an enum whose entries are all unbound gets a new empty
                    // DataSet to apply them to.
                    DataSetEditablePhoneBook ds = CheckEnumDataSet(tEnum, true);
                    // tEnum applies its entries to ds, which is passed by ref and so may be
                    // replaced before the save.
                    tEnum.UpdateDataSet(ref ds);
                    manager.updateDataSet(ds);
                    // The caller's enum is replaced by one built from the saved DataSet, so it
                    // carries the state after updateDataSet.
                    tEnum = new TEditablePhonebookEnum(ds);
                }
                PhonebookManager.SetDirty();
                UserNotifyQueue.NotifyPhonebookReload();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("updateEnum", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        public void reloadEnum(ref TEditablePhonebookEnum tEnum)
        {
            ClassTrace.Function = "reloadEnum";
            ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "reloadEnum", false); // Will not throw
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMEditablePhoneBook manager = new DMEditablePhoneBook();
                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
                // Only EditablePhonebookEntries are reloaded, not the deleted list; each call adds
                // to the same ds, so entries 4, 9 and 12 give one DataSet holding the rows found
                // for them, and an empty enum gives an empty one.
                foreach (TEditablePhonebookEnum.TEditablePhonebookEntry entry in tEnum.EditablePhonebookEntries)
                {
                    manager.fillDataSet(ref ds, entry.m_EntryID, false);
                }
                tEnum = new TEditablePhonebookEnum(ds);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("reloadEnum", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }

        }
        public void addEditablePhoneBookEntry(ref TEditablePhonebookEnum.TEditablePhonebookEntry entry)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "addEditablePhoneBookEntry", false); // Will not throw
                ClassTrace.TraceInfo("addEditablePhoneBookEntry", "({0})", entry.m_Name);
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                DMEditablePhoneBook manager = new DMEditablePhoneBook();
                // The row built from the unbound entry is inserted, and the ID it receives is
                // written back into the caller's entry through ref; only the dirty flag is set,
                // and no user reload is queued here.
                entry.m_EntryID = manager.insertSingleEntry(entry.GetUnboundDataRow()).EntryID;
                PhonebookManager.SetDirty();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("addEditablePhoneBookEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void findEditablePhoneBookEntry(ref string rszNumber, ref string rszSearchNumber, ref string rszDesc, ref int rEntryId, string rszName)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "findEditablePhoneBookEntry", false); // Will not throw
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMEditablePhoneBook manager = new DMEditablePhoneBook();
                // The entry is looked up by name and its values are copied into the ref
                // parameters, so the caller gets the number, search number, description and
                // EntryID of the entry named rszName.
                DataSetEditablePhoneBook.EditablePhonebookRow row = manager.selectSingleEntry(rszName);
                rszName = row.Name;
                rszNumber = row.Number;
                rszSearchNumber = row.SearchNumber;
                rszDesc = row.Description;
                rEntryId = row.EntryID;

            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("findEditablePhoneBookEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void deleteEditablePhoneBookEntry(int EntryId)
        {
            // Traced before the try, so this line runs even when the rest fails.
            ClassTrace.TraceInfo("deleteEditablePhoneBookEntry", "({0})", EntryId);
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "deleteEditablePhoneBookEntry", false); // Will not throw
                DMEditablePhoneBook manager = new DMEditablePhoneBook();
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                DataSetEditablePhoneBook dataSet = new DataSetEditablePhoneBook();
                // The entry is loaded into dataSet and marked Deleted; updateDataSet below writes
                // the deletion.
                manager.selectSingleEntry(ref dataSet, EntryId, true).Delete();
                manager.updateDataSet(dataSet);
                // As with insert, only the dirty flag is set and no reload notification is queued.
                PhonebookManager.SetDirty();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("deleteEditablePhoneBookEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        private TEditablePhonebookEnum.TEditablePhonebookEntry getFirstEntry(TEditablePhonebookEnum tEnum)
        {
            // Deleted entries are checked first: an enum with no deleted entries and three live
            // ones returns live entry 0, and when both lists are empty the result is null, which
            // updateEnum reads as nothing to save.
            if (tEnum.EditablePhonebookDeletedEntries.Length > 0) return tEnum.EditablePhonebookDeletedEntries[0];
            if (tEnum.EditablePhonebookEntries.Length > 0) return tEnum.EditablePhonebookEntries[0];
            return null;

        }
        private DataSetEditablePhoneBook CheckEnumDataSet(TEditablePhonebookEnum tEnum, bool autoCreate)
        {
            DataSetEditablePhoneBook dataSet = null;
            // The same dataSet reference is carried through both arrays, so a live entry and a
            // deleted entry must also belong to one DataSet.
            CheckEnumDataSet(ref dataSet, tEnum.EditablePhonebookEntries);
            CheckEnumDataSet(ref dataSet, tEnum.EditablePhonebookDeletedEntries);
            // A new DataSet is created only when no entry is bound; with autoCreate false, that
            // case returns null.
            if (dataSet == null && autoCreate)
            {
                return new DataSetEditablePhoneBook();
            }
            return dataSet;
        }

        private void CheckEnumDataSet(ref DataSetEditablePhoneBook ds, TEditablePhonebookEnum.TEditablePhonebookEntry[] entries)
        {
            foreach (TEditablePhonebookEnum.TEditablePhonebookEntry entry in entries)
            {
                // Entries with an empty m_DataRowId count as unbound and are skipped; the first
                // bound entry sets ds.
                if (!entry.m_DataRowId.Equals(Guid.Empty))
                {
                    if (ds == null)
                    {
                        ds = entry.GetBoundDataSet();
                    }
                    else
                    {
                        // The != compares DataSet references: entries bound to X, unbound and X
                        // yield X, while X followed by Y throws.
                        if (ds != entry.GetBoundDataSet())
                        {
                            throw new SSystemCodeException("Enum contains entries in more than one dataset. UpdateEnum is impossible.");
                        }
                    }
                }
            }
        }
    }
}
