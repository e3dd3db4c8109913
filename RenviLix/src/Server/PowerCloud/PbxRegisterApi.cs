/*
 * Wraps the REST API of the registration and licensing cloud service under the path "cirrus/api"
 * for the PBX server: logging in, registering the instance, fetching license, activation, profile,
 * reseller and federation data, uploading usage documents and managing device registrations at
 * RPS. A static cache holds the trimmed base address and the last authentication result, and a
 * reader/writer lock guards the latter, so every instance reuses, refreshes or replaces one shared
 * token. Each instance gets a token in its constructor and keeps one HttpClient that sends it as a
 * bearer header, while the token and version calls use short-lived clients of their own. Every
 * client takes its handler from CreateHttpMessageHandler, which applies the certificate policy,
 * proxy and client certificate from LicenseManager.LicenseServerAddress. The synchronous calls
 * block on Result and report failure as null or false, whereas the async RPS calls throw.
 */
namespace RenviLix.Server.PowerCloud
{
    #region Using Directives
    using IpPbx.Cloud.RegistrationApi.Model;
    using IpPbx.Cloud.RegistrationApi.Model.Licensing;
    using System.IdentityModel.Tokens.Jwt;
    using IpPbx.Web.Model;
    using IpPbx.Web.Model.DataAnotations;
    using Microsoft.IdentityModel.Tokens;
    using Newtonsoft.Json;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;
    using SWConfigDataSharedLib.Security;
    using SWConfigDataSharedLib.Tracing;
    using SWConfigDataSharedLib.Win32;
    using IpPbx.Configuration.Model.RedirectProvisioningService;
    using System;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Net.Security;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Version = IpPbx.Web.Model.Version;
    using System.Security.Cryptography.X509Certificates;
    #endregion Using Directives

    /// <summary>
    /// api to communicate with PbxRegistrstionService
    /// </summary>
    internal class PbxRegisterApi : IDisposable
    {
        #region ClassTrace
        /// <summary>
        /// Shared trace source for all instances; each trace call passes its own method label,
        /// which is what appears in the log.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.eIpPbxSrv, typeof(PbxRegisterApi));
        #endregion ClassTrace

        #region Constructors

        /// <summary>
        /// Passing false skips token acquisition, so the client sends no Authorization header and
        /// Connected stays false; the default true may block on a network login or refresh before
        /// the client exists.
        /// </summary>
        internal PbxRegisterApi(bool authenticate = true)
        {
            if (authenticate)
            {
                // May return null when login fails; the instance is still built and its calls then
                // go out without a token.
                _authenticationResult = AcquireToken();
            }
            else
            {
                _authenticationResult = null;
            }
            // Reading BaseAddress here also fills the static address cache that
            // GetLicenseServerIpAddress relies on. The base ends in '/', so relative paths such as
            // "login" are appended to it rather than replacing its last segment when request URIs
            // are resolved.
            _httpClient = new HttpClient(CreateHttpMessageHandler())
            {
                BaseAddress = new Uri(string.Format("{0}/cirrus/api/v1.0/", BaseAddress))
            };
            if (_authenticationResult != null)
            {
                // Only set when a token result exists, and never updated afterwards, so this
                // instance keeps sending the token it was built with; a refreshed token reaches
                // only instances created later.
                _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("bearer",
                    _authenticationResult.AccessToken);
            }
        }

        #endregion Constructors

        #region Private fields

        /// <summary>
        /// base address for connectiong to configuration service
        /// </summary>
        private static string _baseAddress = null;

        /// <summary>
        /// Last login or refresh result, shared by all instances in the process; AcquireToken reads
        /// and replaces it and Reset clears it.
        /// </summary>
        private static AuthenticationResult _lastAuthenticationResult = null;

        /// <summary>
        /// client for communicating with cloud
        /// </summary>
        private HttpClient _httpClient = null;

        /// <summary>
        /// token used to communicate with cloud
        /// </summary>
        private AuthenticationResult _authenticationResult = null;

        /// <summary>
        /// Coordinates AcquireToken callers: the upgradeable read mode admits one thread at a time,
        /// and the write mode is taken for refresh and for login.
        /// </summary>
        private static ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

        #endregion Private fields

        #region Internal properties

        internal static string BaseAddress
        {
            get
            {
                // Filled lazily: a non-empty cached value is returned without reading
                // LicenseManager again, and a null server address leaves the cache empty so the
                // next read tries again.
                if (string.IsNullOrEmpty(_baseAddress) && LicenseManager.LicenseServerAddress != null)
                {
                    _baseAddress = LicenseManager.LicenseServerAddress.BaseAddress;
                    // A configured value ending in one or more "/" or "\" characters loses all of
                    // them, so the format strings add exactly one "/" before "cirrus".
                    if (!string.IsNullOrEmpty(_baseAddress))
                    {
                        // the base address shall not end with '/'
                        _baseAddress = _baseAddress.TrimEnd('/', '\\');
                    }
                }
                return _baseAddress;
            }
        }

        #endregion Internal properties

        #region Internal reset functions

        /// <summary>
        /// must be called after a changed license server address has been sent by configservice
        /// </summary>
        internal static void Reset()
        {
            // Clearing both makes the next BaseAddress read take the new address and the next
            // AcquireToken do a full login instead of reusing or refreshing a token from the old
            // server; existing instances keep their client and header.
            _lastAuthenticationResult = null;
            _baseAddress = null;
        }
        #endregion Internal reset functions

        #region Internal authentication
        /// <summary>
        /// acquire a token at cloud
        /// </summary>
        /// <returns>result of login</returns>
        internal static AuthenticationResult AcquireToken()
        {
            // Upgradeable mode lets this thread take the write lock for a refresh without first
            // releasing its read, and because only one thread can hold this mode at once,
            // concurrent callers check the cache one after another.
            _lock.EnterUpgradeableReadLock();
            try
            {
                // Reuse or refresh is considered only for a cached result carrying both an access
                // and a refresh token; anything else goes straight to the full login below.
                if (_lastAuthenticationResult != null && !string.IsNullOrEmpty(_lastAuthenticationResult.AccessToken)
                    && !string.IsNullOrEmpty(_lastAuthenticationResult.RefreshToken))
                {
                    // The access token is only decoded to read its expiry, not validated; if the
                    // result is not a JwtSecurityToken the code falls through to login.
                    JwtSecurityToken token = new JwtSecurityTokenHandler().ReadToken(_lastAuthenticationResult.AccessToken) as JwtSecurityToken;
                    // test still valid
                    if (token != null)
                    {
                        // ValidTo is in UTC and is compared to UtcNow with no margin, so a token
                        // expiring one second from now is still returned as valid.
                        if (token.ValidTo > DateTime.UtcNow)
                        {
                            ClassTrace.Trace("AcquireToken", "Last token still valid");
                            return _lastAuthenticationResult;
                        }
                        else if (LicenseManager.ServerType == ServerType.PowerCloud)
                        {
                            // get a new refesh token
                            _lock.EnterWriteLock();
                            // Refresh is attempted only for the PowerCloud server type; other
                            // types with an expired token go on to full login. Taking write mode
                            // from the held upgradeable mode waits until other readers have left.
                            try
                            {
                                using (HttpClient httpClient = new HttpClient(CreateHttpMessageHandler())
                                {
                                    BaseAddress = new Uri(string.Format("{0}/cirrus/api/v1.0/", BaseAddress))
                                })
                                {
                                    // Serializing a bare string gives a quoted JSON string
                                    // literal, so the body is the refresh token as a JSON string,
                                    // not an object.
                                    StringContent postBody = new StringContent(JsonConvert.SerializeObject(_lastAuthenticationResult.RefreshToken), Encoding.UTF8, "application/json");

                                    HttpResponseMessage responseMessage = httpClient.PostAsync(
                                        "refreshtoken", postBody)
                                        .Result;
                                    // A failed refresh is only logged; the method then leaves both
                                    // lock scopes and continues with the credential login below.
                                    if (!responseMessage.IsSuccessStatusCode)
                                    {
                                        ClassTrace.TraceWarning("LoginToken", "Refresh login at '{0}' failed: {1}. Continue with login...",
                                            BaseAddress, responseMessage.ReasonPhrase);
                                    }
                                    else
                                    {
                                        // On success the shared cache is replaced, so later
                                        // callers and new instances get the refreshed token
                                        // without a login.
                                        _lastAuthenticationResult = JsonConvert.DeserializeObject<AuthenticationResult>(
                                          responseMessage.Content.ReadAsStringAsync().Result);
                                        ClassTrace.Trace("AcquireToken", "Last token refreshed");
                                        return _lastAuthenticationResult;
                                    }

                                }
                            }
                            finally
                            {
                                // The write lock is released here, before the outer finally leaves
                                // upgradeable mode, which is the reverse of the order they were
                                // entered.
                                _lock.ExitWriteLock();
                            }
                        }
                    }
                }
            }
            finally
            {
                _lock.ExitUpgradeableReadLock();
            }


            // Reached when there is no usable cached token, its expiry could not be read, or
            // refresh failed or was not attempted; login runs under the exclusive lock so only one
            // writer replaces the cached result at a time.
            _lock.EnterWriteLock();
            try
            {
                // login at cloud
                using (HttpClient httpClient = new HttpClient(
                    CreateHttpMessageHandler())
                {
                    BaseAddress = new Uri(string.Format("{0}/cirrus/api/v1.0/", BaseAddress))
                })
                {
                    // The credentials come straight from the license server address and are posted
                    // as an object with Username and Password properties.
                    StringContent postBody = new StringContent(JsonConvert.SerializeObject(
                        new
                        {
                            Username = LicenseManager.LicenseServerAddress.LicenseServerUsername,
                            Password = LicenseManager.LicenseServerAddress.LicenseServerPassword
                        }),
                        Encoding.UTF8, "application/json");

                    HttpResponseMessage responseMessage = httpClient.PostAsync(
                        "login", postBody).Result;
                    if (!responseMessage.IsSuccessStatusCode)
                    {
                        ClassTrace.TraceWarning("AcquireToken", "Login at '{0}' failed: {1}", BaseAddress, responseMessage.ReasonPhrase);
                        // A failed login returns null but leaves the previous cached result in
                        // place; callers such as the constructor then send no token.
                        return null;
                    }

                    // The new result is both cached for all later AcquireToken calls and returned
                    // to this caller.
                    _lastAuthenticationResult = JsonConvert.DeserializeObject<AuthenticationResult>(
                        responseMessage.Content.ReadAsStringAsync().Result);
                    return _lastAuthenticationResult;
                }
            }
            finally
            {
                _lock.ExitWriteLock();
            }
        }

        /// <summary>
        /// Queries "cirrus/api/version", one level above the versioned base, on a fresh client that
        /// carries no token, so it works for instances built without authentication; a non-success
        /// status yields null.
        /// </summary>
        internal Version GetApiVersion()
        {

            using (HttpClient httpClient = new HttpClient(
                CreateHttpMessageHandler())
            {
                BaseAddress = new Uri(string.Format("{0}/cirrus/api/", BaseAddress))
            })
            {
                HttpResponseMessage responseMessage = httpClient.GetAsync("version").Result;
                if (!responseMessage.IsSuccessStatusCode)
                {
                    ClassTrace.TraceWarning("AcquireToken", "Login at '{0}' failed: {1}", BaseAddress, responseMessage.ReasonPhrase);
                    return null;
                }

                return JsonConvert.DeserializeObject<Version>(
                    responseMessage.Content.ReadAsStringAsync().Result);
            }
        }
        #endregion Internal authentication

        #region Internal properties

        /// <summary>
        /// True only when a token result was obtained and it holds a non-zero UserId; a login
        /// response with UserId 0 counts as not connected.
        /// </summary>
        internal bool Connected => _authenticationResult != null && _authenticationResult.UserId != 0;

        #endregion Internal properties

        #region Internal cloud actions

        #region Registration

        /// <summary>
        /// register pbx at cloud and get license document
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>
        internal TenantPbxInstanceRegistrationInfoV2 RegisterPbxAndGetLicenseDocument(TenantPbxInstanceRegisterParametersV2 parameters)
        {

            // Blocks the calling thread on Result; the instance id from LicenseManager is appended
            // to the path as the registration target.
            StringContent postBody = new StringContent(JsonConvert.SerializeObject(parameters), Encoding.UTF8, "application/json");
            HttpResponseMessage responseMessage = _httpClient.PostAsync(
                "tenant/cloud/licensing/" + LicenseManager.InstanceId, postBody).Result;

            if (!responseMessage.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("RegisterPbx",
                    "failed: {0}", responseMessage.ReasonPhrase);
                return null;
            }

            // The body is deserialized as the V2 registration info, and
            // DateTimeKindAttribute.Apply runs on it before it is returned; a non-success status
            // yields null after a warning.
            TenantPbxInstanceRegistrationInfoV2 returnValue = JsonConvert.DeserializeObject<
                TenantPbxInstanceRegistrationInfoV2>(responseMessage.Content.ReadAsStringAsync().Result);
            DateTimeKindAttribute.Apply(returnValue);
            return returnValue;
        }

     

        /// <summary>
        /// Posts the license request to the ippbx licensing path and returns the license document
        /// on success, null otherwise.
        /// </summary>
        internal string GetLicenseDocument(LicenseRequest licenseRequest)
        {

            StringContent postBody = new StringContent(JsonConvert.SerializeObject(licenseRequest), Encoding.UTF8, "application/json");
            HttpResponseMessage responseMessage = _httpClient.PostAsync(
                "tenant/ippbx/licensing", postBody).Result;

            if (!responseMessage.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("GetLicenseDocument",
                    "failed: {0}", responseMessage.ReasonPhrase);
                return null;
            }

            // The server answers with a JSON string literal, so the body is deserialized into a
            // string to remove the quoting and escapes instead of being returned raw.
            string returnValue =
                        JsonConvert.DeserializeObject<string>(
                            responseMessage.Content.ReadAsStringAsync().Result);
            DateTimeKindAttribute.Apply(returnValue);
            return returnValue;

        }

        /// <summary>
        /// Same request and response handling as GetLicenseDocument, only against the reactivation
        /// code path.
        /// </summary>
        internal string GetReactivationCode(LicenseRequest licenseRequest)
        {
            StringContent postBody = new StringContent(JsonConvert.SerializeObject(licenseRequest), Encoding.UTF8, "application/json");
            HttpResponseMessage responseMessage = _httpClient.PostAsync(
                "tenant/ippbx/reactivationcode", postBody).Result;

            if (!responseMessage.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("GetReactivationCode",
                    "failed: {0}", responseMessage.ReasonPhrase);
                return null;
            }

            string returnValue =
                        JsonConvert.DeserializeObject<string>(
                            responseMessage.Content.ReadAsStringAsync().Result);
            DateTimeKindAttribute.Apply(returnValue);
            return returnValue;
        }

        /// <summary>
        /// Returns both the parsed activation document and, through documentAsString, the exact
        /// response text it was parsed from; on every failure path the out value is an empty string
        /// rather than null.
        /// </summary>
        internal ActivationDocument GetTenantActivationDocument(ActivationRequest activationRequest, out string documentAsString)
        {
            // Refused outside PowerCloud mode before any request is sent.
            if (LicenseManager.ServerType != ServerType.PowerCloud)
            {
                ClassTrace.TraceError("GetTenantActivationDocument",
                    "GetTenantActivationDocument only usable in PowerCloud mode. (VelvodexON)");
                documentAsString = "";
                return null;
            }
            StringContent postBody =
                new StringContent(
                    JsonConvert.SerializeObject(activationRequest),
                    Encoding.UTF8, "application/json");

            HttpResponseMessage responseMessage = _httpClient.PostAsync(
                "tenants/" + LicenseManager.InstanceId + "/pbxactivationinfo", postBody).Result;

            if (!responseMessage.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("GetTenantActivationDocument",
                    "failed: {0}", responseMessage.ReasonPhrase);

                // Content may be null, so the null-conditional read yields null and the error
                // trace then shows an empty result.
                string responseContent = responseMessage.Content?.ReadAsStringAsync().Result;
                ClassTrace.TraceError("GetTenantActivationDocument", $"Result: {responseContent}");
                documentAsString = "";
                return null;
            }

            // The raw text is kept before deserializing, so callers receive it unchanged as read
            // alongside the parsed object.
            documentAsString = responseMessage.Content.ReadAsStringAsync().Result;
            ActivationDocument returnValue =
                        JsonConvert.DeserializeObject<ActivationDocument>(
                            documentAsString);
            DateTimeKindAttribute.Apply(returnValue);
            return returnValue;
        }
        #endregion Registration

        #region Usage

        /// <summary>
        /// upload usage document
        /// </summary>
        /// <param name="usageDocument"></param>
        /// <returns></returns>
        internal bool UploadUsageDocument(UsageDocumentDto usageDocument)
        {
            StringContent postBody = new StringContent(JsonConvert.SerializeObject(usageDocument), Encoding.UTF8, "application/json");
            HttpResponseMessage responseMessage;
            // OnPremise servers post to the general usage path; every other server type posts to
            // the tenant-specific pbxusage path that carries the instance id.
            if (LicenseManager.ServerType == ServerType.OnPremise)
            {
                responseMessage = _httpClient.PostAsync(
                    "tenant/usage", postBody).Result;
            }
            else
            {
                responseMessage = _httpClient.PostAsync(
                    "tenants/" + LicenseManager.InstanceId + "/pbxusage", postBody).Result;
            }
            if (!responseMessage.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("UploadUsageDocument",
                    "failed: {0}", responseMessage.ReasonPhrase);
                return false;
            }

            ClassTrace.Trace("UploadUsageDocument",
                "succeeded");
            return true;
        }
        #endregion Usage

        #region Information

        /// <summary>
        /// Check if user profile data has been changed and if so gets new ones.
        /// </summary>
        /// <param name="hash"></param>
        internal AdminProfileInfoList GetAdminProfileInfoList(string hash)
        {
            // An empty or null hash is sent as "none" so the query never carries a blank value; on
            // success the body is deserialized as returned, on failure the method returns null.
            if (string.IsNullOrEmpty(hash))
            {
                hash = "none";
            }
            HttpResponseMessage responseMessage = _httpClient.GetAsync(
                string.Format("tenants/{0}/pbxadminprofileinfo?hash={1}", LicenseManager.InstanceId, hash)
                ).Result;

            if (!responseMessage.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("GetAdminProfileInfoList",
                    "failed: {0}", responseMessage.ReasonPhrase);
                return null;
            }

            return JsonConvert.DeserializeObject<
                AdminProfileInfoList>(responseMessage.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Gets the sip provider profile data.
        /// </summary>
        /// <param name="hash"></param>
        /// <returns></returns>
        internal SipProviderProfileInfoList GetSipProviderProfileInfoList(string hash)
        {
            // Same hash defaulting and failure handling as GetAdminProfileInfoList, against the
            // provider profile path.
            if (string.IsNullOrEmpty(hash))
            {
                hash = "none";
            }
            HttpResponseMessage responseMessage = _httpClient.GetAsync(
                string.Format("tenants/{0}/pbxproviderprofileinfo?hash={1}", LicenseManager.InstanceId, hash)
                ).Result;

            if (!responseMessage.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("GetSipProviderProfileInfoList",
                    "failed: {0}", responseMessage.ReasonPhrase);
                return null;
            }

            return JsonConvert.DeserializeObject<SipProviderProfileInfoList>(
                responseMessage.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Gets the reseller data.
        /// </summary>
        /// <param name="hash"></param>
        /// <returns></returns>
        internal TenantPbxInstanceResellerInfo GetResellerInfo(string hash)
        {
            // Same hash defaulting and failure handling as GetAdminProfileInfoList, against the
            // reseller info path.
            if (string.IsNullOrEmpty(hash))
            {
                hash = "none";
            }
            HttpResponseMessage responseMessage = _httpClient.GetAsync(
                string.Format("tenants/{0}/pbxresellerinfo?hash={1}", LicenseManager.InstanceId, hash)
                ).Result;

            if (!responseMessage.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("GetResellerInfo",
                    "failed: {0}", responseMessage.ReasonPhrase);
                return null;
            }

            return JsonConvert.DeserializeObject<
                TenantPbxInstanceResellerInfo>(responseMessage.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Registers a swyxit device at RPS.
        /// </summary>
        /// <param name="devicesRegistrationInfo">a list of DevicesRegistrationInfo</param>
        /// <returns>A DeviceRegistrationResponse or throws an exception.</returns>
        internal async Task<DeviceRegistrationResponse> RpsRegister(DevicesRegistrationInfo devicesRegistrationInfo)
        {
            // Send errors are wrapped: an HttpRequestException becomes an SSystemException marked
            // as a connection error, and anything else, including the TaskCanceledException that
            // HttpClient throws on timeout, becomes a generic one.
            HttpResponseMessage httpResponseMessage = null;
            try
            {
                httpResponseMessage = await _httpClient.PostAsync("tenant/rps",
                    new StringContent(JsonConvert.SerializeObject(devicesRegistrationInfo), Encoding.UTF8, "application/json"));
            }
            catch (HttpRequestException e)
            {
                throw new SSystemException("RPS connection error.", e);
            }
            catch (Exception e)
            {
                throw new SSystemException("RPS generic error.", e);
            }

            // Outcome by status: success deserializes the body (a failure there is wrapped as a
            // response error), 503 throws an SSystemException that signals a retry, and any other
            // status throws HttpRequestException carrying the response body text.
            if (httpResponseMessage.IsSuccessStatusCode)
            {
                try
                {
                    return await httpResponseMessage.Content.ReadAsAsync<DeviceRegistrationResponse>();
                }
                catch (Exception e)
                {
                    throw new SSystemException("RPS response error.", e);
                }
            }
            else if (httpResponseMessage.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                // Cloud is overloaded => recommend retry.
                throw new SSystemException("RPS Service Unavailable.");
            }
            else
            {
                // A 400 response whose body is an error text, for example, yields the message "RPS
                // response error. " followed by that text.
                string e = await httpResponseMessage.Content.ReadAsStringAsync();
                throw new HttpRequestException("RPS response error. " + e);
            }
        }

        /// <summary>
        /// Updates the registration of already registered devices at RPS.
        /// </summary>
        /// <param name="devicesRegistrationInfo">a list of DevicesRegistrationInfo</param>
        /// <returns>A DeviceRegistrationResponse or throws an exception.</returns>
        internal async Task<DeviceRegistrationResponse> RpsUpdateRegistration(DevicesRegistrationInfo devicesRegistrationInfo)
        {
            HttpResponseMessage httpResponseMessage = null;
            try
            {
                // PutAsJsonAsync from the formatting extensions produces the body with its own
                // formatter instead of JsonConvert as in RpsRegister; status handling is the same.
                httpResponseMessage = await _httpClient.PutAsJsonAsync("tenant/rps", devicesRegistrationInfo);
            }
            catch (HttpRequestException e)
            {
                throw new SSystemException("RPS connection error.", e);
            }
            catch (Exception e)
            {
                throw new SSystemException("RPS generic error.", e);
            }

            if (httpResponseMessage.IsSuccessStatusCode)
            {
                try
                {
                    return await httpResponseMessage.Content.ReadAsAsync<DeviceRegistrationResponse>();
                }
                catch (Exception e)
                {
                    throw new SSystemException("RPS response error.", e);
                }
            }
            else if (httpResponseMessage.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                // Cloud is overloaded => recommend retry.
                throw new SSystemException("RPS Service Unavailable.");
            }
            else
            {
                string e = await httpResponseMessage.Content.ReadAsStringAsync();
                throw new HttpRequestException("RPS response error. " + e);
            }
        }

        /// <summary>
        /// Unregisters a swyxit device at RPS.
        /// </summary>
        /// <param name="devicesRegistrationInfo">a list of DevicesRegistrationInfo</param>
        /// <returns>A DeviceRegistrationResponse or throws an exception.</returns>
        internal async Task<DeviceRegistrationResponse> RpsUnregister(DevicesRegistrationInfo devicesRegistrationInfo)
        {
            HttpResponseMessage httpResponseMessage = null;
            try
            {
                // HttpClient.DeleteAsync takes no content, so the DELETE request is built by hand
                // to carry the JSON body.
                HttpRequestMessage deleteRequest = new HttpRequestMessage(HttpMethod.Delete, "tenant/rps");
                deleteRequest.Content = new StringContent(JsonConvert.SerializeObject(devicesRegistrationInfo), Encoding.UTF8, "application/json");
                httpResponseMessage = await _httpClient.SendAsync(deleteRequest);
            }
            catch (HttpRequestException e)
            {
                throw new SSystemException("RPS connection error.", e);
            }
            catch (Exception e)
            {
                // Unlike the other RPS calls, a non-transport failure here becomes an
                // HttpRequestException carrying only the original message, without the inner
                // exception.
                throw new HttpRequestException("RPS response error. " + e.Message);
            }

            if (httpResponseMessage.IsSuccessStatusCode)
            {
                try
                {
                    return await httpResponseMessage.Content.ReadAsAsync<DeviceRegistrationResponse>();
                }
                catch (Exception e)
                {
                    throw new SSystemException("RPS response error.", e);
                }
            }
            else if (httpResponseMessage.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                // Cloud is overloaded => recommend retry.
                throw new SSystemException("RPS Service Unavailable.");
            }
            else
            {
                string e = await httpResponseMessage.Content.ReadAsStringAsync();
                throw new HttpRequestException("RPS response error. " + e);
            }
        }

        /// <summary>
        /// Gets the current registration status of given swyxit device.
        /// </summary>
        /// <param name="vendorId">uint (as string)</param>
        /// <param name="deviceTypeId">uint (as string)</param>
        /// <param name="macAddress">hex without delim (e.g: E48FAB123456)</param>
        /// <returns>A DeviceStatusResponse or throws an exception.</returns>
        internal async Task<DeviceStatusResponse> RpsGetDeviceRegistrationStatus(string vendorId, string deviceTypeId, string macAddress)
        {
            HttpResponseMessage httpResponseMessage = null;
            try
            {
                // Query values are appended as given; per the doc comment, vendor and device type
                // are unsigned integers passed as strings and the MAC address is hex without
                // separators.
                httpResponseMessage = await _httpClient.GetAsync("tenant/rps" + "?vendorId=" + vendorId + "&deviceTypeId=" + deviceTypeId + "&macAddress=" + macAddress);
            }
            catch (HttpRequestException e)
            {
                throw new SSystemException("RPS connection error.", e);
            }
            catch (Exception e)
            {
                throw new SSystemException("RPS generic error.", e);
            }

            if (httpResponseMessage.IsSuccessStatusCode)
            {
                try
                {
                    // Success yields a DeviceStatusResponse; failure statuses follow the same
                    // mapping as the registration calls.
                    return await httpResponseMessage.Content.ReadAsAsync<DeviceStatusResponse>();
                }
                catch (Exception e)
                {
                    throw new SSystemException("RPS response error.", e);
                }
            }
            else if (httpResponseMessage.StatusCode == HttpStatusCode.ServiceUnavailable)
            {
                // Cloud is overloaded => recommend retry.
                throw new SSystemException("RPS Service Unavailable.");
            }
            else
            {
                string e = await httpResponseMessage.Content.ReadAsStringAsync();
                throw new HttpRequestException("RPS response error. " + e);
            }
        }

        #endregion Information

        #region OnPremise

        /// <summary>
        /// OnPremise variant to get reseller information
        /// </summary>
        /// <param name="hash">timestamp of the known data, "none" if empty</param>
        /// <returns>data or null</returns>
        internal TenantPbxInstanceResellerInfo GetOnPremiseResellerInfo(string hash)
        {
            if (string.IsNullOrEmpty(hash))
            {
                hash = "none";
            }
            // The hash is passed as the timestamp parameter and the instance id sits in the path,
            // unlike the PowerCloud reseller call, which uses the tenants path and a hash
            // parameter.
            HttpResponseMessage responseMessage = _httpClient.GetAsync(
                string.Format("tenant/ippbx/resellerinfo/{0}?timestamp={1}", LicenseManager.InstanceId, hash)
                ).Result;

            if (!responseMessage.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("GetOnPremiseResellerInfo",
                    "failed: {0}", responseMessage.ReasonPhrase);
                return null;
            }

            return JsonConvert.DeserializeObject<
                TenantPbxInstanceResellerInfo>(responseMessage.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// put ip pbx federation configuration
        /// </summary>
        /// <param name="config"></param>
        /// <returns>data or null</returns>
        internal IpPbx.Cloud.RegistrationApi.Model.Model.Federation.FederationConfig PutFederationConfig(IpPbx.Cloud.RegistrationApi.Model.Model.Federation.FederationConfig config, out string errorMessage)
        {
            // errorMessage starts empty so callers can test it; it is filled only on a non-success
            // status.
            errorMessage = string.Empty;
            HttpResponseMessage responseMessage = _httpClient.PutAsync("tenant/" + LicenseManager.InstanceId + "/federationconfig",
                new StringContent(JsonConvert.SerializeObject(config), Encoding.UTF8, "application/json")
                ).Result;

            if (!responseMessage.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("PutFederationConfig",
                    "failed: {0}", responseMessage.ReasonPhrase);
                // The response body becomes the error text; when it is missing or empty, the
                // reason phrase is used instead.
                errorMessage = responseMessage.Content?.ReadAsStringAsync().Result;
                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = responseMessage.ReasonPhrase;
                }
                return null;
            }

            ClassTrace.Trace("PutFederationConfig",
                               "succeeded");

            // On success the body is deserialized as the configuration returned by the server.
            return JsonConvert.DeserializeObject<
                IpPbx.Cloud.RegistrationApi.Model.Model.Federation.FederationConfig>(responseMessage.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// get federation config
        /// </summary>
        /// <param name="errorMessage"></param>
        /// <returns></returns>
        internal IpPbx.Cloud.RegistrationApi.Model.Model.Federation.FederationConfig GetFederationConfig(out string errorMessage)
        {
            // Same pattern as PutFederationConfig, using a GET on the same tenant federation path.
            errorMessage = string.Empty;
            HttpResponseMessage responseMessage = _httpClient.GetAsync(
                "tenant/" + LicenseManager.InstanceId + "/federationconfig"
                ).Result;

            if (!responseMessage.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("UploadUsageDocument",
                    "failed: {0}", responseMessage.ReasonPhrase);
                errorMessage = responseMessage.Content?.ReadAsStringAsync().Result;
                if (string.IsNullOrEmpty(errorMessage))
                {
                    errorMessage = responseMessage.ReasonPhrase;
                }
                return null;
            }

            ClassTrace.Trace("GetFederationConfig",
                               "succeeded");

            return JsonConvert.DeserializeObject<
                IpPbx.Cloud.RegistrationApi.Model.Model.Federation.FederationConfig>(responseMessage.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Fetches the service provider federation metadata and returns its certificate as an
        /// X509Certificate2, or null on a non-success status.
        /// </summary>
        internal X509Certificate2 GetFedearationMetadata()
        {
            // A fresh 20-character password without special characters is generated per call, sent
            // in the query, and then used again to open the base64 certificate data in the
            // response, so both uses must see the same value.
            string password = SRandomPassword.GenerateWithoutSpecialCharacters(20);
            HttpResponseMessage responseMessage = _httpClient.GetAsync(
                $"serviceprovider/federationmetadata?password={password}"
                ).Result;
            if (!responseMessage.IsSuccessStatusCode)
            {
                ClassTrace.TraceWarning("GetFedearationMetadata", "failed: {0}", responseMessage.ReasonPhrase);
                return null;
            }
            else
            {
                // convert to certificate 2
                return new X509Certificate2(Convert.FromBase64String(
                    JsonConvert.DeserializeObject<IpPbx.Cloud.RegistrationApi.Model.FederationMetadata>(
                     responseMessage.Content.ReadAsStringAsync().Result).Certificate),
                    password);
            }
        }
        #endregion

        #endregion Internal cloud actions

        #region Private methods

        /// <summary>
        /// create a http message handler
        /// </summary>
        /// <returns></returns>
        private static HttpMessageHandler CreateHttpMessageHandler()
        {
            // use web request handler and not use win http handler. because this may produce connection errors
            LoggingWebRequestHandler httpMessageHandler = new LoggingWebRequestHandler();

            // based on setting handle server certificate errors
            if (!LicenseManager.LicenseServerAddress.CheckServerSslCertificate)
            {
                // LicenseManager.LicenseServerAddress is read without a null check here and below,
                // so it must be set before any client is created. With certificate checking turned
                // off there, the callback accepts every server certificate whatever the errors.
                httpMessageHandler.ServerCertificateValidationCallback += (sender, cert, chain, error) =>
                {
                    return true;
                };
            }
            else
            {
                // With checking on, the reported policy errors are inspected: chain errors or a
                // missing certificate always reject, while a name mismatch is tolerated only for
                // two fixed wildcard simple names.
                httpMessageHandler.ServerCertificateValidationCallback += (object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors) =>
                {
                    // errors for chain or certifiate are fatal
                    bool chainOrCertificateErrorFatal = (errors & SslPolicyErrors.RemoteCertificateChainErrors) != 0 || (errors & SslPolicyErrors.RemoteCertificateNotAvailable) != 0;
                    // the cloud certificates use wildcard subject names, so name mismatches for these names are not fatal
                    string commonName = certificate != null ? new X509Certificate2(certificate).GetNameInfo(X509NameType.SimpleName, false) : null;
                    // The simple name is compared case-insensitively; a null certificate gives a
                    // null name, which matches neither wildcard.
                    bool namingFatal = (errors & SslPolicyErrors.RemoteCertificateNameMismatch) != 0 && !string.Equals(commonName, "*.velvodex.example", StringComparison.OrdinalIgnoreCase) &&
                                       !string.Equals(commonName, "*.velvodex-engineering.example", StringComparison.OrdinalIgnoreCase);
                    // Errors holding only a name mismatch, with a certificate named by one of the
                    // two wildcards, leave both flags false, so the certificate is accepted;
                    // adding a chain error rejects it whatever the name.
                    return !(chainOrCertificateErrorFatal || namingFatal);
                };
            }

            // The proxy is set only when one is configured; otherwise the handler keeps its
            // default proxy behaviour.
            if (LicenseManager.LicenseServerAddress.Proxy != null)
            {
                httpMessageHandler.Proxy = LicenseManager.LicenseServerAddress.Proxy;
            }

            // Adds the configured client certificate for TLS client authentication; since every
            // client in this class is built from here, it is sent on login, refresh and all API
            // calls alike.
            if (LicenseManager.LicenseServerAddress.ClientCertificate != null)
            {
                httpMessageHandler.ClientCertificates.Add(LicenseManager.LicenseServerAddress.ClientCertificate);
            }
            return httpMessageHandler;
        }
        #endregion Private methods

        #region IDisposable Members

        /// <summary>
        /// Invoke dispose
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// dispose allocated resources
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only managed resources are released, and only when called through Dispose.
            if (disposing)
            {
                if (_httpClient != null)
                {
                    _httpClient.Dispose();
                    // Setting the field to null makes a repeated Dispose do nothing; any request
                    // method called afterwards uses a null client and throws.
                    _httpClient = null;
                }
            }
        }
        #endregion IDisposable Members

        #region Cloud independant helper functions

        /// <summary>
        /// A helper function to get information about license server address
        /// </summary>
        /// <returns>IP addrress of license service (resolved if hostname is given).</returns>
        public System.Net.IPAddress GetLicenseServerIpAddress()
        {
            // Checks the backing field, not the property, so it returns null until BaseAddress has
            // been read since the last Reset; constructing an instance reads it.
            if (!string.IsNullOrEmpty(_baseAddress))
            {
                Uri uri = new Uri(BaseAddress);
                // A host given as a literal IP address is returned directly, without a DNS lookup.
                if (System.Net.IPAddress.TryParse(uri.Host, out System.Net.IPAddress licenseServerAddress))
                {
                    return licenseServerAddress;
                }

                // DNS failures throw from GetHostAddresses and propagate; otherwise the first
                // non-loopback address in the returned order wins, and a list holding only
                // loopback addresses ends in null.
                System.Net.IPAddress[] addressList = System.Net.Dns.GetHostAddresses(uri.Host);
                foreach (System.Net.IPAddress address in addressList)
                {
                    if (!System.Net.IPAddress.IsLoopback(address))
                    {
                        return address;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A helper function to get local ip address for connecting to license service address
        /// </summary>
        /// <returns>local ip address connecting to license service address</returns>
        internal IPAddress GetOwnIpAddress()
        {
            // Depends on GetLicenseServerIpAddress, so it yields null while the address cache is
            // empty or the server resolves only to loopback.
            IPAddress licenseServerAddress = GetLicenseServerIpAddress();
            if (licenseServerAddress != null)
            {
                ClassTrace.Trace("GetOwnIpAddress", "Local Address for connecting '{0}'", licenseServerAddress);
                // The helper picks the local address used to reach the server; a loopback result
                // is rejected below and the method then returns null.
                IPAddress localAddress = IpAddressHelper.GetLocalIpAddress(licenseServerAddress.ToString());
                if (!IPAddress.IsLoopback(localAddress))
                {
                    ClassTrace.Trace("GetOwnIpAddress", "Local Address for connecting '{0}' is '{1}'", licenseServerAddress, localAddress);
                    return localAddress;
                }
                ClassTrace.TraceWarning("GetOwnIpAddress", "Local Address for connecting '{0}' is '{1}'. But this is loopback address.", licenseServerAddress, localAddress);
            }
            ClassTrace.TraceWarning("GetOwnIpAddress", "No license serveraddress available");
            return null;
        }
        #endregion Cloud independant function
    }
}
