/*
 * Implements IResource over one ResourceComposer, created by the internal constructor from
 * version, platform and API type. Most methods log their entry and delegate a single call to the
 * composer; on any exception they log the message and rethrow it wrapped in a RestProxyException,
 * so callers handle one exception type. ChangePassword turns an InvalidCredentialException into
 * false. LogIn passes failures through unwrapped, and LogOut clears the composer's access ticket
 * and disposes its data HTTP client. LoadGlobalPhonebook and ResolveNumber only log errors, and
 * ResolveNumber builds on GetEmployees before falling back to the composer's global phonebook
 * search.
 */
using IpPbx.Web.Model;
using Version = System.Version;
using IpPbx.Web.Model.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Security.Authentication;
using System.Drawing;

namespace IpPbx.Web.Client
{
    // The Resource class serves as an abstraction layer over the REST API,
    // exposing the HTTP requests as ordinary methods of C# objects.
    // Clients interact with these rest resources directly.  
    public class Resource : IResource
    {
        /// <summary>
        /// Shared by all instances; the Info entry written at the top of each method carries an
        /// empty message.
        /// </summary>
        private static readonly NLog.Logger Trace = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The reference is readonly, yet LogOut changes the composer's AccessTicket and
        /// DataHttpClient in place, so every later call on this Resource, a new LogIn included,
        /// goes through the same composer instance.
        /// </summary>
        internal readonly ResourceComposer ResourceComposer;


        /// <summary>
        /// Internal, so only code in this assembly constructs a Resource; the three arguments go
        /// unchanged to the composer, and no request is made here.
        /// </summary>
        internal Resource(Version version, Platform platform, ApiType apiType)
        {
            Trace.Info(string.Empty);
            ResourceComposer = new ResourceComposer(version, platform, apiType);
        }

        /// <returns>This methods returns true if the password change has been successful, or false if the
        /// old password does not match the password currently on the server.</returns>
        /// <exception cref="RestProxyException">A problem with the connection or get response with failure.</exception>
        public bool ChangePassword(string username, SecureString oldPassword, SecureString newPassword)
        {
            Trace.Info(string.Empty);
            try
            {
                // The credential handler below must stay above the general catch, since C# rejects
                // a specific catch placed after catch (Exception). It logs the whole exception as
                // a warning and reports false, whereas any other failure is rethrown wrapped.
                return ResourceComposer.ChangePassword(username, oldPassword, newPassword);
            }
            catch (InvalidCredentialException ex)
            {
                Trace.Warn("ChangePassword failed. " + ex);
                return false;
            }
            catch (Exception ex)
            {
                Trace.Error("ChangePassword failed. " + ex);
                throw new RestProxyException("ChangePassword failed.", ex);
            }
        }

        /// <summary>
        /// Deletes all calls from all directions.
        /// </summary>
        public void DeleteAllCalls()
        {
            Trace.Info(string.Empty);
            try
            {
                // Uses the same Delete<Call> as DeleteCallById but with id 0, so DeleteCallById(0)
                // issues the same request; reading 0 as all calls is left to the composer and
                // server.
                ResourceComposer.Delete<Call>(0);
            }
            catch (Exception ex)
            {
                Trace.Error("DeleteAllCalls failed. " + ex.Message);
                throw new RestProxyException("DeleteAllCalls failed.", ex);
            }
        }

        /// <summary>
        /// Deletes a call log entry.
        /// </summary>
        /// <param name="callId">Call Identifier of the call log entry.</param>
        public void DeleteCallById(int callId)
        {
            Trace.Info(string.Empty);
            try
            {
                // The id is passed on unchecked, so zero or negative values go through as they
                // are.
                ResourceComposer.Delete<Call>(callId);
            }
            catch (Exception ex)
            {
                Trace.Error("DeleteCallById failed. " + ex.Message);
                throw new RestProxyException("DeleteCallById failed.", ex);
            }
        }

        /// <summary>
        /// Deletes a favorite entry.
        /// </summary>
        public void DeleteFavoriteById(int favoriteId)
        {
            Trace.Info(string.Empty);
            try
            {
                // Same Delete path as for calls; the Favorite type argument selects the resource.
                ResourceComposer.Delete<Favorite>(favoriteId);
            }
            catch (Exception ex)
            {
                Trace.Error("DeleteFavoriteById failed. " + ex.Message);
                throw new RestProxyException("DeleteFavoriteById failed.", ex);
            }
        }

        public Call GetCallById(int callId)
        {
            Trace.Info(string.Empty);
            try
            {
                // Single-id GetModel overload; the type argument picks the resource and callId
                // identifies the entry.
                return ResourceComposer.GetModel<Call>(callId);
            }
            catch (Exception ex)
            {
                Trace.Error("GetCallById failed. " + ex.Message);
                throw new RestProxyException("GetCallById failed.", ex);
            }
        }

        public CallConfiguration GetCallConfiguration()
        {
            Trace.Info(string.Empty);
            try
            {
                // Parameterless GetModel overload: the type argument alone selects the resource,
                // so no id or query is passed.
                return ResourceComposer.GetModel<CallConfiguration>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetCallConfiguration failed. " + ex.Message);
                throw new RestProxyException("GetCallConfiguration failed.", ex);
            }
        }

        public List<Call> GetCalls()
        {
            Trace.Info(string.Empty);
            try
            {
                // Without arguments the whole collection is requested; GetEmployees and
                // GetUserProfileEntriesByKeys use the overload that adds query arguments.
                return ResourceComposer.GetArrayOfModel<Call>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetCalls failed. " + ex.Message);
                throw new RestProxyException("GetCalls failed.", ex);
            }
        }

        public CtiConfiguration GetCtiConfiguration()
        {
            Trace.Info(string.Empty);
            try
            {
                return ResourceComposer.GetModel<CtiConfiguration>();
            }
            catch (Exception ex)
            {
                // Log and exception text spell CTI in capitals, unlike the method name, so log
                // searches must use that spelling.
                Trace.Error("GetCTIConfiguration failed. " + ex.Message);
                throw new RestProxyException("GetCTIConfiguration failed.", ex);
            }
        }

        public Employee GetEmployee(int siteId, int employeeId)
        {
            Trace.Info(string.Empty);
            try
            {
                // Argument order is site, then employee, matching this method's parameters.
                return ResourceComposer.GetModel<Employee>(siteId, employeeId);
            }
            catch (Exception ex)
            {
                Trace.Error("GetEmployee failed. " + ex.Message);
                throw new RestProxyException("GetEmployee failed.", ex);
            }
        }

        public List<Employee> GetEmployees(int paginationIndex = 0, int paginationCount = 50, string search = "")
        {
            Trace.Info(string.Empty);
            try
            {
                // All values are converted to strings. With the defaults this gives
                // paginationIndex "0", paginationCount "50" and search "", and the empty search is
                // still included rather than dropped. ResolveNumber's call for "200" gives "0",
                // "5" and "200".
                Dictionary<string, string> args = new Dictionary<string, string>
                {
                    { "paginationIndex", Convert.ToString(paginationIndex) },
                    { "paginationCount",  Convert.ToString(paginationCount) },
                    { "search", search }
                };

                return ResourceComposer.GetArrayOfModel<Employee>(args);
            }
            catch (Exception ex)
            {
                Trace.Error("GetEmployees failed. " + ex.Message);
                throw new RestProxyException("GetEmployees failed.", ex);
            }
        }

        /// <summary>
        /// Retrieves a favorite entry.
        /// </summary>
        /// <param name="favoriteId">Identifier of the favorite entry.</param>
        public Favorite GetFavoriteById(int favoriteId)
        {
            Trace.Info(string.Empty);
            try
            {
                // Pairs with DeleteFavoriteById and SetFavorite, all keyed by the same favorite
                // id.
                return ResourceComposer.GetModel<Favorite>(favoriteId);
            }
            catch (Exception ex)
            {
                Trace.Error("GetFavoriteById failed. " + ex.Message);
                throw new RestProxyException("GetFavoriteById failed.", ex);
            }
        }

        public List<Favorite> GetFavorites()
        {
            // Entry is logged at Error level, unlike the Info entries of the other methods, so
            // each call appears among error entries even when it succeeds.
            Trace.Error("");
            try
            {
                return ResourceComposer.GetArrayOfModel<Favorite>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetFavorites failed. " + ex.Message);
                throw new RestProxyException("GetFavorites failed.", ex);
            }
        }

        public FaxConfiguration GetFaxConfiguration()
        {
            Trace.Info(string.Empty);
            try
            {
                return ResourceComposer.GetModel<FaxConfiguration>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetFaxConfiguration failed. " + ex.Message);
                throw new RestProxyException("GetFaxConfiguration failed.", ex);
            }
        }

        public FeatureProfile GetFeatureProfile()
        {
            Trace.Info(string.Empty);
            try
            {
                return ResourceComposer.GetModel<FeatureProfile>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetFeatureProfile failed. " + ex.Message);
                throw new RestProxyException("GetFeatureProfile failed.", ex);
            }
        }

        public ForwardingConfiguration GetForwardingConfiguration()
        {
            Trace.Info(string.Empty);
            try
            {
                return ResourceComposer.GetModel<ForwardingConfiguration>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetForwardingConfiguration failed. " + ex.Message);
                throw new RestProxyException("GetForwardingConfiguration failed.", ex);
            }
        }



        /// <summary>
        /// Retrieves list of groups the user belongs to. Each group contains list of extensions.
        /// </summary>
        /// <returns>List of user's groups</returns>
        /// <exception cref="RestProxyException">A problem with the connection or get response with failure.</exception>
        public List<Group> GetGroups()
        {
            Trace.Info(string.Empty);
            try
            {
                // Returned as one whole list with no paging arguments, unlike GetEmployees.
                return ResourceComposer.GetArrayOfModel<Group>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetGroups failed. " + ex.Message);
                throw new RestProxyException("GetGroups failed.", ex);
            }
        }

        /// <summary>
        /// Retrieves image for IM icon.
        /// </summary>
        public Image GetImage()
        {
            Trace.Info(string.Empty);

            try
            {
                // Images go through a dedicated composer method rather than GetModel, and the
                // result is returned as a System.Drawing Image.
                return ResourceComposer.GetImage();
            }
            catch (Exception ex)
            {
                Trace.Error("GetImage failed. " + ex.Message);
                throw new RestProxyException("GetImage failed.", ex);
            }
        }

        public Location GetLocation()
        {
            Trace.Info(string.Empty);
            try
            {
                return ResourceComposer.GetModel<Location>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetLocation failed. " + ex.Message);
                throw new RestProxyException("GetLocation failed.", ex);
            }
        }

        public List<Number> GetNumbers()
        {
            Trace.Info(string.Empty);
            try
            {
                return ResourceComposer.GetArrayOfModel<Number>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetNumbers failed. " + ex.Message);
                throw new RestProxyException("GetNumbers failed.", ex);
            }
        }

        public PresenceConfiguration GetPresenceConfiguration()
        {
            Trace.Info(string.Empty);
            try
            {
                return ResourceComposer.GetModel<PresenceConfiguration>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetPresenceConfiguration failed. " + ex.Message);
                throw new RestProxyException("GetPresenceConfiguration failed.", ex);
            }
        }

        public RemoteInquiryConfiguration GetRemoteInquiryConfiguration()
        {
            Trace.Info(string.Empty);
            try
            {
                return ResourceComposer.GetModel<RemoteInquiryConfiguration>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetRemoteInquiryConfiguration failed. " + ex.Message);
                throw new RestProxyException("GetRemoteInquiryConfiguration failed.", ex);
            }
        }

        /// <summary>
        /// Retrieves JWT SIP Register token 
        /// </summary>
        /// <returns>New Sip Register token</returns>
        /// <exception cref="RestProxyException">A problem with the connection or get response with failure.</exception>
        public SipRegisterToken GetSipRegisterToken()
        {
            Trace.Info(string.Empty);
            try
            {
                // The token also comes from a dedicated composer method; nothing is cached in this
                // class, so each call returns whatever the composer fetches.
                return ResourceComposer.GetSipRegisterToken();
            }
            catch (Exception ex)
            {
                Trace.Error("GetSipRegisterToken failed. " + ex.Message);
                throw new RestProxyException("GetSipRegisterToken failed.", ex);
            }
        }

        public void PostPresencePublication(PresencePublication presencePublication)
        {
            Trace.Info(string.Empty);
            try
            {
                // Sends the publication through the composer's own method and returns nothing, so
                // success is signalled only by the absence of a RestProxyException.
                ResourceComposer.PostPresencePublication(presencePublication);
            }
            catch (Exception ex)
            {
                Trace.Error("PostPresencePublication failed. " + ex.Message);
                throw new RestProxyException("PostPresencePublication failed.", ex);
            }
        }


        public Tenant GetTenant()
        {
            Trace.Info(string.Empty);
            try
            {
                return ResourceComposer.GetModel<Tenant>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetTenant failed. " + ex.Message);
                throw new RestProxyException("GetTenant failed.", ex);
            }
        }

        public User GetUser()
        {
            Trace.Info(string.Empty);
            try
            {
                return ResourceComposer.GetModel<User>();
            }
            catch (Exception ex)
            {
                Trace.Error("GetUser failed. " + ex.Message);
                throw new RestProxyException("GetUser failed.", ex);
            }
        }

        public List<ProfileEntry> GetUserProfileEntriesByKeys(List<string> keyList)
        {
            Trace.Info(string.Empty);
            try
            {
                Dictionary<string, string> args = new Dictionary<string, string>();
                // Keys are joined with commas into one "keys" argument: for example, ["status",
                // "lang"] becomes "status,lang", and an empty list becomes an empty string. A null
                // list makes string.Join throw ArgumentNullException, which the catch wraps like
                // any other failure.
                string keyListParam = string.Join(",", keyList);
                args.Add("keys", keyListParam);
                return ResourceComposer.GetArrayOfModel<ProfileEntry>(args);
            }
            catch (Exception ex)
            {
                Trace.Error("GetUserProfileEntriesByKeys failed. " + ex.Message);
                throw new RestProxyException("GetUserProfileEntriesByKeys failed.", ex);
            }
        }

        public void LogIn(string ipPbxServerAddress, string username, SecureString password, bool isWindowsLogin)
        {
            Trace.Info(string.Empty);
            // No try/catch here, so any exception from the composer's LogIn reaches the caller in
            // its original type, not as RestProxyException, and nothing is logged on failure.
            ResourceComposer.LogIn(ipPbxServerAddress, username, password, isWindowsLogin);
        }


        public void LogOut()
        {
            Trace.Info(string.Empty);

            // clear session state and data
            ResourceComposer.AccessTicket = null;

            // The client is disposed before the reference is dropped, because after nulling
            // nothing could release it. There is no null check, so DataHttpClient must be set when
            // LogOut runs. If it is null, as after an earlier LogOut with nothing having set it
            // again, this line throws an uncaught NullReferenceException.
            ResourceComposer.DataHttpClient.Dispose();
            ResourceComposer.DataHttpClient = null;
        }

        /// <summary>
        /// Advise the server that a call was viewed.
        /// </summary>
        /// <param name="callId"></param>
        public void SetCallAsViewed(int callId)
        {
            Trace.Info(string.Empty);

            try
            {
                // The type argument is written out because null gives the compiler nothing to
                // infer T from. Null goes as the model, while the call id, the name "viewed" and
                // the value true are handed to PutModel.
                ResourceComposer.PutModel<Call>(null, callId, "viewed", true);
            }
            catch (Exception ex)
            {
                Trace.Error("SetCallAsViewed failed. " + ex.Message);
                throw new RestProxyException("SetCallAsViewed failed.", ex);
            }
        }

        /// <summary>
        /// Set call configuration.
        /// </summary>
        /// <param name="callConfiguration"></param>
        public void SetCallConfiguration(CallConfiguration callConfiguration)
        {
            Trace.Info(string.Empty);
            try
            {
                // T is inferred from the argument's static type, CallConfiguration, and no id is
                // passed, so the type alone selects the resource.
                ResourceComposer.PutModel(callConfiguration);
            }
            catch (Exception ex)
            { 
                Trace.Error("SetCallConfiguration failed. " + ex.Message);
                throw new RestProxyException("SetCallConfiguration failed.", ex);
            }
        }

        /// <summary>
        /// Set CTI in the call configuration.
        /// </summary>
        /// <param name="ctiConfiguration"></param>
        public void SetCtiConfiguration(CtiConfiguration ctiConfiguration)
        {
            Trace.Info(string.Empty);
            try
            {
                // Same no-id PutModel path as SetCallConfiguration; only the inferred type
                // CtiConfiguration differs.
                ResourceComposer.PutModel(ctiConfiguration);
            }
            catch (Exception ex)
            {
                Trace.Error("SetCtiConfiguration failed. " + ex.Message);
                throw new RestProxyException("SetCtiConfiguration failed.", ex);
            }
        }

        /// <summary>
        /// Add favorite entry or update an existing favorite entry.
        /// </summary>
        /// <param name="favorite"></param>
        public void SetFavorite(Favorite favorite)
        {
            Trace.Info(string.Empty);
            try
            {
                // The id is read from the favorite itself, so a null favorite throws
                // NullReferenceException here, which the catch wraps. Whether this adds or updates
                // is left to the composer and server.
                ResourceComposer.PutModel(favorite, favorite.FavoriteId);
            }
            catch (Exception ex)
            {
                Trace.Error("SetFavorite failed. " + ex.Message);
                throw new RestProxyException("SetFavorite failed.", ex);
            }
        }

        /// <summary>
        /// Add favorite entries or update existing favorite entries.
        /// </summary>
        /// <param name="favoriteList"></param>
        public void SetFavorites(List<Favorite> favoriteList)
        {
            Trace.Info(string.Empty);
            try
            {
                // The whole list goes to the composer in a single call with the type argument
                // written out; there is no per-item loop here.
                ResourceComposer.PutListOfModels<Favorite>(favoriteList);
            }
            catch (Exception ex)
            {
                Trace.Error("SetFavorites failed. " + ex.Message);
                throw new RestProxyException("SetFavorites failed.", ex);
            }
        }

        /// <summary>
        /// Set fax forwarding configuration.
        /// </summary>
        /// <param name="faxConfiguration"></param>
        public void SetFaxConfiguration(FaxConfiguration faxConfiguration)
        {
            Trace.Info(string.Empty);
            try
            {
                ResourceComposer.PutModel(faxConfiguration);
            }
            catch (Exception ex)
            {
                Trace.Error("SetFaxConfiguration failed. " + ex.Message);
                throw new RestProxyException("SetFaxConfiguration failed.", ex);
            }
        }

        /// <summary>
        /// Set call forwarding configuration.
        /// </summary>
        /// <param name="forwardingConfiguration"></param>
        public void SetForwardingConfiguration(ForwardingConfiguration forwardingConfiguration)
        {
            Trace.Info(string.Empty);
            try
            {
                ResourceComposer.PutModel(forwardingConfiguration);
            }
            catch (Exception ex)
            {
                Trace.Error("SetForwardingConfiguration failed. " + ex.Message);
                throw new RestProxyException("SetForwardingConfiguration failed.", ex);
            }
        }

        /// <summary>
        /// Sets image for IM icon.
        /// </summary>
        /// <param name="image"></param>
        public void SetImage(Image image)
        {
            Trace.Info(string.Empty);
            try
            {
                // Dedicated composer method, mirroring GetImage, instead of PutModel.
                ResourceComposer.SetImage(image);
            }
            catch (Exception ex)
            {
                Trace.Error("SetImage failed. " + ex.Message);
                throw new RestProxyException("SetImage failed.", ex);
            }
        }

        /// <summary>
        /// Set presence configuration.
        /// </summary>
        /// <param name="presenceConfiguration"></param>
        public void SetPresenceConfiguration(PresenceConfiguration presenceConfiguration)
        {
            Trace.Info(string.Empty);
            try
            {
                ResourceComposer.PutModel(presenceConfiguration);
            }
            catch (Exception ex)
            {
                Trace.Error("SetPresenceConfiguration failed. " + ex.Message);
                throw new RestProxyException("SetPresenceConfiguration failed.", ex);
            }
        }

        /// <summary>
        /// Set RI in the call configuration.
        /// </summary>
        /// <param name="remoteInquiryConfiguration"></param>
        public void SetRemoteInquiryConfiguration(RemoteInquiryConfiguration remoteInquiryConfiguration)
        {
            Trace.Info(string.Empty);
            try
            {
                ResourceComposer.PutModel(remoteInquiryConfiguration);
            }
            catch (Exception ex)
            {
                Trace.Error("SetRemoteInquiryConfiguration failed. " + ex.Message);
                throw new RestProxyException("SetRemoteInquiryConfiguration failed.", ex);
            }
        }

        /// <summary>
        /// Set RI credential in the call configuration.
        /// </summary>
        /// <param name="remoteInquiryCredentials"></param>
        public void SetRemoteInquiryCredentials(RemoteInquiryCredentials remoteInquiryCredentials)
        {
            Trace.Info(string.Empty);
            try
            {
                // Credentials use the same PutModel path as the configuration setters, selected by
                // their own type.
                ResourceComposer.PutModel(remoteInquiryCredentials);
            }
            catch (Exception ex)
            {
                Trace.Error("SetRemoteInquiryCredentials failed. " + ex.Message);
                throw new RestProxyException("SetRemoteInquiryCredentials failed.", ex);
            }
        }

        /// <summary>
        /// Set a user profile configuration property value.
        /// </summary>
        /// <param name="profileEntry"></param>
        public void SetUserProfileEntry(ProfileEntry profileEntry)
        {
            Trace.Info(string.Empty);
            try
            {
                // Writes one entry per call; entries are read back through
                // GetUserProfileEntriesByKeys.
                ResourceComposer.PutModel(profileEntry);
            }
            catch (Exception ex)
            {
                Trace.Error("SetUserProfileEntry failed. " + ex.Message);
                throw new RestProxyException("SetUserProfileEntry failed.", ex);
            }
        }


        public void LoadGlobalPhonebook()
        {
            Trace.Info(string.Empty);
            try
            {
                ResourceComposer.LoadGlobalPhonebook();
            }
            catch (Exception ex)
            {
                // Failures are logged with the exception object and not rethrown, so a caller gets
                // no signal that loading failed.
                Trace.Error(ex, "LoadGlobalPhonebook failed");
            }
        }

        public Employee ResolveNumber(string number)
        {
            Trace.Info(string.Empty);
            try
            {
                // First, try to resolve with PBX API as it has more data (with company name, title, etc.)
                List<Employee> list = GetEmployees(paginationCount: 5, search: number);
                // A null or empty result falls through to the phonebook: for example, three
                // matches return the first, and zero matches go on to SearchGlobalPhonebook.
                if (list != null && list.Count > 0)
                {
                    return list.First();
                }

                // If not found, try with Global Phonebook instance
                Employee employee = ResourceComposer.SearchGlobalPhonebook(number);
                // A null from the phonebook search falls out of the try block to the final return.
                if (employee != null)
                {
                    return employee;
                }
            }
            catch (Exception ex)
            {
                // Errors from either lookup, including the RestProxyException raised by
                // GetEmployees, end here and are only logged.
                Trace.Error(ex, "ResolveNumber failed");
            }

            // Reached both when no source matched and after an error, so a null result cannot tell
            // the caller which happened.
            return null;
        }
    }
}
