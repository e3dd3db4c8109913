/*
 * Serves a WCF endpoint for reading and editing role records, and for basic session queries such
 * as the caller's user ID and name, supported client versions and the request timeout. Nearly
 * every operation follows one pattern: report the call to diagnostics, assert that the calling
 * principal holds a required role, do the work through DMSecurity on a DataSetSecurity, and turn
 * any exception into a FaultException carrying a TException. Role edits flow from the client's
 * TRoleEnum objects into the dataset they are bound to and are then persisted. Afterwards the
 * transport object is rebuilt from that dataset, so the ref parameter returns the stored state.
 * The only state shared between calls is the static trace object.
 */
namespace RenviLix.WebServices
{
    using System;
    using System.Data;
    using System.ServiceModel;
    using LanvaNex.Datamanager;
    using LanvaNex.Factories;
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Tracing;
    using RenviLix.Transport;
    using RenviLix.Transport.Security;
    using RenviLix.WebServices.Interfaces;
    using RenviLix.WebServices.WCFUtils;
    using RenviLix.Security;
    using IpPbxCDSSharedServiceLib.Services.WCFUtils;
    /// <summary>
    /// One instance serves all calls and may run them in parallel, so all per-call data lives in
    /// locals. MaxItemsInObjectGraph is raised to int.MaxValue so large role enumerations can still
    /// be serialized.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = 0x7fffffff)]
    public class CRoleEnumImpl : IRoleEnum
    {
        // Fields
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.SWSWebServices, typeof(CRoleEnumImpl));
        
        // Methods
        public void Ping()
        {
        }

        /// <summary>
        /// Asserts no caller role, so any caller that reaches the service can read the admin-client
        /// version list as strings.
        /// </summary>
        public string[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "GetSupportedClientVersions", false);
            CRoleEnumImpl.ClassTrace.TraceInfo("GetSupportedClientVersions", "()", new object[0]);
            try
            {
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
            }
            catch (Exception ex)
            {
                CRoleEnumImpl.ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", new object[] { ex.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "GetCurrentUserID", false);
            CRoleEnumImpl.ClassTrace.TraceInfo("GetCurrentUserID", "()", new object[0]);
            int currentIpPbxUserID;
            try
            {
                // SWSLogin is the minimum role here. Failures are also traced with the full
                // exception before becoming a fault.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.SWSLogin);
                currentIpPbxUserID = CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception ex)
            {
                CRoleEnumImpl.ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", new object[] { ex.Message });
                CRoleEnumImpl.ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            return currentIpPbxUserID;
        }

        /// <summary>
        /// Returns the same ID as GetCurrentUserID and also passes back the name through the out
        /// parameter. On failure a fault is thrown, so the caller never sees the out value.
        /// </summary>
        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "GetCurrentUserName", false);
            CRoleEnumImpl.ClassTrace.TraceInfo("GetCurrentUserName", "()", new object[0]);
            int currentIpPbxUserID;
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.SWSLogin);
                currentIpPbxUserID = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
            }
            catch (Exception ex)
            {
                CRoleEnumImpl.ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", new object[] { ex.Message });
                CRoleEnumImpl.ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            return currentIpPbxUserID;
        }

        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "CheckVersion", false);
            CRoleEnumImpl.ClassTrace.TraceInfo("CheckVersion", "()", new object[0]);
            try
            {
                // The version carried in the current server context must be a key of the
                // admin-client version table. An unknown version raises SConfigDataException with
                // the supported list and the received value, and the catch turns it into a fault.
                if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient).ContainsKey(SServerContext.Current.ClientVersion))
                {
                    throw new SConfigDataException(SMessageResources.errNotSupportedClientVersion, new object[] { WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient), SServerContext.Current.ClientVersion });
                }
            }
            catch (Exception exception)
            {
                CRoleEnumImpl.ClassTrace.TraceError("CheckVersion", "Failed with {0}", new object[] { exception.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        /// <summary>
        /// Turns the role assertion into a yes/no answer. Only SSecurityAccessException means the
        /// role is missing and yields false; any other failure still becomes a fault.
        /// </summary>
        public bool HasRole(BuildInRoles role)
        {
            try
            {
                SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "HasRole", false);
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch (SSecurityAccessException)
            {
                return false;
            }
            catch (Exception exception)
            {
                CRoleEnumImpl.ClassTrace.TraceError("HasRole", "Failed with {0}", new object[] { exception.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "GetPossibleIpPbxUserNames", false);
                // No role is asserted before the possible user names for the current caller are
                // returned.
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception ex)
            {
                CRoleEnumImpl.ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", new object[] { ex.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "GetServerRequestTimeOut", false);
                return RenviLix.WebServices.WCFUtils.SCommon.GetServerRequestTimeOut(CRoleEnumImpl.ClassTrace);
            }
            catch (Exception ex)
            {
                CRoleEnumImpl.ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", new object[] { ex.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void Clear(Guid RowId)
        {
            try
            {
                SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "Clear", false);
                // Drops the dataset that DataRowStore holds under RowId. No role is asserted.
                DataRowStore.Instance.RemoveDataSet(RowId);
            }
            catch (Exception exception)
            {
                CRoleEnumImpl.ClassTrace.TraceError("Clear", "Failed with {0}", new object[] { exception.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(exception));
            }
        }

        public TOrderBy[] getOrderByList()
        {
            CRoleEnumImpl.ClassTrace.Function = "getOrderByList";
            CRoleEnumImpl.ClassTrace.TraceVerbose("Invoked");
            try
            {
                SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "getOrderByList", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleAdministrator);
                // A freshly constructed DataSetSecurity supplies the Roles table from which the
                // complete sort list is generated, and that list is then converted to transport
                // form.
                return TOrderBy.CreateTransportOrderByList(OrderByFactory.generateCompleteOrderByList(new DataSetSecurity().Roles));
            }
            catch (Exception ex)
            {
                CRoleEnumImpl.ClassTrace.TraceError("getOrderByList", "Failed with {0}", new object[] { ex.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// With validateAndSave the entry's bound dataset is saved and the entry refreshed from it.
        /// Without it, client edits are ignored and the entry is simply re-read from the database.
        /// </summary>
        public void updateEntry(ref TRoleEnum.TRoleEntry entry, bool validateAndSave)
        {
            // Declared outside the try so the catch can roll back pending changes in whatever
            // dataset was reached before the failure.
            LanvaNex.Datamanager.DataSetSecurity s = null;
            CRoleEnumImpl.ClassTrace.Function = "updateEntry";
            CRoleEnumImpl.ClassTrace.TraceVerbose("Invoked");

            try
            {
                SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "updateEntry", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleAdministrator);
                DMSecurity dmSecurity = new DMSecurity();
                if (validateAndSave)
                {
                    DataSetSecurity.RolesRow baseRow = entry.GetBoundDataRow();
                    s = entry.GetBoundDataSet();
                    // A deleted row's values cannot be read, so after saving, the entry is
                    // replaced by a blank one instead of being re-initialized from the row.
                    if (baseRow.RowState == DataRowState.Deleted)
                    {
                        dmSecurity.updateDataSet(s);
                        entry = new TRoleEnum.TRoleEntry();
                    }
                    else
                    {
                        dmSecurity.updateDataSet(s);
                        // Re-initializes the entry from the saved row so the ref parameter carries
                        // what was stored.
                        entry.Init(baseRow);
                    }
                }
                else
                {
                    // The bound dataset is fetched only so the catch has something to roll back.
                    // An entry with no usable binding falls back to a fresh, unrelated dataset.
                    try
                    {
                        s = entry.GetBoundDataSet();
                    }
                    catch
                    {
                        s = new LanvaNex.Datamanager.DataSetSecurity();
                    }
                    // Reloads by m_RoleID, discarding any values the client changed in the entry.
                    entry.Init(dmSecurity.selectSingleEntry(entry.m_RoleID));
                }
            }
            catch (Exception ex)
            {
                // RejectChanges undoes uncommitted row edits, so a failed save does not leave the
                // dataset half-updated for later calls.
                if (s != null)
                {
                    s.RejectChanges();
                }
                CRoleEnumImpl.ClassTrace.TraceError("updateEntry", "Failed with {0}", new object[] { ex.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void updateEnum(ref TRoleEnum tEnum)
        {
            LanvaNex.Datamanager.DataSetSecurity s = null;
            CRoleEnumImpl.ClassTrace.Function = "updateEnum";
            CRoleEnumImpl.ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "updateEnum", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleAdministrator);
                DMSecurity dmSecurity = new DMSecurity();
                // getFirstEntry serves only as an emptiness test. With no live and no deleted
                // entries nothing is saved and tEnum comes back unchanged.
                if (this.getFirstEntry(tEnum) != null)
                {
                    // All bound entries must share one dataset. With autoCreate, a fresh dataset
                    // is used when no entry is bound.
                    s = this.CheckEnumDataSet(tEnum, true);
                    // The enum writes its entries into s, s is persisted, and tEnum is then
                    // rebuilt from s, so the caller receives the stored rows.
                    tEnum.UpdateDataSet(ref s);
                    dmSecurity.updateDataSet(s);
                    tEnum = new TRoleEnum(s);
                }
            }
            catch (Exception ex)
            {
                if (s != null)
                {
                    s.RejectChanges();
                }
                CRoleEnumImpl.ClassTrace.TraceError("updateEnum", "Failed with {0}", new object[] { ex.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void reloadEnum(ref TRoleEnum tEnum)
        {
            CRoleEnumImpl.ClassTrace.Function = "reloadEnum";
            CRoleEnumImpl.ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "reloadEnum", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleAdministrator);
                DMSecurity dmSecurity = new DMSecurity();
                DataSetSecurity ds = new DataSetSecurity();
                // Each live entry is filled into the same ds by its ID, so the rebuilt enum holds
                // the stored state of those roles only. Entries in RoleDeletedEntries are not read
                // back.
                foreach (TRoleEnum.TRoleEntry entry in tEnum.RoleEntries)
                {
                    dmSecurity.fillDataSetByID(ref ds, entry.m_RoleID, DMSecurity.embeddedSubTables);
                }
                tEnum = new TRoleEnum(ds);
            }
            catch (Exception ex)
            {
                CRoleEnumImpl.ClassTrace.TraceError("reloadEnum", "Failed with {0}", new object[] { ex.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TRoleEnum getEnumByID(int RoleID)
        {
            CRoleEnumImpl.ClassTrace.Function = "getEnumByID";
            CRoleEnumImpl.ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "getEnumByID", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleAdministrator);
                DMSecurity dmSecurity = new DMSecurity();
                DataSetSecurity ds = new DataSetSecurity();
                // Loads one role together with DMSecurity.embeddedSubTables. An ID with no stored
                // row still yields an enum built from whatever ds ends up holding.
                dmSecurity.fillDataSetByID(ref ds, RoleID, DMSecurity.embeddedSubTables);
                return new TRoleEnum(ds);
            }
            catch (Exception ex)
            {
                CRoleEnumImpl.ClassTrace.TraceError("getEnumByID", "Failed with {0}", new object[] { ex.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TRoleEnum getEnum(TOrderBy[] orderByList)
        {
            CRoleEnumImpl.ClassTrace.Function = "getEnum";
            CRoleEnumImpl.ClassTrace.TraceInfo("invoked");
            try
            {
                SDiagnostics.OnCallReceived(CRoleEnumImpl.ClassTrace, "getEnum", false);
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.RoleAdministrator);
                DMSecurity dmSecurity = new DMSecurity();
                DataSetSecurity ds = new DataSetSecurity();
                // The transport sort list is converted back before all roles and their embedded
                // sub-tables are loaded.
                dmSecurity.fillDataSetAll(ref ds, TOrderBy.FromTransportOrderByList(orderByList), DMSecurity.embeddedSubTables);
                return new TRoleEnum(ds);
            }
            catch (Exception ex)
            {
                CRoleEnumImpl.ClassTrace.TraceError("getEnum", "Failed with {0}", new object[] { ex.Message });
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Deleted entries are checked before live ones. Null means both arrays are empty.
        /// </summary>
        private TRoleEnum.TRoleEntry getFirstEntry(TRoleEnum tEnum)
        {
            if (tEnum.RoleDeletedEntries.Length != 0)
            {
                return tEnum.RoleDeletedEntries[0];
            }
            if (tEnum.RoleEntries.Length != 0)
            {
                return tEnum.RoleEntries[0];
            }
            return null;
        }

        /// <summary>
        /// Scans live entries and then deleted ones into the same ds, so both groups must agree on
        /// one dataset. Returns null only when nothing is bound and autoCreate is false.
        /// </summary>
        private DataSetSecurity CheckEnumDataSet(TRoleEnum tEnum, bool autoCreate)
        {
            DataSetSecurity ds = null;
            this.CheckEnumDataSet(ref ds, tEnum.RoleEntries);
            this.CheckEnumDataSet(ref ds, tEnum.RoleDeletedEntries);
            if ((ds == null) && autoCreate)
            {
                return new DataSetSecurity();
            }
            return ds;
        }

        private void CheckEnumDataSet(ref DataSetSecurity ds, TRoleEnum.TRoleEntry[] entries)
        {
            foreach (TRoleEnum.TRoleEntry entry in entries)
            {
                // An entry whose m_DataRowId equals Guid.Empty is not bound to a dataset and is
                // skipped.
                if (!entry.m_DataRowId.Equals(Guid.Empty))
                {
                    if (ds == null)
                    {
                        ds = entry.GetBoundDataSet();
                    }
                    else if (ds != entry.GetBoundDataSet())
                    {
                        // Datasets are compared by reference. For example, if two entries are
                        // bound to one dataset and a third to another, the third entry fails here.
                        throw new SSystemCodeException("Enum contains entries in more than one dataset. UpdateEnum is impossible.");
                    }
                }
            }
        }
    }
}
