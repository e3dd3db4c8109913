// Stand-in for the mail server's web service (EWS, SOAP 1.1 over HTTP): a listener on 127.0.0.1 that
// answers GetUserAvailability (merged free/busy computed from the calendars it is given) and
// ResolveNames (ambiguous name resolution over the mailboxes it is given), in the public 2006
// messages/types schema. Any other request gets a SOAP fault.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace EwsResponder
{
    public sealed class Responder : IDisposable
    {
        private static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace M = "http://schemas.microsoft.com/exchange/services/2006/messages";
        private static readonly XNamespace T = "http://schemas.microsoft.com/exchange/services/2006/types";

        private readonly List<Mailbox> mailboxes;
        private readonly HttpListener listener = new HttpListener();
        private Thread thread;

        public Responder(IEnumerable<Mailbox> mailboxes)
        {
            this.mailboxes = new List<Mailbox>(mailboxes);
        }

        /// <summary>"127.0.0.1:port": the server name to give the client (its URL setting adds the path).</summary>
        public string ServerName { get; private set; }

        /// <summary>The service URL, http://127.0.0.1:port/EWS/Exchange.asmx.</summary>
        public string Url
        {
            get { return "http://" + ServerName + "/EWS/Exchange.asmx"; }
        }

        /// <summary>Starts listening on a free loopback port.</summary>
        public Responder Start()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            ServerName = "127.0.0.1:" + port.ToString(CultureInfo.InvariantCulture);
            listener.Prefixes.Add("http://" + ServerName + "/EWS/");
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true, Name = "EwsResponder" };
            thread.Start();
            return this;
        }

        public void Dispose()
        {
            if (listener.IsListening)
            {
                listener.Stop();
            }
            listener.Close();
        }

        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                string reply;
                int status = 200;
                try
                {
                    XDocument request;
                    using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    {
                        request = XDocument.Load(reader);
                    }
                    reply = Answer(request).ToString(SaveOptions.DisableFormatting);
                }
                catch (EwsFault fault)
                {
                    status = 500;
                    reply = Fault(fault.Code, fault.Message).ToString(SaveOptions.DisableFormatting);
                }
                catch (Exception ex)
                {
                    status = 500;
                    reply = Fault("ErrorInvalidRequest", ex.Message).ToString(SaveOptions.DisableFormatting);
                }
                byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + reply);
                try
                {
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "text/xml; charset=utf-8";
                    context.Response.ContentLength64 = bytes.Length;
                    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    // client went away
                }
            }
        }

        private XDocument Answer(XDocument request)
        {
            XElement envelope = request.Root;
            if (envelope == null || envelope.Name != S + "Envelope")
            {
                throw new EwsFault("ErrorInvalidRequest", "The request is not a SOAP 1.1 envelope.");
            }
            XElement version = envelope.Element(S + "Header")?.Element(T + "RequestServerVersion");
            if (version != null && !((string)version.Attribute("Version") ?? string.Empty).StartsWith("Exchange2007", StringComparison.Ordinal))
            {
                throw new EwsFault("ErrorInvalidServerVersion", "The specified server version is invalid.");
            }
            XElement operation = envelope.Element(S + "Body")?.Elements().FirstOrDefault();
            XElement answer;
            if (operation != null && operation.Name == M + "GetUserAvailabilityRequest")
            {
                answer = GetUserAvailability(operation);
            }
            else if (operation != null && operation.Name == M + "ResolveNames")
            {
                answer = ResolveNames(operation);
            }
            else
            {
                throw new EwsFault("ErrorInvalidRequest", "The request is not supported: " + operation?.Name);
            }
            // The reply envelope built here carries no Header in this stub, unlike EWS, whose
            // responses put a ServerVersionInfo element in the SOAP header.
            return new XDocument(new XElement(S + "Envelope",
                new XAttribute(XNamespace.Xmlns + "s", S),
                new XAttribute(XNamespace.Xmlns + "m", M),
                new XAttribute(XNamespace.Xmlns + "t", T),
                new XElement(S + "Body", answer)));
        }

        private static XDocument Fault(string code, string text)
        {
            return new XDocument(new XElement(S + "Envelope",
                new XAttribute(XNamespace.Xmlns + "s", S),
                new XElement(S + "Body",
                    new XElement(S + "Fault",
                        new XElement("faultcode", "s:Client"),
                        new XElement("faultstring", text),
                        new XElement("detail", new XElement(M + "ResponseCode", code))))));
        }

        // ---- GetUserAvailability ----

        private XElement GetUserAvailability(XElement request)
        {
            XElement options = request.Element(T + "FreeBusyViewOptions");
            if (options == null)
            {
                throw new EwsFault("ErrorInvalidRequest", "FreeBusyViewOptions is required.");
            }
            XElement zone = request.Element(T + "TimeZone");
            XElement window = options.Element(T + "TimeWindow");
            DateTime start = ToUtc((string)window?.Element(T + "StartTime"), zone);
            DateTime end = ToUtc((string)window?.Element(T + "EndTime"), zone);
            if (end <= start)
            {
                throw new EwsFault("ErrorInvalidTimeInterval", "EndTime is earlier than or equal to StartTime.");
            }
            // The schema's default interval is 30 minutes; it must lie between 5 and 1440.
            int interval = (int?)options.Element(T + "MergedFreeBusyIntervalInMinutes") ?? 30;
            if (interval < 5 || interval > 1440)
            {
                throw new EwsFault("ErrorInvalidArgument", "MergedFreeBusyIntervalInMinutes must be between 5 and 1440.");
            }
            string view = (string)options.Element(T + "RequestedView") ?? "Detailed";

            XElement responses = new XElement(M + "FreeBusyResponseArray");
            foreach (XElement data in request.Element(M + "MailboxDataArray")?.Elements(T + "MailboxData") ?? Enumerable.Empty<XElement>())
            {
                string address = (string)data.Element(T + "Email")?.Element(T + "Address") ?? string.Empty;
                Mailbox box = mailboxes.FirstOrDefault(b => string.Equals(b.SmtpAddress, address, StringComparison.OrdinalIgnoreCase));
                if (box == null)
                {
                    responses.Add(new XElement(M + "FreeBusyResponse",
                        Message("Error", "ErrorMailRecipientNotFound", "No mailbox was found for " + address + ".")));
                    continue;
                }
                // In this stub the view holds only the view type and, for a merged view, the
                // MergedFreeBusy digits. EWS also returns the calendar events for the FreeBusy and
                // Detailed views, and the mailbox's working hours.
                XElement freeBusy = new XElement(M + "FreeBusyView", new XElement(T + "FreeBusyViewType", view));
                if (view.Contains("Merged"))
                {
                    freeBusy.Add(new XElement(T + "MergedFreeBusy", Merge(box, start, end, interval)));
                }
                responses.Add(new XElement(M + "FreeBusyResponse", Message("Success", "NoError", null), freeBusy));
            }
            return new XElement(M + "GetUserAvailabilityResponse", responses);
        }

        /// <summary>
        /// One digit per interval of the window (the last one may be cut short): the strongest status of
        /// the events overlapping it (out of office over busy over tentative), 0 when none does.
        /// </summary>
        private static string Merge(Mailbox box, DateTime startUtc, DateTime endUtc, int intervalMinutes)
        {
            StringBuilder merged = new StringBuilder();
            for (DateTime slot = startUtc; slot < endUtc; slot = slot.AddMinutes(intervalMinutes))
            {
                DateTime slotEnd = slot.AddMinutes(intervalMinutes);
                int digit = 0;
                foreach (CalendarEvent ev in box.Events)
                {
                    if (ev.StartUtc < slotEnd && ev.EndUtc > slot)
                    {
                        digit = Math.Max(digit, (int)ev.BusyType);
                    }
                }
                merged.Append(digit.ToString(CultureInfo.InvariantCulture));
            }
            return merged.ToString();
        }

        /// <summary>
        /// A time with an offset is taken as it is; one without is local time of the request's time
        /// zone: UTC = local + bias (+ the daylight bias while daylight time is in force).
        /// </summary>
        private static DateTime ToUtc(string text, XElement zone)
        {
            if (text == null)
            {
                throw new EwsFault("ErrorInvalidRequest", "TimeWindow needs StartTime and EndTime.");
            }
            DateTimeOffset withOffset;
            bool hasOffset = text.EndsWith("Z", StringComparison.Ordinal) || text.LastIndexOfAny(new[] { '+', '-' }) > text.IndexOf('T');
            if (hasOffset && DateTimeOffset.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out withOffset))
            {
                return withOffset.UtcDateTime;
            }
            DateTime local = DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.None);
            if (zone == null)
            {
                return DateTime.SpecifyKind(local, DateTimeKind.Utc);
            }
            int bias = (int?)zone.Element(T + "Bias") ?? 0;
            XElement standard = zone.Element(T + "StandardTime");
            XElement daylight = zone.Element(T + "DaylightTime");
            if (standard != null && daylight != null)
            {
                DateTime toDaylight = Transition(daylight, local.Year);
                DateTime toStandard = Transition(standard, local.Year);
                bool inDaylight = toDaylight < toStandard
                    ? local >= toDaylight && local < toStandard
                    : local >= toDaylight || local < toStandard;
                bias += inDaylight ? (int?)daylight.Element(T + "Bias") ?? 0 : (int?)standard.Element(T + "Bias") ?? 0;
            }
            return DateTime.SpecifyKind(local.AddMinutes(bias), DateTimeKind.Utc);
        }

        /// <summary>The local time of a yearly transition: DayOrder-th DayOfWeek of Month (5 = last) at Time.</summary>
        private static DateTime Transition(XElement rule, int year)
        {
            int month = (int)rule.Element(T + "Month");
            int order = (int)rule.Element(T + "DayOrder");
            DayOfWeek day = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), (string)rule.Element(T + "DayOfWeek"));
            TimeSpan time = TimeSpan.Parse((string)rule.Element(T + "Time"), CultureInfo.InvariantCulture);
            DateTime first = new DateTime(year, month, 1);
            DateTime date = first.AddDays(((int)day - (int)first.DayOfWeek + 7) % 7 + 7 * (order - 1));
            while (date.Month != month)
            {
                date = date.AddDays(-7);
            }
            return date + time;
        }

        // ---- ResolveNames ----

        /// <summary>
        /// An entry equal to a mailbox's SMTP address or alias resolves to that mailbox alone; else every
        /// mailbox whose display name, one of its words, or alias starts with the entry matches. One
        /// match: Success; several: Warning ErrorNameResolutionMultipleResults with all of them in the
        /// order given; none: Error ErrorNameResolutionNoResults without a resolution set.
        /// </summary>
        private XElement ResolveNames(XElement request)
        {
            // Only UnresolvedEntry is read in this stub. The request's ReturnFullContactData and
            // search-scope attributes are ignored, so a resolution never carries a Contact. EWS
            // adds contact data to each resolution when full contact data is requested.
            string entry = ((string)request.Element(M + "UnresolvedEntry") ?? string.Empty).Trim();
            if (entry.StartsWith("smtp:", StringComparison.OrdinalIgnoreCase))
            {
                entry = entry.Substring(5);
            }
            List<Mailbox> found = mailboxes.Where(b => Same(b.SmtpAddress, entry) || Same(b.Alias, entry)).ToList();
            if (found.Count == 0 && entry.Length > 0)
            {
                found = mailboxes.Where(b => StartsWith(b.Alias, entry)
                    || (b.Name ?? string.Empty).Split(' ').Any(w => StartsWith(w, entry))
                    || StartsWith(b.Name, entry)).ToList();
            }
            XElement reply = found.Count == 0 ? Message("Error", "ErrorNameResolutionNoResults", "No results were found.")
                : found.Count == 1 ? Message("Success", "NoError", null)
                : Message("Warning", "ErrorNameResolutionMultipleResults", "Multiple results were found.");
            XElement message = new XElement(M + "ResolveNamesResponseMessage", reply.Attributes(), reply.Nodes());
            if (found.Count > 0)
            {
                message.Add(new XElement(M + "ResolutionSet",
                    new XAttribute("TotalItemsInView", found.Count),
                    new XAttribute("IncludesLastItemInRange", "true"),
                    found.Select(b => new XElement(T + "Resolution",
                        new XElement(T + "Mailbox",
                            new XElement(T + "Name", b.Name),
                            new XElement(T + "EmailAddress", b.SmtpAddress),
                            new XElement(T + "RoutingType", "SMTP"),
                            new XElement(T + "MailboxType", "Mailbox"))))));
            }
            return new XElement(M + "ResolveNamesResponse", new XElement(M + "ResponseMessages", message));
        }

        private static bool Same(string a, string b)
        {
            return a != null && string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        private static bool StartsWith(string value, string prefix)
        {
            return value != null && value.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>A response message: class attribute, text (when any) and code.</summary>
        private static XElement Message(string responseClass, string code, string text)
        {
            XElement message = new XElement(M + "ResponseMessage", new XAttribute("ResponseClass", responseClass));
            if (text != null)
            {
                message.Add(new XElement(M + "MessageText", text));
            }
            if (code != null)
            {
                message.Add(new XElement(M + "ResponseCode", code));
            }
            return message;
        }

        private sealed class EwsFault : Exception
        {
            public EwsFault(string code, string message)
                : base(message)
            {
                Code = code;
            }

            public string Code { get; }
        }
    }
}
