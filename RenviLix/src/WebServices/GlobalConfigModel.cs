using System.ComponentModel.DataAnnotations;
using IpPbx.Configuration.Model.DataAnnotations;
using RenviLix.Transport.GlobalConfig;

namespace RenviLix.ModelExtensions
{
    /// <summary>
    /// The values of a global configuration entry that data annotations check before the entry is
    /// saved (setting GlobalConfigValidation).
    /// </summary>
    public class GlobalConfigModel
    {
        [EmailAddress]
        public string VoiceMailSenderAddress { get; set; }

        [Domain]
        public string TenantDomain { get; set; }

        [Range(0, 65535)]
        public int? StunServerPort { get; set; }

        /// <summary>Throws ValidationException for the first value that breaks its annotation.</summary>
        public void Validate()
        {
            Validator.ValidateObject(this, new ValidationContext(this), true);
        }
    }

    public static class GlobalConfigModelExtensions
    {
        /// <summary>The entry's annotated values; a value flagged null stays null.</summary>
        public static GlobalConfigModel ToEntityModel(this TGlobalConfigEnum.TGlobalConfigEntry entry)
        {
            return new GlobalConfigModel
            {
                VoiceMailSenderAddress = entry.m_VoiceMailSenderAddress_Is_Null ? null : entry.m_VoiceMailSenderAddress,
                TenantDomain = entry.m_TenantDomain_Is_Null ? null : entry.m_TenantDomain,
                StunServerPort = entry.m_StunServerPort_Is_Null ? (int?)null : entry.m_StunServerPort
            };
        }
    }
}
