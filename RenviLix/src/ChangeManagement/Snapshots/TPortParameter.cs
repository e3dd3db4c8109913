/*
 * Holds one named parameter of a trunk as a serializable snapshot, tied to its TPort by PortID,
 * and derives a text form of the value in Value. The derivation matches TPortBundleParameter step
 * for step, so the two give the same text for the same columns only while their orders stay alike.
 * Value is not a [DataMember] and is recomputed on every get.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A named parameter of a trunk (PortParameters row).
    /// </summary>
    [DataContract]
    public class TPortParameter : TConfigBase
    {
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        [DataMember]
        public int PortID { get { return m_PortID; } set { Set(ref m_PortID, value); } }
        private int m_PortID;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        /// <summary>
        /// ValueType is a short holding a PortParameterType code; only its String and Int codes
        /// change what Value returns.
        /// </summary>
        [DataMember]
        public short ValueType { get { return m_ValueType; } set { Set(ref m_ValueType, value); } }
        private short m_ValueType;

        [DataMember]
        public string ValueString { get { return m_ValueString; } set { Set(ref m_ValueString, value); } }
        private string m_ValueString;

        [DataMember]
        public string ValueText { get { return m_ValueText; } set { Set(ref m_ValueText, value); } }
        private string m_ValueText;

        [DataMember]
        public int? ValueInt { get { return m_ValueInt; } set { Set(ref m_ValueInt, value); } }
        private int? m_ValueInt;

        [DataMember]
        public decimal? ValueDecimal { get { return m_ValueDecimal; } set { Set(ref m_ValueDecimal, value); } }
        private decimal? m_ValueDecimal;

        [DataMember]
        public Guid? ValueGuid { get { return m_ValueGuid; } set { Set(ref m_ValueGuid, value); } }
        private Guid? m_ValueGuid;

        /// <summary>
        /// ValueDecimal, ValueBit, ValueGuid and ValueBinary are reached in Value only when no
        /// string or integer column is set.
        /// </summary>
        [DataMember]
        public byte[] ValueBinary { get { return m_ValueBinary; } set { Set(ref m_ValueBinary, value); } }
        private byte[] m_ValueBinary;

        [DataMember]
        public bool? ValueBit { get { return m_ValueBit; } set { Set(ref m_ValueBit, value); } }
        private bool? m_ValueBit;

        /// <summary>
        /// The parameter's value as text: the string or integer column its ValueType names, else
        /// the first value column that is set.
        /// </summary>
        public string Value
        {
            get
            {
                // For a String-typed parameter with ValueString null and ValueText "abc", the
                // result is "abc". With both null, the code falls through instead of returning
                // early.
                if (ValueType == (short)LanvaNex.Datamanager.PortParameterType.String && (ValueString != null || ValueText != null))
                    return ValueString ?? ValueText;
                // With ValueType Int, ValueInt 42 and ValueText "old", the result is "42"; for any
                // other ValueType the text column would win.
                if (ValueType == (short)LanvaNex.Datamanager.PortParameterType.Int && ValueInt.HasValue)
                    return ValueInt.Value.ToString(CultureInfo.InvariantCulture);
                if (ValueString != null) return ValueString;
                if (ValueText != null) return ValueText;
                // Under the invariant culture, negative numbers keep a plain minus sign: -7 gives
                // "-7".
                if (ValueInt.HasValue) return ValueInt.Value.ToString(CultureInfo.InvariantCulture);
                if (ValueDecimal.HasValue) return ValueDecimal.Value.ToString(CultureInfo.InvariantCulture);
                if (ValueBit.HasValue) return ValueBit.Value.ToString();
                // Guid.ToString gives the hyphenated 36-character form.
                if (ValueGuid.HasValue) return ValueGuid.Value.ToString();
                if (ValueBinary != null) return Convert.ToBase64String(ValueBinary);
                // The result is an empty string when nothing is set, so it is never null.
                return string.Empty;
            }
        }

        /// <summary>
        /// PortParameter is the kind for every instance, distinct from the group-level
        /// UPortBundleParameter.
        /// </summary>
        protected override KindOfChange ChangeKind { get { return KindOfChange.PortParameter; } }
    }
}
