#pragma warning disable 1591

namespace ZenmeDor.WSServerRegistration {

    /// <summary>
    /// Client of the store's server registration facade (IServerRegistrationFacade), in the form
    /// the service reference generator gives: the caller hands in binding and address.
    /// </summary>
    public partial class ServerRegistrationFacadeClient : System.ServiceModel.ClientBase<IServerRegistrationFacade>, IServerRegistrationFacade {

        /// <summary>
        /// With no arguments, ClientBase takes the endpoint for the contract from the application
        /// configuration.
        /// </summary>
        public ServerRegistrationFacadeClient() {
        }

        public ServerRegistrationFacadeClient(string endpointConfigurationName) :
                base(endpointConfigurationName) {
        }

        public ServerRegistrationFacadeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress) {
        }

        public void TestConnection() {
            base.Channel.TestConnection();
        }

        /// <summary>
        /// The out values are filled from the service's reply; the Guid result is whatever the
        /// service returns.
        /// </summary>
        public System.Guid RegisterClient(out System.Guid ResellerID, out bool accessGranted, out string ServerSerialNumber, System.Guid KnwonClientID, System.Guid KnwonResellerClientID, string name, string server, string cryptedConnectionString) {
            return base.Channel.RegisterClient(out ResellerID, out accessGranted, out ServerSerialNumber, KnwonClientID, KnwonResellerClientID, name, server, cryptedConnectionString);
        }

        public SWConfigDataSharedLib.Entity.TReportingPeriod[] GetReportingPeriods(System.Guid ClientID) {
            return base.Channel.GetReportingPeriods(ClientID);
        }
    }
}

#pragma warning restore 1591
