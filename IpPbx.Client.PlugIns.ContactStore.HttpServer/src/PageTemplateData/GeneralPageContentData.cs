/*
 * Base page data that the other page classes here derive from: server name and port, application
 * and skin details, LDAP host and port, an action result, and a message type and number. The
 * constructor presets ServerName to localhost and MessageNumber to None. Everything else starts at
 * its type default, so MessageType starts as Info and the ports start at 0.
 */
namespace IpPbx.Client.PlugIns.ContactStore.HttpServer.PageTemplateData
{
    using System;
    using Common.Plugin;

    [Serializable]
    public class GeneralPageContentData
    {
        public GeneralPageContentData()
        {
            this.ServerName = "localhost";
            this.MessageNumber = MessageNumber.None;
        }

        public string ServerName { get; set; }

        public int ServerPort { get; set; }

        public string HeadTags { get; set; }

        public int LineNumber { get; set; }

        public bool BackButtonDisabled { get; set; }

        public string ApplicationName { get; set; }

        public PluginMethodResult ActionResult { get; set; }

        public string LDAPHost { get; set; }

        public int LDAPPort { get; set; }

        public MessageType MessageType { get; set; }

        public MessageNumber MessageNumber { get; set; }

        public string InstanceID { get; set; }

        public string SkinVersion { get; set; }
    }
}
