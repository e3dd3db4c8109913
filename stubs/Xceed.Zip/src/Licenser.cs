// Stands in for the Xceed zip library's licence holder (not served): it only keeps the key the caller sets.
namespace Xceed.Zip
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}
