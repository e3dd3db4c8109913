/*
 * Maps the UserMessageCount entity onto the UserMessageCounts table, one row per UserID, holding
 * counts of new voicemails and of new, incoming and outgoing calls. The parameterless constructor
 * passes "dbo" to the schema constructor, so both build the same mapping unless another schema is
 * given.
 */
using IpPbx.Configuration.Controller.Model;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace IpPbx.Configuration.Controller.Mapping
{
    public class UserMessageCountMap : EntityTypeConfiguration<UserMessageCount>
    {
        public UserMessageCountMap()
            : this("dbo")
        {
        }

        public UserMessageCountMap(string schema)
        {
            this.ToTable("UserMessageCounts", schema);
            this.HasKey(x => new { x.UserId });

            // With DatabaseGeneratedOption.None, Entity Framework sends the caller's UserId on
            // insert instead of expecting the database to produce it, so the caller must set it.
            this.Property(x => x.UserId).HasColumnName("UserID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(x => x.NumNewVoicemails).HasColumnName("NumNewVoicemails").HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(x => x.NumNewCallsIncoming).HasColumnName("NumNewCallsIncoming").HasColumnType("int").IsOptional();
            this.Property(x => x.NumCallsIncoming).HasColumnName("NumCallsIncoming").HasColumnType("int").IsOptional();
            this.Property(x => x.NumCallsOutgoing).HasColumnName("NumCallsOutgoing").HasColumnType("int").IsOptional();
        }
    }
}
