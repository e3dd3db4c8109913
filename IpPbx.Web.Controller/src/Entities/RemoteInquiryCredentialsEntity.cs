/*
 * Holds per-user login, folder and server settings; Password is a byte array, and both nullable
 * flags can stay unset.
 */
namespace IpPbx.Web.Controller.Entities
{
    public class RemoteInquiryCredentialsEntity
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public byte[] Password { get; set; }
        public string Folder { get; set; }
        public string ServerName { get; set; }
        public bool? UseSsl { get; set; }
        public bool? UseFromAddress { get; set; }
    }
}
