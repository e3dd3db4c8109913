// Writes the machine settings ContactStoreSettings.ReadSettings reads (HKLM plug-in key, as the client's setup would)
// and clears the user's (HKCU) settings: content folder, label resource XML, HTTP port, LDAP host, port and base DN.
using System;
using System.IO;
using IpPbx.Client.PlugIns.ContactStore.HttpServer;
using Microsoft.Win32;

namespace ContactStoreExample
{
    public static class ExampleSettings
    {
        /// <summary>
        /// Path beside the running program's base directory; this only names the folder and does
        /// not create it.
        /// </summary>
        public static string ContentFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ContactStoreContent"); }
        }

        public static void Write(string oemCompany, int httpPort, string ldapHost, int ldapPort, string baseDN, bool debug = false)
        {
            var root = new ContactStoreSettings(oemCompany).RegistryRootKey;
            // The false argument makes a missing user key no error.
            Registry.CurrentUser.DeleteSubKeyTree(root, false);
            // CreateSubKey opens the key if it already exists, so earlier values not written here
            // remain.
            using (var key = Registry.LocalMachine.CreateSubKey(root))
            {
                key.SetValue("WebSrvLocalFilesFolder", ContentFolder);
                key.SetValue("ResourceXmlPath", Path.Combine(ContentFolder, "ContactStoreResources.xml"));
                // The HTTP port and the flags are stored as strings, while the LDAP port below is
                // a DWORD; debug sets both DebugModeEnabled and TraceLevel, e.g. true writes "1"
                // and "4".
                key.SetValue("HttpPort", httpPort.ToString());
                key.SetValue("DebugModeEnabled", debug ? "1" : "0");
                key.SetValue("TraceLevel", debug ? "4" : "0");
                using (var ldap = key.CreateSubKey("LDAP"))
                {
                    ldap.SetValue("Host", ldapHost);
                    ldap.SetValue("Port", ldapPort, RegistryValueKind.DWord);
                    ldap.SetValue("BaseDN", baseDN);
                }
            }
        }

        public static void Delete(string oemCompany)
        {
            var root = new ContactStoreSettings(oemCompany).RegistryRootKey;
            Registry.CurrentUser.DeleteSubKeyTree(root, false);
            // Both hives are removed without error when absent; writing or deleting under HKLM
            // needs rights to change machine settings.
            Registry.LocalMachine.DeleteSubKeyTree(root, false);
        }
    }
}
