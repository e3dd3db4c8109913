using System.Runtime.Serialization;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// An internal number a user or group uses as substitute (SubstitutedNumbers row of DataSetUser
    /// or DataSetGroups).
    /// </summary>
    [DataContract]
    public class TSubstitutedNumber : TConfigBase
    {
        [DataMember]
        public int SubstitutedNumberID { get { return m_SubstitutedNumberID; } set { Set(ref m_SubstitutedNumberID, value); } }
        private int m_SubstitutedNumberID;

        [DataMember]
        public int InternalNumberID { get { return m_InternalNumberID; } set { Set(ref m_InternalNumberID, value); } }
        private int m_InternalNumberID;

        [DataMember]
        public int? UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int? m_UserID;

        [DataMember]
        public int? GroupID { get { return m_GroupID; } set { Set(ref m_GroupID, value); } }
        private int? m_GroupID;
    }
}
