/*
 * Declares plain enums that the data managers pass around. Every member has an explicit value, so
 * reordering members changes no number, but renaming one changes what ToString and Enum.Parse see.
 * Many of the enums have no members, and two of them give one value two names. Only Recipient is
 * backed by short, to match its smallint column. None carries [Flags], so each value is a single
 * choice and not a bit set.
 */
namespace LanvaNex.Datamanager
{
    // Enums of the data managers that CDataManTypes.cs does not hold: each has the member names
    // its callers use. Values are numbered in that order.
        public enum AppMode
        {
        }

        public enum CallPermission
        {
            /// <summary>
            /// Part and None are both 0, so after a cast or a parse the two cannot be told apart,
            /// and .NET does not fix which name ToString returns for 0. Compare values here, not
            /// names.
            /// </summary>
            Part = 0,
            None = 0,
            All = 2,
            AllInternal = 3,
            /// <summary>
            /// From National (4) to NoRestriction (10) the numbers have no gaps, but 1 has no name.
            /// A cast of 1 gives a value that Enum.IsDefined rejects and that ToString prints as
            /// "1".
            /// </summary>
            National = 4,
            Restricted = 5,
            LocalCalls = 6,
            InternalCalls = 7,
            RegionalCalls = 8,
            NationalCalls = 9,
            NoRestriction = 10,
        }

        /// <summary>
        /// CallStatus has no members, so default(CallStatus) and any int cast to it are undefined
        /// values that ToString prints as their number; 0, for example, gives "0".
        /// </summary>
        public enum CallStatus
        {
        }

        public enum CallingPartyType
        {
            /// <summary>
            /// User and None share 0, which is also the value of a field never assigned, so an
            /// unset CallingPartyType equals both names.
            /// </summary>
            User = 0,
            None = 0,
        }

        /// <summary>
        /// Like the other member-less enums here, this type only carries a number through typed
        /// signatures, and Enum.GetValues returns an empty array for it.
        /// </summary>
        public enum CodecPreferenceModeType
        {
        }

        public enum CodecUserPreferenceModeType
        {
        }

        public enum DefaultAppMode
        {
        }

        public enum DefaultPasswordPolicyEnabled
        {
            /// <summary>
            /// Enabled is 0, the default, so a field never assigned already holds Enabled.
            /// PasswordPolicyEnabled also names 0 Enabled, but the two types still need an explicit
            /// cast between them.
            /// </summary>
            Enabled = 0,
        }

        public enum DefaultVoiceTranscriptionEnabled
        {
        }

        public enum EActivityLogType
        {
            /// <summary>
            /// File is the only member, so any other number cast to EActivityLogType is outside the
            /// defined set.
            /// </summary>
            File = 0,
        }

        public enum EFaxAttachementType
        {
        }

        public enum EFaxChannelControlAction
        {
        }

        public enum EFaxChannelReservationMode
        {
            /// <summary>
            /// NoReservation is 0, so a fresh field starts with this mode.
            /// </summary>
            NoReservation = 0,
        }

        public enum EFaxChannelStatus
        {
            /// <summary>
            /// Idle is 0, so a channel status never assigned reads as Idle.
            /// </summary>
            Idle = 0,
        }

        public enum EFaxDirectionType
        {
        }

        public enum EFaxJobConfirmationMode
        {
        }

        public enum EFaxJobConfirmationToEmailAttachmentFormat
        {
        }

        public enum EFaxJobControlAction
        {
            /// <summary>
            /// faxjobControlDelete is 0, the default, so an action field left unassigned holds
            /// faxjobControlDelete. Assign the intended action explicitly.
            /// </summary>
            faxjobControlDelete = 0,
            faxjobControlStart = 1,
            faxjobControlKeep = 2,
            faxjobControlResend = 3,
            faxjobControlRetry = 4,
            faxjobControlClose = 5,
            faxjobControlDismiss = 6,
        }

        public enum EFaxJobDestinationType
        {
        }

        public enum EFaxJobFaxResolution
        {
        }

        public enum EFaxJobOwnerType
        {
        }

        public enum EFaxJobPriority
        {
        }

        public enum EFaxJobRetryMode
        {
        }

        public enum EFaxJobStatus
        {
            /// <summary>
            /// none is 0, so a status never set reads as none and not as any faxjob state. The
            /// faxjob states take 1 to 15 without gaps.
            /// </summary>
            none = 0,
            faxjobDeletePending = 1,
            faxjobNew = 2,
            faxjobRunning = 3,
            faxjobScheduled = 4,
            faxjobSending = 5,
            faxjobDone = 6,
            faxjobFailed = 7,
            faxjobClosed = 8,
            faxjobDeleted = 9,
            faxjobPartiallydone = 10,
            faxjobPreparing = 11,
            faxjobReceiving = 12,
            faxjobWaiting = 13,
            faxjobKilled = 14,
            faxjobRetryDeletePending = 15,
        }

        public enum EFaxServerConfigConfirmationMode
        {
            ReceiveReportsOnly = 0,
        }

        public enum EFaxServerConfigConfirmationToEmailAttachmentFormat
        {
            Html = 0,
        }

        public enum FaxType
        {
            /// <summary>
            /// None is 0 and the default. Disabled (3) and OFF (6) are distinct numbers, so a test
            /// for one does not match the other.
            /// </summary>
            None = 0,
            Data = 1,
            T38 = 2,
            Disabled = 3,
            Bidirectional = 4,
            FAX_PASS_THROUGH = 5,
            OFF = 6,
            IpPbx = 7,
        }

        public enum FileScope
        {
            /// <summary>
            /// GLOBAL (2) and Global (3) differ only in case and are distinct values, so string
            /// lookups must stay case-sensitive to keep them apart.
            /// </summary>
            FileDataFileDCFVendorPackage = 0,
            User = 1,
            GLOBAL = 2,
            Global = 3,
            ALL = 4,
            Site = 5,
            IpPbx = 6,
            System = 7,
        }

        public enum GroupCallingType
        {
            /// <summary>
            /// Parallel is the only named calling type, and it is also the default 0.
            /// </summary>
            Parallel = 0,
        }

        public enum InternalMatchType
        {
        }

        public enum MessagingSystem
        {
            CPaaS = 0,
            Cmi = 1,
        }

        public enum PartyType
        {
            /// <summary>
            /// Calling is 0 and the default; Called is 1.
            /// </summary>
            Calling = 0,
            Called = 1,
        }

        public enum PasswordPolicyEnabled
        {
            /// <summary>
            /// Enabled (0) is the default; NoTenant is 1.
            /// </summary>
            Enabled = 0,
            NoTenant = 1,
        }

        public enum PortBundleType
        {
            /// <summary>
            /// ISDNBri is 0, so an unset bundle type reads as ISDNBri.
            /// </summary>
            ISDNBri = 0,
            FXS = 1,
            H323 = 2,
            SIP = 3,
            ExternalSIP = 4,
            SYNC = 5,
            TrunkComponent = 6,
            ISDN_E164 = 7,
            ISDN_Residential = 8,
        }

        public enum PortNumberRangeType
        {
            Head = 0,
        }

        public enum PortParameterType
        {
            /// <summary>
            /// String is 0 and the default, so a parameter type never set reads as String.
            /// </summary>
            String = 0,
            Int = 1,
        }

        public enum PortSelectionMatchType
        {
        }

        public enum PreDefinedFileCategory
        {
            /// <summary>
            /// Unknown (6), Undefinded (12) and Undefined (19) are three distinct values, so a test
            /// against one of them matches neither of the others.
            /// </summary>
            Builder = 0,
            CLLService = 1,
            NgaService = 2,
            SdtHubService = 3,
            GreetingService = 4,
            GopherService = 5,
            Unknown = 6,
            UserAvatar = 7,
            DCF = 8,
            Template_General = 9,
            Template_YealinkMphone = 10,
            Script = 11,
            Undefinded = 12,
            AvatarBitmap = 13,
            PACKAGE_IMAGE = 14,
            PACKAGE_TEMPLATE = 15,
            PACKAGE_LANGUAGE = 16,
            FileCategoryLogoFiles = 17,
            Picture = 18,
            Undefined = 19,
            AnnouncementFile = 20,
            Avatar = 21,
        }

        public enum ProviderEncryptionMode
        {
        }

        public enum RecFileHandling
        {
        }

        public enum RecordingCodec
        {
            /// <summary>
            /// MP3 is the only member and the default.
            /// </summary>
            MP3 = 0,
        }

        public enum ReplacementType
        {
            /// <summary>
            /// Prefix is 0 and the default; Complete is 1.
            /// </summary>
            Prefix = 0,
            Complete = 1,
        }

        public enum ReportDocStatus
        {
            /// <summary>
            /// Sent is 0, so a ReportDocStatus field never assigned starts as Sent and not as
            /// Generated.
            /// </summary>
            Sent = 0,
            Generated = 1,
        }

        public enum DeviceType
        {
            /// <summary>
            /// MobileApplication is 0, so an unset device type reads as MobileApplication.
            /// </summary>
            MobileApplication = 0,
            VelvodexIt = 1,
            COMClient = 2,
            H323Client = 3,
            ISDN = 4,
            PhoneL6xx = 5,
            PhoneL6x = 6,
            VelvodexItNow = 7,
            S315 = 8,
            PhoneDCF = 9,
            DesktopAppMacOS = 10,
            MobileAppAndroid = 11,
            MobileAppIOS = 12,
            Dect5xx = 13,
            Dect8xx = 14,
            SIPClient3rdPty = 15,
            SIPClient3rdPtyExtended = 16,
            SIPClient3rdPtyNotMEMCompatible = 17,
            SIPClient3rdPtyDualModeCompatible = 18,
            VelvodexItCTIMaster = 19,
            IP600 = 20,
            MEM = 21,
            /// <summary>
            /// The leading underscore is there because a C# identifier cannot begin with a digit,
            /// so ToString yields "_3pccService".
            /// </summary>
            _3pccService = 22,
            Conference = 23,
            Gateway = 24,
            Link = 25,
            SIPGateway3rdPty = 26,
            RegLessApplication = 27,
        }

        public enum AdminProfileClass
        {
            /// <summary>
            /// AdminUser is 0 and the default; Local is 1 and StandardProfile is 2.
            /// </summary>
            AdminUser = 0,
            Local = 1,
            StandardProfile = 2,
        }

        /// <summary>
        /// Built-in roles; the member name is the role name (ToString()). Three keep fixed
        /// numbers: 24 is the role with its own access message (CalleNex), 34 the service role and 35
        /// the administrator role.
        /// </summary>
        public enum BuildInRoles
        {
            /// <summary>
            /// Several names differ only in case: administrator (0), Administrator (23) and
            /// Administrators (28), and also USER (9) and User (12). Because the member name is the
            /// role name, compare role names case-sensitively.
            /// </summary>
            administrator = 0,
            InstallAdministrator = 1,
            RoleInstallAdministrator = 2,
            LicensingAgent = 3,
            CloudAgent = 4,
            SystemAdministrator = 5,
            CdrAdministrator = 6,
            Standard = 7,
            Tenant = 8,
            USER = 9,
            USER_ADMINISTRATOR = 10,
            AdministratorCert = 11,
            User = 12,
            VelvodexITAdmin = 13,
            VelvodexServerAdmin = 14,
            VelvodexMgrPro = 15,
            VelvodexMgr = 16,
            VelvodexWareSupervisor = 17,
            VelvodexWareUser = 18,
            eVelvodexOn = 19,
            SecureValuesR = 20,
            AddNewAccounts = 21,
            eServerAdministrators = 22,
            Administrator = 23,
            WebInterface = 24,
            SelfservicePortal = 25,
            IpPbxUser = 26,
            LogAccess = 27,
            Administrators = 28,
            ServerAdmin = 29,
            UpnpAdmin = 30,
            GuestWithPassword = 31,
            PhoneClient = 32,
            CcServer = 33,
            Service = 34,
            Admin = 35,
            FaxServerClient = 36,
            FaxServer = 37,
            IpPbxUsers = 38,
            EverybodyRole = 39,
            WebAdmin = 40,
            RealmAdmin = 41,
            RealmReadOnlyAdmin = 42,
            IpPbxProvisioningUser = 43,
            XCFPhoneServices = 44,
            Supervisors = 45,
            ProvisioningUtility = 46,
            FaxWebServices = 47,
            MobileWebServices = 48,
            PhoneWebServicesLowSecurity = 49,
            IpPbxSuperAdministrator = 50,
            Viewer = 51,
            SuperUser = 52,
            RoleAnyUser = 53,
            RoleDcfManager = 54,
            RoleAdministrator = 55,
            RoleSystemAdministrator = 56,
            RoleAuthenticatedUser = 57,
            RoleDcfClient = 58,
            RoleSuperAdministrator = 59,
            RoleUser = 60,
            RoleDcfDevice = 61,
            LocationView = 62,
            LocationManagement = 63,
            UserView = 64,
            MSPReseller = 65,
            WebUser = 66,
            Sales = 67,
            Reporter = 68,
            ReportViewer = 69,
            DeviceRoleIpPbx = 70,
            CoreAdmin = 71,
            ServerLogin = 72,
            HSWServer = 73,
            HSWClient = 74,
            System = 75,
            Reporting = 76,
            SystemConfig = 77,
            ReadOnlyAdministrator = 78,
            UserAdministrator = 79,
            OverallAdministrator = 80,
            GetCertificates = 81,
            ManageActivity = 82,
            ViewServer = 83,
            ManageAuthentication = 84,
            ViewAuditTrail = 85,
            AssignPhone = 86,
            ProposeLicenseActivation = 87,
            ViewLicenseActivation = 88,
            CDSPhoneClients_User = 89,
            CDSPhoneClients_PersonalUserPhoneBookOnlySearchLookup = 90,
            CDSPhoneClients_PersonalUserPhoneBookEdit = 91,
            CDSAdmins_UserDetails_Edit = 92,
            CDSAdmins_UserOrGroup = 93,
            CDSAdmins_PhonebookEditing = 94,
            SWSLogin = 95,
            Backup = 96,
            BackupAndRestore = 97,
            Maintenance = 98,
            ManageUsers_All = 99,
            ReadUserAll = 100,
            ManageUsers_Enabled = 101,
            DeleteUser_Assigned = 102,
            CallHistory_Assigned = 103,
            CtiClientUser = 104,
            CSTAAuthorizedDevice = 105,
            CtiClientXAdmin = 106,
            Operators = 107,
            Normal_Users = 108,
            Everyone = 109,
            PhoneUserServerRead = 110,
            PhoneUserServer = 111,
            Employee_Administrator = 112,
            Employee_Supervisor_Administrator = 113,
            Administrator_SuperUser = 114,
            TGs_ViewOnly = 115,
            Trunks_ViewOnly = 116,
            Administrator_SuperUser_VoiceOnly = 117,
            Trunks_Administrator_Full = 118,
            Trunks_Administrator_Chg = 119,
            Employee = 120,
            Employee_Supervisor = 121,
            TGs_Administrator_Chg = 122,
            TGs_Administrator = 123,
            WebServiceFacadeClient = 124,
            WebServiceFacadeService = 125,
            Update = 126,
            PowerUser = 127,
            MoHUploadTool = 128,
            License = 129,
            PasswordEditor = 130,
            LICENSECONNECTOR_SERVICE = 131,
            CLIENTACCESS_DATACACHE = 132,
            CLIENTACCESS_SERVICE = 133,
            FaxAdmin = 134,
            OmniFaxAdmin = 135,
            CDSSynchronizeActivation = 136,
            CDSRemoteInquiry = 137,
            CDSMgmtActions = 138,
            CDSSynchronizeActiveDirectory = 139,
            CDSDownload = 140,
            CDSProvisioning = 141,
            CDSManagement = 142,
            IPPBXAdvancedUser = 143,
            IPPBXLocalUserSystems = 144,
            SystemPhoneClient = 145,
            UserListProvider = 146,
            AuthenticationProvider = 147,
            TenantAdministrator = 148,
            ConfigurationManager = 149,
            SupportAssistant = 150,
            InternalAdministrator = 151,
            ExternalAdministrator = 152,
            PrisonAdministrator = 153,
            ForceUserLogoff = 154,
            ForceTrunkLogoff = 155,
            CancelCall = 156,
            LicensedAdministrator = 157,
            LoginsAndCallsStopper = 158,
            FullUser = 159,
            Server = 160,
            Configuration = 161,
            SERVER_SERVICE_PORTMANAGER = 162,
            AUTHENTICATED_USERS = 163,
            SERVER_SERVICE_SIP_LOGIN = 164,
            SystemService = 165,
            ManageOtherUser = 166,
            ScriptService = 167,
            AdministrateOtherUserScript = 168,
            ProvisioningService = 169,
            DataManagerService = 170,
            ManageHisOwnUserFile = 171,
            AuthorizedUser = 172,
            FileContentAccessServiceScript = 173,
            ManageHisOwnUserScript = 174,
            ManageOtherUserScript = 175,
            ManageOtherUserFile = 176,
            AdministrateOtherUserFile = 177,
            FunctionalAdministrator = 178,
            ToolAdministrator = 179,
            GeneralSettingsRead = 180,
            GeneralSettingsWrite = 181,
            GeneralUserLogin = 182,
            LogonSetupToolUser = 183,
            PerServerTrunkRecordingSettingWrite = 184,
            GeneralTrunkRecordingSettingWrite = 185,
            UsersPwPolicy = 186,
            UsersCDR = 187,
            PerServerCallDetailRecordWrite = 188,
            ResellerAdmin = 189,
            PerServerSettingsWrite = 190,
            ServeradminConfigWrite = 191,
            PerServerSipSettingWrite = 192,
            ReadOnly = 193,
            ViewUsers = 194,
            ViewAdministrator = 195,
            Users = 196,
            AdminClientUser = 197,
            CcConfigAdmin = 198,
            IPPBX_ADMINISTRATORS = 199,
            IPPBX_CONFIG_VIEWERS = 200,
            IPPBX_CONFIG_ADMINISTRATORS = 201,
            IPPBX_WS_ACCESS = 202,
            FeatureTWM = 203,
            PrivilegeFaxServerTerminal = 204,
            PrivilegeFaxServerManager = 205,
            PrivilegeFaxServerConfig = 206,
            PrivilegeFaxServerGlobalConfig = 207,
            PrivilegeFaxServerPublicFolders = 208,
            PrivilegeFaxServerViewOnly = 209,
            Mapp = 210,
            Operator = 211,
            ServiceAdmin = 212,
            SecurityAdmin = 213,
            /// <summary>
            /// Anonymous holds the highest number, 214. A role appended after it takes 215, which
            /// leaves every existing number unchanged.
            /// </summary>
            Anonymous = 214,
        }

        public enum LoginDeviceType
        {
            /// <summary>
            /// None is 0 and the default; the members from Fon run from 1 to 20 without gaps.
            /// </summary>
            None = 0,
            /// <summary>
            /// WinRt is 0x80, which is 128 and lies outside the 0 to 20 run. It is a single value,
            /// not a bit: without [Flags], WinRt combined with Fon prints as "129".
            /// </summary>
            WinRt = 0x80,
            Fon = 1,
            IppbxUser = 2,
            LoginAll = 3,
            Service_3pcc = 4,
            Station = 5,
            LoginUserIpPbx = 6,
            DcfPool = 7,
            DefaultDevice = 8,
            RemoteOwnUser = 9,
            Router = 10,
            DsMurmurD = 11,
            WebsitesProvisioned = 12,
            LoginDeviceTypeCOMClient = 13,
            LoginDeviceTypeSIP = 14,
            RegLessApplication = 15,
            LoginDeviceTypeDefault = 16,
            LoginDeviceTypePhone = 17,
            LoginDeviceTypeMobile = 18,
            LoginDeviceTypePort = 19,
            DeviceClass1 = 20,
        }

        public enum PSKType
        {
            /// <summary>
            /// Static (0) and StaticPSK (1) are separate values; Static is the default.
            /// </summary>
            Static = 0,
            StaticPSK = 1,
            SIPOVERTLS = 2,
            SystemManagerUser = 3,
        }

        /// <summary>Who a report document is for (stored as smallint in ReportDoc.Recipient).</summary>
        public enum Recipient : short
        {
            /// <summary>
            /// Backed by short so that a smallint read from ReportDoc.Recipient, which ADO.NET
            /// returns as Int16, casts straight to Recipient. The first member, 0, is the default.
            /// </summary>
            Velvodex = 0,
            Provider = 1,
            Other = 2,
        }

        /// <summary>State of an accounting snapshot (Accounting.Status); the report counts a snapshot of status 1 only.</summary>
        public enum AccountingStatus
        {
            /// <summary>
            /// FAILED is 0, the default, so an unset status reads as FAILED. Only an explicit OK
            /// (1) counts.
            /// </summary>
            FAILED = 0,
            OK = 1,
        }

        /// <summary>Files kept per device.</summary>
        public static class DeviceFile
        {
            /// <summary>Whom a device file applies to.</summary>
            public enum DeviceScope
            {
                /// <summary>
                /// SINGLE is the only scope, and callers reach it as DeviceFile.DeviceScope.SINGLE.
                /// </summary>
                SINGLE = 0,
            }
        }

        /// <summary>Keys of the generic client settings (ClientUserDataKey IDs, from 1).</summary>
        public enum PredifinedClientDataKey
        {
            /// <summary>
            /// None (0) names no key, because key IDs start at 1. A stored ID maps to a member by
            /// number, so 44 is RecordAllCalls; numbers must stay fixed, and a new key takes 68.
            /// </summary>
            None = 0,
            AcceptCallsWithReturn = 1,
            AlwaysAutoredial = 2,
            AlwaysOnTop = 3,
            AppSharingAllowed = 4,
            AppSharingEnabled = 5,
            AutoredialTimeout = 6,
            CallNotificationInTray = 7,
            CallNotificationInTrayN = 8,
            ChangeOwnUserPictureAllowed = 9,
            CtiMasterLastIP = 10,
            CtiRingingMode = 11,
            CtiSlaveLastIP = 12,
            DefaultCheckVoicemail = 13,
            DefaultForwardImmediately = 14,
            DefaultForwardImmediatelyDialNumber = 15,
            DefaultForwardImmediatelyToVoicemail = 16,
            DontShowEnterEditDlg = 17,
            EditSkinModeAllowed = 18,
            EnableCallRoutingManager = 19,
            EnableEditGlobalPhonebook = 20,
            EnableForwardings = 21,
            EnableGraphicalScriptEditor = 22,
            EnableKnockingSound = 23,
            EnableLocalSettings = 24,
            EnableMobileExtensionUse = 25,
            EnableNumLock = 26,
            EnableSoundWizard = 27,
            EnableUserProfile = 28,
            ForwardDelayed = 29,
            ForwardDelayedDialnumber = 30,
            ForwardDelayedTimeout = 31,
            ForwardDelayedToVoicemail = 32,
            ForwardOnBusy = 33,
            ForwardOnBusyDialnumber = 34,
            ForwardOnBusyToVoicemail = 35,
            LatestCallbackRequestTimeStamp = 36,
            LatestCallerTimeStamp = 37,
            MaximizeOnSecondCall = 38,
            MinimizeToTrayIcon = 39,
            MinimizeWhenInactive = 40,
            PhoneControl = 41,
            PopUpOnIncomingCall = 42,
            PopUpWhenActive = 43,
            RecordAllCalls = 44,
            RecordedCallsFolder = 45,
            RecordingEnabled = 46,
            RingingExternalInterval = 47,
            RingingExternalLevel = 48,
            RingingInternalInterval = 49,
            RingingInternalLevel = 50,
            RingingSoundExternal = 51,
            RingingSoundInternal = 52,
            SignalGroupNotificationCall = 53,
            SkinChangeAllowed = 54,
            SkinName = 55,
            StoreCallbackToSeparateFile = 56,
            TemporaryForwardImmediately = 57,
            TemporaryForwardImmediatelyDialNumber = 58,
            TemporaryForwardImmediatelyToVoicemail = 59,
            TransferViaHookOn = 60,
            UploadOwnUserPictureAllowed = 61,
            UseIMClientAllowed = 62,
            UsePhoneHeadset = 63,
            UserDefinedEncryptionAllowed = 64,
            UserVideoAllowed = 65,
            UseVanityNumbers = 66,
            /// <summary>
            /// ChangeLineNumbersAllowed holds the highest ID, 67, after UseVanityNumbers at 66.
            /// </summary>
            ChangeLineNumbersAllowed = 67,
        }

        /// <summary>Where the number or label of a name key comes from.</summary>
        public enum NamekeyContactDataSource
        {
            /// <summary>
            /// Unknown is 0, so a source never set reads as Unknown; Personal is 1.
            /// </summary>
            Unknown = 0,
            Personal = 1,
        }
}
