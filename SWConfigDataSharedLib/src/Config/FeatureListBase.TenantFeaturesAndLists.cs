using System;
using System.Linq;

namespace SWConfigDataSharedLib.Config
{
    public partial class FeatureListBase
    {
        /// <summary>The editions of the server: a licence that names one grants access to the server.</summary>
        public static readonly Guid SClFeatureVelvodexWareClassic = new Guid("723d3d6f-2bdb-4d5b-b1a8-7f14497a14ab");
        public static readonly Guid SClFeatureVelvodexWareCompact = new Guid("35cb0361-6059-4a23-a4e5-5bde0f3c2ca2");
        public static readonly Guid SClFeatureVelvodexWareEssential = new Guid("efba67c6-70ba-4dc6-9436-3ca7653b4593");

        /// <summary>The licence feature that makes this server a reporting provider (its licence customer becomes the first reseller).</summary>
        public static readonly Guid SClFeatureAlbinoni = new Guid("8006bccd-9ea7-4d66-8655-a9c4a603909f");

        /// <summary>
        /// The former conference option pack: the store lists it, never licensed, beside
        /// <see cref="SClFeatureConferencing"/>; it is no user feature any more (see <see cref="ObsoleteUserFeatureIDs"/>).
        /// </summary>
        public static readonly Guid SClFeatureOptionPackVelvodexConference = new Guid("8dcc5110-b855-4078-b983-4f87e5501848");

        /// <summary>Features a tenant licenses as a number of items (rooms, channels) or as a whole.</summary>
        public static readonly Guid SClTenantFeatureConferenceRooms = new Guid("a1f5d68e-2067-4b5f-aec3-9d4f5946003d");
        public static readonly Guid SClTenantFeatureFaxServerChannels = new Guid("4955f07f-3ece-43f9-925c-dae81e866841");
        public static readonly Guid SClTenantFeatureVoiceChannels = new Guid("cca99493-2b31-4255-99f0-1d3106d09f0c");
        public static readonly Guid SClTenantFeatureHealthMonitor = new Guid("6eff67d3-788c-476e-87ee-18c08f0e639c");

        /// <summary>The ids of the tenant features.</summary>
        public static Guid[] AllTenantFeatureIDs
        {
            get
            {
                return new[] { SClTenantFeatureConferenceRooms, SClTenantFeatureFaxServerChannels, SClTenantFeatureVoiceChannels, SClTenantFeatureHealthMonitor };
            }
        }

        /// <summary>
        /// The features a licence is checked for: the user and the tenant features. The server
        /// editions are not among them, so a list built from these ids holds an edition only when
        /// a licence adds it.
        /// </summary>
        public static Guid[] AllFeatureIDs
        {
            get { return AllUserFeatureIDs.Concat(AllTenantFeatureIDs).ToArray(); }
        }

        /// <summary>User features that no longer exist: setup removes them from the feature list and the profiles.</summary>
        public static Guid[] ObsoleteUserFeatureIDs
        {
            get { return new[] { SClFeatureOptionPackVelvodexConference }; }
        }

        /// <summary>A new list of the user features, none licensed.</summary>
        public static FeatureListBase GetUserFeatureList()
        {
            return new FeatureListBase(AllUserFeatureIDs);
        }

        /// <summary>Each feature of the list on a line with its state (for the trace).</summary>
        public string Verbose()
        {
            return string.Join(Environment.NewLine, Values.Select(feature => string.Format("{0}: licensed {1}, enabled {2}", feature.FeatureID, feature.Licensed, feature.Enabled)));
        }

        /// <summary>A new list of the tenant features, none licensed.</summary>
        public static FeatureListBase GetTenantFeatureList()
        {
            return new FeatureListBase(AllTenantFeatureIDs);
        }
    }
}
