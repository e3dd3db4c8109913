using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace IpPbx.Client.PlugIns.ContactStore.HttpServer
{
    class AssemblyInformation
    {
        /// <summary>
        /// Each property is read in its own try block, so one failing lookup leaves its default in
        /// place and never stops the others.
        /// </summary>
        public AssemblyInformation(Assembly ass)
        {
            // Defaults set first so every property is non-null even when all lookups throw.
            AssemblyName = string.Empty;
            FileName = string.Empty;
            FilePath = string.Empty;
            Version = "(none)";

            // Get file path
            try { FilePath = ass.CodeBase; }
            catch (Exception) { }

            // Get file name
            try
            {
                // Skips Path.GetFileName when CodeBase was empty or unreadable, leaving FileName
                // empty.
                if (!string.IsNullOrEmpty(FilePath))
                    FileName = Path.GetFileName(FilePath);
                else
                    FileName = string.Empty;
            }
            catch (Exception) { }

            // Assembly name
            try { AssemblyName = ass.FullName; }
            catch (Exception) { }

            // Get version
            try
            {
                // Uses Location rather than CodeBase, so the version can fail while the path
                // succeeds.
                FileVersionInfo assVersion = FileVersionInfo.GetVersionInfo(ass.Location);
                if (assVersion != null)
                    Version = assVersion.ProductVersion;
            }
            catch (Exception) { }
        }

        public string FilePath { get; set; }

        public string AssemblyName { get; set; }

        public string FileName { get; set; }

        public string Version { get; set; }
    }
}
