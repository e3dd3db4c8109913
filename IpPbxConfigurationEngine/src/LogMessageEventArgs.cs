using System;
using System.Diagnostics;

namespace IpPbxConfigurationEngine
{
    /// <summary>
    /// Provides data for the Log event of the task engine
    /// </summary>
    public class LogMessageEventArgs : EventArgs
    {
        private string message;
        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string Message
        {
            // Already formatted with the invariant culture. Task entries carry a "method: "
            // prefix.
            get { return message; }
            set { message = value; }
        }

        private Exception exception;
        /// <summary>
        /// Gets or sets the exception.
        /// </summary>
        /// <value>The exception.</value>
        public Exception Exception
        {
            // Null for plain messages. Set for the engine's exception entries and for
            // LogTaskException.
            get { return exception; }
            set { exception = value; }
        }

        private TraceEventType traceEventType;
        /// <summary>
        /// Gets or sets the type of the trace event.
        /// </summary>
        /// <value>The type of the trace event.</value>
        public TraceEventType TraceEventType
        {
            get { return traceEventType; }
            set { traceEventType = value; }
        }

        private string methodName;
        /// <summary>
        /// Gets or sets the name of the method.
        /// </summary>
        /// <value>The name of the method.</value>
        public string MethodName
        {
            // Empty for the engine's exception entries. Task entries hold the engine's logging
            // method name, not the task's.
            get { return methodName; }
            set { methodName = value; }
        }

    }
}
