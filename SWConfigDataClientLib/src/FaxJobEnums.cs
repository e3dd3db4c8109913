// The product's client library (SWConfigDataClientLib), missing from the repository: written from
// ConfigWiz's callers. The callers only cast numeric values to these enums and name no member.
namespace SWConfigDataClientLib.Proxies.FaxJobs
{
    public enum EFaxJobStatus
    {
    }

    public enum EFaxJobConfirmationMode
    {
    }

    public enum EFaxJobConfirmationToEmailAttachmentFormat
    {
    }

    public enum EFaxJobDestinationType
    {
    }

    public enum EFaxJobFaxResolution
    {
    }

    public enum EFaxJobOwnerType
    {
    }

    public enum EFaxJobPriority
    {
    }

    public enum EFaxJobRetryMode
    {
    }
}
