using System;
using System.Text;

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
    }
}
