/*
 * Holds one application's per-module trace levels as a name-to-level map, with the name, location
 * and installed flag that derived classes fill in. Derived classes override loading, saving, the
 * difference builder and the two path properties; the base versions throw NotSupportedException,
 * or return null and ignore writes. Levels are read and written through SetModuleTraceLevel and
 * GetModuleTraceLevel. The protected GetDifferences fills an instance supplied by the caller with
 * the modules on which two applications disagree. Enumeration yields the pairs of the module map.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;

namespace TraceTool.Classes
{
    public class TraceApplication : IEnumerable<KeyValuePair<string, uint>>
    {
        /// <summary>
        /// Chooses the level to keep when both applications list a module with different levels;
        /// any value outside these four leaves the result at 0.
        /// </summary>
        public enum Differences
        {
            /// <summary>
            /// Nehme immer den höheren Level
            /// </summary>
            HigherLevel = 0,
            /// <summary>
            /// Nehme immer den niedrigeren Level
            /// </summary>
            LowerLevel = 1,
            /// <summary>
            /// Nehme immer den selben Level
            /// </summary>
            UseThisLevel = 2,
            /// <summary>
            /// Nehme immer der Level des Argumentes
            /// </summary>
            UseArgumentLevel = 3
        }

        /// <summary>
        /// Names for the level numbers; ToString prints names only below Unlabeled, so 11 and
        /// higher are shown as numbers.
        /// </summary>
        public enum Level : byte
        {
            Off         = 0  ,
            Fatal       = 1,
            Error       = 2,
            Warn        = 3,
            Info        = 4,
            Info2       = 5,
            Info3       = 6,
            Debug1      = 7,
            Debug2      = 8,
            Debug3      = 9,
            Debug4      = 10,
            Unlabeled   = 11
        };

        /// <summary>
        /// Maps module name to level; keys use the dictionary's default comparer, so names
        /// differing only in case are separate modules.
        /// </summary>
        protected Dictionary<string, uint> modules = new Dictionary<string, uint>();
        protected string name;
        protected string path;
        protected bool isInstalled = false;

        public string Name
        {
            get { return name; }
        }

        public string FullPath
        {
            get { return path; }
        }

        public bool IsInstalled
        {
            get { return isInstalled; }
        }

        /// <summary>
        /// Adds the module or overwrites its level, so a repeated name keeps only the last value.
        /// </summary>
        public void SetModuleTraceLevel(string moduleName, uint traceLevel)
        {
            if (modules.ContainsKey(moduleName))
            {
                modules[moduleName] = traceLevel;
            }
            else
            {
                modules.Add(moduleName, traceLevel);
            }
        }

        /// <summary>
        /// Returns null rather than throwing when the module is unknown, which GetDifferences uses
        /// to detect modules present on one side only.
        /// </summary>
        public uint? GetModuleTraceLevel(string moduleName)
        {
            if (!modules.ContainsKey(moduleName))
                return null;
            return modules[moduleName];
        }

        public int ModuleCount
        {
            get { return modules.Count; }
        }

        public virtual void LoadSystemSettings()
        {
            throw new NotSupportedException();
        }

        public virtual void SaveSystemSettings(bool deleteBeforeSave)
        {
            throw new NotSupportedException();
        }

        public virtual TraceApplication GetDifferences(TraceApplication TraceApplication, Differences diffMode)
        {
            throw new NotSupportedException();
        }

        public virtual string TraceFilePath
        {
           get { return null; }
           set {}
        }

        public virtual string MemoryDumpFilePath
        {
            get { return null; }
            set {}
        }

        /// <summary>
        /// Both arguments must describe the same application, otherwise ArgumentException is
        /// thrown. Modules held by only one side are copied with their level, and modules with
        /// equal levels are left out. Example: this {A=3, B=5} and argument {B=7, C=2} give A=3 and
        /// C=2, then B=7 with HigherLevel or B=5 with LowerLevel or UseThisLevel.
        /// </summary>
        protected void GetDifferences(TraceApplication TraceApplicationDiff, TraceApplication TraceApplication, Differences diffMode)
        {
            // string.Compare is case-sensitive, so names differing only in case count as different
            // applications.
            if (string.Compare(TraceApplication.Name, Name) != 0 ||
                string.Compare(TraceApplication.FullPath, FullPath) != 0)
            {
                throw new ArgumentException();
            }

            foreach (KeyValuePair<string, uint> item in modules)
            {
                uint? moduleOtherLevel = TraceApplication.GetModuleTraceLevel(item.Key);
                if (!moduleOtherLevel.HasValue)
                    TraceApplicationDiff.SetModuleTraceLevel(item.Key, item.Value);
            }

            foreach (KeyValuePair<string, uint> item in TraceApplication.modules)
            {
                uint? moduleLevel = GetModuleTraceLevel(item.Key);
                if (!moduleLevel.HasValue)
                    TraceApplicationDiff.SetModuleTraceLevel(item.Key, item.Value);                
            }

            // Only modules present on both sides reach this pass; identical levels produce no
            // entry.
            foreach (KeyValuePair<string, uint> item in modules)
            {
                uint? moduleOtherLevel = TraceApplication.GetModuleTraceLevel(item.Key);
                if (moduleOtherLevel.HasValue)
                {
                    uint thisLevel = item.Value;
                    uint otherLevel = moduleOtherLevel.Value;

                    if (thisLevel != otherLevel)
                    {
                        uint diffLevel = 0;

                        switch (diffMode)
                        {
                            case Differences.HigherLevel:
                                diffLevel = Math.Max(thisLevel, otherLevel);
                                break;
                            case Differences.LowerLevel:
                                diffLevel = Math.Min(thisLevel, otherLevel);
                                break;
                            case Differences.UseThisLevel:
                                diffLevel = thisLevel;
                                break;
                            case Differences.UseArgumentLevel:
                                diffLevel = otherLevel;
                                break;
                        }
                        TraceApplicationDiff.SetModuleTraceLevel(item.Key, diffLevel);
                    }              
                }
            }          
        }

        IEnumerator<KeyValuePair<string, uint>> IEnumerable<KeyValuePair<string, uint>>.GetEnumerator()
        {
            foreach (KeyValuePair<string, uint> item in modules)
            {
                yield return item;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return modules.GetEnumerator();
        }

        /// <summary>
        /// Builds text such as "App: Mod=Warn Other=11" from the levels 3 and 11.
        /// </summary>
        public override string ToString()
        {
            StringBuilder level = new StringBuilder(name + ":");
            foreach (KeyValuePair<string, uint> item in modules)
            {
                level.Append(' ').Append(item.Key).Append('=');
                level.Append(item.Value < (uint)Level.Unlabeled ? ((Level)item.Value).ToString() : item.Value.ToString());
            }

            return level.ToString();
        }
    }
}
