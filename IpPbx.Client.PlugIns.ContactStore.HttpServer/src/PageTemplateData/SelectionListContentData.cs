/*
 * Page data for a contact list: the search text and the matching items, with ContactList staying
 * null until it is assigned.
 */
namespace IpPbx.Client.PlugIns.ContactStore.HttpServer.PageTemplateData
{
    using System ;
    using System.Collections.Generic ;

    [Serializable]
    public class SelectionListContentData : GeneralPageContentData
    {
        public SelectionListContentData()
        { }

        public string SearchText { get; set; }

        public List<ContactDataUIItem> ContactList { get; set; }
    }
}
