/*
 * Carries per-user message counters: the new-voicemail count is always present, while the three
 * call counters are nullable.
 */
using System.ComponentModel.DataAnnotations;

namespace IpPbx.Configuration.Controller.Model
{
    public class UserMessageCount
    {
        #region Properties

        [Required]
        [Display(Name = "User ID")]
        public int UserId { get; set; }

        /// <summary>
        /// Required cannot fail on an int, so a missing count simply reads as 0.
        /// </summary>
        [Required]
        [Display(Name = "Num new voicemails")]
        public int NumNewVoicemails { get; set; }

        [Display(Name = "Num new calls incoming")]
        public int? NumNewCallsIncoming { get; set; }

        [Display(Name = "Num calls incoming")]
        public int? NumCallsIncoming { get; set; }

        [Display(Name = "Num calls outgoing")]
        public int? NumCallsOutgoing { get; set; }

        #endregion
    }
}
