using Microsoft.Win32;

namespace IpPbx.Win32
{
    /// <summary>
    /// Root keys of the registry. Each root is opened per call, so the view asked for by
    /// OpenSubKey/CreateSubKey applies to the whole path below it.
    /// </summary>
    public static class Registry
    {
        public static readonly RegistryKey LocalMachine = new RegistryKey(RegistryHive.LocalMachine);

        public static readonly RegistryKey ClassesRoot = new RegistryKey(RegistryHive.ClassesRoot);

        public static readonly RegistryKey CurrentUser = new RegistryKey(RegistryHive.CurrentUser);
    }
}
