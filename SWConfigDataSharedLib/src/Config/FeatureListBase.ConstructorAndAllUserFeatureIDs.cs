using System;
using System.Collections.Generic;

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

        /// <summary>The ids of the user features (the features a feature profile switches).</summary>
        public static Guid[] AllUserFeatureIDs
        {
            get
            {
                return new[]
                {
                    SClFeatureBasicFunctionality, SClFeatureVelvodexCTI, SClFeatureVelvodexFax,
                    SClFeatureOptionPackVelvodexVoicemail, SClFeatureOptionPackVelvodexRecord, SClFeatureCallRouting,
                    SClFeatureOptionPackVelvodexECR, SClFeatureConferencing, SClFeatureThirdPartyVelvodexPhone,
                    SClFeatureVelvodexPhoneDCF, SClFeatureOptionPackVelvodexMonitor, SClFeatureVelvodexMobile,
                    SClFeatureOptionPackLotusNotesAccess, SClFeatureVelvodexPlusVisualContacts, SClFeatureVelvodexPlusDATEV,
                    SClFeatureVelvodexPlusVisualApps, SClFeatureVelvodexPlusVisualGroupsStandard,
                    SClFeatureVelvodexPlusVisualGroupsEnhanced, SClFeatureVelvodexCTIPlus, SClFeatureVelvodexSkypeConnector,
                    SClUserFeatureVelvodexPlusVisualGroupsStandard, SClUserFeatureVelvodexPlusVisualGroupsEnhanced,
                };
            }
        }
    }
}
