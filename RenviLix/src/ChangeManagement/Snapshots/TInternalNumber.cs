using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// An internal number of a user or a group, copied from an InternalNumbers row of DataSetUser,
    /// DataSetInternalNumbers or DataSetGroups.
    /// </summary>
    [DataContract]
    public class TInternalNumber : TConfigBase
    {
        [DataMember]
        public int InternalNumberID { get { return m_InternalNumberID; } set { Set(ref m_InternalNumberID, value); } }
        private int m_InternalNumberID;

        [DataMember]
        public string Number { get { return m_Number; } set { Set(ref m_Number, value); } }
        private string m_Number;

        [DataMember]
        public bool? Hide { get { return m_Hide; } set { Set(ref m_Hide, value); } }
        private bool? m_Hide;

        [DataMember]
        public int? UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int? m_UserID;

        [DataMember]
        public int? GroupID { get { return m_GroupID; } set { Set(ref m_GroupID, value); } }
        private int? m_GroupID;

        [DataMember]
        public bool IsFaxNumber { get { return m_IsFaxNumber; } set { Set(ref m_IsFaxNumber, value); } }
        private bool m_IsFaxNumber;

        [DataMember]
        public byte[] Pin { get { return m_Pin; } set { Set(ref m_Pin, value); } }
        private byte[] m_Pin;

        /// <summary>
        /// Set by SetConferenceInfo: the owning user is a conference user, so the number is a
        /// conference room.
        /// </summary>
        [DataMember]
        public bool IsConferenceNumber { get; private set; }

        /// <summary>
        /// Set by SetConferenceInfo: the number of internal numbers the owning user has.
        /// </summary>
        [DataMember]
        public int NumOwnerInternals { get; private set; }

        /// <summary>
        /// Takes the conference facts of the owning user row; they are no columns of the number
        /// row, so the builder passes them after the copy.
        /// </summary>
        public void SetConferenceInfo(bool isConferenceUser, int numOwnerInternals)
        {
            IsConferenceNumber = isConferenceUser;
            NumOwnerInternals = numOwnerInternals;
        }

        /// <summary>
        /// A number only a group owns is logged as a group change, any other as a user change.
        /// </summary>
        protected override KindOfChange ChangeKind
        {
            get { return GroupID.HasValue && !UserID.HasValue ? KindOfChange.GroupChanged_InternalNumberChanged : KindOfChange.UserChanged_InternalNumberChanged; }
        }
    }
}
