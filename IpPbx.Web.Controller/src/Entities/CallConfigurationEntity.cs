/*
 * Carries one user's call settings; the nullable short fields can be left unset, and the
 * intrusion-number collection starts empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Web.Controller.Entities
{
    public class CallConfigurationEntity
    {
        public CallConfigurationEntity()
        {
            UserIntrusionNumbers = new List<UserIntrusionNumberEntity>();
        }
        public int UserId { get; set; }
        public short? IsOwnNumberSuppressed { get; set; }
        public short? IsSecondCallEnabled { get; set; }
        public short? IsRedialImmediatelyEnabled { get; set; }

        [Editable(false)]
        [Required]
        public short DefaultMediaEncryptionType { get; set; }

        /// <summary>
        /// Virtual so Entity Framework can lazy-load it through a proxy.
        /// </summary>
        [Editable(false)]
        public virtual ICollection<UserIntrusionNumberEntity> UserIntrusionNumbers { get; set; }
    }
}
