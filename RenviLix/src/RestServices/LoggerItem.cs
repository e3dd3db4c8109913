/*
 * Groups an in-memory stream with its file name and path.
 */
using System.IO;

namespace RenviLix.RestServices
{
    internal struct LoggerItem
    {
        public MemoryStream m_memoryStream;
        public string m_fileName;
        public string m_filePath;
    }
}
