// Added for IpPbx.Configuration.Controller (LineKeysConfigurator), which asks of each line key
// whether it is configured.
namespace IpPbx.Web.Model
{
    public static class LineKeyConfigurationExtensions
    {
        /// <summary>
        /// A line key counts as configured when it names an outgoing or an incoming extension or
        /// carries a label; a key with none of them is an unused key.
        /// </summary>
        public static bool IsLineKeyEntryConfigured(this LineKeyConfiguration lineKey)
        {
            return lineKey != null
                && (!string.IsNullOrWhiteSpace(lineKey.ExtensionOutgoing)
                    || !string.IsNullOrWhiteSpace(lineKey.ExtensionsIncomming)
                    || !string.IsNullOrWhiteSpace(lineKey.Label));
        }
    }
}
