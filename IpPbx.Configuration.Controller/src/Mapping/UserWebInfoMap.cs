/*
 * Maps UserWebInfo onto the UserWebAdminView view, which carries a user's name and lock state
 * together with location, calling rights, feature and admin profile ids and names, forwarding
 * settings, and voice and fax numbers. The constructor declares the key, then per-column required
 * and length rules, then the column names, and leaves LoggedOn unmapped.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Model.Entities;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class UserWebInfoMap : EntityTypeConfiguration<UserWebInfo>
    {
        public UserWebInfoMap()
        {
            // UserID alone is the key, so if the view returned two rows for one user they would be
            // materialized as the same entity.
            HasKey(t => t.UserID);

            Property(t => t.UserID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Required strings may not be null, and Entity Framework validation rejects a Name
            // longer than 80 characters on save.
            Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(80);

            Property(t => t.LocationName)
                .IsRequired()
                .HasMaxLength(60);

            Property(t => t.CallingRightsProfileName)
                .IsRequired()
                .HasMaxLength(30);

            // These ids are taken as stored values and never treated as database-generated.
            Property(t => t.LocationID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.CallingRightsProfileID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.AdminProfileID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.FeatureProfileID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            // Comment has no IsRequired, so it may be null; only its 256-character limit applies.
            Property(t => t.Comment)
                .HasMaxLength(256);

            // Forwarding targets share a 30-character limit; the matching FwdOnBusy, FwdOnNoAnswer
            // and DefaultFwd flags are mapped below without facets.
            Property(t => t.DefaultFwdNum)
                .HasMaxLength(30);

            Property(t => t.FwdOnBusyNumber)
                .HasMaxLength(30);

            Property(t => t.FwdOnNoAnswerNumber)
                .HasMaxLength(30);

            Property(t => t.FeatureProfileName)
                .IsRequired()
                .HasMaxLength(50);

            Property(t => t.FeatureProfileDisplayName)
                .IsRequired()
                .HasMaxLength(128);

            // AdminProfileName is required, whereas its display name below may be null.
            Property(t => t.AdminProfileName)
                .IsRequired()
                .HasMaxLength(100);

            Property(t => t.AdminProfileDisplayName)
                .HasMaxLength(128);

            // RequiredSecurityLevel is a stored value, not generated.
            Property(t => t.RequiredSecurityLevel).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(t => t.Shortname)
                .HasMaxLength(8);

            Property(t => t.ControlledNumber)
                .HasMaxLength(126);

            Property(t => t.UserEmailAddress)
                .HasMaxLength(256);

            // Internal numbers are limited to 30 characters, public numbers to 256.
            Property(t => t.InternalVoiceNumber)
                .HasMaxLength(30);

            Property(t => t.PublicVoiceNumber)
                .HasMaxLength(256);

            Property(t => t.InternalFaxNumber)
                .HasMaxLength(30);

            Property(t => t.PublicFaxNumber)
                .HasMaxLength(256);

            // The target is the UserWebAdminView view, whose name differs from the entity; each
            // column name below matches its property.
            ToTable("UserWebAdminView");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.LocationName).HasColumnName("LocationName");
            Property(t => t.CallingRightsProfileName).HasColumnName("CallingRightsProfileName");
            Property(t => t.Locked).HasColumnName("Locked");
            Property(t => t.LocationID).HasColumnName("LocationID");
            Property(t => t.CallingRightsProfileID).HasColumnName("CallingRightsProfileID");
            Property(t => t.AdminProfileID).HasColumnName("AdminProfileID");
            Property(t => t.FeatureProfileID).HasColumnName("FeatureProfileID");
            Property(t => t.Comment).HasColumnName("Comment");
            Property(t => t.DefaultFwdNum).HasColumnName("DefaultFwdNum");
            // Flag and timeout columns have no facets, so Entity Framework takes their types from
            // the properties.
            Property(t => t.FwdOnBusy).HasColumnName("FwdOnBusy");
            Property(t => t.FwdOnNoAnswer).HasColumnName("FwdOnNoAnswer");
            Property(t => t.FwdOnBusyNumber).HasColumnName("FwdOnBusyNumber");
            Property(t => t.FwdOnNoAnswerNumber).HasColumnName("FwdOnNoAnswerNumber");
            Property(t => t.FwdOnNoAnswerTimeout).HasColumnName("FwdOnNoAnswerTimeout");
            Property(t => t.DefaultFwd).HasColumnName("DefaultFwd");
            Property(t => t.SuppressOwnNumber).HasColumnName("SuppressOwnNumber");
            Property(t => t.ConferenceUser).HasColumnName("ConferenceUser");
            Property(t => t.LoginDeviceType).HasColumnName("LoginDeviceType");
            Property(t => t.FeatureProfileName).HasColumnName("FeatureProfileName");
            Property(t => t.FeatureProfileDisplayName).HasColumnName("FeatureProfileDisplayName");
            Property(t => t.AdminProfileName).HasColumnName("AdminProfileName");
            Property(t => t.AdminProfileDisplayName).HasColumnName("AdminProfileDisplayName");
            Property(t => t.RequiredSecurityLevel).HasColumnName("RequiredSecurityLevel");
            Property(t => t.Shortname).HasColumnName("Shortname");
            Property(t => t.ControlledNumber).HasColumnName("ControlledNumber");
            Property(t => t.CTIPlusEnabled).HasColumnName("CTIPlusEnabled");
            Property(t => t.UserEmailAddress).HasColumnName("UserEmailAddress");
            Property(t => t.InternalVoiceNumber).HasColumnName("InternalVoiceNumber");
            Property(t => t.PublicVoiceNumber).HasColumnName("PublicVoiceNumber");
            Property(t => t.InternalFaxNumber).HasColumnName("InternalFaxNumber");
            Property(t => t.PublicFaxNumber).HasColumnName("PublicFaxNumber");

            // LoggedOn has no column in the view, so it stays at its default after a query unless
            // code sets it.
            Ignore(t => t.LoggedOn);
        }
    }
}
