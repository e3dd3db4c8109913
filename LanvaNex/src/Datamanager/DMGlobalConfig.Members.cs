using System;
using System.Data;
using System.Data.SqlClient;
using LanvaNex.Datamanager.GlobalConfig;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    // The members of DMGlobalConfig that the global configuration facade calls beyond the first
    // commit's: the reseller's part of table GlobalConfig, and writing a configuration item
    // through the stored procedure.
    public partial class DMGlobalConfig
    {
        /// <summary>Stores the reseller's settings (hold music, default skin) in table GlobalConfig.</summary>
        public void SetResellerGlobalConfigEntry(ResellerGlobalConfigEntry entry)
        {
            SqlCommand command = DMAdapters.Command(this.sqlConnection1,
                "UPDATE GlobalConfig SET HoldMusicFile = @HoldMusicFile, DefaultSkinFileName = @DefaultSkinFileName",
                new SqlParameter("@HoldMusicFile", SqlDbType.NVarChar) { Value = (object)entry.HoldMusicFile ?? DBNull.Value },
                new SqlParameter("@DefaultSkinFileName", SqlDbType.NVarChar) { Value = (object)entry.DefaultSkinFileName ?? DBNull.Value });
            DMAdapters.Execute(connectionManager, command);
        }

        /// <summary>
        /// Writes a configuration item through stored procedure ixtenex_SetGlobalConfigItem: the
        /// value goes in the column of its type (as <see cref="WriteGlobalConfigItem"/> chooses it),
        /// the other value columns are null.
        /// </summary>
        public void WriteGlobalConfigItemSP(string section, string subsection, string key, object value)
        {
            DMAdapters.Execute(connectionManager, GlobalConfigItemProcedure(this.sqlConnection1, section, subsection, key, value));
        }

        /// <summary>The call of ixtenex_SetGlobalConfigItem for the item (see WriteGlobalConfigItemSP).</summary>
        internal static SqlCommand GlobalConfigItemProcedure(SqlConnection connection, string section, string subsection, string key, object value)
        {
            GlobalConfigDataType type;
            string column;
            if (value is Guid) { type = GlobalConfigDataType.GUID; column = "@ValueGuid"; }
            else if (value is long) { type = GlobalConfigDataType.LONG; column = "@ValueLong"; }
            else if (value is int) { type = GlobalConfigDataType.INT; column = "@ValueInt"; }
            else if (value is string) { type = ((string)value).Length > 256 ? GlobalConfigDataType.TEXT : GlobalConfigDataType.STR; column = type == GlobalConfigDataType.TEXT ? "@ValueText" : "@ValueString"; }
            else if (value is decimal) { type = GlobalConfigDataType.DEC; column = "@ValueDecimal"; }
            else if (value is byte[]) { type = GlobalConfigDataType.BIN; column = "@ValueBinary"; }
            else if (value is DateTime) { type = GlobalConfigDataType.DATETIME; column = "@ValueDateTime"; }
            else throw new SArgumentException("Not supported datatype in GlobalConfigItems.");

            SqlCommand command = DMAdapters.Procedure(connection, "dbo.ixtenex_SetGlobalConfigItem",
                new SqlParameter("@Section", SqlDbType.NVarChar, 256) { Value = section },
                new SqlParameter("@SubSection", SqlDbType.NVarChar, 256) { Value = subsection },
                new SqlParameter("@KeyName", SqlDbType.NVarChar, 256) { Value = key },
                new SqlParameter("@ValueType", SqlDbType.Int) { Value = (int)type },
                new SqlParameter("@ValueInt", SqlDbType.Int), new SqlParameter("@ValueString", SqlDbType.NVarChar, 256),
                new SqlParameter("@ValueText", SqlDbType.NText), new SqlParameter("@ValueBinary", SqlDbType.Binary, 16),
                new SqlParameter("@ValueDecimal", SqlDbType.Decimal), new SqlParameter("@ValueLong", SqlDbType.BigInt),
                new SqlParameter("@ValueGuid", SqlDbType.UniqueIdentifier), new SqlParameter("@ValueDateTime", SqlDbType.DateTime));
            foreach (SqlParameter p in command.Parameters)
                if (p.Value == null)
                    p.Value = p.ParameterName == column ? value : DBNull.Value;
            return command;
        }
    }
}
