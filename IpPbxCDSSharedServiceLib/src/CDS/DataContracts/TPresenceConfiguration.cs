/*
 * Holds a snapshot of the presence configuration that arrives through data-contract serialization:
 * users, groups, signal relations, trunks, sites, routings and the local site id. Every field is
 * protected and exposed only through getters. The contents therefore come from deserialization or
 * from the Clone methods, which can write the protected fields of a fresh instance of their own
 * class. Each nested type follows the same pattern and has its own Clone. All Clone methods copy
 * field by field, so lists and arrays stay shared between an original and its copy.
 */
namespace IpPbxCDSSharedServiceLib.CDS.DataContracts
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// Data contract for the presence configuration. Contains the local configuration 
    /// (equipment resources etc.) and the system wide/network wide configuration (i.e. 
    /// all entities in the system).
    /// </summary>
    [DataContract]
    public class TPresenceConfiguration
    {
        /// <summary>
        /// These fields are protected but carry [DataMember], so data-contract serialization reads
        /// and writes them directly. That is how an instance gets filled without any setters.
        /// </summary>
        [DataMember]
        protected List<TUser> m_colUserList;
        [DataMember]
        protected List<TGroup> m_colGroupList;
        [DataMember]
        protected List<TSignalRelation> m_colSignalRelationList;
        [DataMember]
        protected List<TTrunk> m_colTrunks;
        [DataMember]
        protected List<TIpPbxSite> m_colSiteList;
        /// <summary>
        /// This is the only scalar at this level. Clone copies its value, but it shares the lists.
        /// </summary>
        [DataMember]
        protected int m_iLocalSiteID;
        [DataMember]
        protected List<TRouting> m_lcRoutings;

        /// <summary>
        /// Returns the stored list itself, not a copy. A caller that adds or removes users changes
        /// this configuration and every Clone made from it.
        /// </summary>
        public List<TUser> colUserList
        {
            get { return m_colUserList; }
        }

        /// <summary>
        /// Like colUserList, each list getter hands out the shared instance. It yields null for an
        /// instance that was created with new and never filled by deserialization.
        /// </summary>
        public List<TGroup> colGroupList
        {
            get { return m_colGroupList; }
        }

        public List<TSignalRelation> colSignalRelationList
        {
            get { return m_colSignalRelationList; }
        }

        public List<TTrunk> colTrunks
        {
            get { return m_colTrunks; }
        }

        public List<TIpPbxSite> colSiteList
        {
            get { return m_colSiteList; }
        }

        public int iLocalSiteID
        {
            get { return m_iLocalSiteID; }
        }

        public List<TRouting> lcRoutings
        {
            get { return m_lcRoutings; }
        }

        /// <summary>
        /// This is a shallow copy. The six lists are copied as references and only the local site
        /// id is a value, so adding a TUser to copy.colUserList also shows up in the original. The
        /// nested Clone methods are not called here.
        /// </summary>
        public TPresenceConfiguration Clone()
        {
            // A new instance starts with every list null, and the assignments that follow replace
            // them with the source's references.
            TPresenceConfiguration copy = new TPresenceConfiguration();
            copy.m_colGroupList = m_colGroupList;
            copy.m_colUserList = m_colUserList;
            copy.m_colSignalRelationList = m_colSignalRelationList;
            copy.m_colSiteList = m_colSiteList;
            copy.m_iLocalSiteID = m_iLocalSiteID;
            copy.m_lcRoutings = m_lcRoutings;
            copy.m_colTrunks = m_colTrunks;
            return copy;
        }

        /// <summary>
        /// One user entry: site and user ids, name, call and fax numbers, login device type, away
        /// and appointment texts with their expiry dates, and the forwarding and do-not-disturb
        /// flags.
        /// </summary>
        [DataContract]
        public class TUser
        {
            [DataMember]
            protected int m_iSiteID;
            [DataMember]
            protected int m_iUserID;
            [DataMember]
            protected String m_sName;
            /// <summary>
            /// The arrays are held as references, so asNumbers, asFaxNumbers and Clone all hand out
            /// the same array instances.
            /// </summary>
            [DataMember]
            protected String[] m_asNumbers;
            [DataMember]
            protected String[] m_asFaxNumbers;
            /// <summary>
            /// Kept as a raw int and cast to LoginDeviceType on each read of eLoginDeviceType.
            /// </summary>
            [DataMember]
            protected int m_iLoginDeviceType;
            [DataMember]
            protected String m_sAwayText;
            [DataMember]
            protected String m_sAppointmentText;
            [DataMember]
            protected string m_sForwNum;
            [DataMember]
            protected bool m_bForwNumber;
            [DataMember]
            protected bool m_bForwVoiceMail;
            [DataMember]
            protected bool m_bIsAway;
            [DataMember]
            protected bool m_bDoNotDisturb;
            [DataMember]
            protected DateTime m_dAwayExpirationDate;
            [DataMember]
            protected DateTime m_dAppointmentExpirationDate;

            public int iSiteID
            {
                get { return m_iSiteID; }
            }

            public int iUserID
            {
                get { return m_iUserID; }
            }

            public String sName
            {
                get { return m_sName; }
            }

            public String[] asNumbers
            {
                get { return m_asNumbers; }
            }

            public String[] asFaxNumbers
            {
                get { return m_asFaxNumbers; }
            }

            /// <summary>
            /// This is a cast, not a lookup. An int with no matching LoginDeviceType member still
            /// comes back as that numeric enum value, so a switch on it needs a default branch.
            /// </summary>
            public LoginDeviceType eLoginDeviceType
            {
                get { return (LoginDeviceType)m_iLoginDeviceType; }
            }

            public String sAwayText
            {
                get { return m_sAwayText; }
            }

            public String sAppointmentText
            {
                get { return m_sAppointmentText; }
            }

            /// <summary>
            /// Returns m_sForwNum whatever the two forwarding flags say. Check
            /// bUncondionalForwardingEnabledToNumber before treating the number as active.
            /// </summary>
            public string sUnconditionalForwadingNumber
            {
                get { return m_sForwNum; }
            }

            public bool bUncondionalForwardingEnabledToNumber
            {
                get { return m_bForwNumber; }
            }

            public bool bUncondionalForwardingEnabledToVoiceMail
            {
                get { return m_bForwVoiceMail; }
            }

            public bool bIsAway
            {
                get { return m_bIsAway; }
            }

            public bool bDoNotDisturb
            {
                get { return m_bDoNotDisturb; }
            }

            public DateTime dAwayExpirationDate
            {
                get { return m_dAwayExpirationDate; }
            }

            public DateTime dAppointmentExpirationDate
            {
                get { return m_dAppointmentExpirationDate; }
            }

            /// <summary>
            /// Copies all fifteen fields. The two number arrays are shared with the original, while
            /// strings, flags and dates are immutable or value types. A field added to the class
            /// must also be added here, or the copy silently keeps its default.
            /// </summary>
            public TUser Clone()
            {
                TUser copy = new TUser();
                copy.m_asNumbers = m_asNumbers;
                copy.m_asFaxNumbers = m_asFaxNumbers;
                copy.m_iSiteID = m_iSiteID;
                copy.m_iUserID = m_iUserID;
                copy.m_sName = m_sName;
                copy.m_iLoginDeviceType = m_iLoginDeviceType;
                copy.m_sAwayText = m_sAwayText;
                copy.m_sAppointmentText = m_sAppointmentText;
                copy.m_sForwNum = m_sForwNum;
                copy.m_bForwNumber = m_bForwNumber;
                copy.m_bForwVoiceMail = m_bForwVoiceMail;
                copy.m_bDoNotDisturb = m_bDoNotDisturb;
                copy.m_bIsAway = m_bIsAway;
                copy.m_dAwayExpirationDate = m_dAwayExpirationDate;
                copy.m_dAppointmentExpirationDate = m_dAppointmentExpirationDate;
                return copy;
            }
        }

        /// <summary>
        /// One group: site and group ids, name, numbers and the user ids of its members.
        /// </summary>
        [DataContract]
        public class TGroup
        {
            [DataMember]
            protected int m_iSiteID;
            [DataMember]
            protected int m_iGroupID;
            [DataMember]
            protected String m_sName;
            [DataMember]
            protected String[] m_asNumbers;
            /// <summary>
            /// Holds member user ids as Int32, and asMembers exposes this array unchanged.
            /// </summary>
            [DataMember]
            protected Int32[] m_asMemberUserIDs;

            public int iSiteID
            {
                get { return m_iSiteID; }
            }

            public int iGroupID
            {
                get { return m_iGroupID; }
            }

            public String sName
            {
                get { return m_sName; }
            }

            public String[] asNumbers
            {
                get { return m_asNumbers; }
            }

            public Int32[] asMembers
            {
                get { return m_asMemberUserIDs; }
            }

            /// <summary>
            /// The copy shares both arrays with the original. Only the ids and the name are
            /// independent values.
            /// </summary>
            public TGroup Clone()
            {
                TGroup copy = new TGroup();
                copy.m_asNumbers = m_asNumbers;
                copy.m_iSiteID = m_iSiteID;
                copy.m_iGroupID = m_iGroupID;
                copy.m_sName = m_sName;
                copy.m_asMemberUserIDs = m_asMemberUserIDs;
                return copy;
            }
        }

        /// <summary>
        /// One trunk, keyed by port id, with a name, master and standby remote strings, and flags
        /// for presence data and update bitmaps.
        /// </summary>
        [DataContract]
        public class TTrunk
        {
            [DataMember]
            protected int m_iPortID;
            [DataMember]
            protected string m_sName;
            [DataMember]
            protected string m_sRemoteMaster;
            [DataMember]
            protected string m_sRemoteStandby;
            [DataMember]
            protected bool m_bUseForPresenceData;
            [DataMember]
            protected bool m_bUseUpdateBitmaps;

            public int iPortID
            {
                get { return m_iPortID; }
            }

            public string sName
            {
                get { return m_sName; }
            }

            public string sRemoteMaster
            {
                get { return m_sRemoteMaster; }
            }

            public string sRemoteStandby
            {
                get { return m_sRemoteStandby; }
            }

            public bool bUseForPresenceData
            {
                get { return m_bUseForPresenceData; }
            }

            public bool bUseUpdateBitmaps
            {
                get { return m_bUseUpdateBitmaps; }
            }

            /// <summary>
            /// Copies all six fields. Each is a value or an immutable string, so the copy is
            /// independent of the original.
            /// </summary>
            public TTrunk Clone()
            {
                var copy = new TTrunk();
                copy.m_iPortID = m_iPortID;
                copy.m_sRemoteMaster = m_sRemoteMaster;
                copy.m_sRemoteStandby = m_sRemoteStandby;
                copy.m_sName = m_sName;
                copy.m_bUseForPresenceData = m_bUseForPresenceData;
                copy.m_bUseUpdateBitmaps = m_bUseUpdateBitmaps;
                return copy;
            }
        }

        /// <summary>
        /// Describes a route to a destination site: the site and port it goes through, the hop
        /// count and a callback address string.
        /// </summary>
        [DataContract]
        public class TRouting
        {
            [DataMember]
            protected int m_iDestinationSiteID;
            [DataMember]
            protected int m_iRoutingSiteID;
            [DataMember]
            protected int m_iRoutingPortID;
            [DataMember]
            protected int m_iHopCount;
            [DataMember]
            protected string m_sCallbackIpAddress;

            public int iDestinationSiteID
            {
                get { return m_iDestinationSiteID; }
            }

            public int iRoutingSiteID
            {
                get { return m_iRoutingSiteID; }
            }

            public int iRoutingPortID
            {
                get { return m_iRoutingPortID; }
            }

            public int iHopCount
            {
                get { return m_iHopCount; }
            }

            public String CallbackIpAddress
            {
                get { return m_sCallbackIpAddress; }
            }

            /// <summary>
            /// All five fields are ints or a string, so the copy shares nothing mutable with the
            /// original.
            /// </summary>
            public TRouting Clone()
            {
                TRouting copy = new TRouting();
                copy.m_iDestinationSiteID = m_iDestinationSiteID;
                copy.m_iRoutingSiteID = iRoutingSiteID;
                copy.m_iHopCount = m_iHopCount;
                copy.m_iRoutingPortID = m_iRoutingPortID;
                copy.m_sCallbackIpAddress = m_sCallbackIpAddress;
                return copy;
            }
        }

        /// <summary>
        /// A relation from a source to a destination plus a signal type, where each side is a user
        /// or a group on some site. Each side stores one item id, and its bool flag decides whether
        /// that id names a group or a user.
        /// </summary>
        [DataContract]
        public class TSignalRelation
        {
            [DataMember]
            protected int m_iASigRelID;
            [DataMember]
            protected Int32 m_iSourceSiteID;
            [DataMember]
            protected Int32 m_iDestinationSiteID;
            [DataMember]
            protected Int32 m_iSourceItemID;
            [DataMember]
            protected bool m_bSourceIsGroup;
            [DataMember]
            protected Int32 m_iDestinationItemID;
            [DataMember]
            protected bool m_bDestinationIsGroup;
            /// <summary>
            /// The raw int behind eSignalType, which casts it without checking that it matches a
            /// SignalType member.
            /// </summary>
            [DataMember]
            protected int m_iSignalType;

            public int iSigRelID
            {
                get { return m_iASigRelID; }
            }

            public Int32 iSourceSiteID
            {
                get { return m_iSourceSiteID; }
            }

            public Int32 iDestinationSiteID
            {
                get { return m_iDestinationSiteID; }
            }

            public bool bSourceIsGroup
            {
                get { return m_bSourceIsGroup; }
            }

            public bool bSourceIsUser
            {
                get { return !m_bSourceIsGroup; }
            }

            /// <summary>
            /// Returns the item id only when the source is a group, and 0 otherwise; iSourceUserID
            /// is the mirror case. Example: with the flag true and item 7, iSourceGroupID is 7 and
            /// iSourceUserID is 0; with the flag false they are 0 and 7. Read bSourceIsGroup rather
            /// than testing the ids for 0.
            /// </summary>
            public Int32 iSourceGroupID
            {
                get
                {
                    if (m_bSourceIsGroup) return m_iSourceItemID;
                    return 0;
                }
            }

            public Int32 iSourceUserID
            {
                get
                {
                    if (!m_bSourceIsGroup) return m_iSourceItemID;
                    return 0;
                }
            }

            public bool bDestinationIsGroup
            {
                get { return m_bDestinationIsGroup; }
            }

            public bool bDestinationIsUser
            {
                get { return !m_bDestinationIsGroup; }
            }

            /// <summary>
            /// The destination side uses the same split, driven by m_bDestinationIsGroup.
            /// </summary>
            public Int32 iDestinationGroupID
            {
                get
                {
                    if (m_bDestinationIsGroup) return m_iDestinationItemID;
                    return 0;
                }
            }

            public Int32 iDestinationUserID
            {
                get
                {
                    if (!m_bDestinationIsGroup) return m_iDestinationItemID;
                    return 0;
                }
            }

            public CommonModules.SignalType eSignalType { get { return (CommonModules.SignalType)m_iSignalType; } }

            /// <summary>
            /// Copies all eight fields, including the raw item ids and both flags, so the copy
            /// yields the same group/user split as the original.
            /// </summary>
            public TSignalRelation Clone()
            {
                var copy = new TSignalRelation();
                copy.m_iASigRelID = m_iASigRelID;
                copy.m_bDestinationIsGroup = bDestinationIsGroup;
                copy.m_bSourceIsGroup = bSourceIsGroup;
                copy.m_iSignalType = m_iSignalType;
                copy.m_iSourceItemID = m_iSourceItemID;
                copy.m_iSourceSiteID = m_iSourceSiteID;
                copy.m_iDestinationItemID = m_iDestinationItemID;
                copy.m_iDestinationSiteID = m_iDestinationSiteID;
                return copy;
            }
        }

        /// <summary>
        /// One PBX site: int id, Guid id, SIP realm, and the main and standby server hosts.
        /// </summary>
        [DataContract]
        public class TIpPbxSite
        {
            [DataMember]
            protected int m_iSiteID;
            [DataMember]
            protected Guid m_gSiteID;
            [DataMember]
            protected string m_sSipRealm;
            [DataMember]
            protected string m_sServerHost;
            [DataMember]
            protected string m_sStandbyServerHost;

            public int iSiteID
            {
                get { return m_iSiteID; }
            }

            public Guid gSiteID
            {
                get { return m_gSiteID; }
            }

            public string sSipRealm
            {
                get { return m_sSipRealm; }
            }

            public string sServerHost
            {
                get { return m_sServerHost; }
            }

            public string sStandbyServerHost
            {
                get { return m_sStandbyServerHost; }
            }

            /// <summary>
            /// Copies all five fields. None is a mutable reference, so the copy is independent.
            /// </summary>
            public TIpPbxSite Clone()
            {
                TIpPbxSite copy = new TIpPbxSite();
                copy.m_gSiteID = m_gSiteID;
                copy.m_iSiteID = iSiteID;
                copy.m_sServerHost = m_sServerHost;
                copy.m_sSipRealm = m_sSipRealm;
                copy.m_sStandbyServerHost = m_sStandbyServerHost;
                return copy;
            }
        }
    }
}
