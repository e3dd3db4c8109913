// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System.Net;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// The body of a failed REST call (WebFaultException&lt;WebApiFault&gt;).
    /// </summary>
    public class WebApiFault
    {
        public HttpStatusCode HttpStatusCode { get; set; }

        public string HttpStatusReasonPhrase { get; set; }

        /// <summary>
        /// The exception type name.
        /// </summary>
        public string ErrorInfo { get; set; }

        /// <summary>
        /// The exception message.
        /// </summary>
        public string ErrorDetails { get; set; }

        public string SecurityErrorCode { get; set; }
    }
}
