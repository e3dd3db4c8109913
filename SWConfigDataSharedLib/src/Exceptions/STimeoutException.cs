using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>An operation that ran out of time or was cancelled.</summary>
    [Serializable]
    public partial class STimeoutException : SBaseException
    {
        public STimeoutException(string message)
            : base(message)
        {
        }

        public STimeoutException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public STimeoutException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        /// <param name="timedOut">true: the time ran out; false: the operation was cancelled</param>
        public STimeoutException(bool timedOut, SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
            TimedOut = timedOut;
        }

        public bool TimedOut { get; private set; }

        protected STimeoutException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
