using System;
using System.Net.Http;
using System.Text;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.Configuration.Model.Info;
using Newtonsoft.Json;
using RenviLix.Server.Config;
using SWConfigDataSharedLib.Tracing;
using Version = IpPbx.Web.Model.Version;

namespace RenviLix.Server.Licensing
{
    /// <summary>
    /// Client of the license service's public activation interface, which a server uses before it
    /// is activated: no login, only the address and proxy of the cloud-licensed connection
    /// settings. The service answers an activation request with the activation document.
    /// </summary>
    internal class PublicActivationApi : IPublicActivationApi, IDisposable
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.LICENSING, typeof(PublicActivationApi));

        private readonly HttpClient _httpClient;
        private readonly string _baseAddress;

        internal PublicActivationApi()
        {
            ServerConnectionSettings settings = ServerConnectionSettings.CreateServerConnectionSettingsCloudLicensed(ClassTrace, null);
            _baseAddress = (settings.BaseAddress ?? string.Empty).TrimEnd('/', '\\');
            if (string.IsNullOrEmpty(_baseAddress))
            {
                throw new InvalidOperationException("No licensing server base address configured");
            }
            var handler = new LoggingWebRequestHandler();
            if (settings.Proxy != null)
            {
                handler.Proxy = settings.Proxy;
            }
            _httpClient = new HttpClient(handler) { BaseAddress = new Uri(_baseAddress + "/cirrus/api/") };
        }

        /// <summary>
        /// null when the service does not answer with its version.
        /// </summary>
        public Version GetApiVersion()
        {
            HttpResponseMessage response = _httpClient.GetAsync("version").Result;
            if (!response.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("GetApiVersion", "'{0}' failed: {1}", _baseAddress, response.ReasonPhrase);
                return null;
            }
            return JsonConvert.DeserializeObject<Version>(response.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// The document comes back parsed and as the text the service sent. On a refusal the
        /// document is null and the result holds what the service gave as the reason.
        /// </summary>
        public ActivationDocument GetActivationDocument(ActivationRequest request, out string documentAsString, out ActivationResultInfo result)
        {
            var body = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            HttpResponseMessage response = _httpClient.PostAsync("v1.0/activation", body).Result;
            string content = response.Content?.ReadAsStringAsync().Result ?? string.Empty;
            if (!response.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("GetActivationDocument", "Activation refused: {0} {1}", response.ReasonPhrase, content);
                documentAsString = string.Empty;
                result = ReadResult(content);
                return null;
            }
            documentAsString = content;
            result = new ActivationResultInfo();
            return JsonConvert.DeserializeObject<ActivationDocument>(content);
        }

        private static ActivationResultInfo ReadResult(string content)
        {
            try
            {
                return JsonConvert.DeserializeObject<ActivationResultInfo>(content) ?? new ActivationResultInfo();
            }
            catch (JsonException)
            {
                return new ActivationResultInfo();
            }
        }

        public void Dispose()
        {
            _httpClient.Dispose();
        }
    }
}
