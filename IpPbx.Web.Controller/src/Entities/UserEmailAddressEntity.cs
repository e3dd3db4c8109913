using System.ComponentModel.DataAnnotations;

namespace IpPbx.Web.Controller.Entities
{
    /// <summary>
    /// Database entity of the <see cref="IpPbx.Web.Model.UserEmailAddress"/> model
    /// </summary>
    public class UserEmailAddressEntity
    {
        #region Zugriffsmethoden
        /// <summary>
        /// Database record identifier
        /// </summary>
        public int EntryID { get; set; }

        /// <summary>
        /// User identifier
        /// </summary>
        public int UserID { get; set; }

        /// <summary>
        /// The actual email address
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// The email address type (Private/Business/Other)
        /// </summary>
        public UserEmailAddressType Type { get; set; }

        #endregion
    }
}
