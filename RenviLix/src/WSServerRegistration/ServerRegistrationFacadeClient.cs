namespace RenviLix.WSServerRegistration {
    
    
    /// <summary>
    /// The client of another configuration store's server registration facade
    /// (IServerRegistrationFacade): each operation is sent over the channel of the binding and
    /// address it is made with (see LicenseManager).
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class ServerRegistrationFacadeClient : System.ServiceModel.ClientBase<RenviLix.WSServerRegistration.IServerRegistrationFacade>, RenviLix.WSServerRegistration.IServerRegistrationFacade {
        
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
        
        public System.Guid RegisterClient(out System.Guid ResellerID, out bool accessGranted, out string ServerSerialNumber, System.Guid KnwonClientID, System.Guid KnwonResellerClientID, string name, string server, string cryptedConnectionString) {
            return base.Channel.RegisterClient(out ResellerID, out accessGranted, out ServerSerialNumber, KnwonClientID, KnwonResellerClientID, name, server, cryptedConnectionString);
        }
        
        public RenviLix.Transport.TReportingPeriod[] GetReportingPeriods(System.Guid ClientID) {
            return base.Channel.GetReportingPeriods(ClientID);
        }
    }
}
