using System.ComponentModel.DataAnnotations;

namespace IpPbx.Web.Controller.Entities
{
    /// <summary>
    ///  Database entity of the <see cref="IpPbx.Web.Model.ExternalNumber"/> model
    /// </summary>
    public class UserIntrusionNumberEntity
    {
        #region Zugriffsmethoden

        /// <summary>
        ///  Database ID
        /// </summary>
        public int UserIntrusionNumberId { get; set; }

        /// <summary>
        ///  User for which this external number shall be stored
        /// </summary>
        public int UserId { get; set; }

        /// <summary>
        ///  External number, usually with a prefix code.
        /// </summary>
        [Required]
        public string Number { get; set; }

        #endregion
    }
}
