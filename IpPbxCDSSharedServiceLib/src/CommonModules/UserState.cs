using System;


namespace IpPbxCDSSharedServiceLib.CommonModules
{
    /// <summary>
    /// Values 3 to 5 match SimpleUserCallState and RichUserState. Keep them aligned if the enums
    /// are converted by number.
    /// </summary>
    [Serializable()]
    public enum SimpleUserState
    {
        Unavailable = 0,
               
        LoggedOff = 1,

        LoggedOn = 2,

        /// <summary>
        /// User currently in an active call, the call is external (i.e. not an internal call)
        /// </summary>
        ActiveExternal = 3,

        /// <summary>
        /// When the user is called, this state is active, we have received post dialed as well as online state and the call is an internal call
        /// </summary>
        Alerting = 4,

        /// <summary>
        /// User currently in an active call, the call is internal (i.e. not an external call)
        /// </summary>
        ActiveInternal = 5
    }


    /// <summary>
    /// The reserved slots 1 and 2 keep the call-state numbers aligned with SimpleUserState.
    /// </summary>
    [Serializable()]
    public enum SimpleUserCallState
    {
        /// <summary>
        /// Not currently in a call
        /// </summary>
        None = 0,

        /// <summary>
        /// Place holder for later use
        /// </summary>
        Reserved1 = 1,

        /// <summary>
        /// Place holder for later use
        /// </summary>
        Reserved2 = 2,

        /// <summary>
        /// User currently in an active call, the call is external (i.e. not an internal call)
        /// </summary>
        ActiveExternal = 3,

        /// <summary>
        /// When the user is called, this state is active, we have received post dialed as well as online state and the call is an internal call
        /// </summary>
        Alerting = 4,

        /// <summary>
        /// User currently in an active call, the call is internal (i.e. not an external call)
        /// </summary>
        ActiveInternal = 5,
        /// <summary>The user is in a call placed through the REST API (remote off-hook).</summary>
        restpiCall = 6,
        /// <summary>A device of the user is alerted (rings).</summary>
        disturbed = 7
    }


    /// <summary>
    /// Repeats SimpleUserState's 0 to 5 and adds the Away and DoNotDisturb states as 6 and 7.
    /// </summary>
    [Serializable()]
    public enum RichUserState
    {
        Unavailable = 0,
        LoggedOff = 1,
        LoggedOn = 2,
        /// <summary>
        /// User currently in an active call, the call is external (i.e. not an internal call)
        /// </summary>
        ActiveExternal = 3,
        /// <summary>
        /// When the user is alerted by an external peer, this state is active as we have received post dialed as well as online state and the call is an internal call
        /// </summary>
        Alerting = 4,
        /// <summary>
        /// User currently in an active call, the call is internal (i.e. not an external call)
        /// </summary>
        ActiveInternal = 5,
        /// <summary>
        /// Appended after the call states, so numbers 0 to 5 keep the same meaning as in the
        /// simpler enums.
        /// </summary>
        Away = 6,
        DoNotDisturb = 7,
        /// <summary>Reported instead of ActiveInternal to a busy-callback subscriber while the user is alerted.</summary>
        AlertingInternal = 8
    }
}
