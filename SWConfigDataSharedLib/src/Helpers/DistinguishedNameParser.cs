using System;
using System.Text;

namespace SWConfigDataSharedLib.Helpers
{
    /// <summary>Distinguished names (RFC 4514): escaping of attribute values.</summary>
    public static class DistinguishedNameParser
    {
        /// <summary>Which characters of a value get a backslash.</summary>
        [Flags]
        public enum EscapeChars
        {
            None = 0,
            /// <summary>',', '+' and ';', which separate the parts of a name.</summary>
            SeparationChars = 1,
            /// <summary>'"', '\', '&lt;', '&gt;' and '='.</summary>
            SpecialChars = 2,
            /// <summary>A '#' or space at the start and a space at the end of the value.</summary>
            LeadingAndTrailingChars = 4,
            All = SeparationChars | SpecialChars | LeadingAndTrailingChars,
        }

        /// <summary>The value with a backslash before each character of the chosen groups.</summary>
        public static string EscapeValue(string value, EscapeChars escapeChars)
        {
            if (string.IsNullOrEmpty(value))
                return string.Empty;
            var sb = new StringBuilder(value.Length + 8);
            for (int i = 0; i < value.Length; i++)
            {
                char c = value[i];
                bool escape;
                switch (c)
                {
                    case ',':
                    case '+':
                    case ';':
                        escape = (escapeChars & EscapeChars.SeparationChars) != 0;
                        break;
                    case '"':
                    case '\\':
                    case '<':
                    case '>':
                    case '=':
                        escape = (escapeChars & EscapeChars.SpecialChars) != 0;
                        break;
                    case '#':
                        escape = i == 0 && (escapeChars & EscapeChars.LeadingAndTrailingChars) != 0;
                        break;
                    case ' ':
                        escape = (i == 0 || i == value.Length - 1) && (escapeChars & EscapeChars.LeadingAndTrailingChars) != 0;
                        break;
                    default:
                        escape = false;
                        break;
                }
                if (escape)
                    sb.Append('\\');
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
