/*
 * Keeps, for each mobile client id, the number it is dialing, valid for one minute after it was
 * set, in a process-wide concurrent map. SetDestinationNumber stores the entry, or removes it when
 * given an empty number. GetDestinationNumber returns the number while it is unexpired and an
 * empty string otherwise. Verbose writes all entries to a trace.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Text;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Server
{
    /// <summary>
    ///     This class handles the fast LCR of the mobile client
    /// </summary>
    internal class FastDialDestinationNumbers
    {
        #region Variables

        /// <summary>
        /// Keyed by mobile id. As a ConcurrentDictionary, it throws ArgumentNullException on a null
        /// key.
        /// </summary>
        private readonly ConcurrentDictionary<string, FastDialDestination> _map = new ConcurrentDictionary<string, FastDialDestination>();
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.MAILBOXP_CALLSTATUS, typeof(FastDialDestinationNumbers));
        private static readonly FastDialDestinationNumbers _singleton = new FastDialDestinationNumbers();

        #endregion
        #region Internal methods

        /// <summary>
        ///     Sets and overwrites the current destination number for a mobile id.
        /// </summary>
        /// <param name="mobileId">id that identifies the mobile client</param>
        /// <param name="destinationNumber">number the mobile client is currently dialing</param>
        internal static void SetDestinationNumber(string mobileId, string destinationNumber)
        {
            // A null or empty number removes the entry. A warning is traced only when there was
            // nothing to remove.
            if (string.IsNullOrEmpty(destinationNumber))
            {
                // remove destination if existing
                FastDialDestination removed;
                if (_singleton._map.TryRemove(mobileId, out removed))
                {
                    ClassTrace.TraceInfo("SetDestinationNumber", "({0}) Removed by empty destination number", mobileId);
                    return;
                }
                ClassTrace.TraceWarning("SetDestinationNumber", "({0}) destination number is empty", mobileId);
                return;
            }
            // The indexer replaces any existing entry, which restarts the one-minute expiry.
            _singleton._map[mobileId] = new FastDialDestination
            {
                Number = destinationNumber,
                ExpirationTimeUtc = DateTime.UtcNow.AddMinutes(1)
            };
        }

        /// <summary>
        /// Example: for a number set at 10:00:00 UTC, a call at 10:00:59 returns it and one at
        /// 10:01:00 returns empty, since the check is strictly greater. Expired entries are not
        /// removed here; they stay until overwritten or cleared by an empty number.
        /// </summary>
        internal static string GetDestinationNumber(string mobileId)
        {
            FastDialDestination stored;
            if (_singleton._map.TryGetValue(mobileId, out stored))
            {
                if (stored.ExpirationTimeUtc > DateTime.UtcNow)
                {
                    ClassTrace.TraceInfo("GetDestinationNumber", "({0}) = {1}", mobileId, stored.Number);
                    return stored.Number;
                }
                ClassTrace.TraceWarning("GetDestinationNumber", "({0}) = {1} but number is expired since {2}", mobileId, stored.Number, stored.ExpirationTimeUtc);
                return string.Empty;
            }
            ClassTrace.TraceWarning("GetDestinationNumber", "({0}) not found", mobileId);
            return string.Empty;
        }
        internal static void Verbose(STraceInfo trace)
        {
            // Copies the entries into a list first, so the loop works on a copy while other
            // threads update the map.
            var entries = _singleton._map.ToList();
            var builder = new StringBuilder();
            foreach (var entry in entries)
            {
                builder.AppendLine(
                    $"MobileId: '{entry.Key}', Destination: '{entry.Value.Number}', ExpriationUtc: '{entry.Value.ExpirationTimeUtc}'");
            }
            ClassTrace.TraceVerbose("Verbose", "Current Fast Dial Destinations:");
            STrace.WriteBlock(trace, TraceLevel.Verbose, builder.ToString());
        }
        #endregion
    }

    /// <summary>
    ///     This class is part of the structure for <see cref="FastDialDestinationNumbers" />
    /// </summary>
    internal class FastDialDestination
    {
        #region Properties

        /// <summary>
        /// Holder for one stored number and its UTC expiry. SetDestinationNumber replaces whole
        /// entries rather than changing these properties.
        /// </summary>
        internal string Number { get; set; }

        internal DateTime ExpirationTimeUtc { get; set; }
        #endregion
    }
}
