using System.Runtime.Serialization;

namespace LanvaNex.Datamanager.GlobalConfig
{
    /// <summary>
    /// The part of the global configuration that a reseller (MSP) may change; handed to
    /// DMGlobalConfig.SetResellerGlobalConfigEntry by IGlobalConfigEnum.UpdateResellerGlobalConfigEntry.
    /// </summary>
    [DataContract]
    public class ResellerGlobalConfigEntry
    {
        /// <summary>The music played to callers on hold.</summary>
        [DataMember]
        public string HoldMusicFile { get; set; }

        /// <summary>The skin the clients show by default.</summary>
        [DataMember]
        public string DefaultSkinFileName { get; set; }
    }
}
