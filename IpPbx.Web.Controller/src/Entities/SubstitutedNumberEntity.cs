/*
 * Ties an internal number to a user or a group. All four IDs are marked not editable.
 */
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Web.Controller.Entities
{
    public class SubstitutedNumberEntity
    {
    #region Zugriffsmethoden

        [Editable(false)]
        public int SubstitutedNumberId { get; set; }

        /// <summary>
        /// Refers to an InternalNumberEntity, whose SubstitutedNumbers collection holds this row.
        /// </summary>
        [Editable(false)]
        public int InternalNumberId { get; set; }

        /// <summary>
        /// Both owner IDs are nullable, so either can be absent.
        /// </summary>
        [Editable(false)]
        public int? UserId { get; set; }

        [Editable(false)]
        public int? GroupId { get; set; }
    #endregion
    }
}
