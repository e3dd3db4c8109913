/*
 * Serves device provisioning files and the call journal to phones that sign in with their MAC
 * address. A provisioning request first reads the query parameters and the signed-in principal,
 * may return a requested certificate at once, and otherwise picks a vendor implementation from the
 * user agent and file name to build the file. The journal operations first run Validate, which
 * ties the device id in the URL to the principal and its owning user. They then either read
 * call-list and redial rows and format them with the vendor's builder, or queue view and delete
 * actions on CallEntryManager. Failures leave every public operation as a WebFaultException
 * carrying a WebApiFault.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using IpPbx.DCF.Provisioning.Model;
using IpPbx.Web.Model;
using Call = IpPbx.DCF.Provisioning.Model.Call;
using CallType = IpPbx.DCF.Provisioning.Model.CallType;
using CallDirection = IpPbx.DCF.Provisioning.Model.CallDirection;
using CallState = IpPbx.DCF.Provisioning.Model.CallState;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Async;
using RenviLix.RestServices.Interfaces;
using RenviLix.Security;
using RenviLix.Server.SystemPhones;
using RenviLix.WebServices.WCFUtils;
using DataSetPhoneCalls = LanvaNex.Datamanager.DataSetPhoneCalls;
using SPCState = LanvaNex.Datamanager.SPCState;
using DataSetUser = LanvaNex.Datamanager.DataSetUser;
using SwaggerWcf.Attributes;

namespace RenviLix.RestServices
{
    /// <summary>
    /// One instance handles all requests and they may run at the same time, so the class keeps no
    /// per-request fields; its only field is the static read-only trace. MaxItemsInObjectGraph is
    /// int.MaxValue, which lifts the serializer's object count limit.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = 2147483647)]
    [SwaggerWcfAttribute("/ippbx/client/v1.0/deviceprovisioning")]
    public class ProvisioningService : IProvisioningService
    {
        [SwaggerWcfTag("DCF Provisioning", false)]
        [SwaggerWcfHeader("X-User-Agent", false, null, null, Required = true, DefaultValue = "Yealink SIP-T41S 66.84.133.1 00:15:65:c0:db:6e")]
        public Stream GetProvisioningFileNoExtension(string filename)
        {
            // Splits "phone.cfg" into base "phone" and ext "cfg", and "config" into base "config"
            // and ext "", then takes the same path as a request that had the extension in a
            // separate route segment.
            var extension = Path.GetExtension(filename) ?? string.Empty;
            var baseFilename = filename.Substring(0, filename.Length - extension.Length);
            extension = extension.Trim('.');
            return GetProvisioningFile(baseFilename, extension);
        }

        [SwaggerWcfTag("DCF Provisioning", false)]
        [SwaggerWcfHeader("X-User-Agent", false, null, null, Required = true, DefaultValue = "Yealink SIP-T41S 66.84.133.1 00:15:65:c0:db:6e")]
        public Stream GetProvisioningFile(string filename, string ext)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetProvisioningFile");
                ClassTrace.TraceVerbose("GetProvisioningFile", "filename: " + filename + ", ext: " + ext);
                
                // Current is null when the call does not arrive through the web host; the user
                // agent and query string both come from this context.
                var webOperationContext = WebOperationContext.Current;
                if (webOperationContext == null)
                {
                    ClassTrace.TraceWarning("GetProvisioningFile", "No web operation context found!");
                    WebApiFault webApiFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, "GetProvisioningFile: No web operation context found!");
                    throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
                }

                // Parameters and principal are gathered first because the certificate lookup needs
                // both. GetDcfPrincipal throws a 401 fault here, so an unauthenticated device gets
                // nothing, not even a certificate.
                var parameters = GetRequestParameters(webOperationContext);
                var dcfPrincipal = GetDcfPrincipal();

                // A non-null result means the request named a certificate; that stream is returned
                // and no vendor is chosen.
                var cert = ProvisioningCertificates.GetRequestedCertificate(filename, ext, dcfPrincipal, parameters);
                if (cert!=null)
                    return cert;

                var userAgent = webOperationContext.IncomingRequest.UserAgent;
                // The user agent header together with file name and extension selects the device
                // context.
                var deviceContext = GetVendorDeviceContext(userAgent, filename, ext);
                if (deviceContext == null)
                {
                    ClassTrace.TraceWarning("GetProvisioningFile", "No device context found!");
                    WebApiFault webApiFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, "GetProvisioningFile: No device context found!");
                    throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
                }

                IProvisioningBase vendor = null;
                // Only this one vendor name is mapped to an implementation; a device context with
                // any other vendor ends in the 404 fault below.
                if (deviceContext.Vendor.Equals("Yealink"))
                {
                    vendor = new DeviceProvisioningTypes.YealinkProvisioning(deviceContext, dcfPrincipal);
                }

                if (vendor == null)
                {
                    ClassTrace.TraceWarning("GetProvisioningFile", "No suitable vendor found!");
                    WebApiFault webApiFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, "GetProvisioningFile: No suitable vendor found!");
                    throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
                }

                // The vendor object builds the response stream itself and receives the context, so
                // it can read request headers and set the response.
                return vendor.GetProvisioningFile(webOperationContext);
            }
            catch (WebFaultException<WebApiFault>)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Any other exception is turned into a WebApiFault whose status code
                // HandleException picks.
                ClassTrace.TraceError("GetProvisioningFile", "Failed with {0}", ex.Message);
                WebApiFault webApiFault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }
        }

        /// <summary>
        /// Returns all call list entries of a given device
        /// </summary>
        /// <param name="setAllViewed">true - set all entries in the call list for this user to viewed, false (or no parameter) - dont change viewed state</param>
        [SwaggerWcfTag("DCF CallJournal", false)]
        [SwaggerWcfHeader("X-User-Agent", false, null, null, Required = true, DefaultValue = "Yealink SIP-T41S 66.84.133.1 00:15:65:c0:db:6e")]
        public Message GetAllCalls(string deviceId, string setAllViewed)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetCalls");

                SDcfPrincipalMacAddress principal;
                // Runs before any database read, so journal data is only loaded for a device whose
                // MAC matches the principal and that belongs to the signed-in user.
                Validate(deviceId, out principal);

                var dm = new DMPhoneCalls();
                var dataset = new DataSetPhoneCalls();
                // Both data sets are filled with the user id of the principal, never with the
                // device id from the URL.
                dm.fillDataSetPhoneCallsByUserID(dataset, principal.GetIpPbxUserID());

                var redialDm = new DMUser();
                var redialDataset = new DataSetUser();
                redialDm.fillDataSetWithRedialItems(ref redialDataset, principal.GetIpPbxUserID());

                ClassTrace.TraceVerbose("GetAllCalls", "loaded");

                // The user's location gives the time zone that call start times are converted
                // into.
                var userInfo = new UserDataAdapter().GetUserInfoByUserId(principal.GetIpPbxUserID());
                var location = new LocationDataAdapter().GetLocation(userInfo.LocationId);

                // If the location's zone id is unknown, FindSystemTimeZoneById throws; the error
                // is logged and UTC stays in place, so the journal is still returned with
                // unconverted times.
                var timeZoneInfo = TimeZoneInfo.Utc;
                try
                {
                    timeZoneInfo = TimeZoneInfo.FindSystemTimeZoneById(location.SystemTimeZoneID);
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceError("GetAllCalls", "Timezone on location is invalid: {0}", location.SystemTimeZoneID);
                    ClassTrace.TraceException(ex, true);
                }
                

                // The journal lists call-list rows first, then redial rows appended after them;
                // the two kinds are told apart by Direction (inbound or outbound) in the mapped
                // Call.
                var calls = new List<Call>(dataset.UserPhoneCallList.Count);
                foreach (var rowObj in dataset.UserPhoneCalls)
                {
                    calls.Add(MapPhoneCallRowToCall(rowObj, timeZoneInfo));
                }

                foreach (var callObject in redialDataset.RedialItems)
                {
                    calls.Add(MapPhoneCallRowToCall(callObject, timeZoneInfo));
                }

                // Only "true" in any letter case sets the flag; null, empty or any other text
                // leaves it false, and the viewed state is not changed.
                bool.TryParse(setAllViewed, out bool setAllViews);
                if (setAllViews)
                {
                    // The action is queued after the journal was read, so this response still
                    // shows the old viewed state.
                    CallEntryManager.AddAction(new CallEntryListSetViewdAction(principal.GetIpPbxUserID(), DateTime.Now,true));
                }

                ClassTrace.TraceVerbose("GetCalls", "Call count is {0}", calls.Count);


                // The context is read only after the data is loaded, so a missing context still
                // costs the database reads.
                var webOperationContext = WebOperationContext.Current;
                if (webOperationContext == null)
                {
                    ClassTrace.TraceWarning("GetDeviceContext", "No web operation context found!");
                    var fault = SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, "No web operation context found!");
                    throw new WebFaultException<WebApiFault>(fault, fault.HttpStatusCode);
                }

                var userAgent = webOperationContext.IncomingRequest.UserAgent;
                // This overload selects the device context from the user agent alone, because
                // journal requests name no file.
                var deviceContext = GetVendorDeviceContext(userAgent);
                if (deviceContext == null)
                {
                    throw new UserDbException(UserDbException.Err.VendorNotFound, "No vendor package found for device.");
                }

                // The builder from the device context turns the list into the vendor's own text
                // format; a null result is treated as an error.
                var body = deviceContext.Builder.FormatCallJournal(calls);
                if (body == null)
                {
                    throw new SystemException("No Content created");
                }
                return WebOperationContext.Current.CreateTextResponse(body);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCalls", "Failed with {0}", ex.Message);
                WebApiFault webApiFault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }
        }

        /// <summary>
        /// Maps one call-list row to a Call; every row becomes a voice call marked inbound.
        /// </summary>
        private static Call MapPhoneCallRowToCall(DataSetPhoneCalls.UserPhoneCallsRow callRow, TimeZoneInfo timeZoneInfo)
        {
            // StartTime first falls back to the row's DateTime, only relabelled as UTC and not
            // converted; it is replaced below when the row has its own start time.
            var call = new Call
            {
                CallId = callRow.IpPbxPhoneCallID,
                UserId = callRow.UserID,
                CalledName = callRow.CalledName,
                CalledNumber = callRow.CalledNumber,
                CallingName = callRow.CallingName,
                CallingNumber = callRow.CallingNumber,
                StartTime = DateTime.SpecifyKind(callRow.DateTime, DateTimeKind.Utc),
                Type=CallType.Voice,
                Direction = CallDirection.Inbound
            };

            if (!callRow.IsStartTimeNull())
            {
                // Example: a StartTime of 10:00 UTC with a location zone of UTC+1 and no daylight
                // saving gives 11:00.
                call.StartTime = TimeZoneInfo.ConvertTimeFromUtc(callRow.StartTime,timeZoneInfo);
            }
            if (!callRow.IsEndTimeNull() && !callRow.IsStartTimeNull())
            {
                // Duration uses the raw stored values, not the converted start: start 10:00:00 and
                // end 10:03:30 give 3 minutes 30 seconds. A row without either value keeps the
                // default Duration.
                call.Duration = callRow.EndTime.Subtract(callRow.StartTime);
            }

            // Connected name and number are copied only when they hold text, so empty strings stay
            // unset instead of being sent as empty values.
            if (!callRow.IsConnectedNameNull() && !String.IsNullOrEmpty(callRow.ConnectedName))
            {
                call.ConnectedName = callRow.ConnectedName;
            }
            if (!callRow.IsConnectedNumberNull() && !String.IsNullOrEmpty(callRow.ConnectedNumber))
            {
                call.ConnectedNumber = callRow.ConnectedNumber;
            }

            // The stored state number is cast to SPCState and folded into four journal states:
            // accepted, answered and diverted become Accepted; not accepted, busy and unreachable
            // become NotAccepted. Any other value leaves State at its default.
            switch ((SPCState)callRow.State)
            {
                case SPCState.SPCStateAccepted:
                    call.State = CallState.Accepted;
                    break;
                case SPCState.Answered:
                    call.State = CallState.Accepted;
                    break;
                case SPCState.SPCStateDiverted:
                    call.State = CallState.Accepted;
                    break;
                case SPCState.SPCStateNotAccepted:
                    call.State = CallState.NotAccepted;
                    break;
                case SPCState.Cancelled:
                    call.State = CallState.Cancelled;
                    break;
                case SPCState.Rejected:
                    call.State = CallState.Rejected;
                    break;
                case SPCState.Busy:
                    call.State = CallState.NotAccepted;
                    break;
                case SPCState.Unreachable:
                    call.State = CallState.NotAccepted;
                    break;
            }
            // The row stores only a flag, so viewer and time are filled with "unknown" and the
            // time of this request.
            if (callRow.Viewed)
            {
                call.ViewedBy = "unknown";
                call.ViewedAt = DateTime.Now;
            }
            return call;
        }

        /// <summary>
        /// Maps one redial row to a Call: always an outbound voice call in state Ringing, always
        /// marked viewed by "unknown" at the time of this request.
        /// </summary>
        private static Call MapPhoneCallRowToCall(DataSetUser.RedialItemsRow callRow, TimeZoneInfo timeZoneInfo)
        {
            var call = new Call
            {
                CallId = callRow.Id,
                UserId = callRow.UserID,                
                StartTime = DateTime.SpecifyKind(callRow.DateTime, DateTimeKind.Utc),
                Type = CallType.Voice,
                Direction = CallDirection.Outbound,
                CalledNumber = callRow.Number,
                CalledName = String.IsNullOrEmpty(callRow.Name)?null:callRow.Name,
                State = CallState.Ringing,
                ViewedBy = "unknown",
                ViewedAt = DateTime.Now
            };
            // Start time and duration follow the same rules as in the call-list mapping above.
            if (!callRow.IsStartTimeNull())
            {
                call.StartTime = TimeZoneInfo.ConvertTimeFromUtc(callRow.StartTime, timeZoneInfo);
            }
            if (!callRow.IsEndTimeNull() && !callRow.IsStartTimeNull())
            {
                call.Duration = callRow.EndTime.Subtract(callRow.StartTime);
            }          

            return call;
        }

        /// <summary>
        /// Set Viewed property of a Call entry
        /// </summary>
        [SwaggerWcfTag("DCF CallJournal", false)]
        [SwaggerWcfHeader("X-User-Agent", false, null, null, Required = true, DefaultValue = "Yealink SIP-T41S 66.84.133.1 00:15:65:c0:db:6e")]
        public void SetCallViewed(string deviceId, string callId, bool viewed)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "SetCallViewed");

                SDcfPrincipalMacAddress principal;
                // Validate throws on a principal or MAC mismatch, so no action is queued for
                // another user's device.
                Validate(deviceId, out principal);

                // If callId does not parse, callIdInt stays 0 and the action is queued for id 0.
                int.TryParse(callId, out var callIdInt);

                // The change is handed to CallEntryManager as a one-element id list; the method
                // returns before the action runs or reports a result.
                CallEntryManager.AddAction(new CallEntryListSetViewdbyCallIDListAction(principal.GetIpPbxUserID(), new int[] { callIdInt }, viewed));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("SetCallViewed", "Failed with {0}", ex.Message);
                WebApiFault webApiFault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }
        }  
        

        /// <summary>
        /// Delete one entry in the user call list
        /// </summary>
        [SwaggerWcfTag("DCF CallJournal", false)]
        [SwaggerWcfHeader("X-User-Agent", false, null, null, Required = true, DefaultValue = "Yealink SIP-T41S 66.84.133.1 00:15:65:c0:db:6e")]
        public void DeleteCall(string deviceId, string callId)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "DeleteCall");

                SDcfPrincipalMacAddress principal;
                Validate(deviceId, out principal);

                // A non-numeric id ends in an ArgumentException, which the catch below turns into
                // a fault through HandleException.
                if (! int.TryParse(callId, out var id))
                {
                    ClassTrace.TraceWarning("DeleteCall", $"Invalid call id: {callId}");
                    SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, ".");
                    throw new ArgumentException("Invalid call id");
                };

                // The journal merges call-list and redial entries, so the same id is queued for
                // deletion in both lists.
                CallEntryManager.AddAction(new CallEntryDeleteAction(principal.GetIpPbxUserID(), id));
                CallEntryManager.AddAction(new RedialEntryDeleteAction(principal.GetIpPbxUserID(), id));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteCall", "Failed with {0}", ex.Message);
                WebApiFault webApiFault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }
        }     
        
        /// <summary>
        /// Delete all entries in the user call list
        /// </summary>
        [SwaggerWcfTag("DCF CallJournal", false)]
        [SwaggerWcfHeader("X-User-Agent", false, null, null, Required = true, DefaultValue = "Yealink SIP-T41S 66.84.133.1 00:15:65:c0:db:6e")]
        public void DeleteCalls(string deviceId)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "DeleteCalls");

                SDcfPrincipalMacAddress principal;
                Validate(deviceId, out principal);
                                
                // Both the call list and the redial list of the user are cleared, matching the two
                // sources GetAllCalls reads.
                CallEntryManager.AddAction(new CallEntryDeleteListAction(principal.GetIpPbxUserID()));
                CallEntryManager.AddAction(new RedialEntryDeleteListAction(principal.GetIpPbxUserID()));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("DeleteCalls", "Failed with {0}", ex.Message);
                WebApiFault webApiFault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }
        }   
        
        /// <summary>
        /// Copies the matched URI query parameters into a dictionary; with no query string the
        /// empty dictionary is returned.
        /// </summary>
        private Dictionary<string, string> GetRequestParameters(WebOperationContext webOperationContext)
        {
            ClassTrace.TraceVerbose("GetRequestParameters", "()");
            var parameters = new Dictionary<string, string>();

            if (!webOperationContext.IncomingRequest.UriTemplateMatch.QueryParameters.HasKeys())
            {
                return parameters;
            }

            foreach (string parameterName in webOperationContext.IncomingRequest.UriTemplateMatch.QueryParameters.AllKeys)
            {
                // The indexer of the query collection joins repeated keys with commas, so
                // "?a=1&a=2" gives "1,2" for "a".
                parameters[parameterName] = webOperationContext.IncomingRequest.UriTemplateMatch.QueryParameters[parameterName];
            }

            return parameters;
        }

        /// <summary>
        /// Throws a 401 fault when the current principal is missing or is not a MAC-address
        /// principal, so callers can use the result without a null check.
        /// </summary>
        private static SDcfPrincipalMacAddress GetDcfPrincipal()
        {
            ClassTrace.TraceVerbose("GetDcfPrincipal", "()");
            var principal = CalleNex.GetCurrentPrincipal() as SDcfPrincipalMacAddress;
            if (principal == null)
            {
                WebApiFault webApiFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.Unauthorized, "GetDcfPrincipal: Not authorized");
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }

            ClassTrace.Trace("GetDcfPrincipal", "Principal: {0}, Type: {1}", principal.Identity.Name, principal.GetType().Name);
            return principal;
        }

        /// <summary>
        /// Resolves the vendor device context for a provisioning file. When no vendor matches it
        /// throws a 404 fault instead of returning null.
        /// </summary>
        private DeviceContext GetVendorDeviceContext(string userAgent, string filename, string ext)
        {
            ClassTrace.TraceVerbose("GetVendorDeviceContext", "()");
            var deviceContext = Server.SystemPhones.Provisioning.GetVendorDeviceContext(new VendorLogger(ClassTrace), userAgent, filename, ext);
            if (deviceContext != null)
            {
                return deviceContext;
            }

            ClassTrace.TraceWarning("GetVendorDeviceContext", "GetVendorDeviceContext: No suitable vendor found!");
            WebApiFault webApiFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, "GetVendorDeviceContext: No suitable vendor found!");
            throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
        }
        /// <summary>
        /// Same lookup without file name and extension, used by the journal; on no match it throws
        /// the same 404 fault.
        /// </summary>
        private DeviceContext GetVendorDeviceContext(string userAgent)
        {
            ClassTrace.TraceVerbose("GetVendorDeviceContext", "()");
            var deviceContext = Server.SystemPhones.Provisioning.GetVendorDeviceContext(new VendorLogger(ClassTrace), userAgent);
            if (deviceContext != null)
            {
                return deviceContext;
            }

            ClassTrace.TraceWarning("GetVendorDeviceContext", "GetVendorDeviceContext: No suitable vendor found!");
            WebApiFault webApiFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, "GetVendorDeviceContext: No suitable vendor found!");
            throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
        }

        /// <summary>
        /// Checks in a fixed order: authenticated principal, well-formed MAC in deviceId, the same
        /// MAC as the principal, a registered device, and a device owned by the principal's user.
        /// Each check throws, so the method returns only when all pass.
        /// </summary>
        private static void Validate(string deviceId, out SDcfPrincipalMacAddress principal)
        {
            ClassTrace.TraceVerbose("Validate", "({0})", deviceId);
            principal = GetDcfPrincipal();
            if (principal == null)
            {
                throw new SSecurityException("Invalid principal");
            }
            // deviceId must be a hex MAC string; the parsed form is used for every comparison and
            // lookup after this.
            if (!MacAddress.TryParseFromHexString(deviceId, out var macAddress))
            {
                throw new ArgumentException("Invalid mac address: " + deviceId);
            }
            // Case-insensitive, so "AABBCC..." and "aabbcc..." from the URL and the principal
            // count as equal.
            if (string.Compare(macAddress, principal.MacAddress, StringComparison.OrdinalIgnoreCase) != 0)
            {
                throw new SSecurityException("Invalid mac address at principal");
            }

            // The device record is loaded only after the MAC check, so no lookup is made for
            // another device's id.
            var device = new DcfDataAdapter().GetUserPhoneDevice(macAddress);
            if (device == null)
            {
                throw new UserDbException(UserDbException.Err.UserNotFound, "Device not found: " + macAddress);
            }

            // A device that is registered but assigned to another user gets 403.
            if (device.UserID != principal.GetIpPbxUserID())
            {
                ClassTrace.TraceWarning("DeleteCall", "Authenticated user '{0}' is not owning addresses device '{1}", principal.GetIpPbxUserName(), device.MacAddress);
                WebApiFault webApiFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.Forbidden, "DeleteCall: Authenticated user is not owning addresses device.");
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }
        }
        /// <summary>
        /// Static so it is ready for the static helpers and shared by all requests; the module tag
        /// groups these traces with the DCF REST service.
        /// </summary>
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.DCFREST, typeof(ProvisioningService));
    }
}
