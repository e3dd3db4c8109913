/*
 * Finds memberships (user–group pairs) that were added, removed or changed, and reports them to
 * ChangeManager and the ChangeLog. Each constructor snapshots the existing memberships into
 * OriginalsMap and marks removals from the transport delete entries. DetectChanges then compares
 * the dataset rows against that snapshot and sends notifications. The constructor must see the
 * rows in their earlier state, and DetectChanges the later state. The pending lists are emptied
 * after each notify, but OriginalsMap and the set of affected users carry over between calls.
 */
using System.Collections.Generic;
using System.Linq;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.Groups;
using RenviLix.Transport.Users;

namespace RenviLix.ChangeManagement.Detection
{
	public class MembershipChangeDetection
	{
		/// <summary>
		/// Key for one user–group pair, built from dataset rows or transport entries of either the
		/// user or group side, so all four kinds find the same OriginalsMap slot.
		/// </summary>
		private class RelationID
		{
			public readonly int UserId;

			public readonly int GroupId;

			internal RelationID(DataSetUser.MembershipRow row)
			{
				UserId = row.UserID;
				GroupId = row.GroupID;
			}

			internal RelationID(RenviLix.Transport.Users.TMembershipEnum.TMembershipEntry entry)
			{
				UserId = entry.m_UserID;
				GroupId = entry.m_GroupID;
			}

			internal RelationID(DataSetGroups.MembershipRow row)
			{
				UserId = row.UserID;
				GroupId = row.GroupID;
			}

			internal RelationID(RenviLix.Transport.Groups.TMembershipEnum.TMembershipEntry entry)
			{
				UserId = entry.m_UserID;
				GroupId = entry.m_GroupID;
			}

			public override bool Equals(object obj)
			{
				if (obj == null)
				{
					return false;
				}

				if (obj is RelationID relationID)
				{
					return relationID.GroupId == GroupId && relationID.UserId == UserId;
				}

				// Anything that is not a RelationID falls back to reference equality, so it never
				// equals a key.
				return base.Equals(obj);
			}

			public override int GetHashCode()
			{
				// Equal pairs hash equally, but different pairs can share a hash, e.g. user 1
				// group 2 and user 2 group 1 both give 1|2 = 3.
				return UserId.GetHashCode() | GroupId.GetHashCode();
			}
		}

		private readonly ChangeLog ChangeLog;

		private readonly List<TMembership> RemovedList = new List<TMembership>();

		private readonly List<TMembership> NewList = new List<TMembership>();

		/// <summary>
		/// Snapshot of memberships taken in the constructor; Dictionary.Add throws if the same pair
		/// is added twice.
		/// </summary>
		private readonly Dictionary<RelationID, TMembership> OriginalsMap = new Dictionary<RelationID, TMembership>();

		/// <summary>
		/// Holds the snapshot objects themselves, already overwritten with the new row values by
		/// changedMembershipConfig.
		/// </summary>
		private readonly List<TMembership> changedList = new List<TMembership>();

		/// <summary>
		/// Never cleared, so users from earlier DetectChanges calls stay in it and are notified
		/// again by NotifyDcf.
		/// </summary>
		private readonly HashSet<int> usersWithChangedMembership = new HashSet<int>();

		/// <summary>
		/// Builds a new list copy on every read.
		/// </summary>
		public IReadOnlyList<int> UsersWithChangedMembership => usersWithChangedMembership.ToList();

		/// <summary>
		/// Group id to user ids, filled with every original membership plus each new or changed
		/// one.
		/// </summary>
		internal Dictionary<int, HashSet<int>> memberNotifyList = new Dictionary<int, HashSet<int>>();

		/// <summary>
		/// For users in the deleted entries, every membership listed (current and deleted) counts
		/// as removed; for other users, only their deleted membership entries do.
		/// </summary>
		public MembershipChangeDetection(DataSetUser ds, TUserEnum tUserEnum, ChangeLog changeLog)
		{
			ChangeLog = changeLog;
			foreach (DataSetUser.UsersRow row in ds.Users)
			{
				InitUserOriginals(row);
			}

			foreach (TUserEnum.TUserEntry usersDeletedEntry in tUserEnum.UsersDeletedEntries)
			{
				InitUserRemovedEntries(usersDeletedEntry, deleteExisting: true);
			}

			foreach (TUserEnum.TUserEntry usersEntry in tUserEnum.UsersEntries)
			{
				InitUserRemovedEntries(usersEntry, deleteExisting: false);
			}
		}

		/// <summary>
		/// Single-user variant; the entry is never treated as a deleted user.
		/// </summary>
		public MembershipChangeDetection(DataSetUser.UsersRow userRow, TUserEnum.TUserEntry entry, ChangeLog changeLog)
		{
			ChangeLog = changeLog;
			InitUserOriginals(userRow);
			InitUserRemovedEntries(entry, deleteExisting: false);
		}

		/// <summary>
		/// Group-side counterpart of the dataset constructor, with the same removal rules.
		/// </summary>
		public MembershipChangeDetection(DataSetGroups ds, TGroupEnum tGroupEnum, ChangeLog changeLog)
		{
			ChangeLog = changeLog;
			foreach (DataSetGroups.GroupsRow row in ds.Groups)
			{
				InitGroupOriginals(row);
			}

			foreach (TGroupEnum.TGroupEntry groupsDeletedEntry in tGroupEnum.GroupsDeletedEntries)
			{
				InitGroupRemovedEntries(groupsDeletedEntry, deleteExisting: true);
			}

			foreach (TGroupEnum.TGroupEntry groupsEntry in tGroupEnum.GroupsEntries)
			{
				InitGroupRemovedEntries(groupsEntry, deleteExisting: false);
			}
		}

		/// <summary>
		/// Single-group variant; the entry is never treated as a deleted group.
		/// </summary>
		public MembershipChangeDetection(DataSetGroups.GroupsRow groupRow, TGroupEnum.TGroupEntry entry, ChangeLog changeLog)
		{
			ChangeLog = changeLog;
			InitGroupOriginals(groupRow);
			InitGroupRemovedEntries(entry, deleteExisting: false);
		}

		public void DetectChanges(DataSetUser.UsersRow userRow)
		{
			DetectUserChanges(userRow);
			NotifyUserChanges();
		}

		public void DetectChanges(DataSetUser ds)
		{
			foreach (DataSetUser.UsersRow row in ds.Users)
			{
				DetectUserChanges(row);
			}

			NotifyUserChanges();
		}

		public void DetectChanges(DataSetGroups.GroupsRow groupRow)
		{
			DetectGroupChanges(groupRow);
			NotifyGroupChanges();
		}

		public void DetectChanges(DataSetGroups ds)
		{
			foreach (DataSetGroups.GroupsRow row in ds.Groups)
			{
				DetectGroupChanges(row);
			}

			NotifyGroupChanges();
		}

		/// <summary>
		/// Creates the group's user set on first use; adding the same user again has no effect.
		/// </summary>
		private void AddMemberShip(int groupId, int userId)
		{
			if (!memberNotifyList.TryGetValue(groupId, out var value))
			{
				value = new HashSet<int>();
				memberNotifyList[groupId] = value;
			}

			value.Add(userId);
		}

		private void InitUserOriginals(DataSetUser.UsersRow userRow)
		{
			ChangeLog.AddUserName(userRow.UserID, userRow.Name);
			DataSetUser.MembershipRow[] membershipRows = userRow.GetMembershipRows();
			foreach (DataSetUser.MembershipRow row in membershipRows)
			{
				// The snapshot value is a fresh TMembership copied from the row, so later row
				// edits do not reach it.
				OriginalsMap.Add(new RelationID(row), getConfig(row));
				AddMemberShip(row.GroupID, row.UserID);
			}
		}

		private void InitGroupOriginals(DataSetGroups.GroupsRow groupRow)
		{
			ChangeLog.AddGroupName(groupRow.GroupID, groupRow.Name);
			DataSetGroups.MembershipRow[] membershipRows = groupRow.GetMembershipRows();
			foreach (DataSetGroups.MembershipRow row in membershipRows)
			{
				OriginalsMap.Add(new RelationID(row), getConfig(row));
				AddMemberShip(row.GroupID, row.UserID);
			}
		}

		/// <summary>
		/// With deleteExisting the whole user is gone, so its listed current memberships are
		/// removals too; pairs missing from the snapshot are skipped.
		/// </summary>
		private void InitUserRemovedEntries(TUserEnum.TUserEntry entry, bool deleteExisting)
		{
			if (deleteExisting)
			{
				foreach (RenviLix.Transport.Users.TMembershipEnum.TMembershipEntry membershipEntry in entry.m_TMembershipEnum.MembershipEntries)
				{
					if (OriginalsMap.TryGetValue(new RelationID(membershipEntry), out var value))
					{
						RemovedList.Add(value);
					}
				}
			}

			foreach (RenviLix.Transport.Users.TMembershipEnum.TMembershipEntry membershipDeletedEntry in entry.m_TMembershipEnum.MembershipDeletedEntries)
			{
				if (OriginalsMap.TryGetValue(new RelationID(membershipDeletedEntry), out var deletedMembership))
				{
					RemovedList.Add(deletedMembership);
				}
			}
		}

		private void InitGroupRemovedEntries(TGroupEnum.TGroupEntry entry, bool deleteExisting)
		{
			if (deleteExisting)
			{
				foreach (RenviLix.Transport.Groups.TMembershipEnum.TMembershipEntry membershipEntry in entry.m_TMembershipEnum.MembershipEntries)
				{
					if (OriginalsMap.TryGetValue(new RelationID(membershipEntry), out var value))
					{
						RemovedList.Add(value);
					}
				}
			}

			foreach (RenviLix.Transport.Groups.TMembershipEnum.TMembershipEntry membershipDeletedEntry in entry.m_TMembershipEnum.MembershipDeletedEntries)
			{
				if (OriginalsMap.TryGetValue(new RelationID(membershipDeletedEntry), out var deletedMembership))
				{
					RemovedList.Add(deletedMembership);
				}
			}
		}

		private void DetectUserChanges(DataSetUser.UsersRow userRow)
		{
			DataSetUser.MembershipRow[] membershipRows = userRow.GetMembershipRows();
			foreach (DataSetUser.MembershipRow membershipRow in membershipRows)
			{
				RelationID key = new RelationID(membershipRow);
				// A pair missing from the snapshot is new; otherwise the row's values are applied
				// to the snapshot object to test for a change.
				if (!OriginalsMap.TryGetValue(key, out var config))
				{
					NewList.Add(getConfig(membershipRow));
					AddMemberShip(membershipRow.GroupID, membershipRow.UserID);
				}
				else if (changedMembershipConfig(config, membershipRow))
				{
					// Pairs that exist and are unchanged are not recorded.
					changedList.Add(config);
					AddMemberShip(membershipRow.GroupID, membershipRow.UserID);
				}
			}
		}

		private void DetectGroupChanges(DataSetGroups.GroupsRow groupRow)
		{
			DataSetGroups.MembershipRow[] membershipRows = groupRow.GetMembershipRows();
			foreach (DataSetGroups.MembershipRow membershipRow in membershipRows)
			{
				RelationID key = new RelationID(membershipRow);
				if (!OriginalsMap.TryGetValue(key, out var config))
				{
					NewList.Add(getConfig(membershipRow));
					AddMemberShip(membershipRow.GroupID, membershipRow.UserID);
				}
				else if (changedMembershipConfig(config, membershipRow))
				{
					changedList.Add(config);
					AddMemberShip(membershipRow.GroupID, membershipRow.UserID);
				}
			}
		}

		/// <summary>
		/// Sends changes, then removals, then additions, and clears each list so a later call does
		/// not send them again.
		/// </summary>
		private void NotifyUserChanges()
		{
			foreach (TMembership changed in changedList)
			{
				ChangeManager.NotifyUserMembershipChanged(changed.UserID, changed, Deleted: false, Created: false);
				usersWithChangedMembership.Add(changed.UserID);
			}

			changedList.Clear();
			foreach (TMembership removed in RemovedList)
			{
				ChangeManager.NotifyUserMembershipChanged(removed.UserID, removed, Deleted: true, Created: false);
				usersWithChangedMembership.Add(removed.UserID);
				// Removals are logged after their notification, while additions below are logged
				// before theirs.
				ChangeLog.LogMembershipRemoved(removed);
			}

			RemovedList.Clear();
			foreach (TMembership added in NewList)
			{
				ChangeLog.LogMembershipAdded(added);
				ChangeManager.NotifyUserMembershipChanged(added.UserID, added, Deleted: false, Created: true);
				usersWithChangedMembership.Add(added.UserID);
			}

			NewList.Clear();
			NotifyDcf();
		}

		/// <summary>
		/// Same order as the user variant, but notifications are keyed by group id; the user id is
		/// still recorded for NotifyDcf.
		/// </summary>
		private void NotifyGroupChanges()
		{
			foreach (TMembership changed in changedList)
			{
				ChangeManager.NotifyGroupMembershipChanged(changed.GroupID, changed, Deleted: false, Created: false);
				usersWithChangedMembership.Add(changed.UserID);
			}

			changedList.Clear();
			foreach (TMembership removed in RemovedList)
			{
				ChangeLog.LogMembershipRemoved(removed);
				ChangeManager.NotifyGroupMembershipChanged(removed.GroupID, removed, Deleted: true, Created: false);
				usersWithChangedMembership.Add(removed.UserID);
			}

			RemovedList.Clear();
			foreach (TMembership added in NewList)
			{
				ChangeLog.LogMembershipAdded(added);
				ChangeManager.NotifyGroupMembershipChanged(added.GroupID, added, Deleted: false, Created: true);
				usersWithChangedMembership.Add(added.UserID);
			}

			NewList.Clear();
			NotifyDcf();
		}

		/// <summary>
		/// Notifies every user in the set, including users collected by earlier calls.
		/// </summary>
		private void NotifyDcf()
		{
			foreach (int item in usersWithChangedMembership)
			{
				ChangeManager.NotifyUserDcfDevices(item);
			}
		}

		/// <summary>
		/// Builds a new TMembership from the row's property values through
		/// Helper.ApplyPropertyValues.
		/// </summary>
		internal static TMembership getConfig(DataSetUser.MembershipRow membershipRow)
		{
			TMembership tMembership = new TMembership();
			applyMembership(tMembership, membershipRow);
			return tMembership;
		}

		internal static TMembership getConfig(DataSetGroups.MembershipRow membershipRow)
		{
			TMembership tMembership = new TMembership();
			applyMembership(tMembership, membershipRow);
			return tMembership;
		}

		private static void applyMembership(TMembership config, DataSetUser.MembershipRow membershipRow)
		{
			Helper.ApplyPropertyValues(config, membershipRow);
		}

		private static void applyMembership(TMembership config, DataSetGroups.MembershipRow membershipRow)
		{
			Helper.ApplyPropertyValues(config, membershipRow);
		}

		/// <summary>
		/// Applies the row onto the existing snapshot object with the tracker attached, then
		/// detaches it and calls StopLog. The result comes from the tracker's HasBeenChanged, so a
		/// property change raised during the apply gives true. The object keeps the new values, so
		/// the same row compared a second time reports no change.
		/// </summary>
		internal bool changedMembershipConfig(TMembership config, DataSetUser.MembershipRow membershipRow)
		{
			ChangeTracker changeTracker = new ChangeTracker(TrackProperties: false);
			config.Log = ChangeLog;
			config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
			applyMembership(config, membershipRow);
			config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
			config.StopLog();
			return changeTracker.HasBeenChanged;
		}

		/// <summary>
		/// Group-row counterpart with the same mutating behaviour.
		/// </summary>
		internal bool changedMembershipConfig(TMembership config, DataSetGroups.MembershipRow membershipRow)
		{
			ChangeTracker changeTracker = new ChangeTracker(TrackProperties: false);
			config.Log = ChangeLog;
			config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
			applyMembership(config, membershipRow);
			config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
			config.StopLog();
			return changeTracker.HasBeenChanged;
		}
	}
}
