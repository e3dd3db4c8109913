using System.Collections.Generic;
using System.Linq;
using IpPbx.Web.Model;
using IpPbxCDSSharedServiceLib.CommonModules;
using LanvaNex.Datamanager;

namespace RenviLix.Server.PhonebookManager
{
    /// <summary>
    /// Reading the public phone book from the store into the cache.
    /// </summary>
    public partial class PhonebookManager
    {
        /// <summary>
        /// Reads the public phone book of this site and merges it into the cache, under the write
        /// lock the callers hold. An entry that is still there keeps its reference id and takes the
        /// new data (its timestamp moves only when something changed); a new entry is added with a
        /// new reference id; an entry that is gone is removed and its reference id is recorded under
        /// the new timestamp, so clients polling with an older timestamp learn of the deletion.
        /// </summary>
        private void ReloadPublicPhonebook()
        {
            ClassTrace.TraceInfo("ReloadPublicPhonebook", "()");
            var ds = new DataSetPBXPhoneBook();
            new DMPBXPhonebook().FillDatasetWithPublicEx(ClassTrace, ds, SyncManager.SyncManager.iSideID);
            MergePublicPhonebook(ds);
        }

        /// <summary>
        /// The merge of a reload: the phone book as read from the store goes into the cache.
        /// </summary>
        internal void MergePublicPhonebook(DataSetPBXPhoneBook ds)
        {
            long lTimestamp = NextTimestamp();

            var loaded = new List<TPBXPhonebookDataEntryBase>();
            foreach (DataSetPBXPhoneBook.ConnectedSitesRow row in ds.ConnectedSites)
                loaded.Add(TPBXPhonebookDataEntryBase.CreateTBXPhonebookDataEntry(lTimestamp, row));
            foreach (DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementUsersRow row in ds.ixtenex_getPBXPhoneBookElementUsers)
                loaded.Add(TPBXPhonebookDataEntryBase.CreateTBXPhonebookDataEntry(lTimestamp, row));
            foreach (DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementGroupsRow row in ds.ixtenex_getPBXPhoneBookElementGroups)
                loaded.Add(TPBXPhonebookDataEntryBase.CreateTBXPhonebookDataEntry(lTimestamp, row));
            foreach (DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementUserInternalNumbersRow row in ds.ixtenex_getPBXPhoneBookElementUserInternalNumbers)
                loaded.Add(TPBXPhonebookDataEntryBase.CreateTBXPhonebookDataEntry(lTimestamp, row));
            foreach (DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementUserPublicNumbersRow row in ds.ixtenex_getPBXPhoneBookElementUserPublicNumbers)
                loaded.Add(TPBXPhonebookDataEntryBase.CreateTBXPhonebookDataEntry(lTimestamp, row));
            foreach (DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementGroupInternalNumbersRow row in ds.ixtenex_getPBXPhoneBookElementGroupInternalNumbers)
                loaded.Add(TPBXPhonebookDataEntryBase.CreateTBXPhonebookDataEntry(lTimestamp, row));
            foreach (DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementGroupPublicNumbersRow row in ds.ixtenex_getPBXPhoneBookElementGroupPublicNumbers)
                loaded.Add(TPBXPhonebookDataEntryBase.CreateTBXPhonebookDataEntry(lTimestamp, row));
            foreach (DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementExternalNumbersRow row in ds.ixtenex_getPBXPhoneBookElementExternalNumbers)
                loaded.Add(TPBXPhonebookDataEntryBase.CreateTBXPhonebookDataEntry(lTimestamp, row));
            foreach (DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementEditableEntriesRow row in ds.ixtenex_getPBXPhoneBookElementEditableEntries)
                loaded.Add(TPBXPhonebookDataEntryBase.CreateTBXPhonebookDataEntry(lTimestamp, row));
            foreach (DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementUserEmailAddressesRow row in ds.ixtenex_getPBXPhoneBookElementUserEmailAddresses)
                loaded.Add(TPBXPhonebookDataEntryBase.CreateTBXPhonebookDataEntry(lTimestamp, row));
            foreach (DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookUserBitmapsRow row in ds.ixtenex_getPBXPhoneBookUserBitmaps)
            {
                var bitmap = TPBXPhonebookDataEntryBase.CreateTBXPhonebookDataEntry(lTimestamp, row);
                if (bitmap != null)
                    loaded.Add(bitmap);
            }

            // The entry types compare by what identifies them (entity, number, address), so a
            // reloaded entry finds its cached counterpart.
            var cached = new Dictionary<TPBXPhonebookDataEntryBase, TPBXPhonebookDataEntryBase>();
            foreach (var entry in m_EntryListEx.Values)
            {
                if (!cached.ContainsKey(entry))
                    cached.Add(entry, entry);
            }

            var keptRefIDs = new HashSet<long>();
            foreach (var entry in loaded)
            {
                if (cached.TryGetValue(entry, out var existing) && !keptRefIDs.Contains(existing.m_lRefID))
                {
                    existing.SetData(entry);
                    keptRefIDs.Add(existing.m_lRefID);
                }
                else
                {
                    m_EntryListEx.Add(entry);
                    keptRefIDs.Add(entry.m_lRefID);
                    entry.Notify();
                }
            }

            var deletedRefIDs = new List<long>();
            foreach (var entry in m_EntryListEx.Values.ToList())
            {
                if (!keptRefIDs.Contains(entry.m_lRefID))
                {
                    m_EntryListEx.Remove(entry);
                    deletedRefIDs.Add(entry.m_lRefID);
                    entry.Notify(true);
                }
            }
            if (deletedRefIDs.Count > 0)
            {
                m_dDeletedRefIDMap[lTimestamp] = deletedRefIDs;
            }

            BuildWebPhonebook();
            ClassTrace.TraceInfo("ReloadPublicPhonebook", "{0} entries, {1} deleted, {2} web entries", m_EntryListEx.Count, deletedRefIDs.Count, webPhonebookEntries.Count);
        }

        /// <summary>
        /// The web phone book lists the users that have a visible internal or public number, by name.
        /// </summary>
        private void BuildWebPhonebook()
        {
            var numbersByUser = new Dictionary<QualilifiedEntityID, List<string>>();
            foreach (var entry in m_EntryListEx.Values)
            {
                string number = null;
                if (entry is TPBXPhonebookInternalNumberData internalNumber && !internalNumber.m_bHide)
                    number = internalNumber.m_strNumber;
                else if (entry is TPBXPhonebookPublicNumberData publicNumber && !publicNumber.m_bHide)
                    number = publicNumber.m_strNumber;
                if (string.IsNullOrEmpty(number))
                    continue;
                if (!numbersByUser.TryGetValue(entry.m_EntityID, out var numbers))
                {
                    numbers = new List<string>();
                    numbersByUser.Add(entry.m_EntityID, numbers);
                }
                numbers.Add(number);
            }

            var entries = new List<WebPhonebookEntry>();
            foreach (var user in m_EntryListEx.Values.OfType<TPBXPhonebookUserData>())
            {
                var webEntry = new WebPhonebookEntry { UserEntitiy = user.m_EntityID };
                webEntry.Employee.EmployeeId = user.m_EntityID.m_iEntityID;
                webEntry.Employee.SiteId = user.m_EntityID.m_iSiteID;
                webEntry.Employee.Name = user.m_strName;
                if (numbersByUser.TryGetValue(user.m_EntityID, out var numbers))
                {
                    foreach (var number in numbers)
                    {
                        webEntry.Employee.AllEmployeeNumbers.Add(new EmployeeNumber { Number = number, NumberType = EmployeeNumberType.Telephone });
                        webEntry.Telephone.Add(number);
                    }
                    webEntry.Employee.Number = numbers[0];
                }
                if (!webEntry.IsEmpty())
                    entries.Add(webEntry);
            }
            webPhonebookEntries = entries.OrderBy(x => x.Employee.Name).ToList();
        }
    }
}
