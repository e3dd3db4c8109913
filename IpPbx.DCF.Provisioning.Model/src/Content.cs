/*
 * Maps a package description to and from XML through one shared XmlSerializer. Callers fill the
 * properties and write them with Serialize or SerializeToFile, or rebuild an instance from text or
 * a file with the static Deserialize methods. PackageId and Version become attributes of the root,
 * VendorName and AssemblyFileName become child elements, and each list writes its entries as
 * Filename elements.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace IpPbx.DCF.Provisioning.Model
{
    public class Content
    {
        [XmlAttribute]
        public string PackageId { get; set; }
        [XmlAttribute]
        public string Version { get; set; }
        public string VendorName { get; set; }
        public string AssemblyFileName { get; set; }
        /// <summary>
        /// Each entry of Templates, Images and LanguageFiles is written as a Filename child under
        /// an element named after its list.
        /// </summary>
        [XmlArrayItem(typeof(string), ElementName = "Filename")]
        public List<string> Templates { get; set; }
        [XmlArrayItem(typeof(string), ElementName = "Filename")]
        public List<string> Images { get; set; }
        [XmlArrayItem(typeof(string), ElementName = "Filename")]
        public List<string> LanguageFiles { get; set; }

        /// <summary>
        /// Built once for the type and shared by all four methods.
        /// </summary>
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(Content));

        public string Serialize()
        {
            using (StringWriter stringWriter = new StringWriter())
            {
                // Output is indented, and line breaks inside text values are written as character
                // references.
                var settings = new XmlWriterSettings
                {
                    NewLineHandling = NewLineHandling.Entitize,
                    NewLineOnAttributes = false,
                    Indent = true,
                    Encoding = System.Text.Encoding.UTF8
                };
                using (var writer = XmlWriter.Create(stringWriter, settings))
                {
                    Serializer.Serialize(writer, this);
                    // Closing flushes the writer, so the string read on the next line holds the
                    // whole document.
                    writer.Close();
                    return stringWriter.ToString();
                }
            }
        }

        public void SerializeToFile(string fileName)
        {
            var settings = new XmlWriterSettings
            {
                NewLineHandling = NewLineHandling.Entitize,
                NewLineOnAttributes = false,
                Indent = true,
                Encoding = System.Text.Encoding.UTF8
            };
            FileInfo file = new FileInfo(fileName);
            // An existing file is removed first, so the new document replaces it completely.
            if (file.Exists)
            {
                file.Delete();
            }
            using (var writer = XmlWriter.Create(fileName, settings))
            {
                Serializer.Serialize(writer, this);
            }
        }

        public static Content Deserialize(string xmlDoc)
        {
            using (var reader = XmlReader.Create(new StringReader(xmlDoc)))
            {
                return Serializer.Deserialize(reader) as Content;
            }
        }

        public static Content DeserializeFromFile(string filename)
        {
            using (var reader = XmlReader.Create(filename))
            {
                return Serializer.Deserialize(reader) as Content;
            }
        }
    }
}
