using System.Linq;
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
    
        /// <summary>Letters on the keys 2 to 9 of a phone's keypad.</summary>
        private static readonly string[] s_KeypadLetters = { "", "", "ABC", "DEF", "GHI", "JKL", "MNO", "PQRS", "TUV", "WXYZ" };

        /// <summary>
        /// A SQL LIKE pattern for names that a vanity number dials: each digit 2 to 9 stands for
        /// itself or a letter of its key (e.g. "5646" matches "John..."), other characters for
        /// themselves; the name may go on after them.
        /// </summary>
        public static string GetVanitySQLFilter(string vanityNumber)
        {
            var pattern = new StringBuilder();
            foreach (char c in vanityNumber ?? string.Empty)
            {
                if (c >= '2' && c <= '9')
                {
                    pattern.Append('[').Append(s_KeypadLetters[c - '0']).Append(c).Append(']');
                }
                else if (c == '%' || c == '_' || c == '[')
                {
                    pattern.Append('[').Append(c).Append(']');
                }
                else
                {
                    pattern.Append(c);
                }
            }
            pattern.Append('%');
            return pattern.ToString();
        }

        /// <summary>The number with only the characters a number can hold: digits, '+', '*' and '#'.</summary>
        public static string removeNonValidChars(string number)
        {
            if (number == null)
            {
                return string.Empty;
            }
            var result = new StringBuilder(number.Length);
            foreach (char c in number)
            {
                if ((c >= '0' && c <= '9') || c == '+' || c == '*' || c == '#')
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }

        /// <summary>True when the number is in canonical form: '+' and the country code first (e.g. "+49 30 1234").</summary>
        public static bool IsNumberCanonical(string number)
        {
            string trimmed = (number ?? string.Empty).TrimStart();
            return trimmed.Length > 1 && trimmed[0] == '+' && char.IsDigit(removeNonValidChars(trimmed).Skip(1).FirstOrDefault());
        }
    }
}
