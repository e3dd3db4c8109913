/*
 * Reads and writes one user's named list of line key settings through an Entity Framework context,
 * translating between stored LineKeyListEntry rows and LineKeyConfiguration objects. The user id
 * and list name given at construction select the single LineKeyList that every public method works
 * on. Reads pad the stored entries with default configurations up to the list's maximum key count.
 * Writes create the list on first use, add, change or remove entries by key number, stamp Updated
 * and call SaveChanges, which also saves any other pending changes on the shared context.
 */
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Web.Model;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace IpPbx.Configuration.Controller.Adapter
{
    public class LineKeysConfigurator
    {

        private readonly UserProfileContext context;
        private readonly string listName;
        private readonly int userId;        
        /// <summary>
        /// Used when no list is stored for the user, or when a null maximum is passed to
        /// SetMaxLineKeyCount.
        /// </summary>
        private readonly int DefaultMaxLineKeys = 4;

        public LineKeysConfigurator(UserProfileContext context, string listName , int userId)
        {   
            this.context = context;
            this.userId = userId;
            this.listName = listName;            
        }

        /// <summary>
        /// Returns an empty list when no list is stored. Otherwise stored entries come first,
        /// sorted by key number, then defaults for the missing indexes: with a maximum of 4 and
        /// entries at 1 and 3 the order is 1, 3, 0, 2.
        /// </summary>
        public ICollection<LineKeyConfiguration> GetLineKeyConfiguration()
        {            
            var lineKeyConfiguration = new List<LineKeyConfiguration>();
            var lineKeysInfo = GetLineKeysInfoIncludingEntries();

            if (lineKeysInfo != null)
            {
                lineKeyConfiguration = GetExistingLineKeysEntries(lineKeyConfiguration, lineKeysInfo);
                lineKeyConfiguration = GetMissingLineKeysEntries(lineKeyConfiguration , lineKeysInfo);                          
            }
            return lineKeyConfiguration;
        }
        
        /// <summary>
        /// Each incoming configuration is matched to a stored entry by Index. Unconfigured ones
        /// delete their match, configured ones update it or create it, and unconfigured ones
        /// without a match are skipped.
        /// </summary>
        public bool UpdateLineKeyConfiguration(ICollection<LineKeyConfiguration> lineKeys)
        {
            bool result = false;

            var lineKeysInfo = GetLineKeysInfoIncludingEntries();            
            lineKeysInfo = EnsureLineKeysInfoExist(lineKeysInfo);           

            foreach (var modifiedEntry in lineKeys)
            {
                // A duplicate Index in the input finds the entry added for its first occurrence,
                // so the later configuration overwrites it.
                var existingEntryToUpdate = lineKeysInfo.LineKeyListEntries.FirstOrDefault(x => x.LineKeyNumber == modifiedEntry.Index);


                if (!modifiedEntry.IsLineKeyEntryConfigured() && existingEntryToUpdate !=null )
                { // Unset entry configurion in database
                    context.LineKeyListEntries.Remove(existingEntryToUpdate);
                    result = true;                   
                }
                else if (modifiedEntry.IsLineKeyEntryConfigured())
                { // Apply entry configuration in the database
                    if (existingEntryToUpdate == null)
                    {
                        // The new entry is added to the list's collection, not only the context,
                        // so later lookups in this loop and the save both see it.
                        existingEntryToUpdate = new LineKeyListEntry { LineKeyList = lineKeysInfo, LineKeyNumber = modifiedEntry.Index };
                        lineKeysInfo.LineKeyListEntries.Add(existingEntryToUpdate);
                        result = true;
                    }
                    ApplyConfiguration(existingEntryToUpdate , modifiedEntry);

                } // No Configuration and no existing entry -> ignore
            }

            lineKeysInfo.Updated = DateTime.UtcNow;
            // Updated always changes, so an existing list writes at least one row. Only more than
            // one written row counts as a change, for example the list plus one edited entry.
            result |= context.SaveChanges() > 1;
            return result;
        }

        public int GetMaxLineKeyCount()
        {
            // The count alone is needed, so the query skips loading entries.
            var lineKeysInfo = GetLineKeysInfo();
            if (lineKeysInfo == null)
            {
                return DefaultMaxLineKeys;
            }
            return lineKeysInfo.MaxLineKeyCount;
        }

        /// <summary>
        /// A null maximum falls back to the default of 4, and the list is created if it does not
        /// exist yet.
        /// </summary>
        public void SetMaxLineKeyCount(int? maxLineKeyCount)
        {
            var validMaxLineKeyCount = maxLineKeyCount ?? DefaultMaxLineKeys;
            var lineKeysInfo = GetLineKeysInfoIncludingEntries();
            lineKeysInfo = EnsureLineKeysInfoExist(lineKeysInfo);

            // This must run before MaxLineKeyCount is overwritten, because it compares the new
            // maximum with the stored one. Lowering 6 to 4 removes entries numbered 4 and 5, while
            // raising it removes nothing.
            RemoveOutOfIndexEntries(lineKeysInfo, validMaxLineKeyCount);           

            lineKeysInfo.MaxLineKeyCount = validMaxLineKeyCount;
            lineKeysInfo.Updated = DateTime.UtcNow;
            context.SaveChanges();
        }

        private LineKeyList GetLineKeysInfo()
        {
            return context.LineKeyLists.FirstOrDefault(x => x.UserID == userId && x.Name == listName);
        }

        private LineKeyList GetLineKeysInfoIncludingEntries()
        {
            // Include loads the entries eagerly, so the callers can work on LineKeyListEntries
            // directly.
            return context.LineKeyLists.Where(list => list.UserID == userId && list.Name == listName).Include(list => list.LineKeyListEntries).FirstOrDefault();
        }

        private List<LineKeyConfiguration> GetExistingLineKeysEntries(List<LineKeyConfiguration> configurationList, LineKeyList lineKeysInfo)
        {
            configurationList.AddRange(lineKeysInfo.LineKeyListEntries.OrderBy(x => x.LineKeyNumber).Select(GetLineKeyconfiguration));
            return configurationList;
        }

        private List<LineKeyConfiguration> GetMissingLineKeysEntries(List<LineKeyConfiguration> configurationList, LineKeyList lineKeysInfo)
        {
            // Indexes are zero-based, covering 0 to MaxLineKeyCount minus 1. Stored entries at or
            // above the maximum are still returned by the step before.
            for (int i = 0; i < lineKeysInfo.MaxLineKeyCount; i++)
            {
                // All is true on an empty list, so with no stored entries every index gets a
                // default.
                if (configurationList.All(x => x.Index != i))
                { // no entry in list of line key configurations
                    configurationList.Add(ApplyDefaultLineKeyConfiguration(i));
                }
            }
            return configurationList;
        }

        private LineKeyList EnsureLineKeysInfoExist(LineKeyList lineKeyInfo)
        {
            if (lineKeyInfo == null)
            {
                // The list is only added to the context here. It is written by the caller's
                // SaveChanges.
                lineKeyInfo = new LineKeyList { UserID = userId, Name = listName, Updated = DateTime.UtcNow, Created = DateTime.UtcNow };
                context.LineKeyLists.Add(lineKeyInfo);
            }
            return lineKeyInfo;
        }

        private void RemoveOutOfIndexEntries(LineKeyList lineKeysInfo, int maxIndex)
        {
            // The collection can be null on a list that was just created.
            if (lineKeysInfo.LineKeyListEntries != null && maxIndex < lineKeysInfo.MaxLineKeyCount)
            { // Max Key Count was decreased
                // ToList takes a snapshot of the entries before RemoveRange changes the collection
                // being filtered.
                var outOfBoundsEntries = lineKeysInfo.LineKeyListEntries.Where(lke => lke.LineKeyNumber >= maxIndex).ToList();

                context.LineKeyListEntries.RemoveRange(outOfBoundsEntries);
            }
        }

        private static LineKeyConfiguration GetLineKeyconfiguration(LineKeyListEntry entry)
        {
            return new LineKeyConfiguration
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

        /// <summary>
        /// Creates a line key configuration instance based on system wide default values.
        /// </summary>
        /// <returns>A line key configuration instance.</returns>
        private LineKeyConfiguration ApplyDefaultLineKeyConfiguration(int index)
        {
            // With no stored row, the index doubles as the id. Only the wrap-up timeout gets a
            // non-default value.
            return new LineKeyConfiguration
            {
                Index = index,
                LineKeyConfigurationId = index,
                WrapUpTimeout = 120,

            };
        }

        private void ApplyConfiguration(LineKeyListEntry toEntry, LineKeyConfiguration fromEntry)
        {
            // On a matched entry this number already equals Index, so the entry keeps its key
            // number.
            toEntry.LineKeyNumber = fromEntry.Index;
            toEntry.DefaultLine = fromEntry.IsDefault;
            toEntry.EnableWrapUpTime = fromEntry.IsWrapUpTimeEnabled;
            toEntry.ExtensionOutgoing = fromEntry.ExtensionOutgoing;
            toEntry.ExtensionsIncomming = fromEntry.ExtensionsIncomming;
            toEntry.ExtOutByAdmin = fromEntry.IsOutgoingCallAllowed;
            toEntry.HideDialNumber = fromEntry.IsDialNumberHidden;
            toEntry.Label = fromEntry.Label;
            toEntry.LineDisabled = fromEntry.Disabled;
            toEntry.WrapUpTimeout = fromEntry.WrapUpTimeout;
        }
    }
}
