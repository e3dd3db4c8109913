// Stands in for the SharpBits.Base wrapper of the Windows BITS service (not served): the job states, types,
// priorities and notification flags its callers use, with the values BITS gives them.
using System;

namespace SharpBits.Base
{
    public enum JobState
    {
        Queued = 0,
        Connecting = 1,
        Transferring = 2,
        Suspended = 3,
        Error = 4,
        TransientError = 5,
        Transferred = 6,
        Acknowledged = 7,
        Cancelled = 8
    }

    public enum JobType
    {
        Download = 0,
        Upload = 1,
        UploadReply = 2
    }

    public enum JobPriority
    {
        ForeGround = 0,
        High = 1,
        Normal = 2,
        Low = 3
    }

    [Flags]
    public enum NotificationFlags
    {
        JobErrorOccured = 2
    }
}
