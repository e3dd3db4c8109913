// The product's client library (SWConfigDataClientLib), missing from the repository: written from
// ConfigWiz's callers (Module1.GetEmptyFaxJob), only the members they use.
using SWConfigDataClientLib.Proxies.ComplexDataTypes;

namespace SWConfigDataClientLib.Proxies.FaxJobs
{
    /// <summary>
    /// This is a plain property bag with no logic: nothing validates or links the properties, and
    /// each starts at its type's default, which is null for strings, 0 for ints and false for
    /// bools.
    /// </summary>
    public class FaxJobEntry
    {
        public string JobType { get; set; }
        public SDateTime CreationDate { get; set; }
        /// <summary>
        /// Enum properties start at the member whose number is 0, and any other number can be
        /// assigned through a cast without a check.
        /// </summary>
        public EFaxJobOwnerType OwnerType { get; set; }
        public int OwnerID { get; set; }
        public EFaxJobDestinationType DestinationType { get; set; }
        public string Destination { get; set; }
        public string DestinationData { get; set; }
        public string Description { get; set; }
        public EFaxJobPriority Priority { get; set; }
        public bool IsLocked { get; set; }
        public int RetryLimit { get; set; }
        public int RetryInterval { get; set; }
        public EFaxJobRetryMode RetryMode { get; set; }
        public SDateTime SendReceiveTime { get; set; }
        /// <summary>
        /// Status and StatusString are set separately; nothing here keeps the text in step with the
        /// enum.
        /// </summary>
        public EFaxJobStatus Status { get; set; }
        public string StatusString { get; set; }
        public SDateTime ScheduledTime { get; set; }
        public int ChannelID { get; set; }
        public int TotalTries { get; set; }
        public int TotalTime { get; set; }
        public int LastTime { get; set; }
        /// <summary>
        /// Pages and PageDelivered are independent ints, and nothing stops PageDelivered from
        /// exceeding Pages.
        /// </summary>
        public int Pages { get; set; }
        public int PageDelivered { get; set; }
        public int LastFaxRate { get; set; }
        public string CallingNumber { get; set; }
        public string CalledNumber { get; set; }
        /// <summary>
        /// The recipient block that follows mirrors this sender block field for field.
        /// </summary>
        public string SenderName { get; set; }
        public string SenderOrganization { get; set; }
        public string SenderDepartment { get; set; }
        public string SenderEmail { get; set; }
        public string SenderAddress { get; set; }
        public string SenderFaxNumber { get; set; }
        public string SenderVoiceNumber { get; set; }
        public string SenderStationID { get; set; }
        public string RecipientName { get; set; }
        public string RecipientOrganization { get; set; }
        public string RecipientDepartment { get; set; }
        public string RecipientEmail { get; set; }
        public string RecipientAddress { get; set; }
        public string RecipientFaxNumber { get; set; }
        public string RecipientVoiceNumber { get; set; }
        public string RecipientStationID { get; set; }
        public SDateTime HeaderTime { get; set; }
        public EFaxJobFaxResolution FaxResolution { get; set; }
        /// <summary>
        /// LetterHeadFirst and LetterHeadFollowing are separate strings; setting one leaves the
        /// other null until it is assigned.
        /// </summary>
        public string LetterHeadFirst { get; set; }
        public string LetterHeadFollowing { get; set; }
        /// <summary>
        /// KeepSent and KeepFailed start false, like every bool here.
        /// </summary>
        public bool KeepSent { get; set; }
        public bool KeepFailed { get; set; }
        /// <summary>
        /// Four confirmation groups follow, each with an Enabled flag and a mode; the email groups
        /// add an attachment format, and the printer groups add a printer name and gateway.
        /// </summary>
        public bool SucceedConfirmationToEmailEnabled { get; set; }
        public EFaxJobConfirmationMode SucceedConfirmationToEmailMode { get; set; }
        public EFaxJobConfirmationToEmailAttachmentFormat SucceedConfirmationToEmailAttachmentFormat { get; set; }
        public bool FailedNotificationToEmailEnabled { get; set; }
        public EFaxJobConfirmationMode FailedNotificationToEmailMode { get; set; }
        public EFaxJobConfirmationToEmailAttachmentFormat FailedNotificationToEmailAttachmentFormat { get; set; }
        /// <summary>
        /// Setting Enabled to false does not clear its group's mode, name or gateway; those values
        /// stay as last set.
        /// </summary>
        public bool SucceedConfirmationToPrinterEnabled { get; set; }
        public EFaxJobConfirmationMode SucceedConfirmationToPrinterMode { get; set; }
        public string SucceedConfirmationPrinterName { get; set; }
        public string SucceedConfirmationPrinterGateway { get; set; }
        public bool FailedNotificationToPrinterEnabled { get; set; }
        public EFaxJobConfirmationMode FailedNotificationToPrinterMode { get; set; }
        public string FailedNotificationPrinterName { get; set; }
        public string FailedNotificationPrinterGateway { get; set; }
    }
}
