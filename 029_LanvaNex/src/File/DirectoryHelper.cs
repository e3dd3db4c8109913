using System.Text;

namespace LanvaNex.File
{
    /// <summary>Helpers for names that become file or folder names.</summary>
    public static class DirectoryHelper
    {
        private const string InvalidChars = "<>:\"/\\|?*";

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
