/*
 * Records port and port-bundle configuration changes by building Change records and passing them
 * to base.Add, whose Boolean result each Log method returns. Callers can fill three name caches
 * with AddBundleName, AddPortName and AddRoutingName. A later Log call that gets no owner name
 * looks the owner up in these caches by ID, so the names must be added before that call to have
 * any effect. The Proccess override rewrites raw old and new values into readable text according
 * to each change's ForeignKey. It loads the location and call-profile name tables from the data
 * manager the first time they are needed.
 */
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Info;
using LanvaNex.Datamanager;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace RenviLix.ChangeManagement.Logging
{

    /// <summary>
    /// Stellt Methoden zur Protokollierung von Änderungen an Ports und Port-Bündeln zur Verfügung, die im Rahmen einer Transaktion erfasst werden.
    /// Die Transaktion selbst archiviert die Änderungen.
    /// </summary>
    public class PortChangeLog : ChangeLog 
    {
        /// <summary>
        /// Dictionary der Bündelnamen (Int. Repr.)
        /// </summary>
        protected Dictionary<Int32, String> portBundles = new Dictionary<Int32, String>(10);

        /// <summary>
        /// Dictionary der Port Bezeichnungen (Int. Repr.)
        /// </summary>
        protected Dictionary<Int32, String> ports = new Dictionary<Int32, String>(10);

        /// <summary>
        /// Dictionary der Bezeichnungen der indirekten Wegeregeln (Int. Repr.)
        /// </summary>
        protected Dictionary<Int32, String> routings = new Dictionary<Int32, String>(10);

        /// <summary>
        /// Dictionary der Callprofile int. repr.
        /// </summary>
        protected Dictionary<Int32, String> callProfiles;

        /// <summary>
        /// Dictionary der Standorte int. repr.
        /// </summary>
        protected Dictionary<Int32, String> locations;

        /// <summary>
        /// Lädt die die Standortnamen.
        /// </summary>
        private void LoadAllLocationNames()
        {
            // Loads the table lazily, only while the field is still null, so the data manager is
            // queried at most once per instance. An empty result leaves an empty dictionary that
            // is never reloaded.
            if (locations == null)
            {
                locations = new Dictionary<Int32, String>(20);
                // Reads the first table of the value list. Column 0 must hold a boxed Int32 ID and
                // column 1 a String name, or the casts throw. A repeated ID keeps the name from
                // the last row because the indexer overwrites.
                DataSet ds = (new DMUser()).getValueLists(DMUser.ValueLists.SCfgLocations); // Namen auslesen
                foreach (DataRow dr in ds.Tables[0].Rows)
                    locations[(Int32)dr[0]] = (String)dr[1];
            }
        }

        /// <summary>
        /// Lädt die Namen der Call- bzw. Licence-Profile
        /// </summary>
        private void LoadAllCallProfileNames()
        {
            // Same lazy pattern as LoadAllLocationNames: the query runs only while callProfiles is
            // still null.
            if (callProfiles == null)    // nicht bereits geladen?
            {
                callProfiles = new Dictionary<Int32, String>(20);
                // Column 0 of the first table is cast to Int32 as the key and column 1 to String
                // as the name. Duplicate IDs resolve to the last row.
                DataSet ds = (new DMUser()).getValueLists(DMUser.ValueLists.SCfgCallProfiles); // Namen auslesen
                foreach (DataRow dr in ds.Tables[0].Rows)
                    callProfiles[(Int32)dr[0]] = (String)dr[1];
            }
        }

        /// <summary>
        /// Fügt dem Pool einen Bündelnamen hinzu
        /// </summary>
        public void AddBundleName(Int32 bundleID, String name) 
        { 
            // The indexer assignment overwrites an existing name for the same ID instead of
            // throwing. Re-adding a bundle therefore just updates its cached name.
            portBundles[bundleID] = name; 
        }

        /// <summary>
        /// Fügt dem Pool einen Namen hinzu
        /// </summary>
        public void AddPortName(Int32 bundleID, String name) 
        { 
            // Despite the parameter name, the key is matched against config.PortID in the port
            // parameter and port number range methods.
            ports[bundleID] = name; 
        }

        /// <summary>
        /// Fügt dem Pool einen Regelnamen hinzu
        /// </summary>
        public void AddRoutingName(Int32 bundleID, String name) 
        { 
            // The key is matched against TTimeSlice.RoutedNumbersEntryID when a time slice is
            // logged without an owner name.
            routings[bundleID] = name; 
        }

        /// <summary>
        /// Protokolliert die Erstellung eines Ports
        /// </summary>
        public Boolean LogPortAdded(TPortHostEnabled config)
        {
            // Channel counts are logged only when they are positive. The count goes in the fourth
            // argument and 0 in the last. For example, 30 voice channels and 0 fax channels
            // produce one channel record plus the PortAdded record.
            if (config.MaxVoiceChannels > 0)
                base.Add(new Change(config.PortID, config.Name, KindOfChange.UPortMaxVoiceChannels, config.MaxVoiceChannels, String.Empty, 0));
            // The result of this Add and of the voice-channel Add is discarded. The method returns
            // only the outcome of the PortAdded record.
            if (config.MaxFaxChannels > 0) 
                base.Add(new Change(config.PortID, config.Name, KindOfChange.UPortMaxFaxChannels, config.MaxFaxChannels, String.Empty, 0));

            // Added records put the port name in the fourth argument and leave the last two null.
            // The remove methods mirror this by putting the value last.
            return base.Add(new Change(config.PortID, config.Name, KindOfChange.PortAdded, config.Name, null, null));
        }

        /// <summary>
        /// Protokolliert die Löschung eines Ports
        /// </summary>
        public Boolean LogPortRemoved(TPortHostEnabled config, String ownerName = null)
        {
            // Mirrors LogPortAdded with the arguments swapped: 0 in the fourth position and the
            // removed count last. Counts of 0 or less produce no record.
            if (config.MaxVoiceChannels > 0)
                base.Add(new Change(config.PortID, config.Name, KindOfChange.UPortMaxVoiceChannels, 0, String.Empty, config.MaxVoiceChannels));
            if (config.MaxFaxChannels > 0)
                base.Add(new Change(config.PortID, config.Name, KindOfChange.UPortMaxFaxChannels, 0, String.Empty, config.MaxFaxChannels));

            // ownerName is accepted but never used here, because the owner is always taken from
            // config.Name.
            return base.Add(new Change(config.PortID, config.Name, KindOfChange.PortRemoved, String.Empty, String.Empty, config.Name));
        }

        /// <summary>
        /// Protokolliert die Erstellung eines Port-Bündels
        /// </summary>
        public Boolean LogPortBundleAdded(TPortBundle config)
        {
            // The bundle's own ID and name serve as owner, and the name is also the logged value.
            return base.Add(new Change(config.PortBundleID, config.Name, KindOfChange.UPortBundleNew, config.Name, null, null));
        }

        /// <summary>
        /// Protokolliert die Löschung eines Port-Bündels
        /// </summary>
        public Boolean LogPortBundleRemoved(TPortBundle config)
        {
            return base.Add(new Change(config.PortBundleID, config.Name, KindOfChange.UPortBundleRemoved, String.Empty, String.Empty, config.Name));
        }

        /// <summary>
        /// Protokolliert die Erstellung einer ausgehenden Rufnummernersetzung
        /// </summary>
        public Boolean LogPortBundleNumReplAdded(TPortBundleLineOutNumRepl config, String owner)
        {
            // Builds text from the number and the names of the two enum values, for example "123:
            // <replacement name>, <party name>". An enum number with no defined member prints as
            // digits.
            String description = String.Format("{0}: {1}, {2}", config.Number, ((ReplacementType)config.ReplacementType).ToString(), ((PartyType)config.PartyType).ToString());

            // Uses owner ID 0 and takes owner exactly as given. Unlike the removal method, there
            // is no fallback to the bundle-name cache.
            return base.Add(new Change(0, owner, config.EntryID, description, KindOfChange.UPortBundleNumberReplacementAdded, config.Replacement, null, null));
        }

        /// <summary>
        /// Protokolliert die Löschung einer ausgehenden Rufnummernersetzung
        /// </summary>
        public Boolean LogPortBundleNumReplRemoved(TPortBundleLineOutNumRepl config, String ownerName = null)
        {
            String description = String.Format("{0}: {1}, {2}", config.Number, ((ReplacementType)config.ReplacementType).ToString(), ((PartyType)config.PartyType).ToString());

            // The cache is consulted only when no name was passed and the bundle ID is cached.
            // Otherwise ownerName stays null or empty.
            if (String.IsNullOrEmpty(ownerName) && portBundles.ContainsKey(config.PortBundleID)) // missing ownername and can take from cache
                ownerName = portBundles[config.PortBundleID];   // take it

            // Same description format as when added. The replacement string goes in the last
            // argument, with null and an empty string before it.
            return base.Add(new Change(0, ownerName, config.EntryID, description, KindOfChange.UPortBundleNumberReplacementRemoved, null, String.Empty, config.Replacement));
        }

        /// <summary>
        /// Protokolliert die Hinzufügung einer indirekten Wegeregel
        /// </summary>
        public Boolean LogRoutedNumberEntryAdded(TRoutedNumber config, String ownerName = null)
        {
            // Routing rules take their owner name from the bundle cache, keyed by the rule's
            // PortBundleID.
            if (String.IsNullOrEmpty(ownerName) && portBundles.ContainsKey(config.PortBundleID)) // missing ownername and can take from cache
                ownerName = portBundles[config.PortBundleID];   // take it

            // A star is appended to the number filter for both the item text and the value, so a
            // filter "030" is logged as "030*".
            return base.Add(new Change(config.PortBundleID, ownerName, config.RoutedNumbersEntryID, config.NumberFilter + "*", KindOfChange.UPortBundleRoutingRuleAdded, config.NumberFilter + "*", null, null));
        }

        /// <summary>
        /// Protokolliert das Entfernen einer indirekten Wegeregel
        /// </summary>
        public Boolean LogRoutedNumberEntryRemoved(TRoutedNumber config, String ownerName = null)
        {
            if (String.IsNullOrEmpty(ownerName) && portBundles.ContainsKey(config.PortBundleID)) // missing ownername and can take from cache
                ownerName = portBundles[config.PortBundleID];   // take it

            // Removal puts the starred filter in the last argument and leaves the value positions
            // null.
            return base.Add(new Change(config.PortBundleID, ownerName, config.RoutedNumbersEntryID, config.NumberFilter + "*", KindOfChange.UPortBundleRoutingRuleRemoved, null, null, config.NumberFilter + "*"));
        }

        /// <summary>
        /// Protokolliert die Hinzufügung einer Wegeregel-Zeitscheibe
        /// </summary>
        public Boolean LogRoutingTimeSliceAdded(TTimeSlice config, String ownerName = null)
        {
            // Time slices use the routing-rule cache, keyed by RoutedNumbersEntryID, rather than
            // the bundle cache.
            if (String.IsNullOrEmpty(ownerName) && routings.ContainsKey(config.RoutedNumbersEntryID)) // missing ownername and can take from cache
                ownerName = routings[config.RoutedNumbersEntryID];   // take it

            // DayOfWeek is cast to System.DayOfWeek, where 0 is Sunday, and minutes become hh:mm.
            // For example, 1, 480 and 1020 give "Monday: 08:00-17:00". A null end gives "Monday:
            // 08:00-". Because hh shows only the hours component, 1440 minutes prints as "00:00".
            String description = String.Format("{0}: {1}-{2}", ((System.DayOfWeek)config.DayOfWeek).ToString(), TimeSpan.FromMinutes(config.StartMinOfDay).ToString(@"hh\:mm"), config.EndMinOfDay.HasValue ? TimeSpan.FromMinutes(config.EndMinOfDay.Value).ToString(@"hh\:mm") : "");

            // The day name is the item text and "Condition" is a fixed fifth argument. The
            // formatted range is the value.
            return base.Add(new Change(config.RoutedNumbersEntryID, ownerName, config.EntryID, ((System.DayOfWeek)config.DayOfWeek).ToString(), KindOfChange.UPortBundleRoutingRuleTimeLimitAdded, description, "Condition", null));
        }

        /// <summary>
        /// Protokolliert das Entfernen einer Wegeregel-Zeitscheibe
        /// </summary>
        public Boolean LogRoutingTimeSliceRemoved(TTimeSlice config, String ownerName = null)
        {
            if (String.IsNullOrEmpty(ownerName) && routings.ContainsKey(config.RoutedNumbersEntryID)) // missing ownername and can take from cache
                ownerName = routings[config.RoutedNumbersEntryID];   // take it

            // Same formatting as LogRoutingTimeSliceAdded, so both records describe a slice
            // identically.
            String description = String.Format("{0}: {1}-{2}", ((System.DayOfWeek)config.DayOfWeek).ToString(), TimeSpan.FromMinutes(config.StartMinOfDay).ToString(@"hh\:mm"), config.EndMinOfDay.HasValue ? TimeSpan.FromMinutes(config.EndMinOfDay.Value).ToString(@"hh\:mm") : "");
            // The formatted range moves to the last argument. The KindOfChange passed is the same
            // one used by LogRoutingTimeSliceAdded.
            return base.Add(new Change(config.RoutedNumbersEntryID, ownerName, config.EntryID, ((System.DayOfWeek)config.DayOfWeek).ToString(), KindOfChange.UPortBundleRoutingRuleTimeLimitAdded, null, "Condition", description));
        }

        /// <summary>
        /// Protokolliert die Erstellung eines Bündelparameters
        /// </summary>
        public Boolean LogPortBundleParameterAdded(TPortBundleParameter config, String owner)
        {
            // The parameter's value is logged, and its name goes in the fifth argument.
            String description = config.Value;

            // Falls back to the bundle-name cache only when owner is null or empty and the bundle
            // ID is cached.
            if (String.IsNullOrEmpty(owner) && portBundles.ContainsKey(config.PortBundleID)) // missing ownername and can take from cache
                owner = portBundles[config.PortBundleID];   // take it
            
            // New parameter: the value goes in the fourth argument and the last is null.
            return base.Add(new Change(config.PortBundleID, owner, KindOfChange.UPortBundleParameter, description, config.Name, null));
        }

        /// <summary>
        /// Protokolliert die Löschung eines Bündelparameters
        /// </summary>
        public Boolean LogPortBundleParameterRemoved(TPortBundleParameter config, String ownerName = null)
        {
            String description = config.Value;
            if (String.IsNullOrEmpty(ownerName) && portBundles.ContainsKey(config.PortBundleID)) // missing ownername and can take from cache
                ownerName = portBundles[config.PortBundleID];   // take it

            // Removal uses the same KindOfChange as adding and is told apart only by which side
            // carries the value: here the fourth argument is null and the value is last.
            return base.Add(new Change(config.PortBundleID, ownerName, KindOfChange.UPortBundleParameter, null, config.Name, description));
        }

        /// <summary>
        /// Protokolliert einen neu hinzugefügten Port-Parameter
        /// </summary>
        public Boolean LogPortParameterAdded(TPortParameter config, String owner)
        {
            String description = config.Value;

            // Port lookups use the ports cache keyed by PortID, which AddPortName fills.
            if (String.IsNullOrEmpty(owner) && ports.ContainsKey(config.PortID)) // missing ownername and can take from cache
                owner = ports[config.PortID];   // take it
            
            // Same argument layout as the bundle parameter methods, with the port ID as owner ID.
            return base.Add(new Change(config.PortID, owner, KindOfChange.PortParameter, description, config.Name, null));
        }

        /// <summary>
        /// Protokolliert das Entfernen eines Port-Parameters
        /// </summary>
        public Boolean LogPortParameterRemoved(TPortParameter config, String ownerName = null)
        {
            String description = config.Value;

            if (String.IsNullOrEmpty(ownerName) && ports.ContainsKey(config.PortID)) // missing ownername and can take from cache
                ownerName = ports[config.PortID];   // take it

            return base.Add(new Change(config.PortID, ownerName, KindOfChange.PortParameter, null, config.Name, description));
        }

        /// <summary>
        /// Protokolliert das Hinzufügen eines Port Nummernbereichs
        /// </summary>
        public Boolean LogPortNumberRangeAdded(TPortNumberRange config, String owner)
        {
            String description = config.Value;

            if (String.IsNullOrEmpty(owner) && ports.ContainsKey(config.PortID)) // missing ownername and can take from cache
                owner = ports[config.PortID];   // take it

            // The range value serves as both item text and new value. PortNumberRangeID is the
            // entry ID.
            return base.Add(new Change(config.PortID, owner, config.PortNumberRangeID, description, KindOfChange.PortNumberRange, description, null, null));
        }

        /// <summary>
        /// Protokolliert das Entfernen eines Port Nummernbereichs
        /// </summary>
        public Boolean LogPortNumberRangeRemoved(TPortNumberRange config, String ownerName = null)
        {
            String description = config.Value;

            if (String.IsNullOrEmpty(ownerName) && ports.ContainsKey(config.PortID)) // missing ownername and can take from cache
                ownerName = ports[config.PortID];   // take it

            // Removal has its own KindOfChange and puts the range value last.
            return base.Add(new Change(config.PortID, ownerName, config.PortNumberRangeID, description, KindOfChange.PortNumberRangeRemoved, null, null, description));
        }

        /// <summary>
        /// Sorgt dafür, das veränderte elemente einen verständlichen Textwert erhalten.
        /// </summary>
        protected override void Proccess(Change change)
        {
            // Shared out variable for the TryGetValue lookups below.
            String value;
            // Only for the time-slice kind, and only when no owner name is set. The owner name is
            // then filled from the bundle-name cache, using the change's OwnerID as the key.
            if (change.KindOfChange == KindOfChange.UPortBundleRoutingRuleTimeLimitAdded && String.IsNullOrEmpty(change.OwnerName) && portBundles.TryGetValue(change.OwnerID, out value))
                change.OwnerName = value;

            // ForeignKey selects how the raw values are converted, and kinds not listed leave them
            // unchanged. Each case converts only when the boxed value has exactly the expected
            // type (Byte, Int16 or Int32). For example, a boxed Int32 in an Int16 case stays
            // numeric.
            switch (change.ForeignKey)
            {
                // Byte values become the name of the matching SCallingPartyNumberSignalingTemplate
                // member.
                case Change.ForeignKeyType.NonMatchingNumberBehavior:	    // NonMatchingNumberBehavior
                    if (change.OldValue != null && change.OldValue is Byte)
                        change.OldValue = ((SCallingPartyNumberSignalingTemplate)(Byte)change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is Byte)
                        change.NewValue = ((SCallingPartyNumberSignalingTemplate)(Byte)change.NewValue).ToString();
                    break;

                // TransportDataType is handled as a bit set, and the helper turns it into a
                // comma-separated list of names.
                case Change.ForeignKeyType.TransportDataType:	// TransportDataType
                    if (change.OldValue != null && change.OldValue is Int32)
                        change.OldValue = getTransportDataTypeString((TransportDataType)(Int32)change.OldValue);
                    if (change.NewValue != null && change.NewValue is Int32)
                        change.NewValue = getTransportDataTypeString((TransportDataType)(Int32)change.NewValue);
                    break;

                case Change.ForeignKeyType.ConnectionType:	// ConnectionType
                    if (change.OldValue != null && change.OldValue is Int32)
                        change.OldValue = ((SiteConnectionType)(Int32)change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is Int32)
                        change.NewValue = ((SiteConnectionType)(Int32)change.NewValue).ToString();
                    break;

                // SyncDataType is also treated as a bit set through its helper.
                case Change.ForeignKeyType.SyncDataType:	// SyncDataType
                    if (change.OldValue != null && change.OldValue is Int32)
                        change.OldValue = getSyncDataTypeString((SyncDataType)(Int32)change.OldValue);
                    if (change.NewValue != null && change.NewValue is Int32)
                        change.NewValue = getSyncDataTypeString((SyncDataType)(Int32)change.NewValue);
                    break;

                // The next four cases expect Int16 values and replace them with the enum member's
                // name, or with digits when no member matches.
                case Change.ForeignKeyType.PortBundleType:	// PortBundleType
                    if (change.OldValue != null && change.OldValue is Int16)
                        change.OldValue = ((PortBundleType)(Int16)change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is Int16)
                        change.NewValue = ((PortBundleType)(Int16)change.NewValue).ToString();
                    break;

                case Change.ForeignKeyType.MediaEncryptionType:	// MediaEncryptionType
                    if (change.OldValue != null && change.OldValue is Int16)
                        change.OldValue = ((UserMediaEncryptionType)(Int16)change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is Int16)
                        change.NewValue = ((UserMediaEncryptionType)(Int16)change.NewValue).ToString();
                    break;

                case Change.ForeignKeyType.CodecPreferenceMode:	// CodecPreferenceModeType
                    if (change.OldValue != null && change.OldValue is Int16)
                        change.OldValue = ((CodecPreferenceModeType)(Int16)change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is Int16)
                        change.NewValue = ((CodecPreferenceModeType)(Int16)change.NewValue).ToString();
                    break;

                case Change.ForeignKeyType.ReplacementType:	// ReplacementType
                    if (change.OldValue != null && change.OldValue is Int16)
                        change.OldValue = ((ReplacementType)(Int16)change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is Int16)
                        change.NewValue = ((ReplacementType)(Int16)change.NewValue).ToString();
                    break;

                case Change.ForeignKeyType.PartyType:	// PartyType
                    if (change.OldValue != null && change.OldValue is Int16)
                        change.OldValue = ((PartyType)(Int16)change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is Int16)
                        change.NewValue = ((PartyType)(Int16)change.NewValue).ToString();
                    break;

                // Int32 values are named through PortNumberRangeType.
                case Change.ForeignKeyType.NumberType:	// NumberType
                    if (change.OldValue != null && change.OldValue is Int32)
                        change.OldValue = ((PortNumberRangeType)(Int32)change.OldValue).ToString();
                    if (change.NewValue != null && change.NewValue is Int32)
                        change.NewValue = ((PortNumberRangeType)(Int32)change.NewValue).ToString();
                    break;

                // Location IDs are looked up in the lazily loaded table. An unknown ID keeps its
                // numeric value rather than becoming null.
                case Change.ForeignKeyType.Location:	// Location
                    LoadAllLocationNames();
                    if (change.NewValue != null && change.NewValue is Int32)
                        if (locations.TryGetValue((Int32)change.NewValue, out value))
                            change.NewValue = value;
                    if (change.OldValue != null && change.OldValue is Int32)
                        if (locations.TryGetValue((Int32)change.OldValue, out value))
                            change.OldValue = value;
                    break;

                // Unlike Location, the value is replaced unconditionally with whatever ObjectNames
                // returns for the ID.
                case Change.ForeignKeyType.User:	// User
                    if (change.NewValue != null && change.NewValue is Int32)
                        change.NewValue = ObjectNames.GetUserName((Int32)change.NewValue);
                    if (change.OldValue != null && change.OldValue is Int32)
                        change.OldValue = ObjectNames.GetUserName((Int32)change.OldValue);
                    break;

                // Group IDs are replaced with the result of ObjectNames.GetGroupName in the same
                // unconditional way.
                case Change.ForeignKeyType.Group:	// Group
                    if (change.NewValue != null && change.NewValue is Int32)
                        change.NewValue = ObjectNames.GetGroupName((Int32)change.NewValue);
                    if (change.OldValue != null && change.OldValue is Int32)
                        change.OldValue = ObjectNames.GetGroupName((Int32)change.OldValue);
                    break;

                // Call-profile IDs are looked up like locations, and unknown IDs remain numeric.
                case Change.ForeignKeyType.CallProfile:	// CallProfile
                    LoadAllCallProfileNames();
                    if (change.NewValue != null && change.NewValue is Int32)
                        if (callProfiles.TryGetValue((Int32)change.NewValue, out value))
                            change.NewValue = value;
                    if (change.OldValue != null && change.OldValue is Int32)
                        if (callProfiles.TryGetValue((Int32)change.OldValue, out value))
                            change.OldValue = value;
                    break;
            }
        }

        /// <summary>
        /// Gibt den Namen des SyncDataType zurück bzw. aliesiert diesen
        /// </summary>
        private static String getSyncDataTypeString(SyncDataType value)
        {
            // 100 is only the initial capacity, so longer lists simply grow the builder.
            StringBuilder itemStr = new StringBuilder(100);

            // Walks every defined member in Enum.GetValues order and appends each one that shares
            // at least one bit with value. With members 1, 2 and 4 and a value of 5, the names of
            // members 1 and 4 are joined with ", ". A zero member never matches, and a value of 0
            // yields an empty string.
            foreach (SyncDataType val in Enum.GetValues(typeof(SyncDataType)).Cast<SyncDataType>())
            {
                if ((val & value) > 0)  // value enthält gesetztes Bit
                {
                    // A separator is written only before the second and later names, so the result
                    // never starts with a comma.
                    if (itemStr.Length > 0)
                        itemStr.Append(", ");
                    itemStr.Append(val.ToString());
                }
            }

            return itemStr.ToString();
        }

        /// <summary>
        /// Gibt den Namen des TransportDataType zurück bzw. aliesiert diesen
        /// </summary>
        private static String getTransportDataTypeString(TransportDataType value)
        {
            StringBuilder itemStr = new StringBuilder(100);

            // Same bit-matching scheme as getSyncDataTypeString. A defined member that combines
            // several bits is also listed whenever it overlaps value.
            foreach (TransportDataType val in Enum.GetValues(typeof(TransportDataType)).Cast<TransportDataType>())
            {
                if ((val & value) > 0)  // value enthält gesetztes Bit
                {
                    if (itemStr.Length > 0)
                        itemStr.Append(", ");
                    itemStr.Append(val.ToString());
                }
            }

            // Returns an empty string when no defined member shares a bit with value.
            return itemStr.ToString();
        }

    }
}
