/*
 * Exposes Exchange Web Services free/busy and name lookups to COM callers. ExchangeServerAccess is
 * the COM entry point: LogOn builds one EwsClient for a server, and the availability and name
 * calls all go through that client, so LogOn has to come first and LogOff ends the session by
 * disposing and dropping it. EwsClient owns the SOAP binding and sets its URL, version header and
 * default Windows credentials. It resolves names against Active Directory contacts and classifies
 * a user's current state from a short merged free/busy view. The partial ExchangeServiceBinding
 * routes certificate checks for each mail server request through
 * EwsClient.ValidateServerCertificate.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using EWSAccess.ExchangeWebServices;
using SWConfigDataSharedLib.Tracing;

namespace EWSAccess
{
#pragma warning disable 1591

    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through
    /// IExchangeServerAccess, and the ProgId is the name they create it by. Methods report results
    /// as HRESULT-style numbers, where 0 means success, and hand values back through ref object
    /// parameters so that a COM caller receives them as variants.
    /// </summary>
    [ComVisible(true), ClassInterface(ClassInterfaceType.None), ProgId("EWSAccess.ExchangeServerAccess")]
    [Guid("f8e555f6-4c00-11d3-80bc-00105a653379")]
    public class ExchangeServerAccess : IExchangeServerAccess
    {
        /// <summary>
        /// The third argument is the switch's default level, Info, used when the application
        /// configuration does not set the "EWSCOM" switch.
        /// </summary>
        private static readonly TraceSwitch traceSwitchCOM = new TraceSwitch("EWSCOM", "EWS COM interface", "Info");
        private static readonly STraceInfo traceObject = new STraceInfo(traceSwitchCOM, typeof(ExchangeServerAccess), true);

        /// <summary>
        /// Holds the one session client, set by LogOn and cleared by LogOff. Calls made before
        /// LogOn or after LogOff dereference a null client.
        /// </summary>
        private EwsClient ewsClient;

        internal EwsClient EwsClient
        {
            get { return this.ewsClient; }
            set { this.ewsClient = value; }
        }

        /// <summary>
        /// Returns 0 on success and 0x80004005, the general COM failure HRESULT, when Initialize
        /// reports false. Calling it again replaces the current client without disposing the
        /// previous one.
        /// </summary>
        public uint LogOn(string serverName)
        {
            traceObject.TraceVerbose("EWSAccess", "LogOn({0})", serverName);
            // The constructor only stores the server name. The binding and its URL are built in
            // Initialize, which must run before any query.
            EwsClient = new EwsClient(serverName);
            // default value for ExchangeServiceBinding.Url is EWS WDSL Url, not Exchange Web Service
            // we set that value in Initialize method
            if (!EwsClient.Initialize())
            {
                return 0x80004005;
            }
            return 0;
        }

        public uint LogOff()
        {
            traceObject.TraceVerbose("EWSAccess", "LogOff");
            // Dispose releases the binding. Setting the field to null afterwards means a later
            // query needs a fresh LogOn rather than touching a disposed binding.
            EwsClient.Dispose();
            EwsClient = null;

            return 0;
        }

        /// <summary>
        /// Sets isBusy to a boxed bool that is true only for Busy. Free, Tentative, OutOfOffice and
        /// NoData all give false, so a failed lookup looks the same as "not busy". The return value
        /// is 0 in every case.
        /// </summary>
        public int IsOutlookBusy(string userName, ref object isBusy)
        {
            traceObject.TraceVerbose("EWSAccess", "IsOutlookBusy({0})", userName);

            EwsClient.FreeBusyState state = EwsClient.GetUserAvailability(userName);
            isBusy = (state == EwsClient.FreeBusyState.Busy);

            traceObject.TraceVerbose("EWSAccess", "IsOutlookBusy() return {0}", isBusy);
            return 0;
        }

        /// <summary>
        /// Runs the same availability query as IsOutlookBusy but tests for OutOfOffice. Two calls
        /// for one user therefore send two separate requests to Exchange.
        /// </summary>
        public int IsOutlookOutOfOffice(string userName, ref object isOutOfOffice)
        {
            traceObject.TraceVerbose("EWSAccess", "IsOutlookOutOfOffice({0})", userName);

            EwsClient.FreeBusyState state = EwsClient.GetUserAvailability(userName);

            isOutOfOffice = (state == EwsClient.FreeBusyState.OutOfOffice);

            traceObject.TraceVerbose("EWSAccess", "IsOutlookOutOfOffice() return {0}", isOutOfOffice);
            return 0;
        }

        public uint GetMailbox(string userName, ref object displayName)
        {
            traceObject.TraceVerbose("EWSAccess", "GetMailbox({0})", userName);
            // The out value is cleared before the not-supported code is returned, so a COM caller
            // never receives a stale value.
            displayName = string.Empty;
            traceObject.TraceVerbose("EWSAccess", "GetMailbox() return {0}", displayName);
            return 0x80004001; // "Not supported"
        }

        /// <summary>
        /// Resolves userName through EwsClient.ResolveName. When nothing resolves or the lookup
        /// fails, both outputs come back as empty strings and the result is still 0.
        /// </summary>
        public uint GetMailboxUniqueName(string userName, ref object displayName, ref object uniqueName)
        {
            traceObject.TraceVerbose("EWSAccess", "GetMailboxUniqueName({0})", userName);

            string resolvedDisplayName = string.Empty;
            string resolvedUniqueName = string.Empty;
            ewsClient.ResolveName(userName, ref resolvedDisplayName, ref resolvedUniqueName);
            displayName = resolvedDisplayName;
            uniqueName = resolvedUniqueName;

            traceObject.TraceVerbose("EWSAccess", "GetMailboxUniqueName() return '{0}', '{1}'", resolvedDisplayName, resolvedUniqueName);

            return 0;
        }
    }
}

namespace EWSAccess
{
    using System;
    using System.Diagnostics;
    using SWConfigDataSharedLib.Tracing;
    using EWSAccess.ExchangeWebServices;
    using System.Globalization;
    using System.Net.Security;
    using System.Security.Cryptography.X509Certificates;

    /// <summary>
    /// Wraps one ExchangeServiceBinding for one server. Construct it, call Initialize, run queries,
    /// then call Dispose. Query failures are traced and swallowed rather than thrown, because the
    /// COM client above does not expect exceptions.
    /// </summary>
    internal class EwsClient : IDisposable
    {
        /// <summary>
        /// Set by Initialize, read by GetUserAvailability and ResolveName, and disposed and nulled
        /// by Dispose(bool).
        /// </summary>
        public ExchangeServiceBinding ExchangeBinding
        {
            get
            {
                return this.esb;
            }

            set
            {
                this.esb = value;
            }
        }
#pragma warning restore
        /// <summary>
        /// The first four members match, in order, the digits 0 to 3 that GetUserAvailability reads
        /// from the merged free/busy string. NoData covers any other digit, an empty reply and any
        /// failure.
        /// </summary>
        public enum FreeBusyState
        {
            Free,
            Tentative,
            Busy,
            OutOfOffice,
            NoData,
        }

        /// <summary>
        /// The default level is Warning, so the Verbose and Info traces in this class are written
        /// only when configuration raises the "EWSClient" switch.
        /// </summary>
        private static readonly TraceSwitch traceSwitchEWS = new TraceSwitch("EWSClient", "Exchange Web Service", "Warning");
        private static readonly STraceInfo traceObject = new STraceInfo(traceSwitchEWS, typeof(EwsClient), true);

        private ExchangeServiceBinding esb;
        private string serverName;
        private bool disposed;

        public EwsClient(string serverName)
        {
            this.serverName = serverName;
        }

        /// <summary>
        /// Only SslPolicyErrors.None passes unless the override setting is on. The switch matches
        /// single flags only, so a combined value such as chain errors plus a name mismatch skips
        /// every case, but it still reaches the Info trace below and is rejected.
        /// </summary>
        internal static bool ValidateServerCertificate(
            object obj,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors errors)
        {
            // When this setting is on, every certificate the mail server shows is accepted and nothing
            // is logged (the check is set on the mail server's requests only, see GetWebRequest).
            if (Properties.Settings.Default.AcceptInvalidEWSCertificate)
            {
                return true;
            }

            switch (errors)
            {
                case SslPolicyErrors.RemoteCertificateChainErrors:
                    // For a chain error, each certificate's subject and its status codes are
                    // traced at Verbose level so the failing link can be found in the log.
                    foreach (X509ChainElement x509ChainElement in chain.ChainElements)
                    {
                        traceObject.TraceVerbose("ExchangeWebServiceClient", "ValidateServerCertificate() cert: {0}", x509ChainElement.Certificate.SubjectName.Name);
                        foreach (X509ChainStatus x509ChainStatus in x509ChainElement.ChainElementStatus)
                        {
                            traceObject.TraceVerbose("ExchangeWebServiceClient", "ValidateServerCertificate()  status: {0}", x509ChainStatus.Status);
                        }
                    }

                    break;
                case SslPolicyErrors.RemoteCertificateNameMismatch:
                    traceObject.TraceWarning("ExchangeWebServiceClient", "ValidateServerCertificate() ssl error: {0}", errors);
                    break;
                case SslPolicyErrors.RemoteCertificateNotAvailable:
                    traceObject.TraceWarning("ExchangeWebServiceClient", "ValidateServerCertificate() ssl error: {0}", errors);
                    break;
            }

            if (errors != SslPolicyErrors.None)
            {
                traceObject.TraceInfo("ExchangeWebServiceClient", "ValidateServerCertificate() ssl error: {0}", errors);
            }

            return errors == SslPolicyErrors.None;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031", Justification = "Legacy COM client using this object won't expect exceptions")]
        public bool Initialize()
        {
            traceObject.TraceInfo("ExchangeWebServiceClient", "Initialize");

            try
            {
#pragma warning disable CA2000 // Dispose objects before losing scope
                // The binding is kept in the property and released later by Dispose, not at the
                // end of this method.
                ExchangeBinding = new ExchangeServiceBinding();
#pragma warning restore CA2000 // Dispose objects before losing scope
                ExchangeBinding.RequestServerVersionValue = new RequestServerVersion();
                // Every request from this binding carries a RequestServerVersion header that asks
                // for the Exchange 2007 SP1 schema.
                ExchangeBinding.RequestServerVersionValue.Version = ExchangeVersionType.Exchange2007_SP1;
                // Authenticates as the Windows identity the process or thread runs under. No user
                // name or password is stored here.
                ExchangeBinding.UseDefaultCredentials = true;

                // default value for ExchangeServiceBinding.Url is EWS WDSL Url, not Exchange Web Service
                ExchangeBinding.Url = string.Format(CultureInfo.InvariantCulture, Properties.Settings.Default.EwsUrl, this.serverName);
                traceObject.TraceVerbose("ExchangeWebServiceClient", "url={0}", ExchangeBinding.Url);
            }
            catch (Exception ex)
            {
                // Any exception while building the binding is traced at Warning level and not
                // rethrown. The method returns true either way, so a binding left half set up only
                // shows itself in later queries.
                traceObject.TraceException(TraceLevel.Warning, ex, false);
            }

            return true;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031", Justification = "Legacy COM client using this object won't expect exceptions")]
        public FreeBusyState GetUserAvailability(string mailaddress)
        {
            FreeBusyState ret = FreeBusyState.NoData;

            // An input without "@" is treated as a name and resolved to an email address first. If
            // resolution yields nothing, the original text is sent as the address unchanged.
            if (!mailaddress.Contains("@"))
            {
                string displayName = string.Empty;
                string mailAddress = string.Empty;
                this.ResolveName(mailaddress, ref displayName, ref mailAddress);
                if (!string.IsNullOrEmpty(mailAddress))
                {
                    traceObject.TraceInfo("ExchangeWebServiceClient", "GetUserAvailability() found mailaddress {0} for {1}", mailAddress, mailaddress);
                    mailaddress = mailAddress;
                }
            }

            Duration dur = new Duration();
            // The window runs from now to ten minutes ahead in local time, which is why the local
            // time zone is attached to the request below.
            dur.StartTime = System.DateTime.Now;
            dur.EndTime = System.DateTime.Now.AddMinutes(10);

            FreeBusyViewOptionsType opt = new FreeBusyViewOptionsType();
            opt.TimeWindow = dur;
            opt.RequestedView = FreeBusyViewType.MergedOnly;
            opt.RequestedViewSpecified = true;
            // Merged mode returns one digit per 5-minute slot, so this ten-minute window gives
            // about two digits. Only the first digit, the slot starting now, is used.
            opt.MergedFreeBusyIntervalInMinutes = 5;
            opt.MergedFreeBusyIntervalInMinutesSpecified = true;
            traceObject.TraceVerbose("ExchangeWebServiceClient", "query starttime={0}", dur.StartTime.ToLongTimeString());
            traceObject.TraceVerbose("ExchangeWebServiceClient", "query endtime={0}", dur.EndTime.ToLongTimeString());
            traceObject.TraceVerbose("ExchangeWebServiceClient", "query Interval={0}", opt.MergedFreeBusyIntervalInMinutes);

            // Exactly one mailbox is queried, so one response entry is expected per call.
            MailboxData[] boxes = new MailboxData[1];
            boxes[0] = new MailboxData();

            EmailAddress em = new EmailAddress();
            em.Address = mailaddress;
            em.Name = string.Empty;

            boxes[0].Email = em;
            boxes[0].ExcludeConflicts = false;

            GetUserAvailabilityRequestType req = new GetUserAvailabilityRequestType();

            // The ExchangeServiceBinding.GetUserAvailability method requires the time zone for each mailbox
            // to be specified in the ExchangeServiceBinding.TimeZone property.
            System.TimeZoneInfo localZoneInfo = System.TimeZoneInfo.Local;
            System.TimeZoneInfo.AdjustmentRule[] timeZoneAdjustRule = localZoneInfo.GetAdjustmentRules();
            req.TimeZone = new SerializableTimeZone();
            // EWS bias is minutes to add to local time to reach UTC, the opposite sign of .NET's
            // offset. For example, UTC+01:00 has BaseUtcOffset 60 minutes, so Bias becomes -60.
            req.TimeZone.Bias = -((int)localZoneInfo.BaseUtcOffset.TotalMinutes);
            // Zones with no adjustment rules send only the base bias, leaving StandardTime and
            // DaylightTime null. This is why the traces below use the null-conditional operator.
            if (timeZoneAdjustRule.Length > 0)
            {
                // Only the first adjustment rule is used. Standard time begins when daylight time
                // ends, so StandardTime is filled from DaylightTransitionEnd with a bias of 0
                // relative to the base bias.
                req.TimeZone.StandardTime = new SerializableTimeZoneTime();
                req.TimeZone.StandardTime.Bias = 0;
                req.TimeZone.StandardTime.DayOfWeek = timeZoneAdjustRule[0].DaylightTransitionEnd.DayOfWeek.ToString();
                // Week is the week of the month for a floating transition rule, such as 5 for
                // "last Sunday", and it is sent as the EWS day order.
                req.TimeZone.StandardTime.DayOrder = (short)timeZoneAdjustRule[0].DaylightTransitionEnd.Week;
                req.TimeZone.StandardTime.Month = (short)timeZoneAdjustRule[0].DaylightTransitionEnd.Month;
                req.TimeZone.StandardTime.Time = timeZoneAdjustRule[0].DaylightTransitionEnd.TimeOfDay.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                req.TimeZone.DaylightTime = new SerializableTimeZoneTime();
                // The daylight bias is added on top of the base bias. A DaylightDelta of 60
                // minutes gives -60, so in the UTC+01:00 example the total in summer is -120.
                req.TimeZone.DaylightTime.Bias = -((int)timeZoneAdjustRule[0].DaylightDelta.TotalMinutes);
                req.TimeZone.DaylightTime.DayOfWeek = timeZoneAdjustRule[0].DaylightTransitionStart.DayOfWeek.ToString();
                req.TimeZone.DaylightTime.DayOrder = (short)timeZoneAdjustRule[0].DaylightTransitionStart.Week;
                req.TimeZone.DaylightTime.Month = (short)timeZoneAdjustRule[0].DaylightTransitionStart.Month;
                req.TimeZone.DaylightTime.Time = timeZoneAdjustRule[0].DaylightTransitionStart.TimeOfDay.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            traceObject.TraceVerbose("ExchangeWebServiceClient", "request.TimeZone.StandardTime.Bias={0}", req.TimeZone.StandardTime?.Bias);
            traceObject.TraceVerbose("ExchangeWebServiceClient", "request.TimeZone.StandardTime.DayOfWeek={0}", req.TimeZone.StandardTime?.DayOfWeek);
            traceObject.TraceVerbose("ExchangeWebServiceClient", "request.TimeZone.StandardTime.DayOrder={0}", req.TimeZone.StandardTime?.DayOrder);
            traceObject.TraceVerbose("ExchangeWebServiceClient", "request.TimeZone.StandardTime.Month={0}", req.TimeZone.StandardTime?.Month);
            traceObject.TraceVerbose("ExchangeWebServiceClient", "request.TimeZone.StandardTime.Month={0}", req.TimeZone.StandardTime?.Time);
            traceObject.TraceVerbose("ExchangeWebServiceClient", "request.TimeZone.DaylightTime.Bias={0}", req.TimeZone.DaylightTime?.Bias);
            traceObject.TraceVerbose("ExchangeWebServiceClient", "request.TimeZone.DaylightTime.DayOfWeek={0}", req.TimeZone.DaylightTime?.DayOfWeek);
            traceObject.TraceVerbose("ExchangeWebServiceClient", "request.TimeZone.DaylightTime.DayOrder={0}", req.TimeZone.DaylightTime?.DayOrder);
            traceObject.TraceVerbose("ExchangeWebServiceClient", "request.TimeZone.DaylightTime.Month={0}", req.TimeZone.DaylightTime?.Month);
            traceObject.TraceVerbose("ExchangeWebServiceClient", "request.TimeZone.DaylightTime.Month={0}", req.TimeZone.DaylightTime?.Time);
            req.MailboxDataArray = boxes;
            req.FreeBusyViewOptions = opt;

            try
            {
                // A null or faulted reply throws inside this try. The catch then traces it, and
                // the method returns whatever state was set so far, which is NoData if nothing was
                // parsed.
                GetUserAvailabilityResponseType response = this.ExchangeBinding.GetUserAvailability(req);

                if (response.FreeBusyResponseArray.Length < 1)
                {
                    return FreeBusyState.NoData;
                }

                // Error entries leave the result unchanged. With several successful entries, the
                // last one decides the returned state.
                foreach (FreeBusyResponseType res in response.FreeBusyResponseArray)
                {
                    if (res.ResponseMessage.ResponseClass == ResponseClassType.Error)
                    {
                        traceObject.TraceInfo("ExchangeWebServiceClient", "GetUserAvailability({1}) Exchange returned: {0}", res.ResponseMessage.MessageText, mailaddress);
                    }
                    else
                    {
                        FreeBusyView fbv = res.FreeBusyView;
                        traceObject.TraceVerbose("ExchangeWebServiceClient", "GetUserAvailability({1}) Exchange returned: {0}", fbv.MergedFreeBusy, mailaddress);

                        ret = FreeBusyState.NoData;

                        // Substring(0, 1) throws on an empty string. That case lands in the catch
                        // below, with ret already reset to NoData.
                        switch (fbv.MergedFreeBusy.Substring(0, 1))
                        {
                            case "0":
                                ret = FreeBusyState.Free;
                                break;
                            case "1":
                                ret = FreeBusyState.Tentative;
                                break;
                            case "2":
                                ret = FreeBusyState.Busy;
                                break;
                            case "3":
                                ret = FreeBusyState.OutOfOffice;
                                break;
                            default:
                                ret = FreeBusyState.NoData;
                                break;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                traceObject.TraceException(TraceLevel.Warning, exc, false);
            }

            traceObject.TraceInfo("ExchangeWebServiceClient", "GetUserAvailability({1}) returning {0}", ret, mailaddress);
            return ret;
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1031", Justification = "Legacy COM client using this object won't expect exceptions")]
        public void ResolveName(string mailbox, ref string displayName, ref string uniqueMailBoxName)
        {
            traceObject.TraceInfo("ExchangeWebServiceClient", "ResolveName({0})", mailbox);

            try
            {
                uniqueMailBoxName = string.Empty;
                displayName = string.Empty;

                ResolveNamesType req = new ResolveNamesType();
                req.UnresolvedEntry = mailbox;
                // The search covers Active Directory only, not the mailbox owner's personal
                // contacts.
                req.SearchScope = ResolveNamesSearchScopeType.ActiveDirectoryContacts;
                ResolveNamesResponseType response = ExchangeBinding.ResolveNames(req);
                if (response.ResponseMessages.Items.Length > 0)
                {
                    ResolveNamesResponseMessageType res = (ResolveNamesResponseMessageType)response.ResponseMessages.Items[0];
                    if (res.ResolutionSet.Resolution.Length > 0)
                    {
                        ResolutionType rs = res.ResolutionSet.Resolution[0];
                        uniqueMailBoxName = rs.Mailbox.EmailAddress;
                        displayName = rs.Mailbox.Name;
                    }
                }

                traceObject.TraceInfo("ExchangeWebServiceClient", "ResolveName({0}) returns {1},{2}", mailbox, displayName, uniqueMailBoxName);
            }
            catch (Exception exc)
            {
                traceObject.TraceException(TraceLevel.Warning, exc, false);
            }
        }

#pragma warning disable 1591
        /// <summary>
        /// Runs the shared cleanup with disposing true and tells the garbage collector that no
        /// finalization is needed for this object.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

#pragma warning restore
        /// <summary>
        /// The disposed flag makes repeated calls harmless. Only the first call releases and nulls
        /// the binding, and later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                    this.ExchangeBinding.Dispose();
                    this.ExchangeBinding = null;
                }

                this.disposed = true;
            }
        }
    }
}

namespace EWSAccess.ExchangeWebServices
{
    using System;
    using System.Net;

    public partial class ExchangeServiceBinding
    {
        /// <summary>
        /// The certificate check (with its AcceptInvalidEWSCertificate override) is set on each
        /// request to the mail server only, not process-wide, so other HTTPS of the process keeps
        /// the default check.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri uri)
        {
            // The cast assumes an http or https Url, for which the base SOAP client creates an
            // HttpWebRequest. Any other scheme would make the cast throw InvalidCastException.
            HttpWebRequest request = (HttpWebRequest)base.GetWebRequest(uri);
            // The callback is a static method, so it reads the AcceptInvalidEWSCertificate setting
            // again for each new connection rather than once per binding.
            request.ServerCertificateValidationCallback = EwsClient.ValidateServerCertificate;
            return request;
        }
    }
}
