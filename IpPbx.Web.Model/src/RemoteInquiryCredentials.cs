// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// The mailbox account remote inquiry reads. The password travels in plain text and is stored
    /// encrypted.
    /// </summary>
    public class RemoteInquiryCredentials
    {
        public string UserName { get; set; }

        public string Password { get; set; }

        public string Folder { get; set; }

        public string ServerName { get; set; }

        public bool? UseSsl { get; set; }

        public bool? UseFromAddress { get; set; }
    }
}
