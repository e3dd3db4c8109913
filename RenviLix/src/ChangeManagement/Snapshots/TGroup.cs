/*
 * Holds one group's settings as a serializable snapshot keyed by GroupID. Each setter stores its
 * value through TConfigBase's Set, and changes are reported as GroupModify.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A group's settings, copied from a DataSetGroups Groups row (not the presence manager's
    /// TGroup of IpPbxCDSSharedServiceLib).
    /// </summary>
    [DataContract]
    public class TGroup : TConfigBase
    {
        /// <summary>
        /// GroupID is a plain int, so an unfilled snapshot carries 0.
        /// </summary>
        [DataMember]
        public int GroupID { get { return m_GroupID; } set { Set(ref m_GroupID, value); } }
        private int m_GroupID;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        [DataMember]
        public string Comment { get { return m_Comment; } set { Set(ref m_Comment, value); } }
        private string m_Comment;

        [DataMember]
        public string InternalName { get { return m_InternalName; } set { Set(ref m_InternalName, value); } }
        private string m_InternalName;

        /// <summary>
        /// IsEveryoneGroup is a non-nullable bool, unlike the nullable calling settings below. It
        /// therefore always reads true or false, and it defaults to false.
        /// </summary>
        [DataMember]
        public bool IsEveryoneGroup { get { return m_IsEveryoneGroup; } set { Set(ref m_IsEveryoneGroup, value); } }
        private bool m_IsEveryoneGroup;

        [DataMember]
        public int? CallingType { get { return m_CallingType; } set { Set(ref m_CallingType, value); } }
        private int? m_CallingType;

        /// <summary>
        /// CallingTimeout is int? and is not range-checked here, and its unit is not defined in
        /// this class.
        /// </summary>
        [DataMember]
        public int? CallingTimeout { get { return m_CallingTimeout; } set { Set(ref m_CallingTimeout, value); } }
        private int? m_CallingTimeout;

        [DataMember]
        public bool? AllowMemCalls { get { return m_AllowMemCalls; } set { Set(ref m_AllowMemCalls, value); } }
        private bool? m_AllowMemCalls;

        protected override KindOfChange ChangeKind { get { return KindOfChange.GroupModify; } }
    }
}
