/*
 * Defines a WCF REST contract for instance-level administration: receiving events from other
 * instances, reading trace files, deleting and exporting call detail records, and reading license
 * and federation settings. Each operation maps a URI template and an HTTP method onto its
 * parameters. Values such as year, month and callId arrive as strings taken from the path.
 * Download results are returned as Stream bodies, so file content passes through without JSON
 * serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Web;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.Cloud.RegistrationApi.Model.Model.Federation;
using IpPbx.Configuration.Controller.Info;
using IpPbx.Configuration.Model.Info;
using IpPbx.Web.Model;
using IpPbx.Web.Model.Events;

namespace RenviLix.RestServices.Interfaces
{
    [ServiceContract]
    public interface IInstanceService
    {
        /// <summary>
        /// The event is the JSON request body. The operation returns nothing, so the caller gets an
        /// empty response and only the HTTP status tells whether the request was handled.
        /// </summary>
        [OperationContract]
        [Description("Processes an instance event. Instance events will sent by other intances in a platfrom scenario. This endpoint can only be used with service credentials")]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "event", Method = "POST")]
        void PushEvent(InstanceEvent instanceEvent);


        [OperationContract]
        [Description("Gets list of all trace files in current trace folder. Requires system or reseller administration access rights.")]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "tracefolder?searchPattern={searchPattern}")]
        ICollection<TraceFileInfo> GetTraceFolderEntries(string searchPattern);

        /// <summary>
        /// filename is bound from a single path segment, so the template matches exactly one
        /// segment after tracefile/.
        /// </summary>
        [OperationContract]
        [Description("Downloads trace file. Requires system or reseller administration access rights.")]
        [WebGet(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "tracefile/{filename}")]
        Stream GetTraceFile(string filename);

        /// <summary>
        /// calldetailrecords/{year}/{month} shares its path with QueryCallDetailRecords. The DELETE
        /// method selects this operation and GET selects the download.
        /// </summary>
        [OperationContract]
        [Description(
            "Deletes Call detail records from internal database. All recored written in the given month will be deleted." +
            "Year: <Year>, Month: <Month> Requires API role CallDetailsRecordRW InternalCallDetailSettingsRW.")]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "calldetailrecords/{year}/{month}",
            Method = "DELETE")]
        int DeleteCallDetailRecords(string year, string month);

        /// <summary>
        /// No ResponseFormat is set because the result is a Stream. The responseType query value
        /// chooses between csv and json content instead.
        /// </summary>
        [OperationContract]
        [Description(
            "Downloads call detail file with all call detail records written in the given month. Year: <Year>, Month: <Month>, ResponseType: <csv,json> (default is csv), " +
            "formatVersion: <version of the csv format> (default 1)" +
            "Keep in in mind that call details will be deleted automatically after a configurable number of days. Requires API role CallDetailsRecordRW or InternalCallDetailSettingsRW.")]
        [WebGet(
            UriTemplate = "calldetailrecords/{year}/{month}?responsetype={responseType}&formatversion={formatVersion}")]
        Stream QueryCallDetailRecords(string year, string month, string responseType = "csv", string formatVersion = "1");


        /// <summary>
        /// This path has the same shape as the month route, calldetailrecords/{year}/{month}, but
        /// its second segment is the literal since rather than a variable.
        /// </summary>
        [OperationContract]
        [Description("Downloads call detail file with all calls that are written after given callId. " +
                     "If call id does no exist, no call detail records will be downloaded. The records will not be written in callId order. So the result may contain records with a smaller callId than the given callId." +
                     "ResponseType: <csv,json> (default is csv), " +
                     "formatVersion: <version of the csv format> (default 1)" +
                     "Keep in in mind that call details will be deleted automatically after a configurable number of days. Requires API role CallDetailsRecordRW or InternalCallDetailSettingsRW.")]
        [WebGet(UriTemplate = "calldetailrecords/since/{callId}?responsetype={responseType}&formatversion={formatVersion}")]
        Stream QueryCallDetailRecordsSince(string callId, string responseType = "csv", string formatVersion = "1");

        [OperationContract]
        [Description("Get list license usage entry. If server has no cloud licnese the list is emtpy.")]
        [WebGet(UriTemplate = "license/usage")]
        ICollection<Usage> GetLicenseUsageList();

        /// <summary>
        /// updateLicense is taken as a query string rather than a bool, so its value reaches the
        /// service exactly as sent.
        /// </summary>
        [OperationContract]
        [Description("Get license info.")]
        [WebGet(UriTemplate = "license/info?updateLicense={updateLicense}")]
        LicenseInfoCollections GetLicenseInfo(string updateLicense);

        [OperationContract]
        [Description("Get license alerts")]
        [WebGet(UriTemplate = "license/alerts")]
        List<LicenseAlertInfo> GetLicenseAlerts();

        [OperationContract]
        [Description("Get license alerts")]
        [WebGet(UriTemplate = "federation/config")]
        FederationConfig GetFederationConfig();

        /// <summary>
        /// The request body is deserialized into config, and the dev query value binds to
        /// useDevEnvironment. A FederationConfig is returned as JSON.
        /// </summary>
        [OperationContract]
        [Description("Put the federation config. If now connection to license server exists. A trustworthy connection will be established. DEV SYSTEN!!!")]
        [WebInvoke(ResponseFormat = WebMessageFormat.Json,
            UriTemplate = "federation/config?dev={useDevEnvironment}", Method = "PUT")]
        FederationConfig PutFederationConfig(FederationConfig config, bool useDevEnvironment = true);

    }
}
