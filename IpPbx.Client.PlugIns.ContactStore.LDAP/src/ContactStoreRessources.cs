/*
 * Loads name-to-text pairs from an XML resource file once, when the object is constructed, and
 * then serves them by name. The constructor calls LoadXml, which parses the file and passes each
 * "Strings" child of the root element to ReadStrings. ReadStrings stores the text of each "String"
 * child that has a "name" attribute. Load and parse errors are traced and ignored, so GetString
 * returns null for any name that was not loaded.
 */
using System;
using System.Xml;
using System.Collections.Specialized;
using IpPbx.Client.PlugIns.Tools;

namespace IpPbx.Client.PlugIns.ContactStore.LDAP
{
    public class ContactStoreRessources
    {
        /// <summary>
        /// Root node of XML resources file.
        /// </summary>
        private const string ResourcesMainNode = "LDAPContactStoreRessources";

        /// <summary>
        /// Node name of children collecting the strings.
        /// </summary>
        private const string StringCollectionNode = "Strings";

        /// <summary>
        /// Node name of a single string item.
        /// </summary>
        private const string StringItemNode = "String";

        /// <summary>
        /// Attribute name of the value in StringItemNode.
        /// </summary>
        private const string AttrName = "name";

        /// <summary>
        /// Attribute Language for localization.
        /// </summary>
        private const string AttrLanguage = "Language";

        /// <summary>
        /// Keyed by the name attribute. A repeated name keeps the last text read, because indexer
        /// assignment replaces the earlier value.
        /// </summary>
        private NameValueCollection strings = new NameValueCollection();
        private string languageTag = string.Empty;

        public ContactStoreRessources(string xmlPath)
        {
            try
            {
                LoadXml(xmlPath);
            }
            catch (Exception e)
            {
                Tracer.TraceError("Error loading Xml Resources (Type: {0}, Message: \"{1}\") - ignored.",
                    e.GetType(), e.Message);
            }
        }

        /// <summary>
        /// Returns null for an unknown name, including every name when loading failed.
        /// </summary>
        public string GetString(string name)
        {
            return strings[name];
        }

        private void LoadXml(string xmlPath)
        {
            if (xmlPath == null)
            {
                return;
            }

            XmlDocument document = new XmlDocument();
            // With no resolver, external DTDs or entities that the file references are not
            // fetched.
            document.XmlResolver = null;
            document.Load(xmlPath);

            if (document.DocumentElement != null)
            {
                foreach (XmlNode child in document.DocumentElement.ChildNodes)
                {
                    if (child.Name.Equals(StringCollectionNode))
                    {
                        ReadStrings(child);
                    }
                }
            }
        }

        private void ReadStrings(XmlNode stringsNode)
        {
            foreach (XmlNode node in stringsNode.ChildNodes)
            {
                if (node.Name.Equals(StringItemNode) && node.Attributes[AttrName] != null)
                {
                    strings[node.Attributes[AttrName].Value] = node.InnerText;
                }
            }
        }
    }


}
