// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
namespace IpPbx.Web.Model
{
    /// <summary>
    /// The features a feature profile can enable, as the REST client API names them.
    /// </summary>
    public enum Feature
    {
        BasicFunctionality,
        VelvodexCTI,
        VelvodexFax,
        OptionPackVelvodexVoicemail,
        OptionPackVelvodexRecord,
        CallRouting,
        OptionPackVelvodexECR,
        Conferencing,
        ThirdPartyVelvodexPhone,
        VelvodexPhoneDCF,
        OptionPackVelvodexMonitor,
        VelvodexMobile,
        OptionPackLotusNotesAccess,
        VelvodexPlusVisualContacts,
        VelvodexPlusDATEV,
        VelvodexPlusVisualApps,
        VelvodexPlusVisualGroupsStandard,
        VelvodexPlusVisualGroupsEnhanced,
        VelvodexCTIPlus,
        VelvodexSkypeConnector,
        UserFeatureVelvodexPlusVisualGroupsStandard,
        UserFeatureVelvodexPlusVisualGroupsEnhanced
    }
}
