/*
 * Page data for showing one contact: the shared page fields plus the ContactData passed in, which
 * stays null if the parameterless constructor is used.
 */
namespace IpPbx.Client.PlugIns.ContactStore.HttpServer.PageTemplateData
{
    using System;
    using IpPbx.Client.PlugIns.Contacts;

    [Serializable]
    public class ContactDetailsContentData: GeneralPageContentData
    {
        public ContactDetailsContentData()
        { }

        public ContactDetailsContentData(ContactData contact)
        {
            this.Contact = contact;
        }

        public ContactData Contact { get; set; }
    }
}
