using IpPbxCDSSharedServiceLib.CommonModules;
using System;
using System.Runtime.Serialization;


namespace IpPbxCDSSharedServiceLib.CDS.DataContracts
{
    #region Data types defined for serialization purposes

    /// <summary>
    /// The values are implicit and ordinal, so new members must be added at the end.
    /// </summary>
    public enum ENumberStatus
    {
        Free,
        Busy,
        Disabled,
        Alerted,
        /// <summary>Calls to the number are accepted by the device (wins over Busy).</summary>
        Accept,
        /// <summary>Calls to the number are refused by the device (wins over every other state).</summary>
        Deny
    };

    /// <summary>
    /// Holds a single member.
    /// </summary>
    public enum EUserStatusType
    {
        Away
    }


    /// <summary>
    /// This enum is used to keep track of the type of device a user is logged in to a certain
    /// site. It's neccessary to keep track of port logins and logins via other applications
    /// in order to determine whether a TAPI redirect even has any chance of
    /// suceeding or not (or even to forego alerting users at remote sites in the first place).
    /// </summary>
    /// <remarks>IMPORTANT NOTE: This enum MUST resemble the type TLoginSessionInfo.SessionType !!
    /// If you add/remove enum elements in TLoginDeviceType this MUST be done for SessionType as well !!</remarks>
    [DataContract(), Serializable()]
    public enum LoginDeviceType
    {
        /// <summary> 
        /// If there is no login type... 
        /// </summary>
        [EnumMember]
        LoginDeviceTypeDefault = 0x01,

        /// <summary> 
        /// The communications port is a customer communications client 
        /// </summary>
        [EnumMember]
        LoginDeviceTypeCOMClient = 0x02,

        /// <summary> 
        /// The device is a generic phone (internal or external). 
        /// </summary>
        [EnumMember]
        LoginDeviceTypePhone = 0x04,

        /// <summary> 
        /// The device is a portable phone. 
        /// </summary>
        [EnumMember]
        LoginDeviceTypePortablePhone = 0x08,

        /// <summary> 
        /// The device is a SIP phone. 
        /// </summary>
        [EnumMember]
        LoginDeviceTypeSIP = 0x10,

        /// <summary> 
        /// Device is a physical port via port manager
        /// </summary>
        [EnumMember]
        LoginDeviceTypePort = 0x20,

        /// <summary> 
        /// A peer CSS device
        /// </summary>
        [EnumMember]
        LoginDeviceTypeExternal = 0x40,

        /// <summary> 
        /// Mobile/ android apps
        /// </summary>
        [EnumMember]
        LoginDeviceTypeMobile = 0x80,

        /// <summary>Registration-less (e.g. web) applications</summary>
        [EnumMember]
        RegLessApplication = 0x100
    }

    #endregion

}
