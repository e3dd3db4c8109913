/*
 * Declares the WCF REST contract for per-user resources. Every UriTemplate begins with the
 * {userId} segment, so each route is relative to one user below the base address that hosts the
 * service. WebGet marks read operations, and WebInvoke marks PUT, POST and DELETE operations. In
 * those, the single parameter not named in the template is deserialized from the request body.
 * Template variables bind to parameters by name, not by position, which is why several signatures
 * can list userId last. Replies are JSON except for the avatar image, which travels as a raw
 * Stream.
 */
namespace RenviLix.RestServices.Interfaces
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.ServiceModel;
    using System.ServiceModel.Web;

    using IpPbx.Cloud.RegistrationApi.Model.Model.Federation;
    using IpPbx.Web.Model;

    /// <summary>
    /// WCF exposes only members marked [OperationContract]; the WebGet or WebInvoke attribute then
    /// supplies each member's HTTP method and route.
    /// </summary>
    [ServiceContract]
    public interface IUserService
    {
        /// <summary>
        /// Bound to the bare {userId} path, so it returns the whole User, while each sub-path below
        /// returns a single part of the user's configuration.
        /// </summary>
        [OperationContract]
        [Description("Returns all information of a user")]
        [WebGet(UriTemplate = "{userId}", ResponseFormat = WebMessageFormat.Json)]
        User GetUser(string userId);

        [OperationContract]
        [Description("Returns CallConfiguration of a user")]
        [WebGet(UriTemplate = "{userId}/callconfiguration", ResponseFormat = WebMessageFormat.Json)]
        CallConfiguration GetCallConfiguration(string userId);

        /// <summary>
        /// Returns a CallConfiguration instead of the bool that most other PUT operations in this
        /// contract return.
        /// </summary>
        [OperationContract]
        [Description("Puts CallConfiguration of a user.")]
        [WebInvoke(UriTemplate = "{userId}/callconfiguration", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        CallConfiguration PutCallConfiguration(string userId, CallConfiguration callConfiguration);
        
        [OperationContract]
        [Description("Returns ForwardingConfiguration of a user")]
        [WebGet(UriTemplate = "{userId}/forwardingconfiguration", ResponseFormat = WebMessageFormat.Json)]
        ForwardingConfiguration GetForwardingConfiguration(string userId);

        [OperationContract]
        [Description("Puts ForwardingConfiguration of a user")]
        [WebInvoke(UriTemplate = "{userId}/forwardingconfiguration", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        bool PutForwardingConfiguration(string userId, ForwardingConfiguration forwardingconfiguration);

        [OperationContract]
        [Description("Returns CTIConfiguration of a user")]
        [WebGet(UriTemplate = "{userId}/cticonfiguration", ResponseFormat = WebMessageFormat.Json)]
        CtiConfiguration GetCtiConfiguration(string userId);

        [OperationContract]
        [Description("Puts CTIConfiguration of a user")]
        [WebInvoke(UriTemplate = "{userId}/cticonfiguration", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        bool PutCtiConfiguration(string userId, CtiConfiguration ctiConfiguration);

        [OperationContract]
        [Description("Returns ChatConfiguration of a user")]
        [WebGet(UriTemplate = "{userId}/chatconfiguration", ResponseFormat = WebMessageFormat.Json)]
        ChatConfiguration GetChatConfiguration(string userId);

        [OperationContract]
        [Description("Puts ChatConfiguration of a user")]
        [WebInvoke(UriTemplate = "{userId}/chatconfiguration", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        bool PutChatConfiguration(string userId, ChatConfiguration chatConfiguration);

        /// <summary>
        /// Shares the {userId}/chatconfiguration template with the GET and PUT operations above;
        /// WCF chooses among them by HTTP method, so this DELETE takes no body.
        /// </summary>
        [OperationContract]
        [Description("Deletes the chat configuration of a user")]
        [WebInvoke(UriTemplate = "{userId}/chatconfiguration", Method = "DELETE", ResponseFormat = WebMessageFormat.Json)]
        bool DeleteChatConfiguration(string userId);

        [OperationContract]
        [Description("Returns PresenceConfiguration of a user")]
        [WebGet(UriTemplate = "{userId}/presenceconfiguration", ResponseFormat = WebMessageFormat.Json)]
        PresenceConfiguration GetPresenceConfiguration(string userId);

        [OperationContract]
        [Description("Puts PresenceConfiguration of a user. The PresenceManager uses this configuration together with the other presence publication (from server, clients) to dertmine the user status.")]
        [WebInvoke(UriTemplate = "{userId}/presenceconfiguration", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        bool PutPresenceConfiguration(string userId, PresenceConfiguration presenceConfiguration);

        /// <summary>
        /// Being void, this operation sends no JSON reply, so callers get no per-publication result
        /// back.
        /// </summary>
        [OperationContract]
        [Description("Posts a presence publication for an user device. A presence publication contains information about the current user situation at the device. Presence publications will also be provided by the IpPbx Server, VelvodexIt! etc. The PresenceManager assembles the user status over all existing publications and additional presence configuration. Publication:'DeviceUuid' is string (e.g Guid) identifiying the publicating device. This can be a installation id or the sip session id if a sip registration exits. 'Type' of the publication can be 'LoggedIn'(1) 'Speaking (2)'. During the 'LoggedIn' publication a virtual device will be created. This device is visible in administration. 'PeriodInSeconds' is the time span the publication is valid. After the time span elapsed the publicaton will be revoked. By setting the timespan to 0 a publication can be revoked directly. For LoggedIn publications it is recommended to use a large period (e.g. 4 days). Renew the publication each time after application becomes active. For Speaking publications it is recommended to use a short period (e.g. 5 minutes). Per device there can be only one publication of a type. It is possible to set the speaking info for an existing (registered) device only. This can be a device sip registration (sip session id) or a device created by a 'LoggedIn' publication. ")]
        [WebInvoke(UriTemplate = "{userId}/presencepublication", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        void PostPresencePublication(string userId, PresencePublication publication);

        /// <summary>
        /// A Stream parameter makes WCF pass the raw request body through instead of parsing JSON,
        /// so the image bytes arrive untouched. userId still binds from the path even though it is
        /// the second parameter, and the returned Guid is serialized as JSON.
        /// </summary>
        [OperationContract]
        [Description("Puts the avatar bitmap of a user.")]
        [WebInvoke(UriTemplate = "{userId}/image", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        Guid PutAvatarBitmap(Stream fileData, string userId);

        /// <summary>
        /// Declared through WebInvoke with Method GET, which routes the same as WebGet. A returned
        /// Stream is written out raw, so the Json response format does not wrap the image bytes.
        /// </summary>
        [OperationContract]
        [Description("Returns the avatar bitmap of a user.")]
        [WebInvoke(UriTemplate = "{userId}/image", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
        Stream GetAvatarBitmap(string userId);

        [OperationContract]
        [Description("Returns RemoteInquiryConfiguration of a user")]
        [WebGet(UriTemplate = "{userId}/remoteinquiryconfiguration", ResponseFormat = WebMessageFormat.Json)]
        RemoteInquiryConfiguration GetRemoteInquiryConfiguration(string userId);

        [OperationContract]
        [Description("Puts RemoteInquiryConfiguration of a user")]
        [WebInvoke(UriTemplate = "{userId}/remoteinquiryconfiguration", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        bool PutRemoteInquiryConfiguration(string userId, RemoteInquiryConfiguration remoteInquiryConfiguration);

        /// <summary>
        /// Credentials have their own route, separate from remoteinquiryconfiguration, and this
        /// contract has no GET operation for them.
        /// </summary>
        [OperationContract]
        [Description("Puts RemoteInquiryCredentials of a user")]
        [WebInvoke(UriTemplate = "{userId}/remoteinquirycredentials", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        bool PutRemoteInquiryCredentials(string userId, RemoteInquiryCredentials remoteInquiryCredentials);

        [OperationContract]
        [Description("Returns Tenant of a user")]
        [WebGet(UriTemplate = "{userId}/tenant", ResponseFormat = WebMessageFormat.Json)]
        Tenant GetTenant(string userId);

        /// <summary>
        /// GetGroups and GetNumbers return collections, which are serialized as JSON arrays.
        /// </summary>
        [OperationContract]
        [Description("Returns Groups of a user")]
        [WebGet(UriTemplate = "{userId}/groups", ResponseFormat = WebMessageFormat.Json)]
        ICollection<Group> GetGroups(string userId);

        [OperationContract]
        [Description("Returns Location of a user")]
        [WebGet(UriTemplate = "{userId}/location", ResponseFormat = WebMessageFormat.Json)]
        Location GetLocation(string userId);

        [OperationContract]
        [Description("Returns configured numbers of a user")]
        [WebGet(UriTemplate = "{userId}/numbers", ResponseFormat = WebMessageFormat.Json)]
        ICollection<Number> GetNumbers(string userId);

        [OperationContract]
        [Description("Returns FeatureProfile of a user")]
        [WebGet(UriTemplate = "{userId}/featureprofile", ResponseFormat = WebMessageFormat.Json)]
        FeatureProfile GetFeatureProfile(string userId);

        [OperationContract]
        [Description("Returns FaxConfiguration of a user")]
        [WebGet(UriTemplate = "{userId}/faxconfiguration", ResponseFormat = WebMessageFormat.Json)]
        FaxConfiguration GetFaxConfiguration(string userId);

        /// <summary>
        /// faxConfiguration becomes the body because it is the only parameter not named in the
        /// template; userId comes from the path even though it is listed second.
        /// </summary>
        [OperationContract]        
        [Description("Puts FaxConfiguration of a User.")]
        [WebInvoke(UriTemplate = "{userId}/faxconfiguration", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        bool PutFaxConfiguration(FaxConfiguration faxConfiguration, string userId);

        /// <summary>
        /// keys reaches the method as one string from the query; the contract itself does not split
        /// it into separate keys.
        /// </summary>
        [OperationContract]
        [Description("Returns key-value pairs of the User Profile.")]
        [WebGet(UriTemplate = "{userId}/userprofile?keys={keys}", ResponseFormat = WebMessageFormat.Json)]
        ICollection<ProfileEntry> GetUserProfile(string userId, string keys);

        /// <summary>
        /// Accepts a single ProfileEntry per request, while GetUserProfile above returns a
        /// collection of entries.
        /// </summary>
        [OperationContract]
        [Description("Puts key-value pairs of the User Profile.")]
        [WebInvoke(UriTemplate = "{userId}/userprofile", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        bool PutUserProfile(ProfileEntry userProfileElement, string userId);

        /// <summary>
        /// The = "" default only affects direct C# callers of the interface; over HTTP the value
        /// comes from the index query parameter.
        /// </summary>
        [OperationContract]
        [Description("Returns favorites of a user")]
        [WebGet(UriTemplate = "{userId}/favorites?index={index}", ResponseFormat = WebMessageFormat.Json)]
        ICollection<Favorite> GetFavorites(string userId, string index = "");

        [OperationContract]
        [Description("Returns a favorite of a user")]
        [WebGet(UriTemplate = "{userId}/favorites/{favoriteId}", ResponseFormat = WebMessageFormat.Json)]
        Favorite GetFavorite(string userId, string favoriteId);

        /// <summary>
        /// PutFavorites sends the whole collection to {userId}/favorites, while GetFavorite,
        /// DeleteFavorite and PutFavorite address one entry through the extra {favoriteId} segment.
        /// </summary>
        [OperationContract]
        [Description("Puts favorites of a user.")]
        [WebInvoke(UriTemplate = "{userId}/favorites", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        bool PutFavorites(string userId, ICollection<Favorite> favorites);

        [OperationContract]
        [Description("Deletes a favorite of a user")]
        [WebInvoke(UriTemplate = "{userId}/favorites/{favoriteId}", Method = "DELETE", ResponseFormat = WebMessageFormat.Json)]
        bool DeleteFavorite(string userId, string favoriteId);

        /// <summary>
        /// The entry's id comes from the path, and the Favorite object itself comes from the
        /// request body.
        /// </summary>
        [OperationContract]
        [Description("Puts a favorite of a user")]
        [WebInvoke(UriTemplate = "{userId}/favorites/{favoriteId}", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        bool PutFavorite(string userId, string favoriteId, Favorite favorite);

        /// <summary>
        /// Posts a NumberInfo in the body and gets a NumberInfo back, so the input and the
        /// canonical result share one shape.
        /// </summary>
        [OperationContract]
        [Description("Checks number and tries to make it canonical. If the number is a configured internal number, the internal number will be returned. If the number contains a long distance or international prefix the number has to start with a valid public access prefix from the location.The location is either the given one or if not defined the location of the current user.")]
        [WebInvoke(UriTemplate = "{userId}/canonical", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        NumberInfo PostMakeNumberCanonical(string userId, NumberInfo numberInfoContent);

        [OperationContract]
        [Description ("Returns all calls of a user.")]
        [WebGet(UriTemplate = "{userId}/calls", ResponseFormat = WebMessageFormat.Json)]
        ICollection<Call> GetCalls(string userId);

        [OperationContract]
        [Description("Returns a single call.")]
        [WebGet(UriTemplate = "{userId}/calls/{callId}", ResponseFormat = WebMessageFormat.Json)]
        Call GetCall(string userId, string callId);

        /// <summary>
        /// This DELETE on the collection route and DeleteCall on the {callId} route do not collide,
        /// because the single-call template has one more segment.
        /// </summary>
        [OperationContract]
        [Description("Deletes all calls of a user.")]
        [WebInvoke(UriTemplate = "{userId}/calls", Method = "DELETE", ResponseFormat = WebMessageFormat.Json)]
        void DeleteCalls(string userId);

        [OperationContract]
        [Description("Deletes a single call of a user.")]
        [WebInvoke(UriTemplate = "{userId}/calls/{callId}", Method = "DELETE", ResponseFormat = WebMessageFormat.Json)]
        void DeleteCall(string userId, string callId);

        /// <summary>
        /// viewed is the only parameter not bound from the template, so the request body is a bare
        /// JSON true or false.
        /// </summary>
        [OperationContract]
        [Description("Sets viewed state for a single call.")]
        [WebInvoke(UriTemplate = "{userId}/calls/{callId}/viewed", Method = "PUT", ResponseFormat = WebMessageFormat.Json)]
        bool SetCallViewed(bool viewed, string userId, string callId);

        /// <summary>
        /// Despite the Get prefix, this is mapped to POST. Its only parameter comes from the path,
        /// so clients send an empty body.
        /// </summary>
        [OperationContract]
        [Description("Post nothing to get the a token that can be used for sip regristration")]
        [WebInvoke(UriTemplate = "{userId}/sipregistertoken", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        SipRegisterToken GetSipRegisterToken(string userId);

        /// <summary>
        /// Returns the same SipRegisterToken type as GetSipRegisterToken, but from the
        /// uacstaauthtoken route.
        /// </summary>
        [OperationContract]
        [Description("Post nothing to get the a token that can be used for sip regristration")]
        [WebInvoke(UriTemplate = "{userId}/uacstaauthtoken", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        SipRegisterToken GetCstaRegisterToken(string userId);

        [OperationContract]
        [Description("Posts a destination number for the fast dial MEM feature. Numbers will expire after one minute.")]
        [WebInvoke(UriTemplate = "{userId}/fastdialdestination", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        bool PostFastdialDestination(String userId, FastDialDestination destination);

        /// <summary>
        /// Assign and retain share the {userId}/addonfeatures/{featureId} template: POST selects
        /// this operation and DELETE selects the next one. Both take featureId from the path and
        /// read no body.
        /// </summary>
        [OperationContract]
        [Description("Assigns user add on feature. Needs admin access. For testing purposes only.")]
        [WebInvoke(UriTemplate = "{userId}/addonfeatures/{featureId}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
        bool AssignAddOnFeaturesForUser(string userId, string featureId);

        [OperationContract]
        [Description("Retains user add on feature. Needs admin access. For testing purposes only.")]
        [WebInvoke(UriTemplate = "{userId}/addonfeatures/{featureId}", Method = "DELETE", ResponseFormat = WebMessageFormat.Json)]
        bool RetainAddOnFeaturesForUser(string userId, string featureId);

        /// <summary>
        /// Declared through WebInvoke with Method GET, like GetAvatarBitmap. FederationConfig comes
        /// from the federation model namespace imported above.
        /// </summary>
        [OperationContract]
        [Description("Gets the federation config")]
        [WebInvoke(UriTemplate = "{userId}/federationconfig", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
        FederationConfig GetFederationConfig(string userId);
    }
}
