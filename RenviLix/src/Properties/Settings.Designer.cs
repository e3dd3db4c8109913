namespace RenviLix.Properties
{
    /// <summary>
    /// The settings of Settings.settings, written as its public generator writes them (no generator runs in this
    /// build). The values come from the RenviLix.Properties.Settings sections of the host's (ConfigDataStoreService's) configuration
    /// file, where ZenmeDor and ConfigurationTasks edit them, else the defaults below. PowerCloud_LicenseServer stays empty on a
    /// server that is no cloud tenant; PowerCloud_LicensePassword is stored as setup writes it (protected for this
    /// machine, base64). VelvodexWareInstanceId is the one user-scoped setting: the code assigns and saves it.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://localhost/fis/")]
        public string Common_FirmwareInfoService_Url
        {
            get
            {
                return ((string)(this["Common_FirmwareInfoService_Url"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool Common_FirmwareInfoService_SslCheck
        {
            get
            {
                return ((bool)(this["Common_FirmwareInfoService_SslCheck"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string InstanceId
        {
            get
            {
                return ((string)(this["InstanceId"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ExpectedSchemaVersion
        {
            get
            {
                return ((string)(this["ExpectedSchemaVersion"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool GlobalConfigValidation
        {
            get
            {
                return ((bool)(this["GlobalConfigValidation"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PasswordCertificateThumbprint
        {
            get
            {
                return ((string)(this["PasswordCertificateThumbprint"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PowerCloud_LicenseServer
        {
            get
            {
                return ((string)(this["PowerCloud_LicenseServer"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PowerCloud_InstanceId
        {
            get
            {
                return ((string)(this["PowerCloud_InstanceId"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PowerCloud_LicenseUser
        {
            get
            {
                return ((string)(this["PowerCloud_LicenseUser"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string PowerCloud_LicensePassword
        {
            get
            {
                return ((string)(this["PowerCloud_LicensePassword"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int UserNotificationThreads
        {
            get
            {
                return ((int)(this["UserNotificationThreads"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool PreloadAllUsers
        {
            get
            {
                return ((bool)(this["PreloadAllUsers"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("300")]
        public int FileUploadTimeoutInSeconds
        {
            get
            {
                return ((int)(this["FileUploadTimeoutInSeconds"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public int FreeDBSpaceWarning
        {
            get
            {
                return ((int)(this["FreeDBSpaceWarning"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("500")]
        public int FreeFSSpaceWarning
        {
            get
            {
                return ((int)(this["FreeFSSpaceWarning"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public uint ReportPeriodMinutes
        {
            get
            {
                return ((uint)(this["ReportPeriodMinutes"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2")]
        public int ReportingDetail
        {
            get
            {
                return ((int)(this["ReportingDetail"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("reporting@localhost")]
        public string ReportingMailAddress
        {
            get
            {
                return ((string)(this["ReportingMailAddress"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Usage report")]
        public string ReportingMailSubject
        {
            get
            {
                return ((string)(this["ReportingMailSubject"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ReportMailProviderEnabled
        {
            get
            {
                return ((bool)(this["ReportMailProviderEnabled"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("My")]
        public string ReportMailCertificateStore
        {
            get
            {
                return ((string)(this["ReportMailCertificateStore"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("LocalMachine")]
        public string ReportMailCertificateLocation
        {
            get
            {
                return ((string)(this["ReportMailCertificateLocation"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReportMailCertificateVendor
        {
            get
            {
                return ((string)(this["ReportMailCertificateVendor"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ReportMailCertificateProvider
        {
            get
            {
                return ((string)(this["ReportMailCertificateProvider"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("The report is attached encrypted.")]
        public string MailEncryptedAttachment
        {
            get
            {
                return ((string)(this["MailEncryptedAttachment"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("This report was requested manually.")]
        public string MailInfoManualReport
        {
            get
            {
                return ((string)(this["MailInfoManualReport"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("This report was generated automatically.")]
        public string MailInfoAutomaticReport
        {
            get
            {
                return ((string)(this["MailInfoAutomaticReport"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Licences are counted per day.")]
        public string MailDayLicenseInfo
        {
            get
            {
                return ((string)(this["MailDayLicenseInfo"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Report generated")]
        public string MailReportGenerated
        {
            get
            {
                return ((string)(this["MailReportGenerated"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Report begin")]
        public string MailReportBegin
        {
            get
            {
                return ((string)(this["MailReportBegin"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Report end")]
        public string MailReportEnd
        {
            get
            {
                return ((string)(this["MailReportEnd"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Licence serial number")]
        public string MailLicenseSerial
        {
            get
            {
                return ((string)(this["MailLicenseSerial"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Provider")]
        public string MailProvider
        {
            get
            {
                return ((string)(this["MailProvider"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Name")]
        public string MailName
        {
            get
            {
                return ((string)(this["MailName"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Street")]
        public string MailStreet
        {
            get
            {
                return ((string)(this["MailStreet"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Zip code")]
        public string MailZipCode
        {
            get
            {
                return ((string)(this["MailZipCode"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("City")]
        public string MailCity
        {
            get
            {
                return ((string)(this["MailCity"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Server")]
        public string MailServerText
        {
            get
            {
                return ((string)(this["MailServerText"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Nominal snapshots")]
        public string MailNominalSnapshots
        {
            get
            {
                return ((string)(this["MailNominalSnapshots"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Missed snapshots")]
        public string MailMissedSnapshots
        {
            get
            {
                return ((string)(this["MailMissedSnapshots"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Client id")]
        public string MailClientId
        {
            get
            {
                return ((string)(this["MailClientId"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("First access")]
        public string MailFirstClientAccess
        {
            get
            {
                return ((string)(this["MailFirstClientAccess"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Deactivation date")]
        public string MailDeactivationDate
        {
            get
            {
                return ((string)(this["MailDeactivationDate"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Checks")]
        public string MailClientChecks
        {
            get
            {
                return ((string)(this["MailClientChecks"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Feature profile")]
        public string MailFeatureProfile
        {
            get
            {
                return ((string)(this["MailFeatureProfile"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Feature")]
        public string MailFeature
        {
            get
            {
                return ((string)(this["MailFeature"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Sums")]
        public string MailSums
        {
            get
            {
                return ((string)(this["MailSums"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Servers")]
        public string MailSumServers
        {
            get
            {
                return ((string)(this["MailSumServers"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Missed snapshots")]
        public string MailSumMissedSnapshots
        {
            get
            {
                return ((string)(this["MailSumMissedSnapshots"]));
            }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("net.pipe://localhost/IpPbxSrv/WCFCDSFacadeImpl")]
        public string PresMgrCDSFacadeAddress
        {
            get
            {
                return ((string)(this["PresMgrCDSFacadeAddress"]));
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string VelvodexWareInstanceId
        {
            get
            {
                return ((string)(this["VelvodexWareInstanceId"]));
            }
            set
            {
                this["VelvodexWareInstanceId"] = value;
            }
        }
    }
}
