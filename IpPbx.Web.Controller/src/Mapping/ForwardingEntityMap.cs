/*
 * Configures how Entity Framework maps ForwardingEntity onto ClientForwardingView. UserId is the
 * key, the three forwarding numbers and the voice-mail file get length limits, and each listed
 * property is bound to its column by name.
 */
using System.Data.Entity.ModelConfiguration;
using IpPbx.Web.Controller.Entities;

namespace IpPbx.Web.Controller.Mapping
{
    public class ForwardingEntityMap : EntityTypeConfiguration<ForwardingEntity>
    {
        public ForwardingEntityMap()
        {
            // Primary Key
            HasKey(t => t.UserId);

            // Properties
            Property(t => t.DefaultFwdNum)
                .HasMaxLength(30);

            // Like DefaultFwdNum, these numbers are capped at 30 characters, and a longer value
            // fails Entity Framework validation on save.
            Property(t => t.FwdOnBusyNumber)
                .HasMaxLength(30);

            Property(t => t.FwdOnNoAnswerNumber)
                .HasMaxLength(30);

            Property(t => t.VoiceMailFile)
                .HasMaxLength(512);

            // Table & Column Mappings
            ToTable("ClientForwardingView");
            // No generation option is set for UserId, so under Entity Framework's conventions this
            // int key is treated as a database-generated identity.
            Property(t => t.UserId).HasColumnName("UserID");
            Property(t => t.DefaultFwd).HasColumnName("DefaultFwd");
            Property(t => t.DefaultFwdNum).HasColumnName("DefaultFwdNum");
            Property(t => t.FwdOnBusy).HasColumnName("FwdOnBusy");
            Property(t => t.FwdOnNoAnswer).HasColumnName("FwdOnNoAnswer");
            Property(t => t.FwdOnBusyNumber).HasColumnName("FwdOnBusyNumber");
            Property(t => t.FwdOnNoAnswerNumber).HasColumnName("FwdOnNoAnswerNumber");
            Property(t => t.FwdOnNoAnswerTimeout).HasColumnName("FwdOnNoAnswerTimeout");
            Property(t => t.VoiceMailFile).HasColumnName("VoiceMailFile");
            Property(t => t.MaxVoiceMailRecLen).HasColumnName("MaxVoiceMailRecLen");
            Property(t => t.EnableParallelCalls).HasColumnName("EnableParallelCalls");
        }
    }
}
