// Stands in for the SharpBits.Base wrapper of the Windows BITS service (not served): one file of a job, its remote
// name (a URL or a folder path) and its local name.
namespace SharpBits.Base
{
    public class BitsFileInfo
    {
        public BitsFileInfo(string remoteName, string localName)
        {
            RemoteName = remoteName;
            LocalName = localName;
        }

        public string RemoteName { get; private set; }

        public string LocalName { get; private set; }
    }
}
