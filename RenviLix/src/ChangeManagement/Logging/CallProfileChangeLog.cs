/*
 * Records call profile creations, deletions and entry additions or removals as Change items passed
 * to the inherited Add method. It also keeps a table from profile id to profile name, filled
 * through AddCallProfile. Entry changes and processed changes carry only a profile id, so the
 * table is used to supply the owning profile's name when none was given.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using IpPbx.Configuration.Model.Info;
using KindOfChange = LanvaNex.Datamanager.KindOfChange;

namespace RenviLix.ChangeManagement.Logging
{
    public class CallProfileChangeLog : ChangeLog
    {
        //Work around for Change-Loging without Databaseaccess. Must remember which Group does what because actions back the ID not the Name of the Group               
        protected Dictionary<int, string> callProfiles = new Dictionary<int, string>(10);
                
        /// <summary>
        /// Stores or overwrites the name for this profile id, so the last name registered for an id
        /// is the one used for later lookups.
        /// </summary>
        public void AddCallProfile(int id, string name)
        {
            callProfiles[id] = name;
        }

        public bool LogCallProfileAdded(TProfile config)
        {
            return Add(new Change(config.ProfileID, config.Name, KindOfChange.CallProfileCreated, config.Name));
        }

        public bool LogCallProfileRemoved(TProfile config)
        {
            return Add(new Change(config.ProfileID, config.Name, KindOfChange.CallProfileDeleted, string.Empty, string.Empty, config.Name));
        }

        /// <summary>
        /// A non-empty ownerName passed in wins. The table is consulted only when it is null or
        /// empty. If the id is unknown, the owner name stays as passed.
        /// </summary>
        public bool LogCallProfileEntryAdded(TProfileItem config, string ownerName = null)
        {
            if (string.IsNullOrEmpty(ownerName) && callProfiles.ContainsKey(config.ProfileID))
            {
                ownerName = callProfiles[config.ProfileID];
            }
            return Add(new Change(config.ProfileID, ownerName, config.ProfileItemID, config.CalledParty, KindOfChange.CallprofileEntryAdded, config.CalledParty));
        }

        /// <summary>
        /// Resolves the owner name the same way as LogCallProfileEntryAdded, then logs the entry as
        /// deleted.
        /// </summary>
        public bool LogCallProfileEntryRemoved(TProfileItem config, string ownerName = null)
        {
            if (string.IsNullOrEmpty(ownerName) && callProfiles.ContainsKey(config.ProfileID))
            {
                ownerName = callProfiles[config.ProfileID];
            }
            return Add(new Change(config.ProfileID, ownerName, config.ProfileItemID, config.CalledParty, KindOfChange.CallprofileEntryDeleted, null, null, config.CalledParty));
        }

        /// <summary>
        /// Fills a missing owner name from the profile table, but only for positive owner ids.
        /// Unknown ids leave the change as it was.
        /// </summary>
        protected override void Proccess(Change change)
        {
            if (change.OwnerID > 0 && string.IsNullOrEmpty(change.OwnerName))
            {
                string value;
                if(callProfiles.TryGetValue(change.OwnerID, out value))
                {
                    change.OwnerName = value;
                }
            }
        }
    }
}
