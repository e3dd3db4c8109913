/*
 * Reads and writes the tool's settings file, TraceTool.xml in the common application data folder
 * under the configured OemName. Open loads the file, or builds an empty document in memory when it
 * is absent, and makes sure the CleanUp, TraceLevels and Directories elements exist. Properties
 * then read and change these elements in memory, and nothing reaches disk until Save is called.
 * Elements are looked up by name and created on demand, so even reading a property can add an
 * empty element that a later Save writes out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;

namespace TraceTool.Classes
{
    class TraceToolSettings
    {
        /// <summary>
        /// Namespace given to every element this class creates; attributes get none.
        /// </summary>
        private static string XmlNs = "http://www.oblero.de/TraceTool/Settings";
        /// <summary>
        /// True when the file did not exist at construction; Exists reports the opposite and stays
        /// fixed after Save.
        /// </summary>
        private bool newXmlDocument;
        private string xmlFilename;
        private XmlNode nodeTraceLevels;
        private XmlNode nodeCleanUp;
        private XmlNode nodeDirectories;

        public enum CleanUpLimit
        {
            Files = 0,
            Days = 1,
            Unlimited = 2
        }

        private XmlDocument xmlDoc = new XmlDocument();

        public TraceToolSettings()
        {
            // Builds the common application data folder, then OemName, then TraceTool.xml; the
            // folder may not exist yet, which Save handles.
            xmlFilename = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            xmlFilename = Path.Combine(xmlFilename, TraceTool.Properties.Settings.Default.OemName);
            xmlFilename = Path.Combine(xmlFilename, "TraceTool.xml");
            Open();
        }

        private bool Open()
        {
            XmlNode nodeRoot = null;

            newXmlDocument = !File.Exists(xmlFilename);
            // A new document gets the root element, a Version attribute and a UTF-8 declaration
            // placed before the root, but it is not saved here.
            if (newXmlDocument)
            {
                nodeRoot = xmlDoc.CreateNode(XmlNodeType.Element, "TraceToolSettings", XmlNs);
                AppendAttribute(nodeRoot, "Version", "1.1");
                //Version Historie:
                // 1.0  Initiale Version
                // 1.1  Verzeichnisangaben im Zweig <TraceLevels>
                xmlDoc.AppendChild(nodeRoot);

                // Kopf "Version" und utf-8 in die Datei...
                XmlDeclaration xec = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
                xmlDoc.InsertBefore(xec, nodeRoot);
            }
            else
            {
                xmlDoc.Load(xmlFilename);
                nodeRoot = xmlDoc.DocumentElement;
            }

            // Missing sections are created in memory, so later properties can rely on these three
            // nodes being non-null.
            nodeCleanUp = GetChildNode(nodeRoot, "CleanUp");
            nodeTraceLevels = GetChildNode(nodeRoot, "TraceLevels");
            nodeDirectories = GetChildNode(nodeRoot, "Directories");
            return newXmlDocument;
        }

        public void Save()
        {
            // Creates the folder first, since a new settings file may be the first thing written
            // there.
            Directory.CreateDirectory(Path.GetDirectoryName(xmlFilename));
            xmlDoc.Save(xmlFilename);
        }

        public bool Exists
        {
            get { return !newXmlDocument; }
        }

        public List<AppliedTraceLevel> AppliedTraceLevels
        {
            get
            {
                // Only Level elements carrying Name, File and Applied become entries; Applied
                // "Set" gives Set and any other text gives Add. Without Date, the entry keeps the
                // time it was read; a Date that DateTime.Parse cannot read throws.
                List<AppliedTraceLevel> list = new List<AppliedTraceLevel>();
                foreach (XmlNode node in nodeTraceLevels.ChildNodes)
                {
                    if (node.Name != "Level")
                        continue;
                    if (node.Attributes["Name"] == null || node.Attributes["File"] == null || node.Attributes["Applied"] == null)
                        continue;
                    AppliedTraceLevel appliedTraceLevel = new AppliedTraceLevel(node.Attributes["Name"].Value, node.Attributes["File"].Value);
                    if (node.Attributes["Applied"].Value == AppliedTraceLevel.Applied.Set.ToString())
                    {
                        appliedTraceLevel.applied = AppliedTraceLevel.Applied.Set;
                    }
                    else
                    {
                        appliedTraceLevel.applied = AppliedTraceLevel.Applied.Add;
                    }
                    if (node.Attributes["Date"] != null)
                    {
                        appliedTraceLevel.date = DateTime.Parse(node.Attributes["Date"].Value);
                    }
                    list.Add(appliedTraceLevel);
                }
                return list;
            }
            set
            {
                // RemoveAll drops every existing child, so the given list fully replaces the
                // stored history. Dates use the sortable "s" format, which DateTime.Parse reads
                // back.
                nodeTraceLevels.RemoveAll();
                foreach (AppliedTraceLevel appliedTraceLevel in value)
                {
                    XmlNode node = AppendNode(nodeTraceLevels, "Level");
                    AppendAttribute(node, "Name", appliedTraceLevel.name);
                    AppendAttribute(node, "Applied", appliedTraceLevel.applied.ToString());
                    AppendAttribute(node, "File", appliedTraceLevel.file);
                    AppendAttribute(node, "Date", appliedTraceLevel.date.ToString("s"));
                }
            }
        }
       
        public CleanUpLimit CleanUpLimitSchema
        {
            // A missing or unrecognised Schema reads as Unlimited; the match is case-sensitive, so
            // "files" also gives Unlimited.
            get
            {
                XmlNode node = GetChildNode(nodeCleanUp, "Limit");
                if (node.Attributes["Schema"] == null)
                    return CleanUpLimit.Unlimited;

                switch (node.Attributes["Schema"].Value)
                {
                    case "Files": return CleanUpLimit.Files;
                    case "Days": return CleanUpLimit.Days;
                    default: return CleanUpLimit.Unlimited;
                }
            }
            set
            {
                XmlNode node = GetChildNode(nodeCleanUp, "Limit");
                if (node.Attributes["Schema"] == null)
                    AppendAttribute(node, "Schema", value.ToString());
                else
                    node.Attributes["Schema"].Value = value.ToString();

                // Switching to Unlimited replaces an existing Value with "∞", which
                // CleanUpLimitValue cannot parse and so reports as int.MinValue; an absent Value
                // is not created.
                if (value == CleanUpLimit.Unlimited)
                {
                    if (node.Attributes["Value"] != null)
                        node.Attributes["Value"].Value = "∞";
                }
            }
        }

        public int CleanUpLimitValue
        {
            get
            {
                // int.MinValue is returned when Value is missing or not an integer, such as "∞" or
                // plain text.
                int val = int.MinValue;

                XmlNode node = GetChildNode(nodeCleanUp, "Limit");
                if (node.Attributes["Value"] != null)
                {
                    try
                    {
                        val = Convert.ToInt32(node.Attributes["Value"].Value);
                    }
                    catch { }
                }
                return val;
            }
            set
            {
                XmlNode node = GetChildNode(nodeCleanUp, "Limit");
                if (node.Attributes["Value"] == null)
                    AppendAttribute(node, "Value", value.ToString());
                else
                    node.Attributes["Value"].Value = value.ToString();
            }
        }

        public string TraceFolder
        {
            get
            {
                // Returns an empty string when the TraceFiles element or its Directory attribute
                // is absent; the element itself is created if missing.
                XmlNode node = GetChildNode(nodeDirectories, "TraceFiles");
                if (node.Attributes["Directory"] == null)
                    return "";
                else
                    return node.Attributes["Directory"].Value;
            }
            set
            {
                XmlNode node = GetChildNode(nodeDirectories, "TraceFiles");
                if (node.Attributes["Directory"] == null)
                    AppendAttribute(node, "Directory", value);
                else
                    node.Attributes["Directory"].Value = value;
            }
        }

        public string MemoryDumpFolder
        {
            get
            {
                // Same pattern as TraceFolder, using the MemoryDumpFiles element.
                XmlNode node = GetChildNode(nodeDirectories, "MemoryDumpFiles");
                if (node.Attributes["Directory"] == null)
                    return "";
                else
                    return node.Attributes["Directory"].Value;
            }
            set
            {
                XmlNode node = GetChildNode(nodeDirectories, "MemoryDumpFiles");
                if (node.Attributes["Directory"] == null)
                    AppendAttribute(node, "Directory", value);
                else
                    node.Attributes["Directory"].Value = value;
            }
        }

        private XmlNode AppendNode(XmlNode node, string name)
        {
            XmlNode child = node.OwnerDocument.CreateNode(XmlNodeType.Element, name, XmlNs);
            node.AppendChild(child);
            return child;
        }
       
        /// <summary>
        /// Returns the first child whose qualified name matches, otherwise appends a new element in
        /// XmlNs; a later child with the same name is never returned.
        /// </summary>
        private XmlNode GetChildNode(XmlNode node, string name)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.Name == name)
                    return child;
            }
            return AppendNode(node, name);
        }

        /// <summary>
        /// Attributes are created without a namespace; XmlAttributeCollection.Append replaces an
        /// existing attribute of the same name.
        /// </summary>
        private XmlAttribute AppendAttribute(XmlNode node, string name, string value)
        {
            XmlAttribute attr = node.OwnerDocument.CreateNode(XmlNodeType.Attribute, name, null) as XmlAttribute;
            attr.Value = value;
            node.Attributes.Append(attr);
            return attr;
        }
    }
}
