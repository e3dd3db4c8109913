
/*
 * Pairs a LicenseDataType with its value, held as a string whatever the type.
 */
namespace IpPbx.Configuration.Controller.Model
{
    public class LicenseData
    {
        public LicenseDataType LicenseDataType { get; set; }        
        public string LicenseDataValue { get; set; }
    }
}
