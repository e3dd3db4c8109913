/*
 * Settings page data for the LDAP connection, the login switch and the cloud connector flags, on
 * top of the shared page fields. AuthenticationTypes is the System.DirectoryServices flags enum,
 * so several binding options combine in one value.
 */
namespace IpPbx.Client.PlugIns.ContactStore.HttpServer.PageTemplateData
{
    using System ;
    using System.DirectoryServices ;

    [Serializable]
    public class SettingsPageContentData : GeneralPageContentData
    {
        public SettingsPageContentData()
        { }

        public string LDAPServerAndPort { get; set; }

        public string LDAPUsername { get; set; }

        public string LDAPPassword { get; set; }

        public string LDAPBaseDN { get; set; }

        public AuthenticationTypes AuthenticationTypes { get; set; }

        public bool LDAPEnabled { get; set; }

        public bool LoginEnabled { get; set; }

        public bool CloudConnectorActive { get; set; }

        public bool LDAPEnabledWhenCloudActive { get; set; }
    }
}
