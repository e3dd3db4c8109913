/*
 * Collects the configuration changes made during one unit of work in a keyed dictionary, then
 * writes them as change-log entries through a DMChangeLog instance. Callers either set the
 * Current* context and call Add with a kind of change, or call one of the typed Log methods. Those
 * methods resolve owner and item names from local caches or ObjectNames and build a Change. The
 * protected Add(Change) drops any change whose key is already stored, and on the way in it flags
 * phone-book reloads and per-user phone notifications. WriteChangeLog passes each stored change
 * through the virtual Proccess hook, where the derived fax, feature profile and script logs
 * rewrite values or names, before staging and writing the entries.
 */
using IpPbx.Configuration.Model.Info;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ChangeLog;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using RenviLix.Transport.FeatureProfiles;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using TFile = RenviLix.Transport.FilesLocations.TFile;

namespace RenviLix.ChangeManagement.Logging
{
    #region Manage list of changes

    /// <summary>
    /// Only one change can be stored per Change key, so the first change logged for a given owner,
    /// item, kind and attribute is the one that gets written.
    /// </summary>
    public class ChangeLog  // handles list OnChanges along all ConfigData object contexts
    {
        #region Member
        private static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo(SWConfigDataSharedLib.Tracing.TraceModules.ChangeManagement, typeof(ChangeLog));
        /// <summary>
        /// Created in each constructor with the acting user's name. It receives one AddLogEntry
        /// call per stored change and a single WriteLogEntries call in WriteChangeLog.
        /// </summary>
        protected LanvaNex.Datamanager.ChangeLog.DMChangeLog dm;

        // buffered result lists for often queried names
        protected Dictionary<int, string> internals = new Dictionary<int, string>(100); // internal numbers
        /// <summary>
        /// Maps feature profile ID to name, filled by AddFeatureProfile or
        /// LoadAllFeatureProfileNames. Only the feature profile entry methods read it, to fill in a
        /// missing owner name.
        /// </summary>
        protected Dictionary<int, string> featureProfiles = new Dictionary<int, string>(10); // profile names
        /// <summary>
        /// Keyed by Change.Key, this dictionary is the whole pending log and Count reports its
        /// size. WriteChangeLog does not empty it.
        /// </summary>
        protected Dictionary<string, Change> list = new Dictionary<string, Change>(20); // collected changes by key
        /// <summary>
        /// Holds the IDs marked by CheckForDCFRelevantChanges; SetNotifyPhoneRequiredForUser keeps
        /// it free of duplicates.
        /// </summary>
        protected List<int> notifyPhoneRequired = new List<int>(); // DCF relevant Changes

        /// <summary>
        /// One instance shared by all logs; FeatureProfileChangeLog indexes it by feature ID to get
        /// a localized feature name for profile entries.
        /// </summary>
        internal static FeatureList FeatureListNames = new FeatureList();
        internal class FeatureList : SWConfigDataSharedLib.Config.FeatureListBase
        {
            /// <summary>
            /// Hands the base class's AllUserFeatureIDs set to the base constructor.
            /// </summary>
            internal FeatureList() : base(SWConfigDataSharedLib.Config.FeatureListBase.AllUserFeatureIDs)
            {
            }
        }
        #endregion

        #region Properties

        // keep track, which userData object was changed in the current transaction
        public int CurrentID {get; set;}
        /// <summary>
        /// The context-based Add uses this as the item name without a null check, whereas a null
        /// CurrentOwnerName is replaced by an empty string.
        /// </summary>
        public string CurrentName { get; set; }
 
        /// <summary>
        /// user- or group-ID for nested objects like number or other ConfigData object. 0 for changes on UserData objects itself
        /// </summary>
        public int CurrentOwnerID { get; set; }

        /// <summary>
        /// name of user or group for nested objects like number or other ConfigData object. empty for changes on UserData objects itself
        /// </summary>
        public string CurrentOwnerName { get; set; }

        /// <summary>
        /// Counts distinct keys, so changes rejected as duplicates are not included.
        /// </summary>
        public int Count { get { return list.Count; } }
        // Property used to detect, if phone book entries were changed => phone book and LDAP integration will need to re-import all available entries

        internal bool ReloadPhoneBookRequired { get; set; }

        #endregion

        #region helpers
        /// <summary>
        /// Runs from Add(Change) for every newly accepted change. The flag only ever goes from
        /// false to true here, so once any relevant change has been seen, the remaining checks are
        /// skipped.
        /// </summary>
        protected void CheckForPhonebookRelevantChanges(Change change)
        {
            if (ReloadPhoneBookRequired) return;
            
            // The first check looks at the kind alone; for example, an InternalAdd sets the flag
            // and the return on the next line ends the method.
            CheckForPhonebookRelevantChanges(change.KindOfChange);
            if (ReloadPhoneBookRequired) return;
            // A user modification counts only when it touches the Name or Comment attribute; the
            // comparison is case-sensitive, so "name" would not match.
            if (change.KindOfChange == KindOfChange.UserModify)
            {
                if ("Name".Equals(change.AttributeName) || "Comment".Equals(change.AttributeName))
                {
                    ReloadPhoneBookRequired = true;
                }
            }
        }


        /// <summary>
        /// Marks a user for a phone notification when a UserModify touches UseAsSystemPhone or
        /// Name. The early exit tests the change's OwnerID, while the mark is set on its ItemID.
        /// </summary>
        protected void CheckForDCFRelevantChanges(Change change)
        {
            if (IsNotifyPhoneRequiredForUser(change.OwnerID))
                return;
            if (change.KindOfChange == KindOfChange.UserModify)
            {
                if("UseAsSystemPhone".Equals(change.AttributeName) || "Name".Equals(change.AttributeName))
                {
                    SetNotifyPhoneRequiredForUser(change.ItemID);
                }
            }
        }

        /// <summary>
        /// The linear search keeps each ID at most once, so marking the same user twice leaves a
        /// single entry.
        /// </summary>
        private void SetNotifyPhoneRequiredForUser(int userID)
        {
            if (!notifyPhoneRequired.Any(entry => entry == userID))
                notifyPhoneRequired.Add(userID);
        }

        /// <summary>
        /// A linear scan over the marked IDs that returns false for any ID never marked.
        /// </summary>
        internal bool IsNotifyPhoneRequiredForUser(int userID)
        {
            return notifyPhoneRequired.Any(entry => entry == userID);
        }
        

        /// <summary>
        /// The kind-based half of the phone-book check. Kinds not listed fall to default and leave
        /// the flag unchanged; UserModify, for instance, is handled only by the attribute check in
        /// the Change overload.
        /// </summary>
        protected void CheckForPhonebookRelevantChanges(KindOfChange kindOfChange)
        {
            if (ReloadPhoneBookRequired) return;
            switch (kindOfChange)
            {
                // these changes are relevant
                case KindOfChange.UserAdd:
                case KindOfChange.UserRemove:
                case KindOfChange.GroupAdd:
                case KindOfChange.PickUpGroupRemoved:
                case KindOfChange.GroupModify:
                case KindOfChange.InternalAdd:
                case KindOfChange.InternalRemove:
                case KindOfChange.GroupInternalAdd:
                case KindOfChange.GroupInternalRemove:
                case KindOfChange.PublicNumberAdd:
                case KindOfChange.PublicNumberRemove:
                    ReloadPhoneBookRequired = true;
                    break;
                default:
                    break;
            }
        }
        #endregion

        #region construction
        /// <summary>
        /// Takes the acting user's name from the current principal's identity, so a principal must
        /// be available when this constructor runs. The other constructor lets the caller supply
        /// the name instead.
        /// </summary>
        public ChangeLog()
        {
            ReloadPhoneBookRequired = false;
            dm = new LanvaNex.Datamanager.ChangeLog.DMChangeLog(CalleNex.GetCurrentPrincipal().Identity.Name);
        }

        public ChangeLog(string currentUserName)
        {
            ReloadPhoneBookRequired = false;
            dm = new LanvaNex.Datamanager.ChangeLog.DMChangeLog(currentUserName);
        }
        #endregion

        #region add objects relevant for generation change descriptions
        /// <summary>
        /// User and group names are handed to ObjectNames, the same class the Log methods query for
        /// those names. Internal numbers and feature profiles are cached in this instance instead.
        /// </summary>
        public void AddUserName(int userID, string name)
        {
            ObjectNames.AddUserName(userID, name);
        }
        public void AddGroupName(int groupID, string name)
        {
            ObjectNames.AddGroupName(groupID, name);
        }
        /// <summary>
        /// Overwrites any number already cached for the ID. The public-number and substitute
        /// methods read this cache.
        /// </summary>
        public void AddInternal(int internalNumberID, string number)
        {
            internals[internalNumberID] = number;
        }

        /// <summary>
        /// Converts a ChangeInfo into an unowned Change (owner 0, no foreign key), so its key is
        /// built from item ID, type and attribute name only.
        /// </summary>
        public bool Add(ChangeInfo change)
        {
            return Add(new Change(change.ItemId, change.ItemName, change.Type,
                                   change.NewValue, change.ItemAttributeName, change.OldValue));
        }
        

        public void AddFeatureProfile(int featureProfileID, string name)
        {
            featureProfiles[featureProfileID] = name;
        }

        /// <summary>
        /// Reads the feature profile value list through DMUser. Column 0 must hold the int ID and
        /// column 1 the string name, or the casts throw; rows overwrite cached entries with the
        /// same ID.
        /// </summary>
        private void LoadAllFeatureProfileNames()
        {
            DataSet ds = new DMUser().getValueLists(DMUser.ValueLists.FeatureProfile);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                featureProfiles[(int)row[0]] = (string)row[1];
            }
            ClassTrace.Trace("LoadAllFeatureProfileNames", "{0} feature profile names read", featureProfiles.Count);
        }

        /// <summary>
        /// Follows the same pattern as the feature profile load. resolveMembershipNames calls it
        /// when an internal number ID is not yet cached.
        /// </summary>
        protected void LoadAllInternalNames()
        {
            DataSet ds = new DMUser().getValueLists(DMUser.ValueLists.Internals);
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                internals[(int) row[0]] = (string) row[1];
            }
            ClassTrace.Trace("LoadAllInternalNames", "{0} internal numbers read", internals.Count);
        }
        #endregion

        #region Log methods

        /// <summary>
        /// Builds a change from the current context: the owner comes from CurrentOwnerID and
        /// CurrentOwnerName, the item from CurrentID and CurrentName. For example, CurrentOwnerID 0
        /// and CurrentID 42 with kind UserModify and attribute "Name" give the key
        /// "42.UserModify.Name".
        /// </summary>
        public virtual bool Add(KindOfChange kindOfChange, object newValue,
                        string attributeName = null, object oldValue = null,
                        Change.ForeignKeyType foreignKey = Change.ForeignKeyType.None)
        {
            return Add(new Change(CurrentOwnerID, CurrentOwnerName != null ? CurrentOwnerName : string.Empty, 
                                CurrentID, CurrentName,  
                                kindOfChange, newValue, 
                                attributeName, oldValue,
                                foreignKey));
        }



        #region add or remove internal phoneNumbers
        #region to user
        /// <summary>
        /// Logs a new internal number under its owning user or group. When no owner name is passed
        /// it is looked up; if both UserID and GroupID are positive, the group name wins because it
        /// is assigned last.
        /// </summary>
        public bool LogInternalAdded(TInternalNumber config, string ownerName = null)
        {
            if (string.IsNullOrEmpty(ownerName))
            {
                if (config.UserID != null)
                {
                    if (config.UserID.Value > 0)
                        ownerName = ObjectNames.GetUserName(config.UserID.Value);
                }
                if (config.GroupID != null)
                {
                    if (config.GroupID.Value > 0)
                        ownerName = ObjectNames.GetGroupName(config.GroupID.Value);
                }
            }
            // Conference numbers also keep one running counter change per user. The first records
            // NumOwnerInternals as the old value and one more as the new value; later ones in the
            // same log bump the new value. For example, NumOwnerInternals 3 and two conference
            // numbers added give old 3, new 5.
            if(config.IsConferenceNumber)
            {
                if(config.UserID != null)
                {
                    // This must match the key the Change below gets: the five-argument constructor
                    // uses owner 0 and no attribute, so both are "userID.ConferenceAdd".
                    string key = Change.CreateKey(0, config.UserID.Value, KindOfChange.ConferenceAdd);
                    if (!list.ContainsKey(key))
                    {
                        Change change = new Change(config.UserID.Value, ownerName, KindOfChange.ConferenceAdd, config.NumOwnerInternals + 1, null, config.NumOwnerInternals);
                        // The result of this Add is not returned; the method's return value comes
                        // from the internal number change below.
                        Add(change);
                    }
                    else
                    {
                        Change change = list[key];
                        change.NewValue = (int) change.NewValue + 1;
                    }
                }
            }
            // User ownership is checked first, so a number with a positive UserID is logged as a
            // user change even if GroupID is also set. Fax numbers get the fax kinds.
            if (config.UserID != null)
            {
                if (config.UserID.Value > 0)
                {
                    return Add(new Change(config.UserID.Value, ownerName, 
                                config.InternalNumberID, config.Number, 
                                config.IsFaxNumber ? KindOfChange.FaxInternalAdd : KindOfChange.InternalAdd,
                                config.Number));
                }
            }
            if (config.GroupID != null)
            {
                if (config.GroupID.Value > 0)
                {
                    return Add(new Change(config.GroupID.Value, ownerName, config.InternalNumberID, config.Number, 
                                    config.IsFaxNumber ? KindOfChange.GroupFaxInternalAdd : KindOfChange.GroupInternalAdd, 
                                    config.Number));
                }
            }
            // Reached when neither ID is positive, so nothing but a possible conference counter
            // was logged.
            return false;
        }

        /// <summary>
        /// Mirrors LogInternalAdded, except that the number goes into the old value and both the
        /// new value and the attribute are null.
        /// </summary>
        public bool LogInternalRemoved(TInternalNumber config, string ownerName = null)
        {
            if (string.IsNullOrEmpty(ownerName))
            {
                if (config.UserID != null)
                {
                    if (config.UserID.Value > 0)
                        ownerName = ObjectNames.GetUserName(config.UserID.Value);
                }
                if (config.GroupID != null)
                {
                    if (config.GroupID.Value > 0)
                        ownerName = ObjectNames.GetGroupName(config.GroupID.Value);
                }
            }
            if(config.IsConferenceNumber)
            {
                if(config.UserID != null)
                {
                    // Removals share the ConferenceAdd key with additions, so adding and removing
                    // one conference number in the same log cancel out. For example, 3 becomes 4
                    // and then returns to 3.
                    string key = Change.CreateKey(0, config.UserID.Value, KindOfChange.ConferenceAdd);
                    if (!list.ContainsKey(key))
                    {
                        Change change = new Change(config.UserID.Value, ownerName, KindOfChange.ConferenceAdd, config.NumOwnerInternals - 1, null, config.NumOwnerInternals);
                        Add(change);
                    }
                    else
                    {
                        Change change = list[key];
                        change.NewValue = (int) change.NewValue - 1;
                    }
                }
            }
            if (config.UserID != null)
            {
                if (config.UserID.Value > 0)
                {
                    return Add(new Change(config.UserID.Value, ownerName, config.InternalNumberID, config.Number, 
                                    config.IsFaxNumber ? KindOfChange.FaxInternalRemove: KindOfChange.InternalRemove, 
                                    null, null, config.Number));
                }
            }
            if (config.GroupID != null)
            {
                if (config.GroupID.Value > 0)
                {
                    return Add(new Change(config.GroupID.Value, ownerName, config.InternalNumberID, config.Number, 
                                    config.IsFaxNumber ? KindOfChange.GroupFaxInternalRemove : KindOfChange.GroupInternalRemove, 
                                    null, null, config.Number));
                }
            }
            return false;
        }
        #endregion
        #endregion

        #region Public Numbers
        /// <summary>
        /// A public number's owner is its internal number: the owner ID is InternalNumberID and,
        /// unless a name is given, the owner name is the cached number string. On a cache miss, an
        /// empty or null name stays as it is.
        /// </summary>
        public bool LogPublicAdded(TPublicNumber config, string ownerName = null)
        {
            if (string.IsNullOrEmpty(ownerName) && internals.ContainsKey(config.InternalNumberID))
                ownerName = internals[config.InternalNumberID];
            return Add(new Change(config.InternalNumberID, ownerName, config.PublicNumberID, config.Number, KindOfChange.PublicNumberAdd, config.Number));
        }
        public bool LogPublicRemoved(TPublicNumber config, string ownerName = null)
        {
            if (string.IsNullOrEmpty(ownerName) && internals.ContainsKey(config.InternalNumberID))
                ownerName = internals[config.InternalNumberID];
            // Removal passes empty strings for the new value and attribute. CreateKey treats an
            // empty attribute like none, so the key is "internalID.publicID.PublicNumberRemove".
            return Add(new Change(config.InternalNumberID, ownerName, config.PublicNumberID, config.Number, KindOfChange.PublicNumberRemove, string.Empty, string.Empty, config.Number));
        }
        #endregion

        #region Membership Handling
        /// <summary>
        /// Each output starts as an empty string and is filled only for a non-null ID. For an
        /// uncached internal number, the whole internal list is reloaded once and looked up again;
        /// if the number is still missing, TryGetValue leaves the output null.
        /// </summary>
        private void resolveMembershipNames(int? groupID, out string groupName, int? userID, out string userName, int? internalID, out string internalNumber)
        {
            userName = string.Empty;
            groupName = string.Empty;
            internalNumber = string.Empty;

            if (userID != null)
            {
                userName = ObjectNames.GetUserName(userID.Value);
            }
            if (groupID != null)
            {
                groupName = ObjectNames.GetGroupName(groupID.Value);
            }
            if (internalID != null)
            {
                if (!internals.TryGetValue(internalID.Value, out internalNumber))
                {
                    LoadAllInternalNames();
                    internals.TryGetValue(internalID.Value, out internalNumber);
                }
            }
        }


        /// <summary>
        /// The group is the owner and the user is the item; the user name goes into the old value,
        /// and no internal number is looked up.
        /// </summary>
        public bool LogMembershipRemoved(TMembership config)
        {
            string groupName, userName, sInternalNumber;
            resolveMembershipNames(config.GroupID,out groupName, config.UserID, out userName, null, out sInternalNumber);

            return Add(new Change(config.GroupID, groupName, config.UserID, userName, KindOfChange.GroupMemberRemove, string.Empty, string.Empty, userName));
        }

        public bool LogMembershipAdded(TMembership config)
        {
            string groupName, userName, internalnumber;
            resolveMembershipNames(config.GroupID, out groupName, config.UserID, out userName, null, out internalnumber);
            return Add(new Change(config.GroupID, groupName, config.UserID, userName, KindOfChange.GroupMemberAdd, userName));
        }


        /// <summary>
        /// Records an attribute change on a membership with the caller's new and old values. The
        /// key includes the attribute name, so several attributes of one membership can be logged
        /// together.
        /// </summary>
        public bool LogMembershipChanged(TMembership config, string attributeName, object newValue, object oldValue)
        {
            string groupName, userName, internalnumber;
            resolveMembershipNames(config.GroupID, out groupName, config.UserID, out userName, null, out internalnumber);
            groupName = ObjectNames.GetGroupName(config.GroupID);
            return Add(new Change(config.GroupID, groupName, config.UserID, userName, KindOfChange.GroupMemberModify, newValue, attributeName, oldValue));
        }

        #endregion

        #region Substitutes
        // substitutes are applied to internals, not to groups or users

        public bool LogSubstituteAdded(TSubstitutedNumber config)
        {
            // Resolves the group, user and substituted internal number names. The number string,
            // which may be null if unknown, becomes the new value.
            string groupName, userName, internalnumber;
            resolveMembershipNames(config.GroupID, out groupName, config.UserID, out userName, config.InternalNumberID, out internalnumber);
            
            // A group ID takes precedence over a user ID. These changes are unowned, with the
            // group or user as the item, so the key is for example "7.GroupInternalSubstituteAdd".
            // A second substitute for the same group in one log gets the same key and is not
            // stored.
            if (config.GroupID.HasValue)
            {
                return Add(new Change(config.GroupID.Value, groupName, KindOfChange.GroupInternalSubstituteAdd, internalnumber));
            }
            else if (config.UserID.HasValue)
            {
                return Add(new Change(config.UserID.Value, userName, KindOfChange.SubstituteAdd, internalnumber));
            }
            // Neither ID is set, so nothing is logged.
            return false;
        }

        public bool LogSubstituteRemoved(TSubstitutedNumber config)
        {
            string groupName, userName, internalnumber;
            resolveMembershipNames(config.GroupID, out groupName, config.UserID, out userName, config.InternalNumberID, out internalnumber);

            if (config.GroupID.HasValue)
            {
                return Add(new Change(config.GroupID.Value, groupName, KindOfChange.GroupInternalSubstituteRemove,
                    null, null, internalnumber));
            }
            else if (config.UserID.HasValue)
            {
                return Add(new Change(config.UserID.Value, userName, KindOfChange.SubstituteRemove, 
                    null, null, internalnumber));
            }
            return false;
        }
        #endregion
        #endregion

        #region Manage list
        /// <summary>
        /// Resets the context used by Add(KindOfChange, ...) so that a following change is not
        /// attributed to the previous item or owner.
        /// </summary>
        public void ClearCurrent()
        {
            CurrentID = 0;
            CurrentName = string.Empty;
            CurrentOwnerID = 0;
            CurrentOwnerName = string.Empty;
        }
        /// <summary>
        /// The single entry point into the pending list. A null change yields false, and an
        /// existing key yields false while leaving the stored change untouched. Only an accepted
        /// change runs the phone-book and notification checks before being stored.
        /// </summary>
        protected bool Add(Change change)
        {
            if (change == null) return false;
            if (list.ContainsKey(change.Key))
            {
                return false;
            }
            CheckForPhonebookRelevantChanges(change);
            CheckForDCFRelevantChanges(change);
            list.Add(change.Key, change);
            return true;
        }

        /// <summary>
        /// Builds one line per stored change via Change.ToString for the verbose trace block; the
        /// capacity assumes about 200 characters per change.
        /// </summary>
        private string Verbose()
        {
            StringBuilder bufferedChanges = new StringBuilder(list.Count * 200);
            foreach (Change change in list.Values)
            {
                bufferedChanges.AppendLine(change.ToString());
            }
            return bufferedChanges.ToString();
        }

        /// <summary>
        /// Replaces every stored old value with an empty string, so WriteChangeLog writes empty old
        /// values for all pending changes.
        /// </summary>
        public void SetAllOriginalValuesToNull()
        {
            foreach (Change change in list.Values)
            {
                change.OldValue = string.Empty;
            }
        }
        #endregion

        #region write ChangeLog
        /// <summary>
        /// A hook called for each change just before it is staged; the base does nothing and
        /// subclasses rewrite values or names. The key was fixed at construction, so changes made
        /// here do not affect duplicate detection.
        /// </summary>
        protected virtual void Proccess(Change change)
        {
        }

        /// <summary>
        /// Order matters: each change goes through Proccess, then AddLogEntry with null values
        /// turned into empty strings, and WriteLogEntries runs only after the loop. Any exception
        /// is traced with its message and swallowed, so callers see no failure, and the pending
        /// list is kept either way.
        /// </summary>
        public virtual void WriteChangeLog()
        {
            try
            {
                StopWatch stopWatch = new StopWatch();
                foreach (Change change in list.Values)
                {
                    Proccess(change);
                    dm.AddLogEntry(change.KindOfChange, change.OwnerName, change.ItemName, change.AttributeName,
                        change.OldValue == null ? string.Empty : change.OldValue.ToString(), 
                        change.NewValue == null ? string.Empty : change.NewValue.ToString());
                }
                dm.WriteLogEntries();
                // Count is the number of stored changes, and the elapsed time comes from the
                // StopWatch started before the loop.
                ClassTrace.TraceInfo("WriteChangeLog", "{0}: {1} ChangeLogEntries written in: {2} ms", GetType().Name, Count,stopWatch.Stop().TotalMilliseconds);
                // The full per-change dump is built only at verbose trace level, so the string
                // work is skipped otherwise.
                if (ClassTrace.TraceSwitch.Level == System.Diagnostics.TraceLevel.Verbose)
                {
                    SWConfigDataSharedLib.Tracing.STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, Verbose());
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("WriteChangeLog", "{0}: {1}", GetType().Name, ex.Message);
            }
        }
        #endregion
    }
    #endregion

    #region derived
    /// <summary>
    /// Fax channels are logged as unowned changes, and integer enum values are turned into enum
    /// names when the log is written.
    /// </summary>
    public class FaxServerChangeLog : ChangeLog
    {
        #region Fax Channels (Masterbook)
        public bool LogChannelAdded(TFaxChannel config)
        {
            return Add(new Change(config.ChannelID, config.Name, KindOfChange.FaxChannelAdd, config.Name));
        }


        public bool LogChannelRemoved(TFaxChannel config)
        {
            return Add(new Change(config.ChannelID, config.Name, KindOfChange.FaxChannelRemove, string.Empty, string.Empty, config.Name));
        }
        #endregion

        /// <summary>
        /// The enum is chosen by ForeignKey, and only boxed int values are converted, so a value
        /// that is already a string or null passes through unchanged. For example, ForeignKey
        /// ActivityLogType with NewValue 2 is replaced by the EActivityLogType name for 2 before
        /// writing.
        /// </summary>
        protected override void Proccess(Change change)
        {
            switch (change.ForeignKey)
            {
                case Change.ForeignKeyType.FaxChannelReservationMode:
                    if (change.OldValue != null && change.OldValue is int)
                        change.OldValue = ((EFaxChannelReservationMode)((int)change.OldValue)).ToString();
                    if (change.NewValue != null && change.NewValue is int)
                        change.NewValue = ((EFaxChannelReservationMode)((int)change.NewValue)).ToString();
                    break;
                case Change.ForeignKeyType.ActivityLogType:
                    if (change.OldValue != null && change.OldValue is int)
                        change.OldValue = ((EActivityLogType)((int)change.OldValue)).ToString();
                    if (change.NewValue != null && change.NewValue is int)
                        change.NewValue = ((EActivityLogType)((int)change.NewValue)).ToString();
                    break;
                case Change.ForeignKeyType.AttachmentFormat:
                    if (change.OldValue != null && change.OldValue is int)
                        change.OldValue = ((EFaxServerConfigConfirmationToEmailAttachmentFormat)((int)change.OldValue)).ToString();
                    if (change.NewValue != null && change.NewValue is int)
                        change.NewValue = ((EFaxServerConfigConfirmationToEmailAttachmentFormat)((int)change.NewValue)).ToString();
                    break;
                case Change.ForeignKeyType.FaxServerConfigConfirmationMode:
                    if (change.OldValue != null && change.OldValue is int)
                        change.OldValue = ((EFaxServerConfigConfirmationMode)((int)change.OldValue)).ToString();
                    if (change.NewValue != null && change.NewValue is int)
                        change.NewValue = ((EFaxServerConfigConfirmationMode)((int)change.NewValue)).ToString();
                    break;
                default:
                    break;
            }
        }
    }




    /// <summary>
    /// Profiles themselves are logged as unowned changes, while profile entries are owned by their
    /// profile.
    /// </summary>
    public class FeatureProfileChangeLog : ChangeLog
    {
        #region Feature Profiles
        public bool LogFeatureProfileAdded(TFeatureProfile config)
        {
            return Add(new Change(config.FeatureProfileID, config.Name, KindOfChange.ProfileAdd, config.Name));
        }


        public bool LogFeatureProfileRemoved(TFeatureProfile config)
        {
            return Add(new Change(config.FeatureProfileID, config.Name, KindOfChange.ProfileRemove, string.Empty, string.Empty, config.Name));
        }
        #endregion

        #region feature profiles (User data)
        /// <summary>
        /// The owner is the feature profile and the item is the entry; both the item name and the
        /// new value are the localized feature name. The owner name falls back to the profile name
        /// cache.
        /// </summary>
        public bool LogFeatureProfileEntryAdded(TFeatureProfileEntry config, string ownerName = null)
        {
            if (string.IsNullOrEmpty(ownerName) && featureProfiles.ContainsKey(config.FeatureProfileID))
                ownerName = featureProfiles[config.FeatureProfileID];
            return Add(new Change(config.FeatureProfileID, ownerName, config.EntryID, FeatureListNames[config.FeatureID].NameLocalized, KindOfChange.ProfileFeatureAdd, FeatureListNames[config.FeatureID].NameLocalized));
        }
        public bool LogFeatureProfileEntryRemoved(TFeatureProfileEntry config, string ownerName = null)
        {
            if (string.IsNullOrEmpty(ownerName) && featureProfiles.ContainsKey(config.FeatureProfileID))
                ownerName = featureProfiles[config.FeatureProfileID];

            return Add(new Change(config.FeatureProfileID, ownerName, config.EntryID, FeatureListNames[config.FeatureID].NameLocalized, KindOfChange.ProfileFeatureRemove, null, null, FeatureListNames[config.FeatureID].NameLocalized));
        }
        #endregion

        /// <summary>
        /// For profile feature entries, the owner name (the profile name) becomes the item name and
        /// the owner name is cleared. The written entry thus shows the profile as the item, while
        /// the feature name remains in the old or new value.
        /// </summary>
        protected override void Proccess(Change change)
        {
            switch (change.KindOfChange)
            {
                case KindOfChange.ProfileFeatureAdd:
                case KindOfChange.ProfileFeatureRemove:
                    // in the case of UserData features exchange the OwnerName with ItemName because OwnerName can be set to profileName later
                    change.ItemName = change.OwnerName;
                    change.OwnerName = string.Empty;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Every script change uses item ID CommonCompanyUserID, either owned by a user or unowned for
    /// company-wide scripts.
    /// </summary>
    public class FileChangeLog : ChangeLog
    {
        /// <summary>
        /// Used as the item ID, not the owner. For company scripts it is the only ID in the key,
        /// for example "1.ComPortAppsScriptAdd".
        /// </summary>
        private const int CommonCompanyUserID = 1;

        public FileChangeLog() { }
        public FileChangeLog(string currentUserName) : base(currentUserName) { }
        /// <summary>
        /// A UserID of null or 0 means a company script. The key holds no file name, so within one
        /// log only the first script add per user, or the first company script add, is stored, and
        /// later ones return false.
        /// </summary>
        public bool LogScriptAdded(TFile config)
        {
            if (config.UserID != null && config.UserID != 0)
            {
                string userName = ObjectNames.GetUserName(config.UserID.Value);
                return Add(new Change(config.UserID.Value, userName,
                            CommonCompanyUserID,
                            config.Name,
                            KindOfChange.UserScriptAdd,
                            config.Name));
            }
            else
            {
                return Add(new Change(CommonCompanyUserID,
                        config.Name,
                        KindOfChange.ComPortAppsScriptAdd,
                        config.Name));
            }
        }
        
        /// <summary>
        /// Removal puts the file name in the old value and leaves the new value and attribute null.
        /// </summary>
        public bool LogScriptFileRemoved(TFile config)
        {
            if (config.UserID != null && config.UserID.Value != 0)
            {
                string userName = ObjectNames.GetUserName(config.UserID.Value);
                return Add(new Change(config.UserID.Value, userName,
                            CommonCompanyUserID,
                            config.Name,
                            KindOfChange.UserScriptRemove,
                            null, null, config.Name));
            }
            else
            {
                return Add(new Change(CommonCompanyUserID,
                        config.Name,
                        KindOfChange.ComPortAppsScriptRemove,
                        null, null, config.Name));
            }
        }

        /// <summary>
        /// A modification logs the file name as both the new and the old value, recording which
        /// file changed rather than what changed in it.
        /// </summary>
        public bool LogScriptFileChanged(TFile config)
        {
            if (config.UserID != null && config.UserID.Value != 0)
            {
                string userName = ObjectNames.GetUserName(config.UserID.Value);
                return Add(new Change(config.UserID.Value, userName,
                            CommonCompanyUserID,
                            config.Name,
                            KindOfChange.UserScriptModify,
                            config.Name, null, config.Name));
            }
            else
            {
                return Add(new Change(CommonCompanyUserID,
                        config.Name,
                        KindOfChange.ComPortAppsScriptModify,
                        config.Name, null, config.Name));
            }
        }
    }
    #endregion
}
