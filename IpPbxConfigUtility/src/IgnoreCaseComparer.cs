namespace IpPbxConfigUtility
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Provides methods to compare two strings using the given culture or the invariant culture.
    /// </summary>
    public class IgnoreCaseComparer : IEqualityComparer<string>
    {
        private System.Collections.CaseInsensitiveComparer comparer;
        private CompareInfo compareInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="IgnoreCaseComparer"/> class using the invariant culture.
        /// </summary>
        public IgnoreCaseComparer()
        {
            // DefaultInvariant makes results independent of the thread's current culture.
            this.comparer = CaseInsensitiveComparer.DefaultInvariant;
            this.compareInfo = CultureInfo.InvariantCulture.CompareInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IgnoreCaseComparer"/> class using the given culture.
        /// </summary>
        /// <param name="culture">The culture</param>
        public IgnoreCaseComparer(CultureInfo culture)
        {
            this.comparer = new CaseInsensitiveComparer(culture);
            this.compareInfo = culture.CompareInfo;
        }

        /// <summary>
        /// Determines whether two strings are equal
        /// </summary>
        /// <param name="x">First string</param>
        /// <param name="y">Second string</param>
        /// <returns>true if the strings are equal. false otherwise</returns>
        public bool Equals(string x, string y)
        {
            // Two nulls compare equal, and null against a string compares unequal. Equals accepts
            // null, but GetHashCode rejects it.
            return this.comparer.Compare(x, y) == 0;
        }

        /// <summary>
        /// Returns a hash code for the specified object, using the comparer's culture
        /// </summary>
        /// <param name="obj">The object for which a hash code is to be returned</param>
        /// <returns>A hash code for the specified object.</returns>
        public int GetHashCode(string obj)
        {
            if (obj == null)
            {
                throw new ArgumentNullException(new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().ToString());
            }

            // The case-insensitive sort key of the comparer's culture, so strings that compare
            // equal (e.g. "\u00DF" and "ss") hash equal too.
            return this.compareInfo.GetSortKey(obj, CompareOptions.IgnoreCase).GetHashCode();
        }
    }
}
