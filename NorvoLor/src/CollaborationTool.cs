using System;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using CollaborationToolPluginInterface;
using Microsoft.Win32;

namespace NorvoLor
{
    /// <summary>
    ///This class implements a collaboration Tool registered under:
    ///HKEY_CLASSES_ROOT/RTC.CollaborationToolAddIn/CLSID
    ///Gets the plugin type and a pointer to the actual COM object.
    /// </summary>
    [ComVisible(true),
        Guid("70877A90-A9FD-41E7-86A0-14CD25671F97"),
        ClassInterface(ClassInterfaceType.None)]
    public class CollaborationTool : ICollaborationTool
    {
        /// <summary>
        /// The assembly name.
        /// </summary>
        private readonly string assemblyName;

        /// <summary>
        /// Initializes an instance of the <see cref="CollaborationTool"/> class.
        /// </summary>
        public CollaborationTool()
        {
            Trace.TraceInformation("CollaborationTool()");

            Assembly _currentAssembly = Assembly.GetExecutingAssembly();
            this.assemblyName = _currentAssembly.GetName().Name;

            Trace.TraceInformation("Assembly name: " + this.assemblyName);

            Version = "1.0.0.0";
        }

        /// <summary>
        /// Gets or sets theregistry key for the plugin.
        /// </summary>
        internal RegistryKey RegistryRootKey { get; set; }

        /// <summary>
        /// The system calls this method when initializing the object.
        /// The object can then perform any necessary setup. When finished,
        /// the object should return S_OK or a value indicating success or failure.
        /// </summary>
        /// <param name="bstrRootRegKey">root registry key.</param>
        /// <param name="vProductInfo">A pointer to the default implementation of the <see cref="ICollaborationTool.ProductInfo"/> object.</param>
        /// <returns>true or false</returns>
        public int Initialize(string bstrRootRegKey, object vProductInfo)
        {
            Trace.TraceInformation("RootKey: " + bstrRootRegKey);

            if (!string.IsNullOrEmpty(bstrRootRegKey))
            {
                // Opened read-only under HKLM. If the key is missing, OpenSubKey returns null and
                // the registry defaults below apply.
                this.RegistryRootKey = Registry.LocalMachine.OpenSubKey(bstrRootRegKey, false);
                Trace.TraceInformation("registryRootKey: " + bstrRootRegKey);
            }

            // Runs even with a null key, so Culture and ResourceMgr are set before any view asks
            // for strings. Before this call, GetStringRes hits a null ResourceMgr and returns an
            // empty string.
            InitResourceMgr(this.RegistryRootKey);

            // Always reports success, even when the registry key could not be opened.
            return Convert.ToInt32(true);
        }

        /// <summary>
        /// Initialize the resource manager.
        /// </summary>
        /// <param name="registryRootKey">The registry key to get the culture information from.</param>
        private static void InitResourceMgr(RegistryKey registryRootKey)
        {
            // Falls back to "en-GB" when there is no key or no Culture value. A name CultureInfo
            // does not know throws out of Initialize.
            string culture = registryRootKey?.GetValue("Culture", "en-GB")?.ToString() ?? "en-GB";
            Trace.TraceInformation("Set the culture to: " + culture);

            Culture = new CultureInfo(culture);

            // Refreshes only views that are already bound. The event carries an empty property
            // name, so every indexed string is re-read.
            if (TranslationSource.Instance.PropertyChangedBound)
            {
                TranslationSource.Instance.FirePropertyChangedEvent();
            }

            ResourceMgr = new ResourceManager("NorvoLor.Properties.Resources", typeof(CollaborationSession).Assembly);
        }

        /// <summary>
        /// Gets the string resource for the given key from the current resource manager.
        /// </summary>
        /// <param name="res">The key of the resource to get.</param>
        /// <returns>The string for the given key.</returns>
        public static string GetStringRes(string res)
        {
            try
            {
                // Passing Culture explicitly makes the lookup ignore the thread's
                // CurrentUICulture. A missing key yields null; an exception yields an empty
                // string.
                return ResourceMgr.GetString(res, Culture);
            }
            catch (System.Exception)
            {
                Trace.TraceError("Could not get a resource for: " + res);
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the current culture description.
        /// </summary>
        private static CultureInfo Culture { get; set; }

        /// <summary>
        /// Gets or sets the resource manager for localization.
        /// </summary>
        private static ResourceManager ResourceMgr { get; set; }

        /// <summary>
        ///  Should return non-localized plugin human readable name.
        /// </summary>
        public string FriendlyName
        {
            get
            {
                if (this.RegistryRootKey != null)
                {
                    // Reads the key's unnamed default value, falling back to the assembly name.
                    return this.RegistryRootKey.GetValue(null, this.assemblyName).ToString();
                }

                return this.assemblyName;
            }
        }

        /// <summary>
        /// Gets the version of the plugin.
        /// </summary>
        public string Version { get; }

        /// <summary>
        /// <para>
        ///The VersionCheck method can check whether the current version of the object is 
        /// acceptable and whether any more recent versions have been installed that will 
        ///not work. This method will be called with any relevant (non-
        ///library) entry in the registry. If this returns FALSE, the DLL is unloaded.
        ///On load, IOSessionTool queries the registry and gets all objects that match,
        ///then queries which ones have valid versions with this API.
        ///</para>
        /// <para>The object can perform any necessary testing to determine if the version
        ///is acceptable. The object can return TRUE or FALSE, depending on whether the
        ///object is capable of supporting the user. </para>
        /// </summary>
        /// <param name="bstrVersion">The interface version of the add-in.</param>
        /// <returns>true or false</returns>
        public int VersionCheck(string bstrVersion)
        {
            Trace.TraceInformation("VersionCheck: Version " + bstrVersion + " \t Assembly version " + this.Version);

            return Convert.ToInt32(this.Version == bstrVersion);
        }

        /// <summary>
        /// Gets a new instance of the <see cref="CollaborationSession"/> plugin.
        /// </summary>
        public object Session
        {
            get
            {
                // Each read creates a new session. Nothing is cached or shared between reads.
                return new CollaborationSession(this.RegistryRootKey);
            }
        }

        /// <summary>
        /// Gets a new instance of the <see cref="CollaborationAttendee"/> plugin.
        /// </summary>
        public object Attendee
        {
            get
            {
                // Each read creates a new attendee.
                return new CollaborationAttendee(this.RegistryRootKey);
            }
        }

        /// <summary>
        /// Gets the product info; always null.
        /// </summary>
        public object ProductInfo
        {
            get
            {
                return null;
            }
        }
    }
}
