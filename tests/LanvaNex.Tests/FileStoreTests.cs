/*
 * Configures the static FileDataManager with a fresh temporary folder, writes one file in two
 * chunks, then reads, lists and deletes it. The finally block resets the folder and the static
 * configuration even when an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LanvaNex.File;
using Xunit;

namespace LanvaNexTests
{
    // The file store on disk: the categories it is responsible for and a file's data kept as
    // <FileDataID>.dat in its folder.
    public class FileStoreTests
    {
        [Fact]
        public void DataOfTheStoresCategoriesIsWrittenReadAndDeletedOnDisk()
        {
            string folder = Path.Combine(Path.GetTempPath(), "FileStoreTests_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                var config = new FileDataManagerConfig(folder, "", "", "");
                config.CategoryList = new List<string> { "greetings", "announcementfile" };
                FileDataManager.SetConfig(config);

                // The configured list is lower case, yet "AnnouncementFile" matches, so categories
                // are compared without regard to case.
                Assert.True(FileDataManager.IsResponsibleForCategory("AnnouncementFile"));
                Assert.True(FileDataManager.IsResponsibleForCategory((FileCategory)"greetings"));
                Assert.False(FileDataManager.IsResponsibleForCategory("Script"));

                Guid id = Guid.NewGuid();
                var store = new FileDataManager(id);
                store.WriteChunk(0, new byte[] { 1, 2, 3, 4 });
                // The second chunk starts at offset 4, right after the four bytes of the first,
                // which gives six bytes in total.
                store.WriteChunk(4, new byte[] { 5, 6 });

                Assert.Equal(6, store.GetFileSize());
                // Reading 3 bytes from offset 2 returns the bytes at offsets 2, 3 and 4.
                Assert.Equal(new byte[] { 3, 4, 5 }, store.GetChunk(2, 3));
                Assert.Contains(id, FileDataManager.GetAllFileDataIDs());

                store.DeleteFileData();
                Assert.DoesNotContain(id, FileDataManager.GetAllFileDataIDs());
                // Deleting removes the data file itself, so the folder is empty again.
                Assert.Empty(Directory.GetFiles(folder));
            }
            finally
            {
                // Clearing the static configuration keeps later tests from using the deleted
                // folder.
                FileDataManager.SetConfig(null);
                Directory.Delete(folder, true);
            }
        }
    }
}
