using RenviLix.Server.Messages;
using System;

namespace RenviLix.ChangeManagement.Detection.Partials
{
    /// <summary>
    /// Class <see cref="FeatureChanges"> encapsulates the changes detected on user feature properties.
    /// </summary>
    public class FeatureChanges
    {
        /// <summary>
        /// Indicates whether feature profiles where changed and (should) be re-loaded.
        /// </summary>
        public bool ReloadFeatureProfiles { get; set; } = false;

        #region UserFeatureProfile changes

        /// <summary>
        /// Identifiers of <see cref="UserFeatureProfile"> objects where the value has changed.
        /// The first value is the user identifier, the second value is the <see cref="FeatureProfile.FeatureProfileId"> value.
        /// </summary>
        public Tuple<int, int>[] UserFeatureProfileIds { get; set; } = null;

        #endregion

        #region UserAddOnFeature changes

        /// <summary>
        /// Identifiers of <see cref="UserAddOnFeature"> objects which where added.
        /// The first value is the user identifier, the second value is the <see cref="AddOnFeature.LicenseKey"> value.
        /// </summary>
        public Tuple<int, Guid>[] UserAddOnFeatureIdsAdded { get; set; } = null;

        /// <summary>
        /// Identifiers of <see cref="UserAddOnFeature"> objects which where removed.
        /// The first value is the user identifier, the second value is the <see cref="AddOnFeature.LicenseKey"> value.
        /// </summary>
        public Tuple<int, Guid>[] UserAddOnFeatureIdsRemoved { get; set; } = null;

        #endregion
    }
}
