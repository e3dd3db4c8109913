/*
 * Runs vendor provisioning packages, stored as zip files in the file database, through a temporary
 * extraction folder and reads each package's content.xml manifest. GetContent only returns that
 * manifest. Activate moves the package assembly into a per-package folder under local application
 * data, registers that folder with Provisioning and can copy the listed images, templates and
 * language files into the database as global files. Deactivate re-extracts the same package to
 * learn those names, unregisters and deletes the folder, and can remove the matching file rows.
 * Every entry point extracts through GetPackageFromDatabase and deletes the extraction in a
 * finally block. Every manifest-supplied path goes through CombineInside so it cannot leave its
 * base folder.
 */
using IpPbx.DCF.Provisioning.Model;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using RenviLix.WebServices;
using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace RenviLix.Server.SystemPhones
{
    /// <summary>
    /// This class should only be used to activate and deactivate provisioning packages, since the resource handling in order to make the
    /// builder packages Vendor packages is one-time only.
    /// </summary>
    internal static class PackageHandler
    {
        /// <summary>
        /// Returns the path to a folder containing folders for each package containing various grouping file required by otip.
        /// </summary>
        internal static string DllBaseFolder
        {
            // Computed on first access and cached in _dllBaseFolder, so later calls return the
            // same string without calling the resource lookup again.
            get
            {
                if(_dllBaseFolder != null)
                    return _dllBaseFolder;

                _dllBaseFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), SResourceManager.Localize(SStringResources.DLLFOLDER), "DCF");
                return _dllBaseFolder;
            }
        }

        /// <summary>
        /// Returns null when the database has no file with this id; otherwise returns the
        /// deserialized manifest, which stays usable after the extraction folder is deleted below.
        /// </summary>
        internal static Content GetContent(Guid fileId)
        {
            var directory = GetPackageFromDatabase(fileId);
            if (directory == null)
                return null;

            try
            {
                var contentFile = new FileInfo(Path.Combine(directory.FullName, "content.xml"));
                // A missing manifest is only traced; execution still goes on to deserialization.
                if (!contentFile.Exists)
                    ClassTrace.TraceError(nameof(GetContent), $"Builder package does not contain content.xml");

                return Content.DeserializeFromFile(contentFile.FullName);
            }
            finally
            {
                // Runs even when deserialization throws, so a failed read leaves no extracted copy
                // in the temp folder.
                directory.Delete(true);
            }
        }

        /// <summary>
        /// Returns the target folder path, or null when the package is not in the database;
        /// resources decides whether the package's images, templates and language files are also
        /// copied into the database.
        /// </summary>
        internal static string Activate(Guid fileId, bool resources)
        {
            var packageFolder = GetPackageFromDatabase(fileId);
            if (packageFolder == null)
                return null;

            try
            {
                var contentFile = new FileInfo(Path.Combine(packageFolder.FullName, "content.xml"));
                if (!contentFile.Exists)
                    ClassTrace.TraceError(nameof(Activate), $"Builder package does not contain content.xml");

                var content = Content.DeserializeFromFile(contentFile.FullName);

                // The target is DllBaseFolder/PackageId/fileId, so two uploads with the same
                // package id get separate folders; a PackageId such as "..\x" resolves outside
                // DllBaseFolder and makes CombineInside throw InvalidDataException.
                var folder = CombineInside(DllBaseFolder, content.PackageId, fileId.ToString());
                DirectoryInfo dir = new DirectoryInfo(folder);
                if (!dir.Exists)
                    dir.Create();

                // The assembly name from the manifest is checked against both the extraction
                // folder and the target folder.
                var assemblyCurrentPath = CombineInside(packageFolder.FullName, content.AssemblyFileName);
                var assemblyNewPath = CombineInside(folder, content.AssemblyFileName);
                var assemblyNew = new FileInfo(assemblyNewPath);
                // The existing copy is deleted first because File.Move throws when the destination
                // exists; if delete or move fails, only an error is traced, the older assembly
                // stays and activation goes on.
                if (assemblyNew.Exists)
                {
                    try
                    {
                        assemblyNew.Delete();
                        File.Move(assemblyCurrentPath, assemblyNewPath);
                    }
                    catch (Exception)
                    {
                        // Maybe the assembly has in between already been loaded, which is the reason not to update it
                        ClassTrace.TraceError(nameof(Activate), $"Assembly can not be replaced because it is already loaded. Restart is required!");
                    }
                }
                else
                {
                    // A failure here is not caught and reaches the caller, but the finally block
                    // still removes the extraction.
                    File.Move(assemblyCurrentPath, assemblyNewPath);
                }

                // Tell dynamic composition container to check for new packages on next phone call/access
                Provisioning.AddFolderCompositionContainer(folder, true);

                if (resources)
                {
                    // Move images, templates, languages to database
                    var images = content.Images.Select(x => new FileInfo(CombineInside(packageFolder.FullName, x))).ToList();
                    var templates = content.Templates.Select(x => new FileInfo(CombineInside(packageFolder.FullName, x))).ToList();
                    var languages = content.LanguageFiles.Select(x => new FileInfo(CombineInside(packageFolder.FullName, x))).ToList();

                    // All three lists are built before the first write, so a manifest path that
                    // escapes the extraction folder throws before any row is written.
                    foreach (var file in images)
                        WriteFileToDatabase(file, PreDefinedFileCategory.PACKAGE_IMAGE, content);

                    foreach (var file in templates)
                        WriteFileToDatabase(file, PreDefinedFileCategory.PACKAGE_TEMPLATE, content);

                    foreach (var file in languages)
                        WriteFileToDatabase(file, PreDefinedFileCategory.PACKAGE_LANGUAGE, content);
                }

                // The folder is returned, not the assembly path, because the folder is what
                // Provisioning was given.
                return folder;
            }
            finally
            {
                // The assembly has already been moved out, so this deletes only the remaining
                // extracted files and the zip.
                packageFolder.Delete(true);
            }
        }

        /// <summary>
        /// The package is extracted again because the folder path and the resource file names come
        /// only from its manifest; it returns the same path Activate computed for this fileId.
        /// </summary>
        internal static string Deactivate(Guid fileId, bool resources)
        {
            var packageFolder = GetPackageFromDatabase(fileId);
            if (packageFolder == null)
                return null;

            try
            {
                // Read content file
                var contentFile = new FileInfo(Path.Combine(packageFolder.FullName, "content.xml"));
                if (!contentFile.Exists)
                    ClassTrace.TraceError(nameof(Deactivate), $"Builder package does not contain content.xml");
                var content = Content.DeserializeFromFile(contentFile.FullName);

                // Must match the computation in Activate, or the wrong folder would be
                // unregistered and deleted.
                var folder = CombineInside(DllBaseFolder, content.PackageId, fileId.ToString());

                // Tell dynamic composition container to check for new packages on next phone call/access
                Provisioning.RemoveFolderFromCompositionContainer(folder, true);

                var directory = new DirectoryInfo(folder);
                // A failed delete only traces a warning; deactivation still goes on to the
                // database rows and returns the folder path.
                if (directory.Exists)
                {
                    try
                    {
                        directory.Delete(true);
                        ClassTrace.Trace(nameof(Deactivate), "Folder deleted: {0}", new object[] { directory.FullName });
                    }
                    catch (Exception e)
                    {
                        ClassTrace.TraceWarning(nameof(Deactivate), "Deleting folder {0} failed with {1}", new object[] { directory.FullName, e.Message });
                    }
                }

                if (resources)
                {
                    // Read files in folders images, templates, languages
                    var images = content.Images.Select(x => new FileInfo(CombineInside(packageFolder.FullName, x))).ToList();
                    // Only the Name of these FileInfo objects is used by DeleteFileFromDatabase;
                    // the extracted files are never read.
                    var templates = content.Templates.Select(x => new FileInfo(CombineInside(packageFolder.FullName, x))).ToList();
                    var languages = content.LanguageFiles.Select(x => new FileInfo(CombineInside(packageFolder.FullName, x))).ToList();

                    // Delete files from database
                    foreach (var file in images)
                        DeleteFileFromDatabase(file, PreDefinedFileCategory.PACKAGE_IMAGE, content);

                    foreach (var file in templates)
                        DeleteFileFromDatabase(file, PreDefinedFileCategory.PACKAGE_TEMPLATE, content);

                    foreach (var file in languages)
                        DeleteFileFromDatabase(file, PreDefinedFileCategory.PACKAGE_LANGUAGE, content);
                }

                return folder;
            }
            finally
            {
                packageFolder.Delete(true);
            }
        }

        /// <summary>
        /// Builds TEMP/vendors/&lt;id&gt;, writes the stored zip there and extracts it into the
        /// same folder, returning null when no file row exists for the id.
        /// </summary>
        private static DirectoryInfo GetPackageFromDatabase(Guid id)
        {
            var baseFolder = new DirectoryInfo(Path.GetTempPath());
            // An older extraction for the same id is removed so ExtractToDirectory, which throws
            // on files that already exist, starts from an empty folder.
            if (!baseFolder.GetDirectories().Any(x => x.Name == "vendors"))
            {
                baseFolder = baseFolder.CreateSubdirectory("vendors");
            }
            else
            {
                baseFolder = new DirectoryInfo(System.IO.Path.Combine(baseFolder.FullName, "vendors"));
                var existing = new DirectoryInfo(Path.Combine(baseFolder.FullName, id.ToString()));
                if (existing.Exists)
                {
                    existing.Delete(true);
                }
            }

            var folderName = id.ToString();
            var folder = baseFolder.CreateSubdirectory(folderName);

            // Get package from database
            var fileDM = new DMFiles();
            DataSetFiles dataSetFiles = new DataSetFiles();
            fileDM.fillDataSetWithFile(ref dataSetFiles, id, IsolationLevel.ReadCommitted);

            // Callers pass this null on as their own return value.
            if(dataSetFiles.Files.Count == 0)
            {
                ClassTrace.TraceError(nameof(GetPackageFromDatabase), "No vendor package found with id='{0}'", new object[] { id });
                return null;
            }

            // Only the first row is used; its name becomes the zip file name and its timestamp
            // goes to the chunk request.
            var lastModification = dataSetFiles.Files[0].LastModification;
            var packageFileName = dataSetFiles.Files[0].Name;

            // Use new few method as these methods used to present vendor files to frontend
            var mFacadeFilesImpl = new CFilesFacadeImpl();
            // The stored name comes from the database, so it is also kept inside the folder.
            var zipFile = CombineInside(folder.FullName, packageFileName);
            using (FileStream fileStream = File.OpenWrite(zipFile))
            {
                // Offset 0 with length int.MaxValue requests the whole file in one chunk.
                byte[] rawContent = mFacadeFilesImpl.GetFileChunk(id, 0, int.MaxValue, lastModification);

                fileStream.Write(rawContent, 0, rawContent.Length);
            }

            // Extract package to folder
            ZipFile.ExtractToDirectory(zipFile, folder.FullName);

            // The folder holds both the downloaded zip and its extracted entries, and callers
            // delete it recursively when done.
            return folder;
        }

        /// <summary>
        /// Joins the parts, normalizes both paths with GetFullPath and returns the joined,
        /// unnormalized path only if it lies strictly below baseFolder. For example, base "C:\t\id"
        /// with "content.xml" gives "C:\t\id\content.xml", while "..\x" resolves to "C:\t\x" and
        /// throws. A rooted part replaces the base in Path.Combine and is rejected the same way.
        /// With no parts, the joined path equals the base itself and also throws.
        /// </summary>
        private static string CombineInside(string baseFolder, params string[] parts)
        {
            var path = Path.Combine(new[] { baseFolder }.Concat(parts).ToArray());
            // The added separator stops a sibling such as "C:\t\id2" from passing as a prefix of
            // "C:\t\id", and the comparison ignores case.
            var basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (!Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new InvalidDataException($"Package path '{path}' is outside of folder '{baseFolder}'");
            return path;
        }

        /// <summary>
        /// Reads the whole file into memory and stores it as a global file keyed by file name and
        /// category, overwriting the first existing match or adding a row with a new Guid.
        /// </summary>
        private static void WriteFileToDatabase(FileInfo fileInfo, PreDefinedFileCategory category, Content content)
        {
            var fileDM = new DMFiles();
            var dataSetFiles = new DataSetFiles();
            var fileBytes = File.ReadAllBytes(fileInfo.FullName);

            fileDM.fillDataSetWithByMainKey(ref dataSetFiles, fileInfo.Name, FileScope.GLOBAL, category.ToString(), 0, "", IsolationLevel.ReadCommitted);

            // A match is overwritten whichever package wrote it, since the lookup key holds no
            // package id.
            if (dataSetFiles.Files.Rows.Count > 0)
            {
                var filerow = (DataSetFiles.FilesRow)dataSetFiles.Files.Rows[0];
                fileDM.SetFile(
                    dataSetFiles,
                    filerow,
                    false,
                    false,
                    System.DateTime.UtcNow,
                    content.PackageId,
                    false,
                    "",
                    false,
                    fileBytes,
                    fileBytes.Length,
                    false
                    );
            }
            else
            {
                fileDM.AddNewFile(
                        dataSetFiles,
                        Guid.NewGuid(),
                        fileInfo.Name,
                        (int)FileScope.GLOBAL,
                        category.ToString(),
                        0,
                        false,
                        false,
                        System.DateTime.UtcNow,
                        content.PackageId,
                        false,
                        false,
                        "",
                        false,
                        fileBytes,
                        fileBytes.Length,
                        false
                        );
            }

            // The change to the existing row or the added row is saved in this single update.
            fileDM.updateDataSetWithFileData(dataSetFiles);
        }

        /// <summary>
        /// Loads every row with the same name, scope and category and marks only those whose
        /// Description equals the package id for deletion; rows with a null or different
        /// Description stay.
        /// </summary>
        private static void DeleteFileFromDatabase(FileInfo fileInfo, PreDefinedFileCategory category, Content content)
        {
            var fileDM = new DMFiles();
            var dataset = new DataSetFiles();

            fileDM.fillDataSetWithByMainKey(ref dataset, fileInfo.Name, FileScope.GLOBAL, category.ToString(), 0, "", IsolationLevel.ReadCommitted);
            foreach (var row in dataset.Files)
            {
                if (!row.IsDescriptionNull() && row.Description.Equals(content.PackageId))
                {
                    row.Delete();
                }
            }

            // The marked deletions are saved here; when nothing matched, the update has no
            // deletions to save.
            fileDM.updateDataSetWithFileData(dataset);
        }

        #region Members

        /// <summary>
        /// Shared by all methods of this class for error, warning and info traces.
        /// </summary>
        static STraceInfo ClassTrace = new STraceInfo(TraceModules.WEBSERVICES, typeof(PackageHandler));

        /// <summary>
        /// Backing field for DllBaseFolder; null until the first access.
        /// </summary>
        private static string _dllBaseFolder = null;

        #endregion
    }
}
