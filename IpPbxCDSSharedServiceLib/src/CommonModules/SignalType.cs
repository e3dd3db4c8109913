using System;


namespace IpPbxCDSSharedServiceLib.CommonModules
{
    /// <summary>
    /// This enum is used to identify the relationship signal type between two entities, like a user i.e. JTAPI address identifier 
    /// and or an entire group of users and their any other attached device.
    /// </summary>
    [Serializable ()]
    public enum SignalType
    {
        /// <summary>
        /// No signal is sent in this context.
        /// </summary>
        Unknown = 0x00,

        /// <summary>
        /// Signal is transmitted to all SIP clients or those participating in the registry to equip users with capability in their
        /// contact database. Older client units that do not support display of the intersite status signal transport can advertise the
        /// same status information clear text by issuing a publication to the SIP clients.
        /// </summary>
        Status = 0x01,

        /// <summary>
        /// Not directly used in status, this flag is used to transmit the availability signal for idle incoming calls of a given user. Older clients may ignore this setting.
        /// </summary>
        IncomingCalls = 0x02,

        /// <summary>
        /// Older client applications support the SIP component interface "Subscribe" method on their registrar objects to monitor basic 
        /// status information that is part of the STatus interface. This is not possible between peer CSS systems (client could not communicate out), this flag
        /// exists to support some of the status content with publications.
        /// </summary>
        StatusExtended = 0x04,

        /// <summary>
        /// Call forwarding reasons (active, forward to voice mail etc.) will be synchronized for this receiver.
        /// This setting currently has no direct user see-able impact. Could be used to further control visibility of numbers.
        /// </summary>
        CallForwardingState = 0x08,

        /// <summary>
        /// This is a place holder and not in use today
        /// </summary>
        CallForwardingStateExtended = 0x10,

        /// <summary>
        /// Binary Status.. Don't Disturb / Away
        /// </summary>
        UserState = 0x20,

        /// <summary>
        /// This flag will causen the status update messages to include information about the
        /// IM session depth.
        /// </summary>
        InstantMessaging = 0x40,

        /// <summary>
        /// This flag will result in incoming intercom signals to be propagated.
        /// </summary>
        InterCom = 0x80,

        /// <summary>
        /// Numerical constant indicating how large the loop is that checks all allowed status signal types
        /// </summary>
        MaxSignalType = 0x100
    }
}
