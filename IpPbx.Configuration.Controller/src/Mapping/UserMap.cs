/*
 * Configures how Entity Framework maps the User entity onto the Users table. It sets UserID as the
 * key, makes Name required, caps the length of string columns, and gives each mapped property a
 * column name. The constructor only records these settings on the EntityTypeConfiguration base,
 * and they take effect once an instance is added to a DbModelBuilder's configurations while the
 * model is built. Length and required settings made here are also checked by Entity Framework's
 * validation on SaveChanges, so a value that is too long or a missing Name fails there before
 * reaching the database.
 */
using IpPbx.Configuration.Controller.Model;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class UserMap : EntityTypeConfiguration<User>
    {
        /// <summary>
        /// Settings for one property are spread over two calls here, its length in the first block
        /// and its column name in the second. Entity Framework applies both settings to the same
        /// property, so the second call adds to the first and does not replace it.
        /// </summary>
        public UserMap()
        {
            // Primary Key
            HasKey(t => t.UserID);
            // Properties
            Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(80);

            // Login has a length cap but no IsRequired, unlike Name, so a null Login passes
            // validation while more than 80 characters does not.
            Property(t => t.Login)
                .HasMaxLength(80);

            // The three forwarding targets, DefaultFwdNum, FwdOnBusyNumber and
            // FwdOnNoAnswerNumber, share a 30-character cap. Raising only one of them would let a
            // number be saved as a default target that could not be saved as a busy or no-answer
            // target.
            Property(t => t.DefaultFwdNum)
                .HasMaxLength(30);

            Property(t => t.Comment)
                .HasMaxLength(256);

            Property(t => t.EMailAddr)
                .HasMaxLength(128);

            // ShortName has the tightest text limit in this map, so a 9-character value is
            // rejected on save.
            Property(t => t.ShortName)
                .HasMaxLength(8);

            Property(t => t.FwdOnBusyNumber)
                .HasMaxLength(30);

            Property(t => t.FwdOnNoAnswerNumber)
                .HasMaxLength(30);

            Property(t => t.VoiceMailFile)
                .HasMaxLength(512);

            // ExchangeMailbox is capped at 80 characters while ExchangeMailboxID allows 256, so a
            // value valid for one is not always valid for the other.
            Property(t => t.ExchangeMailbox)
                .HasMaxLength(80);

            Property(t => t.ExchangeMailboxID)
                .HasMaxLength(256);

            // RIPIN allows 256 characters, the same cap UserRemoteInquiryConfigMap sets on its PIN
            // column.
            Property(t => t.RIPIN)
                .HasMaxLength(256);

            Property(t => t.NumberMobilePhone)
                .HasMaxLength(128);

            Property(t => t.CertificateThumbprint)
                .HasMaxLength(256);

            // The desk-phone PIN is limited to 16 characters, the same limit UserPhoneViewMap sets
            // for ObleRoPin.
            Property(t => t.ObleRoPin)
               .HasMaxLength(16);

            // Table & Column Mappings
            ToTable("Users");
            // Every column name below equals its property name, so these calls pin the names. If a
            // property of User is renamed, it stays bound to its old column; a renamed DefaultFwd,
            // for example, still reads and writes DefaultFwd.
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Login).HasColumnName("Login");
            Property(t => t.DefaultFwd).HasColumnName("DefaultFwd");
            Property(t => t.SuppressOwnNumber).HasColumnName("SuppressOwnNumber");
            Property(t => t.DelRedialListOnExit).HasColumnName("DelRedialListOnExit");
            Property(t => t.DelPhoneCallListOnExit).HasColumnName("DelPhoneCallListOnExit");
            Property(t => t.DelPhoneCBListOnExit).HasColumnName("DelPhoneCBListOnExit");
            Property(t => t.SecondCallEnabled).HasColumnName("SecondCallEnabled");
            Property(t => t.FwdSecCall).HasColumnName("FwdSecCall");
            Property(t => t.EnablePhoneCallList).HasColumnName("EnablePhoneCallList");
            Property(t => t.RedialImmediately).HasColumnName("RedialImmediately");
            Property(t => t.DefaultFwdNum).HasColumnName("DefaultFwdNum");
            Property(t => t.MaxRedialListLen).HasColumnName("MaxRedialListLen");
            Property(t => t.MaxPhoneCallListLen).HasColumnName("MaxPhoneCallListLen");
            Property(t => t.Comment).HasColumnName("Comment");
            Property(t => t.EMailAddr).HasColumnName("EMailAddr");
            Property(t => t.ShortName).HasColumnName("ShortName");
            Property(t => t.Locked).HasColumnName("Locked");
            Property(t => t.FwdOnBusy).HasColumnName("FwdOnBusy");
            Property(t => t.FwdOnNoAnswer).HasColumnName("FwdOnNoAnswer");
            Property(t => t.FwdOnBusyNumber).HasColumnName("FwdOnBusyNumber");
            Property(t => t.FwdOnNoAnswerNumber).HasColumnName("FwdOnNoAnswerNumber");
            Property(t => t.FwdOnNoAnswerTimeout).HasColumnName("FwdOnNoAnswerTimeout");
            Property(t => t.VoiceMailFile).HasColumnName("VoiceMailFile");
            Property(t => t.MaxVoiceMailRecLen).HasColumnName("MaxVoiceMailRecLen");
            Property(t => t.NewVoicemail).HasColumnName("NewVoicemail");
            Property(t => t.ExchangeMailbox).HasColumnName("ExchangeMailbox");
            Property(t => t.ExchangeMailboxID).HasColumnName("ExchangeMailboxID");
            Property(t => t.CodecG711).HasColumnName("CodecG711");
            Property(t => t.CodecG729).HasColumnName("CodecG729");
            Property(t => t.CodecT38).HasColumnName("CodecT38");
            Property(t => t.ConferenceUser).HasColumnName("ConferenceUser");
            Property(t => t.RecordingCodec).HasColumnName("RecordingCodec");
            Property(t => t.SIPLoginAllowed).HasColumnName("SIPLoginAllowed");
            Property(t => t.SIPAuthMode).HasColumnName("SIPAuthMode");
            Property(t => t.LoginDeviceType).HasColumnName("LoginDeviceType");
            Property(t => t.ProfileID).HasColumnName("ProfileID");
            Property(t => t.LocationID).HasColumnName("LocationID");
            Property(t => t.FeatureProfileID).HasColumnName("FeatureProfileID");
            Property(t => t.WindowsLoginAllowed).HasColumnName("WindowsLoginAllowed");
            Property(t => t.AdminProfileID).HasColumnName("AdminProfileID");
            Property(t => t.RIEnabled).HasColumnName("RIEnabled");
            Property(t => t.RIUsePIN).HasColumnName("RIUsePIN");
            Property(t => t.RIPIN).HasColumnName("RIPIN");
            Property(t => t.EnableParallelCalls).HasColumnName("EnableParallelCalls");
            Property(t => t.MobileExtensionEnabled).HasColumnName("MobileExtensionEnabled");
            Property(t => t.NumberMobilePhone).HasColumnName("NumberMobilePhone");
            Property(t => t.IpPbxLoginAllowed).HasColumnName("IpPbxLoginAllowed");
            // IpPbxPassword gets a column name but no length or required setting, so this map
            // enforces no cap on it.
            Property(t => t.IpPbxPassword).HasColumnName("IpPbxPassword");
            Property(t => t.CodecG722).HasColumnName("CodecG722");
            Property(t => t.MediaEncryptionType).HasColumnName("MediaEncryptionType");
            Property(t => t.CodecTransparent).HasColumnName("CodecTransparent");
            Property(t => t.NoSupportOfInitialInvitesWithG711AndT38).HasColumnName("NoSupportOfInitialInvitesWithG711AndT38");
            Property(t => t.SupportsFaxmethod3).HasColumnName("SupportsFaxmethod3");
            Property(t => t.CodecG711_A_law).HasColumnName("CodecG711_A_law");
            Property(t => t.CodecPreferenceMode).HasColumnName("CodecPreferenceMode");
            Property(t => t.UseServerDefaultCodecs).HasColumnName("UseServerDefaultCodecs");
            Property(t => t.RecordingWizard).HasColumnName("RecordingWizard");
            Property(t => t.PasswordExpired).HasColumnName("PasswordExpired");
            Property(t => t.PasswordPolicyEnabled).HasColumnName("PasswordPolicyEnabled");
            Property(t => t.CertificateThumbprint).HasColumnName("CertificateThumbprint");
            Property(t => t.ObleRoPin).HasColumnName("ObleRoPin");
        }
    }
}
