/*
 * Declares four HTTP configuration targets and bit-valued report entry severities.
 */
namespace ZenmeDor.UpdateDACFx
{
    public enum HttpConfiguration : short { IpPbxCds, ReportCds, IpPbxCertDownload, IpPbxMgmt };

    public enum ReportEntryType
    {
        Info = 1,
        Warning = 2,
        Error = 4,
        All = int.MaxValue
    }
}
