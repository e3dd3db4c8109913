/*
 * Keeps module trace levels in an application's XML configuration file, located by joining
 * IpPbxConfiguration.GetInstallationPathIpPbx() with a given file name. Each load or save reads
 * the file fresh. Levels come from the switches/add entries under system.diagnostics, and the
 * trace directory is the text after the last comma of the first trace listener's initializeData.
 * Writes go through SaveXml, which retries on IOException. A missing file makes loading and saving
 * do nothing and TraceFilePath read as empty; MemoryDumpFilePath is not overridden and stays null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Threading;

namespace TraceTool.Classes
{
    public class TraceApplicationFile : TraceApplication
    {
        public TraceApplicationFile(string name, string filename)
            : base()
        {
            string installationPath = IpPbxConfiguration.GetInstallationPathIpPbx();

            this.name = name;
            this.path = Path.Combine(installationPath, filename);
            this.isInstalled = File.Exists(this.path);
        }

        /// <summary>
        /// Used only by GetDifferences, which sets name and path itself; isInstalled stays false.
        /// </summary>
        private TraceApplicationFile()
            : base()
        {
        }

        /// <summary>
        /// Merges into the current map without clearing it. Entries lacking name or value are
        /// ignored, and a value that Convert.ToUInt32 rejects, such as -1, text or anything above
        /// 4294967295, is skipped by the empty catch.
        /// </summary>
        public override void LoadSystemSettings()
        {
            if (!File.Exists(path) )
                return;

            // XML-Dokument über die Projekt-Daten laden
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(path);

            // Knoten zum anlegen finden
            XmlNodeList nodeSwitches = xmlDoc.DocumentElement.SelectNodes("/configuration/system.diagnostics/switches/add");
            if (nodeSwitches.Count == 0)
                return;

            foreach ( XmlNode node in nodeSwitches )
            {
                if (node.Attributes["name"] != null && node.Attributes["value"] != null)
                {
                    try
                    {
                        uint traceLevel = Convert.ToUInt32(node.Attributes["value"].Value);
                        SetModuleTraceLevel(node.Attributes["name"].Value, traceLevel);
                    }
                    catch { }
                }                                  
            }
        }

        /// <summary>
        /// Without the file or a switches element nothing is written. Modules are matched to
        /// existing add entries by their name attribute; entries for modules not in the map stay
        /// untouched unless deleteBeforeSave removed them all first.
        /// </summary>
        public override void SaveSystemSettings(bool deleteBeforeSave)
        {
            if (!File.Exists(this.path))
                return;

            // XML-Dokument über die Projekt-Daten laden
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(this.path);

            XmlNode nodeSwitches = xmlDoc.DocumentElement.SelectSingleNode("/configuration/system.diagnostics/switches");
            if (nodeSwitches == null) 
                return;

            if (deleteBeforeSave)
            {
                // The matching nodes are copied into a list first, so removing children
                // does not skip entries.
                List<XmlNode> addNodes = new List<XmlNode>();
                foreach (XmlNode nodeAdd in nodeSwitches.SelectNodes("add"))
                    addNodes.Add(nodeAdd);
                foreach (XmlNode nodeAdd in addNodes)
                    nodeSwitches.RemoveChild(nodeAdd);
            }
            
            foreach (KeyValuePair<string, uint> item in modules)
            {
                XmlNode nodeAdd = null;
                // The search starts again for each module, so the first add with this name gets
                // the value and any later duplicates keep their own.
                foreach (XmlNode candidate in nodeSwitches.SelectNodes("add"))
                {
                    if (candidate.Attributes["name"] != null && candidate.Attributes["name"].Value == item.Key)
                    {
                        nodeAdd = candidate;
                        break;
                    }
                }
                if (nodeAdd == null)
                {
                    // Neuanlage Node "add" unter "switches"
                    nodeAdd = xmlDoc.CreateNode(XmlNodeType.Element, "add", null);
                    nodeSwitches.AppendChild(nodeAdd);

                    // Attribute für "add" setzen
                    XmlAttribute attrName = xmlDoc.CreateNode(XmlNodeType.Attribute, "name", null) as XmlAttribute;
                    attrName.Value = item.Key;
                    nodeAdd.Attributes.Append(attrName);
                }

                // Attribut "value" an "add" - Node für vorhandene und neue Nodes
                if (nodeAdd.Attributes["value"] == null)
                {
                    XmlAttribute attrValue = xmlDoc.CreateNode(XmlNodeType.Attribute, "value", null) as XmlAttribute;
                    nodeAdd.Attributes.Append(attrValue);
                }
                nodeAdd.Attributes["value"].Value = item.Value.ToString();
            }
            SaveXml(xmlDoc);
        }

        /// <summary>
        /// Copying name and path makes the difference save back into the same file; the base method
        /// checks the argument against this instance, not against diff.
        /// </summary>
        public override TraceApplication GetDifferences(TraceApplication TraceApplication, Differences diffMode)
        {
            TraceApplicationFile diff = new TraceApplicationFile();
            diff.name = this.name;
            diff.path = this.path;
            GetDifferences(diff, TraceApplication, diffMode);
            return diff;
        }

        public override string TraceFilePath
        {
            // Example: initializeData "x, C:\Trace" gives "C:\Trace". Text without a comma, or a
            // missing file, listener or attribute, gives an empty string.
            get
            {
                XmlAttribute attributeFile = GetFirstListenerNodeData();
                if (attributeFile == null)
                    return "";
                
                string data = attributeFile.Value;
                int delimiter = data.LastIndexOf(','); 
                if ( delimiter < 0 )
                    return "";
                
                return data.Substring(delimiter + 1).Trim();
            }
            // Replaces everything after the last comma with ", " plus the value, so "x,C:\Old"
            // becomes "x, D:\New"; without a comma the part is appended. The attribute's owner
            // document was loaded by GetFirstListenerNodeData, so saving it rewrites the file.
            set
            {
                XmlAttribute attributeFile = GetFirstListenerNodeData();
                if (attributeFile == null)
                    return;
                string data = attributeFile.Value;
                int delimiter = data.LastIndexOf(',');
                if (delimiter < 0)
                    data += ", " + value;
                else
                    data = data.Substring(0, delimiter ) + ", " + value;
                attributeFile.Value = data;
                SaveXml(attributeFile.OwnerDocument);
            }
        }

        /// <summary>
        /// Loads the file anew on each call and returns the initializeData attribute of the first
        /// add under trace/listeners, or null when any step is missing.
        /// </summary>
        private XmlAttribute GetFirstListenerNodeData()
        {
            if (!File.Exists(this.path))
                return null;

            // XML-Dokument über die Projekt-Daten laden
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(this.path);

            XmlNode node = xmlDoc.DocumentElement.SelectSingleNode("/configuration/system.diagnostics/trace/listeners/add");
            if (node == null)
                return null;

            if (node.Attributes["initializeData"] == null)
                return null;

            return node.Attributes["initializeData"];
        }

        /// <summary>
        /// BaseURI is the file URI set when the document was loaded, and LocalPath turns it back
        /// into a path. An IOException gets up to four retries, five attempts in all; the fifth
        /// failure and any other exception propagate.
        /// </summary>
        private void SaveXml(XmlDocument xmlDoc)
        {
            int i = 0;
            Uri uri = new Uri(xmlDoc.BaseURI);
            while (true)
            {
                try
                {
                    xmlDoc.Save(uri.LocalPath);
                    break;
                }
                catch (IOException)
                {
                    if (++i > 4)
                        throw;
                    Thread.Sleep(i * 250); // 250, 500, 750, 1000
                }
            }
        }
    }
}
