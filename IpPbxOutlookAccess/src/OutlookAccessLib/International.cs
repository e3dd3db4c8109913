/*
 * Produces alternative spellings of a text by replacing German umlauts and sharp s with their
 * two-letter transliterations, so a search can match either form.
 */
namespace OutlookAccessLib
{
    using System.Collections.Generic;
    using System.Text;

    public static class International
    {
        /// <summary>
        /// Only these seven characters are replaced, and case is kept: an uppercase umlaut maps to
        /// a capitalised pair.
        /// </summary>
        private static readonly Dictionary<char, string> SubstituteMap =
            new Dictionary<char, string>
            {
                {'ä', "ae"},
                {'ö', "oe"},
                {'ü', "ue"},
                {'Ä', "Ae"},
                {'Ö', "Oe"},
                {'Ü', "Ue"},
                {'ß', "ss"}
            };

        /// <summary>
        /// The original always comes first. The transliterated form is added only if a character
        /// was replaced: "Müller" gives ["Müller", "Mueller"], while "Smith" or null gives one
        /// entry, the input itself.
        /// </summary>
        public static string[] SpellingOptions(string originalText)
        {
            var words = new List<string> {originalText};

            if (!string.IsNullOrEmpty(originalText))
            {
                var bFound = false;

                var s = new StringBuilder();
                foreach (var c in originalText)
                {
                    if (SubstituteMap.TryGetValue(c, out var value))
                    {
                        s.Append(value);
                        bFound = true;
                    }
                    else
                    {
                        s.Append(c);
                    }
                }

                if (bFound) words.Add(s.ToString());
            }

            return words.ToArray();
        }
    }
}
