/*
 * Describes to Entity Framework how the fax server settings object is stored: one row per server
 * in FaxServerConfig, keyed by a database-generated ServerID. The parameterless constructor puts
 * the table in the dbo schema, while the other accepts any schema name, so the same mapping can
 * serve a database laid out under another schema. Every property gets an explicit column name, SQL
 * type and nullability; only ServerId, H323Alias and ActivityLogType are required, and all the
 * rest may be null.
 */
namespace IpPbx.Configuration.Controller.Mapping
{
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;

    using IpPbx.Configuration.Controller.Model;

    public class FaxServerConfigMap : EntityTypeConfiguration<FaxServerConfig>
    {
        /// <summary>
        /// Chains to the schema constructor with "dbo", so both constructors build the same mapping
        /// and differ only in the schema name.
        /// </summary>
        public FaxServerConfigMap() : this("dbo")
        {
        }

        public FaxServerConfigMap(string schema)
        {
            // The schema argument reaches ToTable unchecked, so whatever a caller passes becomes
            // the schema of the table.
            this.ToTable("FaxServerConfig", schema);
            this.HasKey(x => x.ServerId);

            // The database assigns ServerID on insert; Entity Framework leaves it out of the
            // INSERT and reads the generated value back into ServerId after saving, so a value set
            // in code beforehand is not stored.
            this.Property(t => t.ServerId).HasColumnName("ServerID").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Required with a 128-character cap: validation rejects a null or longer alias before
            // saving, and the nvarchar type with this length yields an nvarchar(128) column.
            this.Property(t => t.H323Alias).HasColumnName("H323Alias").HasColumnType("nvarchar").IsRequired().HasMaxLength(128);
            this.Property(t => t.QueueScanInterval).HasColumnName("QueueScanInterval").HasColumnType("int").IsOptional();
            this.Property(t => t.Bps).HasColumnName("Bps").HasColumnType("int").IsOptional();
            // Unlike the other text settings, the header is kept in a non-Unicode text column with
            // no practical length limit, so characters outside the database code page may not
            // survive a round trip.
            this.Property(t => t.FaxHeader).HasColumnName("FaxHeader").HasColumnType("text").IsUnicode(false).IsOptional().HasMaxLength(int.MaxValue);
            // The column name differs from the property name in letter case (DBLevel against
            // DbLevel); the explicit name is what keeps them matched, so keep it when renaming
            // either side.
            this.Property(t => t.DbLevel).HasColumnName("DBLevel").HasColumnType("int").IsOptional();
            this.Property(t => t.JournalIncomingEnabled).HasColumnName("JournalIncomingEnabled").HasColumnType("bit").IsOptional();
            this.Property(t => t.JournalOutgoingEnabled).HasColumnName("JournalOutgoingEnabled").HasColumnType("bit").IsOptional();
            this.Property(t => t.JournalScheduleType).HasColumnName("JournalScheduleType").HasColumnType("int").IsOptional();
            // From here on most optional string settings use nvarchar(128); the activity log path,
            // file name and DB string further down are the exceptions at 256, 50 and 256.
            this.Property(t => t.JournalScheduleData).HasColumnName("JournalScheduleData").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
            this.Property(t => t.JournalPrinterName).HasColumnName("JournalPrinterName").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
            this.Property(t => t.JournalPrinterGateway).HasColumnName("JournalPrinterGateway").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
            this.Property(t => t.TxConfAllowAttachEntireFax).HasColumnName("TxConfAllowAttachEntireFax").HasColumnType("bit").IsOptional();
            this.Property(t => t.TxConfAllowKeepInErrorFaxesFolder).HasColumnName("TxConfAllowKeepInErrorFaxesFolder").HasColumnType("bit").IsOptional();
            this.Property(t => t.TxConfAllowKeepInSentFaxesFolder).HasColumnName("TxConfAllowKeepInSentFaxesFolder").HasColumnType("bit").IsOptional();
            this.Property(t => t.TxConfAllToEmailEnabled).HasColumnName("TxConfAllToEmailEnabled").HasColumnType("bit").IsOptional();
            this.Property(t => t.TxConfAllToEmailMode).HasColumnName("TxConfAllToEmailMode").HasColumnType("int").IsOptional();
            this.Property(t => t.TxConfAllToEmailAddress).HasColumnName("TxConfAllToEmailAddress").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
            this.Property(t => t.TxConfAllToEmailAttachmentFormat).HasColumnName("TxConfAllToEmailAttachmentFormat").HasColumnType("int").IsOptional();
            this.Property(t => t.TxConfAllToPrinterEnabled).HasColumnName("TxConfAllToPrinterEnabled").HasColumnType("bit").IsOptional();
            this.Property(t => t.TxConfAllToPrinterMode).HasColumnName("TxConfAllToPrinterMode").HasColumnType("int").IsOptional();
            this.Property(t => t.TxConfAllToPrinterName).HasColumnName("TxConfAllToPrinterName").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
            this.Property(t => t.TxConfAllToPrinterGateway).HasColumnName("TxConfAllToPrinterGateway").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
            this.Property(t => t.CoverFontFace).HasColumnName("CoverFontFace").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
            this.Property(t => t.CoverFontSize).HasColumnName("CoverFontSize").HasColumnType("int").IsOptional();
            this.Property(t => t.CoverFontItalic).HasColumnName("CoverFontItalic").HasColumnType("bit").IsOptional();
            this.Property(t => t.CoverFontUnderline).HasColumnName("CoverFontUnderline").HasColumnType("bit").IsOptional();
            this.Property(t => t.CoverFontWeight).HasColumnName("CoverFontWeight").HasColumnType("int").IsOptional();
            this.Property(t => t.CoverMarginTop).HasColumnName("CoverMarginTop").HasColumnType("int").IsOptional();
            this.Property(t => t.CoverMarginBottom).HasColumnName("CoverMarginBottom").HasColumnType("int").IsOptional();
            this.Property(t => t.CoverMarginLeft).HasColumnName("CoverMarginLeft").HasColumnType("int").IsOptional();
            this.Property(t => t.CoverMarginRight).HasColumnName("CoverMarginRight").HasColumnType("int").IsOptional();
            this.Property(t => t.CoverPageFile).HasColumnName("CoverPageFile").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
            this.Property(t => t.CoverGraphicHeader).HasColumnName("CoverGraphicHeader").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
            this.Property(t => t.CoverGraphicFooter).HasColumnName("CoverGraphicFooter").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
            // ActivityLogType is the only required setting besides the key and the alias, so its
            // column must hold a value in every row.
            this.Property(t => t.ActivityLogType).HasColumnName("ActivityLogType").HasColumnType("int").IsRequired();
            this.Property(t => t.ActivityLogPath).HasColumnName("ActivityLogPath").HasColumnType("nvarchar").HasMaxLength(256).IsOptional();
            // The file name allows only 50 characters, far fewer than the 256 allowed for the path
            // above, so a longer name fails validation before saving.
            this.Property(t => t.ActivityLogFileName).HasColumnName("ActivityLogFileName").HasColumnType("nvarchar").HasMaxLength(50).IsOptional();
            this.Property(t => t.ActivityLogSize).HasColumnName("ActivityLogSize").HasColumnType("int").IsOptional();
            this.Property(t => t.ActivityLogDbString).HasColumnName("ActivityLogDBString").HasColumnType("nvarchar").HasMaxLength(256).IsOptional();
            // SQL Server's datetime type holds dates from the year 1753 onward, so a DateTime
            // earlier than that, such as DateTime.MinValue, cannot be stored in this column.
            this.Property(t => t.LastJournalPrintTime).HasColumnName("LastJournalPrintTime").HasColumnType("datetime").IsOptional();
            this.Property(t => t.DefaultTextFontFace).HasColumnName("DefaultTextFontFace").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
            this.Property(t => t.DefaultTextFontSize).HasColumnName("DefaultTextFontSize").HasColumnType("int").IsOptional();
            this.Property(t => t.DefaultTextFontItalic).HasColumnName("DefaultTextFontItalic").HasColumnType("bit").IsOptional();
            this.Property(t => t.DefaultTextFontUnderline).HasColumnName("DefaultTextFontUnderline").HasColumnType("bit").IsOptional();
            this.Property(t => t.DefaultTextFontWeight).HasColumnName("DefaultTextFontWeight").HasColumnType("int").IsOptional();
            this.Property(t => t.DefaultTextMarginTop).HasColumnName("DefaultTextMarginTop").HasColumnType("int").IsOptional();
            this.Property(t => t.DefaultTextMarginBottom).HasColumnName("DefaultTextMarginBottom").HasColumnType("int").IsOptional();
            this.Property(t => t.DefaultTextMarginLeft).HasColumnName("DefaultTextMarginLeft").HasColumnType("int").IsOptional();
            this.Property(t => t.DefaultTextMarginRight).HasColumnName("DefaultTextMarginRight").HasColumnType("int").IsOptional();
            this.Property(t => t.FaxHeaderFontFace).HasColumnName("FaxHeaderFontFace").HasColumnType("nvarchar").HasMaxLength(128).IsOptional();
            this.Property(t => t.FaxHeaderFontSize).HasColumnName("FaxHeaderFontSize").HasColumnType("int").IsOptional();
            this.Property(t => t.FaxHeaderFontItalic).HasColumnName("FaxHeaderFontItalic").HasColumnType("bit").IsOptional();
            this.Property(t => t.FaxHeaderFontUnderline).HasColumnName("FaxHeaderFontUnderline").HasColumnType("bit").IsOptional();
            // Cover, default text and fax header fonts each use the same five columns (face, size,
            // italic, underline, weight); cover and default text also carry four margins.
            this.Property(t => t.FaxHeaderFontWeight).HasColumnName("FaxHeaderFontWeight").HasColumnType("int").IsOptional();
        }
    }
}
