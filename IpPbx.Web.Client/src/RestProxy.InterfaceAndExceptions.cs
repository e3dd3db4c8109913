using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Net.WebSockets;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Security;
using System.Net.NetworkInformation;
using IpPbx.Web.Model;
using NLog;
using Newtonsoft.Json;
using IpPbx.Web.Model.Events;
using WebSocketSharp;
using System.Web.Script.Serialization;
using Microsoft.IdentityModel.Tokens;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;

namespace IpPbx.Web.Client
{
    // The RestProxy is the the main interface clients will use to communicate
    // with the REST API.  It is responsible for setting up the TLS channel,
    // configuring authentication, and saving the session cookies.
    //
    // The proxy need only be constructed once by the client and can be used
    // for the entire session.  When starting a new session, a different user
    // name can be passed to the contructor to overwrite any leftover cookies
    // from the previously logged-out session.

    /// <summary>
    /// Interface to the REST service.
    /// The RestProxy is the the main interface clients will use to communicate
    /// with the REST API. It is responsible for setting up the TLS channel,
    /// configuring authentication, and saving the session cookies.
    /// 
    /// The proxy need only be constructed once by the client and can be used
    /// for the entire session. When starting a new session, a different user
    /// name can be passed to the contructor to overwrite any leftover cookies
    /// from the previously logged-out session.
    /// </summary>
    public interface IRestProxy
    {
        IResource Resource { get; }
        Notification Notification { get; }
        /// <summary>
        /// The thumbprint defaults to empty, and login defaults to Windows authentication.
        /// </summary>
        bool LogIn(string ipPbxServerAddress, string username, SecureString password, string newThumbprint = "", bool isWindowsLogin = true);
        void LogOut();
    }

    /// <summary>
    /// Exception thrown by the rest proxy when accessing rest service.
    /// </summary>
    public class RestProxyException : Exception
    {
        /// <summary>
        /// Base constructor.
        /// </summary>
        public RestProxyException(string message) : base(message)
        {
        }

        /// <summary>
        /// Advanced constructor.
        /// </summary>
        public RestProxyException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    /// <summary>
    /// Exception thrown by the rest proxy if a problem with the SSL certificate has been encountered.
    /// </summary>
    public class RestProxyCertificateValidationException : Exception
    {
        /// <summary>
        /// The server certificate.
        /// </summary>
        public X509Certificate2 Certificate { get; private set; }

        /// <summary>
        /// Carries the server certificate so that the caller can inspect it, and perhaps accept it
        /// by its thumbprint on the next LogIn.
        /// </summary>
        public RestProxyCertificateValidationException(string message, X509Certificate2 certificate) : base(message)
        {
            Certificate = certificate;
        }
    }
}
