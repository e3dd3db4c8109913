/*
 * Holds one number range of a trunk as a serializable snapshot tied to its TPort by PortID, and
 * joins its parts into display text in Value. Value is computed on every get and, lacking
 * [DataMember], is not serialized. Changes report PortChanged_NumberRange_Changed.
 */
using System.Linq;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A number range of a trunk (PortNumberRanges row).
    /// </summary>
    [DataContract]
    public class TPortNumberRange : TConfigBase
    {
        [DataMember]
        public int PortNumberRangeID { get { return m_PortNumberRangeID; } set { Set(ref m_PortNumberRangeID, value); } }
        private int m_PortNumberRangeID;

        [DataMember]
        public int PortID { get { return m_PortID; } set { Set(ref m_PortID, value); } }
        private int m_PortID;

        [DataMember]
        public int NumberType { get { return m_NumberType; } set { Set(ref m_NumberType, value); } }
        private int m_NumberType;

        [DataMember]
        public string CountryCode { get { return m_CountryCode; } set { Set(ref m_CountryCode, value); } }
        private string m_CountryCode;

        [DataMember]
        public string AreaCode { get { return m_AreaCode; } set { Set(ref m_AreaCode, value); } }
        private string m_AreaCode;

        [DataMember]
        public string HeadNumber { get { return m_HeadNumber; } set { Set(ref m_HeadNumber, value); } }
        private string m_HeadNumber;

        /// <summary>
        /// TailNumberStart and TailNumberEnd bound the range as strings, so tails with leading
        /// zeros such as "007" keep them.
        /// </summary>
        [DataMember]
        public string TailNumberStart { get { return m_TailNumberStart; } set { Set(ref m_TailNumberStart, value); } }
        private string m_TailNumberStart;

        [DataMember]
        public string TailNumberEnd { get { return m_TailNumberEnd; } set { Set(ref m_TailNumberEnd, value); } }
        private string m_TailNumberEnd;

        /// <summary>
        /// Realm is stored and serialized but is not part of Value.
        /// </summary>
        [DataMember]
        public string Realm { get { return m_Realm; } set { Set(ref m_Realm, value); } }
        private string m_Realm;

        /// <summary>
        /// The range as text, e.g. "49 30 1234 100-199"; parts that are not set are left out.
        /// </summary>
        public string Value
        {
            get
            {
                // The end is shown only when it is set and differs from the start. Start "100"
                // with end "100" or null gives "100"; start "100" with end "199" gives "100-199".
                // A null start with end "199" gives "-199", because concatenation treats null as
                // empty.
                string tail = string.IsNullOrEmpty(TailNumberEnd) || TailNumberEnd == TailNumberStart
                    ? TailNumberStart
                    : TailNumberStart + "-" + TailNumberEnd;
                // Null and empty parts are dropped before joining, so no double spaces appear.
                // Country "49", no area code, head "1234" and tail "5" give "49 1234 5"; if every
                // part is empty, the result is an empty string.
                return string.Join(" ", new[] { CountryCode, AreaCode, HeadNumber, tail }.Where(part => !string.IsNullOrEmpty(part)));
            }
        }

        protected override KindOfChange ChangeKind { get { return KindOfChange.PortChanged_NumberRange_Changed; } }
    }
}
