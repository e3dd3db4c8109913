using System.ComponentModel;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A user's name with the internal numbers the user owns; a change of either is sent as a
    /// UserAndInternal notice.
    /// </summary>
    [DataContract]
    public class TUserName : TConfigBase
    {
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        /// <summary>
        /// The user's internal numbers; adding or removing one raises ListChanged, and a change
        /// of a number raises ItemChanged through the number's PropertyChanged.
        /// </summary>
        [DataMember]
        public BindingList<TUserInternalNumber> TUserInternalNumbers { get; private set; } = new BindingList<TUserInternalNumber>();

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
