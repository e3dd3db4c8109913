/*
 * Serves the access-profile enumeration over WCF: callers can list, reload, fetch by ID and save
 * rights profiles, and can query versions, roles and their own identity. The data operations
 * follow one pattern. They record the call with SDiagnostics, assert a caller role (accessRoles
 * for reads, writeRoles for writes), work on a DataSetRightsProfile through DMRightsProfile, and
 * wrap the result in TAccessProfileEnum. Saves take the dataset that the client-sent entries are
 * bound to, run it through updateDataSet, and pass the result to change detection. Any exception
 * caught is traced and rethrown as FaultException<TException>, and the write paths first roll back
 * pending changes on the bound dataset.
 */
using System;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.WebServices.WCFUtils;
using LanvaNex.Factories;
using LanvaNex.Datamanager;
using RenviLix.Transport;
using RenviLix.Transport.AccessProfiles;
using RenviLix.WebServices.Interfaces;
using System.Data;
using RenviLix.ChangeManagement.Detection.WebServices;
using RenviLix.Security;
using SWConfigDataSharedLib.Tracing;
using System.ServiceModel;


namespace RenviLix.WebServices
{
    /// <summary>
    /// A single instance serves every client and calls may run in parallel, so the static fields
    /// below are read by concurrent calls. Exception details are included in faults, and the
    /// serialization item limit is lifted so large enums can be returned.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = int.MaxValue)]
    public class CAccessProfileEnumImpl : IAccessProfileEnum
    {
        /// <summary>
        /// Trace category shared by all methods of this class.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.WebServices, typeof(CAccessProfileEnumImpl));

        /// <summary>
        /// Does nothing. It records no diagnostics and checks no role, so it succeeds whenever the
        /// channel itself works.
        /// </summary>
        public void Ping()
        {

        }

        /// <summary>
        /// Needs no role, so a client can read the admin-client version list before any
        /// authorization.
        /// </summary>
        public string[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions", false);
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");

            try
            {
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", exception.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        /// <summary>
        /// Only callers holding LICENSECONNECTOR_SERVICE get through; for any other caller the
        /// assertion throws and the catch turns it into a fault.
        /// </summary>
        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID", false);
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.LICENSECONNECTOR_SERVICE);
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Returns the same ID as GetCurrentUserID and also the name through the out parameter. On
        /// failure a fault is thrown instead, so no name reaches the client.
        /// </summary>
        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName", false);
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.LICENSECONNECTOR_SERVICE);
                int result = CalleNex.GetCurrentIpPbxUserID();
                UserName   = CalleNex.GetCurrentIpPbxUserName();
                return result;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", e.Message);
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Returns normally when the client version is supported and faults otherwise. The check
        /// throws a SConfigDataException that its own catch converts to a fault.
        /// </summary>
        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion", false);
            ClassTrace.TraceInfo("CheckVersion", "()");

            try
            {
                // The client version from the current server context is used as a key into the
                // supported-version dictionary for the admin client type.
                if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient).ContainsKey(IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.ClientVersion))
                {
                    throw new SConfigDataException(SMessageResources.SupportedClientVersions, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient), IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.ClientVersion);
                }
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", exception.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        /// <summary>
        /// Turns the role assertion into a boolean. A SSecurityAccessException means the caller
        /// lacks the role and yields false without tracing; any other exception still becomes a
        /// fault.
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
            catch (Exception exception)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", exception.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        /// <summary>
        /// Asserts no role before returning the name list.
        /// </summary>
        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames", false);
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", exception.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut", false);
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", exception.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        /// <summary>
        /// Drops the dataset held by the shared DataRowStore under RowId; no role is asserted.
        /// </summary>
        public void Clear(Guid RowId)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "Clear", false);
                DataRowStore.Instance.RemoveDataSet(RowId);
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError("Clear", "Failed with {0}", exception.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        public TOrderBy[] getOrderByList()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getOrderByList", false);
                ClassTrace.Function = "getOrderByList";
                ClassTrace.TraceVerbose("Invoked");
                // A freshly constructed DataSetRightsProfile holds no loaded rows, so the order-by
                // list is built from the Profiles table definition alone.
                return TOrderBy.CreateTransportOrderByList(OrderByFactory.generateCompleteOrderByList(new DataSetRightsProfile().Profiles));
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError("getOrderByList", "Failed with {0}", exception.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        /// <summary>
        /// With validateAndSave true, the dataset bound to the entry is saved and the entry is
        /// refreshed from the saved row. With validateAndSave false, nothing is saved: the entry is
        /// re-read from the database by m_ProfileID, which replaces the client's values.
        /// </summary>
        public void updateEntry(ref TAccessProfileEnum.TAccessProfileEntry entry, bool validateAndSave)
        {
            DataSetRightsProfile ds = null;

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEntry", false);
                ClassTrace.Function = "updateEntry";
                ClassTrace.TraceVerbose("Invoked");
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMRightsProfile dmRightsProfile = new DMRightsProfile();
                if (validateAndSave)
                {
                    DataSetRightsProfile.ProfilesRow dataRow       = entry.GetBoundDataRow(false);
                    // The change detector is created from GetBoundDataRow(false) before the
                    // default GetBoundDataRow() call fetches the row and dataset that are then
                    // saved.
                    AccessProfileEnumChangeDetection changeChecker = new AccessProfileEnumChangeDetection(dataRow, entry);
                    dataRow     = entry.GetBoundDataRow();
                    ds          = entry.GetBoundDataSet();

                    // A deleted row cannot initialize an entry, so the caller gets back an empty
                    // entry. Change detection runs only on the non-deleted path.
                    if (dataRow.RowState == DataRowState.Deleted)
                    {
                        dmRightsProfile.updateDataSet(ds);
                        entry = new TAccessProfileEnum.TAccessProfileEntry();
                    }
                    else
                    {
                        dmRightsProfile.updateDataSet(ds);
                        entry.Init(dataRow);
                        changeChecker.DetectChanges(dataRow);
                    }
                }
                else
                {
                    try
                    {
                        // If the entry has no usable bound dataset, the reload goes into a new
                        // empty dataset instead.
                        ds = entry.GetBoundDataSet();
                    }
                    catch
                    {
                        ds = new DataSetRightsProfile();
                    }
                    entry.Init(dmRightsProfile.selectSingleEntry(ref ds, entry.m_ProfileID, false));
                }
            }
            catch (Exception e)
            {
                // ds is still null when the failure happened before a dataset was obtained, and
                // then there is nothing to roll back. Otherwise RejectChanges discards the pending
                // edits on that dataset.
                if (ds != null)
                {
                    ds.RejectChanges();
                }

                ClassTrace.TraceError("updateEntry", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Saves all modified and deleted entries of the enum in one updateDataSet call and returns
        /// the enum rebuilt from the saved dataset.
        /// </summary>
        public void updateEnum(ref TAccessProfileEnum tEnum)
        {
            DataSetRightsProfile ds = null;

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "updateEnum", false);
                ClassTrace.Function = "updateEnum";
                ClassTrace.TraceInfo("invoked");
                CalleNex.AssertCallingPrincipalRole(writeRoles);

                DMRightsProfile dmRightsProfile = new DMRightsProfile();
                // Fails if the entries are bound to more than one dataset. With autoCreate true,
                // an enum with no bound entries gets a new empty dataset instead of null.
                ds              = CheckEnumDataSet(tEnum, true);
                // The detector is created before UpdateDataSet writes the enum's values into ds,
                // so it is constructed from the state before the client's changes.
                var changeCheck = new AccessProfileEnumChangeDetection(ds, tEnum);

                // Null means both the entry and deleted-entry arrays are empty; then nothing is
                // saved, no detection runs, and tEnum goes back unchanged.
                if (getFirstEntry(tEnum) != null)
                {                    
                    tEnum.UpdateDataSet(ref ds);
                    dmRightsProfile.updateDataSet(ds);
                    tEnum = new TAccessProfileEnum(ds);

                    changeCheck.DetectChanges(ds);
                }
            }
            catch (Exception e)
            {
                if (ds != null)
                {
                    // Leaves the bound dataset without the failed pending edits.
                    ds.RejectChanges();
                }

                ClassTrace.TraceError("updateEnum", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Re-reads only the profiles listed in AccessProfileEntries; deleted entries are ignored.
        /// Example: entries with IDs 3 and 7 produce one dataset holding both profiles. An empty
        /// enum returns an empty enum.
        /// </summary>
        public void reloadEnum(ref TAccessProfileEnum tEnum)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "reloadEnum", false);
                ClassTrace.Function = "reloadEnum";
                ClassTrace.TraceInfo("invoked");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMRightsProfile dmRightsProfile = new DMRightsProfile();
                DataSetRightsProfile ds = new DataSetRightsProfile();
                foreach (TAccessProfileEnum.TAccessProfileEntry tEntry in tEnum.AccessProfileEntries)
                {
                    // Each call fills the same ds, so the rows of all IDs accumulate in one
                    // dataset.
                    dmRightsProfile.fillDataSetByID(ref ds, tEntry.m_ProfileID, DMRightsProfile.embeddedSubTables);
                }
                ClassTrace.TraceInfo("done");
                // Flushes the System.Diagnostics trace listeners.
                System.Diagnostics.Trace.Flush();
                tEnum = new TAccessProfileEnum(ds);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("reloadEnum", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TAccessProfileEnum getEnumByID(int ProfileID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumByID", false);
                ClassTrace.Function = "getEnumByID";
                ClassTrace.TraceInfo("invoked");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMRightsProfile dmRightsProfile = new DMRightsProfile();
                DataSetRightsProfile ds = new DataSetRightsProfile();
                // Loads the one profile with its embedded sub-tables into a new dataset, which is
                // wrapped as an enum.
                dmRightsProfile.fillDataSetByID(ref ds, ProfileID, DMRightsProfile.embeddedSubTables);
                return new TAccessProfileEnum(ds);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("getEnumByID", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TAccessProfileEnum getEnum(TOrderBy[] orderByList)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "getEnum", false);
                ClassTrace.Function = "getEnum";
                ClassTrace.TraceInfo("invoked");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMRightsProfile        dmRightsProfile = new DMRightsProfile();
                DataSetRightsProfile   ds              = new DataSetRightsProfile();
                // Loads all profiles, ordered by the client's order-by list converted from its
                // transport form.
                dmRightsProfile.fillDataSetAll(ref ds, TOrderBy.FromTransportOrderByList(orderByList), DMRightsProfile.embeddedSubTables);
                return new TAccessProfileEnum(ds);
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError("getEnum", "Failed with {0}", exception.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        #region Helper methods

        /// <summary>
        /// Read methods pass both roles to the assertion, while write methods pass only
        /// CLIENTACCESS_SERVICE.
        /// </summary>
        private static BuildInRoles[] accessRoles = new BuildInRoles[] { BuildInRoles.CLIENTACCESS_DATACACHE,
                                                                         BuildInRoles.CLIENTACCESS_SERVICE };
        private static BuildInRoles[] writeRoles  = new BuildInRoles[] { BuildInRoles.CLIENTACCESS_SERVICE };

        /// <summary>
        /// Deleted entries are checked before regular ones. updateEnum uses the result only to test
        /// whether the enum has any entry at all.
        /// </summary>
        private TAccessProfileEnum.TAccessProfileEntry getFirstEntry(TAccessProfileEnum tEnum)
        {
            if (tEnum.AccessProfileDeletedEntries.Length > 0)
            {
                return tEnum.AccessProfileDeletedEntries[0];
            }
            if (tEnum.AccessProfileEntries.Length > 0)
            {
                return tEnum.AccessProfileEntries[0];
            }
            return null;
        }

        /// <summary>
        /// Scans modified entries, then deleted ones, for a single common bound dataset. It returns
        /// null if no entry is bound and autoCreate is false.
        /// </summary>
        private DataSetRightsProfile CheckEnumDataSet(TAccessProfileEnum tEnum, bool autoCreate)
        {
            DataSetRightsProfile ds = null;

            // 1. check modified entries
            CheckEnumDataSet(ref ds, tEnum.AccessProfileEntries);

            // 2. check deleted entries
            CheckEnumDataSet(ref ds, tEnum.AccessProfileDeletedEntries);

            if (ds == null && autoCreate == true)
            {
                return new DataSetRightsProfile();
            }
            return ds;
        }

        private void CheckEnumDataSet(ref DataSetRightsProfile ds, TAccessProfileEnum.TAccessProfileEntry[] entries)
        {
            foreach (TAccessProfileEnum.TAccessProfileEntry entry in entries)
            {
                // Entries whose m_DataRowId is Guid.Empty are not bound to a dataset and are
                // skipped.
                if (entry.m_DataRowId.Equals(Guid.Empty) == false)
                {
                    if (ds == null)
                    {
                        ds = entry.GetBoundDataSet();
                    }
                    else if (ds != entry.GetBoundDataSet())
                    {
                        // Reached when a bound entry's dataset is a different object from the
                        // first one found. For example, entries bound to datasets A, A and B fail
                        // at the third entry.
                        throw new SSystemCodeException("Enum contains entries in more than one dataset. UpdateEnum is impossible.");
                    }
                }
            }
        }
        #endregion
    }
}
