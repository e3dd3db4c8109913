// Stands in for the Xceed compression library (not served): the place where the caller sets the library's
// licence key before first use. The stand-in keeps the key and checks nothing.
namespace Xceed.Compression
{
    public static class Licenser
    {
        public static string LicenseKey { get; set; }
    }
}
