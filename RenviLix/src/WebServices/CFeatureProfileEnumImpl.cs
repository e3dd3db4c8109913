/*
 * Exposes feature profiles through a WCF service, so callers can read all profiles, one by id or a
 * reloaded batch, and write back single entries or whole enums. Other calls report usage counts,
 * check and make licence-limited user assignments, and return fixed profile ids. Read calls fill a
 * fresh DataSetFeatureProfile through DMFeatureProfiles and wrap it in a TFeatureProfileEnum.
 * Write calls take the dataset the transport entries are bound to, save it, rebuild the transport
 * object from it, then notify ChangeManager and run a change detector. Apart from Ping, every
 * public method traces a failure and rethrows it as FaultException<TException>, except that
 * HasRole maps security exceptions to false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;

using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model.Info;
using IpPbx.Web.Controller;
using IpPbx.Web.Model;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using LanvaNex.Datamanager;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Server.Licensing;
using RenviLix.Transport;
using RenviLix.Transport.FeatureProfiles;
using RenviLix.WebServices.Interfaces;

namespace RenviLix.WebServices
{
    /// <summary>
    /// A single service instance serves all callers, and calls may run concurrently, so the static
    /// fields below are shared by every request. MaxItemsInObjectGraph is lifted to int.MaxValue so
    /// that large profile datasets are not cut off by the serializer's object count limit.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = int.MaxValue)]
    public class CFeatureProfileEnumImpl : IFeatureProfileEnum
    {
        /// <summary>
        /// Shared trace source for all methods of this service. The profile methods set its
        /// Function property before tracing.
        /// </summary>
        static STraceInfo ClassTrace =
            new STraceInfo((TraceModules)4, typeof(CFeatureProfileEnumImpl));


        /// <summary>
        /// Roles passed to AssertCallingPrincipalRole by read operations and by updateEntry when it
        /// only refreshes.
        /// </summary>
        private static BuildInRoles[] accessRoles = new BuildInRoles[] { BuildInRoles.WebUser, BuildInRoles.WebAdmin };
        /// <summary>
        /// Roles passed to AssertCallingPrincipalRole by operations that persist data: updateEntry
        /// with validateAndSave, updateEnum and AssignUsersToFeatureProfile.
        /// </summary>
        private static BuildInRoles[] writeRoles = new BuildInRoles[] { BuildInRoles.WebAdmin };

        /// <summary>
        /// Ping
        /// </summary>
        public void Ping()
        {
        }

        /// <summary>
        /// Returns the version strings configured for the ServerClient client type. CheckVersion
        /// below tests against the AdminClient list instead.
        /// </summary>
        public string[] GetSupportedClientVersions()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetSupportedClientVersions));
            ClassTrace.TraceInfo(nameof(GetSupportedClientVersions), "()");
            try
            {
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.ServerClient);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(GetSupportedClientVersions), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// The caller must hold BuildInRoles.User. The id is taken from the calling principal, not
        /// from any parameter.
        /// </summary>
        public int GetCurrentUserID()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetCurrentUserID));
            ClassTrace.TraceInfo(nameof(GetCurrentUserID), "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.User);
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(GetCurrentUserID), "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Returns the caller's user id and sets UserName in the out parameter. Both come from the
        /// calling principal after the same User role check as GetCurrentUserID.
        /// </summary>
        public int GetCurrentUserName(out String UserName)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetCurrentUserName));
            ClassTrace.TraceInfo(nameof(GetCurrentUserName), "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.User);
                int res = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return res;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(GetCurrentUserName), "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void CheckVersion()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(CheckVersion));
            ClassTrace.TraceInfo(nameof(CheckVersion), "()");

            try
            {
                var supportedClientVersions =
                    WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient);
                // The client version from the current server context must be a key of the
                // supported AdminClient versions. Otherwise the mismatch message carries both the
                // supported list and the version that was sent, and the catch below wraps it as a
                // fault.
                if (!supportedClientVersions.ContainsKey(SServerContext.Current.ClientVersion))
                {
                    throw new SConfigDataException(SMessageResources.WSVersionMismatch,
                        WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient),
                        SServerContext.Current.ClientVersion);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(CheckVersion), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Turns the role assertion into a yes/no answer. An SSecurityAccessException means the
        /// caller lacks the role and yields false, while any other error still reaches the client
        /// as a fault.
        /// </summary>
        public bool HasRole(BuildInRoles role)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(HasRole));
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch (SSecurityAccessException)
            {
                return false;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(HasRole), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetPossibleIpPbxUserNames));
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(GetPossibleIpPbxUserNames), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetServerRequestTimeOut));
                return WCFUtils.SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(GetServerRequestTimeOut), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Drops the dataset that DataRowStore keeps under RowId. Entries bound to that dataset
        /// through their m_DataRowId can no longer be resolved to it afterwards.
        /// </summary>
        public void Clear(Guid RowId)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(Clear));
                DataRowStore.Instance.RemoveDataSet(RowId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(Clear), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        #region Functions interacting with feature profiles

        public TOrderBy[] getOrderByList()
        {
            ClassTrace.Function = nameof(getOrderByList);
            ClassTrace.TraceVerbose("Invoked");
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(getOrderByList));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                // An empty dataset is enough here, because only the schema of its FeatureProfile
                // table is used to generate the complete order-by list.
                DataSetFeatureProfile ds = new DataSetFeatureProfile();
                OrderByFactory.CompleteOrderByList l =
                    OrderByFactory.generateCompleteOrderByList(ds.FeatureProfile);
                return TOrderBy.CreateTransportOrderByList(l);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(getOrderByList), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Works in two modes. With validateAndSave, the entry's bound dataset is saved and the
        /// entry is refreshed or cleared. Without it, the entry is only reloaded from the database
        /// by its m_FeatureProfileID. Because entry is passed by ref, the caller gets back the
        /// object assigned here.
        /// </summary>
        public void updateEntry(ref TFeatureProfileEnum.TFeatureProfileEntry entry, bool validateAndSave)
        {
            ClassTrace.Function = nameof(updateEntry);
            ClassTrace.TraceVerbose("Invoked");
            DataSetFeatureProfile ds = null;
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(updateEntry));
                DMFeatureProfiles dm = new DMFeatureProfiles();
                if (validateAndSave)
                {
                    CalleNex.AssertCallingPrincipalRole(writeRoles);

                    // The detector is built from the row read with false before the row is read
                    // with true, so it holds the state from before that second call. detectChanges
                    // later compares that state with the saved row.
                    DataSetFeatureProfile.FeatureProfileRow preChangeRow = entry.GetBoundDataRow(false);
                    FeatureProfileEnumChangeDetector detector =
                        new FeatureProfileEnumChangeDetector(preChangeRow, entry);
                    DataSetFeatureProfile.FeatureProfileRow changedRow = entry.GetBoundDataRow(true);
                    ds = entry.GetBoundDataSet();

                    // Both branches save the same dataset. They differ only in what is returned,
                    // because a deleted row can't be read back into the entry.
                    if ((changedRow).RowState == DataRowState.Deleted)
                    {
                        dm.updateDataSet(ds);
                        // The caller receives an empty entry in place of the deleted one.
                        entry = new TFeatureProfileEnum.TFeatureProfileEntry();
                    }
                    else
                    {
                        dm.updateDataSet(ds);
                        entry.Init(changedRow);
                    }

                    // Subscribers are notified only after updateDataSet has returned. The detector
                    // runs last, on the row as it was saved.
                    ChangeManager.NotifyChanged(SubscriptionType.LicenseAndFeatures);

                    detector.detectChanges(changedRow);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                    try
                    {
                        // An entry that is not bound to a dataset makes this call fail. The empty
                        // catch then falls back to a new dataset, so the reload still works for
                        // unbound entries.
                        ds = entry.GetBoundDataSet();
                    }
                    catch
                    {
                        ds = new DataSetFeatureProfile();
                    }

                    // selectSingleEntry fills ds with the profile whose id the entry carries, and
                    // the entry is reinitialised from the row that comes back.
                    entry.Init(dm.selectSingleEntry(ref ds, entry.m_FeatureProfileID));
                }
            }
            catch (Exception e)
            {
                // ds is only set once the bound dataset has been fetched. An early failure, such
                // as a failed role check, therefore has nothing to undo. RejectChanges rolls back
                // the pending edits so the stored dataset is not left half changed.
                if (ds != null)
                {
                    ds.RejectChanges();
                }

                ClassTrace.TraceError(nameof(updateEntry), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Saves every active and deleted entry of the enum in one dataset. tEnum is then replaced
        /// by an enum rebuilt from the saved data.
        /// </summary>
        public void updateEnum(ref TFeatureProfileEnum tEnum)
        {
            ClassTrace.Function = nameof(updateEnum);
            ClassTrace.TraceInfo("invoked");
            DataSetFeatureProfile ds = null;
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(updateEnum));
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                DMFeatureProfiles dm = new DMFeatureProfiles();

                // Changes are refused on servers running as System or Standby.
                if ((LicenseManager.ServerType == ServerType.System) ||
                    (LicenseManager.ServerType == ServerType.Standby))
                {
                    throw new SSystemException(string.Format("Operation not supported in current server mode: {0}.",
                        LicenseManager.ServerType));
                }

                // With autoCreate set to true, ds is never null here. It is the one dataset that
                // all bound entries share, or a new empty one when no entry is bound.
                ds = CheckEnumDataSet(tEnum, true);
                // The detector is created before UpdateDataSet writes the enum into ds, so it
                // captures the state from before the change.
                FeatureProfileEnumChangeDetector detector = new FeatureProfileEnumChangeDetector(ds, tEnum);

                // An enum with no active and no deleted entries is left as it is: nothing is
                // saved, nothing is notified and tEnum is unchanged.
                if (getFirstEntry(tEnum) != null)
                {
                    tEnum.UpdateDataSet(ref ds);

                    dm.updateDataSet(ds);
                    // The enum is rebuilt from the saved dataset, so the caller receives the
                    // stored values in place of what it sent.
                    tEnum = new TFeatureProfileEnum(ds);

                    ChangeManager.NotifyChanged(SubscriptionType.LicenseAndFeatures);

                    detector.detectChanges(ds);
                }
            }
            catch (Exception e)
            {
                // Undoes the edits that UpdateDataSet applied to the shared dataset when saving or
                // detection fails.
                if (ds != null)
                {
                    ds.RejectChanges();
                }

                ClassTrace.TraceError(nameof(updateEnum), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Replaces tEnum with fresh database data for the profiles it lists. Only
        /// FeatureProfileEntries is read, so deleted entries are not part of the result.
        /// </summary>
        public void reloadEnum(ref TFeatureProfileEnum tEnum)
        {
            ClassTrace.Function = nameof(reloadEnum);
            ClassTrace.TraceInfo("invoked");
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(reloadEnum));
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMFeatureProfiles dm = new DMFeatureProfiles();
                DataSetFeatureProfile ds = new DataSetFeatureProfile();
                // Each fill adds one profile and its embedded sub-tables to the same dataset. For
                // example, entries with ids 3 and 8 give one dataset holding both profiles, and an
                // enum with no entries gives an empty enum.
                foreach (TFeatureProfileEnum.TFeatureProfileEntry te in tEnum.FeatureProfileEntries)
                {
                    dm.fillDataSetByFeatureProfileID(
                        ref ds,
                        te.m_FeatureProfileID,
                        DMFeatureProfiles.embeddedSubTables
                    );
                }

                ClassTrace.TraceInfo("done");
                // Flushes the trace listeners so the "done" record is written out before the enum
                // is built.
                System.Diagnostics.Trace.Flush();

                tEnum = new TFeatureProfileEnum(ds);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(reloadEnum), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Loads one profile with its embedded sub-tables into a fresh dataset and returns it as an
        /// enum.
        /// </summary>
        public TFeatureProfileEnum getEnumByID(int ProfileID)
        {
            ClassTrace.Function = nameof(getEnumByID);
            ClassTrace.TraceInfo("invoked");
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(getEnumByID));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMFeatureProfiles dm = new DMFeatureProfiles();
                DataSetFeatureProfile ds = new DataSetFeatureProfile();
                dm.fillDataSetByFeatureProfileID(
                    ref ds,
                    ProfileID, DMFeatureProfiles.embeddedSubTables
                );
                return new TFeatureProfileEnum(ds);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(getEnumByID), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Loads every profile with its embedded sub-tables in one dataset.
        /// </summary>
        public TFeatureProfileEnum getEnum()
        {
            ClassTrace.Function = nameof(getEnum);
            ClassTrace.TraceInfo("invoked");
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(getEnum));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMFeatureProfiles dm = new DMFeatureProfiles();
                DataSetFeatureProfile ds = new DataSetFeatureProfile();
                dm.fillDataSetAll(
                    ref ds,
                    DMFeatureProfiles.embeddedSubTables
                );
                return new TFeatureProfileEnum(ds);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(getEnum), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        
        /// <summary>
        /// The profile ids are handed to DMFeatureProfiles.GetFeatureUsage unchanged, and its array
        /// is returned as it is.
        /// </summary>
        public int[] GetAssignedUserCounts(int[] ProfileIDs)
        {
            ClassTrace.Function = nameof(GetAssignedUserCounts);
            ClassTrace.TraceInfo("invoked");
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetAssignedUserCounts));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                DMFeatureProfiles dm = new DMFeatureProfiles();
                return dm.GetFeatureUsage(ProfileIDs);
                
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(GetAssignedUserCounts), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Reads the feature descriptions through MobileClientDataAdapter. Unlike most calls here,
        /// a failure also traces the full exception.
        /// </summary>
        public ICollection<FeatureInfo> GetAllFeatureInfos()
        {
            ClassTrace.Function = nameof(GetAllFeatureInfos);
            ClassTrace.TraceInfo("invoked");
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetAllFeatureInfos));
                MobileClientDataAdapter mob = new MobileClientDataAdapter();
                return mob.GetFeatureInfoList();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(GetAllFeatureInfos), "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
        
        #endregion

        #region Private functions
        /// <summary>
        /// Used by updateEnum only to test whether the enum holds any entry. Active entries are
        /// checked first, then deleted ones, and null means both arrays are empty.
        /// </summary>
        private TFeatureProfileEnum.TFeatureProfileEntry getFirstEntry(TFeatureProfileEnum tEnum)
        {
            if (tEnum.FeatureProfileEntries.Length != 0)
            {
                return tEnum.FeatureProfileEntries[0];
            }

            if (tEnum.FeatureProfileDeletedEntries.Length != 0)
            {
                return tEnum.FeatureProfileDeletedEntries[0];
            }
            return null;
        }

        /// <summary>
        /// Finds the single dataset that the enum's entries are bound to, checking active entries
        /// first and deleted ones second with the same ds. When no entry is bound, autoCreate
        /// decides between a new empty dataset and null.
        /// </summary>
        private DataSetFeatureProfile CheckEnumDataSet(TFeatureProfileEnum tEnum, bool autoCreate)
        {
            DataSetFeatureProfile ds = null;
            CheckEnumDataSet(ref ds, tEnum.FeatureProfileEntries);
            CheckEnumDataSet(ref ds, tEnum.FeatureProfileDeletedEntries);
            if (ds == null && autoCreate)
            {
                return new DataSetFeatureProfile();
            }
            return ds;
        }

        /// <summary>
        /// ds carries over between calls. The first bound entry found sets it, and every later
        /// bound entry must return the very same instance. For example, entries bound to datasets
        /// X, X and Y throw at the third entry.
        /// </summary>
        private void CheckEnumDataSet(ref DataSetFeatureProfile ds, TFeatureProfileEnum.TFeatureProfileEntry[] entries)
        {
            foreach (TFeatureProfileEnum.TFeatureProfileEntry e in entries)
            {
                // Entries whose m_DataRowId equals Guid.Empty are skipped, so they neither set nor
                // conflict with ds.
                if (!e.m_DataRowId.Equals(Guid.Empty))
                {
                    if (ds == null)
                    {
                        ds = e.GetBoundDataSet();
                    }
                    else if (!ReferenceEquals(ds, e.GetBoundDataSet()))
                    {
                        throw new SSystemCodeException("Enum contains entries in more than one dataset. UpdateEnum is impossible.");
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Asks the cloud licence broker whether this user may be put on this profile. Nothing is
        /// assigned by this call.
        /// </summary>
        public bool CanAssignFeatureProfile(int userId, int featureProfileId)
        {
            ClassTrace.TraceInfo(nameof(CanAssignFeatureProfile), "invoked");
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(CanAssignFeatureProfile));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                return CloudLicenseBroker.Get().CanAssignUserOnFeatureProfile(userId, featureProfileId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(CanAssignFeatureProfile), "Failed with {0}", e.Message);
                ClassTrace.TraceException(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Returns the ids of the users assigned to the profile, as read by
        /// FeatureProfileDataAdapter.
        /// </summary>
        public List<int> GetUsersWithFeatureProfile(int featureProfileId)
        {
            ClassTrace.TraceInfo(nameof(GetUsersWithFeatureProfile), "invoked");
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetUsersWithFeatureProfile));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                return new FeatureProfileDataAdapter().GetUsersWithFeatureProfile(featureProfileId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(GetUsersWithFeatureProfile), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Assigns the users to the feature profile, one after the other, each only as far as the
        /// licences allow (the licence broker's check, as CanAssignFeatureProfile): false at the
        /// first user who can't be assigned, the users before stay assigned.
        /// </summary>
        public bool AssignUsersToFeatureProfile(int featureProfileId, List<int> userIds)
        {
            ClassTrace.TraceInfo(nameof(AssignUsersToFeatureProfile), "invoked");
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(AssignUsersToFeatureProfile));
                CalleNex.AssertCallingPrincipalRole(writeRoles);
                DMFeatureProfiles dm = new DMFeatureProfiles();
                var assigned = new List<Tuple<int, int>>();
                bool all = true;
                // A null list is treated as empty. The call then assigns nobody, sends no
                // notification and returns true.
                foreach (int userId in userIds ?? new List<int>())
                {
                    // The licence check runs before each single assignment. On the first refusal
                    // the loop stops. For example, with users 5, 6 and 7 where 6 is refused, 5
                    // stays assigned, 7 is never tried, and false is returned.
                    if (!CloudLicenseBroker.Get().CanAssignUserOnFeatureProfile(userId, featureProfileId))
                    {
                        ClassTrace.TraceWarning(nameof(AssignUsersToFeatureProfile), "User {0} can't be assigned to profile {1}", userId, featureProfileId);
                        all = false;
                        break;
                    }
                    // Users are assigned one at a time. Only a user whose assignment reports more
                    // than zero affected rows is added to the change notification.
                    if (dm.AssignUsers(featureProfileId, new List<int> { userId }) > 0)
                        assigned.Add(new Tuple<int, int>(userId, featureProfileId));
                }
                // Notifications are sent once, after the loop, and only when at least one user was
                // assigned.
                if (assigned.Count > 0)
                {
                    ChangeManager.NotifyUserFeatureProfileIds(assigned, false);
                    ChangeManager.NotifyChanged(SubscriptionType.LicenseAndFeatures, 0, false, false);
                }
                return all;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(AssignUsersToFeatureProfile), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Translates the FeatureProfileImport.DeactivatedPofileId constant into its global profile
        /// id through FeatureProfileDataAdapter.GetGlobalId.
        /// </summary>
        public int GetDeactivatedFeatureProfileId()
        {
            ClassTrace.TraceInfo(nameof(GetDeactivatedFeatureProfileId), "invoked");
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetDeactivatedFeatureProfileId));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                return new FeatureProfileDataAdapter().GetGlobalId(FeatureProfileImport.DeactivatedPofileId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(GetDeactivatedFeatureProfileId), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Same lookup as GetDeactivatedFeatureProfileId, but for
        /// FeatureProfileImport.EmptyPofileId.
        /// </summary>
        public int GetServiceUserFeatureProfileId()
        {
            ClassTrace.TraceInfo(nameof(GetServiceUserFeatureProfileId), "invoked");
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetServiceUserFeatureProfileId));
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                return new FeatureProfileDataAdapter().GetGlobalId(FeatureProfileImport.EmptyPofileId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError(nameof(GetServiceUserFeatureProfileId), "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
    }
}
