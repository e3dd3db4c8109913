using System.ComponentModel.DataAnnotations;
using IpPbx.Web.Model.DataAnotations;

namespace IpPbx.Web.Controller.Entities
{
    /// <summary>
    /// Database entity for CTI settings
    /// </summary>
    public class CtiConfigurationEntity
    {
    #region Zugriffsmethoden

        /// <summary>
        /// persistent id
        /// </summary>
        [Editable(false)]
        public int EntryId { get; set; }

        /// <summary>
        /// persistent id
        /// </summary>
        [Editable(false)]
        public int UserId { get; set; }

        /// <summary>
        /// phone number of the device that is controlled with CTI
        /// </summary>
        public string ControlledNumber { get; set; }

        /// <summary>
        /// is CTI call delivery enabled
        /// </summary>
        public bool? IsDeliveryTo3pccEnabled { get; set; }

        /// <summary>
        /// use this configuration as phone for CTI
        /// </summary>
        public bool? UseAsSystemPhone { get; set; }

        /// <summary>
        /// allow the use of CTI for the connection to the telephone system
        /// </summary>
        public bool? Use3pccAllowed { get; set; }

    #endregion
    }
}
