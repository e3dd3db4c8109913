/*
 * Numbered kinds of license data, from activation key to reactivation code.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public enum LicenseDataType
    {
        ActivationKey = 0,

        ActivationDocument = 1,

        FullLicenseDocument = 2,

        PartialLicenseDocument = 3,

        ResellerInfo = 4,

        ReactivationCode = 5
    }
}
