/*
 * Holds one signal relation as a serializable snapshot: a source given by UserId or GroupId, a
 * Type code, and a target given by SignalToUserId, SignalToGroupId or SignalToSiteId. Unlike the
 * other snapshots, it does not override ChangeKind and does not import LanvaNex.Datamanager, so
 * ChangeKind keeps TConfigBase's definition. Setters still write through the inherited Set.
 */
using System;
using System.Runtime.Serialization;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A signal relation (who may see whose state), copied from a DataSetIppbxServer
    /// SignalRelations row; not the transport TSignalRelation of the PBX facade nor IpPbxCDSSharedServiceLib's presence
    /// DTO.
    /// </summary>
    [DataContract]
    public class TSignalRelation : TConfigBase
    {
        [DataMember]
        public int SigRelID { get { return m_SigRelID; } set { Set(ref m_SigRelID, value); } }
        private int m_SigRelID;

        /// <summary>
        /// The source ids are int?, and nothing in this class enforces that exactly one of UserId
        /// and GroupId is set.
        /// </summary>
        [DataMember]
        public int? UserId { get { return m_UserId; } set { Set(ref m_UserId, value); } }
        private int? m_UserId;

        [DataMember]
        public int? GroupId { get { return m_GroupId; } set { Set(ref m_GroupId, value); } }
        private int? m_GroupId;

        /// <summary>
        /// Type is a required int code and is 0 if never set.
        /// </summary>
        [DataMember]
        public int Type { get { return m_Type; } set { Set(ref m_Type, value); } }
        private int m_Type;

        [DataMember]
        public int? SignalToUserId { get { return m_SignalToUserId; } set { Set(ref m_SignalToUserId, value); } }
        private int? m_SignalToUserId;

        [DataMember]
        public int? SignalToGroupId { get { return m_SignalToGroupId; } set { Set(ref m_SignalToGroupId, value); } }
        private int? m_SignalToGroupId;

        [DataMember]
        public int? SignalToSiteId { get { return m_SignalToSiteId; } set { Set(ref m_SignalToSiteId, value); } }
        private int? m_SignalToSiteId;

        /// <summary>
        /// SiteId is required, while SignalToSiteId is optional.
        /// </summary>
        [DataMember]
        public int SiteId { get { return m_SiteId; } set { Set(ref m_SiteId, value); } }
        private int m_SiteId;

        /// <summary>
        /// GlobalID is Guid? and is null when no global id is stored.
        /// </summary>
        [DataMember]
        public Guid? GlobalID { get { return m_GlobalID; } set { Set(ref m_GlobalID, value); } }
        private Guid? m_GlobalID;
    }
}
