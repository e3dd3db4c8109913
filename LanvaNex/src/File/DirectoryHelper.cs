using System;
using System.Text;
using Microsoft.Win32;
using LanvaNex.Config;

namespace LanvaNex.File
{
    /// <summary>Helpers for names that become file or folder names.</summary>
    public static class DirectoryHelper
    {
        private const string InvalidChars = "<>:\"/\\|?*";

        /// <summary>
        /// The folder the machine keeps the data of all users in (the common application data
        /// folder, once "Documents and Settings\All Users\Application Data"), where license.dat lies.
        /// </summary>
        public static string GetStdDocumentAndSettingsPath()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }

        /// <summary>
        /// The name without the characters a Windows file or folder name cannot hold (the
        /// reserved ones and control characters).
        /// </summary>
        public static string removeInvalidChars(string name)
        {
            if (name == null) return null;
            var sb = new StringBuilder(name.Length);
            foreach (char c in name)
                if (c >= ' ' && InvalidChars.IndexOf(c) < 0)
                    sb.Append(c);
            return sb.ToString();
        }

        /// <summary>
        /// The PBX server's data folder (value "DataDirectory" of its registry key) as a UNC path
        /// of this machine; empty when none is registered.
        /// </summary>
        public static string getServerDataDirectoryUNC()
        {
            return ToUNC(ReadServerDirectory("DataDirectory"));
        }

        /// <summary>
        /// The root folder of the users' folders (value "UserRootDirectory" of the PBX server's
        /// registry key) as a UNC path of this machine; empty when none is registered.
        /// </summary>
        public static string getUserRootDirectoryUNC()
        {
            return ToUNC(ReadServerDirectory("UserRootDirectory"));
        }

        private static string ReadServerDirectory(string valueName)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(DBConfig.IpPbxSrvAppRegKey, false))
                return key == null ? string.Empty : (key.GetValue(valueName) as string ?? string.Empty);
        }

        /// <summary>A local path (C:\x) as the administrative share of this machine (\\MACHINE\C$\x); a UNC path stays.</summary>
        private static string ToUNC(string path)
        {
            if (path.Length < 2 || path[1] != ':')
                return path;
            return @"\\" + Environment.MachineName + @"\" + path[0] + "$" + path.Substring(2);
        }
    }
}
