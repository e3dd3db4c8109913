/*
 * Tracks which trace level sets have been applied and persists that history through
 * TraceToolSettings. Applying a set goes through TraceLevelSet, where a file is read with LoadXML
 * and stored with Save; then an AppliedTraceLevel entry is appended and the whole list is saved.
 * The entry named Default marks the state after ResetToDefault. The constructor checks once per
 * process whether that state still matches the default file, and drops the history if it does not.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.IO;

namespace TraceTool.Classes
{
    class TraceLevel : IEnumerable<KeyValuePair<string, string>>
    {
        private List<AppliedTraceLevel> appliedTraceLevels = new List<AppliedTraceLevel>();
        private TraceToolSettings traceToolSettings = new TraceToolSettings();
        private static string NameDefaultLevel = "Default";
        /// <summary>
        /// Static, so the default check in the constructor runs at most once per process and is
        /// shared by all instances.
        /// </summary>
        private static bool isValidatedDefaultTraceLevel = false;

        public TraceLevel()
        {
            // Replaces the field initializer's list with the history stored in the settings file.
            this.appliedTraceLevels = traceToolSettings.AppliedTraceLevels;

            if (IsDefault)
            {
                if (!TraceLevel.isValidatedDefaultTraceLevel)
                {
                    // registrySet gets the default file and then Load, while defaultSet gets only
                    // the default file; when they are not Equal, the stored Default history no
                    // longer holds.
                    TraceLevelSet registrySet = new TraceLevelSet(TraceTool.Properties.Settings.Default.OemName);
                    TraceLevelSet defaultSet = new TraceLevelSet(TraceTool.Properties.Settings.Default.OemName);
                    registrySet.LoadXML(DefaultTraceLevelFile);
                    registrySet.Load();
                    defaultSet.LoadXML(DefaultTraceLevelFile);

                    if (!defaultSet.Equals(registrySet))
                    {
                        // Die letzte Anwendung hat die Tracelevel geändert ohne dies zu speichern
                        // deshalb die letze Einstellung verwerfen, da die Registry bereits korrigiert wurde
                        this.appliedTraceLevels = new List<AppliedTraceLevel>();
                        traceToolSettings.AppliedTraceLevels = this.appliedTraceLevels;
                        traceToolSettings.Save();
                    }

                    TraceLevel.isValidatedDefaultTraceLevel = true;
                }
            }
        }

        /// <summary>
        /// Leaves exactly one history entry, Default with applied Set, so IsDefault becomes true
        /// and the constructor check counts as done.
        /// </summary>
        public void ResetToDefault()
        {
            TraceLevelSet traceLevelSet = new TraceLevelSet(TraceTool.Properties.Settings.Default.OemName);
            traceLevelSet.LoadXML(DefaultTraceLevelFile);
            traceLevelSet.SaveReset();

            AppliedTraceLevel appliedTraceLevel = new AppliedTraceLevel(NameDefaultLevel, DefaultTraceLevelFile);
            appliedTraceLevel.applied = AppliedTraceLevel.Applied.Set;
            appliedTraceLevels.Clear();
            appliedTraceLevels.Add(appliedTraceLevel);
            SaveAppliedTraceLevel();
            TraceLevel.isValidatedDefaultTraceLevel = true;
        }

        /// <summary>
        /// Appends an entry with applied left at Add and returns the set's name; after a reset the
        /// history then has two entries, so IsDefault turns false.
        /// </summary>
        public string Load(string filename)
        {
            TraceLevelSet traceLevelSet = new TraceLevelSet(TraceTool.Properties.Settings.Default.OemName);
            traceLevelSet.LoadXML(filename);
            traceLevelSet.Save();
            
            AppliedTraceLevel appliedTraceLevel = new AppliedTraceLevel(traceLevelSet.Name, filename);
            appliedTraceLevels.Add(appliedTraceLevel);
            SaveAppliedTraceLevel();

            return traceLevelSet.Name;
        }

        /// <summary>
        /// Fills a named set through Load and writes it with SaveXML; the history is not changed.
        /// </summary>
        public void Save(string filename, string name)
        {
            TraceLevelSet traceLevelSet = new TraceLevelSet(TraceTool.Properties.Settings.Default.OemName);
            traceLevelSet.Name = name;
            traceLevelSet.Load();
            traceLevelSet.SaveXML(filename);
        }

        /// <summary>
        /// Both sets start from the default file; only traceLevelSetActual also gets Load, and the
        /// result of GetDifference is written under the given name.
        /// </summary>
        public void SaveDifferentToDefault(string filename, string name)
        {
            TraceLevelSet traceLevelSetActual = new TraceLevelSet(TraceTool.Properties.Settings.Default.OemName);
            TraceLevelSet traceLevelSetDefault = new TraceLevelSet(TraceTool.Properties.Settings.Default.OemName);
            traceLevelSetActual.LoadXML(DefaultTraceLevelFile);
            traceLevelSetActual.Load();
            traceLevelSetDefault.LoadXML(DefaultTraceLevelFile);
            TraceLevelSet traceLevelSetDiff = traceLevelSetDefault.GetDifference(traceLevelSetActual);
            traceLevelSetDiff.Name = name;
            traceLevelSetDiff.SaveXML(filename);
        }

        public string DefaultTraceLevelFile
        {
            get
            {
                return Path.Combine(Application.StartupPath, "TraceLevelDefault.xml");
            }
        }

        /// <summary>
        /// True only for a history of exactly one entry named Default: [Default] is true, while
        /// [Default, X] and an empty history are false.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                if (appliedTraceLevels.Count != 1)
                    return false;
                return appliedTraceLevels[0].name == NameDefaultLevel;
            }
        }

        /// <summary>
        /// Yields name and file pairs and hides Default entries, so after ResetToDefault nothing is
        /// listed; the non-generic enumerator instead yields the AppliedTraceLevel objects, Default
        /// included.
        /// </summary>
        IEnumerator<KeyValuePair<string, string>> IEnumerable<KeyValuePair<string, string>>.GetEnumerator()
        {
            foreach (AppliedTraceLevel appliedTraceLevel in this.appliedTraceLevels)
            {
                // Default wird erst einmal nicht angezeigt
                if (appliedTraceLevel.name == NameDefaultLevel)
                    continue;
                yield return new KeyValuePair<string, string>(appliedTraceLevel.name, appliedTraceLevel.file);
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.appliedTraceLevels.GetEnumerator();
        }


        /// <summary>
        /// Replaces the whole TraceLevels element in the settings document and writes the file.
        /// </summary>
        private void SaveAppliedTraceLevel()
        {
            traceToolSettings.AppliedTraceLevels = this.appliedTraceLevels;
            traceToolSettings.Save();
        }
    }
}
