// Stands in for the Xceed zip library's archive (not served): writes a new zip file through SharpZipLib. Between
// BeginUpdate and EndUpdate each file is compressed into the archive as it is copied in (so the caller may delete
// its source at once); EndUpdate writes the archive comment and closes the file.
using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using Xceed.FileSystem;

namespace Xceed.Zip
{
    public class ZipArchive : AbstractFolder
    {
        private readonly DiskFile zipFile;
        private ZipOutputStream output;

        public ZipArchive(DiskFile zipFile)
        {
            this.zipFile = zipFile;
            Comment = string.Empty;
        }

        public string Comment { get; set; }

        public void BeginUpdate()
        {
            if (output == null)
            {
                output = new ZipOutputStream(File.Create(zipFile.FullName));
                output.SetLevel(6);
            }
        }

        public void EndUpdate()
        {
            BeginUpdate();
            output.SetComment(Comment);
            output.Finish();
            output.Close();
            output = null;
        }

        internal override void AddFile(string name, string sourcePath, bool replaceExistingFiles)
        {
            bool single = output == null;
            BeginUpdate();
            FileInfo source = new FileInfo(sourcePath);
            ZipEntry entry = new ZipEntry(ZipEntry.CleanName(name));
            entry.DateTime = source.LastWriteTime;
            entry.Size = source.Length;
            output.PutNextEntry(entry);
            using (FileStream input = source.OpenRead())
            {
                input.CopyTo(output);
            }
            output.CloseEntry();
            if (single)
            {
                EndUpdate();
            }
        }
    }
}
