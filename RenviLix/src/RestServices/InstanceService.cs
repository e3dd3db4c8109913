/*
 * Serves the instance REST endpoint: cloud event push, trace-folder listing and download, deletion
 * and export of call detail records, license queries and federation configuration. Each operation
 * first reports the invocation through SDiagnostics and asserts the caller's role. It then
 * delegates to a data adapter, the license broker, the remote status or the registration client.
 * In most operations any exception is traced and turned by SDiagnostics.HandleException into a
 * WebApiFault, rethrown as a WebFaultException with that fault's HTTP status. The class holds only
 * static readonly role tables and a tracer.
 */
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.Cloud.RegistrationApi.Model.Model.Federation;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Info;
using IpPbx.Configuration.Model.Info;
using IpPbx.Web.Model;
using IpPbx.Web.Model.Events;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement.Logging;
using RenviLix.RestServices.Interfaces;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Server.Licensing;
using RenviLix.Server.PowerCloud;
using RenviLix.WebServices;
using RenviLix.WebServices.WCFUtils;
using WCFUtils = RenviLix.WebServices.WCFUtils;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace RenviLix.RestServices
{
    /// <summary>
    /// A single service object handles every request, and calls may run concurrently. Any instance
    /// field added here would be shared between simultaneous requests and would need its own
    /// synchronisation. Exception details are not put into faults sent to clients, so errors reach
    /// callers only as WebApiFault bodies.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = false,
            ConcurrencyMode = ConcurrencyMode.Multiple,
            InstanceContextMode = InstanceContextMode.Single,
            MaxItemsInObjectGraph = int.MaxValue)]
    [SwaggerWcfAttribute("/ippbx/client/v1.0/instance")]
    public class InstanceService : IInstanceService
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.InternalIPPBXDisjointedPathsModule, typeof(InstanceService));

        /// <summary>
        /// The trace-folder endpoints are gated on the LicensingAgent role, the same role the
        /// license and federation endpoints require.
        /// </summary>
        private static readonly BuildInRoles[] adminTraceFolderAccessRoles = new BuildInRoles[] { BuildInRoles.LicensingAgent };

        /// <summary>
        /// Receives an event pushed by the cloud back end, callable only by the CloudAgent role.
        /// The caller's identity name is passed on as the event source. The handler dispatches on
        /// the event name to reregistration, license document reload, cache reload, firmware
        /// refresh or remote status reset, and it traces and drops events it cannot recognise.
        /// </summary>
        [SwaggerWcfHidden]
        public void PushEvent(InstanceEvent instanceEvent)
        {
            try
            {
                WCFUtils.SDiagnostics.OnWebMethodInvoked(ClassTrace, "PushEvent");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.CloudAgent);
                Server.PowerCloud.Instance.PushInstanceEvent(instanceEvent, CalleNex.GetCurrentPrincipal().Identity.Name);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(PushEvent), "Failed with {0}", ex.Message);
                WCFUtils.SDiagnostics.HandleException(ex);
            }
        }

        /// <summary>
        /// Lists the files in the current trace folder with their name, extension, UTC times and
        /// size. Subfolders are not searched.
        /// </summary>
        [SwaggerWcfHidden]
        public ICollection<TraceFileInfo> GetTraceFolderEntries(string searchPattern)
        {
            try
            {
                WCFUtils.SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetTraceFolderEntries");
                CalleNex.AssertCallingPrincipalRole(adminTraceFolderAccessRoles);

                DirectoryInfo traceFolder = SWConfigDataSharedLib.Tracing.STrace.GetCurrentTraceFolder();
                if (traceFolder != null)
                {
                    // A null or empty pattern lists every file in the folder, and any other
                    // pattern is passed to the file system as a wildcard such as "*.log".
                    var files = string.IsNullOrEmpty(searchPattern) ? traceFolder.GetFiles() : traceFolder.GetFiles(searchPattern, SearchOption.TopDirectoryOnly);
                    return files.Select(x => new TraceFileInfo()
                    {
                        Name = x.Name,
                        Extension = x.Extension,
                        CreationTimeUtc = x.CreationTimeUtc,
                        LastWriteTimeUtc = x.LastWriteTimeUtc,
                        Length = x.Length
                    }).ToList();
                }
                // With no trace folder the caller gets an empty list, not an error; GetTraceFile
                // answers the same situation with 404.
                return new List<TraceFileInfo>();
            }
			catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(GetTraceFolderEntries), "Failed with {0}", ex.Message);
				var webFault = WCFUtils.SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webFault, webFault.HttpStatusCode);
				
            }
        }

        /// <summary>
        /// Opens one file from the trace folder for download. The name is resolved against the
        /// folder, and anything that does not land inside it, or does not exist, is answered with a
        /// 404 fault.
        /// </summary>
        [SwaggerWcfHidden]
        public Stream GetTraceFile(string filename)
        {
            try
            {
                WCFUtils.SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetTraceFile");

                CalleNex.AssertCallingPrincipalRole(adminTraceFolderAccessRoles);
                ClassTrace.TraceInfo(nameof(GetTraceFile), "({0})", filename);

                DirectoryInfo traceFolder = SWConfigDataSharedLib.Tracing.STrace.GetCurrentTraceFolder();
                if (traceFolder == null)
                {
                    ClassTrace.TraceError(nameof(GetTraceFile), "No trace folder found.");
                    var webFault = WCFUtils.SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, "No trace folder found");
                    throw new WebFaultException<WebApiFault>(webFault, webFault.HttpStatusCode);
                }
                // The folder path is normalised and given a trailing separator so that the prefix
                // test below matches whole folder names. Without it, a folder "Trace" would also
                // accept paths under a sibling "Trace2".
                string traceFolderPath = Path.GetFullPath(traceFolder.FullName);
                if (!traceFolderPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                {
                    traceFolderPath += Path.DirectorySeparatorChar;
                }
                // Combining and then fully resolving the path collapses "..": a request for
                // "..\other.txt" resolves to the parent folder, fails the prefix test and is
                // reported as not found. The comparison ignores case, matching case-insensitive
                // Windows paths.
                FileInfo fileInfo = new FileInfo(Path.GetFullPath(Path.Combine(traceFolderPath, filename)));
                if (!fileInfo.FullName.StartsWith(traceFolderPath, StringComparison.OrdinalIgnoreCase) || !fileInfo.Exists)
                {
                    ClassTrace.TraceError(nameof(GetTraceFile), "File '{0}' not found in trace folder.", filename);
                    var webFault = WCFUtils.SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound, $"File '{filename}' not found in trace folder.");
                    throw new WebFaultException<WebApiFault>(webFault, webFault.HttpStatusCode);
                }

                // Sharing read and write lets the file be opened while the tracer still has it
                // open for writing.
                return File.Open(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
            }
			catch (WebFaultException<WebApiFault>)
			{
				// Faults raised deliberately above, such as the 404s, pass through unchanged
				// instead of being rewritten by HandleException into a different status.
				throw;
			}
            catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(GetTraceFile), "Failed with {0}", ex.Message);
				var webFault = WCFUtils.SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webFault, webFault.HttpStatusCode);
            }
        }

        /// <summary>
        /// Call detail record endpoints check the caller against the SystemAdministrator and
        /// CdrAdministrator roles.
        /// </summary>
        private static readonly BuildInRoles[] cdrAccessRoles = new BuildInRoles[] { BuildInRoles.SystemAdministrator, BuildInRoles.CdrAdministrator };

        /// <summary>
        /// Deletes the call detail records of one calendar month and returns how many were removed.
        /// The count goes to the event log and to the change log.
        /// </summary>
        [SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        [SwaggerWcfTag("Instance")]
        public int DeleteCallDetailRecords(string year, string month)
        {
            try
            {
                WCFUtils.SDiagnostics.OnWebMethodInvoked(ClassTrace, "DeleteCallDetailRecords");
                CalleNex.AssertCallingPrincipalRole(cdrAccessRoles);

                CdrDataAdapter cdrAdapter = new CdrDataAdapter();
                // A non-numeric year or month throws an ArgumentException, which the catch turns
                // into a fault. A numeric but out-of-range month such as 13 fails in the DateTime
                // constructor and takes the same path.
                if (!int.TryParse(year, out int p_Year))
                {
                    throw new ArgumentException("Year is not valid");
                }
                if (!int.TryParse(month, out int p_Month))
                {
                    throw new ArgumentException("Month is not valid");
                }

                // The range is the first day of the month and the first day of the next month, so
                // month 12 of year Y runs up to January 1 of Y+1.
                DateTime toDate = new DateTime(p_Year, p_Month, 1).AddMonths(1);
                DateTime fromDate = new DateTime(p_Year, p_Month, 1);
                ClassTrace.TraceInfo("DeleteCallDetailRecords(http)", (string.Format("Trying to delete cdrs between {0} and {1}", toDate, fromDate)));

                int deletedCount = cdrAdapter.DeleteCallDetailRecords(toDate, fromDate);
                ClassTrace.TraceInfo("DeleteCallDetailRecords(http)", (string.Format("Successfully deleted {0} call detail records", deletedCount)));
                SEventLog.Log(SEventLog.IpPbxService.Unknown, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs._8206, deletedCount.ToString());

                var changes = new ChangeLog(CalleNex.GetCurrentIpPbxUserName())
                {
                    CurrentName = "Call Detail Records",
                    CurrentOwnerName = string.Empty
                };
                // The change log attribute is "year-month" with an unpadded month, so March
                // becomes "Y-3".
                changes.Add(KindOfChange.cdr_del, deletedCount, $"{p_Year}-{p_Month}");
                changes.WriteChangeLog();

                return deletedCount;
            }
			catch (Exception ex)
            {
                // Failures are recorded in the event log under a message id separate from the
                // success message before the fault is built.
                SEventLog.Log(SEventLog.IpPbxService.Unknown, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs._8209, ex.Message);
                ClassTrace.TraceError(nameof(DeleteCallDetailRecords), "Failed with {0}", ex.Message);
				var webFault = WCFUtils.SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webFault, webFault.HttpStatusCode);
            }
        }

        /// <summary>
        /// Streams the call detail records of one calendar month as a CSV or JSON attachment. Empty
        /// type and version fall back to "csv" and "1", as the parameter defaults do.
        /// </summary>
        [SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        [SwaggerWcfTag("Instance")]
        public Stream QueryCallDetailRecords(string year, string month, string responseType = "csv", string formatVersion = "1")
        {
            try
            {
                WCFUtils.SDiagnostics.OnWebMethodInvoked(ClassTrace, "QueryCallDetailRecords");
                CalleNex.AssertCallingPrincipalRole(cdrAccessRoles);

                // WCF can bind an absent query parameter as null or empty, so the defaults are
                // applied again here.
                if (string.IsNullOrEmpty(responseType))
                {
                    responseType = "csv";
                }
                if (string.IsNullOrEmpty(formatVersion))
                {
                    formatVersion = "1";
                }
                ClassTrace.Trace("QueryCallDetailRecords", $"Year: {year}, Month: {month}, ResponseType: {responseType}, formatVersion {formatVersion}");
                if (!int.TryParse(year, out int p_Year))
                {
                    throw new ArgumentException("Year is not valid");
                }
                if (!int.TryParse(month, out int p_Month))
                {
                    throw new ArgumentException("Month is not valid");
                }
                if (!int.TryParse(formatVersion, out int p_FormatVersion))
                {
                    throw new ArgumentException("FormatVersion is not valid");
                }
                // The response type is matched case-insensitively, so "csv" and "CSV" both select
                // ResponseType.Csv.
                if (!Enum.TryParse(responseType, true, out ResponseType p_ResponseType))
                {
                    throw new ArgumentException("ResponseType is not valid");
                }

                string formattedContentDisposition;
                // CSV gets a .txt file name and every other type gets .json. Year and month are
                // unpadded, for example calldetailrecordsY.3.txt.
                if (p_ResponseType == ResponseType.Csv)
                {
                    formattedContentDisposition = $"attachment; filename=calldetailrecords{p_Year}.{p_Month}.txt";
                }
                else
                {
                    formattedContentDisposition = $"attachment; filename=calldetailrecords{p_Year}.{p_Month}.json";
                }

                // The headers go on the current operation's response before the stream is
                // returned, so the client saves the body as a binary file download.
                WebOperationContext.Current.OutgoingResponse.Headers["Content-Disposition"] = formattedContentDisposition;
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/octet-stream";

                // Same month range as in the delete: the first day of the month up to, but not
                // including, the first day of the next month.
                DateTime fromDate = new DateTime(p_Year, p_Month, 1);
                DateTime toDate = fromDate.AddMonths(1);

                var changeLog = new ChangeLog(CalleNex.GetCurrentIpPbxUserName());
                changeLog.CurrentName = "Call Detail Records";
                changeLog.CurrentOwnerName = string.Empty;
                string attributeName = $"{p_Year}-{p_Month}";


                // The change log is filled inside the callback, so it records the total count the
                // adapter reports rather than a count computed here.
                return new CdrDataAdapter().GetCallDetailRecords(fromDate, toDate, p_ResponseType, p_FormatVersion,
                    totalCount =>
                    {
                        changeLog.Add(KindOfChange.cdr_show, totalCount, attributeName);
                        changeLog.WriteChangeLog();
                    }
                );
            }
			catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(QueryCallDetailRecords), "Failed with {0}", ex.Message);
                var webFault = WCFUtils.SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webFault, webFault.HttpStatusCode);
            }
        }

        /// <summary>
        /// Streams the call detail records that come after a given numeric call id, using the same
        /// defaults, validation and attachment handling as the monthly query.
        /// </summary>
        [SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        [SwaggerWcfTag("Instance")]
        public Stream QueryCallDetailRecordsSince(string callId, string responseType = "csv", string formatVersion = "1")
        {
            try
            {
                WCFUtils.SDiagnostics.OnWebMethodInvoked(ClassTrace, "QueryCallDetailRecords");
                CalleNex.AssertCallingPrincipalRole(cdrAccessRoles);

                if (string.IsNullOrEmpty(responseType))
                {
                    responseType = "csv";
                }
                if (string.IsNullOrEmpty(formatVersion))
                {
                    formatVersion = "1";
                }
                ClassTrace.Trace("QueryCallDetailRecords", "callId: " + callId);
                if (!int.TryParse(callId, out int p_CallId))
                {
                    throw new ArgumentException("CallId is not valid");
                }
                if (!int.TryParse(formatVersion, out int p_FormatVersion))
                {
                    throw new ArgumentException("FormatVersion is not valid");
                }
                if (!Enum.TryParse(responseType, true, out ResponseType p_ResponseType))
                {
                    throw new ArgumentException("ResponseType is not valid");
                }

                string formattedContentDisposition;
                if (p_ResponseType == ResponseType.Csv)
                {
                    formattedContentDisposition = $"attachment; filename=calldetailrecords-after-{callId}.txt";
                }
                else
                {
                    formattedContentDisposition = $"attachment; filename=calldetailrecords.after-{callId}.json";
                }
                WebOperationContext.Current.OutgoingResponse.Headers["Content-Disposition"] = formattedContentDisposition;
                WebOperationContext.Current.OutgoingResponse.ContentType = "application/octet-stream";

                var changeLog = new ChangeLog(CalleNex.GetCurrentIpPbxUserName());
                changeLog.CurrentName = "Call Detail Records";
                changeLog.CurrentOwnerName = string.Empty;
                // The change log attribute names the starting call id instead of a month.
                string attributeName = $"After call: {p_CallId}";


                return new CdrDataAdapter().GetCallDetailRecords(p_CallId, p_ResponseType, p_FormatVersion,
                    totalCount =>
                    {
                        changeLog.Add(KindOfChange.cdr_show, totalCount, attributeName);
                        changeLog.WriteChangeLog();
                    }
                );
            }
			catch (Exception ex)
            {
                ClassTrace.TraceError(nameof(QueryCallDetailRecords), "Failed with {0}", ex.Message);
				var webFault = WCFUtils.SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webFault, webFault.HttpStatusCode);
            }
        }

        /// <summary>
        /// Returns the license usage list from the cloud license broker, for the LicensingAgent
        /// role only. Like the other license endpoints, failures are logged under a shared event
        /// id.
        /// </summary>
        [SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        [SwaggerWcfTag("Instance")]
        public ICollection<Usage> GetLicenseUsageList()
        {
            try
            {
                WCFUtils.SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetLicenseUsageList");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.LicensingAgent);
                return CloudLicenseBroker.Get().GetUsageList();
            }
			catch (Exception ex)
            {
                SEventLog.Log(SEventLog.IpPbxService.Unknown, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs._8195, ex.Message);
                ClassTrace.TraceError(nameof(GetLicenseUsageList), "Failed with {0}", ex.Message);
				var webFault = WCFUtils.SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webFault, webFault.HttpStatusCode);
            }
        }

        /// <summary>
        /// Returns the license info collections and can first reload the license document.
        /// </summary>
        [SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        [SwaggerWcfTag("Instance")]
        public LicenseInfoCollections GetLicenseInfo(string updateLicenseString)
        {
            try
            {
                WCFUtils.SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetLicenseInfo");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.LicensingAgent);
                // bool.Parse accepts only "true" or "false", in any case. Any other value, null
                // included, throws, and the catch converts it into a fault.
                if (bool.Parse(updateLicenseString))
                {
                    LicenseManager.ReloadLicenseDocument();
                }

				// When a reload was requested it has already run, so this reads from the reloaded
				// document.
				LicenseInfoCollections licenseInfoCollections = CloudLicenseBroker.Get().GetLicenseInfo();

				return licenseInfoCollections;
            }
			catch (Exception ex)
            {
                SEventLog.Log(SEventLog.IpPbxService.Unknown, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs._8195, ex.Message);
                ClassTrace.TraceError(nameof(GetLicenseInfo), "Failed with {0}", ex.Message);
				var webFault = WCFUtils.SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webFault, webFault.HttpStatusCode);
            }
        }

        /// <summary>
        /// Returns the current license alerts from the cloud license broker.
        /// </summary>
        [SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        [SwaggerWcfTag("Instance")]
        public List<LicenseAlertInfo> GetLicenseAlerts()
        {
            try
            {
                WCFUtils.SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetLicenseInfo");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.LicensingAgent);
                return CloudLicenseBroker.Get().GetLicenseAlerts();
            }
			catch (Exception ex)
            {
                SEventLog.Log(SEventLog.IpPbxService.Unknown, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs._8195, ex.Message);
                ClassTrace.TraceError(nameof(GetLicenseAlerts), "Failed with {0}", ex.Message);
				var webFault = WCFUtils.SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webFault, webFault.HttpStatusCode);
            }
        }


        /// <summary>
        /// Returns the federation configuration held by the remote status.
        /// </summary>
        [SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        [SwaggerWcfTag("Instance")]
        [SwaggerWcfReturnType(typeof(FederationConfig))]
        public FederationConfig GetFederationConfig()
        {
            try
            {
                WCFUtils.SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetFederationConfig");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.LicensingAgent);
                
                return RemoteStatus.FederationConfig();
            }
			catch (Exception ex)
            {
                SEventLog.Log(SEventLog.IpPbxService.Unknown, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs._8195, ex.Message);
                ClassTrace.TraceError(nameof(GetFederationConfig), "Failed with {0}", ex.Message);
                var webFault = WCFUtils.SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webFault, webFault.HttpStatusCode);
            }
        }

        /// <summary>
        /// Stores a federation configuration through the registration API and returns the stored
        /// result. An instance that is not yet activated, and is not a cloud server, first sends a
        /// remote activation request.
        /// </summary>
        [SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        [SwaggerWcfTag("Instance")]
        [SwaggerWcfReturnType(typeof(FederationConfig))]
        public FederationConfig PutFederationConfig(FederationConfig config, bool useDevEnvironment)
        {
            try
            {

                WCFUtils.SDiagnostics.OnWebMethodInvoked(ClassTrace, "PutFederationConfig");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.LicensingAgent);


                // ensure ipbx is registered with the cloud
                LicenseActivationStatus activationStatus = RemoteStatus.ActivationStatus();
                // Cloud servers skip the activation step whatever their activation status.
                var serverType = LicenseManager.ServerType;
                if (!activationStatus.IsActivated && serverType != ServerType.Cloud)
                {
                    // A PoC server that is not activated returns null at once, without activation
                    // or registration.
                    if (serverType == ServerType.PoC)
                    {
                        return null;
                    }
                    // With the flag set, the licensing server base address in the global
                    // configuration is overwritten before the activation request is sent.
                    if (useDevEnvironment)
                    {
                        // dev provisioning only
                        new DMGlobalConfig().WriteGlobalConfigItem("Server", "Licensing", "LicensingServerBaseAddress", "https://licensing.dev.example");
                    }
                    // The activation request goes out synchronously, and the registration call
                    // below follows whether or not it succeeded.
                    var adminFacade = new CAdminFacadeImpl();
                    adminFacade.SendActivationRequestInternal(ActivationType.Remote, out var result);
                }

                // The registration client is disposed when the block ends, including when it
                // returns early or throws.
                using (var registerApi = new PbxRegisterApi(true))
                {
                    // With no connection the caller gets a null result, not a fault.
                    if (!registerApi.Connected)
                    {
                        return null;
                    }
                    config = registerApi.PutFederationConfig(config, out string errorMessage);
                    // A null result is turned into an exception carrying the API's error message.
                    // The catch below logs it and converts it into a web fault.
                    if (config == null)
                    {
                        throw new SystemException(errorMessage);
                    }
                    return config;
                }

            }
            catch (Exception ex)
            {
                SEventLog.Log(SEventLog.IpPbxService.Unknown, EventLogEntryType.Information, EventCategoryConfigDataStore.MessageIDs._8195, ex.Message);
                ClassTrace.TraceError(nameof(PutFederationConfig), "Failed with {0}", ex.Message);
                var webFault = WCFUtils.SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webFault, webFault.HttpStatusCode);
            }
        }

    }
}
