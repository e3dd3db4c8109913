/*
 * Keeps one process-wide cache of the public phone book and of each user's presence (status and
 * rich status), and hands clients incremental snapshots of both. Every entry carries a timestamp
 * from one shared counter, so a caller passes the last timestamp it received and gets back only
 * newer entries, plus the reference ids deleted since then. All paths share one reader-writer lock
 * on the singleton, and read paths first reload the phone book when the cache is empty or SetDirty
 * has flagged it. Status reads can be filtered through the authorization manager, and status
 * writes are pushed to UserNotifyQueue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using IpPbx.Web.Model;
using IpPbxCDSSharedServiceLib;
using IpPbxCDSSharedServiceLib.CDS;
using IpPbxCDSSharedServiceLib.CommonModules;
using RenviLix.ChangeManagement;
using static RenviLix.Transport.UserPhoneBook.TPBXPhoneBookEnum;
using TUserEmailAddress = RenviLix.Transport.Users.TUserEmailAddress;

namespace RenviLix.Server.PhonebookManager
{
	public partial class PhonebookManager
	{
		/// <summary>
		/// The web model's presence of a phone book status as the presence manager reports it.
		/// </summary>
		internal static PresenceStatus ToPresenceStatus(PhonebookStatus status)
		{
			// Any status not listed here, NoStatus included, maps to NoneIpPbxPresence.
			switch (status)
			{
				case PhonebookStatus.LoggedOff: return PresenceStatus.Offline;
				case PhonebookStatus.LoggedOn: return PresenceStatus.Available;
				case PhonebookStatus.Active: return PresenceStatus.Speaking;
				case PhonebookStatus.Away: return PresenceStatus.Away;
				case PhonebookStatus.DoNotDisturb: return PresenceStatus.DoNotDisturb;
				default: return PresenceStatus.NoneIpPbxPresence;
			}
		}

	    internal static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo(SWConfigDataSharedLib.Tracing.TraceModules.PhonebookManager, typeof(PhonebookManager));

		/// <summary>
		/// Created when the type is initialized; every static method works on this one instance, so
		/// its lock and maps act as process-wide state.
		/// </summary>
		private static PhonebookManager ms_Singleton = new PhonebookManager();

		/// <summary>
		/// Last reference id handed out; NextRefID increments it atomically, so the first id issued
		/// is 1.
		/// </summary>
		private static long ms_LastRefEntryID;

		/// <summary>
		/// Last timestamp handed out, shared by phone book entries, status entries and rich status
		/// entries so their timestamps can be compared with one client value.
		/// </summary>
		private static long ms_lTimestamp;

		/// <summary>
		/// Cached phone book entries; a Count of zero is treated as not loaded and triggers
		/// ReloadPublicPhonebook on the next read.
		/// </summary>
		private PhonebookEntryListEx m_EntryListEx;

		/// <summary>
		/// Default ReaderWriterLockSlim without recursion: a thread holding it must not enter it
		/// again, which is why authorization checks run only after the maps have been read and the
		/// lock released.
		/// </summary>
		private readonly ReaderWriterLockSlim rwLock = new ReaderWriterLockSlim();

		/// <summary>
		/// Deleted reference ids grouped under keys that are compared with client timestamps;
		/// SortedList keeps the keys ascending, so the fetch loops can walk back from the newest
		/// key and stop early.
		/// </summary>
		private SortedList<long, List<long>> m_dDeletedRefIDMap;

		/// <summary>
		/// One status entry per sender, shared by every receiver; filtering per receiver happens
		/// only when reading.
		/// </summary>
		private Dictionary<QualilifiedEntityID, TPBXPhonebookStatusEntry2> m_dStatusEntityMap;

		/// <summary>
		/// Per-sender away text, forwarding flags and forwarding number, keyed like the status map.
		/// </summary>
		private Dictionary<QualilifiedEntityID, TPBXPhonebookRichStatusEntry> m_dRichStatusEntityMap;

		/// <summary>
		/// Read by GetWebPhonebook and GetWebPhonebookEntry after their reload check.
		/// </summary>
		private List<WebPhonebookEntry> webPhonebookEntries = new List<WebPhonebookEntry>();

		/// <summary>
		/// Answers whether one user may see another user's status; it is queried only under the
		/// read lock.
		/// </summary>
		private SigRelAuthManager m_cSigRelAuthManager;

		/// <summary>
		/// Set by SetDirty; the next read path reloads the cache and then clears it.
		/// </summary>
		private bool m_bDirty;

		/// <summary>
		/// Orders phone book entries by m_Name, ignoring case under the invariant culture, so
		/// "alice" and "Alice" compare as equal.
		/// </summary>
		internal sealed class TPBXPhonebookEnumEntryComparer : IComparer<TPBXPhoneBookEntry>, IComparer
		{
			private TPBXPhonebookEnumEntryComparer()
			{
			}

			/// <summary>
			/// Returns a new instance on each access; the comparer holds no state, so any instance
			/// gives the same order.
			/// </summary>
			public static TPBXPhonebookEnumEntryComparer Ordinal => new TPBXPhonebookEnumEntryComparer();

			public int Compare(TPBXPhoneBookEntry x, TPBXPhoneBookEntry y)
			{
				return string.Compare(x.m_Name, y.m_Name, true, CultureInfo.InvariantCulture);
			}

			int IComparer.Compare(object x, object y)
			{
				// Non-generic entry point that casts both arguments and forwards to the typed
				// Compare.
				return Compare(x as TPBXPhoneBookEntry, y as TPBXPhoneBookEntry);
			}
		}

		/// <summary>
		/// Private so that ms_Singleton stays the only instance; the capacities are initial sizes,
		/// not limits.
		/// </summary>
		private PhonebookManager()
		{
			m_EntryListEx = new PhonebookEntryListEx(200);
			m_dDeletedRefIDMap = new SortedList<long, List<long>>(50);
			m_cSigRelAuthManager = new SigRelAuthManager();
			m_dStatusEntityMap = new Dictionary<QualilifiedEntityID, TPBXPhonebookStatusEntry2>(200);
			m_dRichStatusEntityMap = new Dictionary<QualilifiedEntityID, TPBXPhonebookRichStatusEntry>(200);
		}

		/// <summary>
		/// Full fetch: passing long.MinValue as the client timestamp makes every entry and every
		/// deletion key newer, so all entries are returned and the collected deleted ids are
		/// discarded.
		/// </summary>
		public static void GetPublicPhonebook(bool bForceReload, out long lTimestamp, List<TPBXEditablePhonebookEntryData> editableEntries
			, List<TPBXPhonebookInternalNumberData> internalNumbers, List<TPBXPhonebookPublicNumberData> publicNumbers, List<TPBXPhonebookExternalNumberData> externalNumbers,
			List<TPBXPhonebookGroupData> groups, List<TPBXPhonebookUserData> users, List<TPBXPhonebookSiteData> sites, List<TPBXPhonebookUserEmailAddressData> userEmailAddresses)
		{
			long[] aDeletedRefIDs;
			GetPublicPhonebook(bForceReload, long.MinValue, out lTimestamp, editableEntries, internalNumbers, publicNumbers,
				externalNumbers, groups, users, sites, userEmailAddresses, out aDeletedRefIDs);
		}

		/// <summary>
		/// Delta fetch that sorts each changed entry into the caller's list for its runtime type.
		/// All of the lists must be non-null for every type that turns up. The write lock is held
		/// throughout because a reload may replace the cache while the entries are being read.
		/// </summary>
		public static void GetPublicPhonebook(bool bForceReload, long lClientTimeStamp, out long lTimestamp,
			List<TPBXEditablePhonebookEntryData> editableEntries, List<TPBXPhonebookInternalNumberData> internalNumbers,
			List<TPBXPhonebookPublicNumberData> publicNumbers, List<TPBXPhonebookExternalNumberData> externalNumbers,
			List<TPBXPhonebookGroupData> groups, List<TPBXPhonebookUserData> users, List<TPBXPhonebookSiteData> sites,
			List<TPBXPhonebookUserEmailAddressData> userEmailAddresses, out long[] aDeletedRefIDs)
		{
			ClassTrace.TraceInfo("GetPublicPhonebook", "{0}", bForceReload);
			ms_Singleton.rwLock.EnterWriteLock();
			try
			{
				// Reloads when the cache is empty, when the caller forces it, or when it is
				// flagged dirty; the flag is cleared only after the reload returns, so an
				// exception from the reload leaves it set.
				if (ms_Singleton.m_EntryListEx.Count == 0 | bForceReload || ms_Singleton.m_bDirty)
				{
					ms_Singleton.ReloadPublicPhonebook();
					ms_Singleton.m_bDirty = false;
				}

				lTimestamp = NextTimestamp();
				var n = 0;
				foreach (var timestampedPhonebookEntry in ms_Singleton.m_EntryListEx.Values)
				{
					// Only entries strictly newer than the client's timestamp go out: with a
					// client value of 40, an entry stamped 40 is skipped and one stamped 41 is
					// returned.
					if (lClientTimeStamp >= timestampedPhonebookEntry.m_lTimeStamp)
					{
						continue;
					}

					n++;
					// The first matching type wins; an entry matching none of them is still
					// counted in n but added to no list.
					if (timestampedPhonebookEntry is TPBXEditablePhonebookEntryData)
					{
						editableEntries.Add((TPBXEditablePhonebookEntryData)timestampedPhonebookEntry);
					}
					else if (timestampedPhonebookEntry is TPBXPhonebookInternalNumberData)
					{
						internalNumbers.Add((TPBXPhonebookInternalNumberData)timestampedPhonebookEntry);
					}
					else if (timestampedPhonebookEntry is TPBXPhonebookPublicNumberData)
					{
						publicNumbers.Add((TPBXPhonebookPublicNumberData)timestampedPhonebookEntry);
					}
					else if (timestampedPhonebookEntry is TPBXPhonebookExternalNumberData)
					{
						externalNumbers.Add((TPBXPhonebookExternalNumberData)timestampedPhonebookEntry);
					}
					else if (timestampedPhonebookEntry is TPBXPhonebookGroupData)
					{
						groups.Add((TPBXPhonebookGroupData)timestampedPhonebookEntry);
					}
					else if (timestampedPhonebookEntry is TPBXPhonebookUserData)
					{
						users.Add((TPBXPhonebookUserData)timestampedPhonebookEntry);
					}
					else if (timestampedPhonebookEntry is TPBXPhonebookSiteData)
					{
						sites.Add((TPBXPhonebookSiteData)timestampedPhonebookEntry);
					}
					else if (timestampedPhonebookEntry is TPBXPhonebookUserEmailAddressData)
					{
						userEmailAddresses.Add((TPBXPhonebookUserEmailAddressData)timestampedPhonebookEntry);
					}
				}

				ClassTrace.TraceInfo("GetPublicPhonebook", "Returns {0} entries, {1} timestamp", n, lTimestamp);
			    List<long> deletedIdList = new List<long>(100);
				// Walks the keys from newest to oldest and stops at the first key not newer than
				// the client: with keys 10, 20 and 30 and a client value of 15, the ids under 30
				// and 20 are collected.
				for (var i = ms_Singleton.m_dDeletedRefIDMap.Count; i > 0; i--)
				{
					if (ms_Singleton.m_dDeletedRefIDMap.Keys[i - 1] <= lClientTimeStamp)
					{
						break;
					}

					deletedIdList.AddRange(ms_Singleton.m_dDeletedRefIDMap[ms_Singleton.m_dDeletedRefIDMap.Keys[i - 1]]);
				}

				aDeletedRefIDs = deletedIdList.ToArray();
				// Drawn after everything has been collected, so the value handed back is above
				// every entry timestamp the caller just saw and can be passed in on the next call.
				lTimestamp = NextTimestamp();
			}
			finally
			{
				ms_Singleton.rwLock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Web-model delta fetch: only editable entries are returned, each copied into a new
		/// PhonebookEntry, and n counts only the entries that were actually added.
		/// </summary>
		public static void GetPublicPhonebook(bool bForceReload, long lClientTimeStamp, 
			out long lTimestamp, List<PhonebookEntry> editableEntries, out long[] aDeletedRefIDs, bool filterHidden)
		{
			ClassTrace.TraceInfo("GetPublicPhonebook", "{0}", bForceReload);
			ms_Singleton.rwLock.EnterWriteLock();
			try
			{
				if (ms_Singleton.m_EntryListEx.Count == 0 | bForceReload || ms_Singleton.m_bDirty)
				{
					ms_Singleton.ReloadPublicPhonebook();
					ms_Singleton.m_bDirty = false;
				}

				lTimestamp = NextTimestamp();
				var n = 0;
				foreach (var timestampedPhonebookEntry in ms_Singleton.m_EntryListEx.Values)
				{
					if (lClientTimeStamp >= timestampedPhonebookEntry.m_lTimeStamp)
					{
						continue;
					}

					if (!(timestampedPhonebookEntry is TPBXEditablePhonebookEntryData)) 
						continue;

					var editablePhonebook = (TPBXEditablePhonebookEntryData)timestampedPhonebookEntry;
					//filter hide if required!
					if (editablePhonebook.m_bHide && filterHidden) 
						continue;

					n++;
				    editableEntries.Add(new PhonebookEntry
				    {
				        DialNumber = editablePhonebook.m_strDialNumber,
				        DisplayNumber = editablePhonebook.m_strNumber,
				        Name = editablePhonebook.m_strName,
				        Description = editablePhonebook.m_strDescription,
				        EntryReference = editablePhonebook.m_lRefID,
				        PhonebookId = editablePhonebook.m_EntityID.m_iEntityID,
				        SiteId = editablePhonebook.m_EntityID.iSiteID,
				        Hide = editablePhonebook.m_bHide
				    });
				}

				ClassTrace.TraceInfo("GetPublicPhonebook", "Returns {0} entries, {1} timestamp", n, lTimestamp);
                List<long> deletedIdList = new List<long>(100);
                // Same newest-first walk over the deletion keys as in the other overload.
                for (var i = ms_Singleton.m_dDeletedRefIDMap.Count; i > 0; i--)
				{
					if (ms_Singleton.m_dDeletedRefIDMap.Keys[i - 1] <= lClientTimeStamp)
					{
						break;
					}

					deletedIdList.AddRange(ms_Singleton.m_dDeletedRefIDMap[ms_Singleton.m_dDeletedRefIDMap.Keys[i - 1]]);
				}

				aDeletedRefIDs = deletedIdList.ToArray();
				lTimestamp = NextTimestamp();
			}
			finally
			{
				ms_Singleton.rwLock.ExitWriteLock();
			}
		}

		#region Get/Set/Reset Employee Presence
		// Only one TPBXPhonebookStatusEntry2 should exist for each user. Even if two different receivers (receiverId) ask for a sender's (id CommonModules.QualilifiedEntityID) status,
		// they should both get the same status (and rich status) result.
		// The only way the retrieved status can be different for two receivers, is that one of them is approved to receive the status, while the other one is forbidden.
		internal TPBXPhonebookStatusEntry2 GetStatusEntry(QualilifiedEntityID receiverId, QualilifiedEntityID senderId, bool bOnlyAuthorizedStatusInformation)
		{
			// The map is read under the read lock, and the authorization check runs only after the
			// lock is released because the check enters the same lock. The shared map object
			// itself is returned; the result is null when the sender is unknown or the receiver is
			// denied.
			TPBXPhonebookStatusEntry2 statusEntry = null;

			bool bFound;
			rwLock.EnterReadLock();
			try
			{
				bFound = m_dStatusEntityMap.TryGetValue(senderId, out statusEntry);
			}
			finally
			{
				rwLock.ExitReadLock();
			}

			if (bFound)
			{
				// Both ids must be of type User for the check to pass, so with filtering on, a
				// non-user receiver or sender always gets null.
				if (bOnlyAuthorizedStatusInformation && !IsUserAAllowedToReceivePhonebookStatusFromUserB(receiverId, senderId))
				{
					// The user which is asking for the status of senderId is not allowed to know this user's status.
					return null;
				}
			}

			return statusEntry;
		}

		internal TPBXPhonebookRichStatusEntry GetRichStatusEntry(QualilifiedEntityID receiverId, QualilifiedEntityID senderId, bool bOnlyAuthorizedStatusInformation)
		{
			// Same lookup-then-authorize order as GetStatusEntry, applied to the rich status map.
			TPBXPhonebookRichStatusEntry richStatusEntry = null;

			bool bFound;
			rwLock.EnterReadLock();
			try
			{
				bFound = m_dRichStatusEntityMap.TryGetValue(senderId, out richStatusEntry);
			}
			finally
			{
				rwLock.ExitReadLock();
			}

			if (bFound)
			{
				if (bOnlyAuthorizedStatusInformation && !IsUserAAllowedToReceivePhonebookStatusFromUserB(receiverId, senderId))
				{
					// The user which is asking for the status of senderId is not allowed to know this user's status.
					return null;
				}
			}

			return richStatusEntry;
		}

		/// <summary>
		/// Copies the map values under the read lock and then filters without it, since each
		/// authorization check takes the lock itself. Entries newer than the client's timestamp are
		/// returned as the shared objects, and receivers who may not see a sender get a fresh
		/// NoStatus entry instead.
		/// </summary>
		public static List<TPBXPhonebookStatusEntry2> GetStatusEntriesEx(long lClientTimeStamp, int iReceiverSiteID, int iReceiverUserID, bool bOnlyAuthorizedStatusInformation)
		{
			ClassTrace.TraceInfo("GetStatusEntriesEx", "{0},{1},{2}, {3}", lClientTimeStamp, iReceiverSiteID, iReceiverUserID, bOnlyAuthorizedStatusInformation);
			List<TPBXPhonebookStatusEntry2> list;
			ms_Singleton.rwLock.EnterReadLock();
			try
			{
				// Working on a copy keeps the enumeration valid while setters add entries to the
				// map on other threads.
				list = new List<TPBXPhonebookStatusEntry2>(ms_Singleton.m_dStatusEntityMap.Values);
			}
			finally
			{
				ms_Singleton.rwLock.ExitReadLock();
			}
			ClassTrace.TraceVerbose("GetStatusEntries", "There are currently {0} status entries.", list.Count);
			List<TPBXPhonebookStatusEntry2> returnedEntries = new List<TPBXPhonebookStatusEntry2>(100);
			foreach (TPBXPhonebookStatusEntry2 tpbxphonebookStatusEntry in list)
			{
				if (lClientTimeStamp < tpbxphonebookStatusEntry.m_lTimeStamp)
				{
					if (!bOnlyAuthorizedStatusInformation || IsUserAAllowedToReceivePhonebookStatusFromUserB(iReceiverSiteID, iReceiverUserID, tpbxphonebookStatusEntry.m_EntityID.iSiteID, tpbxphonebookStatusEntry.m_EntityID.iEntityID))
					{
						ClassTrace.TraceVerbose("GetStatusEntries", "Returning {0},{1},{2},{3}", iReceiverUserID, tpbxphonebookStatusEntry.m_EntityID.iSiteID, tpbxphonebookStatusEntry.m_EntityID.iEntityID, tpbxphonebookStatusEntry.m_eStatus);
						returnedEntries.Add(tpbxphonebookStatusEntry);
					}
					else
					{
						// A receiver who may not see the sender still gets an entry for every
						// changed sender, but always with NoStatus, so it learns that something
						// changed without learning the real status.
						returnedEntries.Add(new TPBXPhonebookStatusEntry2(tpbxphonebookStatusEntry.m_EntityID.iSiteID, tpbxphonebookStatusEntry.m_EntityID.iEntityID, PhonebookStatus.NoStatus));
					}
				}
			}
			ClassTrace.TraceInfo("GetStatusEntries", "Returning {0} entries", returnedEntries.Count);
			return returnedEntries;
		}

		/// <summary>
		/// Unlike the plain status list, an entry is also returned when its id is in
		/// entityIdsWithChangedStatus, even if the rich status itself has not changed; senders the
		/// receiver may not see are left out entirely rather than masked. Contains is a linear scan
		/// over that list for each entry.
		/// </summary>
		public static List<TPBXPhonebookRichStatusEntry> GetRichStatusEntries(long lClientTimeStamp, int iReceiverSiteID, int iReceiverUserID, bool bOnlyAuthorizedStatusInformation, List<QualilifiedEntityID> entityIdsWithChangedStatus)
		{
			ClassTrace.TraceInfo("GetRichStatusEntries", "{0},{1},{2}, {3}", lClientTimeStamp, iReceiverSiteID, iReceiverUserID, bOnlyAuthorizedStatusInformation);
			List<TPBXPhonebookRichStatusEntry> list;
			ms_Singleton.rwLock.EnterReadLock();
			try
			{
				list = new List<TPBXPhonebookRichStatusEntry>(ms_Singleton.m_dRichStatusEntityMap.Values);
			}
			finally
			{
				ms_Singleton.rwLock.ExitReadLock();
			}
			ClassTrace.TraceVerbose("GetRichStatusEntries", "There are currently {0} rich status entries.", list.Count);
			List<TPBXPhonebookRichStatusEntry> returnedEntries = new List<TPBXPhonebookRichStatusEntry>(100);
			foreach (TPBXPhonebookRichStatusEntry tpbxPhonebookRichStatusEntry in list)
			{
				// With a client value of 50, a rich entry stamped 30 whose status changed at 55 is
				// still returned, because its id is in the changed list.
				if (entityIdsWithChangedStatus.Contains(tpbxPhonebookRichStatusEntry.m_EntityID) || lClientTimeStamp < tpbxPhonebookRichStatusEntry.m_lTimeStamp)
				{
					if (!bOnlyAuthorizedStatusInformation || IsUserAAllowedToReceivePhonebookStatusFromUserB(iReceiverSiteID, iReceiverUserID, tpbxPhonebookRichStatusEntry.m_EntityID.iSiteID, tpbxPhonebookRichStatusEntry.m_EntityID.iEntityID))
					{
						ClassTrace.TraceVerbose("GetRichStatusEntries", "Returning {0},{1},{2},...", iReceiverUserID, tpbxPhonebookRichStatusEntry.m_EntityID.iSiteID, tpbxPhonebookRichStatusEntry.m_EntityID.iEntityID);
						returnedEntries.Add(tpbxPhonebookRichStatusEntry);
					}
				}
			}
			ClassTrace.TraceInfo("GetRichStatusEntries", "Returning {0} entries", returnedEntries.Count);
			return returnedEntries;
		}

		public static ICollection<EmployeePresence> GetEmployeePresenceList(long lClientTimeStamp, int iReceiverSiteId, int iReceiverUserId, bool bOnlyAuthorizedStatusInformation)
		{
			// rebuild phonebook if necessary
			if (ms_Singleton.m_EntryListEx.Count == 0 || ms_Singleton.m_bDirty)
			{
				// Reloads under the write lock when the cache is empty or dirty; this path has no
				// force option.
				ms_Singleton.rwLock.EnterWriteLock();
				try
				{
					ms_Singleton.ReloadPublicPhonebook();
					ms_Singleton.m_bDirty = false;
				}
				finally
				{
					ms_Singleton.rwLock.ExitWriteLock();
				}
			}

			// get the presence (and presence-ids) of all employees
			List<TPBXPhonebookStatusEntry2> userStates = GetStatusEntriesEx(lClientTimeStamp, iReceiverSiteId, iReceiverUserId, bOnlyAuthorizedStatusInformation);
			// Passing the ids of changed statuses makes GetRichStatusEntries also return their
			// unchanged rich status, so each changed employee gets its away text and forwarding
			// flag in the same response.
			var changedStatusIds = userStates.Select(x => x.m_EntityID).ToList();
			// gets the updated richstatus for changed employees:
			List<TPBXPhonebookRichStatusEntry> richStatuses = GetRichStatusEntries(lClientTimeStamp, iReceiverSiteId, iReceiverUserId, bOnlyAuthorizedStatusInformation, changedStatusIds);

			Dictionary<QualilifiedEntityID, EmployeePresence> presences = new Dictionary<QualilifiedEntityID, EmployeePresence>();
			// fill in the status in the partial presence objects (leaving the rich status empty):
			foreach (TPBXPhonebookStatusEntry2 userPresence in userStates)
			{
				// Each employee starts with forwarding off and an empty text; the rich status loop
				// below fills these in where one exists.
				presences.Add(
					userPresence.m_EntityID,
					new EmployeePresence()
					{
						EmployeeId = userPresence.m_EntityID.m_iEntityID,
						SiteId = userPresence.m_EntityID.m_iSiteID,
						Presence = new Presence()
						{
							IsForwardingEnabled=false,
							Status = ToPresenceStatus(userPresence.m_eStatus),
							StatusText = "",
						}
					}
				);
			}

			// fill in the rich status of the presence objects:
			foreach (TPBXPhonebookRichStatusEntry userRun in richStatuses)
			{
				EmployeePresence userPrescene;
				// A rich status can change without its status changing; such an employee is not in
				// the dictionary yet, so its status is read straight from the map, and it is
				// skipped if it has no status entry at all.
				if (!presences.TryGetValue(userRun.m_EntityID, out userPrescene))
				{
					// retrieve the employee status for the employee that has a rich status, but is not in the dictionary.
					TPBXPhonebookStatusEntry2 tempStatusEntry = null;
					bool bFound;
					ms_Singleton.rwLock.EnterReadLock();
					try
					{
						bFound = ms_Singleton.m_dStatusEntityMap.TryGetValue(userRun.m_EntityID, out tempStatusEntry);
					}
					finally
					{
						ms_Singleton.rwLock.ExitReadLock();
					}
					if (!bFound)
					{
						continue;
					}
					userPrescene = new EmployeePresence()
					{
						EmployeeId = userRun.m_EntityID.m_iEntityID,
						SiteId = userRun.m_EntityID.m_iSiteID,
						Presence = new Presence()
						{
							IsForwardingEnabled = userRun.m_bUnconditionalForwarding || userRun.m_bUnconditionalForwardingToVoiceMail,
							Status = ToPresenceStatus(tempStatusEntry.m_eStatus),
							StatusText = "",
						}
					};
					presences.Add(userRun.m_EntityID, userPrescene);
				}

				// The rich status overwrites the text, and forwarding counts as on when either
				// forwarding flag is set.
				userPrescene.Presence.StatusText = userRun.m_sAwayText;
				userPrescene.Presence.IsForwardingEnabled = userRun.m_bUnconditionalForwarding || userRun.m_bUnconditionalForwardingToVoiceMail;
			}


			// Returns the dictionary's value collection, in no particular order.
			return presences.Values;
		}

		/// <summary>
		/// Checks if an input is a sql like match.<br/>
		/// The pattern accepts the % wildcard (multiple characters) and the _ wildcard (one character exactly).
		/// </summary>
		/// <param name="input">the input</param>
		/// <param name="pattern">the sql pattern</param>
		/// <returns>true if pattern match</returns>
		internal static bool IsSqlLikeMatch(string input, string pattern)
		{
			// based on: http://stackoverflow.com/questions/4117274/write-my-own-sql-like

			// Turn "off" all regular expression related syntax in the pattern string.
			pattern = Regex.Escape(pattern);
			// Replace the "real" sql wildcards to match the escaped wildcard characters. 
			pattern = pattern.Replace("%", ".*?").Replace("_", ".");
			// Replace the "\[.-.\]" with "[.-.]" (keep the regex range alive)
			// Replace the "\[^.-.\]" with "[^.-.]" (keep the regex range dead)
			pattern = pattern.Replace("\\[", "[").Replace("\\]", "]").Replace("\\^", "^");

			// Logs the translated pattern. For example, "a_c%" becomes "a.c.*?", and because of
			// the \A and \z anchors it matches "abcxyz" but not "xabc"; characters such as "." are
			// escaped by Regex.Escape and stay literal.
			ClassTrace.TraceVerbose("IsSqlLikeMatch", "intput: {0}, pattern: {1}", input, pattern);

			// pattern matching should be case insensitive.
			return Regex.IsMatch(input, "\\A(?:" + pattern + ")\\z", RegexOptions.IgnoreCase);
		}
		/// <summary>
		/// Returns one page of the web phone book, optionally searched, with presence optionally
		/// laid over each entry. A paginationCount of 0 becomes 50, and paginationIndex is an item
		/// offset rather than a page number. The presence values are written onto the cached entry
		/// objects themselves, so they stay in the cache until the next overlay.
		/// </summary>
		internal static List<WebPhonebookEntry> GetWebPhonebook(
			QualilifiedEntityID reveiverId, 
			int paginationIndex, int paginationCount, 
			string search, bool includePresence)
		{
			// set defaults if needed
			if (paginationCount == 0) 
				paginationCount = 50;

			// build search pattern
			if (string.IsNullOrWhiteSpace(search)) 
				search = string.Empty;
			else
				search = search.Trim();

			// remove any search filters if required
			if (search.EndsWith("*")) search = search.Substring(0, search.Length - 1);
			// One leading and one trailing "*" are stripped, so "*mei*" becomes "mei" and "*ab"
			// becomes "ab".
			if (search.StartsWith("*")) search = search.Substring(1);

			// check if we need to build it...
			ms_Singleton.rwLock.EnterUpgradeableReadLock();
			// The upgradeable read lock lets only one thread at a time run the check-and-reload
			// while plain readers continue; moving from it to the write lock is allowed even
			// without lock recursion.
			try
			{
				if (ms_Singleton.m_EntryListEx.Count == 0 || ms_Singleton.m_bDirty)
				{
					ms_Singleton.rwLock.EnterWriteLock();
					try
					{
						ms_Singleton.ReloadPublicPhonebook();
						ms_Singleton.m_bDirty = false;
					}
					finally
					{
						ms_Singleton.rwLock.ExitWriteLock();
					}
				}
			}
			finally
			{
				ms_Singleton.rwLock.ExitUpgradeableReadLock();
			}

			// select the entry or entries.
			var webPhonebookEntries = ms_Singleton.webPhonebookEntries;
			// The lambdas below capture this counter and decrement it once per element, so
			// TakeWhile stops after paginationCount items; a negative count gives an empty page.
			// With index 100 and count 50, items 100 to 149 are returned.
			var count = paginationCount;
			// Three cases: a search of 3 or more characters filters with Match, a search of 1 or 2
			// characters returns an empty list, and an empty search pages through all entries.
			var entries = (search.Length >= 3) ? // search mode at 3 (*op* or *op or op* is min length...)
				webPhonebookEntries.Where(x => x.Match(search)).Skip(paginationIndex).TakeWhile(x => count-- > 0).ToList() :
				search.Length > 0 ? 
				new List<WebPhonebookEntry>(0) : // if we have some but less than 3..
				webPhonebookEntries.Skip(paginationIndex).TakeWhile(x => count-- > 0).ToList();

			// optionally override presence attributes.
			if (includePresence)
			{
				foreach (var item in entries)
				{
					// The filtered lookup returns null both for unknown senders and for senders
					// the receiver may not see, and both cases show as Unavailable.
					TPBXPhonebookStatusEntry2 statusObject = ms_Singleton.GetStatusEntry(reveiverId, item.UserEntitiy, true);
					if (statusObject != null) item.Employee.Presence.Status = ToPresenceStatus(statusObject.m_eStatus);
					else item.Employee.Presence.Status = PresenceStatus.Unavailable;
					// A missing or denied rich status clears the text and turns forwarding off, so
					// values left by an earlier call do not linger on the cached object.
					TPBXPhonebookRichStatusEntry richStatus = ms_Singleton.GetRichStatusEntry(reveiverId, item.UserEntitiy, true);
					if (richStatus != null)
					{
						item.Employee.Presence.IsForwardingEnabled =
							richStatus.m_bUnconditionalForwarding || richStatus.m_bUnconditionalForwardingToVoiceMail;
						item.Employee.Presence.StatusText = richStatus.m_sAwayText;
					}
					else
					{
						item.Employee.Presence.StatusText = string.Empty;
						item.Employee.Presence.IsForwardingEnabled = false;
					}
				}
			}

			// return these.
			return entries;
		}
		/// <summary>
		/// Finds an entry by site id and entity id only, ignoring the entity type, and returns null
		/// when none matches; the presence overlay works as in GetWebPhonebook.
		/// </summary>
		internal static WebPhonebookEntry GetWebPhonebookEntry(QualilifiedEntityID reveiverId, QualilifiedEntityID entryId, bool includePresence)
		{
			// check if we need to build it...
			ms_Singleton.rwLock.EnterUpgradeableReadLock();
			try
			{
				if (ms_Singleton.m_EntryListEx.Count == 0 || ms_Singleton.m_bDirty)
				{
					ms_Singleton.rwLock.EnterWriteLock();
					try
					{
						ms_Singleton.ReloadPublicPhonebook();
						ms_Singleton.m_bDirty = false;
					}
					finally
					{
						ms_Singleton.rwLock.ExitWriteLock();
					}
				}
			}
			finally
			{
				ms_Singleton.rwLock.ExitUpgradeableReadLock();
			}

			// get the entry.
			var entry = ms_Singleton.webPhonebookEntries.FirstOrDefault(x => x.UserEntitiy.m_iEntityID == entryId.m_iEntityID && x.UserEntitiy.m_iSiteID == entryId.m_iSiteID);

			// optionally override presence attributes.
			if (entry != null && includePresence)
			{
				TPBXPhonebookStatusEntry2 statusObject = ms_Singleton.GetStatusEntry(reveiverId, entry.UserEntitiy, true);
				if (statusObject != null) entry.Employee.Presence.Status = ToPresenceStatus(statusObject.m_eStatus);
				else entry.Employee.Presence.Status = PresenceStatus.Unavailable;
				TPBXPhonebookRichStatusEntry richStatus = ms_Singleton.GetRichStatusEntry(reveiverId, entry.UserEntitiy, true);
				if (richStatus != null)
				{
					entry.Employee.Presence.IsForwardingEnabled =
						richStatus.m_bUnconditionalForwarding || richStatus.m_bUnconditionalForwardingToVoiceMail;
					entry.Employee.Presence.StatusText = richStatus.m_sAwayText;
				}
				else
				{
					entry.Employee.Presence.StatusText = string.Empty;
					entry.Employee.Presence.IsForwardingEnabled = false;
				}
			}

			// return these.
			return entry;
		}
	
		/// <summary>
		/// Stores a user's status under a User-typed key. An unchanged status returns early with no
		/// notification and no new timestamp. On a change, the notification is sent before the new
		/// timestamp is assigned; a new entry is added and notified with the third argument set to
		/// true.
		/// </summary>
		public static void SetPhonebookStatus(int iSiteID, int iUserID, PhonebookStatus eStatus)
		{
			ClassTrace.TraceInfo("SetPhonebookStatus", "{0},{1},{2}", iSiteID, iUserID, eStatus.ToString());
			var key = new QualilifiedEntityID(iSiteID, iUserID, QualilifiedEntityType.User);
			ms_Singleton.rwLock.EnterWriteLock();
			try
			{
				if (ms_Singleton.m_dStatusEntityMap.ContainsKey(key))
				{
					if (ms_Singleton.m_dStatusEntityMap[key].m_eStatus == eStatus)
					{
						// Returning inside the try still runs the finally block, so the write lock
						// is released.
						return;
					}
					ms_Singleton.m_dStatusEntityMap[key].m_eStatus = eStatus;
					UserNotifyQueue.NotifyPhonebookChanged(ms_Singleton.m_dStatusEntityMap[key], false, false);
					ms_Singleton.m_dStatusEntityMap[key].m_lTimeStamp = NextTimestamp();
				}
				else
				{
					ms_Singleton.m_dStatusEntityMap.Add(key, new TPBXPhonebookStatusEntry2(iSiteID, iUserID, eStatus));
					UserNotifyQueue.NotifyPhonebookChanged(ms_Singleton.m_dStatusEntityMap[key], false, true);
				}
			}
			finally
			{
				ms_Singleton.rwLock.ExitWriteLock();
			}
			ClassTrace.TraceInfo("SetPhonebookStatus", "done");
		}

		/// <summary>
		/// Unlike the status overload, this one always updates all four fields, draws a new
		/// timestamp and notifies, even when nothing differs; the timestamp is set before the
		/// notification here.
		/// </summary>
		public static void SetPhonebookStatus(int iSiteID, int iUserID, UserPhonebookRichStatus cRichStatus)
		{
			ClassTrace.TraceInfo("SetPhonebookStatus", "{0},{1},{2},{3},{4},{5}", iSiteID, iUserID, cRichStatus.bFwdToVoiceMail, cRichStatus.bFwdToNumber, cRichStatus.sFwdNumber,
			                        cRichStatus.sAwayText);
			var key = new QualilifiedEntityID(iSiteID, iUserID, QualilifiedEntityType.User);
			ms_Singleton.rwLock.EnterWriteLock();
			try
			{
				if (ms_Singleton.m_dRichStatusEntityMap.ContainsKey(key))
				{
					ms_Singleton.m_dRichStatusEntityMap[key].m_bUnconditionalForwarding = cRichStatus.bFwdToNumber;
					ms_Singleton.m_dRichStatusEntityMap[key].m_sAwayText = cRichStatus.sAwayText;
					ms_Singleton.m_dRichStatusEntityMap[key].m_bUnconditionalForwardingToVoiceMail = cRichStatus.bFwdToVoiceMail;
					ms_Singleton.m_dRichStatusEntityMap[key].m_sForwardingNumber = cRichStatus.sFwdNumber;
					ms_Singleton.m_dRichStatusEntityMap[key].m_lTimeStamp = NextTimestamp();
					UserNotifyQueue.NotifyPhonebookChanged(ms_Singleton.m_dRichStatusEntityMap[key], false, false);
				}
				else
				{
					ms_Singleton.m_dRichStatusEntityMap.Add(key, new TPBXPhonebookRichStatusEntry(iSiteID, iUserID, cRichStatus.sAwayText, cRichStatus.bFwdToNumber, cRichStatus.sFwdNumber, cRichStatus.bFwdToVoiceMail));
					UserNotifyQueue.NotifyPhonebookChanged(ms_Singleton.m_dRichStatusEntityMap[key], false, true);
				}
			}
			finally
			{
				ms_Singleton.rwLock.ExitWriteLock();
			}
			ClassTrace.TraceInfo("SetPhonebookStatus", "done");
		}

		/// <summary>
		/// Only the status map is rebuilt; rich status entries are kept as they are.
		/// </summary>
		public static void ResetPhonebookStatus()
		{
			ClassTrace.TraceInfo("ResetPhonebookStatus", "...");
			ms_Singleton.rwLock.EnterWriteLock();
			try
			{
				// The phonebook is reloaded first, then every user entry in it gets a fresh
				// NoStatus; status entries for ids no longer in the phonebook disappear
				// with the Clear.
				ms_Singleton.ReloadPublicPhonebook();
				ms_Singleton.m_dStatusEntityMap.Clear();
				foreach (var v in ms_Singleton.m_EntryListEx.Values)
				{
					// Only user entries receive a status entry; other phone book entry types are
					// skipped.
					if (v is TPBXPhonebookUserData)
					{
						var noStatusEntry = new TPBXPhonebookStatusEntry2(v.m_EntityID.iSiteID,
							v.m_EntityID.iEntityID, PhonebookStatus.NoStatus);
						ms_Singleton.m_dStatusEntityMap.Add(v.m_EntityID, noStatusEntry);
						UserNotifyQueue.NotifyPhonebookChanged(noStatusEntry, false, false);
					}
				}
			}
			finally
			{
				ms_Singleton.rwLock.ExitWriteLock();
			}
			ClassTrace.TraceInfo("ResetPhonebookStatus", "done");
		}
		#endregion


		/// <summary>
		/// Only flags the cache, so the reload is deferred to the next read path, and it always
		/// enqueues the signalling data update.
		/// </summary>
		public static void SetDirty()
		{
			ClassTrace.TraceInfo("SetDirty", "()");
			ms_Singleton.m_bDirty = true;
			SyncManager.SyncManager.UpdateUserGroupSignallingDataAction.Enqueue();
		}

		/// <summary>
		/// Same as SetDirty() but enqueues the signalling data update only when asked to.
		/// </summary>
		public static void SetDirty(bool bIncludePresMgrUpdate)
		{
			ClassTrace.TraceInfo("SetDirty", "()");
			ms_Singleton.m_bDirty = true;
			if (bIncludePresMgrUpdate)
			{
				SyncManager.SyncManager.UpdateUserGroupSignallingDataAction.Enqueue();
			}
		}

		/// <summary>
		/// Interlocked makes this atomic, so concurrent callers get distinct ids without taking the
		/// lock.
		/// </summary>
		internal static long NextRefID()
		{
			return Interlocked.Increment(ref ms_LastRefEntryID);
		}

		/// <summary>
		/// One atomic sequence for every kind of entry, which is what lets a single client
		/// timestamp split old from new across phone book and presence data.
		/// </summary>
		internal static long NextTimestamp()
		{
			return Interlocked.Increment(ref ms_lTimestamp);
		}

		/// <summary>
		/// Builds the new entry data with a fresh timestamp before taking the lock, then updates
		/// the cached entry for that address id or adds a new one.
		/// </summary>
		internal static void NotifyUserEmailAddressChanged(TUserEmailAddress config, bool deleted, bool created)
		{
			ClassTrace.TraceInfo("NotifyUserEmailAddressChanged", "(User: {0}, Address: {1}, deleted: {2}, created: {3})", config.UserID, config.Address, deleted, created);
			var entryData = new TPBXPhonebookUserEmailAddressData();
			// The site part of both ids comes from SyncManager.SyncManager.iSideID rather than
			// from the config.
			entryData.m_cUserID = new QualilifiedEntityID(SyncManager.SyncManager.iSideID, config.UserID, QualilifiedEntityType.User);
			entryData.m_EntityID = new QualilifiedEntityID(SyncManager.SyncManager.iSideID, config.EntryID, QualilifiedEntityType.UserEmailAddress);
			entryData.m_iType = config.Type;
			entryData.m_strAddress = config.Address;
			entryData.m_lTimeStamp = NextTimestamp();
			ms_Singleton.rwLock.EnterWriteLock();
			try
			{
				var oldData = ms_Singleton.m_EntryListEx.GetEntry(entryData.m_EntityID) as TPBXPhonebookUserEmailAddressData;
				if (oldData != null)
				{
					// Keeping the existing reference id lets clients match the update to the entry
					// they already hold.
					entryData.m_lRefID = oldData.m_lRefID;
					if (deleted)
					{
						// A deleted entry is removed by reference id and notified with true; the
						// update path below calls no Notify, while a new entry is notified with
						// false.
						ms_Singleton.m_EntryListEx.Remove(oldData.m_lRefID);
						oldData.Notify(true);
					}
					oldData.SetData(entryData);
					ClassTrace.TraceInfo("NotifyUserEmailAddressChanged", "Entry updated");
				}
				else
				{
					entryData.m_lRefID = NextRefID();
					ms_Singleton.m_EntryListEx.Add(entryData);
					entryData.Notify(false);
					ClassTrace.TraceInfo("NotifyUserEmailAddressChanged", "Entry added");
				}
			}
			finally
			{
				ms_Singleton.rwLock.ExitWriteLock();
			}
		}
		
		/// <summary>
		/// Applies only to a user entry already in the cache, and an unknown user is silently
		/// ignored. The entry's timestamp is left unchanged; the change is sent through
		/// UserNotifyQueue.NotifyChatUserIdChanged instead.
		/// </summary>
		internal static void NotifyChatUserIdChangedChanged(int userId, string chatUserId)
		{
			ClassTrace.TraceInfo("NotifyChatUserIdChangedChanged", $"(User: {userId}, ChatUserId: {chatUserId}");
			var entityId = new QualilifiedEntityID(SyncManager.SyncManager.iSideID, userId, QualilifiedEntityType.User);
			ms_Singleton.rwLock.EnterWriteLock();
			try
			{
				var user = ms_Singleton.m_EntryListEx.GetEntry<TPBXPhonebookUserData>(entityId);
				if (user != null)
				{
					user.m_strChatUserId = chatUserId;
					UserNotifyQueue.NotifyChatUserIdChanged(user, false, false);
					ClassTrace.TraceInfo("NotifyUserEmailAddressChanged", "Entry updated");
				}
			}
			finally
			{
				ms_Singleton.rwLock.ExitWriteLock();
			}
		}

		/// <summary>
		/// Unlike the qualified overload, this one checks no entity types; it builds plain
		/// EntityIDs and asks the authorization manager under the read lock, so it must not be
		/// called while the caller already holds rwLock.
		/// </summary>
		internal static bool IsUserAAllowedToReceivePhonebookStatusFromUserB(int iUserASiteID, int iUserAID, int iUserBSiteID, int iUserBID)
		{
			bool bRet;
			var userAentityID = new EntityID(iUserASiteID, iUserAID);
			var userBentityID = new EntityID(iUserBSiteID, iUserBID);

			ms_Singleton.rwLock.EnterReadLock();
			try
			{
				bRet = ms_Singleton.m_cSigRelAuthManager.IsUserAAllowedToReceiveStatusFromUserB(userAentityID, userBentityID, SignalType.Status);
				ClassTrace.TraceVerbose("IsUserAAllowedToReceivePhonebookStatusFromUserB", "({0},{1}) = {2}", userAentityID, userBentityID, bRet);
				// The value is returned from inside the try, and the finally block still releases
				// the read lock.
				return bRet;
			}
			finally
			{
				ms_Singleton.rwLock.ExitReadLock();
			}
		}

		/// <summary>
		/// Rejects any id that is not of type User with an error trace and false before the lock is
		/// taken.
		/// </summary>
		internal static bool IsUserAAllowedToReceivePhonebookStatusFromUserB(QualilifiedEntityID userA, QualilifiedEntityID userB)
		{
			if (userA.eQualilifiedEntityType != QualilifiedEntityType.User)
			{
				ClassTrace.TraceError("IsUserAAllowedToReceivePhonebookStatusFromUserB", "user id A is not a user id");
				return false;
			}

			if (userB.eQualilifiedEntityType != QualilifiedEntityType.User)
			{
				ClassTrace.TraceError("IsUserAAllowedToReceivePhonebookStatusFromUserB", "user id B is not a user id");
				return false;
			}

			ms_Singleton.rwLock.EnterReadLock();
			try
			{
				bool bRet = ms_Singleton.m_cSigRelAuthManager.IsUserAAllowedToReceiveStatusFromUserB(userA, userB, SignalType.Status);
				ClassTrace.TraceVerbose("IsUserAAllowedToReceivePhonebookStatusFromUserB", "({0},{1}) = {2}", userA, userB, bRet);
				return bRet;
			}
			finally
			{
				ms_Singleton.rwLock.ExitReadLock();
			}
		}
	}
}
