/*
 * Drives the queue manager through its COM interface. Queues are created by id, sized with
 * SetQueueAttributes, filled with calls at head or tail, and read back through GetQueueAttributes
 * and GetQueueStatus; each returns a RESULT code as a uint. Every test uses a fresh GUID as its
 * queue id, because Age reaches the queues through the shared SQueuePool instance rather than
 * through qm. Age rewrites a call's entry time by reflection, so timeout rules can be tested
 * without waiting.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using Microsoft.Win32;
using QueueManager.COM;
using QueuePerformer;
using Xunit;

namespace QueueManager.Tests
{
    public class QueueMgrTests
    {
        /// <summary>
        /// Position codes for AddCallToQueue: Head puts a call at the front of the queue, Tail at
        /// the back.
        /// </summary>
        const uint Head = 1, Tail = 2;
        readonly IQueueManager qm = new QueueMgrClass();

        static QueueMgrTests()
        {
            // The product's installer creates the Tracing key that STrace reads; here it goes to a
            // private Mono registry, with the trace file in a temporary folder.
            var dir = Path.Combine(Path.GetTempPath(), "QueueManager.Tests");
            // Set before the first registry access, so the Tracing key below is written to the
            // private store.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(dir, "registry"));
            using (var key = Registry.LocalMachine.CreateSubKey(@"Software\Velvodex\QueueManager\CurrentVersion\Tracing"))
            {
                key.SetValue("LogFile", Path.Combine(dir, "trace", "QueueManager.log"));
                key.SetValue("QueueMgr", 4, RegistryValueKind.DWord);
            }
        }

        /// <summary>Creates a queue with room for size calls and a 120 s timeout.</summary>
        string NewQueue(uint size)
        {
            var id = Guid.NewGuid().ToString();
            Assert.Equal((uint)RESULT.Created, qm.CreateQueue(id));
            // Arguments in order: destination, maximum size, timeout, music file, four strings,
            // then the two values GetQueueAttributes returns last.
            Assert.Equal((uint)RESULT.OK, qm.SetQueueAttributes(id, "200", size, 120, "music.wav", "pp", "pq", "rp", "rq", 30, 90));
            return id;
        }

        uint[] Status(string id, uint call)
        {
            // Seeded with 99 so a test can tell whether GetQueueStatus wrote each out value; the
            // array holds result, size, position and waiting time.
            uint size = 99, position = 99, time = 99;
            var result = qm.GetQueueStatus(id, call, ref size, ref position, ref time);
            return new[] { result, size, position, time };
        }

        [Fact]
        public void CreatesAndDeletesQueue()
        {
            var id = Guid.NewGuid().ToString();

            Assert.Equal((uint)RESULT.Created, qm.CreateQueue(id));
            Assert.Equal((uint)RESULT.AlreadyExists, qm.CreateQueue(id));
            Assert.Equal((uint)RESULT.OK, qm.DeleteQueue(id));
            Assert.Equal((uint)RESULT.NotOK, qm.DeleteQueue(id));
        }

        [Fact]
        public void SetsAndGetsAttributes()
        {
            var id = NewQueue(5);
            // With one queued call the current size reads 1, next to the maximum of 5.
            qm.AddCallToQueue(id, 7, Tail);
            string destination = null, music = null, pp = null, pq = null, rp = null, rq = null;
            uint size = 0, max = 0, timeout = 0, next = 0, average = 0;

            Assert.Equal((uint)RESULT.OK, qm.GetQueueAttributes(id, ref destination, ref size, ref max, ref timeout,
                ref music, ref pp, ref pq, ref rp, ref rq, ref next, ref average));

            Assert.Equal(new object[] { "200", 1u, 5u, 120u, "music.wav", "pp", "pq", "rp", "rq", 30u, 90u },
                new object[] { destination, size, max, timeout, music, pp, pq, rp, rq, next, average });
        }

        [Fact]
        public void AddsCallsAtHeadOrTailUpToMaxSize()
        {
            var id = NewQueue(3);

            Assert.Equal((uint)RESULT.OK, qm.AddCallToQueue(id, 1, Tail));
            Assert.Equal((uint)RESULT.OK, qm.AddCallToQueue(id, 2, Tail));
            // Head insertion gives the order 3, 1, 2, so call 3 is at position 1 and call 2 at
            // position 3; the fourth call finds all 3 places taken.
            Assert.Equal((uint)RESULT.OK, qm.AddCallToQueue(id, 3, Head));
            Assert.Equal((uint)RESULT.SizeExceeded, qm.AddCallToQueue(id, 4, Tail));

            Assert.Equal(new uint[] { (uint)RESULT.OK, 3, 1, 0 }, Status(id, 3));
            Assert.Equal(new uint[] { (uint)RESULT.OK, 3, 3, 0 }, Status(id, 2));
        }

        [Fact]
        public void NewQueueRefusesCallsUntilItHasASize()
        {
            var id = Guid.NewGuid().ToString();
            qm.CreateQueue(id);

            Assert.Equal((uint)RESULT.SizeExceeded, qm.AddCallToQueue(id, 1, Tail));
        }

        [Fact]
        public void RemovesCall()
        {
            var id = NewQueue(3);
            qm.AddCallToQueue(id, 1, Tail);
            qm.AddCallToQueue(id, 2, Tail);

            Assert.Equal((uint)RESULT.OK, qm.RemoveCallFromQueue(id, 1));
            Assert.Equal((uint)RESULT.OK, qm.RemoveCallFromQueue(id, 1)); // already gone: still OK

            // An unknown call still fills the out values: size 1, position 0 and time 0 replace
            // the 99 seeds. Call 2 has moved up to position 1.
            Assert.Equal(new uint[] { (uint)RESULT.NotOK, 1, 0, 0 }, Status(id, 1));
            Assert.Equal(new uint[] { (uint)RESULT.OK, 1, 1, 0 }, Status(id, 2));
        }

        [Theory]
        [InlineData(30, (uint)RESULT.OK, 1u, 30u)]         // waiting, inside timeout
        [InlineData(181, (uint)RESULT.NotOK, 0u, 0u)]      // past timeout + 60 s: purged
        public void StatusReportsWaitingTimeAndPurgesTimedOutCalls(int waitedSeconds, uint result, uint size, uint time)
        {
            var id = NewQueue(3);
            qm.AddCallToQueue(id, 1, Tail);
            // Aged 30 s, the call is inside the 120 s timeout and reports 30 s waited. Aged 181 s,
            // it is 61 s past the timeout, so it is removed when the status is read and the queue
            // is empty.
            Age(id, 1, waitedSeconds);

            var status = Status(id, 1);

            Assert.Equal(new[] { result, size, time }, new[] { status[0], status[1], status[3] });
        }

        [Theory]
        [InlineData("delete")]
        [InlineData("set")]
        [InlineData("get")]
        [InlineData("add")]
        [InlineData("remove")]
        [InlineData("status")]
        public void UnknownQueueGivesNotOK(string operation)
        {
            var id = Guid.NewGuid().ToString();
            string s = null;
            uint u = 0;
            // The queue id was never created, so every operation must answer NotOK; delete is the
            // last branch.
            var result = operation == "set" ? qm.SetQueueAttributes(id, "", 1, 1, "", "", "", "", "", 1, 1)
                : operation == "get" ? qm.GetQueueAttributes(id, ref s, ref u, ref u, ref u, ref s, ref s, ref s, ref s, ref s, ref u, ref u)
                : operation == "add" ? qm.AddCallToQueue(id, 1, Tail)
                : operation == "remove" ? qm.RemoveCallFromQueue(id, 1)
                : operation == "status" ? Status(id, 1)[0]
                : qm.DeleteQueue(id);

            Assert.Equal((uint)RESULT.NotOK, result);
        }

        /// <summary>Moves the entry time of a queued call back by the given seconds.</summary>
        static void Age(string queueId, uint callId, int seconds)
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            // These names must match the private fields of SQueuePool and its queues; after a
            // rename GetField returns null and the test fails with a NullReferenceException.
            var queues = (IList)typeof(SQueuePool).GetField("cSQueueList", Private).GetValue(SQueuePool.Instance);
            foreach (var queue in queues)
            {
                if ((string)queue.GetType().GetField("strQueueID").GetValue(queue) != queueId)
                    continue;
                var calls = (IList)queue.GetType().GetField("utCallsQueue", Private).GetValue(queue);
                for (int i = 0; i < calls.Count; i++)
                {
                    // The entry is changed on a local and assigned back into the list by index, so
                    // the queue sees the earlier time.
                    var call = (CallStruct)calls[i];
                    if (call.uiCallID == callId)
                    {
                        call.dtTime = call.dtTime.AddSeconds(-seconds);
                        calls[i] = call;
                    }
                }
            }
        }
    }
}
