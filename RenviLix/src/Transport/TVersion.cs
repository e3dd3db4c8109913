/*
 * Reports version information for files and assemblies. One constructor reads the file version and
 * product version of a named file in a given folder. Another handles a member of KnownAssemblies
 * by taking a type defined in that assembly, then reading its assembly version and the file
 * version of its location on disk. The parameterless constructor leaves every string empty.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Reflection;
using RenviLix.WebServices;
using LanvaNex.Config;
using SWConfigDataSharedLib.Common;

namespace RenviLix.Transport
{
    [DataContract]
    public class TVersion
    {
        /// <summary>
        /// The enum name becomes the reported Name, and the constructor's switch selects which type
        /// to read the versions from.
        /// </summary>
        public enum KnownAssemblies {  // IF YOU CHANGE THE LIST HERE YOU HAVE TO ADD A DLL HANDLING BELOW!!!!!
            IpPbxCDSService = 0,
            IpPbxCDSSharedLib=1,
            IpPbxCDSLib=2,
            IpPbxWebServiceLib=3,
            IpPbxPresMgr=4,
            IpPbxSharedServiceLib=5
        };

        [DataMember]
        public string Name;
        [DataMember]
        public bool IsAssembly;
        [DataMember]
        public string FileVersionString;
        [DataMember]
        public string AssemblyVersionString;

        public TVersion()
        {
            Name = "";
            IsAssembly = false;
            AssemblyVersionString = "";
            FileVersionString = "";
        }

        /// <summary>
        /// The path is the folder and the file name joined with a backslash; a missing file makes
        /// GetVersionInfo throw FileNotFoundException. A file without a version resource gives null
        /// strings, and its product version is stored in AssemblyVersionString.
        /// </summary>
        internal TVersion(string IpPbxFolder, string fileName)
        {
            Name = fileName;
            IsAssembly = false;
            AssemblyVersionString = "";
            FileVersionString = "";
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(IpPbxFolder + "\\" + fileName);
            FileVersionString = info.FileVersion;
            AssemblyVersionString = info.ProductVersion;
        }

        internal TVersion(KnownAssemblies assembly)
        {
            IsAssembly = true;
            AssemblyVersionString = "";
            FileVersionString = "";
            Name = assembly.ToString();
            // Each case uses a type known to live in the target assembly, so its Assembly object
            // gives both the assembly version and, through Location, the file to read the file
            // version from.
            switch (assembly) {
                case KnownAssemblies.IpPbxWebServiceLib:
                    AssemblyVersionString = typeof(CUserEnumImpl).Assembly.GetName().Version.ToString();
                    FileVersionString = FileVersionInfo.GetVersionInfo(typeof(CUserEnumImpl).Assembly.Location).FileVersion;
                    break;
                case KnownAssemblies.IpPbxCDSLib:
                    AssemblyVersionString = typeof(DBConfig).Assembly.GetName().Version.ToString();
                    FileVersionString = FileVersionInfo.GetVersionInfo(typeof(DBConfig).Assembly.Location).FileVersion;
                    break;
                case KnownAssemblies.IpPbxCDSSharedLib:
                    AssemblyVersionString = typeof(ClientDataKey).Assembly.GetName().Version.ToString();
                    FileVersionString = FileVersionInfo.GetVersionInfo(typeof(ClientDataKey).Assembly.Location).FileVersion;
                    break;
                case KnownAssemblies.IpPbxCDSService:
                    // The service itself is described by the entry assembly, the executable that
                    // started the process.
                    AssemblyVersionString = Assembly.GetEntryAssembly().GetName().Version.ToString();
                    FileVersionString = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).FileVersion;
                    break;
            } // switch
        }
    }
}
