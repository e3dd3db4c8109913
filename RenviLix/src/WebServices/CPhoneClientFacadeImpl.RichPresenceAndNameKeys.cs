/*
 * Exposes phone-client service calls for reading presence state, reading and writing a user's
 * recording wizard flag, getting the local site ID, registering and unregistering mobile devices,
 * and managing a user's speed dial (name key) list. Most methods follow one sequence: record the
 * call, turn a user ID of 0 into the calling user's ID, reject the call if that is still 0, then
 * check the caller's role, with one role set when the target is the caller and another when it is
 * a different user. After the checks, each method reads or writes through a data manager. Every
 * method traces any exception and rethrows it as a FaultException<TException>. Writes to name keys
 * also enqueue a list reload, raise a UserData change notification, and notify each system phone
 * whose key configuration the change affects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Text;

using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ClientUserData;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Server.SyncManager;
using RenviLix.Server.SystemPhones;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;

namespace RenviLix.WebServices
{
    public partial class CPhoneClientFacadeImpl:IPhoneClientFacade
    {
        #region Class methods
        #region Convenience methods ...
        /// <summary>
        /// This is a service method to get the RichPresenceInfo string for the user...
        /// </summary>
        public string GetRichPresenceInfoText(int iUserID)
        {
            // This call sits outside the try block, so an exception thrown here reaches the caller
            // directly and is not converted into a fault.
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetRichPresenceInfoText", false);

            try
            {
                ClassTrace.TraceInfo("GetRichPresenceInfoText", "({0})", iUserID);

                // A user ID of 0 means "the calling user" and is resolved from the current
                // principal.
                if (iUserID == 0)
                    iUserID = CalleNex.GetCurrentIpPbxUserID();

                // If the ID is still 0, the caller has no user ID, so an SSecurityException is
                // raised; the catch below turns it into a fault.
                if (iUserID == 0)
                    throw new SSecurityException(SMessageResources.SoapExceptionNoCurrentUserId);

                // Reading your own data needs CtiClientUser; reading another user's data needs
                // CSTAAuthorizedDevice. The current ID is fetched again for this comparison.
                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.CtiClientUser);
                else
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.CSTAAuthorizedDevice);

                bool bIsAway;
                bool bDoNotDisturb;
                string sRichPresenceInfo;
                DateTime dExpirationDate;
                string sRichPresenceOldInfo;
                DateTime dOldExpirationDate;

                var DataManager = new LanvaNex.Datamanager.DMPhoneClient();
                // One call returns both the current and the old rich presence text, each with its
                // own expiration; the flags and current expiration are read but not used here.
                DataManager.GetPresenceData(iUserID, out bIsAway, out bDoNotDisturb, out sRichPresenceInfo, out dExpirationDate, out sRichPresenceOldInfo, out dOldExpirationDate);

                // While the old entry's expiration is still in the future, the old text is
                // returned instead of the current one. For example, an old expiration an hour
                // ahead returns the old text, and one that has already passed returns the current
                // text.
                if (dOldExpirationDate > DateTime.UtcNow)
                    sRichPresenceInfo = sRichPresenceOldInfo;

                return sRichPresenceInfo;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetRichPresenceInfoText", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }// GetRichPresenceInfoText

        /// <summary>
        /// Uses the same ID resolution and role checks as GetRichPresenceInfoText, but does not
        /// look at the old entry.
        /// </summary>
        public string GetRichPresenceInfoTextEx(int iUserID)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetRichPresenceInfoTextEx", false);

            try
            {
                ClassTrace.TraceInfo("GetRichPresenceInfoTextEx", "({0})", iUserID);

                if (iUserID == 0)
                    iUserID = CalleNex.GetCurrentIpPbxUserID();

                if (iUserID == 0)
                    throw new SSecurityException(SMessageResources.SoapExceptionNoCurrentUserId);

                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.CtiClientUser);
                else
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.CSTAAuthorizedDevice);

                bool bIsAway;
                bool bDoNotDisturb;
                string sRichPresenceInfo;
                DateTime dExpirationDate;
                string sRichPresenceOldInfo;
                DateTime dOldExpirationDate;

                var DataManager = new LanvaNex.Datamanager.DMPhoneClient();
                DataManager.GetPresenceData(iUserID, out bIsAway, out bDoNotDisturb, out sRichPresenceInfo, out dExpirationDate, out sRichPresenceOldInfo, out dOldExpirationDate);

                // Returns the current text as stored, whatever either expiration date says.
                return sRichPresenceInfo;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetRichPresenceInfoTextEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }// GetRichPresenceInfoTextEx

        /// <summary>
        /// Returns only the away and do-not-disturb flags, after the same ID resolution and role
        /// checks as the text getters.
        /// </summary>
        public void GetRichPresenceInfo(int iUserID, out bool bIsAway, out bool bDoNotDisturb)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetRichPresenceInfo", false);

            try
            {
                ClassTrace.TraceInfo("GetRichPresenceInfo", "({0})", iUserID);

                if (iUserID == 0)
                    iUserID = CalleNex.GetCurrentIpPbxUserID();

                if (iUserID == 0)
                    throw new SSecurityException(SMessageResources.SoapExceptionNoCurrentUserId);

                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.CtiClientUser);
                else
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.CSTAAuthorizedDevice);

                string sRichPresenceInfo;
                DateTime dExpirationDate;
                string sRichPresenceOldInfo;
                DateTime dOldExpirationDate;

                var DataManager = new LanvaNex.Datamanager.DMPhoneClient();
                // The out parameters receive the stored flags directly; the check below can then
                // overwrite them.
                DataManager.GetPresenceData(iUserID, out bIsAway, out bDoNotDisturb, out sRichPresenceInfo, out dExpirationDate, out sRichPresenceOldInfo, out dOldExpirationDate);
                
                // A stored expiration that has already passed makes both flags read as false. For
                // example, an expiration of 10:00 read at 10:05 gives false/false.
                // DateTime.MaxValue is excluded from this reset. Only the returned values change;
                // nothing is written back.
                if (dExpirationDate < DateTime.UtcNow && dExpirationDate.Equals(DateTime.MaxValue) == false)
                {
                    bIsAway = false;
                    bDoNotDisturb = false;
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetRichPresenceInfo", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }// GetRichPresenceInfo

        /// <summary>
        /// Same as GetRichPresenceInfo, but also returns the stored expiration date.
        /// </summary>
        public void GetRichPresenceInfoEx(int iUserID, out bool bIsAway, out bool bDoNotDisturb, out DateTime dExpirationDate)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetRichPresenceInfoEx", false);

            try
            {
                ClassTrace.TraceInfo("GetRichPresenceInfoEx", "({0})", iUserID);

                if (iUserID == 0)
                    iUserID = CalleNex.GetCurrentIpPbxUserID();

                if (iUserID == 0)
                    throw new SSecurityException(SMessageResources.SoapExceptionNoCurrentUserId);

                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.CtiClientUser);
                else
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.CSTAAuthorizedDevice);

                string sRichPresenceInfo;
                string sRichPresenceOldInfo;
                DateTime dOldExpirationDate;

                var DataManager = new LanvaNex.Datamanager.DMPhoneClient();
                // dExpirationDate is an out parameter, so the caller receives the stored
                // expiration exactly as read.
                DataManager.GetPresenceData(iUserID, out bIsAway, out bDoNotDisturb, out sRichPresenceInfo, out dExpirationDate, out sRichPresenceOldInfo, out dOldExpirationDate);

                // Clearing the flags does not change dExpirationDate, so a caller can still see
                // the past expiration that caused the reset.
                if (dExpirationDate < DateTime.UtcNow && dExpirationDate.Equals(DateTime.MaxValue) == false)
                {
                    bIsAway = false;
                    bDoNotDisturb = false;
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetRichPresenceInfoEx", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }// GetRichPresenceInfoEx

        /// <summary>
        /// Gets the recording wizard popup flag of the user.
        /// </summary>
        public bool GetRecordingWizardPopupState(int UserID)
        {
            // The trace on the next line runs before the try, so it is outside the fault
            // conversion.
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetRecordingWizardPopupState", false);

            ClassTrace.TraceInfo("GetRecordingWizardPopupState", "({0})", UserID);
            try
            {
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();

                if (UserID == 0)
                    throw new SSecurityException(SMessageResources.SoapExceptionNoCurrentUserId);

                // Unlike the presence getters, this check uses the class's accessRoles and
                // accessRolesServer sets rather than fixed roles.
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);

                var phoneClientdm = new LanvaNex.Datamanager.DMPhoneClient();
                LanvaNex.Datamanager.DataSetPhoneClient phoneClientDS = new LanvaNex.Datamanager.DataSetPhoneClient();
                // The view is loaded only for a positive ID. Row 0 of PhoneClientView is then read
                // as the flag; if no row was loaded, the indexer throws and the catch turns that
                // into a fault.
                if (UserID > 0)
                    phoneClientdm.fillDataSetWithPhoneClientView(ref phoneClientDS, UserID);
                ClassTrace.TraceInfo("GetRecordingWizardPopupState", "done");
                return phoneClientDS.PhoneClientView[0].RecordingWizard;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetRecordingWizardPopupState", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }// GetRecordingWizardPopupState

        public void SetRecordingWizardPopupState(int userID, bool value)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SetRecordingWizardPopupState", false);

            ClassTrace.TraceInfo("SetRecordingWizardPopupState", "({0})", userID);
            try
            {
                // The same 0-means-caller rule as the getter, followed by the same role-set check.
                if (userID == 0) userID = CalleNex.GetCurrentIpPbxUserID();

                if(userID == 0) throw new SSecurityException(SMessageResources.SoapExceptionNoCurrentUserId);

                if (userID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);
                
                var userdm = new LanvaNex.Datamanager.DMUser();
                LanvaNex.Datamanager.DataSetUser pcDS = new LanvaNex.Datamanager.DataSetUser();
                // Loads the user's row by ID into a DataSetUser; the remaining arguments are
                // passed as empty strings or SBoolean.NullBoolean.
                userdm.fillDataSet(ref pcDS, new OrderBy[0], true, false, LanvaNex.Datamanager.DMUser.SubtableNames.None, userID, "", "", "", SBoolean.NullBoolean, SBoolean.NullBoolean, "", "");

                // The flag is written only when exactly one row came back. With zero or several
                // rows the method returns without writing and without an error.
                if (pcDS.Users.Count == 1)
                {
                    // The detector is built from the row before the new value is assigned.
                    // detectChanges runs only after updateDataSet has stored the row.
                    var uecd = new UserEnumChangeDetector(pcDS.Users[0]);
                    pcDS.Users[0].RecordingWizard = value;
                    userdm.updateDataSet(pcDS);
                    uecd.detectChanges(pcDS.Users[0]);
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetRecordingWizardPopupState", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }// SetRecordingWizardPopupState

        public int GetLocalSiteID()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetLocalSiteID", false);

            ClassTrace.TraceInfo("GetLocalSiteID", "()");
            try
            {
                // No user ID is involved, so the caller only needs any one of the three listed
                // roles.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CtiClientUser, BuildInRoles.CtiClientXAdmin, BuildInRoles.CSTAAuthorizedDevice);

                var syncmgrdm = new LanvaNex.Datamanager.DMSyncManager();
                // The site ID comes straight from the sync manager data layer.
                return syncmgrdm.GetLocalSiteID();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetLocalSiteID", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        public void RegisterMobileDevice(int userID, string deviceName, string deviceSessionId, string ipAddress, string privateIPAddress, string version, string language, string os, string osVersion)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "RegisterMobileDevice", false);

            // The login time is taken when the call arrives, as a UTC Windows file time. It is
            // passed on as a long.
            long loginTime = DateTime.UtcNow.ToFileTimeUtc();

            ClassTrace.TraceInfo("RegisterMobileDevice", "UserID: {0} / DeviceName: {1} / DeviceAppId: {2}", userID, deviceName, deviceSessionId);

            // The presence facade is created before the try, so a failure here is not converted
            // into a fault. Once it exists, the finally block closes it on every path.
            var presMgrFacade = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
            try
            {
                // The user ID is passed by ref, so the ID sent to the presence manager is whatever
                // CheckUserAndAccessRoles leaves in it.
                CheckUserAndAccessRoles(ref userID);

                presMgrFacade.RegisterMobileDevice(userID, deviceName, deviceSessionId, ipAddress, privateIPAddress, loginTime, version, language, os, osVersion);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("RegisterMobileDevice", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
            finally
            {
                // Closing in finally releases the facade even when the check or the registration
                // throws.
                presMgrFacade.Close();
            }
        }

        public void UnregisterMobileDevice(int userId, string deviceSessionId)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "UnregisterMobileDevice", false);

            ClassTrace.TraceInfo("UnregisterMobileDevice", "UserID: {0} / SessionID: {1}", userId, deviceSessionId);

            // Like RegisterMobileDevice, the facade is created outside the try and closed in
            // finally.
            var presMgrFacade = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
            try
            {
                // The user ID may be replaced by the check before the single session is removed.
                CheckUserAndAccessRoles(ref userId);

                presMgrFacade.UnregisterMobileDevice(userId, deviceSessionId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UnregisterMobileDevice", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
            finally
            {
                presMgrFacade.Close();
            }
        }

        public void UnregisterAllMobileDevices(int userId)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "UnregisterAllMobileDevices", false);
            ClassTrace.TraceInfo("UnregisterAllMobileDevices", "UserID: {0}", userId);

            // Same facade lifecycle as the other mobile device calls.
            var presMgrFacade = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
            try
            {
                CheckUserAndAccessRoles(ref userId);

                // Removes every registered device of the resolved user in one call, not one
                // session.
                presMgrFacade.UnregisterAllMobileDevices(userId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UnregisterAllMobileDevices", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
            finally
            {
                presMgrFacade.Close();
            }
        }

        /// <summary>
        /// Loads the list of speed dial keys from the database.
        /// </summary>
        /// <param name="UserID">The id of the user the keys belong to</param>
        /// <returns>The name key list, or null if there is none</returns>
        public NameKeyList GetNameKeyList(int UserID)
        {
            try
            {
                // Here the diagnostics call is inside the try, so its exceptions are also turned
                // into faults.
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetNameKeyList", false);
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();

                if (UserID == 0)
                    throw new SSecurityException(SMessageResources.SoapExceptionNoCurrentUserId);

                // Reading your own keys needs accessRoles; reading another user's keys needs
                // accessRolesServer.
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);

                // Name keys are stored per user under the list name "default"; the other name key
                // methods use the same name.
                LanvaNex.Datamanager.ClientUserData.NameKeyList returnList = new LanvaNex.Datamanager.DMClientUserData().GetNameKeyList(UserID, "default");

                // A missing list and a list with no entries collection are both returned to the
                // caller as null.
                if (returnList == null || returnList.NameKeyListEntries == null)
                {
                    ClassTrace.TraceInfo("GetNameKeyList", "UserID: {0} returning nothing :-(", UserID);
                    return null;
                }
                else
                {
                    // Logs the entry count against MaxNameKeyCount, for example "returning 5/12".
                    ClassTrace.TraceInfo("GetNameKeyList", String.Format("UserID: {0} returning {1}/{2}", UserID, returnList.NameKeyListEntries.Count, returnList.MaxNameKeyCount));
                    // The per-entry dump is built only when tracing is verbose, so the string work
                    // is skipped at other levels.
                    if (ClassTrace.TraceSwitch.Level == System.Diagnostics.TraceLevel.Verbose)
                    {
                        StringBuilder sb = new StringBuilder();
                        foreach (LanvaNex.Datamanager.ClientUserData.NameKeyListEntry entry in returnList.NameKeyListEntries)
                        {
                            sb.AppendFormat("Key: {0}, Number {1}, Label {2}, Bitmap {3}\n", entry.NameKeyNumber, entry.DialNumber, entry.Label, entry.UserBitmap);
                        }
                        STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, sb.ToString());
                    }
                    return returnList;
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetNameKeyList", "Failed with {0}", e.Message);
                // Also writes the stack trace when verbose tracing is on.
                ClassTrace.TraceExceptionStackTraceOnVerbose(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }// GetNameKeyList

        /// <summary>
        /// Saves the speed dial key list in the database and notifies event
        /// subscribed endpoints. This will trigger them to get the updated list.
        /// </summary>
        /// <param name="UserID">The id of the user the keys belong to</param>
        /// <param name="entryList">The list of entries </param>
        /// <returns>true for success, false for database errors (or bad input data, see log)</returns>
        public bool UpdateNameKeyList(int UserID, List<NameKeyListEntry> entryList)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "UpdateNameKeyList", false);
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();

                if (UserID == 0)
                    throw new SSecurityException(SMessageResources.SoapExceptionNoCurrentUserId);

                // Writing another user's keys uses writeAccessRolesServer instead of the read set
                // accessRolesServer.
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);

                // entryList.Count is read here, so a null list throws at this point and is
                // reported as a fault.
                ClassTrace.TraceInfo("UpdateNameKeyList", "UserID: {0}, Number of entries {1}", UserID, entryList.Count);
                if (ClassTrace.TraceSwitch.Level == System.Diagnostics.TraceLevel.Verbose)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (NameKeyListEntry entry in entryList)
                    {
                        sb.AppendFormat("Key: {0}, Number {1}, Label {2}, Bitmap {3}\n", entry.NameKeyNumber, entry.DialNumber, entry.Label, entry.UserBitmap);
                    }
                    STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, sb.ToString());
                }

                // Data manager returns false on failure; no notifications are sent in that case,
                // and false is returned as the result.
                bool ret = new LanvaNex.Datamanager.DMClientUserData().UpdateNameKeys(UserID, "default", entryList);
                if (ret)
                {
                    // After a successful save, a reload of the default list is enqueued and
                    // UserData subscribers are told the user changed.
                    BlobManager.EnqueueReloadDefaultNameKeyList(UserID);
                    ChangeManager.NotifyChanged(SubscriptionType.UserData, UserID);

                    DcfDataAdapter dataAdapter = new DcfDataAdapter();
                    // Gets every system phone assigned to the user; the first argument is passed
                    // as 0.
                    ICollection<UserDcfDevice> userPhones = dataAdapter.GetUserPhoneDevices(0, UserID);
                    // Collects the key numbers of the submitted entries to match against each
                    // phone's keys.
                    List<int> nameKeyNumberList = entryList.Select(x => x.NameKeyNumber).ToList();
                    foreach (UserDcfDevice dcfDevice in userPhones)
                    {
                        // A phone is notified only if one of its keys has a SpeedDialIndex equal
                        // to a submitted key number. For example, with submitted keys 0 and 3, a
                        // phone with speed dial indexes 3 and 7 is notified, while a phone with
                        // only index 7 is not.
                        bool configContainsChanges = dataAdapter.GetDcfKeyConfiguration(dcfDevice.MacAddress).Any(x => x.SpeedDialIndex.HasValue && nameKeyNumberList.Contains(x.SpeedDialIndex.Value));
                        if (configContainsChanges)
                        {
                            // Provisioning data is built for each affected phone by MAC address
                            // before its change notification.
                            DcfProvisioningNotifyInfo notifyCfg = Provisioning.GetDcfProvisioningNotifyInfo(UserID, dcfDevice.MacAddress);
                            ChangeManager.NotifyUserSystemPhoneChanged(UserID, notifyCfg);
                        }
                    }
                }

                return ret;
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("UpdateNameKeyList", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }// UpdateNameKeyList

        public int GetMaxNameKeyCount(int UserID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetMaxNameKeyCount", false);
                if (UserID == 0)
                    UserID = CalleNex.GetCurrentIpPbxUserID();

                if (UserID == 0)
                    throw new SSecurityException(SMessageResources.SoapExceptionNoCurrentUserId);

                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);
                // Reads the limit for the user's "default" list after the same checks as
                // GetNameKeyList.
                return new DMClientUserData().GetMaxNameKeyCount(UserID, "default");
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetMaxNameKeyCount", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }// GetMaxNameKeyCount

        public void SetMaxNameKeyCount(int UserID, int MaxNameKeyCount)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SetMaxNameKeyCount", false);
                if (UserID == 0) 
                    UserID = CalleNex.GetCurrentIpPbxUserID();

                if (UserID == 0)
                    throw new SSecurityException(SMessageResources.SoapExceptionNoCurrentUserId);

                // Changing the limit counts as a write, so another user's limit needs
                // writeAccessRolesServer.
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                else
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);

                DMClientUserData DataManager = new DMClientUserData();
                // The old limit is read before the new one is stored, so the code can tell whether
                // the limit shrank.
                int oldPhoneKeyCount = DataManager.GetMaxNameKeyCount(UserID, "default");
                DataManager.SetMaxNameKeyCount(UserID, "default", MaxNameKeyCount);
                // Subscribers are notified right after the limit is stored, before any keys on the
                // phones are reset.
                ChangeManager.NotifyChanged(SubscriptionType.UserData, UserID);

                // A larger limit cannot leave keys out of range, so the method returns early. For
                // example, going from 10 to 20 stops here, while going from 20 to 10, or setting
                // the same value, goes on to check the phones.
                if (oldPhoneKeyCount < MaxNameKeyCount)
                {
                    return;
                }

                // remove exceeding keys
                DcfDataAdapter dataAdapter = new DcfDataAdapter();
                // Checks every system phone of the user for speed dial keys past the new limit.
                ICollection<UserDcfDevice> userPhones = dataAdapter.GetUserPhoneDevices(0, UserID);
                foreach (UserDcfDevice dcfDevice in userPhones)
                {
                    var phoneKeys = dataAdapter.GetDcfKeyConfiguration(dcfDevice.MacAddress);
                    // Only keys with the SpeedDial function and a set index are considered.
                    IEnumerable<DcfDevicePhoneKeyConfiguration> nameKeys = phoneKeys
                                                                                .Where(x => x.Function == PhoneKeyFunction.SpeedDial 
                                                                                         && x.SpeedDialIndex.HasValue);
                    // Indexes are compared with >=, so with a limit of 10 the valid indexes are 0
                    // to 9. A key with index 10 or higher is reset.
                    if (nameKeys.Any(x => x.SpeedDialIndex >= MaxNameKeyCount))
                    {
                        // Each out-of-range key is returned to the Default function with no index
                        // and an empty label. It keeps its module, key position and device ID, so
                        // the same physical key is overwritten.
                        IEnumerable<UserDcfPhoneKey> resetNameKeys = nameKeys
                                                                        .Where(x => x.SpeedDialIndex >= MaxNameKeyCount)
                                                                        .Select(x => new UserDcfPhoneKey
                                                                                     {
                                                                                         Function = PhoneKeyFunction.Default, 
                                                                                         SpeedDialIndex = null, 
                                                                                         Label = String.Empty, 
                                                                                         KeyModule = x.KeyModule, 
                                                                                         KeyIndex = x.KeyIndex,
                                                                                         DeviceId = x.DeviceID
                                                                                     });
                        // Only the reset keys are written. Phones with no out-of-range key are
                        // neither written nor notified.
                        dataAdapter.PutDcfDevicePhoneKeys(UserID, dcfDevice.MacAddress, resetNameKeys);

                        // The phone is notified after its keys are written, so its provisioning
                        // data reflects the reset keys.
                        DcfProvisioningNotifyInfo notifyCfg = Provisioning.GetDcfProvisioningNotifyInfo(UserID, dcfDevice.MacAddress);
                        ChangeManager.NotifyUserSystemPhoneChanged(UserID, notifyCfg);
                    }
                }

            }
            catch (Exception e)
            {
                ClassTrace.TraceError("SetMaxNameKeyCount", "Failed with {0}", e.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(e);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }// SetMaxNameKeyCount
        #endregion
        #endregion
    }// CPhoneClientFacadeImpl
}
