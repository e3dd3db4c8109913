/*
 * Maps Port entities to the Port table. Every port must belong to one PortBundle through
 * PortBundleID, and the bundle reaches its ports through its Ports collection. Only the strings
 * get length or required limits here. The call limits, codec flags and connection-type settings
 * are mapped by column name alone.
 */
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class PortMap : EntityTypeConfiguration<Model.Port>
    {
        public PortMap()
        {
            // primary key
            HasKey(t => t.PortID);

            // Name and Host cannot be null, and each holds at most 50 characters.
            Property(t => t.Name)
                .IsRequired()
                .HasMaxLength(50);

            Property(t => t.Host)
                .IsRequired()
                .HasMaxLength(50);

            // This column is optional and holds up to 128 characters.
            Property(t => t.NonMatchingNumberCallingNumber)
                .HasMaxLength(128);

            Property(t => t.Description)
                .HasMaxLength(256);

            // table & column mappings
            ToTable("Port");
            // The column names here must match the existing schema exactly as written. If a
            // property name is changed, its HasColumnName string must still name the same column.
            Property(t => t.PortID).HasColumnName("PortID");
            Property(t => t.PortBundleID).HasColumnName("PortBundleID");
            Property(t => t.Name).HasColumnName("Name");
            Property(t => t.Host).HasColumnName("Host");
            // Properties with no extra settings follow Entity Framework conventions. Non-nullable
            // value types become required columns, and nullable ones stay optional.
            Property(t => t.NonMatchingNumberBehavior).HasColumnName("NonMatchingNumberBehavior");
            Property(t => t.NonMatchingNumberCallingNumber).HasColumnName("NonMatchingNumberCallingNumber");
            Property(t => t.MaxIncommingCalls).HasColumnName("MaxIncommingCalls");
            Property(t => t.MaxOutgoingCalls).HasColumnName("MaxOutgoingCalls");
            Property(t => t.MaxCalls).HasColumnName("MaxCalls");
            Property(t => t.Enabled).HasColumnName("Enabled");
            Property(t => t.Description).HasColumnName("Description");
            Property(t => t.CodecG711).HasColumnName("CodecG711");
            Property(t => t.CodecG729).HasColumnName("CodecG729");
            Property(t => t.CodecT38).HasColumnName("CodecT38");
            Property(t => t.CodecG722).HasColumnName("CodecG722");
            Property(t => t.SiteConnectionType).HasColumnName("SiteConnectionType");
            Property(t => t.TransportDataType).HasColumnName("TransportDataType");
            Property(t => t.SyncDataType).HasColumnName("SyncDataType");
            Property(t => t.MediaEncryptionType).HasColumnName("MediaEncryptionType");
            Property(t => t.CodecTransparent).HasColumnName("CodecTransparent");
            // The call is split across two lines only because the name is long. It maps the column
            // in the same way as the others.
            Property(t => t.NoSupportOfInitialInvitesWithG711AndT38)
                .HasColumnName("NoSupportOfInitialInvitesWithG711AndT38");
            Property(t => t.SupportsFaxmethod3).HasColumnName("SupportsFaxmethod3");
            Property(t => t.CodecG711_A_law).HasColumnName("CodecG711_A_law");
            Property(t => t.CodecPreferenceMode).HasColumnName("CodecPreferenceMode");

            // Relationships
            HasRequired(t => t.PortBundle)
                .WithMany(t => t.Ports)
                .HasForeignKey(d => d.PortBundleID);
        }
    }
}
