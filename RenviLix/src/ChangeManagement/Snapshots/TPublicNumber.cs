/*
 * Holds one public number and the InternalNumberID it maps to as a serializable snapshot. Its
 * setters write through the inherited Set, and every change reports PublicChanged_PropertyValue.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A public number mapped to an internal number (PublicNumbers row of DataSetPublicNumbers or
    /// DataSetInternalNumbers).
    /// </summary>
    [DataContract]
    public class TPublicNumber : TConfigBase
    {
        [DataMember]
        public int PublicNumberID { get { return m_PublicNumberID; } set { Set(ref m_PublicNumberID, value); } }
        private int m_PublicNumberID;

        /// <summary>
        /// InternalNumberID is a required int, so every snapshot names exactly one internal number,
        /// or 0 if it was never set.
        /// </summary>
        [DataMember]
        public int InternalNumberID { get { return m_InternalNumberID; } set { Set(ref m_InternalNumberID, value); } }
        private int m_InternalNumberID;

        [DataMember]
        public string Number { get { return m_Number; } set { Set(ref m_Number, value); } }
        private string m_Number;

        /// <summary>
        /// Hide is a plain bool and stays false unless set.
        /// </summary>
        [DataMember]
        public bool Hide { get { return m_Hide; } set { Set(ref m_Hide, value); } }
        private bool m_Hide;

        protected override KindOfChange ChangeKind { get { return KindOfChange.PublicChanged_PropertyValue; } }
    }
}
