using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace SWConfigDataSharedLib.Config
{
    /// <summary>
    /// A feature list: the features of the given ids by id (name lookup for change logs).
    /// </summary>
    public partial class FeatureListBase : Dictionary<Guid, Feature>
    {
        public FeatureListBase(IEnumerable<Guid> featureIds)
        {
            foreach (Guid id in featureIds)
                this[id] = new Feature(id);
        }

        /// <summary>
        /// The ids of the user features: every SClFeature* and SClUserFeature* id of this class.
        /// </summary>
        /// <remarks>Read when asked for, after every id field is set.</remarks>
        public static Guid[] AllUserFeatureIDs
        {
            get
            {
                return typeof(FeatureListBase)
                    .GetFields(BindingFlags.Public | BindingFlags.Static)
                    .Where(f => f.FieldType == typeof(Guid) && (f.Name.StartsWith("SClFeature", StringComparison.Ordinal) || f.Name.StartsWith("SClUserFeature", StringComparison.Ordinal)))
                    .Select(f => (Guid)f.GetValue(null))
                    .ToArray();
            }
        }
    }
}
