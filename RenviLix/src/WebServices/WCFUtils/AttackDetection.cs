/*
 * Counts authentication outcomes per client IP address within sliding time windows and turns those
 * counts into a delay that slows the current request. Successes are kept for one minute and
 * failures for five, stored as queues of timestamps in static dictionaries behind one static lock,
 * so every instance sees the same history. Callers report outcomes through the two On... methods
 * and call Limitate before serving a request. Limitate asks GetDelay, which reads the failure
 * count first and looks at the success count only when failures call for no delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SWConfigDataSharedLib.Tracing;
using System.Threading;

namespace RenviLix.WebServices.WCFUtils
{
    class AttackDetection
    {
        private SWConfigDataSharedLib.Tracing.STraceInfo trace;

        /// <summary>
        /// The lock is static like the two dictionaries, so all instances share one lock.
        /// </summary>
        private static ReaderWriterLockSlim lockObj = new ReaderWriterLockSlim();

        /// <summary>
        /// Each queue holds timestamps in arrival order with the oldest at the head, so pruning
        /// only has to dequeue from the front until the head is inside the window. An address's
        /// queue is pruned only when that address is touched again, so addresses never seen again
        /// keep their key.
        /// </summary>
        private static Dictionary<string,Queue<DateTime>> loginFailed= new Dictionary<string,Queue<DateTime>>();
        private static Dictionary<string, Queue<DateTime>> loginSucceded = new Dictionary<string, Queue<DateTime>>();

        internal AttackDetection(SWConfigDataSharedLib.Tracing.STraceInfo trace)
        {
            this.trace = trace;
        }

        internal void OnAuthenticationSucceeded(String ipAddress, bool reset = true)
        {
            lockObj.EnterWriteLock();
            try
            {
                // A success wipes this address's failure history, so its failure-based delay drops
                // to zero at once.
                loginFailed.Remove(ipAddress);

                if (!loginSucceded.ContainsKey(ipAddress))
                {
                    loginSucceded[ipAddress] = new Queue<DateTime>();
                }

                Queue<DateTime> log = loginSucceded[ipAddress];

                DateTime barrier = DateTime.Now.Subtract(TimeSpan.FromMinutes(1));
                while (log.Count > 0 && log.Peek()<barrier)
                {
                    log.Dequeue();
                }
                log.Enqueue(DateTime.Now);
            }
            finally
            {
                lockObj.ExitWriteLock();
            }
        }

        internal void OnAuthenticationFailed(String ipAddress)
        {
            lockObj.EnterWriteLock();
            try
            {
                if (!loginFailed.ContainsKey(ipAddress))
                {
                    loginFailed[ipAddress] = new Queue<DateTime>();
                }

                Queue<DateTime> log = loginFailed[ipAddress];

                DateTime barrier = DateTime.Now.Subtract(TimeSpan.FromMinutes(5));
                while (log.Count > 0 && log.Peek() < barrier)
                {
                    log.Dequeue();
                }
                log.Enqueue(DateTime.Now);
            }
            finally
            {
                lockObj.ExitWriteLock();
            }
        }

        internal int GetAccessCount(String ipAddress)
        {
            // Takes the write lock even though it only reports a count, because pruning dequeues
            // from the shared queue.
            lockObj.EnterWriteLock();
            try
            {
                if (!loginSucceded.ContainsKey(ipAddress))
                {
                    return 0;
                }

                Queue<DateTime> log = loginSucceded[ipAddress];

                DateTime barrier = DateTime.Now.Subtract(TimeSpan.FromMinutes(1));
                while (log.Count > 0 && log.Peek() < barrier)
                {
                    log.Dequeue();
                }
                trace.TraceVerbose("GetAccessCount", "{0} requests in the last minute from {1}", log.Count, ipAddress);
                return log.Count;
            }
            finally
            {
                lockObj.ExitWriteLock();
            }
        }

        internal int GetFailureCount(String ipAddress)
        {
            lockObj.EnterWriteLock();
            try
            {
                if (!loginFailed.ContainsKey(ipAddress))
                {
                    return 0;
                }

                Queue<DateTime> log = loginFailed[ipAddress];

                DateTime barrier = DateTime.Now.Subtract(TimeSpan.FromMinutes(5));
                while (log.Count > 0 && log.Peek() < barrier)
                {
                    log.Dequeue();
                }
                trace.TraceVerbose("GetFailureCount", "{0} login failures in the last five minute from {1}", log.Count, ipAddress);
                return log.Count;
            }
            finally
            {
                lockObj.ExitWriteLock();
            }
        }

        internal TimeSpan GetDelay(String method, String ipAddress)
        {
            TimeSpan result = TimeSpan.Zero;

            int failureCount = GetFailureCount(ipAddress);
            // Each check overwrites the last: 4 to 10 failures give 5 s, 11 to 30 give 20 s, and
            // more than 30 give 50 s. For example, 12 failures pass the first two tests and end at
            // 20 s. Any failure delay returns here without looking at successes.
            if (failureCount>3)
            {
                result = TimeSpan.FromSeconds(5.0);
            }
            if(failureCount>10)
            {
                result = TimeSpan.FromSeconds(20.0);
            }
            if (failureCount>30)
            {
                result = TimeSpan.FromSeconds(50.0);
            }
            if (result != TimeSpan.Zero)
            {
                trace.TraceWarning(method, "After {0} failed authentication with in the last 5 minutes this request will be slowed down by {1} seconds",
                    failureCount, result.TotalSeconds);
                return result;
            }

            int accessCount = GetAccessCount(ipAddress);
            // With 3 or fewer recent failures, 11 to 30 successes in the last minute give 5 s,
            // more than 30 give 10 s, and 10 or fewer give no delay.
            if (accessCount > 10)
            {
                result = TimeSpan.FromSeconds(5.0);
            }
            if (accessCount > 30)
            {
                result = TimeSpan.FromSeconds(10.0);
            }
            if (result != TimeSpan.Zero)
            {
                trace.TraceWarning(method, "After {0} requests with in the last minute this request will be slowed down by {1} seconds",
                    accessCount, result.TotalSeconds);
            }
            return result;
        }

        internal void Limitate(String method, String ipAddress)
        {
            TimeSpan delay = GetDelay(method,ipAddress);
            if(delay!=TimeSpan.Zero)
            {
                // Blocks the calling thread for the whole delay, up to 50 s; the lock is already
                // released at this point.
                Thread.Sleep(delay);
            }
        }
    }
}
