/*
 * Carries one site's users, groups, numbers, e-mail addresses and signal relations between
 * connected sites, and applies a received copy to the local routing database. A sender builds a
 * message with CreateFullSyncMessage or CreateDeleteMessage. Serialize compresses the payload into
 * aCompressedPart and then writes the outer XML. Deserialize reads the outer XML and then calls
 * Decompress, so bFullSync must travel in the outer part. On receipt, Process calls
 * ProcessFullSync, which drops echoes, loops and messages that IsNewMessage rejects, records
 * routing through processRoutingInfo, reconciles the sender site's external rows against the
 * payload in one dataset and saves them with UpdateDataSet. Afterwards this site is appended to
 * aSiteHistory, and forward, reply or site-removal actions are queued on SyncManager depending on
 * the outcome.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Net;

using RenviLix.ChangeManagement;
using RenviLix.Server.PhonebookManager;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.Sync;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Globalization;

using Xceed.Compression;

namespace RenviLix.Server.SyncManager
{
    /// <summary>
    /// The public header fields are written in the outer XML by the serializer held in SyncManager.
    /// The two payload fields are XmlIgnore and reach the wire only through aCompressedPart.
    /// bFullSync decides which payload is in use: true selects m_FullPayLoad and false selects
    /// m_UpdatePayLoad.
    /// </summary>
    public class SyncMessage
    {
        /// <summary>
        /// Trace source shared by every method here. Its TraceSwitch levels gate the verbose
        /// summaries in ProcessFullSync, so those are only assembled when verbose tracing is on.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.SyncManager, typeof(SyncMessage));

        /// <summary>
        /// Site that created the message. It stays the same while the message is forwarded, whereas
        /// aSiteHistory grows at each hop. ProcessFullSync compares its IpPbxSiteID with this
        /// site's id to drop copies of its own messages.
        /// </summary>
        public SyncServerItem SenderSide;
        /// <summary>
        /// Creation timestamp, set by CreateFullSyncMessage from SyncManager.GetTimestamp; delete
        /// messages leave it at zero. Receivers pass it to IsNewMessage and CheckOrAddSite and
        /// compare it with stored row timestamps, so a stored row is only overwritten when its
        /// timestamp is smaller.
        /// </summary>
        public Int64 lTimestamp;
        /// <summary>
        /// Compressed XML of the active payload. Compress fills it and Decompress sets it back to
        /// null once the payload object has been rebuilt.
        /// </summary>
        public byte[] aCompressedPart;

        /// <summary>
        /// Full-sync payload, used when bFullSync is true. It is not part of the outer XML, so a
        /// deserialized message only has it after Decompress.
        /// </summary>
        [XmlIgnore]
        internal FullSyncMessagePayLoad m_FullPayLoad;

        /// <summary>
        /// Update-sync payload, selected when bFullSync is false; Compress and Decompress pick
        /// between it and m_FullPayLoad.
        /// </summary>
        [XmlIgnore]
        internal UpdateSyncMessagePayLoad m_UpdatePayLoad;

        /// <summary>
        /// Ordered list of the sites the message has passed through. The creator starts it empty
        /// and each receiver appends itself at the end of ProcessFullSync. The last entry is
        /// therefore the neighbour that handed the message over, and the length gives the hop
        /// values used by processRoutingInfo.
        /// </summary>
        public SyncServerItem[] aSiteHistory;
        /// <summary>
        /// Selects the full payload in Compress, Decompress and Process; both factory methods set
        /// it to true.
        /// </summary>
        public bool bFullSync;
        /// <summary>
        /// Asks the receiver to answer with its own full sync. Process queues that reply whether or
        /// not processing succeeded.
        /// </summary>
        public bool bRequestFullSync;
        /// <summary>
        /// Turns a full sync into a request to remove the sender site. ProcessFullSync then skips
        /// all data reconciliation and only queues the removal.
        /// </summary>
        public bool bRequestDelete;
        /// <summary>
        /// This flag and the next one record which number kinds the sender included, as passed to
        /// CreateFullSyncMessage. In this class only Verbose reads them.
        /// </summary>
        public bool bIncludesPublicNumbers;
        public bool bIncludesInternalNumbers;

        #region public methods
        public SyncMessage()
        {
            this.aCompressedPart = null;
            this.bRequestDelete = false;
        }

        private void Compress()
        {
            // Compressed bytes accumulate in this memory stream. The value 10000 is only the
            // initial capacity; the stream grows as needed.
            MemoryStream CompressedStream = new MemoryStream(10000);
            // Wrapping the memory stream means the XML writer's output is compressed as it is
            // written, so the serialized payload is never held uncompressed as one block.
            Stream CompressionStream = new Xceed.Compression.CompressedStream(CompressedStream);

            // ignore encoding 
            XmlWriter myXmlWriter = System.Xml.XmlWriter.Create(CompressionStream);

            // The serializer is chosen by bFullSync, and Decompress makes the same choice on the
            // receiving side. The flag must therefore not change between compressing and sending,
            // or the receiver parses the bytes with the wrong payload type.
            if (this.bFullSync == true)
            {
                SyncManager.ms_MessageFullPayLoadXmlSerializer.Serialize(myXmlWriter, this.m_FullPayLoad);
            }
            else
            {
                SyncManager.ms_MessageUpdatePayLoadXmlSerializer.Serialize(myXmlWriter, this.m_UpdatePayLoad);
            }

            // The writer is closed first so its buffered XML reaches the compression stream.
            // Closing the compression stream then writes the remaining compressed data. Reading
            // the memory stream before both closes would give incomplete data.
            myXmlWriter.Close();
            CompressionStream.Close();

            // ToArray copies only the compressed bytes, not the stream's unused buffer.
            this.aCompressedPart = CompressedStream.ToArray();

            // Size is reported in whole kilobytes using integer division, so 3000 bytes trace as 2
            // and anything under 1024 bytes traces as 0.
            STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "Compress", "SyncMessage payload compressed size is {0} kb", this.aCompressedPart.Length / 1024);
        }

        private void Decompress()
        {
            // Reverse of the stack in Compress: the stored bytes are read back through the Xceed
            // stream, which yields the original payload XML.
            Stream Destream = new CompressedStream(new MemoryStream(this.aCompressedPart));

            XmlTextReader Reader = new XmlTextReader(Destream);

            // By the time Deserialize calls this, bFullSync has already been set from the outer
            // XML, which is what lets it pick the matching payload serializer.
            if (this.bFullSync == true)
            {
                this.m_FullPayLoad = (FullSyncMessagePayLoad)SyncManager.ms_MessageFullPayLoadXmlSerializer.Deserialize(Reader);
            }
            else
            {
                this.m_UpdatePayLoad = (UpdateSyncMessagePayLoad)SyncManager.ms_MessageUpdatePayLoadXmlSerializer.Deserialize(Reader);
            }

            // Once the payload object exists the bytes are dropped, so only one form of the
            // payload stays in memory. Serialize rebuilds them through Compress before any resend.
            this.aCompressedPart = null;

        }

        internal string Serialize()
        {
            // Compression has to run first, because the outer serializer writes aCompressedPart
            // and skips the XmlIgnore payload fields. Without it the outer XML would carry no
            // payload, or a stale one.
            this.Compress();

            // The whole outer XML, including the compressed bytes that XmlSerializer writes as
            // base64, is built in memory. The value 100000 is only the starting capacity.
            StringBuilder result = new StringBuilder(100000);

            // ignore encoding 
            XmlWriter myXmlWriter = System.Xml.XmlWriter.Create(result);

            SyncManager.ms_MessageXmlSerializer.Serialize(myXmlWriter, this);
            myXmlWriter.Close();

            // The returned string is the form Deserialize expects. aCompressedPart stays filled on
            // this object after the call.
            return result.ToString();
        }

        internal static SyncMessage Deserialize(string serialized)
        {
            // The reader parses the string as an XML fragment, which requires a parser context;
            // the name table and namespace manager supply it.
            NameTable nt = new NameTable();

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(nt);
            nsmgr.AddNamespace("bk", "urn:sample");

            XmlParserContext context = new XmlParserContext(null, nsmgr, null, System.Xml.XmlSpace.None);
            // XmlNodeType.Element makes XmlTextReader treat the string as element content under
            // the context built above.
            XmlTextReader xtr = new XmlTextReader(serialized, XmlNodeType.Element, context);

            // Only the outer fields come back here; the payload is still compressed in
            // aCompressedPart.
            object result = SyncManager.ms_MessageXmlSerializer.Deserialize(xtr);

            // A result of any other type is rejected with a plain Exception. Malformed XML already
            // makes XmlSerializer throw an InvalidOperationException before this check is reached.
            if (result is SyncMessage)
            {
                SyncMessage message = (SyncMessage)result;
                // Decompress must follow the outer deserialization, because it needs both
                // aCompressedPart and bFullSync from the outer XML.
                message.Decompress();

                return message;
            }
            else
            {
                throw new Exception("Deserialize failed");
            }
        }

        internal string Verbose()
        {
            // Builds a multi-line text for traces: the sender, the message kind with its payload
            // counts, and then the numbered history.
            StringBuilder sb = new StringBuilder(1000);

            // The sender is shown as master server, local numeric site id from
            // SyncManager.GetLocalSiteID, and global site id.
            sb.AppendFormat("Sender: {0}({1}:{2})\n", SenderSide.MasterServer, SyncManager.GetLocalSiteID(SenderSide.IpPbxSiteID), SenderSide.IpPbxSiteID);
            // For a delete request only the kind is printed. Otherwise the counts below read
            // m_FullPayLoad and its user, group, relation and e-mail arrays, so all of them must
            // be set.
            if (!bRequestDelete)
            {
                sb.AppendFormat("Type: SyncMessage\n");
                sb.AppendFormat("\tFullSync: {0}\n", bFullSync);
                sb.AppendFormat("\tIncludesPublicNumbers: {0}\n", bIncludesPublicNumbers);
                sb.AppendFormat("\tIncludesInternalNumbers: {0}\n", bIncludesInternalNumbers);
                sb.AppendFormat("\tRequestFullSync: {0}\n", bRequestFullSync);
                sb.AppendFormat("\tNumber of users: {0}\n", m_FullPayLoad.UserItems.Length);
                sb.AppendFormat("\tNumber of groups: {0}\n", m_FullPayLoad.GroupItems.Length);
                sb.AppendFormat("\tNumber of relations: {0}\n", m_FullPayLoad.RelationItems.Length);
                sb.AppendFormat("\tNumber of user email addresses: {0}\n", m_FullPayLoad.UserEmailAddresses.Length);
                // A null bitmap array is shown as Off instead of a count.
                if (m_FullPayLoad.AvatarBitmaps != null)
                {
                    sb.AppendFormat("\tNumber of bitmaps: {0}\n", m_FullPayLoad.AvatarBitmaps.Length);
                }
                else
                {
                    sb.AppendFormat("\tNumber of bitmaps: Off\n");
                }
            }
            else
            {
                sb.AppendFormat("Type: SyncDelete\n");
            }

            // History entries are numbered from 1 in the order the message passed the sites, so
            // the last line names the neighbour that forwarded it.
            sb.AppendFormat("History: \n");
            int index = 1;
            foreach (SyncServerItem item in aSiteHistory)
            {
                sb.AppendFormat("\t{0}: {1}({2})\n", index++, item.MasterServer, item.IpPbxSiteID);
            }
            return sb.ToString();
        }

        public static SyncMessage CreateDeleteMessage()
        {
            // A delete message needs no local items, only the connected-sites table, which is
            // searched for this site's own row.
            DataSetSyncManager ds = new DataSetSyncManager();
            DMSyncManager dm = new DMSyncManager();

            SyncMessage message = new SyncMessage();

            // Delete requests travel as full syncs so that Process routes them into
            // ProcessFullSync, where bRequestDelete selects the removal branch. No reply is
            // requested, and lTimestamp keeps its default of zero.
            message.bFullSync = true;
            message.bRequestDelete = true;
            message.bRequestFullSync = false;

            // Loads the connected sites for this site's id, and the row flagged IsLocalSite
            // becomes the sender. If several rows carry the flag the last one wins; if none does,
            // SenderSide stays null.
            dm.fillDataSetWithConnectedSites(ds, Server.SyncManager.SyncManager.iSideID, false, false, false);
            foreach (LanvaNex.Datamanager.DataSetSyncManager.ConnectedSitesRow row in ds.ConnectedSites)
            {
                if (row.IsLocalSite)
                {
                    message.SenderSide = new SyncServerItem(row);
                }
            }
            // The creator starts with an empty history; each receiver appends itself in
            // ProcessFullSync.
            message.aSiteHistory = new SyncServerItem[0];

            // An empty payload is attached so Compress has an object to serialize. The receiving
            // delete branch does not read it.
            message.m_FullPayLoad = new FullSyncMessagePayLoad();

            return message;
        }

        /// <summary>
        /// Builds a full sync from the local database. iPortID selects which local items are
        /// loaded, the number flags and bAvatars go into the payload, and
        /// bRequestSyncFromRemoteSide asks the receiver to answer with its own full sync.
        /// </summary>
        public static SyncMessage CreateFullSyncMessage(bool bRequestSyncFromRemoteSide, bool bInternalNumbers, bool bPublicNumbers, int iPortID, bool bAvatars)
        {
            DataSetSyncManager ds = new DataSetSyncManager();
            DMSyncManager dm = new DMSyncManager();

            // One dataset collects the local items for the port and the site and signal relations.
            // The loop below also finds the sender in this same dataset's ConnectedSites rows.
            dm.FillDataSetWithLocalItems(ds, iPortID, false);
            dm.fillDataSetWithSiteAndSignalRelations(ds, 0, false);

            SyncMessage message = new SyncMessage();

            message.bFullSync = true;
            message.bIncludesInternalNumbers = bInternalNumbers;
            message.bIncludesPublicNumbers = bPublicNumbers;
            message.bRequestFullSync = bRequestSyncFromRemoteSide;
            // The creation timestamp comes from SyncManager.GetTimestamp. Receivers use it to
            // decide whether the message, and each stored row, is newer.
            message.lTimestamp = Server.SyncManager.SyncManager.GetTimestamp();

            // Same local-site search as in CreateDeleteMessage: the last row flagged IsLocalSite
            // becomes SenderSide.
            foreach (LanvaNex.Datamanager.DataSetSyncManager.ConnectedSitesRow row in ds.ConnectedSites)
            {
                if (row.IsLocalSite)
                {
                    message.SenderSide = new SyncServerItem(row);
                }
            }
            message.aSiteHistory = new SyncServerItem[0];

            // The payload constructor receives the filled dataset and the three inclusion flags,
            // so the message carries what was loaded above.
            message.m_FullPayLoad = new FullSyncMessagePayLoad(ds, bInternalNumbers, bPublicNumbers, bAvatars);

            return message;
        }

        /// <summary>
        /// Entry point for a received, deserialized message. iPortID is the sync port it arrived
        /// on, and callbackAddress is recorded for the sender and the neighbour in
        /// processRoutingInfo.
        /// </summary>
        public void Process(int iPortID, IPAddress callbackAddress)
        {
            // A full sync is applied first and forwarded only afterwards. The check for a
            // requested reply follows independently of the result.
            if (this.bFullSync == true)
            {
                // First process this message and than broadcast it to every other site

                if (this.ProcessFullSync(iPortID, callbackAddress))
                {
                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "Process", "Succeeded");
                    // Forwarding needs both a successful full sync and a tight connection on the
                    // arrival port. By now the history already contains this site, so the
                    // forwarded copy carries it and later receivers can recognise loops.
                    if (IsTightConnection(iPortID))
                    {
                        // The broadcast action receives the message itself, the arrival port and
                        // the sender's local site id.
                        SyncManager.AddAction(new SyncManager.RouteBroadcastSyncMessageAction(this, iPortID, Server.SyncManager.SyncManager.GetLocalSiteID(SenderSide.IpPbxSiteID)));
                    }
                }
                else
                {
                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "Process", "Failed");
                }

                // The reply is queued whatever the outcome above, so even a dropped or failed
                // message triggers a full sync, without a reply request of its own.
                if (this.bRequestFullSync == true)
                {
                    SyncManager.AddAction(new SyncManager.BroadcastSyncMessageAction(false));
                }
            }
            else
            {
                this.ProcessUpdateSync(iPortID);
            }
        }

        #endregion

        #region private methods

        private int processRoutingInfo(int iPortID, IPAddress callbackAddress)
        {
            // Check sender of last message, this site from which this message HAS BEEN RECEIVED
            // If message has been sent first time aSiteHistory will be empty
            int iNearbySite = 0;
            // An empty history means the message came straight from its creator. There is then no
            // separate neighbour, and iNearbySite stays 0 for the sender's registration.
            if (aSiteHistory.Length != 0)
            {
                STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", string.Format("Check or add nearby site with callback {0}", callbackAddress));
                // The last history entry is the site that forwarded the message to this one;
                // despite the variable name it is a remote site.
                SyncServerItem LocalSite = aSiteHistory[aSiteHistory.Length - 1];

                iNearbySite = SyncManager.GetLocalSiteID(LocalSite.IpPbxSiteID);
                // The neighbour is passed with the value 1, while the sender below gets the
                // history length plus one. The numeric argument is therefore the number of hops
                // each site is away.
                SyncManager.CheckOrAddSite(LocalSite, this.lTimestamp, iPortID, iNearbySite, 1, callbackAddress);
            }

            // SenderSide is the root site from which this message was sent
            STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", string.Format("Check or add sender site with callback {0}", callbackAddress));
            // The sender is registered through the neighbour; with a history of 2 sites its hop
            // value is 3. The value CheckOrAddSite returns is passed back as the sender's local
            // site id, which ProcessFullSync uses to load that site's rows.
            return SyncManager.CheckOrAddSite(this.SenderSide, this.lTimestamp, iPortID, iNearbySite, (aSiteHistory.Length + 1), callbackAddress);


        }

        /// <summary>
        /// Applies a full-sync payload to the sender site's external users, e-mail addresses,
        /// groups, numbers, memberships and signal relations in one dataset, or queues a site
        /// removal for a delete request. Returns false for dropped messages and when an exception
        /// escapes the reconciliation. Otherwise it returns true, including for delete requests
        /// whose queueing failed.
        /// </summary>
        private bool ProcessFullSync(int iPortID, IPAddress callbackAddress)
        {
            bool retVal = true;
            // Set when the sender was not a known site on arrival; it later forces a full sync
            // with a reply request.
            bool bNewSite = false;
            // Set when a number in the message is already stored for a different owner at the
            // sender site; it also forces a full sync with a reply request after saving.
            bool bIntegrityError = false;

            try
            {
                // Guarded so the count arguments are only evaluated when verbose tracing is
                // enabled.
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Users: {0}, Groups: {1}, Relations: {2}",
                        this.m_FullPayLoad.UserItems.Length, this.m_FullPayLoad.GroupItems.Length, this.m_FullPayLoad.RelationItems.Length);
                }

                // A non-empty standby server name is added to the trace; otherwise only the master
                // server and the site id are shown.
                if (this.SenderSide.StandbyServer.Length > 0)
                {
                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Message TS={0}, Sender={1}({2})({3})",
                        this.lTimestamp, this.SenderSide.MasterServer, this.SenderSide.StandbyServer, this.SenderSide.IpPbxSiteID);
                }
                else
                {
                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Message TS={0}, Sender={1}({2})",
                        this.lTimestamp, this.SenderSide.MasterServer, this.SenderSide.IpPbxSiteID);
                }

                // gSideID is this site's global id. A message created here that came back through
                // other sites is dropped before any routing is recorded, and its history is not
                // extended.
                Guid guid = SyncManager.gSideID;
                if (guid.Equals(this.SenderSide.IpPbxSiteID))
                {
                    STrace.Trace(ClassTrace.TraceSwitch.TraceWarning, ClassTrace.Category, "ProcessFullSync", "Message is from this site and will be dropped.");
                    return false;
                }

                // If this site already appears in the history, the message has gone round a loop.
                // Its routing information is still passed to processRoutingInfo, and then it is
                // dropped without touching data.
                foreach (SyncServerItem item in this.aSiteHistory)
                {
                    if (guid.Equals(item.IpPbxSiteID))
                    {
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Message is old and will be dropped.");

                        this.processRoutingInfo(iPortID, callbackAddress);
                        return false;
                    }
                }


                // Messages that SyncManager.IsNewMessage rejects for this sender and timestamp are
                // dropped the same way, after their routing has been recorded.
                if (SyncManager.IsNewMessage(this.SenderSide.IpPbxSiteID, this.lTimestamp) == false)
                {
                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "This message is old and will be dropped.");

                    this.processRoutingInfo(iPortID, callbackAddress);
                    return false;
                }

                // Apart from the renames that FillUserAndGroupDicts saves immediately, everything
                // below works on one DataSetSyncManager held in memory and reaches the database
                // only at UpdateDataSet.
                if (this.bRequestDelete == false)
                {
                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Start updating external data from {0}", this.SenderSide.MasterServer);

                    DataSetSyncManager ds = new DataSetSyncManager();
                    DMSyncManager dm = new DMSyncManager();

                    // Read before processRoutingInfo passes the sender to CheckOrAddSite, so it
                    // reflects the site list as it was when the message arrived.
                    bNewSite = !SyncManager.IsKnownSiteID(this.SenderSide.IpPbxSiteID);

                    Int32 iLocalSenderSiteID = this.processRoutingInfo(iPortID, callbackAddress);

                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Loading configuration for site {0}", iLocalSenderSiteID);

                    // Loads the sender's connected-site row together with its current external
                    // data. The tables read below all come from this call.
                    dm.fillDataSetWithConnectedSites(ds, iLocalSenderSiteID, true, true, true);

                    // The first connected-site row becomes the parent of every external row added
                    // below. If the call returned no row, this indexer throws and the outer catch
                    // reports the failure.
                    DataSetSyncManager.ConnectedSitesRow SiteRow = ds.ConnectedSites[0];

                    // Users and groups each get two maps filled with the same rows. The Local map
                    // answers whether an id is already known. The Sync map is a to-delete set:
                    // every item present in the message is removed from it, and whatever remains
                    // afterwards is deleted. The +100 only adds headroom to the initial capacity.
                    System.Collections.Generic.Dictionary<Int32, DataSetSyncManager.ExternalUsersRow> dExternalUsersLocal = new Dictionary<Int32, DataSetSyncManager.ExternalUsersRow>(ds.ExternalUsers.Count + 100);
                    System.Collections.Generic.Dictionary<Int32, DataSetSyncManager.ExternalGroupRow> dExternalGroupsLocal = new Dictionary<Int32, DataSetSyncManager.ExternalGroupRow>(ds.ExternalGroup.Count + 100);
                    System.Collections.Generic.Dictionary<Int32, System.Collections.Generic.Dictionary<Int32, DataSetSyncManager.ExternalMembershipRow>> dExternalMemberships = new Dictionary<Int32, Dictionary<Int32, DataSetSyncManager.ExternalMembershipRow>>();

                    // For e-mail addresses, dExternalUserEmailAddresses is the to-delete set. Keys
                    // are trimmed addresses compared case-sensitively.
                    System.Collections.Generic.Dictionary<String, DataSetSyncManager.ExternalUserEmailAddressesRow> dExternalUserEmailAddressesLocal = new Dictionary<String, DataSetSyncManager.ExternalUserEmailAddressesRow>(ds.ExternalUserEmailAddresses.Count + 100);
                    System.Collections.Generic.Dictionary<String, DataSetSyncManager.ExternalUserEmailAddressesRow> dExternalUserEmailAddresses = new Dictionary<String, DataSetSyncManager.ExternalUserEmailAddressesRow>(ds.ExternalUserEmailAddresses.Count + 100);

                    System.Collections.Generic.Dictionary<Int32, DataSetSyncManager.ExternalUsersRow> dExternalUsersSync = new Dictionary<Int32, DataSetSyncManager.ExternalUsersRow>(ds.ExternalUsers.Count + 100);
                    System.Collections.Generic.Dictionary<Int32, DataSetSyncManager.ExternalGroupRow> dExternalGroupsSync = new Dictionary<Int32, DataSetSyncManager.ExternalGroupRow>(ds.ExternalGroup.Count + 100);

                    // Dictionary.Add throws on a repeated UserID or GroupID, and the outer catch
                    // turns that into a failed sync.
                    foreach (DataSetSyncManager.ExternalUsersRow row in ds.ExternalUsers)
                    {
                        dExternalUsersLocal.Add(row.UserID, row);
                        dExternalUsersSync.Add(row.UserID, row);
                    }

                    foreach (DataSetSyncManager.ExternalGroupRow row in ds.ExternalGroup)
                    {
                        dExternalGroupsLocal.Add(row.GroupID, row);
                        dExternalGroupsSync.Add(row.GroupID, row);
                    }

                    // Addresses are trimmed before being used as keys, so two stored rows that
                    // differ only in surrounding spaces collide, and Add throws.
                    foreach (DataSetSyncManager.ExternalUserEmailAddressesRow row in ds.ExternalUserEmailAddresses)
                    {
                        dExternalUserEmailAddressesLocal.Add(row.Address.Trim(), row);
                        dExternalUserEmailAddresses.Add(row.Address.Trim(), row);
                    }

                    // Memberships are grouped by group and then by user, so deleting a group and
                    // reconciling its members can reach them directly. A user repeated within one
                    // group makes Add throw.
                    foreach (DataSetSyncManager.ExternalMembershipRow row in ds.ExternalMembership)
                    {
                        if (!dExternalMemberships.ContainsKey(row.GroupID))
                        {
                            dExternalMemberships.Add(row.GroupID, new Dictionary<Int32, DataSetSyncManager.ExternalMembershipRow>());
                        }
                        dExternalMemberships[row.GroupID].Add(row.UserID, row);
                    }

                    // Number keys are compared ignoring case. dExternalNumbersSync is the
                    // to-delete set for number rows.
                    System.Collections.Generic.Dictionary<String, DataSetSyncManager.ExternalNumbersRow> dExternalNumbersSync = new Dictionary<String, DataSetSyncManager.ExternalNumbersRow>(ds.ExternalNumbers.Count + 200, StringComparer.InvariantCultureIgnoreCase);
                    System.Collections.Generic.Dictionary<String, DataSetSyncManager.ExternalNumbersRow> dExternalNumbers = new Dictionary<String, DataSetSyncManager.ExternalNumbersRow>(ds.ExternalNumbers.Count + 200, StringComparer.InvariantCultureIgnoreCase);
                    foreach (DataSetSyncManager.ExternalNumbersRow row in ds.ExternalNumbers)
                    {
                        dExternalNumbersSync.Add(row.Number, row);

                        dExternalNumbers.Add(row.Number, row);
                    }

                    // Relations are indexed by GlobalID. Rows without one are left out, so they
                    // cannot be matched, updated or removed by id later.
                    System.Collections.Generic.Dictionary<Guid, DataSetSyncManager.SignalRelationsRow> dSignalRelations = new Dictionary<Guid, DataSetSyncManager.SignalRelationsRow>(ds.SignalRelations.Count + 20);
                    foreach (DataSetSyncManager.SignalRelationsRow row in ds.SignalRelations)
                    {
                        if (!row.IsGlobalIDNull())
                        {
                            dSignalRelations.Add(row.GlobalID, row);
                        }
                    }

                    STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "{0} Existing relations loaded.", dSignalRelations.Count);

                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Loading global name and number lists");

                    // Loads the global user, group, e-mail and number lists across all sites;
                    // these decide name and number conflicts with other sites.
                    dm.FillDataSetWithGlobalLists(ds, false);

                    // Load existing Names
                    System.Collections.Generic.Dictionary<string, DataSetSyncManager.GlobalUserListRow> dGlobalUserNameList = new Dictionary<string, DataSetSyncManager.GlobalUserListRow>(ds.GlobalUserList.Count, StringComparer.InvariantCultureIgnoreCase);
                    System.Collections.Generic.Dictionary<string, DataSetSyncManager.GlobalGroupListRow> dGlobalGroupNameList = new Dictionary<string, DataSetSyncManager.GlobalGroupListRow>(ds.GlobalGroupList.Count, StringComparer.InvariantCultureIgnoreCase);

                    // Fills the two name maps and first resolves duplicate names already present
                    // in the database. This may rename rows and reload the global lists in ds.
                    this.FillUserAndGroupDicts(dm, ds, ref dGlobalUserNameList, ref dGlobalGroupNameList);

                    // Keys are trimmed addresses compared ignoring case, so addresses that differ
                    // only in case clash.
                    System.Collections.Generic.Dictionary<string, DataSetSyncManager.GlobalUserEmailAddressListRow> dGlobalUserEmailAddressList = new Dictionary<string, DataSetSyncManager.GlobalUserEmailAddressListRow>(ds.GlobalUserEmailAddressList.Count, StringComparer.InvariantCultureIgnoreCase);
                    foreach (DataSetSyncManager.GlobalUserEmailAddressListRow row in ds.GlobalUserEmailAddressList)
                    {
                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Existing user email {0}", row.Address);

                        dGlobalUserEmailAddressList.Add(row.Address.Trim(), row);
                    }

                    // Holds one entry per number string, compared case-sensitively. When the
                    // global list holds the same number twice, the first row wins and only that
                    // row is indexed below.
                    System.Collections.Generic.Dictionary<string, DataSetSyncManager.GlobalNumberListRow> dNumberList = new Dictionary<string, DataSetSyncManager.GlobalNumberListRow>(ds.GlobalNumberList.Count);

                    // Per-owner number lists for the sender site only. They are used to remove a
                    // deleted owner's numbers from dNumberList before the postfix lookup is built.
                    System.Collections.Generic.Dictionary<Int32, List<DataSetSyncManager.GlobalNumberListRow>> dUserToNumber = new Dictionary<int, List<DataSetSyncManager.GlobalNumberListRow>>(1000);
                    System.Collections.Generic.Dictionary<Int32, List<DataSetSyncManager.GlobalNumberListRow>> dGroupToNumber = new Dictionary<int, List<DataSetSyncManager.GlobalNumberListRow>>(100);

                    foreach (DataSetSyncManager.GlobalNumberListRow row in ds.GlobalNumberList)
                    {
                        if (!dNumberList.ContainsKey(row.Number))
                        {
                            dNumberList.Add(row.Number, row);
                            // Only rows whose SiteID is the sender's local id are indexed by
                            // owner. Numbers of other sites stay only in dNumberList, where they
                            // count as conflicts.
                            if (row.SiteID == iLocalSenderSiteID && row.OwnerType == (int)OwnerType.User)
                            {
                                if (!dUserToNumber.ContainsKey(row.OwnerID))
                                {
                                    dUserToNumber.Add(row.OwnerID, new List<DataSetSyncManager.GlobalNumberListRow>());
                                }
                                dUserToNumber[row.OwnerID].Add(row);
                            }
                            if (row.SiteID == iLocalSenderSiteID && row.OwnerType == (int)OwnerType.Group)
                            {
                                if (!dGroupToNumber.ContainsKey(row.OwnerID))
                                {
                                    dGroupToNumber.Add(row.OwnerID, new List<DataSetSyncManager.GlobalNumberListRow>());
                                }
                                dGroupToNumber[row.OwnerID].Add(row);
                            }
                        }
                    }

                    // The summary block is assembled and written only when verbose tracing is
                    // enabled.
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Existing Data summary:");
                        StringBuilder info = new StringBuilder(1000);

                        info.AppendLine(String.Format("GlobalUsers: {0}", dGlobalUserNameList.Count));
                        info.AppendLine(String.Format("GlobalUserEmailAddresses: {0}", dGlobalUserEmailAddressList.Count));
                        info.AppendLine(String.Format("GlobalGroups: {0}", dGlobalGroupNameList.Count));
                        info.AppendLine(String.Format("GlobalNumbers: {0}", dNumberList.Count));

                        info.AppendLine(String.Format("Users in message: {0}", this.m_FullPayLoad.UserItems.Length));
                        info.AppendLine(String.Format("Groups in message: {0}", this.m_FullPayLoad.GroupItems.Length));
                        info.AppendLine(String.Format("Relations in message: {0}", this.m_FullPayLoad.RelationItems.Length));
                        info.AppendLine(String.Format("Removed Relations in message: {0}", this.m_FullPayLoad.RemovedRelationItems.Length));

                        SWConfigDataSharedLib.Tracing.STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, info.ToString());
                    }

                    //
                    // Process users and groups
                    //
                    foreach (SyncUserItem userItem in this.m_FullPayLoad.UserItems)
                    {
                        // A UserID not yet known for the sender site becomes a new external user
                        // stamped with the message timestamp. If GetUniqueUserName returns null,
                        // because even the suffixed name is taken elsewhere, the user is not
                        // added.
                        if (!dExternalUsersLocal.ContainsKey(userItem.UserID))
                        {
                            STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "User '{0}' is unknown and will be added as external user.", userItem.Name);

                            String sNewUserName = GetUniqueUserName(this.SenderSide, iLocalSenderSiteID, userItem, dGlobalUserNameList);
                            if (sNewUserName != null)
                            {
                                ds.ExternalUsers.AddExternalUsersRow(SiteRow, userItem.UserID, sNewUserName, this.lTimestamp, userItem.Comment, userItem.EMailAddr, userItem.LoginDeviceType, userItem.ChatUserId);
                            }
                        }
                        else
                        {
                            STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "User '{0}' is already known.", userItem.Name);

                            // A known user is only updated when its stored timestamp is older than
                            // the message: stored 1000 against a message at 1200 is updated,
                            // against 900 it is left alone. Each field is assigned only when it
                            // differs or is null, so a row whose values already match stays
                            // unmodified.
                            if (dExternalUsersLocal[userItem.UserID].TimeStamp < this.lTimestamp)
                            {
                                String sNewUserName = GetUniqueUserName(this.SenderSide, iLocalSenderSiteID, userItem, dGlobalUserNameList);
                                if (sNewUserName != null)
                                {
                                    if (dExternalUsersLocal[userItem.UserID].IsCommentNull() || dExternalUsersLocal[userItem.UserID].Comment != userItem.Comment)
                                    {
                                        dExternalUsersLocal[userItem.UserID].Comment = userItem.Comment;
                                    }
                                    if (dExternalUsersLocal[userItem.UserID].Name != sNewUserName)
                                    {
                                        dExternalUsersLocal[userItem.UserID].Name = sNewUserName;
                                    }
                                    if (dExternalUsersLocal[userItem.UserID].IsEMailAddrNull() || dExternalUsersLocal[userItem.UserID].EMailAddr != userItem.EMailAddr)
                                    {
                                        dExternalUsersLocal[userItem.UserID].EMailAddr = userItem.EMailAddr;
                                    }
                                    if (dExternalUsersLocal[userItem.UserID].IsChatUserIdNull() || dExternalUsersLocal[userItem.UserID].ChatUserId != userItem.ChatUserId)
                                    {
                                        dExternalUsersLocal[userItem.UserID].ChatUserId = userItem.ChatUserId;
                                    }
                                    if (dExternalUsersLocal[userItem.UserID].IsLoginDeviceTypeNull() || dExternalUsersLocal[userItem.UserID].LoginDeviceType != userItem.LoginDeviceType)
                                    {
                                        dExternalUsersLocal[userItem.UserID].LoginDeviceType = userItem.LoginDeviceType;
                                    }
                                }
                            }
                            // Every user present in the message leaves the to-delete set, whether
                            // or not its fields were updated.
                            dExternalUsersSync.Remove(userItem.UserID);
                        }
                    }

                    STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Adding new users done");

                    //
                    // Process UserEmailAddresses
                    //
                    if (this.m_FullPayLoad.UserEmailAddresses != null)
                    {
                        // The whole e-mail step, including deletion of leftovers, runs only when
                        // the payload carries an address list. A null list leaves the sender's
                        // stored addresses untouched.
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Processing {0} UserEmail addresses...", this.m_FullPayLoad.UserEmailAddresses.Length);
                        foreach (SyncUserEmailAddress address in this.m_FullPayLoad.UserEmailAddresses)
                        {
                            // The address is trimmed in place on the payload item, so the lookups
                            // below use the same form as the trimmed dictionary keys.
                            address.Address = address.Address.Trim();
                            // An address registered globally for a different site is not imported;
                            // a warning event is logged instead. A local copy of that address for
                            // the sender site stays in the to-delete set.
                            if (dGlobalUserEmailAddressList.ContainsKey(address.Address) && dGlobalUserEmailAddressList[address.Address].SiteID != iLocalSenderSiteID)
                            {
                                SEventLog.Log(SEventLog.IpPbxService.IpPbxServiceCDS, System.Diagnostics.EventLogEntryType.Warning, EventCategoryConfigDataStore.MessageIDs.E_CDS_GLOBAL_USER_EMAIL_ADDRESS_ALREADY_KNOWN, dGlobalUserEmailAddressList[address.Address].Address);
                                STrace.Trace(ClassTrace.TraceSwitch.TraceWarning, ClassTrace.Category, "ProcessFullSync", "UserEmail address '{0}' is already known from another side.", address.Address);
                            }
                            else
                            {
                                // An unknown address is added for the sender site with its owner,
                                // its type and the message timestamp.
                                if (!dExternalUserEmailAddressesLocal.ContainsKey(address.Address))
                                {
                                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "UserEmail address '{0}' is unknown and will be added as external user email.", address.Address);


                                    ds.ExternalUserEmailAddresses.AddExternalUserEmailAddressesRow(SiteRow, address.UserID, address.Address, (Int16)address.AddressType, this.lTimestamp);
                                }
                                else
                                {
                                    // A known address is updated only when its stored timestamp is
                                    // older, and then it also receives the message timestamp. In
                                    // either case it is kept by leaving the to-delete set.
                                    if (dExternalUserEmailAddressesLocal[address.Address].TimeStamp < this.lTimestamp)
                                    {
                                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "UserEmailAddress '{0}' is already known.", address.Address);

                                        if (dExternalUserEmailAddressesLocal[address.Address].OwnerID != address.UserID)
                                        {
                                            dExternalUserEmailAddressesLocal[address.Address].OwnerID = address.UserID;
                                        }
                                        if (dExternalUserEmailAddressesLocal[address.Address].Type != (Int16)address.AddressType)
                                        {
                                            dExternalUserEmailAddressesLocal[address.Address].Type = (Int16)address.AddressType;
                                        }
                                        dExternalUserEmailAddressesLocal[address.Address].TimeStamp = this.lTimestamp;
                                    }
                                    dExternalUserEmailAddresses.Remove(address.Address);
                                }
                            }
                        }
                        //
                        // Delete the rest
                        //
                        foreach (DataSetSyncManager.ExternalUserEmailAddressesRow row in dExternalUserEmailAddresses.Values)
                        {
                            // if this data is received fro the site it is added from, it is know to send us no more data for this site
                            row.Delete();
                        }

                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Adding, deleting updating user email addresses done");
                    }

                    // Groups follow the same add, update or keep pattern as users. New groups are
                    // also put into dExternalGroupsLocal, so a GroupID repeated within the message
                    // is treated as known the second time.
                    foreach (SyncGroupItem groupItem in this.m_FullPayLoad.GroupItems)
                    {
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Checking Group {0}", groupItem.Name);
                        if (!dExternalGroupsLocal.ContainsKey(groupItem.GroupID))
                        {
                            STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Group is unknown and will be added as external group.");

                            String sNewGroupName = GetUniqueGroupName(this.SenderSide, iLocalSenderSiteID, groupItem, dGlobalGroupNameList);
                            if (sNewGroupName != null)
                            {
                                DataSetSyncManager.ExternalGroupRow newRow = ds.ExternalGroup.AddExternalGroupRow(SiteRow, sNewGroupName, this.lTimestamp, groupItem.GroupID, groupItem.Description);

                                dExternalGroupsLocal.Add(newRow.GroupID, newRow);
                            }
                        }
                        else
                        {
                            STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Group is already known.");

                            // For an older stored group only the name is refreshed. The
                            // description is set when the group is added and is not changed here.
                            if (dExternalGroupsLocal[groupItem.GroupID].Timestamp < this.lTimestamp)
                            {
                                String sNewGroupName = GetUniqueGroupName(this.SenderSide, iLocalSenderSiteID, groupItem, dGlobalGroupNameList);
                                STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Modified Name: {0}", sNewGroupName);
                                if (sNewGroupName != null)
                                {
                                    // update external name
                                    if (dExternalGroupsLocal[groupItem.GroupID].Name != sNewGroupName)
                                    {
                                        dExternalGroupsLocal[groupItem.GroupID].Name = sNewGroupName;
                                    }
                                }
                            }
                            // A known group leaves the to-delete set even when its name could not
                            // be made unique.
                            dExternalGroupsSync.Remove(groupItem.GroupID);
                        }

                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Checking Group {0} done", groupItem.Name);
                    }
                    STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Adding new groups done");

                    //
                    // Remove old users and groups
                    //
                    foreach (DataSetSyncManager.ExternalUsersRow oldRow in dExternalUsersSync.Values)
                    {
                        // Sender-site users the message no longer lists are deleted here, before
                        // numbers are processed. Their numbers are therefore out of dNumberList
                        // and out of the postfix list built from it.
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Deleting user {0}", oldRow.Name);
                        if (dUserToNumber.ContainsKey(oldRow.UserID))
                        {
                            foreach (DataSetSyncManager.GlobalNumberListRow numberRow in dUserToNumber[oldRow.UserID])
                            {
                                // The dGlobalNumbers is not updated while the dataset is updated
                                dNumberList.Remove(numberRow.Number);
                            }
                            dUserToNumber[oldRow.UserID].Clear();
                            dUserToNumber.Remove(oldRow.UserID);
                        }
                        oldRow.Delete();
                    }
                    foreach (DataSetSyncManager.ExternalGroupRow oldRow in dExternalGroupsSync.Values)
                    {
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Deleting group {0}", oldRow.Name);
                        if (dGroupToNumber.ContainsKey(oldRow.GroupID))
                        {
                            foreach (DataSetSyncManager.GlobalNumberListRow numberRow in dGroupToNumber[oldRow.GroupID])
                            {
                                // The dGlobalNumbers is not updated while the dataset is updated
                                dNumberList.Remove(numberRow.Number);
                            }
                            dGroupToNumber[oldRow.GroupID].Clear();
                            dGroupToNumber.Remove(oldRow.GroupID);
                        }
                        // Deleting a group also deletes all of its membership rows and drops its
                        // entry, so the member step below no longer sees it.
                        if (dExternalMemberships.ContainsKey(oldRow.GroupID))
                        {
                            foreach (DataSetSyncManager.ExternalMembershipRow membershipRow in dExternalMemberships[oldRow.GroupID].Values)
                            {
                                membershipRow.Delete();
                            }
                            dExternalMemberships[oldRow.GroupID].Clear();
                            dExternalMemberships.Remove(oldRow.GroupID);
                        }
                        oldRow.Delete();
                    }
                    // The maps are emptied once their leftovers are marked deleted; the rows stay
                    // in ds until UpdateDataSet saves them.
                    dExternalUsersSync.Clear();
                    dExternalGroupsSync.Clear();

                    STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Deleting old users and groups done");

                    // The postfix list is built from the remaining global numbers.
                    // FirstMatchOrSearchNumber maps each incoming number to the key used for the
                    // conflict check against dNumberList.
                    InvariantPostFixNumberList nl = new InvariantPostFixNumberList(dNumberList.Keys.ToArray<string>());

                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Updating user numbers");

                    //
                    // Process and update user numbers
                    //
                    foreach (SyncUserItem userItem in this.m_FullPayLoad.UserItems)
                    {
                        // Plain numbers are handled in four ways. A number held by another site is
                        // skipped with a warning event. One already stored for this same user is
                        // kept and set to not hidden and not fax. One stored for a different owner
                        // sets bIntegrityError. Anything else is added.
                        foreach (string sNumber in userItem.Numbers)
                        {
                            string sInvariantNumber = nl.FirstMatchOrSearchNumber(sNumber);
                            STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Checking number {0}, postfix invariant number is {1}", sNumber, sInvariantNumber);

                            // Only numbers owned by a site other than the sender count as
                            // conflicts; numbers of the sender itself fall through to the checks
                            // against its stored rows.
                            if (dNumberList.ContainsKey(sInvariantNumber) && dNumberList[sInvariantNumber].SiteID != iLocalSenderSiteID)
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceWarning, ClassTrace.Category, "ProcessFullSync", "The number {0} of user {1} is not unique and will not be imported from sync message", sNumber, userItem.Name);
                                SEventLog.Log(SEventLog.IpPbxService.IpPbxServiceCDS, System.Diagnostics.EventLogEntryType.Warning, EventCategoryConfigDataStore.MessageIDs.E_CDS_GLOBAL_USER_GROUP_NUMBER_ALREADY_KNOWN, sNumber, String.Format("{0}({1})", userItem.Name, this.SenderSide.MasterServer));
                                // Do not update existing numbers
                            }
                            else if (dExternalNumbersSync.ContainsKey(sNumber))
                            {
                                // The ownership check uses the raw number, not the
                                // postfix-invariant one, as the key into the sender's stored
                                // number rows.
                                if (dExternalNumbersSync[sNumber].OwnerType == (int)OwnerType.User
                                    && dExternalNumbersSync[sNumber].OwnerID == userItem.UserID)
                                {
                                    if (dExternalNumbersSync[sNumber].Hide)
                                    {
                                        // set to non hide number
                                        dExternalNumbersSync[sNumber].Hide = false;
                                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Remove Hide flag for number {0} to user {1}", sNumber, userItem.Name);
                                    }
                                    if (dExternalNumbersSync[sNumber].IsFaxNumber)
                                    {
                                        // standard number can not be fax numbers
                                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Removing IsFaxNumber flag for number {0} to user {1}", sNumber, userItem.Name);
                                        dExternalNumbersSync[sNumber].IsFaxNumber = false;
                                    }

                                    dExternalNumbersSync.Remove(sNumber);
                                }
                                else
                                {
                                    // The number belongs to another owner at the sender site. Its
                                    // row is not removed from the to-delete set, so it is deleted
                                    // with the leftovers, and after saving a full sync with a
                                    // reply request is queued.
                                    bIntegrityError = true;
                                }
                            }
                            else
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Adding new number {0} to user {1}", sNumber, userItem.Name);

                                // New rows get the message's owner. The last two flags differ per
                                // list: false,false for plain numbers, false,true for hidden ones
                                // and true,false for fax numbers, matching the flags the update
                                // branches set.
                                ds.ExternalNumbers.AddExternalNumbersRow(SiteRow, (Int16)OwnerType.User, userItem.UserID, false, sNumber, false, false);
                            }
                        }

                        // Hidden numbers follow the same four cases, except that a stored row is
                        // set to hidden and not fax.
                        foreach (string sNumber in userItem.HiddenNumbers)
                        {
                            string sInvariantNumber = nl.FirstMatchOrSearchNumber(sNumber);
                            STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Checking for hidden number {0}, postfix invariant number is {1}", sNumber, sInvariantNumber);

                            if (dNumberList.ContainsKey(sInvariantNumber) && dNumberList[sInvariantNumber].SiteID != iLocalSenderSiteID)
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceWarning, ClassTrace.Category, "ProcessFullSync", "The number {0} of user {1} is not unique and will not be imported from sync message", sNumber, userItem.Name);
                                SEventLog.Log(SEventLog.IpPbxService.IpPbxServiceCDS, System.Diagnostics.EventLogEntryType.Warning, EventCategoryConfigDataStore.MessageIDs.E_CDS_GLOBAL_USER_GROUP_NUMBER_ALREADY_KNOWN, sNumber, String.Format("{0}({1})", userItem.Name, this.SenderSide.MasterServer));
                                // Do not update existing numbers
                            }
                            else if (dExternalNumbersSync.ContainsKey(sNumber))
                            {
                                if (dExternalNumbersSync[sNumber].OwnerType == (int)OwnerType.User
                                    && dExternalNumbersSync[sNumber].OwnerID == userItem.UserID)
                                {
                                    if (!dExternalNumbersSync[sNumber].Hide)
                                    {
                                        // set hide flag
                                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Set Hide flag for number {0} to user {1}", sNumber, userItem.Name);
                                        dExternalNumbersSync[sNumber].Hide = true;
                                    }
                                    if (dExternalNumbersSync[sNumber].IsFaxNumber)
                                    {
                                        // standard number can not be fax numbers
                                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Removing IsFaxNumber flag for number {0} to user {1}", sNumber, userItem.Name);
                                        dExternalNumbersSync[sNumber].IsFaxNumber = false;
                                    }

                                    dExternalNumbersSync.Remove(sNumber);
                                }
                                else
                                {
                                    bIntegrityError = true;
                                }
                            }
                            else
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Adding new hidden number {0} to user {1}", sNumber, userItem.Name);

                                ds.ExternalNumbers.AddExternalNumbersRow(SiteRow, (Int16)OwnerType.User, userItem.UserID, false, sNumber, false, true);
                            }
                        }

                        // Fax numbers follow the same four cases, except that a stored row is set
                        // to not hidden and fax.
                        foreach (string sNumber in userItem.FaxNumbers)
                        {
                            string sInvariantNumber = nl.FirstMatchOrSearchNumber(sNumber);
                            STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Checking for fax number {0}, postfix invariant number is {1}", sNumber, sInvariantNumber);

                            if (dNumberList.ContainsKey(sInvariantNumber) && dNumberList[sInvariantNumber].SiteID != iLocalSenderSiteID)
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceWarning, ClassTrace.Category, "ProcessFullSync", "The fax number {0} of user {1} is not unique and will not be imported from sync message", sNumber, userItem.Name);
                                SWConfigDataSharedLib.Tracing.SEventLog.Log(SEventLog.IpPbxService.IpPbxServiceCDS, System.Diagnostics.EventLogEntryType.Warning, EventCategoryConfigDataStore.MessageIDs.E_CDS_GLOBAL_USER_GROUP_NUMBER_ALREADY_KNOWN, sNumber, String.Format("{0}({1})", userItem.Name, this.SenderSide.MasterServer));
                                // Do not update existing numbers
                            }
                            else if (dExternalNumbersSync.ContainsKey(sNumber))
                            {
                                if (dExternalNumbersSync[sNumber].OwnerType == (int)OwnerType.User
                                    && dExternalNumbersSync[sNumber].OwnerID == userItem.UserID)
                                {
                                    if (dExternalNumbersSync[sNumber].Hide)
                                    {
                                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Remove Hide flag for number {0} to user {1}", sNumber, userItem.Name);
                                        dExternalNumbersSync[sNumber].Hide = false;
                                    }
                                    if (!dExternalNumbersSync[sNumber].IsFaxNumber)
                                    {
                                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Set IsFaxNumber flag for number {0} to user {1}", sNumber, userItem.Name);
                                        dExternalNumbersSync[sNumber].IsFaxNumber = true;
                                    }

                                    dExternalNumbersSync.Remove(sNumber);
                                }
                                else
                                {
                                    bIntegrityError = true;
                                }
                            }
                            else
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Adding new fax number {0} to user {1}", sNumber, userItem.Name);

                                ds.ExternalNumbers.AddExternalNumbersRow(SiteRow, (Int16)OwnerType.User, userItem.UserID, false, sNumber, true, false);
                            }
                        }
                    }

                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Updating group numbers and members");

                    //
                    // Process and update group numbers and memberships
                    //
                    foreach (SyncGroupItem groupItem in this.m_FullPayLoad.GroupItems)
                    {
                        // Group numbers repeat the user logic with OwnerType.Group and the GroupID
                        // as owner. Groups have plain and hidden numbers only, and IsFaxNumber is
                        // not touched.
                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Sync Numbers of Group {0}", groupItem.Name);
                        foreach (string sNumber in groupItem.Numbers)
                        {
                            string sInvariantNumber = nl.FirstMatchOrSearchNumber(sNumber);
                            STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Checking for group number {0}, postfix invariant number is {1}", sNumber, sInvariantNumber);

                            if (dNumberList.ContainsKey(sInvariantNumber) && dNumberList[sInvariantNumber].SiteID != iLocalSenderSiteID)
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceWarning, ClassTrace.Category, "ProcessFullSync", "The number {0} of group {1} is not unique and will not be imported from sync message", sNumber, groupItem.Name);
                                SWConfigDataSharedLib.Tracing.SEventLog.Log(SEventLog.IpPbxService.IpPbxServiceCDS, System.Diagnostics.EventLogEntryType.Warning, EventCategoryConfigDataStore.MessageIDs.E_CDS_GLOBAL_USER_GROUP_NUMBER_ALREADY_KNOWN, sNumber, String.Format("{0}({1})", groupItem.Name, this.SenderSide.MasterServer));
                                // Do not update existing numbers
                            }
                            else if (dExternalNumbersSync.ContainsKey(sNumber))
                            {
                                if (dExternalNumbersSync[sNumber].OwnerType == (int)OwnerType.Group
                                    && dExternalNumbersSync[sNumber].OwnerID == groupItem.GroupID)
                                {
                                    if (dExternalNumbersSync[sNumber].Hide)
                                    {
                                        // set to non hide number
                                        dExternalNumbersSync[sNumber].Hide = false;
                                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Remove Hide flag for number {0} of group {1}", sNumber, groupItem.Name);
                                    }
                                    STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Number {1} of Group {0} already known.", groupItem.Name, sNumber);
                                    dExternalNumbersSync.Remove(sNumber);
                                }
                                else
                                {
                                    bIntegrityError = true;
                                }
                            }
                            else
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Adding new number {0} to group {1}", sNumber, groupItem.Name);

                                ds.ExternalNumbers.AddExternalNumbersRow(SiteRow, (Int16)OwnerType.Group, groupItem.GroupID, false, sNumber, false, false);
                            }
                        }
                        foreach (string sNumber in groupItem.HiddenNumbers)
                        {
                            string sInvariantNumber = nl.FirstMatchOrSearchNumber(sNumber);
                            STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Checking for hidden group number {0}, postfix invariant number is {1}", sNumber, sInvariantNumber);

                            if (dNumberList.ContainsKey(sInvariantNumber) && dNumberList[sInvariantNumber].SiteID != iLocalSenderSiteID)
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceWarning, ClassTrace.Category, "ProcessFullSync", "The number {0} of group {1} is not unique and will not be imported from sync message", sNumber, groupItem.Name);
                                SWConfigDataSharedLib.Tracing.SEventLog.Log(SEventLog.IpPbxService.IpPbxServiceCDS, System.Diagnostics.EventLogEntryType.Warning, EventCategoryConfigDataStore.MessageIDs.E_CDS_GLOBAL_USER_GROUP_NUMBER_ALREADY_KNOWN, sNumber, String.Format("{0}({1})", groupItem.Name, this.SenderSide.MasterServer));
                                // Do not update existing numbers
                            }
                            else if (dExternalNumbersSync.ContainsKey(sNumber))
                            {
                                if (dExternalNumbersSync[sNumber].OwnerType == (int)OwnerType.Group
                                    && dExternalNumbersSync[sNumber].OwnerID == groupItem.GroupID)
                                {
                                    if (!dExternalNumbersSync[sNumber].Hide)
                                    {
                                        // set hide flag
                                        STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Set Hide flag for number {0} to group {1}", sNumber, groupItem.Name);
                                        dExternalNumbersSync[sNumber].Hide = true;
                                    }
                                    STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Number {1} of Group {0} already known.", groupItem.Name, sNumber);
                                    dExternalNumbersSync.Remove(sNumber);
                                }
                                else
                                {
                                    bIntegrityError = true;
                                }
                            }
                            else
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Adding new number {0} to group {1}", sNumber, groupItem.Name);

                                ds.ExternalNumbers.AddExternalNumbersRow(SiteRow, (Int16)OwnerType.Group, groupItem.GroupID, false, sNumber, false, true);
                            }
                        }

                        // because the memberships are independent we can delete atfter processing each groups
                        int[] aMembers = groupItem.Members;
                        // Each listed member is looked up in the group's existing memberships. If
                        // found, it is removed from that map so it is kept; otherwise a new row is
                        // added. A group with no stored memberships gets all of its members added.
                        foreach (int member in aMembers)
                        {
                            STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Check member {1} of group {0}", groupItem.Name, member);
                            if (dExternalMemberships.ContainsKey(groupItem.GroupID))
                            {
                                if (dExternalMemberships[groupItem.GroupID].ContainsKey(member))
                                {
                                    dExternalMemberships[groupItem.GroupID].Remove(member);

                                    STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Member {1} of group {0} already known", groupItem.Name, member);
                                }
                                else
                                {
                                    STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Adding member to group {0}", groupItem.Name);

                                    ds.ExternalMembership.AddExternalMembershipRow(SiteRow, member, groupItem.GroupID);
                                }
                            }
                            else
                            {
                                ds.ExternalMembership.AddExternalMembershipRow(SiteRow, member, groupItem.GroupID);
                            }
                        }
                        // Members still left in the group's map are no longer listed by the sender
                        // and are deleted.
                        if (dExternalMemberships.ContainsKey(groupItem.GroupID))
                        {
                            STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Deleting old members from group {0}", groupItem.Name);
                            foreach (DataSetSyncManager.ExternalMembershipRow emRow in dExternalMemberships[groupItem.GroupID].Values)
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Deleting member from group {0}", groupItem.Name);

                                emRow.Delete();
                            }
                        }
                    }
                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Deleting numbers");
                    //
                    // Delete the rest
                    //
                    foreach (DataSetSyncManager.ExternalNumbersRow row in dExternalNumbersSync.Values)
                    {
                        // if this data is received fro the site it is added from, it is know to send us no more data for this site
                        if (row.RowState != DataRowState.Detached || row.RowState != DataRowState.Deleted)
                        {
                            // Number rows left at this point were claimed by no user or group in
                            // the message, or belong to a different owner than the message states,
                            // and are deleted.
                            STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Delete number {0}", row.Number);
                            row.Delete();
                        }
                    }

                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Signal Relations ({0} items and {1} removed ids", this.m_FullPayLoad.RelationItems.Length, this.m_FullPayLoad.RemovedRelationItems.Length);

                    //
                    // Update relations
                    //
                    foreach (SyncRelationItem relationItem in this.m_FullPayLoad.RelationItems)
                    {
                        // Relations naming a site this server does not know are skipped with a
                        // warning, because their site ids could not be mapped to local ids through
                        // GetLocalSiteID.
                        if (!SyncManager.IsKnownSiteID(relationItem.gSenderSiteID)
                            || !SyncManager.IsKnownSiteID(relationItem.gReceiverSiteID))
                        {
                            STrace.Trace(ClassTrace.TraceSwitch.TraceWarning, ClassTrace.Category, "ProcessFullSync", "Message contains Signal Relations with unknown peer site");

                            continue;
                        }

                        DataSetSyncManager.SignalRelationsRow newRow;

                        // A relation with a known GlobalID is updated in place. Otherwise a
                        // detached new row is prepared, and it is only added after the duplicate
                        // check below.
                        if (dSignalRelations.ContainsKey(relationItem.gGlobalID))
                        {
                            // Update local copy
                            newRow = dSignalRelations[relationItem.gGlobalID];

                            if (newRow.SiteId != SyncManager.GetLocalSiteID(relationItem.gSenderSiteID))
                            {
                                newRow.SiteId = SyncManager.GetLocalSiteID(relationItem.gSenderSiteID);
                            }
                            if (newRow.SignalToSiteId != SyncManager.GetLocalSiteID(relationItem.gReceiverSiteID))
                            {
                                newRow.SignalToSiteId = SyncManager.GetLocalSiteID(relationItem.gReceiverSiteID);
                            }
                            if (newRow.Type != (Int32)relationItem.eType)
                            {
                                newRow.Type = (Int32)relationItem.eType;
                            }
                        }
                        else
                        {
                            // Add new row
                            newRow = ds.SignalRelations.NewSignalRelationsRow();
                            newRow.GlobalID = relationItem.gGlobalID;
                            newRow.SiteId = SyncManager.GetLocalSiteID(relationItem.gSenderSiteID);
                            newRow.SignalToSiteId = SyncManager.GetLocalSiteID(relationItem.gReceiverSiteID);
                            newRow.Type = (Int32)relationItem.eType;
                        }

                        // For both the sender and the receiver side, either the group column or
                        // the user column is filled and the other is nulled, so each processed
                        // relation refers to exactly one kind of owner per side.
                        if (relationItem.eSenderType == OwnerType.Group)
                        {
                            if (newRow.IsGroupIdNull() || newRow.GroupId != relationItem.iSenderID)
                            {
                                newRow.GroupId = relationItem.iSenderID;
                            }
                            if (!newRow.IsUserIdNull())
                            {
                                newRow.SetUserIdNull();
                            }
                        }
                        else
                        {
                            if (newRow.IsUserIdNull() || newRow.UserId != relationItem.iSenderID)
                            {
                                newRow.UserId = relationItem.iSenderID;
                            }
                            if (!newRow.IsGroupIdNull())
                            {
                                newRow.SetGroupIdNull();
                            }
                        }

                        if (relationItem.eReceiverType == OwnerType.Group)
                        {
                            if (newRow.IsSignalToGroupIdNull() || newRow.SignalToGroupId != relationItem.iReceiverID)
                            {
                                newRow.SignalToGroupId = relationItem.iReceiverID;
                            }
                            if (!newRow.IsSignalToUserIdNull())
                            {
                                newRow.SetSignalToUserIdNull();
                            }
                        }
                        else
                        {
                            if (newRow.IsSignalToUserIdNull() || newRow.SignalToUserId != relationItem.iReceiverID)
                            {
                                newRow.SignalToUserId = relationItem.iReceiverID;
                            }
                            if (!newRow.IsSignalToGroupIdNull())
                            {
                                newRow.SetSignalToGroupIdNull();
                            }
                        }

                        // A new relation is added only when no existing row has the same four
                        // owner ids, site, target site and type. bAdd is set when such a row is
                        // found, and then the row is not added even though its GlobalID differs.
                        if (!dSignalRelations.ContainsKey(relationItem.gGlobalID))
                        {
                            try
                            {
                                bool bAdd = false;
                                int iSignalToGroupID;
                                int iSignalToUserID;
                                int iUserID;
                                int iGroupID;
                                DataSetSyncManager.SignalRelationsRow otherRow;
                                // Null owner ids are read as 0 on both sides, so the comparison
                                // treats a null id and an id of 0 as equal.
                                GetSignalRowIntValues(newRow, out iSignalToGroupID, out iSignalToUserID, out iUserID, out iGroupID);
                                // The scan walks every SignalRelations row in the dataset,
                                // including rows added earlier in this same loop.
                                foreach (Object item in ds.SignalRelations)
                                {
                                    int currSignalToGroupID;
                                    int currSignalToUserID;
                                    int currUserID;
                                    int currGroupID;
                                    otherRow = (DataSetSyncManager.SignalRelationsRow)item;
                                    GetSignalRowIntValues(otherRow, out currSignalToGroupID, out currSignalToUserID, out currUserID, out currGroupID);
                                    if (iSignalToGroupID.Equals(currSignalToGroupID)
                                        && iSignalToUserID.Equals(currSignalToUserID)
                                        && iUserID.Equals(currUserID)
                                        && iGroupID.Equals(currGroupID))
                                    {
                                        if (otherRow.SiteId.Equals(newRow.SiteId))
                                        {
                                            if (otherRow.SignalToSiteId.Equals(newRow.SignalToSiteId))
                                            {
                                                if (otherRow.Type.Equals(newRow.Type))
                                                {
                                                    bAdd = true;
                                                    break;
                                                }
                                            }
                                        }
                                    }
                                }
                                if (!bAdd)
                                {
                                    ds.SignalRelations.AddSignalRelationsRow(newRow);
                                    // Recording the new row under its GlobalID lets a later
                                    // relation or a removed id in this same message find it.
                                    dSignalRelations.Add(newRow.GlobalID, newRow); // update internal locking version as well
                                    STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Adding SignalRelation {0}", newRow.GlobalID);
                                }
                                else
                                {
                                    SWConfigDataSharedLib.Tracing.STrace.Trace(ClassTrace.TraceSwitch.TraceWarning, ClassTrace.Category, "ProcessFullSync", "Proccessing already existings relation with diffrerent GlobalID");
                                }

                            }
                            catch (InvalidConstraintException e)
                            {
                                // A constraint violation while adding is traced and that relation
                                // is skipped; the rest of the sync continues.
                                STrace.Trace(ClassTrace.TraceSwitch.TraceWarning, ClassTrace.Category, "ProcessFullSync", "Adding SignalRelation failed: {0}, {1}, From {2}:{3} To From {4}:{5}"
                                    , e.GetType().Name, e.Message, newRow.SiteId, relationItem.iSenderID, newRow.SignalToSiteId, relationItem.iReceiverID);
                            }
                        }
                        else
                        {
                            // An existing row whose values already matched stays Unchanged,
                            // because every setter above is guarded by a comparison.
                            if (newRow.RowState == DataRowState.Unchanged)
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "SignalRelation unchanged {0}", newRow.GlobalID);
                            }
                            else
                            {
                                STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Updating SignalRelation {0}", newRow.GlobalID);

                            }
                        }
                    }

                    // A removed id is deleted only when a local relation with that GlobalID
                    // exists; unknown ids are ignored.
                    foreach (Guid id in this.m_FullPayLoad.RemovedRelationItems)
                    {
                        if (dSignalRelations.ContainsKey(id))
                        {
                            STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Deleting SignalRelation {0}", id);
                            dSignalRelations[id].Delete();
                        }
                    }

                    SyncManager.GetTimestamp(this.lTimestamp);

                    // Save all
                    int iChanges = dm.UpdateDataSet(ds);

                    // Avatars are updated only when the payload's bitmap flag is set, and only
                    // after the dataset has been saved.
                    if (this.m_FullPayLoad.m_bIncludeBitmaps)
                    {
                        // Update avatars
                        AvatarBitmapManager.UpdateAvatarBitmaps(iLocalSenderSiteID, this.m_FullPayLoad.AvatarBitmaps);
                    }

                    // The sender's sync date is updated once its data has been saved.
                    SyncManager.UpdateSyncDate(this.SenderSide);

                    // At most one follow-up broadcast is queued, by priority. An integrity error
                    // or a new sender site queues a full sync that asks for a reply. Otherwise any
                    // saved change (iChanges above 0) queues one without a reply request, and with
                    // no changes nothing is queued.
                    if (bIntegrityError)
                    {
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Not all (number) information could be processed in one step. A fullsync with reply request will be enqueued", this.SenderSide.MasterServer);
                        SyncManager.AddAction(new SyncManager.BroadcastSyncMessageAction(true));
                    }
                    else if (bNewSite)
                    {
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "{0} is a new site. A fullsync with reply request will be enqueued", this.SenderSide.MasterServer);
                        SyncManager.AddAction(new SyncManager.BroadcastSyncMessageAction(true));
                    }
                    else if (iChanges > 0)
                    {
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "The routing database has been chnaged by this message. A fullsync without reply request will be enqueued");
                        SyncManager.AddAction(new SyncManager.BroadcastSyncMessageAction(false));
                    }

                    // Both notifications run after every applied full sync, even when nothing
                    // changed.
                    ChangeManager.NotifyLdapReloadCache();

                    Server.PhonebookManager.PhonebookManager.SetDirty();
                }
                else
                {
                    STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Message is a delete request");

                    // Need to be removed
                    try
                    {
                        // The removal is queued for the sender's local site id. Any exception from
                        // the lookup or the queueing is caught and traced, and the method still
                        // returns true.
                        SyncManager.AddAction(new SyncManager.RemoveSiteAction(SyncManager.GetLocalSiteID(this.SenderSide.IpPbxSiteID)));
                    }
                    catch
                    {
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Unknwon site can not be deleted.");
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure inside the reconciliation is traced, written to the event log as a
                // fatal sync error, and makes the result false.
                STrace.Trace(ClassTrace.TraceSwitch.TraceError, ClassTrace.Category, "ProcessFullSync", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }

                SWConfigDataSharedLib.Tracing.SEventLog.Log(SEventLog.IpPbxService.IpPbxServiceCDS, System.Diagnostics.EventLogEntryType.Error, EventCategoryConfigDataStore.MessageIDs.E_CDS_SYNC_FATAL_ERROR, ex.Message);
                retVal = false;
            }

            // update history
            List<SyncServerItem> newList = new List<SyncServerItem>(this.aSiteHistory);
            // This site is appended after processing, on success and on failure alike, so a
            // forwarded copy or a later echo carries it and is recognised as a loop. The early
            // drops above return before this point.
            newList.Add(SyncManager.GetThisSite());
            this.aSiteHistory = newList.ToArray();

            return retVal;
        }

        private bool ProcessUpdateSync(int iPortID)
        {
            SWConfigDataSharedLib.Tracing.STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessUpdateSync", "()");

            return false;
        }

        /// <summary>
        /// Returns the trimmed name if no other site uses it, otherwise the name with the sender's
        /// master server appended, otherwise null. The map ignores case, so an incoming 'Sales'
        /// that clashes with 'sales' from another site becomes 'Sales (M1)' when the sender's
        /// master server is M1. If 'Sales (M1)' is also taken elsewhere, the result is null. A
        /// clash with the sender's own site does not count.
        /// </summary>
        private static String GetUniqueUserName(SyncServerItem SenderSite, int iLocalSenderSiteID, SyncUserItem userItem, Dictionary<String, DataSetSyncManager.GlobalUserListRow> dGlobalUserNameList)
        {
            string sUserName = userItem.Name.Trim();
            bool uniqueName = true;
            if (dGlobalUserNameList.ContainsKey(sUserName) && dGlobalUserNameList[sUserName].SiteID != iLocalSenderSiteID)
            {
                sUserName = String.Format("{0} ({1})", sUserName, SenderSite.MasterServer);
                STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Username '{0}' is not unique and will be changed to '{1}'.", userItem.Name, sUserName);

                if (dGlobalUserNameList.ContainsKey(sUserName) && dGlobalUserNameList[sUserName].SiteID != iLocalSenderSiteID)
                {
                    // renaming has also conflicts
                    uniqueName = false;
                    STrace.Trace(ClassTrace.TraceSwitch.TraceError, ClassTrace.Category, "ProcessFullSync", "Username '{0}' is not unique, it was NOT possible to change the users name to a unique one.", userItem.Name);
                }
            }
            if (uniqueName)
            {
                return sUserName;
            }
            else
            {
                return null;
            }
        }

        private static String CreateUniqueUserName(DataSetSyncManager.GlobalUserListRow row)
        {
            DMSyncManager dm = new DMSyncManager();
            DataSetSyncManager ds = new DataSetSyncManager();
            dm.fillDataSetWithConnectedSites(ds, row.SiteID, false, true, false);

            if (ds.ConnectedSites.Count == 0) { throw new ArgumentException("No site with given id"); }

            return String.Format("{0} ({1})", row.Name, ds.ConnectedSites[0].MasterServer);
        }

        private static String CreateUniqueGroupName(DataSetSyncManager.GlobalGroupListRow row)
        {
            DMSyncManager dm = new DMSyncManager();
            DataSetSyncManager ds = new DataSetSyncManager();
            dm.fillDataSetWithConnectedSites(ds, row.SiteID, false, true, false);

            if (ds.ConnectedSites.Count == 0) { throw new ArgumentException("No site with given id"); }

            return String.Format("{0} ({1})", row.Name, ds.ConnectedSites[0].MasterServer);
        }

        /// <summary>
        /// Same rules as GetUniqueUserName, except that the group name is used without trimming.
        /// </summary>
        private static String GetUniqueGroupName(SyncServerItem SenderSite, int iLocalSenderSiteID, SyncGroupItem groupItem, Dictionary<String, DataSetSyncManager.GlobalGroupListRow> dGlobalGroupNameList)
        {
            String sGroupName = groupItem.Name;
            bool uniqueName = true;
            if (dGlobalGroupNameList.ContainsKey(sGroupName) && dGlobalGroupNameList[sGroupName].SiteID != iLocalSenderSiteID)
            {
                STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Group name {0} is not unique and will be changed.", sGroupName);
                sGroupName = String.Format("{0} ({1})", sGroupName, SenderSite.MasterServer);
                if (dGlobalGroupNameList.ContainsKey(sGroupName) && dGlobalGroupNameList[sGroupName].SiteID != iLocalSenderSiteID)
                {
                    uniqueName = false;
                    STrace.Trace(ClassTrace.TraceSwitch.TraceWarning, ClassTrace.Category, "ProcessFullSync", "Group name {0} is not unique, it is not possible to change the users name to a unique one.", groupItem.Name);
                }
            }

            if (uniqueName)
            {
                return sGroupName;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the four optional owner ids of a relation row as plain ints, mapping null to 0, so
        /// two rows can be compared field by field.
        /// </summary>
        private static void GetSignalRowIntValues(DataSetSyncManager.SignalRelationsRow relationRow, out int iNewSignalToGroupID, out int iNewSignalToUserID, out int iNewUserID, out int iNewGroupID)
        {
            // If we have null values we initialize the value with zero
            if (relationRow.IsSignalToGroupIdNull())
            {
                iNewSignalToGroupID = 0;
            }
            else
            {
                iNewSignalToGroupID = relationRow.SignalToGroupId;
            }
            if (relationRow.IsSignalToUserIdNull())
            {
                iNewSignalToUserID = 0;
            }
            else
            {
                iNewSignalToUserID = relationRow.SignalToUserId;
            }
            if (relationRow.IsUserIdNull())
            {
                iNewUserID = 0;
            }
            else
            {
                iNewUserID = relationRow.UserId;
            }
            if (relationRow.IsGroupIdNull())
            {
                iNewGroupID = 0;
            }
            else
            {
                iNewGroupID = relationRow.GroupId;
            }
        }

        /// <summary>
        /// If connection is a tight connection, the syncmessage payload must be forwarded to all other connected sites
        /// </summary>
        /// <param name="iPortID"></param>
        /// <returns></returns>
        private static bool IsTightConnection(int iPortID)
        {
            // Loads the whole sync ports view on every call and returns the connection type of the
            // first row with this port. A port that is not in the view counts as not tight.
            DMSyncManager dm = new DMSyncManager();
            DataSetSyncManager ds = new DataSetSyncManager();
            dm.fillDataSetWithConnectedSitesAndSyncPortsView(ds, true);

            foreach (DataSetSyncManager.SyncPortsViewRow row in ds.SyncPortsView)
            {
                if (row.PortID == iPortID)
                {
                    return row.SiteConnectionType == 1; // tight connection
                }
            }
            return false;
        }

        /// <summary>
        /// Builds the case-insensitive name maps from the global lists in ds. When two rows share a
        /// name, one of them is queued for renaming. After any rename the lists are reloaded from
        /// the database and the maps rebuilt, so the caller sees the new names.
        /// </summary>
        private void FillUserAndGroupDicts(DMSyncManager dm, DataSetSyncManager ds, ref Dictionary<String, DataSetSyncManager.GlobalUserListRow> dGlobalUserNameList,
                                                ref Dictionary<String, DataSetSyncManager.GlobalGroupListRow> dGlobalGroupNameList)
        {
            List<DataSetSyncManager.GlobalUserListRow> conflictUserList = new List<DataSetSyncManager.GlobalUserListRow>();
            List<DataSetSyncManager.GlobalGroupListRow> conflictGroupList = new List<DataSetSyncManager.GlobalGroupListRow>();

            foreach (DataSetSyncManager.GlobalUserListRow row in ds.GlobalUserList)
            {
                // When a name is already taken and the later row carries this site's id (iSideID),
                // the earlier row in the map is renamed; otherwise the later row is. For example,
                // 'Sales' from site 7 followed by a local 'SALES' leads to the site 7 row being
                // renamed.
                if (dGlobalUserNameList.ContainsKey(row.Name))
                {
                    if (row.SiteID == Server.SyncManager.SyncManager.iSideID)
                    {
                        // This site got a conflict, so update the external users
                        conflictUserList.Add(dGlobalUserNameList[row.Name]);
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Name conflict detected. Altering external user name: {0}", row.Name);
                    }
                    else
                    {
                        // Another site has the conflict
                        conflictUserList.Add(row);
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Name conflict detected. Altering external user name: {0}", row.Name);
                    }
                }
                else
                {
                    dGlobalUserNameList.Add(row.Name, row);
                }
            }
            STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Loading global user names list done");

            foreach (DataSetSyncManager.GlobalGroupListRow row in ds.GlobalGroupList)
            {
                if (dGlobalGroupNameList.ContainsKey(row.Name))
                {
                    if (row.SiteID == Server.SyncManager.SyncManager.iSideID)
                    {
                        // This site got a conflict, so update the external group
                        conflictGroupList.Add(dGlobalGroupNameList[row.Name]);
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Name conflict detected. Altering external group name: {0}", row.Name);
                    }
                    else
                    {
                        // Another site has the conflict
                        conflictGroupList.Add(row);
                        STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "ProcessFullSync", "Name conflict detected. Altering external group name: {0}", row.Name);
                    }
                }
                else
                {
                    dGlobalGroupNameList.Add(row.Name, row);
                }

            }
            STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Loading global group names list with {0} entries done", dGlobalGroupNameList.Count);

            bool bRenamed = false;
            // Renames run one at a time, each saving its own dataset immediately, before the
            // sync's own save in ProcessFullSync.
            if (conflictUserList.Count > 0)
            {
                bRenamed = true;
                foreach (DataSetSyncManager.GlobalUserListRow row in conflictUserList)
                {
                    this.RenameEntry(row);
                }
            }
            if (conflictGroupList.Count > 0)
            {
                foreach (DataSetSyncManager.GlobalGroupListRow row in conflictGroupList)
                {
                    this.RenameEntry(row);
                }
                bRenamed = true;
            }
            if (bRenamed)
            {
                // Reload lists
                ds.GlobalNumberList.Clear();
                // All three lists are cleared, so the refill below starts from the database state
                // after the renames, numbers included.
                ds.GlobalUserList.Clear();
                ds.GlobalGroupList.Clear();

                dm.FillDataSetWithGlobalLists(ds, false);

                // Reload existing Names
                dGlobalUserNameList.Clear();
                // The rebuilt maps use plain Add without conflict handling. A name that is still
                // duplicated after renaming makes Add throw, and ProcessFullSync's catch reports
                // the sync as failed.
                dGlobalGroupNameList.Clear();
                foreach (DataSetSyncManager.GlobalUserListRow row in ds.GlobalUserList)
                {
                    dGlobalUserNameList.Add(row.Name, row);
                }
                STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Loading global user names list done 2");

                foreach (DataSetSyncManager.GlobalGroupListRow row in ds.GlobalGroupList)
                {
                    dGlobalGroupNameList.Add(row.Name, row);
                }
                STrace.Trace(ClassTrace.TraceSwitch.TraceVerbose, ClassTrace.Category, "ProcessFullSync", "Loading global group names list with {0} entries done 2", dGlobalGroupNameList.Count);
            }
        }

        /// <summary>
        /// Appends the master server of the row's site to the external user's stored name and saves
        /// at once. Nothing happens if the connected site or the external user row is not found.
        /// </summary>
        private void RenameEntry(DataSetSyncManager.GlobalUserListRow row)
        {
            DMSyncManager dm = new DMSyncManager();
            DataSetSyncManager ds = new DataSetSyncManager();

            dm.fillDataSetWithConnectedSites(ds, row.SiteID, false, false, false);
            dm.FillDataSetWithExternalUser(ds, row.SiteID, row.UserID);

            if (ds.ConnectedSites.Count > 0 && ds.ExternalUsers.Count > 0)
            {
                // The name becomes, for example, 'Sales (M1)'. It is built from the global row's
                // name, saved with its own UpdateDataSet, and the phonebook is marked dirty.
                ds.ExternalUsers[0].Name = String.Format("{0} ({1})", row.Name, ds.ConnectedSites[0].MasterServer);
                dm.UpdateDataSet(ds);

                STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "RenameEntry", "External user renamed {0}", ds.ExternalUsers[0].Name);

                Server.PhonebookManager.PhonebookManager.SetDirty();
            }
        }

        /// <summary>
        /// Group counterpart of the user RenameEntry, with the same lookup, the same naming and an
        /// immediate save.
        /// </summary>
        private void RenameEntry(DataSetSyncManager.GlobalGroupListRow row)
        {
            DMSyncManager dm = new DMSyncManager();
            DataSetSyncManager ds = new DataSetSyncManager();

            dm.fillDataSetWithConnectedSites(ds, row.SiteID, false, false, false);
            dm.FillDataSetWithExternalGroup(ds, row.SiteID, row.GroupID);

            if (ds.ConnectedSites.Count > 0 && ds.ExternalGroup.Count > 0)
            {
                ds.ExternalGroup[0].Name = String.Format("{0} ({1})", row.Name, ds.ConnectedSites[0].MasterServer);
                dm.UpdateDataSet(ds);

                STrace.Trace(ClassTrace.TraceSwitch.TraceInfo, ClassTrace.Category, "RenameEntry", "External user renamed {0}", ds.ExternalGroup[0].Name);

                Server.PhonebookManager.PhonebookManager.SetDirty();
            }
        }

        #endregion
    }
}
