// Stands in for the SharpBits.Base wrapper of the Windows BITS service (not served): the error of a failed job and
// the event arguments that carry it.
using System;

namespace SharpBits.Base
{
    public class BitsError
    {
        internal BitsError(string contextDescription, Exception exception)
        {
            ContextDescription = contextDescription;
            Description = exception.Message;
            ErrorCode = exception.HResult;
        }

        public string ContextDescription { get; private set; }

        public string Description { get; private set; }

        public int ErrorCode { get; private set; }
    }

    public class JobErrorNotificationEventArgs : EventArgs
    {
        internal JobErrorNotificationEventArgs(BitsError error)
        {
            Error = error;
        }

        public BitsError Error { get; private set; }
    }

    public class JobProgress
    {
        public ulong BytesTotal { get; internal set; }

        public ulong BytesTransferred { get; internal set; }
    }
}
