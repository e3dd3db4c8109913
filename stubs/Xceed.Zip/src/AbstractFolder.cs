// Stands in for the Xceed file-system library's folder base (not served): a folder that files can be copied into.
namespace Xceed.FileSystem
{
    public abstract class AbstractFolder
    {
        /// <summary>
        /// Takes in the file at sourcePath under the given name; its data is read before this returns.
        /// </summary>
        internal abstract void AddFile(string name, string sourcePath, bool replaceExistingFiles);
    }
}
