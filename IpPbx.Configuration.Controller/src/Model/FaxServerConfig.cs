/*
 * Holds the settings of one fax server: queue scanning, speed, journal printing, transmit
 * confirmations, cover page and default text layout, fax header font and an activity log, plus the
 * FaxChannels that belong to it. DataAnnotations attributes set the length limits and display
 * labels. Most settings are nullable, so an unset value stays null instead of a default number or
 * flag. The constructor fills selected strings and the channel list, so a new instance validates
 * and can take channels at once. The two analyzer rules are switched off for the whole file and
 * restored at its end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

#pragma warning disable CA1819 // Eigenschaften dürfen keine Arrays zurückgeben
#pragma warning disable CA2227 // Sammelaufträge müssen schreibgeschützt sein

namespace IpPbx.Configuration.Controller.Model
{
    public class FaxServerConfig
    {
        /// <summary>
        /// Sets H323Alias to empty text so its Required(AllowEmptyStrings = true) check passes on a
        /// new instance; the other strings set here have only length limits, which empty text
        /// meets. JournalPrinterGateway, TxConfAllToPrinterGateway, the activity log strings and
        /// the default text and fax header font faces stay null.
        /// </summary>
        public FaxServerConfig()
        {
            H323Alias = "";
            FaxHeader = "N''";
            JournalScheduleData = "";
            JournalPrinterName = "";
            TxConfAllToEmailAddress = "";
            TxConfAllToPrinterName = "";
            CoverFontFace = "";
            CoverPageFile = "";
            CoverGraphicHeader = "";
            CoverGraphicFooter = "";
            // An empty list, so code can add channels without a null check.
            FaxChannels = new List<FaxChannel>();
        }

        /// <summary>
        /// Key shared with FaxChannel.ServerId; Required on a non-nullable int never fails, so a
        /// value of 0 also passes validation.
        /// </summary>
        [Required]
        [Display(Name = "Server ID")]
        public int ServerId { get; set; }

        /// <summary>
        /// Required with AllowEmptyStrings accepts empty text but rejects null; the value is
        /// limited to 128 characters.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "H 323 alias")]
        public string H323Alias { get; set; }

        [Display(Name = "Queue scan interval")]
        public int? QueueScanInterval { get; set; }

        [Display(Name = "Bps")]
        public int? Bps { get; set; }

        /// <summary>
        /// A MaxLength and StringLength of int.MaxValue set no practical limit, so the header text
        /// is bounded only by what a string can hold.
        /// </summary>
        [MaxLength(int.MaxValue)]
        [StringLength(int.MaxValue)]
        [Display(Name = "Fax header")]
        public string FaxHeader { get; set; }

        [Display(Name = "Dbl evel")]
        public int? DbLevel { get; set; }

        [Display(Name = "Journal incoming enabled")]
        public bool? JournalIncomingEnabled { get; set; }

        [Display(Name = "Journal outgoing enabled")]
        public bool? JournalOutgoingEnabled { get; set; }

        [Display(Name = "Journal schedule type")]
        public int? JournalScheduleType { get; set; }

        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Journal schedule data")]
        public string JournalScheduleData { get; set; }

        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Journal printer name")]
        public string JournalPrinterName { get; set; }

        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Journal printer gateway")]
        public string JournalPrinterGateway { get; set; }

        [Display(Name = "Tx conf allow attach entire fax")]
        public bool? TxConfAllowAttachEntireFax { get; set; }

        [Display(Name = "Tx conf allow keep in error faxes folder")]
        public bool? TxConfAllowKeepInErrorFaxesFolder { get; set; }

        [Display(Name = "Tx conf allow keep in sent faxes folder")]
        public bool? TxConfAllowKeepInSentFaxesFolder { get; set; }

        /// <summary>
        /// The email and printer confirmation groups each hold an enabled flag, a mode and a target
        /// string of at most 128 characters; the email group also has an attachment format.
        /// </summary>
        [Display(Name = "Tx conf all to email enabled")]
        public bool? TxConfAllToEmailEnabled { get; set; }

        [Display(Name = "Tx conf all to email mode")]
        public int? TxConfAllToEmailMode { get; set; }

        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Tx conf all to email address")]
        public string TxConfAllToEmailAddress { get; set; }

        [Display(Name = "Tx conf all to email attachment format")]
        public int? TxConfAllToEmailAttachmentFormat { get; set; }

        [Display(Name = "Tx conf all to printer enabled")]
        public bool? TxConfAllToPrinterEnabled { get; set; }

        [Display(Name = "Tx conf all to printer mode")]
        public int? TxConfAllToPrinterMode { get; set; }

        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Tx conf all to printer name")]
        public string TxConfAllToPrinterName { get; set; }

        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Tx conf all to printer gateway")]
        public string TxConfAllToPrinterGateway { get; set; }

        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Cover font face")]
        public string CoverFontFace { get; set; }

        /// <summary>
        /// Cover font and margin values are nullable ints with no range attribute, so any int,
        /// negative ones included, passes validation.
        /// </summary>
        [Display(Name = "Cover font size")]
        public int? CoverFontSize { get; set; }

        [Display(Name = "Cover font italic")]
        public bool? CoverFontItalic { get; set; }

        [Display(Name = "Cover font underline")]
        public bool? CoverFontUnderline { get; set; }

        [Display(Name = "Cover font weight")]
        public int? CoverFontWeight { get; set; }

        [Display(Name = "Cover margin top")]
        public int? CoverMarginTop { get; set; }

        [Display(Name = "Cover margin bottom")]
        public int? CoverMarginBottom { get; set; }

        [Display(Name = "Cover margin left")]
        public int? CoverMarginLeft { get; set; }

        [Display(Name = "Cover margin right")]
        public int? CoverMarginRight { get; set; }

        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Cover page file")]
        public string CoverPageFile { get; set; }

        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Cover graphic header")]
        public string CoverGraphicHeader { get; set; }

        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Cover graphic footer")]
        public string CoverGraphicFooter { get; set; }

        /// <summary>
        /// One of only two required settings here besides the ServerId key, alongside H323Alias; as
        /// a plain int it always has a value, so Required cannot fail on it.
        /// </summary>
        [Required]
        [Display(Name = "Activity log type")]
        public int ActivityLogType { get; set; }

        /// <summary>
        /// The activity log path and database string allow 256 characters, while the file name is
        /// capped at 50.
        /// </summary>
        [MaxLength(256)]
        [StringLength(256)]
        [Display(Name = "Activity log path")]
        public string ActivityLogPath { get; set; }

        [MaxLength(50)]
        [StringLength(50)]
        [Display(Name = "Activity log file name")]
        public string ActivityLogFileName { get; set; }

        [Display(Name = "Activity log size")]
        public int? ActivityLogSize { get; set; }

        [MaxLength(256)]
        [StringLength(256)]
        [Display(Name = "Activity log dbs tring")]
        public string ActivityLogDbString { get; set; }

        /// <summary>
        /// DataType(DateTime) only tells display code how to show the value and adds no check; null
        /// means no time is stored.
        /// </summary>
        [DataType(DataType.DateTime)]
        [Display(Name = "Last journal print time")]
        public DateTime? LastJournalPrintTime { get; set; }

        /// <summary>
        /// The default text font and margin fields mirror the cover ones, again nullable and with
        /// no range check.
        /// </summary>
        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Default text font face")]
        public string DefaultTextFontFace { get; set; }

        [Display(Name = "Default text font size")]
        public int? DefaultTextFontSize { get; set; }

        [Display(Name = "Default text font italic")]
        public bool? DefaultTextFontItalic { get; set; }

        [Display(Name = "Default text font underline")]
        public bool? DefaultTextFontUnderline { get; set; }

        [Display(Name = "Default text font weight")]
        public int? DefaultTextFontWeight { get; set; }

        [Display(Name = "Default text margin top")]
        public int? DefaultTextMarginTop { get; set; }

        [Display(Name = "Default text margin bottom")]
        public int? DefaultTextMarginBottom { get; set; }

        [Display(Name = "Default text margin left")]
        public int? DefaultTextMarginLeft { get; set; }

        [Display(Name = "Default text margin right")]
        public int? DefaultTextMarginRight { get; set; }

        /// <summary>
        /// Font settings for the header, kept apart from the FaxHeader text itself.
        /// </summary>
        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Fax header font face")]
        public string FaxHeaderFontFace { get; set; }

        [Display(Name = "Fax header font size")]
        public int? FaxHeaderFontSize { get; set; }

        [Display(Name = "Fax header font italic")]
        public bool? FaxHeaderFontItalic { get; set; }

        [Display(Name = "Fax header font underline")]
        public bool? FaxHeaderFontUnderline { get; set; }

        [Display(Name = "Fax header font weight")]
        public int? FaxHeaderFontWeight { get; set; }

        /// <summary>
        /// Channels of this server; each FaxChannel points back through its ServerId and its
        /// FaxServerConfig property.
        /// </summary>
        public virtual ICollection<FaxChannel> FaxChannels { get; set; }
    }
}
#pragma warning restore CA2227 // Sammelaufträge müssen schreibgeschützt sein
#pragma warning restore CA1819 // Eigenschaften dürfen keine Arrays zurückgeben
