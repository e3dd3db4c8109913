// Name helpers of the import (not in the code; written from the callers).
using System.Text;

namespace DirectoryHelper.Helper
{
    public static class NameHelper
    {
        /// <summary>Characters a SIP user part may hold besides ASCII letters and digits (RFC 3261).</summary>
        private const string SipUserChars = "-_.!~*'()&=+$,;?/";

        /// <summary>The name without the characters a SIP user id or user name may not hold.</summary>
        public static string RemoveNonValidChars(string name)
        {
            StringBuilder result = new StringBuilder();
            foreach (char c in name ?? string.Empty)
            {
                if ((c < 128 && char.IsLetterOrDigit(c)) || SipUserChars.IndexOf(c) >= 0)
                {
                    result.Append(c);
                }
            }
            return result.ToString();
        }
    }
}
