/*
 * Holds one internal number as a snapshot. The DataContractSerializer writes and reads only the
 * marked properties, not the private fields, so on deserialization each value also passes through
 * the base class's Set.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// An internal number as TUserName lists it, copied from a DataSetUser InternalNumbers row.
    /// </summary>
    [DataContract]
    public class TUserInternalNumber : TConfigBase
    {
        [DataMember]
        public int InternalNumberID { get { return m_InternalNumberID; } set { Set(ref m_InternalNumberID, value); } }
        private int m_InternalNumberID;

        [DataMember]
        public string Number { get { return m_Number; } set { Set(ref m_Number, value); } }
        private string m_Number;

        /// <summary>
        /// Hide and IsFaxNumber are nullable, so an unset flag stays distinct from false.
        /// </summary>
        [DataMember]
        public bool? Hide { get { return m_Hide; } set { Set(ref m_Hide, value); } }
        private bool? m_Hide;

        [DataMember]
        public bool? IsFaxNumber { get { return m_IsFaxNumber; } set { Set(ref m_IsFaxNumber, value); } }
        private bool? m_IsFaxNumber;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
