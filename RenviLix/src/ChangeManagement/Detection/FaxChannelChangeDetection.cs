/*
 * Compares fax channel settings taken when the object is built with the channel rows passed in
 * later, and reports removed and added channels to a FaxServerChangeLog. Each constructor turns
 * the channel rows into TFaxChannel objects keyed by ChannelID and collects removals from the
 * deleted entries of the enumeration it is given. DetectChanges then walks the rows: an unknown ID
 * becomes a new channel, and a known one has the row applied to its stored object while a
 * ChangeTracker watches. Removals are logged before additions, and both lists are emptied
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanvaNex;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement.Logging;
using RenviLix.Transport.FaxServerConfig;
namespace RenviLix.ChangeManagement.Detection
{
    public class FaxChannelChangeDetection
    {
        /// <summary>
        /// Filled only in the constructors, so once DetectChanges has cleared it, later calls log
        /// no removals.
        /// </summary>
        private List<TFaxChannel> RemovedList;
        private List<TFaxChannel> NewList;

        /// <summary>
        /// Holds the rows present at construction, keyed by ChannelID; rows found later are never
        /// added here, so they count as new on every DetectChanges call.
        /// </summary>
        private Dictionary<int, TFaxChannel> OriginalsMap;

        private FaxServerChangeLog changeLog;
#region Constructors
        /// <summary>
        /// Constructor for fax channel rows
        /// </summary>
        public FaxChannelChangeDetection(DataSetFaxServer ds, TFaxServerConfigEnum tEnum, FaxServerChangeLog changeLog)
        {
            this.changeLog = changeLog;

            // Dictionary.Add throws on a repeated key, so each ChannelID must appear once across
            // all servers; the FaxChannels count only sets the starting capacity.
            OriginalsMap = new Dictionary<int, TFaxChannel>(ds.FaxChannels.Count);
            foreach(var serverRow in ds.FaxServerConfig)
            {
                foreach(var channelRow in serverRow.GetFaxChannelsRows())
                    OriginalsMap.Add(channelRow.ChannelID, getConfig(channelRow)); 
            }
            RemovedList = new List<TFaxChannel>(10);
            // For a server deleted in the enumeration, both its deleted and its remaining channel
            // entries count as removed; an ID missing from OriginalsMap is skipped.
            foreach(TFaxServerConfigEnum.TFaxServerConfigEntry server in tEnum.FaxServerConfigDeletedEntries)
            {
                foreach(TFaxChannelEnum.TFaxChannelEntry channelEntry in server.m_TFaxChannelEnum.FaxChannelsDeletedEntries)
                {
                    if(OriginalsMap.ContainsKey(channelEntry.m_ChannelID))           
                        RemovedList.Add(OriginalsMap[channelEntry.m_ChannelID]);
                }
                foreach(TFaxChannelEnum.TFaxChannelEntry channelEntry in server.m_TFaxChannelEnum.FaxChannelsEntries)
                {
                    if(OriginalsMap.ContainsKey(channelEntry.m_ChannelID))           
                        RemovedList.Add(OriginalsMap[channelEntry.m_ChannelID]);
                }
            }
            // For a server that still exists, only its deleted channel entries count as removed.
            foreach(TFaxServerConfigEnum.TFaxServerConfigEntry server in tEnum.FaxServerConfigEntries)
            {
                foreach(TFaxChannelEnum.TFaxChannelEntry channelEntry in server.m_TFaxChannelEnum.FaxChannelsDeletedEntries)
                {
                    if(OriginalsMap.ContainsKey(channelEntry.m_ChannelID))           
                        RemovedList.Add(OriginalsMap[channelEntry.m_ChannelID]);
                }
            }
            NewList = new List<TFaxChannel>();
        }

        /// <summary>
        /// Like the dataset constructor, but the snapshot and the removals cover only this one
        /// server.
        /// </summary>
        public FaxChannelChangeDetection(DataSetFaxServer.FaxServerConfigRow serverRow, TFaxServerConfigEnum.TFaxServerConfigEntry server, FaxServerChangeLog changeLog)
        {
            this.changeLog = changeLog;
            OriginalsMap = new Dictionary<int, TFaxChannel>(serverRow.GetFaxChannelsRows().Length);
            foreach(var channelRow in serverRow.GetFaxChannelsRows())
                OriginalsMap.Add(channelRow.ChannelID, getConfig(channelRow)); 
            RemovedList = new List<TFaxChannel>();
            foreach(TFaxChannelEnum.TFaxChannelEntry channelEntry in server.m_TFaxChannelEnum.FaxChannelsDeletedEntries)
            {
                if(OriginalsMap.ContainsKey(channelEntry.m_ChannelID))           
                    RemovedList.Add(OriginalsMap[channelEntry.m_ChannelID]);
            }
            NewList = new List<TFaxChannel>();
        }
#endregion

        /// <summary>
        /// Shared by both DetectChanges overloads. Example: originals 1 and 2, rows 2 and 3 put
        /// channel 3 into NewList and check channel 2 for changes; channel 1 is not reported here,
        /// since removals come only from RemovedList.
        /// </summary>
        void detectChanges(DataSetFaxServer.FaxServerConfigRow serverRow, List<TFaxChannel> changedList)
        {
            foreach(var channelRow in serverRow.GetFaxChannelsRows()) 
            { 
                if(!OriginalsMap.ContainsKey(channelRow.ChannelID))
                    NewList.Add(getConfig(channelRow));
                else if(changedFaxChannelConfig(OriginalsMap[channelRow.ChannelID], channelRow))
                    changedList.Add(OriginalsMap[channelRow.ChannelID]);
            }
        }

        public void DetectChanges(DataSetFaxServer.FaxServerConfigRow serverRow)
        {
            List<TFaxChannel> changedList = new List<TFaxChannel>();
            detectChanges(serverRow, changedList);

            changedList.Clear();

            //Removed
            foreach(var routedNumber in RemovedList)
            {
                changeLog.LogChannelRemoved(routedNumber);    
            }
            RemovedList.Clear();

            //New
            foreach(TFaxChannel routedNumber in NewList)
            {
                changeLog.LogChannelAdded(routedNumber);
            }
            NewList.Clear();
        }

        /// <summary>
        /// Runs the shared check over every server row, then logs removed channels followed by
        /// added ones.
        /// </summary>
        public void DetectChanges(DataSetFaxServer ds)
        {
            List<TFaxChannel> changedList = new List<TFaxChannel>(20);
            
            foreach(var serverRow in ds.FaxServerConfig)
            {
                detectChanges(serverRow, changedList); 
            }
            changedList.Clear();

            //Removed
            foreach(var channel in RemovedList)
            {
                changeLog.LogChannelRemoved(channel);    
            }
            RemovedList.Clear();

            //New
            foreach(TFaxChannel channel in NewList)
            {
                changeLog.LogChannelAdded(channel);
            }
            NewList.Clear();
        }

        /// <summary>
        /// Used for both the construction snapshot and the channels found to be new.
        /// </summary>
        internal static TFaxChannel getConfig(DataSetFaxServer.FaxChannelsRow channelRow)
        {
            TFaxChannel c = new TFaxChannel();
            applyEntry(c, channelRow);
            return c;
        }

        static void applyEntry(TFaxChannel config, DataSetFaxServer.FaxChannelsRow channelRow)
        {
            Helper.ApplyPropertyValues(config, channelRow);
        }

        internal bool changedFaxChannelConfig(TFaxChannel config, DataSetFaxServer.FaxChannelsRow channelRow)
        {
            // The log's current context is reset, set to this channel's ID and name, and attached
            // to config before the row is applied.
            ChangeTracker tracker = new ChangeTracker(false);
            changeLog.ClearCurrent();
            changeLog.CurrentID = config.ChannelID;
            changeLog.CurrentName = config.Name;
            config.Log = changeLog;

            // The tracker is subscribed only around applyEntry, so the result reflects just the
            // property changes raised by applying this row.
            config.PropertyChanged += tracker.PropertyChangedEventHandler;
            applyEntry(config, channelRow);
            config.PropertyChanged -= tracker.PropertyChangedEventHandler;
            config.StopLog();
            return tracker.HasBeenChanged;
        }
    }
}
