/*
 * Carries the fax server's settings as one serializable transport object. Each property pairs a
 * DataMember-marked accessor with a private backing field. The getter returns the field, and the
 * setter hands it by reference to TConfigBase.Set, so every store goes through the base class,
 * including stores made by the DataContractSerializer when it deserializes through the property
 * setters. The settings fall into groups: transport, journal, transmit confirmation, cover page
 * fonts and margins, activity log, default text font and fax header font. ChangeKind names the fax
 * server's KindOfChange value for changes made through this type.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Transport.FaxServerConfig
{
    /// <summary>
    /// The fax server's settings (DataSetFaxServer FaxServerConfig row; the time of the last
    /// journal print is left out).
    /// </summary>
    [DataContract]
    public class TFaxServerConfig : TConfigBase
    {
        /// <summary>
        /// ServerID is the one non-nullable value. It is always serialized and is 0 when never
        /// assigned, while every other setting can be null.
        /// </summary>
        [DataMember]
        public int ServerID { get { return m_ServerID; } set { Set(ref m_ServerID, value); } }
        private int m_ServerID;

        /// <summary>
        /// The alias is a free string, and this type does not check its format.
        /// </summary>
        [DataMember]
        public string H323Alias { get { return m_H323Alias; } set { Set(ref m_H323Alias, value); } }
        private string m_H323Alias;

        /// <summary>
        /// QueueScanInterval and Bps are raw nullable ints. No unit or range is enforced here.
        /// </summary>
        [DataMember]
        public int? QueueScanInterval { get { return m_QueueScanInterval; } set { Set(ref m_QueueScanInterval, value); } }
        private int? m_QueueScanInterval;

        [DataMember]
        public int? Bps { get { return m_Bps; } set { Set(ref m_Bps, value); } }
        private int? m_Bps;

        /// <summary>
        /// FaxHeader holds the header text. Its font is set separately by the FaxHeaderFont* values
        /// at the end of this type.
        /// </summary>
        [DataMember]
        public string FaxHeader { get { return m_FaxHeader; } set { Set(ref m_FaxHeader, value); } }
        private string m_FaxHeader;

        /// <summary>
        /// DBLevel is carried as a raw nullable int, and its values are interpreted elsewhere.
        /// </summary>
        [DataMember]
        public int? DBLevel { get { return m_DBLevel; } set { Set(ref m_DBLevel, value); } }
        private int? m_DBLevel;

        /// <summary>
        /// Incoming and outgoing journals have separate switches, so one can be enabled without the
        /// other.
        /// </summary>
        [DataMember]
        public bool? JournalIncomingEnabled { get { return m_JournalIncomingEnabled; } set { Set(ref m_JournalIncomingEnabled, value); } }
        private bool? m_JournalIncomingEnabled;

        [DataMember]
        public bool? JournalOutgoingEnabled { get { return m_JournalOutgoingEnabled; } set { Set(ref m_JournalOutgoingEnabled, value); } }
        private bool? m_JournalOutgoingEnabled;

        /// <summary>
        /// The schedule type and the schedule data travel together. The data string is stored as
        /// given and is neither parsed nor checked against the type here.
        /// </summary>
        [DataMember]
        public int? JournalScheduleType { get { return m_JournalScheduleType; } set { Set(ref m_JournalScheduleType, value); } }
        private int? m_JournalScheduleType;

        [DataMember]
        public string JournalScheduleData { get { return m_JournalScheduleData; } set { Set(ref m_JournalScheduleData, value); } }
        private string m_JournalScheduleData;

        /// <summary>
        /// The journal printer name and gateway are two independent strings. Either can be set
        /// without the other.
        /// </summary>
        [DataMember]
        public string JournalPrinterName { get { return m_JournalPrinterName; } set { Set(ref m_JournalPrinterName, value); } }
        private string m_JournalPrinterName;

        [DataMember]
        public string JournalPrinterGateway { get { return m_JournalPrinterGateway; } set { Set(ref m_JournalPrinterGateway, value); } }
        private string m_JournalPrinterGateway;

        /// <summary>
        /// The TxConfAllow* flags are separate three-state booleans, each with its own setter.
        /// </summary>
        [DataMember]
        public bool? TxConfAllowAttachEntireFax { get { return m_TxConfAllowAttachEntireFax; } set { Set(ref m_TxConfAllowAttachEntireFax, value); } }
        private bool? m_TxConfAllowAttachEntireFax;

        [DataMember]
        public bool? TxConfAllowKeepInErrorFaxesFolder { get { return m_TxConfAllowKeepInErrorFaxesFolder; } set { Set(ref m_TxConfAllowKeepInErrorFaxesFolder, value); } }
        private bool? m_TxConfAllowKeepInErrorFaxesFolder;

        [DataMember]
        public bool? TxConfAllowKeepInSentFaxesFolder { get { return m_TxConfAllowKeepInSentFaxesFolder; } set { Set(ref m_TxConfAllowKeepInSentFaxesFolder, value); } }
        private bool? m_TxConfAllowKeepInSentFaxesFolder;

        /// <summary>
        /// The TxConfAllToEmail* group is a switch, a mode, an address and an attachment format.
        /// This type does not require an address when the switch is on.
        /// </summary>
        [DataMember]
        public bool? TxConfAllToEmailEnabled { get { return m_TxConfAllToEmailEnabled; } set { Set(ref m_TxConfAllToEmailEnabled, value); } }
        private bool? m_TxConfAllToEmailEnabled;

        [DataMember]
        public int? TxConfAllToEmailMode { get { return m_TxConfAllToEmailMode; } set { Set(ref m_TxConfAllToEmailMode, value); } }
        private int? m_TxConfAllToEmailMode;

        /// <summary>
        /// The address is an unchecked string, so an empty or malformed value is passed through as
        /// given.
        /// </summary>
        [DataMember]
        public string TxConfAllToEmailAddress { get { return m_TxConfAllToEmailAddress; } set { Set(ref m_TxConfAllToEmailAddress, value); } }
        private string m_TxConfAllToEmailAddress;

        [DataMember]
        public int? TxConfAllToEmailAttachmentFormat { get { return m_TxConfAllToEmailAttachmentFormat; } set { Set(ref m_TxConfAllToEmailAttachmentFormat, value); } }
        private int? m_TxConfAllToEmailAttachmentFormat;

        /// <summary>
        /// The TxConfAllToPrinter* group follows the same switch, mode, name and gateway pattern as
        /// the e-mail group.
        /// </summary>
        [DataMember]
        public bool? TxConfAllToPrinterEnabled { get { return m_TxConfAllToPrinterEnabled; } set { Set(ref m_TxConfAllToPrinterEnabled, value); } }
        private bool? m_TxConfAllToPrinterEnabled;

        [DataMember]
        public int? TxConfAllToPrinterMode { get { return m_TxConfAllToPrinterMode; } set { Set(ref m_TxConfAllToPrinterMode, value); } }
        private int? m_TxConfAllToPrinterMode;

        [DataMember]
        public string TxConfAllToPrinterName { get { return m_TxConfAllToPrinterName; } set { Set(ref m_TxConfAllToPrinterName, value); } }
        private string m_TxConfAllToPrinterName;

        [DataMember]
        public string TxConfAllToPrinterGateway { get { return m_TxConfAllToPrinterGateway; } set { Set(ref m_TxConfAllToPrinterGateway, value); } }
        private string m_TxConfAllToPrinterGateway;

        /// <summary>
        /// CoverFont* describes the cover page font by face, size, italic, underline and weight.
        /// The weight is a raw int.
        /// </summary>
        [DataMember]
        public string CoverFontFace { get { return m_CoverFontFace; } set { Set(ref m_CoverFontFace, value); } }
        private string m_CoverFontFace;

        [DataMember]
        public int? CoverFontSize { get { return m_CoverFontSize; } set { Set(ref m_CoverFontSize, value); } }
        private int? m_CoverFontSize;

        [DataMember]
        public bool? CoverFontItalic { get { return m_CoverFontItalic; } set { Set(ref m_CoverFontItalic, value); } }
        private bool? m_CoverFontItalic;

        [DataMember]
        public bool? CoverFontUnderline { get { return m_CoverFontUnderline; } set { Set(ref m_CoverFontUnderline, value); } }
        private bool? m_CoverFontUnderline;

        [DataMember]
        public int? CoverFontWeight { get { return m_CoverFontWeight; } set { Set(ref m_CoverFontWeight, value); } }
        private int? m_CoverFontWeight;

        /// <summary>
        /// The four cover margins can each be null on their own, and they are not checked against
        /// one another.
        /// </summary>
        [DataMember]
        public int? CoverMarginTop { get { return m_CoverMarginTop; } set { Set(ref m_CoverMarginTop, value); } }
        private int? m_CoverMarginTop;

        [DataMember]
        public int? CoverMarginBottom { get { return m_CoverMarginBottom; } set { Set(ref m_CoverMarginBottom, value); } }
        private int? m_CoverMarginBottom;

        [DataMember]
        public int? CoverMarginLeft { get { return m_CoverMarginLeft; } set { Set(ref m_CoverMarginLeft, value); } }
        private int? m_CoverMarginLeft;

        [DataMember]
        public int? CoverMarginRight { get { return m_CoverMarginRight; } set { Set(ref m_CoverMarginRight, value); } }
        private int? m_CoverMarginRight;

        /// <summary>
        /// CoverPageFile, CoverGraphicHeader and CoverGraphicFooter are strings stored as given.
        /// This type does not check that they name existing files.
        /// </summary>
        [DataMember]
        public string CoverPageFile { get { return m_CoverPageFile; } set { Set(ref m_CoverPageFile, value); } }
        private string m_CoverPageFile;

        [DataMember]
        public string CoverGraphicHeader { get { return m_CoverGraphicHeader; } set { Set(ref m_CoverGraphicHeader, value); } }
        private string m_CoverGraphicHeader;

        [DataMember]
        public string CoverGraphicFooter { get { return m_CoverGraphicFooter; } set { Set(ref m_CoverGraphicFooter, value); } }
        private string m_CoverGraphicFooter;

        /// <summary>
        /// ActivityLogType is a raw nullable int. The path, file name, size and connection string
        /// that follow are all carried no matter which type is set.
        /// </summary>
        [DataMember]
        public int? ActivityLogType { get { return m_ActivityLogType; } set { Set(ref m_ActivityLogType, value); } }
        private int? m_ActivityLogType;

        [DataMember]
        public string ActivityLogPath { get { return m_ActivityLogPath; } set { Set(ref m_ActivityLogPath, value); } }
        private string m_ActivityLogPath;

        [DataMember]
        public string ActivityLogFileName { get { return m_ActivityLogFileName; } set { Set(ref m_ActivityLogFileName, value); } }
        private string m_ActivityLogFileName;

        /// <summary>
        /// The log size is a nullable int with no range checked here, so zero or negative values
        /// pass through.
        /// </summary>
        [DataMember]
        public int? ActivityLogSize { get { return m_ActivityLogSize; } set { Set(ref m_ActivityLogSize, value); } }
        private int? m_ActivityLogSize;

        /// <summary>
        /// ActivityLogDBString is carried like every other string, with no parsing in this type.
        /// </summary>
        [DataMember]
        public string ActivityLogDBString { get { return m_ActivityLogDBString; } set { Set(ref m_ActivityLogDBString, value); } }
        private string m_ActivityLogDBString;

        /// <summary>
        /// DefaultTextFont* repeats the font group used for the cover page, here for default text.
        /// </summary>
        [DataMember]
        public string DefaultTextFontFace { get { return m_DefaultTextFontFace; } set { Set(ref m_DefaultTextFontFace, value); } }
        private string m_DefaultTextFontFace;

        [DataMember]
        public int? DefaultTextFontSize { get { return m_DefaultTextFontSize; } set { Set(ref m_DefaultTextFontSize, value); } }
        private int? m_DefaultTextFontSize;

        [DataMember]
        public bool? DefaultTextFontItalic { get { return m_DefaultTextFontItalic; } set { Set(ref m_DefaultTextFontItalic, value); } }
        private bool? m_DefaultTextFontItalic;

        [DataMember]
        public bool? DefaultTextFontUnderline { get { return m_DefaultTextFontUnderline; } set { Set(ref m_DefaultTextFontUnderline, value); } }
        private bool? m_DefaultTextFontUnderline;

        [DataMember]
        public int? DefaultTextFontWeight { get { return m_DefaultTextFontWeight; } set { Set(ref m_DefaultTextFontWeight, value); } }
        private int? m_DefaultTextFontWeight;

        /// <summary>
        /// The default text margins follow the same four-value pattern as the cover margins.
        /// </summary>
        [DataMember]
        public int? DefaultTextMarginTop { get { return m_DefaultTextMarginTop; } set { Set(ref m_DefaultTextMarginTop, value); } }
        private int? m_DefaultTextMarginTop;

        [DataMember]
        public int? DefaultTextMarginBottom { get { return m_DefaultTextMarginBottom; } set { Set(ref m_DefaultTextMarginBottom, value); } }
        private int? m_DefaultTextMarginBottom;

        [DataMember]
        public int? DefaultTextMarginLeft { get { return m_DefaultTextMarginLeft; } set { Set(ref m_DefaultTextMarginLeft, value); } }
        private int? m_DefaultTextMarginLeft;

        [DataMember]
        public int? DefaultTextMarginRight { get { return m_DefaultTextMarginRight; } set { Set(ref m_DefaultTextMarginRight, value); } }
        private int? m_DefaultTextMarginRight;

        /// <summary>
        /// FaxHeaderFont* is the last font group. Like the others, each part has its own setter, so
        /// a partly filled font arrives with some values null.
        /// </summary>
        [DataMember]
        public string FaxHeaderFontFace { get { return m_FaxHeaderFontFace; } set { Set(ref m_FaxHeaderFontFace, value); } }
        private string m_FaxHeaderFontFace;

        [DataMember]
        public int? FaxHeaderFontSize { get { return m_FaxHeaderFontSize; } set { Set(ref m_FaxHeaderFontSize, value); } }
        private int? m_FaxHeaderFontSize;

        [DataMember]
        public bool? FaxHeaderFontItalic { get { return m_FaxHeaderFontItalic; } set { Set(ref m_FaxHeaderFontItalic, value); } }
        private bool? m_FaxHeaderFontItalic;

        [DataMember]
        public bool? FaxHeaderFontUnderline { get { return m_FaxHeaderFontUnderline; } set { Set(ref m_FaxHeaderFontUnderline, value); } }
        private bool? m_FaxHeaderFontUnderline;

        [DataMember]
        public int? FaxHeaderFontWeight { get { return m_FaxHeaderFontWeight; } set { Set(ref m_FaxHeaderFontWeight, value); } }
        private int? m_FaxHeaderFontWeight;

        /// <summary>
        /// This override gives the base class the change kind for the fax server's settings, which
        /// is separate from the fax client kind used by TFaxClientLocalConfig.
        /// </summary>
        protected override KindOfChange ChangeKind { get { return KindOfChange.FaxServer_PropertyValue_Changed; } }
    }
}
