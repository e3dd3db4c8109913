/*
 * Exposes public number records to remote clients as a WCF service, along with a few session
 * helpers that report the caller's identity, role, client version support and request timeout.
 * Each data operation first records the call with SDiagnostics and asserts the caller's role:
 * accessRoles for reads, writeRoles for changes. It then loads or saves a DataSetPublicNumbers
 * through a DMPublicNumbers manager and converts between that data set and the TPublicNumberEnum /
 * TPublicNumberEntry transport types. Saves made through updateEntry and updateEnum run a change
 * detector and, when it asks for it, mark the phonebook dirty and queue a reload notification.
 * Every failure is traced and rethrown as FaultException<TException>.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;

using System.ServiceModel;

using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;

using RenviLix.Security;
using LanvaNex.Datamanager;
using RenviLix.Transport.PublicNumbers;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Cloud.Configuration.Controller;

namespace RenviLix.WebServices
{
    /// <summary>
    /// A single instance serves all calls and runs them concurrently. Methods therefore keep
    /// per-call data in locals, and the fields the class declares are static. MaxItemsInObjectGraph
    /// is set to int.MaxValue so large enums are not cut off by the serializer's object count
    /// limit.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = int.MaxValue)]
    public class CPublicNumberEnumImpl :  IPublicNumberEnum
    {
        #region Private/Protected Internal Variables/Constants

        /// <summary>
        /// This trace object is static and shared by every call. The data methods assign its
        /// Function property before they trace.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.ServiceModule , typeof(CPublicNumberEnumImpl));

        #endregion Private/Protected Internal Variables/Constants

        /// <summary>
        /// This method makes no role check and no diagnostics call.
        /// </summary>
        public void Ping()
        {
            // Just to check whether the web service is running.
            // If so the Connect method on the client side works without fail.
        }

        /// <summary>
        /// No role is asserted here, so a client can ask which admin client versions are supported
        /// before any permission check in this class.
        /// </summary>
        public string[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions");
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");

            try
            {
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", ex.Message);
                // The catch blocks in this class share one pattern: log the message, then wrap the
                // exception with SSoapException.CreateTException so the client gets a typed
                // TException fault rather than an untyped one.
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Requires the User role. The returned ID comes from the calling principal, not from any
        /// argument.
        /// </summary>
        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID");
            ClassTrace.TraceInfo("GetCurrentUserID", "()");

            try
            {
                // Check if the WCF connection principal policy requires authentication. 
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.User);

                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", ex.Message);
                // Unlike most handlers here, this one also traces the full exception in addition
                // to its message.
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the caller's user ID and passes back the name through UserName. If the role
        /// check throws, the method leaves by the fault path, so UserName is never set.
        /// </summary>
        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName");
            ClassTrace.TraceInfo("GetCurrentUserName", "()");

            try
            {
                // Check if the WCF connection principal policy requires authentication. 
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.User);

                int cUserID = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return cUserID;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Looks up the calling client's version, taken from SServerContext.Current, among the keys
        /// of the supported admin client versions. On a miss it throws SConfigDataException
        /// carrying both the supported list and the client's version, and the catch below converts
        /// that into a fault.
        /// </summary>
        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion");
            ClassTrace.TraceInfo("CheckVersion", "()");

            try
            {
                if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient).ContainsKey(SServerContext.Current.ClientVersion))  // check version
                    throw new SConfigDataException(SMessageResources.ClientVersionMismatch, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient), SServerContext.Current.ClientVersion);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Uses the role assertion as a test. A SSecurityAccessException means the caller lacks the
        /// role and gives false. Any other exception is a real failure and becomes a fault.
        /// </summary>
        public bool HasRole(BuildInRoles role)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "HasRole");
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch (SSecurityAccessException)
            {
                // This catch sits before the general Exception catch, so an access denial returns
                // false instead of a fault.
                return false;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the user names the current caller could act as. There is no role check here.
        /// </summary>
        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames");
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }        

        /// <summary>
        /// Returns the timeout configured through SCommon, which is passed this class's trace
        /// object.
        /// </summary>
        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut");
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Drops the data set kept under RowId in the shared DataRowStore.
        /// </summary>
        public void Clear(Guid RowId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "Clear");
                DataRowStore.Instance.RemoveDataSet(RowId);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("Clear", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        #region ISNumberEnum Members

        /// <summary>
        /// The order-by columns come from the PublicNumbers table of a freshly created, unfilled
        /// data set, so only the table's schema matters here, not any data.
        /// </summary>
        public RenviLix.Transport.TOrderBy[] getOrderByList()
        {
            ClassTrace.Function = "getOrderByList";
            ClassTrace.TraceVerbose("Invoked");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getOrderByList");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                return RenviLix.Transport.TOrderBy.CreateTransportOrderByList(LanvaNex.Factories.OrderByFactory.generateCompleteOrderByList(new DataSetPublicNumbers().PublicNumbers));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getOrderByList", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Has two modes. When validateAndSave is true, the entry's bound row is saved and the
        /// entry is refreshed from it. When it is false, nothing is saved and the entry is reloaded
        /// from the database by m_PublicNumberID.
        /// </summary>
        public void updateEntry(ref TPublicNumberEnum.TPublicNumberEntry entry, bool validateAndSave)
        {
            ClassTrace.Function = "updateEntry";
            ClassTrace.TraceVerbose("Invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEntry");
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMPublicNumbers manager = new DMPublicNumbers();
                if (validateAndSave)
                {
                    DataSetPublicNumbers.PublicNumbersRow row = entry.GetBoundDataRow(false);
                    // The detector is built from the row fetched with false and from the entry,
                    // before the second fetch and before the save. This lets DetectChanges compare
                    // against the state after the save.
                    RenviLix.ChangeManagement.Detection.PublicNumberEnumChangeDetector detector = new RenviLix.ChangeManagement.Detection.PublicNumberEnumChangeDetector(row, entry);                    
                    row = entry.GetBoundDataRow();
                    DataSetPublicNumbers dataset = entry.GetBoundDataSet();

                    // ADO.NET does not allow the current values of a deleted row to be read. So
                    // after the delete is saved, the entry is replaced with a new empty one
                    // instead of being initialised from the row.
                    if (row.RowState == DataRowState.Deleted)
                    {
                        // Remove now the data row.
                        manager.updateDataSet(dataset);

                        // New instantiate the data row.
                        entry = new TPublicNumberEnum.TPublicNumberEntry();
                    }
                    else
                    {
                        // Saving first and then initialising the entry from the row returns to the
                        // caller whatever values the row holds after the save.
                        manager.updateDataSet(dataset);

                        // Update the row values.
                        entry.Init(row);
                    }

                    // The reload is triggered only when the detector reports that
                    // phonebook-relevant data changed. Other edits save without notifying anyone.
                    detector.DetectChanges(row);
                    if (detector.IsPhonebookReloadRequired)
                    {
                        // If the phonebook might have changed, save it to the database and send a notification to the CLM
                        RenviLix.Server.PhonebookManager.PhonebookManager.SetDirty();
                        RenviLix.ChangeManagement.UserNotifyQueue.NotifyPhonebookReload();
                    }
                }
                else
                {
                    // If the entry has no bound data set, GetBoundDataSet throws and an empty data
                    // set is used instead, so selectSingleEntry always receives a data set.
                    DataSetPublicNumbers dataset;
                    try
                    {
                        dataset = entry.GetBoundDataSet();
                    }
                    catch
                    { 
                        // did not exist
                        dataset = new DataSetPublicNumbers();
                    }
                    entry.Init(manager.selectSingleEntry(ref dataset, entry.m_PublicNumberID, false));
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("updateEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Saves the whole enum in one data set and then returns it rebuilt from that data set. If
        /// the enum has no entries and no deleted entries, nothing happens and tEnum is returned
        /// unchanged.
        /// </summary>
        public void updateEnum(ref TPublicNumberEnum tEnum)
        {
            ClassTrace.Function = "updateEnum";
            ClassTrace.TraceInfo((object)"invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEnum");
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMPublicNumbers manager = new DMPublicNumbers();

                if (getFirstEntry(tEnum)!=null)
                {
                    // The bound entries must all share one data set, or this call throws. If no
                    // entry is bound, a new empty data set is used.
                    DataSetPublicNumbers dataset = CheckEnumDataSet(tEnum, true);
                    // The detector is created before UpdateDataSet writes the client's changes
                    // into the data set, so it can compare the state before and after.
                    RenviLix.ChangeManagement.Detection.PublicNumberEnumChangeDetector detector = new RenviLix.ChangeManagement.Detection.PublicNumberEnumChangeDetector(dataset, tEnum); 
                    
                    tEnum.UpdateDataSet(ref dataset);

                    // Try to update the dataset into the database.
                    manager.updateDataSet(dataset);

                    // Should we update the Enum ? (newly create entries will have a new row ID and probably a new PublicNumberID)
                    tEnum = new TPublicNumberEnum(dataset);

                    detector.DetectChanges(dataset);
                    if (detector.IsPhonebookReloadRequired)
                    {
                        // If the phonebook might have changed, save it to the database and send a notification to the CLM
                        RenviLix.Server.PhonebookManager.PhonebookManager.SetDirty();
                        RenviLix.ChangeManagement.UserNotifyQueue.NotifyPhonebookReload();
                    }
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("updateEnum", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Builds one data set by filling it once per entry, by that entry's PublicNumberID, with
        /// the embedded subtables. Deleted entries are not reloaded, and an enum with no entries
        /// comes back empty.
        /// </summary>
        public void reloadEnum(ref TPublicNumberEnum tEnum)
        {
            ClassTrace.Function = "reloadEnum";
            ClassTrace.TraceInfo((object) "invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "reloadEnum");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPublicNumbers manager = new DMPublicNumbers();
                DataSetPublicNumbers dataset = new DataSetPublicNumbers();

                foreach (TPublicNumberEnum.TPublicNumberEntry tEntry in tEnum.PublicNumbersEntries)
                {
                    // Get the data from database.
                    manager.fillDataSetByID(ref dataset, tEntry.m_PublicNumberID, DMPublicNumbers.embeddedSubTables);
                }

                // Update the complete enum              
                tEnum = new TPublicNumberEnum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("reloadEnum", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// The raw UInt32 is cast directly to DMPublicNumbers.ValueLists, and the manager's lists
        /// are converted into transport value lists.
        /// </summary>
        public RenviLix.Transport.TValueList[] getValueLists(UInt32 ValueLists)
        {
            ClassTrace.Function = "getValueLists";
            ClassTrace.TraceInfo((object)"invoked");
            
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getValueLists");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPublicNumbers manager = new DMPublicNumbers();

                return RenviLix.Transport.TValueList.GetTransport(manager.getValueLists((DMPublicNumbers.ValueLists)ValueLists));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getValueLists", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// The data set starts empty, so Rows[0] is the first row that AddToDataSet put into it.
        /// After the save, the caller's entry is initialised from that row.
        /// </summary>
        public void addPublicNumberEntry( ref TPublicNumberEnum.TPublicNumberEntry tEntry)
        {
            ClassTrace.Function = "addPublicNumberEntry";
            ClassTrace.TraceInfo((object) "invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "addPublicNumberEntry");
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMPublicNumbers manager = new DMPublicNumbers();
                DataSetPublicNumbers dataset = new DataSetPublicNumbers();
                tEntry.AddToDataSet(ref dataset);
                manager.updateDataSet(dataset);

                tEntry.Init((DataSetPublicNumbers.PublicNumbersRow)dataset.PublicNumbers.Rows[0]);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("addPublicNumberEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Loads only the main row, with no subtables, so that it can be marked deleted and saved.
        /// An ID that matches nothing raises SArgumentException, which reaches the client as a
        /// fault.
        /// </summary>
        public void deletePublicNumberEntry(Int32 PublicNumberID)
        {
            ClassTrace.Function = "deletePublicNumberEntry";
            ClassTrace.TraceInfo((object) "invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "deletePublicNumberEntry");
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMPublicNumbers manager = new DMPublicNumbers();
                DataSetPublicNumbers dataset = new DataSetPublicNumbers();

                // Read the dataset row for update purpose
                manager.fillDataSetByID(ref dataset, PublicNumberID, LanvaNex.Datamanager.DMPublicNumbers.SubtableNames.None);
                if (dataset.PublicNumbers.Rows.Count==0)
                    throw new SArgumentException(SMessageResources.TheEntryYouTryToDeleteDoesNotExist);
                
                // Mark the dataset to delete and update the database
                dataset.PublicNumbers[0].Delete();                                
                manager.updateDataSet(dataset);                
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("deletePublicNumberEntry", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Read-only lookup by PublicNumberID, including the embedded subtables. An ID that matches
        /// nothing gives whatever TPublicNumberEnum builds from an empty data set.
        /// </summary>
        public RenviLix.Transport.PublicNumbers.TPublicNumberEnum getEnumByID(Int32 PublicNumberID)
        {
            ClassTrace.Function = "getEnumByID";
            ClassTrace.TraceInfo((object) "invoked");
          
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumByID");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPublicNumbers manager = new DMPublicNumbers();
                DataSetPublicNumbers dataset = new DataSetPublicNumbers();

                // Get the data from database.
                manager.fillDataSetByID(ref dataset, PublicNumberID, DMPublicNumbers.embeddedSubTables);

                return new TPublicNumberEnum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getEnumByID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Same as getEnumByID, but the data set is filled by InternalNumberID, so the result can
        /// hold several public numbers.
        /// </summary>
        public RenviLix.Transport.PublicNumbers.TPublicNumberEnum getEnumByInternalNumberID(Int32 InternalNumberID)
        {
            ClassTrace.Function = "getEnumByInternalNumberID";
            ClassTrace.TraceInfo((object)"invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumByInternalNumberID");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPublicNumbers manager = new DMPublicNumbers();
                DataSetPublicNumbers dataset = new DataSetPublicNumbers();

                // Get the data from database.
                manager.fillDataSetByInternalNumberID(ref dataset, InternalNumberID, DMPublicNumbers.embeddedSubTables);

                return new TPublicNumberEnum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getEnumByInternalNumberID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }        
        }

        /// <summary>
        /// The client's transport order-by list is converted back to the data manager's form before
        /// the fill, so the results come back in the order the client asked for.
        /// </summary>
        public RenviLix.Transport.PublicNumbers.TPublicNumberEnum getEnumByNumber(string Number, RenviLix.Transport.TOrderBy[] orderByList)
        {
            ClassTrace.Function = "getEnumByNumber";
            ClassTrace.TraceInfo((object) "invoked");
            
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumByNumber");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPublicNumbers manager = new DMPublicNumbers();
                DataSetPublicNumbers dataset = new DataSetPublicNumbers();

                // Get the data from database.
                manager.fillDataSetByNumber(ref dataset, RenviLix.Transport.TOrderBy.FromTransportOrderByList(orderByList), Number, DMPublicNumbers.embeddedSubTables);

                return new TPublicNumberEnum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getEnumByNumber", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        /// <summary>
        /// Fills by a list of numbers. Unlike the other lookups, it does not pass
        /// embeddedSubTables.
        /// </summary>
        public RenviLix.Transport.PublicNumbers.TPublicNumberEnum getEnumByNumberList(string[] Numbers)
        {
            ClassTrace.Function = "getEnumByNumberList";
            ClassTrace.TraceInfo((object) "invoked");
            
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumByNumberList");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPublicNumbers manager = new DMPublicNumbers();
                DataSetPublicNumbers dataset = new DataSetPublicNumbers();

                // Get the data from database.
                manager.fillDataSetByNumberList(ref dataset, Numbers);

                return new TPublicNumberEnum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getEnumByNumberList", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }         
        }

        /// <summary>
        /// Deletion goes through TrunkDataAdapter, which returns the records it removed. Only those
        /// records are reported to the change manager, so numbers that were not found produce no
        /// notification.
        /// </summary>
        public void DeletePublicNumbers(ICollection<string> publicNumbers)
        {
            ClassTrace.Function = "DeletePublicNumbers";
            ClassTrace.TraceInfo((object)"invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "DeletePublicNumbers");
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                var trunkAdapter = new TrunkDataAdapter();
                var deletedPublicNumbers = trunkAdapter.DeletePublicNumbers(publicNumbers);

                foreach (var deletedNumber in deletedPublicNumbers)
                {
                    // Each notification is built from the deleted record's own IDs and number,
                    // with Hide set to false.
                    RenviLix.ChangeManagement.ChangeManager.NotifyPublicNumberChanged(
                        deletedNumber.PublicNumberID, 
                        new RenviLix.ChangeManagement.TPublicNumber() { 
                            Hide = false, 
                            InternalNumberID = deletedNumber.InternalNumberID, 
                            Number = deletedNumber.Number, 
                            PublicNumberID = deletedNumber.PublicNumberID 
                        }, 
                        true, 
                        false);                    
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeletePublicNumbers", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        #endregion
        /// <summary>
        /// Deleted entries are checked first, then the live ones. Null comes back only when both
        /// arrays are empty, and updateEnum uses nothing but that null test.
        /// </summary>
        private TPublicNumberEnum.TPublicNumberEntry getFirstEntry(TPublicNumberEnum tEnum)
        {
            if (tEnum.PublicNumbersDeletedEntries.Length != 0) return tEnum.PublicNumbersDeletedEntries[0];
            if (tEnum.PublicNumbersEntries.Length != 0) return tEnum.PublicNumbersEntries[0];
            return null;
        }

        /// <summary>
        /// Roles passed to AssertCallingPrincipalRole by the read operations.
        /// </summary>
        private static LanvaNex.Datamanager.BuildInRoles[] accessRoles = 
        { 
            LanvaNex.Datamanager.BuildInRoles.Viewer, 
            LanvaNex.Datamanager.BuildInRoles.SuperUser 
        };

        /// <summary>
        /// Roles passed by the operations that change data. It holds only SuperUser.
        /// </summary>
        private static LanvaNex.Datamanager.BuildInRoles[] writeRoles = 
        { 
            LanvaNex.Datamanager.BuildInRoles.SuperUser
        };

        /// <summary>
        /// Finds the one data set shared by all bound live and deleted entries. It returns null
        /// when no entry is bound, or a new data set in that case if autoCreate is set. Example:
        /// live entry in data set X and deleted entry in X gives X, while a deleted entry in Y
        /// throws.
        /// </summary>
        private DataSetPublicNumbers CheckEnumDataSet(TPublicNumberEnum tEnum, bool autoCreate)
        {
            DataSetPublicNumbers ds = null;

            CheckEnumDataSet(ref ds, tEnum.PublicNumbersEntries);
            CheckEnumDataSet(ref ds, tEnum.PublicNumbersDeletedEntries);

            if (ds==null && autoCreate) return new DataSetPublicNumbers();
            return ds;
        }

        /// <summary>
        /// Entries whose m_DataRowId is Guid.Empty are unbound and skipped. The first bound entry
        /// sets ds, and every later one must return the same data set object, since the != here
        /// compares references.
        /// </summary>
        private void CheckEnumDataSet(ref DataSetPublicNumbers ds, TPublicNumberEnum.TPublicNumberEntry[] entries)
        {
            foreach (TPublicNumberEnum.TPublicNumberEntry entry in entries)
            {
                if (entry.m_DataRowId.Equals(Guid.Empty)) continue;
                if (ds == null) ds = entry.GetBoundDataSet();
                else if (ds != entry.GetBoundDataSet()) throw new SSystemCodeException("Enum contains entries in more than one dataset. UpdateEnum is impossible.");
            }
        }
    }
}
