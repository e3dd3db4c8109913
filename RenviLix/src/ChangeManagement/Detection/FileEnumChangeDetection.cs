/*
 * Detects whether a file entry was added, removed or changed by comparing a snapshot taken at
 * construction with a later DataSetFiles row, and reports only files in the Script category. A
 * null on either side marks the add or remove case. Scripts ending in .vbs also raise a
 * ScriptFiles change notification. The change log is flushed with WriteChangeLog at the end of
 * every detection.
 */
using System;
using RenviLix.ChangeManagement.Logging;
using LanvaNex;
using LanvaNex.Datamanager;
using RenviLix.Transport.FilesLocations;

namespace RenviLix.ChangeManagement.Detection
{
    
    public class FileEnumChangeDetection
    {
        private TFile origConfig;
        private FileChangeLog changeLog;

        public FileEnumChangeDetection () : this (new FileChangeLog(), null){
        }

        public FileEnumChangeDetection(FileChangeLog changeLog) : this (changeLog, null){
        }

        /// <summary>
        /// A null row means the file did not exist yet, so a later non-null row is treated as an
        /// addition.
        /// </summary>
        public FileEnumChangeDetection(DataSetFiles.FilesRow row) 
        {
            this.changeLog = new FileChangeLog();
            
            if (row != null) 
            {
                this.origConfig = getConfig(row);
            } 
            else 
            {
                this.origConfig = null;
            }
        }

        public FileEnumChangeDetection(FileChangeLog changeLog, DataSetFiles.FilesRow row) 
        {
            this.changeLog = changeLog;
            
            if (row != null) 
            {
                this.origConfig = getConfig(row);
            } 
            else 
            {
                this.origConfig = null;
            }
        }

        public void DetectChanges(DataSetFiles.FilesRow row)
        {
            // When both the snapshot and the row are null, no branch matches and only
            // WriteChangeLog runs.
            if ((origConfig == null) && (row != null))
            {
                if (Categroy(row) == PreDefinedFileCategory.Script)
                {
                    // ToLower makes the extension check case-insensitive, so NAME.VBS also
                    // triggers the notification. Other script files are logged without it.
                    if (row.Name.ToLower().EndsWith(".vbs")) 
                    {
                        ChangeManager.NotifyChanged(SubscriptionType.ScriptFiles, -1, false, false);    
                    }
                    
                     
                    this.changeLog.LogScriptAdded(getConfig(row));
                }


            }
            else if ((origConfig != null) && (row == null))
            {
                if (Categroy(origConfig) == PreDefinedFileCategory.Script)
                {
                    if (origConfig.Name.ToLower().EndsWith(".vbs")) 
                    {
                        ChangeManager.NotifyChanged(SubscriptionType.ScriptFiles, -1, false, false);    
                    }
                    this.changeLog.LogScriptFileRemoved(origConfig);
                }
            }
            else if ((origConfig != null) && (row != null))
            {
                if (Categroy(row) == PreDefinedFileCategory.Script)
                {
                    if (row.Name.ToLower().EndsWith(".vbs")) 
                    {
                        ChangeManager.NotifyChanged(SubscriptionType.ScriptFiles, -1, false, false);    
                    }
                    // The changed case logs the earlier snapshot, not the values from the new row.
                    this.changeLog.LogScriptFileChanged(origConfig);
                }
            }
            
            this.changeLog.WriteChangeLog();
        }


        internal static PreDefinedFileCategory Categroy(DataSetFiles.FilesRow row)
        {
            // Category strings are matched against enum member names with case-sensitive Equals.
            // For example, a Category of "Script" yields PreDefinedFileCategory.Script, while
            // "script" or any unknown string falls back to Undefinded.
            foreach (PreDefinedFileCategory cat in Enum.GetValues(typeof(PreDefinedFileCategory)))
            {
                if (cat.ToString().Equals(row.Category)) 
                {
                    return cat;
                }   
            }
            return PreDefinedFileCategory.Undefinded;
        }

        internal static PreDefinedFileCategory Categroy(TFile file)
        {
            foreach (PreDefinedFileCategory cat in Enum.GetValues(typeof(PreDefinedFileCategory)))
            {
                if (cat.ToString().Equals(file.Category)) 
                {
                    return cat;
                }   
            }
            return PreDefinedFileCategory.Undefinded;
        }


        /// <summary>
        /// Builds a fresh TFile from the row's values; it is used both for the baseline snapshot
        /// and for the added-file log entry.
        /// </summary>
        internal static TFile getConfig(DataSetFiles.FilesRow row)
        {
            var ret = new TFile();

            applyFileConfig (ret, row);
            
            return ret;
        }

        private static void applyFileConfig(TFile config, DataSetFiles.FilesRow row)
        {
            Helper.ApplyPropertyValues(config, row);
        }
    }
}
