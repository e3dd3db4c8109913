/*
 * Pairs an entry id with the configured MessagingSystem value.
 */
using IpPbx.Web.Model;

namespace IpPbx.Web.Controller.Entities
{
    public class GlobalConfigEntity
    {
        public int EntryId { get; set; }
        public MessagingSystem MessagingSystem { get; set; }
    }
}
