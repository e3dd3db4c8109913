using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A user's membership in a group (Membership row of DataSetUser or DataSetGroups); a changed
    /// value is written to the change log as a membership change.
    /// </summary>
    [DataContract]
    public class TMembership : TConfigBase
    {
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        [DataMember]
        public int GroupID { get { return m_GroupID; } set { Set(ref m_GroupID, value); } }
        private int m_GroupID;

        [DataMember]
        public int? Position { get { return m_Position; } set { Set(ref m_Position, value); } }
        private int? m_Position;

        /// <summary>
        /// Membership changes are logged with both names resolved by the change log.
        /// </summary>
        protected override void LogChange(string propertyName, object newValue, object oldValue)
        {
            if (Log != null)
            {
                Log.LogMembershipChanged(this, propertyName, newValue, oldValue);
            }
        }

        protected override KindOfChange ChangeKind { get { return KindOfChange.GroupMemberModify; } }
    }
}
