using System;
using System.Runtime.Serialization;
using SWConfigDataSharedLib.Globalization;

namespace SWConfigDataSharedLib.Config
{
    /// <summary>
    /// A licensable feature of the product, identified by its id, with whether it is enabled and
    /// whether the licence covers it. No translated feature names are shipped, so the localized
    /// name is the name of the feature's resource. The user facade hands features to clients
    /// (IUserEnum's add-on features), so the three values are a data contract.
    /// </summary>
    [DataContract]
    public partial class Feature
    {
        public Feature(Guid featureId)
            : this(featureId, false, false)
        {
        }

        public Feature(Guid featureId, bool enabled, bool licensed)
        {
            FeatureID = featureId;
            Enabled = enabled;
            Licensed = licensed;
        }

        [DataMember]
        public Guid FeatureID { get; private set; }

        [DataMember]
        public bool Enabled { get; private set; }

        /// <summary>Whether the licence covers the feature.</summary>
        [DataMember]
        public bool Licensed { get; set; }

        /// <summary>Name of the feature's text resource: "Feature_" and the id.</summary>
        public string ResourceName
        {
            get { return "Feature_" + FeatureID.ToString("D"); }
        }

        public string NameLocalized
        {
            get { return SResourceManager.Localize(ResourceName); }
        }

        public override string ToString()
        {
            return string.Format("{0} ({1}) enabled: {2}, licensed: {3}", NameLocalized, FeatureID, Enabled, Licensed);
        }
    }
}
