/*
 * Admin web-service operations that send e-mail and apply settings to many users at once. Each
 * public method first records the call with SDiagnostics and checks the caller's role through
 * CalleNex, then turns any exception that escapes into a FaultException<TException>. The bulk
 * methods handle each destination user in its own try block and collect one SingleBulkAdminResult
 * per user in a BulkAdminResult, so one failing user does not stop the rest; errors raised before
 * that loop fault the whole call. ReplaceSpeedDials checks and slices the source user's speed
 * dials once, then hands them to ReplaceUserSpeedDials for each user. SendWelcomeMail gathers the
 * template, subject, product version, tenant domain and remote access endpoints once, then fills
 * per-user macros with the small helpers at the end.
 */
namespace RenviLix.WebServices
{
    using IpPbx.Configuration.Controller.Adapter;
    using IpPbx.Configuration.Model.Entities;
    using IpPbx.Configuration.Model.Info;
    using IpPbx.Configuration.Model.Parameters;
    using IpPbx.Web.Controller;
    using IpPbx.Web.Model;
    using LanvaNex.Datamanager;
    using LanvaNex.Datamanager.ClientUserData;
    using SWConfigDataSharedLib.Enums;
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Globalization;
    using SWConfigDataSharedLib.Tracing;
    using RenviLix.ChangeManagement;
    using RenviLix.ChangeManagement.Detection;
    using RenviLix.Security;
    using RenviLix.Server;
    using RenviLix.Transport;
    using RenviLix.WebServices.Interfaces;
    using RenviLix.WebServices.WCFUtils;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.ServiceModel;
    using System.Text;

    public partial class CAdminFacadeImpl : IAdminFacade
    {
        ///<inheritdoc/>
        public int SendTestEMail(string MailServer, string TestMailSenderAndRecipient, string Username, string Password, int iServerSmtpPort, bool bUseSecureConnection)
        {
            ClassTrace.TraceInfo("SendTestEMail", "()");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SendTestEMail");
                // Checks the caller against the instance's accessRoles. The bulk speed dial and
                // forwarding methods instead demand BuildInRoles.Administrator.
                CalleNex.AssertCallingPrincipalRole(this.accessRoles);

                MailManager.SendTestMail(MailServer, iServerSmtpPort, TestMailSenderAndRecipient, Username, Password, bUseSecureConnection);
                // 0 is the only value ever returned; a failed send reaches the client as a fault,
                // not as a nonzero code.
                return 0;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SendTestEMail", "Failed with: {0}", ex.Message);

                // Only the message is traced; SSoapException.CreateTException wraps the exception
                // so the client receives a typed SOAP fault.
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        ///<inheritdoc/>
        public void SendIpPbxMail(string recipient, string subject, string body, bool isBodyHtml)
        {
            ClassTrace.TraceVerbose("SendIpPbxMail", "Trying to send mail by using the ippbx smtp configuration...");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SendMail");
                CalleNex.AssertCallingPrincipalRole(this.accessRoles);
                // Unlike SendTestEMail, no server, port or credentials are passed in; MailManager
                // supplies them itself.
                MailManager.SendIpPbxMail(recipient, subject, body, isBodyHtml);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SendIpPbxMail", "Failed with: {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Copies speed dial slots startNumber to stopNumber (1-based, inclusive) of the source
        /// user's "default" name key list onto each destination user. The result holds one entry
        /// per destination user, or a single failed entry for the source when it has no list at
        /// all.
        /// </summary>
        public BulkAdminResult ReplaceSpeedDials(int sourceUserId, ICollection<int> destinationUserIds, int startNumber, int stopNumber)
        {
            ClassTrace.TraceVerbose("ReplaceSpeedDials", "Replace Speed Dials from {0} to {1} for {2} users", startNumber, stopNumber, destinationUserIds.Count);
            var result = new BulkAdminResult();
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ReplaceSpeedDials");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator);
                // Copied to a list so the source user can be removed without changing the caller's
                // collection.
                var destinationIdList = destinationUserIds.ToList();
                if (destinationIdList.Contains(sourceUserId))
                {
                    ClassTrace.TraceWarning("ReplaceSpeedDials", "The user whose properties you want to clone is part of the target group. User will be ignored, Speeddials will not be replaced (UserId: {0}).", sourceUserId);
                    // RemoveAll drops every occurrence of the source ID; other IDs that appear
                    // twice stay in the list and are processed twice.
                    destinationIdList.RemoveAll(id => id == sourceUserId);
                }
                // The valid range is 1 <= startNumber <= stopNumber <= 250, so (0, 10), (5, 4) and
                // (1, 251) are all rejected. The thrown SArgumentException reaches the outer catch
                // and becomes a fault before any user is changed.
                if (stopNumber < startNumber || stopNumber > 250 || startNumber <= 0)
                {
                    ClassTrace.TraceError("ReplaceSpeedDials", "Given number range is invalid (Start: {0} / Stop: {1})", startNumber, stopNumber);
                    throw new SArgumentException(SMessageResources.SpeedDialsAreOutOfValidRange, new object[] { startNumber, stopNumber });
                }

                var dm = new DMClientUserData();
                var sourceNameKeyList = dm.GetNameKeyList(sourceUserId, "default");
                // Only a null list stops here. An existing but empty list passes and blanks the
                // whole range on every destination.
                if (sourceNameKeyList == null)
                {
                    ClassTrace.TraceWarning("ReplaceSpeedDials", "Operation not possible --> The selected source user does not have any Speed Dials configured.");
                    // The failed entry carries the source user ID, and no destination user is
                    // touched.
                    result.ResultList.Add(new SingleBulkAdminResult() { Message = "Source User does not have any Speed Dials configured.", Succeeded = false, UserId = sourceUserId });
                    return result;
                }
                // Slot numbers are 0-based while the range is 1-based: start 3 and stop 5 keep
                // NameKeyNumber 2, 3 and 4. ToDictionary throws on a duplicate NameKeyNumber,
                // which ends the whole call as a fault.
                var sourceEntryMap = sourceNameKeyList.NameKeyListEntries.Where(n => n.NameKeyNumber >= startNumber - 1 && n.NameKeyNumber < stopNumber).ToDictionary(n => n.NameKeyNumber);
                ClassTrace.TraceVerbose("ReplaceSpeedDials", "SourceEntryMap contains {0} entries", sourceEntryMap.Count);
                // The source map is built once and read by every destination call; it is never
                // modified there.
                foreach (int userId in destinationIdList)
                {
                    // Per-user try: an exception for one user yields a failed entry for that user
                    // and the loop moves on to the next.
                    try
                    {
                        var destinationResult = ReplaceUserSpeedDials(sourceEntryMap, userId, startNumber, stopNumber);
                        result.ResultList.AddRange(destinationResult.ResultList);
                    }
                    catch (Exception ex)
                    {
                        result.ResultList.Add(new SingleBulkAdminResult() { Message = ex.Message, Succeeded = false, UserId = userId });
                        ClassTrace.TraceError("ReplaceSpeedDials", "Failed for user {0} with error message \"{1}\".", userId, ex.Message);
                        ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ReplaceSpeedDials", "Failed with error message: \"{0}\".", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Applies the source slot map to one user's default name key list and saves it; slots
        /// outside the range are written back as they were loaded. Exceptions propagate to the
        /// per-user catch in ReplaceSpeedDials, while a false return from UpdateNameKeys is
        /// reported here as a failed entry.
        /// </summary>
        private BulkAdminResult ReplaceUserSpeedDials(Dictionary<int, NameKeyListEntry> sourceEntryMap, int destinationUserId, int startNumber, int stopNumber)
        {
            var result = new BulkAdminResult();
            ClassTrace.TraceVerbose("ReplaceUserSpeedDials", "Starting operation for User {0}", destinationUserId);
            var dm = new DMClientUserData();
            // Resize destination user
            int maxNameKeyCount = dm.GetMaxNameKeyCount(destinationUserId, "default");
            // Grows the capacity only when it is below stopNumber, and never to less than 40. For
            // example, max 20 and stop 60 sets 60; max 20 and stop 30 sets 40; max 50 and stop 30
            // leaves it unchanged.
            if(maxNameKeyCount < stopNumber && stopNumber >= 40)
            {
                dm.SetMaxNameKeyCount(destinationUserId, "default", stopNumber);
            }
            else if(maxNameKeyCount < stopNumber)
            {
                dm.SetMaxNameKeyCount(destinationUserId, "default", 40);
            }

            var destinationNameKeyList = dm.GetNameKeyList(destinationUserId, "default");
            // A user without a list starts from an empty map, so only the copied source slots end
            // up saved.
            var destinationEntryMap = destinationNameKeyList == null ? new Dictionary<int, NameKeyListEntry>() : destinationNameKeyList.NameKeyListEntries.ToDictionary(x => x.NameKeyNumber);
            ClassTrace.TraceVerbose("ReplaceUserSpeedDials", "DestinationEntryMap of user {0} contains {1} entries", destinationUserId, destinationEntryMap.Count);
            // Uses the same 0-based window as the source filter in ReplaceSpeedDials; the two must
            // stay aligned or slots are skipped or blanked wrongly.
            for (int i = startNumber - 1; i < stopNumber; i++)
            {
                // Slots that are empty on both sides are skipped, so no blank entries are created.
                if (sourceEntryMap.ContainsKey(i) || destinationEntryMap.ContainsKey(i))
                {
                    if (!sourceEntryMap.ContainsKey(i))
                    {
                        // A slot the source lacks is blanked, not removed: number and label are
                        // cleared, while the entry and its other fields stay and are saved.
                        destinationEntryMap[i].DialNumber = string.Empty;
                        destinationEntryMap[i].Label = string.Empty;
                    }
                    else
                    {
                        if (!destinationEntryMap.ContainsKey(i))
                        {
                            // A new entry carries only its slot number until the copy below fills
                            // it.
                            destinationEntryMap.Add(i, new NameKeyListEntry() { NameKeyNumber = i });
                        }
                        // The field-by-field copy keeps the destination's own entry objects. A
                        // field added to NameKeyListEntry must also be added here, or it is not
                        // cloned.
                        destinationEntryMap[i].Command = sourceEntryMap[i].Command;
                        destinationEntryMap[i].DeleteForDial = sourceEntryMap[i].DeleteForDial;
                        destinationEntryMap[i].DialImmediately = sourceEntryMap[i].DialImmediately;
                        destinationEntryMap[i].DialNumber = sourceEntryMap[i].DialNumber;
                        destinationEntryMap[i].DirectCall = sourceEntryMap[i].DirectCall;
                        destinationEntryMap[i].HotkeyAlt = sourceEntryMap[i].HotkeyAlt;
                        destinationEntryMap[i].HotkeyCtrl = sourceEntryMap[i].HotkeyCtrl;
                        destinationEntryMap[i].HotkeyShift = sourceEntryMap[i].HotkeyShift;
                        destinationEntryMap[i].IpPbxEntityID = sourceEntryMap[i].IpPbxEntityID;
                        destinationEntryMap[i].IpPbxEntityType = sourceEntryMap[i].IpPbxEntityType;
                        destinationEntryMap[i].IpPbxSelectedNumberID = sourceEntryMap[i].IpPbxSelectedNumberID;
                        destinationEntryMap[i].IpPbxSiteID = sourceEntryMap[i].IpPbxSiteID;
                        destinationEntryMap[i].Label = sourceEntryMap[i].Label;
                        destinationEntryMap[i].IpPbxSelectedNumberType = sourceEntryMap[i].IpPbxSelectedNumberType;
                        destinationEntryMap[i].ScanCode = sourceEntryMap[i].ScanCode;
                        // Only Personal is carried over. Any other label or number source on the
                        // source entry becomes Unknown on the destination.
                        destinationEntryMap[i].SelectedLabelSource = sourceEntryMap[i].SelectedLabelSource == NamekeyContactDataSource.Personal ? NamekeyContactDataSource.Personal : NamekeyContactDataSource.Unknown;
                        destinationEntryMap[i].SelectedNumberSource = sourceEntryMap[i].SelectedNumberSource == NamekeyContactDataSource.Personal ? NamekeyContactDataSource.Personal : NamekeyContactDataSource.Unknown;
                    }
                }
            }
            // Every destination entry, inside and outside the range, is passed to UpdateNameKeys
            // in a single write.
            if (dm.UpdateNameKeys(destinationUserId, "default", destinationEntryMap.Values.ToList()))
            {
                result.ResultList.Add(new SingleBulkAdminResult() { Message = string.Empty, Succeeded = true, UserId = destinationUserId });
                // Reload and change notification run only after a successful save, so nothing is
                // announced for data that was not stored.
                BlobManager.EnqueueReloadDefaultNameKeyList(destinationUserId);
                ChangeManager.NotifyChanged(SubscriptionType.UserData, destinationUserId, false, false);
                ClassTrace.TraceVerbose("ReplaceUserSpeedDials", "Succesfully saved speeddials for user with id {0}", destinationUserId);
            }
            else
            {
                result.ResultList.Add(new SingleBulkAdminResult() { Message = "Could not save speed dials", Succeeded = false, UserId = destinationUserId });
                ClassTrace.TraceError("ReplaceUserSpeedDials", "Could not save speed dials for user with id {0}", destinationUserId);
            }
            return result;
        }

        /// <summary>
        /// Writes the given unconditional, busy and no-reply forwarding values into each
        /// destination user's forwarding configuration and reports one result per user.
        /// </summary>
        public BulkAdminResult SetForwardings(ICollection<ForwardingParameters> forwardingParameters, ICollection<int> destinationUserIds)
        {
            ClassTrace.TraceVerbose("SetForwardings", "Set forwardings to {0} users", destinationUserIds.Count);
            var result = new BulkAdminResult();
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetForwardings");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator);
                // One adapter serves every user in the loop.
                var adapter = new MobileClientDataAdapter();

                foreach (int userId in destinationUserIds)
                {
                    try
                    {
                        ClassTrace.TraceVerbose("SetForwardings", "For User {0}", userId);
                        // The stored configuration is read first, so forwarding types not named in
                        // forwardingParameters keep their current values.
                        ForwardingConfiguration fwConfig = adapter.GetForwardingConfiguration(userId);
                        foreach (ForwardingParameters forwarding in forwardingParameters)
                        {
                            Forwarding config = null;
                            // Picks the slot by type and creates it when the user has none yet. A
                            // type outside these three cases leaves config null, and that
                            // parameter is skipped. When the same type is given twice, the later
                            // parameter wins.
                            switch (forwarding.ForwardingType)
                            {
                                case ParamForwardingType.Unconditional:
                                    config = fwConfig.Unconditional;
                                    if (config == null)
                                    {
                                        config = new Forwarding();
                                        fwConfig.Unconditional = config;
                                    }
                                    break;
                                case ParamForwardingType.Busy:
                                    config = fwConfig.Busy;
                                    if (config == null)
                                    {
                                        config = new Forwarding();
                                        fwConfig.Busy = config;
                                    }
                                    break;
                                case ParamForwardingType.NoReply:
                                    config = fwConfig.NoReply;
                                    if (config == null)
                                    {
                                        config = new Forwarding();
                                        fwConfig.NoReply = config;
                                    }
                                    break;
                            }
                            if(config != null)
                            {
                                ClassTrace.TraceVerbose("SetForwardings", "For User {0}: {1}", userId, forwarding.ForwardingType);
                                // All three values replace the stored ones as given; none of them
                                // is merged with what was there.
                                config.Number = forwarding.Number;
                                config.State = forwarding.State;
                                config.Timeout = forwarding.Timeout;
                            }
                        }
                        // One write per user, made after all parameters have been applied.
                        adapter.PutForwardingConfiguration(userId, fwConfig);
                        result.ResultList.Add(new SingleBulkAdminResult() { Message = string.Empty, Succeeded = true, UserId = userId });

                        //Notify the changes for log incalls
                        DMPhoneClient dm = new DMPhoneClient();
                        // After the save, the user is loaded into a phone client data set, and the
                        // forwarding state derived from that row goes to ChangeManager. No
                        // notification is sent unless exactly one row comes back.
                        var dataSet = new DataSetPhoneClient();
                        dm.fillDataSetWithUser(ref dataSet, userId);
                        if (dataSet.Users.Count == 1)
                        {
                            ChangeManager.NotifyForwardingChanged(userId, ForwardingChangeDetection.getForwardingConfig(dataSet.Users[0]), false);
                        }
                    }
                    catch (Exception ex)
                    {
                        result.ResultList.Add(new SingleBulkAdminResult() { Message = ex.Message, Succeeded = false, UserId = userId });
                        ClassTrace.TraceError("SetForwardings", "Failed for user {0} with {1}", userId, ex.Message);
                        ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetForwardings", "Failed with: {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Applies the non-null fields of parameters to each destination user: nine flags become
        /// user profile elements, and two flags go into the call configuration.
        /// </summary>
        public BulkAdminResult SetClientSettings(ClientSettingParameters parameters, ICollection<int> destinationUserIds)
        {
            ClassTrace.TraceVerbose("SetClientSettings", "Set client settings to {0} users", destinationUserIds.Count);
            var result = new BulkAdminResult();
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetClientSettings");
                foreach (int userId in destinationUserIds)
                {
                    // The role is checked only for IDs other than the caller's own, so a caller
                    // that updates only itself needs no role, and an empty list triggers no check.
                    // Every check runs before any user is changed.
                    if (CalleNex.GetCurrentIpPbxUserID() != userId)
                    {
                        CalleNex.AssertCallingPrincipalRole(this.accessRoles);
                    }
                }
                var webAdapter = new MobileClientDataAdapter();
                var userProfileElements = new List<TUserProfileElement>();

                // The profile elements are built once and given to every user. A null field is
                // left out so its stored value stays, and true or false becomes 1 or 0.
                if (parameters.AlwaysOnTop != null)
                {
                    userProfileElements.Add(new TUserProfileElement() { Key = "AlwaysOnTop", ValueInt = parameters.AlwaysOnTop.Value ? 1 : 0 });
                }
                if (parameters.MinimizeToTrayIcon != null)
                {
                    userProfileElements.Add(new TUserProfileElement() { Key = "MinimizeToTrayIcon", ValueInt = parameters.MinimizeToTrayIcon.Value ? 1 : 0 });
                }
                if (parameters.MinimizeWhenInactive != null)
                {
                    userProfileElements.Add(new TUserProfileElement() { Key = "MinimizeWhenInactive", ValueInt = parameters.MinimizeWhenInactive.Value ? 1 : 0 });
                }
                if(parameters.AppSharingEnabled != null)
                {
                    userProfileElements.Add(new TUserProfileElement() { Key = "AppSharingEnabled", ValueInt = parameters.AppSharingEnabled.Value ? 1 : 0 });
                }
                if (parameters.CallNotificationInTray != null)
                {
                    userProfileElements.Add(new TUserProfileElement() { Key = "CallNotificationInTray", ValueInt = parameters.CallNotificationInTray.Value ? 1 : 0 });
                }
                if (parameters.CallNotificationInTrayN != null)
                {
                    userProfileElements.Add(new TUserProfileElement() { Key = "CallNotificationInTrayN", ValueInt = parameters.CallNotificationInTrayN.Value ? 1 : 0 });
                }
                if (parameters.PopUpOnIncomingCall != null)
                {
                    userProfileElements.Add(new TUserProfileElement() { Key = "PopUpOnIncomingCall", ValueInt = parameters.PopUpOnIncomingCall.Value ? 1 : 0 });
                }
                if (parameters.PopUpWhenActive != null)
                {
                    userProfileElements.Add(new TUserProfileElement() { Key = "PopUpWhenActive", ValueInt = parameters.PopUpWhenActive.Value ? 1 : 0 });
                }
                if (parameters.TransferViaHookOn != null)
                {
                    userProfileElements.Add(new TUserProfileElement() { Key = "TransferViaHookOn", ValueInt = parameters.TransferViaHookOn.Value ? 1 : 0 });
                }

                foreach (int userId in destinationUserIds)
                {
                    try
                    {
                        ClassTrace.TraceVerbose("SetClientSettings", "For User {0}", userId);
                        BlobManager.GetBlob(userId);
                        BlobManager.SetUserProfileElements(userId, userProfileElements.ToArray());
                        // The call configuration is read and written only when at least one of its
                        // two fields is given; a field that is not given keeps its stored value.
                        if (parameters.IsSecondCallEnabled != null || parameters.IsOwnNumberSuppressed != null)
                        {
                            CallConfiguration config = webAdapter.GetCallConfiguration(userId);
                            if (parameters.IsSecondCallEnabled != null)
                            {
                                config.IsSecondCallEnabled = parameters.IsSecondCallEnabled.Value;
                            }
                            if (parameters.IsOwnNumberSuppressed != null)
                            {
                                config.IsOwnNumberSuppressed = parameters.IsOwnNumberSuppressed.Value;
                            }
                            webAdapter.PutCallConfiguration(userId, config);
                        }
                        result.ResultList.Add(new SingleBulkAdminResult() { Message = string.Empty, Succeeded = true, UserId = userId });
                        // Notification follows the writes and the user's success entry.
                        ChangeManager.NotifyChanged(SubscriptionType.UserData, userId);
                    }
                    catch (Exception ex)
                    {
                        result.ResultList.Add(new SingleBulkAdminResult() { Message = ex.Message, Succeeded = false, UserId = userId });
                        ClassTrace.TraceError("SetClientSettings", "Failed for user {0} with {1}", userId, ex.Message);
                        ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetClientSettings", "Failed with: {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Reads back the same nine profile flags and two call settings that SetClientSettings
        /// writes.
        /// </summary>
        public ClientSettingParameters GetClientSettings(int userId)
        {
            ClassTrace.TraceVerbose("GetClientSettings", "Get client settings for {0} user", userId);
            ClientSettingParameters result = new ClientSettingParameters();
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetClientSettings");
                // 0 stands for the calling user. For example, a caller whose user ID is 7 and who
                // passes 0 reads user 7, and the role check below is skipped.
                if (userId == 0)
                {
                    userId = CalleNex.GetCurrentIpPbxUserID();
                }
                if (CalleNex.GetCurrentIpPbxUserID() != userId)
                {
                    CalleNex.AssertCallingPrincipalRole(this.accessRoles);
                }
                // Must list the same keys that SetClientSettings writes; a key missing here is
                // never read back.
                string[] keys = new string[] {  "AlwaysOnTop",
                                                "MinimizeToTrayIcon",
                                                "MinimizeWhenInactive",
                                                "AppSharingEnabled",
                                                "CallNotificationInTray",
                                                "CallNotificationInTrayN",
                                                "PopUpOnIncomingCall",
                                                "PopUpWhenActive",
                                                "TransferViaHookOn"
                                              };
                // Read errors are traced but not rethrown. The caller gets whatever was filled in
                // before the failure, and the other fields stay at their defaults.
                try
                {
                    ClassTrace.TraceVerbose("GetClientSettings", "For User {0}", userId);
                    BlobManager.GetBlob(userId);
                    var userProfileElements = BlobManager.GetUserProfileElements(userId, keys);
                    foreach (var element in userProfileElements)
                    {
                        // Only a ValueInt of 1 reads as true; any other stored value gives false.
                        // A key that is not returned leaves its field unset.
                        var enableValue = element.ValueInt == 1;
                        // Keys are compared exactly and case-sensitively.
                        if (element.Key.Equals("AlwaysOnTop"))
                        {
                            result.AlwaysOnTop = enableValue;
                        }
                        if (element.Key.Equals("MinimizeToTrayIcon"))
                        {
                            result.MinimizeToTrayIcon = enableValue;
                        }
                        if (element.Key.Equals("MinimizeWhenInactive"))
                        {
                            result.MinimizeWhenInactive = enableValue;
                        }
                        if (element.Key.Equals("AppSharingEnabled"))
                        {
                            result.AppSharingEnabled = enableValue;
                        }
                        if (element.Key.Equals("CallNotificationInTray"))
                        {
                            result.CallNotificationInTray = enableValue;
                        }
                        if (element.Key.Equals("CallNotificationInTrayN"))
                        {
                            result.CallNotificationInTrayN = enableValue;
                        }
                        if (element.Key.Equals("PopUpOnIncomingCall"))
                        {
                            result.PopUpOnIncomingCall = enableValue;
                        }
                        if (element.Key.Equals("PopUpWhenActive"))
                        {
                            result.PopUpWhenActive = enableValue;
                        }
                        if (element.Key.Equals("TransferViaHookOn"))
                        {
                            result.TransferViaHookOn = enableValue;
                        }
                    }
                    var userCallConfig = new MobileClientDataAdapter().GetCallConfiguration(userId);
                    // A null call configuration leaves both call fields unset.
                    if(userCallConfig != null)
                    {
                        result.IsSecondCallEnabled = userCallConfig.IsSecondCallEnabled;
                        result.IsOwnNumberSuppressed = userCallConfig.IsOwnNumberSuppressed;
                    }
                }
                catch (Exception ex1)
                {
                    ClassTrace.TraceError("GetClientSettings", "Failed for user {0} with {1}", userId, ex1.Message);
                    ClassTrace.TraceExceptionStackTraceOnVerbose(ex1);
                }
                return result;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetClientSettings", "Failed with: {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        ///<inheritdoc/>
        /// <remarks>
        /// The mail is the template file WelcomeMailTemplate.html: its title is the subject and the
        /// macros {UserId}, {Username}, {Upn}, {UserPassword}, {EmailAddress}, {ProductVersion},
        /// {AuthenticationEndpoint} and {ConnectorEndpoint} (the remote access addresses, empty
        /// while remote access is off) are filled for each user. Users without an e-mail address are
        /// skipped.
        /// </remarks>
        public void SendWelcomeMail(int[] userIds)
        {
            ClassTrace.TraceInfo("SendWelcomeMail", "()");

            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SendWelcomeMail");
                CalleNex.AssertCallingPrincipalRole(this.accessRoles);
                // A null or empty array is rejected before any template or server data is read.
                if (userIds == null || userIds.Length == 0)
                {
                    throw new SArgumentException("No user given for the welcome mail.");
                }

                string mailTemplateData = new DMFiles().GetTemplateFileData("WelcomeMailTemplate.html");
                if (mailTemplateData == null)
                {
                    throw new SArgumentException("The welcome mail template (WelcomeMailTemplate.html) is missing.");
                }
                // A lazy match between <title> and </title> that trims the surrounding whitespace,
                // so "<title>  Welcome  </title>" gives "Welcome". Because "." does not match a
                // newline, a title whose own text spans lines fails and aborts the call.
                var titleRegexMatch = System.Text.RegularExpressions.Regex.Match(mailTemplateData, @"<title>\s*(.+?)\s*</title>");
                if (!titleRegexMatch.Success)
                {
                    throw new SArgumentException("Welcome email template does not contain the required title tag.");
                }
                string mailSubject = titleRegexMatch.Groups[1].Value;

                IpPbxSrvRCW.TIpPbxProductInformation3 productInformation = null;
                using (IpPbxSrvRCW.SClPbx oSClPbx = new IpPbxSrvRCW.SClPbx(SWConfigDataSharedLib.Config.Config.IpPbxServerAddress))
                {
                    // The SClPbx object is disposed when the using block ends. A nonzero return or
                    // a null result aborts before any mail is sent.
                    if (oSClPbx.GetProductInformation(ref productInformation) != 0 || productInformation == null)
                    {
                        throw new SArgumentException("Could not determine product version.");
                    }
                }
                // For example, major "13" and minor "5" give "13.05".
                string productVersion = ConstructFullVersionString(productInformation.m_sVersionMajor, productInformation.m_sVersionMinor);

                var globalConfig = new DataSetGlobalConfig();
                new DMGlobalConfig().fillDataSet(ref globalConfig);
                // With no config row or a null TenantDomain the domain is empty, which makes {Upn}
                // empty for every user.
                string tenantDomain = (globalConfig.GlobalConfig.Count == 0 || globalConfig.GlobalConfig[0].IsTenantDomainNull())
                    ? string.Empty : globalConfig.GlobalConfig[0].TenantDomain;

                // A load failure is absorbed inside GetRemoteAccessConfig, so the mails still go
                // out with empty endpoint macros.
                RemoteConnectorConfig remoteAccess = GetRemoteAccessConfig();
                string authenticationEndpoint = string.Empty;
                string connectorEndpoint = string.Empty;
                // Endpoints are filled only while remote access is enabled. Each one is
                // "host:port" and is set independently of the other.
                if (remoteAccess != null && remoteAccess.Enabled)
                {
                    if (remoteAccess.AuthenticationEndpoint != null)
                        authenticationEndpoint = remoteAccess.AuthenticationEndpoint.Host + ":" + remoteAccess.AuthenticationEndpoint.Port;
                    if (remoteAccess.ConnectorEndpoint != null)
                        connectorEndpoint = remoteAccess.ConnectorEndpoint.Host + ":" + remoteAccess.ConnectorEndpoint.Port;
                }

                // One SCrypt instance decrypts the passwords of all users.
                var encryptor = new SWConfigDataSharedLib.Security.SCrypt();
                // There is no per-user catch. An exception ends the call: users earlier in the
                // array have already been mailed, and later ones are not.
                foreach (int userId in userIds)
                {
                    var dataset = new DataSetUser();
                    // Loads this user's row; no subtables are requested.
                    new DMUser().fillDataSet(ref dataset, new LanvaNex.Factories.OrderBy[0], true, false,
                        DMUser.SubtableNames.None, userId, string.Empty, string.Empty, string.Empty,
                        LanvaNex.Factories.SBoolean.NullBoolean, LanvaNex.Factories.SBoolean.NullBoolean,
                        string.Empty, string.Empty);
                    // Unknown users and users with a null or blank address are skipped with a
                    // warning and are not treated as errors.
                    if (dataset.Users.Count == 0 || dataset.Users[0].IsEMailAddrNull() || string.IsNullOrWhiteSpace(dataset.Users[0].EMailAddr))
                    {
                        ClassTrace.TraceWarning("SendWelcomeMail", "User {0} is unknown or has no e-mail address", userId);
                        continue;
                    }
                    DataSetUser.UsersRow user = dataset.Users[0];
                    // {UserPassword} receives the DES-decrypted IpPbxPassword, or an empty string
                    // when none is stored; {Upn} is "name@tenantDomain", or empty when there is no
                    // domain.
                    var macroDictionary = new Dictionary<string, string>
                    {
                        {"{UserId}", user.UserID.ToString()},
                        {"{Username}", user.Name},
                        {"{Upn}", ConstructUserPrincipalName(user.Name, tenantDomain)},
                        {"{UserPassword}", (!user.IsIpPbxPasswordNull()) ? encryptor.DecryptDES(user.IpPbxPassword) : String.Empty},
                        {"{EmailAddress}", user.EMailAddr},
                        {"{ProductVersion}", productVersion},
                        {"{AuthenticationEndpoint}", authenticationEndpoint},
                        {"{ConnectorEndpoint}", connectorEndpoint},
                    };
                    // Each macro replaces every occurrence, case-sensitively, in a fresh copy of
                    // the template; placeholders that are not in the dictionary stay in the mail
                    // as written.
                    string mailBody = mailTemplateData;
                    foreach (var pair in macroDictionary)
                    {
                        mailBody = mailBody.Replace(pair.Key, pair.Value);
                    }
                    // Sent as HTML, with the same subject from the template title for every user.
                    MailManager.SendIpPbxMail(user.EMailAddr, mailSubject, mailBody, true);
                    ClassTrace.TraceInfo("SendWelcomeMail", "Mail sent to user '{0}' ({1})", user.Name, userId);
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SendWelcomeMail", "Failed with: {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the remote connector configuration, or null when loading throws. The error is
        /// traced and written to the event log as a warning instead of being raised, so welcome
        /// mails are not blocked by it.
        /// </summary>
        private RemoteConnectorConfig GetRemoteAccessConfig()
        {
            try
            {
                var dataAdapter = new RemoteConnectorDataAdapter();
                return dataAdapter.GetRemoteConnectorConfig(true);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceException(ex);
                SEventLog.Log(SEventLog.IpPbxService.ConfigDataStore, EventLogEntryType.Warning,
                    EventCategoryConfigDataStore.MessageIDs.UnknownSourceProblem,
                    string.Format("Remote access configuration could not be loaded. Information could not be added to Welcome Mails. Error: {0}", ex.Message));
            }
            return null;
        }

        /// <summary>
        /// Formats "major.minor" with the minor part padded to two digits: ("13", "5") gives
        /// "13.05" and ("13", "12") gives "13.12". Convert.ToInt32 throws FormatException on a
        /// non-numeric minor and turns null into 0.
        /// </summary>
        private string ConstructFullVersionString(string major, string minor)
        {
            var minorInt = Convert.ToInt32(minor);
            var minorString = minorInt.ToString("00");
            var result = new StringBuilder(10);
            result.Append(major);
            result.Append('.');
            result.Append(minorString);
            return result.ToString();
        }

        private string ConstructUserPrincipalName(string username, string domainName)
        {
            if (string.IsNullOrEmpty(domainName))
            {
                return String.Empty;
            }

            var result = new StringBuilder(50);
            result.Append(username);
            result.Append('@');
            result.Append(domainName);

            return result.ToString();
        }
    }
}
