using System;
using System.ComponentModel;

namespace IpPbxConfigurationEngine
{
    public class QueueTaskCompletedEventArgs : AsyncCompletedEventArgs
    {
        private object result;

        /// <summary>
        /// Initializes a new instance of the <see cref="QueueTaskCompletedEventArgs"/> class.
        /// </summary>
        /// <param name="lastTask">The last task that finished.</param>
        /// <param name="error">The error.</param>
        /// <param name="canceled">if set to <c>true</c> [canceled].</param>
        /// <param name="userStateValue">The user state value.</param>
        /// <param name="result">The result.</param>
        public QueueTaskCompletedEventArgs(IConfigurationTask lastTask, Exception error, bool canceled, object userStateValue, object result)
                : base(error, canceled, userStateValue)
        {
            // The engine passes null here or the worker's Result, which its DoWork handler never
            // sets.
            this.result = result;
            // From RunQueue this is the last queued task; from RunQueueAsync it is the task that
            // was running when the queue ended.
            this.lastTask = lastTask;
        }

        /// <summary>
        /// The result of the work that has been done before this event has been fired
        /// </summary>
        public object Result
        {
            get { return this.result; }
        }

        private IConfigurationTask lastTask;

        /// <summary>
        /// The last task
        /// </summary>
        public IConfigurationTask LastTask
        {
            get { return lastTask; }
        }
    }
}
