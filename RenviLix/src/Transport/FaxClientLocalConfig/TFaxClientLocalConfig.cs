/*
 * Carries a user's fax client settings as a serializable transport object for the fax client
 * configuration row. Every property has a private backing field that only its getter reads, and
 * every setter passes that field by reference to the base class's Set, so stores always go through
 * TConfigBase. The DataContractSerializer writes only members marked DataMember, and here that is
 * the properties, so values written on deserialization also pass through those setters. ChangeKind
 * ties changes made through this type to the fax client's KindOfChange value.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Transport.FaxClientLocalConfig
{
    /// <summary>
    /// A user's fax client settings (DataSetFaxServer FaxClientLocalConfig row).
    /// </summary>
    [DataContract]
    public class TFaxClientLocalConfig : TConfigBase
    {
        /// <summary>
        /// SettingID and UserID are the only non-nullable values in this type, so they are always
        /// sent and are 0 when never set.
        /// </summary>
        [DataMember]
        public int SettingID { get { return m_SettingID; } set { Set(ref m_SettingID, value); } }
        private int m_SettingID;

        /// <summary>
        /// The id of the user these settings belong to. Like SettingID, it has no null state.
        /// </summary>
        [DataMember]
        public int UserID { get { return m_UserID; } set { Set(ref m_UserID, value); } }
        private int m_UserID;

        /// <summary>
        /// From here on almost every value is nullable, so a serialized object can carry null for a
        /// setting, not just a default number or false.
        /// </summary>
        [DataMember]
        public int? RefreshTime { get { return m_RefreshTime; } set { Set(ref m_RefreshTime, value); } }
        private int? m_RefreshTime;

        /// <summary>
        /// Strings have no separate "unset" marker: null and empty are both possible, and nothing
        /// in this type normalizes them.
        /// </summary>
        [DataMember]
        public string StationID { get { return m_StationID; } set { Set(ref m_StationID, value); } }
        private string m_StationID;

        /// <summary>
        /// The internal number is held as a nullable int here, not as a string. Code moving it
        /// between this type and string-based numbers has to convert it and handle null.
        /// </summary>
        [DataMember]
        public int? InternalNumber { get { return m_InternalNumber; } set { Set(ref m_InternalNumber, value); } }
        private int? m_InternalNumber;

        /// <summary>
        /// Company, Address, Department, Name, Email, Phone and Fax are plain strings with no
        /// format or length checks in this type.
        /// </summary>
        [DataMember]
        public string Company { get { return m_Company; } set { Set(ref m_Company, value); } }
        private string m_Company;

        [DataMember]
        public string Address { get { return m_Address; } set { Set(ref m_Address, value); } }
        private string m_Address;

        [DataMember]
        public string Department { get { return m_Department; } set { Set(ref m_Department, value); } }
        private string m_Department;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        [DataMember]
        public string Email { get { return m_Email; } set { Set(ref m_Email, value); } }
        private string m_Email;

        [DataMember]
        public string Phone { get { return m_Phone; } set { Set(ref m_Phone, value); } }
        private string m_Phone;

        [DataMember]
        public string Fax { get { return m_Fax; } set { Set(ref m_Fax, value); } }
        private string m_Fax;

        /// <summary>
        /// Priority is a raw nullable int. No range is enforced here, so any int reaches Set.
        /// </summary>
        [DataMember]
        public int? Priority { get { return m_Priority; } set { Set(ref m_Priority, value); } }
        private int? m_Priority;

        /// <summary>
        /// Cover and the other bool? flags have three states: true, false and null.
        /// </summary>
        [DataMember]
        public bool? Cover { get { return m_Cover; } set { Set(ref m_Cover, value); } }
        private bool? m_Cover;

        /// <summary>
        /// The letterhead values for the first and for the following pages are two independent
        /// strings.
        /// </summary>
        [DataMember]
        public string LetterHeadFirst { get { return m_LetterHeadFirst; } set { Set(ref m_LetterHeadFirst, value); } }
        private string m_LetterHeadFirst;

        [DataMember]
        public string LetterHeadFollowing { get { return m_LetterHeadFollowing; } set { Set(ref m_LetterHeadFollowing, value); } }
        private string m_LetterHeadFollowing;

        /// <summary>
        /// RedialMode, RedialAttempts and RedialInterval are separate nullable values. This type
        /// does not tie them together, so any one can be null while the others are set.
        /// </summary>
        [DataMember]
        public int? RedialMode { get { return m_RedialMode; } set { Set(ref m_RedialMode, value); } }
        private int? m_RedialMode;

        [DataMember]
        public int? RedialAttempts { get { return m_RedialAttempts; } set { Set(ref m_RedialAttempts, value); } }
        private int? m_RedialAttempts;

        [DataMember]
        public int? RedialInterval { get { return m_RedialInterval; } set { Set(ref m_RedialInterval, value); } }
        private int? m_RedialInterval;

        [DataMember]
        public bool? KeepSent { get { return m_KeepSent; } set { Set(ref m_KeepSent, value); } }
        private bool? m_KeepSent;

        [DataMember]
        public bool? KeepFailed { get { return m_KeepFailed; } set { Set(ref m_KeepFailed, value); } }
        private bool? m_KeepFailed;

        /// <summary>
        /// The success confirmation settings come as a mode, an attachment format and a printer
        /// mode, each a raw nullable int whose values are interpreted elsewhere.
        /// </summary>
        [DataMember]
        public int? SucceedConfirmationToEmailMode { get { return m_SucceedConfirmationToEmailMode; } set { Set(ref m_SucceedConfirmationToEmailMode, value); } }
        private int? m_SucceedConfirmationToEmailMode;

        [DataMember]
        public int? SucceedConfirmationToEmailAttachmentFormat { get { return m_SucceedConfirmationToEmailAttachmentFormat; } set { Set(ref m_SucceedConfirmationToEmailAttachmentFormat, value); } }
        private int? m_SucceedConfirmationToEmailAttachmentFormat;

        [DataMember]
        public int? SucceedConfirmationToPrinterMode { get { return m_SucceedConfirmationToPrinterMode; } set { Set(ref m_SucceedConfirmationToPrinterMode, value); } }
        private int? m_SucceedConfirmationToPrinterMode;

        /// <summary>
        /// A printer name is paired with the gateway property further down
        /// (SucceedConfirmationPrinterGateway). Both are free strings and this type does not
        /// require one when the other is set.
        /// </summary>
        [DataMember]
        public string SucceedConfirmationPrinterName { get { return m_SucceedConfirmationPrinterName; } set { Set(ref m_SucceedConfirmationPrinterName, value); } }
        private string m_SucceedConfirmationPrinterName;

        /// <summary>
        /// The failure notification group mirrors the success confirmation group above, property
        /// for property.
        /// </summary>
        [DataMember]
        public int? FailedNotificationToEmailMode { get { return m_FailedNotificationToEmailMode; } set { Set(ref m_FailedNotificationToEmailMode, value); } }
        private int? m_FailedNotificationToEmailMode;

        [DataMember]
        public int? FailedNotificationToEmailAttachmentFormat { get { return m_FailedNotificationToEmailAttachmentFormat; } set { Set(ref m_FailedNotificationToEmailAttachmentFormat, value); } }
        private int? m_FailedNotificationToEmailAttachmentFormat;

        [DataMember]
        public int? FailedNotificationToPrinterMode { get { return m_FailedNotificationToPrinterMode; } set { Set(ref m_FailedNotificationToPrinterMode, value); } }
        private int? m_FailedNotificationToPrinterMode;

        [DataMember]
        public string FailedNotificationPrinterName { get { return m_FailedNotificationPrinterName; } set { Set(ref m_FailedNotificationPrinterName, value); } }
        private string m_FailedNotificationPrinterName;

        /// <summary>
        /// The Confirmation* and ActionFailed* flags are independent nullable booleans.
        /// </summary>
        [DataMember]
        public bool? ConfirmationCancel { get { return m_ConfirmationCancel; } set { Set(ref m_ConfirmationCancel, value); } }
        private bool? m_ConfirmationCancel;

        [DataMember]
        public bool? ConfirmationDelete { get { return m_ConfirmationDelete; } set { Set(ref m_ConfirmationDelete, value); } }
        private bool? m_ConfirmationDelete;

        [DataMember]
        public bool? ConfirmationReactivate { get { return m_ConfirmationReactivate; } set { Set(ref m_ConfirmationReactivate, value); } }
        private bool? m_ConfirmationReactivate;

        [DataMember]
        public bool? ActionFailedMsg { get { return m_ActionFailedMsg; } set { Set(ref m_ActionFailedMsg, value); } }
        private bool? m_ActionFailedMsg;

        [DataMember]
        public bool? ActionFailedSound { get { return m_ActionFailedSound; } set { Set(ref m_ActionFailedSound, value); } }
        private bool? m_ActionFailedSound;

        /// <summary>
        /// ArchiveEnabled and ArchiveInterval are set separately. An interval can be present while
        /// archiving is off or null.
        /// </summary>
        [DataMember]
        public bool? ArchiveEnabled { get { return m_ArchiveEnabled; } set { Set(ref m_ArchiveEnabled, value); } }
        private bool? m_ArchiveEnabled;

        [DataMember]
        public int? ArchiveInterval { get { return m_ArchiveInterval; } set { Set(ref m_ArchiveInterval, value); } }
        private int? m_ArchiveInterval;

        /// <summary>
        /// These four *Enabled switches sit apart from the matching mode values above. Each has its
        /// own field and setter, and nothing here keeps a switch and its mode consistent.
        /// </summary>
        [DataMember]
        public bool? FailedNotificationToPrinterEnabled { get { return m_FailedNotificationToPrinterEnabled; } set { Set(ref m_FailedNotificationToPrinterEnabled, value); } }
        private bool? m_FailedNotificationToPrinterEnabled;

        [DataMember]
        public bool? SucceedConfirmationToPrinterEnabled { get { return m_SucceedConfirmationToPrinterEnabled; } set { Set(ref m_SucceedConfirmationToPrinterEnabled, value); } }
        private bool? m_SucceedConfirmationToPrinterEnabled;

        [DataMember]
        public bool? FailedNotificationToEmailEnabled { get { return m_FailedNotificationToEmailEnabled; } set { Set(ref m_FailedNotificationToEmailEnabled, value); } }
        private bool? m_FailedNotificationToEmailEnabled;

        [DataMember]
        public bool? SucceedConfirmationToEmailEnabled { get { return m_SucceedConfirmationToEmailEnabled; } set { Set(ref m_SucceedConfirmationToEmailEnabled, value); } }
        private bool? m_SucceedConfirmationToEmailEnabled;

        /// <summary>
        /// The gateway strings belong to the printer names of the confirmation and notification
        /// groups above.
        /// </summary>
        [DataMember]
        public string SucceedConfirmationPrinterGateway { get { return m_SucceedConfirmationPrinterGateway; } set { Set(ref m_SucceedConfirmationPrinterGateway, value); } }
        private string m_SucceedConfirmationPrinterGateway;

        [DataMember]
        public string FailedNotificationPrinterGateway { get { return m_FailedNotificationPrinterGateway; } set { Set(ref m_FailedNotificationPrinterGateway, value); } }
        private string m_FailedNotificationPrinterGateway;

        /// <summary>
        /// TextFont* describes one font by face, size, italic, underline and weight. The weight is
        /// a raw int and no value range is checked here.
        /// </summary>
        [DataMember]
        public string TextFontFace { get { return m_TextFontFace; } set { Set(ref m_TextFontFace, value); } }
        private string m_TextFontFace;

        [DataMember]
        public int? TextFontSize { get { return m_TextFontSize; } set { Set(ref m_TextFontSize, value); } }
        private int? m_TextFontSize;

        [DataMember]
        public bool? TextFontItalic { get { return m_TextFontItalic; } set { Set(ref m_TextFontItalic, value); } }
        private bool? m_TextFontItalic;

        [DataMember]
        public bool? TextFontUnderline { get { return m_TextFontUnderline; } set { Set(ref m_TextFontUnderline, value); } }
        private bool? m_TextFontUnderline;

        [DataMember]
        public int? TextFontWeight { get { return m_TextFontWeight; } set { Set(ref m_TextFontWeight, value); } }
        private int? m_TextFontWeight;

        /// <summary>
        /// The four text margins are separate nullable ints. Any can be null on its own, and no
        /// unit or range is applied in this type.
        /// </summary>
        [DataMember]
        public int? TextMarginTop { get { return m_TextMarginTop; } set { Set(ref m_TextMarginTop, value); } }
        private int? m_TextMarginTop;

        [DataMember]
        public int? TextMarginBottom { get { return m_TextMarginBottom; } set { Set(ref m_TextMarginBottom, value); } }
        private int? m_TextMarginBottom;

        [DataMember]
        public int? TextMarginLeft { get { return m_TextMarginLeft; } set { Set(ref m_TextMarginLeft, value); } }
        private int? m_TextMarginLeft;

        [DataMember]
        public int? TextMarginRight { get { return m_TextMarginRight; } set { Set(ref m_TextMarginRight, value); } }
        private int? m_TextMarginRight;

        /// <summary>
        /// This override is the only thing in the type that is not a data field. It gives the base
        /// class the change kind for this settings object.
        /// </summary>
        protected override KindOfChange ChangeKind { get { return KindOfChange.FaxClient_PropertyValue_Changed; } }
    }
}
