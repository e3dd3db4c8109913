using System;
using System.Runtime.Serialization;

namespace IpPbx.Cloud.RegistrationApi.Model.Licensing {
    /// <summary>How much of one licensed item is in use, against what is subscribed and purchased.</summary>
    [KnownType(typeof(FeatureProfileUsage))]
    [KnownType(typeof(AddOnUserFeatureUsage))]
    [KnownType(typeof(TenantFeatureUsage))]
    public abstract class Usage {
        public int CurrentlyUsed { get; set; }
        public int Subscribed { get; set; }
        public int Purchased { get; set; }

        /// <summary>The licensed item's id.</summary>
        public abstract Guid ItemId { get; }

        /// <summary>The licensed item's display name.</summary>
        public abstract string ItemName { get; }

        public abstract ItemType ItemType { get; }
    }

    /// <summary>Users assigned to a licensed feature profile.</summary>
    public class FeatureProfileUsage : Usage {
        public Guid GlobalProfileId { get; set; }
        public string ProfileName { get; set; }
        public override Guid ItemId => GlobalProfileId;
        public override string ItemName => ProfileName;
        public override ItemType ItemType => ItemType.FeatureBundle;
    }

    /// <summary>Users given a licensed add-on feature.</summary>
    public class AddOnUserFeatureUsage : Usage {
        public Guid FeatureId { get; set; }
        public string UserFeatureName { get; set; }
        public override Guid ItemId => FeatureId;
        public override string ItemName => UserFeatureName;
        public override ItemType ItemType => ItemType.Feature;
    }

    /// <summary>Use of a licensed tenant feature, e.g. conference rooms or fax channels.</summary>
    public class TenantFeatureUsage : Usage {
        public Guid TenantFeatureId { get; set; }
        public string TenantFeatureName { get; set; }
        public override Guid ItemId => TenantFeatureId;
        public override string ItemName => TenantFeatureName;
        public override ItemType ItemType => ItemType.Feature;
    }
}
