/*
 * Declares the client-side operations on the PBX REST service: reading and writing per-user
 * configuration, the call log, favorites, employees, groups, numbers, profile entries and the
 * presence image, plus login, logout, SIP token retrieval and number lookup. Resource implements
 * it by forwarding each method to a ResourceComposer. ApiType, declared alongside, is one of the
 * values Resource's constructor hands to that composer.
 */
using IpPbx.Web.Model;
using IpPbx.Web.Model.Events;
using System.Collections.Generic;
using System.Security;
using System.Security.Authentication;
using System.Drawing;

namespace IpPbx.Web.Client
{
    /// <summary>
    /// Explicit values start at 1, so default(ApiType), which is 0, matches neither member.
    /// </summary>
    public enum ApiType
    {
        Client = 1,
        Api = 2
    }

    // The Resource class serves as an abstraction layer over the REST API,
    // exposing the HTTP requests as ordinary methods of C# objects.
    // Clients interact with these rest resources directly.  
    public interface IResource
    {
        /// <summary>
        /// Resource returns false only for an InvalidCredentialException and wraps every other
        /// failure in RestProxyException.
        /// </summary>
        bool ChangePassword(string username, SecureString oldPassword, SecureString newPassword);

        void DeleteAllCalls();

        void DeleteCallById(int callId);

        void DeleteFavoriteById(int favoriteId);

        Call GetCallById(int callId);

        CallConfiguration GetCallConfiguration();

        List<Call> GetCalls();

        CtiConfiguration GetCtiConfiguration();

        Employee GetEmployee(int siteId, int employeeId);

        /// <summary>
        /// Resource sends all three as string query arguments, so an empty search is still sent;
        /// ResolveNumber calls this with a count of 5.
        /// </summary>
        List<Employee> GetEmployees(int paginationIndex = 0, int paginationCount = 50, string search = "");

        Favorite GetFavoriteById(int favoriteId);

        List<Favorite> GetFavorites();

        FaxConfiguration GetFaxConfiguration();

        FeatureProfile GetFeatureProfile();

        ForwardingConfiguration GetForwardingConfiguration();

        List<Group> GetGroups();

        Image GetImage();

        Location GetLocation();

        List<Number> GetNumbers();

        PresenceConfiguration GetPresenceConfiguration();

        RemoteInquiryConfiguration GetRemoteInquiryConfiguration();

        SipRegisterToken GetSipRegisterToken();

        void PostPresencePublication(PresencePublication presencePublication);

        Tenant GetTenant();

        User GetUser();

        List<ProfileEntry> GetUserProfileEntriesByKeys(List<string> keyList);

        /// <summary>
        /// Unlike most members, Resource's version does not wrap failures, so exceptions arrive in
        /// their original type.
        /// </summary>
        void LogIn(string ipPbxServerAddress, string username, SecureString password, bool isWindowsLogin);

        void LogOut();

        void SetCallAsViewed(int callId);

        void SetCallConfiguration(CallConfiguration callConfiguration);

        void SetCtiConfiguration(CtiConfiguration ctiConfiguration);

        void SetFavorite(Favorite favorite);

        void SetFavorites(List<Favorite> favoriteList);

        void SetFaxConfiguration(FaxConfiguration faxConfiguration);

        void SetForwardingConfiguration(ForwardingConfiguration forwardingConfiguration);

        void SetImage(Image image);

        void SetPresenceConfiguration(PresenceConfiguration presenceConfiguration);

        void SetRemoteInquiryConfiguration(RemoteInquiryConfiguration remoteInquiryConfiguration);

        void SetRemoteInquiryCredentials(RemoteInquiryCredentials remoteInquiryCredentials);

        void SetUserProfileEntry(ProfileEntry profileEntry);

        void LoadGlobalPhonebook();

        /// <summary>
        /// Resource returns null both when nothing matches and when a lookup throws.
        /// </summary>
        Employee ResolveNumber(string number);
    }
}
