/*
 * Adds to the framework EventLog a way to copy a whole event log into a file through the native
 * Windows event log API. Backup opens a native handle for the machine and log name that the base
 * class already holds. It asks the API to write the backup file, closes the handle, and turns a
 * failed open or a failed backup into a Win32Exception carrying the last Win32 error code.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace TraceTool.Classes
{
    public class EventLogEx : EventLog
    {
        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern IntPtr OpenEventLog(string lpUNCServerName, string lpSourceName);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool CloseEventLog(IntPtr hEventLog);

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool BackupEventLog(IntPtr hEventLog, string backupFile);

        public EventLogEx() : base() { }

        public EventLogEx(string logName)
            : base(logName)
        { }

        public EventLogEx(string logName, string machineName)
            : base(logName, machineName)
        { }

        public EventLogEx(string logName, string machineName, string source)
            : base(logName, machineName, source)
        { }

        public void Backup(string filename)
        {
            // MachineName and Log come from the base EventLog, so the instance must have been
            // built with a log name before Backup is called.
            IntPtr hLog = OpenEventLog(this.MachineName, this.Log);

            if (hLog == System.IntPtr.Zero)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }

            // The result is stored before closing so that the handle is released on both outcomes,
            // and only then is the failure reported.
            bool backupFailed = !BackupEventLog(hLog, filename);
            CloseEventLog(hLog);

            if (backupFailed)
            {
                throw new Win32Exception(Marshal.GetLastWin32Error());
            }
        }
    }
}
