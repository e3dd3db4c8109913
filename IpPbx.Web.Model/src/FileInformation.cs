// The per-user REST API model (IpPbx.Web.Model), written from its callers (RenviLix's REST services).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// A file of the user's file store (files/): its name, category and scope, and whether its content
    /// is stored compressed (OriginalFileSize is then the size before compression).
    /// </summary>
    public class FileInformation
    {
        public System.Guid FileInformationId { get; set; }

        public string Name { get; set; }

        public FileCategory Category { get; set; }

        public Scope Scope { get; set; }

        public bool Compressed { get; set; }

        public int OriginalFileSize { get; set; }
    }
}
