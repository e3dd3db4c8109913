/*
 * Answers whether a search number shares its leading characters with any stored number, and
 * returns the stored entry that matched. The constructor sorts the caller's array in place and
 * keeps it. Both lookups then binary-search that array with a comparer that looks only at the
 * common prefix and ignores case under the invariant culture.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using System.Linq;

namespace RenviLix.Server.SyncManager
{

    public class InvariantPostFixNumberList
    {
        /// <summary>
        /// Compares two strings only over the length of the shorter one, so "0049" and "004930"
        /// compare equal. A null or empty string sorts before any non-empty one, and two of them
        /// are equal.
        /// </summary>
        internal sealed class NumberPrefixComparer : IComparer<string>, IComparer
        {
            private NumberPrefixComparer()
            {
            }

            public static NumberPrefixComparer Ordinal { get { return new NumberPrefixComparer(); } }

            public int Compare(string x, string y)
            {
                if (string.IsNullOrEmpty(x))
                {
                    if (!string.IsNullOrEmpty(y))
                    {
                        return -1;
                    }
                    return 0;
                }

                if (string.IsNullOrEmpty(y))
                {
                    return 1;
                }

                return String.Compare(x, 0, y, 0, Math.Min(x.Length, y.Length), true, CultureInfo.InvariantCulture);
            }

            int IComparer.Compare(object x, object y)
            {
                return Compare(x as string, y as string);
            }
        }


        string[] m_aNumbers = null;

        public InvariantPostFixNumberList(string[] aNumbers)
        {
            m_aNumbers = aNumbers;
            // Sorts the passed array itself, so the caller's array is reordered too.
            Array.Sort<string>(m_aNumbers, StringComparer.InvariantCultureIgnoreCase);
        }

        public bool ContainsNumber(string strSearchNumber)
        {
            int id = Array.BinarySearch<string>(m_aNumbers, strSearchNumber, NumberPrefixComparer.Ordinal);

            if (id < 0)
                return false;

            return true;
        }

        public string FirstMatchOrSearchNumber(string strSearchNumber)
        {
            int id = Array.BinarySearch<string>(m_aNumbers, strSearchNumber, NumberPrefixComparer.Ordinal);

            if (id < 0)
                return strSearchNumber;

            // Returns whichever matching entry the binary search lands on, which need not be the
            // earliest match in the array.
            return m_aNumbers[id];
        }
    }
}
