/*
 * Collects descriptive details about a given assembly: its code-base path, file name, full name
 * and product version. Each value is read in its own guarded step, so a failing lookup leaves only
 * that property at its default.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace IpPbx.Client.PlugIns.ContactStore.HttpServer
{
    class AssemblyInformation
    {
        public AssemblyInformation(Assembly assembly)
        {
            AssemblyName = string.Empty;
            FileName = string.Empty;
            FilePath = string.Empty;
            Version = "(none)";

            // Get file path
            try { FilePath = assembly.CodeBase; }
            catch (Exception) { }

            // Get file name
            try
            {
                // The file name comes from the code-base path read just before, so this step must
                // follow it. With no path, the name stays empty.
                if (!string.IsNullOrEmpty(FilePath))
                    FileName = Path.GetFileName(FilePath);
                else
                    FileName = string.Empty;
            }
            catch (Exception) { }

            // Assembly name
            try { AssemblyName = assembly.FullName; }
            catch (Exception) { }

            // Get version
            try
            {
                // The version is read from the file at the assembly's location rather than its
                // code base. On any failure it keeps the "(none)" placeholder.
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(assembly.Location);
                if (fileVersion != null)
                    Version = fileVersion.ProductVersion;
            }
            catch (Exception) { }
        }

        public string FilePath { get; set; }

        public string AssemblyName { get; set; }

        public string FileName { get; set; }

        public string Version { get; set; }
    }
}
