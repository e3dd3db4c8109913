// The configuration store model (IpPbx.Configuration.Model), written from its callers (IpPbx.Configuration.Controller, RenviLix, ZenmeDor).
namespace IpPbx.Configuration.Model
{
    /// <summary>Kind of device a user's SIP credentials are for.</summary>
    public enum DeviceConfigType
    {
        XPhone = 0,
        ThirdParty = 1,
        Dcf = 2,
        DcfDevice = 3,
        Dcf_Presence = 4,
        AddOnDevice = 5,
        DCFDeviceVendorProfile = 6,
        VoicemailComfortAndApplicationPhones = 7,
    }
}
