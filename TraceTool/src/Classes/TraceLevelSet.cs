/*
 * Keeps the trace levels of every application listed in TraceApplication.xml beside the
 * executable, each backed either by registry settings or by a file. The applications found at
 * construction live in one dictionary keyed by name, which every other operation walks. Module
 * levels move between that dictionary and a namespaced XML file, or between the dictionary and
 * each application's own system settings. Two sets are compared application by application through
 * per-application difference objects. Trace and memory dump directories are read as one value that
 * must agree across applications, and are written to all applications at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using TraceTool.Properties;

using System.Windows.Forms;

namespace TraceTool.Classes
{
    /// <summary>
    /// Applications are addressed by name, so two sets built from the same startup file can be
    /// matched entry by entry in GetDifference and Equals.
    /// </summary>
    class TraceLevelSet
    {
        /// <summary>
        /// Every element that SaveXML writes and every XPath step that LoadXML selects uses this
        /// namespace, which keeps saved files loadable.
        /// </summary>
        private static string XmlNsTraceLevel = "http://www.oblero.de/TraceTool/TraceLevels";
        /// <summary>
        /// Only children of TraceApplication.xml in this namespace are taken as application
        /// entries.
        /// </summary>
        private static string XmlNSTraceApplication = "http://www.oblero.de/TraceTool/TraceApplications";

        private String oemName;
        /// <summary>
        /// Counted once at construction for each added application whose IsInstalled is true; the
        /// value is not recomputed afterwards.
        /// </summary>
        private int installedApplications = 0;
        private String name = "";
        /// <summary>
        /// Add throws ArgumentException when a name is added a second time.
        /// </summary>
        private Dictionary<String, TraceApplication> traceApplications = new Dictionary<String, TraceApplication>();

        /// <summary>
        /// XmlDocument.Load throws if TraceApplication.xml is missing from Application.StartupPath
        /// or is not well-formed XML.
        /// </summary>
        public TraceLevelSet(String oemName)
        {
            this.oemName = oemName;

            XmlDocument doc = new XmlDocument();

            doc.Load(Path.Combine(Application.StartupPath, "TraceApplication.xml"));

            foreach (XmlNode node in doc.DocumentElement.ChildNodes)
            {
                // Skips nodes that are not TraceApplication elements in the applications
                // namespace, and entries without a Name, since the name is the dictionary key.
                if ((node.Name != "TraceApplication") ||
                    (node.NamespaceURI != XmlNSTraceApplication) ||
                    (node.Attributes["Name"] == null))
                    continue;

                String name = node.Attributes["Name"].Value;

                // A Registry attribute gives a registry-backed application, which also receives
                // the OEM name.
                if (node.Attributes["Registry"] != null)
                {
                    TraceApplicationReg application = new TraceApplicationReg(name, node.Attributes["Registry"].Value, oemName);

                    this.traceApplications.Add(name, application);

                    if (application.IsInstalled)
                        this.installedApplications++;
                }

                // A File attribute gives a file-backed application under the same name.
                if (node.Attributes["File"] != null)
                {
                    TraceApplicationFile application = new TraceApplicationFile(name, node.Attributes["File"].Value);

                    this.traceApplications.Add(name, application);

                    if (application.IsInstalled)
                        this.installedApplications++;
                }
            }
        }

        /// <summary>
        /// Used by GetDifference to build an empty set without reading the startup file.
        /// </summary>
        private TraceLevelSet() { }

        public String Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public int InstalledApplicationCount
        {
            get { return this.installedApplications; }
        }

        /// <summary>
        /// Levels are applied only to applications already in the dictionary; modules listed under
        /// names that are unknown here are never selected.
        /// </summary>
        public void LoadXML(String fileName)
        {
            XmlDocument doc = new XmlDocument();

            doc.Load(fileName);

            XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);

            nsmgr.AddNamespace("nsTT", XmlNsTraceLevel);

            String nsTT_TraceLevels = String.Format("/{0}:TraceLevels", "nsTT");

            // The absolute path matches only when the document element is TraceLevels in the
            // levels namespace; otherwise the method returns with nothing changed.
            XmlNode traceLevelsNode = doc.DocumentElement.SelectSingleNode(nsTT_TraceLevels, nsmgr);

            if (traceLevelsNode == null)
                return;

            if (traceLevelsNode.Attributes["Name"] != null)
                this.name = traceLevelsNode.Attributes["Name"].Value;

            foreach (TraceApplication traceApplication in this.traceApplications.Values)
            {
                // For an application named App this becomes
                // /nsTT:TraceLevels/nsTT:TraceApplication[@Name='App']/nsTT:Module, with the
                // prefix bound to the levels namespace by nsmgr.
                nsTT_TraceLevels = String.Format("/{0}:TraceLevels/{0}:TraceApplication[@Name='{1}']/{0}:Module", "nsTT", traceApplication.Name);

                XmlNodeList moduleNodes = doc.DocumentElement.SelectNodes(nsTT_TraceLevels, nsmgr);

                foreach (XmlNode moduleNode in moduleNodes)
                {
                    if ((moduleNode.Attributes["Name"] == null) ||
                        (moduleNode.Attributes["Level"] == null))
                        continue;

                    // Convert.ToUInt32 throws on a Level such as "abc" or "-1", and the empty
                    // catch skips just that module, as it does any exception from
                    // SetModuleTraceLevel.
                    try
                    {
                        String moduleName = moduleNode.Attributes["Name"].Value;
                        UInt32 moduleLevel = Convert.ToUInt32(moduleNode.Attributes["Level"].Value);
                        traceApplication.SetModuleTraceLevel(moduleName, moduleLevel);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Writes a document in the same layout that LoadXML reads: a namespaced TraceLevels root
        /// with Name and Version 1.0, one TraceApplication per application, and its modules below
        /// it. An existing file is overwritten by doc.Save.
        /// </summary>
        public void SaveXML(String fileName)
        {
            XmlDocument doc = new XmlDocument();

            XmlNode traceLevelsNode = doc.CreateNode(XmlNodeType.Element, "TraceLevels", XmlNsTraceLevel);

            AppendAttribute(traceLevelsNode, "Name", this.name);
            AppendAttribute(traceLevelsNode, "Version", "1.0");

            doc.AppendChild(traceLevelsNode);

            XmlDeclaration declaration = doc.CreateXmlDeclaration("1.0", "UTF-8", null);
            // The declaration is inserted before the root, so it is the first node written.
            doc.InsertBefore(declaration, traceLevelsNode);

            foreach (TraceApplication traceApplication in this.traceApplications.Values)
            {
                // Applications without modules are left out, so the file holds no empty
                // TraceApplication elements.
                if (traceApplication.ModuleCount == 0)
                    continue;

                XmlNode traceApplicationNode = AppendNode(traceLevelsNode, "TraceApplication");
                AppendAttribute(traceApplicationNode, "Name", traceApplication.Name);

                // Each application enumerates as pairs of module name and level, and each pair
                // becomes one Module element.
                foreach (KeyValuePair<String, UInt32> moduleData in traceApplication)
                {
                    XmlNode moduleNode = AppendNode(traceApplicationNode, "Module");
                    AppendAttribute(moduleNode, "Name", moduleData.Key);
                    AppendAttribute(moduleNode, "Level", moduleData.Value.ToString());
                }
            }

            doc.Save(fileName);
        }

        /// <summary>
        /// Each application reads its own system settings; this set holds no copy beyond the
        /// application objects.
        /// </summary>
        public void Load()
        {
            foreach (TraceApplication traceApplication in this.traceApplications.Values)
                traceApplication.LoadSystemSettings();
        }

        public void Save()
        {
            // Save and SaveReset differ only in the flag passed to SaveSystemSettings.
            foreach (TraceApplication traceApplication in this.traceApplications.Values)
                traceApplication.SaveSystemSettings(false);
        }

        public void SaveReset()
        {
            foreach (TraceApplication traceApplication in this.traceApplications.Values)
                traceApplication.SaveSystemSettings(true);
        }

        /// <summary>
        /// Both sets must hold the same application names; a name missing from traceLevel makes the
        /// dictionary indexer throw KeyNotFoundException. The result keeps the OEM name, but its
        /// Name stays empty and its installed count stays 0.
        /// </summary>
        public TraceLevelSet GetDifference(TraceLevelSet traceLevel)
        {
            TraceLevelSet diffTraceLevel = new TraceLevelSet();
            diffTraceLevel.oemName = this.oemName;

            foreach (TraceApplication traceApplication in this.traceApplications.Values)
            {
                TraceApplication otherTraceApplication = traceLevel.traceApplications[traceApplication.Name];

                if (otherTraceApplication == null)
                    throw new InvalidDataException();

                // Each difference is computed on the other set's application with this set's
                // application as the argument, using the UseThisLevel option, and is stored under
                // the same name.
                TraceApplication diffTraceApplication = otherTraceApplication.GetDifferences(traceApplication, TraceApplication.Differences.UseThisLevel);
                diffTraceLevel.traceApplications.Add(traceApplication.Name, diffTraceApplication);
            }

            return diffTraceLevel;
        }

        /// <summary>
        /// Stops at the first application whose difference holds any module and returns false;
        /// applications that exist only in traceLevel are never visited. This overload takes a
        /// TraceLevelSet and does not override object.Equals.
        /// </summary>
        public Boolean Equals(TraceLevelSet traceLevel)
        {
            foreach (TraceApplication traceApplication in this.traceApplications.Values)
            {
                TraceApplication otherTraceApplication = traceLevel.traceApplications[traceApplication.Name];

                if (otherTraceApplication == null)
                    throw new InvalidDataException();

                TraceApplication diff = otherTraceApplication.GetDifferences(traceApplication, TraceApplication.Differences.UseThisLevel);

                if (diff.ModuleCount != 0)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Applications with an empty name or path are skipped, and the first remaining path
        /// becomes the reference. For example, with paths "", "D:\T" and "E:\T", the second is the
        /// reference; if CompareDirectory reports a different directory for the third, an
        /// ApplicationException names both applications and paths. Returns "" when no application
        /// has a path.
        /// </summary>
        public String TraceFilePath
        {
            get
            {
                String firstAppName = "";
                String firstPath = "";

                foreach (TraceApplication traceApplication in this.traceApplications.Values)
                {
                    String appName = traceApplication.Name;
                    String path = traceApplication.TraceFilePath;

                    if (String.IsNullOrEmpty(appName) || String.IsNullOrEmpty(path))
                        continue;

                    if (String.IsNullOrEmpty(firstPath))
                    {
                        firstAppName = appName;
                        firstPath = path;
                        continue;
                    }

                    if (!IpPbxConfiguration.CompareDirectory(firstPath, path))
                        throw new ApplicationException(String.Format(Resources.StringErrorDirNotUnique, firstAppName, firstPath, appName, path));
                }

                return firstPath;
            }
            // The same value is assigned to every application, so a later get returns it unless an
            // application changes or rejects it.
            set
            {
                foreach (TraceApplication traceApplication in this.traceApplications.Values)
                    traceApplication.TraceFilePath = value;
            }
        }

        /// <summary>
        /// Same agreement rule as TraceFilePath, applied to each application's memory dump
        /// directory.
        /// </summary>
        public virtual String MemoryDumpFilePath
        {
            get
            {
                String firstAppName = "";
                String firstPath = "";

                foreach (TraceApplication traceApplication in this.traceApplications.Values)
                {
                    String appName = traceApplication.Name;
                    String path = traceApplication.MemoryDumpFilePath;

                    if (String.IsNullOrEmpty(appName) || String.IsNullOrEmpty(path))
                        continue;

                    if (String.IsNullOrEmpty(firstPath))
                    {
                        firstAppName = appName;
                        firstPath = path;
                        continue;
                    }

                    if (!IpPbxConfiguration.CompareDirectory(firstPath, path))
                        throw new ApplicationException(String.Format(Resources.StringErrorDirNotUnique, firstAppName, firstPath, appName, path));
                }

                return firstPath;
            }
            set
            {
                foreach (TraceApplication traceApplication in this.traceApplications.Values)
                    traceApplication.MemoryDumpFilePath = value;
            }
        }

        /// <summary>
        /// The new element gets the levels namespace, so the prefixed XPath steps in LoadXML match
        /// it.
        /// </summary>
        private XmlNode AppendNode(XmlNode node, String name)
        {
            XmlNode newNode = node.OwnerDocument.CreateNode(XmlNodeType.Element, name, XmlNsTraceLevel);
            node.AppendChild(newNode);
            return newNode;
        }

        private XmlAttribute AppendAttribute(XmlNode node, String name, String value)
        {
            XmlAttribute attribute = node.OwnerDocument.CreateNode(XmlNodeType.Attribute, name, null) as XmlAttribute;
            attribute.Value = value;
            node.Attributes.Append(attribute);
            return attribute;
        }
    }
}
