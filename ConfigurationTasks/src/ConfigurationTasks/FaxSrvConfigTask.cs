/*
 * Configures the fax server on a PBX host, and only when the IpPbxFaxSrv service is installed.
 * DoWork first starts IpPbxSrv in setup mode. It then creates or updates the FAX user, fills in
 * unset fax server settings and creates fax channels if there are none. Finally it writes a global
 * config marker. Every step reaches the configuration store through one lazily created LibManager
 * kept in a field. ValidateParameter checks that FaxDefaultNumber and FaxStationID are present,
 * and channel creation reads both. The SetWhenNull extension uses expression trees and reflection
 * to set a property only when its matching IsXNull flag is true, so values already stored are kept
 * across reruns.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Security.Principal;
using System.ServiceProcess;
using IpPbxConfigurationEngine;
using IpPbxConfigUtility;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Data;
using SWConfigDataClientLib.Proxies.FaxAdmin;
using SWConfigDataClientLib.Proxies.FaxServerConfig;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies.Users;
using SWConfigDataSharedLib.Exceptions;

namespace ConfigurationTasks
{
    [ConfigurationTask]
    public class FaxSrvConfigTask : IpPbxBaseConfigurationTask
    {
        #region Fields

        /// <summary>
        /// Used both to search for an existing fax user and as that user's ShortName, so a rerun
        /// finds and updates the same user instead of adding another.
        /// </summary>
        private const string UserFaxInternalName = "FAX";
        /// <summary>
        /// Null until CDSLibManager is first read, and it stays null if that connection attempt
        /// failed.
        /// </summary>
        private LibManager libManager;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the library manager instance
        /// </summary>
        internal LibManager CDSLibManager
        {
            get
            {
                // Initialize library manager
                if (libManager == null)
                {
                    try
                    {
                        // On an SBaseException the error is logged and not rethrown, so the getter
                        // returns null; because the field is still null, the next access tries to
                        // connect again.
                        libManager = UtilityMethods.GetDefaultLibManager((string)this.Parameters["IpPbxServerName"], "", "");
                    }
                    catch (SBaseException ex)
                    {
                        this.LogException(TraceEventType.Error, ex, "Connection to ConfigDataStore failed");
                    }
                }

                return libManager;
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        ///     Validates if the required fax parameters exist
        /// </summary>
        /// <returns></returns>
        public override bool ValidateParameter()
        {
            this.LogMessage(TraceEventType.Information, "start...");

            // if fax service is not installed skip validation
            if (!IpPbxServices.IsInstalled("IpPbxFaxSrv"))
            {
                // Without the fax service no parameters are required, which matches DoWork
                // skipping all work in the same case.
                return true;
            }

            // by default parameters are valid
            bool result = true;

            // next parameters must exist
            result &= this.IsParameterPresent("FaxDefaultNumber");
            // Unlike &&, the &= operator runs both presence checks even when the first one has
            // already failed.
            result &= this.IsParameterPresent("FaxStationID");

            this.LogMessage(TraceEventType.Information, "done, result={0}", result);

            return result;
        }

        protected override void DoWork()
        {
            this.LogMessage(TraceEventType.Information, "start...");

            if (!IpPbxServices.IsInstalled("IpPbxFaxSrv"))
            {
                this.LogMessage(TraceEventType.Information, "{0} not installed, nothing to do.", "IpPbxFaxSrv");
                return;
            }

            // IpPbxSrv is required to configure Fax Administration
            using (var ipPbxSvc = new ServiceController("IpPbxSrv"))
            {
                // to configure fax server start IpPbxSrv in setup mode
                ipPbxSvc.StartAndWait("Setup");
                // Throwing here aborts the task before anything has been written to the
                // configuration store.
                if (ipPbxSvc.Status != ServiceControllerStatus.Running)
                    throw new IpPbxConfigTaskException("IpPbxSrv service not running even after trying to start it. Cannot continue");
            }

            // now configuration as usual

            this.CreateUpdateFaxUser();

            this.CreateUpdateFaxServerSettings();

            // The three steps run in this order, and the FaxConfig marker below is written only if
            // all of them return without an exception.
            this.CreateUpdateFaxChannels();

            // write fax configuration indicator
            this.CDSLibManager.GetGlobalConfigItems().WriteGlobalConfigItem("Setup", "Update", "FaxConfig", 7L);

            this.LogMessage(TraceEventType.Information, "finished");
        }

        /// <summary>
        /// Creates the update fax channels.
        /// </summary>
        private void CreateUpdateFaxChannels()
        {
            var fxAdmFacade = this.CDSLibManager.GetFaxAdminFacade();

            // Any existing channel count above zero leaves every channel as it is, so new
            // parameter values are not applied to channels created earlier.
            var channelenum = fxAdmFacade.EnumFaxChannels();

            // log
            if (channelenum.Count > 0)
            {
                this.LogMessage(TraceEventType.Information, "Found {0} existing fax channels. Do nothing", channelenum.Count);
                return;
            }

            // Stays 2 in a hosted setup, where GetTotalLicenses is not called; otherwise the out
            // parameter replaces it, so 4 licenses produce 4 channels.
            uint totalLicenses = 2; // at least two
            uint numUsed;
            int numUnused;

            // hosted doesn't support fax
            if (!UtilityMethods.IsHostedSetup())
                fxAdmFacade.GetTotalLicenses(out numUsed, out totalLicenses, out numUnused);

            // log
            this.LogMessage(TraceEventType.Information, "Create {0} fax channels", totalLicenses);

            // The license count is cast to int for the loop, and names are numbered from i + 1, so
            // 3 channels are numbered 1, 2 and 3.
            for (int i = 0; i < (int)totalLicenses; i++)
            {
                FaxChannelEntry channel = new FaxChannelEntry
                {
                    // default values
                    Name = string.Format(CultureInfo.InvariantCulture, Properties.Resources.FaxChannelName, i + 1),
                    Description = Properties.Resources.FaxChannelDescription,
                    Status = EFaxChannelStatus.Idle,
                    StatusString = string.Empty,
                    SendMode = true,
                    ReceiveMode = true,
                    StationID = (string)this.Parameters["FaxStationID"],
                    ReservationMode = EFaxChannelReservationMode.NoReservation,
                    ReservedNumbers = string.Empty,
                    DefaultNumbers = (string)this.Parameters["FaxDefaultNumber"],
                };

                // Every channel receives the same station ID and default number taken from the
                // task parameters.
                fxAdmFacade.AddFaxChannel(channel);
            }
        }

        /// <summary>
        /// Creates the update fax server settings.
        /// </summary>
        private void CreateUpdateFaxServerSettings()
        {
            FaxServerConfigEntry faxConfig = null;
            FaxAdminFacade fxAdmFacade = null;

            // get current settings or create new one
            try
            {
                fxAdmFacade = this.CDSLibManager.GetFaxAdminFacade();
                faxConfig = fxAdmFacade.GetFaxServerSettings();
            }
            catch (SBaseException ex)
            {
                // Logged only as Information because missing settings are expected on a first
                // setup; a fresh entry is created below instead.
                this.LogException(TraceEventType.Information, ex, "No fax server settings found, create new one.");
            }

            if (faxConfig == null)
            {
                faxConfig = new FaxServerConfigEntry();
            }

            // apply default values for settings
            // write to CDS
            try
            {
                this.ApplyDefaultSettings(faxConfig);
                // An SArgumentException is logged and setup continues, while any other
                // SBaseException is logged and rethrown, which stops DoWork before channels are
                // created.
                fxAdmFacade.SetFaxServerSettings(faxConfig);
            }
            catch (SArgumentException ex)
            {
                this.LogMessage(TraceEventType.Error, "Cannot write fax server settings: '" + ex.Message + "'");
            }
            catch (SBaseException ex)
            {
                this.LogException(TraceEventType.Error, ex, "could not write fax server settings.");
                throw;
            }
        }

        /// <summary>
        /// Applies the default settings.
        /// </summary>
        /// <param name="faxConfig">The fax configuration.</param>
        private void ApplyDefaultSettings(FaxServerConfigEntry faxConfig)
        {
            // log
            this.LogMessage(TraceEventType.Information, "Set default fax server config");

            // set default values
            faxConfig.H323Alias = Properties.Resources.DefaultFaxUserName;
            // H323Alias above is overwritten on every run, but each value below is set only when
            // the stored property is null; for example, a stored QueueScanInterval of 30 stays 30
            // and a null one becomes 10. Each name must match a property exactly, and the
            // argument's type must equal that property's type, or the reflection inside
            // SetWhenNull fails at run time.
            faxConfig.SetWhenNull("QueueScanInterval", 10);
            faxConfig.SetWhenNull("Bps", 0);
            faxConfig.SetWhenNull("FaxHeader", string.Empty);
            faxConfig.SetWhenNull("DBLevel", 0);
            faxConfig.SetWhenNull("TxConfAllowAttachEntireFax", true);
            faxConfig.SetWhenNull("TxConfAllowKeepInErrorFaxesFolder", true);
            faxConfig.SetWhenNull("TxConfAllowKeepInSentFaxesFolder", true);
            faxConfig.SetWhenNull("TxConfAllToEmailEnabled", false);
            faxConfig.SetWhenNull("TxConfAllToEmailMode", EFaxServerConfigConfirmationMode.ReceiveReportsOnly);
            faxConfig.SetWhenNull("TxConfAllToEmailAddress", string.Empty);
            faxConfig.SetWhenNull("TxConfAllToEmailAttachmentFormat", EFaxServerConfigConfirmationToEmailAttachmentFormat.Html);
            faxConfig.SetWhenNull("TxConfAllToPrinterEnabled", false);
            faxConfig.SetWhenNull("TxConfAllToPrinterMode", EFaxServerConfigConfirmationMode.ReceiveReportsOnly);
            faxConfig.SetWhenNull("TxConfAllToPrinterName", string.Empty);
            faxConfig.SetWhenNull("TxConfAllToPrinterGateway", string.Empty);
            faxConfig.SetWhenNull("JournalIncomingEnabled", false);
            faxConfig.SetWhenNull("JournalOutgoingEnabled", false);
            faxConfig.SetWhenNull("JournalScheduleType", 0);
            faxConfig.SetWhenNull("JournalScheduleData", string.Empty);
            faxConfig.SetWhenNull("JournalPrinterName", string.Empty);
            faxConfig.SetWhenNull("JournalPrinterGateway", string.Empty);
            faxConfig.SetWhenNull("CoverFontFace", "Arial");
            faxConfig.SetWhenNull("CoverFontSize", 140);
            faxConfig.SetWhenNull("CoverFontItalic", false);
            faxConfig.SetWhenNull("CoverFontUnderline", false);
            faxConfig.SetWhenNull("CoverFontWeight", 400);
            faxConfig.SetWhenNull("CoverMarginTop", 100);
            faxConfig.SetWhenNull("CoverMarginBottom", 100);
            faxConfig.SetWhenNull("CoverMarginLeft", 100);
            faxConfig.SetWhenNull("CoverMarginRight", 100);
            faxConfig.SetWhenNull("CoverPageFile", "Cover.txt");
            faxConfig.SetWhenNull("CoverGraphicHeader", "Header.pcx");
            faxConfig.SetWhenNull("CoverGraphicFooter", string.Empty);
            faxConfig.SetWhenNull("ActivityLogType", EActivityLogType.File);
            faxConfig.SetWhenNull("ActivityLogPath", string.Empty);
            faxConfig.SetWhenNull("ActivityLogFileName", string.Empty);
            faxConfig.SetWhenNull("ActivityLogSize", 0);
            faxConfig.SetWhenNull("ActivityLogDBString", string.Empty);
            faxConfig.SetWhenNull("DefaultTextFontFace", "Arial");
            faxConfig.SetWhenNull("DefaultTextFontSize", 140);
            faxConfig.SetWhenNull("DefaultTextFontItalic", false);
            faxConfig.SetWhenNull("DefaultTextFontUnderline", false);
            faxConfig.SetWhenNull("DefaultTextFontWeight", 400);
            faxConfig.SetWhenNull("DefaultTextMarginTop", 100);
            faxConfig.SetWhenNull("DefaultTextMarginBottom", 100);
            faxConfig.SetWhenNull("DefaultTextMarginLeft", 100);
            faxConfig.SetWhenNull("DefaultTextMarginRight", 100);
        }

        /// <summary>
        /// Creates the update fax user.
        /// </summary>
        private void CreateUpdateFaxUser()
        {
            UserEntry user = null;
            // The same enum object is filtered, updated and then released below, so all of these
            // steps operate on one instance.
            UserEnum enu = this.CDSLibManager.GetUserEnum();
            GlobalConfigItems globalConfig = this.CDSLibManager.GetGlobalConfigItems();

            this.LogMessage(TraceEventType.Verbose, "Search for FAX user");
            enu.ExecuteInternalNameFilter(UserFaxInternalName, new OrderByList());
            // The result is kept because it later decides whether the user is added to the
            // collection and whether the log says created or updated.
            var exists = enu.MoveFirst();

            if (!exists)
            {
                user = new UserEntry();
            }
            else
            {
                // For an existing user the properties below overwrite whatever values are
                // currently stored, apart from the fields guarded by null checks.
                user = enu.GetCurrentObject();
            }

            user.CodecG711 = true;
            user.CodecG729 = false;
            user.CodecT38 = true;
            user.ConferenceUser = false;
            user.FaxType = FaxType.Bidirectional;
            user.Locked = false;
            user.LoginDeviceType = LoginDeviceType.Station;
            user.Name = Properties.Resources.DefaultFaxUserName;
            // Falls back to 1 when the Setup/AccessProfile/AllCallsId item cannot be read.
            user.ProfileID = globalConfig.ReadGlobalConfigIntItem("Setup", "AccessProfile", "AllCallsId", 1);
            user.ShortName = UserFaxInternalName;
            user.SIPLoginAllowed = false;
            user.WindowsLoginAllowed = true;

            user.IpPbxLoginAllowed = false;
            user.H323LoginAllowed = false;
            user.SetH323AliasNull();
            user.AdminProfileID = globalConfig.DefaultAdminProfileID;

            user.FeatureProfileID = globalConfig.DefaultEmptyFeatureProfileID;
            user.SetDefaultFwdNull();
            user.SetFwdOnBusyNull();
            user.SetFwdOnNoAnswerNull();
            user.SetFwdOnNoAnswerTimeoutNull();
            user.SetFwdSecCallNull();
            // Comment and LocationID are filled only when empty, so values set on an existing user
            // are kept.
            if (user.IsCommentNull)
                user.Comment = Properties.Resources.UserFaxSrvDescription;
            if (user.IsLocationIDNull)
                user.LocationID = globalConfig.DefautLocationID;

            // initialize windows account
            var ntAccount = new UserNTAccountEntry();
            ntAccount.SetDefaultValues();
            using (var service = new ServiceController("IpPbxFaxSrv"))
            {
                // Translate converts the service's account into a SecurityIdentifier, and ToString
                // stores it in SID string form rather than as a name.
                ntAccount.NTAccount = service.GetAccount().Translate(typeof(SecurityIdentifier)).ToString();
            }

            // assign NT account
            user.UserNTAccountEntryCollection.RemoveAll();
            user.UserNTAccountEntryCollection.Add(ntAccount);

            if (!exists)
            {
                // Only a new user needs adding, because an existing user was taken from this enum
                // and its changes are saved by Update.
                enu.PrimaryCollection.Add(user);
            }

            enu.Update();
            // Released only after Update, because the user entry belongs to this enum.
            enu.FreeForReuse();
            this.LogMessage(TraceEventType.Information, "Fax user '{0}' {1}", user.Name, (exists ? "updated" : "created"));
        }

        #endregion
    }

    internal static class FaxServerConfigEntryExtensions
    {
        public static void SetWhenNull<T>(this FaxServerConfigEntry faxConfig, string propertyName, T value)
        {
            // For example, "Bps" becomes "IsBpsNull", which must exist as a bool property or field
            // on FaxServerConfigEntry.
            var isNullProp = string.Format(CultureInfo.InvariantCulture, "Is{0}Null", propertyName);
            var pe = Expression.Parameter(typeof(FaxServerConfigEntry), "obj");

            // A new expression is built and compiled on every call, so each of the settings
            // applied above pays its own compilation cost.
            var checkNull = Expression.Lambda<Func<FaxServerConfigEntry, bool>>(Expression.PropertyOrField(pe, isNullProp), pe).Compile();

            if (checkNull(faxConfig))
            {
                var m = typeof(FaxServerConfigEntry).GetProperty(propertyName).GetSetMethod();
                // Binds the property setter as an open-instance delegate, so its first argument is
                // the target entry and its second is the value; T must exactly match the property
                // type for the bind to work.
                var setNotNull = (Action<FaxServerConfigEntry, T>)Delegate.CreateDelegate(typeof(Action<FaxServerConfigEntry, T>), m);
                setNotNull(faxConfig, value);
            }
        }
    }
}
