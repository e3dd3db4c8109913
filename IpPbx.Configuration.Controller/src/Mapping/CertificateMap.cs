/*
 * Maps certificate entities onto the Certificates table, keyed by their required thumbprint string
 * of at most 256 characters, so each thumbprint can appear in only one row.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class CertificateMap : EntityTypeConfiguration<Model.Certificate>
    {
        public CertificateMap()
        {
            HasKey(t => t.CertificateThumbprint);

            Property(t => t.CertificateThumbprint)
                .IsRequired()
                .HasMaxLength(256);

            Property(t => t.CertificateData)
                .IsRequired();

            ToTable("Certificates");

            // The data column is named Certificate, unlike the property.
            Property(t => t.CertificateData)
                .HasColumnName("Certificate");

            Property(t => t.CertificateThumbprint)
                .HasColumnName("CertificateThumbprint");
        }
    }
}
