using System;
using System.Net.Security;
using System.ServiceModel;

namespace SWConfigDataSharedLib.Config
{
    public partial class Config
    {
        /// <summary>The setup facade's contract as the store hosts it (operation used here only).</summary>
        [ServiceContract(Name = "ISetupFacade", Namespace = "http://tempuri.org/", ProtectionLevel = ProtectionLevel.None)]
        public interface ISetupModusQuery
        {
            [OperationContract]
            bool IsSetupModusEnabled();
        }

        /// <summary>Base name and service of the store's setup facade endpoint.</summary>
        public const string SetupFacadePath = "ConfigDatastore/CSetupFacadeImpl";

        /// <summary>
        /// Asks the configuration store at <paramref name="ipAddress"/>:<paramref name="tcpPort"/>
        /// whether it runs in setup mode, over its net.tcp setup facade, which the store hosts
        /// without authentication of its own. Throws when no store answers there.
        /// </summary>
        public static bool GetSetupModusEnabled(string ipAddress, int tcpPort)
        {
            var binding = new NetTcpBinding(SecurityMode.None);
            binding.OpenTimeout = TimeSpan.FromSeconds(10);
            binding.SendTimeout = TimeSpan.FromSeconds(20);
            var address = new EndpointAddress(string.Format("net.tcp://{0}:{1}/{2}", ipAddress, tcpPort, SetupFacadePath));
            var factory = new ChannelFactory<ISetupModusQuery>(binding, address);
            ISetupModusQuery channel = null;
            try
            {
                channel = factory.CreateChannel();
                bool bEnabled = channel.IsSetupModusEnabled();
                ((IClientChannel)channel).Close();
                factory.Close();
                return bEnabled;
            }
            catch
            {
                if (channel != null)
                    ((IClientChannel)channel).Abort();
                factory.Abort();
                throw;
            }
        }
    }
}
