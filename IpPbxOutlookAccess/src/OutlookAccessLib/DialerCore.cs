using IpPbx;
using IpPbx.CLMgrLib;
using IpPbx.Client.Interfaces;
using IpPbx.Client.Helpers;
using EResult = MS.WindowsAPICodePack.Internal.HResult;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using SWConfigDataSharedLib.Tracing;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace OutlookAccessLib
{
    public class DialerCore : IDisposable, ICalenderSearchAddIn, ICalenderSearchAddIn2, IFulltextSearchAddIn, IResolverAddIn,
        IClientContactAddIn, IClientJournalAddIn, IClientResolverAddIn, IContactDataPlugin, IOutlookAddInOptionsKeeper
    {
        private static readonly STraceInfo Log = new STraceInfo(new TraceSwitch("Outlook", "Outlook", "2"), typeof(DialerCore), true);

        /// <summary>
        /// Only the two values the parser names. Digits 1 to 3 are busy levels between them and are
        /// compared numerically.
        /// </summary>
        enum FreeBusyState
        {
            Free = 0,
            Unknown = 4
        }

        /// <summary>
        /// Maximum number of entries SearchContacts returns.
        /// </summary>
        private const int SEARCH_CONTACT_LIMIT = 50;

        private ClientLineManagerAccessProvider theClm;
        private PhoneNumList phoneList;

        private readonly RegistryChangeMonitor regMon;
        private bool disposedValue;

        /// <summary>
        /// Gets the library configuration.
        /// </summary>
        public OutlookAddinOptions Config { get; private set; } = null;
        public GalOptions GalConfig { get; private set; } = null;

        private LineDetails[] allLineDetails = new LineDetails[0];

        public DialerCore()
        {
            Log.TraceVerbose("Loading Language setting from .config");
            string settingsGroup = "applicationSettings/SWConfigDataSharedLib.Properties.Settings";
            var settings = System.Configuration.ConfigurationManager.GetSection(settingsGroup) as System.Configuration.ClientSettingsSection;
            // Falls back to "en" when the section or the setting is missing. A name that is not a
            // known culture makes the CultureInfo constructor below throw.
            string culture = settings?.Settings?.Get("Culture")?.Value?.ValueXml?.InnerText ?? "en";
            Log.TraceVerbose($"Culture: {culture} (Extracted settings from the '{settingsGroup}' section (of type '{settings?.GetType()}') of {AppDomain.CurrentDomain.SetupInformation.ConfigurationFile})");

            Restrings.Culture = new CultureInfo(culture);
            Log.TraceVerbose($"Test message from restrings (IDS_BusinessTelephoneNumber): '{Restrings.ResourceManager.GetString("IDS_BusinessTelephoneNumber", Restrings.Culture) ?? "Failure"}'");

            Log.TraceVerbose("Loading config from the registry");
            // Config must exist before the registry monitor starts and before PhoneNumList is
            // built from it.
            ReloadConfig();

            Log.TraceVerbose(
                $"Starting to monitor Registry {AddinOptionsProvider.RegHive} {AddinOptionsProvider.GetRegKeyPathAddInOptions()}");
            regMon = new RegistryChangeMonitor(AddinOptionsProvider.RegHive,
                AddinOptionsProvider.GetRegKeyPathAddInOptions(), RegNotifyChange.LAST_SET);
            regMon.ChangedEventHandler += ProcessRegMonChanged;
            regMon.ErrorEventHandler += ProcessRegMonError;
            // Changes can arrive from here on while phoneList is still null, which is why
            // ReloadConfig uses phoneList?.
            regMon.Start();

            phoneList = new PhoneNumList(Config, GalConfig);

            // Created after phoneList because every LineDetails receives both the line manager and
            // the phone list.
            theClm = new ClientLineManagerAccessProvider();
            theClm.OnClientLineManagerNotification += HandleClientLineManagerNotification;
            // Builds one LineDetails per line the manager reports at start-up.
            LoadLines(theClm.NumberOfLines);
        }

        #region IDisposable Support
        ~DialerCore()
        {
            Dispose(false);
        }


        protected virtual void Dispose(bool disposing)
        {
            if (disposedValue)
                return;

            // Managed members are only touched when called from Dispose(). The finalizer path only
            // drops the phoneList reference.
            if (disposing)
            {
                regMon.Dispose();
                // Line details are disposed before the line manager they were given, and after
                // registry monitoring stops.
                LoadLines(lineCount: 0);

                if (theClm != null)
                {
                    // Unhook before disposing so no notification reaches a half-disposed object.
                    theClm.OnClientLineManagerNotification -= HandleClientLineManagerNotification;
                    theClm.Dispose();
                }

                theClm = null;
                phoneList.Dispose();
            }

            phoneList = null;

            disposedValue = true;
        }

        /// <summary>
        /// This code was added by Visual Studio to allow for the pattern-based resource disposal.
        /// </summary>
        public void Dispose()
        {
            // Do not change this code; put clean-up code in Dispose(Boolean disposing) above.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion


    #region Config and Settings

        private void ReloadConfig() // will also be called when config in registry has changed
        {
            var exceptions = new Collection<Exception>();

            Config = AddinOptionsProvider.LoadSettings(exceptions);
            if(exceptions.Count > 0)
                Log.TraceException(new AggregateException(exceptions), true);

            GalConfig = AddinOptionsProvider.LoadGalSettings(exceptions);
            if (exceptions.Count > 0)
                Log.TraceException(new AggregateException(exceptions), true);

            // Null on the first call from the constructor. Afterwards, each registry change pushes
            // the new Config and GalConfig into the cache.
            phoneList?.ChangeConfig(Config, GalConfig);
        }

        /// <summary>
        /// Retrieves the version string.
        /// </summary>
        /// <remarks>Called from IP.PBX.Client (ClientContactQuery)</remarks>
        /// <return>0 (S_OK) if the current version of the plugin is being returned</return>
        public int GetVersion(out string version)
        {
            var myAssembly = Assembly.GetAssembly(GetType());

            // The assembly version of the type actually instantiated.
            version = myAssembly.GetName().Version.ToString();
            Log.TraceInfo("GetVersion() returning " + version);

            return (int)EResult.Ok;
        }
    #endregion

    #region Clm
        /// <summary>
        /// (Re)Initializes the arrLineDetails array
        /// </summary>
        /// <param name="lineCount">Number of lines</param>
        private void LoadLines(int lineCount)
        {
            // The new array is built completely before it is published, so a reader never sees a
            // partly filled one.
            var newAllLineDetails = new List<LineDetails>();
            for (int i = 0; i < lineCount; i++)
                newAllLineDetails.Add(new LineDetails(i, this, theClm, phoneList));

            // Atomic swap: GetLineDetails reads allLineDetails once, and it gets either the old or
            // the new array. The old entries are disposed only after they are no longer reachable
            // through the field.
            LineDetails[] oldAllLineDetails = Interlocked.Exchange(location1: ref allLineDetails, value: newAllLineDetails.ToArray());
            foreach (var lineDetails in oldAllLineDetails)
                lineDetails.Dispose();

            Log.TraceInfo($"LoadLines > LineDetails > Old Count: {oldAllLineDetails.Length}, New Count: {lineCount}");
        }

        /// <summary>
        /// Retrieves the connection object of the given line
        /// </summary>
        /// <param name="iLine">Connection index</param>
        /// <returns>Connection object of the specified line, if the line state events are required by configuration, otherwise null</returns>
        private LineDetails GetLineDetails(int iLine)
        {
            Log.TraceInfo($"GetLineDetails > Line: {iLine}");

            if (theClm.EventsOff)
            {
                Log.TraceInfo("GetLineDetails > " + "Ignore event, connection already released");
                return null;
            }

            // Keep one reference so that the bounds check and the indexing below use the same
            // array, even if a SET_NRLINES notification swaps it meanwhile.
            var tmpArrLineDetails = allLineDetails;
            if (iLine == 0 && tmpArrLineDetails.Length == 0)
            {
                Log.TraceInfo("GetLineDetails > " + "Ignore event, LineDetails not initialized");
                return null;
            }

            if (iLine < 0 || iLine >= tmpArrLineDetails.Length)
            {
                Log.TraceError($"GetLineDetails > Invalid line index in arrLineDetails > Index: {iLine}");
                return null;
            }

            var li = tmpArrLineDetails[iLine];
            // A line is returned when any identify, create or journal option needs line states, or
            // when the line itself asks for notifications. Otherwise the event is dropped.
            var configRequiresState = Config.IdentifyExternalCall || Config.IdentifyInternalCall ||
                                      Config.CreateNewContact ||
                                      Config.JournalExternalIncomingCall || Config.JournalInternalIncomingCall ||
                                      Config.JournalOutgoingCallSuccess || Config.JournalOutgoingCallAlways;
            Log.TraceVerbose($"Config requires line states to be monitored: {configRequiresState}");

            if (!configRequiresState && !li.RequiresStateChangeNotification)
            {
                Log.TraceInfo(
                    $"GetLineDetails > Nobody needs this line details (neither the config, nor is the line in Active state) > Line: {iLine}");
                return null;
            }

            Log.TraceInfo($"GetLineDetails > Got line details object > Line: {iLine}");
            return li; // We need to access the line state
        }

        /// <summary>
        /// Handles PBX line events.
        /// </summary>
        /// <param name="sender">PBX line manager object</param>
        /// <param name="e">Line event arguments</param>
        private void HandleClientLineManagerNotification(object sender, LineManagerEventArgs e)
        {
            // Every exception is logged here and never passed back into the line manager's
            // notification callback.
            try {
                Log.TraceVerbose($"CLM Notification: {(PubCLMgrMessages)e.Msg}");
                switch ((PubCLMgrMessages) e.Msg) {
                    case PubCLMgrMessages.PubCLMgrLineStateChangedMessage:
                        GetLineDetails(e.Param)?.OnLineStateChanged();
                        break;
                    case PubCLMgrMessages.PubCLMgrLineStateChangedMessageEx:
                        GetLineDetails(e.Param)?.OnLineStateChanged();
                        break;
                    case PubCLMgrMessages.PubCLMgrNumberOfLinesChangedMessage:
                        // The line count changed, so all LineDetails are rebuilt and the old ones
                        // disposed.
                        LoadLines(e.Param);
                        break;
                }
            } catch (Exception ex) {
                Log.TraceException(ex, true);
            }
        }
    #endregion


    #region ICalenderSearchAddIn interface impl
        /// <summary>
        /// Determines if the user is available or busy.
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="name">The name</param>
        /// <param name="currentState">Status variable. 0 bit 0, 1 bit 1, 2 bit 0 and 1, 4 unknown</param>
        /// <param name="currentStateTill">The next status changing time. (Days)</param>
        /// <param name="nextState">0 bit 0, 1 bit 1, 2 bit 0 and 1, 4 unknown</param>
        /// <param name="nextStateTill">The next but one status changing time. (Days)</param>
        /// <returns>The result code</returns>
        public int FreeBusy(string name, out int currentState, out double currentStateTill, out int nextState, out double nextStateTill) {
            Log.TraceInfo("FreeBusy");
            
            // Defaults handed back on every early return: both states Unknown, both times now.
            currentState = (int)FreeBusyState.Unknown;
            currentStateTill = DateTime.Now.ToOADate();
            nextState = (int)FreeBusyState.Unknown;
            nextStateTill = currentStateTill;

            if (string.IsNullOrWhiteSpace(name)) {
                Log.TraceError("FreeBusy > No name given > Aborting...");
                return unchecked((int)0x80004005); // E_Fail
            }

            Log.TraceInfo($"FreeBusy > Name: '{name}'");
            // A successful call with an empty result still returns Ok, with both states left
            // Unknown.
            var ok = OutlookAccessProvider.FreeBusy(name, DateTime.Now, 1, out string freeBusyResult);
            if (ok) {
                if (!string.IsNullOrEmpty(freeBusyResult)) {
                    ProcessFreeBusyResult(freeBusyResult, out currentState, out currentStateTill, out nextState, out nextStateTill);
                }

                Log.TraceInfo("FreeBusy -> Succeeded");
                return (int)EResult.Ok;
            }

            Log.TraceError("FreeBusy -> Failed");
            return unchecked((int)0x80004005); // E_Fail
        }

        /// <summary>
        /// Resolves the given search string to an email address if possible.
        /// </summary>
        /// <remarks>Called from IP.PBX.Config</remarks>
        /// <param name="searchString">The search string</param>
        /// <param name="resolvedName">The resolved name, if resolved successfully</param>
        /// <param name="resolvedEMailAddress">email of the resolved name, if resolved successfully</param>
        /// <param name="isResolved">Whether the search string was resolved successfully</param>
        /// <param name="isExchangeUser">Whether the address is an Exchange user or not</param>
        /// <param name="showDetails">Whether to show the contact details or not.</param>
        /// <returns>The result code</returns>
        public int ResolveRecipient(string searchString, out string resolvedName, out string resolvedEMailAddress, out bool isResolved, out bool isExchangeUser, bool showDetails)
        {
            resolvedName = string.Empty;
            resolvedEMailAddress = string.Empty;
            isResolved = false;
            isExchangeUser = false;

            if (string.IsNullOrWhiteSpace(searchString)) {
                Log.TraceError("ResolveRecipient > No SearchString given > Aborting...");
                return unchecked((int)0x80004005); // E_Fail
            }

            Log.TraceInfo("ResolveRecipient > " + searchString);

            // 1) this resolve does not call the line manager
            // 2) giving a searchname (name or phonenumber) and the cached information about 
            //    people which are in the gal is resolved and have a mailbox
            isResolved = OutlookAccessProvider.ResolveRecipient(searchString, out resolvedName, out resolvedEMailAddress, out isExchangeUser, showDetails);
            if (isResolved) {
                return (int)EResult.Ok;
            }

            // 3) the name was not found, try to get it from our own number cache
            int ret = ResolveNumber(searchString, out resolvedName);
            if (ret != 0) {
                Log.TraceInfo("ResolveRecipient > Search failed");
                return unchecked((int)0x80004005); // E_Fail
            }

            Log.TraceInfo("ResolveRecipient > Found recipient in own number cache");
            isResolved = true;

            // 4) take the resolved name and see if this is in the gal so we have a mailbox (see 2)
            OutlookAccessProvider.ResolveRecipient(resolvedName, out string galResolvedName, out resolvedEMailAddress, out isExchangeUser, showDetails);
            if (!string.IsNullOrWhiteSpace(galResolvedName))
                resolvedName = galResolvedName;

            // 5) if the recipient is no Exchange user, show the contact
            if (showDetails && !isExchangeUser)
                ShowContact(searchString, resolvedName, false, true);

            return (int)EResult.Ok;
        }

        /// <summary>
        /// Creates a meeting request.
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="recipient">The recipient(s)</param>
        /// <param name="subject">The subject</param>
        /// <param name="body">The body</param>
        /// <return>The result of this call</return>
        public int CreateMeetingRequest(string recipient, string subject, string body) {
            Log.TraceInfo("CreateMeetingRequest(recipient=<" + recipient + ">, subject=<" + subject + ">)");
            var ok = OutlookAccessProvider.CreateMeetingRequest(recipient, subject, body);
            Log.TraceInfo($"CreateMeetingRequest > Result: {ok}");
            return ok ? (int)EResult.Ok : unchecked((int)0x80004005);
        }

        /// <summary>
        /// Opens a calendar.
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="recipient">The recipient</param>
        /// <return>The result of this call</return>
        public int OpenCalendar(string recipient) {
            if (string.IsNullOrWhiteSpace(recipient)) {
                Log.TraceError("OpenCalendar > Missing recipient name");
                return unchecked((int)0x80004005);
            }

            Log.TraceInfo("OpenCalendar > " + recipient);
            var ok = OutlookAccessProvider.OpenCalendar(recipient);
            Log.TraceInfo($"OpenCalendar > Result: {ok}");
            // A failed open is reported as S_FALSE, unlike the create methods, which return
            // E_Fail.
            return ok ? (int)EResult.Ok : (int)EResult.False;
        }

        /// <summary>
        /// Create a task request.
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="recipient">The recipient(s)</param>
        /// <param name="subject">The subject</param>
        /// <param name="body">The body</param>
        /// <return>The result of this call</return>
        public int CreateTaskRequest(string recipient, string subject, string body) {
            Log.TraceInfo("CreateTaskRequest");
            var ok = OutlookAccessProvider.CreateTaskRequest(recipient, subject, body);
            Log.TraceInfo($"CreateTaskRequest > Result: {ok}");
            return ok ? (int)EResult.Ok : unchecked((int)0x80004005);
        }

        /// <summary>
        /// Create an email.
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="recipient">The recipient</param>
        /// <param name="subject">The subject</param>
        /// <param name="body">The body</param>
        /// <return>The result of this call</return>
        public int CreateEMail(string recipient, string subject, string body) {
            Log.TraceInfo("CreateEmail");
            var ok = OutlookAccessProvider.CreateEmail(recipient, subject, body);
            Log.TraceInfo($"CreateEmail > Result: {ok}");
            return ok ? (int)EResult.Ok : unchecked((int)0x80004005);
        }

        /// <summary>
        /// Is outlook running?
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="bRunning">If this value equals true then Outlook is running</param>
        /// <return>The result of this call</return>
        public int IsOfficeRunning(out bool bRunning) {
            bRunning = OutlookAccessProvider.IsOutlookRunning();
            Log.TraceInfo($"IsOfficeRunning > Result: {bRunning}");
            return (int)EResult.Ok;
        }

        /// <summary>
        /// HasAppointment
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="name">Name</param>
        /// <param name="pEndTime">EndTime</param>
        /// <param name="pIsPrivate">IsPrivate</param>
        /// <param name="pType">Type</param>
        /// <param name="pSubject">Subject</param>
        /// <returns></returns>
        public int HasAppointment(string name, out double pEndTime, out bool pIsPrivate, out int pType, out string pSubject) {
            int returnValue = (int)EResult.False;

            pEndTime = 0.0d;
            pIsPrivate = false;
            pType = (int)FreeBusyState.Unknown;
            pSubject = string.Empty;

            // An empty name gives S_FALSE here, not E_Fail, with the outputs at their defaults.
            if (string.IsNullOrEmpty(name)) {
                Log.TraceError("HasAppointment > No Name given -> Bye Bye ;-)");
                return returnValue;
            }

            Log.TraceInfo("HasAppointment > Name: " + name);
            if (OutlookAccessProvider.HasAppointment(name, out DateTime endTime, out pIsPrivate, out pType, out pSubject)) {
                Log.TraceInfo($"HasAppointment > Subject: {pSubject}, EndTime: {pEndTime}, IsPrivate: {pIsPrivate}, Type: {pType}");

                // The end time goes back as an OLE automation date.
                pEndTime = endTime.ToOADate();
                returnValue = (int)EResult.Ok;
            }

            Log.TraceInfo($"HasAppointment > Result: {returnValue}");
            return returnValue;
        }
        #endregion


    #region ICalenderSearchAddIn2 interface impl
        /// <summary>
        /// Gets plug-in information.
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="pName">Receives the name</param>
        /// <param name="pVersion">Receives the version</param>
        /// <returns>The result code</returns>
        public int GetPluginInformation(out string pName, out string pVersion) {
            Log.TraceInfo("GetPluginInformation > Outlook");
            
            int nameResult = GetContactDataPluginName(out pName);
            int versionResult = GetVersion(out pVersion);

            // The first failure wins: name, then version.
            return nameResult != (int)EResult.Ok ? nameResult : versionResult;
        }

        /// <summary>
        /// Shows a contact
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="number">The number</param>
        /// <param name="name">The name</param>
        /// <param name="createIfDoesNotExist">Whether to create if the number does not exist</param>
        /// <param name="popUp">Whether to popup</param>
        /// <returns>The result code</returns>
        public int ShowContact(string number, string name, bool createIfDoesNotExist, bool popUp){
            return this.ShowContactEx(string.Empty, name, number, createIfDoesNotExist);
        }

        /// <summary>
        /// Create a journal entry
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="subject">The subject</param>
        /// <param name="body">Body</param>
        /// <param name="duration">The duration</param>
        /// <param name="startDate">The date</param>
        /// <param name="charging">The charging</param>
        /// <param name="popUp">Whether to popup</param>
        /// <returns>The result code</returns>
        public int CreateJournalEntry(string subject, string body, int duration, string charging, double startDate, bool popUp) {
            Log.TraceInfo("CreateJournalEntry");
            var ok = OutlookAccessProvider.CreateJournalEntry(subject, body, duration, charging, DateTime.FromOADate(startDate), popUp);
            Log.TraceInfo($"CreateJournalEntry > Result: {ok}");
            return ok ? (int)EResult.Ok : unchecked((int)0x80004005);
        }

        /// <summary>
        /// Resolves a number to a name
        /// <remarks>Compatibility: ClientLine (ViewLogic, T.f.F.)</remarks>
        /// <remarks>Called from IP.PBX.Client (all other applications)</remarks>
        /// </summary>
        /// <param name="number">The number</param>
        /// <param name="name">The name found for the number</param>
        /// <returns>The result code</returns>
        public int ResolveNumber(string number, out string name)
        {
            Log.TraceInfo("ResolveNumber begins ----------");
            name = string.Empty;

            if (string.IsNullOrEmpty(number)) {
                Log.TraceError("ResolveNumber: Provided number parameter is empty");
                return unchecked((int)0x80070057);
            }

            // The number cache must be fully loaded first. This code is returned so the caller can
            // retry later, and no lookup is attempted.
            if (!phoneList.ListsLoaded) {
                Log.TraceWarning("ResolveNumber > GAL not loaded completely. Please come back later.");
                return unchecked((int)0x80004002);
            }
            
                string szStrippedPhoneNumber = number;
                string szNumber = szStrippedPhoneNumber; // Save original

                Log.TraceInfo("ResolveNumber > Number: " + szStrippedPhoneNumber);
                // Dialplan magic
                if (szStrippedPhoneNumber != "0" && theClm!=null) 
                {
                    string szTmp = theClm.ConvertNumber(PubCLMgrNumberStyle.Plain, number);
                    if (!string.IsNullOrEmpty(szTmp)) 
                    {
                        szStrippedPhoneNumber = szTmp;
                    }
                }

                Log.TraceInfo("ResolveNumber > StrippedNumber: "+szStrippedPhoneNumber);
                // The match is exact only when conversion left the number unchanged (or failed). A
                // changed number is searched as a partial match.
                bool bExactMatch = szStrippedPhoneNumber == szNumber;
                Log.TraceInfo($"ResolveNumber > Exact Match: {bExactMatch}");
  
                // Searching for short numbers (less than 3 digits) has no effect, because the default setting of the 
                // exchange phone number index is set to partial or exact matching (more than 2).

                if ((bExactMatch && szStrippedPhoneNumber.Length > 0) || (!bExactMatch && szStrippedPhoneNumber.Length > 2))
                {
                    Log.TraceInfo("ResolveNumber > Searching in cached contacts");

                    if (phoneList.FindEntry(szStrippedPhoneNumber, bExactMatch, true, true, out ContactWrapperExtract phoneListEntry) && phoneListEntry != null)
                    {
                        Log.TraceInfo("ResolveNumber > Match found > Name: " + phoneListEntry.Name +  ",  EntryId: " + phoneListEntry.EntryId);

                        // Ok only when the cache hit can also be resolved to a name by its entry
                        // id. Otherwise this falls through to S_FALSE.
                        if (ResolveRecipientById(phoneListEntry.EntryId, out name, out bool isRealUser))
                        {
                            Log.TraceInfo($"ResolveNumber done (S_OK): Name: {name}, IsRealUser: {isRealUser}");
                            return (int)EResult.Ok;
                        }
                    }

                    Log.TraceInfo("ResolveNumber > No match found in cached contacts");
                }

                Log.TraceInfo("ResolveNumber done (S_FALSE)");
                return (int)EResult.False;
        }
        #endregion


    #region IClientResolverAddIn interface impl
        /// <summary>
        /// Specifies whether the DialerCore requests a preformatted number, or the (possibly) unformatted raw number entered by the user.
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <remarks>This method overrides the value set in the resolver addin registry</remarks>
        /// <param name="preferredNumberStyle">PreferUnformattedNumbers or PreferFormattedNumbers</param>
        /// <returns>The result code</returns>
        public int GetPreferredNumberStyle(out int preferredNumberStyle) {
            // Always asks for the raw number. ResolveNumber applies its own dial-plan conversion.
            preferredNumberStyle = (int)PreferredNumberStyle.Plain;

            Log.TraceInfo($"GetPreferredNumberStyle()  returning {preferredNumberStyle}");
            return (int)EResult.Ok;
        }
        #endregion

        #region IContactDataPlugin interface impl
        /// <summary>
        /// Every ContactDataEntryWrapper is stamped with this id. Changing it changes the id the
        /// client sees for this plugin and its entries.
        /// </summary>
        private const string ClassIdDialerCore = "{f8e5536f-4c00-11d3-80bc-00105a653379}";

        /// <summary>
        /// Returns the pluginID of this COM object
        /// </summary>
        /// <substitutes>Accessed by Phone through IContactDataPlugin, no references, substitute ICLMgrMisc.PluginGetClassID</substitutes>
        /// <param name="pluginID">plugin id, 'dialercore' for OutlokAccess (in prior versions)</param>
        /// <returns>The result code</returns>
        public int GetContactDataPluginID(out string pluginID) {
            Log.TraceInfo("GetContactDataPluginID: returning " + ClassIdDialerCore);
            pluginID = ClassIdDialerCore;
            return (int)EResult.Ok;
        }

        /// <summary>
        /// Returns the name of the contact data plugin as it appears in the 
        /// Plugin Manager of the PBX client.
        /// </summary>
        /// <substitutes>Accessed by Phone through IContactDataPlugin, no references, substitute ICLMgrMisc.PluginGetName</substitutes>
        /// <remarks>Called from ClientApplicationLib_SC (ShowContactDataEntry)</remarks>
        /// <param name="name">plugin name, 'Outlook'</param> 
        /// <returns>The result code</returns>
        public int GetContactDataPluginName(out string name){
            name = "Outlook";

            return (int)EResult.Ok;
        }
        #endregion

        #region IFulltextSearchAddIn implementation

        /// <summary>
        /// Gets a contact list for a contact given by <paramref name="contactID"/>
        /// </summary>
        /// <remarks>Called from IP.PBX.Client (MasterPhoneList "show contact details")</remarks>
        /// <param name="contactID">The baseID of the contact</param>
        /// <param name="contact">Out the contact</param>
        /// <return>E_Fail if invalid ID was given
        /// <para>S_OK on success.</para>
        /// <para>S_FALSE if no match was found for the given ID.</para></return>
        public int GetContactByID(string contactID, out object contact) {
            contact = null;

            if (string.IsNullOrEmpty(contactID)) {
                Log.TraceError("GetContactByID > ContactId is empty");
                return unchecked((int)0x80004005);
            }

            Log.TraceInfo($"GetContactByID: {contactID}");
            int ret = (int)EResult.False;
            
            // While the cache is still loading, this returns S_FALSE, not an error.
            if (!phoneList.ListsLoaded)
                return ret;

            // Look in private contacts
            var entry = phoneList.GetById(contactID, true);						
            // Private contacts are checked before the GAL, so a private entry with the same id
            // wins. Entries without any number come back as null and count as no match.
            contact = entry == null ? null : GetCachedContactData(contact: entry);
            if (contact != null) {
                Log.TraceInfo("GetContactByID > Match found in cached private contacts");
                return (int)EResult.Ok;
            }

            // Look in GAL
            entry = phoneList.GetById(contactID, false);						
            contact = entry == null ? null : GetCachedContactData(contact: entry);
            if (contact != null) {
                Log.TraceInfo("GetContactByID > Match found in cached global contacts");
                return (int)EResult.Ok;
            }

            Log.TraceInfo("GetContactByID > No match");
            return ret;
        }

        /// <summary>
        /// Performs search in a list of contacts for the given <paramref name="searchString"/>
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="searchString">The search string to use</param>
        /// <param name="val">Out list of contacts</param>
        /// <returns>E_FAIL in case of any exception, S_OK otherwise</returns>
        public int SearchContacts(string searchString, out object val) {
            val = null;

            if (string.IsNullOrEmpty(searchString)) 
                Log.TraceWarning("SearchContacts > SearchString is empty > Searching for the answer to the Ultimate Question of Life, the Universe, and Everything ;-)");
            else 
                Log.TraceInfo("SearchContacts > " + searchString);

            try 
            {
                var contactDataEntryCollection = new ContactDataEntryCollectionWrapper();

                // An empty search string is searched too. At most SEARCH_CONTACT_LIMIT entries are
                // returned.
                FillCachedContactDataCollection(phoneList.GetManyByName(searchString), contactDataEntryCollection, SEARCH_CONTACT_LIMIT);

                val = contactDataEntryCollection;
                Log.TraceInfo($"SearchContacts > Contacts found: {contactDataEntryCollection.Count}");
                return (int) EResult.Ok;
            } catch (Exception ex) {
                Log.TraceException(ex, true);
            }

            return unchecked((int)0x80004005);
        }

        /// <summary>
        /// Returns the current status information for a contact for the given <paramref name="contactId"/>
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="contactId">The contact id</param>
        /// <param name="currentState">Status variable, 0 bit 0,, 1 bit 1, 2 bit 0 and 1, 4 unknown</param>
        /// <param name="currentStateTill">The next status changing time. (Days)</param>
        /// <param name="nextState">Status variable, 0 bit 0,, 1 bit 1, 2 bit 0 and 1, 4 unknown</param>
        /// <param name="nextStateTill">The next status changing time. (Days)</param>
        /// <returns>EResult.False if contact is not found, otherwise the FreeBusy functions result.</returns>
        public int GetFreeBusyInfo(string contactId, out int currentState, out double currentStateTill, out int nextState, out double nextStateTill) {
            currentState = 0;
            currentStateTill = 0.0;
            nextState = 0;
            nextStateTill = 0.0;

            Log.TraceInfo("GetFreeBusyInfo");

            if (string.IsNullOrEmpty(contactId)) {
                Log.TraceError("GetFreeBusyInfo > ContactId is empty");
                return unchecked((int)0x80004005);
            }

            int ret = (int)EResult.False;
            try {
                // Not found, or found with an empty name, gives S_FALSE. Otherwise the result of
                // FreeBusy, which overwrites the zero defaults, is passed on.
                if (!ResolveRecipientById(contactId, out string name, out _)) {
                    Log.TraceInfo("GetFreeBusyInfo -> No Contact found for: " + contactId);
                    return ret;
                }

                if (string.IsNullOrEmpty(name)) {
                    Log.TraceInfo("GetFreeBusyInfo -> Invalid name found for: " + contactId);
                    return ret;
                }

                ret = this.FreeBusy(name, out currentState, out currentStateTill, out nextState, out nextStateTill);
                Log.TraceInfo($"GetFreeBusyInfo -> Result: {ret}");
                return ret;
            } catch (Exception ex) {
                Log.TraceException(ex, true);
            }

            Log.TraceError("GetFreeBusyInfo -> Failed");
            return unchecked((int)0x80004005);
        }

        /// <summary>
        /// Reads a free/busy string with one digit per minute, index 0 being midnight of today, and
        /// reports the current state plus the state that follows it, with OLE automation dates for
        /// when each ends. On any parse problem all four outputs stay Unknown/now.
        /// </summary>
        private static void ProcessFreeBusyResult(string freeBusyResult, out int currentState, out double currentStateTill, out int nextState, out double nextStateTill)
        {
            currentState = (int) FreeBusyState.Unknown;
            currentStateTill = DateTime.Now.ToOADate();
            nextState = (int) FreeBusyState.Unknown;
            nextStateTill = currentStateTill;

            if (string.IsNullOrEmpty(freeBusyResult)) {
                Log.TraceError("ProcessFreeBusyResult > Nothing to parse.");
                return;
            }

            var recordingLength = freeBusyResult.Length;
            var nowShortened = DateTime.Now;
            // Drop seconds so that now and every "till" time computed below fall on whole-minute
            // slot boundaries.
            nowShortened = new DateTime(nowShortened.Year, nowShortened.Month, nowShortened.Day, nowShortened.Hour, nowShortened.Minute, 0);
            // Index of the slot for the current minute, 0..1439. Example: at 09:30 this is 9 * 60
            // + 30 = 570.
            var minutesOfDayNow = nowShortened.Hour * 60 + nowShortened.Minute;
            // The string must reach past the current minute. At 09:30 it needs at least 571
            // characters, or nothing can be said about now.
            if(recordingLength <= minutesOfDayNow) {
                Log.TraceInfo($"ProcessFreeBusyResult > Information string is empty or invalid -> FreeBusyResultLength: {recordingLength}");
                return;
            }

            // Digit to number by subtracting '0'. Only 0 (free) to 3 are accepted as a current
            // state, so 4 (unknown) and any non-digit leave the outputs at Unknown.
            var tmpCurrentState = freeBusyResult[minutesOfDayNow] - '0';
            if (tmpCurrentState < (int) FreeBusyState.Free || tmpCurrentState >= (int) FreeBusyState.Unknown) {
                Log.TraceWarning($"ProcessFreeBusyResult > Current state is invalid -> State ID: {tmpCurrentState}");
                return;
            }

            var tmpNextState = (int) FreeBusyState.Unknown;
            var tmpCurrentStateTill = nowShortened;
            // If no change is found, the next state is taken to last until the end of the recorded
            // range. Example: 1440 slots at 09:30 gives 870 minutes, which is 24:00.
            var tmpNextStateTill = nowShortened + new TimeSpan(0, recordingLength - minutesOfDayNow, 0);
            var haveTransitionState = false;

            // Scan forward from the minute after now. Example at 09:30 with "2221000044" starting
            // at index 570: current 2 until 09:34 (first '0'), next 0 until 09:38 (the '4' at
            // index 578).
            for (var i = minutesOfDayNow + 1; i < recordingLength; i++) {
                var parsedFreeBusyState = freeBusyResult[i] - '0';
                var newStateTimeShortened = nowShortened + new TimeSpan(0, 0, i - minutesOfDayNow, 0);
                // An unknown slot ends the scan. If no transition has been seen yet, it becomes
                // the next state itself, starting at that minute.
                if (parsedFreeBusyState == (int) FreeBusyState.Unknown) {
                    if (!haveTransitionState) {
                        tmpNextState = parsedFreeBusyState;
                        tmpCurrentStateTill = newStateTimeShortened;
                    }

                    tmpNextStateTill = newStateTimeShortened;
                    break;
                }

                // Before the first transition, busy levels only rise: a run of 1 and 2 is reported
                // as 2. The current state ends at the first free minute, or, if it is free, at the
                // first non-free minute.
                if (!haveTransitionState) {
                    if (tmpCurrentState != (int) FreeBusyState.Free) {
                        if (parsedFreeBusyState == (int) FreeBusyState.Free) {
                            tmpNextState = parsedFreeBusyState;
                            tmpCurrentStateTill = newStateTimeShortened;
                            haveTransitionState = true;
                        } else if (parsedFreeBusyState > tmpCurrentState)
                            tmpCurrentState = parsedFreeBusyState;
                    } else if (parsedFreeBusyState != (int) FreeBusyState.Free) {
                        tmpNextState = parsedFreeBusyState;
                        tmpCurrentStateTill = newStateTimeShortened;
                        haveTransitionState = true;
                    }

                    continue;
                }

                // After the transition, the same rule applies to the next state. A busy next state
                // ends at the next free minute and a free one at the next non-free minute.
                if (tmpNextState != (int) FreeBusyState.Free) {
                    if (parsedFreeBusyState == (int) FreeBusyState.Free) {
                        tmpNextStateTill = newStateTimeShortened;
                        break;
                    } else if (parsedFreeBusyState > tmpNextState)
                        tmpNextState = parsedFreeBusyState;
                } else {
                    if(parsedFreeBusyState != (int) FreeBusyState.Free) {
                        tmpNextStateTill = newStateTimeShortened;
                        break;
                    }
                }
            }

            Log.TraceInfo($"FreeBusy > CurrentState: {tmpCurrentState}, CurrentStateTill: {tmpCurrentStateTill}, NextState: {tmpNextState}, NextStateTill: {tmpNextStateTill}");
            
            currentState = tmpCurrentState;
            nextState = tmpNextState;
            // Converted to OLE automation dates (days), the unit the client expects for the "till"
            // values.
            currentStateTill = tmpCurrentStateTill.ToOADate();
            nextStateTill = tmpNextStateTill.ToOADate();
        }

        /// <summary>
        /// Resolves the given contact id to a recipient
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="contactId">The contact id</param>
        /// <param name="resolvedName">Out the recipient name, if resolution was successful</param>
        /// <param name="resolvedEMailAddress">Out the recipient email address, if resolution was successful</param>
        /// <param name="isResolved">True if resolution was successful</param>
        /// <param name="isRealUser">True if user is in GAL</param>
        /// <returns>E_FAIL if no contact id is given or on any exception, S_OK on success, otherwise E_Fail.</returns>
        public int ResolveRecipientById(string contactId, out string resolvedName, out string resolvedEMailAddress, out bool isResolved, out bool isRealUser)
        {
            resolvedName = null;
            resolvedEMailAddress = null;
            isResolved = false;
            isRealUser = false;

            if (string.IsNullOrEmpty(contactId)) {
                Log.TraceError("ResolveRecipientById > ContactId is empty");
                return unchecked((int)0x80004005);
            }

            Log.TraceInfo("ResolveRecipientById: " + contactId);
            int ret = unchecked((int)0x80004005);

            try {
                // Here a contact that is not found gives E_Fail, not S_FALSE.
                if (ResolveRecipientById(contactId, out resolvedName, out isRealUser)) {
                    ret = (int) EResult.Ok;
                    isResolved = true;
                }
            } catch (Exception ex) {
                Log.TraceException(ex, true);
            }

            Log.TraceInfo($"ResolveRecipientById > Result: {ret}");
            return ret;
        }

        /// <summary>
        /// Shows a contact.
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="contactId"></param>
        /// <returns>The result code</returns>
        public int ShowContactEx(string contactId) {
            return this.ShowContactEx(contactId, string.Empty, string.Empty, false);
        }

        /// <summary>
        /// Performs a search for a given string in all available contacts.
        /// </summary>
        /// <remarks>Called from IP.PBX.Client</remarks>
        /// <param name="searchText">The search string to use</param>
        /// <param name="enableSearchInNumbers">Not used</param>
        /// <param name="searchResultCollection">Out the search results</param>
        /// <returns>The result code</returns>
        public int FulltextSearchInContacts(string searchText, bool enableSearchInNumbers, object searchResultCollection) {
            int ret = unchecked((int)0x80004005);

            try {
                if (searchResultCollection == null || string.IsNullOrEmpty(searchText)) {
                    Log.TraceError("FulltextSearchInContacts > Pointer invalid");
                    return unchecked((int)0x80004005);
                }

                // For a COM object this cast is a QueryInterface. A caller passing another type
                // gets E_Fail.
                if (!(searchResultCollection is INameNumberSearchResultCollection addToCollection)) {
                    Log.TraceError("FulltextSearchInContacts > QueryInterface for INameNumberSearchResultCollection failed");
                    return ret;
                }

                // Results are gathered into the dictionary first and then sent one by one. The
                // collection is released after the last item.
                var searchResults = new Dictionary<string, NamedNumberWithDescription>();
                if (phoneList.FulltextSearchInContacts(searchText, searchResults))
                    foreach (var searchResult in searchResults.Values)
                        SendSearchResult(addToCollection, searchResult);

                // No more matches ..
                ComHelper.ReleaseComObject(addToCollection);
                ret = (int)EResult.Ok;
            } catch (Exception ex) {
                Log.TraceException(ex, true);
                ret = unchecked((int)0x80004005); // E_FAIL
            }

            return ret;
        }
        #endregion IFulltextSearchAddIn implementation

        private bool ResolveRecipientById(string contactId, out string resolvedName, out bool isRealUser)
        {
            return ResolveRecipientByIdOrName(contactId, string.Empty, out resolvedName, out _, out _, out isRealUser);
        }

        private bool ResolveRecipientByIdOrName(string szContactId, string szName, out string pResolvedName, out string pOutlookEntryId, out string pStoreId, out bool pIsRealUser)
        {
            pResolvedName = string.Empty;
            pOutlookEntryId = string.Empty;
            pStoreId = string.Empty;
            pIsRealUser = false;

            if (string.IsNullOrEmpty(szContactId) && string.IsNullOrEmpty(szName)) {
                Log.TraceError("ResolveRecipientByIdOrName > both ContactId and Name parameters are empty");
                return false;
            }

            Log.TraceInfo("ResolveRecipientByIdOrName > Name: " + szName + ", ContactId: " + szContactId);

            if (!string.IsNullOrEmpty(szContactId) && !string.IsNullOrEmpty(szName))
                Log.TraceWarning("ResolveRecipientByIdOrName > A ContactId and a name is available. Name parameter will be ignored");

            // Private contacts are searched before global ones, so a private match wins and is
            // reported as not a real user.
            if (phoneList.FindPrivateByIdOrName(szContactId, szName, out string szTmpName, out pOutlookEntryId, out pStoreId)){
                // Single quotes are stripped from the name before it is returned.
                pResolvedName = szTmpName.Replace("'",string.Empty);
                pIsRealUser = false;

                return true;
            }

            if (phoneList.FindGlobalByIdOrName(szContactId, szName, out szTmpName, out pOutlookEntryId, out pStoreId)){
                pResolvedName = szTmpName.Replace("'",string.Empty);
                pIsRealUser = true;

                return true;
            }

            return false;
        }

        private bool ResolveRecipientByNumber(string szNumber, out string pResolvedName, out string pOutlookEntryId, out string pStoreId, out bool pIsRealUser)
        {
            pResolvedName = string.Empty;
            pOutlookEntryId = string.Empty;
            pStoreId = string.Empty;
            pIsRealUser = false;

            if (string.IsNullOrEmpty(szNumber)) {
                Log.TraceError("ResolveRecipientByNumber > Number is empty");
                return false;
            }

            if (theClm == null) {
                Log.TraceError("ResolveRecipientByNumber > ClientLineMgr is not available ");
                return false;
            }

            string szStrippedPhoneNumber = szNumber;
            // Unlike ResolveNumber, no length limit is applied, and "0" is also converted.
            string szTmp = theClm.ConvertNumber(PubCLMgrNumberStyle.Plain, szNumber);
            if (!string.IsNullOrEmpty(szTmp)) {
                szStrippedPhoneNumber = szTmp; // Dial plan magic
                Log.TraceInfo("ResolveRecipientByNumber > ConvertedNumber: " + szStrippedPhoneNumber);
            } else {
                Log.TraceWarning("ResolveRecipientByNumber > ConvertNumber failed");
            }

            bool isExactMatch = szNumber.Equals(szStrippedPhoneNumber);
            Log.TraceInfo($"ResolveRecipientByNumber > ExactMatch: {isExactMatch}");

            // Searching for short numbers (less than 3 digits) has no effect, because the default setting of the 
            // exchange phone number index is set to partial or exact matching (more than 2).
            Log.TraceInfo("ResolveRecipientByNumber > Searching in cached contacts");
            if (!phoneList.FindEntry(szStrippedPhoneNumber, isExactMatch, true, true, out ContactWrapperExtract phoneListEntry) || phoneListEntry == null) {
                Log.TraceInfo("ResolveRecipientByNumber > Number not found in cached contacts");
                return false;
            }

            Log.TraceInfo("ResolveRecipientByNumber > Match found");
            pResolvedName = phoneListEntry.Name;
            pOutlookEntryId = phoneListEntry.OutlookEntryId;
            pStoreId = phoneListEntry.StoreId;
            // Entries whose StoreId is "@" are treated as real users. This flag decides between
            // ShowGalEntry and ShowLocalContact.
            pIsRealUser = "@".Equals(phoneListEntry.StoreId);

            Log.TraceInfo($"ResolveRecipientByNumber > Name: {phoneListEntry.Name}, EntryId: {phoneListEntry.EntryId}, OutlookEntryId: {phoneListEntry.OutlookEntryId}, StoreId: {phoneListEntry.StoreId}, IsRealUser: {pIsRealUser}");
            return true;
        }

        /// <summary>
        /// Lookup is by id or name when one is given, else by number. S_FALSE covers "not found" and "cache
        /// not loaded yet". All three inputs empty gives the invalid-argument code.
        /// </summary>
        private int ShowContactEx(string contactId, string name, string number, bool createIfNotExists)
        {
            Log.TraceInfo($"ShowContactEx: Name: {name}, Number: {number}, ContactId: {contactId}, CreateIfDoesNotExist: {createIfNotExists}");

            bool bHasContactId = !string.IsNullOrEmpty(contactId);
            bool bHasName      = !string.IsNullOrEmpty(name);
            bool bHasNumber    = !string.IsNullOrEmpty(number);

            if (!bHasContactId && !bHasName && !bHasNumber) {
                Log.TraceError("ShowContactEx: All parameters are empty or invalid.");
                return unchecked((int)0x80070057);
            }

            if (!phoneList.ListsLoaded) {
                Log.TraceWarning("ShowContactEx: GAL not loaded completely. Please come back later.");
                return (int)EResult.False;
            }

            string resolvedName = string.Empty;
            string outlookEntryId = string.Empty;
            string storeId = string.Empty;
            bool isRealUser = false;

            if ((bHasContactId || bHasName) && !ResolveRecipientByIdOrName(contactId, name, out resolvedName, out outlookEntryId, out storeId, out isRealUser)) {
                Log.TraceInfo("ShowContactEx: ContactId and Name not found in contact cache");

                // A contact is never created when an id was given. Creation needs
                // createIfNotExists and works from name and number only.
                if (!createIfNotExists || bHasContactId)
                    return (int)EResult.False;

                Log.TraceInfo("ShowContactEx: Creating local contact...");
                int createContactRes = CreateContact(name, number, bShowNewContact: true);
                Log.TraceInfo($"ShowContactEx: CreateContact: Result: {createContactRes}");

                return createContactRes;
            }

            if (!bHasContactId && !bHasName && bHasNumber && !ResolveRecipientByNumber(number, out resolvedName, out outlookEntryId, out storeId, out isRealUser)) {
                Log.TraceInfo("ShowContactEx: Number not found in contact cache");

                if (!createIfNotExists)
                    return (int)EResult.False;

                Log.TraceInfo("ShowContactEx: Creating local contact...");
                int createContactRes = CreateContact(name, number, bShowNewContact: true);
                Log.TraceInfo($"ShowContactEx: CreateContact: Result: {createContactRes}");

                return createContactRes;
            }

            int ret = unchecked((int)0x80004005);
            try {
                Log.TraceInfo($"ShowContactEx: Name: {resolvedName}, StoreId: {storeId}, OutlookEntryId: {outlookEntryId}, IsRealUser: {isRealUser}");

                // Real users (global entries) are opened by name through the GAL. Local contacts
                // are opened by Outlook entry id and store id.
                if (isRealUser) {
                    // GAL Entry
                    if (!OutlookAccessProvider.ShowGalEntry(resolvedName)) {
                        Log.TraceWarning("ShowContactEx: ShowGALEntry failed");
                        return (int)EResult.False;
                    }
                } else {
                    // Local contact
                    if (!OutlookAccessProvider.ShowLocalContact(outlookEntryId, storeId)) {
                        Log.TraceWarning("ShowContactEx: ShowLocalContact failed");
                        return (int)EResult.False;
                    }
                }

                ret = (int) EResult.Ok;
            } catch (Exception ex) {
                Log.TraceException(ex, true);
            }

            Log.TraceInfo($"ShowContactEx: Result: {ret}");
            return ret;
        }

        /// <summary>
        /// Creates a contact for a given name and number.
        /// </summary>
        /// <param name="szName">The name</param>
        /// <param name="szNumber">The number</param>
        /// <param name="bShowNewContact">Whether to show the new contact</param>
        /// <returns>E_INVALIDARG if indivalid params were passed, E_FAIL on error, otherwise S_OK</returns>
        private int CreateContact(string szName, string szNumber, bool bShowNewContact)
        {
            Log.TraceInfo($"CreateContact > Name: {szName}, Number: {szNumber}, ShowNewContact: {bShowNewContact}");

            if (string.IsNullOrEmpty(szName) && string.IsNullOrEmpty(szNumber)) {
                Log.TraceError("CreateContact > Name and number parameter is empty");
                return unchecked((int)0x80070057);
            }

            if (theClm == null) {
                Log.TraceError("CreateContact > ClientLineMgr is not available ");
                return unchecked((int)0x80004005);
            }

            try {
                string szCanonicalNumber = szNumber;
                // Contacts are stored with the canonical form of the number. If conversion fails,
                // the number is stored as given.
                string szTmp = theClm.ConvertNumber(PubCLMgrNumberStyle.Canonical, szNumber);
                if (!string.IsNullOrEmpty(szTmp)) {
                    szCanonicalNumber = szTmp;
                    Log.TraceInfo($"CreateContact > CanonicalNumber: {szCanonicalNumber}");
                } else {
                    Log.TraceWarning($"CreateContact > ConvertNumber failed");
                }

                var cItem = OutlookAccessProvider.CreateContactEntry(szName, szCanonicalNumber, bShowNewContact, out string idInStore);
                if (cItem == null) {
                    Log.TraceError($"CreateContact > Could not create ContactItem");
                    return unchecked((int)0x80004005);
                }
                // The COM contact item is released even when adding it to the cache throws. The
                // cache gets it before release.
                try {
                    phoneList.AddPrivateContact(cItem, idInStore, replaceExisting: false);
                } finally {
                    ComHelper.ReleaseComObject(cItem);
                }

                return (int)EResult.Ok;
            } catch (Exception ex) {
                Log.TraceException(ex, true);
            }

            return unchecked((int)0x80004005);
        }

        /// <summary>
        /// Returns null for a null contact, for a contact with no number, or on any exception.
        /// Callers treat null as not found.
        /// </summary>
        private ContactDataEntryWrapper GetCachedContactData(ContactWrapper contact) {
            if (contact==null) {
                Log.TraceError("GetCachedContactData: Invalid parameter: contact is null");
                return null;
            }

            Log.TraceInfo("GetCachedContactData: "+contact.Name);

            try
            {
                GetContactDataPluginID(out string pluginId);
                GetContactDataPluginName(out string pluginName);

                ContactDataEntryWrapper newContactData = new ContactDataEntryWrapper(
                    pluginId,
                    pluginName,
                    contact);
                // Ignore all contact which does not have at least one number
                // (this even includes Mail-based contacts, since the category Mail is removed
                // if the first number defined (Phone, Fax, Home) is missing.

                if(!newContactData.HasAtLeastOneNumber){
                    Log.TraceWarning("GetCachedContactData > No numbers and no mail > Ignoring... "+contact.Name);
                    return null; // Ignore..
                }

                return newContactData;
            } catch (Exception ex) {
                Log.TraceException(ex, true);
            }

            return null;
        }

        private void FillCachedContactDataCollection(IEnumerable<ContactWrapper> contacts, ContactDataEntryCollectionWrapper collection, int maxResults)
        {
            if (contacts==null || collection==null || maxResults < 0) {
                Log.TraceError("FillCachedContactDataCollection > Invalid parameter");
                return;
            }

            try {
                GetContactDataPluginID(out string szPluginId);
                GetContactDataPluginName(out string szPluginName);

                foreach (var o in contacts) {
                    // Checked before each add, so the collection never exceeds maxResults. Skipped
                    // contacts do not count, and 0 yields an empty list.
                    if (collection.Count >= maxResults)
                        break;

                    var newContactData = new ContactDataEntryWrapper(szPluginId, szPluginName, o);

                    // Ignore all contact which does not have at least one number
                    // (this even includes Mail-based contacts, since the category Mail is removed
                    // if the first number defined (Phone, Fax, Home) is missing.

                    if (!newContactData.HasAtLeastOneNumber) {
                        Log.TraceWarning("FillCachedContactDataCollection > No numbers and no mail in contact > Ignoring... " + o.Name);
                        continue; // Ignore..
                    }

                    collection.ContactDataList.Add(newContactData);
                }
            } catch (Exception ex) {
                Log.TraceException(ex, true);
            }
        }

        private static void SendSearchResult(INameNumberSearchResultCollection addToCollection, NamedNumberWithDescription searchResult)
        {
            if (addToCollection==null) {
                Log.TraceError("SendSearchResult > INameNumberSearchResultCollection pointer invalid");
                return;
            }

            INameNumberSearchResult searchResultItem = null;

            try {
                searchResultItem = addToCollection.CreateItem as INameNumberSearchResult;
                if (searchResultItem != null) {
                    searchResultItem.Name = searchResult.Name;
                    searchResultItem.Number = searchResult.Number;
                    searchResultItem.Description = searchResult.Description;

                    addToCollection.AddItem(searchResultItem);

                    Log.TraceInfo("SendSearchResult > "+searchResult.Name);
                    return;
                }

                Log.TraceError("SendSearchResult > Can not create new item for INameNumberSearchResultCollection");
            } catch (Exception ex) {
                Log.TraceException(ex, true);
            } finally {
                // The item is released whether or not it was added to the collection.
                if(searchResultItem!=null)
                    ComHelper.ReleaseComObject(searchResultItem);
            }
        }

        private void ProcessRegMonError(object sender, RegistryChangeEventArgs e)
        {
            Log.TraceError("Error event received from registry monitor");

            if(e!=null)
                Log.TraceException(e.Exception);
        }

        private void ProcessRegMonChanged(object sender, RegistryChangeEventArgs e)
        {
            Log.TraceInfo("RegistryChangeNotification: Settings have changed, will reload the config");
            // Reloads both option sets and hands them to the phone list.
            ReloadConfig();
        }
    }
}
