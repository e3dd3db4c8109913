/*
 * Remembers, per user, the second-factor PINs accepted recently, so the same PIN cannot be used
 * twice within 400 seconds.
 */
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace RenviLix.Security
{

    internal class UsedSecondFactor
    {
        internal int UserId { get; set; }
        internal DateTime UsedAt { get; set; }

        internal string Factor { get; set; }


    }
    internal class UsedSeondFactorList : ConcurrentDictionary<int, List<UsedSecondFactor>>
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.eBROWSERAUTH, typeof(UsedSeondFactorList));

        /// <summary>
        /// Drops entries older than 400 seconds, then refuses the factor if it is still listed;
        /// otherwise it stores the pruned list with the new entry. Example: a PIN used at second 0
        /// is refused at second 300 and accepted again at second 401.
        /// </summary>
        internal bool AddIfUnused(int userId, string factor)
        {

            if (TryGetValue(userId, out List<UsedSecondFactor> value))
            {
                ClassTrace.TraceVerbose(nameof(AddIfUnused), "({0}) Used pins: {1}", factor, string.Join(", ", value.Select(x => $"{x.Factor}:{DateTime.UtcNow.Subtract(x.UsedAt).TotalSeconds}")));
                value = value.Where(x => x.UsedAt > DateTime.UtcNow.Subtract(TimeSpan.FromSeconds(400))).ToList();
                if (value.Any(x => x.Factor.Equals(factor)))
                {
                    ClassTrace.Trace(nameof(AddIfUnused), "({0}) : False   Used pins within last 400 seconds: {1}", factor, string.Join(", ", value.Select(x => x.Factor)));
                    return false;
                }
                ClassTrace.Trace(nameof(AddIfUnused), "({0}) : True   Used pins within last 400 seconds: {1}", factor, string.Join(", ", value.Select(x => x.Factor)));

            }
            else
            {
                value = new List<UsedSecondFactor>();
            }

            // Writing the pruned list back keeps each user's list limited to recent entries.
            this[userId] = value;
            value.Add(new UsedSecondFactor { Factor = factor, UsedAt = DateTime.UtcNow, UserId = userId });
            return true;
        }
    }
}
