/*
 * Keeps the provider and number profile files in the application folder in step with the profile
 * data store. Four file watchers, one for each system or custom provider or number profile file,
 * react to writes and creations by re-importing all four files through the data adapter. A file
 * that is missing makes the adapter delete that file's data for its origin. OnProfileChanged fires
 * after each such deletion and after each import the adapter reports as accepted. Any import
 * failure is logged and arms a one-shot, one-minute timer that retries the full import.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Timers;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using LanvaNex.Config;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;

namespace LanvaNex.File
{

    #region ProviderProfileManager
    public class ProviderProfileManager : Component
    {
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.DMManager, typeof(ProviderProfileManager));

        /// <summary>
        /// One-shot retry timer; its Enabled flag also marks that a retry is already pending.
        /// </summary>
        protected System.Timers.Timer retryTimer;
        private System.IO.FileSystemEventHandler eventHandler;
        private ProfileDataAdapter da;

        #region Delegate & Events

        /// <summary>
        /// Raised on whichever thread ran the import: a watcher or timer thread, or the caller of
        /// ImportFiles.
        /// </summary>
        public event OnProfileChanged OnProfileChanged;
        #endregion

        #region Fields
        private System.IO.FileSystemWatcher fileSystemWatcherSystem;
        private System.IO.FileSystemWatcher fileSystemWatcherCustom;
        private System.IO.FileSystemWatcher fileSystemWatcherSystemNumber;
        private System.IO.FileSystemWatcher fileSystemWatcherCustomNumber;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Private Methods

        /// <summary>
        /// Erzeugt eine neue Instanz von <see cref="ProviderProfileManager"/>.
        /// </summary>        
        public ProviderProfileManager()
        {
            // Diese am Anfang vom Konstruktor einfügen
            InitializeComponent();
            // init must run after InitializeComponent because it sets up the watchers created
            // there.
            init();
        }

        /// <summary>
        /// Erzeugt eine neue Instanz von <see cref="ProviderProfileManager"/> den Container hinzu.
        /// </summary>        
        public ProviderProfileManager(System.ComponentModel.IContainer container)
        {
            ///
            /// Erforderlich für die Unterstützung des Windows.Forms-Klassenkompositions-Designers
            ///
            container.Add(this);
            // Diese am Anfang vom Konstruktor einfügen
            InitializeComponent();
            init();
        }

        private void init()          
{
            // 1 × 1000 × 60 = 60000 ms, one minute; with AutoReset false each arming fires only
            // once.
            retryTimer = new System.Timers.Timer(1*1000*60);
            retryTimer.Enabled = false;
            retryTimer.AutoReset = false;
            eventHandler = new System.IO.FileSystemEventHandler(ProfileFileChanged);
            da = new ProfileDataAdapter();

            // All four watchers look at the same folder, each filtered to one exact file name.
            fileSystemWatcherSystem.Filter = DBConfig.SystemProviderProfileFilename;
            fileSystemWatcherSystem.Path = DBConfig.ApplicationPath;
            // Changed and Created share one handler, so any event on any watcher, even several for
            // one save, imports all four files.
            fileSystemWatcherSystem.Changed += eventHandler;
            fileSystemWatcherSystem.Created += eventHandler;

            fileSystemWatcherCustom.Filter = DBConfig.CustomProviderProfileFilename;
            fileSystemWatcherCustom.Path = DBConfig.ApplicationPath;
            fileSystemWatcherCustom.Changed += eventHandler;
            fileSystemWatcherCustom.Created += eventHandler;

            fileSystemWatcherCustomNumber.Filter = DBConfig.CustomNumberProfileFilename;
            fileSystemWatcherCustomNumber.Path = DBConfig.ApplicationPath;
            fileSystemWatcherCustomNumber.Changed += eventHandler;
            fileSystemWatcherCustomNumber.Created += eventHandler;

            fileSystemWatcherSystemNumber.Filter = DBConfig.SystemNumberProfileFilename;
            fileSystemWatcherSystemNumber.Path = DBConfig.ApplicationPath;
            fileSystemWatcherSystemNumber.Changed += eventHandler;
            fileSystemWatcherSystemNumber.Created += eventHandler;
            retryTimer.Elapsed += retryTimer_Elapsed;

            // Called once per instance; no import happens in the constructor, so data is imported
            // only on a file event, a retry or a direct ImportFiles call.
            da.SetMissingOrigin();
        }

        /// <summary>
        /// The pending flag is cleared before importing, so a failure during this retry can arm the
        /// timer again.
        /// </summary>
        void retryTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ClassTrace.TraceInfo( "Starting retry" );
            retryTimer.Enabled = false;
            retryTimer.Stop();
            ImportFiles();
        }

        private void ProfileFileChanged(object sender, System.IO.FileSystemEventArgs e)
        {
            ImportFiles();
        }

        /// <summary>
        /// Custom files go before system files, and within each origin the provider file goes
        /// before the number file. Each import catches its own errors, so one failure does not stop
        /// the others.
        /// </summary>
        public void ImportFiles()
        {
            ImportProviderProfileFile(ProfileOrigin.CUSTOM, DBConfig.CustomProviderProfileFilename);
            ImportNumberProfileFile(ProfileOrigin.CUSTOM, DBConfig.CustomNumberProfileFilename);
            ImportProviderProfileFile(ProfileOrigin.SYSTEM, DBConfig.SystemProviderProfileFilename);
            ImportNumberProfileFile(ProfileOrigin.SYSTEM, DBConfig.SystemNumberProfileFilename);
        }

        /// <summary>
        /// Joins with exactly one backslash, e.g. "C:\App\" and "C:\App" with "p.xml" both give
        /// "C:\App\p.xml".
        /// </summary>
        private static string GetLocalFileName(string profileFile)
        {
            if (DBConfig.ApplicationPath.EndsWith("\\"))
                return DBConfig.ApplicationPath + profileFile;
            return DBConfig.ApplicationPath + @"\" + profileFile;
        }

        public static string SystemProviderProfileFullFilename
        {
            get
            {
                return GetLocalFileName(DBConfig.SystemProviderProfileFilename);
            }
        }

        public static string CustomProviderProfileFullFilename
        {
            get
            {
                return GetLocalFileName(DBConfig.CustomProviderProfileFilename);
            }
        }

        private void ImportProviderProfileFile(ProfileOrigin origin, string filename)
        {
            try
            {
                ClassTrace.TraceInfo("Read ProviderProfileFile " + filename);
                ClassTrace.Flush();

                string localFilename = GetLocalFileName(filename);

                // A missing file is passed to DeleteProviderFile for this origin with an empty
                // list; listeners are then notified without condition, and the method returns.
                if (!System.IO.File.Exists(localFilename))
                {
                    ClassTrace.TraceInfo("Provider Profile File does not exist: " + localFilename);
                    da.DeleteProviderFile(ClassTrace, origin, new List<string>());
                    if (OnProfileChanged != null)
                        OnProfileChanged(this, new ProfileChangedEventArgs() { ChangedProfileType = ProfileChangedEventArgs.ProfileType.Provider });
                    return;
                }
                // The file's last write time goes to the adapter together with its names, and
                // listeners are told only when AddProviderFile returns true.
                if (da.AddProviderFile(ClassTrace,origin,filename,localFilename,System.IO.File.GetLastWriteTime(localFilename)))
                {
                    if (OnProfileChanged != null)
                        OnProfileChanged(this, new ProfileChangedEventArgs() { ChangedProfileType = ProfileChangedEventArgs.ProfileType.Provider });
                }
                ClassTrace.TraceInfo("Read ProviderProfileFile done");
            }
            catch (System.Exception E)
            {
                ClassTrace.TraceError("ImportProviderProfileFile", "Import ProviderProfileFile " + filename + " failed: " + E.Message);
                var strErrorMsg = string.Format( "{0}: {1}",filename, E.Message );
                SEventLog.Log(SEventLog.IpPbxService.ProfileManager, System.Diagnostics.EventLogEntryType.Error,
                    EventCategoryConfigDataStore.MessageIDs.PROFILE_IMPORT_FAILED, strErrorMsg);
                // Only a failure while no retry is pending starts the timer; later failures share
                // that one retry, which re-imports all four files.
                if (!retryTimer.Enabled)
                {
                    retryTimer.Enabled = true;
                    retryTimer.Start();
                }
            } 
        }

        private void ImportNumberProfileFile(ProfileOrigin origin, string filename)
        {
            try
            {
                ClassTrace.TraceInfo("Read NumberProfileFile " + filename);
                ClassTrace.Flush();
                string localFilename = GetLocalFileName(filename);
                
                if (!System.IO.File.Exists(localFilename))
                {
                    ClassTrace.TraceInfo("NumberProfileFile does not exist: " + localFilename);
                    da.DeleteNumberFile(ClassTrace, origin);
                    if (OnProfileChanged != null)
                        OnProfileChanged(this, new ProfileChangedEventArgs() { ChangedProfileType = ProfileChangedEventArgs.ProfileType.Number });
                    return;
                }
                // After a number file is accepted, emergency numbers are imported from the number
                // profile before listeners are notified.
                if (da.AddNumberFile(ClassTrace, origin, filename, localFilename, System.IO.File.GetLastWriteTime(localFilename)))
                {
                    da.ImportEmergencyNumbersFromNumberProfile();
                    if (OnProfileChanged != null)
                        OnProfileChanged(this, new ProfileChangedEventArgs() { ChangedProfileType = ProfileChangedEventArgs.ProfileType.Number });
                }
                
                ClassTrace.TraceInfo("Read NumberProfileFile done");
            }
            catch (System.Exception E)
            {
                ClassTrace.TraceError("ImportNumberProfileFile", "Import NumberProfileFile " + filename + " failed: " + E.Message);
                SEventLog.Log(SEventLog.IpPbxService.ProfileManager, System.Diagnostics.EventLogEntryType.Error,
                    EventCategoryConfigDataStore.MessageIDs.PROFILE_IMPORT_FAILED, E.Message);
                if (!retryTimer.Enabled)
                {
                    retryTimer.Enabled = true;
                    retryTimer.Start();
                }
                // The stack trace is written only at verbose trace level.
                ClassTrace.TraceExceptionStackTraceOnVerbose(E);
            }                                    
        }


        #endregion


        #region Dispose

        /// <summary>
        /// Gibt alle verwendeten Ressourcen frei.
        /// </summary>                
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Designer-generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden. 
        /// </summary> 
        private void InitializeComponent()
        {
            this.fileSystemWatcherSystem = new System.IO.FileSystemWatcher();
            this.fileSystemWatcherCustom = new System.IO.FileSystemWatcher();
            this.fileSystemWatcherSystemNumber = new System.IO.FileSystemWatcher();
            this.fileSystemWatcherCustomNumber = new System.IO.FileSystemWatcher();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcherSystem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcherCustom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcherSystemNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcherCustomNumber)).BeginInit();
            // fileSystemWatcherSystem
            this.fileSystemWatcherSystem.EnableRaisingEvents = true;
            this.fileSystemWatcherSystem.NotifyFilter = System.IO.NotifyFilters.LastWrite;
            // fileSystemWatcherCustom
            this.fileSystemWatcherCustom.EnableRaisingEvents = true;
            this.fileSystemWatcherCustom.NotifyFilter = System.IO.NotifyFilters.LastWrite;
            // fileSystemWatcherSystemNumber
            this.fileSystemWatcherSystemNumber.EnableRaisingEvents = true;
            this.fileSystemWatcherSystemNumber.NotifyFilter = System.IO.NotifyFilters.LastWrite;
            // fileSystemWatcherCustomNumber
            this.fileSystemWatcherCustomNumber.EnableRaisingEvents = true;
            this.fileSystemWatcherCustomNumber.NotifyFilter = System.IO.NotifyFilters.LastWrite;
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcherSystem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcherCustom)).EndInit(); 
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcherSystemNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcherCustomNumber)).EndInit();
        }

        #endregion
    }
        #endregion ProviderProfileManager

}
