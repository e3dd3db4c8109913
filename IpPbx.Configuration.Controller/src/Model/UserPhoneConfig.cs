/*
 * Carries a user's phone settings with validation limits: the name, the PIN capped at 16
 * characters, a count of failed PIN attempts, auto-login options and the lock flag.
 */
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{
    public class UserPhoneConfig
    {
        [Required]
        [Display(Name="User ID")]
        public int UserId { get; set; }

        /// <summary>
        /// AllowEmptyStrings lets an empty Name pass; only null is rejected, and the name is capped
        /// at 80 characters.
        /// </summary>
        [Required(AllowEmptyStrings = true)]
        [MaxLength(80)]
        [StringLength(80)]
        [Display(Name = "Name")]
        public string Name { get; set; }

        /// <summary>
        /// Limited to 16 characters; the same value lives in User.ObleRoPin.
        /// </summary>
        [MaxLength(16)]
        [StringLength(16)]
        [Display(Name = "Lan phone pin")]
        public string ObleRoPin { get; set; }

        /// <summary>
        /// Nullable, so the failed-PIN count can be absent rather than 0.
        /// </summary>
        [Display(Name = "Num failed pina uth")]
        public int? NumFailedPinAuth { get; set; }

        /// <summary>
        /// Required on a bool never fails; an unset value reads as false, and the same holds for
        /// Locked.
        /// </summary>
        [Required]
        [Display(Name = "Auto login")]
        public bool AutoLogin { get; set; }

        [Display(Name = "Auto login endpoint")]
        public byte? AutoLoginEndpoint { get; set; }

        /// <summary>
        /// The auto-login phone holds at most 20 characters and may be null.
        /// </summary>
        [MaxLength(20)]
        [StringLength(20)]
        [Display(Name = "Auto login phone")]
        public string AutoLoginPhone { get; set; }

        [Required]
        [Display(Name = "Locked")]
        public bool Locked { get; set; }
    }
}
