using System;

namespace LanvaNex
{
    namespace Datamanager
    {
        public enum ReportStatus
        {
            New = 0,
            Generated = 1,
            Cancelled = 2
        };
        public enum ReportType
        {
            ForBilling = 0,
            ForInfo = 1,
            ForwardingManual = 2
        }
        public enum RoleMembershipType
        {
            RoleMembersUser = 0,
            RoleMembersGroup = 1,
            RoleMembersServerLocalGroup = 2,
            RoleMembersSID = 3,
            RoleMemberIpPbxUser = 4
        };

        // definition for Property RoutingType in LinkLine
        public enum RoutingMatchType
        {
            NoneRoutingMatchType = 0,
            RoutedNumberEntry = 1,
            PublicAccessPrefix = 2,
            PortAccessPrefix = 3
        }

        public enum SCallingPartyNumberSignalingTemplate
        {
            /// <summary>
            /// Stored values are numeric, so members keep their explicit numbers; a new template
            /// goes at the end rather than renumbering existing ones.
            /// </summary>
            SignalMatchingOriginatorNumberOrSuppressNumber = 0,
            AlwaysSignalOriginatorNumber = 1,
            AlwaysSignalSpecificNumber = 2,
            // rejects call in case dei mehrfach gew√ºhlt wuden soll
            SignalMatchingOriginatorOrRejectCall = 3,
            SignalMatchingOriginatorNumberOrSignalMatchingRedirectorNumberOrSuppressNumber = 4,
            AlwaysSuppressNumber = 5,
            // signalisiert fremde nuummer wenn die des originators nicht passt
            SignalMatchingOriginatorNumberOrSignalSpecificNumber = 6,
            SignalMatchingRedirectorNumberOrSignalMatchingOriginatorNumberOrSuppressNumber = 7,
            // rejects call in case der redirector nicht matched
            SignalMatchingRedirectorNumberOrSignalMatchingOriginatorNumberOrRejectCall = 8,
            SignalMatchingRedirectorNumberOrSignalMatchingOriginatorNumberOrSignalSpecificNumber = 9,
            SignalMatchingOriginatorNumberOrSignalMatchingRedirectorNumberOrRejectCall = 10,
            SignalMatchingOriginatorNumberOrSignalMatchingRedirectorNumberOrSignalSpecificNumber = 11
        };

        ///*********************************************************
        /// license definitions section
        ///*********************************************************

        public enum SCl4LicenseLimitType            // license limitation type (temporary, until date, etc.)
        {
            SCl4LLTUnlimited = 0,          // standard
            SCl4LLTByNumberOfDays = 1,          // limited license
            SCl4LLTByDate = 2,          // license expires at fixed date
            /// <summary>
            /// Unknown means the limit has not been read yet, not that no limit applies.
            /// </summary>
            SCl4LLTUnknown = 3           // unknown (not initialized yet)
        };

        public enum SCl4LicenseResult
        {
            /// <summary>
            /// Results 0 to 5 are success variants and 6 onward are failures; a new success kind
            /// placed after 5 would fall into the failure range for any check by value.
            /// </summary>
            SCl4LRSuccess = 0,
            SCl4LRSuccessLimited = 1,      // license success on limited license
            SCl4LRSuccessHardwareChange = 2,      // license success hardware signature violated within "grace period"; new license entered
            SCl4LRSuccessEvaluation = 3,      // evaluation license (may expire!)
            SCl4LRSuccessExpired = 4,      // expired license
            SCl4LRSuccessUpdateLicenseRequired = 5,      // current license is limited license; after that another update is required
            SCl4LRFailure = 6,
            SCl4LRDecryptionFailed = 7,
            SCl4LRSignatureVerificationFailed = 8,
            SCl4LRWrongProductID = 9,
            SCl4LRWrongOEMID = 10,
            SCl4LRWrongVersionID = 11,
            SCl4LRNoLicenseInstalled = 12,
            SCl4LRAllLimitedLicensesExpired = 13,
            SCl4LRAllLicensesExpired = 14,
            SCl4LROnlyExpiredEvaluation = 15,
            SCl4LRKeyIsBetaFailure = 16,
            SCl4LRKeyIsDeletedFailure = 17,
            SCl4LRKeyAllreadyExisted = 18,
            SCl4LRDemokeyNotAdded = 19,
            /// <summary>
            /// Prefix casing differs from the other members; code referring to this member must use
            /// it exactly as written.
            /// </summary>
            SCL4LRHardwareNotValid = 20,
            SCl4LRLimitedKeyNotFound = 21,
            SCl4LROtherServerExist = 22,
            SCl4LRServerCompactLimitation = 23,
            SCl4LRServerAlbinoniExist = 24,
        };

        public enum SCl4LicenseType                 // license type (limited, permanent, invalid)
        {
            SCl4LTPermanent = 0,
            SCl4LTLimited = 1,
            SCl4LTInvalidLicense = 2,
            SCl4LTPermanentChangedHw = 3,              // new hardware signature in effect (also expired)
            SCl4LTLimitedExpired = 4,
            SCl4LTPermanentExpired = 5,
            /// <summary>
            /// Unknown means the type cannot be told at the moment, not that the licence is
            /// invalid.
            /// </summary>
            SCl4LTUnknown = 6,           // license type is not known at the moment
        };

        ///*********************************************************
        /// Link Manager definitions section
        ///*********************************************************

        public enum SLinkType                       // link type
        {
            /// <summary>
            /// For locally managed links the link settings come from the configuration data.
            /// </summary>
            LinkTypeLocallyManaged = 0,                  // managed by Phone Manager of this server
            LinkTypeRemotelyManaged = 1                  // managed (by its own phone manager) on a different server
                                                         //if LocallyManaged these values are defined in Configdata !!!
        };

        public enum STrunkConnectionType            // connection type (line connected to gw.)
        {
            SubPbx = 0,
            PSTN = 1,
            /// <summary>
            /// Using a master PBX connection requires a licence.
            /// </summary>
            MasterPbx = 2                   // Connection type master PBX (license is needed)
        };

        public enum SRLClientStatus                 // status of a routing link client
        {
            AccessGranted = 0,
            Expired = 1,
            AccessDenied = 2,
            Deactivated = 3
        };

        public enum UserViewQuery                   // queries for user view
        {
            /// <summary>
            /// Returns either one user or none.
            /// </summary>
            UserID = 0,                  // query on user id (one user returned or none)
            UserName = 1,
            H323Alias = 2,
            NTAccount = 3,
            ObleRoPin = 4,
            AutoLoginPhone = 5,
            CurrentUserDevices = 6,
            LoginID = 7,
            AllMEUs = 8,
            MIN = 9,
            ALL = 10
        };

        // interconnection topology types
        public enum SiteConnectionType              // type of site connection
        {
            None = 0,
            Tight = 1,         // light pipe
            Loose = 2,         // sip trunk
            // port kinds the sync manager reads from Port.SiteConnectionType
            FullPresenceSyncedPort = 3,
            PresenceSyncedPortWithoutGUI = 4,
            NoGUIPort = 5
        };

        public enum SLogCDRMode                     // SLogCDRMode definition
        {
            LogCDRModeOff = 0,
            LogCDRModeTextfile = 1,
            LogCDRModeDatabase = 2,
            /// <summary>
            /// This mode cannot be chosen by configuration.
            /// </summary>
            LogCDRModeInternal = 3      // not programmable
        };

        public enum SDayOfWeek                      // DayOfWeek definition
        {
            /// <summary>
            /// Numbering starts at Sunday = 0, so values match System.DayOfWeek one to one and can
            /// be cast directly.
            /// </summary>
            Sunday = 0,
            Monday = 1,
            Tuesday = 2,
            Wednesday = 3,
            Thursday = 4,
            Friday = 5,
            Saturday = 6
        }


        public enum SRecDirection
        {
            RecDirectionBoth = 0,
            RecDirectionIncoming = 1,
            RecDirectionOutgoing = 2
        }

        //********************************************************
        //		definition section ServerSoftware
        //********************************************************
        // ConfigDataDomainControler
        public enum StandbyServerType               // standby server type to define server behavior
        {
            Standalone = 0,   // stand alone server (default)
            Master = 1,   // master server in a redundant environment
            Standby = 2,   // standby in a redundant environment
            /// <summary>
            /// This server was part of a master and standby pair and must not be switched back into
            /// standby use.
            /// </summary>
            StandaloneMasterCfgd = 3,      // stand alone server (was master standby) not to enable again
            CompatibleSource = 4           // standby server that keeps its own counters (section StandbyServer)
        }

        // ConfigDataDomainControler
        public enum StandbyClientType               // standby client type to define client behavior
        {
            /// <summary>
            /// Zero is the default, so a client with no setting is excluded from standby use.
            /// </summary>
            Client_Unknown = 0,          // default: client is disabled for standby use
            Client_Server = 1,          // client can be server
            Client_LinkMgr = 2,          // this client is a link manager
            Client_PhoneMgr = 3,          // this client is a phone master
            Client_Gateway = 4,          // this client is a gateway
            Client_PhoneCtrl = 5,          // this client is a device (was phone) controller
            Client_ConferenceMgr = 6,           // this client is a conference manager
            Client_FaxServer = 7,           // this client is a fax server
            Client_Mem = 8,           // this client is an SMP
            Client_FaxPrinterGw = 9,           // this client is a fax printer gateway
            Client_3pcc = 10               // this client is a 3pcc
        }

        // implements command: DSetSCl4ModuleConfiguration
        public enum SDriveType                      // drive type to define sasabled drives for Call Recording
        {
            /// <summary>
            /// Members follow the order of System.IO.DriveType, so values can be cast between the
            /// two.
            /// </summary>
            Unknown = 0,      // drive type is unknown
            NoRootDirectory = 1,      // drive does not exist
            Removable = 2,      // removable drive (e.g. floppy)
            Fixed = 3,      // fixed disk
            Network = 4,      // network drive
            CDRom = 5,      // CD-Rom drive
            Ram = 6       // RAM drive
        }

        // implements command: DSetSCl4ModuleConfiguration
        public enum VoiceMessageQuotaHandling         // switch to configure voice message quota handling
        {
            StopRecording = 0,
            DeleteOldRecording = 1
        }

        public enum VoiceTranscriptionEnabled
        {
            /// <summary>
            /// Zero is the default, so users without a setting fall back to the server choice.
            /// </summary>
            UseServerDefault = 0,
            Disabled = 1,
            Enabled = 2
        }

        public enum SCl5CheckLinkAddressResult      // reseth code of DServerCheckLinkAddress command
        {
            /// <summary>
            /// Values start at 1, so a default-initialised result of 0 matches no member and cannot
            /// be read as success.
            /// </summary>
            SCl5CLARSuccess = 1,
            SCl5CLARInvalidNameFormat = 2,
            SCl5CLARNameResolutionFailed = 3,
            SCl5CLARConnectionFailed = 4
        }

        //********************************************************
        //		definition section file list
        //********************************************************
        // ConfigSharedFileDefinitions 
        // Defines the type of the signal data style on the server 
        public enum SignalType
        {
            /// <summary>
            /// Members from Status onward are single bits, so several signal kinds can be combined
            /// with bitwise OR; Unknown is zero and carries no bit.
            /// </summary>
            Unknown = 0,
            Status = 1,
            IncomingCalls = 2,
            StatusExtended = 4,
            CallForwardingState = 8,
            CallForwardingStateExtended = 16,
            UserState = 32,
            InstantMessaging = 64,
            InterCom = 128,
            Signal = 256,
            /// <summary>
            /// MaxSignalType is one bit above the highest real kind, so it bounds the range rather
            /// than naming a signal; a new kind placed here would need it moved up.
            /// </summary>
            MaxSignalType = 512
        }

        //********************************************************
        //		definition section PhoneCtrl
        //********************************************************
        // definition for Property Spcstate in PhoneCtrl  
        public enum SPCState
        {
            SPCStateAccepted = 0,
            SPCStateNotAccepted = 1,
            SPCStateAskedForCallback = 2,
            SPCStateCalledBack = 3,
            SPCStateDiverted = 4,
            SPCStateDivertedVoicemail = 5,
            SPCStateUnknown = 6,
            SPCStateAcceptedByTransfer = 7,
            // Names the call list readers of the REST services use (8 and up).
            Answered = 8,
            Cancelled = 9,
            Rejected = 10,
            Busy = 11,
            Unreachable = 12,
            INCOMING = 13,
            INCOMING_TRANSFERRED = 14,
            OUTGOING = 15,
            OUTGOING_TRANSFERRED = 16,
            REDIAL = 17,
            REDIAL_TRANSFERRED = 18,
            CONNECTED = 19,
            CONNECTED_TRANSFERRED = 20
        };
        // definition for Property SPhoneCtrlState in PhoneCtrl 
        public enum SPhoneCtrlState
        {
            SPhoneCtrlStateIdle = 0,
            SPhoneCtrlStateScanning = 1,
            SPhoneCtrlStateWaitingforScan = 2
        };
        public enum SPCBState
        {
            SPCBStateNoCallback = 0,
            SPCBStateCallbackRequested = 1,
            SPCBStateCallbackCompleted = 2,
            SPCBStatePhoneCallDeleted = 3
        };

        // definition for Property DtmfMode in PhoneCtrl
        public enum SIPDTMFMode
        {
            None = 0,
            Rfc2833_Event = 1,
            InfoMethod_DtmfRelay = 2,
            Rfc2833_Wave = 3,
            Inband = 4
        }

        //********************************************************
        //		definition section SPBook, SIMEBook, SWatchList
        //********************************************************
        public enum SPhoneBookEntryStatus           // phone book entry status
        {
            SPBEStatusLoggedOff = 0,
            SPBEStatusLoggedOn = 1,
            SPBEStatusActive = 2,
            SPBEStatusUnknown = 3
        };


        //Telephony definition section
        // definition for Property CLI51NumberFormat
        // used in STrunk
        public enum SIPNumberFormat
        {
            None = 0,
            FromHeaderSIPURI = 1,
            FromHeaderDisplayName = 2,
            RFC3325 = 3
        }

        // Defined as an enum for strongly typed Php calls
        public enum SIPAuthMode
        {
            SIPAuthModeOff = 0,
            SIPAuthModeAlways = 1,
            SIPAuthModeUseServerDefault = 2
        };

        public enum UserEmailAddressType  // user email address type definition, used in method add/get/modifyUserEmailAddress
        {
            /// <summary>
            /// This is the only address type, so every stored user email address is personal.
            /// </summary>
            PersonalEmailAddress = 0			// email address of user
        }

        public enum UserMediaEncryptionType
        {
            /// <summary>
            /// User and server media encryption share the same numbering, so a value can be cast
            /// across the two enums.
            /// </summary>
            No = 0,   // encrypt media streams: off
            Preferred = 1,   // encrypt media streams: on, if possible
            Mandatory = 2    // encrypt media streams: mandatory
        }
        public enum ServerMediaEncryptionType
        {
            No = 0,   // encrypt media streams on server side: off
            Preferred = 1,   // encrypt media streams on server side: on, if possible
            Mandatory = 2    // encrypt media streams on server side: mandatory
        }
    }
}
