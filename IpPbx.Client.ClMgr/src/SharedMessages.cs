/*
 * Holds enums for line manager message numbers, number format styles and account registration
 * states, all with explicit values.
 */
namespace IpPbx.Client.ClMgr
{
    /// <summary>
    /// AudioControl casts the manager's raw integers straight to this enum, so each value must stay
    /// as written; integers with no member, such as 14 to 19, match no case.
    /// </summary>
    public enum Message
    {
        LineStateChanged = 0,  
        LineSelectionChanged = 1,  
        LineDetailsChanged = 2,  
        UserDataChangedMessage = 3,
        CallDetails = 4,  
        ServerDown = 5,  
        ServerUp = 6,
        WaveDeviceChanged = 7,
        GroupCallNotification = 8,
        NameKeyStateChangedMessage  = 9,
        NumberOfLinesChanged = 10,
        ClientShutDownRequest = 11,
        PowerSuspendMessage = 12,
        PowerResumeMessage = 13,
        CtiPairingStateChanged = 20,
        VolumeChanged = 24,
        AudioModeChanged = 25,
        LineStateChangedEx = 28,
        SipRegistrationStateChanged = 30,
        WaveFilePlayed = 31,
        FirstDataReceived = 32,
        DeviceStateChanged = 38,
        BlockDialStringChanged = 39,
        ClientRegisterRequest = 44,
        CtiDeviceListChanged = 45
    }

    public enum NumberFormatStyle
    {
        NumberStyleFull = 0,
        NumberStylePlain = 1,
        NumberStyleCanonical = 2,
        NumberStyleFullPublic = 3
    }

    public enum AccountRegistrationState
    {
        AccountRegistered = 0,
        AccountUnregistered = 1,
        AccountRegisterFailed = 2,
        STUNIsPossible = 3,
        STUNNotPossible = 4,
        STUNServerInvalid = 5,
        STUNFailure = 6,
        /// <summary>
        /// Equals the count of the seven states before it.
        /// </summary>
        MaxAccountRegistrationState = 7
    }
}
