/*
 * Fetches the firmware list for one firmware version id from the firmware information service over
 * HTTP and turns every handled outcome into a FisResult. The base address and the controller
 * segment come either from the application settings and the licensed server type, or from the
 * caller. The BaseAddress setter normalises the trailing slash so that the relative request path
 * resolves below the base. Each call builds its own HttpClient with the shared certificate
 * callback. Connection errors, other request errors, non-success statuses and unparsable bodies
 * each return Result.Failure with a message and an empty FisData list.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using Newtonsoft.Json;

namespace RenviLix.Server.FisRestClient
{
    public class FisRestClient
    {
        private static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace =
            new SWConfigDataSharedLib.Tracing.STraceInfo((TraceModules) (int) TraceModules.TRACE_VELVODEX_MODULE_PRESENCE_MANAGER, typeof(FisRestClient));

        /// <summary>
        /// Accepts a server certificate only when the platform reports no policy errors; a name
        /// mismatch, an untrusted chain or a missing certificate rejects the connection.
        /// </summary>
        private static readonly RemoteCertificateValidationCallback SslBasicCheck = (sender, certificate, chain, errors) =>
            errors == SslPolicyErrors.None;


        private string _baseAddress;

        private const string FirmwareCpe = "FirmwareCpe";

        private const string FirmwareVelvodexOn = "FirmwareVelvodexOn";

        /// <summary>
        /// Settings and the license server type are read once here, so FisController keeps the
        /// server type seen at construction for the life of the instance.
        /// </summary>
        public FisRestClient()
        {
            BaseAddress = ReadBaseAddressFromConfig();
            FisController = GetFisController();
        }

        public FisRestClient(string baseAddress, string fisController)
        {
            BaseAddress = baseAddress;
            FisController = fisController;
        }

        public RemoteCertificateValidationCallback SslCheck => SslBasicCheck;

        public string BaseAddress
        {
            get { return _baseAddress; }
            private set
            {
                _baseAddress = value;
                // Null and empty values are stored as they are. For example, a base ending in
                // 'api//' becomes 'api/', so 'FirmwareCpe/42' resolves to api/FirmwareCpe/42
                // instead of replacing the last path segment.
                if (!string.IsNullOrEmpty(_baseAddress))
                {
                    // Trailing slashes and backslashes are replaced by a single "/" so that the
                    // relative controller path resolves below the last base segment.
                    _baseAddress = BaseAddress.TrimEnd('/', '\\') + "/";
                }
            }
        }

        public string FisController { get; private set; }

        public string GetFisController()
        {
            // The controller segment depends on the licensed server type; every type except
            // VelvodexOn uses FirmwareCpe.
            return LicenseManager.ServerType != ServerType.VelvodexOn ? FirmwareCpe : FirmwareVelvodexOn;
        }

        public async Task<FisResult> GetFirmwareAsync(string fisVersionId)
        {
            // A null BaseAddress becomes an empty string before the Uri is built, and this happens
            // before the try blocks below; the client and its handler are disposed when the method
            // returns.
            using (var client = new HttpClient(new WebRequestHandler {ServerCertificateValidationCallback = SslCheck}) {BaseAddress = new Uri(BaseAddress ?? "")})
            {
                // The Fis always returns an array even if only one(!) element inside
                HttpResponseMessage response = null;
                try
                {
                    response = await client.GetAsync(FisController + "/" + fisVersionId);
                }
                catch (HttpRequestException e)
                {
                    // HttpRequestException covers failures at the connection level; it is caught
                    // ahead of the general handler so that it is traced as a connection error.
                    ClassTrace.TraceWarning("FIS connection error: " + e.Message);
                    return new FisResult
                    {
                        Result = Result.Failure,
                        Message = e.Message,
                        FisData = new List<FisFirmware>()
                    };
                }
                catch (Exception e)
                {
                    ClassTrace.TraceWarning("FIS generic error: " + e.Message);
                    return new FisResult
                    {
                        Result = Result.Failure,
                        Message = e.Message,
                        FisData = new List<FisFirmware>()
                    };
                }
                // Only success statuses are parsed; any other status skips to the failure result
                // that carries the reason phrase.
                if (response.IsSuccessStatusCode)
                {
                    try
                    {
                        // The body must be a JSON array of firmware objects; a single object or
                        // malformed JSON throws and is reported as a deserialization failure.
                        var firmwares = JsonConvert.DeserializeObject<IEnumerable<FisFirmware>>(response.Content.ReadAsStringAsync().Result);
                        return new FisResult
                        {
                            Result = Result.Succeeded,
                            FisData = firmwares
                        };
                    }
                    catch (Exception e)
                    {
                        ClassTrace.TraceWarning("Deserialize error: " + e.Message);
                        return new FisResult
                        {
                            Result = Result.Failure,
                            Message = e.Message,
                            FisData = new List<FisFirmware>()
                        };
                    }
                }

                ClassTrace.TraceWarning($"FIS returned status code {response.StatusCode} with reason {response.ReasonPhrase}");
                return new FisResult
                {
                    Result = Result.Failure,
                    Message = response.ReasonPhrase,
                    FisData = new List<FisFirmware>()
                };
            }
        }

        /// <summary>
        /// Supplies the configured service URL for the default constructor, which passes it through
        /// the BaseAddress setter for normalisation.
        /// </summary>
        public string ReadBaseAddressFromConfig()
        {
            return RenviLix.Properties.Settings.Default.Common_FirmwareInfoService_Url;
        }
    }
}
