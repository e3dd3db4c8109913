/*
 * Works on the dial plan. It finds a free internal number, tests whether a number overlaps by
 * prefix with internal numbers, PAPs or port bundle access prefixes, and looks up internal numbers
 * by value, id, public number or user. GetInternalNumberMap loads all three number sources into a
 * map grouped by length. IsInternalNumberUnique and GetCollidingInternalNumbers read that map
 * without touching the database, so a caller can build it once and test many numbers against it.
 * Every method that queries the database opens and disposes its own context and rethrows failures
 * through HandleException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Adapter
{
    public class InternalNumberDataAdapter
            : Common.Controller
    {
        /// <summary>
        /// Records which table a map entry came from. Together with the row id it lets the checks
        /// recognise the caller's own row, and PAP entries follow their own overlap rule.
        /// </summary>
        public enum UniqueInternalSourceTable
        {
            Internals,
            PAP,
            PortBundleAccessPrefix
        }

        /// <summary>
        /// One entry of the overlap map: the digit string, the table it came from and the row id in
        /// that table.
        /// </summary>
        public class UniqueInternalResultEntry
        {
            public string Number { get; set; }

            public UniqueInternalSourceTable SourceTable { get; set; }

            /// <summary>
            /// Primary key of the row in SourceTable. Ids from different tables can be equal, so a
            /// row is identified only by this id together with SourceTable.
            /// </summary>
            public int SourceId { get; set; }
        }

        #region Constructors

        public InternalNumberDataAdapter()
        {
        }


        public InternalNumberDataAdapter(string connectionString)
            : base(connectionString)
        {
            ConnectionString = connectionString;
        }

        #endregion


        #region Methods

        /// <summary>
        ///     Sucht die erste freie Nummer im Wählplan.
        /// </summary>
        /// <returns>erste freie Nummer im Wählplan</returns>
        public int GetFreeInternalNumber()
        {
            try
            {
                using (var context = CreateContext())
                {
                    var usedNumberList = new SortedSet<int>();
                    var internalNumbers = context.InternalNumbers;

                    // All numbers are loaded, because the length and parsing checks below run in
                    // memory on this list.
                    var numberList = internalNumbers.Select(x => x.Number).ToList();

                    // Only numbers of the longest length are considered, so a short number such as
                    // "10" cannot pull the search below the range of three-digit numbers.
                    var longestNumberLength = 0;
                    foreach (var number in numberList)
                    {
                        if (number.Length > longestNumberLength)
                        {
                            longestNumberLength = number.Length;
                        }
                    }

                    foreach (var number in numberList)
                    {
                        int asInt;
                        // Numbers of that length that int.TryParse rejects, for example ones
                        // containing '*' or '#', are left out of the set.
                        if (number.Length == longestNumberLength && int.TryParse(number, out asInt))
                        {
                            usedNumberList.Add(asInt);
                        }
                    }

                    if (usedNumberList.Count == 0)
                    {
                        // With no rows at all, or no parsable number of the longest length, 0 is
                        // returned.
                        return 0;
                    }

                    // Walks from the smallest to the largest used value and returns the first gap.
                    // For example, "10", "200", "201" and "203" give the set {200, 201, 203}, and
                    // 202 is returned.
                    for (var i = usedNumberList.First(); i <= usedNumberList.Last(); i++)
                    {
                        if (!usedNumberList.Contains(i))
                        {
                            return i;
                        }
                    }

                    // Without a gap, the value above the range is used: the set {200, 201} gives
                    // 202.
                    return usedNumberList.Last() + 1;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }


        /// <summary>
        /// For each stored length L, a number at least L long collides with an entry equal to its
        /// first L characters, and a shorter number collides with any entry of length L that starts
        /// with it. With "12" stored, both "123" and "1" collide. True comes back only when no
        /// length yields a collision.
        /// </summary>
        public bool IsInternalNumberUnique(Dictionary<int, SortedList<string, UniqueInternalResultEntry>> uniqueInternalMap,
                                           string number,
                                           UniqueInternalSourceTable table,
                                           int sourceId)
        {
            foreach (var lengthKey in uniqueInternalMap.Keys)
            {
                // Equal lengths land here with the prefix being the whole number, so an exact
                // duplicate is caught in this branch.
                if (number.Length >= lengthKey)
                {
                    UniqueInternalResultEntry entry;
                    var lengthEntries = uniqueInternalMap[lengthKey];
                    //For all longer/equal strings check for the full prefix match
                    if (lengthEntries.TryGetValue(number.Substring(0, lengthKey), out entry))
                    {
                        // The match is the caller's own row, so it is not counted as a collision.
                        if (entry.SourceTable == table && sourceId == entry.SourceId)
                        {
                            continue;
                        }

                        //Two overlapping PAP entries are allowed
                        if (table == UniqueInternalSourceTable.PAP
                            && entry.SourceTable == UniqueInternalSourceTable.PAP)
                        {
                            continue;
                        }

                        // Any other prefix match ends the check at once.
                        return false;
                    }
                }
                else
                {
                    // Entries longer than the number collide when they start with it. An entry is
                    // ignored when it is the caller's own row, or when both are PAPs.
                    if (uniqueInternalMap[lengthKey].Values.Count(x => x.Number.Substring(0, number.Length).Equals(number)
                        && (sourceId != x.SourceId || x.SourceTable != table)
                        && !(table == UniqueInternalSourceTable.PAP && x.SourceTable == UniqueInternalSourceTable.PAP)) != 0)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Collects the overlapping entries, using the same length-by-length prefix rules, instead
        /// of giving a yes or no answer. In the prefix branch the matching entry is added without
        /// further checks, even when it is the caller's own row or both are PAPs. In the branch for
        /// longer entries, only the caller's own row is left out. An empty list means nothing
        /// overlaps.
        /// </summary>
        public static ICollection<UniqueInternalResultEntry> GetCollidingInternalNumbers(
            Dictionary<int, SortedList<string, UniqueInternalResultEntry>> uniqueInternalMap,
            string number,
            UniqueInternalSourceTable table,
            int sourceId)
        {
            var result = new List<UniqueInternalResultEntry>();
            foreach (var lengthKey in uniqueInternalMap.Keys)
            {
                UniqueInternalResultEntry entry;

                if (number.Length >= lengthKey)
                {
                    //For all longer/equal strings check for the full prefix match
                    if (uniqueInternalMap[lengthKey].TryGetValue(number.Substring(0, lengthKey), out entry))
                    {
                        result.Add(entry);
                    }
                }
                else
                {
                    result.AddRange(uniqueInternalMap[lengthKey].Values
                        .Where(x => x.Number.Substring(0, number.Length).Equals(number)
                             && (sourceId != x.SourceId || x.SourceTable != table)));
                }

            }

            return result;
        }

        public bool IsInternalNumberUnique(string number,
                                           UniqueInternalSourceTable table,
                                           int sourceId)
        {
            // The map is rebuilt from the database on every call. To test many numbers, build it
            // once with GetInternalNumberMap and pass it to the other overload.
            var uniqueInternalMap = GetInternalNumberMap();

            return IsInternalNumberUnique(uniqueInternalMap, number, table, sourceId);
        }

        /// <summary>
        /// Builds the overlap map. The outer key is the string length of the numbers, and each
        /// value is a SortedList from number to entry, so every number string appears at most once.
        /// </summary>
        public Dictionary<int, SortedList<string, UniqueInternalResultEntry>> GetInternalNumberMap()
        {
            var result = new Dictionary<int, SortedList<string, UniqueInternalResultEntry>>();

            try
            {
                using (var context = CreateContext())
                {
                    // Each of the three sources is read by its own query and materialised with
                    // ToList before the lists are merged in memory.
                    var uniqueInternalEntries = context.InternalNumbers.Select(x =>
                        new UniqueInternalResultEntry
                        {
                            Number = x.Number,
                            SourceId = x.InternalNumberID,
                            SourceTable = UniqueInternalSourceTable.Internals
                        }).ToList();

                    uniqueInternalEntries.AddRange(context.PublicAccessPrefixes.Select(x =>
                        new UniqueInternalResultEntry
                        {
                            Number = x.Prefix,
                            SourceId = x.PublicAccessPrefixID,
                            SourceTable = UniqueInternalSourceTable.PAP
                        }).ToList());

                    // Bundles without an access prefix are dropped. An empty string would be
                    // stored under length 0, and its zero-length prefix would then match every
                    // number in the checks.
                    uniqueInternalEntries.AddRange(context.PortBundles
                            .Where(x => !string.IsNullOrEmpty(x.AccessPrefix))
                            .Select(x =>
                                new UniqueInternalResultEntry
                                {
                                    Number = x.AccessPrefix,
                                    SourceId = x.PortBundleID,
                                    SourceTable = UniqueInternalSourceTable.PortBundleAccessPrefix
                                }).ToList());

                    foreach (var uniqueInternalEntry in uniqueInternalEntries)
                    {
                        // The inner list for a length is created the first time that length
                        // occurs.
                        if (!result.ContainsKey(uniqueInternalEntry.Number.Length))
                        {
                            result[uniqueInternalEntry.Number.Length] =
                                new SortedList<string, UniqueInternalResultEntry>();
                        }

                        UniqueInternalResultEntry existingUniqueInternalEntry;

                        //Prevent duplicate entries, PAPs ignored
                        if (!result[uniqueInternalEntry.Number.Length].TryGetValue(uniqueInternalEntry.Number,
                                out existingUniqueInternalEntry)
                            || existingUniqueInternalEntry.SourceTable != UniqueInternalSourceTable.PAP
                            || uniqueInternalEntry.SourceTable != UniqueInternalSourceTable.PAP)
                        {
                            // The entry is written unless both the stored and the new entry are
                            // PAPs. A second PAP with the same prefix therefore keeps the first
                            // one, while any other duplicate replaces the earlier entry. Because
                            // rows arrive as internals, then PAPs, then port bundles, a port
                            // bundle prefix "9" replaces an internal number "9".
                            result[uniqueInternalEntry.Number.Length][uniqueInternalEntry.Number] = uniqueInternalEntry;
                        }
                    }

                    return result;
                }

            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Gibt zurück ob die übergeben Telefonnummer bereits bei einer internen Nummer verwendet wird.
        ///     Bei einem Treffer wird die ID und der Name desr Nutzer-Objektes im zweiten und dritten Parameter gegeben.
        /// </summary>
        /// <param name="number">Die zu prüfende Telefonnummer</param>
        /// <param name="userId">Die Id des zugehörigen Objektes</param>
        /// <param name="userName">Der Name des zugehörigen Objektes</param>
        public bool GetInternalNumberInfo(string number, out int userId, out string userName)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Only the input is trimmed; stored numbers are compared as they are, and the
                    // first matching row is used.
                    var internalNumber = context.InternalNumbers.FirstOrDefault(x => x.Number == number.Trim());

                    if (internalNumber != null)
                    {
                        // A matching number that has no user counts as not found, so false is
                        // returned even though the number exists.
                        if (internalNumber.UserID != null)
                        {
                            userId = internalNumber.UserID.Value;
                            // If no user row has this id, userName is null while true is still
                            // returned.
                            userName = context.Users.Where(x => x.UserID == internalNumber.UserID.Value)
                                .Select(x => x.Name).FirstOrDefault();
                            return true;
                        }
                    }

                    // The out parameters must be assigned on every returning path; 0 and an empty
                    // string stand for no user.
                    userId = 0;
                    userName = string.Empty;
                    return false;
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Gibt zurück ob die übergeben Telefonnummer bereits bei einer internen Nummer verwendet wird
        /// </summary>
        /// <param name="number">die zu prüfende Telefonnummer </param>
        public bool IsInternalPhoneNumber(string number)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var internalNumbers = context.InternalNumbers;

                    // Fax numbers are excluded, so a number that exists only as a fax number gives
                    // false.
                    return internalNumbers.Any(x => (x.Number == number.Trim()) && !x.IsFaxNumber);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Gibt die Daten zu einer Nummer aus dem Wählplan zurück
        /// </summary>
        /// <param name="internalNumberId">Die Id des zugehörigen Objektes</param>
        public InternalNumber GetInternalNumber(int internalNumberId)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // Returns null when no row has this id.
                    return context.InternalNumbers.FirstOrDefault(x => x.InternalNumberID == internalNumberId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Gibt die Daten zu einer Nummer aus dem Wählplan zurück
        /// </summary>
        /// <param name="number">Die öffentliche Nummer</param>
        public InternalNumber GetInternalNumberByPublicNumber(string number)
        {
            try
            {
                using (var context = CreateContext())
                {
                    var internalId = context.PublicNumbers.Where(x => x.Number == number)
                        .Select(x => x.InternalNumberID).FirstOrDefault();
                    // An id of 0 is taken to mean that no public number matched, and null is
                    // returned without a second query.
                    if (internalId == 0)
                    {
                        return null;
                    }
                    // Can still return null when no internal number row has the linked id.
                    return context.InternalNumbers.FirstOrDefault(x => x.InternalNumberID == internalId);
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        /// <summary>
        ///     Liest die interne Nummer eines Benutzers
        /// </summary>
        /// <param name="userId">Benutzerid des Benutzers</param>
        /// <param name="faxNumbers">anschalten ob faxnummern abgefragt werden oder nicht</param>
        /// <returns>Liste aller internen Nummern</returns>
        public ICollection<string> GetInternalNumbers(int userId, bool faxNumbers)
        {
            try
            {
                using (var context = CreateContext())
                {
                    // The fax flag has to match exactly: true returns only the user's fax numbers,
                    // and false returns only the other numbers. An unknown user gets an empty
                    // list.
                    return context.InternalNumbers.Where(x => x.UserID == userId && x.IsFaxNumber == faxNumbers).Select(
                        x => x.Number).ToList();
                }
            }
            catch (Exception ex)
            {
                throw HandleException(ex);
            }
        }

        #endregion
    }
}
