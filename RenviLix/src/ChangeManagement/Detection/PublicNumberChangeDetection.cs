/*
 * Tracks public numbers, keyed by public number ID, taken from either the internal-number or the
 * public-number dataset. It reports additions, removals and edits to ChangeManager and writes them
 * to a ChangeLog. Each constructor fills OriginalsMap with copies of the rows and queues snapshots
 * of numbers that the transport data marks as deleted. DetectChanges compares the current rows
 * against the snapshots, notifies changed, then removed, then new numbers, and clears its lists.
 * It also collects the IDs of users, groups and internal numbers whose public numbers changed;
 * callers read these through the three list properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanvaNex.Datamanager;
using RenviLix.Transport.InternalNumbers;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.PublicNumbers;

namespace RenviLix.ChangeManagement.Detection
{
    public class PublicNumberChangeDetection
    {
        List<TPublicNumber> RemovedList;
        List<TPublicNumber> NewList;
        Dictionary<int, TPublicNumber> OriginalsMap;
        ChangeLog changeLog;

        /// <summary>
        /// These sets gather owner IDs across calls and nothing in this class clears them, so they
        /// grow for the lifetime of the object. A HashSet keeps each ID only once.
        /// </summary>
        private HashSet<int> usersWithChangedPublic = new HashSet<int>();
        private HashSet<int> groupsWithChangedPublic = new HashSet<int>();
        private HashSet<int> internalsWithChangedPublic = new HashSet<int>();

        /// <summary>
        /// Each access builds a new list from the set. Callers get a copy, not a live view, and its
        /// order follows the HashSet's enumeration.
        /// </summary>
        public IReadOnlyList<int> UsersWithChangedPublic { get { return usersWithChangedPublic.ToList(); } }
        public IReadOnlyList<int> GroupsWithChangedPublic { get { return groupsWithChangedPublic.ToList(); } }
        public IReadOnlyList<int> InternalsWithChangedPublic { get { return internalsWithChangedPublic.ToList(); } }

        /// <summary>
        /// Besides taking the snapshot, this registers every internal number's ID and number with
        /// the change log through AddInternal. Dictionary.Add throws if a public number ID appears
        /// twice.
        /// </summary>
        public PublicNumberChangeDetection(DataSetInternalNumbers ds, TInternalNumberEnum tInternalEnum, ChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TPublicNumber>(ds.InternalNumbers.Count);
            foreach (var internalRow in ds.InternalNumbers)
            {
                this.changeLog.AddInternal(internalRow.InternalNumberID, internalRow.Number);
                foreach (var numberRow in internalRow.GetPublicNumbersRows())
                {
                    OriginalsMap.Add(numberRow.PublicNumberID, getConfig(numberRow));
                }
            }

            RemovedList = new List<TPublicNumber>(tInternalEnum.InternalNumbersDeletedEntries.Length);
            // A deleted internal number removes all its public numbers, both the listed ones and
            // the deleted ones. For surviving internal numbers, only the deleted public number
            // entries count. IDs missing from the snapshot are skipped.
            foreach (var entry in tInternalEnum.InternalNumbersDeletedEntries)
            {
                foreach (var publicNumberEntry in entry.m_TPublicNumberEnum.PublicNumbersEntries)
                {
                    if (OriginalsMap.ContainsKey(publicNumberEntry.m_PublicNumberID)) RemovedList.Add(OriginalsMap[publicNumberEntry.m_PublicNumberID]);
                }
                foreach (var publicNumberEntry in entry.m_TPublicNumberEnum.PublicNumbersDeletedEntries)
                {
                    if (OriginalsMap.ContainsKey(publicNumberEntry.m_PublicNumberID)) RemovedList.Add(OriginalsMap[publicNumberEntry.m_PublicNumberID]);
                }
            }
            foreach (var entry in tInternalEnum.InternalNumbersEntries)
            {
                foreach (var publicNumberEntry in entry.m_TPublicNumberEnum.PublicNumbersDeletedEntries)
                {
                    if (OriginalsMap.ContainsKey(publicNumberEntry.m_PublicNumberID)) RemovedList.Add(OriginalsMap[publicNumberEntry.m_PublicNumberID]);
                }
            }

            NewList = new List<TPublicNumber>();
        }

        /// <summary>
        /// entry is dereferenced without a null check, so it must be supplied. A removal found here
        /// marks both the row's group and its user, whichever of the two is set.
        /// </summary>
        public PublicNumberChangeDetection(DataSetInternalNumbers.InternalNumbersRow row, TInternalNumberEnum.TInternalNumberEntry entry, ChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TPublicNumber>(row.GetPublicNumbersRows().Length);
                this.changeLog.AddInternal(row.InternalNumberID, row.Number);
                foreach (var numberRow in row.GetPublicNumbersRows())
                {
                    OriginalsMap.Add(numberRow.PublicNumberID, getConfig(numberRow));
                }

            RemovedList = new List<TPublicNumber>();
            foreach (var publicNumberEntry in entry.m_TPublicNumberEnum.PublicNumbersDeletedEntries)
            {
                if (OriginalsMap.ContainsKey(publicNumberEntry.m_PublicNumberID))
                {
                    RemovedList.Add(OriginalsMap[publicNumberEntry.m_PublicNumberID]);
                    if (!row.IsGroupIDNull())
                    {
                        groupsWithChangedPublic.Add(row.GroupID);
                    }
                    if (!row.IsUserIDNull())
                    {
                        usersWithChangedPublic.Add(row.UserID);
                    }
                }
            }

            NewList = new List<TPublicNumber>();
        }

        /// <summary>
        /// Variant for the public-number dataset, where deleted entries are listed directly rather
        /// than under an internal number. No internal numbers are registered with the log here.
        /// </summary>
        public PublicNumberChangeDetection(DataSetPublicNumbers ds, Transport.PublicNumbers.TPublicNumberEnum tEnum, ChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TPublicNumber>(ds.PublicNumbers.Count);
            foreach (var numberRow in ds.PublicNumbers)
            {
                OriginalsMap.Add(numberRow.PublicNumberID, getConfig(numberRow));
            }

            RemovedList = new List<TPublicNumber>(tEnum.PublicNumbersDeletedEntries.Length);
            foreach (var entry in tEnum.PublicNumbersDeletedEntries)
            {
                if (OriginalsMap.ContainsKey(entry.m_PublicNumberID)) RemovedList.Add(OriginalsMap[entry.m_PublicNumberID]);
            }

            NewList = new List<TPublicNumber>();
        }

        /// <summary>
        /// Takes a snapshot of a single public number. The only matching DetectChanges is the
        /// overload taking a row with the same ID, and it never reports additions or removals.
        /// </summary>
        public PublicNumberChangeDetection(DataSetPublicNumbers.PublicNumbersRow numberRow, ChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TPublicNumber>(1);
            OriginalsMap.Add(numberRow.PublicNumberID, getConfig(numberRow));

            RemovedList = new List<TPublicNumber>(0);
            NewList = new List<TPublicNumber>(0);
        }


        /// <summary>
        /// Works on one internal number. Unknown IDs are new and known ones are compared through
        /// changedPublicNumberConfig; both cases mark the owning internal number. Removed numbers
        /// are logged, notified and also mark their internal number.
        /// </summary>
        public void DetectChanges(DataSetInternalNumbers.InternalNumbersRow internalRow)
        {
            List<TPublicNumber> changedPublics = new List<TPublicNumber>();
            foreach (var numberRow in internalRow.GetPublicNumbersRows())
            {
                if (!OriginalsMap.ContainsKey(numberRow.PublicNumberID))
                {
                    NewList.Add(getConfig(numberRow));
                    internalsWithChangedPublic.Add(numberRow.InternalNumberID);
                }
                else
                {
                    if (changedPublicNumberConfig(OriginalsMap[numberRow.PublicNumberID], numberRow))
                    {
                        changedPublics.Add(OriginalsMap[numberRow.PublicNumberID]);
                        internalsWithChangedPublic.Add(numberRow.InternalNumberID);
                    }
                }
            }

            foreach (var config in changedPublics)
            {
                ChangeManager.NotifyPublicNumberChanged(config.PublicNumberID, config, false, false);
            }
            changedPublics.Clear();
            foreach (var config in RemovedList)
            {
                changeLog.LogPublicRemoved(config, null);
                ChangeManager.NotifyPublicNumberChanged(config.PublicNumberID, config, true, false);
                internalsWithChangedPublic.Add(config.InternalNumberID);
            }
            RemovedList.Clear();
            foreach (var config in NewList)
            {
                changeLog.LogPublicAdded(config, null);
                ChangeManager.NotifyPublicNumberChanged(config.PublicNumberID, config, false, true);
            }
            NewList.Clear();
        }

        /// <summary>
        /// Works across the whole dataset. A new public number marks the internal row's user, or
        /// its group only when no user is set; for example, a row with UserID 5 and GroupID 9 marks
        /// just user 5. Removals mark no owner here.
        /// </summary>
        public void DetectChanges(DataSetInternalNumbers ds)
        {
            List<TPublicNumber> changedPublics = new List<TPublicNumber>();
            foreach (var internalRow in ds.InternalNumbers)
            {
                foreach (var numberRow in internalRow.GetPublicNumbersRows())
                {
                    if (!OriginalsMap.ContainsKey(numberRow.PublicNumberID))
                    {
                        NewList.Add(getConfig(numberRow));
                        if (!internalRow.IsUserIDNull())
                        {
                            usersWithChangedPublic.Add(internalRow.UserID);
                        }
                        else if (!internalRow.IsGroupIDNull())
                        {
                            groupsWithChangedPublic.Add(internalRow.GroupID);
                        }
                    }
                    else
                    {
                        if (changedPublicNumberConfig(OriginalsMap[numberRow.PublicNumberID], numberRow)) changedPublics.Add(OriginalsMap[numberRow.PublicNumberID]);
                    }
                }
            }

            foreach (var config in changedPublics)
            {
                ChangeManager.NotifyPublicNumberChanged(config.PublicNumberID, config, false, false);
            }
            changedPublics.Clear();
            foreach (var config in RemovedList)
            {
                changeLog.LogPublicRemoved(config, null);
                ChangeManager.NotifyPublicNumberChanged(config.PublicNumberID, config, true, false);
            }
            RemovedList.Clear();
            foreach (var config in NewList)
            {
                ChangeManager.NotifyPublicNumberChanged(config.PublicNumberID, config, false, true);
                changeLog.LogPublicAdded(config, null);
            }
            NewList.Clear();
        }

        /// <summary>
        /// Same pass over the public-number dataset. Additions, edits and removals all mark the
        /// internal number they belong to.
        /// </summary>
        public void DetectChanges(DataSetPublicNumbers ds)
        {
            List<TPublicNumber> changedPublics = new List<TPublicNumber>();
            foreach (var numberRow in ds.PublicNumbers)
            {
                if (!OriginalsMap.ContainsKey(numberRow.PublicNumberID))
                {
                    NewList.Add(getConfig(numberRow));
                    internalsWithChangedPublic.Add(numberRow.InternalNumberID);
                }
                else
                {
                    if (changedPublicNumberConfig(OriginalsMap[numberRow.PublicNumberID], numberRow))
                    {
                        changedPublics.Add(OriginalsMap[numberRow.PublicNumberID]);
                        internalsWithChangedPublic.Add(numberRow.InternalNumberID);
                    }
                }
            }

            foreach (var config in changedPublics)
            {
                ChangeManager.NotifyPublicNumberChanged(config.PublicNumberID, config, false, false);
            }
            changedPublics.Clear();
            foreach (var config in RemovedList)
            {
                changeLog.LogPublicRemoved(config, null);
                ChangeManager.NotifyPublicNumberChanged(config.PublicNumberID, config, true, false);
                internalsWithChangedPublic.Add(config.InternalNumberID);
            }
            RemovedList.Clear();
            foreach (var config in NewList)
            {
                changeLog.LogPublicAdded(config, null);
                ChangeManager.NotifyPublicNumberChanged(config.PublicNumberID, config, false, true);
            }
            NewList.Clear();
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException if the row's ID was not snapshotted, so this
        /// overload pairs with the single-row constructor. It reports only edits.
        /// </summary>
        public void DetectChanges(DataSetPublicNumbers.PublicNumbersRow numberRow)
        {
            if (changedPublicNumberConfig(OriginalsMap[numberRow.PublicNumberID], numberRow))
            {
                ChangeManager.NotifyPublicNumberChanged(OriginalsMap[numberRow.PublicNumberID].PublicNumberID, OriginalsMap[numberRow.PublicNumberID], false, false);
                internalsWithChangedPublic.Add(numberRow.InternalNumberID);
            }
        }


        /// <summary>
        /// The two getConfig and applyPublicNumber overloads differ only in the row type of the two
        /// datasets. Both copy values through Helper.ApplyPropertyValues.
        /// </summary>
        internal static TPublicNumber getConfig(DataSetInternalNumbers.PublicNumbersRow numberRow)
        {
            TPublicNumber config = new TPublicNumber();
            applyPublicNumber(config, numberRow);

            return config;
        }

        internal static TPublicNumber getConfig(DataSetPublicNumbers.PublicNumbersRow numberRow)
        {
            TPublicNumber config = new TPublicNumber();
            applyPublicNumber(config, numberRow);

            return config;
        }

        private static void applyPublicNumber(TPublicNumber config, DataSetInternalNumbers.PublicNumbersRow numberRow)
        {
            Helper.ApplyPropertyValues(config, numberRow);
        }

        private static void applyPublicNumber(TPublicNumber config, DataSetPublicNumbers.PublicNumbersRow numberRow)
        {
            Helper.ApplyPropertyValues(config, numberRow);
        }

        /// <summary>
        /// Before the apply, the log's current owner, ID and name are taken from the stored config,
        /// so they hold the values from before the update, for example the old number when the
        /// number itself changes. The log is attached to the config for the apply, and StopLog is
        /// called afterwards.
        /// </summary>
        internal bool changedPublicNumberConfig(TPublicNumber config, DataSetInternalNumbers.PublicNumbersRow numberRow)
        {
            ChangeTracker tracker = new ChangeTracker(false);


            changeLog.CurrentOwnerID = config.InternalNumberID; //Dirty: if public changed in a User or Group this must be setted to securely display in the Web Admin
            changeLog.CurrentID = config.PublicNumberID;
            changeLog.CurrentName = config.Number;
            config.Log = changeLog;

            // This check must run before the apply, because afterwards config.Number already
            // equals the row's number. String.Compare returns 0 for equal strings, including two
            // nulls. Any difference marks the owning internal row's user and group, whichever are
            // set.
            if (String.Compare(config.Number, numberRow.Number) != 0)
            {
                if (!numberRow.InternalNumbersRow.IsUserIDNull()) usersWithChangedPublic.Add(numberRow.InternalNumbersRow.UserID);
                if (!numberRow.InternalNumbersRow.IsGroupIDNull()) groupsWithChangedPublic.Add(numberRow.InternalNumbersRow.GroupID);
            }

            // The tracker is subscribed only around the apply, so HasBeenChanged reflects just
            // this row's values. The stored config keeps the new values either way.
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyPublicNumber(config, numberRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            config.StopLog();

            return tracker.HasBeenChanged;
        }

        /// <summary>
        /// Same steps as the overload above, except that no users or groups are marked.
        /// </summary>
        internal bool changedPublicNumberConfig(TPublicNumber config, DataSetPublicNumbers.PublicNumbersRow numberRow)
        {
            ChangeTracker tracker = new ChangeTracker(false);

            changeLog.CurrentOwnerID = config.InternalNumberID;//Dirty: if public changed in a User or Group this must be setted to securely display in the Web Admin
            changeLog.CurrentID = config.PublicNumberID;
            changeLog.CurrentName = config.Number;
            config.Log = changeLog;

            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyPublicNumber(config, numberRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            config.StopLog();

            return tracker.HasBeenChanged;
        }
    }
}
