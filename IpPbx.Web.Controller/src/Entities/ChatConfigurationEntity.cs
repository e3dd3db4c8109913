/*
 * Maps one user, by UserId, to a ChatUserId string, with its own EntryId.
 */
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Web.Controller.Entities
{
    public class ChatConfigurationEntity
    {
        [Editable(false)]
        public int EntryId { get; set; }
        [Editable(false)]
        public int UserId { get; set; }
        public string ChatUserId { get; set; }
    }
}
