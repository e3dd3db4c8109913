/*
 * Copies users and their per-user data from a loaded DataSet501 source into the target
 * configuration, working through the LibManager enums and facades. The constructor caches the
 * target's default location, that location's first public access prefix and the default feature
 * and admin profile IDs. updateUsers runs two passes. The first pass creates each source user
 * whose name is not yet present and commits them with one Update. The second pass walks every user
 * in the target collection, matches it back to its source row by name, and writes its phonebook,
 * redial list, call list, callback requests, config data, extensions and MSNs with their public
 * numbers; updateUserSignalRelations then translates source user and group IDs to target IDs by
 * name, so it depends on those names already existing in the target, while removeAllUsers deletes
 * every user the name filter returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;

using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Exceptions;
using ZenmeDor.DataManager._501;
using SWConfigDataClientLib;
using ZenmeDor.DataManager._500;
using ZenmeDor.DatabaseManager;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using SWConfigDataClientLib.Data;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataClientLib.Proxies.Locations;
using SWConfigDataClientLib.Proxies.IppbxServer;
using SWConfigDataClientLib.Proxies.AccessProfiles;
using SWConfigDataClientLib.Proxies.Admin;
using SWConfigDataClientLib.Proxies.Groups;
using SWConfigDataSharedLib.Security;
using SWConfigDataClientLib.Proxies.ComplexDataTypes;

namespace ZenmeDor.Update600
{
    /// <summary>
    /// Holds the source dataset and the target-side defaults that each conversion step below reads;
    /// one instance serves removeAllUsers, updateUsers and updateUserSignalRelations.
    /// </summary>
    class Users
    {
        /// <summary>
        /// Source data in the 501 layout; its Users, GlobalConfig, GatewayLines and Groups tables
        /// are read by this class but never written.
        /// </summary>
        private DataSet501 ds;
        private LibManager m_LibManager;
        /// <summary>
        /// Used only by addPublicPortEntry to find the ports that match a public number.
        /// </summary>
        private IppbxServerFacade serverFacade;
        /// <summary>
        /// Location given to every user created by updateUsers, whatever the source row holds.
        /// </summary>
        private Int32 m_DefaultLocationID;
        /// <summary>
        /// Access profile kept for a new user when its effective CallPermission is none of 0, 1, 2,
        /// 3, 4 or 254.
        /// </summary>
        private Int32 m_DefaultProfileID;
        private UpdateReport m_Report;

        private LocationEntry m_defaultLocation;
        /// <summary>
        /// Number of the default location's first public access prefix. An extension with exactly
        /// this number gets no internal number of its own; it only adds extra public numbers to the
        /// user's other extensions.
        /// </summary>
        private String m_firstPAP;

        /// <summary>
        /// Read from the global config in the constructor and set on every newly created user,
        /// together with DefaultAdminProfileID.
        /// </summary>
        private Int32 DefaultFeatureProfileID;
        private Int32 DefaultAdminProfileID;

        /// <summary>
        /// Reads the default location, its first prefix and the global default profiles once, so
        /// the loops below don't query them per user. Both [0] indexes need at least one default
        /// location and at least one prefix on it, otherwise construction throws.
        /// </summary>
        public Users(LibManager libManager, DataSet501 ds, Int32 DefaultLocationID, Int32 DefaultProfileID, UpdateReport Report)
        {
            this.m_LibManager = libManager;
            this.ds = ds;
            this.m_DefaultLocationID = DefaultLocationID;
            this.m_DefaultProfileID = DefaultProfileID;
            this.m_Report = Report;

            serverFacade = m_LibManager.GetIppbxServerFacade();

            LocationEnum locationEnum = libManager.GetLocationEnum();
            locationEnum.ExecuteFilterDefaultLocation();
            this.m_defaultLocation = locationEnum.PrimaryCollection[0];

            //A user which is assigned to another pap is no longer in via the site its assigned to reachable and internally its looses its site
            //=> reject those numbers and users are only in via default pap reachable
            this.m_firstPAP = m_defaultLocation.PublicAccessPrefixEntryCollection[0].Prefix;

            GlobalConfigItems globalConfigItems = libManager.GetGlobalConfigItems();
            this.DefaultAdminProfileID = globalConfigItems.DefaultAdminProfileID;
            this.DefaultFeatureProfileID = globalConfigItems.DefaultFeatureProfileID;
        }

        /// <summary>
        /// Loads users with the "%" name pattern, removes them from the local collection and
        /// commits the removals with a single Update.
        /// </summary>
        public void removeAllUsers()
        {
            UserEnum userEnum = m_LibManager.GetUserEnum();
            userEnum.ExecuteNameFilter("%", new OrderByList());
            while (userEnum.PrimaryCollection.Count > 0)
            {
                // Always removing index 0 empties the list without the index shifting that a
                // forward indexed loop would run into.
                userEnum.PrimaryCollection.RemoveAt(0);
            }
            userEnum.Update();
        }

        /// <summary>
        /// The ref parameter is read and may be rewritten: if it holds the first prefix, it is
        /// replaced by the internal number of the first extension that receives a public number
        /// built from that prefix, and the caller sees the new value after return.
        /// </summary>
        public void updateUsers(ref String m_NonDeliverableNumber)
        {
            try
            {
                // The country and area codes of exactly one GlobalConfig row begin every public
                // number built below, so zero or several rows abort the import before this method
                // writes anything.
                if (1 != ds.GlobalConfig.Rows.Count)
                {
                    throw new SSystemException("Source database has none or more than one entries in GlobalConfig");
                }
                DataSet501.GlobalConfigRow srcGlobalConfigRow = (DataSet501.GlobalConfigRow)ds.GlobalConfig.Rows[0];

                UserEnum userEnum = m_LibManager.GetUserEnum();
                // Existing target users are loaded first so that a source user whose name is
                // already present is skipped rather than created twice.
                userEnum.ExecuteNameFilter("%", new OrderByList());

                InternalNumberEnum internalNumberEnum = m_LibManager.GetInternalNumberEnum();
                internalNumberEnum.ExecuteFilter(new OrderByList());

                AccessProfileEnum accessProfileEnum = m_LibManager.GetAccessProfileEnum();
                // All access profiles are loaded so the call permission can be mapped to a profile
                // by its localized name.
                accessProfileEnum.ExecuteAllFilter(new OrderByList());

                foreach (DataSet501.UsersRow usersRow in ds.Users.Rows)
                {
                    /* skip users whose name already exists */
                    try
                    {
                        // A found name keeps the existing user unchanged; the empty catch treats
                        // any exception from this lookup as "name not present" and goes on to
                        // create the user.
                        userEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(usersRow.Name);
                        //user exists
                        Trace.WriteLine(String.Format("An user with name {0} already exists.", usersRow.Name));
                        continue;
                    }
                    catch
                    {
                    }

                    UserEntry newUser = new UserEntry();
                    Trace.TraceInformation(String.Format("Updating User {0}", usersRow.Name));

                    newUser.Name = usersRow.Name;
                    newUser.Locked = usersRow.Locked;
                    newUser.AutoLogin = usersRow.AutoLogin;
                    newUser.H323LoginAllowed = usersRow.H323LoginAllowed;
                    // The source flag is boolean while the target field is numeric: true becomes
                    // 1, false becomes 0.
                    if (usersRow.NewVoicemail == true)
                        newUser.NewVoicemail = 1;
                    else
                        newUser.NewVoicemail = 0;
                    newUser.FaxType = (FaxType)usersRow.FaxType;
                    newUser.CodecG711 = usersRow.CodecG711;
                    newUser.CodecG729 = usersRow.CodecG729;
                    newUser.CodecT38 = usersRow.CodecT38;
                    newUser.ConferenceUser = usersRow.ConferenceUser;
                    newUser.SIPLoginAllowed = usersRow.SIPLoginAllowed;
                    newUser.SIPAuthMode = (SIPAuthMode)usersRow.SIPAuthMode;
                    newUser.LoginDeviceType = (LoginDeviceType)usersRow.LoginDeviceType;
                    // These four values don't come from the source row: Windows login is always
                    // allowed and the feature, admin and access profiles start at the target
                    // defaults; ProfileID may be replaced below.
                    newUser.WindowsLoginAllowed = true;
                    newUser.FeatureProfileID = DefaultFeatureProfileID;
                    newUser.AdminProfileID = DefaultAdminProfileID;
                    newUser.ProfileID = m_DefaultProfileID;

                    /* Set the Call Permission */
                    Int32 CallPermission = usersRow.CallPermission;
                    // The effective permission is the larger of the user's and the group's value;
                    // a null group value leaves the user's own. Example: CallPermission 2 with
                    // GroupCallPermission 3 gives 3.
                    if (!usersRow.IsGroupCallPermissionNull() && usersRow.GroupCallPermission > CallPermission)
                    {
                        CallPermission = usersRow.GroupCallPermission;
                    }
                    // Mapping of the effective value: 4 unrestricted, 0 and 254 internal, 1
                    // international, 2 national, 3 local, each found by localized profile name;
                    // any other value keeps m_DefaultProfileID. Example: the 3 from above selects
                    // the local profile.
                    if (CallPermission == 4)
                    {
                        // A failing profile lookup in these branches is not caught inside the user
                        // loop.
                        newUser.ProfileID = accessProfileEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(SResourceManager.Localize(SStringResources.PROFILE_UNRESTRICTED)).ProfileID;
                    }
                    if (CallPermission == 0)
                    {
                        newUser.ProfileID = accessProfileEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(SResourceManager.Localize(SStringResources.PROFILE_INTERNAL)).ProfileID;
                    }
                    if (CallPermission == 254)
                    {
                        newUser.ProfileID = accessProfileEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(SResourceManager.Localize(SStringResources.PROFILE_INTERNAL)).ProfileID;
                    }
                    if (CallPermission == 1)
                    {
                        newUser.ProfileID = accessProfileEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(SResourceManager.Localize(SStringResources.PROFILE_INTERNATIONAL)).ProfileID;
                    }
                    if (CallPermission == 2)
                    {
                        newUser.ProfileID = accessProfileEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(SResourceManager.Localize(SStringResources.PROFILE_NATIONAL)).ProfileID;
                    }
                    if (CallPermission == 3)
                    {
                        newUser.ProfileID = accessProfileEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(SResourceManager.Localize(SStringResources.PROFILE_LOCAL)).ProfileID;
                    }

                    /* Set default location */
                    newUser.LocationID = m_DefaultLocationID;

                    // Each optional column is copied with its null state: a null source value sets
                    // the target field to null explicitly instead of leaving the new entry's
                    // initial value.
                    if (usersRow.IsACDEnabledNull()) newUser.SetACDEnabledNull(); else newUser.ACDEnabled = usersRow.ACDEnabled;
                    if (usersRow.IsAutoLoginEndpointNull()) newUser.SetAutoLoginEndpointNull(); else newUser.AutoLoginEndpoint = usersRow.AutoLoginEndpoint;
                    if (usersRow.IsAutoLoginPhoneNull()) newUser.SetAutoLoginPhoneNull(); else newUser.AutoLoginPhone = usersRow.AutoLoginPhone;
                    if (usersRow.IsCommentNull()) newUser.SetCommentNull(); else newUser.Comment = usersRow.Comment;
                    if (usersRow.IsCurrentUserSituationNull()) newUser.SetCurrentUserSituationNull(); else newUser.CurrentUserSituation = usersRow.CurrentUserSituation;
                    if (usersRow.IsDefaultFwdNull()) newUser.SetDefaultFwdNull(); else newUser.DefaultFwd = usersRow.DefaultFwd;
                    if (usersRow.IsDefaultFwdNumNull()) newUser.SetDefaultFwdNumNull(); else newUser.DefaultFwdNum = usersRow.DefaultFwdNum;
                    if (usersRow.IsDelPhoneCallListOnExitNull()) newUser.SetDelPhoneCallListOnExitNull(); else newUser.DelPhoneCallListOnExit = usersRow.DelPhoneCallListOnExit;
                    if (usersRow.IsDelPhoneCBListOnExitNull()) newUser.SetDelPhoneCBListOnExitNull(); else newUser.DelPhoneCBListOnExit = usersRow.DelPhoneCBListOnExit;
                    if (usersRow.IsDelRedialListOnExitNull()) newUser.SetDelRedialListOnExitNull(); else newUser.DelRedialListOnExit = usersRow.DelRedialListOnExit;
                    if (usersRow.IsDisableLCRForNextCallNull()) newUser.SetDisableLCRForNextCallNull(); else newUser.DisableLCRForNextCall = usersRow.DisableLCRForNextCall;
                    if (usersRow.IsEMailAddrNull()) newUser.SetEMailAddrNull(); else newUser.EMailAddr = usersRow.EMailAddr;
                    if (usersRow.IsEnablePhoneCallListNull()) newUser.SetEnablePhoneCallListNull(); else newUser.EnablePhoneCallList = usersRow.EnablePhoneCallList;
                    if (usersRow.IsExchangeMailboxIDNull()) newUser.SetExchangeMailboxIDNull(); else newUser.ExchangeMailboxID = usersRow.ExchangeMailboxID;
                    if (usersRow.IsExchangeMailboxNull()) newUser.SetExchangeMailboxNull(); else newUser.ExchangeMailbox = usersRow.ExchangeMailbox;
                    if (usersRow.IsFwdOnBusyNull()) newUser.SetFwdOnBusyNull(); else newUser.FwdOnBusy = usersRow.FwdOnBusy;
                    if (usersRow.IsFwdOnBusyNumberNull()) newUser.SetFwdOnBusyNumberNull(); else newUser.FwdOnBusyNumber = usersRow.FwdOnBusyNumber;
                    if (usersRow.IsFwdOnNoAnswerNull()) newUser.SetFwdOnNoAnswerNull(); else newUser.FwdOnNoAnswer = usersRow.FwdOnNoAnswer;
                    if (usersRow.IsFwdOnNoAnswerNumberNull()) newUser.SetFwdOnNoAnswerNumberNull(); else newUser.FwdOnNoAnswerNumber = usersRow.FwdOnNoAnswerNumber;
                    if (usersRow.IsFwdOnNoAnswerTimeoutNull()) newUser.SetFwdOnNoAnswerTimeoutNull(); else newUser.FwdOnNoAnswerTimeout = usersRow.FwdOnNoAnswerTimeout;
                    if (usersRow.IsFwdSecCallNull()) newUser.SetFwdSecCallNull(); else newUser.FwdSecCall = usersRow.FwdSecCall;
                    if (usersRow.IsH323AliasNull()) newUser.SetH323AliasNull(); else newUser.H323Alias = usersRow.H323Alias;
                    if (usersRow.IsObleRoPinNull()) newUser.SetObleRoPinNull(); else newUser.ObleRoPin = usersRow.ObleRoPin;
                    // Timestamps are wrapped in SDateTime and assigned through the Local-suffixed
                    // properties.
                    if (usersRow.IsLastFailedPINAuthNull()) newUser.SetLastFailedPINAuthNull(); else newUser.LastFailedPINAuthLocal = new SDateTime( usersRow.LastFailedPINAuth );
                    if (usersRow.IsLoginTimeNull()) newUser.SetLoginTimeNull(); else newUser.LoginTimeLocal = new SDateTime(usersRow.LoginTime);
                    if (usersRow.IsMaxPhoneCallListLenNull()) newUser.SetMaxPhoneCallListLenNull(); else newUser.MaxPhoneCallListLen = usersRow.MaxPhoneCallListLen;
                    if (usersRow.IsMaxRedialListLenNull()) newUser.SetMaxRedialListLenNull(); else newUser.MaxRedialListLen = usersRow.MaxRedialListLen;
                    if (usersRow.IsMaxVoiceMailRecLenNull()) newUser.SetMaxVoiceMailRecLenNull(); else newUser.MaxVoiceMailRecLen = usersRow.MaxVoiceMailRecLen;
                    if (usersRow.IsNumFailedPINAuthNull()) newUser.SetNumFailedPINAuthNull(); else newUser.NumFailedPINAuth = usersRow.NumFailedPINAuth;
                    // RecordingCodec, like FaxType, SIPAuthMode and LoginDeviceType above, is cast
                    // straight from the source integer to the target enum, so the numeric values
                    // must agree between both layouts.
                    if (usersRow.IsRecordingCodecNull()) newUser.SetRecordingCodecNull(); else newUser.RecordingCodec = (RecordingCodec)usersRow.RecordingCodec;
                    if (usersRow.IsRedialImmediatelyNull()) newUser.SetRedialImmediatelyNull(); else newUser.RedialImmediately = usersRow.RedialImmediately;
                    // ScriptPath differs from its neighbours: a null source value leaves the field
                    // untouched instead of nulling it, and a present value goes through
                    // SetScriptPathForUpdate.
                    if (!usersRow.IsScriptPathNull())
                    {
                        newUser.SetScriptPathForUpdate(usersRow.ScriptPath);
                    }
                    if (usersRow.IsSecondCallEnabledNull()) newUser.SetSecondCallEnabledNull(); else newUser.SecondCallEnabled = usersRow.SecondCallEnabled;
                    if (usersRow.IsShortNameNull()) newUser.SetShortNameNull(); else newUser.ShortName = usersRow.ShortName;
                    // The source keeps the SIP password as an encrypted hex string; it is
                    // decrypted and handed to SIPPasswordDecrypted.
                    if (usersRow.IsSIPPasswordNull()) newUser.SetSIPPasswordNull(); else newUser.SIPPasswordDecrypted = SCrypt.DecryptFromHex(usersRow.SIPPassword);
                    if (usersRow.IsSIPUserIDNull()) newUser.SetSIPUserIDNull(); else newUser.SIPUserID = usersRow.SIPUserID;
                    if (usersRow.IsSIPUserNameNull()) newUser.SetSIPUserNameNull(); else newUser.SIPUserName = usersRow.SIPUserName;
                    if (usersRow.IsSuppressOwnNumberNull()) newUser.SetSuppressOwnNumberNull(); else newUser.SuppressOwnNumber = usersRow.SuppressOwnNumber;
                    if (usersRow.IsVoiceMailFileNull()) newUser.SetVoiceMailFileNull(); else newUser.VoiceMailFile = usersRow.VoiceMailFile;

                    // A failure while adding one Windows account is logged, reported as a warning
                    // and skipped; the user is still created with its remaining accounts.
                    foreach (DataSet501.UserNTAccountsRow userNTAccountsRow in usersRow.GetUserNTAccountsRows())
                    {
                        try
                        {
                            UserNTAccountEntry newUserNTAccount = new UserNTAccountEntry();
                            newUserNTAccount.NTAccount = userNTAccountsRow.NTAccount;

                            newUser.UserNTAccountEntryCollection.Add(newUserNTAccount);
                        }
                        catch (Exception ex)
                        {
                            String msg = String.Format("User: {0}: NTAccount {1} canot be assigned or is already assigned.", usersRow.Name, userNTAccountsRow.NTAccount);
                            Trace.TraceWarning(msg);
                            Trace.TraceWarning(ex.GetType().Name + ": " + ex.Message);
                            m_Report.AddMessage(ReportEntryType.Warning, msg);
                        }
                    }

                    // New users only join the local collection here; nothing is committed until
                    // the Update after the loop.
                    userEnum.PrimaryCollection.Add(newUser);
                }
                // One Update commits all new users; the second pass then reads u.UserID from this
                // same collection and stamps it on every row it writes.
                userEnum.Update();

                /* Second fill in all conversation tables */
                foreach (UserEntry u in userEnum.PrimaryCollection)
                {
                    /* MSNs are being converted and written to the database later */

                    if (0 == (LoginDeviceType.IppbxUser & u.LoginDeviceType))
                    {
                        // Only users whose LoginDeviceType lacks the IppbxUser flag get here. The
                        // pass covers every user in the collection, including ones that existed
                        // before the import, and each must match exactly one source row by name or
                        // GetUserRowByName throws and ends the method.
                        DataSet501.UsersRow usersRow = GetUserRowByName(u.Name);

                        /* PhoneBook */
                        PhoneBookEntryCollection ptrPhoneBookEntryCollection = u.GetPhoneBook("");
                        // Source entries are appended to the user's current phonebook collection
                        // and written back with one SetPhoneBook call; imported entries are never
                        // hidden.
                        foreach (DataSet501.PhoneBookRow phoneBookRow in usersRow.GetPhoneBookRows())
                        {
                            PhoneBookEntry newPhoneBookEntry = new PhoneBookEntry();

                            if (phoneBookRow.IsNameNull()) newPhoneBookEntry.SetNameNull(); else newPhoneBookEntry.Name = phoneBookRow.Name;
                            if (phoneBookRow.IsNumberNull()) newPhoneBookEntry.SetNumberNull(); else newPhoneBookEntry.Number = phoneBookRow.Number;
                            if (phoneBookRow.IsSearchNumberNull()) newPhoneBookEntry.SetSearchNumberNull(); else newPhoneBookEntry.SearchNumber = phoneBookRow.SearchNumber;
                            newPhoneBookEntry.UserID = u.UserID;
                            newPhoneBookEntry.Hide = false;
                            ptrPhoneBookEntryCollection.Add(newPhoneBookEntry);
                        }
                        try
                        {
                            // A failed write loses this user's whole phonebook import, is reported
                            // as an error, and the method moves on to the redial list.
                            u.SetPhoneBook(ptrPhoneBookEntryCollection);
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError("PhoneBook: " + ex.Message);
                            m_Report.AddMessage(ReportEntryType.Error, String.Format("Writing phonebook of user {0} failed.", u.Name));
                        }

                        /* Redial List */
                        foreach (DataSet501.RedialItemsRow redialItemsRow in usersRow.GetRedialItemsRows())
                        {
                            // Redial items are added one at a time, so a failing item is reported
                            // and the rest are still tried. DateTime has no null check and is
                            // treated as required.
                            RedialItemEntry newRedialItemEntry = new RedialItemEntry();

                            if (redialItemsRow.IsNameNull()) newRedialItemEntry.SetNameNull(); else newRedialItemEntry.Name = redialItemsRow.Name;
                            if (redialItemsRow.IsNumberNull()) newRedialItemEntry.SetNumberNull(); else newRedialItemEntry.Number = redialItemsRow.Number;
                            newRedialItemEntry.DateTimeLocal = new SDateTime(redialItemsRow.DateTime);
                            newRedialItemEntry.UserID = u.UserID;

                            try
                            {
                                u.AddRedialItem(newRedialItemEntry);
                            }
                            catch (Exception ex)
                            {
                                Trace.TraceError("AddRedialItemFailed: " + ex.Message);
                                m_Report.AddMessage(ReportEntryType.Error, String.Format("Adding RedialListItem to user {0} failed.", u.Name));
                            }
                        }

                        /* PhoneCalls */

                        DataSetPhoneCalls phoneCallsTable = new DataSetPhoneCalls();
                        // Calls are gathered in an in-memory DataSetPhoneCalls for this user and
                        // written together after the loop.
                        foreach (DataSet501.PhoneCallsRow phoneCallsRow in usersRow.GetPhoneCallsRows())
                        {
                            DataSetPhoneCalls.UserPhoneCallsRow newUserPhoneCallsRow = phoneCallsTable.UserPhoneCalls.NewUserPhoneCallsRow();

                            if (!phoneCallsRow.IsDialedNameNull()) newUserPhoneCallsRow.CalledName = phoneCallsRow.DialedName; else newUserPhoneCallsRow.SetCalledNameNull();
                            if (!phoneCallsRow.IsDialedNumberNull()) newUserPhoneCallsRow.CalledNumber = phoneCallsRow.DialedNumber; else newUserPhoneCallsRow.SetCalledNumberNull();
                            if (!phoneCallsRow.IsNameNull()) newUserPhoneCallsRow.CallingName = phoneCallsRow.Name; else newUserPhoneCallsRow.SetCallingNameNull();
                            if (!phoneCallsRow.IsNumberNull()) newUserPhoneCallsRow.CallingNumber = phoneCallsRow.Number; else newUserPhoneCallsRow.SetCallingNumberNull();
                            // Call times are converted to UTC, unlike the redial and login times
                            // above.
                            newUserPhoneCallsRow.DateTime = phoneCallsRow.DateTime.ToUniversalTime();
                            newUserPhoneCallsRow.IpPbxPhoneCallID = phoneCallsRow.PhoneCallID;
                            newUserPhoneCallsRow.State = phoneCallsRow.State;
                            newUserPhoneCallsRow.UserID = u.UserID;
                            newUserPhoneCallsRow.Viewed = false;

                            phoneCallsTable.UserPhoneCalls.AddUserPhoneCallsRow(newUserPhoneCallsRow);

                            // A callback request row is added only for a call that has a requester
                            // and is not marked deleted; the call row itself is added either way.
                            if (!phoneCallsRow.IsCallbackRequesterIDNull() && !phoneCallsRow.Deleted)
                            {
                                DataSetPhoneCalls.UserPhoneCallbackRequestsRow newUserPhoneCallbackRequestsRow = phoneCallsTable.UserPhoneCallbackRequests.NewUserPhoneCallbackRequestsRow();
                                if (!phoneCallsRow.IsDialedNameNull()) newUserPhoneCallbackRequestsRow.CalledName = phoneCallsRow.DialedName;
                                if (!phoneCallsRow.IsDialedNumberNull()) newUserPhoneCallbackRequestsRow.CalledNumber = phoneCallsRow.DialedNumber;
                                //2008-11-28: the called User is the user himself
                                newUserPhoneCallbackRequestsRow.CalledUserID = u.UserID;
                                newUserPhoneCallbackRequestsRow.DateTime = phoneCallsRow.DateTime.ToUniversalTime();
                                newUserPhoneCallbackRequestsRow.IpPbxPhoneCallID = phoneCallsRow.PhoneCallID;
                                newUserPhoneCallbackRequestsRow.State = phoneCallsRow.CallbackState;
                                try
                                {
                                    //2008-12-01: the requester is identified by name
                                    newUserPhoneCallbackRequestsRow.UserID = userEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(GetUserRowByID(phoneCallsRow.CallbackRequesterID).Name).UserID;
                                    phoneCallsTable.UserPhoneCallbackRequests.AddUserPhoneCallbackRequestsRow(newUserPhoneCallbackRequestsRow);
                                }
                                catch
                                {
                                    m_Report.AddMessage(ReportEntryType.Warning, "Callback not converted because of unknown UserID: " + phoneCallsRow.CallbackRequesterID);
                                }
                            }
                        }

                        try
                        {
                            // Callback rows are only created next to call rows, so an empty call
                            // table means nothing to write and no DMPhoneCalls is created.
                            if (phoneCallsTable.UserPhoneCalls.Rows.Count > 0)
                            {
                                DMPhoneCalls dm = new DMPhoneCalls();
                                dm.updateDataSet(phoneCallsTable);
                            }
                        }
                        catch (Exception ex)
                        {
                            Trace.TraceError("AddPhoneCalls: " + ex.Message);
                            m_Report.AddMessage(ReportEntryType.Error, String.Format("Adding calls to phonecall list of user {0} failed.", u.Name));
                        }

                        /* Config Data */
                        foreach (DataSet501.UserDataRow userDataRow in usersRow.GetUserDataRows())
                        {
                            // Each non-null config data row is passed to SetUserConfigData in
                            // source row order.
                            if (!userDataRow.IsConfigDataNull())
                            {
                                u.SetUserConfigData(userDataRow.ConfigData);
                            }
                        }

                        //clean internal numbers
                        internalNumberEnum.Clear();

                        /* Extensions */
                        foreach (DataSet501.UserExtensionsRow userExtensionsRow in usersRow.GetUserExtensionsRows())
                        {
                            // The enum is cleared before and after each extension with exactly one
                            // entry added in between, so each Update call works with a single new
                            // entry. An extension equal to m_firstPAP is skipped here and only
                            // feeds the prefix handling further down.
                            if (!userExtensionsRow.Number.Equals(m_firstPAP))
                            {
                                InternalNumberEntry entry = new InternalNumberEntry();
                                entry.Number = userExtensionsRow.Number;
                                entry.Hide = userExtensionsRow.Hide;
                                entry.UserID = u.UserID;
                                // One public number per gateway line that has a subscriber number,
                                // built as "+" + CountryCode + AreaCode + SubscriberNum +
                                // extension. Example: codes 1 and 2, subscriber 3 and extension 45
                                // give "+12345".
                                foreach (DataSet501.GatewayLinesRow gatewayLinesRow in ds.GatewayLines.Rows)
                                {
                                    if (!gatewayLinesRow.IsSubscriberNumNull())
                                    {
                                        // Skips a gateway line whose number for this extension is
                                        // already on the entry, so two lines with the same
                                        // subscriber number add it only once; the skip also
                                        // bypasses the prefix handling for that line.
                                        if (entry.PublicNumberEntryCollection.ContainsEntryInLocalCollectionByNumber("+" + srcGlobalConfigRow.CountryCode + srcGlobalConfigRow.AreaCode + gatewayLinesRow.SubscriberNum + userExtensionsRow.Number))
                                        {
                                            continue;
                                        }
                                    }
                                    foreach (DataSet501.UserExtensionsRow userExtensionsRowPAP in usersRow.GetUserExtensionsRows())
                                    {

                                        // For each gateway line, a user extension equal to the
                                        // first prefix adds an extra public number built from the
                                        // prefix instead of this extension, so the prefix number
                                        // is reached through this internal number.
                                        if (userExtensionsRowPAP.Number.Equals(m_firstPAP) && !gatewayLinesRow.IsSubscriberNumNull())
                                        {

                                            // The replacement happens at most once: afterwards the
                                            // value holds an extension number, which the check at
                                            // the top of this loop keeps from ever equalling the
                                            // prefix.
                                            if (m_NonDeliverableNumber.Equals(m_firstPAP))
                                                m_NonDeliverableNumber = entry.Number;

                                            PublicNumberEntry publicNumberEntryPAP = new PublicNumberEntry(); //For Private Networks
                                            publicNumberEntryPAP.Number = "+" + srcGlobalConfigRow.CountryCode + srcGlobalConfigRow.AreaCode + gatewayLinesRow.SubscriberNum + userExtensionsRowPAP.Number;
                                            publicNumberEntryPAP.Hide = userExtensionsRowPAP.Hide;
                                            // Ports are linked before the public number joins the
                                            // entry; every public number in this method follows
                                            // the same order.
                                            addPublicPortEntry(publicNumberEntryPAP);
                                            entry.PublicNumberEntryCollection.Add(publicNumberEntryPAP);
                                            Trace.WriteLine("Assign Operator Number :" + publicNumberEntryPAP.Number);
                                            Trace.Flush();
                                        }
                                    }

                                    if (!gatewayLinesRow.IsSubscriberNumNull())
                                    {
                                        PublicNumberEntry publicNumberEntry = new PublicNumberEntry();
                                        publicNumberEntry.Number = "+" + srcGlobalConfigRow.CountryCode + srcGlobalConfigRow.AreaCode + gatewayLinesRow.SubscriberNum + userExtensionsRow.Number;
                                        publicNumberEntry.Hide = userExtensionsRow.Hide;
                                        addPublicPortEntry(publicNumberEntry);
                                        entry.PublicNumberEntryCollection.Add(publicNumberEntry);
                                        Trace.WriteLine("Import Number :" + publicNumberEntry.Number);
                                        Trace.Flush();
                                    }
                                }
                                // Each extension is committed by its own Update, so a failure is
                                // reported for that extension alone and the rest continue.
                                internalNumberEnum.PrimaryCollection.Add(entry);
                                try
                                {
                                    internalNumberEnum.Update();
                                    // The report shows only the first public number, or an empty
                                    // string when the extension got none, as when no gateway line
                                    // has a subscriber number.
                                    String PublicNr = "";
                                    if (entry.PublicNumberEntryCollection.Count > 0)
                                    {
                                        PublicNr = entry.PublicNumberEntryCollection[0].Number;
                                    }
                                    m_Report.AddMessage(ReportEntryType.Info, "Update of Extension: " + userExtensionsRow.Number + " User: " + u.Name + " InternalNumber: " + entry.Number + " PublicNumber: " + PublicNr);
                                }
                                catch (Exception ex)
                                {
                                    Trace.WriteLine("InternalNumber from (MSN) failed:" + ex.Message);
                                    Trace.WriteLine("Number:\n" + entry.Verbose());
                                    m_Report.AddMessage(ReportEntryType.Error, "Update of Extension failed: " + userExtensionsRow.Number + " User: " + u.Name + " Failure: " + ex.Message);
                                }
                                internalNumberEnum.Clear();
                            }
                        }

                        /* MSN + Public Numbers */
                        internalNumberEnum.Clear();
                        // Each MSN becomes a public number on either an existing internal number
                        // of this user or a new one.
                        foreach (DataSet501.MSNsRow msnsRow in usersRow.GetMSNsRows())
                        {
                            InternalNumberEntry newNumber = null;
                            Boolean found = false;

                            // Reloads this user's internal numbers, which now include the ones
                            // just written for the extensions.
                            internalNumberEnum.ExecuteNumberFilterByUserID(u.UserID, new OrderByList());
                            foreach (InternalNumberEntry internalNumberEntry in internalNumberEnum.PrimaryCollection)
                            {
                                // A match is an internal number that ends the MSN and has no
                                // public number yet. Example: MSN 3456 matches internal number 56
                                // only if 56 got no public number in the extension step; otherwise
                                // a new internal number 3456 is created.
                                if (msnsRow.MSN.EndsWith(internalNumberEntry.Number) && (0 == internalNumberEntry.PublicNumberEntryCollection.Count))
                                {
                                    found = true;
                                    newNumber = internalNumberEntry;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                // Clearing first leaves the new entry as the only one added to the
                                // enum before Update.
                                internalNumberEnum.Clear();
                                newNumber = new InternalNumberEntry();
                                newNumber.Number = msnsRow.MSN;
                                newNumber.Hide = msnsRow.Hide;
                                newNumber.UserID = u.UserID;
                            }

                            PublicNumberEntry newPublicNumber = new PublicNumberEntry();
                            // No subscriber number is inserted here: an MSN public number is "+" +
                            // CountryCode + AreaCode + MSN, so codes 1 and 2 with MSN 3456 give
                            // "+123456".
                            newPublicNumber.Number = "+" + srcGlobalConfigRow.CountryCode + srcGlobalConfigRow.AreaCode + msnsRow.MSN;
                            newPublicNumber.Hide = msnsRow.Hide;
                            addPublicPortEntry(newPublicNumber);
                            Trace.WriteLine("Import Number :" + newPublicNumber.Number);

                            newNumber.PublicNumberEntryCollection.Add(newPublicNumber);

                            // A matched entry came from the filter and is not added again; Update
                            // is called in both cases.
                            if (!found)
                            {
                                internalNumberEnum.PrimaryCollection.Add(newNumber);
                            }

                            try
                            {
                                internalNumberEnum.Update();
                                String publicNumberString = "";
                                if (newNumber.PublicNumberEntryCollection.Count > 0)
                                {
                                    publicNumberString = newNumber.PublicNumberEntryCollection[0].Number;
                                }
                                m_Report.AddMessage(ReportEntryType.Info, "Update of MSN: " + msnsRow.MSN + " PublicNumber: " + publicNumberString);
                            }
                            catch (Exception ex)
                            {
                                Trace.WriteLine("InternalNumber from (MSN) failed:" + ex.Message);
                                Trace.WriteLine("Number:\n" + newNumber.Verbose());
                                // A failed MSN is reported with its user and the loop goes on with
                                // the next MSN after clearing the enum.
                                m_Report.AddMessage(ReportEntryType.Error, "Update of MSN: " + msnsRow.MSN + " User: " + u.Name + " Failure: " + ex.Message);
                            }
                            internalNumberEnum.Clear();
                        }
                    }
                }
            }
            catch (SBaseException ex)
            {
                // Reason in which case updating Users Table Failed
                Trace.WriteLine("Updating Users Table Failed");
                // Only SBaseException is logged here before being rethrown; other exception types
                // leave the method without this trace.
                Trace.WriteLine(ex.MessageSummary);
                throw ex;
            }
        }

        /// <summary>
        /// Asks the server facade for every port matching the public number and links each one as a
        /// visible PortPublicNumberEntry; with no matching port the collection stays unchanged.
        /// </summary>
        private void addPublicPortEntry(PublicNumberEntry publicNumberEntry)
        {
            PortPrimaryCollection portPrimaryCollection = serverFacade.GetAllPortsMatchingPublicNumber(publicNumberEntry.Number);
            foreach (PortEntry portEntry in portPrimaryCollection)
            {
                PortPublicNumberEntry portPublicNumberEntry = new PortPublicNumberEntry();
                portPublicNumberEntry.Hide = false;
                portPublicNumberEntry.PortID = portEntry.PortID;

                publicNumberEntry.PortPublicNumberEntryCollection.Add(portPublicNumberEntry);
            }
        }        

        /// <summary>
        /// Signal targets are translated source ID → source row → name → target ID, so the target
        /// users and groups must already exist by name. A target that can't be resolved becomes
        /// null instead of failing the relation.
        /// </summary>
        public void updateUserSignalRelations()
        {
            try
            {
                if (1 != ds.GlobalConfig.Rows.Count)
                {
                    throw new SSystemException("Source database has none or more than one entries in GlobalConfig");
                }
                DataSet501.GlobalConfigRow srcGlobalConfigRow = (DataSet501.GlobalConfigRow)ds.GlobalConfig.Rows[0];

                UserEnum userEnum = m_LibManager.GetUserEnum();
                userEnum.ExecuteNameFilter("%", new OrderByList());

                GroupEnum groupEnum = m_LibManager.GetGroupEnum();
                groupEnum.ExecuteNameFilter("%", new OrderByList());

                // One admin facade serves every relation and is released with FreeForReuse after
                // the loop.
                AdminFacade adminFacade = m_LibManager.GetAdminFacade();

                foreach (UserEntry u in userEnum.PrimaryCollection)
                {
                    if (0 == (LoginDeviceType.IppbxUser & u.LoginDeviceType))
                    {

                        // Throws and ends the method if the target user's name does not match
                        // exactly one source row.
                        DataSet501.UsersRow usersRow = GetUserRowByName(u.Name);

                        foreach (DataSet501.UserSignalRelationsRow userSignalRelationsRow in usersRow.GetUserSignalRelationsRows())
                        {
                            try
                            {
                                SignalRelationEntry newUserSignalRelation = new SignalRelationEntry();

                                /*signal to group*/
                                try
                                {
                                    // Any exception while reading or resolving the group, such as
                                    // a missing source group row or no target group of that name,
                                    // leaves the group target null.
                                    int srcGroupID = userSignalRelationsRow.SignalToGroupId;
                                    newUserSignalRelation.SignalToGroupId = groupEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(GetGroupRowByID(srcGroupID).Name).GroupID;
                                }
                                catch
                                {
                                    newUserSignalRelation.SetSignalToGroupIdNull();
                                }

                                /*signal to user*/
                                try
                                {
                                    int srcUserID = userSignalRelationsRow.SignalToUserId;
                                    // Same translation for the user target; any failure leaves it
                                    // null, so a relation can end up with both targets null.
                                    newUserSignalRelation.SignalToUserId = userEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(GetUserRowByID(srcUserID).Name).UserID;
                                }
                                catch
                                {
                                    newUserSignalRelation.SetSignalToUserIdNull();
                                }

                                // Type is cast straight from the source integer, so both layouts
                                // must use the same numbering.
                                newUserSignalRelation.Type = (SignalType)userSignalRelationsRow.Type;
                                newUserSignalRelation.UserId = u.UserID;

                                // Each relation is added on its own; an exception while building
                                // or adding it is caught below, only that relation is skipped, and
                                // nothing is written to the report.
                                adminFacade.AddSignalRelation(newUserSignalRelation);
                            }
                            catch (Exception ex)
                            {
                                string message = ex.Message;
                            }
                        }
                    }
                }
                adminFacade.FreeForReuse();
            }
            catch (SBaseException ex)
            {
                // Reason in which case updating Users SignalRelation Table Failed
                Trace.WriteLine("Updating Users SignalRelation Table Failed");
                Trace.WriteLine(ex.MessageSummary);
                throw ex;
            }
        }

        private DataSet501.UsersRow GetUserRowByName(String name)
        {
            // The name is escaped with EscapeDataSet before it goes inside the single-quoted
            // Select filter; exactly one match is required, so a missing or a duplicated name both
            // throw.
            DataRow[] rows = ds.Users.Select("Name='" + DatabaseManager.DatabaseManager.EscapeDataSet(name) + "'");
            if (rows.Length != 1)
            {
                throw new SSystemException("Cannont find user by name: " + name);
            }
            return (DataSet501.UsersRow)rows[0];
        }

        private DataSet501.UsersRow GetUserRowByID(Int32 id)
        {
            // The numeric ID goes into the filter unquoted; zero or several matches throw, which
            // both callers catch to drop a callback request or null a signal target.
            DataRow[] rows = ds.Users.Select("UserID=" + id);
            if (rows.Length != 1)
            {
                throw new SSystemException("Cannont find user by UserID: " + id);
            }
            return (DataSet501.UsersRow)rows[0];
        }

        private DataSet501.GroupsRow GetGroupRowByID(Int32 id)
        {
            // Same exactly-one rule for groups; its only caller catches the failure and leaves the
            // group target null.
            DataRow[] rows = ds.Groups.Select("GroupID=" + id);
            if (rows.Length != 1)
            {
                throw new SSystemException("Cannont find group by GroupID: " + id);
            }
            return (DataSet501.GroupsRow)rows[0];
        }
    }
}
