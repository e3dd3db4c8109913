/*
 * Holds a user's media encryption type, per-codec switches and codec preference as one snapshot.
 * Every setter hands its backing field by reference to the base class's Set. Only the DataMember
 * properties, not the private fields, take part in data-contract serialization, so a deserialized
 * copy is rebuilt through those setters. ChangeKind gives this snapshot the user-modify kind, the
 * same as the other user snapshots.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// A user's media settings (media encryption and codecs), copied from a DataSetUser or
    /// DataSetPhoneClient Users row.
    /// </summary>
    [DataContract]
    public class TUserMediaConfig : TConfigBase
    {
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        /// <summary>
        /// This is a nullable short rather than an enum, so this class does no conversion or range
        /// check on it.
        /// </summary>
        [DataMember]
        public short? MediaEncryptionType { get { return m_MediaEncryptionType; } set { Set(ref m_MediaEncryptionType, value); } }
        private short? m_MediaEncryptionType;

        /// <summary>
        /// Each codec flag is a separate nullable bool, so null, false and true stay three distinct
        /// states for every codec.
        /// </summary>
        [DataMember]
        public bool? CodecG711 { get { return m_CodecG711; } set { Set(ref m_CodecG711, value); } }
        private bool? m_CodecG711;

        [DataMember]
        public bool? CodecG711_A_law { get { return m_CodecG711_A_law; } set { Set(ref m_CodecG711_A_law, value); } }
        private bool? m_CodecG711_A_law;

        [DataMember]
        public bool? CodecG722 { get { return m_CodecG722; } set { Set(ref m_CodecG722, value); } }
        private bool? m_CodecG722;

        [DataMember]
        public bool? CodecG729 { get { return m_CodecG729; } set { Set(ref m_CodecG729, value); } }
        private bool? m_CodecG729;

        [DataMember]
        public bool? CodecT38 { get { return m_CodecT38; } set { Set(ref m_CodecT38, value); } }
        private bool? m_CodecT38;

        [DataMember]
        public bool? CodecTransparent { get { return m_CodecTransparent; } set { Set(ref m_CodecTransparent, value); } }
        private bool? m_CodecTransparent;

        /// <summary>
        /// This is also a plain nullable short, and this class gives no names to its values.
        /// </summary>
        [DataMember]
        public short? CodecPreferenceMode { get { return m_CodecPreferenceMode; } set { Set(ref m_CodecPreferenceMode, value); } }
        private short? m_CodecPreferenceMode;

        [DataMember]
        public bool? UseServerDefaultCodecs { get { return m_UseServerDefaultCodecs; } set { Set(ref m_UseServerDefaultCodecs, value); } }
        private bool? m_UseServerDefaultCodecs;

        [DataMember]
        public bool? NoSupportOfInitialInvitesWithG711AndT38 { get { return m_NoSupportOfInitialInvitesWithG711AndT38; } set { Set(ref m_NoSupportOfInitialInvitesWithG711AndT38, value); } }
        private bool? m_NoSupportOfInitialInvitesWithG711AndT38;

        [DataMember]
        public bool? SupportsFaxmethod3 { get { return m_SupportsFaxmethod3; } set { Set(ref m_SupportsFaxmethod3, value); } }
        private bool? m_SupportsFaxmethod3;

        protected override KindOfChange ChangeKind { get { return KindOfChange.UserModify; } }
    }
}
