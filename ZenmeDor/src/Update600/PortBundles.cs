/*
 * Converts the gateway lines and links of a DataSet501 into port bundle entries (trunk groups) in
 * the destination configuration, then, in a second pass, ties each line's outgoing number
 * replacements to special port users through internal numbers. updatePortBundles first removes
 * groups, users and existing bundles. It then builds one port entry per gateway line, merging
 * lines that share a CountryCode+AreaCode+head key into one bundle, builds one bundle per link,
 * and saves everything with a single Update. While importing gateway lines it fills
 * knownNumberHeads, which checkRoutedNumberFilter reads for link routes and addGateWayLineUsers
 * reads for public numbers. For those heads to be present, updateNumberRepls has to run after
 * updatePortBundles on the same instance. Whole-run failures are traced and rethrown, while
 * problems with single lines, ranges or links go to the UpdateReport and the import continues.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using SWConfigDataClientLib;
using ZenmeDor.DataManager._501;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataClientLib.Proxies.InternalNumbers;
using System.Diagnostics;
using LanvaNex.Exceptions;
using LanvaNex.DB;
using static LanvaNex.Config.DBConfig;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Security;
using System.ServiceProcess;
using SWConfigDataClientLib.Data;

namespace ZenmeDor.Update600
{
    /// <summary>
    /// Stateful converter: knownNumberHeads and the three cached special users live in fields, so
    /// they carry over from updatePortBundles to updateNumberRepls on the same instance.
    /// </summary>
    class PortBundles
    {
        /// <summary>
        /// Class-wide trace channel used for the error and info traces below; the no-profile branch
        /// for links writes to System.Diagnostics.Trace instead.
        /// </summary>
        static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo(TraceModules.Converter, typeof(PortBundles));

        /// <summary>
        /// Numeric line types as stored in GatewayLinesRow.LineType. Values 1 to 5 are all at or
        /// below SCl5LineTypePSTNviaPBX, and the DDI/MSN profile choice depends on that ordering.
        /// No member has value 8, so a stored 8 casts to an unnamed value that none of the named
        /// comparisons match.
        /// </summary>
        enum SCl5LineType
        {
            SCl2LineTypeBasicRatePTP = 1,
            Scl2LineTypeBasicRatePTMP = 2,
            SCl2LineTypePrimaryRate = 3,
            SCl5LineTypePSTNDirect	 = 4,
            SCl5LineTypePSTNviaPBX	 = 5,
            SCl5LineTypeSubPBX = 6,
            SCl5LineTypePSTNAnalogDirect = 7,
            SCl5LineTypePSTNAnalogPBX = 9
        }

        /// <summary>
        /// Source data read by both public methods; this class never writes to it.
        /// </summary>
        private DataSet501 ds;
        private string m_machineName;
        private SWConfigDataClientLib.LibManager m_LibManager;
        private int m_DefaultLocation;
        /// <summary>
        /// Head keys built as CountryCode + AreaCode + SubscriberNum, with no "+", gathered while
        /// gateway lines are imported. checkRoutedNumberFilter strips them from link filters, and
        /// addGateWayLineUsers turns them into public numbers.
        /// </summary>
        private StringCollection knownNumberHeads;
        private UserEnum m_userEnum;
        /// <summary>
        /// Shared enumerator whose filter result, local collection and pending additions carry from
        /// one replacement row to the next in addGateWayLineUsers.
        /// </summary>
        private InternalNumberEnum m_InternalNumbersEnum;
        /// <summary>
        /// Special port users created lazily, at most one per fax type while the cached reference
        /// stays non-null, and reused for every later line of that type.
        /// </summary>
        private UserEntry m_telUser;
        private UserEntry m_t38User;
        private UserEntry m_dataUser;
        private UpdateReport m_report;
        /// <summary>
        /// Profile assigned to the special users by addPortUser; bundles get their ProfileID from
        /// access profiles instead.
        /// </summary>
        private int m_DefaultProfileID;

        /// <summary>
        /// Only stores dependencies and obtains the user and internal-number enumerators; nothing
        /// is read from or written to either database until a public method runs.
        /// </summary>
        public PortBundles(SWConfigDataClientLib.LibManager libManager, DataSet501 ds, int LocationID, int DefaultProfileID, UpdateReport report)
        {
            m_LibManager = libManager;
            this.ds = ds;
            m_DefaultLocation = LocationID;
            m_DefaultProfileID = DefaultProfileID;
            // Captured once and used as Host for every port entry this instance creates, whether
            // from a gateway line or a link.
            m_machineName = System.Environment.MachineName;
            this.knownNumberHeads = new StringCollection();
            m_InternalNumbersEnum = libManager.GetInternalNumberEnum();
            m_userEnum = libManager.GetUserEnum();
            m_telUser = null;
            m_t38User = null;
            m_dataUser = null;
            m_report = report;
            
        }
        
        /// <summary>
        /// Rebuilds all trunk groups: validates GlobalConfig, removes groups, users and existing
        /// bundles, requires the access profile, imports gateway lines and then links, and commits
        /// with one Update. Gateway lines must be imported before links so that knownNumberHeads is
        /// complete when link routes are normalized.
        /// </summary>
        public void updatePortBundles()
        {
            try
            {
                // Starts each run with no heads, so a second call does not keep heads from the
                // first.
                this.knownNumberHeads.Clear();
                // Lets several gateway lines with the same head share one bundle. Example: two
                // lines with CountryCode "49", AreaCode "30" and SubscriberNum "1234" both get key
                // "49301234", so the second line adds its port entry to the bundle created for the
                // first.
                Dictionary<string, SWConfigDataClientLib.Proxies.PortBundle.PortBundleEntry> portBundleMap = new Dictionary<string, SWConfigDataClientLib.Proxies.PortBundle.PortBundleEntry>();
                
                // Exactly one GlobalConfig row is required, because its country code, area code,
                // number range and LCR flag apply to every line.
                if (this.ds.GlobalConfig.Rows.Count != 1)
                {
                    throw new SSystemException("Source database has none or more than one entries in GlobalConfig");
                }
                DataSet501.GlobalConfigRow globalConfig = (DataSet501.GlobalConfigRow)this.ds.GlobalConfig.Rows[0];

              
                // These removals take effect before the access profile and empty-bundle checks
                // below, so if either check throws, the groups and users are already gone.
                new Groups(m_LibManager, ds, m_report).removeAllGroups();
                new Users(m_LibManager, ds, m_DefaultLocation, 0, m_report).removeAllUsers(); // remove users, because some of them could be assigned ass special gateway user

                
                // Loads every access profile into the local collection, so the name lookups here
                // and in the link permission switch work without further queries.
                SWConfigDataClientLib.Proxies.AccessProfiles.AccessProfileEnum accessProfileEnum = m_LibManager.GetAccessProfileEnum();
                accessProfileEnum.ExecuteAllFilter(new OrderByList());

                // Import stops unless this localized profile name exists, because every
                // gateway-line bundle takes its ProfileID from it.
                if ( !accessProfileEnum.containsProfileByName(SResourceManager.Localize(SStringResources.IDS_ACCESS_PROFILE_ADA980B2_A38A_4556_A94D_04E866E21D09_NAME))) 
                {
                    throw new SSystemException("Cannont import PortBundles without correct AccessProfiles configuration.");
                }
                SWConfigDataClientLib.Proxies.AccessProfiles.AccessProfileEntry AllPublicProfile = accessProfileEnum.getAccessProfileEntryFromCollection(SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.IDS_ACCESS_PROFILE_ADA980B2_A38A_4556_A94D_04E866E21D09_NAME));

                // Loads every existing bundle, so the removal loop below empties the complete set.
                SWConfigDataClientLib.Proxies.PortBundle.PortBundleEnum bundleEnum = m_LibManager.GetPortBundleEnum();
                bundleEnum.ExecuteAllFilter(new OrderByList());
                // Removing index 0 repeatedly empties the collection without invalidating an
                // enumerator.
                while (bundleEnum.PrimaryCollection.Count > 0)
                {
                    bundleEnum.PrimaryCollection.RemoveAt(0);
                }

                // Commits the deletions. The count that follows confirms that none survived, and
                // the now-empty PrimaryCollection becomes the collection that new entries are
                // added to and that getUnusedName scans.
                bundleEnum.Update();
                if (bundleEnum.Count() > 0)
                {
                    throw new SSystemException("The destination database already contains one or more PortBundles");
                }

                // import config files
                ProviderProfileManager.importFiles();


                // Every port entry gets this machine's name as Host, so with several source
                // gateways the ISDN hosts have to be corrected by hand. strHost itself is not used
                // afterwards.
                if (this.ds.Gateways.Count > 1)
                {
                    String strHost = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                    m_report.AddMessage(ReportEntryType.Warning, "The host attribute of all ISDN trunks, must be configured after update manually.");
                }

                // Each gateway line yields exactly one port entry. The line either gets a new
                // bundle, or is appended to an existing one when its head key was seen before.
                foreach (DataSet501.GatewaysRow dsGateWayRow in this.ds.Gateways.Rows)
                {
                    foreach (DataSet501.GatewayLinesRow dsLineRow in dsGateWayRow.GetGatewayLinesRows())
                    {
                        // Plain enum cast; a stored value with no member still passes the numeric
                        // comparison used for the DDI/MSN choice.
                        SCl5LineType LineType = (SCl5LineType)dsLineRow.LineType;
                        // Set when this line merges into an earlier bundle; that bundle is then
                        // neither added to the collection again nor re-registered in the map.
                        bool bAppended = false;
                        // Stays empty when SubscriberNum is null, so such lines never merge and
                        // are never registered in portBundleMap.
                        String PortNumberKey = "";
                        SWConfigDataClientLib.Proxies.PortBundle.PortBundleEntry portBundleEntry = new SWConfigDataClientLib.Proxies.PortBundle.PortBundleEntry();
                        portBundleEntry.SetAccessPrefixNull();

                        // Name fallback order is H323Alias, then Description, then a localized
                        // default. addGateWayLineUsers uses the same order for its report text.
                        if (!dsGateWayRow.IsH323AliasNull())
                        {
                            portBundleEntry.Name = dsGateWayRow.H323Alias;
                        }
                        else if(!dsGateWayRow.IsDescriptionNull())
                        {
                            portBundleEntry.Name = dsGateWayRow.Description;
                        }
                        else
                        {
                            portBundleEntry.Name = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_14);
                        }
                        // The unique name is chosen before any merge. If the line later merges,
                        // this entry is replaced by the earlier bundle, and the port name then
                        // uses that bundle's name. Example: two lines from gateway "GW" with the
                        // same key. The second gets "GW(2)" here, but its port becomes "GWLine 2"
                        // when CAPIController is 2.
                        portBundleEntry.Name = getUnusedName(bundleEnum, portBundleEntry.Name);



                        // ISDNBri unless the line type is one of the two analog types, which
                        // become FXS. The provider profile list is then fetched for the chosen
                        // type.
                        portBundleEntry.PortBundleType = SWConfigDataClientLib.Proxies.PortBundle.PortBundleType.ISDNBri;
                        if (LineType == SCl5LineType.SCl5LineTypePSTNAnalogDirect
                                    || LineType == SCl5LineType.SCl5LineTypePSTNAnalogPBX)
                            portBundleEntry.PortBundleType = SWConfigDataClientLib.Proxies.PortBundle.PortBundleType.FXS;
                        // A profile lookup that throws does not stop the line. The catch reports
                        // an error, fills the provider and conversion fields with a localized
                        // placeholder, and enables custom settings.
                        try
                        {
                            SWConfigDataClientLib.Proxies.PortBundle.ProviderProfilePrimaryCollection providerProfiles = bundleEnum.GetProviderProfileByPortBundleType(portBundleEntry.PortBundleType);
                            // Line types 1 to 5 pick DDI when a non-empty SubscriberNum exists and
                            // MSN otherwise, with the Italy variants when the trimmed country code
                            // is "39". Example: LineType 3, SubscriberNum "1234", CountryCode "49"
                            // gives "ddi".
                            if (dsLineRow.LineType <= (int)SCl5LineType.SCl5LineTypePSTNviaPBX)
                            {
                                if (!dsLineRow.IsSubscriberNumNull() && dsLineRow.SubscriberNum.Length > 0)
                                {
                                    if (!globalConfig.CountryCode.Trim().Equals("39"))
                                    {
                                        portBundleEntry.setProviderProfile(providerProfiles.GetEntryFromLocalCollectionByProviderID("ddi"));
                                    
                                    }
                                    else
                                    {
                                        portBundleEntry.setProviderProfile(providerProfiles.GetEntryFromLocalCollectionByProviderID("ddiItaly"));
                                    
                                    }
                                }
                                else
                                {
                                    if (!globalConfig.CountryCode.Trim().Equals("39"))
                                    {
                                        portBundleEntry.setProviderProfile(providerProfiles.GetEntryFromLocalCollectionByProviderID("msn"));
                                    
                                    }
                                    else
                                    {
                                        portBundleEntry.setProviderProfile(providerProfiles.GetEntryFromLocalCollectionByProviderID("msnItaly"));
                                    }
                                }

                            }
                            // Analog types 7 and 9 and sub-PBX type 6 lie above 5, so this is the
                            // only profile assignment they get.
                            if (LineType == SCl5LineType.SCl5LineTypePSTNAnalogDirect
                                    || LineType == SCl5LineType.SCl5LineTypePSTNAnalogPBX)
                            {
                                portBundleEntry.setProviderProfile(providerProfiles.GetEntryFromLocalCollectionByProviderID("analogline"));
                            }

                            else if (LineType == SCl5LineType.SCl5LineTypeSubPBX)
                            {
                                portBundleEntry.setProviderProfile(providerProfiles.GetEntryFromLocalCollectionByProviderID("subPbx"));
                            }

                            // Only the two via-PBX types copy the source PublicAccessPrefix.
                            if (LineType == SCl5LineType.SCl5LineTypePSTNAnalogPBX
                                    || LineType == SCl5LineType.SCl5LineTypePSTNviaPBX)
                            {
                                portBundleEntry.MasterPBXPublicAccessPrefix = dsLineRow.PublicAccessPrefix;
                            }

                            // Reached only when every profile assignment above succeeded; the
                            // catch sets the flag to true instead.
                            portBundleEntry.CustomProviderSettingsEnabled = false;
                        }
                        catch (Exception e)
                        {
                             m_report.AddMessage(ReportEntryType.Error, String.Format("Profile settings not configured for TrunkGroup{0}. LineTpye: {1}", portBundleEntry.Name, LineType.ToString()));
                            ClassTrace.TraceError("Setting ProviderSetting failed for Gateway configuration.");
                            ClassTrace.TraceError(e.Message);
                            portBundleEntry.ProviderSettingsName = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                            portBundleEntry.ProviderID = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                            portBundleEntry.OutBoundCalledNumberConversion = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                            portBundleEntry.OutBoundCallingNumberConversion = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                            portBundleEntry.InBoundCalledNumberConversion = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                            portBundleEntry.InBoundCallingNumberConversion = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                            portBundleEntry.CustomProviderSettingsEnabled = true;
                        }
                        // LCR follows the global flag, and recording is off when RecEnabled is
                        // null. Together with LocationID and ProfileID, these settings go to the
                        // new entry only. A line that merges below leaves them, and the routed
                        // numbers added next, on the discarded entry.
                        portBundleEntry.EnableLCR = globalConfig.LCREnabled;
                        if (dsGateWayRow.IsRecEnabledNull())
                        {
                            portBundleEntry.EnableCallRecording = false;
                        }
                        else
                        {
                            portBundleEntry.EnableCallRecording = dsGateWayRow.RecEnabled;
                        }
                        portBundleEntry.LocationID = this.m_DefaultLocation;
                        portBundleEntry.ProfileID = AllPublicProfile.ProfileID;

                        // A sub-PBX line without outgoing ranges gets two routes at priority 500
                        // for every time of day: an empty filter with access granted, and a "+"
                        // filter with access denied. Both are added whatever UseForOutgoingCalls
                        // says.
                        if (LineType == SCl5LineType.SCl5LineTypeSubPBX
                            && dsLineRow.GetLineOutNumRangesRows().Length == 0)
                        {
                            SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry routedEntry = new SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry();

                            routedEntry.Description = "";
                            routedEntry.GrantAccess = true;
                            routedEntry.NoFurtherRetries = false;
                            routedEntry.NumberFilter = "";
                            routedEntry.Prefix = "";
                            routedEntry.Priority = 500;
                            routedEntry.Retries = 0;
                            routedEntry.Enabled = true;

                            addEveryDayTimeSlices(routedEntry.TimeSliceEntryCollection);

                            portBundleEntry.RoutedNumberEntryCollection.Add(routedEntry);

                            routedEntry = new SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry();

                            routedEntry.Description = "";
                            routedEntry.GrantAccess = false;
                            routedEntry.NoFurtherRetries = false;
                            routedEntry.NumberFilter = "+";
                            routedEntry.Prefix = "";
                            routedEntry.Priority = 500;
                            routedEntry.Retries = 0;
                            routedEntry.Enabled = true;

                            addEveryDayTimeSlices(routedEntry.TimeSliceEntryCollection);
                            portBundleEntry.RoutedNumberEntryCollection.Add(routedEntry);

                        }
                        else
                        if (dsLineRow.GetLineOutNumRangesRows().Length == 0)
                        {
                            // Any other line without ranges gets a single "+" route with one
                            // retry. The prefix is "*" when LCR is on, and the route is kept only
                            // if the line is used for outgoing calls.
                            SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry routedEntry = new SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry();

                            routedEntry.Description = "";
                            routedEntry.GrantAccess = true;
                            routedEntry.NoFurtherRetries = false;
                            routedEntry.NumberFilter = "+";
                            if (globalConfig.LCREnabled)
                                routedEntry.Prefix = "*";
                            else
                                routedEntry.Prefix = "";
                            routedEntry.Priority = 500;
                            routedEntry.Retries = 1;
                            routedEntry.Enabled = true;

                            addEveryDayTimeSlices(routedEntry.TimeSliceEntryCollection);

                            if (dsLineRow.UseForOutgoingCalls) portBundleEntry.RoutedNumberEntryCollection.Add(routedEntry);
                        }
                        else
                        {
                            // add use for outging call
                            foreach (DataSet501.LineOutNumRangesRow dsLineOutRow in dsLineRow.GetLineOutNumRangesRows())
                            {
                                // Each range expands into one route per number. A RangeStart or
                                // RangeEnd that is empty, non-numeric or beyond ulong makes Parse
                                // throw. The range is then reported and skipped, and routes
                                // already added from it stay.
                                try
                                {
                                    ulong ulStart = UInt64.Parse(dsLineOutRow.RangeStart);
                                    ulong ulEnd = UInt64.Parse(dsLineOutRow.RangeEnd);
                                    ulong ulCurrentNumber;

                                    for (ulCurrentNumber = ulStart; ulCurrentNumber <= ulEnd; ulCurrentNumber++)
                                    {
                                        SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry routedEntry = new SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry();

                                        routedEntry.Description = "";
                                        routedEntry.GrantAccess = true;
                                        routedEntry.NoFurtherRetries = false;
                                        // Pads to RangeEnd's length. Example: RangeStart "0100",
                                        // RangeEnd "0103" gives four routes with filters "0100",
                                        // "0101", "0102" and "0103", so leading zeros survive the
                                        // numeric loop.
                                        routedEntry.NumberFilter = ulCurrentNumber.ToString("D" + dsLineOutRow.RangeEnd.Length);
                                        // Sub-PBX routes never get the "*" LCR prefix, even when
                                        // LCR is on globally.
                                        if (globalConfig.LCREnabled && LineType != SCl5LineType.SCl5LineTypeSubPBX)
                                        {
                                            routedEntry.Prefix = "*";
                                        }
                                        else
                                        {
                                            routedEntry.Prefix = "";
                                        }
                                        routedEntry.Priority = 500;
                                        routedEntry.Retries = 0;
                                        routedEntry.Enabled = true;

                                        addEveryDayTimeSlices(routedEntry.TimeSliceEntryCollection);

                                        // Sub-PBX lines keep their range routes even when
                                        // UseForOutgoingCalls is false; other lines keep them only
                                        // when it is true.
                                        if (dsLineRow.UseForOutgoingCalls || LineType == SCl5LineType.SCl5LineTypeSubPBX)
                                        {
                                            
                                            portBundleEntry.RoutedNumberEntryCollection.Add(routedEntry);
                                        }
                                            
                                    }
                                }
                                catch (Exception e)
                                {
                                    m_report.AddMessage(ReportEntryType.Error, String.Format("Routing entry from range {0}-{1} cano be created.", dsLineOutRow.RangeStart, dsLineOutRow.RangeEnd));
                                    ClassTrace.TraceError("updatePortBundles", "Routing entry from range {0}-{1} cano be created. {2}", dsLineOutRow.RangeStart, dsLineOutRow.RangeEnd, e.Message);
                                    ClassTrace.TraceException(e, true);
                                }
                            }

                        }

                        // Each gateway port enables all three codecs, and NumberOfChannels becomes
                        // the limit for total, incoming and outgoing calls.
                        SWConfigDataClientLib.Proxies.PortBundle.PortEntry portEntry = new SWConfigDataClientLib.Proxies.PortBundle.PortEntry();

                        // The port name is the bundle name with "Line " appended directly, with no
                        // separator, followed by the CAPI controller number. This runs after any
                        // merge, so it uses the earlier bundle's name.
                        portEntry.Name = portBundleEntry.Name + "Line " + dsLineRow.CAPIController;
                        portEntry.CodecG711 = true;
                        portEntry.CodecG729 = true;
                        portEntry.CodecT38 = true;
                        portEntry.Description = "";
                        portEntry.Enabled = dsGateWayRow.Enabled;
                        ClassTrace.TraceInfo("ISDN Port: Enabled" + portEntry.Enabled);
                        portEntry.CallingPartyNumberSignaling = SWConfigDataClientLib.Proxies.PortBundle.SCallingPartyNumberSignalingTemplate.PublicNumber;
                        portEntry.MaxOutgoingCalls = (int)dsLineRow.NumberOfChannels;
                        portEntry.MaxIncommingCalls = (int)dsLineRow.NumberOfChannels;
                        portEntry.MaxCalls = (int)dsLineRow.NumberOfChannels;
                        portEntry.CAPIController = (int)dsLineRow.CAPIController;
                        portEntry.Host = m_machineName;
                        SWConfigDataClientLib.Proxies.PortBundle.PortNumberRangeEntry rangeEntry = null;

                        // A subscriber number becomes a Head range whose tail bounds come from
                        // GlobalConfig. The same string is used as the merge key and recorded as a
                        // known head.
                        if (!dsLineRow.IsSubscriberNumNull())
                        {
                            rangeEntry = new SWConfigDataClientLib.Proxies.PortBundle.PortNumberRangeEntry();
                            rangeEntry.CountryCode = globalConfig.CountryCode;
                            rangeEntry.AreaCode = globalConfig.AreaCode;
                            rangeEntry.HeadNumber = dsLineRow.SubscriberNum;
                            rangeEntry.NumberType = SWConfigDataClientLib.Proxies.PortBundle.PortNumberRangeType.Head;
                            rangeEntry.TailNumberEnd = globalConfig.NumberRangeEnd;
                            rangeEntry.TailNumberStart = globalConfig.NumberRangeStart;
                            rangeEntry.Realm = "";

                            portEntry.PortNumberRangeEntryCollection.Add(rangeEntry);

                            PortNumberKey = rangeEntry.CountryCode + rangeEntry.AreaCode + rangeEntry.HeadNumber;

                            // On a match, portBundleEntry switches to the bundle already in the
                            // collection. Everything added after this point, namely the MSN
                            // ranges' port, the number replacements and the port itself, goes to
                            // that bundle.
                            if (portBundleMap.ContainsKey(PortNumberKey))
                            {
                                bAppended = true;
                                portBundleEntry = portBundleMap[PortNumberKey];
                            }

                            // add head number to knownNumberheads
                            if (!this.knownNumberHeads.Contains(rangeEntry.CountryCode + rangeEntry.AreaCode + rangeEntry.HeadNumber))
                            {
                                this.knownNumberHeads.Add(rangeEntry.CountryCode + rangeEntry.AreaCode + rangeEntry.HeadNumber);
                            }
                        }

                        // Create MSN List
                        DataSet501.LineMSNsRow[] msnRows = dsLineRow.GetLineMSNsRows();

                        // Consecutive MSNs collapse into ranges. Example with no SubscriberNum and
                        // MSNs "100", "101", "102", "200": "100" becomes a Head; "101" turns it
                        // into TailStart "100" and TailEnd "101" with an empty Head; "102" extends
                        // TailEnd; "200" opens a new Head. Result: two range entries on the port.
                        foreach (DataSet501.LineMSNsRow msnRow in msnRows)
                        {
                            if (rangeEntry == null)
                            {
                                rangeEntry = new SWConfigDataClientLib.Proxies.PortBundle.PortNumberRangeEntry();
                                rangeEntry.CountryCode = globalConfig.CountryCode;
                                rangeEntry.AreaCode = globalConfig.AreaCode;
                                rangeEntry.HeadNumber = msnRow.MSN;
                                rangeEntry.NumberType = SWConfigDataClientLib.Proxies.PortBundle.PortNumberRangeType.Head;
                                rangeEntry.TailNumberEnd = "";
                                rangeEntry.TailNumberStart = "";
                                rangeEntry.Realm = "";

                                portEntry.PortNumberRangeEntryCollection.Add(rangeEntry);
                            }
                            else
                            {
                                // When a SubscriberNum range carries a non-empty tail start from
                                // GlobalConfig, neither this branch nor the next one matches, so
                                // the line's MSNs add nothing.
                                if (rangeEntry.HeadNumber.Length > 0
                                    && rangeEntry.TailNumberStart.Length == 0)
                                {
                                    // The comparison uses the trimmed MSN, but the stored values
                                    // below are the untrimmed msnRow.MSN.
                                    if (isNextMSM(rangeEntry.HeadNumber, msnRow.MSN.Trim()))
                                    {
                                        // set TailStart to hearderNumber
                                        rangeEntry.TailNumberStart = rangeEntry.HeadNumber;
                                        // Turning a single head into a range: the old head becomes
                                        // the tail start, and the empty HeadNumber marks the entry
                                        // as a tail range for the next MSN.
                                        rangeEntry.TailNumberEnd = msnRow.MSN;
                                        rangeEntry.HeadNumber = "";
                                    }
                                    else
                                    {
                                        // add new rangeEntry
                                        rangeEntry = new SWConfigDataClientLib.Proxies.PortBundle.PortNumberRangeEntry();
                                        rangeEntry.CountryCode = globalConfig.CountryCode;
                                        rangeEntry.AreaCode = globalConfig.AreaCode;
                                        rangeEntry.HeadNumber = msnRow.MSN;
                                        rangeEntry.NumberType = SWConfigDataClientLib.Proxies.PortBundle.PortNumberRangeType.Head;
                                        rangeEntry.TailNumberEnd = "";
                                        rangeEntry.TailNumberStart = "";
                                        rangeEntry.Realm = "";
                                        portEntry.PortNumberRangeEntryCollection.Add(rangeEntry);

                                    }
                                }
                                else if (rangeEntry.HeadNumber.Length == 0
                                        && rangeEntry.TailNumberEnd.Length > 0)
                                {
                                    // Extends an open tail range only by exactly one. Any gap
                                    // starts a fresh Head entry, which the next MSN may in turn
                                    // extend.
                                    if (isNextMSM(rangeEntry.TailNumberEnd, msnRow.MSN.Trim()))
                                    {
                                        rangeEntry.TailNumberEnd = msnRow.MSN;

                                    }
                                    else
                                    {
                                        // add new rangeEntry
                                        rangeEntry = new SWConfigDataClientLib.Proxies.PortBundle.PortNumberRangeEntry();
                                        rangeEntry.CountryCode = globalConfig.CountryCode;
                                        rangeEntry.AreaCode = globalConfig.AreaCode;
                                        rangeEntry.HeadNumber = msnRow.MSN;
                                        rangeEntry.NumberType = SWConfigDataClientLib.Proxies.PortBundle.PortNumberRangeType.Head;
                                        rangeEntry.TailNumberEnd = "";
                                        rangeEntry.TailNumberStart = "";
                                        rangeEntry.Realm = "";
                                        portEntry.PortNumberRangeEntryCollection.Add(rangeEntry);

                                    }
                                }


                            }
                        }


                        // Add NumberSubstitution
                        foreach (DataSet501.LineOutNumReplsRow outRepl in dsLineRow.GetLineOutNumReplsRows())
                        {
                            // Pairs whose number equals their replacement are skipped. Each other
                            // pair adds two entries: a calling-party prefix rule from Number to
                            // Replacement, and a called-party complete rule back. Example: Number
                            // "10" and Replacement "555" give calling prefix "10"→"555" and called
                            // complete "555"→"10".
                            if (!outRepl.Number.Equals(outRepl.Replacement))
                            {
                                SWConfigDataClientLib.Proxies.PortBundle.PortBundleLineOutNumReplEntry numRepl = new SWConfigDataClientLib.Proxies.PortBundle.PortBundleLineOutNumReplEntry();
                                numRepl.Number = outRepl.Number;
                                numRepl.Replacement = outRepl.Replacement;
                                numRepl.PartyType = SWConfigDataClientLib.Proxies.PortBundle.PartyType.Calling;
                                numRepl.ReplacementType = SWConfigDataClientLib.Proxies.PortBundle.ReplacementType.Prefix;
                                portBundleEntry.PortBundleLineOutNumReplEntryCollection.Add(numRepl);

                                numRepl = new SWConfigDataClientLib.Proxies.PortBundle.PortBundleLineOutNumReplEntry();
                                numRepl.Number = outRepl.Replacement;
                                numRepl.Replacement = outRepl.Number;
                                numRepl.PartyType = SWConfigDataClientLib.Proxies.PortBundle.PartyType.Called;
                                numRepl.ReplacementType = SWConfigDataClientLib.Proxies.PortBundle.ReplacementType.Complete;
                                portBundleEntry.PortBundleLineOutNumReplEntryCollection.Add(numRepl);

                            }
                        }

                        // Adds to the bundle chosen above, which after a merge is the earlier
                        // line's bundle.
                        portBundleEntry.PortEntryCollection.Add(portEntry);


                        // New bundles are added once. A bundle is registered under its key only
                        // when the line had a SubscriberNum.
                        if (!bAppended)
                        {
                            bundleEnum.PrimaryCollection.Add(portBundleEntry);
                            if (PortNumberKey.Length > 0)
                                portBundleMap.Add(PortNumberKey, portBundleEntry);
                        }
                       }
                    
                }

                // Each link row becomes its own bundle; links never merge and are not checked
                // against portBundleMap.
                foreach (DataSet501.LinksRow dsLinksRow in ds.Links.Rows)
                {
                    SWConfigDataClientLib.Proxies.PortBundle.PortBundleEntry portBundleEntry = new SWConfigDataClientLib.Proxies.PortBundle.PortBundleEntry();
                    portBundleEntry.Name = dsLinksRow.Name; ;
                    portBundleEntry.LocationID = m_DefaultLocation;
                    portBundleEntry.SetAccessPrefixNull();
                    portBundleEntry.ProviderID = "";
                    // "Not" is a starting value. It is replaced in the custom branch, or by the
                    // localized fallback, and then has the localized suffix appended when profiles
                    // exist.
                    portBundleEntry.ProviderSettingsName = "Not";
                    portBundleEntry.CustomProviderSettingsEnabled = false;
                    portBundleEntry.Name = getUnusedName(bundleEnum, portBundleEntry.Name);

                    // Only the four listed link types set PortBundleType. Any other LinkType keeps
                    // whatever the new entry held, and that value then selects the provider
                    // profiles.
                    switch (dsLinksRow.LinkType) {
                        case ((int)SWConfigDataClientLib.WSLinks.SLinkType.SH323UP):
                        {
                            portBundleEntry.PortBundleType = SWConfigDataClientLib.Proxies.PortBundle.PortBundleType.H323;
                        }
                        break;
                        
                        case ((int)SWConfigDataClientLib.WSLinks.SLinkType.SH323DOWN):
                        {
                            portBundleEntry.PortBundleType = SWConfigDataClientLib.Proxies.PortBundle.PortBundleType.H323;
                        }
                        break;
                        case ((int)SWConfigDataClientLib.WSLinks.SLinkType.SSIPUP):
                        {
                            portBundleEntry.PortBundleType = SWConfigDataClientLib.Proxies.PortBundle.PortBundleType.SIP;
                        }
                        break;

                        case ((int)SWConfigDataClientLib.WSLinks.SLinkType.SEXTERNALSIPUP):
                        {
                             portBundleEntry.PortBundleType = SWConfigDataClientLib.Proxies.PortBundle.PortBundleType.ExternalSIP;
                             break;
                        }

                        
                    }


                    // Decision order when profiles exist. A SIP link without an ID is skipped. A
                    // SIP link whose ID is unknown and not "custom" in any letter case is skipped.
                    // A known ID other than exactly "custom" uses its own profile. An ID of
                    // exactly "custom", or any ExternalSIP link, takes the custom path. Everything
                    // else uses the first profile of the type.
                    SWConfigDataClientLib.Proxies.PortBundle.ProviderProfilePrimaryCollection providerProfiles = bundleEnum.GetProviderProfileByPortBundleType(portBundleEntry.PortBundleType);
                    if (providerProfiles.Count > 0)
                    {
                        // The continue drops the whole link, so no bundle, port or route is
                        // created for it.
                        if (dsLinksRow.IsSIPProviderIDNull() && portBundleEntry.PortBundleType == SWConfigDataClientLib.Proxies.PortBundle.PortBundleType.SIP)
                        {
                            m_report.AddMessage(ReportEntryType.Warning, String.Format("Link {0} has not been imported because of missing ProviderID.", dsLinksRow.Name));
                            continue;
                        }
                        else if (!dsLinksRow.IsSIPProviderIDNull() && !providerProfiles.ContainsEntryInLocalCollectionByProviderID(dsLinksRow.SIPProviderID) && portBundleEntry.PortBundleType == SWConfigDataClientLib.Proxies.PortBundle.PortBundleType.SIP && !dsLinksRow.SIPProviderID.ToLower().Equals("custom"))
                        {
                            // Example of the case handling: a SIP link with ID "Custom" that is
                            // not in the collection passes the lower-case check here. It fails the
                            // exact "custom" tests that follow, so it falls through to the first
                            // profile of the type.
                            m_report.AddMessage(ReportEntryType.Warning, String.Format("Link {0} has not been imported because of unknown ProviderID {1}.", dsLinksRow.Name, dsLinksRow.SIPProviderID));
                            continue;
                        }
                        else if (!dsLinksRow.IsSIPProviderIDNull() && providerProfiles.ContainsEntryInLocalCollectionByProviderID(dsLinksRow.SIPProviderID) && !dsLinksRow.SIPProviderID.Equals("custom"))
                        {
                            // An ID that is present in the collection selects its own profile,
                            // whatever the link type.
                            portBundleEntry.setProviderProfile(providerProfiles.GetEntryFromLocalCollectionByProviderID(dsLinksRow.SIPProviderID));
                        }
                        else if ((!dsLinksRow.IsSIPProviderIDNull() && dsLinksRow.SIPProviderID.Equals("custom")) || portBundleEntry.PortBundleType == SWConfigDataClientLib.Proxies.PortBundle.PortBundleType.ExternalSIP)
                        {
                            // A profile with ID "custom" is preferred. If none exists, the code
                            // falls back to this type's profiles, which the enclosing Count check
                            // guarantees hold at least one, so index 0 exists.
                            providerProfiles = bundleEnum.GetProviderProfileByProviderID("custom");
                            if (providerProfiles.Count == 0)
                            {
                                providerProfiles = bundleEnum.GetProviderProfileByPortBundleType(portBundleEntry.PortBundleType);
                            }

                            portBundleEntry.setProviderProfile(providerProfiles[0]);

                            // Marks the settings as custom, then copies each SIP field from the
                            // link only when it is non-null; otherwise the entry keeps its values.
                            portBundleEntry.ProviderSettingsName = "Custom";
                            if (!dsLinksRow.IsSIPRealmNull())
                            {
                                portBundleEntry.SIPRealm = dsLinksRow.SIPRealm;
                            }
                            if (!dsLinksRow.IsSIPProxyPortNull())
                            {
                                portBundleEntry.SIPProxyPort = dsLinksRow.SIPProxyPort;
                            }
                            if (!dsLinksRow.IsSIPProxyNameNull())
                            {
                                portBundleEntry.SIPProxyName = dsLinksRow.SIPProxyName;

                            }
                            // STUN and registrar are switched on only by a server name. Their
                            // ports are copied independently, so a port without a name leaves the
                            // feature off.
                            if (!dsLinksRow.IsSIPSTUNServerNameNull())
                            {
                                portBundleEntry.SIPSTUNServerName = dsLinksRow.SIPSTUNServerName;
                                portBundleEntry.SIPSTUNEnable = true;
                            }
                            if (!dsLinksRow.IsSIPSTUNServerPortNull())
                            {
                                portBundleEntry.SIPSTUNServerPort = dsLinksRow.SIPSTUNServerPort;
                            }
                            if (!dsLinksRow.IsSIPRegistrarNameNull())
                            {
                                portBundleEntry.SIPRegistrarEnable = true;
                                portBundleEntry.SIPRegistrarName = dsLinksRow.SIPRegistrarName;
                            }
                            if (!dsLinksRow.IsSIPRegistrarPortNull())
                            {
                                portBundleEntry.SIPRegistrarPort = dsLinksRow.SIPRegistrarPort;
                            }
                            

                        }
                        else
                        {
                            portBundleEntry.setProviderProfile(providerProfiles[0]);
                        }
                        // Every link with profiles ends with a space and a localized suffix
                        // appended to the settings name, with custom settings enabled. Example:
                        // the custom path yields "Custom " followed by that suffix.
                        portBundleEntry.ProviderSettingsName = portBundleEntry.ProviderSettingsName + " " + SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_28);
                        portBundleEntry.CustomProviderSettingsEnabled = true;
                    }
                    else
                    {
                        // With no profile for the type, the link is still imported, but the
                        // provider and conversion fields hold the localized placeholder and custom
                        // settings are enabled.
                        m_report.AddMessage(ReportEntryType.Error, String.Format("Profile settings not configured for TrunkGroup{0}.", portBundleEntry.Name));
                        Trace.WriteLine("Setting ProviderSetting failed for " + portBundleEntry.PortBundleType.ToString() + " configuration.");
                        Trace.WriteLine("No ProviderProfile");
                        portBundleEntry.ProviderSettingsName = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                        portBundleEntry.ProviderID = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                        portBundleEntry.OutBoundCalledNumberConversion = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                        portBundleEntry.OutBoundCallingNumberConversion = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                        portBundleEntry.InBoundCalledNumberConversion = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                        portBundleEntry.InBoundCallingNumberConversion = SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_27);
                        portBundleEntry.CustomProviderSettingsEnabled = true;
                    }

                    // The stored incoming permission is cast through uint to CallPermission. Each
                    // case fetches the ProfileID of a profile by its localized name. Restricted
                    // reuses the resource of the None case, and values with no case leave
                    // ProfileID untouched.
                    SWConfigDataClientLib.Proxies.AccessProfiles.CallPermission permission = (SWConfigDataClientLib.Proxies.AccessProfiles.CallPermission)(uint)dsLinksRow.IncomingCallPermission;
                    switch (permission)
                    {
                        case SWConfigDataClientLib.Proxies.AccessProfiles.CallPermission.Part:
                            portBundleEntry.ProfileID = accessProfileEnum.getAccessProfileEntryFromCollection(SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.IDS_ACCESS_PROFILE_2A71F311_4DF0_4c96_9812_E62844F848E2_NAME)).ProfileID;
                            break;
                        case SWConfigDataClientLib.Proxies.AccessProfiles.CallPermission.None:
                            portBundleEntry.ProfileID = accessProfileEnum.getAccessProfileEntryFromCollection(SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.IDS_ACCESS_PROFILE_DB35DCF2_F13A_481d_8627_AE190598B7D0_NAME)).ProfileID;
                            break;
                        case SWConfigDataClientLib.Proxies.AccessProfiles.CallPermission.All:
                            portBundleEntry.ProfileID = accessProfileEnum.getAccessProfileEntryFromCollection(SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.IDS_ACCESS_PROFILE_ADA980B2_A38A_4556_A94D_04E866E21D09_NAME)).ProfileID;
                            break;
                        case SWConfigDataClientLib.Proxies.AccessProfiles.CallPermission.AllInternal:
                            portBundleEntry.ProfileID = accessProfileEnum.getAccessProfileEntryFromCollection(SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.IDS_ACCESS_PROFILE_43DBA8C0_DA14_44b3_9CE8_799288924D2A_NAME)).ProfileID;
                            break;
                        case SWConfigDataClientLib.Proxies.AccessProfiles.CallPermission.National:
                             portBundleEntry.ProfileID = accessProfileEnum.getAccessProfileEntryFromCollection(SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.IDS_ACCESS_PROFILE_0B128F1C_A3E6_4f28_BFBD_83AFA463C316_NAME)).ProfileID;
                             break;
                        case SWConfigDataClientLib.Proxies.AccessProfiles.CallPermission.Restricted:
                             // not existing in new profile
                             portBundleEntry.ProfileID = accessProfileEnum.getAccessProfileEntryFromCollection(SWConfigDataSharedLib.Globalization.SResourceManager.Localize(SWConfigDataSharedLib.Globalization.SStringResources.IDS_ACCESS_PROFILE_DB35DCF2_F13A_481d_8627_AE190598B7D0_NAME)).ProfileID;
                             break;
                        

                    }

                    // Links never use LCR, regardless of the global flag.
                    portBundleEntry.EnableLCR = false;

                    SWConfigDataClientLib.Proxies.PortBundle.PortEntry portEntry = new SWConfigDataClientLib.Proxies.PortBundle.PortEntry();
                    portEntry.Name = portBundleEntry.Name;
                    portEntry.Host = m_machineName;
                    // This signaling value is set again after the SIP fields from the same flag,
                    // and that later assignment is the one that remains.
                    if (dsLinksRow.SIPSuppressNumOutgoing)
                    {
                        portEntry.CallingPartyNumberSignaling = SWConfigDataClientLib.Proxies.PortBundle.SCallingPartyNumberSignalingTemplate.PublicNumber;
                    }
                    else
                    {
                        portEntry.CallingPartyNumberSignaling = SWConfigDataClientLib.Proxies.PortBundle.SCallingPartyNumberSignalingTemplate.Public;
                    }
                    // MaxConnections becomes the limit for total, incoming and outgoing calls
                    // alike.
                    portEntry.MaxCalls = (int)dsLinksRow.MaxConnections;
                    portEntry.MaxIncommingCalls = (int)dsLinksRow.MaxConnections;
                    portEntry.MaxOutgoingCalls = (int)dsLinksRow.MaxConnections;
                    // Enabled, the three codecs and MaxConnections come straight from the link
                    // row. Gateway ports instead force every codec on.
                    portEntry.Enabled = (bool)dsLinksRow.Enabled;
                    portEntry.CodecG711 = dsLinksRow.CodecG711;
                    portEntry.CodecG729 = dsLinksRow.CodecG729;
                    portEntry.CodecT38 = dsLinksRow.CodecT38;

                    // Only H323 bundles get LinkType, via a direct numeric cast, and RemoteServer.
                    // SIP-type ports get neither.
                    if (portBundleEntry.PortBundleType == SWConfigDataClientLib.Proxies.PortBundle.PortBundleType.H323)
                    {
                        portEntry.LinkType = (SWConfigDataClientLib.Proxies.PortBundle.SLinkType)dsLinksRow.LinkType;

                        if (dsLinksRow.IsRemoteServerNull())
                        {
                            portEntry.setRemoteServerNull();
                        }
                        else
                        {
                            portEntry.RemoteServer = dsLinksRow.RemoteServer;
                        }

                    }

                    if (dsLinksRow.IsDescriptionNull())
                    {
                        portEntry.SetDescriptionNull();
                    }
                    else
                    {
                        portEntry.Description = dsLinksRow.Description;
                    }

                    // Add SIP specific settings to port
                    if (dsLinksRow.IsSIPPasswordNull())
                    {
                        portEntry.setSIPPasswordNull();
                    }
                    else
                    {
                        // The source keeps the password as hex-encoded ciphertext; SCrypt turns it
                        // back into plain text for SIPPasswordDecrypted.
                        portEntry.SIPPasswordDecrypted = SWConfigDataSharedLib.Security.SCrypt.DecryptFromHex(dsLinksRow.SIPPassword);
                    }
                    // Replaces any ProviderID placed by setProviderProfile or the placeholder
                    // branch with the link's own ID, or with an empty string when it is null.
                    if (dsLinksRow.IsSIPProviderIDNull())
                    {
                        portBundleEntry.ProviderID = "";
                    }
                    else
                    {
                        portBundleEntry.ProviderID = dsLinksRow.SIPProviderID;
                    }
                    if (dsLinksRow.IsSIPUserIDNull())
                    {
                        portEntry.setSIPUserIDNull();
                    }
                    else
                    {
                        portEntry.SIPUserID = dsLinksRow.SIPUserID;
                    }
                    if (dsLinksRow.IsSIPUserNameNull())
                    {
                        portEntry.setSIPUserNameNull();
                    }
                    else
                    {
                        portEntry.SIPUserName = dsLinksRow.SIPUserName;
                    }
                    // Final signaling: None when outgoing number suppression is set, otherwise
                    // PublicNumber.
                    if (dsLinksRow.SIPSuppressNumOutgoing)
                    {
                        portEntry.CallingPartyNumberSignaling = SWConfigDataClientLib.Proxies.PortBundle.SCallingPartyNumberSignalingTemplate.None;
                    }
                    else
                    {
                        portEntry.CallingPartyNumberSignaling = SWConfigDataClientLib.Proxies.PortBundle.SCallingPartyNumberSignalingTemplate.PublicNumber;
                    }


                    // Each number definition on a link of one of the four known types becomes a
                    // priority-750 route for every time of day, with no prefix. The four blocks
                    // differ only in the type test. Filters pass through checkRoutedNumberFilter,
                    // which sees every gateway head because gateways were imported first.
                    foreach (DataSet501.LinkNumberDefsRow dsLinkNumberDefsRow in dsLinksRow.GetLinkNumberDefsRows())
                    {

                        if (dsLinksRow.LinkType == (byte)SWConfigDataClientLib.WSLinks.SLinkType.SH323UP)
                        {
                            SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry routedEntry = new SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry();
                            routedEntry.Description = portEntry.Name;
                            routedEntry.GrantAccess = true;
                            routedEntry.Priority = 750;
                            routedEntry.Retries = 0;
                            routedEntry.NoFurtherRetries = false;
                            routedEntry.Prefix = "";
                            routedEntry.Enabled = true;
                            routedEntry.NumberFilter = checkRoutedNumberFilter(dsLinkNumberDefsRow.Number, portBundleEntry.Name);
                            addEveryDayTimeSlices(routedEntry.TimeSliceEntryCollection);

                            portBundleEntry.RoutedNumberEntryCollection.Add(routedEntry);
                        }

                        if (dsLinksRow.LinkType == (byte)SWConfigDataClientLib.WSLinks.SLinkType.SH323DOWN)
                        {
                            SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry routedEntry = new SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry();
                            routedEntry.Description = portEntry.Name;
                            routedEntry.GrantAccess = true;
                            routedEntry.Priority = 750;
                            routedEntry.Retries = 0;
                            routedEntry.NoFurtherRetries = false;
                            routedEntry.Prefix = "";
                            routedEntry.Enabled = true;
                            routedEntry.NumberFilter =  checkRoutedNumberFilter(dsLinkNumberDefsRow.Number, portBundleEntry.Name);
                            addEveryDayTimeSlices(routedEntry.TimeSliceEntryCollection);

                            portBundleEntry.RoutedNumberEntryCollection.Add(routedEntry);
                        }

                        if (dsLinksRow.LinkType == (byte)SWConfigDataClientLib.WSLinks.SLinkType.SSIPUP)
                        {
                            SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry routedEntry = new SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry();
                            routedEntry.Description = portEntry.Name;
                            routedEntry.GrantAccess = true;
                            routedEntry.Priority = 750;
                            routedEntry.Retries = 0;
                            routedEntry.NoFurtherRetries = false;
                            routedEntry.Prefix = "";
                            routedEntry.Enabled = true;
                            routedEntry.NumberFilter = checkRoutedNumberFilter(dsLinkNumberDefsRow.Number, portBundleEntry.Name);
                            addEveryDayTimeSlices(routedEntry.TimeSliceEntryCollection);

                            portBundleEntry.RoutedNumberEntryCollection.Add(routedEntry);
                        }

                        if (dsLinksRow.LinkType == (byte)SWConfigDataClientLib.WSLinks.SLinkType.SEXTERNALSIPUP)
                        {
                            SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry routedEntry = new SWConfigDataClientLib.Proxies.PortBundle.RoutedNumberEntry();
                            routedEntry.Description = portEntry.Name;
                            routedEntry.GrantAccess = true;
                            routedEntry.Priority = 750;
                            routedEntry.Retries = 0;
                            routedEntry.NoFurtherRetries = false;
                            routedEntry.Prefix = "";
                            routedEntry.Enabled = true;
                            routedEntry.NumberFilter = checkRoutedNumberFilter(dsLinkNumberDefsRow.Number, portBundleEntry.Name);
                            addEveryDayTimeSlices(routedEntry.TimeSliceEntryCollection);

                            portBundleEntry.RoutedNumberEntryCollection.Add(routedEntry);
                        }


                    }

                    // Add Trunk to Link
                    portBundleEntry.PortEntryCollection.Add(portEntry);
                    // Recording is always on for link bundles, unlike gateway bundles, which
                    // follow RecEnabled.
                    portBundleEntry.EnableCallRecording = true;
                    bundleEnum.PrimaryCollection.Add(portBundleEntry);
                }

                // One Update stores every gateway and link bundle. A failure reaches the catch
                // blocks and aborts the whole import after the earlier deletions.
                bundleEnum.Update();

                // Reports every entry now in the collection, which is exactly the bundles created
                // in this run, because the collection was emptied at the start.
                foreach (SWConfigDataClientLib.Proxies.PortBundle.PortBundleEntry portBundleEntry in bundleEnum.PrimaryCollection)
                {
                    m_report.AddMessage(ReportEntryType.Info, "TrunkGroup of type " + portBundleEntry.PortBundleType.ToString() + " added: " + portBundleEntry.Name);
                }

            }
            catch (SBaseException err)
            {
                // Summary only by default; the full exception is traced only when info tracing is
                // on. The bare throw keeps the original stack trace.
                ClassTrace.TraceError("updatePortBundles", err.MessageSummary);
                if (ClassTrace.TraceSwitch.TraceInfo) ClassTrace.TraceException(err);
                throw;
            }
            catch (Exception err)
            {
                ClassTrace.TraceError("updatePortBundles", err.Message);
                if (ClassTrace.TraceSwitch.TraceInfo) ClassTrace.TraceException(err);
                throw;
            }
        }

        /// <summary>
        /// Second pass: runs addGateWayLineUsers for every line of every gateway. It needs
        /// knownNumberHeads from a prior updatePortBundles on this instance; without it, internal
        /// numbers are created with no public numbers.
        /// </summary>
        public void updateNumberRepls()
        {
            try
            {

                // Same single-row GlobalConfig rule as the bundle import; the row is handed on to
                // each line.
                if (this.ds.GlobalConfig.Rows.Count != 1)
                {
                    throw new SSystemException("Source database has none or more than one entries in GlobalConfig");
                }
                DataSet501.GlobalConfigRow globalConfig = (DataSet501.GlobalConfigRow)this.ds.GlobalConfig.Rows[0];

                foreach (DataSet501.GatewaysRow dsGateWayRow in this.ds.Gateways.Rows)
                {
                    foreach (DataSet501.GatewayLinesRow dsLineRow in dsGateWayRow.GetGatewayLinesRows())
                    {
                        
                        addGateWayLineUsers(dsLineRow, globalConfig);
                       
                    }
                }
            }
            catch (SBaseException err)
            {
                ClassTrace.TraceError("updateNumberRepls", err.MessageSummary);
                if (ClassTrace.TraceSwitch.TraceInfo) ClassTrace.TraceException(err);
                throw;
            }
            catch (Exception err)
            {
                ClassTrace.TraceError("updateNumberRepls", err.Message);
                if (ClassTrace.TraceSwitch.TraceInfo) ClassTrace.TraceException(err);
                throw;
            }
        }
        

        /// <summary>
        /// For each outgoing replacement of a line, the number is first checked against internal
        /// numbers, and a single match means the row is skipped with a warning. Otherwise a special
        /// user is chosen by FaxType, created on first use, and the number is attached to it with
        /// public numbers derived from the known heads. An unknown FaxType throws and aborts
        /// updateNumberRepls. A failed Update is only reported, and the loop continues.
        /// </summary>
        private void addGateWayLineUsers(DataSet501.GatewayLinesRow gatewayLineRow, DataSet501.GlobalConfigRow globalConfigRow)
        {
            ClassTrace.TraceInfo("addGateWayLineUsers", "(...)");
            // Same name fallback as the bundle import, used only in report and trace messages.
            string gatewayName = !gatewayLineRow.GatewaysRow.IsH323AliasNull() ? gatewayLineRow.GatewaysRow.H323Alias : (!gatewayLineRow.GatewaysRow.IsDescriptionNull() ? gatewayLineRow.GatewaysRow.Description : SResourceManager.Localize(SStringResources.IDS_PORTBUNDLEENTRY_DEFAULT_NAME_14));
          
            foreach (DataSet501.LineOutNumReplsRow outNumRow in gatewayLineRow.GetLineOutNumReplsRows())
            {
                UserEntry userEntry = null;

                // Do not add user InternalNumberEntry, because OUTNUMR ist not physical phone number.
                OrderByList orderByList = new OrderByList();
                // Only exactly one filter hit counts as already owned. Zero hits, or several
                // matches of the filter, continue to user assignment.
                m_InternalNumbersEnum.ExecuteNumberFilter(outNumRow.Number, orderByList);
                if (m_InternalNumbersEnum.PrimaryCollection.Count == 1)
                {
                    
                    ClassTrace.TraceInfo(String.Format("Do not assign port repl num to special user, because internal number always is owned by an user. InternalNumber:{0}", outNumRow.Number));

                    m_report.AddMessage(ReportEntryType.Warning, String.Format("The trunk {0} from {1} is not assigned to special user, because the internal number is already owned by an user. InternalNumber:{2}", gatewayLineRow.CAPIController, gatewayName, outNumRow.Number));

                }
                else
                {

                switch (outNumRow.FaxType)
                {
                    case 0:
                        {
                            // First voice line creates the user with G711 and G729 and without T38
                            // or any login. After addPortUser saves it, the cache is replaced by
                            // the entry found by name in the user enumerator's collection, whose
                            // UserID later goes on the internal number.
                            if (m_telUser == null)
                            {
                                m_telUser = new UserEntry();

                                m_telUser.Name = SResourceManager.Localize(SStringResources.IDS_USERENTRY_DEFAULT_NAME_17);
                                m_telUser.CodecT38 = false;
                                m_telUser.CodecG729 = true;
                                m_telUser.CodecG711 = true;
                                m_telUser.FaxType = FaxType.None;
                                m_telUser.H323LoginAllowed = false;
                                m_telUser.SIPLoginAllowed = false;
                                m_telUser.WindowsLoginAllowed = false;

                                m_telUser.FeatureProfileID = 1;
                                m_telUser.AdminProfileID = 1;

                                addPortUser(m_telUser);

                                m_report.AddMessage(ReportEntryType.Warning, String.Format("User added for voice trunk support. Name: {0}", m_telUser.Name));
                                
                                m_telUser = m_userEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(m_telUser.Name);
                            }

                            userEntry = m_telUser;
                        }
                        break;
                    case 1:
                        {
                            // Data user: G711 only, FaxType Data, created and re-fetched by name
                            // in the same way as the voice user.
                            if (m_dataUser == null)
                            {
                                m_dataUser = new UserEntry();
                                m_dataUser.Name = SResourceManager.Localize(SStringResources.IDS_USERENTRY_DEFAULT_NAME_19);
                                m_dataUser.CodecT38 = false;
                                m_dataUser.CodecG729 = false;
                                m_dataUser.CodecG711 = true;
                                m_dataUser.FaxType = FaxType.Data;
                                m_dataUser.H323LoginAllowed = false;
                                m_dataUser.SIPLoginAllowed = false;
                                m_dataUser.WindowsLoginAllowed = false;
                                m_dataUser.FeatureProfileID = 1;
                                m_dataUser.AdminProfileID = 1;

                                addPortUser(m_dataUser);

                                m_report.AddMessage(ReportEntryType.Warning, String.Format("User added for data trunk support. Name: {0}", m_dataUser.Name));

                                m_dataUser = m_userEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(m_dataUser.Name);
                            }

                            userEntry = m_dataUser;
                        }
                        break;
                    case 2:
                        {
                            // Fax user: T38 only, FaxType T38, created and re-fetched by name in
                            // the same way.
                            if (m_t38User == null)
                            {
                                m_t38User = new UserEntry();
                                m_t38User.Name = SResourceManager.Localize(SStringResources.IDS_USERENTRY_DEFAULT_NAME_18);
                                m_t38User.CodecT38 = true;
                                m_t38User.CodecG729 = false;
                                m_t38User.CodecG711 = false;
                                m_t38User.FaxType = FaxType.T38;
                                m_t38User.H323LoginAllowed = false;
                                m_t38User.SIPLoginAllowed = false;
                                m_t38User.WindowsLoginAllowed = false;
                                m_t38User.WindowsLoginAllowed = false;
                                m_t38User.FeatureProfileID = 1;
                                m_t38User.AdminProfileID = 1;
                                addPortUser(m_t38User);
                                m_report.AddMessage(ReportEntryType.Warning, String.Format("User added for Fax trunk support. Name: {0}", m_t38User.Name));
                                
                                m_t38User = m_userEnum.PrimaryCollection.GetEntryFromLocalCollectionByName(m_t38User.Name);
                                
                            }

                            userEntry = m_t38User;
                        }
                        break;
                }

                // Reached for any FaxType other than 0, 1 or 2. The SConfigException is rethrown
                // by updateNumberRepls, which stops all remaining lines.
                if (userEntry == null)
                {
                    throw new SConfigException("Unknown Linetype found");
                }

                m_report.AddMessage(ReportEntryType.Info, String.Format("The trunk {0} from {1} is assigned to special user {2}.", gatewayLineRow.CAPIController, gatewayName, userEntry.Name));
               //add Internal number
               m_InternalNumbersEnum.Clear();
               // Clearing first leaves the collection holding only what matches this number, so
               // the exact-number lookup below sees nothing left over from earlier rows.
               m_InternalNumbersEnum.ExecuteNumberFilter(outNumRow.Number,  new OrderByList());

               {
                   SWConfigDataClientLib.Proxies.InternalNumbers.InternalNumberEntry internalNumberEntry;
                   // An existing entry is reused with its current UserID unchanged. Only a newly
                   // created entry is assigned to the special user.
                   if (m_InternalNumbersEnum.PrimaryCollection.ContainsEntryInLocalCollectionByNumber(outNumRow.Number))
                   {
                   internalNumberEntry = m_InternalNumbersEnum.PrimaryCollection.GetEntryFromLocalCollectionByNumber(outNumRow.Number);
                   }
                   else
                   {
                       internalNumberEntry = new SWConfigDataClientLib.Proxies.InternalNumbers.InternalNumberEntry();

                        internalNumberEntry.Hide = false;
               
                       internalNumberEntry.UserID = userEntry.UserID;

                       internalNumberEntry.Number = outNumRow.Number;
                       m_InternalNumbersEnum.PrimaryCollection.Add(internalNumberEntry);
                    
                    }
                   // add known heads
                   foreach (String head in this.knownNumberHeads)
                   {
                       // Each known head yields "+" + head + number. Example: head "49301234" and
                       // number "20" give "+4930123420". Numbers already in the entry's public
                       // list are not added again.
                       SWConfigDataClientLib.Proxies.InternalNumbers.PublicNumberEntry publicNumberEntry = new SWConfigDataClientLib.Proxies.InternalNumbers.PublicNumberEntry();
                       publicNumberEntry.Hide = false;
                       publicNumberEntry.Number = "+" + head + internalNumberEntry.Number;
                       if (!internalNumberEntry.PublicNumberEntryCollection.ContainsEntryInLocalCollectionByNumber("+" + head + internalNumberEntry.Number))
                       {
                           internalNumberEntry.PublicNumberEntryCollection.Add(publicNumberEntry);
                       }
                   }
                   // Saves the internal number and its public numbers. A failure is traced and
                   // reported, and the next replacement row is still processed.
                   try
                   {
                       m_InternalNumbersEnum.Update();

                       m_report.AddMessage(ReportEntryType.Info, String.Format("Assigning trunk {0} from {1} to user {2} by internal number {3}.", gatewayLineRow.CAPIController, gatewayName, userEntry.Name, internalNumberEntry.Number));
                   }
                   catch (Exception EX)
                   {
                       ClassTrace.TraceWarning(String.Format("Adding Number to PortUser failed: {0}", EX.Message));

                       m_report.AddMessage(ReportEntryType.Error, String.Format("Failed assigning trunk {0} from {1} to user {2} by internal number {3}. Message: {4}", gatewayLineRow.CAPIController, gatewayName, userEntry.Name, internalNumberEntry.Number, EX.Message));
                   }
               }

                }
             }

        }

        /// <summary>
        /// Applies the shared port-user settings and saves immediately, so the user exists before
        /// the caller looks it up by name and uses its UserID.
        /// </summary>
        private void addPortUser(UserEntry user)
        {
            user.AutoLogin = false;

            user.SIPAuthMode = SWConfigDataClientLib.Proxies.Users.SIPAuthMode.None;
            user.LoginDeviceType = LoginDeviceType.Fon;
            user.LocationID = m_DefaultLocation;
            user.ProfileID = this.m_DefaultProfileID;

            user.NewVoicemail = 0;
            user.Locked = false;
            m_userEnum.PrimaryCollection.Add(user);

            m_userEnum.Update();

        }

        /// <summary>
        /// Adds one slice per weekday covering minute 0 to 1440 (24 × 60, the whole day). The loop
        /// relies on SDayOfWeek values running contiguously from Sunday up to Saturday.
        /// </summary>
        private void addEveryDayTimeSlices(SWConfigDataClientLib.Proxies.PortBundle.TimeSliceEntryCollection col)
        {
            for (SWConfigDataClientLib.Proxies.PortBundle.SDayOfWeek x = SWConfigDataClientLib.Proxies.PortBundle.SDayOfWeek.Sunday; x <= SWConfigDataClientLib.Proxies.PortBundle.SDayOfWeek.Saturday; x++)
            {
                SWConfigDataClientLib.Proxies.PortBundle.TimeSliceEntry e = new SWConfigDataClientLib.Proxies.PortBundle.TimeSliceEntry();
                e.DayOfWeek = x;
                e.StartMinOfDay = 0;
                e.EndMinOfDay = 1440;
                col.Add(e);
            }
        }

        /// <summary>
        /// Normalizes a link number filter. A filter starting with "+" is kept as it is. A filter
        /// starting with a known head loses that head; the first head in collection order wins, and
        /// the rest is returned untrimmed. Anything else gets "+" in front of its trimmed text.
        /// Examples with head "49301234": "4930123455" gives "55", and "0301" gives "+0301".
        /// </summary>
        private string checkRoutedNumberFilter(string filter, string TrunkGroupName)
        {
            if (filter.StartsWith("+"))
            {
                return filter;
            }

            foreach (String head in this.knownNumberHeads)
            {
                if (filter.StartsWith(head))
                {
                    return filter.Substring(head.Length);
                    
                }
            }

            return ("+" + filter.Trim());
            
        }

        /// <summary>
        /// Case-insensitive uniqueness against the given collection. The first suffix is "(2)",
        /// because counter starts at 1 and is incremented before use. Full passes repeat until one
        /// finds no clash. Example with existing "GW" and "gw(2)": one pass moves "GW" to "GW(2)"
        /// and then to "GW(3)", and the next pass confirms it.
        /// </summary>
        private string getUnusedName(SWConfigDataClientLib.Proxies.PortBundle.PortBundleEnum bundleEnum, string name)
        {
            int counter = 1;
            string returnName = name;
            bool unusedName = true;
            do
            {
                unusedName = true;
                foreach (SWConfigDataClientLib.Proxies.PortBundle.PortBundleEntry p in bundleEnum.PrimaryCollection)
                {if (p.Name.ToLower().Equals(returnName.ToLower()))
                    {
                       returnName = String.Format("{0}({1})", name, ++counter);
                       unusedName = false;
                    }
                }
            } while (unusedName == false);
            return returnName;
        }

        /// <summary>
        /// Strips one leading "+" from each value, parses both as ulong, and returns true only when
        /// msn equals previous + 1. Example: "+100" and "101" give true. Leading zeros do not
        /// matter, so "0100" and "101" also give true. Empty, non-numeric or oversized input gives
        /// false through the empty catch.
        /// </summary>
        private bool isNextMSM(string previousMsn, string msn)
        {
            if (previousMsn.StartsWith("+"))
            {
                previousMsn = previousMsn.Substring(1);
            }
            if (msn.StartsWith("+"))
            {
                msn = msn.Substring(1);
            }
        
            try
            {
                ulong previousNumber = UInt64.Parse(previousMsn);
                ulong currentNumber = UInt64.Parse(msn);
                
                if (currentNumber == (previousNumber + 1))
                {
                    return true;
                }
                
            }
            catch
            { }
            return false;
        }
    }
}
