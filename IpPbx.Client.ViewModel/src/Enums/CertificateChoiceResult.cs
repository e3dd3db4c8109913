/*
 * Lists three certificate choices, in order No, OneTime, Always.
 */
namespace IpPbx.Client.ViewModel.Enums
{
    public enum CertificateChoiceResult
    {
        No = 0,
        OneTime,
        Always
    }
}
