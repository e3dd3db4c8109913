/*
 * Splits the STUN, media encryption and default codec settings of the global configuration into
 * their own serializable snapshot, so they can be handled without the full TGlobalConfig. Its
 * members match TGlobalConfig's in name and type, so values move between the two without
 * conversion. Every setter goes through TConfigBase's Set, and changes are reported under the same
 * GlobalConfig_PropertyValue_Changed kind as the full configuration.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// The media part of the global configuration: STUN server, media encryption and default
    /// codecs.
    /// </summary>
    [DataContract]
    public class TGlobalMediaConfig : TConfigBase
    {
        /// <summary>
        /// EntryID ties the snapshot to a global configuration row. As a plain int it reads 0 until
        /// assigned, while all other members start as null.
        /// </summary>
        [DataMember]
        public int EntryID { get { return m_EntryID; } set { Set(ref m_EntryID, value); } }
        private int m_EntryID;

        [DataMember]
        public string StunServer { get { return m_StunServer; } set { Set(ref m_StunServer, value); } }
        private string m_StunServer;

        [DataMember]
        public short? StunServerPort { get { return m_StunServerPort; } set { Set(ref m_StunServerPort, value); } }
        private short? m_StunServerPort;

        [DataMember]
        public short? MediaEncryptionType { get { return m_MediaEncryptionType; } set { Set(ref m_MediaEncryptionType, value); } }
        private short? m_MediaEncryptionType;

        [DataMember]
        public bool? TransparentCodecModeDisabled { get { return m_TransparentCodecModeDisabled; } set { Set(ref m_TransparentCodecModeDisabled, value); } }
        private bool? m_TransparentCodecModeDisabled;

        /// <summary>
        /// The six Default_Codec flags are independent bool? values. Null, false and true are three
        /// separate values to Set, and no flag constrains the others, so a G711_A_law flag can be
        /// true while Default_CodecG711 is null.
        /// </summary>
        [DataMember]
        public bool? Default_CodecG711 { get { return m_Default_CodecG711; } set { Set(ref m_Default_CodecG711, value); } }
        private bool? m_Default_CodecG711;

        [DataMember]
        public bool? Default_CodecG711_A_law { get { return m_Default_CodecG711_A_law; } set { Set(ref m_Default_CodecG711_A_law, value); } }
        private bool? m_Default_CodecG711_A_law;

        [DataMember]
        public bool? Default_CodecG722 { get { return m_Default_CodecG722; } set { Set(ref m_Default_CodecG722, value); } }
        private bool? m_Default_CodecG722;

        [DataMember]
        public bool? Default_CodecG729 { get { return m_Default_CodecG729; } set { Set(ref m_Default_CodecG729, value); } }
        private bool? m_Default_CodecG729;

        [DataMember]
        public bool? Default_CodecT38 { get { return m_Default_CodecT38; } set { Set(ref m_Default_CodecT38, value); } }
        private bool? m_Default_CodecT38;

        [DataMember]
        public bool? Default_CodecTransparentMode { get { return m_Default_CodecTransparentMode; } set { Set(ref m_Default_CodecTransparentMode, value); } }
        private bool? m_Default_CodecTransparentMode;

        /// <summary>
        /// Because this class reuses the global kind, a media change cannot be told apart from
        /// other global configuration changes by its kind alone.
        /// </summary>
        protected override KindOfChange ChangeKind { get { return KindOfChange.GlobalConfig_PropertyValue_Changed; } }
    }
}
