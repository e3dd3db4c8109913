/*
 * Per-user call forwarding settings: default, on-busy and on-no-answer targets, a no-answer
 * timeout, voicemail values and a list of parallel-call numbers.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Web.Controller.Entities
{
    public class ForwardingEntity
    {
        public ForwardingEntity()
        {
            // Gives a new entity a usable collection; for entities that are loaded, lazy loading
            // fills it on first access.
            this.ParallelCalls = new List<ParallelCallEntity>();
        }

        #region Zugriffsmethoden

        public int UserId { get; set; }

        public short? DefaultFwd { get; set; }

        public string DefaultFwdNum { get; set; }

        public short? FwdOnBusy { get; set; }

        public short? FwdOnNoAnswer { get; set; }

        public string FwdOnBusyNumber { get; set; }

        public string FwdOnNoAnswerNumber { get; set; }

        public int? FwdOnNoAnswerTimeout { get; set; }

        public string VoiceMailFile { get; set; }

        public int? MaxVoiceMailRecLen { get; set; }

        /// <summary>
        /// Nullable, so a database null is kept distinct from false.
        /// </summary>
        public bool? EnableParallelCalls { get; set; }

        /// <summary>
        /// Virtual, so the lazy-loading proxy can load it on first access.
        /// </summary>
        public virtual ICollection<ParallelCallEntity> ParallelCalls { get; set; }

        #endregion
    }
}
