// A stored directory (LDAP provider) profile (not in the code; written from its callers): the settings
// keep the profiles as one XML value (LdapProviders).
using System;
using System.IO;
using System.Xml.Serialization;

namespace DirectoryHelper.Dialogs
{
    [Serializable]
    public class LDAPProfile
    {
        /// <summary>The directory's root the import searches below (an LDAP path).</summary>
        public string RootDN { get; set; }

        private static readonly XmlSerializer s_Serializer = new XmlSerializer(typeof(LDAPProfile[]));

        public static string asXML(LDAPProfile[] profiles)
        {
            using (StringWriter writer = new StringWriter())
            {
                s_Serializer.Serialize(writer, profiles);
                return writer.ToString();
            }
        }

        /// <summary>The profiles of an XML value; none for an empty one.</summary>
        public static LDAPProfile[] fromXML(string xml)
        {
            if (string.IsNullOrEmpty(xml))
            {
                return new LDAPProfile[0];
            }
            using (StringReader reader = new StringReader(xml))
            {
                return (LDAPProfile[])s_Serializer.Deserialize(reader);
            }
        }
    }
}
