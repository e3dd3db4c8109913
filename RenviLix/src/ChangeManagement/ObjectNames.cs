using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using System;
using RenviLix.Server.SyncManager;
using System.Collections.Concurrent;
using IpPbxCDSSharedServiceLib.CommonModules;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// Manages a dictionary that is used to map user and group id numbers into human
    /// readable forms. This is used when converting a configuration data entities (TUser, TGroup, etc)
    /// into a change log entity. The change log entity might need to mention a group or a user (e.g.
    /// a change in the SignalRelation for a user would require the user to be mentioned in the 
    /// human readable log entry). This class loads all of these dictionaries out of the database.
    /// </summary>
    public class ObjectNames
    {
        /// <summary>
        /// Static tracer shared by all ObjectNames calls.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.ChangeLog, typeof(ObjectNames));

        // Singleton instance.
        private static ObjectNames singleton = new ObjectNames();

        /// <summary>
        /// Users, groups and sites share one map, told apart by the entity type and site in the
        /// key.
        /// </summary>
        private ConcurrentDictionary<QualilifiedEntityID, string> idMap;
        /// <summary>
        /// Not synchronized: several threads can each start LoadAllNames before it is set.
        /// </summary>
        private bool loadAllDone; // Has LoadAllNames been called yet?

        /// <summary>
        /// Create a ObjectNames instance but do not load the mapping information into it.
        /// </summary>
        private ObjectNames()
        {
            idMap = new ConcurrentDictionary<QualilifiedEntityID, string>();
        }

        /// <summary>
        /// Load all dictionaries with mapping information from the SFT_USER and SFT_GROUP tables.
        /// This method should be called if all of the data is needed. Otherwise, use one of the other methods.
        /// </summary>
        public static void LoadAllNames()
        {
            // Set before loading, so if the load throws, later misses will not try to load again.
            singleton.loadAllDone = true;

            LanvaNex.Datamanager.DMSyncManager smDM = new LanvaNex.Datamanager.DMSyncManager();

            LanvaNex.Datamanager.DataSetSyncManager syncData = new DataSetSyncManager();

            smDM.fillDataSetWithConnectedSites(syncData, 0, false, false, false);
            smDM.FillDataSetWithGlobalLists(syncData, false);

            foreach (DataSetSyncManager.GlobalUserListRow row in syncData.GlobalUserList)
            {
                var id = new QualilifiedEntityID(row.SiteID, row.UserID, QualilifiedEntityType.User);
                singleton.idMap[id] = row.Name;
            }

            foreach (DataSetSyncManager.GlobalGroupListRow row in syncData.GlobalGroupList)
            {
                var id = new QualilifiedEntityID(row.SiteID, row.GroupID, QualilifiedEntityType.Group);
                singleton.idMap[id] = row.Name;
            }

            foreach (DataSetSyncManager.ConnectedSitesRow row in syncData.ConnectedSites)
            {
                // Site entries are keyed with the local site id as their site part and the
                // connected PBX id as the entity id; GetSiteName builds the same key.
                var id = new QualilifiedEntityID(SyncManager.iSideID, row.ConnectedIpPbxID, QualilifiedEntityType.Site);
                singleton.idMap[id] = row.MasterServer;
            }
            ClassTrace.Trace("LoadAllNames", "Done");
        }

        /// <summary>
        /// Ensures that the singleton is initialized
        /// </summary>
        private static void Initialize()
        {
            if (!singleton.loadAllDone)
            {
                LoadAllNames();
            }
        }

        /// <summary>
        /// Adds the id/name pair to the dictionary.
        /// </summary>
        /// <param name="userID">Key in the dictionary</param>
        /// <param name="name">Value in the dictionary</param>
        public static void AddUserName(int userID, string name)
        {
            var id = new QualilifiedEntityID(SyncManager.iSideID, userID, QualilifiedEntityType.User);
            // TryAdd keeps an existing name, so calling this again never renames a user.
            singleton.idMap.TryAdd(id, name);
        }

        /// <summary>
        /// Returns a human readable name for the user with a given id. If the dictionary has not yet been initialized
        /// or the id is not under the dictionary, then "Id: " + the id number is returned.
        /// </summary>
        /// <param name="userID">The id to look for</param>
        public static string GetUserName(int userID)
        {
            var id = new QualilifiedEntityID(SyncManager.iSideID, userID, QualilifiedEntityType.User);
            string name = string.Empty;
            if (!singleton.idMap.TryGetValue(id, out name))
            {
                // On a miss the full load runs, but only the first time; after that a miss is
                // answered without asking the database.
                Initialize();
                if (!singleton.idMap.TryGetValue(id, out name))
                {
                    // This overload falls back to "Id: " plus the id (for example "Id: 42"), while
                    // the overload with a site returns an empty string.
                    return "Id: " + userID;
                }
            }
            return name;
        }

        /// <summary>
        /// Returns a human readable name for the user with a given id. If the dictionary has not yet been initialized
        /// or the id is not under the dictionary, then empty string is returned.
        /// </summary>
        /// <param name="userID">The id to look for</param>
        public static string GetUserName(int iSiteID, int userID)
        {
            var id = new QualilifiedEntityID(iSiteID, userID, QualilifiedEntityType.User);
            string name = string.Empty;
            if (!singleton.idMap.TryGetValue(id, out name))
            {
                Initialize();
                if (!singleton.idMap.TryGetValue(id, out name))
                {
                    return string.Empty;
                }
            }
            return name;
        }

        /// <summary>
        /// Adds the id/name pair to the dictionary.
        /// </summary>
        /// <param name="groupID">Key in the dictionary</param>
        /// <param name="name">Value in the dictionary</param>
        public static void AddGroupName(int groupID, string name)
        {
            var id = new QualilifiedEntityID(SyncManager.iSideID, groupID, QualilifiedEntityType.Group);
            singleton.idMap.TryAdd(id, name);
        }

        /// <summary>
        /// Returns a human readable name for the group with a given id. If the dictionary has not yet been initialized
        /// or the id is not under the dictionary, then empty string is returned.
        /// </summary>
        /// <param name="groupID">The id to look for</param>
        public static string GetGroupName(int groupID)
        {
            var id = new QualilifiedEntityID(SyncManager.iSideID, groupID, QualilifiedEntityType.Group);
            string name = string.Empty;
            if (!singleton.idMap.TryGetValue(id, out name))
            {
                Initialize();
                if (!singleton.idMap.TryGetValue(id, out name))
                {
                    return string.Empty;
                }
            }
            return name;
        }

        /// <summary>
        /// Returns a human readable name for the group with a given id. If the dictionary has not yet been initialized
        /// or the id is not under the dictionary, then empty string is returned.
        /// </summary>
        /// <param name="groupID">The id to look for</param>
        public static string GetGroupName(int iSiteID, int groupID)
        {
            var id = new QualilifiedEntityID(iSiteID, groupID, QualilifiedEntityType.Group);
            string name = string.Empty;
            if (!singleton.idMap.TryGetValue(id, out name))
            {
                Initialize();
                if (!singleton.idMap.TryGetValue(id, out name))
                {
                    return string.Empty;
                }
            }
            return name;
        }

        /// <summary>
        /// Returns a human readable name for the site with a given id. The dictionary is not initialized here;
        /// if the id is not in the dictionary, then null is returned.
        /// </summary>
        /// <param name="iSiteID">The id to look for</param>
        public static string GetSiteName(int iSiteID)
        {
            var id = new QualilifiedEntityID(SyncManager.iSideID, iSiteID, QualilifiedEntityType.Site);
            string name = string.Empty;
            // Never triggers loading, so this returns null until LoadAllNames has run or the site
            // is unknown.
            singleton.idMap.TryGetValue(id, out name);
            return name;
        }

        /// <summary>
        /// Converts a TSignalRelation entity into human readable names, which the change log can use.
        /// </summary>
        /// <param name="config">A TSignalRelation to convert</param>
        /// <param name="owner">A string that represents the group/user controlling the config changes</param>
        /// <param name="item">A string that represents what is being done (NAUR, NARV, etc)</param>
        /// <param name="value">A string that represents where the signals are being from/to (could be all groups, for example)</param>
        public static bool GetNames(TSignalRelation config, out string owner, out string item, out string value)
        {
            owner = string.Empty;
            item = string.Empty;
            value = string.Empty;

            if (config.UserId.HasValue)
            {
                // If both a user and a group are set, the group is checked second and its name
                // wins; the same holds for the target below.
                owner = GetUserName(config.SiteId, config.UserId.Value);
            }
            if (config.GroupId.HasValue)
            {
                owner = GetGroupName(config.SiteId, config.GroupId.Value);
            }
            LanvaNex.Datamanager.SignalType signalType = (LanvaNex.Datamanager.SignalType)config.Type;
            item = signalType.ToString();

            if (config.SignalToUserId.HasValue)
            {
                value = GetUserName(config.SiteId, config.SignalToUserId.Value);
            }
            if (config.SignalToGroupId.HasValue)
            {
                value = GetGroupName(config.SiteId, config.SignalToGroupId.Value);
            }
            // Returns false when any part could not be resolved, such as an unknown id that yields
            // an empty name.
            return (!string.IsNullOrEmpty(owner) && !string.IsNullOrEmpty(item) && !string.IsNullOrEmpty(value));
        }
    }
}
