/*
 * Describes one channel of a fax server, with DataAnnotations attributes that set validation rules
 * and display labels for each property. The ServerId key and the FaxServerConfig navigation
 * property tie the channel to its server settings, which list their channels in FaxChannels.
 */
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{
    // ****************************************************
    // ******************* FaxChannel *********************
    // ****************************************************
    public class FaxChannel
    {
        /// <summary>
        /// Starts the strings at empty text, so a new channel passes the Required(AllowEmptyStrings
        /// = true) checks on Name and StatusString, which reject null but accept empty text.
        /// </summary>
        public FaxChannel()
        {
            Name = "";
            StatusString = "";
            StationId = "";
            ReservedNumbers = "";
            DefaultNumbers = "";
        }

        /// <summary>
        /// Required on an int never fails, because a value type cannot be null; the same holds for
        /// the other required int and bool properties here.
        /// </summary>
        [Required]
        [Display(Name = "Channel ID")]
        public int ChannelId { get; set; }

        [Required]
        [Display(Name = "Server ID")]
        public int ServerId { get; set; }

        [Required(AllowEmptyStrings = true)]
        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Name")]
        public string Name { get; set; }

        [MaxLength(256)]
        [StringLength(256)]
        [Display(Name = "Description")]
        public string Description { get; set; }

        [Required]
        [Display(Name = "Status")]
        public int Status { get; set; }

        [Required(AllowEmptyStrings = true)]
        [MaxLength(256)]
        [StringLength(256)]
        [Display(Name = "Status string")]
        public string StatusString { get; set; }

        [Required]
        [Display(Name = "Send mode")]
        public bool SendMode { get; set; }

        [Required]
        [Display(Name = "Receive mode")]
        public bool ReceiveMode { get; set; }

        [MaxLength(64)]
        [StringLength(64)]
        [Display(Name = "Station ID")]
        public string StationId { get; set; }

        [Required]
        [Display(Name = "Reservation mode")]
        public int ReservationMode { get; set; }

        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Reserved numbers")]
        public string ReservedNumbers { get; set; }

        [MaxLength(128)]
        [StringLength(128)]
        [Display(Name = "Default numbers")]
        public string DefaultNumbers { get; set; }

        public virtual FaxServerConfig FaxServerConfig { get; set; }

    }
}
