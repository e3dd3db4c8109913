/*
 * Stores per-user profile data in two kinds of named lists: line key lists, whose entries are
 * keyed by line key number, and key/value lists, whose entries are keyed by the name of a shared
 * key row. Each public method opens a context, delegates to an internal method that takes that
 * context, and routes exceptions through HandleException. A caller that already holds a context
 * can reuse the internal methods directly. A list is found by user id plus the enum member's name
 * as a string, is created on first save, and has its entries upserted from the input.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using IpPbx.Web.Controller.Common;
using IpPbx.Web.Controller.Context;
using IpPbx.Web.Controller.Entities;
using IpPbx.Web.Model;

namespace IpPbx.Web.Controller
{
    public class UserProfiles : Common.Controller
    {
        #region Enums

        /// <summary>
        /// Members are stored by their ToString name in the list's Name column, so renaming a
        /// member orphans existing lists. The @ prefix only allows the keyword as a name, and the
        /// stored name is "default".
        /// </summary>
        public enum LineKeyListName
        {
            // used for everything else
            @default,

            // stores line key configuration for a mobile
            Mobile,

            // stores line key configuration for a mac
            Mac
        }

        /// <summary>
        /// The same rule applies here: the member name, such as "userSettings" with its lower-case
        /// first letter, is what is matched in the database.
        /// </summary>
        public enum KeyValuePairListName
        {
            // used for normal user data
            Main,

            // used for mobile user data
            Mobile,

            // used for mac user data
            Mac,

            // the user's settings as the REST API stores them
            userSettings,
        }

        #endregion

        #region Constructor

        public UserProfiles()
        {

        }
        public UserProfiles(string connectionString)
            : base(connectionString)
        {
            ConnectionString = connectionString;
        }


        #endregion

        #region Public methods

        public ICollection<LineKeyConfiguration> GetLineKeyConfiguration(int userId, LineKeyListName name)
        {
            try
            {
                using (var context = CreateContext())
                {
                    return LoadLineKeyConfiguration(context, userId, name);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns an empty list, never null, when the user has no list of that name. Otherwise it
        /// returns one LineKeyConfiguration per stored entry, in the order the collection yields
        /// them.
        /// </summary>
        internal static ICollection<LineKeyConfiguration> LoadLineKeyConfiguration(IPbxUserContext context, int userId,  LineKeyListName name)
        {
            var nameStr = name.ToString();
            // Include loads the entries in the same query, so the loop below needs no further
            // round trips.
            var lineKeyList = context.LineKeyLists.Where(x => x.UserID == userId && x.Name == nameStr)
                .Include(x => x.LineKeyListEntries).FirstOrDefault();
            if (lineKeyList != null)
            {
                var retList = new List<LineKeyConfiguration>();
                foreach (var entry in lineKeyList.LineKeyListEntries)
                {
                    retList.Add(GetLineKeyconfiguration(entry));
                }
                return retList;
            }
            else
            {
                return new List<LineKeyConfiguration>();
            }
        }

        public bool PutLineKeyConfiguration(int userId, LineKeyListName name, ICollection<LineKeyConfiguration> lineKeys)
        {
            try
            {
                using (var context = CreateContext())
                {
                    return SaveLineKeyConfiguration(context, userId, name, lineKeys);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Upserts the named list so it matches lineKeys: entries are matched by line key number,
        /// created when missing and overwritten field by field, and stored entries whose number is
        /// absent from the input are deleted. Returns true when the list or an entry was created,
        /// an entry was deleted, or the save wrote more than one row.
        /// </summary>
        internal static bool SaveLineKeyConfiguration(IPbxUserContext context, int userId, LineKeyListName name, ICollection<LineKeyConfiguration> lineKeys)
        {
            bool neuu = false;
            var nameStr = name.ToString();
            var lineKeyList = context.LineKeyLists.Where(x => x.UserID == userId && x.Name == nameStr)
                .Include(x => x.LineKeyListEntries).FirstOrDefault();
            // The first save for this user and name creates the list, which already counts as a
            // change.
            if (lineKeyList == null)
            {
                lineKeyList = new LineKeyListEntity();
                lineKeyList.UserID = userId;
                lineKeyList.Name = nameStr;
                lineKeyList.Updated = DateTime.UtcNow;
                lineKeyList.Created = DateTime.UtcNow;
                context.LineKeyLists.Add(lineKeyList);
                neuu = true;
            }
            else
            {
                // Updated is refreshed on every call, even when no entry changes, so the list row
                // is always written.
                lineKeyList.Updated = DateTime.UtcNow;
            }

            var existingLineKeyIds = new List<int>();
            foreach (var modifiedEntry in lineKeys)
            {
                // Matching uses the entries loaded above. If two input items share an Index, the
                // second finds the entry the first created or updated and overwrites it.
                var lineKeyEntry = lineKeyList.LineKeyListEntries.Where(x => x.LineKeyNumber == modifiedEntry.Index).FirstOrDefault();
                if (lineKeyEntry == null)
                {
                    // New entries have id 0 until saved, so they are neither recorded as kept nor
                    // picked up by the delete below.
                    lineKeyEntry = new LineKeyListEntryEntity() 
                    { 
                        LineKeyList = lineKeyList, 
                        LineKeyNumber = modifiedEntry.Index };
                    lineKeyList.LineKeyListEntries.Add(lineKeyEntry);
                    neuu = true;
                }

                lineKeyEntry.DefaultLine = modifiedEntry.IsDefault;
                lineKeyEntry.EnableWrapUpTime = modifiedEntry.IsWrapUpTimeEnabled;
                lineKeyEntry.ExtensionOutgoing = modifiedEntry.ExtensionOutgoing;
                lineKeyEntry.ExtensionsIncomming = modifiedEntry.ExtensionsIncomming;
                lineKeyEntry.ExtOutByAdmin = modifiedEntry.IsOutgoingCallAllowed;
                lineKeyEntry.HideDialNumber = modifiedEntry.IsDialNumberHidden;
                lineKeyEntry.Label = modifiedEntry.Label;
                lineKeyEntry.LineDisabled = modifiedEntry.Disabled;
                lineKeyEntry.WrapUpTimeout = modifiedEntry.WrapUpTimeout;

                // Collects the ids of stored entries that the input touched, because every other
                // stored entry gets removed.
                if (lineKeyEntry.LineKeyListEntryID > 0)
                {
                    existingLineKeyIds.Add(lineKeyEntry.LineKeyListEntryID);
                }
            }

            // Example: stored numbers 1, 2 and 3 with ids 10, 11 and 12, and input indexes 1 and
            // 4, update id 10, add number 4, and delete ids 11 and 12. An empty lineKeys deletes
            // every stored entry. ToList materializes the set before RemoveRange.
            var deletedEntries = lineKeyList.LineKeyListEntries.Where(x => x.LineKeyListEntryID > 0 && !existingLineKeyIds.Contains(x.LineKeyListEntryID)).ToList();
            context.LineKeyListEntries.RemoveRange(deletedEntries);

            // Taken from the entry collection after the new entries were added, not from the input
            // count.
            lineKeyList.MaxLineKeyCount = lineKeyList.LineKeyListEntries.Count;
            if (deletedEntries.Count > 0)
            {
                neuu = true;
            }

            // SaveChanges counts every row written, and the list row is always one of them because
            // Updated changes on each call. A result above 1 therefore means an entry row was
            // written too, since entries set to their existing values are not detected as changed.
            // Example: resaving identical line keys writes 1 row and leaves this step false.
            neuu |= context.SaveChanges() > 1;

            return neuu;
        }

        /// <summary>
        /// Field-by-field inverse of the copy in SaveLineKeyConfiguration, plus the entry id, which
        /// the save path never reads from the input.
        /// </summary>
        private static LineKeyConfiguration GetLineKeyconfiguration(LineKeyListEntryEntity entry)
        {
            return new LineKeyConfiguration()
            {
                Disabled = entry.LineDisabled,
                ExtensionOutgoing = entry.ExtensionOutgoing,
                ExtensionsIncomming = entry.ExtensionsIncomming,
                LineKeyConfigurationId = entry.LineKeyListEntryID,
                Index = entry.LineKeyNumber,
                IsDefault = entry.DefaultLine,
                IsDialNumberHidden = entry.HideDialNumber,
                IsOutgoingCallAllowed = entry.ExtOutByAdmin,
                IsWrapUpTimeEnabled = entry.EnableWrapUpTime,
                Label = entry.Label,
                WrapUpTimeout = entry.WrapUpTimeout,
            };
        }


        public ICollection<ProfileEntry> GetKeyValuePairs(int userId, KeyValuePairListName name, ICollection<string> keys)
        {
            try
            {
                using (var context = CreateContext())
                {
                    return GetKeyValuePairs(context, userId, name, keys);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Returns only the keys found, in the order of keys, so missing keys or a missing list
        /// make the result shorter or empty. Example: keys "a" and "b" with only "b" stored yield
        /// one entry, for "b". Names are compared in memory against the loaded entries, so matching
        /// is case-sensitive.
        /// </summary>
        internal ICollection<ProfileEntry> GetKeyValuePairs(IPbxUserContext context, int userId, KeyValuePairListName name, ICollection<string> keys)
        {
            var retList = new List<ProfileEntry>();
            var nameStr = name.ToString();
            var pairList = context.KeyValuePairLists.Where(x => x.UserID == userId && x.Name == nameStr)
                .Include(x => x.ClientUserDataListEntries).FirstOrDefault();
            if (pairList != null)
            {
                foreach (var key in keys)
                {
                    var pair = pairList.ClientUserDataListEntries.Where(x => x.ClientUserDataKey.Name == key).FirstOrDefault();
                    if (pair != null)
                    {
                        var entry = new ProfileEntry()
                        {
                            Key = key,
                            ValueInt = pair.ValueInt,
                            ValueString = pair.ValueString
                        };
                        retList.Add(entry);
                    }
                }
            }

            return retList;
        }

        public bool PutKeyValuePairs(int userId, KeyValuePairListName name, ICollection<ProfileEntry> keyValuePairs)
        {
            try
            {
                using (var context = CreateContext())
                {
                    return PutKeyValuePairs(context, userId, name, keyValuePairs);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        /// Upserts named values into the list: values are matched by key name, a missing key gets a
        /// new shared key row, and the return follows the same rule as SaveLineKeyConfiguration.
        /// Unlike the line key save, stored values absent from the input are kept, not deleted.
        /// </summary>
        internal bool PutKeyValuePairs(IPbxUserContext context, int userId, KeyValuePairListName name, ICollection<ProfileEntry> keyValuePairs)
        {
            bool neuu = false;
            var nameStr = name.ToString();
            var pairList = context.KeyValuePairLists.Where(x => x.UserID == userId && x.Name == nameStr)
                .Include(x => x.ClientUserDataListEntries).FirstOrDefault();
            if (pairList == null)
            {
                pairList = new ClientUserDataListEntity();
                pairList.UserID = userId;
                pairList.Name = nameStr;
                pairList.Updated = DateTime.UtcNow;
                pairList.Created = DateTime.UtcNow;
                context.KeyValuePairLists.Add(pairList);
                neuu = true;
            }
            else
            {
                pairList.Updated = DateTime.UtcNow;
            }

            // All key rows are read once, so a new entry reuses an existing key of the same name
            // instead of inserting a duplicate key row.
            var keys = context.Keys.ToList();
            foreach (var keyValuePair in keyValuePairs)
            {
                // Matches by key name against the loaded entries, so a name repeated in the input
                // finds the entry created at its first occurrence and updates it.
                var pair = pairList.ClientUserDataListEntries.Where(x => x.ClientUserDataKey.Name == keyValuePair.Key).FirstOrDefault();
                if (pair == null)
                {
                    pair = new ClientUserDataListEntryEntitiy() { ClientUserDataList = pairList };

                    // A key created here is added to the context but not to this keys list. A
                    // repeated name is still caught by the entry lookup above, so only one key row
                    // is made.
                    var key = keys.Where(x => x.Name == keyValuePair.Key).FirstOrDefault();
                    if (key == null)
                    {
                        key = new ClientUserDataKeyEntity() { Name = keyValuePair.Key };
                        context.Keys.Add(key);
                    }
                    pair.ClientUserDataKey = key;
                    pairList.ClientUserDataListEntries.Add(pair);
                    neuu = true;
                }

                // A null ValueInt leaves the stored int unchanged, while ValueString is always
                // overwritten, null included.
                if (keyValuePair.ValueInt.HasValue)
                {
                    pair.ValueInt = keyValuePair.ValueInt.Value;
                }
                
                pair.ValueString = keyValuePair.ValueString;
            }

            // Same rule as the line key save: a result above 1 means more than the list row was
            // written.
            neuu |= context.SaveChanges() > 1;

            return neuu;
        }

        #endregion
    }
}
