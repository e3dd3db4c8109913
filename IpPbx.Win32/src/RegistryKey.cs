/*
 * Wraps Microsoft.Win32 registry keys so a caller can pick the 32-bit or 64-bit registry view per
 * path. A root key stores only its hive, and each call on it opens the hive's base key in the
 * asked view through Base. OpenSubKey and CreateSubKey wrap the opened Win32 key as a sub key that
 * keeps the same hive. From then on every call goes to that opened key, so the view is fixed when
 * the path is opened. Close and Dispose release only a sub key's handle.
 */
using System;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace IpPbx.Win32
{
    /// <summary>
    /// A registry key that can be opened in the 32-bit or 64-bit view of the registry, whatever
    /// the bitness of the running process. A root key (from Registry) holds only its hive; a
    /// sub key holds the opened Microsoft.Win32 key.
    /// </summary>
    public class RegistryKey : IDisposable
    {
        private readonly RegistryHive m_eHive;
        private readonly Microsoft.Win32.RegistryKey m_cKey;

        /// <summary>
        /// Used by Registry for the root keys; m_cKey stays null, which is what marks the key as a
        /// root.
        /// </summary>
        internal RegistryKey(RegistryHive eHive)
        {
            m_eHive = eHive;
        }

        private RegistryKey(RegistryHive eHive, Microsoft.Win32.RegistryKey cKey)
        {
            m_eHive = eHive;
            m_cKey = cKey;
        }

        public string Name
        {
            // A sub key reports the Win32 key's full name; a root reports the hive's enum name,
            // such as LocalMachine.
            get { return m_cKey != null ? m_cKey.Name : m_eHive.ToString(); }
        }

        internal static RegistryView ToView(RegistryTargetView eView)
        {
            switch (eView)
            {
                // Only32Bit and Target32Bit both map to Registry32, and Default or any unlisted
                // value falls to RegistryView.Default.
                case RegistryTargetView.Target32Bit:
                case RegistryTargetView.Only32Bit:
                    return RegistryView.Registry32;
                case RegistryTargetView.Target64Bit:
                    return RegistryView.Registry64;
                default:
                    return RegistryView.Default;
            }
        }

        /// <summary>
        /// The key to open sub keys from: the opened key, or the hive's base key in the view.
        /// </summary>
        private Microsoft.Win32.RegistryKey Base(RegistryTargetView eView)
        {
            // Once a sub key is open the view argument is ignored, since the Win32 key already
            // sits in the view it was opened in.
            if (m_cKey != null) return m_cKey;
            return Microsoft.Win32.RegistryKey.OpenBaseKey(m_eHive, ToView(eView));
        }

        private RegistryKey Wrap(Microsoft.Win32.RegistryKey cKey)
        {
            // Passing null through lets OpenSubKey report a missing key as null instead of an
            // empty wrapper.
            return cKey == null ? null : new RegistryKey(m_eHive, cKey);
        }

        public RegistryKey OpenSubKey(string sName)
        {
            return OpenSubKey(sName, false, RegistryTargetView.Default);
        }

        public RegistryKey OpenSubKey(string sName, bool bWritable)
        {
            return OpenSubKey(sName, bWritable, RegistryTargetView.Default);
        }

        /// <returns>null when the key does not exist in the view.</returns>
        public RegistryKey OpenSubKey(string sName, bool bWritable, RegistryTargetView eView)
        {
            return Wrap(Base(eView).OpenSubKey(sName, bWritable));
        }

        public RegistryKey CreateSubKey(string sName)
        {
            return CreateSubKey(sName, RegistryKeyPermissionCheck.Default, RegistryTargetView.Default);
        }

        /// <summary>Opens the key for writing, creating it and its parents where missing.</summary>
        public RegistryKey CreateSubKey(string sName, RegistryKeyPermissionCheck ePermissionCheck, RegistryTargetView eView)
        {
            return Wrap(Base(eView).CreateSubKey(sName, ePermissionCheck));
        }

        public object GetValue(string sName)
        {
            // On a root key the value calls open the base key in the default view, since they take
            // no view argument.
            return Base(RegistryTargetView.Default).GetValue(sName);
        }

        public object GetValue(string sName, object cDefault)
        {
            return Base(RegistryTargetView.Default).GetValue(sName, cDefault);
        }

        public string[] GetValueNames()
        {
            return Base(RegistryTargetView.Default).GetValueNames();
        }

        public string[] GetSubKeyNames()
        {
            return Base(RegistryTargetView.Default).GetSubKeyNames();
        }

        public void SetValue(string sName, object cValue)
        {
            Base(RegistryTargetView.Default).SetValue(sName, cValue);
        }

        public void SetValue(string sName, object cValue, RegistryValueKind eKind)
        {
            // The cast through int carries the number over unchanged, so DWord 4 arrives as the
            // Win32 kind 4.
            Base(RegistryTargetView.Default).SetValue(sName, cValue, (Microsoft.Win32.RegistryValueKind)(int)eKind);
        }

        public void DeleteValue(string sName, bool bThrowOnMissingValue)
        {
            Base(RegistryTargetView.Default).DeleteValue(sName, bThrowOnMissingValue);
        }

        public AccessControl.RegistrySecurity GetAccessControl(AccessControlSections eSections)
        {
            return new AccessControl.RegistrySecurity(Base(RegistryTargetView.Default).GetAccessControl(eSections));
        }

        public void SetAccessControl(AccessControl.RegistrySecurity cSecurity)
        {
            Base(RegistryTargetView.Default).SetAccessControl(cSecurity.Inner);
        }

        public void Close()
        {
            // A root key holds no handle, so closing it does nothing.
            if (m_cKey != null) m_cKey.Close();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
