// The product's client library (SWConfigDataClientLib), missing from the repository: the fax server
// administration, written from the callers in ConfigurationTasks, over RenviLix's IFaxServerConfigEnum (settings and
// channels), IFaxAdminFacade (telling the fax server) and IAdminFacade (its licences).
using System.Collections.Generic;
using System.Linq;
using RenviLix.Transport.FaxServerConfig;
using RenviLix.WebServices.Interfaces;
using SWConfigDataClientLib.Proxies.FaxServerConfig;
using SWConfigDataSharedLib.Exceptions;

namespace SWConfigDataClientLib.Proxies.FaxAdmin
{
    /// <summary>The fax server's settings, channels and channel licences.</summary>
    public class FaxAdminFacade : SProxyObject<IFaxAdminFacade>
    {
        private readonly ContractProxy<IFaxServerConfigEnum> m_Config;
        private readonly ContractProxy<IAdminFacade> m_Admin;

        internal FaxAdminFacade(LibManager libManager) : base(libManager)
        {
            m_Config = new ContractProxy<IFaxServerConfigEnum>(libManager);
            m_Admin = new ContractProxy<IAdminFacade>(libManager);
        }

        /// <summary>The fax server's settings; SConfigException when the store holds none.</summary>
        public FaxServerConfigEntry GetFaxServerSettings()
        {
            return new FaxServerConfigEntry(GetServerConfig(false));
        }

        /// <summary>Writes the fax server's settings (adds them when new) and tells the fax server.</summary>
        public void SetFaxServerSettings(FaxServerConfigEntry settings)
        {
            TFaxServerConfigEnum.TFaxServerConfigEntry saved = Update(settings.ToTransport());
            settings.FromTransport(saved);
            Call(c => c.NotifyFaxServerSettings(saved.m_ServerID));
        }

        /// <summary>The fax server's channels.</summary>
        public List<FaxChannelEntry> EnumFaxChannels()
        {
            return TransportFields.Entries<TFaxChannelEnum.TFaxChannelEntry>(GetServerConfig(true).m_TFaxChannelEnum).Select(e => new FaxChannelEntry(e)).ToList();
        }

        /// <summary>Adds a channel to the fax server.</summary>
        public void AddFaxChannel(FaxChannelEntry channel)
        {
            TFaxServerConfigEnum.TFaxServerConfigEntry config = GetServerConfig(true);
            List<TFaxChannelEnum.TFaxChannelEntry> channels = TransportFields.Entries<TFaxChannelEnum.TFaxChannelEntry>(config.m_TFaxChannelEnum).ToList();
            TFaxChannelEnum.TFaxChannelEntry added = channel.ToTransport();
            TransportFields.SetForeignKey(added, "m_ServerID", config.m_ServerID);
            channels.Add(added);
            config.m_TFaxChannelEnum = TransportFields.Enum<TFaxChannelEnum, TFaxChannelEnum.TFaxChannelEntry>(channels, new TFaxChannelEnum.TFaxChannelEntry[0]);
            Update(config);
        }

        /// <summary>
        /// The fax channel licences: channels configured (<paramref name="numUsed"/>), channels licensed
        /// (<paramref name="totalLicenses"/>) and licensed channels left (<paramref name="numUnused"/>).
        /// </summary>
        public void GetTotalLicenses(out uint numUsed, out uint totalLicenses, out int numUnused)
        {
            uint users = 0, channels = 0, userResult = 0, channelResult = 0;
            m_Admin.Call(c => c.GetTotalLicenses(out users, out channels, out userResult, out channelResult));
            numUsed = (uint)EnumFaxChannels().Count;
            totalLicenses = channels;
            numUnused = (int)totalLicenses - (int)numUsed;
        }

        public override void FreeForReuse()
        {
            base.FreeForReuse();
            m_Config.FreeForReuse();
            m_Admin.FreeForReuse();
        }

        private TFaxServerConfigEnum.TFaxServerConfigEntry GetServerConfig(bool includeChannels)
        {
            TFaxServerConfigEnum.TFaxServerConfigEntry config = TransportFields.Entries<TFaxServerConfigEnum.TFaxServerConfigEntry>(m_Config.Call(c => c.GetEnum(includeChannels, false))).FirstOrDefault();
            if (config == null)
            {
                throw new SConfigException("The store holds no fax server configuration");
            }
            return config;
        }

        private TFaxServerConfigEnum.TFaxServerConfigEntry Update(TFaxServerConfigEnum.TFaxServerConfigEntry config)
        {
            TFaxServerConfigEnum tEnum = TransportFields.Enum<TFaxServerConfigEnum, TFaxServerConfigEnum.TFaxServerConfigEntry>(new[] { config }, new TFaxServerConfigEnum.TFaxServerConfigEntry[0]);
            m_Config.Call(c => c.updateEnum(ref tEnum));
            return TransportFields.Entries<TFaxServerConfigEnum.TFaxServerConfigEntry>(tEnum).FirstOrDefault() ?? config;
        }
    }
}
