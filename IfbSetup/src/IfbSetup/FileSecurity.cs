/*
 * Grants one account a set of file-system rights across a whole directory tree, creating the top
 * directory first if it is absent. Each directory receives an allow rule that is inherited by
 * child folders and files. Each file already present in that directory receives its own explicit
 * allow rule. The method then repeats the same steps for every subdirectory, so every level of the
 * tree is handled.
 */
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace IfbSetup
{
    class FileSecurity
    {
        /// <summary>
        /// The switch default "1" corresponds to TraceLevel.Error, so the verbose messages below
        /// appear only if configuration raises the level.
        /// </summary>
        static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace = new SWConfigDataSharedLib.Tracing.STraceInfo(new System.Diagnostics.TraceSwitch("FileConfig", "FileConfig", "1"), typeof(FileSecurity), true);

        public static void AddDirectoryRightRecursive(string a_sPath, string a_sUser, FileSystemRights cFileSystemRights)
        {
            ClassTrace.TraceInfo("AddDirectoryRightRecursive", "{0} for {1}", a_sPath, a_sUser);

            DirectoryInfo cDi = new DirectoryInfo(a_sPath);
            // Refresh is needed because DirectoryInfo caches Exists, and without it the check
            // below would still see the old false.
            if (!cDi.Exists) { cDi.Create(); cDi.Refresh(); }
            if (cDi.Exists)
            {
                DirectorySecurity ds = cDi.GetAccessControl();
                // The container and object inherit flags make the rule apply to folders and files
                // created here later, as well as to this directory.
                ds.AddAccessRule(new FileSystemAccessRule(a_sUser,
                    cFileSystemRights,
                    InheritanceFlags.ContainerInherit |
                    InheritanceFlags.ObjectInherit,
                    PropagationFlags.None,
                    AccessControlType.Allow));
                cDi.SetAccessControl(ds);
                ClassTrace.TraceVerbose("AddDirectoryRightRecursive", "Directoy access set");

                FileInfo[] test = cDi.GetFiles();
                foreach (FileInfo fi in test)
                {
                    System.Security.AccessControl.FileSecurity f = fi.GetAccessControl();
                    // Files need the rule added directly, because the inherited rule on the
                    // directory does not change ACLs that existing files already carry.
                    f.AddAccessRule(new FileSystemAccessRule(a_sUser, cFileSystemRights, AccessControlType.Allow));
                    fi.SetAccessControl(f);
                    ClassTrace.TraceVerbose("AddDirectoryRightRecursive", "File access set: {0}", fi.Name);
                }
            }

            DirectoryInfo[] cDis = cDi.GetDirectories();
            foreach (DirectoryInfo cDir in cDis)
            {
                AddDirectoryRightRecursive(cDir.FullName, a_sUser, cFileSystemRights);
            }
        }

        public static void AddUserPrivilige()
        {
        }
    }
}
