/*
 * Serves part of the admin web service: adding and deleting signal relations, listing system
 * accounts, querying and allocating public numbers, checking and generating PINs, and editing the
 * editable phone book. Public methods record the call with SDiagnostics and assert the caller's
 * role through CalleNex, either directly or inside GetUserIdByObleRoPin. They then build or load a
 * typed DataSet and hand it to a data manager class. Most writes then mark PhonebookManager dirty
 * and notify ChangeManager or SyncManager. Failures are traced and rethrown as
 * FaultException<TException>, so WCF clients receive a typed fault. Signal relation methods fall
 * back to SyncManager.iSideID, the local side, for missing site ids.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Threading.Tasks;

using IpPbx.Web.Controller;
using IpPbx.Web.Model;

using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model;

using IpPbx.Cloud.Configuration.Controller;

using LanvaNex.Datamanager;
using LanvaNex.Factories;

using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;

using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Security;
using RenviLix.Server.PhonebookManager;
using RenviLix.Server.SyncManager;
using RenviLix.WebServices.Interfaces;

using T = RenviLix.Transport.Admin;

namespace RenviLix.WebServices
{
    public partial class CAdminFacadeImpl : IAdminFacade
    {
        /// <summary>
        /// add a new signal relation to the database
        /// </summary>
        /// <param name="newEntry"></param>
        /// <returns></returns>
        public T.TSignalRelationEnum.TSignalRelationEntry AddSignalRelation(T.TSignalRelationEnum.TSignalRelationEntry newEntry)
        {
            // Every exception from the steps below, including the argument and role checks, ends
            // in the catch that converts it into a WCF fault.
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "AddSignalRelation", false);

                // A non-empty row id means the entry already has a database row, so it is rejected
                // before the role check even runs; the caller sees it as a fault through the catch
                // below.
                if (!(newEntry.m_DataRowId.Equals(Guid.Empty)))
                {
                    throw new SArgumentException("SignalRelation Entry has RowId, so it is not new");
                }

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer DMIppbxServer = new DMIppbxServer();

                // Null site ids fall back to the local side id. The zero checks below cover a flag
                // that says a value is present while the value is 0. Example: m_SiteId_Is_Null
                // false with m_SiteId 0 still ends with m_SiteId = SyncManager.iSideID.
                if (newEntry.m_SignalToSiteId_Is_Null)
                {
                    newEntry.m_SignalToSiteId = SyncManager.iSideID;
                }

                if (newEntry.m_SiteId_Is_Null)
                {
                    newEntry.m_SiteId = SyncManager.iSideID;
                }

                // value set but with erroneous entry ... use my side id
                if (newEntry.m_SignalToSiteId == 0)
                {
                    newEntry.m_SignalToSiteId = SyncManager.iSideID;
                }

                // value set but with erroneous entry ... use my side id
                if (newEntry.m_SiteId == 0)
                {
                    newEntry.m_SiteId = SyncManager.iSideID;
                }

                // A global id is generated when it is absent or empty, and the null flag is
                // cleared with it. DeleteSignalRelation later reads this GlobalID when reporting
                // removals to SyncManager.
                if (newEntry.m_GlobalID_Is_Null || newEntry.m_GlobalID == Guid.Empty)
                {
                    newEntry.m_GlobalID = Guid.NewGuid();
                    newEntry.m_GlobalID_Is_Null = false;
                }

                // The entry is copied into a fresh DataSet as its only row, which is why
                // SignalRelations[0] below addresses the new relation.
                DataSetIppbxServer DsSigRel = new DataSetIppbxServer();
                newEntry.AddToDataSet(ref DsSigRel);

                // Sync and phonebook notifications follow only after this write returns, so a
                // failed write leaves them untriggered.
                DMIppbxServer.updateDataSetWithSignalRelations(DsSigRel);

                SyncManager.EnqueueSendUpdateMessage();
                PhonebookManager.SetDirty();

                // The returned entry, its m_SigRelID and the change config are all built from the
                // row as it stands after updateDataSetWithSignalRelations.
                T.TSignalRelationEnum.TSignalRelationEntry retEntry = new T.TSignalRelationEnum.TSignalRelationEntry(DsSigRel.SignalRelations[0]);

                // The log is tied to the caller's identity name and is only persisted when
                // WriteChangeLog is called.
                RenviLix.ChangeManagement.Logging.RelationChangeLog Log =
                    new RenviLix.ChangeManagement.Logging.RelationChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);

                // notify watchmanager
                // log changes
                TSignalRelation config = RelationChangeDetection.getConfig(DsSigRel.SignalRelations[0]);
                // The two flags are passed as false, true here, while DeleteSignalRelation passes
                // true, false for the same notification.
                ChangeManager.NotifySignalRelationChanged(retEntry.m_SigRelID, config, false, true);
                Log.LogSignallingAdded(config);
                Log.WriteChangeLog();

                return new T.TSignalRelationEnum.TSignalRelationEntry(DsSigRel.SignalRelations[0]);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("AddSignalRelation", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                // All failures, including SArgumentException from the row-id check, reach clients
                // as FaultException<TException> built by SSoapException.CreateTException.
                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// delete a signal relation from db
        /// </summary>
        /// <param name="SignalRelationID"></param>
        /// <returns></returns>
        public bool DeleteSignalRelation(int SignalRelationID)
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "DeleteSignalRelation", false);

                // Stays false when no row matches SignalRelationID. In that case the sync and
                // phonebook notifications are skipped, but the trace and WriteChangeLog still run
                // and false is returned.
                bool deleted = false;

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer DMIppbxServer = new DMIppbxServer();

                RenviLix.ChangeManagement.Logging.RelationChangeLog Log =
                    new RenviLix.ChangeManagement.Logging.RelationChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);

                // keep list of deleted entries for changelist management
                var configs = new List<TSignalRelation>();

                DataSetIppbxServer DsSigRel = new DataSetIppbxServer();
                // Loads the rows whose SigRelID equals the argument; zero rows is a normal outcome
                // here, not an error.
                DMIppbxServer.fillDataSetWithSignalRelationsBySigRelID(ref DsSigRel, SignalRelationID);

                foreach (DataSetIppbxServer.SignalRelationsRow sigRelEntry in DsSigRel.SignalRelations.Rows)
                {
                    int iSideID = SyncManager.iSideID;

                    // A removal is reported to SyncManager only for a row that has a GlobalID and
                    // involves another site, i.e. SiteId or SignalToSiteId differs from the local
                    // side. Example: with local side 1, SiteId 1 and SignalToSiteId 3 is reported,
                    // while SiteId 1 and SignalToSiteId 1 is not.
                    if (!sigRelEntry.IsGlobalIDNull())
                    {
                        // add to changemanager
                        if (sigRelEntry.SiteId != iSideID || sigRelEntry.SignalToSiteId != iSideID)
                        {
                            SyncManager.AddRemovedSignalRelationEntry(sigRelEntry.GlobalID);
                        }
                    }

                    // The config must be captured before Delete, because a deleted DataRow's
                    // current values can no longer be read. The list feeds the notifications after
                    // the write.
                    configs.Add(RelationChangeDetection.getConfig(sigRelEntry));
                    sigRelEntry.Delete();
                    deleted = true;
                }

                // Persists the rows marked deleted in the loop; with no matching rows there is
                // nothing to remove.
                DMIppbxServer.updateDataSetWithSignalRelations(DsSigRel);

                // Notifications use the configs captured earlier, since the rows themselves are
                // gone after the update.
                if (deleted)
                {
                    PhonebookManager.SetDirty();
                    SyncManager.EnqueueSendUpdateMessage();

                    foreach (TSignalRelation config in configs)
                    {
                        ChangeManager.NotifySignalRelationChanged(config.SigRelID, config, true, false);

                        // log changes
                        Log.LogSignallingRemoved(config);
                    }
                }

                ClassTrace.TraceInfo("DeleteSignalRelation", "{0}, ret {1}", SignalRelationID, deleted);

                // Runs on both outcomes; when nothing was deleted, no removals were logged into
                // it.
                Log.WriteChangeLog();

                return deleted;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteSignalRelation", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// get id and name of all system accounts
        /// </summary>
        /// <returns>a list with all system accounts</returns>
        public T.TSIDNTAccountEnum getNTAllAccountNames()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "getNTAllAccountNames", false);

                ClassTrace.TraceInfo("getNTAllAccountNames", "()");

                // The data manager is created before the role check, but no data is read until the
                // check has passed.
                DMIppbxServer ds = new DMIppbxServer();

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DataSetIppbxServer DsNT = new DataSetIppbxServer();
                ds.fillDataSetWithNTAccounts(ref DsNT);

                ClassTrace.TraceInfo("getNTAllAccountNames", "done");

                // The whole DataSet is handed to TSIDNTAccountEnum, which builds the returned list
                // from it.
                return new T.TSIDNTAccountEnum(DsNT);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("getNTAllAccountNames", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        #region [Public Number Management]

        /// <summary>
        /// check if public number is used by an trunk
        /// </summary>
        /// <param name="PublicNumber">public number to check</param>
        /// <returns>true if configured otherwise false</returns>
        public bool IsPublicNumberConfiguredOnTrunk(String PublicNumber)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "IsPublicNumberConfiguredOnTrunk", false);

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The boolean from CheckNewPublicNumber is returned unchanged, so its meaning is
                // the one this method exposes.
                return new DMPublicNumbers().CheckNewPublicNumber(PublicNumber);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("IsPublicNumberConfiguredOnTrunk", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// A role-checked pass-through: the number goes unchanged to DMPublicNumbers and its
        /// boolean comes back as is.
        /// </summary>
        public bool CheckPublicNumberForOverlappedDialingIntegrity(string PublicNumber)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "CheckPublicNumberForOverlappedDialingIntegrity", false);

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMPublicNumbers dmPublicNumbers = new DMPublicNumbers();
                return dmPublicNumbers.CheckPublicNumberForOverlappedDialingIntegrity(PublicNumber);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("CheckPublicNumberForOverlappedDialingIntegrity", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// returns (if found) name and id of user/group, the given publicnumber belongs to
        /// </summary>
        /// <param name="PublicNumber">public number to check</param>
        /// <param name="userFound">is a user found?</param>
        /// <param name="groupFound">is a group found?</param>
        /// <param name="FoundEntryID">id of group or user</param>
        /// <param name="FoundName">name of group or user</param>
        public void GetPublicNumberOwner(String PublicNumber, out bool userFound, out bool groupFound, out int FoundEntryID, out String FoundName)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetPublicNumberOwner", false);

                // Most methods here check against accessRoles; this one passes a one-element array
                // holding the default BuildInRoles value.
                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]);

                DMPublicNumbers dMPublicNumbers = new DMPublicNumbers();

                DataSetPublicNumbers DsPublicNum = new DataSetPublicNumbers();

                // Looks the number up with no ordering and no subtables; only the first matching
                // row is used below.
                dMPublicNumbers.fillDataSetByNumber(ref DsPublicNum, new OrderBy[0],
                                                        PublicNumber, DMPublicNumbers.SubtableNames.None);

                if (DsPublicNum.PublicNumbers.Rows.Count == 0)
                {
                    // Each not-found exit sets all four outputs to false, false, 0 and empty,
                    // because C# requires every out parameter to be assigned before a normal
                    // return.
                    userFound = false;
                    groupFound = false;
                    FoundEntryID = 0;
                    FoundName = "";
                    return;
                }

                DataSetPublicNumbers.PublicNumbersRow PublicNumberRow = DsPublicNum.PublicNumbers[0];

                // A public number that exists but has no linked internal number is reported as
                // ownerless, the same as an unknown number.
                if (PublicNumberRow.IsInternalNumberIDNull())
                {
                    userFound = false;
                    groupFound = false;
                    FoundEntryID = 0;
                    FoundName = "";
                    return;
                }

                DMInternalNumbers dMInternalNumbers = new DMInternalNumbers();
                DataSetInternalNumbers DsInternalNumber = new DataSetInternalNumbers();

                // The internal number row has to exist. If this lookup returns no rows,
                // InternalNumbers[0] throws, and the caller gets a fault instead of the not-found
                // outputs.
                dMInternalNumbers.fillDataSetByID(ref DsInternalNumber,
                                        PublicNumberRow.InternalNumberID, DMInternalNumbers.SubtableNames.NumberTranslation);

                DataSetInternalNumbers.InternalNumbersRow InternalNumberRow = DsInternalNumber.InternalNumbers[0];

                // The user link is checked first, so an internal number with both a user and a
                // group set is reported as the user's.
                if (!InternalNumberRow.IsUserIDNull())
                {
                    userFound = true;
                    groupFound = false;

                    DMUser dMUser = new DMUser();
                    DataSetUser ds = new DataSetUser();

                    // Filters only by InternalNumberRow.UserID, with every string filter empty and
                    // both SBoolean filters null. Users[0] then assumes that user exists.
                    dMUser.fillDataSet(ref ds, new OrderBy[0],
                                            true, false,
                                            DMUser.SubtableNames.None, InternalNumberRow.UserID,
                                            "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "");

                    DataSetUser.UsersRow FoundUser = ds.Users[0];

                    FoundEntryID = FoundUser.UserID;
                    FoundName = FoundUser.Name;

                    return;
                }

                if (!InternalNumberRow.IsGroupIDNull())
                {
                    userFound = false;
                    groupFound = true;

                    DMGroup dMGroup = new DMGroup();
                    DataSetGroups FoundGroup = new DataSetGroups();

                    // As with the user branch, Groups[0] assumes the group referenced by
                    // InternalNumberRow.GroupID exists.
                    dMGroup.fillDataSetByID(ref FoundGroup, new OrderBy[0],
                                             InternalNumberRow.GroupID, DMGroup.SubtableNames.NumberTranslation);

                    DataSetGroups.GroupsRow FoundGroupRow = FoundGroup.Groups[0];

                    FoundEntryID = FoundGroupRow.GroupID;
                    FoundName = FoundGroupRow.Name;

                    return;
                }

                // Reached when the internal number is linked to neither a user nor a group.
                userFound = false;
                groupFound = false;
                FoundEntryID = 0;
                FoundName = "";
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPublicNumberOwner", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int DeleteFromFreeNumbersList(string publicNumber)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "DeleteFromFreeNumbersList", false);
                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]);

                // Returns the adapter's int result unchanged. Unlike the signal relation and phone
                // book writes, no phonebook or change notification follows.
                return new TrunkDataAdapter().DeleteFromFreeNumbers(publicNumber);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteFromFreeNumbersList", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public ICollection<string> GetAbandonedPublicNumbers(ICollection<int> excludeRanges)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetAbandonedPublicNumbers", false);
                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]);

                // excludeRanges is passed straight through, and the adapter's collection is
                // returned without any copy made here.
                return new TrunkDataAdapter().GetAbandonedPublicNumbers(excludeRanges);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAbandonedPublicNumbers", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string GetFreePublicNumberFromRange(int rangeId)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetFreePublicNumberFromRange", false);
                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[1]);

                // Returns the adapter's first free number for rangeId; TrunkDataAdapter decides
                // what comes back when the range has none.
                return new TrunkDataAdapter().GetFirstFreePublicNumberFromRange(rangeId);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetFreePublicNumberFromRange", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Starts the search on a thread-pool task and returns without waiting, so callers get
        /// neither the number of additions nor any error from the search itself.
        /// </summary>
        public void FindAndPersistFreeNumbers(int portNumberRangeId, bool reset)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "FindAndPersistFreeNumbers", false);

                // This fixed list length is passed to the adapter on every call; reset is
                // forwarded unchanged.
                int freeNumberListLength = 5;
                // Requires an explicit WebAdmin role here rather than accessRoles.
                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.WebAdmin });

                TrunkDataAdapter adapter = new TrunkDataAdapter();

                // The catch below covers only the role check and the scheduling of the task. An
                // exception inside the lambda stays in the task, and the result is only written to
                // the trace.
                Task.Run(() => {
                    int publicNumbers = adapter.FindAndPersistFreeNumbers(portNumberRangeId, freeNumberListLength, reset);
                    ClassTrace.Trace("FindAndPersistFreeNumbers", "{0} new public number added", publicNumbers);
                });
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("FindAndPersistFreeNumbers", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        #endregion

        #region [Pin Management]

        /// <summary>
        /// check if a pin is already used by another user
        /// </summary>
        /// <param name="userId">user that may own the pin</param>
        /// <param name="obleRoPin">pin to check</param>
        /// <returns>true if not used. otherwise false</returns>
        public Boolean IsUserPinUnused(int userId, string obleRoPin)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "IsUserPinUnused", false);

                // GetUserIdByObleRoPin performs the role check, and the code treats a returned 0
                // as a PIN held by no user.
                int foundUserId = this.GetUserIdByObleRoPin(obleRoPin);

                bool userIsOwner = (foundUserId == userId);                 //owner
                bool notFound = (foundUserId == 0);

                // True when the PIN is free or already belongs to userId. Example: a PIN held by
                // user 7 gives true for userId 7 and false for userId 8; an unheld PIN gives true
                // for any userId.
                return (userIsOwner || notFound);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("IsUserPinUnused", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// check if a PIN is already used by another user in the system
        /// </summary>
        /// <param name="obleRoPin">pin to check</param>
        /// <returns>true if not used. otherwise false</returns>
        public Boolean IsPinUnused(string obleRoPin)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "IsPinUnused", false);

                int foundUserId = this.GetUserIdByObleRoPin(obleRoPin);
                // There is no owner exemption here, so a PIN held by any user reports false, even
                // the user being edited. IsUserPinUnused is the variant that allows the owner.
                bool notFound = (foundUserId == 0);

                return (notFound);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("IsPinUnused", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Shared by both PIN checks. The role assertion lives here, so those callers rely on it
        /// instead of asserting the role themselves.
        /// </summary>
        private int GetUserIdByObleRoPin(string obleRoPin)
        {
            DMUser dMUser = new DMUser();

            CalleNex.AssertCallingPrincipalRole(accessRoles);

            return dMUser.GetUserIDByObleRoPin(obleRoPin);
        }

        /// <summary>
        /// return a free pin which is not already used by another user or phone controller
        /// </summary>
        /// <returns>a free pin or an empty string if no free pin was found in 200 trys</returns>
        public String GetUnusedPin(byte PinLength)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetUnusedPin", false);

                // Bounds the number of random candidates; after 200 taken candidates the method
                // returns an empty string instead of looping forever.
                int Loops = 200;

                DMUser dMUser = new DMUser();

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // An empty pin doubles as the "not found yet" marker that keeps the loop running.
                String pin = "";

                do
                {
                    StringBuilder strPin = new StringBuilder("");

                    // Builds exactly PinLength digits, one per GetSecureDigit call. With PinLength
                    // 0 nothing is appended, pin can only become the empty string, and the loop
                    // runs all 200 iterations before returning empty.
                    while (strPin.Length < PinLength)
                    {
                        strPin.Append(GetSecureDigit().ToString());
                    }

                    // Each candidate is checked against the user store and accepted only when no
                    // user id is found for it.
                    if (dMUser.GetUserIDByObleRoPin(strPin.ToString()) == 0)
                    {
                        pin = strPin.ToString();
                    }

                    // Example: if the first two candidates are taken and the third is free, Loops
                    // ends at 197 and the third candidate is returned.
                    Loops--;
                } while ((pin.Length == 0) && (Loops > 0));

                return pin;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUnusedPin", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// returns a uniformly distributed digit from a cryptographic random source
        /// </summary>
        private static int GetSecureDigit()
        {
            byte[] buffer = new byte[1];

            // A new generator is created and disposed for every digit, so a PIN of length n
            // creates at least n generators.
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                do
                {
                    // Rejection sampling: 0 to 249 holds exactly 25 values per final digit, so
                    // discarding 250 to 255 keeps every digit equally likely. Without it, digits 0
                    // to 5 would each get 26 of the 256 byte values and 6 to 9 only 25.
                    rng.GetBytes(buffer);
                } while (buffer[0] >= 250);
            }

            // Example: byte 237 yields digit 7, while byte 252 was discarded above and never
            // reaches this line.
            return buffer[0] % 10;
        }

        #endregion

        #region [EditablePhoneBook]

        /// <summary>
        /// add an entry to editable phone book
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="Number"></param>
        /// <param name="Description"></param>
        /// <param name="Hide"></param>
        /// <returns></returns>
        public int addEditablePhoneBookEntry(string Name, string Number, string SearchNumber, String Description, bool Hide)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "addEditablePhoneBookEntry", false);

                ClassTrace.TraceInfo("addEditablePhoneBookEntry", "({0})", Name);

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMEditablePhoneBook DMEditablePhoneBook = new DMEditablePhoneBook();

                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();

                // The row is created in a local DataSet only; nothing reaches the database until
                // updateDataSet runs.
                DataSetEditablePhoneBook.EditablePhonebookRow newNetworkPhoneBookEntryRow =
                        ds.EditablePhonebook.AddEditablePhonebookRow(Name, Number, SearchNumber, Description, Hide);

                DMEditablePhoneBook.updateDataSet(ds);

                PhonebookManager.SetDirty();
                // EntryID is read from the row after updateDataSet, and that value is both
                // notified as Created and returned to the caller.
                ChangeManager.NotifyEditablePhonebookEntryChanged(newNetworkPhoneBookEntryRow.EntryID, DataModification.Created);

                return newNetworkPhoneBookEntryRow.EntryID;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("addEditablePhoneBookEntry", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// modify entry in editable phone book
        /// </summary>
        /// <param name="EntryID"></param>
        /// <param name="Name"></param>
        /// <param name="Number"></param>
        /// <param name="Description"></param>
        /// <param name="Hide"></param>
        public void modifyEditablePhoneBookEntry(int EntryID, string Name, string Number, string SearchNumber, String Description, bool Hide)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "modifyEditablePhoneBookEntry", false);

                ClassTrace.TraceInfo("modifyEditablePhoneBookEntry", "({0})", EntryID);

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMEditablePhoneBook DMEditablePhoneBook = new DMEditablePhoneBook();

                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
                DMEditablePhoneBook.fillDataSet(ref ds, EntryID, true);

                // Zero rows (unknown EntryID) and more than one row are both rejected as Not
                // Found, so only a single, unambiguous match is edited.
                if (ds.EditablePhonebook.Rows.Count != 1)
                {
                    throw new SArgumentException("Not Found");
                }

                DataSetEditablePhoneBook.EditablePhonebookRow EditablePhoneBookEntry = ds.EditablePhonebook[0];

                // All five fields are overwritten, so callers must send the current values of
                // fields they do not mean to change; there is no partial update.
                EditablePhoneBookEntry.Name = Name;
                EditablePhoneBookEntry.Number = Number;
                EditablePhoneBookEntry.SearchNumber = SearchNumber;
                EditablePhoneBookEntry.Description = Description;
                EditablePhoneBookEntry.Hide = Hide;

                DMEditablePhoneBook.updateDataSet(ds);

                // The phonebook is marked dirty before ChangeManager is told, in the same order as
                // the add and delete methods.
                PhonebookManager.SetDirty();
                ChangeManager.NotifyEditablePhonebookEntryChanged(EntryID, DataModification.Modified);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("modifyEditablePhoneBookEntry", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// delete entry in editable phone book
        /// </summary>
        /// <param name="EntryID"></param>
        public void deleteEditablePhoneBookEntry(int EntryID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "deleteEditablePhoneBookEntry", false);

                ClassTrace.TraceInfo("deleteEditablePhoneBookEntry", "({0})", EntryID);

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMEditablePhoneBook DMEditablePhoneBook = new DMEditablePhoneBook();

                DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
                DMEditablePhoneBook.fillDataSet(ref ds, EntryID, true);

                // The same exactly-one-row rule as in modify, so an unknown EntryID faults instead
                // of silently deleting nothing.
                if (ds.EditablePhonebook.Rows.Count != 1)
                {
                    throw new SArgumentException("Not Found");
                }

                DataSetEditablePhoneBook.EditablePhonebookRow EditablePhoneBookEntry = ds.EditablePhonebook[0];

                // Delete only marks the row, and updateDataSet turns that mark into a database
                // delete.
                EditablePhoneBookEntry.Delete();

                DMEditablePhoneBook.updateDataSet(ds);

                PhonebookManager.SetDirty();
                // The notification uses the EntryID argument, since the deleted row's values can
                // no longer be read.
                ChangeManager.NotifyEditablePhonebookEntryChanged(EntryID, DataModification.Deleted);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("deleteEditablePhoneBookEntry", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Reads the configuration for one phone controller id. Unlike the phone book methods, it
        /// requires the FeatureTWM role and passes the DataSet without ref.
        /// </summary>
        public T.TPhoneControllerEnum GetPhoneControllerConfiguration(int PhoneControllerID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetPhoneControllerConfiguration", false);

                CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.FeatureTWM });

                DMAdmin ds = new DMAdmin();

                DataSetAdmin DsPhoneController = new DataSetAdmin();

                ds.fillDataSetWithPhoneController(DsPhoneController, PhoneControllerID);

                // Whatever rows the fill produced are wrapped as they are; an unknown id is not
                // rejected here.
                return new T.TPhoneControllerEnum(DsPhoneController);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPhoneControllerConfiguration", "Failed with {0}", ex.Message);

                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                throw new System.ServiceModel.FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        #endregion
    }
}
