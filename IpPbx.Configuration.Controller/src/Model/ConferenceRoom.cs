/*
 * A conference room identified by a Guid and owned by a user id, with a Number validated to at
 * most 30 characters.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{
    public class ConferenceRoom
    {
        [Required]
        [Display(Name = "Id")]
        public Guid Id { get; set; }

        [Required]
        [Display(Name = "User ID")]
        public int UserId { get; set; }

        [MaxLength(30)]
        [StringLength(30)]
        [Display(Name = "Number")]
        public string Number { get; set; }
    }
}
