/*
 * Writes provisioning files to disk on a background task fed by a shared queue. Enqueue, under the
 * mutex, creates a new BlockingCollection and starts a WriteItemsToFile consumer whenever no queue
 * exists or the previous one has completed. When the consumer empties the queue it restarts a
 * timer, and if the queue is still empty when the timer fires, CompleteAdding ends the consumer
 * loop so the next Enqueue starts a fresh one. The same mutex guards the singleton creation, the
 * queue swap and the completion check.
 */
using SWConfigDataSharedLib.Tracing;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Timers;

namespace RenviLix.RestServices
{
    internal class ProvisioningFileLogger
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.TraceWebService, typeof(ProvisioningFileLogger));
        private static ProvisioningFileLogger instance = null;
        private BlockingCollection<LoggerItem> queue = null;
        private static object mutex = new object();
        readonly System.Timers.Timer markAsComplete;
        public static ProvisioningFileLogger Instance
        {
            get
            {
                lock (mutex)
                {
                    if (instance == null)
                    {
                        instance = new ProvisioningFileLogger();
                    }
                    return instance;
                }

            }
        }
        public ProvisioningFileLogger()
        {
            // 10000 ms gives a 10-second idle period after the queue drains before the consumer is
            // retired.
            markAsComplete = new System.Timers.Timer(10000);
            markAsComplete.Elapsed += OnMarkAsComplete;
        }

        internal void Enqueue(LoggerItem loggerItem)
        {

            lock (mutex)
            {
                // IsCompleted is true only after CompleteAdding and once the collection is empty,
                // meaning the old consumer loop is finishing, so a new collection and consumer
                // replace it.
                if (queue == null || queue.IsCompleted)
                {
                    queue = new BlockingCollection<LoggerItem>();
                    System.Threading.Tasks.Task.Run(() => WriteItemsToFile());
                }
                // Adding inside the lock keeps it from racing with CompleteAdding in
                // OnMarkAsComplete.
                queue.TryAdd(loggerItem);
            }

        }

        public void WriteItemsToFile()
        {
            // Blocks while the queue is empty; the loop ends only after CompleteAdding has been
            // called and every remaining item is consumed.
            foreach (LoggerItem loggerItem in queue.GetConsumingEnumerable())
            {
                string fileName = loggerItem.m_fileName;
                string filePath = loggerItem.m_filePath;
                MemoryStream memoryStream = loggerItem.m_memoryStream;
                ClassTrace.TraceVerbose("WriteItemsToFile", "Write provisioning file {0}{1}", filePath, fileName);
                try
                {
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }
                    // The path and name are joined by plain concatenation, so filePath must end
                    // with a separator; FileMode.Create overwrites an existing file.
                    using (FileStream file = new FileStream(filePath + fileName, FileMode.Create))
                    {
                        memoryStream.Position = 0;
                        memoryStream.CopyTo(file);
                        memoryStream.Close();
                    }
                }
                catch (Exception ex)
                {
                    // A failed write is only traced, and the loop moves on to the next item.
                    ClassTrace.TraceError("WriteItemsToFile", "Could not write provisioning file {0}{1}: {2}", filePath, fileName, ex.Message);
                }
                // Restarting the timer on every drain makes the 10 seconds count from the last
                // write that left the queue empty.
                if (queue.Count == 0)
                {
                    markAsComplete.Stop();
                    markAsComplete.Start();
                }

            }
        }
        private void OnMarkAsComplete(object source, ElapsedEventArgs e)
        {
            lock (mutex)
            {
                // Rechecked under the mutex: if Enqueue added an item meanwhile, the queue stays
                // open and the consumer keeps running.
                if (queue.Count == 0)
                {
                    queue.CompleteAdding();
                }
            }
            // Stopped so the timer fires at most once per restart.
            markAsComplete.Stop();

        }
    }
}
