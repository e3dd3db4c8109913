/*
 * Numbers the kinds of notification message, covering line, call, server, audio, chat, device and
 * power events, as contiguous codes from 0 to 47.
 */
namespace IpPbx.Client.Interfaces
{
    public enum PubCLMgrMessages
    {
        /// <summary>
        /// Each value is assigned explicitly, so reordering members leaves the numbers unchanged;
        /// only editing a value changes what a code means.
        /// </summary>
        PubCLMgrLineStateChangedMessage = 0,
        PubCLMgrLineSelectionChangedMessage = 1,
        PubCLMgrLineDetailsChangedMessage = 2,
        PubCLMgrUserDataChangedMessage = 3,
        PubCLMgrCallDetailsMessage = 4,
        PubCLMgrServerDownMessage = 5,
        PubCLMgrServerUpMessage = 6,
        PubCLMgrWaveDeviceChanged = 7,
        PubCLMgrGroupCallNotificationMessage = 8,
        PubCLMgrNameKeyStateChangedMessage = 9,
        PubCLMgrNumberOfLinesChangedMessage = 10,
        PubCLMgrClientShutDownRequest = 11,
        PubCLMgrPowerSuspendMessage = 12,
        PubCLMgrPowerResumeMessage = 13,
        PubCLMgrHandsetStateChangedMessage = 14,
        PubCLMgrSkinPhoneCommandMessage = 15,
        PubCLMgrSkinActionAreaStateChangedMessage = 16,
        PubCLMgrSkinInfoDetailChangedMessage = 17,
        PubCLMgrCallbackOnBusyNotification = 18,
        PubCLMgrAsyncMessage = 19,
        PubCLMgrCtiPairingStateChanged = 20,
        PubCLMgrChatMessage = 21,
        PubCLMgrChatMessageAck = 22,
        PubCLMgrRecordingError = 23,
        PubCLMgrVolumeChanged = 24,
        PubCLMgrAudioModeChanged = 25,
        PubCLMgrMicAdjustLevelMeter = 26,
        PubCLMgrMicAdjustProceedMeter = 27,
        /// <summary>
        /// This is an extended form of the line-state change message. Codes 0 and 28 are separate
        /// values, so matching one does not match the other.
        /// </summary>
        PubCLMgrLineStateChangedMessageEx = 28,
        PubCLMgrPlaySoundFileDxProceedMeter = 29,
        PubCLMgrSIPRegistrationStateChanged = 30,
        PubCLMgrWaveFilePlayed = 31,
        PubCLMgrFirstDataReceived = 32,
        PubCLMgrRegisteredSipDeviceListChanged = 33,
        PubCLMgrDialerStartCallResult = 34,
        /// <summary>
        /// A third line-state change variant, code 35, again separate from codes 0 and 28.
        /// </summary>
        PubCLMgrLineStateChangedMessageEx2 = 35,
        PubCLMgrMediaEncryptionStatusChanged = 36,
        PubCLMgrLateDisconnect = 37,
        PubCLMgrDeviceStateChanged = 38,
        PubCLMgrBlockDialStringChanged = 39,
        PubCLMgrPlaySoundFileState = 40,
        PubCLMgrVoicemailPlayerAudioMode = 41,
        PubCLMgrPluginNotLicensed = 42,
        PubCLMgrCloudConnectorStatus = 43,
        PubCLMgrClientRegisterRequest = 44,
        PubCLMgrCtiDeviceListChanged = 45,
        PubCLMgrCtiDeviceListUnavailable = 46,
        /// <summary>
        /// This is the highest code, 47; a new kind would take 48.
        /// </summary>
        PubCLMgrNewVersionAvailable = 47
    }
}
