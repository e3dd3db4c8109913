using System.ComponentModel.DataAnnotations;
using IpPbx.Web.Model;

namespace IpPbx.Web.Controller.Entities
{
    /// <summary>
    /// Database entity of the <see cref="IpPbx.Web.Model.FaxConfiguration"/> model
    /// </summary>
    public class FaxConfigurationEntity : FaxConfiguration
    {
    #region Zugriffsmethoden
        /// <summary>
        /// persistent id
        /// </summary>        
        [Editable(false)]
        public int SettingId { get; set; }

        /// <summary>
        /// persistent id
        /// </summary>
        [Editable(false)]
        public int UserId { get; set; }

        /// <summary>
        /// User's internal number for email template variable
        /// </summary>
        public int InternalNumber { get; set; }

        /// <summary>
        /// Fax receive failed notification to printer enabled
        /// </summary>
        public bool FailedNotificationToPrinterEnabled { get; set; }

        /// <summary>
        /// Fax receive confirmation to printer enabled
        /// </summary>
        public bool SucceedConfirmationToPrinterEnabled { get; set; }

        /// <summary>
        /// Fax receive failed notification to email enabled
        /// </summary>
        public bool FailedNotificationToEmailEnabled { get; set; }

        /// <summary>
        /// Fax receive confirmation to email enabled
        /// </summary>
        public bool SucceedConfirmationToEmailEnabled { get; set; }
    #endregion

        /// <summary>
        /// Updates this instance using the values specified by <paramref name="faxConfiguration"/>.
        /// </summary>
        /// <param name="faxConfiguration">The fax configuration that containts the new settings.</param>
        public void Update(FaxConfiguration faxConfiguration)
        {
            // Only the fax station id is copied; every other field of this entity, including the
            // printer and email notification flags, keeps its stored value.
            this.FaxStationId = faxConfiguration.FaxStationId;
        }
    }
}
