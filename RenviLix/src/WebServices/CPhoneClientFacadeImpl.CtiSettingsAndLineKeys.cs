/*
 * Serves per-user phone-client operations as WCF calls: importing a name key list from a stored
 * blob, reading and writing number history lists, reading, deleting and inserting-or-updating CTI
 * settings, reading and writing line key lists and their limits, and returning PIN auth entries,
 * the caller's client certificate, SIP credentials and the keys of a key-value list. Most methods
 * follow one pattern. A user ID of zero is replaced by the caller's own IpPbx user ID. The
 * caller's roles are then checked against accessRoles when it acts on itself, or against a server
 * role set when it acts on another user. A DM* data manager or a data adapter then does the work.
 * CTI writes go through a DMCtiSettings dataset and are then announced through ChangeManager and
 * PushNotificationEndpoint and written to change logs. Errors raised inside each method's try
 * block are traced and rethrown as FaultException<TException>, so clients receive a SOAP fault.
 */
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model;
using IpPbx.DCF.Provisioning.Model;
using IpPbx.Web.Controller;
using IpPbx.Web.Model;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Transport;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebSockets;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.ServiceModel;
using ClientUserData = LanvaNex.Datamanager.ClientUserData;

namespace RenviLix.WebServices
{
    public partial class CPhoneClientFacadeImpl : IPhoneClientFacade
    {
        /// <summary>
        /// Takes no user ID, so it is a server-level call: only callers holding a
        /// writeAccessRolesServer role pass the check, and the ID list comes directly from
        /// DMClientUserData.
        /// </summary>
        public List<int> GetUserIDListForImportingNameKeyListFromBlob()
        {
            try
            {
                CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);

                DMClientUserData clientUserData = new DMClientUserData();
                return clientUserData.GetUserIDListForImportingNameKeyListFromBlob();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(GetUserIDListForImportingNameKeyListFromBlob), "Failed with {0}", ex.Message);
                // Any failure is turned into a SOAP fault carrying a TException built from the
                // exception, including a failed role assertion, so WCF clients get a typed fault
                // rather than a plain exception.
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Reads the stored blob for one user and hands it to DMClientUserData to import as that
        /// user's name key list, together with the shared NumberList instance.
        /// </summary>
        public void MigrateNameKeyListFromBlob(int UserID)
        {
            try
            {
                // Runs before any argument or role check, so it also happens for calls that are
                // rejected later.
                WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(MigrateNameKeyListFromBlob), false);

                // Zero means "the calling user". A client passing 0 acts on its own data.
                if (UserID == 0)
                {
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                // Checked a second time because the caller may have no IpPbx user ID at all, in
                // which case the lookup above also yields 0.
                if (UserID == 0)
                {
                    throw new SSecurityException(SMessageResources.NoValidUserContext);
                }

                // The required role depends on the target. If caller 17 passes 17 (or 0),
                // accessRoles is enough; if it passes 42, it must hold a writeAccessRolesServer
                // role.
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                // A null or empty blob means there is nothing to import, and the method returns
                // without error or trace.
                byte[] data = BlobManager.GetBlob(UserID);
                if (data != null && data.Length != 0)
                {
                    DMClientUserData clientUserData = new DMClientUserData();
                    clientUserData.ImportNameKeyListFromBlob(UserID, data, NumberList.Instance());
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(MigrateNameKeyListFromBlob), "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns one named number history list of a user. The name is validated before the user
        /// is resolved, so a null or empty name fails even for a caller without a user context.
        /// </summary>
        public ClientUserData.NumberHistoryList GetNumberHistoryList(int userID, string name)
        {
            try
            {
                if (string.IsNullOrEmpty(name))
                {
                    throw new SArgumentException("No or invalid number history list name.");
                }

                // Same resolution and role rules as MigrateNameKeyListFromBlob: zero becomes the
                // caller, own data needs accessRoles, and other users need writeAccessRolesServer.
                if (userID == 0)
                {
                    userID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (userID == 0)
                {
                    throw new SSecurityException(SMessageResources.NoValidUserContext);
                }

                if (userID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                DMClientUserData clientUserData = new DMClientUserData();
                return clientUserData.GetNumberHistoryList(userID, name);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(GetNumberHistoryList), "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Stores a number history list. The owning user is taken from the list object itself
        /// rather than from a separate argument.
        /// </summary>
        public void UpdateNumberHistoryList(ClientUserData.NumberHistoryList numberHistoryList)
        {
            try
            {
                // A null list throws here, and the exception reaches the catch and becomes a
                // fault.
                int userID = numberHistoryList.UserID;

                if (userID == 0)
                {
                    userID = CalleNex.GetCurrentIpPbxUserID();
                    // The resolved ID is written back into the passed object, so DMClientUserData
                    // stores the list under the caller's own user.
                    numberHistoryList.UserID = userID;
                }

                if (userID == 0)
                {
                    throw new SSecurityException(SMessageResources.NoValidUserContext);
                }

                if (userID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                DMClientUserData clientUserData = new DMClientUserData();
                clientUserData.UpdateNumberHistoryList(numberHistoryList);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(UpdateNumberHistoryList), "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Loads the CTI settings dataset for one user and returns its first row, or null when the
        /// user has no row. Any further rows are ignored.
        /// </summary>
        private DataSetCtiSettings.CtiSettingsRow GetCtiSettingsRow(int iUserID)
        {
            DMCtiSettings dmCtiSettings = new DMCtiSettings();
            DataSetCtiSettings dataSetCtiSettings = new DataSetCtiSettings();
            dmCtiSettings.fillDataSetCtiSetting(ref dataSetCtiSettings, iUserID);

            if (dataSetCtiSettings.CtiSettings.Count != 0)
            {
                return dataSetCtiSettings.CtiSettings[0];
            }
            return null;
        }

        /// <summary>
        /// Returns einen Objekt des Types TCtiSetting mit den CTI-Einstellungen fr einen uebergebenen Benutzer zurueck.
        /// </summary>
        /// <param name="iUserID">ID des Benutzers, fuer den die Einstellungen zurueckgegeben werden sollen.</param>
        /// <returns>Datenobjekt des Types TCtiSetting, das die CTI-Werte enthaelt.</returns>
        public TCtiSettings GetCtiSettings(int iUserID)
        {
            // Unlike the other methods, the role check runs before the zero-user check. For a
            // caller without a user ID, 0 is compared with 0, so accessRoles is asserted first,
            // and only then does the check below throw.
            try
            {
                if (iUserID == 0)
                {
                    iUserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    // Reading another user's settings needs accessRolesServer, not the write role
                    // set used by the delete and update methods.
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);
                }

                ClassTrace.TraceInfo("GetCtiSetting", "For UserID: {0}", iUserID);

                // Reached with 0 only when the caller has no IpPbx user ID. The lookup above
                // already replaced any zero argument when one exists.
                if (iUserID == 0)
                {
                    throw new SSecurityException("No valid user context");
                }

                DMCtiSettings dmCtiSettings = new DMCtiSettings();
                DataSetCtiSettings dataSetCtiSettings = new DataSetCtiSettings();
                dmCtiSettings.fillDataSetCtiSetting(ref dataSetCtiSettings, iUserID);

                // The result always carries the resolved user ID, whether or not a row exists.
                TCtiSettings tCtiSetting = new TCtiSettings(iUserID);

                // Only the first row is used. If a user had several rows, the others would not
                // show up in the result.
                if (dataSetCtiSettings.CtiSettings.Count != 0)
                {
                    tCtiSetting.controlledNumber = dataSetCtiSettings.CtiSettings[0].ControlledNumber;
                    tCtiSetting.useAsSystemPhone = dataSetCtiSettings.CtiSettings[0].UseAsSystemPhone;
                    tCtiSetting.enableDeliveryTo3pcc = dataSetCtiSettings.CtiSettings[0].EnableDeliveryTo3pcc;
                    tCtiSetting.use3pccAllowed = dataSetCtiSettings.CtiSettings[0].Use3pccAllowed;
                    ClassTrace.TraceInfo("CtiSettings", "(ControlledNumber: {0}, UseAsSystemPhone: {1}, EnableDeliveryTo3pcc: {2}, Use3pccAllowed: {3})"
                        , tCtiSetting.controlledNumber, tCtiSetting.useAsSystemPhone, tCtiSetting.enableDeliveryTo3pcc, tCtiSetting.use3pccAllowed);
                    return tCtiSetting;
                }
                else
                {
                    // With no stored row, the method returns a filled-in object with an empty
                    // controlled number and all flags false rather than null, so clients always
                    // get a usable object.
                    tCtiSetting.controlledNumber = "";
                    tCtiSetting.useAsSystemPhone = false;
                    tCtiSetting.enableDeliveryTo3pcc = false;
                    tCtiSetting.use3pccAllowed = false;
                }
                return tCtiSetting;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetCtiSetting", "Failed with {0}", exc.Message);
                // The full exception, not just its message, is traced only when the trace switch
                // is at verbose level.
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        /// <summary>
        /// Loescht den CTI-Eintrag eines Benutzers.
        /// </summary>
        /// <param name="iUserID">ID des Besitzers des CTI-Eintrags, der geloescht werden soll.</param>
        /// <returns>Gibt true zurueck, wenn Eintrag geloescht werden konnte; false - wenn nicht.</returns>
        public bool DeleteCtiSettings(int iUserID)
        {
            // Deletes the user's CTI row and returns true only when exactly one row was found.
            // Zero rows, or more than one, leave the data untouched and return false.
            try
            {
                bool bSettingDeleted = false;

                if (iUserID == 0)
                {
                    iUserID = CalleNex.GetCurrentIpPbxUserID();
                }

                // Deleting another user's settings needs a writeAccessRolesServer role. Acting on
                // oneself needs accessRoles.
                if (iUserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                ClassTrace.TraceInfo("DeleteCtiSetting", "For UserID: {0}", iUserID);

                if (iUserID == 0)
                {
                    throw new SSecurityException("No valid user context");
                }

                DMCtiSettings dmCtiSettings = new DMCtiSettings();
                DataSetCtiSettings dataSetCtiSettings = new DataSetCtiSettings();
                dmCtiSettings.fillDataSetCtiSetting(ref dataSetCtiSettings, iUserID);

                if (dataSetCtiSettings.CtiSettings.Count == 1)
                {
                    // The old values are captured before Delete. Once an ADO.NET row is marked
                    // deleted, its current values can no longer be read, and the notification and
                    // removal log below need them.
                    TCtiSetting oldConfig = CtiChangeDetection.getConfig(dataSetCtiSettings.CtiSettings[0]);

                    // delete the settings row
                    dataSetCtiSettings.CtiSettings[0].Delete();
                    // Set before the dataset is written. If UpdateDataSet throws, control goes to
                    // the catch, so true is never returned for a delete that was not stored.
                    bSettingDeleted = true;

                    List<int> duplicateUsers = new List<int>(0);
                    // UpdateDataSet requires the ref list. This method does not read its contents
                    // after a delete.
                    dmCtiSettings.UpdateDataSet(dataSetCtiSettings, ref duplicateUsers);

                    // Notifications and the removal log run only after the database write
                    // succeeded. Push clients are told about both the functional permission list
                    // and the CTI configuration for the user.
                    ChangeManager.NotifyCti(iUserID, oldConfig, true, false, false);
                    PushNotificationEndpoint.NotifyFunctionalPermissionListChanged(iUserID);
                    PushNotificationEndpoint.NotifyCtiConfigurationChanged(iUserID);
                    // The removal is logged under the identity name of the calling principal, not
                    // of the affected user.
                    oldConfig.LogRemoved(CalleNex.GetCurrentPrincipal().Identity.Name);
                }
                return bSettingDeleted;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("DeleteCtiSetting", "Failed with {0}", exc.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        /// <summary>
        /// Aendert einen vorhandenen oder fuegt einen neuen CTI-Eintrag in die Datenbank ein.
        /// </summary>
        /// <param name="tCtiSetting">Datenobjekt, das die CTI-Werte enthaelt. Die UserID wird aus diesem Object entnommen.</param>
        /// <returns>Gibt true zurueck, wenn Eintrag ersetzt oder eingefuegt werden konnte; false - wenn nicht.</returns>
        public bool UpdateCtiSettings(TCtiSettings tCtiSetting)
        {
            // Inserts or updates the CTI row of the user named in tCtiSetting.userID, then
            // notifies. It returns true whenever it does not throw, and every failure arrives as a
            // fault, never as false.
            try
            {
                if (tCtiSetting.userID == 0)
                {
                    // The resolved ID is written back into the caller's object, so all later steps
                    // and notifications use it.
                    tCtiSetting.userID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (tCtiSetting.userID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                ClassTrace.TraceInfo("UpdateCtiSetting", "For UserID: {0}", tCtiSetting.userID);
                ClassTrace.TraceInfo("UpdateCtiSetting", "(ControlledNumber: {0}, UseAsSystemPhone: {1}, EnableDeliveryTo3pcc: {2}, Use3pccAllowed: {3})"
                        , tCtiSetting.controlledNumber, tCtiSetting.useAsSystemPhone, tCtiSetting.enableDeliveryTo3pcc, tCtiSetting.use3pccAllowed);

                // As in GetCtiSettings, this rejects only callers that have no IpPbx user ID, and
                // only after the role check and traces.
                if (tCtiSetting.userID == 0)
                {
                    throw new SSecurityException("No valid user context");
                }

                DMCtiSettings dmCtiSettings = new DMCtiSettings();
                DataSetCtiSettings dataSetCtiSettings = new DataSetCtiSettings();
                dmCtiSettings.fillDataSetCtiSetting(ref dataSetCtiSettings, tCtiSetting.userID);

                // A null controlled number is stored as an empty string in both the update and the
                // insert branch.
                if (tCtiSetting.controlledNumber == null)
                {
                    tCtiSetting.controlledNumber = "";
                }

                TCtiSetting oldConfig = null;
                bool insertNew = false;
                bool functionalPermissionChanged = false;
                // Only callers in the built-in Operator role may change UseAsSystemPhone and
                // Use3pccAllowed. For other callers those two request fields are ignored on update
                // (stored values are kept) and forced to false on insert.
                bool hasCtiRole = CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.Operator.ToString());

                if (dataSetCtiSettings.CtiSettings.Count != 0)
                {
                    // Snapshot of the stored values, taken before the row is changed, so
                    // ChangedCtiConfig can later compare old and new.
                    oldConfig = CtiChangeDetection.getConfig(dataSetCtiSettings.CtiSettings[0]);
                    // Update the settings row
                    dataSetCtiSettings.CtiSettings[0].ControlledNumber = tCtiSetting.controlledNumber;
                    // SearchControlledNumber holds the number after MakeNumberCanonical, using the
                    // user's location. An empty controlled number clears it instead of
                    // canonicalising it.
                    if (!string.IsNullOrEmpty(tCtiSetting.controlledNumber))
                    {
                        // The DMPhoneClient is created only for the location lookup and is
                        // disposed right after.
                        using (DMPhoneClient dmPhoneClient = new DMPhoneClient())
                        {
                            int locationID = dmPhoneClient.GetLocationIDByUserID(tCtiSetting.userID);
                            dataSetCtiSettings.CtiSettings[0].SearchControlledNumber = MakeNumberCanonical(tCtiSetting.controlledNumber, locationID);
                        }
                    }
                    else
                    {
                        dataSetCtiSettings.CtiSettings[0].SearchControlledNumber = string.Empty;
                    }
                    dataSetCtiSettings.CtiSettings[0].EnableDeliveryTo3pcc = tCtiSetting.enableDeliveryTo3pcc;
                    if (hasCtiRole)
                    {
                        // The permission flag is raised only when Use3pccAllowed really changes.
                        // For example, stored true and requested false by an operator sets it,
                        // while an equal value or a non-operator caller leaves it false.
                        if (dataSetCtiSettings.CtiSettings[0].Use3pccAllowed != tCtiSetting.use3pccAllowed)
                        {
                            functionalPermissionChanged = true;
                        }
                        dataSetCtiSettings.CtiSettings[0].UseAsSystemPhone = tCtiSetting.useAsSystemPhone;
                        dataSetCtiSettings.CtiSettings[0].Use3pccAllowed = tCtiSetting.use3pccAllowed;
                    }
                }

                // The update branch does not change the row count, so this branch runs only for
                // users with no row. Together the two branches make an insert-or-update.
                if (dataSetCtiSettings.CtiSettings.Count == 0)
                {
                    // insert a new settings row
                    insertNew = true;
                    DataSetCtiSettings.CtiSettingsRow settingsRow = dataSetCtiSettings.CtiSettings.NewCtiSettingsRow();
                    settingsRow.UserID = tCtiSetting.userID;
                    settingsRow.ControlledNumber = tCtiSetting.controlledNumber;
                    settingsRow.EnableDeliveryTo3pcc = tCtiSetting.enableDeliveryTo3pcc;
                    // Starts empty and is replaced by the canonical form only when a controlled
                    // number was given.
                    settingsRow.SearchControlledNumber = "";
                    if (!string.IsNullOrEmpty(tCtiSetting.controlledNumber))
                    {
                        using (DMPhoneClient dmPhoneClient = new DMPhoneClient())
                        {
                            int locationID = dmPhoneClient.GetLocationIDByUserID(tCtiSetting.userID);
                            settingsRow.SearchControlledNumber = MakeNumberCanonical(tCtiSetting.controlledNumber, locationID);
                        }
                    }
                    if (hasCtiRole)
                    {
                        settingsRow.UseAsSystemPhone = tCtiSetting.useAsSystemPhone;
                        settingsRow.Use3pccAllowed = tCtiSetting.use3pccAllowed;
                    }
                    else
                    {
                        settingsRow.UseAsSystemPhone = false;
                        settingsRow.Use3pccAllowed = false;
                    }

                    // The row must be added to the table before UpdateDataSet, or it would not be
                    // inserted.
                    dataSetCtiSettings.CtiSettings.AddCtiSettingsRow(settingsRow);

                    // For an insert, the "old" config is read from the new row, so NotifyCti and
                    // LogNew receive the values just stored.
                    oldConfig = CtiChangeDetection.getConfig(settingsRow);
                }

                List<int> duplicateUsers = new List<int>();
                // Writes the insert or update and fills duplicateUsers with other user IDs. The
                // trace below reports these as users whose duplicate controlled number was
                // removed.
                dmCtiSettings.UpdateDataSet(dataSetCtiSettings, ref duplicateUsers);

                // An insert always notifies, logs the new entry, pushes the CTI change and marks
                // the functional permission list as changed, whatever flags were stored.
                if (insertNew)
                {
                    ChangeManager.NotifyCti(tCtiSetting.userID, oldConfig, false, true, true);
                    oldConfig.LogNew(CalleNex.GetCurrentPrincipal().Identity.Name);
                    PushNotificationEndpoint.NotifyCtiConfigurationChanged(tCtiSetting.userID);
                    functionalPermissionChanged = true;
                }
                else
                {
                    UserChangeLog changeLog = new UserChangeLog();
                    // For an update, ChangedCtiConfig compares the snapshot with the written row
                    // and records the differences in changeLog. Notifications go out only when it
                    // reports a change, but the change log is written either way.
                    if (CtiChangeDetection.ChangedCtiConfig(oldConfig, changeLog, dataSetCtiSettings.CtiSettings[0]))
                    {
                        // Whether the phone must be notified is decided by the change log for the
                        // user whose old config was snapshotted.
                        bool notifyPhone = oldConfig != null ? changeLog.IsNotifyPhoneRequiredForUser(oldConfig.UserID) : false;
                        ChangeManager.NotifyCti(tCtiSetting.userID, oldConfig, false, insertNew, notifyPhone);
                        PushNotificationEndpoint.NotifyCtiConfigurationChanged(tCtiSetting.userID);
                    }
                    changeLog.WriteChangeLog();
                }

                // Each affected user's settings are reloaded and a CTI notification is sent when
                // exactly one row exists. These users get no push notification or change log entry
                // here.
                foreach (int toUserID in duplicateUsers)
                {
                    // The number traced is the caller's canonical controlled number from row 0 of
                    // its own dataset, which is the number the other user lost.
                    ClassTrace.TraceInfo("UpdateCtiSetting", "Duplicate controlled number removed (User ID: " + toUserID + " Controlled Number: " + dataSetCtiSettings.CtiSettings[0].SearchControlledNumber + ").");

                    DataSetCtiSettings toUserSettings = new DataSetCtiSettings();
                    dmCtiSettings.fillDataSetCtiSetting(ref toUserSettings, toUserID);

                    if (toUserSettings.CtiSettings.Count == 1)
                    {
                        TCtiSetting oldConfigDup = null;
                        oldConfigDup = CtiChangeDetection.getConfig(toUserSettings.CtiSettings[0]);

                        ChangeManager.NotifyCti(toUserID, oldConfigDup, false, false, false);
                    }
                }

                // The permission push is sent last, after the duplicate users have been handled,
                // and at most once per call.
                if (functionalPermissionChanged)
                {
                    PushNotificationEndpoint.NotifyFunctionalPermissionListChanged(tCtiSetting.userID);
                }

                return true;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("UpdateCtiSetting", "Failed with {0}", exc.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(exc, true);
                }
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        /// <summary>
        /// Server-level call with no user argument: it needs a writeAccessRolesServer role and
        /// returns the PIN auth entries of all users from DMPhoneClient.
        /// </summary>
        public List<LanvaNex.Datamanager.PhoneClient.UserPinAuthEntry> GetAllUserPinAuthEntries()
        {
            try
            {
                CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);

                InvokeTestAction();
                DMPhoneClient dmPhoneClient = new DMPhoneClient();
                return dmPhoneClient.GetAllUserPinAuthEntries();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllUserPinAuthEntries", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the named line key list of a user from UserProfileDataAdapter, after the usual
        /// zero-user resolution and role check.
        /// </summary>
        public ICollection<LineKeyConfiguration> GetLineKeyConfiguration(int userId, UserProfileDataAdapter.LineKeyListName name)
        {
            try
            {
                WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetLineKeyConfiguration), false);

                #region Context checking on UserID

                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                if (userId == 0)
                {
                    throw new SSecurityException(SMessageResources.NoValidUserContext);
                }

                if (userId == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                #endregion

                ClassTrace.TraceInfo(nameof(GetLineKeyConfiguration), "UserID: {0}, Name: {1}", userId, name);
                UserProfileDataAdapter configDataAdapter = new UserProfileDataAdapter();
                return configDataAdapter.GetLineKeyConfiguration(userId, name);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(GetLineKeyConfiguration), "Failed with {0}", ex.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Stores the named line key list of a user, using the same user resolution and role rules
        /// as GetLineKeyConfiguration.
        /// </summary>
        public void PutLineKeyConfiguration(int userId, UserProfileDataAdapter.LineKeyListName name, ICollection<LineKeyConfiguration> lineKeys)
        {
            try
            {
                WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(PutLineKeyConfiguration), false);

                #region Context checking on UserID

                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                if (userId == 0)
                {
                    throw new SSecurityException(SMessageResources.NoValidUserContext);
                }

                if (userId == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                #endregion

                ClassTrace.TraceInfo(nameof(PutLineKeyConfiguration), "UserID: {0}, Name: {1}", userId, name);

                UserProfileDataAdapter configDataAdapter = new UserProfileDataAdapter();
                // For the ConferenceExecutive list, the adapter's GetDefaultOutgoingInternalNumber
                // is called for the user before the list is stored. This method does not keep its
                // result.
                if (name == UserProfileDataAdapter.LineKeyListName.ConferenceExecutive)
                {
                    configDataAdapter.GetDefaultOutgoingInternalNumber(userId);
                }

                // Subscribers to UserLineKeys are notified only when the adapter reports that it
                // stored something.
                if (configDataAdapter.PutLineKeyConfiguration(userId, name, lineKeys))
                {
                    ChangeManager.NotifyChanged(SubscriptionType.UserLineKeys, userId, false, false);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("PutLineKeyConfiguration", "Failed with {0}", ex.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// The permission check gets the raw user ID, including 0, and CheckPermissions decides
        /// what that means. The zero is replaced by the caller only afterwards, and there is no
        /// explicit rejection of a caller without a user ID here.
        /// </summary>
        public int GetMaxLineKeyCount(int userId, UserProfileDataAdapter.LineKeyListName name)
        {
            try
            {
                WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetMaxLineKeyCount), false);
                this.CheckPermissions(userId, writeAccessRolesServer);
                userId = userId == 0 ? CalleNex.GetCurrentIpPbxUserID() : userId;

                ClassTrace.TraceInfo(nameof(GetMaxLineKeyCount), "UserID: {0}, Name: {1}", userId, name);

                UserProfileDataAdapter configDataAdapter = new UserProfileDataAdapter();

                return configDataAdapter.GetMaxLineKeyCount(userId, name);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetMaxLineKeyCount", "Failed with {0}", ex.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// A null maxLineKeyCount is passed to the adapter unchanged. Permission checking and zero
        /// resolution work as in GetMaxLineKeyCount.
        /// </summary>
        public void SetMaxLineKeyCount(int userId, UserProfileDataAdapter.LineKeyListName name, int? maxLineKeyCount)
        {
            try
            {
                WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(SetMaxLineKeyCount), false);
                this.CheckPermissions(userId, writeAccessRolesServer);
                userId = userId == 0 ? CalleNex.GetCurrentIpPbxUserID() : userId;

                ClassTrace.TraceInfo(nameof(GetMaxLineKeyCount), "UserID: {0}, Name: {1}, MaxLineKeyCount: {2}", userId, name, maxLineKeyCount);

                UserProfileDataAdapter configDataAdapter = new UserProfileDataAdapter();

                configDataAdapter.SetMaxLineKeyCount(userId, name, maxLineKeyCount);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetMaxLineKeyCount", "Failed with {0}", ex.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        /// <summary>
        /// Reads the current client certificate from database
        /// </summary>
        public bool GetClientCertificate(out string Certificate)
        {
            // Returns only the caller's own certificate: there is no user argument, so accessRoles
            // is the only role check.
            try
            {
                WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetClientCertificate), false);

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                RemoteConnectorDataAdapter remoteConnectorAdapter = new RemoteConnectorDataAdapter();

                bool bOk = false;
                // The out parameter is set before any lookup, so a caller without a user ID
                // receives an empty string together with false.
                Certificate = string.Empty;

                // Get UserID
                int iUserId = CalleNex.GetCurrentIpPbxUserID();

                // With no IpPbx user ID the database is not queried, bOk stays false and the error
                // trace below is written with UID 0.
                if (iUserId != 0)
                    // Retrieve Certificate from DB
                    bOk = remoteConnectorAdapter.GetClientCertificate(iUserId, out Certificate);

                ClassTrace.TraceInfo("GetClientCertificate", "UserID: {0}", iUserId);
                if (!bOk)
                {
                    ClassTrace.TraceError("GetClientCertificate", "Could not get client certificate for UID: {0}!", iUserId);
                }

                return bOk;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetClientCertificate", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }

        }

        /// <summary>
        /// Returns the caller's or another user's XPhone SIP user ID and name together with the
        /// system's default SIP realm.
        /// </summary>
        public TUserSipCredentialsShort GetSipCredentials(int userId)
        {
            // This call runs before the try block, so an exception thrown by it is not converted
            // into a fault below.
            WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetSipCredentials), false);

            try
            {
                ClassTrace.TraceInfo("GetSipCredentials", "(UserID: {0})", userId);

                // There is no separate zero check after this step. A caller without a user ID
                // reaches the accessRoles check with 0 and then the credentials lookup.
                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                if (userId == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                UserDataAdapter userAdapter = new UserDataAdapter();
                // Credentials are looked up for the XPhone device configuration type, with an
                // empty string as the third argument.
                SipCredentials sipCredentials = userAdapter.GetSipCredentials(userId, DeviceConfigType.XPhone, String.Empty);
                DataSetGlobalConfig dsGlobalConfig = new DataSetGlobalConfig();
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
                dmGlobalConfig.fillDataSet(ref dsGlobalConfig);
                // The realm is read from the first GlobalConfig row, so at least one row must
                // exist. Otherwise the indexer throws and the call ends in a fault.
                string sipRealm = dsGlobalConfig.GlobalConfig[0].DefaultSIPRealm;
                if (sipCredentials != null)
                {
                    return new TUserSipCredentialsShort()
                    {
                        UserID = userId,
                        SipRealm = sipRealm,
                        SipUserID = sipCredentials.SIPUserID,
                        SipUserName = sipCredentials.SIPUserName
                    };
                }
                else
                {
                    // When the user has no credentials, every string is empty, including the realm
                    // that was already read.
                    return new TUserSipCredentialsShort()
                    {
                        UserID = userId,
                        SipRealm = String.Empty,
                        SipUserID = String.Empty,
                        SipUserName = String.Empty
                    };
                }

            }
            catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(GetSipCredentials), "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }


        /// <summary>
        /// Returns the keys of a user's named key-value list from UserProfileDataAdapter, after the
        /// same user resolution and role rules as the line key methods.
        /// </summary>
        public ICollection<string> GetAllKeys(int userId, UserProfileDataAdapter.KeyValuePairListName name)
        {
            try
            {
                WebServices.WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, nameof(GetAllKeys), false);

                #region Context checking on UserID

                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }

                if (userId == 0)
                {
                    throw new SSecurityException(SMessageResources.NoValidUserContext);
                }

                if (userId == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                #endregion

                ClassTrace.TraceInfo(nameof(GetAllKeys), "UserID: {0}, Name: {1}", userId, name);
                UserProfileDataAdapter configDataAdapter = new UserProfileDataAdapter();
                return configDataAdapter.GetAllKeys(userId, name);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(GetAllKeys), "Failed with {0}", ex.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
    }
}
