using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMGlobalConfig, written from its callers: the adapters read the tables
    // GlobalConfig and GlobalConfigItems; their insert, update and delete commands are built
    // from the select commands by SqlCommandBuilder on first use.
    public partial class DMGlobalConfig
    {
        private void InitializeComponent()
        {
            this.sqlConnection1 = new SqlConnection();
            this.dataSetGlobalConfig1 = new DataSetGlobalConfig();
            this.dataSetGlobalConfig1.DataSetName = "DataSetGlobalConfig";

            this.sqlDataAdapterGlobalConfig = CreateAdapter("SELECT * FROM GlobalConfig", "GlobalConfig");
            this.sqlDataAdapterGlobalConfigForAllAdmins = CreateAdapter("SELECT * FROM GlobalConfig", "ServerPropertiesGeneral");
            this.sqlDataAdapterGlobalConfigSipAttributes = CreateAdapter("SELECT * FROM GlobalConfig", "ServerPropertiesSIP");
            this.sqlDataAdapterGlobalConfigRecording = CreateAdapter("SELECT * FROM GlobalConfig", "ServerPropertiesRecording");
            this.sqlDataAdapterGlobalConfigReadOnly = CreateAdapter("SELECT * FROM GlobalConfig", "GlobalConfigReadOnly");

            this.sqlDataAdapterGlobalConfigItems = CreateAdapter(
                "SELECT * FROM GlobalConfigItems WHERE (Section = @Section) AND (SubSection = @SubSection) AND (KeyName = @KeyName)",
                "GlobalConfigItems");
            this.sqlDataAdapterGlobalConfigItems.SelectCommand.Parameters.Add("@Section", SqlDbType.NVarChar, 256, "Section");
            this.sqlDataAdapterGlobalConfigItems.SelectCommand.Parameters.Add("@SubSection", SqlDbType.NVarChar, 256, "SubSection");
            this.sqlDataAdapterGlobalConfigItems.SelectCommand.Parameters.Add("@KeyName", SqlDbType.NVarChar, 256, "KeyName");
        }

        /// <summary>
        /// An adapter whose select fills tableName; only the typed table's columns are filled.
        /// </summary>
        private SqlDataAdapter CreateAdapter(string select, string tableName)
        {
            var adapter = new SqlDataAdapter(new SqlCommand(select, this.sqlConnection1));
            adapter.TableMappings.Add(new DataTableMapping("Table", tableName));
            adapter.MissingSchemaAction = MissingSchemaAction.Ignore;
            new SqlCommandBuilder(adapter);
            return adapter;
        }
    }
}
