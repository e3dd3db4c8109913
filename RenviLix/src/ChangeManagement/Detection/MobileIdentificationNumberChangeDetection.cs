/*
 * Reports added and removed mobile identification numbers to ChangeManager and to a change log it
 * owns. The constructor snapshots the current rows by EntryID. Callers queue removed rows with
 * AddRemovedEntry and then call DetectChanges. DetectChanges treats rows missing from the snapshot
 * as new, notifies removals before additions, clears both queues and writes the log.
 */
using System.Collections.Generic;

using LanvaNex.Datamanager;

using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.Users;


namespace RenviLix.ChangeManagement.Detection
{
    public class MobileIdentificationNumberChangeDetection
    {
        private List<TMobileIdentificationNumber> removedList;
        private List<TMobileIdentificationNumber> newList;
        /// <summary>
        /// Snapshot taken at construction and keyed by EntryID. It is used only to decide whether a
        /// row is new, and DetectChanges does not add to it.
        /// </summary>
        private Dictionary <int,TMobileIdentificationNumber> OriginalsMap;

        private UserChangeLog changeLog;


        public MobileIdentificationNumberChangeDetection(DataSetPhoneClient ds)
        {
            this.changeLog = new UserChangeLog();
            this.removedList = new List<TMobileIdentificationNumber>();
            this.newList = new List<TMobileIdentificationNumber>();

            this.OriginalsMap = new Dictionary<int, TMobileIdentificationNumber>(100);
            foreach (DataSetPhoneClient.MobileIdentificationNumbersRow row in ds.MobileIdentificationNumbers)
            {
                // Dictionary.Add throws if two rows share an EntryID.
                this.OriginalsMap.Add (row.EntryID, getConfig (row) );
            }
        }



        public void DetectChanges(DataSetPhoneClient ds)
        {
            foreach (DataSetPhoneClient.MobileIdentificationNumbersRow row in ds.MobileIdentificationNumbers)
            {
                // Rows already in the snapshot are skipped, so edits to existing entries are not
                // reported here; only additions are found this way.
                if (!this.OriginalsMap.ContainsKey(row.EntryID))
                {
                    this.newList.Add(getConfig(row));
                }
            }

            foreach (TMobileIdentificationNumber min in this.removedList)
            {
                // The flags (true, false) mark a removal; additions below pass (false, true).
                ChangeManager.NotifyMobileIdentificationNumberChanged(min.UserID, min, true, false);
                this.changeLog.LogMINRemoved(min);
            }
            this.removedList.Clear();

            foreach (TMobileIdentificationNumber min in this.newList)
            {
                ChangeManager.NotifyMobileIdentificationNumberChanged(min.UserID, min, false, true);
                this.changeLog.LogMINAdded(min);
            }
            this.newList.Clear();
            
            this.changeLog.WriteChangeLog();
        }
        

        /// <summary>
        /// The row's values are copied into a new object now, so the queued entry does not depend
        /// on the row afterwards.
        /// </summary>
        public void AddRemovedEntry(DataSetPhoneClient.MobileIdentificationNumbersRow row)
        {
            this.removedList.Add( getConfig (row) );
        }
        internal static TMobileIdentificationNumber getConfig(DataSetPhoneClient.MobileIdentificationNumbersRow row)
        {
            TMobileIdentificationNumber min = new TMobileIdentificationNumber();
            applyMembership(min, row);
            return min;
        }
        private static void applyMembership(TMobileIdentificationNumber config, DataSetPhoneClient.MobileIdentificationNumbersRow row)
        {
            Helper.ApplyPropertyValues(config, row);
        }
    }
}
