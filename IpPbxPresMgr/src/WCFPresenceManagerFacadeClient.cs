/*
 * Client-side proxy for the presence manager facade contract: each method hands its arguments
 * unchanged to the channel that ClientBase builds for the endpoint picked by the constructor, and
 * returns whatever the remote call returns. No state is kept between calls other than that
 * channel. A local Version data contract is declared alongside, so that GetVersion results
 * deserialize into a type whose property setters raise change notifications. The
 * DebuggerStepThrough attribute makes the debugger step over these forwarding methods instead of
 * into them.
 */
using System;

using IpPbxCDSSharedServiceLib.CDS;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using System.Security.Cryptography.X509Certificates;

namespace IpPbxPresMgr
{
    namespace WCFPresMgrFacade
    {
        //
        // Client class for WCF
        // ******************************

        // 
        // WCFPresenceManagerFacadeClient makes it easier to call methods on the client side. 
        // In order to call methods, client simply needs to create an instance of 
        // WCFPresenceManagerFacadeClient class and call respective methods
        // e.g. client.ReadConfiguration() to call the method on the service end
        //

        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
        public class WCFPresenceManagerFacadeClient : System.ServiceModel.ClientBase<IWCFPresenceManagerFacade>, IWCFPresenceManagerFacade
        {
            /// <summary>
            /// Uses the endpoint configured for the IWCFPresenceManagerFacade contract in the
            /// application configuration, so that configuration must provide one for the contract.
            /// </summary>
            public WCFPresenceManagerFacadeClient()
            {
            }

            /// <summary>
            /// Selects a named endpoint element from the configuration, so the name must match an
            /// entry there.
            /// </summary>
            public WCFPresenceManagerFacadeClient(string endpointConfigurationName) :
                base(endpointConfigurationName)
            {
            }

            /// <summary>
            /// Takes the binding and behaviors from the named configuration entry but replaces its
            /// address with remoteAddress, which must parse as a URI.
            /// </summary>
            public WCFPresenceManagerFacadeClient(string endpointConfigurationName, string remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
            {
            }

            /// <summary>
            /// Same as the string overload, except that the caller supplies the address as an
            /// EndpointAddress object.
            /// </summary>
            public WCFPresenceManagerFacadeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
                base(endpointConfigurationName, remoteAddress)
            {
            }

            /// <summary>
            /// Builds the endpoint entirely from the caller's binding and address, with no
            /// configuration lookup.
            /// </summary>
            public WCFPresenceManagerFacadeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
                base(binding, remoteAddress)
            {
            }

            /// <summary>
            /// Blocks until the service replies; a communication failure or service fault arrives
            /// here as an exception from the channel, not as a null result.
            /// </summary>
            public TPresenceConfiguration ReadConfiguration()
            {
                return base.Channel.ReadConfiguration();
            }

            /// <summary>
            /// Both arrays are forwarded as they are; no check on their lengths or on null is made
            /// here.
            /// </summary>
            public void SetMultiplePhonebookStatus(UserPhonebookStatus[] aUserStatusList, UserPhonebookRichStatus[] aRichUserStatusList)
            {
                base.Channel.SetMultiplePhonebookStatus(aUserStatusList, aRichUserStatusList);
            }

            /// <summary>
            /// Returns the Version class declared below, not System.Version, because a type in the
            /// enclosing namespace hides the one imported by using System.
            /// </summary>
            public Version GetVersion()
            {
                return base.Channel.GetVersion();
            }

            /// <summary>
            /// CallbackAddress is only carried along to the service; this client makes no use of it
            /// itself.
            /// </summary>
            public void ReceiveSyncMessage(int iPortID, string SyncMessage, string CallbackAddress)
            {
                base.Channel.ReceiveSyncMessage(iPortID, SyncMessage, CallbackAddress);
            }

            public void UpdateCallbackAddress(int portId, string callbackAddress)
            {
                base.Channel.UpdateCallbackAddress(portId, callbackAddress);
            }

            public void SetIpPbxSrvRunningState(bool bIsRunning)
            {
                base.Channel.SetIpPbxSrvRunningState(bIsRunning);
            }

            public void OnActivate(bool bIsMaster)
            {
                base.Channel.OnActivate(bIsMaster);
            }

            public void OnDeactivate()
            {
                base.Channel.OnDeactivate();
            }

            public void UpdateActiveCallList(TActiveCall[] aNewActiveCalls, int[] aRemovedActiveCalls)
            {
                base.Channel.UpdateActiveCallList(aNewActiveCalls, aRemovedActiveCalls);
            }

            public void AddUserDevice(string sSessionID, TUserDevice tUserDevice)
            {
                base.Channel.AddUserDevice(sSessionID, tUserDevice);
            }

            public void RemoveUserDevice(int iUserID, string sIpAddress, string sSessionID)
            {
                base.Channel.RemoveUserDevice(iUserID, sIpAddress, sSessionID);
            }

            public void AddTrunkDevice(string sSessionID, TTrunkDevice tTrunkDevice)
            {
                base.Channel.AddTrunkDevice(sSessionID, tTrunkDevice);
            }

            public void RemoveTrunkDevice(int iTrunkID, string sIpAddress, string sSessionID)
            {
                base.Channel.RemoveTrunkDevice(iTrunkID, sIpAddress, sSessionID);
            }

            public void AnnounceUserPresenceDataChange(int iUserId)
            {
                base.Channel.AnnounceUserPresenceDataChange(iUserId);
            }

            /// <summary>
            /// Carries no data; a normal return only shows that the channel and the service
            /// answered.
            /// </summary>
            public void Ping()
            {
                base.Channel.Ping();
            }

            public void ResetDeviceLists()
            {
                base.Channel.ResetDeviceLists();
            }

            public void ReceiveAvatarBitmapsMessage(int iPortID, TAvatarBitmap[] bitmaps)
            {
                base.Channel.ReceiveAvatarBitmapsMessage(iPortID, bitmaps);
            }

        }

        /// <summary>
        /// Its data contract name and namespace are those of a Version type in the System
        /// namespace, so the four integer members use the underscore-prefixed names found on the
        /// wire rather than ordinary property names.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [global::System.Diagnostics.DebuggerStepThroughAttribute()]
        [global::System.Runtime.Serialization.DataContractAttribute(Name="Version", Namespace="http://schemas.datacontract.org/2004/07/System")]
        [global::System.SerializableAttribute()]
        public class Version : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
            
            /// <summary>
            /// Holds incoming elements that this class does not declare, so they are kept if the
            /// object is sent back; NonSerialized keeps the field out of binary serialization.
            /// </summary>
            [global::System.NonSerializedAttribute()]
            private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
            
            private int _BuildField;
            
            private int _MajorField;
            
            private int _MinorField;
            
            private int _RevisionField;
            
            [global::System.ComponentModel.BrowsableAttribute(false)]
            public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
                get {
                    return this.extensionDataField;
                }
                set {
                    this.extensionDataField = value;
                }
            }
            
            /// <summary>
            /// With IsRequired, deserialization fails when the incoming message lacks this element,
            /// instead of leaving the value at 0.
            /// </summary>
            [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
            public int _Build {
                get {
                    return this._BuildField;
                }
                set {
                    // Notifies only on a real change: setting _Build from 3 to 3 does nothing,
                    // while setting it from 3 to 4 stores 4 and raises PropertyChanged with the
                    // name "_Build".
                    if ((this._BuildField.Equals(value) != true)) {
                        this._BuildField = value;
                        this.RaisePropertyChanged("_Build");
                    }
                }
            }
            
            [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
            public int _Major {
                get {
                    return this._MajorField;
                }
                set {
                    if ((this._MajorField.Equals(value) != true)) {
                        this._MajorField = value;
                        this.RaisePropertyChanged("_Major");
                    }
                }
            }
            
            [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
            public int _Minor {
                get {
                    return this._MinorField;
                }
                set {
                    if ((this._MinorField.Equals(value) != true)) {
                        this._MinorField = value;
                        this.RaisePropertyChanged("_Minor");
                    }
                }
            }
            
            [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
            public int _Revision {
                get {
                    return this._RevisionField;
                }
                set {
                    if ((this._RevisionField.Equals(value) != true)) {
                        this._RevisionField = value;
                        this.RaisePropertyChanged("_Revision");
                    }
                }
            }
            
            /// <summary>
            /// Raised by each of the four property setters after a changed value has been stored.
            /// </summary>
            public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
            
            protected void RaisePropertyChanged(string propertyName) {
                // Copying the delegate to a local first means that a handler removed on another
                // thread between the null check and the call cannot cause a null reference.
                global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
                if ((propertyChanged != null)) {
                    propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
