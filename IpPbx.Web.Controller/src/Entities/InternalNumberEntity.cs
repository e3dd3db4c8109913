/*
 * An internal number owned by a user or a group, with its related public and substituted numbers.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Web.Controller.Entities
{
    public class InternalNumberEntity
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public InternalNumberEntity()
        {
            // Both collections start empty so that new entities can take children without null
            // checks; virtual lets lazy loading fill them for entities that are loaded.
            PublicNumbers = new List<PublicNumberEntity>();
            SubstitutedNumbers = new List<SubstitutedNumberEntity>();
        }

        #region Zugriffsmethoden

        /// <summary>
        /// persistent id
        /// </summary>
        [Editable(false)]
        public int InternalNumberId { get; set; }

        /// <summary>
        /// UserId and GroupId are both nullable, so a number can exist without either owner.
        /// </summary>
        [Editable(false)]
        public int? UserId { get; set; }

        [Editable(false)]
        public int? GroupId { get; set; }

        /// <summary>
        /// Required makes Entity Framework validation reject a null Number on save, which
        /// Controller.HandleException turns into a UserDbException validation error.
        /// </summary>
        [Required]
        [Editable(false)]
        public string Number { get; set; }

        /// <summary>
        /// Editable(false) is metadata only; Entity Framework does not stop these values from being
        /// changed.
        /// </summary>
        [Editable(false)]
        public virtual ICollection<PublicNumberEntity> PublicNumbers { get; set; }

        [Editable(false)]
        public virtual ICollection<SubstitutedNumberEntity> SubstitutedNumbers { get; set; }

        [Required]
        [Editable(false)]
        public bool Hide { get; set; }

        [Required]
        [Editable(false)]
        public bool IsFaxNumber { get; set; }

        #endregion
    }
}
