/*
 * Configures Entity Framework's code-first mapping of ChatConfigurationEntity to the
 * ChatConfiguration table. EntryId is the key, ChatUserId is capped at 38 characters, and each of
 * the three properties is bound to a column of the same name. These rules take effect once the
 * configuration is registered with the model builder.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;

namespace IpPbx.Web.Controller.Mapping
{
    public class ChatConfigurationEntityMap : EntityTypeConfiguration<ChatConfigurationEntity>
    {
        public ChatConfigurationEntityMap()
        {
            // Primary Key
            HasKey(t => t.EntryId);

            // Properties
            Property(t => t.ChatUserId).HasMaxLength(38);



            // Table & Column Mappings
            ToTable("ChatConfiguration");
            Property(t => t.EntryId).HasColumnName("EntryId");
            Property(t => t.UserId).HasColumnName("UserId");
            Property(t => t.ChatUserId).HasColumnName("ChatUserId");
        }
    }
}
