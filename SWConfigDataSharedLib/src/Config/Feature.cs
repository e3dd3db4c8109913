using System;
using SWConfigDataSharedLib.Globalization;

namespace SWConfigDataSharedLib.Config
{
    /// <summary>
    /// A licensable feature of the product, identified by its id. No translated feature names are
    /// shipped, so the localized name is the name of the feature's resource.
    /// </summary>
    public partial class Feature
    {
        public Feature(Guid featureId)
        {
            FeatureId = featureId;
        }

        public Guid FeatureId { get; private set; }

        /// <summary>Name of the feature's text resource: "Feature_" and the id.</summary>
        public string ResourceName
        {
            get { return "Feature_" + FeatureId.ToString("D"); }
        }

        public string NameLocalized
        {
            get { return SResourceManager.Localize(ResourceName); }
        }
    }
}
