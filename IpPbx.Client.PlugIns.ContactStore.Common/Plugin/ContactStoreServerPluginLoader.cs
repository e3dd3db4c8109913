/*
 * Builds and owns the list of web server plug-ins. LoadPlugins walks the registry, LoadPlugin
 * turns one key into an initialized instance, Plugins exposes the result, and Dispose releases
 * every instance. Each plug-in gets the repository, line manager and server URL given to the
 * constructor, plus the registry path of its own key. A plug-in that fails is traced and skipped
 * so the others still load. LoadPlugins adds to the existing list without clearing it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using IpPbx.Client.PlugIns.ContactStore.Common.Interfaces;
using IpPbx.Client.PlugIns.Contacts;
using IpPbx.Client.PlugIns.Tools;
using Microsoft.Win32;

namespace IpPbx.Client.PlugIns.ContactStore.Common.Plugin
{
    /// <summary>
    /// Loads the web server's plug-ins named in the registry: each sub key of the configuration root key (HKLM first,
    /// then HKCU; a sub key name is loaded once) names one plug-in with the string values "Assembly" (a path; a
    /// relative one is taken from this library's folder) and "Type" (full name of a <see cref="ContactStoreServerPlugin"/>
    /// class). A value "Enabled" of 0/False skips it.
    /// </summary>
    public class ContactStoreServerPluginLoader : IDisposable
    {
        private readonly IContactDataRepository repository;
        private readonly string configRootKey;
        private readonly IClientLineManager clmgr;
        private readonly string serverUrl;
        private readonly List<ContactStoreServerPlugin> plugins = new List<ContactStoreServerPlugin>();

        public ContactStoreServerPluginLoader(IContactDataRepository repository, string configRootKey, IClientLineManager clmgr, string serverUrl)
        {
            this.repository = repository;
            this.configRootKey = configRootKey;
            this.clmgr = clmgr;
            this.serverUrl = serverUrl;
        }

        /// <summary>
        /// Returns the live list, not a copy; Dispose empties it.
        /// </summary>
        public IList<ContactStoreServerPlugin> Plugins
        {
            get { return plugins; }
        }

        public void LoadPlugins()
        {
            // Case-insensitive like registry key names, so an HKCU sub key "Ldap" is skipped when
            // HKLM already had "LDAP" and the machine entry wins.
            var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (var hive in new[] { Registry.LocalMachine, Registry.CurrentUser })
            {
                using (var root = hive.OpenSubKey(configRootKey, false))
                {
                    if (root == null) continue;
                    foreach (var name in root.GetSubKeyNames())
                    {
                        // The name is marked as seen before loading, so an HKLM plug-in that is
                        // disabled or fails still hides an HKCU one of the same name.
                        if (!seen.Add(name)) continue;
                        using (var key = root.OpenSubKey(name, false))
                        {
                            try
                            {
                                var plugin = LoadPlugin(key, string.Format(@"{0}\{1}", configRootKey, name));
                                if (plugin != null)
                                {
                                    plugins.Add(plugin);
                                    Tracer.TraceInformation("Plugin '{0}' loaded ({1}).", name, plugin.GetType());
                                }
                            }
                            catch (Exception ex)
                            {
                                Tracer.TraceException(ex, "LoadPlugins (Item: {0})", name);
                            }
                        }
                    }
                }
            }
        }

        private ContactStoreServerPlugin LoadPlugin(RegistryKey key, string keyPath)
        {
            // A missing Enabled value reads as "1"; a DWORD 0, a string "0" or "false" in any case
            // disables the plug-in, and any other value enables it.
            var enabled = Convert.ToString(key.GetValue("Enabled", "1"));
            if (enabled == "0" || enabled.Equals("False", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            var assemblyPath = key.GetValue("Assembly") as string;
            var typeName = key.GetValue("Type") as string;
            if (string.IsNullOrEmpty(assemblyPath) || string.IsNullOrEmpty(typeName))
            {
                throw new InvalidOperationException("Plugin key needs the values 'Assembly' and 'Type'.");
            }
            if (!Path.IsPathRooted(assemblyPath))
            {
                // A relative path such as "Plugins\X.dll" resolves against the folder of this
                // loader's assembly, not the current directory.
                assemblyPath = Path.Combine(Path.GetDirectoryName(typeof(ContactStoreServerPluginLoader).Assembly.Location), assemblyPath);
            }
            // GetType with true throws when the type is missing, and the cast throws when the type
            // does not derive from ContactStoreServerPlugin; both exceptions reach the catch in
            // LoadPlugins.
            var type = Assembly.LoadFrom(assemblyPath).GetType(typeName, true);
            var plugin = (ContactStoreServerPlugin)Activator.CreateInstance(type);
            plugin.Initialize(repository, clmgr, keyPath, serverUrl);
            return plugin;
        }

        public void Dispose()
        {
            // Each plug-in is disposed inside its own try, so one failing Dispose does not stop
            // the rest from being disposed.
            foreach (var plugin in plugins)
            {
                try
                {
                    plugin.Dispose();
                }
                catch (Exception ex)
                {
                    Tracer.TraceExceptionAsWarning(ex, "PluginLoader.Dispose");
                }
            }
            plugins.Clear();
        }
    }
}
