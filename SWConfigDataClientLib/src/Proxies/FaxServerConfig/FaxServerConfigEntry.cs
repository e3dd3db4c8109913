// The product's client library (SWConfigDataClientLib), missing from the repository: the fax server's
// configuration and channels over RenviLix's transport types (TFaxServerConfigEnum, TFaxChannelEnum), with
// the fields ConfigurationTasks sets (its FaxSrvConfigTask sets most of them by name through reflection).
using RenviLix.Transport.FaxServerConfig;

namespace SWConfigDataClientLib.Proxies.FaxServerConfig
{
    /// <summary>The fax server's settings.</summary>
    public class FaxServerConfigEntry : SEntry<TFaxServerConfigEnum.TFaxServerConfigEntry>
    {
        /// <summary>
        /// This constructor lets callers build an entry from scratch and fill it through the
        /// setters; the internal constructor below wraps data read from the store.
        /// </summary>
        public FaxServerConfigEntry()
        {
        }

        /// <summary>
        /// The constructor is internal, so only this library turns transport data into an entry.
        /// </summary>
        internal FaxServerConfigEntry(TFaxServerConfigEnum.TFaxServerConfigEntry data) : base(data)
        {
        }

        /// <summary>
        /// Every setter stores the value and clears that field's own null flag and no other, so a
        /// partial update marks only the fields actually assigned; assigning 0 still counts as set.
        /// </summary>
        public int QueueScanInterval { get { return m_Data.m_QueueScanInterval; } set { m_Data.m_QueueScanInterval = value; m_Data.m_QueueScanInterval_Is_Null = false; } }
        /// <summary>
        /// Getters ignore the null flag and return the raw transport value; check IsBpsNull and the
        /// other accessors below to tell an unset field from a set one.
        /// </summary>
        public int Bps { get { return m_Data.m_Bps; } set { m_Data.m_Bps = value; m_Data.m_Bps_Is_Null = false; } }
        public int DBLevel { get { return m_Data.m_DBLevel; } set { m_Data.m_DBLevel = value; m_Data.m_DBLevel_Is_Null = false; } }
        /// <summary>
        /// JournalScheduleType and JournalScheduleData are separate fields with separate null
        /// flags; setting one does not mark the other.
        /// </summary>
        public int JournalScheduleType { get { return m_Data.m_JournalScheduleType; } set { m_Data.m_JournalScheduleType = value; m_Data.m_JournalScheduleType_Is_Null = false; } }
        /// <summary>
        /// CoverFontSize through CoverMarginRight form the cover text block, and the DefaultText
        /// block below mirrors it field for field.
        /// </summary>
        public int CoverFontSize { get { return m_Data.m_CoverFontSize; } set { m_Data.m_CoverFontSize = value; m_Data.m_CoverFontSize_Is_Null = false; } }
        /// <summary>
        /// CoverFontWeight is an int and is not checked against any range here.
        /// </summary>
        public int CoverFontWeight { get { return m_Data.m_CoverFontWeight; } set { m_Data.m_CoverFontWeight = value; m_Data.m_CoverFontWeight_Is_Null = false; } }
        /// <summary>
        /// Each margin has its own flag, so setting CoverMarginTop alone leaves the bottom, left
        /// and right margins unset.
        /// </summary>
        public int CoverMarginTop { get { return m_Data.m_CoverMarginTop; } set { m_Data.m_CoverMarginTop = value; m_Data.m_CoverMarginTop_Is_Null = false; } }
        public int CoverMarginBottom { get { return m_Data.m_CoverMarginBottom; } set { m_Data.m_CoverMarginBottom = value; m_Data.m_CoverMarginBottom_Is_Null = false; } }
        public int CoverMarginLeft { get { return m_Data.m_CoverMarginLeft; } set { m_Data.m_CoverMarginLeft = value; m_Data.m_CoverMarginLeft_Is_Null = false; } }
        public int CoverMarginRight { get { return m_Data.m_CoverMarginRight; } set { m_Data.m_CoverMarginRight = value; m_Data.m_CoverMarginRight_Is_Null = false; } }
        /// <summary>
        /// ActivityLogSize is a plain int; no range is checked here, negative values included.
        /// </summary>
        public int ActivityLogSize { get { return m_Data.m_ActivityLogSize; } set { m_Data.m_ActivityLogSize = value; m_Data.m_ActivityLogSize_Is_Null = false; } }
        public int DefaultTextFontSize { get { return m_Data.m_DefaultTextFontSize; } set { m_Data.m_DefaultTextFontSize = value; m_Data.m_DefaultTextFontSize_Is_Null = false; } }
        public int DefaultTextFontWeight { get { return m_Data.m_DefaultTextFontWeight; } set { m_Data.m_DefaultTextFontWeight = value; m_Data.m_DefaultTextFontWeight_Is_Null = false; } }
        /// <summary>
        /// DefaultTextMarginTop begins the margin set for default text; like the cover margins,
        /// each one is flagged on its own.
        /// </summary>
        public int DefaultTextMarginTop { get { return m_Data.m_DefaultTextMarginTop; } set { m_Data.m_DefaultTextMarginTop = value; m_Data.m_DefaultTextMarginTop_Is_Null = false; } }
        public int DefaultTextMarginBottom { get { return m_Data.m_DefaultTextMarginBottom; } set { m_Data.m_DefaultTextMarginBottom = value; m_Data.m_DefaultTextMarginBottom_Is_Null = false; } }
        public int DefaultTextMarginLeft { get { return m_Data.m_DefaultTextMarginLeft; } set { m_Data.m_DefaultTextMarginLeft = value; m_Data.m_DefaultTextMarginLeft_Is_Null = false; } }
        public int DefaultTextMarginRight { get { return m_Data.m_DefaultTextMarginRight; } set { m_Data.m_DefaultTextMarginRight = value; m_Data.m_DefaultTextMarginRight_Is_Null = false; } }
        /// <summary>
        /// Unlike its neighbours, H323Alias has no Is…Null accessor among those below.
        /// </summary>
        public string H323Alias { get { return m_Data.m_H323Alias; } set { m_Data.m_H323Alias = value; m_Data.m_H323Alias_Is_Null = false; } }
        /// <summary>
        /// Assigning null to a string property still clears its null flag, so a null FaxHeader is
        /// then reported as set.
        /// </summary>
        public string FaxHeader { get { return m_Data.m_FaxHeader; } set { m_Data.m_FaxHeader = value; m_Data.m_FaxHeader_Is_Null = false; } }
        public string JournalScheduleData { get { return m_Data.m_JournalScheduleData; } set { m_Data.m_JournalScheduleData = value; m_Data.m_JournalScheduleData_Is_Null = false; } }
        /// <summary>
        /// JournalPrinterName and JournalPrinterGateway are independent, and each needs its own
        /// assignment to be marked set.
        /// </summary>
        public string JournalPrinterName { get { return m_Data.m_JournalPrinterName; } set { m_Data.m_JournalPrinterName = value; m_Data.m_JournalPrinterName_Is_Null = false; } }
        public string JournalPrinterGateway { get { return m_Data.m_JournalPrinterGateway; } set { m_Data.m_JournalPrinterGateway = value; m_Data.m_JournalPrinterGateway_Is_Null = false; } }
        /// <summary>
        /// The TxConfAll fields are an address, a printer name and gateway, two Enabled flags and
        /// two modes, each with its own null flag.
        /// </summary>
        public string TxConfAllToEmailAddress { get { return m_Data.m_TxConfAllToEmailAddress; } set { m_Data.m_TxConfAllToEmailAddress = value; m_Data.m_TxConfAllToEmailAddress_Is_Null = false; } }
        public string TxConfAllToPrinterName { get { return m_Data.m_TxConfAllToPrinterName; } set { m_Data.m_TxConfAllToPrinterName = value; m_Data.m_TxConfAllToPrinterName_Is_Null = false; } }
        public string TxConfAllToPrinterGateway { get { return m_Data.m_TxConfAllToPrinterGateway; } set { m_Data.m_TxConfAllToPrinterGateway = value; m_Data.m_TxConfAllToPrinterGateway_Is_Null = false; } }
        public string CoverFontFace { get { return m_Data.m_CoverFontFace; } set { m_Data.m_CoverFontFace = value; m_Data.m_CoverFontFace_Is_Null = false; } }
        /// <summary>
        /// CoverPageFile, CoverGraphicHeader and CoverGraphicFooter are stored as given; no path or
        /// file is checked when they are set.
        /// </summary>
        public string CoverPageFile { get { return m_Data.m_CoverPageFile; } set { m_Data.m_CoverPageFile = value; m_Data.m_CoverPageFile_Is_Null = false; } }
        public string CoverGraphicHeader { get { return m_Data.m_CoverGraphicHeader; } set { m_Data.m_CoverGraphicHeader = value; m_Data.m_CoverGraphicHeader_Is_Null = false; } }
        public string CoverGraphicFooter { get { return m_Data.m_CoverGraphicFooter; } set { m_Data.m_CoverGraphicFooter = value; m_Data.m_CoverGraphicFooter_Is_Null = false; } }
        /// <summary>
        /// ActivityLogPath, ActivityLogFileName and ActivityLogDBString are all kept whatever
        /// ActivityLogType holds; nothing here ties them to the type.
        /// </summary>
        public string ActivityLogPath { get { return m_Data.m_ActivityLogPath; } set { m_Data.m_ActivityLogPath = value; m_Data.m_ActivityLogPath_Is_Null = false; } }
        public string ActivityLogFileName { get { return m_Data.m_ActivityLogFileName; } set { m_Data.m_ActivityLogFileName = value; m_Data.m_ActivityLogFileName_Is_Null = false; } }
        public string ActivityLogDBString { get { return m_Data.m_ActivityLogDBString; } set { m_Data.m_ActivityLogDBString = value; m_Data.m_ActivityLogDBString_Is_Null = false; } }
        public string DefaultTextFontFace { get { return m_Data.m_DefaultTextFontFace; } set { m_Data.m_DefaultTextFontFace = value; m_Data.m_DefaultTextFontFace_Is_Null = false; } }
        /// <summary>
        /// Assigning false to a bool property marks it set, which the Is…Null accessors keep
        /// distinct from never assigned.
        /// </summary>
        public bool JournalIncomingEnabled { get { return m_Data.m_JournalIncomingEnabled; } set { m_Data.m_JournalIncomingEnabled = value; m_Data.m_JournalIncomingEnabled_Is_Null = false; } }
        public bool JournalOutgoingEnabled { get { return m_Data.m_JournalOutgoingEnabled; } set { m_Data.m_JournalOutgoingEnabled = value; m_Data.m_JournalOutgoingEnabled_Is_Null = false; } }
        /// <summary>
        /// The three TxConfAllow flags are independent bools, each marked set by its own setter
        /// only.
        /// </summary>
        public bool TxConfAllowAttachEntireFax { get { return m_Data.m_TxConfAllowAttachEntireFax; } set { m_Data.m_TxConfAllowAttachEntireFax = value; m_Data.m_TxConfAllowAttachEntireFax_Is_Null = false; } }
        public bool TxConfAllowKeepInErrorFaxesFolder { get { return m_Data.m_TxConfAllowKeepInErrorFaxesFolder; } set { m_Data.m_TxConfAllowKeepInErrorFaxesFolder = value; m_Data.m_TxConfAllowKeepInErrorFaxesFolder_Is_Null = false; } }
        public bool TxConfAllowKeepInSentFaxesFolder { get { return m_Data.m_TxConfAllowKeepInSentFaxesFolder; } set { m_Data.m_TxConfAllowKeepInSentFaxesFolder = value; m_Data.m_TxConfAllowKeepInSentFaxesFolder_Is_Null = false; } }
        /// <summary>
        /// TxConfAllToEmailEnabled and TxConfAllToPrinterEnabled do not clear or check their mode,
        /// address or printer fields when set to false.
        /// </summary>
        public bool TxConfAllToEmailEnabled { get { return m_Data.m_TxConfAllToEmailEnabled; } set { m_Data.m_TxConfAllToEmailEnabled = value; m_Data.m_TxConfAllToEmailEnabled_Is_Null = false; } }
        public bool TxConfAllToPrinterEnabled { get { return m_Data.m_TxConfAllToPrinterEnabled; } set { m_Data.m_TxConfAllToPrinterEnabled = value; m_Data.m_TxConfAllToPrinterEnabled_Is_Null = false; } }
        /// <summary>
        /// Italic and underline are separate bools for the cover font, and again for default text
        /// below.
        /// </summary>
        public bool CoverFontItalic { get { return m_Data.m_CoverFontItalic; } set { m_Data.m_CoverFontItalic = value; m_Data.m_CoverFontItalic_Is_Null = false; } }
        public bool CoverFontUnderline { get { return m_Data.m_CoverFontUnderline; } set { m_Data.m_CoverFontUnderline = value; m_Data.m_CoverFontUnderline_Is_Null = false; } }
        public bool DefaultTextFontItalic { get { return m_Data.m_DefaultTextFontItalic; } set { m_Data.m_DefaultTextFontItalic = value; m_Data.m_DefaultTextFontItalic_Is_Null = false; } }
        public bool DefaultTextFontUnderline { get { return m_Data.m_DefaultTextFontUnderline; } set { m_Data.m_DefaultTextFontUnderline = value; m_Data.m_DefaultTextFontUnderline_Is_Null = false; } }
        /// <summary>
        /// Enum properties cast the transport int both ways without a check: a stored 2 reads as an
        /// unnamed EFaxServerConfigConfirmationMode value and is written back as 2.
        /// </summary>
        public EFaxServerConfigConfirmationMode TxConfAllToEmailMode { get { return (EFaxServerConfigConfirmationMode)m_Data.m_TxConfAllToEmailMode; } set { m_Data.m_TxConfAllToEmailMode = (int)value; m_Data.m_TxConfAllToEmailMode_Is_Null = false; } }
        public EFaxServerConfigConfirmationMode TxConfAllToPrinterMode { get { return (EFaxServerConfigConfirmationMode)m_Data.m_TxConfAllToPrinterMode; } set { m_Data.m_TxConfAllToPrinterMode = (int)value; m_Data.m_TxConfAllToPrinterMode_Is_Null = false; } }
        public EFaxServerConfigConfirmationToEmailAttachmentFormat TxConfAllToEmailAttachmentFormat { get { return (EFaxServerConfigConfirmationToEmailAttachmentFormat)m_Data.m_TxConfAllToEmailAttachmentFormat; } set { m_Data.m_TxConfAllToEmailAttachmentFormat = (int)value; m_Data.m_TxConfAllToEmailAttachmentFormat_Is_Null = false; } }
        /// <summary>
        /// ActivityLogType round-trips the same way; only File (0) is named, and other numbers pass
        /// through unchanged.
        /// </summary>
        public EActivityLogType ActivityLogType { get { return (EActivityLogType)m_Data.m_ActivityLogType; } set { m_Data.m_ActivityLogType = (int)value; m_Data.m_ActivityLogType_Is_Null = false; } }

        /// <summary>
        /// Each Is…Null accessor reads only its flag, and none of the setters above ever sets a
        /// flag back to true.
        /// </summary>
        public bool IsQueueScanIntervalNull { get { return m_Data.m_QueueScanInterval_Is_Null; } }
        public bool IsBpsNull { get { return m_Data.m_Bps_Is_Null; } }
        public bool IsDBLevelNull { get { return m_Data.m_DBLevel_Is_Null; } }
        public bool IsJournalScheduleTypeNull { get { return m_Data.m_JournalScheduleType_Is_Null; } }
        /// <summary>
        /// When IsCoverFontSizeNull is true, CoverFontSize returns whatever the transport holds
        /// rather than an assigned value.
        /// </summary>
        public bool IsCoverFontSizeNull { get { return m_Data.m_CoverFontSize_Is_Null; } }
        public bool IsCoverFontWeightNull { get { return m_Data.m_CoverFontWeight_Is_Null; } }
        public bool IsCoverMarginTopNull { get { return m_Data.m_CoverMarginTop_Is_Null; } }
        public bool IsCoverMarginBottomNull { get { return m_Data.m_CoverMarginBottom_Is_Null; } }
        public bool IsCoverMarginLeftNull { get { return m_Data.m_CoverMarginLeft_Is_Null; } }
        public bool IsCoverMarginRightNull { get { return m_Data.m_CoverMarginRight_Is_Null; } }
        public bool IsActivityLogSizeNull { get { return m_Data.m_ActivityLogSize_Is_Null; } }
        public bool IsDefaultTextFontSizeNull { get { return m_Data.m_DefaultTextFontSize_Is_Null; } }
        public bool IsDefaultTextFontWeightNull { get { return m_Data.m_DefaultTextFontWeight_Is_Null; } }
        public bool IsDefaultTextMarginTopNull { get { return m_Data.m_DefaultTextMarginTop_Is_Null; } }
        public bool IsDefaultTextMarginBottomNull { get { return m_Data.m_DefaultTextMarginBottom_Is_Null; } }
        public bool IsDefaultTextMarginLeftNull { get { return m_Data.m_DefaultTextMarginLeft_Is_Null; } }
        public bool IsDefaultTextMarginRightNull { get { return m_Data.m_DefaultTextMarginRight_Is_Null; } }
        public bool IsFaxHeaderNull { get { return m_Data.m_FaxHeader_Is_Null; } }
        public bool IsJournalScheduleDataNull { get { return m_Data.m_JournalScheduleData_Is_Null; } }
        public bool IsJournalPrinterNameNull { get { return m_Data.m_JournalPrinterName_Is_Null; } }
        public bool IsJournalPrinterGatewayNull { get { return m_Data.m_JournalPrinterGateway_Is_Null; } }
        /// <summary>
        /// The TxConfAll flags are independent, so IsTxConfAllToEmailAddressNull can be false while
        /// IsTxConfAllToEmailEnabledNull is still true.
        /// </summary>
        public bool IsTxConfAllToEmailAddressNull { get { return m_Data.m_TxConfAllToEmailAddress_Is_Null; } }
        public bool IsTxConfAllToPrinterNameNull { get { return m_Data.m_TxConfAllToPrinterName_Is_Null; } }
        public bool IsTxConfAllToPrinterGatewayNull { get { return m_Data.m_TxConfAllToPrinterGateway_Is_Null; } }
        public bool IsCoverFontFaceNull { get { return m_Data.m_CoverFontFace_Is_Null; } }
        public bool IsCoverPageFileNull { get { return m_Data.m_CoverPageFile_Is_Null; } }
        public bool IsCoverGraphicHeaderNull { get { return m_Data.m_CoverGraphicHeader_Is_Null; } }
        public bool IsCoverGraphicFooterNull { get { return m_Data.m_CoverGraphicFooter_Is_Null; } }
        public bool IsActivityLogPathNull { get { return m_Data.m_ActivityLogPath_Is_Null; } }
        public bool IsActivityLogFileNameNull { get { return m_Data.m_ActivityLogFileName_Is_Null; } }
        public bool IsActivityLogDBStringNull { get { return m_Data.m_ActivityLogDBString_Is_Null; } }
        public bool IsDefaultTextFontFaceNull { get { return m_Data.m_DefaultTextFontFace_Is_Null; } }
        /// <summary>
        /// For bool fields, these flags are the only way through this class to tell an assigned
        /// false from an unassigned field.
        /// </summary>
        public bool IsJournalIncomingEnabledNull { get { return m_Data.m_JournalIncomingEnabled_Is_Null; } }
        public bool IsJournalOutgoingEnabledNull { get { return m_Data.m_JournalOutgoingEnabled_Is_Null; } }
        public bool IsTxConfAllowAttachEntireFaxNull { get { return m_Data.m_TxConfAllowAttachEntireFax_Is_Null; } }
        public bool IsTxConfAllowKeepInErrorFaxesFolderNull { get { return m_Data.m_TxConfAllowKeepInErrorFaxesFolder_Is_Null; } }
        public bool IsTxConfAllowKeepInSentFaxesFolderNull { get { return m_Data.m_TxConfAllowKeepInSentFaxesFolder_Is_Null; } }
        /// <summary>
        /// The Enabled and mode flags of the TxConfAll groups are read apart, so a caller can find
        /// the mode set but the Enabled flag never assigned.
        /// </summary>
        public bool IsTxConfAllToEmailEnabledNull { get { return m_Data.m_TxConfAllToEmailEnabled_Is_Null; } }
        public bool IsTxConfAllToPrinterEnabledNull { get { return m_Data.m_TxConfAllToPrinterEnabled_Is_Null; } }
        public bool IsCoverFontItalicNull { get { return m_Data.m_CoverFontItalic_Is_Null; } }
        public bool IsCoverFontUnderlineNull { get { return m_Data.m_CoverFontUnderline_Is_Null; } }
        public bool IsDefaultTextFontItalicNull { get { return m_Data.m_DefaultTextFontItalic_Is_Null; } }
        public bool IsDefaultTextFontUnderlineNull { get { return m_Data.m_DefaultTextFontUnderline_Is_Null; } }
        /// <summary>
        /// The enum flags come last and cover the four cast properties; their getters also return a
        /// value when the flag is true.
        /// </summary>
        public bool IsTxConfAllToEmailModeNull { get { return m_Data.m_TxConfAllToEmailMode_Is_Null; } }
        public bool IsTxConfAllToPrinterModeNull { get { return m_Data.m_TxConfAllToPrinterMode_Is_Null; } }
        public bool IsTxConfAllToEmailAttachmentFormatNull { get { return m_Data.m_TxConfAllToEmailAttachmentFormat_Is_Null; } }
        public bool IsActivityLogTypeNull { get { return m_Data.m_ActivityLogType_Is_Null; } }
    }

    /// <summary>A channel of the fax server.</summary>
    public class FaxChannelEntry : SEntry<TFaxChannelEnum.TFaxChannelEntry>
    {
        /// <summary>
        /// This follows the same two-constructor pattern as FaxServerConfigEntry: the public one
        /// for new entries filled by setters, the internal one for wrapping store data.
        /// </summary>
        public FaxChannelEntry()
        {
        }

        internal FaxChannelEntry(TFaxChannelEnum.TFaxChannelEntry data) : base(data)
        {
        }

        /// <summary>
        /// Setters follow the same rule as above: they store the value and clear only that field's
        /// null flag.
        /// </summary>
        public string Name { get { return m_Data.m_Name; } set { m_Data.m_Name = value; m_Data.m_Name_Is_Null = false; } }
        /// <summary>
        /// This class exposes no Is…Null accessors, so callers cannot read its null flags; a getter
        /// returns the raw value whether or not it was set.
        /// </summary>
        public string Description { get { return m_Data.m_Description; } set { m_Data.m_Description = value; m_Data.m_Description_Is_Null = false; } }
        /// <summary>
        /// Status casts the transport int without a check, so any number other than 0 (Idle) reads
        /// as an unnamed EFaxChannelStatus value.
        /// </summary>
        public EFaxChannelStatus Status { get { return (EFaxChannelStatus)m_Data.m_Status; } set { m_Data.m_Status = (int)value; m_Data.m_Status_Is_Null = false; } }
        /// <summary>
        /// StatusString is independent of Status; setting one leaves the other as it was.
        /// </summary>
        public string StatusString { get { return m_Data.m_StatusString; } set { m_Data.m_StatusString = value; m_Data.m_StatusString_Is_Null = false; } }
        /// <summary>
        /// SendMode and ReceiveMode are separate flags, and both may be true or both false.
        /// </summary>
        public bool SendMode { get { return m_Data.m_SendMode; } set { m_Data.m_SendMode = value; m_Data.m_SendMode_Is_Null = false; } }
        public bool ReceiveMode { get { return m_Data.m_ReceiveMode; } set { m_Data.m_ReceiveMode = value; m_Data.m_ReceiveMode_Is_Null = false; } }
        public string StationID { get { return m_Data.m_StationID; } set { m_Data.m_StationID = value; m_Data.m_StationID_Is_Null = false; } }
        /// <summary>
        /// ReservationMode is cast the same way, and nothing here checks ReservedNumbers against
        /// it.
        /// </summary>
        public EFaxChannelReservationMode ReservationMode { get { return (EFaxChannelReservationMode)m_Data.m_ReservationMode; } set { m_Data.m_ReservationMode = (int)value; m_Data.m_ReservationMode_Is_Null = false; } }
        /// <summary>
        /// ReservedNumbers and DefaultNumbers are opaque strings to this class; no parsing or
        /// format check happens here.
        /// </summary>
        public string ReservedNumbers { get { return m_Data.m_ReservedNumbers; } set { m_Data.m_ReservedNumbers = value; m_Data.m_ReservedNumbers_Is_Null = false; } }
        public string DefaultNumbers { get { return m_Data.m_DefaultNumbers; } set { m_Data.m_DefaultNumbers = value; m_Data.m_DefaultNumbers_Is_Null = false; } }
    }

    /// <summary>The state of a fax channel (the store's numbering, as LanvaNex's EFaxChannelStatus).</summary>
    public enum EFaxChannelStatus
    {
        /// <summary>
        /// Only 0 is named; other numbers from the store still fit the enum's int base and come
        /// through the Status cast unchanged.
        /// </summary>
        Idle = 0,
    }

    /// <summary>Whether a fax channel is kept for some numbers (the store's numbering, as LanvaNex's).</summary>
    public enum EFaxChannelReservationMode
    {
        /// <summary>
        /// NoReservation is 0, so default(EFaxChannelReservationMode) is NoReservation.
        /// </summary>
        NoReservation = 0,
    }

    /// <summary>Which faxes send confirmations (the store's numbering, as LanvaNex's).</summary>
    public enum EFaxServerConfigConfirmationMode
    {
        /// <summary>
        /// ReceiveReportsOnly is 0; both TxConfAll modes use this enum, and a store value outside
        /// it is kept as a bare number.
        /// </summary>
        ReceiveReportsOnly = 0,
    }

    /// <summary>The format of a confirmation mail's attachment (the store's numbering, as LanvaNex's).</summary>
    public enum EFaxServerConfigConfirmationToEmailAttachmentFormat
    {
        /// <summary>
        /// Html is 0 and therefore the enum's default; TxConfAllToEmailAttachmentFormat passes any
        /// other stored number through unchanged.
        /// </summary>
        Html = 0,
    }

    /// <summary>Where the fax server logs its activity (the store's numbering, as LanvaNex's).</summary>
    public enum EActivityLogType
    {
        /// <summary>
        /// File is 0; other log types arrive as unnamed numbers through the ActivityLogType cast
        /// and are written back as they came.
        /// </summary>
        File = 0,
    }
}
