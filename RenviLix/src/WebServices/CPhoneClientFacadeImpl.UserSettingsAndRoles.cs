/*
 * Implements the per-user settings and role-query operations of the phone client web service. Most
 * methods first turn a user ID of 0 into the calling IpPbx user. They then pick a role set by
 * whether the target user is the caller, assert it, and read or write data through
 * LanvaNex.Datamanager objects or BlobManager. The set methods for parallel calls, CRM rules and
 * MINs share one pattern: load the stored rows, keep the ones still requested, add new ones,
 * delete the rest, and save the data set in one update. Any exception that a method does not
 * handle itself is traced and rethrown as a FaultException<TException>.
 */
using System;
using System.Collections.Generic;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Transport;
using System.ServiceModel;
using System.Text;
using RenviLix.WebServices.Interfaces;

namespace RenviLix.WebServices
{
    public partial class CPhoneClientFacadeImpl : IPhoneClientFacade
    {
        /// <summary>
        /// Stores a user's whole profile blob through BlobManager.SetBlobSync. A null userData
        /// fails at the userData.Length trace and reaches the client as a fault.
        /// </summary>
        public void setUserProfileDataSync(int UserID, byte[] userData)
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "setUserProfileDataSync", false);
                // An ID of 0 selects the caller, so after this line UserID is the current IpPbx
                // user unless the client named some other user.
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                // Acting on one's own user needs only accessRoles, while acting on another user
                // needs writeAccessRolesServer. When the assertion throws, the catch block turns
                // the exception into a fault.
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);

                ClassTrace.TraceInfo("setUserProfileDataSync", "({0}, size: {1})", new Object[] {
                    UserID, userData.Length
                });

                // This check runs after the role check. If GetCurrentIpPbxUserID returns 0, an
                // input of 0 stays 0 and the self branch matches (0 == 0). The request is then
                // rejected here, before any data is touched.
                if (UserID == 0)
                    throw new SSecurityException("No valid user context");

                BlobManager.SetBlobSync(UserID, userData);

                ClassTrace.TraceVerbose("setUserProfileDataSync", "done", new Object[] {
                    UserID, userData.Length
                });
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("setUserProfileDataSync", "Failed with {0}", new Object[] {
                    e.Message
                });
                ClassTrace.TraceException(e, true);
                // Every exception, including the SSecurityException above, reaches the client as a
                // FaultException<TException> built by SSoapException.CreateTException. Both the
                // message and the exception are traced first.
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Reads the profile elements named by keys from BlobManager and returns its result. The
        /// role selection is the same as in the write methods, so reading another user's elements
        /// needs writeAccessRolesServer, not accessRolesServer. A null keys array fails at
        /// keys.Length and becomes a fault.
        /// </summary>
        public TUserProfileElement[] GetUserProfileElements(int UserID, string[] keys)
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetUserProfileElements", false);
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);

                ClassTrace.TraceInfo("GetUserProfileElements", "({0}, keys: {1})", new Object[] { 
           UserID, keys.Length
        }
           );

                if (UserID == 0)
                    throw new SSecurityException("No valid user context");

                var tmp = BlobManager.GetUserProfileElements(UserID, keys);
                ClassTrace.TraceVerbose("GetUserProfileElements", "done. {0} key ret", new Object[] {
               UserID, tmp.Length
            }
              );
                return tmp;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetUserProfileElements", "Failed with {0}", new Object[] {
               e.Message
            }
             );
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Writes elements into the user's profile via BlobManager.SetUserProfileElements. The
        /// 0-means-caller rule and the role rules match setUserProfileDataSync. A null elements
        /// array fails at elements.Length before anything is written.
        /// </summary>
        public void SetUserProfileElements(int UserID, TUserProfileElement[] elements)
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SetUserProfileElements", false);
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);

                ClassTrace.TraceInfo("SetUserProfileElements", "({0}, elements: {1})", new Object[] {
                UserID, elements.Length
            }
                );

                if (UserID == 0)
                    throw new SSecurityException("No valid user context");

                BlobManager.SetUserProfileElements(UserID, elements);

                ClassTrace.TraceVerbose("SetUserProfileElements", "done. {0}", new Object[] {
               UserID
            }
              );
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetUserProfileElements", "Failed with {0}", new Object[] {
               e.Message
            }
             );
                ClassTrace.TraceException(e, true);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Finds the owner of a public number by following PublicNumbers, then InternalNumbers,
        /// then Users or Groups. The result is "not found" (both flags false, FoundEntryID 0,
        /// FoundName empty) in three cases: the number is unknown, it has no internal number, or
        /// that internal number has neither a user nor a group.
        /// </summary>
        public void GetPublicNumberOwner(string PublicNumber, out bool userFound, out bool groupFound, out int FoundEntryID, out string FoundName)
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetPublicNumberOwner", false);
                ClassTrace.TraceInfo("GetPublicNumberOwner", "({0})", new Object[] {
                PublicNumber
            }
                );

                // Any caller holding the User or the System built-in role may query. No user ID
                // takes part in the access decision here.
                CalleNex.AssertCallingPrincipalRole(new LanvaNex.Datamanager.BuildInRoles[] {
               LanvaNex.Datamanager.BuildInRoles.User, LanvaNex.Datamanager.BuildInRoles.System
            }

                );

                var pnDM = new LanvaNex.Datamanager.DMPublicNumbers();
                var pnDataSetPublicNumbers = new LanvaNex.Datamanager.DataSetPublicNumbers();
                pnDM.fillDataSetByNumber(ref pnDataSetPublicNumbers, new LanvaNex.Factories.OrderBy[] {}, PublicNumber, LanvaNex.Datamanager.DMPublicNumbers.SubtableNames.None);

                if (pnDataSetPublicNumbers.PublicNumbers.Rows.Count == 0)
                {
                    userFound = false;
                    groupFound = false;
                    FoundEntryID = 0;
                    FoundName = "";
                    return;
                }

                // If several public number rows match, only the first row in the data set decides
                // the owner.
                var firstPN = (LanvaNex.Datamanager.DataSetPublicNumbers.PublicNumbersRow) pnDataSetPublicNumbers.PublicNumbers.Rows[0];

                if (firstPN.IsInternalNumberIDNull())
                {
                    userFound = false;
                    groupFound = false;
                    FoundEntryID = 0;
                    FoundName = "";
                    return;
                }
                var intNrDM = new LanvaNex.Datamanager.DMInternalNumbers();
                var dsInternalNumbers = new LanvaNex.Datamanager.DataSetInternalNumbers();
                intNrDM.fillDataSetByID(ref dsInternalNumbers, firstPN.InternalNumberID, LanvaNex.Datamanager.DMInternalNumbers.SubtableNames.None);

                // Rows[0] is read without a count check. If no internal number row is loaded, the
                // indexer throws and the catch returns a fault.
                var firstIN = (LanvaNex.Datamanager.DataSetInternalNumbers.InternalNumbersRow) dsInternalNumbers.InternalNumbers.Rows[0];

                // A user link wins: when the internal number has both a UserID and a GroupID, the
                // user is reported and the group is ignored.
                if (!firstIN.IsUserIDNull())
                {
                    userFound = true;
                    groupFound = false;
                    var userDM = new LanvaNex.Datamanager.DMUser();
                    var dsUser = new LanvaNex.Datamanager.DataSetUser();
                    userDM.fillDataSet(ref dsUser, new LanvaNex.Factories.OrderBy[] {}, true, false, LanvaNex.Datamanager.DMUser.SubtableNames.None, firstIN.UserID, "", "", "", LanvaNex.Factories.SBoolean.NullBoolean, LanvaNex.Factories.SBoolean.NullBoolean, "", "");

                    var firstu = (LanvaNex.Datamanager.DataSetUser.UsersRow) dsUser.Users.Rows[0];

                    FoundEntryID = firstu.UserID;
                    FoundName = firstu.Name;
                    return;
                }

                if (!firstIN.IsGroupIDNull())
                {
                    userFound = false;
                    groupFound = true;
                    var grpDM = new LanvaNex.Datamanager.DMGroup();
                    var dsg = new LanvaNex.Datamanager.DataSetGroups();
                    grpDM.fillDataSetByID(ref dsg, new LanvaNex.Factories.OrderBy[] {}, firstIN.GroupID, LanvaNex.Datamanager.DMGroup.SubtableNames.None);

                    var firstg = (LanvaNex.Datamanager.DataSetGroups.GroupsRow) dsg.Groups.Rows[0];

                    FoundEntryID = firstg.GroupID;
                    FoundName = firstg.Name;
                    return;
                }

                // Reached when the internal number carries neither a user nor a group.
                userFound = false;
                groupFound = false;
                FoundEntryID = 0;
                FoundName = "";
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPublicNumberOwner", "Failed with {0}", new Object[] {
                e.Message
            }
                );

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Returns the user's parallel-call numbers in data-set row order, and an empty array when
        /// none are stored. Reading another user's list needs accessRolesServer rather than the
        /// write role set.
        /// </summary>
        public string[] GetUserParallelCalls(int UserID)
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetUserParallelCalls", false);
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);

                if (UserID == 0)
                    throw new SSecurityException("No valid user context");

                var pcDM = new LanvaNex.Datamanager.DMPhoneClient();
                var pcds = new LanvaNex.Datamanager.DataSetPhoneClient();
                pcDM.fillDataSetWithUserParallelCalls(pcds, UserID);

                var res = new List<string>();
                foreach (DataSetPhoneClient.ParallelCallsRow pc in pcds.ParallelCalls.Rows)
                    res.Add(pc.Number);

                return res.ToArray();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetUserParallelCalls", "Failed with {0}", new Object[] {
                e.Message
            }
                );

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Makes the user's parallel-call numbers equal Numbers and saves the result in one
        /// updateDataSetWithUserParallelCalls call. Stored numbers that are also in Numbers stay
        /// untouched, missing ones get new rows, and stored ones absent from Numbers are deleted.
        /// For example, stored {A, B} with Numbers {B, C} keeps B, adds C and deletes A. An empty
        /// Numbers deletes every stored number, and a null one throws and becomes a fault.
        /// </summary>
        public void SetUserParallelCalls(int UserID, string[] Numbers)
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SetUserParallelCalls", false);
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);

                if (UserID == 0)
                    throw new SSecurityException("No valid user context");

                var exNumbers = new Dictionary<string, LanvaNex.Datamanager.DataSetPhoneClient.ParallelCallsRow>();
                var pcDM = new LanvaNex.Datamanager.DMPhoneClient();
                var pcds = new LanvaNex.Datamanager.DataSetPhoneClient();
                pcDM.fillDataSetWithUserParallelCalls(pcds, UserID);
                // The change log and detector are built from pcds before any row is added or
                // deleted. After the update, DetectChanges receives the saved set and the deleted
                // EntryIDs, and WriteChangeLog runs last.
                var cl = new UserChangeLog();
                var changeDetection = new ParallelCallChangeDetection(pcds, cl);

                // Maps each stored number to its row. If a number is stored twice, only the first
                // row enters the map, so the later duplicate is neither matched nor deleted below.
                foreach (DataSetPhoneClient.ParallelCallsRow row in pcds.ParallelCalls.Rows)
                {
                    if (!exNumbers.ContainsKey(row.Number))
                        exNumbers.Add(row.Number, row);
                }

                var deleteEntries = new List<string>();
                // A requested number that is already stored is queued for removal from the map so
                // its row survives. A number not yet stored gets a new row for UserID. The map is
                // not updated as rows are added, so a new number listed twice in Numbers gets two
                // rows.
                foreach (var number in Numbers)
                {
                    if (exNumbers.ContainsKey(number))
                        deleteEntries.Add(number);
                    else
                        pcds.ParallelCalls.AddParallelCallsRow(UserID, number);
                }

                // After this loop the map holds only stored numbers that Numbers no longer
                // contains, which are the rows to delete.
                foreach (var delente in deleteEntries)
                    exNumbers.Remove(delente);

                var deletedIndexes = new List<int>();
                foreach (LanvaNex.Datamanager.DataSetPhoneClient.ParallelCallsRow row in exNumbers.Values)
                {
                    // EntryID is read before Delete because ADO.NET throws when the current values
                    // of a deleted row are read.
                    deletedIndexes.Add(row.EntryID);
                    row.Delete();
                }

                // Added and deleted rows are written together, after reconciliation is complete.
                pcDM.updateDataSetWithUserParallelCalls(pcds);

                changeDetection.DetectChanges(pcds, deletedIndexes);
                cl.WriteChangeLog();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetUserParallelCalls", "Failed with {0}", new Object[] {
                e.Message
            }
                );

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Returns the names of the CRM rules enabled for the user, one per EnabledCRMRules row.
        /// Reading another user's rules needs accessRolesServer.
        /// </summary>
        public string[] GetEnabledCRMRules(int UserID)
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetEnabledCRMRules", false);
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);

                if (UserID == 0)
                    throw new SSecurityException("No valid user context");

                var pcDM = new LanvaNex.Datamanager.DMPhoneClient();
                var pcds = new LanvaNex.Datamanager.DataSetPhoneClient();
                pcDM.fillDataSetWithEnabledCRMRules(pcds, UserID);

                var res = new List<string>();
                foreach (DataSetPhoneClient.EnabledCRMRulesRow rl in pcds.EnabledCRMRules.Rows)
                    res.Add(rl.RuleName);

                return res.ToArray();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetEnabledCRMRules", "Failed with {0}", new Object[] {
                e.Message
            }
                );

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Makes the enabled CRM rules equal RuleNames with the same keep, add and delete steps as
        /// SetUserParallelCalls, then saves through updateDataSetWithEnabledCRMRulesCalls. No
        /// change log or change detection is involved here.
        /// </summary>
        public void SetEnabledCRMRules(int UserID, string[] RuleNames)
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SetEnabledCRMRules", false);
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);

                if (UserID == 0)
                    throw new SSecurityException("No valid user context");

                var exRuleNames = new Dictionary<string, LanvaNex.Datamanager.DataSetPhoneClient.EnabledCRMRulesRow>();
                var pcDM = new LanvaNex.Datamanager.DMPhoneClient();
                var pcds = new LanvaNex.Datamanager.DataSetPhoneClient();
                pcDM.fillDataSetWithEnabledCRMRules(pcds, UserID);

                // Only the first row per rule name is mapped, so duplicate stored rows are left as
                // they are.
                foreach (DataSetPhoneClient.EnabledCRMRulesRow row in pcds.EnabledCRMRules.Rows)
                {
                    if (!exRuleNames.ContainsKey(row.RuleName))
                        exRuleNames.Add(row.RuleName, row);
                }

                var deleteEntries = new List<string>();
                foreach (var RuleName in RuleNames)
                {
                    if (exRuleNames.ContainsKey(RuleName))
                        deleteEntries.Add(RuleName);
                    else
                        pcds.EnabledCRMRules.AddEnabledCRMRulesRow(UserID, RuleName);
                }

                // Leaves in the map only the rules absent from RuleNames, and the next loop
                // deletes those.
                foreach (var delente in deleteEntries)
                    exRuleNames.Remove(delente);

                foreach (LanvaNex.Datamanager.DataSetPhoneClient.EnabledCRMRulesRow row in exRuleNames.Values)
                    row.Delete();

                pcDM.updateDataSetWithEnabledCRMRulesCalls(pcds);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetEnabledCRMRules", "Failed with {0}", new Object[] {
                e.Message
            }
                );

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Returns the user's MINs from the MobileIdentificationNumbers rows, with the same access
        /// rules as GetUserParallelCalls.
        /// </summary>
        public string[] GetUserMINs(int UserID)
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetUserMINs", false);
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);

                if (UserID == 0)
                    throw new SSecurityException("No valid user context");

                var pcDM = new LanvaNex.Datamanager.DMPhoneClient();
                var pcds = new LanvaNex.Datamanager.DataSetPhoneClient();
                pcDM.fillDataSetWithMINs(pcds, UserID);

                var res = new List<string>();
                foreach (DataSetPhoneClient.MobileIdentificationNumbersRow mb in pcds.MobileIdentificationNumbers.Rows)
                    res.Add(mb.MIN);

                return res.ToArray();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetUserMINs", "Failed with {0}", new Object[] {
                e.Message
            }
                );

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Makes the user's MINs equal MINs like SetUserParallelCalls does, but refuses any new MIN
        /// already recorded for a different user. The ownership check uses a second data set,
        /// filled with user ID 0, that maps each MIN to a UserID. Saving happens only after the
        /// loop, so a refused MIN aborts the whole call with no rows written.
        /// </summary>
        public void SetUserMINs(int UserID, string[] MINs)
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SetUserMINs", false);
                // The joined list is used only for the trace below; for example {"1", "2"} traces
                // as "1, 2". A null MINs array throws here, before the role check, and becomes a
                // fault.
                var sb = new StringBuilder();
                foreach (var min in MINs)
                {
                    if (sb.Length > 0)
                        sb.Append(", ");
                    sb.Append(min);
                }
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);

                if (UserID == 0)
                    throw new SSecurityException("No valid user context");

                ClassTrace.TraceInfo("SetUserMINs", "(UserID: {0}, MINs: {1})", new Object[] {
                UserID, sb.ToString()
            }
                );

                var exMINs = new Dictionary<string, LanvaNex.Datamanager.DataSetPhoneClient.MobileIdentificationNumbersRow>();
                var dMINUsers = new Dictionary<string, int>();
                var pcDM = new LanvaNex.Datamanager.DMPhoneClient();

                var pcds = new LanvaNex.Datamanager.DataSetPhoneClient();
                var pcdsOtherUsers = new LanvaNex.Datamanager.DataSetPhoneClient();
                pcDM.fillDataSetWithMINs(pcdsOtherUsers, 0);
                pcDM.fillDataSetWithMINs(pcds, UserID);
                // The detector is constructed from the user's rows before any change. Each removed
                // row is handed to it in turn, and DetectChanges runs after the update.
                var ch = new MobileIdentificationNumberChangeDetection(pcds);

                foreach (DataSetPhoneClient.MobileIdentificationNumbersRow row in pcdsOtherUsers.MobileIdentificationNumbers.Rows)
                {
                    // If the same MIN appears twice across all users, the first row is kept.
                    if (!dMINUsers.ContainsKey(row.MIN))
                        dMINUsers.Add(row.MIN, row.UserID);
                }

                foreach (DataSetPhoneClient.MobileIdentificationNumbersRow row in pcds.MobileIdentificationNumbers.Rows)
                {
                    if (!exMINs.ContainsKey(row.MIN))
                        exMINs.Add(row.MIN, row);
                }

                var deleteEntries = new List<string>();
                foreach (var min in MINs)
                {
                    if (exMINs.ContainsKey(min))
                        deleteEntries.Add(min);
                    else
                    {
                        // Only MINs not yet on this user are checked. Example: if dMINUsers maps
                        // "X" to user 7 and the call is for user 5, SConfigDataException is thrown
                        // with "X" as its argument. A MIN that the map assigns to user 5 passes.
                        if (dMINUsers.ContainsKey(min) && dMINUsers[min] != UserID)
                            throw new SConfigDataException(SMessageResources.MsgMINAssignedToOtherUser, new Object[] {
                        min
                    }
                          );

                        pcds.MobileIdentificationNumbers.AddMobileIdentificationNumbersRow(UserID, min);
                        ClassTrace.TraceVerbose("SetUserMINs", "(UserID: {0}) adding: {1}", new Object[] {
                        UserID, min
                    }
                        );
                    }
                }

                // The entries left in the map are the user's stored MINs that MINs no longer
                // lists.
                foreach (var delente in deleteEntries)
                    exMINs.Remove(delente);

                foreach (DataSetPhoneClient.MobileIdentificationNumbersRow row in exMINs.Values)
                {
                    ClassTrace.TraceVerbose("SetUserMINs", "(UserID: {0}) removing: {1}", new Object[] {
                    UserID, row.MIN
                }
                    );
                    // The row goes to the detector before Delete, while its values can still be
                    // read.
                    ch.AddRemovedEntry(row);
                    row.Delete();
                }

                // Adds and deletes are saved together, and DetectChanges runs only if this update
                // returns without throwing.
                pcDM.updateDataSetWithMINs(pcds);

                ch.DetectChanges(pcds);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetUserMINs", "Failed with {0}", new Object[] {
                e.Message
            }
                );

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Reports whether the caller holds role. It returns true when AssertCallingPrincipalRole
        /// returns normally and false when it throws SSecurityAccessException. Any other exception
        /// is not turned into false; it is traced and returned as a fault.
        /// </summary>
        public bool HasRole(LanvaNex.Datamanager.BuildInRoles role)
        {
            try
            {
                try
                {
                    RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "HasRole", false);
                    CalleNex.AssertCallingPrincipalRole(role);
                    return true;
                }
                catch (SSecurityAccessException)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", new Object[] {
                e.Message
            }
                );

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Works like HasRole, but also reports whether the caller's password is expired and
        /// whether a password policy is enabled for the user. The result is true only if the role
        /// check passes and the password is not expired. A caller with the role but an expired
        /// password therefore gets false with passwordExpired set to true.
        /// </summary>
        public bool HasRoleAndCheckAccess(LanvaNex.Datamanager.BuildInRoles role, out bool passwordExpired, out bool passwordPolicyEnabled)
        {
            try
            {
                // Both out values are set first, so every return path, including the
                // SSecurityAccessException path, hands back defined values.
                passwordExpired = false;
                passwordPolicyEnabled = false;

                try
                {
                    RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "HasRoleAndCheckAccess", false);
                    // Runs before the role assertion and before the principal's PasswordExpired is
                    // read below.
                    CalleNex.RefreshPasswordExpired();
                    CalleNex.AssertCallingPrincipalRole(role);
                    var callingPrincipal = CalleNex.GetCurrentPrincipal();
                    // passwordExpired is taken from the principal only when it is an SPrincipal;
                    // any other principal type leaves it false.
                    if (callingPrincipal is SPrincipal)
                    {
                        var p = (SPrincipal) callingPrincipal;

                        passwordExpired = p.PasswordExpired;
                    }

                    var pcDM = new LanvaNex.Datamanager.DMPhoneClient();

                    var userID = CalleNex.GetCurrentIpPbxUserID();

                    // The policy flag is looked up for the current IpPbx user ID, not for a user
                    // chosen by the client.
                    passwordPolicyEnabled = pcDM.GetPasswordPolicyEnabled(userID);

                    ClassTrace.Trace("HasRoleAndCheckAccess", "({0}) UserID={1}, RetValue:{2}, PasswordExpired:{3}, PasswordPolicyEnabled: {4}", new Object[] {
                    role.ToString(), userID, true, passwordExpired, passwordPolicyEnabled
               }
                  );

                    return !passwordExpired; // password expiration has to be extra solved
                }
                catch (SSecurityAccessException e)
                {
                    // If the assertion failed because of an expired password, the policy flag is
                    // looked up with the exception's UserID. For other access errors both out
                    // values stay false. In both cases the method returns false.
                    if (e.ErrorCode == SSecurityAccessException.AccessErr.PasswordExpired)
                    {
                        var pcDM = new LanvaNex.Datamanager.DMPhoneClient();
                        passwordExpired = true;
                        passwordPolicyEnabled = pcDM.GetPasswordPolicyEnabled(e.UserID);
                    }

                    ClassTrace.Trace("HasRoleAndCheckAccess", "({0}) UserID={1}, RetValue:{2}, PasswordExpired:{3}, PasswordPolicyEnabled: {4}", new Object[] {
                    role.ToString(), e.UserID, false, passwordExpired, passwordPolicyEnabled
               }
                  );

                    return false;
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", new Object[] {
                e.Message
            }
                );

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Returns the IpPbx user names that CalleNex lists for the current caller. No role
        /// assertion is made in this method.
        /// </summary>
        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames", false);
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", new Object[] {
                e.Message
            }
                );

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Converts Number to canonical form for LocationID by delegating to a new DMIppbxServer
        /// instance. Any exception becomes a fault.
        /// </summary>
        public string MakeNumberCanonical(string Number, int LocationID)
        {
            try
            {
                RenviLix.WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "MakeNumberCanonical", false);
                return new LanvaNex.Datamanager.DMIppbxServer().MakeNumberCanonical(Number, LocationID);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("MakeNumberCanonical", "Failed with {0}", new Object[] {
                e.Message
            }
                );

                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }
    }
}
