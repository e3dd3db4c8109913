/*
 * Start runs Monitor on a background thread, and Monitor chooses the Windows notification loop or
 * the polling loop by platform. Both loops wait on stopEvent, which Stop sets, so Stop ends either
 * loop. ChangedEventHandler and ErrorEventHandler run on that monitor thread, not on the caller's
 * thread. A handler may call Stop itself, because Stop does not join the thread it is called from.
 * After Stop, Start may be called again to begin a new watch.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;

namespace OutlookAccessLib
{
    /// <summary>
    /// Watches one registry key and raises ChangedEventHandler when it changes, on a thread of its own. On
    /// Windows the thread waits on RegNotifyChangeKeyValue with the given filter; where the registry has no
    /// change notification (Mono), it compares the key's values and subkey names every PollInterval. A failure
    /// raises ErrorEventHandler and ends the watch; a handler that sets Stop ends it too.
    /// </summary>
    public class RegistryChangeMonitor : IDisposable
    {
        public event RegistryChangeEventHandler ChangedEventHandler;
        public event RegistryChangeEventHandler ErrorEventHandler;

        public RegistryHive Hive { get; }
        public string KeyPath { get; }
        public RegNotifyChange Filter { get; }
        public TimeSpan PollInterval { get; set; } = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Manual-reset, so once Stop sets it, it stays set for every later wait until Start resets
        /// it.
        /// </summary>
        private readonly ManualResetEvent stopEvent = new ManualResetEvent(false);
        private Thread thread;

        public RegistryChangeMonitor(RegistryHive hive, string keyPath, RegNotifyChange filter)
        {
            Hive = hive;
            KeyPath = keyPath ?? throw new ArgumentNullException(nameof(keyPath));
            Filter = filter;
        }

        public bool IsMonitoring => thread != null && thread.IsAlive;

        public void Start()
        {
            if (IsMonitoring) return;
            // A previous Stop left the event set; without this reset the new thread would end at
            // its first wait.
            stopEvent.Reset();
            thread = new Thread(Monitor) { IsBackground = true, Name = "RegistryChangeMonitor" };
            thread.Start();
        }

        public void Stop()
        {
            stopEvent.Set();
            Thread running = thread;
            // A handler calling Stop runs on the monitor thread, and joining it there would block,
            // so that join is skipped. Otherwise Stop waits at most 5 seconds, then drops the
            // reference either way.
            if (running != null && running != Thread.CurrentThread) running.Join(5000);
            thread = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Monitor()
        {
            try
            {
                if (Environment.OSVersion.Platform == PlatformID.Win32NT) MonitorByNotification();
                else MonitorByPolling();
            }
            catch (Exception e)
            {
                // RaiseChanged is called inside this try, so an exception from a
                // ChangedEventHandler subscriber also lands here and ends the watch.
                ErrorEventHandler?.Invoke(this, new RegistryChangeEventArgs(this) { Exception = e });
            }
        }

        /// <summary>Raises the change; true when a handler asked to stop.</summary>
        private bool RaiseChanged()
        {
            var args = new RegistryChangeEventArgs(this);
            ChangedEventHandler?.Invoke(this, args);
            return args.Stop;
        }

        private void MonitorByPolling()
        {
            string last = Snapshot();
            // WaitOne returns true once stopEvent is set, which ends the loop. It returns false
            // when PollInterval runs out, and then a new snapshot is taken.
            while (!stopEvent.WaitOne(PollInterval))
            {
                string current = Snapshot();
                if (current == last) continue;
                last = current;
                if (RaiseChanged()) return;
            }
        }

        /// <summary>The key's state as far as the filter watches it: names, and values for LAST_SET.</summary>
        private string Snapshot()
        {
            using (RegistryKey hive = RegistryKey.OpenBaseKey(Hive, RegistryView.Default))
            using (RegistryKey key = hive.OpenSubKey(KeyPath))
            {
                // A missing key gives null, so its appearing or vanishing differs from any string
                // and counts as a change.
                if (key == null) return null;
                var parts = new List<string>();
                foreach (string name in key.GetValueNames())
                {
                    // Without LAST_SET only value names count, so editing a value's data leaves
                    // the snapshot unchanged.
                    object value = (Filter & RegNotifyChange.LAST_SET) != 0 ? key.GetValue(name) : null;
                    parts.Add(name + "=" + (value is string[] multi ? string.Join("\n", multi) :
                        value is byte[] bytes ? BitConverter.ToString(bytes) : Convert.ToString(value)));
                }
                // Marks where value entries end and subkey names begin, so moving a name between
                // the two lists changes the snapshot.
                parts.Add("|");
                parts.AddRange(key.GetSubKeyNames());
                return string.Join("\0", parts);
            }
        }

        private void MonitorByNotification()
        {
            using (RegistryKey hive = RegistryKey.OpenBaseKey(Hive, RegistryView.Default))
            using (RegistryKey key = hive.OpenSubKey(KeyPath, RegistryKeyPermissionCheck.ReadSubTree,
                       System.Security.AccessControl.RegistryRights.Notify | System.Security.AccessControl.RegistryRights.ReadKey))
            using (var changed = new AutoResetEvent(false))
            {
                if (key == null) throw new InvalidOperationException("Registry key not found: " + Hive + "\\" + KeyPath);
                var handles = new WaitHandle[] { changed, stopEvent };
                while (true)
                {
                    // The registration fires once, so it is made again on every turn before
                    // waiting. Asynchronous mode signals changed instead of blocking here, and the
                    // subtree is watched too.
                    int result = RegNotifyChangeKeyValue(key.Handle, true, Filter, changed.SafeWaitHandle, true);
                    if (result != 0) throw new System.ComponentModel.Win32Exception(result);
                    // Index 1 is stopEvent, so a stop request returns before any change is raised.
                    if (WaitHandle.WaitAny(handles) != 0) return;
                    if (RaiseChanged()) return;
                }
            }
        }

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegNotifyChangeKeyValue(SafeRegistryHandle hKey, bool watchSubtree,
            RegNotifyChange notifyFilter, SafeWaitHandle hEvent, bool asynchronous);
    }
}
