/*
 * Fixed Guid ids of the licensable features, kept as static readonly fields on the partial class
 * FeatureListBase so that every part of the class and every caller shares one value per feature.
 * Each id is parsed from its literal once, when the type is first used. Callers match feature rows
 * by Guid value, so changing a literal means it no longer equals any Guid saved under the old one.
 */
using System;

namespace SWConfigDataSharedLib.Config
{
    /// <summary>
    /// The ids of the licensable features (rows of the feature list and of feature profiles).
    /// No part holds the product's own ids, so these are this library's fixed ids: each feature
    /// has one distinct, stable id.
    /// </summary>
    public partial class FeatureListBase
    {
        /// <summary>
        /// Guid has no constant form in C#, so these fields are static readonly instead of const.
        /// They cannot be reassigned after the type initializer runs, and because they are read at
        /// run time rather than inlined, other assemblies see a changed literal without being
        /// recompiled.
        /// </summary>
        public static readonly Guid SClFeatureBasicFunctionality = new Guid("359d0e41-397c-4f9f-b6bf-e75a1bdfecec");
        public static readonly Guid SClFeatureVelvodexCTI = new Guid("6c2e5082-eec5-4822-a913-668e3a8f8e1c");
        public static readonly Guid SClFeatureVelvodexFax = new Guid("6890cdb3-4388-499b-ab13-5e821cc7387e");
        public static readonly Guid SClFeatureOptionPackVelvodexVoicemail = new Guid("ca84923e-3c34-4b08-85fe-37161284df28");
        public static readonly Guid SClFeatureOptionPackVelvodexRecord = new Guid("9aecebf0-8956-4c23-9c32-b3041b2d5ed0");
        public static readonly Guid SClFeatureCallRouting = new Guid("9e060bd8-5e8f-4611-b03b-909989c614b2");
        public static readonly Guid SClFeatureOptionPackVelvodexECR = new Guid("a94afccc-3aff-47ed-bf70-40313c4318d9");
        public static readonly Guid SClFeatureConferencing = new Guid("e183fd18-8157-4675-b628-a66ab6955e91");
        public static readonly Guid SClFeatureThirdPartyVelvodexPhone = new Guid("b5866203-6e29-4176-bda5-846a75f3679a");
        public static readonly Guid SClFeatureVelvodexPhoneDCF = new Guid("45567b2c-f263-4162-99bd-06872d5e7d67");
        public static readonly Guid SClFeatureOptionPackVelvodexMonitor = new Guid("3a73ee4f-a3f2-4cf5-94b9-8ade2bfd4fb1");
        public static readonly Guid SClFeatureVelvodexMobile = new Guid("6a22b231-78f8-4e0b-9ec7-6fc76028cb16");
        public static readonly Guid SClFeatureOptionPackLotusNotesAccess = new Guid("f904aca4-af15-4c8d-81e9-5e46e56405df");
        public static readonly Guid SClFeatureVelvodexPlusVisualContacts = new Guid("cf019f15-e230-4f72-82fc-8e18b825011d");
        public static readonly Guid SClFeatureVelvodexPlusDATEV = new Guid("3e709f18-3a78-4122-a38d-86bffb15d749");
        public static readonly Guid SClFeatureVelvodexPlusVisualApps = new Guid("1bf514d0-7b71-46db-855a-65e855720f8b");
        public static readonly Guid SClFeatureVelvodexPlusVisualGroupsStandard = new Guid("434eceec-4642-48b0-b77b-31fd68dcd1ca");
        public static readonly Guid SClFeatureVelvodexPlusVisualGroupsEnhanced = new Guid("addf58fa-a639-4717-ab51-f3943d6c402f");
        public static readonly Guid SClFeatureVelvodexCTIPlus = new Guid("cc35438a-5edb-43c5-aacd-cce724783174");
        public static readonly Guid SClFeatureVelvodexSkypeConnector = new Guid("d156dc6b-3dac-4152-9374-b999a4e47786");
        /// <summary>
        /// The two SClUserFeature ids share their feature names with the SClFeature visual-groups
        /// ids above but have different Guid values, so the two pairs never compare equal and code
        /// must pick the pair it means.
        /// </summary>
        public static readonly Guid SClUserFeatureVelvodexPlusVisualGroupsStandard = new Guid("f343bded-5ede-4167-aa91-b10a4abe2710");
        public static readonly Guid SClUserFeatureVelvodexPlusVisualGroupsEnhanced = new Guid("7e2ba817-3afb-46d6-8c5f-8649a9e19ba6");
    }
}
