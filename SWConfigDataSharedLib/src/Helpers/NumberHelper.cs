using System.Text;
using System.Text.RegularExpressions;

namespace SWConfigDataSharedLib.Helpers
{
    /// <summary>Helpers for phone numbers and number masks.</summary>
    public static class NumberHelper
    {
        /// <summary>
        /// true when number matches mask the way SQL Server's LIKE would (case-insensitive):
        /// % any run of characters, _ one character, [..] a character set.
        /// </summary>
        public static bool IsSqlLikeMatch(string number, string mask)
        {
            if (number == null || mask == null)
            {
                return false;
            }

            var pattern = new StringBuilder("^");
            for (int i = 0; i < mask.Length; i++)
            {
                char c = mask[i];
                switch (c)
                {
                    case '%':
                        pattern.Append(".*");
                        break;
                    case '_':
                        pattern.Append('.');
                        break;
                    case '[':
                        int end = mask.IndexOf(']', i + 1);
                        if (end < 0)
                        {
                            pattern.Append(Regex.Escape("["));
                            break;
                        }
                        string set = mask.Substring(i + 1, end - i - 1);
                        pattern.Append('[');
                        if (set.StartsWith("^"))
                        {
                            pattern.Append('^');
                            set = set.Substring(1);
                        }
                        pattern.Append(set.Replace("\\", "\\\\").Replace("]", "\\]"));
                        pattern.Append(']');
                        i = end;
                        break;
                    default:
                        pattern.Append(Regex.Escape(c.ToString()));
                        break;
                }
            }
            pattern.Append('$');
            return Regex.IsMatch(number, pattern.ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline);
        }
    }
}
