/*
 * Builds an XML report describing the computer, this tool with a problem description, and the
 * installed product with its files. The constructor creates the namespaced root with an XML
 * declaration and three empty sections. The public Add methods fill those sections in any order,
 * and each call appends further nodes. Directory and GAC listings share one Files element that is
 * created on first use. Every file gets its own MD5, and each listing gets a chained MD5 built
 * from its files' hashes in enumeration order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

using System.Xml;
using TraceTool.Properties;

namespace TraceTool.Classes
{
    class XmlDocTraceToolSysinfo : XmlDocument
    {
        private const string XmlNS = "http://www.oblero.de/TraceTool/TraceToolSysinfo";

        private XmlNode nodeRoot;
        private XmlNode nodeSystem;
        private XmlNode nodeTraceTool;
        private XmlNode nodeIpPbx;
        /// <summary>
        /// Stays null until the first directory or GAC listing, so the IpPbx section has no Files
        /// element unless a listing is added.
        /// </summary>
        private XmlNode nodeIpPbxFiles;

        public XmlDocTraceToolSysinfo()
        {
            // Every element in the report is created in XmlNS, while attributes carry no
            // namespace.
            nodeRoot = CreateNode(XmlNodeType.Element, "TraceToolSysinfo", XmlNS);
            AppendChild(nodeRoot);

            XmlDeclaration declaration = CreateXmlDeclaration("1.0", "UTF-8", null);
            InsertBefore(declaration, nodeRoot);

            {
                nodeSystem = CreateNode(XmlNodeType.Element, "System", XmlNS);
                nodeRoot.AppendChild(nodeSystem);
            }

            {
                nodeTraceTool = CreateNode(XmlNodeType.Element, "TraceTool", XmlNS);
                nodeRoot.AppendChild(nodeTraceTool);
            }

            {
                nodeIpPbx = CreateNode(XmlNodeType.Element, "IpPbx", XmlNS);
                nodeRoot.AppendChild(nodeIpPbx);
            }
        }

        /// <summary>
        /// Returns a detached Info element carrying Name and Value attributes; the caller decides
        /// which section it goes into.
        /// </summary>
        private XmlNode CreateInfoNode(string name, string value)
        {
            XmlNode node = CreateNode(XmlNodeType.Element, "Info", XmlNS); ;
            AddAttribute(node, "Name", name);
            AddAttribute(node, "Value", value);
            return node;
        }

        /// <summary>
        /// The text is stored as a text node, so characters such as &lt; and &amp; in a problem
        /// description are escaped when the document is written.
        /// </summary>
        private XmlNode CreateTextNode(string nodeName, string text)
        {
            XmlNode node = CreateNode(XmlNodeType.Text, "", XmlNS);
            node.Value = text;

            XmlNode descriptionNode = CreateNode(XmlNodeType.Element, nodeName, XmlNS);
            descriptionNode.AppendChild(node);
            return descriptionNode;
        }

        /// <summary>
        /// SetNamedItem replaces an attribute of the same name, so setting Name twice on one node
        /// keeps only the last value.
        /// </summary>
        private void AddAttribute(XmlNode node, string name, string value)
        {
            XmlNode attr = CreateNode(XmlNodeType.Attribute, name, null);
            attr.Value = value;
            node.Attributes.SetNamedItem(attr);
        }

        public void AddSystemInformation()
        {
            XmlNode node;

            node = CreateInfoNode("ComputerName", Environment.MachineName);
            nodeSystem.AppendChild(node);

            node = CreateInfoNode("OperatingSystem", Environment.OSVersion.ToString());
            nodeSystem.AppendChild(node);

            // DateTime.Now is read once, so the UTC and local entries describe the same moment;
            // both are formatted with the current culture.
            DateTime now = DateTime.Now;
            node = CreateInfoNode("TimeUTC", now.ToUniversalTime().ToString());
            nodeSystem.AppendChild(node);

            node = CreateInfoNode("TimeLocal", now.ToLocalTime().ToString());
            nodeSystem.AppendChild(node);
        }

        public void AddProblemDescription(string problemDescription)
        {
            XmlNode node;

            // Index 0 requires the executing assembly to carry an AssemblyFileVersionAttribute;
            // without one this line throws IndexOutOfRangeException.
            object[] myAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
            string version = (myAttributes[0] as AssemblyFileVersionAttribute).Version;

            // The Info element is named after the configured application name, with the tool's
            // file version as its value.
            node = CreateInfoNode(Settings.Default.ApplicationName, version);
            nodeTraceTool.AppendChild(node);

            node = CreateTextNode("ProblemDescription", problemDescription);
            nodeTraceTool.AppendChild(node);
        }

        /// <summary>
        /// Lets AddMsiInformation read installer properties through any lookup that maps a property
        /// name to a string.
        /// </summary>
        private delegate string GetMsiProductInfo(string property);

        public void AddIpPbxMsiInformation()
        {
            AddMsiInformation(IpPbxConfiguration.GetMsiProductInfoIpPbx);
        }

        private void AddMsiInformation(GetMsiProductInfo GetMsiProductInfo)
        {
            // Column 0 is the Info name written to the report and column 1 is the property
            // queried; for example, the last row writes Info Name="InstallationDate" with the
            // value returned for InstallDate.
            string[,] PropertyList =
            {
                { "Publisher", "Publisher" },
                { "Language", "Language" },
                { "InstallLocation", "InstallLocation" },
                { "InstallSource", "InstallSource" },
            
                { "InstallationDate", "InstallDate" },
            };

            string productName = GetMsiProductInfo("InstalledProductName");
            string productVersion = GetMsiProductInfo("VersionString");

            // Without both a product name and a version, nothing is written and the IpPbx section
            // gets no Product element.
            if (String.IsNullOrEmpty(productName) || String.IsNullOrEmpty(productVersion))
                return;

            XmlNode product = CreateNode(XmlNodeType.Element, "Product", XmlNS);
            AddAttribute(product, "Name", productName);
            AddAttribute(product, "Version", productVersion);

            nodeIpPbx.AppendChild(product);

            for (int i = 0; i < PropertyList.GetLength(0); i++)
            {
                XmlNode node = CreateInfoNode(PropertyList[i, 0], GetMsiProductInfo(PropertyList[i, 1]));
                product.AppendChild(node);
            }
        }

        public void AddFileInformation(string directoryName)
        {
            AddFileInformation(directoryName, "*.*");
        }

        /// <summary>
        /// Each call adds a new Directory element, even for a directory already listed. GetFiles
        /// searches only the top directory with searchPattern. A missing directory adds nothing at
        /// all, not even the Files element.
        /// </summary>
        public void AddFileInformation(string directoryName, string searchPattern)
        {
            DirectoryInfo dir = new DirectoryInfo(directoryName);

            if (!dir.Exists)
                return;

            if (nodeIpPbxFiles == null)
            {
                nodeIpPbxFiles = CreateNode(XmlNodeType.Element, "Files", XmlNS);
                nodeIpPbx.AppendChild(nodeIpPbxFiles);
            }

            XmlNode nodeDir = CreateNode(XmlNodeType.Element, "Directory", XmlNS);

            AddAttribute(nodeDir, "Name", dir.FullName);
            nodeIpPbxFiles.AppendChild(nodeDir);

            MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
            // The directory MD5 is chained: after each file, md5 = MD5(previous md5 followed by
            // the file's MD5). With file hashes h1 and h2 this gives MD5(MD5(h1) followed by h2),
            // so the result depends on the order GetFiles returns. An empty directory leaves md5
            // null and writes an empty MD5 attribute.
            byte[] md5 = null;

            foreach (FileInfo file in dir.GetFiles(searchPattern))
            {
                XmlNode nodeFile = CreateNode(XmlNodeType.Element, "File", XmlNS);

                AddAttribute(nodeFile, "Name", file.Name);
                AddAttribute(nodeFile, "Length", file.Length.ToString());

                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(file.FullName);

                if (!String.IsNullOrEmpty(fileVersionInfo.FileVersion))
                {
                    AddAttribute(nodeFile, "FileVersion", fileVersionInfo.FileVersion);
                    AddAttribute(nodeFile, "ProductVersion", fileVersionInfo.ProductVersion);
                    AddAttribute(nodeFile, "CompanyName", fileVersionInfo.CompanyName);
                    AddAttribute(nodeFile, "Language", fileVersionInfo.Language);
                }

                // FileShare.ReadWrite lets the file be hashed even while another process holds it
                // open for writing.
                using (FileStream fileStream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    byte[] fileMd5 = md5Provider.ComputeHash(fileStream);

                    md5 = md5Provider.ComputeHash(Append(md5, fileMd5));
                    fileStream.Close();
                    AddAttribute(nodeFile, "MD5", GetMD5String(fileMd5));
                }

                nodeDir.AppendChild(nodeFile);
            }
            AddAttribute(nodeDir, "MD5", GetMD5String(md5));
        }

        /// <summary>
        /// Lists every entry returned by GacAccess.GacEntryList under one GlobalAssemblyCache
        /// element, recording the entry's full name. Unlike directory entries, no ProductVersion is
        /// written. Files are opened with FileShare.Read here, so a file that another process holds
        /// open for writing makes the FileStream constructor throw.
        /// </summary>
        public void AddFileInformationGAC()
        {
            if (nodeIpPbxFiles == null)
            {
                nodeIpPbxFiles = CreateNode(XmlNodeType.Element, "Files", XmlNS);
                nodeIpPbx.AppendChild(nodeIpPbxFiles);
            }

            XmlNode nodeGAC = CreateNode(XmlNodeType.Element, "GlobalAssemblyCache", XmlNS);
            nodeIpPbxFiles.AppendChild(nodeGAC);

            MD5CryptoServiceProvider md5Provider = new MD5CryptoServiceProvider();
            byte[] md5 = null;

            foreach (GacAccess.GacEntry entry in new GacAccess.GacEntryList())
            {
                FileInfo file = new FileInfo(entry.AssemblyPath);

                XmlNode nodeGACEntry = CreateNode(XmlNodeType.Element, "File", XmlNS);
                
                AddAttribute(nodeGACEntry, "Name", file.Name);
                AddAttribute(nodeGACEntry, "FullName", entry.FullName);
                AddAttribute(nodeGACEntry, "Length", file.Length.ToString());

                FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(file.FullName);

                if (!String.IsNullOrEmpty(fileVersionInfo.FileVersion))
                {
                    AddAttribute(nodeGACEntry, "FileVersion", fileVersionInfo.FileVersion);
                    AddAttribute(nodeGACEntry, "CompanyName", fileVersionInfo.CompanyName);
                    AddAttribute(nodeGACEntry, "Language", fileVersionInfo.Language);
                }
                using (FileStream fileStream = new FileStream(file.FullName, FileMode.Open, FileAccess.Read))
                {
                    byte[] fileMd5 = md5Provider.ComputeHash(fileStream);
                    // Same chaining rule as in AddFileInformation, so the GAC MD5 depends on the
                    // order in which entries are enumerated.
                    md5 = md5Provider.ComputeHash(Append(md5, fileMd5));
                    fileStream.Close();
                    AddAttribute(nodeGACEntry, "MD5", GetMD5String(fileMd5));
                }

                nodeGAC.AppendChild(nodeGACEntry);
            }
            AddAttribute(nodeGAC, "MD5", GetMD5String(md5));
        }

        /// <summary>
        /// Writes each byte as two uppercase hex digits, so a 16-byte MD5 gives 32 characters; null
        /// gives "".
        /// </summary>
        private string GetMD5String(byte[] md5)
        {
            if (md5 == null)
                return "";

            StringBuilder builder = new StringBuilder(32);

            foreach (byte b in md5)
                builder.Append(String.Format("{0:X2}", b));

            return builder.ToString();
        }

        /// <summary>
        /// Concatenates b1 and b2, treating null as empty; for example, null with {0xAB, 0xCD}
        /// gives {0xAB, 0xCD}, which is why the first file in a chain hashes only its own MD5.
        /// </summary>
        private byte[] Append(byte[] b1, byte[] b2)
        {
            if (b1 == null)
                b1 = new byte[0];

            if (b2 == null)
                b2 = new byte[0];

            byte[] b = new byte[b1.Length + b2.Length];

            b1.CopyTo(b, 0);
            b2.CopyTo(b, b1.Length);

            return b;
        }
    }
}
