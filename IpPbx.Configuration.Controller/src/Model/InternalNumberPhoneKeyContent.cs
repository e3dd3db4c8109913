/*
 * Links a user's phone key to an internal number of at most 30 characters; Required with
 * AllowEmptyStrings lets the number be empty text but not null.
 */
using System.ComponentModel.DataAnnotations;

#pragma warning disable CA1819 // Eigenschaften dürfen keine Arrays zurückgeben

namespace IpPbx.Configuration.Controller.Model
{
    public class InternalNumberPhoneKeyContent
    {
        [Required]
        [Display(Name = "User ID")]
        public int UserId { get; set; }

        [Required]
        public int PhoneKeyId { get; set; }

        [Required(AllowEmptyStrings = true)]
        [MaxLength(30)]
        [StringLength(30)]
        [Display(Name = "Internal number")]
        public string InternalNumber { get; set; }
    }
}
