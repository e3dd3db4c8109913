/*
 * Exposes location records as a WCF service: reads by ID, by name, for all locations or for the
 * configured default, plus saves of single entries, whole enums and reseller locations, and some
 * small session helpers. Nearly every public method records the call with SDiagnostics, checks the
 * caller's roles through CalleNex, and works through DMLocation on a typed DataSetLocations. Any
 * failure is turned into a FaultException<TException>. Saves follow a fixed order: capture the
 * before-state in a LocationEnumChangeDetector, write to the database, then call DetectChanges
 * with the after-state. Client entries refer to server-side datasets through row ids held in
 * DataRowStore, and CheckEnumDataSet requires an enum's entries to share one such dataset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.Location;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection.WebServices;
using RenviLix.Security;
using RenviLix.Transport;
using RenviLix.Transport.Locations;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;

namespace RenviLix.WebServices
{
    /// <summary>
    /// One instance serves every call, and calls may run in parallel. The class therefore keeps no
    /// per-call fields, and its only state is the static fields below. MaxItemsInObjectGraph at
    /// int.MaxValue lets large location datasets serialize.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, InstanceContextMode = InstanceContextMode.Single,
        ConcurrencyMode = ConcurrencyMode.Multiple, MaxItemsInObjectGraph = 2147483647 )]
    public class CLocationEnumImpl : ILocationEnum
    {
        #region variables

        /// <summary>
        /// Trace source shared by all methods. Several methods set its Function property before
        /// tracing, so with the shared instance that property is written by concurrent calls.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo( TraceModules.IpPbxCDSWebServicesLib,
            typeof ( CLocationEnumImpl ) );

        /// <summary>
        /// Role set checked by the read operations, getOrderByList, reloadEnum and addLocationByID.
        /// Saves check LocationManagement directly instead.
        /// </summary>
        private static BuildInRoles[] accessRoles = new BuildInRoles[]
        {
            BuildInRoles.LocationView, BuildInRoles.LocationManagement
        };

        #endregion
        #region ILocationEnum Members

        /// <summary>
        /// Empty body lets a client test that the endpoint answers. There is no tracing and no role
        /// check.
        /// </summary>
        public void Ping()
        {
        }

        public string[] GetSupportedClientVersions()
        {
            // Needs no role, so a client can ask for the supported versions without any location
            // rights.
            SDiagnostics.OnCallReceived ( ClassTrace, "GetSupportedClientVersions", false );
            ClassTrace.TraceInfo ( "GetSupportedClientVersions", "()" );
            try {
                return WSConfig.GetSupportedClientVersionsStrings ( WSConfig.ClientType.AdminClient );
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "GetSupportedClientVersions", "Failed with {0}", ex.Message );
                // Each method ends in this pattern: the exception is traced and wrapped in a typed
                // fault, so the client gets a TException rather than a generic fault.
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived ( ClassTrace, "GetCurrentUserID", false );
            ClassTrace.TraceInfo ( "GetCurrentUserID", "()" );

            try {
                // Requires UserView rather than a location role. A missing role throws, and the
                // catch turns that into a fault.
                CalleNex.AssertCallingPrincipalRole ( BuildInRoles.UserView );
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "GetCurrentUserID", "Failed with {0}", ex.Message );
                // Unlike most methods here, this one also dumps the full exception to the trace.
                ClassTrace.TraceException ( ex, true );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        /// <summary>
        /// Returns the user ID as the value and the name through the out parameter. The out value
        /// is set only on success, because the catch always throws.
        /// </summary>
        public int GetCurrentUserName ( out string UserName )
        {
            SDiagnostics.OnCallReceived ( ClassTrace, "GetCurrentUserName", false );
            ClassTrace.TraceInfo ( "GetCurrentUserName", "()" );

            try {
                CalleNex.AssertCallingPrincipalRole ( BuildInRoles.UserView );
                int result = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return result;
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "GetCurrentUserName", "Failed with {0}", ex.Message );
                ClassTrace.TraceException ( ex, true );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived ( ClassTrace, "CheckVersion", false );
            ClassTrace.TraceInfo ( "CheckVersion", "()" );
            try {
                // The client version from the current server context must be a key of the
                // supported admin-client versions. Otherwise the thrown exception carries the
                // supported list and the actual version, and the catch turns it into a fault.
                if ( WSConfig.GetSupportedClientVersions ( WSConfig.ClientType.AdminClient )
                        .ContainsKey ( SServerContext.Current.ClientVersion ) == false ) {
                    throw new SConfigDataException ( SMessageResources.MSG_WSCFG_CLIENT_VERSION_INCOMPATIBLE,
                        WSConfig.GetSupportedClientVersionsString ( WSConfig.ClientType.AdminClient ),
                        SServerContext.Current.ClientVersion );
                }
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "CheckVersion", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        /// <summary>
        /// Turns the role check into a boolean: SSecurityAccessException means false. Any other
        /// error from the check still becomes a fault.
        /// </summary>
        public bool HasRole ( BuildInRoles role )
        {
            try {
                // The inner try catches only the access exception, so other errors reach the outer
                // handler and are not reported as a plain false.
                try {
                    SDiagnostics.OnCallReceived ( ClassTrace, "HasRole", false );
                    CalleNex.AssertCallingPrincipalRole ( role );
                    return true;
                }
                catch ( SSecurityAccessException ) {
                    return false;
                }
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "HasRole", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        public string[] GetPossibleIpPbxUserNames()
        {
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "GetPossibleIpPbxUserNames", false );
                // No role assertion; the result is whatever CalleNex reports for the current
                // caller.
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }
    
        public TimeSpan GetServerRequestTimeOut()
        {
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "GetServerRequestTimeOut", false );
                // Delegates to SCommon with this class's trace source and asserts no role.
                return SCommon.GetServerRequestTimeOut ( ClassTrace );
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "GetServerRequestTimeOut", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        public void Clear(Guid RowId)
        {
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "Clear", false );
                // Removes the dataset that DataRowStore keeps under RowId. addLocationToDataSet
                // looks datasets up in the same store and creates a new one when the lookup fails.
                DataRowStore.Instance.RemoveDataSet(RowId);
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
            }
        }

        public TOrderBy[] getOrderByList()
        {
            ClassTrace.Function = "getOrderByList";
            ClassTrace.TraceVerbose ( "Invoked" );
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "getOrderByList", false );
                CalleNex.AssertCallingPrincipalRole ( accessRoles );
                // The sortable columns come from a freshly built Locations table with no rows, so
                // the list depends on the table's definition and not on stored data.
                return TOrderBy.CreateTransportOrderByList ( OrderByFactory
                    .generateCompleteOrderByList ( new DataSetLocations().Locations ) );
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "getOrderByList", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        /// <summary>
        /// Has two modes. With validateAndSave the entry's bound dataset is saved, which needs
        /// LocationManagement. Without it the entry is only re-read from the database, which needs
        /// LocationView. Because entry is passed by ref, the caller gets the refreshed entry back.
        /// </summary>
        public void updateEntry ( ref TLocationEnum.TLocationEntry entry, bool validateAndSave )
        {
            ClassTrace.Function = "updateEntry";
            ClassTrace.TraceVerbose ( "Invoked" );
            // Declared outside the try so that the catch can roll back in-memory changes.
            DataSetLocations ds = null;
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "updateEntry", false );
                if ( validateAndSave ) {
                    CalleNex.AssertCallingPrincipalRole ( BuildInRoles.LocationManagement );
                } else {
                    CalleNex.AssertCallingPrincipalRole ( BuildInRoles.LocationView );
                }

                DMLocation dm = new DMLocation();

                if ( validateAndSave ) {
                    //save the current log state
                    DataSetLocations.LocationsRow oldLocation = entry.GetBoundDataRow(false);
                    LocationEnumChangeDetector changeDetector =
                        new LocationEnumChangeDetector ( oldLocation, entry );

                    DataSetLocations.LocationsRow addedLocation = entry.GetBoundDataRow();

                    ds = entry.GetBoundDataSet();

                    // A deleted row has no values to reload, so the entry becomes empty. Otherwise
                    // Init rebuilds the entry from the saved row.
                    if ( addedLocation.RowState == DataRowState.Deleted )
                    {
                        dm.updateDataSet ( ds );
                        entry = new TLocationEnum.TLocationEntry();
                    }
                    else
                    {
                        dm.updateDataSet ( ds );
                        entry.Init ( addedLocation );
                    }

                    // Runs only after updateDataSet has returned without throwing, and uses the
                    // row as saved. A failed save therefore reports no changes.
                    changeDetector.DetectChanges ( addedLocation );
                }
                else {
                    // An entry that cannot give a bound dataset gets a new empty one, so a plain
                    // refresh also works for entries not tied to a server-side dataset.
                    try {
                        ds = entry.GetBoundDataSet();
                    } catch {
                        ds = new DataSetLocations();
                    }

                    // Reloads the single row for m_LocationID into ds and rebuilds the entry from
                    // it. With an unbound entry, that is a new dataset.
                    entry.Init ( dm.selectSingleEntry ( ref ds, entry.m_LocationID, false ) );
                }
            }
            catch ( Exception ex ) {
                // Undoes pending in-memory edits so the bound dataset does not keep half-applied
                // values after a failed save or read.
                if ( ds != null )
                    ds.RejectChanges();

                ClassTrace.TraceError ( "updateEntry", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
            }
        }

        /// <summary>
        /// Saves a whole enum at once. Its entries must share one dataset; the enum writes its
        /// values into it, DMLocation saves it, and tEnum is replaced by an enum rebuilt from the
        /// saved dataset.
        /// </summary>
        public void updateEnum ( ref TLocationEnum tEnum )
        {
            ClassTrace.Function = "updateEnum";
            ClassTrace.TraceInfo ( "invoked" );
            DataSetLocations ds = null;
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "updateEnum", false );
                CalleNex.AssertCallingPrincipalRole ( BuildInRoles.LocationManagement );

                DMLocation dm = new DMLocation();

                // getFirstEntry returns null only when both the live and the deleted lists are
                // empty. An empty enum is then a no-op and comes back unchanged.
                if ( getFirstEntry(tEnum) != null ) {
                    // With autoCreate set, an enum whose entries are all unbound (empty row ids)
                    // gets a new dataset instead of null.
                    ds = CheckEnumDataSet ( tEnum, true );
                    // The detector is built before tEnum writes into ds, so it captures the state
                    // prior to this save.
                    LocationEnumChangeDetector changeDetector = new LocationEnumChangeDetector ( ds, tEnum );

                    // ds is passed by ref and may be replaced. The save, the detection and any
                    // rollback use whatever dataset comes back.
                    tEnum.UpdateDataSet ( ref ds );
                    dm.updateDataSet ( ds );
                    //create new enum
                    tEnum = new TLocationEnum ( ds );
                    // Runs on the saved dataset, after tEnum has already been rebuilt for the
                    // caller.
                    changeDetector.DetectChanges ( ds );
                }
            }
            catch ( Exception ex ) {
                if ( ds != null )
                    ds.RejectChanges();

                ClassTrace.TraceError ( "updateEnum", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        /// <summary>
        /// Updates <see cref="ResellerLocationEntry"/> in <see cref="DataSetLocations"/>..
        /// </summary>
        public void updateResellerLocationEntry( ResellerLocationEntry resellerLocationEntry )
        {
            // Lets either LocationManagement or MSPReseller update a location. The location is
            // read with all subtables as the before-state, written by SetResellerLocationEntry,
            // then read again and compared.
            try
            {
                SDiagnostics.OnCallReceived(
                    ClassTrace
                  , "updateResellerLocationEntry"
                  , false
                );

                //
                // MSP/Reseller role can also call this web service to update his locations..
                //
                CalleNex.AssertCallingPrincipalRole(
                    new BuildInRoles[] { BuildInRoles.LocationManagement, BuildInRoles.MSPReseller }
                );

                DMLocation dmLocation = new DMLocation();

                DataSetLocations dataSetLocations = new DataSetLocations();

                // All subtables are loaded so that the detector's before-state covers every
                // related table.
                dmLocation.fillDataSetByID(
                    ref dataSetLocations
                  , resellerLocationEntry.LocationID
                  , DMLocation.SubtableNames.All// all subtables
                );

                // save the current log state
                LocationEnumChangeDetector changeDetector = null;

                // When no location has this ID, no detector is created and detection is skipped.
                // SetResellerLocationEntry still runs.
                if( dataSetLocations.Locations.Count > 0 )
                {
                    //
                    // Create new Change Detector.
                    //
                    changeDetector = new LocationEnumChangeDetector(
                        dataSetLocations.Locations[ 0 ]
                      , (TLocationEnum.TLocationEntry)null
                    );

                    // Empties the dataset so that the second fill below loads into an empty
                    // dataset rather than on top of the old rows.
                    dataSetLocations.Clear();
                }

                List<int> listModifiedPublicAccessPrefixes = null;

                // Writes through DMLocation rather than through this dataset, and reports the IDs
                // of public access prefixes it changed.
                dmLocation.SetResellerLocationEntry(
                    resellerLocationEntry
                  , out listModifiedPublicAccessPrefixes
                );

                
                // A fresh read after the write gives the after-state for the detector.
                dmLocation.fillDataSetByID(
                    ref dataSetLocations
                  , resellerLocationEntry.LocationID
                  , DMLocation.SubtableNames.All
                );

                if( dataSetLocations.Locations.Count > 0 &&
                    changeDetector != null )
                {
                    // The prefix list is set before DetectChanges so that the detection can
                    // include those prefixes.
                    changeDetector.SetDeletedPublicAccessPrefixes( listModifiedPublicAccessPrefixes );
                    changeDetector.DetectChanges( dataSetLocations.Locations[ 0 ] );
                    dataSetLocations.Clear();
                }
            }
            catch ( Exception ex )
            {
                ClassTrace.TraceError(
                    "updateResellerLocationEntry"
                  , "Failed with {0}"
                  , ex.Message
                );
                throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
            }
        }

        public void reloadEnum ( ref TLocationEnum tEnum )
        {
            // Rebuilds the enum from the database. Each entry's m_LocationID is fetched into one
            // new dataset with the embedded subtables, so edits the client has not saved are
            // dropped. An enum with no entries comes back empty.
            ClassTrace.Function = "reloadEnum";
            ClassTrace.TraceInfo ( "invoked" );
            DataSetLocations ds = null;
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "reloadEnum", false );
                CalleNex.AssertCallingPrincipalRole ( accessRoles );
                DMLocation dm = new DMLocation();

                ds = new DataSetLocations();
                foreach ( TLocationEnum.TLocationEntry l in tEnum.LocationsEntries ) {
                    dm.fillDataSetByID ( ref ds, l.m_LocationID, DMLocation.embeddedSubTables );
                }

                tEnum = new TLocationEnum ( ds );
            }
            catch ( Exception ex ) {
                if ( ds != null )
                    ds.RejectChanges();

                ClassTrace.TraceError ( "reloadEnum", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
            }
        }

        public TValueList[] getValueLists ( uint ValueLists )
        {
            ClassTrace.Function = "getValueLists";
            ClassTrace.TraceInfo ( "invoked" );
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "getValueLists", false );
                CalleNex.AssertCallingPrincipalRole ( accessRoles );
                DMLocation dm = new DMLocation();
                // The uint is cast unchecked to DMLocation.ValueLists, and DMLocation decides
                // which lists that value selects.
                return TValueList.GetTransport ( dm.getValueLists ( (DMLocation.ValueLists)ValueLists ) );
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "getValueLists", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        public void setAsDefaultLocation ( TLocationEnum.TLocationEntry entry )
        {
            ClassTrace.Function = "setDefaultLocation";
            ClassTrace.TraceVerbose ( "Invoked" );
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "setAsDefaultLocation", false );
                CalleNex.AssertCallingPrincipalRole ( BuildInRoles.LocationManagement );
                // The entry must have a location ID and a bound row id, otherwise
                // SArgumentException becomes a fault. A client-side entry that was never added or
                // loaded is rejected.
                if ( entry.m_LocationID_Is_Null || entry.m_DataRowId.Equals ( Guid.Empty ) ) {
                    throw new SArgumentException ( "Location not valid." );
                }

                DMGlobalConfig dmglc = new DMGlobalConfig();
                // -1 is returned when no default is stored. The write and the notification happen
                // only when the value differs: with 5 stored, passing location 5 does nothing,
                // while passing 7 writes 7 and notifies.
                if ( (int)dmglc.ReadGlobalConfigItem ( "CDS", "GlobalConfig", "DefaultLocation", -1, false ) !=
                     entry.m_LocationID ) {
                    dmglc.WriteGlobalConfigItem ( "CDS", "GlobalConfig", "DefaultLocation", entry.m_LocationID );
                    ChangeManager.NotifyNewDefaultLocation ( entry.m_LocationID );
                }
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "setAsDefaultLocation", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        public TTimeZoneInformation[] GetAllSystemTimezones()
        {
            ClassTrace.Function = "GetAllSystemTimezones";
            ClassTrace.TraceVerbose ( "Invoked" );
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "GetAllSystemTimezones", false );
                CalleNex.AssertCallingPrincipalRole ( BuildInRoles.LocationView );
                // Needs LocationView only, not the wider access role set.
                return TTimeZoneInformation.CreateTransportArray();
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "GetAllSystemTimezones", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        public TLocationEnum getEnumByID ( int LocationID )
        {
            ClassTrace.Function = "getEnumByID";
            ClassTrace.TraceInfo ( "invoked" );
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "Clear", false );
                CalleNex.AssertCallingPrincipalRole ( accessRoles );
                DMLocation dm = new DMLocation();
                // Each call uses a new dataset, so the returned enum is not tied to any dataset a
                // client already holds.
                DataSetLocations ds = new DataSetLocations();
                dm.fillDataSetByID ( ref ds, LocationID, DMLocation.embeddedSubTables );
                return new TLocationEnum ( ds );
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "getEnumByID", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        public TLocationEnum getEnumByDefaultLocation()
        {
            ClassTrace.Function = "getEnumByDefaultLocation";
            ClassTrace.TraceInfo ( "invoked" );
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "getEnumByDefaultLocation", false );
                CalleNex.AssertCallingPrincipalRole ( accessRoles );
                DMGlobalConfig dmglc = new DMGlobalConfig();
                // -1 is the fallback passed to the read, so it means no default is configured and
                // is reported as an error.
                int defaultLocation = (int)dmglc.ReadGlobalConfigItem ( "CDS", "GlobalConfig", "DefaultLocation", -1, false );
                if ( defaultLocation == -1 ) {
                    throw new SConfigDataException ( SMessageResources.MSG_WSCFG_NO_DEFAULT_LOCATION );
                }
                // getEnumByID repeats the role check and diagnostics. Any fault it throws is
                // caught below and wrapped again.
                return getEnumByID ( defaultLocation );
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "getEnumByDefaultLocation", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        public TLocationEnum getEnumByName ( String Name, TOrderBy[] orderByList )
        {
            ClassTrace.Function = "getEnumByNumber";
            ClassTrace.TraceInfo ( "invoked" );
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "getEnumByName", false );
                CalleNex.AssertCallingPrincipalRole ( accessRoles );
                DMLocation dm = new DMLocation();
                DataSetLocations ds = new DataSetLocations();
                // The client's order list is converted back to the server form and applied
                // together with the name filter.
                dm.fillDataSetByName ( ref ds, TOrderBy.FromTransportOrderByList ( orderByList ), Name,
                    DMLocation.embeddedSubTables );
                return new TLocationEnum ( ds );
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "getEnumByName", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        public TLocationEnum getEnumAll ( TOrderBy[] orderByList )
        {
            ClassTrace.Function = "getEnumAll";
            ClassTrace.TraceInfo ( "invoked" );
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "getEnumAll", false );
                CalleNex.AssertCallingPrincipalRole ( accessRoles );
                DMLocation dm = new DMLocation();
                DataSetLocations ds = new DataSetLocations();
                // Loads every location with the embedded subtables in the requested order.
                dm.fillDataSet ( ref ds, TOrderBy.FromTransportOrderByList ( orderByList ), DMLocation.embeddedSubTables );
                return new TLocationEnum ( ds );
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "getEnumAll", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        /// <summary>
        /// Puts one location into the dataset a client already holds, found through a row id in
        /// DataRowStore. Several locations can then share one server-side dataset, which updateEnum
        /// needs. The returned entry is bound to the row in that target dataset.
        /// </summary>
        private TLocationEnum.TLocationEntry addLocationToDataSet ( Guid DataRowID,
            DataSetLocations.LocationsRow locationRowToBeAdded )
        {
            DataSetLocations ds = null;
            try {
                DMLocation dm = new DMLocation();

                // An empty row id means the client holds no dataset yet, so a new one is started.
                if ( DataRowID.Equals ( Guid.Empty ) ) {
                    ds = new DataSetLocations();
                    ClassTrace.Function = "addLocationToDataSet";
                    ClassTrace.TraceInfo ( "Creating new DataSet." );
                    ClassTrace.Function = "";
                }
                else {
                    try {
                        // Walks from the stored row to its table's dataset. Any failure, including
                        // a missing id or a failed cast, gives a new dataset and a warning.
                        ds = (DataSetLocations)DataRowStore.Instance[DataRowID].dataRow.Table.DataSet;
                    } catch {
                        ds = new DataSetLocations();
                        ClassTrace.Function = "addLocationToDataSet";
                        ClassTrace.TraceWarning ( "DataSet was not found. Creating new One" );
                        ClassTrace.Function = "";
                    }
                }

                int lid = locationRowToBeAdded.LocationID;

                // When the target already has exactly one row with this ID, that row is reloaded
                // from the database in place. Otherwise the source dataset, with its subtables, is
                // merged in without keeping pending changes. Adding location 12 twice merges on
                // the first call and refreshes on the second.
                if ( ds.Locations.Select ( "LocationID=" + lid.ToString() ).Length == 1 ) {
                    dm.selectSingleEntry ( ref ds, lid, false );
                } else {
                    ds.Merge ( locationRowToBeAdded.Table.DataSet, false );
                }

                // After the reload or the merge, the row with this ID is looked up again so that
                // the entry binds to the target dataset's copy.
                return
                    new TLocationEnum.TLocationEntry (
                        (DataSetLocations.LocationsRow)ds.Locations.Select ( "LocationID=" + lid.ToString() )[0] );
            }
            catch ( Exception ) {
                // Rolls back and rethrows unchanged, leaving tracing and wrapping to the public
                // caller.
                if ( ds != null )
                    ds.RejectChanges();
                throw;
            }
        }

        public TLocationEnum.TLocationEntry addLocationByID ( Guid DataRowID, int LocationID )
        {
            try {
                SDiagnostics.OnCallReceived ( ClassTrace, "addLocationByID", false );
                CalleNex.AssertCallingPrincipalRole ( accessRoles );
                DMLocation dm = new DMLocation();
                DataSetLocations ds = new DataSetLocations();
                // The location is first read into its own dataset. If no row is found, this raises
                // a not-found error before the client's dataset is touched.
                dm.fillDataSetByID ( ref ds, LocationID, DMLocation.embeddedSubTables );
                if ( ds.Locations.Rows.Count == 0 ) {
                    throw new UserDbException ( UserDbException.Err.DATASET_READ_ERROR,
                        "Location Not Found" );
                }
                return addLocationToDataSet ( DataRowID, ds.Locations[0] );
            }
            catch ( Exception ex ) {
                ClassTrace.TraceError ( "addLocationByID", "Failed with {0}", ex.Message );
                throw new FaultException<TException>( SSoapException.CreateTException ( ex ) );
            }
        }

        #endregion

        /// <summary>
        /// Deleted entries are checked first, so an enum holding only deletions still counts as
        /// non-empty.
        /// </summary>
        private TLocationEnum.TLocationEntry getFirstEntry ( TLocationEnum tEnum )
        {
            return tEnum.LocationsDeletedEntries.Length > 0
                ? tEnum.LocationsDeletedEntries[0]
                : tEnum.LocationsEntries.Length > 0
                    ? tEnum.LocationsEntries[0]
                    : null;
        }

        /// <summary>
        /// Scans the live and then the deleted entries for the single dataset they are bound to.
        /// The result is null when none is bound, unless autoCreate asks for a new one.
        /// </summary>
        private DataSetLocations CheckEnumDataSet ( TLocationEnum tEnum, bool autoCreate )
        {
            DataSetLocations ses = null;
            CheckEnumDataSet ( ref ses, tEnum.LocationsEntries );
            CheckEnumDataSet ( ref ses, tEnum.LocationsDeletedEntries );
            if ( ( ses == null ) & autoCreate ) {
                return new DataSetLocations();
            }
            return ses;
        }

        /// <summary>
        /// Entries with an empty row id are unbound and skipped. The first bound entry fixes ds,
        /// and a bound entry whose dataset differs by reference throws. Entries bound to A, A and
        /// none give A; entries bound to A and B throw.
        /// </summary>
        private void CheckEnumDataSet ( ref DataSetLocations ds, TLocationEnum.TLocationEntry[] entries )
        {
            foreach ( TLocationEnum.TLocationEntry l in entries ) {
                if ( !l.m_DataRowId.Equals ( Guid.Empty ) ) {
                    if ( ds == null )
                        ds = l.GetBoundDataSet();
                    else if ( ds != l.GetBoundDataSet() )
                        throw new SSystemCodeException (
                            "Enum contains entries in more than one dataset. UpdateEnum is impossible." );
                }
            }
        }
    }
}
