/*
 * One parallel-call number held in a ForwardingEntity's ParallelCalls collection.
 */
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Web.Controller.Entities
{
    public class ParallelCallEntity
    {
    #region Zugriffsmethoden

        public int EntryId { get; set; }

        public int UserId { get; set; }

        /// <summary>
        /// A null Number fails validation on save.
        /// </summary>
        [Required]
        public string Number { get; set; }

        /// <summary>
        /// A virtual back reference, loaded lazily.
        /// </summary>
        public virtual ForwardingEntity ForwardingEntity { get; set; }

    #endregion
    }
}
