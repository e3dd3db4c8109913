/*
 * Maps PhoneSettingProgKey entities to the PhoneSettingProgKey table. Each key must belong to one
 * PhoneSetting through PhoneSettingID, and the setting reaches its keys through its
 * PhoneSettingProgKeys collection.
 */
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class PhoneSettingProgKeyMap : EntityTypeConfiguration<Model.PhoneSettingProgKey>
    {
        public PhoneSettingProgKeyMap()
        {
            // primary key
            HasKey(t => t.PhoneSettingProgKeyID);

            // This 8-byte row version works as an optimistic concurrency check. An update made
            // from a stale copy of the row fails on save instead of silently replacing newer data.
            Property(t => t.Timestamp)
                .IsFixedLength()
                .HasMaxLength(8)
                .IsRowVersion();

            // table & column mappings
            ToTable("PhoneSettingProgKey");
            Property(t => t.PhoneSettingProgKeyID).HasColumnName("PhoneSettingProgKeyID");
            // PhoneSettingID is the foreign key of the required PhoneSetting relationship below.
            // It cannot be left unset, and it must refer to an existing setting.
            Property(t => t.PhoneSettingID).HasColumnName("PhoneSettingID");
            Property(t => t.ProgKeyNumber).HasColumnName("ProgKeyNumber");
            Property(t => t.ItspKeyCode).HasColumnName("ItspKeyCode");
            Property(t => t.SortOfKey).HasColumnName("SortOfKey");
            Property(t => t.Mapping).HasColumnName("Mapping");
            Property(t => t.Timestamp).HasColumnName("Timestamp");

            // Relationships
            HasRequired(t => t.PhoneSetting)
                .WithMany(t => t.PhoneSettingProgKeys)
                .HasForeignKey(d => d.PhoneSettingID);
        }
    }
}
