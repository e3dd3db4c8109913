using IpPbxCDSSharedServiceLib.CDS.DataContracts;

namespace IpPbxPresMgr.PresentityManagement
{
    /// <summary>
    /// Numeric values identify device types and must not be renumbered; obsolete entries keep their
    /// numbers so later values stay stable.
    /// </summary>
    internal enum DeviceType : int
    {
        /// <summary>
        /// Explicit values; a new type goes before MaxDevType, and MaxDevType is raised so it stays
        /// one above the highest real value, now 39.
        /// </summary>
        COMClient               = 1
        ,H323Client             = 2    // obsolete
        ,IP600                  = 3    // obsolete
        ,Gateway                = 4    // obsolete
        ,ISDN                   = 5    // obsolete
        ,Script                 = 6    // not used, internal only
        ,Reserved               = 7    // obsolete
        ,PhoneL6xx              = 8    // obsolete
        ,PhoneL6x               = 9    // obsolete
        ,Link                   = 10   // internal use only
        ,RemoteLink             = 11   // obsolete
        ,Conference             = 12   // internal use only
        ,VelvodexIt                 = 13   // obsolete
        ,VelvodexItCTIMaster        = 14   // obsolete
        ,VelvodexItNow              = 15   // obsolete
        ,S315                   = 16   // obsolete
        ,MEM                    = 17
        ,MEU                    = 18 
        ,_3pccService           = 19   // used 3PCC service application
        ,_3pccVirtualDevice     = 20   // used for call controll from 3PCC application
        ,PhoneDCF               = 21   // obsolete
        ,DesktopAppMacOS        = 22
        ,MobileAppAndroid       = 23
        ,MobileAppIOS           = 24
        ,Dect5xx                = 25
        ,Dect8xx                = 26
        ,SIPClient3rdPty        = 27   // 3rd Pty SIP-Client
        ,SIPClient3rdPtyExtended= 28   // 3rd Pty SIP-Client with capability to do MESSAGE, NOTIFY, PUBLISH
        ,SIPClient3rdPtyNotMEMCompatible = 29    // not MEM compatible SIP-Client
        ,SIPClient3rdPtyDualModeCompatible = 30  // Dual Mode SIP-Client
        ,SIPLink                = 31  // SIP-Link for intersite connections only, Registration needed
        ,SIPLinkNoReg           = 32  // SIP-Link for intersite connections only, Registration not possible
        ,PublicSIPLink          = 33  // only for PublicUnknown incoming calls
        ,SIPLineMgr             = 34  // Swyxware SIP Line Manager
        ,SIPGateway3rdPty       = 35  // obsolete
        ,Fax                    = 36
        ,Fax3rdPty              = 37
        ,MobileApplication      = 38  // only for legacy mobile applications
        ,RegLessApplication     = 39  // only for registration less (e.g. web) applications
        , MaxDevType            = 40
    };
}
