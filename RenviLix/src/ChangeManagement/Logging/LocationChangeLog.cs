using System.Collections.Generic;
using IpPbx.Configuration.Model.Info;
using KindOfChange = LanvaNex.Datamanager.KindOfChange;

namespace RenviLix.ChangeManagement.Logging
{
    /// <summary>
    /// Class for logging changes that relate to locations.
    /// </summary>
    public class LocationChangeLog : ChangeLog
    {
        // Store public access prefixes and locations here, so that their ids can be
        // mapped into human readable forms.
        private Dictionary<int, string> paps = new Dictionary<int, string>();
        /// <summary>
        /// Filled by AddLocation so that LogPap* can find the owner name when the caller passes
        /// none.
        /// </summary>
        private Dictionary<int, string> locations = new Dictionary<int, string>();

        /// <summary>
        /// Add a public access prefix id and number to the list of saved PAPs.
        /// </summary>
        /// <param name="id">Id number of the public access prefix</param>
        /// <param name="number">The actual number of the type</param>
        public void AddPublicAccessPrefix(int id, string number)
        {
            // Indexer assignment: registering an id again replaces the stored number.
            paps[id] = number;
        }

        /// <summary>
        /// Add a location id and name to the list of saved locations.
        /// </summary>
        /// <param name="id">Id number of the location</param>
        /// <param name="name">The name of the location</param>
        public void AddLocation(int id, string name)
        {
            locations[id] = name;
        }

        /// <summary>
        /// Adds an entry to the change log that says a location has been added.
        /// </summary>
        /// <param name="config">The location to log</param>
        public bool LogLocationAdded(TLocation config)
        {
            Change change = new Change(config.LocationID, config.Name, KindOfChange.LocationAdded, config.Name);
            return Add(change);
        }

        /// <summary>
        /// Adds an entry to the change log that says a location has been removed.
        /// </summary>
        /// <param name="config">The location to log</param>
        public bool LogLocationRemoved(TLocation config)
        {
            Change change = new Change(config.LocationID, config.Name, KindOfChange.LocationRemoved, string.Empty, string.Empty, config.Name);
            return Add(change);
        }

        /// <summary>
        /// Adds an entry to the change log that says a Public Access Prefix has been removed from a location.
        /// </summary>
        /// <param name="config">The prefix to log</param>
        /// <param name="ownerName">(optional) The name of the location to which the PAP belongs (if the
        /// caller has the information)</param>
        public bool LogPapRemoved(TPublicAccessPrefix config, string ownerName = null)
        {
            // A name given by the caller wins; the stored one is used only when the argument is
            // null or empty. If neither exists, the owner name stays null or empty.
            if (string.IsNullOrEmpty(ownerName) && locations.ContainsKey(config.LocationID))
            {
                ownerName = locations[config.LocationID];
            }
            Change change = new Change(config.LocationID, ownerName, KindOfChange.LocationPapRemoved);
            change.OldValue = config.Prefix;
            return Add(change);
        }

        /// <summary>
        /// Adds an entry to the change log that says a Public Access Prefix has been added to a location.
        /// </summary>
        /// <param name="config">The prefix to log</param>
        /// <param name="ownerName">(optional) The name of the location to which the PAP belongs (if the
        /// caller has the information)</param>
        public bool LogPapAdded(TPublicAccessPrefix config, string ownerName = null)
        {
            if (string.IsNullOrEmpty(ownerName) && locations.ContainsKey(config.LocationID))
            {
                ownerName = locations[config.LocationID];
            }
            Change change = new Change(config.LocationID, ownerName, KindOfChange.LocationPapAdded, config.Prefix);
            return Add(change);
        }

        /// <summary>
        /// Preprocess the change log before writing it to the database.
        /// </summary>
        /// <param name="change">A change log entry</param>
        protected override void Proccess(Change change)
        {
            string name;
            switch(change.ForeignKey)
            {
                case Change.ForeignKeyType.InternalNumber:
                {
                    LoadAllInternalNames();
                    // Values that are not ints are looked up as id 0, so a name registered under 0
                    // would replace them.
                    if (internals.TryGetValue(change.NewValue is int ? (int)change.NewValue : 0, out name))
                        change.NewValue = name;
                    if (internals.TryGetValue(change.OldValue is int ? (int)change.OldValue : 0, out name))
                        change.OldValue = name;
                    break;
                }
                case Change.ForeignKeyType.PAP:
                {
                    // A null or non-int value is left as it is.
                    if (change.NewValue is int && paps.TryGetValue((int)change.NewValue, out name))
                        change.NewValue = name;
                    if (change.OldValue is int && paps.TryGetValue((int)change.OldValue, out name))
                        change.OldValue = name;
                    break;
                }
            }
        }
    }
}
