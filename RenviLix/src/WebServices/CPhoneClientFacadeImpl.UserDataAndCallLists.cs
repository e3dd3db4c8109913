/*
 * Exposes phone-client service operations: firmware version lookup with periodic refresh from a
 * remote firmware service, two diagnostic test calls, per-user phone client views, number mappings
 * and numbers, updating a user's settings, listing and deleting redial items, and reading call
 * lists. Most user methods share one pattern: a UserID of 0 becomes the calling principal's IpPbx
 * user id, and the required role depends on whether the target is the caller or another user. Data
 * is loaded into a typed dataset by a data manager and wrapped in a transport enum. Exceptions are
 * traced and rethrown as FaultException<TException> built by SSoapException.CreateTException.
 * Parameterless overloads pass 0 to their Ex variants.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using LanvaNex.Datamanager;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.Server.FisRestClient;
using RenviLix.Server.PhonebookManager;
using RenviLix.Server.SyncManager;
using RenviLix.Transport.InternalNumbers;
using RenviLix.Transport.PhoneClient;
using RenviLix.Transport.PublicNumbers;
using IpPbx.Web.Controller;
using IpPbx.Web.Model;
using RenviLix.Security;
using Timer = System.Timers.Timer;
using LoginDeviceType = LanvaNex.Datamanager.LoginDeviceType;

namespace RenviLix.WebServices
{
    public partial class CPhoneClientFacadeImpl : Interfaces.IPhoneClientFacade
    {
        #region IPhoneClientFacade Members

        /// <summary>
        /// Returns a two-element array of firmware version and URL for the device type, or an empty
        /// array when no record exists or updates are off. The stored record is returned unchanged
        /// unless auto sync is on and more than 23 hours have passed since LastSync. In that case
        /// the remote service is queried and the record is refreshed before returning.
        /// </summary>
        public string[] GetNewestClientInfo(string deviceId)
        {
            ClassTrace.TraceVerbose("GetNewestClientInfo", "Get newest client info for device id " + deviceId);
            try
            {
                /* check if firmware info is in database */
                DcfDataAdapter dataAdapter = new DcfDataAdapter();
                // Matching on device type id ignores case. All records are materialized and the
                // first match wins, so duplicate ids resolve to whichever record the adapter
                // returns first.
                FirmwareDcf firmwareDCF = dataAdapter.GetFirmwareDcfs().ToList()
                    .FirstOrDefault(x => x.DeviceTypeId.Equals(deviceId, StringComparison.InvariantCultureIgnoreCase));

                if (firmwareDCF == null) // nothing to do -> return nothing
                {
                    ClassTrace.TraceInfo("No version info for device with id " + deviceId);
                    // The client reads an empty array, not null, as no update available.
                    return new string[] {};
                }
                if (!firmwareDCF.UpdateEnabled) // Update is disabled -> return nothing
                {
                    ClassTrace.TraceInfo("Update for this device id is disabled");
                    return new string[] {};
                }

                // With auto sync off, the stored values are returned without contacting the remote
                // service and without touching LastSync.
                if (!firmwareDCF.AutoSyncEnabled) // Auto sync is disabled -> return 
                {
                    return new[] {firmwareDCF.FwVersion, firmwareDCF.FwUrl};
                }

                /* Check firmware version to sync an update every 24 hours */
                ClassTrace.TraceVerbose("AutoSync is enabled -> Check for last auto sync");
                // A record that has never been synced gets DateTime.MinValue, so the difference is
                // enormous and the remote lookup always runs the first time. LastSync is written
                // below with UtcNow, so both sides of the subtraction are UTC.
                DateTime lastSync = firmwareDCF.LastSync ?? DateTime.MinValue;
                double difference = (DateTime.UtcNow.Subtract(lastSync)).TotalHours;

                // Example: a last sync 10.5 hours ago gives 10.5, and the stored data is returned.
                // A sync 23.2 hours ago exceeds 23 and triggers the remote call. Exactly 23.0
                // still counts as recent.
                if(difference <= 23) // 0 - 23 hours
                {
                    ClassTrace.TraceVerbose(String.Format("Last sync with Firmware Information Service has been performed ${0} hours before -> Do not sync again.",difference));
                    return new[] { firmwareDCF.FwVersion, firmwareDCF.FwUrl };
                }


                /* 23 hours has passed, run the call */
                string instanceId = Properties.Settings.Default.InstanceId;
                FisRestClient client = new FisRestClient();
                ClassTrace.TraceVerbose("Try to get meta information for version " + instanceId + " from Firmware Information Service");
                // Result blocks this thread until the asynchronous call finishes. An exception
                // inside the task surfaces as an AggregateException and reaches the catch below.
                FisResult result = client.GetFirmwareAsync(instanceId).Result;

                // On a failed call the stored values are still returned and LastSync stays
                // unchanged. Every later request therefore retries the remote call until one
                // succeeds.
                if (result.Result != RenviLix.Server.FisRestClient.Result.Succeeded) // call failed
                {
                    ClassTrace.TraceWarning("Could not get version information from Firmware Information Service: " + result.Message);
                    return new[] { firmwareDCF.FwVersion, firmwareDCF.FwUrl };
                }
                // The remote result lists entries for many device types. The one for this device
                // is picked with the same case-insensitive comparison as the database lookup.
                FisFirmware firmware = result.FisData.FirstOrDefault(x => x.DeviceTypeId.Equals(deviceId, StringComparison.InvariantCultureIgnoreCase));
               
                if (firmware == null) // could not load information from service
                {
                    ClassTrace.TraceWarning("Could not get matching entry from Firmware Information Service");
                    return new[] { firmwareDCF.FwVersion, firmwareDCF.FwUrl };
                }

                // Version and URL must both match exactly, with case, to count as current. A
                // difference in either one rewrites the record.
                if (firmwareDCF.FwVersion.Equals(firmware.FirmwareVersion) && firmwareDCF.FwUrl.Equals(firmware.FirmwareUrl))
                {
                    // everything up-to-date
                    ClassTrace.TraceInfo("Version information is still up to date -> Update timestamp for entry with device id " + deviceId);
                    firmwareDCF.LastSync = DateTime.UtcNow;
                    // Only the timestamp changed, and writing it back restarts the 23-hour window.
                    dataAdapter.AddFirmwareDcf(new[] { firmwareDCF });
                    return new[] { firmwareDCF.FwVersion, firmwareDCF.FwUrl };
                }
                else // update entry
                {
                    ClassTrace.TraceInfo("Version information from Firmware Information Service differs from currently stored version information -> Update database for entry with device id " + deviceId);
                    // Remote values replace the stored ones and the timestamp is reset in the same
                    // write, so the client receives exactly what was just stored.
                    firmwareDCF.FwUrl = firmware.FirmwareUrl;
                    firmwareDCF.FwVersion = firmware.FirmwareVersion;
                    firmwareDCF.LastSync = DateTime.UtcNow;
                    dataAdapter.AddFirmwareDcf(new[] { firmwareDCF });
                    return new[] { firmwareDCF.FwVersion, firmwareDCF.FwUrl };
                }
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("GetNewestClientInfo", "Failed with {0}", e.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(e));
            }
        }

        /// <summary>
        /// Diese Methode ist für SicretAgent-Tests vorgesehen und wird normalerweise nicht genutzt!
        /// </summary>
        /// <param name="iType"></param>
        public void ThrowException(int iType)
        {
            // The try wraps the switch so each deliberately thrown type goes through the same
            // conversion as real failures. A test can then see how each exception type is mapped
            // for the client.
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "ThrowException");

                // Any value other than 1, 2 or 3, including 0 and negatives, reaches default and
                // returns normally. Placing default first does not change which case matches.
                switch (iType)
                {
                    default:
                        return;

                    case 1:
                        // Simulates a failed login, using the invalid-credentials message resource
                        // and an empty third argument.
                        throw new SSecurityAccessException(SSecurityAccessException.AccessErr.InvalidCredentials,
                                                            SMessageResources.Invalid_login_credentials, "");

                    case 2:
                        throw new SSystemCodeException("Hier könnte Ihre Fehlermeldung stehen");

                    case 3:
                        throw new Exception("Hier könnte Ihre Fehlermeldung stehen");
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ThrowException", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Holds the service thread for the whole requested time. Thread.Sleep treats -1 as
        /// infinite and throws ArgumentOutOfRangeException for other negative values, which is then
        /// wrapped like any other failure.
        /// </summary>
        public void Wait(int iMilliSeconds)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "Wait");
                Thread.Sleep(iMilliSeconds);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ThrowException", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the phone client view of one user, where 0 means the caller. Reading your own
        /// view requires accessRoles, and reading another user's requires accessRolesServer.
        /// </summary>
        public TPhoneClientViewEnum GetPhoneClientView(Int32 UserID)
        {

            try
            {

                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetPhoneClientView");
                ClassTrace.TraceInfo("GetPhoneClientView", "({0})", UserID);

                if(UserID == 0)
                {
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                // A 0 after resolution means the caller has no IpPbx user, so there is no one to
                // read for.
                if (UserID == 0)
                {
                    throw new SSecurityException(SWConfigDataSharedLib.Exceptions.SMessageResources.NoValidUserContext);
                }
                
                // The caller's id is fetched again here and compared with the resolved id. Passing
                // your own id explicitly therefore gets the same roles as passing 0.
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);
                }

                var datamanager = new DMPhoneClient();
                var dataset = new DataSetPhoneClient();

                // A negative id passes the role check but skips the fill, so an empty view is
                // returned instead of an error.
                if(UserID > 0)
                {
                    datamanager.fillDataSetWithPhoneClientView(ref dataset, UserID);
                }

                ClassTrace.TraceInfo("GetPhoneClientView", "done");

                var ret = new TPhoneClientViewEnum(dataset);
                // Security-relevant values in the entries are masked before they leave the server.
                // UpdateUserData calls the matching Revert method on entries coming back in.
                StringHide.HideSecureRelevantValues(ret.PhoneClientViewEntries);

                return ret;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPhoneClientView", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }

        }


        /// <summary>
        /// Resolves the user like GetPhoneClientView but asserts roles before checking for 0. With
        /// no user context both ids are 0 and therefore equal, so accessRoles is asserted first,
        /// and the zero id is rejected only if that check passes.
        /// </summary>
        public TUserNumberMappingViewEnum GetNumberMappings(Int32 UserID)
        {

            try
            {

                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetNumberMappings");
                ClassTrace.TraceInfo("GetNumberMappings", "({0})", UserID);

                if (UserID == 0)
                {
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);
                }
                if (UserID == 0)
                {
                    throw new SSecurityException("No valid user context");
                }

                var datamanager = new DMPhoneClient();
                var dataset = new DataSetPhoneClient();

                if(UserID > 0)
                {
                    datamanager.fillDataSetWithNumberMappings(ref dataset, UserID);
                }

                ClassTrace.TraceInfo("GetNumberMappings", "done");

                // No masking step is applied to mapping entries, unlike the phone client view.
                var ret = new TUserNumberMappingViewEnum(dataset);

                return ret;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetNumberMappings", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }

        }

        /// <summary>
        /// Unlike the other user methods, a 0 that remains after resolution is not rejected. It
        /// requires the PhoneUserServerRead role and is passed to the adapter unchanged.
        /// </summary>
        public ICollection<Number> GetNumbers(Int32 userId)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetNumbers");

                if (userId == 0) userId = CalleNex.GetCurrentIpPbxUserID();

                if (userId == 0)
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.PhoneUserServerRead);
                }
                else if (userId == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(accessRolesServer);
                }

                // Traced after role checks, so the log shows the resolved id rather than the raw
                // argument.
                ClassTrace.TraceInfo("GetNumbers", "({0})", userId);

                MobileClientDataAdapter mobileClientAdapter = new MobileClientDataAdapter();
                return mobileClientAdapter.GetNumbers(userId);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetNumbers", "Failed with {0}", ex.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Looks up one internal number together with its public numbers and returns null when
        /// nothing matches.
        /// </summary>
        public Number GetInternalNumber(string internalNumber)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetInternalNumber");
                ClassTrace.TraceInfo("GetInternalNumber", "number: {0})", internalNumber);

                /* get internal number */
                var datamanager = new DMInternalNumbers();
                var dataset = new DataSetInternalNumbers();
                
                // The empty OrderBy array requests no sorting. The PublicNumbers subtable name
                // asks for the linked public numbers, which the projection below reads.
                datamanager.fillDataSetByNumber(ref dataset, new OrderBy[] {}, internalNumber, DMInternalNumbers.SubtableNames.PublicNumbers);

                var internalNumbers = new TInternalNumberEnum(dataset);
                // If the lookup yields several entries, only the first is used.
                var singleNumber = internalNumbers.InternalNumbersEntries.FirstOrDefault();
                if (singleNumber != null)
                {
                    // Owner is always empty here, and public numbers are reduced to their number
                    // strings.
                    return new Number() {
                        InternalNumber = singleNumber.m_Number,
                        Owner = "",
                        PublicNumbers = singleNumber.m_TPublicNumberEnum.PublicNumbersEntries.Select(x => x.m_Number).ToList(),
                    };
                }
                return null;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetInternalNumber", "Failed with {0}", ex.Message);
                ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns a newly constructed TUserEnum without reading data, tracing or checking roles.
        /// </summary>
        public TUserEnum GetUserDataEnum()
        {
            return new TUserEnum();
        }

        /// <summary>
        /// Applies the supplied fields of the entry to the user's row and saves it. Presence
        /// updates are queued when login device type or default forwarding is involved, and a
        /// change log is written. Writing another user's data requires writeAccessRolesServer.
        /// </summary>
        public void UpdateUserData(Int32 UserID, TUserEnum.TUserEntry UserEntryData)
        {
            try
            {

                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "UpdateUserData");
                ClassTrace.TraceInfo("UpdateUserData", "({0})", UserID);

                if(UserID == 0)
                {
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(writeAccessRolesServer);
                }

                // Checked after the role assertion, in the same order as GetNumberMappings.
                if (UserID == 0)
                {
                    throw new SSecurityException("No valid user context");
                }

                // The entry's id is forced to the resolved id. Masked values are restored before
                // the entry is applied to the row.
                UserEntryData.m_UserID = UserID;
                StringHide.RevertSecureRelevantValues(UserEntryData);

                var datamanager = new DMPhoneClient();
                var dataset = new DataSetPhoneClient();

                datamanager.fillDataSetWithUser(ref dataset, UserID);

                // Both a missing user and more than one row for the id are rejected with the same
                // message.
                if (dataset.Users.Rows.Count != 1)
                {
                    throw new SArgumentException(SMessageResources.UserIdNotExist);
                }

                var row = (DataSetPhoneClient.UsersRow)(dataset.Users.Rows[0]);

                bool bPresenceRelevantData = false;

                ClassTrace.TraceVerbose("UpdateUserData", "UserEntryData.m_DefaultFwdNumber_Is_Null: {0}, UserEntryData.m_bDefaultFwd_Is_Null: {1}", UserEntryData.m_DefaultFwdNumber_Is_Null, UserEntryData.m_bDefaultFwd_Is_Null);

                // A login device type counts as presence-relevant only when it differs from the
                // stored one. A forward number or forward flag counts whenever it is supplied,
                // even if unchanged. Example: resending the current DefaultFwdNumber still queues
                // a presence update.
                if (!UserEntryData.m_LoginDeviceType_Is_Null && (UserEntryData.m_LoginDeviceType != dataset.Users[0].LoginDeviceType))
                {
                    bPresenceRelevantData = true;
                }

                if (!UserEntryData.m_DefaultFwdNumber_Is_Null)
                {
                    bPresenceRelevantData = true;
                }

                if (!UserEntryData.m_bDefaultFwd_Is_Null)
                {
                    bPresenceRelevantData = true;
                }

                // The detector is built before ExecuteChanges modifies the row and is asked to
                // detect changes after the save. Reordering these calls changes what the change
                // log compares.
                var changeDetector = new ChangeManagement.Detection.PhoneClientFacadeChangeDetector(row, datamanager.GetUserNameByID(row.UserID));
                UserEntryData.ExecuteChanges(ref row);

                // Assigned after ExecuteChanges, so a supplied bAutoLogin always wins over
                // anything ExecuteChanges set.
                if (!UserEntryData.m_bAutoLogin_Is_Null)
                {
                    row.bAutoLogin = UserEntryData.m_bAutoLogin;
                }

                // Saving happens before any notification, so a failed save ends the method without
                // queuing sync actions or writing the change log.
                datamanager.updateDataSetWithUser(dataset);

                if (bPresenceRelevantData)
                {
                    ClassTrace.TraceInfo("UpdateUserData", "Presence data changed PresenceManager will be informed");
                    SyncManager.EnqueueSendUpdateMessage();
                    PhonebookManager.SetDirty(false);

                    // The action takes values from the saved row, not from the entry. A null flag
                    // becomes false, any flag above 0 becomes true, and a null number becomes an
                    // empty string. Example: a stored bDefaultFwd of 2 is sent as true.
                    SyncManager.AddAction(new SyncManager.UpdateUserDataAction(UserID, (LoginDeviceType)row.LoginDeviceType,
                                                                                        row.IsbDefaultFwdNull() ? false : row.bDefaultFwd > 0,
                                                                                        row.IsDefaultFwdNumberNull() ? string.Empty : row.DefaultFwdNumber));
                }

                // The change log is written on every successful update, whether or not
                // presence-relevant data changed.
                changeDetector.detectChanges(row);
                changeDetector.ChangeLog.WriteChangeLog();

                ClassTrace.TraceInfo("UpdateUserData", "done");
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("UpdateUserData", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
            finally
            {
                // Runs on both success and failure, so the caller's entry object ends up masked
                // again after the revert above.
                StringHide.HideSecureRelevantValues(UserEntryData);
            }
        }

        /// <summary>
        /// Passing 0 targets the calling principal's own redial items.
        /// </summary>
        public TRedialItemEnum GetRedialItems()
        {
            return GetRedialItemsEx(0);
        }

        /// <summary>
        /// Another user's redial items require BuildInRoles.PhoneUserServer rather than the
        /// accessRolesServer set used by the view methods.
        /// </summary>
        public TRedialItemEnum GetRedialItemsEx(Int32 UserID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetRedialItemsEx");
                ClassTrace.TraceInfo("GetRedialItemsEx", "({0})", UserID);

                if (UserID == 0)
                {
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SWConfigDataSharedLib.Exceptions.SMessageResources.NoValidUserContext);
                }

                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.PhoneUserServer);
                }

                var datamanager = new DMUser();
                var dataset = new DataSetUser();

                datamanager.fillDataSetWithRedialItems(ref dataset, UserID);

                return new TRedialItemEnum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetRedialItemsEx", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void DeleteRedialItems()
        {
            DeleteRedialItemsEx(0);
        }

        /// <summary>
        /// Loads all redial items of the user and marks each one deleted, then persists every
        /// deletion with one update call. The diagnostic call and trace run before the try block.
        /// </summary>
        public void DeleteRedialItemsEx(Int32 UserID)
        {

            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "DeleteRedialItemsEx");
            ClassTrace.TraceInfo("DeleteRedialItemsEx", "({0})", UserID);
            try
            {

                if (UserID == 0)
                {
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SWConfigDataSharedLib.Exceptions.SMessageResources.NoValidUserContext);
                }
                
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.PhoneUserServer);
                }

                var datamanager = new DMUser();
                var dataset = new DataSetUser();

                datamanager.fillDataSetWithRedialItems(ref dataset, UserID);

                foreach (DataSetUser.RedialItemsRow row in dataset.RedialItems.Rows)
                {
                    // The change notification reads row.UserID before Delete, because ADO.NET
                    // throws when the current values of a deleted row are read. With no items,
                    // nothing is notified and the update has nothing to write.
                    ChangeManager.NotifyChanged(SubscriptionType.RedialItems, row.UserID, true, false);
                    row.Delete();
                }

                // Deletions are only marked on the rows until this call writes them.
                datamanager.updateDataSetWithRedialItems(ref dataset);

            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteRedialItemsEx", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void DeleteRedialItem(Int32 RedialItemID)
        {
            DeleteRedialItemEx(0, RedialItemID);
        }

        /// <summary>
        /// Loads the redial item by its id alone, then checks that it belongs to the resolved user.
        /// </summary>
        public void DeleteRedialItemEx(Int32 UserID, Int32 RedialItemID)
        {
            try
            {

                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "DeleteRedialItemEx");
                ClassTrace.TraceInfo("DeleteRedialItemEx", "({0})", UserID);

                if (UserID == 0)
                {
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SWConfigDataSharedLib.Exceptions.SMessageResources.NoValidUserContext);
                }
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.PhoneUserServer);
                }

                var datamanager = new DMUser();
                var dataset = new DataSetUser();

                datamanager.fillDataSetWithRedialItem(ref dataset, RedialItemID);

                if (dataset.RedialItems.Rows.Count == 0)
                {
                    throw new SArgumentException(SMessageResources.RedialItemIdNotExist);
                }

                var row = (DataSetUser.RedialItemsRow)(dataset.RedialItems.Rows[0]);
                // An item owned by someone else gets the same does-not-exist error as a missing
                // id, so the two cases look identical to the caller.
                if (row.UserID != UserID)
                {
                    throw new SArgumentException(SMessageResources.RedialItemIdNotExist);
                }
                // Notifies before Delete for the same reason as the bulk delete: UserID cannot be
                // read from a deleted row.
                ChangeManager.NotifyChanged(SubscriptionType.RedialItems, row.UserID, true, false);
                row.Delete();

                datamanager.updateDataSetWithRedialItems(ref dataset);

            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteRedialItemsEx", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the caller's whole call list, not only new calls.
        /// </summary>
        public TUserPhoneCallListEnum GetUserPhoneCallList()
        {
            return GetUserPhoneCallListEx(false);
        }

        public TUserPhoneCallListEnum GetUserPhoneCallListEx(Boolean OnlyNew)
        {
            return GetUserPhoneCallListEx2(0, OnlyNew);
        }

        /// <summary>
        /// Returns the call list of a user, where 0 means the caller. Another user's list requires
        /// BuildInRoles.PhoneUserServer.
        /// </summary>
        public TUserPhoneCallListEnum GetUserPhoneCallListEx2(Int32 UserID, Boolean OnlyNew)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetUserPhoneCallListEx2");
                ClassTrace.TraceInfo("GetUserPhoneCallListEx2", "(UserID:{0},OnlyNew:{1})", UserID, OnlyNew);

                if (UserID == 0)
                {
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }

                if (UserID == 0)
                {
                    throw new SSecurityException(SWConfigDataSharedLib.Exceptions.SMessageResources.NoValidUserContext);
                }
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }
                else
                {
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.PhoneUserServer);
                }

                var datamanager = new DMPhoneCalls();
                var dataset = new DataSetPhoneCalls();

                // Filtering by OnlyNew is done inside the data manager. Unlike the other fill
                // calls, the dataset is passed without ref.
                datamanager.fillDataSetUserPhoneCallList(dataset, UserID, OnlyNew);
                ClassTrace.TraceVerbose("GetUserPhoneCallListEx", "loaded");

                return new TUserPhoneCallListEnum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserPhoneCallListEx2", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }

        }

        /// <summary>
        /// Passing 0 asks about the calling principal's own calls.
        /// </summary>
        public Boolean HasUserNewPhoneCalls()
        {
            return HasUserNewPhoneCallsEx(0);
        }

        #endregion IPhoneClientFacade Members
    }
}
