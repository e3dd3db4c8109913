/*
 * Pairs a user ID with a group ID; both are marked not editable.
 */
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Web.Controller.Entities
{
    public class GroupEntity
    {
    #region Zugriffsmethoden

        [Editable(false)]
        public int UserId { get; set; }

        [Editable(false)]
        public int GroupId { get; set; }
    #endregion
    }
}
