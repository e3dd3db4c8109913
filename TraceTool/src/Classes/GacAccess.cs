using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace TraceTool.Classes
{
    /// <summary>
    /// Lists the assemblies of the global assembly cache (the .NET 4 cache on Windows, Mono's gac
    /// folder under Mono), found from the folder System.dll is loaded from.
    /// </summary>
    class GacAccess
    {
        public class GacEntry
        {
            public GacEntry(string assemblyPath, string fullName)
            {
                AssemblyPath = assemblyPath;
                FullName = fullName;
            }

            public string AssemblyPath { get; private set; }

            public string FullName { get; private set; }
        }

        public class GacEntryList : List<GacEntry>
        {
            public GacEntryList()
            {
                // <root>\GAC_MSIL\System\v4.0_4.0.0.0__b77a5c561934e089\System.dll (Windows) or
                // <root>/gac/System/4.0.0.0__b77a5c561934e089/System.dll (Mono): the root holds the
                // caches GAC_32, GAC_64, GAC_MSIL or gac.
                DirectoryInfo root = new FileInfo(typeof(System.Uri).Assembly.Location).Directory.Parent.Parent.Parent;
                foreach (DirectoryInfo cache in root.GetDirectories("gac*"))
                {
                    foreach (DirectoryInfo name in cache.GetDirectories())
                    {
                        foreach (DirectoryInfo version in name.GetDirectories())
                        {
                            foreach (FileInfo file in version.GetFiles(name.Name + ".*"))
                            {
                                if (file.Extension.ToLowerInvariant() != ".dll" && file.Extension.ToLowerInvariant() != ".exe")
                                    continue;
                                try
                                {
                                    Add(new GacEntry(file.FullName, AssemblyName.GetAssemblyName(file.FullName).FullName));
                                }
                                catch (BadImageFormatException)
                                {
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
