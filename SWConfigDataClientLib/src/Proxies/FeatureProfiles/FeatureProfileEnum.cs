// The product's client library (SWConfigDataClientLib), missing from the repository: the feature
// profiles of the store over RenviLix's IFeatureProfileEnum, written from the callers in ConfigurationTasks.
using RenviLix.WebServices.Interfaces;

namespace SWConfigDataClientLib.Proxies.FeatureProfiles
{
    /// <summary>The feature profiles of the store.</summary>
    public class FeatureProfileEnum : SProxyObject<IFeatureProfileEnum>
    {
        internal FeatureProfileEnum(LibManager libManager) : base(libManager)
        {
        }

        /// <summary>The id of the profile that switches every feature off (0 when there is none).</summary>
        public int GetDeactivatedFeatureProfileId()
        {
            return Call(c => c.GetDeactivatedFeatureProfileId());
        }
    }
}
