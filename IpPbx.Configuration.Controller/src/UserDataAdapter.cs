/*
 * Reads and updates user-related PBX configuration records: remote inquiry settings, SIP
 * credentials, software devices, web admin views, profiles, internal numbers, NT accounts and
 * two-factor keys. Every public method opens its own short-lived context from CreateContext or
 * CreateUserViewContext inside a using block. It runs one query or one load-modify-SaveChanges
 * pass, and fully materializes results before the context is disposed. Any exception is passed to
 * HandleException and whatever that returns is thrown, so callers see one exception type from the
 * base controller. The only state the adapter keeps between calls is the connection string held by
 * the base controller. Several queries repeat the same service-user test on short names and the
 * conference flag.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Controller.Model.Extensions;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Configuration.Model.Info;
using IpPbx.Configuration.Model.Parameters;
using ConferenceRoom = IpPbx.Configuration.Controller.Model.ConferenceRoom;
using InternalNumber = IpPbx.Configuration.Controller.Model.InternalNumber;
using PublicNumber = IpPbx.Configuration.Controller.Model.PublicNumber;

namespace IpPbx.Configuration.Controller
{
    /// <summary>
    /// Implements IUserController on top of the shared base controller, which supplies context
    /// creation, exception translation and the connection string. The adapter itself holds no
    /// fields.
    /// </summary>
    public class UserDataAdapter : Common.Controller, IUserController
    {
        /// <summary>
        /// Leaves the connection settings to whatever the base class's parameterless constructor
        /// sets up.
        /// </summary>
        public UserDataAdapter() { }

        /// <summary>
        /// Hands the connection string to the base constructor and also assigns it to
        /// ConnectionString, so the property holds the value given here whatever the base
        /// constructor did with it.
        /// </summary>
        public UserDataAdapter(string connectionString) : base(connectionString) => ConnectionString = connectionString;

        /// <summary>
        /// Sets the configuration for remote inquiry for the specified user
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="config">The configuration.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public bool SetRemoteInquiryConfiguration(int userId, UserRemoteInquiryConfig config)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Only an existing row is changed; no row is created here, so a user without a
                    // remote inquiry entry gets false and nothing is written.
                    var item = context.UserRemoteInquiry.FirstOrDefault(x => x.UserId == userId);
                    if (item == null)
                    {
                        return false;
                    }

                    // All three settings are overwritten from config, so the caller must send the
                    // full configuration, not just the values that changed.
                    item.Enabled = config.Enabled;
                    item.PIN = config.PIN;
                    item.UsePIN = config.UsePIN;

                    // SaveChanges reports how many entries were written. If all three values
                    // already matched the stored ones, change tracking finds nothing modified and
                    // the method returns false even though the row exists.
                    return context.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                // Whatever HandleException returns is thrown, so callers see the translated
                // exception rather than the raw data-access one.
                throw HandleException(ex);
            }
        }

        public UserRemoteInquiryConfig GetRemoteInquiryConfiguration(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns the stored entity itself as the config, or null when the user has no
                    // remote inquiry row.
                    return context.UserRemoteInquiry.FirstOrDefault(x => x.UserId == userId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the list of user identifiers of all users.
        /// </summary>
        /// <exception cref="IpPbxControllerException"></exception>
        public ICollection<int> GetAllUserIds()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Raw SQL against the Users table; the single column is mapped straight to
                    // int, so the list holds every user ID with no filtering of service or system
                    // users.
                    return context.Database.SqlQuery<int>("Select UserID from dbo.Users").ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Returns an object containing credentials used for registering sip phones The credentials can vary on a
        ///     user and a device basis.
        /// </summary>
        /// <returns>List of credentials and their Sip User Identities</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public ICollection<SipCredentials> GetSipCredentials()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Change detection is switched off because the context is only read from and
                    // discarded right after.
                    context.Configuration.AutoDetectChangesEnabled = false;
                    // Runs a stored procedure and maps its result columns to SipCredentials
                    // properties by name. Rows read this way are not tracked by the context.
                    return context.Database.SqlQuery<SipCredentials>("exec [dbo].[ixtenex_CreateSipCredentialsView]")
                        .ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns an object containing the credentials for a specific user and his device identified by the combination of DeviceConfigType and DeviceID
        /// </summary>
        /// <exception cref="IpPbxControllerException"></exception>
        public SipCredentials GetSipCredentials(int userId, DeviceConfigType type, string deviceId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    // A credential row is identified by the triple of user, device config type and
                    // device ID, the same key PutSipCredentials and RemoveSipCredentials use. Null
                    // comes back when no row matches.
                    return context.SipCredentials.FirstOrDefault(
                        x => x.UserID == userId && x.DeviceConfigType == type && x.DeviceID == deviceId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Returns credentials used for registering sip phones
        /// </summary>
        /// <param name="sipUserId">The UserId for the request</param>
        /// <returns>The sip credentials</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public SipCredentials GetSipCredentials(string sipUserId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Looks up by the SIP user identity string instead of the numeric user ID;
                    // null when nothing matches.
                    return context.SipCredentials.FirstOrDefault(x => x.SIPUserID.Equals(sipUserId));
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns credentials used for registering sip phones for a specific user
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>
        /// The user sip credentials
        /// </returns>
        public ICollection<SipCredentials> GetUserSipCredentials(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns every credential row of the user across all device types and device
                    // IDs; an empty list when there are none.
                    return context.SipCredentials.Where(x => x.UserID == userId).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Returns credentials used for registering sip phones The credentials can vary on a User and a Device basis.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>
        ///     The removed sip credentials.
        /// </returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public SipCredentials RemoveSipCredentials(int userId, DeviceConfigType type, string deviceId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Uses the same user, type and device key as PutSipCredentials, so it finds
                    // the row that method inserted or updated.
                    var entry = context.SipCredentials.FirstOrDefault(
                        x => x.UserID == userId && x.DeviceConfigType == type && x.DeviceID == deviceId);
                    // A missing row is not an error: nothing is saved and null is returned.
                    if (entry != null)
                    {
                        context.SipCredentials.Remove(entry);
                        context.SaveChanges();
                    }

                    // The returned object is the entity as it was loaded before deletion, so
                    // callers can still read its values.
                    return entry;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Lets the caller supply the password reset logic while this method selects the rows and
        /// persists the result.
        /// </summary>
        public ICollection<SipCredentials> ResetPasswordInAllThirdPartySipCredentials(Action<SipCredentials> resetPassword)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // This is a deferred query. It runs once for Any, again for the foreach and a
                    // third time for the final ToList.
                    var thirdPartyCredentials = context.SipCredentials.Where(x => x.DeviceConfigType == DeviceConfigType.ThirdParty);
                    // With no third-party rows the callback is never invoked and nothing is saved.
                    if (!thirdPartyCredentials.Any())
                    {
                        return new List<SipCredentials>();
                    }

                    // Each row read by this loop is tracked by the context, so whatever the
                    // callback changes on it is picked up by the following SaveChanges.
                    foreach (var credentials in thirdPartyCredentials)
                    {
                        // The callback gets the tracked entity itself; changing anything other
                        // than password data would be saved as well.
                        resetPassword.Invoke(credentials);
                    }
                    // A single SaveChanges writes every modified row together after all callbacks
                    // have run.
                    context.SaveChanges();
                    // Re-runs the query after saving. Rows already tracked come back as the same
                    // instances, so the list holds the objects the callback changed.
                    return thirdPartyCredentials.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public ICollection<SipCredentials> RemoveAllDcfSipCredentials()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Materialized once with ToList, so the same objects are removed and then
                    // returned.
                    var credentials = context.SipCredentials.Where(x => x.DeviceConfigType == DeviceConfigType.Dcf_Presence).ToList();
                    if (!credentials.Any())
                    {
                        return new List<SipCredentials>();
                    }

                    // Each entity is marked for deletion; nothing reaches the database until
                    // SaveChanges.
                    foreach (var c in credentials)
                    {
                        context.SipCredentials.Remove(c);
                    }

                    // All deletions go out in one SaveChanges call.
                    context.SaveChanges();
                    // Returns the loaded entities, so callers can still read the deleted
                    // credentials' values.
                    return credentials;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Updates the Sip credentials for a user with a specified DeviceConfigType and a specific DeviceId
        ///     The latter is used in case a user has several devices of the same type, f.ex. multiple DesktopPhones.
        /// </summary>
        /// <param name="credentials">The sip credentials.</param>
        /// <returns>True when the operation successfully executes otherwise False.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public bool PutSipCredentials(SipCredentials credentials)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Upsert keyed on user, device config type and device ID. Two devices of the
                    // same type differ only by DeviceID, so each gets its own row.
                    var entry = context.SipCredentials.FirstOrDefault(
                        x =>
                            x.UserID == credentials.UserID && x.DeviceConfigType == credentials.DeviceConfigType &&
                            x.DeviceID == credentials.DeviceID);
                    if (entry == null)
                    {
                        // With no match, the caller's own object is attached and inserted as a new
                        // row.
                        context.SipCredentials.Add(credentials);
                    }
                    else
                    {
                        // On update, only the SIP user ID, password hash and user name are copied;
                        // other properties of the incoming object are ignored.
                        entry.SIPUserID = credentials.SIPUserID;
                        entry.SipPasswordHash = credentials.SipPasswordHash;
                        entry.SIPUserName = credentials.SIPUserName;
                        // Writes the stored EntryID back into the caller's object, so after an
                        // update the caller holds the key of the existing row.
                        credentials.EntryID = entry.EntryID;
                    }

                    // Returns false when the copied values equal the stored ones, because change
                    // tracking then finds nothing modified.
                    return context.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Returns a list indicating the versions of software devices that are connected to the platform
        /// </summary>
        /// <exception cref="IpPbxControllerException"></exception>
        public ICollection<UserSoftwareDevice> GetUserSoftwareDevices(int? userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    // A null userId means all users; otherwise the list is filtered to that user.
                    if (!userId.HasValue)
                    {
                        // AsNoTracking is used only on this all-users branch; the filtered branch
                        // below relies on change detection being switched off.
                        return context.UserSoftwareDevices.AsNoTracking().ToList();
                    }

                    // Returns an empty list when the user has no software devices.
                    return context.UserSoftwareDevices.Where(x => x.UserId == userId.Value).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Updates the device information and returns a value indicating whether the operation was successful or not.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <returns>
        /// A value indication whether the operation was successful.
        /// </returns>
        public bool PutUserSoftwareDevice(UserSoftwareDevice device)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // A software device is identified by the pair of user ID and device ID.
                    var entry = context.UserSoftwareDevices.FirstOrDefault(x =>
                        x.UserId == device.UserId &&
                        x.DeviceId == device.DeviceId);

                    if (entry == null)
                    {
                        // An unknown device is inserted as the caller's own object.
                        context.UserSoftwareDevices.Add(device);
                    }
                    else
                    {
                        // A known device gets its values from the incoming object through
                        // EntityOperations.ApplyPropertyValues before saving.
                        EntityOperations.ApplyPropertyValues(entry, device);
                    }

                    // False here means nothing was written, for example when the applied values
                    // matched the stored ones.
                    return context.SaveChanges() > 0;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// A call with no arguments binds to this overload rather than the one with an optional
        /// parameter, because C# prefers the candidate that needs no default filled in. Both return
        /// every row.
        /// </summary>
        public ICollection<IpPbx.Configuration.Model.Info.UserEntryUaCsta> GetUaCstaInfos()
        {
            try
            {
                using (var context = CreateContext())
                {
                    return context.UserUaCstaInfo.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        ///     Gets the user UA CSTA info.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public ICollection<UserEntryUaCsta> GetUaCstaInfos(int userId = 0)
        {
            try
            {
                using (var context = CreateContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    // Zero works as "all users", so only non-zero IDs filter the list.
                    if (userId == 0)
                    {
                        return context.UserUaCstaInfo.ToList();
                    }

                    return context.UserUaCstaInfo.Where(x => x.UserID == userId).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public UserWebInfo GetUserWebAdminViewEntry(int userId)
        {
            try
            {
                // The web views come from the separate user-view context, not from the main
                // configuration context.
                using (var context = CreateUserViewContext())
                {
                    // Returns null when the view has no row for the user.
                    return context.UserWebView.FirstOrDefault(x => x.UserID == userId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public string GetUserName(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Only the Name column is selected; null when no user has that ID.
                    return context.Users
                        .Where(user => user.UserID == userId)
                        .Select(user => user.Name)
                        .FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the first administrator user web information entry.
        /// </summary>
        /// <exception cref="IpPbxControllerException"></exception>
        public UserWebInfo GetFirstAdminUserWebViewEntry()
        {
            try
            {
                using (var context = CreateUserViewContext())
                {
                    // Matches rows whose short name is null or "admin" and whose required security
                    // level is at least 2. There is no ordering, so which matching row comes first
                    // is up to the database.
                    return context.UserWebView.FirstOrDefault(x =>
                        (x.Shortname == null || x.Shortname == "admin") && x.RequiredSecurityLevel >= 2);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// Returns a list of administrator users.
        /// </summary>
        /// <param name="onlyAdmins">if set to <c>true</c> only admin users are fetched.</param>
        /// <param name="page">Optional page</param>
        /// <param name="pageSize">Optoinal page size</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public ICollection<UserWebInfo> GetUserWebAdminView(bool onlyAdmins, int? page, int? pageSize)
        {
            try
            {
                using (var context = CreateUserViewContext())
                {
                    // Paging applies only when both page and pageSize are given. Pages are
                    // 1-based: page 3 with pageSize 20 skips 40 rows and takes the next 20,
                    // ordered by name.
                    if (page.HasValue && pageSize.HasValue)
                        return context.UserWebView.Where(x =>
                                (x.Shortname == null || x.Shortname == "admin") &&
                                (!onlyAdmins || x.RequiredSecurityLevel >= 2))
                            .OrderBy(x => x.Name)
                            .Skip((page.Value - 1) * pageSize.Value)
                            .Take(pageSize.Value).ToList();

                    // Without both paging values, every matching row is returned, ordered by name.
                    // onlyAdmins adds the security level at least 2 condition.
                    return context.UserWebView.Where(x =>
                            (x.Shortname == null || x.Shortname == "admin") &&
                            (!onlyAdmins || x.RequiredSecurityLevel >= 2))
                        .OrderBy(x => x.Name)
                        .ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public ICollection<UserWebInfo> GetUserWebAdminView(UserViewParameters parameters)
        {
            try
            {
                using (var context = CreateUserViewContext())
                {
                    // The query is built step by step and runs once at the final ToList, so
                    // filter, system-user restriction, ordering and paging all go into one
                    // statement.
                    IQueryable<UserWebInfo> query = context.UserWebView;
                    // A null or empty filter skips the column switch completely, whatever
                    // FilterColumn is set to.
                    if (!string.IsNullOrEmpty(parameters.Filter))
                    {
                        switch (parameters.FilterColumn)
                        {
                            // Name needs an exact match, unlike the substring match used by the
                            // name-based count further down.
                            case UserFilterColumn.Name:
                                query = query.Where(x =>
                                    x.Name.Equals(parameters.Filter));
                                break;
                            // E-mail addresses match by prefix: the filter "adm" matches any
                            // address starting with "adm".
                            case UserFilterColumn.EmailAddress:
                                query = query.Where(x =>
                                    x.UserEmailAddress.StartsWith(parameters.Filter));
                                break;
                            // A filter column value not listed in this switch adds no condition,
                            // so the filter text is ignored for it.
                            case UserFilterColumn.State:
                                int intValue;
                                bool boolValue;
                                // An integer filter maps to the locked flag by sign: "1" or "5"
                                // selects locked users, "0" or "-3" selects unlocked ones.
                                // Otherwise "true" or "false" is parsed as a bool, and any other
                                // text makes the query return no rows.
                                if (int.TryParse(parameters.Filter, out intValue))
                                { 
                                    query = query.Where(x =>
                                        x.Locked == ( intValue > 0 ? true : false));
                                }
                                else if (bool.TryParse(parameters.Filter, out boolValue))
                                {
                                    query = query.Where(x =>
                                        x.Locked == boolValue);
                                }
                                else
                                    query = query.Where(x => false);
                                
                                break;
                        }
                    }

                    // Unless system users are requested, only rows with a null short name or the
                    // short name "admin" remain.
                    if (!parameters.IncludeSystemUsers)
                        query = query.Where(x => x.Shortname == null || x.Shortname == "admin");
                    

                    // Name is the only sort key; Descending only flips its direction.
                    query = parameters.Descending ? query.OrderByDescending(x => x.Name) : query.OrderBy(x => x.Name);
                    // Paging needs both PageSize and Page; with only one of them set, every
                    // matching row is returned. Page 2 with PageSize 10 skips 10 rows and takes
                    // 10.
                    if (parameters.PageSize.HasValue)
                    {
                        if (parameters.Page.HasValue)
                            query = query.Skip((parameters.Page.Value - 1) * parameters.PageSize.Value).Take(parameters.PageSize.Value);
                    }
                    return query.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public int GetUserWebAdminViewCount(bool onlyAdmins)
        {
            try
            {
                using (var context = CreateUserViewContext())
                {
                    // Counts with the same predicate as the unpaged GetUserWebAdminView overload,
                    // so the count matches what that list returns.
                    return context.UserWebView.Count(x =>
                        (x.Shortname == null || x.Shortname == "admin") &&
                        (!onlyAdmins || x.RequiredSecurityLevel >= 2));
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public int GetUserWebAdminViewCount(string name, bool onlyAdmins)
        {
            try
            {
                using (var context = CreateUserViewContext())
                {
                    // Name is matched as a substring here, and the short name and admin conditions
                    // are the same as in the other count.
                    return context.UserWebView.Count(x => x.Name.Contains(name) &&
                                                          (x.Shortname == null || x.Shortname == "admin") &&
                                                          (!onlyAdmins || x.RequiredSecurityLevel >= 2));
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the group member web information entry.
        /// </summary>
        /// <param name="groupId">The id of the Group added.</param>
        /// <param name="count">Number of Entries</param>
        /// <param name="page">Page</param>
        /// <param name="pageSize">Page Size</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public ICollection<GroupMemberWebInfo> GetGroupMemberWebView(int groupId, out int count, int? page, int? pageSize)
        {
            try
            {
                using (var context = CreateUserViewContext())
                {
                    // Paging again needs both values and is 1-based. count always holds the total
                    // number of the group's members, not the size of the returned page.
                    if (page.HasValue && pageSize.HasValue)
                    {
                        // The count is a separate query run before the page query, so both reflect
                        // the database at slightly different moments.
                        count = context.GroupMemberWebView.Count(x => x.GroupID == groupId);
                        return context.GroupMemberWebView.Where(x => x.GroupID == groupId)
                            .OrderBy(x => x.Username)
                            .Skip((page.Value - 1) * pageSize.Value)
                            .Take(pageSize.Value).ToList();
                    }

                    // The unpaged branch does not sort, so member order is whatever the database
                    // returns; count is taken from the loaded list.
                    var allMembers = context.GroupMemberWebView.Where(x => x.GroupID == groupId).ToList();
                    count = allMembers.Count;
                    return allMembers;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Gets UserMessage informations of the user.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public UserMessageCount GetUserMessageCount(int userId)
        {
            try
            {
                using (var context = CreateUserViewContext())
                {
                    // Read without tracking; null when the view has no message counts for the
                    // user.
                    return context.MessageCounts.AsNoTracking().FirstOrDefault(x => x.UserId == userId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public List<UserMessageCount> GetAllUserMessageCounts()
        {
            try
            {
                using (var context = CreateUserViewContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    // Reads every user's message counts without tracking, so the returned objects
                    // are detached from the start.
                    return context.MessageCounts.AsNoTracking().ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets a list of UserSignalRelation infos limited by their count.
        /// </summary>
        /// <param name="userId">The reference user identifier.</param>
        /// <param name="groupId">The reference group identifier.</param>
        /// <param name="filter">he filter.</param>
        /// <param name="count">The count.</param>
        /// <param name="page">The page.</param>
        /// <param name="pageSize">Size of the page.</param>
        /// <returns>
        /// UserSignalRelations
        /// </returns>
        public ICollection<SignalRelationWebInfo> GetSignalRelationsView(int? userId, int? groupId, string filter, out int count, int? page, int? pageSize)
        {
            try
            {
                using (var context = CreateUserViewContext())
                {
                    // Paging needs both page and pageSize. userId takes priority over groupId:
                    // when both are given, only the user branch runs.
                    if (page.HasValue && pageSize.HasValue)
                    {
                        // A user matches relations where it is either the source or the target. A
                        // null or empty filter matches everything; otherwise the filter must be a
                        // prefix of one of the four user or group names.
                        if (userId.HasValue)
                        {
                            count = context.SignalRelationsView.Count(x => (x.UserId == userId.Value || x.SignalToUserId == userId.Value) &&
                                                                           (string.IsNullOrEmpty(filter) || x.FromUserName.StartsWith(filter) || x.FromGroupsName.StartsWith(filter) || x.ToGroupsName.StartsWith(filter) || x.ToUserName.StartsWith(filter)));
                            return context.SignalRelationsView.Where(x => (x.UserId == userId.Value || x.SignalToUserId == userId.Value)
                                                                          && (string.IsNullOrEmpty(filter) || x.FromUserName.StartsWith(filter) || x.FromGroupsName.StartsWith(filter) || x.ToGroupsName.StartsWith(filter) || x.ToUserName.StartsWith(filter)))
                                .OrderBy(x => x.SigRelID)
                                .Skip((page.Value - 1) * pageSize.Value)
                                .Take(pageSize.Value).ToList();
                        }

                        // Same pattern for groups: a group matches as source or as target, with
                        // the same filter rule.
                        if (groupId.HasValue)
                        {
                            count = context.SignalRelationsView.Count(x => (x.GroupId == groupId.Value || x.SignalToGroupId == groupId.Value) &&
                                                                           (string.IsNullOrEmpty(filter) || x.FromUserName.StartsWith(filter) || x.FromGroupsName.StartsWith(filter) || x.ToGroupsName.StartsWith(filter) || x.ToUserName.StartsWith(filter)));
                            return context.SignalRelationsView.Where(x => (x.GroupId == groupId.Value || x.SignalToGroupId == groupId.Value)
                                                                          && (string.IsNullOrEmpty(filter) || x.FromUserName.StartsWith(filter) || x.FromGroupsName.StartsWith(filter) || x.ToGroupsName.StartsWith(filter) || x.ToUserName.StartsWith(filter)))
                                .OrderBy(x => x.SigRelID)
                                .Skip((page.Value - 1) * pageSize.Value)
                                .Take(pageSize.Value).ToList();
                        }

                        // With neither ID given, only the name filter applies. count is the total
                        // before paging, and pages are ordered by SigRelID, so page 2 of size 25
                        // returns rows 26 to 50.
                        count = context.SignalRelationsView.Count(x => string.IsNullOrEmpty(filter) || x.FromUserName.StartsWith(filter) || x.FromGroupsName.StartsWith(filter) || x.ToGroupsName.StartsWith(filter) || x.ToUserName.StartsWith(filter));
                        return context.SignalRelationsView.Where(x => string.IsNullOrEmpty(filter) || x.FromUserName.StartsWith(filter) || x.FromGroupsName.StartsWith(filter) || x.ToGroupsName.StartsWith(filter) || x.ToUserName.StartsWith(filter))
                            .OrderBy(x => x.SigRelID)
                            .Skip((page.Value - 1) * pageSize.Value)
                            .Take(pageSize.Value).ToList();
                    }

                    {
                        // Unpaged branches use the same user-over-group priority and filter but no
                        // ordering; count is taken from the loaded list.
                        if (userId.HasValue)
                        {
                            var allRelations = context.SignalRelationsView.Where(x => (x.UserId == userId.Value || x.SignalToUserId == userId.Value) &&
                                                                                      (string.IsNullOrEmpty(filter) || x.FromUserName.StartsWith(filter) || x.FromGroupsName.StartsWith(filter) || x.ToGroupsName.StartsWith(filter) || x.ToUserName.StartsWith(filter))).ToList();
                            count = allRelations.Count;
                            return allRelations;
                        }

                        if (groupId.HasValue)
                        {
                            var allRelations = context.SignalRelationsView.Where(x => (x.GroupId == groupId.Value || x.SignalToGroupId == groupId.Value) && 
                                                                                      (string.IsNullOrEmpty(filter) || x.FromUserName.StartsWith(filter) || x.FromGroupsName.StartsWith(filter) || x.ToGroupsName.StartsWith(filter) || x.ToUserName.StartsWith(filter))).ToList();
                            count = allRelations.Count;
                            return allRelations;
                        }

                        {
                            // Without user, group or paging values, every relation passing the
                            // name filter is returned.
                            var allRelations = context.SignalRelationsView.Where(x => string.IsNullOrEmpty(filter) || x.FromUserName.StartsWith(filter) || x.FromGroupsName.StartsWith(filter) || x.ToGroupsName.StartsWith(filter) || x.ToUserName.StartsWith(filter)).ToList();
                            count = allRelations.Count;
                            return allRelations;
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the certificate thumbprint for a user 
        /// </summary>
        /// <exception cref="IpPbxControllerException"></exception>
        public string GetUserCertificateThumbprint(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // A missing user gives an empty string, so callers cannot tell an unknown user
                    // from an empty thumbprint.
                    var user = context.Users.Where(x => x.UserID == userId).FirstOrDefault();
                    if (user != null)
                        return user.CertificateThumbprint;
                    else
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the administrator profile identifier.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public int GetAdministratorProfileId(string name)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // The name is compared case-insensitively. FirstOrDefault on an int projection
                    // gives 0 when no profile matches.
                    return context.AdminProfiles.Where(x => x.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase)).Select(x => x.AdminProfileID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the administrator profile name by administrator profile unique identifier.
        /// </summary>
        /// <param name="adminProfileId">The administrator profile unique identifier.</param>
        /// <returns>The name of administrator profile.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public string GetAdministratorProfileName(int adminProfileId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns the display name, not the internal name; null when the ID is
                    // unknown.
                    return context.AdminProfiles.Where(x => x.AdminProfileID == adminProfileId).Select(x => x.DisplayName).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the administrator profile name by administrator profile internal name.
        /// </summary>
        /// <param name="internalName">Internal Name of the administrator profile.</param>
        /// <returns>Display name of administrator profile.</returns>
        public string GetAdministratorProfileName(string internalName)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Unlike the ID lookup by name, this internal-name comparison uses plain
                    // equality with no explicit case option. Null when nothing matches.
                    return context.AdminProfiles.Where(x => x.Name == internalName)
                        .Select(x => x.DisplayName).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the user profile information for the specified user.
        /// </summary>
        /// <param name="UserId">The user identifier.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public ProfileInfo GetUserProfileInfo(int UserId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Only the profile-related IDs are projected, and the call rights ID comes
                    // from the user's ProfileID column. Null when the user does not exist.
                    return context.Users.Where(x => x.UserID == UserId).Select(x => new ProfileInfo
                    {
                        LocationId = x.LocationID,
                        CallRightsId = x.ProfileID,
                        FeatureId = x.FeatureProfileID,
                        UserId = x.UserID,
                        AdminProfileId = x.AdminProfileID,

                    }).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the user information by user unique identifier.
        /// </summary>
        /// <param name="userId">The user unique identifier.</param>
        /// <returns>An user information instance containing basic information about the user.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public UserInfo GetUserInfoByUserId(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Projects the same seven fields as the other UserInfo lookups in this class;
                    // null when no user has that ID.
                    return context.Users.Where(x => x.UserID == userId).Select(x => new UserInfo
                    {
                        UserId = x.UserID,
                        Name = x.Name,
                        AdminProfileId = x.AdminProfileID,
                        CallAccessProfileId = x.ProfileID,
                        FeatureProfileId = x.FeatureProfileID,
                        LocationId = x.LocationID,
                        ShortName = x.ShortName,
                    }).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// A user counts as a service user when it is a conference user or its short name is one of
        /// FAX, 3pcc, MEMU, visgroup or dcfPool. It takes the caller's context, so it runs inside
        /// that caller's unit of work and issues one query per call.
        /// </summary>
        internal static bool IsServiceUserUser(IpPbxContext context, int userId)
        {
            return context.Users.Any(x => x.UserID == userId &&
                (x.ConferenceUser ||
                 x.ShortName.Equals("FAX") ||
                 x.ShortName.Equals("3pcc") ||
                 x.ShortName.Equals("MEMU") ||
                 x.ShortName.Equals("visgroup") ||
                 x.ShortName.Equals("dcfPool"))
            );
        }

        /// <summary>
        /// Gets the user identifier by user email address.
        /// </summary>
        /// <param name="userEmailAddress">The user email address.</param>
        /// <returns>0 when no one is found or the user unique identifier.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public int GetUserIdByUserEmailAddress(string userEmailAddress)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns 0 when no e-mail row has exactly that address; when several rows
                    // match, the first one the database returns wins.
                    return context.
                        UserEmailAddresses.
                        Where(x => x.Address == userEmailAddress).
                        Select(x => x.UserID).
                        FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

   
        /// <summary>
        /// Gets the user information of users not in profile.
        /// </summary>
        /// <param name="adminProfileId">The administrator profile unique identifier.</param>
        /// <returns>Collection of user information instances containing basic information about the user.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public ICollection<UserInfo> GetUserInfoOfUsersNotInProfile(int adminProfileId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns every user whose admin profile differs from the given one, as a
                    // fully loaded list.
                    return context.Users.Where(x => x.AdminProfileID != adminProfileId).Select(x => new UserInfo
                    {
                        UserId = x.UserID,
                        Name = x.Name,
                        AdminProfileId = x.AdminProfileID,
                        CallAccessProfileId = x.ProfileID,
                        FeatureProfileId = x.FeatureProfileID,
                        LocationId = x.LocationID,
                        ShortName = x.ShortName,
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }        

        /// <summary>
        /// Gets the user information of tenant.
        /// </summary>
        /// <returns>Collection of user information instances containing basic information about the user.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public ICollection<UserInfo> GetUserInfoOfTenant()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Unfiltered projection of every row in the Users table, service users
                    // included.
                    return context.Users.Select(x => new UserInfo
                    {
                        UserId = x.UserID,
                        Name = x.Name,
                        AdminProfileId = x.AdminProfileID,
                        CallAccessProfileId = x.ProfileID,
                        FeatureProfileId = x.FeatureProfileID,
                        LocationId = x.LocationID,
                        ShortName = x.ShortName,
                    }).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// Gets the user information by login.
        /// </summary>
        /// <param name="login">The login.</param>
        /// <returns>An user information instance containing basic information about the user.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public UserInfo GetUserInfoByLogin(string login)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Login has to match exactly; null when no user has it.
                    return context.Users.Where(x => x.Login == login).Select(x => new UserInfo
                    {
                        UserId = x.UserID,
                        Name = x.Name,
                        AdminProfileId = x.AdminProfileID,
                        CallAccessProfileId = x.ProfileID,
                        FeatureProfileId = x.FeatureProfileID,
                        LocationId = x.LocationID,
                        ShortName = x.ShortName,
                    }).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// Gets the user info by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>An user information instance containing basic information about the user.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public UserInfo GetUserInfoByName(string name)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Name has to match exactly; if names are not unique, the first row the
                    // database returns is used.
                    return context.Users.Where(x => x.Name == name).Select(x => new UserInfo
                    {
                        UserId = x.UserID,
                        Name = x.Name,
                        AdminProfileId = x.AdminProfileID,
                        CallAccessProfileId = x.ProfileID,
                        FeatureProfileId = x.FeatureProfileID,
                        LocationId = x.LocationID,
                        ShortName = x.ShortName,
                    }).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the user information by registered number.
        /// </summary>
        /// <param name="internalNumber">The internal number.</param>
        /// <param name="phoneConfig">Configuration instance for user phone.</param>
        /// <returns>Null when not such registered user or an user information instance containing basic information about the user.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public UserInfo GetUserInfoByInternalNumber(string internalNumber, out UserPhoneConfig phoneConfig)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // phoneConfig is an out parameter, so it is set to null first, before any
                    // return path.
                    phoneConfig = null;
                    // The projected user ID is nullable, because an internal number can belong to
                    // a group instead of a user.
                    var userId = context.InternalNumbers.Where(x => x.Number == internalNumber).Select(x => x.UserID).FirstOrDefault();
                    // Null here covers both an unknown number and a number owned by a group.
                    // Either way no user is returned and phoneConfig stays null.
                    if (userId == null)
                    {
                        return null;
                    }
                    // The phone configuration is loaded separately and may still be null if the
                    // user has no phone entry.
                    phoneConfig = context.UserPhones.FirstOrDefault(x => x.UserId == userId);

                    // The user lookup runs as a third query with the ID found above.
                    return context.Users.Where(x => x.UserID == userId).Select(x => new UserInfo
                    {
                        UserId = x.UserID,
                        Name = x.Name,
                        AdminProfileId = x.AdminProfileID,
                        CallAccessProfileId = x.ProfileID,
                        FeatureProfileId = x.FeatureProfileID,
                        LocationId = x.LocationID,
                        ShortName = x.ShortName,
                    }).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Increases the phone pin authentication failed count.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>Value of updated authorization fail count.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public int IncreasePhonePinAuthFailedCount(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Works on the user's phone entry; a user without one cannot count failures.
                    var entry = context.UserPhones.FirstOrDefault(x => x.UserId == userId);

                    // A missing phone entry returns 0 and writes nothing, which looks the same as
                    // a freshly reset counter.
                    if (entry == null) return 0;
                    // A null counter starts at 1, so the first failure always returns 1.
                    if (!entry.NumFailedPinAuth.HasValue)
                    {
                        entry.NumFailedPinAuth = 1;
                    }
                    else
                    {
                        // Otherwise the stored value goes up by one, for example from 2 to 3.
                        entry.NumFailedPinAuth++;
                    }

                    context.SaveChanges();

                    // Returns the value that was just saved, so callers can compare it against a
                    // lockout threshold without reading again.
                    return entry.NumFailedPinAuth.Value;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Resets the phone pin authentication failed count.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public void ResetPhonePinAuthFailedCount(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var entry = context.UserPhones.FirstOrDefault(x => x.UserId == userId);

                    // Each early return skips SaveChanges, so a missing entry, a null counter or a
                    // counter already at 0 or below writes nothing.
                    if (entry == null) return;
                    if (!entry.NumFailedPinAuth.HasValue) return;
                    if (entry.NumFailedPinAuth.Value <= 0) return;
                    
                    // Only a positive counter is set back to 0 and saved.
                    entry.NumFailedPinAuth = 0;
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the user identifier by user login.
        /// </summary>
        /// <param name="login">The login.</param>
        /// <returns>0 when no one is found or the user unique identifier.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public int GetUserIdByLogin(string login)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns 0 when the login is unknown, since 0 is the int default.
                    return context.Users.Where(x => x.Login == login).Select(x => x.UserID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the user identifier by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>0 when no one is found or the user unique identifier.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public int GetUserIdByName(string name)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns 0 when no user has exactly this name.
                    return context.Users.Where(x => x.Name == name).Select(x => x.UserID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the user identifier by short name.
        /// </summary>
        /// <param name="shortname">The name.</param>
        /// <returns>0 when no one is found or the user unique identifier.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public int GetUserIdByShortname(string shortname)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns 0 when no user has exactly this short name.
                    return context.Users.Where(x => x.ShortName == shortname).Select(x => x.UserID).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// Determines whether [user has lan phone pin] [the specified user identifier].
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public bool UserHasObleRoPin(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Selects only the PIN column without tracking. An unknown user gives null,
                    // which counts as having no PIN.
                    return !string.IsNullOrEmpty(context.Users.AsNoTracking().Where(x => x.UserID == userId).Select(x => x.ObleRoPin).FirstOrDefault());           
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
        
        /// <summary>
        /// Gets the group identifier by name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>0 when no one is found or the group unique identifier.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public int GetGroupIdByName(string name)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns 0 when no group has exactly this name.
                    return context.Groups.Where(x => x.Name == name).Select(x => x.GroupId).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// Gets the internal numbers of all users.
        /// </summary>
        /// <exception cref="IpPbxControllerException"></exception>
        public IEnumerable<InternalNumberInfo> GetUsersInternalNumbers()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Flattens every user's internal numbers into one row each, so a user with
                    // three numbers appears three times. Group-owned numbers are not included.
                    return context.Users.SelectMany(u => u.InternalNumbers.Select(n => new InternalNumberInfo
                    {
                        InternalNumber = n.Number,
                        PrincipalId = u.UserID,
                        PrincipalName = u.Name
                    })).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the number information collection.
        /// </summary>
        /// <returns>
        /// Returns information about every configured internal number.
        /// </returns>
        public IEnumerable<InternalNumberInfo> GetInternalNumberInfos()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // The whole projection, including the owner name and public number subqueries,
                    // is translated into one SQL statement when ToList runs.
                    var query = context.InternalNumbers.Select(n => new InternalNumberInfo
                    {
                        InternalNumber = n.Number,
                        PrincipalId = n.UserID == null ? n.GroupID : n.UserID,
                        PrincipalName = n.UserID == null ? context.Groups.Where(group => group.GroupId == n.GroupID).Select(group => group.Name).FirstOrDefault() : context.Users.Where(user => user.UserID == n.UserID.Value).Select(user => user.Name).FirstOrDefault(),
                        IsGroup = n.GroupID != null,
                        Hide = n.IsFaxNumber,
                        IsFaxNumber = n.IsFaxNumber,
                        PublicNumbers = context.PublicNumbers.Where(pn => pn.InternalNumberID == n.InternalNumberID).Select(number => number.Number).ToList()
                    });

                    // The principal is the user when UserID is set, otherwise the group. IsGroup
                    // follows GroupID, and Hide mirrors the fax flag.
                    return query.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public List<ConferenceRoom> GetConferenceRooms()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns every conference room as a fully loaded list.
                    return context.ConferenceRooms.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        public List<InternalNumber> DeleteAmountOfConferenceRoomsForReducingUsage(int amount, out Dictionary<int, string> conferenceUserNames)
        {
            try
            {
                using (var context = CreateContext())
                {

                    // Delete the amount of conference numbers from the user table and return the numbers so they can be deleted for the conference room table
                    var numbers = context.Users.Where(x => x.ConferenceUser).SelectMany(x => x.InternalNumbers)
                        .OrderByDescending(x => x.InternalNumberID).Take(amount).ToList();

                    // The name map covers every conference user, not only the owners of the
                    // deleted numbers, and it is read before anything is removed.
                    conferenceUserNames = context.Users.Where(x => x.ConferenceUser).ToDictionary(x => x.UserID, y => y.Name);

                    // The numbers with the highest InternalNumberID are chosen: with IDs 5, 8 and
                    // 9 and amount 2, the numbers 9 and 8 are deleted.
                    var ids = numbers.Select(x => x.InternalNumberID).ToList();

                    // Deletion loads the rows again by ID and removes them in one SaveChanges. An
                    // amount larger than the number of conference numbers removes them all.
                    context.InternalNumbers.RemoveRange(context.InternalNumbers.Where(x => ids.Contains(x.InternalNumberID)));
                    context.SaveChanges();

                    // Returns the numbers loaded before deletion, so callers still have their
                    // values for removing the matching conference rooms.
                    return numbers;

                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the feature profile usage.
        /// </summary>
        /// <exception cref="IpPbxControllerException"></exception>
        public ICollection<FeatureProfileUsage> GetFeatureProfileUsage()
        {
            try
            {
                using (var context = CreateContext())
                {
                    
                    // Returns every usage row as a fully loaded list.
                    return context.FeatureProfileUsages.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Replaces the feature profile identifier in all user profiles
        /// and return a list of all impacted users that have been updated.
        /// </summary>
        /// <param name="sourceFeatureProfileId">The feature profile id to replace.</param>
        /// <param name="destinationFeatureProfileId">The destination feature profile.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public ICollection<UserProfileInfo> ReplaceFeatureProfile(int sourceFeatureProfileId, int destinationFeatureProfileId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Loads every user profile row that has the source feature profile; these
                    // tracked rows are changed and saved below.
                    var impactedUsers = context.UserProfileInfos.Where(x => x.FeatureProfileID == sourceFeatureProfileId).ToList();
                    foreach (var user in impactedUsers)
                    {
                        user.FeatureProfileID = destinationFeatureProfileId;
                    }

                    // Saves even when no row matched, which writes nothing. The list returned is a
                    // copy of the changed rows.
                    context.SaveChanges();
                    return impactedUsers.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Counts the users with feature profile.
        /// </summary>
        /// <param name="featrueProfileId">The featrue profile identifier.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public int CountUsersWithFeatureProfile(int featrueProfileId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Counts user profile rows with exactly this feature profile ID.
                    return context.UserProfileInfos.Count(x => x.FeatureProfileID == featrueProfileId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Counts the users with admin profile.
        /// </summary>
        /// <param name="adminProfileId">The admin profile id.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public int CountUsersWithAdminProfile(int adminProfileId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Counts user profile rows with exactly this admin profile ID.
                    return context.UserProfileInfos.Count(x => x.AdminProfileID == adminProfileId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Counts the service users.
        /// </summary>
        /// <exception cref="IpPbxControllerException"></exception>
        public int CountServiceUsers()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Uses the same service-user test as IsServiceUserUser, here applied to the
                    // profile rows in a single count query.
                    return context.UserProfileInfos.Count(x =>
                        x.ConferenceUser ||
                        x.ShortName.Equals("FAX") ||
                        x.ShortName.Equals("3pcc") ||
                        x.ShortName.Equals("MEMU") ||
                        x.ShortName.Equals("visgroup") ||
                        x.ShortName.Equals("dcfPool"));
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// Counts the non service users.
        /// </summary>
        /// <exception cref="IpPbxControllerException"></exception>
        public int CountNonServiceUsers()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Counts profile rows that are not conference users and whose short name is
                    // none of FAX, 3pcc, MEMU or visgroup.
                    return context.UserProfileInfos.Count(x =>
                        !x.ConferenceUser &&
                        !x.ShortName.Equals("FAX") &&
                        !x.ShortName.Equals("3pcc") &&
                        !x.ShortName.Equals("MEMU") &&
                        !x.ShortName.Equals("visgroup"));
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Moves the system users to profile.
        /// </summary>
        /// <param name="featureProfileId">The feature profile identifier.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public List<UserProfileInfo> MoveSystemUsersToProfile(int featureProfileId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Selects service users that are not already in the target profile, so users
                    // already in it are neither changed nor returned.
                    var users = context.UserProfileInfos.Where(x => x.FeatureProfileID != featureProfileId && (
                        x.ConferenceUser ||
                        x.ShortName.Equals("FAX") ||
                        x.ShortName.Equals("3pcc") ||
                        x.ShortName.Equals("MEMU") ||
                        x.ShortName.Equals("visgroup") ||
                        x.ShortName.Equals("dcfPool"))
                    ).ToList();

                    foreach (var user in users)
                    {
                        user.FeatureProfileID = featureProfileId;
                    }

                    // SaveChanges runs only when at least one user was moved.
                    if (users.Any())
                    {
                        context.SaveChanges();
                    }

                    return users.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public List<UserProfileInfo> MoveNonSystemUsersFromProfileToProfile(Guid systemUserProfile, Guid deactivatedGlobalId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var users = new List<UserProfileInfo>();
                    // The feature profiles are given by GlobalId and resolved to numeric IDs; an
                    // unknown GlobalId resolves to 0.
                    var systemUserProfileId = context.FeatureProfiles.Where(x => x.GlobalId == systemUserProfile).Select(x => x.FeatureProfileID).FirstOrDefault();
                    var deactivatedUserProfileId = context.FeatureProfiles.Where(x => x.GlobalId == deactivatedGlobalId).Select(x => x.FeatureProfileID).FirstOrDefault();

                    // The candidate list is loaded before the loop, so the per-user service check
                    // below runs its own query on the same context.
                    foreach (var user in context.UserProfileInfos.Where(x => x.FeatureProfileID == systemUserProfileId).ToList()) 
                    {                       
                        // Service users stay in the system profile; only other users are moved to
                        // the deactivated profile and returned.
                        if (IsServiceUserUser(context, user.UserID))
                            continue;
                        user.FeatureProfileID = deactivatedUserProfileId;
                        users.Add(user);
                    }

                    // Nothing is saved when no user was moved.
                    if (users.Count > 0) 
                        context.SaveChanges();

                    return users;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
            }

        public List<UserInfo> ChangeFeatureProfileOnDefinedAmountOfUsers(Guid sourceProfileId, Guid destinationProfileId, int amount)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // A zero or negative amount returns an empty list before any query.
                    if (amount <= 0) return new List<UserInfo>();
                    var destination = context.FeatureProfiles.Where(x => x.GlobalId == destinationProfileId).Select(x => x.FeatureProfileID).FirstOrDefault();
                    // An unknown destination GlobalId resolves to 0 and ends the call without
                    // changing anything.
                    if (destination == 0) return new List<UserInfo>(0);

                    // Takes the users with the highest UserID first. With source users 10 to 13
                    // and amount 3, users 13, 12 and 11 are moved.
                    var users = context.Users.Where(x => x.FeatureProfile.GlobalId == sourceProfileId).OrderByDescending(x => x.UserID).Take(amount).ToList();
                    foreach (var user in users)
                    {
                        user.FeatureProfileID = destination;
                    }

                    context.SaveChanges();
                    // The changed users are turned into UserInfo objects after saving, so the
                    // results show the new feature profile.
                    return users.Select(x => x.ToInfo()).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Counts the system users not in profile.
        /// </summary>
        /// <param name="featrueProfileId">The feature profile identifier.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public int CountSystemUsersNotInProfile(int featrueProfileId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Same selection as MoveSystemUsersToProfile, counted instead of changed, so
                    // it tells how many users that method would move.
                    return context.UserProfileInfos.Count(x => x.FeatureProfileID != featrueProfileId && (
                        x.ConferenceUser ||
                        x.ShortName.Equals("FAX") ||
                        x.ShortName.Equals("3pcc") ||
                        x.ShortName.Equals("MEMU") ||
                        x.ShortName.Equals("visgroup") ||
                        x.ShortName.Equals("dcfPool"))
                    );
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// Adds nt account to user.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <param name="ntAccount">The nt account.</param>
        /// <returns>A value indicating whether the operation was successful.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public bool AddNtAccount(int userId, string ntAccount)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Adds a new row on every call, without looking for an existing identical
                    // account of the user.
                    var userEntry = new UserNTAccount
                    {
                        UserID = userId,
                        NTAccount = ntAccount,
                    };

                    context.UserNTAccounts.Add(userEntry);

                    // True when the insert was written.
                    return (context.SaveChanges() > 0);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Resets all NT accounts for the specified user.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns><c>true</c> if reset was successful; <c>false</c> otherwise.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public bool RemoveNtAccounts(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Loads all of the user's NT account rows so they can be removed in one pass.
                    var ntAccounts = context.UserNTAccounts.Where(u => u.UserID == userId).ToList();

                    if (ntAccounts.Any())
                    {
                        context.UserNTAccounts.RemoveRange(ntAccounts);
                        return (context.SaveChanges() > 0);
                    }
                    // A user with no accounts counts as already reset, so true is returned without
                    // saving.
                    return true;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// Gets the NT accounts of the specified user.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>NT accounts.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public string[] GetNtAccounts(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns only the account strings; an empty array when the user has none.
                    return context.UserNTAccounts.Where(u => u.UserID == userId)
                                  .Select(s => s.NTAccount).ToArray();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Get the 2fa authentication key
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public UserTwoFactorAuthKey GetTwoFactorAuthKey(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns the stored key entity or null; only one key row per user is expected
                    // by the lookups here.
                    return context.UserTwoFactorAuthKeys.FirstOrDefault(x => x.UserId == userId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
        
        /// <summary>
        /// Determines whether the specified user identifier has 2fa authentication key generated.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public bool HasTwoFactorAuthKey(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // A key counts only after it has been marked used. A freshly added or re-added
                    // key has LastUsedAt set to null, so this returns false until
                    // TwoFactorAuthKeyUserd runs.
                    return context.UserTwoFactorAuthKeys.Any(x => x.UserId == userId && x.LastUsedAt != null);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Twoes the factor authentication key userd.
        /// By using this method, it invoked to updated the last uses time,
        /// since it then has been used to log in.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public bool TwoFactorAuthKeyUserd(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var entity = context.UserTwoFactorAuthKeys.FirstOrDefault(x => x.UserId == userId);
                    if (entity != null)
                    {
                        // Stamps the current UTC time, which is what makes HasTwoFactorAuthKey
                        // report the key as present.
                        entity.LastUsedAt = DateTimeOffset.UtcNow;
                        context.SaveChanges();
                        return true;
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Removes the 2fa authentication key.
        /// </summary>
        /// <param name="userId">The user unique identifier.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        public UserTwoFactorAuthKey DeleteTwoFactorAuthKey(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns the removed entity, or null when the user had no key and nothing was
                    // saved.
                    var entity = context.UserTwoFactorAuthKeys.FirstOrDefault(x => x.UserId == userId);
                    if (entity != null)
                    {
                        context.UserTwoFactorAuthKeys.Remove(entity);
                        context.SaveChanges();
                    }
                    return entity;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Sets the 2fa authentication key.
        /// </summary>
        /// <param name="entry">The entry.</param>
        /// <exception cref="IpPbxControllerException"></exception>
        /// <remarks>If key has already been set, it will be overritten</remarks>
        public UserTwoFactorAuthKey AddTwoFactorAuthKey(UserTwoFactorAuthKey entry)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // If the user already has a key, that row is overwritten rather than a second
                    // row being added.
                    var existing = context.UserTwoFactorAuthKeys.FirstOrDefault(x => x.UserId == entry.UserId);
                    if (existing != null)
                    {
                        existing.PresharedKeyEncrypted = entry.PresharedKeyEncrypted;
                        // Replacing the key clears LastUsedAt and resets CreatedAt, so the new key
                        // must be marked used again before HasTwoFactorAuthKey is true.
                        existing.LastUsedAt = null;
                        existing.CreatedAt = DateTimeOffset.UtcNow;
                        context.SaveChanges();
                        return existing;
                    }
                    else
                    {
                        // A new key is stored with the CreatedAt and LastUsedAt values the caller
                        // put on the entry.
                        var added = context.UserTwoFactorAuthKeys.Add(entry);
                        context.SaveChanges();
                        return added;
                    }                    
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the user identity informations.
        /// </summary>
        /// <param name="userId">The user identifier.</param>
        /// <returns>User identity instance containing identity information.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public UserIdentity GetUserIdentity(int userId)
        {
            try
            {
                using (var context = CreateUserViewContext())
                {
                    // Read from the user-view context; null when the view has no row for the user.
                    return context.UserIdentityView.FirstOrDefault(x => x.UserId == userId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the administrator profiles.
        /// </summary>
        /// <returns>Collection of administrator profiles.</returns>
        /// <exception cref="IpPbxControllerException"></exception>
        public ICollection<AdminProfile> GetAdministratorProfiles(bool includeRoles = false)
        {
            try
            {
                using (var context = CreateContext())
                {
                    context.Configuration.AutoDetectChangesEnabled = false;
                    // With includeRoles, each profile's AdminProfileEntries are loaded in the same
                    // query; otherwise only the profile rows are read.
                    if (includeRoles)
                    {
                        return context.AdminProfiles.AsQueryable()
                            .Include(x => x.AdminProfileEntries).ToList();
                    }
                    return context.AdminProfiles.ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public int GetDefaultMediaEncryptionType(int userId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Loads the full user row just to read one column.
                    var user = context.Users.FirstOrDefault(x => x.UserID == userId);
                    if (user != null)
                        return user.MediaEncryptionType;
                    // An unknown user gives 0, so callers cannot tell it apart from a stored value
                    // of 0.
                    return 0;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        public void PutDefaultMediaEncryptionType(int userId, int defaultMediaEncryptionType)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var user = context.Users.FirstOrDefault(x => x.UserID == userId);
                    // The value is cast to short. In the default unchecked context, out-of-range
                    // values wrap: 70000 is stored as 4464.
                    if (user != null)
                        user.MediaEncryptionType = (short) defaultMediaEncryptionType;
                    // Also runs for an unknown user, where nothing is modified and nothing is
                    // written.
                    context.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the user count.
        /// </summary>
        /// <exception cref="IpPbxControllerException"></exception>
        public int GetUsersCount()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Counts only users with a null short name or the short name "admin", the same
                    // rule the web admin views use to hide system users.
                    return context.Users.Where(x => x.ShortName == null || x.ShortName == "admin")
                        .Count();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets all WebViewUserIds
        /// </summary>
        /// <returns>List of UserIds</returns>
        public List<int> GetWebViewUserIds()
        {
            try
            {
                using (var context = CreateUserViewContext())
                {
                    // Returns the ID of every row in the web view, with no short-name or admin
                    // filtering.
                    return context.UserWebView.Select(user => user.UserID).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Gets the groups count.
        /// </summary>
        /// <exception cref="IpPbxControllerException"></exception>
        public int GetGroupsCount()
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Counts every group row.
                    return context.Groups.Count();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }
    }
}
