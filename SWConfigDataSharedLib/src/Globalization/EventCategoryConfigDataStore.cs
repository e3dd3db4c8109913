/*
 * Event message ids of the configuration data store, held in one uint enum and laid out like
 * Windows message ids: the low part numbers the message and the top two bits give its severity.
 * Masking an id with EVENT_TYPE_MASK yields its severity, and clearing those two bits yields the
 * message number.
 */
namespace SWConfigDataSharedLib.Globalization
{
    /// <summary>Event log categories and message ids of the configuration data store.</summary>
    public static partial class EventCategoryConfigDataStore
    {
        /// <summary>
        /// Event message ids. The two top bits carry the severity (as in Windows message ids):
        /// <see cref="EVENT_TYPE_INFORMATION"/>, <see cref="EVENT_TYPE_WARNING"/>, else error.
        /// </summary>
        public enum MessageIDs : uint
        {
            /// <summary>
            /// The enum must be uint because 0x80000000 and above do not fit in int.
            /// EVENT_TYPE_MASK and EVENT_TYPE_ERROR share the value 0xC0000000, so Enum.ToString of
            /// that value may return either name.
            /// </summary>
            EVENT_TYPE_MASK = 0xC0000000,
            EVENT_TYPE_INFORMATION = 0x40000000,
            EVENT_TYPE_WARNING = 0x80000000,
            EVENT_TYPE_ERROR = 0xC0000000,
            /// <summary>
            /// Ids without severity bits have 00 in the top two bits, so masking them gives 0,
            /// which matches none of the three type values.
            /// </summary>
            AccountingDisabled = 8193,
            AccountingEnabled = 8194,
            CS_ClientDeActivationDateReached = 8196,
            CdrDeletionSucceeded = 8197,
            ClientDeactivated = 8198,
            ClientRegistrationFailed = 8199,
            ClientRegistred = 8200,
            ConfigDBMigration = 8201,
            ConfigModuleMissingError = 8202,
            DBHardLimit = 8203,
            DBMaintenanceFailed = 8204,
            DBTimeDiffTooHigh = 8205,
            DatabaseUpgradeProblem = 8207,
            /// <summary>
            /// The severity is joined by OR: 8208 is 0x2010, so this id is 0xC0000000 | 0x2010 =
            /// 0xC0002010, and masking it with EVENT_TYPE_MASK gives back 0xC0000000, the error
            /// type.
            /// </summary>
            EVENT_CANT_ENCRYPT_RECIPIENT = EVENT_TYPE_ERROR | 8208,
            EVENT_COLLECTING_DATA_FOR_REPORT_FAILED = EVENT_TYPE_ERROR | 8210,
            EVENT_RECEIVED_FROM_DE = EVENT_TYPE_INFORMATION | 8211,
            EVENT_REPORT_AND_MAIL_RESEND = EVENT_TYPE_INFORMATION | 8212,
            EVENT_REPORT_AND_MAIL_SEND = EVENT_TYPE_INFORMATION | 8213,
            EVENT_SENDING_REPORT_FAILED = EVENT_TYPE_ERROR | 8214,
            EVENT_SEND_TO_DE = EVENT_TYPE_INFORMATION | 8215,
            E_CDS_GLOBAL_USER_EMAIL_ADDRESS_ALREADY_KNOWN = 8216,
            E_CDS_GLOBAL_USER_GROUP_NUMBER_ALREADY_KNOWN = 8217,
            E_CDS_SYNC_FATAL_ERROR = 8218,
            Err_LicenseInformation = 8219,
            Err_RestService = 8220,
            FSHardLimit = 8221,
            FileDBUploadError = 8222,
            FileFSUploadError = 8223,
            IPPBX_SERVICE_CLIENT_DEACTIVATED = 8224,
            IPPBX_SERVICE_ID_PROFILE_GUID_REASSIGNMENT = 8225,
            IPPBX_SERVICE_LICENSE_COM_ERROR = 8226,
            IPPBX_SERVICE_LICENSE_ERROR = 8227,
            IPPBX_SERVICE_REGISTRATION_FAILED = 8228,
            IPPBX_SERVICE_SERVERTYPE_INFO = 8229,
            InformationalProcessStarted = 8230,
            InformationalProcessStopping = 8231,
            LicenseFound = 8232,
            LicenseMissing = 8233,
            MissingLicense = 8234,
            PROFILE_IMPORT_FAILED = 8235,
            Presence_RemoteServerNotReachable = 8236,
            SWIS_ClientOutDated = 8237,
            ServiceStarted = 8238,
            ServiceStopped = 8239,
            ServiceStoppedDBError = 8240,
            ServiceStoppedError = 8241,
            UnknownSourceProblem = 8242,
            UserLoggedInFailedAndLocked = 8243,
            W3_I_E002_CWM_TimeDiffentBetweenPBXAndDB = 8244,
            /// <summary>
            /// The low parts 8193 through 8247 are each used exactly once across the members, so a
            /// new id needs an unused number.
            /// </summary>
            _8195 = 8195,
            _8206 = 8206,
            _8209 = 8209,
            eINTERSITE_CONNECTION_FAILED_to_SyncData = 8245,
            eINTERSITE_CONNECTION_RESTORED_to_SyncData = 8246,
            eUserIsLocked = 8247,
        }
    }
}
