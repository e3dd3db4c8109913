/*
 * Pairs a phone, fax or e-mail value with a resource key. Description looks the key up for the
 * current culture and appends " (Outlook)". Because Description is XmlIgnore, only Number and
 * DescriptionId are serialized.
 */
using System.Xml.Serialization;

namespace OutlookAccessLib
{
    public class NumberWithDescription
    {
        public string Number { get; set; }
        public string DescriptionId { get; set; }

        // Could be done by a converter message, but it still would be hard-coded
        [XmlIgnore]
        public string Description
        {
            get
            {
                return Restrings.ResourceManager.GetString(DescriptionId, Restrings.Culture) + " (Outlook)";
            }
        }

        public NumberWithDescription() : base() { }

        public NumberWithDescription(string number, string descriptionId)
        {
            Number = number;
            DescriptionId = descriptionId;
        }
    }
}
