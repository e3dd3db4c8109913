/*
 * Takes a snapshot of location, public access prefix, group, NT account and CTI configurations
 * from typed DataSet rows, then compares later rows against that snapshot and reports modified,
 * removed and added entries through ChangeManager. Each detector is built from the rows as they
 * were before an edit, with deleted entries taken from the matching enum objects. DetectChanges is
 * then called with the edited rows. Comparison re-applies a row onto its snapshot object while a
 * ChangeTracker listens to PropertyChanged, so the snapshot ends up holding the new values. Where
 * a change log is passed in, its current name and ID are set before the apply and additions and
 * removals are logged.
 */
using System;
using System.Collections.Generic;
using LanvaNex.Datamanager;
using RenviLix.Transport.Locations;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.Groups;
using RenviLix.Transport.Users;
using System.Data.OleDb;

namespace RenviLix.ChangeManagement.Detection
{
	/// <summary>
	/// Detects changes to location entries and reports them through ChangeManager and, for modified
	/// entries, the WebSockets push endpoint; it writes no change log.
	/// </summary>
	public class LocationEntryChangeDetection
	{
		/// <summary>
		/// Snapshot entries whose IDs appeared among the enum's deleted entries; cleared once they
		/// have been notified.
		/// </summary>
		private List<TLocation> RemovedList;
		private List<TLocation> NewList;
		/// <summary>
		/// Snapshot of each location keyed by LocationID; the objects are updated in place whenever
		/// a row is compared against them.
		/// </summary>
		private Dictionary<int, TLocation> OriginalsMap;


		/// <summary>
		/// Snapshots every location row, then keeps as removed only those deleted entries whose ID
		/// was in the snapshot.
		/// </summary>
		public LocationEntryChangeDetection(DataSetLocations ds, TLocationEnum tEnum)
		{
			this.OriginalsMap = new Dictionary<int, TLocation>(ds.Locations.Count);

			foreach (DataSetLocations.LocationsRow Row in ds.Locations)
			{
				// Dictionary.Add throws if two rows share a LocationID.
				this.OriginalsMap.Add(Row.LocationID, getConfig(Row));
			}
			this.RemovedList = new List<TLocation>(tEnum.LocationsDeletedEntries.Length);
			foreach (TLocationEnum.TLocationEntry tLocationEntry in tEnum.LocationsDeletedEntries)
			{
				// A deleted ID with no snapshot entry is skipped rather than reported.
				if (this.OriginalsMap.ContainsKey(tLocationEntry.m_LocationID))
				{
					this.RemovedList.Add(this.OriginalsMap[tLocationEntry.m_LocationID]);
				}
			}
			this.NewList = new List<TLocation>();
		}


		/// <summary>
		/// Single-row form: the snapshot holds one location and nothing can be reported as removed
		/// or added.
		/// </summary>
		public LocationEntryChangeDetection(DataSetLocations.LocationsRow row)
		{
			this.OriginalsMap = new Dictionary<int, TLocation>(1);
			this.OriginalsMap.Add(row.LocationID, getConfig(row));
			this.RemovedList = new List<TLocation>(0);
			this.NewList = new List<TLocation>(0);
		}
		
		/// <summary>
		/// The row's LocationID must be in the snapshot, or the dictionary indexer throws
		/// KeyNotFoundException. The object passed to both notifications is the snapshot after the
		/// row was applied, so it carries the new values.
		/// </summary>
		public void DetectChanges(DataSetLocations.LocationsRow row)
		{
			if (this.changedLocationConfig(this.OriginalsMap[row.LocationID], row))
			{
				ChangeManager.NotifyLocationEntryChanged(row.LocationID, this.OriginalsMap[row.LocationID], false, false);
				WebSockets.PushNotificationEndpoint.NotifyLocationChanged(this.OriginalsMap[row.LocationID]);
			}
		}

		/// <summary>
		/// Rows whose ID is not in the snapshot become new; rows already known are compared and
		/// collected as modified. Notifications go out in this order: modified, then removed, then
		/// added. Only modified entries are also pushed over WebSockets.
		/// </summary>
		public void DetectChanges(DataSetLocations ds)
		{
			List<TLocation> list = new List<TLocation>();
			foreach (DataSetLocations.LocationsRow locationsRow in ds.Locations)
			{
				if (!this.OriginalsMap.ContainsKey(locationsRow.LocationID))
				{
					// New rows are converted to a fresh object and are not compared.
					this.NewList.Add(getConfig(locationsRow));
				}
				else if (this.changedLocationConfig(this.OriginalsMap[locationsRow.LocationID], locationsRow))
				{
					list.Add(this.OriginalsMap[locationsRow.LocationID]);
				}
			}
			foreach (TLocation tLocation in list)
			{
				ChangeManager.NotifyLocationEntryChanged(tLocation.LocationID, tLocation, false, false);
				WebSockets.PushNotificationEndpoint.NotifyLocationChanged(tLocation);
			}
			list.Clear();
			// Removed and new lists are cleared after notifying, so a later call does not send
			// them again.
			foreach (TLocation removedLocation in this.RemovedList)
				ChangeManager.NotifyLocationEntryChanged(removedLocation.LocationID, removedLocation, true, false);
			this.RemovedList.Clear();
			foreach (TLocation addedLocation in this.NewList)
			{
				ChangeManager.NotifyLocationEntryChanged(addedLocation.LocationID, addedLocation, false, true);
			}
			this.NewList.Clear();
		}
		

		

		/// <summary>
		/// Builds a new TLocation and copies the row's values onto it with
		/// Helper.ApplyPropertyValues.
		/// </summary>
		internal static TLocation getConfig(DataSetLocations.LocationsRow row)
		{
			TLocation config = new TLocation();
			applyLocation(config, row);
			return config;
		}


		private static void applyLocation(TLocation config, DataSetLocations.LocationsRow row)
		{
			Helper.ApplyPropertyValues(config, row);
		}


		/// <summary>
		/// Re-applies the row onto the existing snapshot object and reports whether any
		/// PropertyChanged event fired while it ran.
		/// </summary>
		internal bool changedLocationConfig(TLocation config, DataSetLocations.LocationsRow row)
		{
			ChangeTracker changeTracker = new ChangeTracker(false);
			// The handler is attached only for the apply and detached right after, so later
			// updates to the snapshot do not reach this tracker.
			config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
			applyLocation(config, row);
			config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
			return changeTracker.HasBeenChanged;
		}
	}

	/// <summary>
	/// Detects changes to locations together with their public access prefixes, collects the names
	/// of modified properties for each location, and writes additions and removals to a
	/// LocationChangeLog.
	/// </summary>
	public class LocationChangeDetection
	{

		private LocationChangeLog changeLog;
	
		/// <summary>
		/// Snapshots keyed by LocationID and by PublicAccessPrefixID; prefixes are held flat, not
		/// grouped by location.
		/// </summary>
		private Dictionary<int, TLocation> originalsLocationMap;
		private Dictionary<int, TPublicAccessPrefix> originalsPAPMap;

		private List<TLocation> removedLocations = new List<TLocation>();
		/// <summary>
		/// Prefixes to report as removed, grouped by the LocationID they belong to.
		/// </summary>
		private Dictionary<int, List<TPublicAccessPrefix>> removedPAPs = new Dictionary<int, List<TPublicAccessPrefix>>();
		private Dictionary<int, TLocation> newLocations = new Dictionary<int, TLocation>();
		private Dictionary<int, TPublicAccessPrefix> newPAPs = new Dictionary<int, TPublicAccessPrefix>();
		private Dictionary<int, TLocation> modifiedLocations = new Dictionary<int, TLocation>();
		private Dictionary<int, TPublicAccessPrefix> modifiedPAPs = new Dictionary<int, TPublicAccessPrefix>();
		/// <summary>
		/// For each compared LocationID, the list of changed property names plus "New PAP: ..." and
		/// "Removed PAP: ..." entries; it is passed with each location's change notification.
		/// </summary>
		private Dictionary<int, List<String>> modifiedProps = new Dictionary<int, List<String>>();

		/// <summary>
		/// Registers every location and prefix with the change log under its ID and name or prefix,
		/// snapshots them, and records removed locations and removed prefixes.
		/// </summary>
		public LocationChangeDetection(DataSetLocations ds, TLocationEnum tEnum, LocationChangeLog changeLog)
		{
			this.changeLog = changeLog;

			this.originalsLocationMap = new Dictionary<int, TLocation>(ds.Locations.Count);

			foreach (DataSetLocations.LocationsRow locationRow in ds.Locations)
			{
				this.changeLog.AddLocation(locationRow.LocationID, locationRow.Name);
				this.originalsLocationMap.Add(locationRow.LocationID, getConfig(locationRow));
			}
			
			// Deleted locations count only if their ID is in the snapshot.
			foreach (TLocationEnum.TLocationEntry locationEntry in tEnum.LocationsDeletedEntries)
			{
				if (this.originalsLocationMap.ContainsKey(locationEntry.m_LocationID))
				{
					this.removedLocations.Add(this.originalsLocationMap[locationEntry.m_LocationID]);
				}
			}

			this.originalsPAPMap = new Dictionary<int, TPublicAccessPrefix>(ds.PublicAccessPrefix.Count);

			// put all Prefixes in originalsPAPMap and change log
			foreach (DataSetLocations.PublicAccessPrefixRow PAPRow in ds.PublicAccessPrefix)
			{
				this.changeLog.AddPublicAccessPrefix(PAPRow.PublicAccessPrefixID, PAPRow.Prefix);
				this.originalsPAPMap.Add(PAPRow.PublicAccessPrefixID, getConfig(PAPRow));
			}

			// Removed prefixes are taken from the deleted prefix entries of the locations that are
			// still present, and are grouped under that location's ID. A deleted ID with no
			// snapshot entry is ignored.
			foreach (TLocationEnum.TLocationEntry locationEntry in tEnum.LocationsEntries)
			{
				// go throught prefixes for this location
				foreach (TPublicAccessPrefixEnum.TPublicAccessPrefixEntry PAPEntry in locationEntry.m_TPublicAccessPrefixEnum.PublicAccessPrefixDeletedEntries)
				{
					//if DeletedPAPEntry matches originalsPAPMap, then add it to removedPAPs
					if (this.originalsPAPMap.ContainsKey(PAPEntry.m_PublicAccessPrefixID))
					{
						if(!this.removedPAPs.ContainsKey(locationEntry.m_LocationID))
							this.removedPAPs.Add(locationEntry.m_LocationID, new List<TPublicAccessPrefix>());
						this.removedPAPs[locationEntry.m_LocationID].Add(this.originalsPAPMap[PAPEntry.m_PublicAccessPrefixID]);
					}
				}
			}
		}

		/// <summary>
		/// Single-location form: snapshots one location row and its child prefix rows. A null
		/// tEntry means no prefixes are marked as removed.
		/// </summary>
		public LocationChangeDetection(DataSetLocations.LocationsRow locationRow, TLocationEnum.TLocationEntry tEntry, LocationChangeLog changeLog)
		{
			this.changeLog = changeLog;

			this.originalsLocationMap = new Dictionary<int, TLocation>(1);
			this.originalsLocationMap.Add(locationRow.LocationID, getConfig(locationRow));
			this.changeLog.AddLocation(locationRow.LocationID, locationRow.Name);

			this.originalsPAPMap = new Dictionary<int, TPublicAccessPrefix>(locationRow.GetPublicAccessPrefixRows().Length);
			
			// put all Prefixes in originalsPAPMap and change log
			foreach (DataSetLocations.PublicAccessPrefixRow PAPRow in locationRow.GetPublicAccessPrefixRows())
			{
			this.changeLog.AddPublicAccessPrefix(PAPRow.PublicAccessPrefixID, PAPRow.Prefix);
			this.originalsPAPMap.Add(PAPRow.PublicAccessPrefixID, getConfig(PAPRow));
			}
			
			// go throught prefixes for this location
			if (tEntry != null)	// to avoid NULL pointer exception
			{
				foreach (TPublicAccessPrefixEnum.TPublicAccessPrefixEntry PAPEntry in tEntry.m_TPublicAccessPrefixEnum.PublicAccessPrefixDeletedEntries)
				{
					//if DeletedPAPEntry matches originalsPAPMap, then add it to removedPAPs
					if (this.originalsPAPMap.ContainsKey(PAPEntry.m_PublicAccessPrefixID))
					{
						if(!this.removedPAPs.ContainsKey(tEntry.m_LocationID))
							this.removedPAPs.Add(tEntry.m_LocationID, new List<TPublicAccessPrefix>());
						this.removedPAPs[tEntry.m_LocationID].Add(this.originalsPAPMap[PAPEntry.m_PublicAccessPrefixID]);
					}
				}
			}
		}

		/// <summary>
		/// Adds removed prefixes by ID, grouping each under the LocationID held in its snapshot
		/// rather than under a caller-supplied location. IDs that are not in the snapshot are
		/// ignored, and an ID given twice is added twice.
		/// </summary>
		public void SetDeletedPublicAccessPrefixes(List<int> deletedPaps)
		{
			foreach (int papId in deletedPaps)
			{
				//if DeletedPAPEntry matches originalsPAPMap, then add it to removedPAPs
				if (this.originalsPAPMap.ContainsKey(papId))
				{
					if(!this.removedPAPs.ContainsKey(this.originalsPAPMap[papId].LocationID))
						this.removedPAPs.Add(this.originalsPAPMap[papId].LocationID, new List<TPublicAccessPrefix>());
					this.removedPAPs[this.originalsPAPMap[papId].LocationID].Add(this.originalsPAPMap[papId]);
				}
			}
		}

		public void DetectChanges(DataSetLocations.LocationsRow locationRow)
		{
			this.detectChanges(locationRow, true);
		}

		/// <summary>
		/// Compares one location and its child prefix rows against the snapshot. A location counts
		/// as modified if its own properties changed, if a prefix was added or changed, or if a
		/// removed prefix is recorded for it. Rows with unknown LocationIDs are only passed on to
		/// notifyChanges.
		/// </summary>
		private void detectChanges(DataSetLocations.LocationsRow locationRow, bool notify)
		{
			if (this.originalsLocationMap.ContainsKey(locationRow.LocationID))
			{
				// Dictionary.Add throws if this LocationID already has an entry from an earlier
				// comparison.
				this.modifiedProps.Add(locationRow.LocationID, new List<string>());
				if (changedLocation(this.originalsLocationMap[locationRow.LocationID], locationRow, this.modifiedProps[locationRow.LocationID]))
				{
					this.modifiedLocations.Add(locationRow.LocationID, this.originalsLocationMap[locationRow.LocationID]);
				}

				foreach (DataSetLocations.PublicAccessPrefixRow papRow in locationRow.GetPublicAccessPrefixRows())
				{
					if (!this.originalsPAPMap.ContainsKey(papRow.PublicAccessPrefixID))
					{
						// A prefix ID missing from the snapshot is treated as new. For example,
						// prefix "0" under location 5 adds "New PAP: 0" to location 5's list and
						// marks location 5 as modified.
						TPublicAccessPrefix pap = getConfig(papRow);
						this.newPAPs.Add(papRow.PublicAccessPrefixID, pap);
						this.modifiedProps[locationRow.LocationID].Add(String.Format("New PAP: {0}", pap.Prefix));
						if(! this.modifiedLocations.ContainsKey(locationRow.LocationID))
						{
							this.modifiedLocations.Add(locationRow.LocationID, this.originalsLocationMap[locationRow.LocationID]);
						}
						// New prefixes are logged with the parent location's name taken from the
						// row; removed ones below are logged with null.
						this.changeLog.LogPapAdded(pap, papRow.LocationsRow.Name);
					}
					else if(changedPAP(this.originalsPAPMap[papRow.PublicAccessPrefixID], papRow, this.modifiedProps[locationRow.LocationID]))
					{
						if(! this.modifiedLocations.ContainsKey(locationRow.LocationID))
						{
							this.modifiedLocations.Add(locationRow.LocationID, this.originalsLocationMap[locationRow.LocationID]);
						}
					}
				}
				// Each removed prefix recorded for this location is logged, listed as "Removed
				// PAP: ..." and marks the location as modified.
				if(this.removedPAPs.ContainsKey(locationRow.LocationID) && this.removedPAPs[locationRow.LocationID].Count > 0)
				{
					foreach(TPublicAccessPrefix pap in this.removedPAPs[locationRow.LocationID])
					{
						this.changeLog.LogPapRemoved(pap, null);
						this.modifiedProps[locationRow.LocationID].Add(String.Format("Removed PAP: {0}", pap.Prefix));
						if(! this.modifiedLocations.ContainsKey(locationRow.LocationID))
						{
							this.modifiedLocations.Add(locationRow.LocationID, this.originalsLocationMap[locationRow.LocationID]);
						}
					}
				}
			}
			this.notifyChanges(this.modifiedProps);

		}
		
		/// <summary>
		/// Collects locations whose IDs are not in the snapshot as new, then compares every row.
		/// The bool passed to detectChanges is not read there.
		/// </summary>
		public void DetectChanges(DataSetLocations ds)
		{
			this.newLocations = new Dictionary<int, TLocation>();
			foreach (DataSetLocations.LocationsRow row in ds.Locations)
			{
				if(! this.originalsLocationMap.ContainsKey(row.LocationID))
				{
					this.newLocations.Add(row.LocationID, getConfig(row));
				}
			}
			foreach (DataSetLocations.LocationsRow locationRow in ds.Locations)
			{
				this.detectChanges(locationRow, false);
			}
			this.notifyChanges(this.modifiedProps);
		}

		/// <summary>
		/// Sends modified, then removed, then added location notifications, and clears each
		/// collection after it is sent. Modified locations carry their property-name list; removed
		/// and added ones carry an empty list and are also written to the change log.
		/// </summary>
		private void notifyChanges(Dictionary<int, List<String>> modifiedProps)
		{
			foreach(int id in this.modifiedLocations.Keys)
			{
			// Every key in modifiedLocations was added by detectChanges after it created the
			// modifiedProps entry, so this lookup finds a list.
			ChangeManager.NotifyLocationChanged(id, false, false, modifiedProps[id]);
			}
			this.modifiedLocations.Clear();

			foreach(TLocation location in this.removedLocations)
			{
			this.changeLog.LogLocationRemoved(location);
			ChangeManager.NotifyLocationChanged(location.LocationID, true, false, new List<string>());
			}
			this.removedLocations.Clear();

			foreach (TLocation location in this.newLocations.Values)
			{
			this.changeLog.LogLocationAdded(location);
			ChangeManager.NotifyLocationChanged(location.LocationID, false, true, new List<string>());
			}
			this.newLocations.Clear();
		}

		/// <summary>
		/// Both getConfig overloads build a fresh object and copy the row's values onto it through
		/// Helper.ApplyPropertyValues.
		/// </summary>
		internal static TLocation getConfig(DataSetLocations.LocationsRow locationRow)
		{
			TLocation config = new TLocation();
			applyLocationConfig(config, locationRow);
			return config;
		}

		internal static TPublicAccessPrefix getConfig(DataSetLocations.PublicAccessPrefixRow papRow)
		{
			TPublicAccessPrefix config = new TPublicAccessPrefix();
			applyPAPConfig(config, papRow);
			return config;
		}

		private static void applyLocationConfig(TLocation config, DataSetLocations.LocationsRow locationRow)
		{
			Helper.ApplyPropertyValues(config, locationRow);
		}

		private static void applyPAPConfig(TPublicAccessPrefix config, DataSetLocations.PublicAccessPrefixRow papRow)
		{
			Helper.ApplyPropertyValues(config, papRow);
		}


		/// <summary>
		/// Points the change log at this location's current name and ID and attaches it as
		/// config.Log for the apply, so property updates made during the apply can be recorded
		/// against it. It then collects the tracker's modified property names and calls StopLog.
		/// </summary>
		internal bool changedLocation(TLocation config, DataSetLocations.LocationsRow row, List<String> propertyNames)
		{
			ChangeTracker changeTracker = new ChangeTracker(true);
			// The name is read before the apply, so a rename is logged under the old name.
			this.changeLog.CurrentName = config.Name;
			this.changeLog.CurrentID = config.LocationID;
			config.Log = this.changeLog;
			config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
			applyLocationConfig(config, row);
			config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
			propertyNames.AddRange(changeTracker.ModifiedProperties);
			config.StopLog();
			return changeTracker.HasBeenChanged;
		}
		
		/// <summary>
		/// Same comparison for a prefix, but without attaching a change log.
		/// </summary>
		internal bool changedPAP(TPublicAccessPrefix config, DataSetLocations.PublicAccessPrefixRow row, List<String> propertyNames)
		{
			ChangeTracker changeTracker = new ChangeTracker(true);
			config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
			applyPAPConfig(config, row);
			config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
			propertyNames.AddRange(changeTracker.ModifiedProperties);
			return changeTracker.HasBeenChanged;
		}
	}

	/// <summary>
	/// Detects changes to groups, logs added and removed groups, and asks ChangeManager to notify
	/// the DCF devices of each member of a group whose name changed.
	/// </summary>
	public class GroupConfigChangeDetection
	{

		private List<TGroup> RemovedList;
		private List<TGroup> NewList;
		private Dictionary<int, TGroup> OriginalsMap;
		private GroupChangeLog changeLog;

		/// <summary>
		/// User IDs waiting for a DCF notification; as a set it sends one notification per user,
		/// even when the user belongs to several renamed groups.
		/// </summary>
		private readonly HashSet<int> AffectedUsers = new HashSet<int>(); 

		 
		/// <summary>
		/// Snapshots every group, and keeps as removed the deleted entries whose ID is in the
		/// snapshot.
		/// </summary>
		public GroupConfigChangeDetection(DataSetGroups ds, TGroupEnum tEnum, GroupChangeLog changeLog)
		{
			this.changeLog = changeLog;

			this.OriginalsMap = new Dictionary<int, TGroup>(ds.Groups.Count);

			foreach (DataSetGroups.GroupsRow Row in ds.Groups)
			{
				this.OriginalsMap.Add(Row.GroupID, getConfig(Row));
			}
			this.RemovedList = new List<TGroup>(tEnum.GroupsDeletedEntries.Length);
			foreach (TGroupEnum.TGroupEntry tGroupEntries in tEnum.GroupsDeletedEntries)
			{
				if (this.OriginalsMap.ContainsKey(tGroupEntries.m_GroupID))
				{
					this.RemovedList.Add(this.OriginalsMap[tGroupEntries.m_GroupID]);
				}
			}
			this.NewList = new List<TGroup>();
		}

		/// <summary>
		/// Single-group form: nothing can be reported as removed or added.
		/// </summary>
		public GroupConfigChangeDetection(DataSetGroups.GroupsRow groupRow, GroupChangeLog changeLog)
		{
			this.changeLog = changeLog;

			this.OriginalsMap = new Dictionary<int, TGroup>(1);
			this.OriginalsMap.Add(groupRow.GroupID, getConfig(groupRow));
			this.RemovedList = new List<TGroup>(0);
			this.NewList = new List<TGroup>(0);
		}
		
		/// <summary>
		/// The group must be in the snapshot, or the indexer throws KeyNotFoundException. Pending
		/// DCF notifications are sent even when the group itself did not change.
		/// </summary>
		public void DetectChanges(DataSetGroups.GroupsRow groupRow)
		{
			bool notifyDcf;
			if (this.changedGroupConfig(this.OriginalsMap[groupRow.GroupID], groupRow, out notifyDcf))
			{
				ChangeManager.NotifyGroupChanged(groupRow.GroupID, this.OriginalsMap[groupRow.GroupID], false, false);
			}

			if (notifyDcf)
				this.AddUsersToDcfNotification(groupRow);
			
			this.SendDcfNotifications();
		}

		/// <summary>
		/// New groups are registered with the change log by name and later logged as added. Known
		/// groups are compared. Notifications go out for modified, then removed, then added groups,
		/// followed by the DCF notifications.
		/// </summary>
		public void DetectChanges(DataSetGroups ds)
		{
			List<TGroup> list = new List<TGroup>();
			foreach (DataSetGroups.GroupsRow groupsRow in ds.Groups)
			{
				if (!this.OriginalsMap.ContainsKey(groupsRow.GroupID))
				{
					this.changeLog.AddGroupName(groupsRow.GroupID, groupsRow.Name);
					this.NewList.Add(getConfig(groupsRow));

				}
				else
				{
					bool notifyDcf;
					if (this.changedGroupConfig(this.OriginalsMap[groupsRow.GroupID], groupsRow, out notifyDcf))
					{
						list.Add(this.OriginalsMap[groupsRow.GroupID]);
					}
					if (notifyDcf)
						this.AddUsersToDcfNotification(groupsRow);
				}
			}
			foreach (TGroup tGroup in list)
			{
				ChangeManager.NotifyGroupChanged(tGroup.GroupID, tGroup, false, false);
			}
			list.Clear();
			foreach (TGroup group in this.RemovedList)
			{
				ChangeManager.NotifyGroupChanged(group.GroupID, group, true, false);
				this.changeLog.LogGroupRemoved(group);
			}
			this.RemovedList.Clear();
			foreach (TGroup addedGroup in this.NewList)
			{
				ChangeManager.NotifyGroupChanged(addedGroup.GroupID, addedGroup, false, true);
				this.changeLog.LogGroupAdded(addedGroup);
			}
			this.NewList.Clear();

			this.SendDcfNotifications();
		}

		/// <summary>
		/// Queues every member of the group, taken from its membership rows, for a DCF
		/// notification.
		/// </summary>
		private void AddUsersToDcfNotification(DataSetGroups.GroupsRow groupRow)
		{
			foreach (DataSetGroups.MembershipRow membershipRow in groupRow.GetMembershipRows())
			{
				this.AffectedUsers.Add(membershipRow.UserID);	
			}
		}

		/// <summary>
		/// Clears the set after sending, so the next call starts empty.
		/// </summary>
		private void SendDcfNotifications()
		{
			foreach (var userId in this.AffectedUsers)
			{
				ChangeManager.NotifyUserDcfDevices(userId, false);
			}
			this.AffectedUsers.Clear();
		}

		/// <summary>
		/// notifyDcf reports a rename only, independent of whether other properties changed.
		/// </summary>
		private bool changedGroupConfig(TGroup config, DataSetGroups.GroupsRow groupRow, out bool notifyDcf)
		{
			ChangeTracker changeTracker = new ChangeTracker(false);
			// This must run before applyGroup, which overwrites config.Name. The comparison is
			// ordinal and case-sensitive, so "Sales" to "sales" counts as a rename.
			notifyDcf = !config.Name.Equals(groupRow.Name, StringComparison.Ordinal);
			this.changeLog.CurrentName = config.Name;
			this.changeLog.CurrentID = config.GroupID;
			config.Log = this.changeLog;
			config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
			applyGroup(config, groupRow);
			config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
			config.StopLog();
			return changeTracker.HasBeenChanged;
		}

		internal static TGroup getConfig(DataSetGroups.GroupsRow groupRow)
		{
			TGroup config = new TGroup();
			applyGroup(config, groupRow);
			return config;
		}

		private static void applyGroup(TGroup config, DataSetGroups.GroupsRow groupRow)
		{
			Helper.ApplyPropertyValues(config, groupRow);
		}
	}

	/// <summary>
	/// Detects changes to NT account entries across users, keyed by the account entry's EntryID
	/// rather than by user, and logs added and removed accounts.
	/// </summary>
	public class UserNTAccountChangeDetection
	{
		private List<TUserNTAccount> RemovedList;
		private List<TUserNTAccount> NewList;
		private Dictionary<int, TUserNTAccount> OriginalsMap;
		private UserChangeLog changeLog;


		/// <summary>
		/// For a deleted user, both its current and its deleted NT account entries are treated as
		/// removed. For users that remain, only their deleted NT account entries are removed. In
		/// every case the entry must be in the snapshot.
		/// </summary>
		public UserNTAccountChangeDetection(DataSetUser ds, TUserEnum tUserEnum, UserChangeLog changeLog)
		{
			this.changeLog = changeLog;

			// ds.Users.Count only sets the starting capacity; the map holds one entry per NT
			// account row. Add throws if an EntryID repeats.
			this.OriginalsMap = new Dictionary<int, TUserNTAccount>(ds.Users.Count);

			foreach (DataSetUser.UsersRow Row in ds.Users)
			{
				foreach (DataSetUser.UserNTAccountsRow nrow in Row.GetUserNTAccountsRows())
				{
					this.OriginalsMap.Add(nrow.EntryID, getConfig(nrow));
				}
					
			}
			this.RemovedList = new List<TUserNTAccount>(tUserEnum.UsersDeletedEntries.Length);
			foreach (TUserEnum.TUserEntry tUserEnumEntry in tUserEnum.UsersDeletedEntries)
			{
				foreach (TUserNTAccountEnum.TUserNTAccountEntry entry in tUserEnumEntry.m_TUserNTAccountEnum.UserNTAccountsEntries)
				{
					if (this.OriginalsMap.ContainsKey(entry.m_EntryID))
					{
						this.RemovedList.Add(this.OriginalsMap[entry.m_EntryID]);
					}
				}
				foreach (TUserNTAccountEnum.TUserNTAccountEntry entry in tUserEnumEntry.m_TUserNTAccountEnum.UserNTAccountsDeletedEntries)
				{
					if (this.OriginalsMap.ContainsKey(entry.m_EntryID))
					{
						this.RemovedList.Add(this.OriginalsMap[entry.m_EntryID]);
					}
				}
			}
			foreach (TUserEnum.TUserEntry tUserEnumEntry in tUserEnum.UsersEntries)
			{
				foreach (TUserNTAccountEnum.TUserNTAccountEntry entry in tUserEnumEntry.m_TUserNTAccountEnum.UserNTAccountsDeletedEntries)
				{
					if (this.OriginalsMap.ContainsKey(entry.m_EntryID))
					{
						this.RemovedList.Add(this.OriginalsMap[entry.m_EntryID]);
					}
				}
			}
			this.NewList = new List<TUserNTAccount>();
		}

		/// <summary>
		/// Single-user form; entry must not be null because its account enum is read directly.
		/// </summary>
		public UserNTAccountChangeDetection(DataSetUser.UsersRow row, TUserEnum.TUserEntry entry, UserChangeLog changeLog)
		{
			this.changeLog = changeLog;

			this.OriginalsMap = new Dictionary<int, TUserNTAccount>(row.GetUserNTAccountsRows().Length);
			
			foreach (DataSetUser.UserNTAccountsRow nrow in row.GetUserNTAccountsRows())
			{
				this.OriginalsMap.Add(nrow.EntryID, getConfig(nrow));
			}

			this.RemovedList = new List<TUserNTAccount>();
			
			foreach (TUserNTAccountEnum.TUserNTAccountEntry tEntry in entry.m_TUserNTAccountEnum.UserNTAccountsDeletedEntries)
			{
				if (this.OriginalsMap.ContainsKey(tEntry.m_EntryID))
				{
					this.RemovedList.Add(this.OriginalsMap[tEntry.m_EntryID]);
				}
			}
			
			this.NewList = new List<TUserNTAccount>();
		}

		/// <summary>
		/// Compares one user's NT account rows: unknown EntryIDs become new and known ones are
		/// compared. Modified accounts are notified only, while removed and added accounts are also
		/// written to the change log, in the order modified, removed, added.
		/// </summary>
		public void DetectChanges(DataSetUser.UsersRow userRow)
		{
			List<TUserNTAccount> list = new List<TUserNTAccount>();
			foreach (DataSetUser.UserNTAccountsRow ntRow in userRow.GetUserNTAccountsRows())
			{
				if (!this.OriginalsMap.ContainsKey(ntRow.EntryID))
				{
					this.NewList.Add(getConfig(ntRow));
				}
				else if (this.changedNTAccountConfig(this.OriginalsMap[ntRow.EntryID], ntRow))
				{
					list.Add(this.OriginalsMap[ntRow.EntryID]);
				}
			}
			foreach (TUserNTAccount tUserNtAccount in list)
			{
				ChangeManager.NotifyUserNTAccountChanged(tUserNtAccount.EntryID, tUserNtAccount, false, false);
			}
			list.Clear();
			foreach (TUserNTAccount removedAccount in this.RemovedList)
			{
				changeLog.LogNTAccountRemoved(removedAccount, null);
				ChangeManager.NotifyUserNTAccountChanged(removedAccount.EntryID, removedAccount, true, false);
			}
			this.RemovedList.Clear();
			foreach (TUserNTAccount addedAccount in this.NewList)
			{
				changeLog.LogNTAccountAdded(addedAccount, null);
				ChangeManager.NotifyUserNTAccountChanged(addedAccount.EntryID, addedAccount, false, true);
			}
			this.NewList.Clear();
		}
		
		/// <summary>
		/// Same comparison over the NT account rows of every user in the dataset.
		/// </summary>
		public void DetectChanges(DataSetUser ds)
		{
			List<TUserNTAccount> list = new List<TUserNTAccount>();
			
			foreach (DataSetUser.UsersRow userRow in ds.Users)
			{
				foreach (DataSetUser.UserNTAccountsRow ntRow in userRow.GetUserNTAccountsRows())
				{
					if (!this.OriginalsMap.ContainsKey(ntRow.EntryID))
					{
						this.NewList.Add(getConfig(ntRow));
					}
					else if (this.changedNTAccountConfig(this.OriginalsMap[ntRow.EntryID], ntRow))
					{
						list.Add(this.OriginalsMap[ntRow.EntryID]);
					}
				}
			}
			foreach (TUserNTAccount tUserNtAccount in list)
			{
				ChangeManager.NotifyUserNTAccountChanged(tUserNtAccount.EntryID, tUserNtAccount, false, false);
			}
			list.Clear();
			foreach (TUserNTAccount removedAccount in this.RemovedList)
			{
				changeLog.LogNTAccountRemoved(removedAccount, null);
				ChangeManager.NotifyUserNTAccountChanged(removedAccount.EntryID, removedAccount, true, false);
			}
			this.RemovedList.Clear();
			foreach (TUserNTAccount addedAccount in this.NewList)
			{
				changeLog.LogNTAccountAdded(addedAccount, null);
				ChangeManager.NotifyUserNTAccountChanged(addedAccount.EntryID, addedAccount, false, true);
			}
			this.NewList.Clear();
		}
		

		internal static TUserNTAccount getConfig(DataSetUser.UserNTAccountsRow accountRow)
		{
			TUserNTAccount config = new TUserNTAccount();
			applyNTAccount(config, accountRow);
			return config;
		}

		private static void applyNTAccount(TUserNTAccount config, DataSetUser.UserNTAccountsRow row)
		{
			Helper.ApplyPropertyValues(config, row);
		}

		/// <summary>
		/// Reports whether re-applying the row onto the snapshot account raised any PropertyChanged
		/// event; no change log is attached.
		/// </summary>
		internal bool changedNTAccountConfig(TUserNTAccount config, DataSetUser.UserNTAccountsRow row)
		{
			ChangeTracker changeTracker = new ChangeTracker(false);
			config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
			applyNTAccount(config, row);
			config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
			return changeTracker.HasBeenChanged;
		}

	}

	/// <summary>
	/// Static helpers for building and comparing CTI settings; callers keep their own snapshot
	/// objects.
	/// </summary>
	public class CtiChangeDetection
	{
		internal static TCtiSetting getConfig(DataSetCtiSettings.CtiSettingsRow row)
		{
			TCtiSetting config = new TCtiSetting();
			applyCtiConfig(config, row);
			return config;
		}

		private static void applyCtiConfig(TCtiSetting config, DataSetCtiSettings.CtiSettingsRow row)
		{
			Helper.ApplyPropertyValues(config, row);
		}

		/// <summary>
		/// Re-applies the row onto config and returns whether anything changed, with the change log
		/// attached during the apply and StopLog called afterwards.
		/// </summary>
		internal static bool ChangedCtiConfig(TCtiSetting config, UserChangeLog changeLog, DataSetCtiSettings.CtiSettingsRow row)
		{
			ChangeTracker changeTracker = new ChangeTracker(false);
			// The log entry is named after the user that owns the setting, looked up by UserID,
			// not after the setting itself.
			changeLog.CurrentName = ObjectNames.GetUserName(config.UserID);
			changeLog.CurrentID = config.UserID;
			config.Log = changeLog;
			config.PropertyChanged += changeTracker.PropertyChangedEventHandler;
			applyCtiConfig(config, row);
			config.PropertyChanged -= changeTracker.PropertyChangedEventHandler;
			config.StopLog();
			return changeTracker.HasBeenChanged;
		}
	}
}
