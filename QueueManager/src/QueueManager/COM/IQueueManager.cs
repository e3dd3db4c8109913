/*
 * Declares the COM-visible contract for call queues: queues are created, configured, read and
 * deleted by string ID, and calls are added, located and removed by numeric call ID. Every method
 * returns a uint status, which the implementation in QueueMgr.cs produces by casting the pool's
 * result. The ref parameters carry values back to the caller.
 */
using System.Runtime.InteropServices;
namespace QueueManager.COM;
[Guid("f8e554f1-4c00-11d3-80bc-00105a653379")]
[ComVisible(true)]
public interface IQueueManager
{
  uint CreateQueue(string QueueID);

  uint SetQueueAttributes(string QueueID, string Destination, uint MaxQueueSize, uint QueueTimeout, string WaitMusic,
    string SayPositionPre, string SayPositionPost, string SayRemainingTimePre, string SayRemainingTimePost,
    uint TimeToNextAnnouncement, uint AverageCallTime);

  uint GetQueueAttributes(string QueueID, ref string Destination, ref uint AktQueueSize, ref uint MaxQueueSize,
    ref uint QueueTimeout, ref string WaitMusic, ref string SayPositionPre, ref string SayPositionPost,
    ref string SayRemainingTimePre, ref string SayRemainingTimePost, ref uint TimeToNextAnnouncement,
    ref uint AverageCallTime);

  uint DeleteQueue(string QueueID);

  uint GetQueueStatus(string QueueID, uint CallID, ref uint AktQueueSize, ref uint Position, ref uint QueueTime);

  uint AddCallToQueue(string QueueID, uint CallID, uint Position);

  uint RemoveCallFromQueue(string QueueID, uint CallID);
} //-IQueueManager
