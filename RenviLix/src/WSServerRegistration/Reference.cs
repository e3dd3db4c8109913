namespace RenviLix.WSServerRegistration {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Runtime.Serialization.DataContractAttribute(Name="TReportingPeriod", Namespace="http://schemas.datacontract.org/2004/07/SWConfigDataSharedLib.Exceptions")]
    [System.SerializableAttribute()]
    public partial class TReportingPeriod : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid ReportingPeriodIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ValidFromField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime ValidToField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ReportingPeriodID {
            get {
                return this.ReportingPeriodIDField;
            }
            set {
                this.ReportingPeriodIDField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ValidFrom {
            get {
                return this.ValidFromField;
            }
            set {
                this.ValidFromField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime ValidTo {
            get {
                return this.ValidToField;
            }
            set {
                this.ValidToField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WSServerRegistration.IServerRegistrationFacade")]
    public interface IServerRegistrationFacade {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerRegistrationFacade/TestConnection", ReplyAction="http://tempuri.org/IServerRegistrationFacade/TestConnectionResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SWConfigDataSharedLib.Exceptions.TException), Action="http://tempuri.org/IServerRegistrationFacade/TestConnectionTExceptionFault", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/SWConfigDataSharedLib.Exceptions")]
        void TestConnection();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerRegistrationFacade/RegisterClient", ReplyAction="http://tempuri.org/IServerRegistrationFacade/RegisterClientResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SWConfigDataSharedLib.Exceptions.TException), Action="http://tempuri.org/IServerRegistrationFacade/RegisterClientTExceptionFault", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/SWConfigDataSharedLib.Exceptions")]
        System.Guid RegisterClient(out System.Guid ResellerID, out bool accessGranted, out string ServerSerialNumber, System.Guid KnwonClientID, System.Guid KnwonResellerClientID, string name, string server, string cryptedConnectionString);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServerRegistrationFacade/GetReportingPeriods", ReplyAction="http://tempuri.org/IServerRegistrationFacade/GetReportingPeriodsResponse")]
        [System.ServiceModel.FaultContractAttribute(typeof(SWConfigDataSharedLib.Exceptions.TException), Action="http://tempuri.org/IServerRegistrationFacade/GetReportingPeriodsTExceptionFault", Name="TException", Namespace="http://schemas.datacontract.org/2004/07/SWConfigDataSharedLib.Exceptions")]
        RenviLix.Transport.TReportingPeriod[] GetReportingPeriods(System.Guid ClientID);
    }
}
