using System.ComponentModel.DataAnnotations;
using IpPbx.Web.Model;

namespace IpPbx.Web.Controller.Entities
{
    /// <summary>
    /// Database entity of the <see cref="IpPbx.Web.Model.PublicNumber"/> model
    /// </summary>
    public class PublicNumberEntity
    {
    #region Zugriffsmethoden

        /// <summary>
        /// persistent id
        /// </summary>
        [Editable(false)]
        public int PublicNumberId { get; set; }

        /// <summary>
        /// persistent id
        /// </summary>
        [Editable(false)]
        public int InternalNumberId { get; set; }

        /// <summary>
        /// Public number
        /// </summary>
        [Required]
        [Editable(false)]
        public string Number { get; set; }

        /// <summary>
        /// Hide created public number
        /// </summary>
        [Required]
        [Editable(false)]
        public bool Hide { get; set; }
    #endregion
    }
}
