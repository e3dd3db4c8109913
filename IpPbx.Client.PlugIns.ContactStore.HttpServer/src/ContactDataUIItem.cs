/*
 * Pairs a contact with the actions offered for it and a selection flag, in a form the XML
 * serializer can read and write.
 */
using System;
using System.Collections.Generic;
using IpPbx.Client.PlugIns.ContactStore.Common.Plugin;
using IpPbx.Client.PlugIns.Contacts;
using System.Xml.Serialization;

namespace IpPbx.Client.PlugIns.ContactStore.HttpServer
{
    [Serializable()]
    public class ContactDataUIItem
    {
        public ContactDataUIItem()
        {
            Selected = false;
        }

        /// <summary>
        /// Selected keeps its default of false. The given list reference itself is stored, not a
        /// copy.
        /// </summary>
        public ContactDataUIItem(ContactData contact, List<ContactDataAction> actions)
        {
            Contact = contact;
            Actions = actions;
        }

        /// <summary>
        /// Each entry is written under an element named for its runtime type, so icon-bearing
        /// actions round-trip as their own type.
        /// </summary>
        [XmlArrayItem("ContactDataAction", Type = typeof(ContactDataAction))]
        [XmlArrayItem("ContactDataActionWithIcon", Type = typeof(ContactDataActionWithIcon))]
        [XmlArray("Actions")]
        public List<ContactDataAction> Actions { get; set; }

        public ContactData Contact { get; set; }

        public bool Selected { get; set; }
    }
}
