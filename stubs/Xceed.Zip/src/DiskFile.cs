// Stands in for the Xceed file-system library's disk file (not served): a file on disk that can be copied into a
// folder such as a zip archive.
using System.IO;

namespace Xceed.FileSystem
{
    public class DiskFile
    {
        private readonly FileInfo file;

        public DiskFile(string fullName)
        {
            file = new FileInfo(fullName);
        }

        public string FullName
        {
            get { return file.FullName; }
        }

        public string Name
        {
            get { return file.Name; }
        }

        public FileAttributes Attributes
        {
            get { file.Refresh(); return file.Attributes; }
            set { file.Attributes = value; }
        }

        public long Size
        {
            get { file.Refresh(); return file.Length; }
        }

        public void Delete()
        {
            file.Delete();
        }

        public void CopyTo(AbstractFolder destinationFolder, bool replaceExistingFiles)
        {
            destinationFolder.AddFile(file.Name, file.FullName, replaceExistingFiles);
        }
    }
}
