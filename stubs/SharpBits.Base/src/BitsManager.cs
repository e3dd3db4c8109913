// Stands in for the SharpBits.Base wrapper of the Windows BITS service (not served): creates the transfer jobs, which
// this stand-in runs in the calling process.
namespace SharpBits.Base
{
    public class BitsManager
    {
        public BitsJob CreateJob(string displayName, JobType jobType)
        {
            return new BitsJob(displayName, jobType);
        }
    }
}
