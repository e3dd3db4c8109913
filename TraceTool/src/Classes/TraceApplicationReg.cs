/*
 * Keeps module trace levels as DWORD values in a Tracing key under HKEY_LOCAL_MACHINE, built from
 * oemName and registryPath, and keeps the memory dump directory in the Options key beside it.
 * Every DWORD in the tracing key except one named Options is a module level, and that Options
 * value is forced to a fixed constant on save. The LogFile value holds a full path, while
 * TraceFilePath exposes and accepts only its directory. Missing keys make reads return empty
 * results and writes do nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Win32;

namespace TraceTool.Classes
{
    public class TraceApplicationReg : TraceApplication
    {
        private string oemName;
        private string dumpPath;

        /// <summary>
        /// Counts as installed when either the tracing key or the options key exists, so an
        /// application with only a dump setting still shows as installed.
        /// </summary>
        public TraceApplicationReg(string name, string registryPath, string oemName)
            : base()
        {
            this.name = name;
            this.path = string.Format(@"SOFTWARE\{0}\{1}\CurrentVersion\Tracing", oemName, registryPath);
            this.dumpPath = string.Format(@"SOFTWARE\{0}\{1}\CurrentVersion\Options", oemName, registryPath);
            this.oemName = oemName;

            RegistryKey key = Registry.LocalMachine.OpenSubKey(path, false);
            RegistryKey keyDump = Registry.LocalMachine.OpenSubKey(dumpPath, false);
            this.isInstalled = key != null || keyDump != null;
        }

        private TraceApplicationReg()
            : base()
        {
        }

        public string OemName
        {
            get { return this.oemName; }
        }

        /// <summary>
        /// Registry DWORDs come back as int, so a value with the high bit set, such as 0xFFFFFFFF
        /// read as -1, makes Convert.ToUInt32 throw and is skipped by the empty catch. Options is
        /// excluded case-insensitively.
        /// </summary>
        public override void LoadSystemSettings()
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path, false))
            {
                if (key == null)
                    return;

                string[] names = key.GetValueNames() ;
                foreach (string name in names)
                {
                    if (key.GetValueKind(name) == RegistryValueKind.DWord)
                        if (string.Compare(name, "Options", true) != 0)
                        {
                            try
                            {
                                uint traceLevel = Convert.ToUInt32(key.GetValue(name));
                                SetModuleTraceLevel(name, traceLevel);
                            }
                            catch { }
                        }
                }
                key.Close();
            }
        }

        /// <summary>
        /// Does nothing when the key is missing. With deleteBeforeSave every DWORD except Options
        /// is removed first, so modules absent from the map disappear; otherwise they keep their
        /// stored values.
        /// </summary>
        public override void SaveSystemSettings(bool deleteBeforeSave)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path, true))
            {
                if (key == null)
                    return;

                if (deleteBeforeSave)
                {
                    string[] names = key.GetValueNames();
                    foreach (string name in names)
                    {
                        if (key.GetValueKind(name) == RegistryValueKind.DWord)
                            if (string.Compare(name, "Options", true) != 0)
                            {
                                key.DeleteValue(name);
                            }
                    }
                }

                const uint traceBits = 182;

                // Writes Options only when the stored value differs from the constant; a missing
                // value reads as 0 and is therefore written.
                if ((int)key.GetValue("Options", 0) != traceBits)
                    key.SetValue("Options", (int)traceBits, RegistryValueKind.DWord);

                foreach (KeyValuePair<string, uint> item in modules)
                {
                    key.SetValue(item.Key, (int)item.Value, RegistryValueKind.DWord);
                }
                key.Close();
            }
        }

        public override TraceApplication GetDifferences(TraceApplication TraceApplication, Differences diffMode)
        {
            // The copy carries name, path and oemName, so saving it writes to the same tracing
            // key.
            TraceApplicationReg diff = new TraceApplicationReg();
            diff.name = Name;
            diff.path = FullPath;
            diff.oemName = OemName;
            GetDifferences(diff, TraceApplication, diffMode);
            return diff;
        }

        public override string TraceFilePath
        {
            get
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path, false))
                {
                    if (key == null)
                        return "";

                    // GetValue expands environment variables in an ExpandString value, so the
                    // directory returned is the expanded one; for example, LogFile C:\Logs\App.log
                    // gives C:\Logs.
                    string filename = key.GetValue("LogFile", "").ToString();
                    key.Close();
                
                    if (string.IsNullOrEmpty(filename))
                        return "";
                    
                    return Path.GetDirectoryName(filename);
                }
            }
            set
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(path, true))
                {
                    if (key == null)
                        return;

                    // The file name is fixed to the application name plus .log: name Svc and value
                    // D:\T store D:\T\Svc.log.
                    string filename = Path.Combine(value, name + ".log");
                    key.SetValue("LogFile", filename, RegistryValueKind.ExpandString);
                    key.Close();
                }
            }
        }

        public override string MemoryDumpFilePath
        {
            get
            {
                // Returns the DumpPath text as stored, or an empty string when the Options key or
                // the value is absent.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(dumpPath, false))
                {
                    if (key == null)
                        return "";

                    string directory = key.GetValue("DumpPath", "").ToString();
                    key.Close();
                    
                    if (string.IsNullOrEmpty(directory))
                        return "";
                    
                    return directory;
                }
            }
            set
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(dumpPath, true))
                {
                    if (key == null)
                        return;

                    key.SetValue("DumpPath", value, RegistryValueKind.String);
                    key.Close();
                }
            }
        }
    }
}
