/*
 * Holds the settings from which a device's provisioning output is built. DeviceConfiguration
 * gathers SIP accounts, extensions, key assignments, directory, call journal and hotdesking
 * settings, along with language, region, time zone, certificate and firmware details. Each nested
 * class groups one of those areas. The constructor creates every nested object and collection, so
 * a fresh instance can be filled without null checks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace IpPbx.DCF.Provisioning.Model
{
    public enum ProvisioningLanguage
    {
        English = 0,
        German  = 1,
        Italian = 2,
        French = 3,
        Dutch = 4,
        /// <summary>
        /// These locale-style names are aliases that share values with the language names, so de_DE
        /// and German are the same value and either name parses to it.
        /// </summary>
        de_DE = German,
        fr_FR = French,
        it_IT = Italian,
        nl_NL = Dutch,
        en_EN = English,
    }

    public enum SipConfigurationType
    {
        Voip = 0,
        UaCsta = 1,
        /// <summary>
        /// Csta is an alias of UaCsta, and both equal 1.
        /// </summary>
        Csta = UaCsta
    }

    public class SipConfiguration
    {
        public int Account { get; set; }

        public bool UseAsSystemPhone { get; set; }

        public SipConfigurationType Type { get; set; }

        public string DisplayName { get; set; }

        public string SipProxyAddress { get; set; }

        public int SipProxyPort { get; set; }

        public int UaCstaProxyPort { get; set; }

        public string SipUserName { get; set; }

        public string SipUserId { get; set; }

        public string SipServerAddress { get; set; }

        public string SipPassword { get; set; }

        public string SipTransportMode { get; set; }

        /// <summary>
        /// These defaults are set before any setter runs: proxy port 5060, UA-CSTA proxy port 65012
        /// and UDP transport. Other members keep their type defaults, such as Account 0 and Type
        /// Voip.
        /// </summary>
        public SipConfiguration()
        {
            SipProxyPort = 5060;
            UaCstaProxyPort = 65012;
            SipTransportMode = "UDP";
        }
    }

    public class ExtensionConfiguration
    {
        public string Extension { get; set; }

        public string DisplayName { get; set; }
    }

    public class LdapConfiguration
    {
        public LdapConfiguration()
        {
        }

        public string LdapServerAddress { get; set; }

        public int LdapPort { get; set; }

        public string LdapBaseDn { get; set; }

        public string LdapUsername { get; set; }

        public string LdapPassword { get; set; }

        public string LdapLabel { get; set; }
    }

    public class CallJournalConfiguration
    {
        public CallJournalConfiguration()
        {
        }

        public string GetUrl { get; set; }

        public string DeleteUrl { get; set; }

        public string DeleteEntryUrl { get; set; }

        public string PutEntryViewedUrl { get; set; }

        public string EntryIdPlaceholder { get; set; }
    }

    public class HotdeskingConfiguration
    {
        public HotdeskingConfiguration() { }

        public string GetLogonUrl { get; set; }

        public string GetLogoffUrl { get; set; }

        public bool LoggedIn { get; set; }
    }

    public class AutoProvisioning
    {
        public string ProvisioningUrl { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }

    public class DeviceConfiguration
    {
        /// <summary>
        /// Nested objects and lists start empty rather than null, but a setter can still replace
        /// them with null.
        /// </summary>
        public DeviceConfiguration()
        {
            SipConfigurations = new List<SipConfiguration>();
            KeyConfiguration = new List<DeviceKey>();
            LdapConfiguration = new LdapConfiguration();
            AutoProvisioning = new AutoProvisioning();
            CallJournalConfiguration = new CallJournalConfiguration();
            HotdeskingConfiguration = new HotdeskingConfiguration();
            ExtensionConfigurations = new List<ExtensionConfiguration>();
        }

        public LdapConfiguration LdapConfiguration { get; set; }

        public CallJournalConfiguration CallJournalConfiguration { get; set; }

        public HotdeskingConfiguration HotdeskingConfiguration { get; set; }

        public string SuperSearchUrl { get; set; }

        public string LanguageFileUrl { get; set; }

        public string WallpaperUploadUrl { get; set; }

        public string DirectorySettingUrl { get; set; }

        public AutoProvisioning AutoProvisioning { get; set; }

        /// <summary>
        /// SipConfigurations starts as a List but is exposed as ICollection, so callers can add and
        /// remove accounts but cannot index them.
        /// </summary>
        public ICollection<SipConfiguration> SipConfigurations { get; set; }

        public ICollection<ExtensionConfiguration> ExtensionConfigurations { get; set; }

        public ICollection<DeviceKey> KeyConfiguration { get; set; }

        /// <summary>
        /// Defaults to English, the zero value.
        /// </summary>
        public ProvisioningLanguage Language { get; set; }

        /// <summary>
        /// Region and TimeZone are .NET culture and time-zone objects and stay null until set.
        /// </summary>
        public RegionInfo Region { get; set; }

        public TimeZoneInfo TimeZone { get; set; }

        /// <summary>
        /// The three Dlst values are nullable, so each can be left unset independently of TimeZone.
        /// </summary>
        public DateTime? DlstStart { get; set; }

        public DateTime? DlstEnd { get; set; }

        public int? DlstOffset { get; set; }

        public string SntpServer { get; set; }

        /// <summary>
        /// The certificate settings come in pairs of a thumbprint and a chain download path, one
        /// pair for the server side and one for the client side.
        /// </summary>
        public string SipTlsServerCertificateThumbprint { get; set; }

        public string SipTlsServerCertificateChainDownloadPath { get; set; }

        public string SipTlsClientCertificateThumbprint { get; set; }

        public string SipTlsClientCertificateChainDownloadPath { get; set; }

        public string DeviceFirmwareDownloadUrl { get; set; }

        public string DeviceTargetFirmwareVersion { get; set; }
        public string LocalWebAccessPassword { get; set; }

        public string DhcpEnable { get; set; }
    }
}
