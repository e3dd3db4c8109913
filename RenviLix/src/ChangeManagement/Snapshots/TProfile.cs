/*
 * Holds a call profile's key, name and description as a serializable snapshot whose setters write
 * through the inherited Set. TPortBundle and TProfileItem refer to it by ProfileID, and every
 * change reports CallProfile_PopertyChanged.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A call (access) profile (DataSetRightsProfile Profiles row).
    /// </summary>
    [DataContract]
    public class TProfile : TConfigBase
    {
        [DataMember]
        public int ProfileID { get { return m_ProfileID; } set { Set(ref m_ProfileID, value); } }
        private int m_ProfileID;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        [DataMember]
        public string Description { get { return m_Description; } set { Set(ref m_Description, value); } }
        private string m_Description;

        protected override KindOfChange ChangeKind { get { return KindOfChange.CallProfile_PopertyChanged; } }
    }
}
