using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Configuration.Controller.Model;

namespace IpPbx.Configuration.Controller.Mapping
{
    /// <summary>
    /// Maps the InternalNumbers table with the substituted numbers of each number.
    /// </summary>
    public class InternalNumberMap : EntityTypeConfiguration<InternalNumber>
    {
        public InternalNumberMap()
        {
            HasKey(t => t.InternalNumberID);
            Property(t => t.InternalNumberID).HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(t => t.Number).IsRequired().HasMaxLength(30);

            ToTable("InternalNumbers");
            Property(t => t.InternalNumberID).HasColumnName("InternalNumberID");
            Property(t => t.Number).HasColumnName("Number");
            Property(t => t.Hide).HasColumnName("Hide");
            Property(t => t.UserID).HasColumnName("UserID");
            Property(t => t.GroupID).HasColumnName("GroupID");
            Property(t => t.IsFaxNumber).HasColumnName("IsFaxNumber");

            // A number belongs to a user (UserID) or a group (GroupID); the user side is the
            // InternalNumbers collection of User.
            HasMany(t => t.SubstitutedNumbers)
                .WithRequired(t => t.InternalNumber)
                .HasForeignKey(d => d.InternalNumberID);
        }
    }
}
