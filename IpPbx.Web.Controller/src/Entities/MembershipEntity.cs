using System.ComponentModel.DataAnnotations;

namespace IpPbx.Web.Controller.Entities
{
    /// <summary>
    /// rerpresentation of a group and a users
    /// </summary>
    public class MembershipEntity
    {
    #region Zugriffsmethoden

        /// <summary>
        /// id of a user
        /// </summary>
        [Editable(false)]
        public int UserId { get; set; }

        /// <summary>
        /// id of a group
        /// </summary>
        [Editable(false)]
        public int GroupId { get; set; }

        /// <summary>
        /// the group
        /// </summary>
        [Editable(false)]
        public virtual IpPbx.Web.Model.Group Group { get; set; }
    #endregion
    }
}
