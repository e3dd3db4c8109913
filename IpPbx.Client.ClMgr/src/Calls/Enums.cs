/*
 * Defines call line states and call directions.
 */
namespace IpPbx.Client.ClMgr.Calls
{
    public enum LineState
    {
        /// <summary>
        /// None sits below the range. The rest number implicitly from Inactive = 0, so inserting or
        /// moving a member renumbers every later one; MaxLineStates comes out as 28.
        /// </summary>
        None = -1,
        Inactive,
        HookOffInternal,
        HookOffExternal,
        Ringing,
        Dialing,
        Alerting,
        Knocking,
        Busy,
        Active,
        OnHold,
        ConferenceActive,
        ConferenceOnHold,
        Terminated,
        Transferring,
        Disabled,
        DirectCall,
        WaitingForControlledDev,
        WaitingForConnect,
        WaitingForConDc,
        WaitingForDiscon,
        WaitingForOnHold,
        WaitingForConfHold,
        WaitingForConfAct,
        WaitingForTransfer,
        WaitingForDialAck,
        WaitingForOnHoldTrans,
        ActiveAlerting,
        ActiveAlertingDc,
        MaxLineStates
    };

    public enum VoiceCallType
    {
        Incoming,
        Outgoing,
        Conference
    };
}
