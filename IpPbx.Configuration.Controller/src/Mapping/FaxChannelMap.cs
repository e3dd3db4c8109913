/*
 * Maps FaxChannel to the FaxChannels table in a chosen schema. Every column gets an explicit name,
 * SQL type and required flag, plus a maximum length for text. ChannelId is an identity key, and
 * each channel belongs to one FaxServerConfig through ServerId.
 */
using System.Data.Entity.ModelConfiguration;

using IpPbx.Configuration.Controller.Model;
using System.ComponentModel.DataAnnotations.Schema;


namespace IpPbx.Configuration.Controller.Mapping
{
	public class FaxChannelMap: EntityTypeConfiguration<FaxChannel>
	{
		/// <summary>
		/// Delegates to the schema overload with "dbo", so both constructors build the same mapping
		/// apart from the schema.
		/// </summary>
		public FaxChannelMap()
			: this("dbo")
		{
		}

		/// <summary>
		/// schema goes straight to ToTable and only decides where FaxChannels is looked up. The
		/// column settings below do not depend on it.
		/// </summary>
		public FaxChannelMap(string schema)
		{
			ToTable("FaxChannels", schema);
			HasKey(x => x.ChannelId);

			// Properties
			Property(x => x.ChannelId)
				.HasColumnName("ChannelID")
				.HasColumnType("int")
				.IsRequired()
				.HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
			// ServerId is the foreign key of the required FaxServerConfig relationship at the end.
			// Cascade delete is turned off there, so deleting a server config that still has
			// channels is refused rather than removing those channels.
			Property(x => x.ServerId)
				.HasColumnName("ServerID")
				.HasColumnType("int")
				.IsRequired();
			Property(x => x.Name)
				.HasColumnName("Name")
				.HasColumnType("nvarchar")
				.IsRequired()
				.HasMaxLength(128);
			Property(x => x.Description)
				.HasColumnName("Description")
				.HasColumnType("nvarchar")
				.IsOptional()
				.HasMaxLength(256);
			Property(x => x.Status)
				.HasColumnName("Status")
				.HasColumnType("int")
				.IsRequired();
			// StatusString is required alongside the integer Status, so a channel cannot be saved
			// with a null StatusString.
			Property(x => x.StatusString)
				.HasColumnName("StatusString")
				.HasColumnType("nvarchar")
				.IsRequired()
				.HasMaxLength(256);
			// SendMode and ReceiveMode are stored as bit columns, which EF pairs with boolean
			// properties.
			Property(x => x.SendMode)
				.HasColumnName("SendMode")
				.HasColumnType("bit")
				.IsRequired();
			Property(x => x.ReceiveMode)
				.HasColumnName("ReceiveMode")
				.HasColumnType("bit")
				.IsRequired();
			Property(x => x.StationId)
				.HasColumnName("StationID")
				.HasColumnType("nvarchar")
				.IsOptional()
				.HasMaxLength(64);
			Property(x => x.ReservationMode)
				.HasColumnName("ReservationMode")
				.HasColumnType("int")
				.IsRequired();
			// ReservedNumbers and DefaultNumbers are optional text of up to 128 characters each,
			// unlike ReservationMode, which is a required integer.
			Property(x => x.ReservedNumbers)
				.HasColumnName("ReservedNumbers")
				.HasColumnType("nvarchar")
				.IsOptional()
				.HasMaxLength(128);
			Property(x => x.DefaultNumbers)
				.HasColumnName("DefaultNumbers")
				.HasColumnType("nvarchar")
				.IsOptional()
				.HasMaxLength(128);

			// Relationships
			HasRequired(x => x.FaxServerConfig)
				.WithMany(y => y.FaxChannels)
				.HasForeignKey(c => c.ServerId)
				.WillCascadeOnDelete(false);
		}
	}
}
