// The product's client library (SWConfigDataClientLib), missing from the repository: the store's
// global configuration items (section, subsection, key) over RenviLix's IGlobalConfigEnum.
using System;
using RenviLix.WebServices.Interfaces;

namespace SWConfigDataClientLib.Proxies.GlobalConfig
{
    /// <summary>
    /// Reads and writes global configuration items. The defaults new users get stand under
    /// ("CDS", "GlobalConfig", "Default..."), the server type under ("Server", "Licensing", "ServerType").
    /// </summary>
    public class GlobalConfigItems : SProxyObject<IGlobalConfigEnum>
    {
        internal GlobalConfigItems(LibManager libManager) : base(libManager)
        {
        }

        public void WriteGlobalConfigItem(string section, string subsection, string key, object value)
        {
            Call(c => c.WriteGlobalConfigItem(section, subsection, key, value));
        }

        /// <summary>The item as a number, or <paramref name="defaultValue"/> when it is not stored.</summary>
        public int ReadGlobalConfigIntItem(string section, string subsection, string key, int defaultValue = 0)
        {
            object value = Call(c => c.ReadGlobalConfigItem(section, subsection, key));
            return value == null ? defaultValue : Convert.ToInt32(value);
        }

        /// <summary>The item as a Guid, or <paramref name="defaultValue"/> when it is not stored.</summary>
        public Guid ReadGlobalConfigGuidItem(string section, string subsection, string key, Guid defaultValue)
        {
            object value = Call(c => c.ReadGlobalConfigItem(section, subsection, key));
            return value == null ? defaultValue : (value is Guid ? (Guid)value : new Guid(value.ToString()));
        }

        public int DefaultAdminProfileID
        {
            get { return ReadGlobalConfigIntItem("CDS", "GlobalConfig", "DefaultAdminProfile"); }
        }

        public int DefaultFeatureProfileID
        {
            get { return ReadGlobalConfigIntItem("CDS", "GlobalConfig", "DefaultFeatureProfile"); }
        }

        public int DefaultEmptyFeatureProfileID
        {
            get { return ReadGlobalConfigIntItem("CDS", "GlobalConfig", "DefaultEmptyFeatureProfile"); }
        }

        public int DefaultCallAccessProfileID
        {
            get { return ReadGlobalConfigIntItem("CDS", "GlobalConfig", "DefaultCallAccessProfile"); }
            set { WriteGlobalConfigItem("CDS", "GlobalConfig", "DefaultCallAccessProfile", value); }
        }

        public int DefautLocationID
        {
            get { return ReadGlobalConfigIntItem("CDS", "GlobalConfig", "DefaultLocation"); }
        }

        /// <summary>The server type, stored as the number of LanvaNex's ServerType of the same name.</summary>
        public ServerType ServerType
        {
            set { WriteGlobalConfigItem("Server", "Licensing", "ServerType", (int)Enum.Parse(typeof(LanvaNex.Datamanager.ServerType), value.ToString())); }
        }

        /// <summary>The licence and reporting server the store registers with.</summary>
        public string LicenseAndReportingServer
        {
            set { Call(c => c.SetLicenseServer(value)); }
        }
    }

    /// <summary>The store's kinds of installation (LanvaNex's ServerType: the values go by name).</summary>
    public enum ServerType
    {
        Standalone,
        Essential,
        Hosted,
        PowerCloud,
        CloudLicensed,
    }

    /// <summary>How users authenticate on SIP (the store's numbering: 1 always, 3 strong only).</summary>
    public enum SIPAuthMode : byte
    {
        AuthPasswordDigestUserCredentials = 1,
        OnlyStrongAuth = 3,
    }

    /// <summary>The codec of recordings (the store's numbering, as LanvaNex's RecordingCodec).</summary>
    public enum RecordingCodec : byte
    {
        MP3 = 0,
    }

    /// <summary>Whether the server encrypts media (the store's numbering: 0 off).</summary>
    public enum ServerMediaEncryptionType : short
    {
        Disabled = 0,
    }

    /// <summary>The directions the server records (the store's numbering: 0 both).</summary>
    public enum SRecDirection : byte
    {
        PbxRecRec = 0,
    }

    /// <summary>How call detail records are written (the store's numbering: 0 off, 1 to the file).</summary>
    public enum SLogCDRMode : byte
    {
        LogNothing = 0,
        LogNatIntExt = 1,
    }

    /// <summary>Whether new users get the password policy (the store's numbering, as LanvaNex's).</summary>
    public enum DefaultPasswordPolicyEnabled : byte
    {
        Enabled = 0,
    }

    /// <summary>The instant messaging system (the store's numbering, as LanvaNex's MessagingSystem).</summary>
    public enum MessagingSystem
    {
        CPaaS = 0,
        Cmi = 1,
    }
}
