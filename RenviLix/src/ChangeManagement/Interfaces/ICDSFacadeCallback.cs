/*
 * WCF callback contract through which the server pushes change notifications to connected clients.
 * ICallbackFacade names it as its CallbackContract, so sessions opened through that facade receive
 * these calls. Every operation except OnLogoffDevice is one-way: the server sends without waiting
 * for the client to process it. Most operations pair a TChangeInfo with the changed configuration
 * object, and the global configuration ones also pass the names of modified properties. The
 * contract's protection is None, but four operations carrying a key, SIP credentials, DCF device
 * data or provisioning settings raise it to EncryptAndSign.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Net.Security;
using RenviLix.Server.PhonebookManager;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Info;
using RenviLix.ChangeManagement.Detection.Partials;
using TPhoneUser = RenviLix.Transport.Users.TPhoneUser;
using TPhoneUserClient = RenviLix.Transport.PhoneClient.TPhoneUserClient;
using TGlobalFirmware = RenviLix.Transport.Firmware.TGlobalFirmware;
using TRecordingConfig = RenviLix.Transport.GlobalConfig.TRecordingConfig;
using TRemoteConnectorConfig = RenviLix.Transport.SystemSettings.RemoteConnectorConfig.TRemoteConnectorConfig;

namespace RenviLix.ChangeManagement.Interfaces
{
    /// <summary>
    /// Protection None applies to every operation that does not set its own level.
    /// </summary>
    [ServiceContract(ProtectionLevel = ProtectionLevel.None)]
    internal interface ICDSFacadeCallback
    {
        /// <summary>
        /// Carries no configuration object, only the change info and the names of the modified
        /// properties.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnNotifyChanged(TChangeInfo info, List<String> ModifiedProperties);
        [OperationContract(IsOneWay = true)]
        void OnNotifyUserForwardingChanged(TChangeInfo info, TForwardingConfig config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyUserCertificateChanged(TChangeInfo info, String thumbprint);
        [OperationContract(IsOneWay = true)]
        void OnNotifyUserMediaChanged(TChangeInfo info, TUserMediaConfig config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyUserRemoteInquiryChanged(TChangeInfo info, TRemoteInquiry config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyVoiceMailCounterChanged(TChangeInfo info, TVoicemailCounter config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyUserStaticChanged(TChangeInfo info, TUserStatic config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyUserMeuChanged(TChangeInfo info, TUserMeuConfig config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyUserMeuClientChanged(TChangeInfo info, TUserMeuClientConfig config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyUserPhoneChanged(TChangeInfo info, TPhoneUser config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyUserPhoneClientChanged(TChangeInfo info, TPhoneUserClient config);
        /// <summary>
        /// This is the only operation without a TChangeInfo. It identifies a port by host name,
        /// card ID and port ID, alongside a Guid.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnAcitvatePortLed(Guid gID, String strHostname, Int32 iCardID, Int32 iCardPortID);
        /// <summary>
        /// Sends the whole global configuration together with the list of modified property names.
        /// The other global configuration operations below follow the same shape.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnNotifyGlobalConfigChanged(TChangeInfo info, TGlobalConfig config, List<String> ModifiedProperties);
        [OperationContract(IsOneWay = true)]
        void OnNotifyGlobalMediaConfigChanged(TChangeInfo info, TGlobalMediaConfig config, List<String> ModifiedProperties);
        [OperationContract(IsOneWay = true)]
        void OnNotifyGlobalFirmwareConfigChanged(TChangeInfo info, TGlobalFirmware config, List<String> ModifiedProperties);
        [OperationContract(IsOneWay = true)]
        void OnNotifyGlobalRecordingConfigChanged(TChangeInfo info, TRecordingConfig config, List<String> ModifiedProperties);
        [OperationContract(IsOneWay = true)]
        void OnNotifyGlobalUserConfigChanged(TChangeInfo info, TGlobalUserConfig config, List<String> ModifiedProperties);
        [OperationContract(IsOneWay = true)]
        void OnNotifyPortHostEnabledChanged(TChangeInfo info, TPortHostEnabled config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyInternalNumberChanged(TChangeInfo info, TInternalNumber config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyPublicNumberChanged(TChangeInfo info, TPublicNumber config);
        /// <summary>
        /// Besides the membership record, three flags travel with the call: groupOwner, userOwner
        /// and ownerDeleted.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnNotifyMembershipChanged(TChangeInfo info, TMembership config, bool groupOwner, bool userOwner, bool ownerDeleted);
        [OperationContract(IsOneWay = true)]
        void OnSignalRelationChanged(TChangeInfo info, TSignalRelation config);
        [OperationContract(IsOneWay = true)]
        void OnNotifySubstituteNumberChanged(TChangeInfo info, TSubstitutedNumber config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyMobileIndentificationNumberChanged(TChangeInfo info, TMobileIdentificationNumber config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyParallelCallChanged(TChangeInfo info, TParallelCall config);
        /// <summary>
        /// The key is sent as raw bytes, so this operation raises the contract's default
        /// protection None to EncryptAndSign.
        /// </summary>
        [OperationContract(IsOneWay = true, ProtectionLevel = ProtectionLevel.EncryptAndSign)]
        void OnNotifyUserStaticPSKChanged(TChangeInfo info, Byte[] config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyCtiChanged(TChangeInfo info, TCtiSetting config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyUserNTAccountChanged(TChangeInfo info, TUserNTAccount config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyGroupChanged(TChangeInfo info, TGroup config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyLocationEntryChanged(TChangeInfo info, TLocation config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyPublicAccessPrefixChanged(TChangeInfo info, TPublicAccessPrefix config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyFirmwareChanged(TChangeInfo info, TFirmware config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyPhoneBookStatusChanged(TChangeInfo info, TPBXPhonebookStatusEntry2 config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyPhoneBookRichStatusChanged(TChangeInfo info, TPBXPhonebookRichStatusEntry config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyPhoneBookUserEmailAddressChanged(TChangeInfo info, TPBXPhonebookUserEmailAddressData data);
        [OperationContract(IsOneWay = true)]
        void OnNotifyPhoneBookChatUserIdChanged(TChangeInfo info, TPBXPhonebookUserData data);
        /// <summary>
        /// Carries only the change info, with no entry data.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnNotifyPhoneBookReload(TChangeInfo info);
        /// <summary>
        /// Raised to EncryptAndSign so the SIP credentials do not travel under the contract default
        /// of None.
        /// </summary>
        [OperationContract(IsOneWay = true, ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        void OnNotifyUserSipCredentialsChanged(TChangeInfo info, SipCredentials sipCredentials);
        [OperationContract(IsOneWay = true)]
        void OnNotifyUserSystemPhoneChanged(TChangeInfo info, TUserSystemPhone config);
        /// <summary>
        /// DCF device configuration also overrides the contract's None with EncryptAndSign.
        /// </summary>
        [OperationContract(IsOneWay = true, ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        void OnNotifyDcfDeviceConfigurationChanged(TChangeInfo info, DcfDeviceInfo config);
        /// <summary>
        /// Provisioning settings get the same EncryptAndSign override.
        /// </summary>
        [OperationContract(IsOneWay = true, ProtectionLevel = System.Net.Security.ProtectionLevel.EncryptAndSign)]
        void OnNotifyProvisioningSettingsChanged(TChangeInfo info, ProvisioningSettings provisioningSettings);
        /// <summary>
        /// Request-reply: the server waits for the client's bool result, or for the WCF timeout
        /// when the client does not answer, before the call returns.
        /// </summary>
        [OperationContract(IsOneWay = false)]
        bool OnLogoffDevice(int userId, string deviceId);
        [OperationContract(IsOneWay = true)]
        void OnNotifyRemoteConnectorChanged(TChangeInfo info, TRemoteConnectorConfig config);
        [OperationContract(IsOneWay = true)]
        void OnNotifyFeatureChange(TChangeInfo info, FeatureChanges config);
        /// <summary>
        /// The TMessageCount payload is the same type that the call and redial delete actions fill
        /// with NumMessages and an incoming or outgoing changed flag.
        /// </summary>
        [OperationContract(IsOneWay = true)]
        void OnMessageCountChanged(TChangeInfo info, TMessageCount config);
        [OperationContract(IsOneWay = true)]
        void OnDcfFirmwareChanged(TChangeInfo info, IpPbx.Configuration.Controller.Model.Firmware config);
    }
}
