/*
 * Serves one shared WCF instance that lets clients read, page, add to and save group records, plus
 * version, role and number-view queries. Every operation records the call with SDiagnostics,
 * checks the caller's role through CalleNex, and turns any failure into a FaultException carrying
 * a TException. Group data moves between client and server as TGroupEnum/TGroupEntry objects bound
 * to DataSetGroups instances kept in DataRowStore under a row Guid, so later calls with that Guid
 * reuse the same server-side dataset. Writes go through DMGroup.updateDataSet, and when they
 * change data the phonebook is marked dirty, a sync update is queued and a phonebook reload may be
 * announced.
 */
#region Using Directives
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.ServiceModel;
using System.Runtime.CompilerServices;
using System.ServiceModel.Web;

using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Helpers;

using RenviLix.WebServices.WCFUtils;
using RenviLix.Security;

using RenviLix.Transport;
using RenviLix.Transport.Groups;


using LanvaNex.Datamanager;
using LanvaNex.Factories;

using IpPbxCDSSharedServiceLib.Services.WCFUtils;

using RenviLix.Server.SyncManager;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement;
using RenviLix.Server.PhonebookManager;

using static RenviLix.Transport.Groups.TGroupEnum;
#endregion

namespace RenviLix.WebServices
{
    /// <summary>
    /// With InstanceContextMode.Single and ConcurrencyMode.Multiple, one object serves every client
    /// at once, so its fields are shared by all concurrent calls and must not hold per-call state.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = int.MaxValue)]
    public class CGroupEnumImpl : Interfaces.IGroupEnum
    {
        /// <summary>
        /// Roles allowed to read or stage group data without saving; passed as a set to
        /// AssertCallingPrincipalRole by the read and paging operations.
        /// </summary>
        public BuildInRoles[] accessRoles =  { BuildInRoles.Operators, BuildInRoles.Administrators };
        /// <summary>
        /// Narrower role set for operations that persist changes, such as updateEnum,
        /// SetSignalRelations and updateEntry when validateAndSave is true.
        /// </summary>
        public BuildInRoles[] writeRoles = { BuildInRoles.Administrators };

        /// <summary>
        /// Static trace context shared by all calls; several methods set its Function before
        /// tracing so the message is tagged with the method name.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.IP_PBX_WEBSERVICES, typeof(CGroupEnumImpl));

        #region IUser Members

        /// <summary>
        /// Ping service
        /// </summary>
        public void Ping() {}

        /// <summary>
        /// Returns the supported versions for the admin client type as strings, with no role check,
        /// so a client can learn them before authenticating further.
        /// </summary>
        public String[] GetSupportedClientVersions()
        {
			SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions");
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            try
            {
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
            }
            catch (Exception e)
            {
                // Logs only the message; the exception itself is converted into a TException and
                // rethrown as a SOAP fault so the client sees the error detail.
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Retrieves the current IpPbx user ID
        /// </summary>
        /// <returns>current IPPBX user ID</returns>
        public int GetCurrentUserID()
        {
			SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID");
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                // Any normal user may ask for their own ID; a caller without that role gets the
                // security exception wrapped as a fault.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Normal_Users);
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Retrieves current IPPBX user ID and Name
        /// </summary>
        /// <param name="UserName">current IPPBX username</param>
        /// <returns>current IPPBX user ID</returns>
        public int GetCurrentUserName(out String UserName)
        {
			SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName");
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try
            {
                // Both ID and name come from the current calling principal; on failure UserName
                // stays unassigned because the method leaves by throwing.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Normal_Users);
                int iID = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return iID;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        } // GetCurrentUserName



        /// <summary>
        /// Checks if allowed version else exception
        /// </summary>
        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion");
            ClassTrace.TraceInfo("CheckVersion", "()");
            try
            {
                // The map is keyed by version; only membership of the caller's ClientVersion is
                // tested, so its values are not used here.
                var mapSupportedClientVersions = WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient);
                // A version missing from the map raises an error whose text lists the supported
                // versions and the client's own version, which then reaches the client as a fault.
                if (!mapSupportedClientVersions.ContainsKey(SServerContext.Current.ClientVersion))
                {
                    //Client has wrong WS version             
                    throw new SConfigDataException(SMessageResources.Err_CLIENT_WS_VERSION_NOT_SUPPORTED,
                        WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient), 
                        SServerContext.Current.ClientVersion);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        } // CheckVersion

        /// <summary>
        /// Checks if the current user has a specified role. Returns false if not
        /// </summary>
        /// <param name="role">role to be checked for</param>
        public bool HasRole(BuildInRoles role)
        {
            // Turns the role assertion into a yes/no answer: it returns true when the assertion
            // passes and false only for SSecurityAccessException, while any other failure still
            // becomes a fault.
            try
            {
				SDiagnostics.OnCallReceived(ClassTrace, "HasRole");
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
        } //HasRole

        /// <summary>
        /// Returns the possible IpPbx user names of the current caller
        /// </summary>
        public String[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames");
                // No role assertion is made, so any caller that reaches the service can list the
                // IpPbx names it could act as.
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        } // GetPossibleIpPbxUserNames

        ///<summary>
        /// Retrieves the configured default request timeout in seconds from the server.
        ///</summary>
        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut");
                // Delegates to SCommon with this class's trace context so the lookup logs under
                // this service.
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        } // GetServerRequestTimeOut
        #endregion

        #region ID methods
        /// <summary>
        /// Clear DataSet with GUID rowID within Factory.
        /// </summary>
        /// <param name="RowId">GUID of Dataset</param>
        public void Clear(Guid RowId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "Clear");
                // Drops the dataset stored under RowId from DataRowStore, ending the server-side
                // state that paging and add calls reuse for that Guid; no role check is done.
                DataRowStore.Instance.RemoveDataSet(RowId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region TOrderBy methods
        /// <summary>
        /// Returns a list of all possible OrderBy fields as TOrderBy for meta information
        /// </summary>
        /// <returns>list of TOrderBy elements</returns>
        public RenviLix.Transport.TOrderBy[] getOrderByList()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "Clear");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // Builds the order-by metadata from the columns of an empty Groups table, so no
                // database query is needed, and converts it to transport form.
                return TOrderBy.CreateTransportOrderByList(OrderByFactory.generateCompleteOrderByList(new DataSetGroups().Groups));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region Update TGroupEnum Entry and Enum methods
        /// <summary>
        /// Update TGroupEnum Entry
        /// </summary>
        /// <param name="entry">updated TGroupEnum.TGroupEntry</param>
        /// <param name="validateAndSave">true for saving the entry</param>
        public void updateEntry(ref TGroupEntry entry, bool validateAndSave)
        {
            DataSetGroups ds = null;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEntry");

                // Saving needs write roles, while merely reloading the entry from the store needs
                // only read roles.
                if (validateAndSave)
                {
                    CalleNex.AssertCallingPrincipalRole(writeRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }

                DMGroup cos = new DMGroup();
                if (validateAndSave)
                {
                    // The change detector is built from the row fetched with false, before the row
                    // is fetched again with true, so it holds the row's state from before that
                    // second call for comparison after saving.
                    DataSetGroups.GroupsRow row = entry.GetBoundDataRow(false);
                    GroupEnumChangeDetector detector = new GroupEnumChangeDetector(row, entry);

                    row = entry.GetBoundDataRow(true);
                    ds = entry.GetBoundDataSet();
                    // A row marked Deleted is persisted and then the client's entry is replaced by
                    // a blank TGroupEntry, because the bound row no longer exists to initialise it
                    // from.
                    if (row.RowState == DataRowState.Deleted)
                    {
                        cos.updateDataSet(ds);
                        entry = new TGroupEntry();
                        // After a delete, the phonebook is marked dirty and a sync update is
                        // queued without checking the affected row count.
                        PhonebookManager.SetDirty();
                        SyncManager.EnqueueSendUpdateMessage();
                    }
                    else
                    {
                        int inRowsAffected = cos.updateDataSet(ds);
                        entry.Init(row);
                        // For inserts and edits, dirtying the phonebook and queuing a sync only
                        // happen when updateDataSet reports at least one affected row, e.g. 0 rows
                        // means nothing was sent.
                        if (inRowsAffected > 0)
                        {
                            PhonebookManager.SetDirty();
                            SyncManager.EnqueueSendUpdateMessage();
                        }
                    } // else

                    // Runs even after a delete, comparing the detector's saved state with the row
                    // as it is now to decide whether clients must reload their phonebook.
                    detector.detectChanges(row);
                    if (detector.IsPhonebookReloadRequired)
                    {
                        UserNotifyQueue.NotifyPhonebookReload();
                    }
                }
                else
                {
                    // get row information, but never got in to factory
                    try
                    {
                        // If the entry has no usable bound dataset, the bare catch falls back to a
                        // new empty one so the entry can still be filled from the store.
                        ds = entry.GetBoundDataSet();
                    }
                    catch
                    {
                        ds = new DataSetGroups();
                    }

                    // Rebuilds the entry from a fresh read by its group ID, discarding any unsaved
                    // values the client sent.
                    entry.Init(cos.selectSingleEntry(ref ds, entry.m_GroupID, false));
                }
            }
            catch (Exception e)
            {
                // Rolls back any pending changes in the dataset so a failed save does not leave
                // half-applied edits in the stored dataset used by later calls.
                if (ds != null) ds.RejectChanges();
                ClassTrace.TraceError("updateEntry", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        } // updateEntry

        /// <summary>
        /// Update TGroupEnum in Datastore
        /// </summary>
        /// <param name="tEnum">updated TGroupEnum</param>
        public void updateEnum(ref TGroupEnum tEnum)
        {
            DataSetGroups ds = null;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEnum");
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMGroup cos = new DMGroup();
                // An enum with no active and no deleted entries is treated as a no-op and returns
                // unchanged.
                if (getFirstEntry(tEnum) != null)
                {
                    // All bound entries must share one dataset; when none is bound a new dataset
                    // is created so new entries can be inserted.
                    ds = CheckEnumDataSet(tEnum, true);
                    // The detector is created before UpdateDataSet copies the client's values into
                    // the dataset, so it records the state before the edit.
                    GroupEnumChangeDetector detector = new GroupEnumChangeDetector(ds, tEnum);

                    tEnum.UpdateDataSet(ref ds);
                    int inRowsAffected = cos.updateDataSet(ds);
                    // The ref parameter returns a new enum built from the saved dataset, so the
                    // client receives server-assigned values.
                    tEnum = new TGroupEnum(ds);
                    if ( inRowsAffected > 0 )
                    {
                        PhonebookManager.SetDirty();
                        SyncManager.EnqueueSendUpdateMessage();
                    }

                    detector.detectChanges(ds);
                    if ( detector.IsPhonebookReloadRequired )
                    {
                        UserNotifyQueue.NotifyPhonebookReload();
                    }
                } // if
            }
            catch (Exception e)
            {
                if (ds != null) ds.RejectChanges();
                ClassTrace.TraceError("updateEnum", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        } // updateEnum
        #endregion

        #region TValuelist methods
        /// <summary>
        /// Reloads all entries of a TGroupEnum from the datastore
        /// </summary>
        /// <param name="tEnum">TGroupEnum to be reloaded</param>
        public void reloadEnum(ref TGroupEnum tEnum)
        {
            // Sets the shared trace context's Function before tracing; other calls running at the
            // same time use the same static object.
            ClassTrace.Function = "reloadEnum";
            ClassTrace.TraceInfo("invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "reloadEnum");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMGroup cos = new DMGroup();
                DataSetGroups ds = new DataSetGroups();

                // get all entries
                foreach (TGroupEntry cosEntry in tEnum.GroupsEntries)
                {
                    // An empty OrderBy array applies no sort; embeddedSubTables controls which
                    // related tables are loaded with each group.
                    cos.fillDataSetByID(ref ds, new OrderBy[0], cosEntry.m_GroupID, DMGroup.embeddedSubTables);
                }
                tEnum = new TGroupEnum(ds);
            }
             catch (Exception e)
            {
                ClassTrace.TraceError("reloadEnum", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        } //reloadEnum

        /// <summary>
        /// Returns a list of all ValueLists as TValuelist for meta information
        /// </summary>
        /// <returns>list of TValuelist elements</returns>
        public TValueList[] getValueLists(uint ValueLists)
        {
            ClassTrace.Function = "getValueLists";
            ClassTrace.TraceInfo("invoked");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getValueLists");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMGroup cos = new DMGroup();
                // The uint from the client is cast straight to DMGroup.ValueLists, and the lists
                // are converted to transport form.
                return TValueList.GetTransport(cos.getValueLists((DMGroup.ValueLists)ValueLists));
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getValueLists", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        } // getValueLists          
        #endregion

        #region add group
        /// <summary>
        /// Reads the group by ID and appends it to the client's dataset identified by DataRowID,
        /// returning an entry bound to the copy in that dataset.
        /// </summary>
        public TGroupEntry addGroupByGroupID(Guid DataRowID, int GroupID) {
            try {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(addGroupByGroupID));
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var dm = new DMGroup();
                var ds = new DataSetGroups ();
                dm.fillDataSetByID(ref ds, new OrderBy[0], GroupID, DMGroup.embeddedSubTables);
                // No matching row raises UserDbException with E_NOT_OWNER and the text "Group Not
                // Found"; only the first row found is used.
                if ( ds.Groups.Rows.Count == 0 )
                    throw new UserDbException(UserDbException.Err.E_NOT_OWNER, "Group Not Found");

                return addGroupToDataSet(DataRowID, ds.Groups[0]);
            } catch (Exception e) {
                ClassTrace.TraceError(nameof(addGroupByGroupID), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }


        /// <summary>
        /// Same flow as addGroupByGroupID but looks the group up by name; with several matches only
        /// the first row is added.
        /// </summary>
        public TGroupEntry addGroupByGroupName(Guid DataRowID, String GroupName) {
            try {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(addGroupByGroupName));
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var dm = new DMGroup();
                var ds = new DataSetGroups ();
                dm.fillDataSetByName(ref ds, GroupName, DMGroup.embeddedSubTables);
                if ( ds.Groups.Rows.Count == 0 )
                    throw new UserDbException(UserDbException.Err.E_NOT_OWNER, "Group Not Found");

                return addGroupToDataSet(DataRowID, ds.Groups[0]);
            } catch (Exception e) {
                ClassTrace.TraceError(nameof(addGroupByGroupName), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Needs no role check of its own because both public callers assert read roles first;
        /// exceptions pass through unwrapped so the caller turns them into faults.
        /// </summary>
        TGroupEntry addGroupToDataSet(Guid DataRowID, DataSetGroups.GroupsRow groupRowToBeAdded) {
            DataSetGroups ds = null;
            try {
                var cos = new DMGroup();
                // Guid.Empty means the client has no server-side dataset yet, so a fresh one is
                // started.
                if ( DataRowID.Equals(Guid.Empty) ) {
                    // create dataset
                    ds = new DataSetGroups();
                    ClassTrace.Function = "addGroupToDataSet";
                    ClassTrace.TraceInfo("Creating new DataSet.");
                    ClassTrace.Function = "";
                } else {
                    // fetch dataset
                    try {
                        // Any failure to resolve the stored row, such as an unknown Guid, falls
                        // through to a new dataset with a warning instead of an error.
                        ds = (DataSetGroups)DataRowStore.Instance[DataRowID].dataRow.Table.DataSet;
                    } catch {
                        // create a new one
                        ds = new DataSetGroups();

                        ClassTrace.Function = "addGroupToDataSet";
                        ClassTrace.TraceWarning("DataSet was not found. Creating new One");
                        ClassTrace.Function = "";
                    }
                }

                int cosID = groupRowToBeAdded.GroupID;
                // A group already present exactly once is re-read in place rather than merged
                // again, so the dataset does not receive the same group twice.
                if( ds.Groups.Select( "GroupID=" + cosID.ToString()).Length == 1 ) {
                    //it is already here :)
                    cos.selectSingleEntry(ref ds, cosID, /*asChildOfGroup=*/ false);
                } else {
                    // merge it
                    ds.Merge(groupRowToBeAdded.Table.DataSet, false);
                }

                // Selects the row again from the target dataset so the returned entry is bound to
                // that dataset and not to the temporary lookup dataset.
                return new TGroupEntry(
                    (DataSetGroups.GroupsRow)ds.Groups.Select( "GroupID=" + cosID.ToString())[0]
                );
            } catch ( Exception ) {
                // Undoes the partial merge or select in the client's dataset before rethrowing.
                if ( ds != null ) ds.RejectChanges();
                throw;
            }
        }

        #endregion

        #region GetSignalRelations
        /// <summary>
        /// Loads signal relations lazily: only when asked, the child rows are read into the entry's
        /// bound dataset and then wrapped for transport.
        /// </summary>
        public TSignalRelationEnum GetSignalRelations( TGroupEntry tEntry ) {
            try {
                SDiagnostics.OnCallReceived(ClassTrace, "GetSignalRelations");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var cosManager = new DMGroup();
                TSignalRelationEnum entries;

                DataSetGroups.GroupsRow row = tEntry.GetBoundDataRow();
                DataSetGroups ds = tEntry.GetBoundDataSet();

                // Fills only the SignalRelations subtable of the given row; the rows are then read
                // back through the row's child relation.
                cosManager.fillDataSetWithChildData(ref ds, row, DMGroup.SubtableNames.SignalRelations);
                var cgRows = row.GetSignalRelationsRows();
                entries = new TSignalRelationEnum(cgRows);
                return entries;
            } catch (Exception e) {
                ClassTrace.TraceError("GetSignalRelations", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        #region SetSignalRelations
        /// <summary>
        /// Writes the client's relation list into the group's bound dataset and persists that whole
        /// dataset in one updateDataSet call.
        /// </summary>
        public void SetSignalRelations( TGroupEntry tEntry, TSignalRelationEnum tEntries) {
            DataSetGroups ds = null;

            try {
                SDiagnostics.OnCallReceived(ClassTrace, "SetSignalRelations");
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                var cos = new DMGroup();
                // The bound row is fetched but not used further; only the dataset it belongs to is
                // needed for the update.
                DataSetGroups.GroupsRow row = tEntry.GetBoundDataRow();
                ds = tEntry.GetBoundDataSet();

                tEntries.UpdateDataSet(ref ds);
                cos.updateDataSet(ds);
            } catch (Exception e) {
                // Discards the staged relation changes on failure so the stored dataset matches
                // the database again.
                if (ds != null) {
                    ds.RejectChanges();
                }
                ClassTrace.TraceError("SetSignalRelations", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        } // SetSignalRelations
        #endregion

        #region TGroupEnum specific CRUD methods


        /// <summary>
        /// Shared query and paging core for the public getEnum methods; the filter arguments apply
        /// only when starting a new query.
        /// </summary>
        TGroupEnum getEnumFilter(Guid aRowId, TOrderBy[] orderByList, DMGroup.SubtableNames sub, int firstRow, int maxRows, int GroupID, string Name, string InternalName, SBoolean isErveryoneGroup) {
            try {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumFilter");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                var dm = new DMGroup();
                DataSetGroups ds;
                // With a non-empty aRowId the earlier result stored in DataRowStore is paged again
                // and the filter and sort arguments are ignored, which keeps page boundaries
                // stable between calls.
                if ( aRowId.Equals(Guid.Empty) ) {
                    // create dataset and fetch all entries
                    ds = new DataSetGroups();
                    dm.fillDataSet(ref ds, TOrderBy.FromTransportOrderByList(orderByList), GroupID, Name, InternalName, isErveryoneGroup, sub);
                } else {
                    // fetch dataset
                    ds = (DataSetGroups)DataRowStore.Instance[aRowId].dataRow.Table.DataSet;
                }

                TGroupEnum returnValue;
                // firstRow 0 with a negative maxRows returns the whole dataset without copying
                // rows.
                if ( firstRow == 0 && maxRows < 0) {
                    returnValue = new TGroupEnum(ds);
                } else {
                    // A negative maxRows with a non-zero start means up to the end; int.MaxValue -
                    // firstRow keeps firstRow + maxRows from overflowing, e.g. firstRow 10 gives
                    // lastRow int.MaxValue.
                    if (maxRows < 0 ) maxRows = int.MaxValue - firstRow;

                    // calculate last possible entry
                    int lastRow = firstRow + maxRows;
                    // Clamps the page to the available rows, e.g. firstRow 10, maxRows 5 and 12
                    // rows give lastRow 12 and a page of 2 rows.
                    if ( lastRow > ds.Groups.Rows.Count ) {
                        lastRow = ds.Groups.Rows.Count;
                    }

                    // Copies the page's rows into a zero-based array, index i - firstRow, so the
                    // returned enum holds only that slice.
                    DataRow[] cosRows = new DataRow[lastRow - firstRow];
                    for (int  i = firstRow; i < lastRow; i++ ) {
                        cosRows[i-firstRow] = ds.Groups.Rows[i];
                    }
                    returnValue = new TGroupEnum(cosRows);
                }
                return returnValue;
            } catch (Exception e) {
                ClassTrace.TraceError("getEnumFilter", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Return TGroupEnum from standard query
        /// </summary>
        /// <param name="aRowId">The unique row ID of the adapted data record to select</param>
        /// <param name="firstRow">The number of the first result row. The first row in the resultset has the Number 0.</param>
        /// <param name="maxRows">The maximum number of rows in a result page. -1: send all entries</param>
        /// <returns>Resulting TGroupEnum</returns>
        public TGroupEnum getEnumByNameFilter(Guid aRowId, int firstRow, int maxRows, string szFilter, TOrderBy[] orderByList) {
            // Filters by name only; 0 for GroupID, empty InternalName and NullBoolean are the
            // values the other filters pass when unused.
            return getEnumFilter(aRowId, orderByList, DMGroup.SubtableNames.Table, firstRow, maxRows, 0, szFilter, "", SBoolean.NullBoolean);
        }


        public TGroupEnum getEnumByInternalNameFilter(Guid aRowId, int firstRow, int maxRows, string szFilter, TOrderBy[] orderByList) {
            // Same as the name filter but the text is matched against the internal name field.
            return getEnumFilter(aRowId, orderByList, DMGroup.SubtableNames.Table, firstRow, maxRows, 0, "", szFilter, SBoolean.NullBoolean);
        }


        public TGroupEnum getEnumByGroupIDFilter(Guid aRowId, int firstRow, int maxRows, int GroupID) {
            // Filters by group ID with no sort order.
            return getEnumFilter(aRowId, new TOrderBy[0], DMGroup.SubtableNames.Table, firstRow, maxRows, GroupID, "", "", SBoolean.NullBoolean);
        }

        /// <summary>
        /// Return TGroupEnum from standard query
        /// </summary>
        /// <param name="aRowId">The unique row ID of the adapted data record to select</param>
        /// <param name="firstRow">The number of the first result row. The first row in the resultset has the Number 0.</param>
        /// <param name="maxRows">The maximum number of rows in a result page. -1: send all entries</param>
        /// <returns>All groups</returns>
        public TGroupEnum getEnumIsEveryoneGroups(Guid aRowId, int firstRow, int maxRows, bool IsEveryoneGroup) {
            // Passes -1 as GroupID, unlike the 0 the other filters use, and a set SBoolean so the
            // query filters on the everyone-group flag.
            return getEnumFilter(aRowId, new TOrderBy[0], DMGroup.SubtableNames.Table, firstRow, maxRows, -1, "", "", new SBoolean(IsEveryoneGroup));
        }

        #endregion

        #region private methods

        /// <summary>
        /// Helper to return first TGroupEnum entry
        /// </summary>
        /// <param name="tEnum">TGroupEnum</param>
        /// <returns>Entry</returns>
        TGroupEntry getFirstEntry(TGroupEnum tEnum)
        {
            // Deleted entries are checked first; updateEnum uses the result only to test whether
            // the enum holds any entry at all.
            if (tEnum.GroupsDeletedEntries.Length > 0)
            {
                return tEnum.GroupsDeletedEntries[0];
            }

            if (tEnum.GroupsEntries.Length > 0)
            {
                return tEnum.GroupsEntries[0];
            }

            return null;
        } // getFirstEntry

        /// <summary>
        /// Check for one valid dataset
        /// </summary>
        /// <param name="tEnum">tEnum</param>
        /// <param name="autoCreate">beim Create automatisch anlegen</param>
        /// <returns>Dataset falls vorhanden</returns>
        DataSetGroups CheckEnumDataSet(TGroupEnum tEnum, bool autoCreate)
        {
            DataSetGroups ds = null;

            // Active and deleted entries go through the same check so a dataset found among one
            // group must match the other.
            CheckEnumDataSet(ref ds, tEnum.GroupsEntries);
            CheckEnumDataSet(ref ds, tEnum.GroupsDeletedEntries);

            // When no entry is bound to a dataset, autoCreate chooses between a new empty dataset
            // and null.
            if (ds == null && autoCreate)
            {
                ds = new DataSetGroups();
            }
            return ds;
        } // CheckEnumDataSet

        /// <summary>
        /// CheckeEnumDataSet
        /// </summary>
        /// <param name="ds">resulting dataset</param>
        /// <param name="entries">entries to check</param>
        private void CheckEnumDataSet(ref DataSetGroups ds, TGroupEnum.TGroupEntry[] entries)
        {
            foreach (TGroupEnum.TGroupEntry entry in entries)
            {
                // Entries with an empty row Guid are not yet bound to a server dataset and are
                // skipped, so an enum of only new entries leaves ds null.
                if (!entry.m_DataRowId.Equals(Guid.Empty))
                {
                    if (ds == null)
                    {
                        ds = entry.GetBoundDataSet();
                    }
                    else if (ds != entry.GetBoundDataSet())
                    {
                        throw new SSystemCodeException("Enum contains entries in more than one dataset. UpdateEnum is impossible.");
                    } // if
                } // if
            } // foreach
        } // CheckEnumDataSet
        #endregion
        // PN with owner view
        #region Webservice method GetPublicNumberWithOwnerView
        public TPublicNumbersWithOwnersViewEnum
        GetPublicNumberWithOwnerView() {
            try {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPublicNumberWithOwnerView");
                // Open to the Everyone role, unlike the group operations, since it only reads a
                // view of public numbers and their owners.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Everyone);
                ClassTrace.TraceInfo("GetPublicNumberWithOwnerView", "()");
                DMUser dmuser = new DMUser();
                DataSetUser ds = new DataSetUser();
                // Fills a new user dataset with the view rows each call, so no server-side dataset
                // is kept.
                dmuser.FillDataSetWithPublicNumberView(ds);
                return new TPublicNumbersWithOwnersViewEnum(ds);
            } catch (Exception e) {
                ClassTrace.TraceError("GetPublicNumberWithOwnerView", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TInternalNumbersWithOwnersViewEnum GetInternalNumberWithOwnerView() {
            try {
                SDiagnostics.OnCallReceived(ClassTrace, "GetInternalNumberWithOwnerView");
                // Same pattern as the public-number view but for internal numbers, also allowed
                // for every caller.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Everyone);
                ClassTrace.TraceInfo("GetInternalNumberWithOwnerView", "()");
                DMUser dmuser = new DMUser();
                DataSetUser ds = new DataSetUser();
                dmuser.FillDataSetWithInternalNumberView(ds);
                return new TInternalNumbersWithOwnersViewEnum(ds);
            } catch (Exception e) {
                ClassTrace.TraceError("GetInternalNumberWithOwnerView", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        #endregion

        public int GetLocalSiteID() {
            try {
                SDiagnostics.OnCallReceived(ClassTrace, "GetLocalSiteID");
                // Returns the site ID held by SyncManager without any role check.
                return SyncManager.iSideID;
            } catch (Exception e) {
                ClassTrace.TraceError("GetLocalSiteID", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
    } // class
} // namespace
