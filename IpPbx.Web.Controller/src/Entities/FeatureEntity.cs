using System;
using System.ComponentModel.DataAnnotations;
using System.Security.AccessControl;
using IpPbx.Web.Controller.Context;

namespace IpPbx.Web.Controller.Entities
{
    /// <summary>
    /// Feature list entry entity.
    /// </summary>
    public class FeatureEntity
    {
    #region Zugriffsmethoden
        /// <summary>
        /// Database ID
        /// </summary>
        public int EntryId { get; set; }

        /// <summary>
        /// id of the associated feature profile
        /// </summary>
        [Required]
        public int FeatureProfileId { get; set; }

        /// <summary>
        /// id of the feature
        /// </summary>
        [Required]
        public Guid FeatureId { get; set; }
    #endregion
    }
}
