/*
 * Creates the Firmware adapters on one new SqlConnection: the whole table with EntryID as key,
 * views filtered by PhoneID and by EntryID, and an EntryID/PhoneID list sorted by PhoneID.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMFirmware: table Firmware, keyed by EntryID.
    public partial class DMFirmware
    {
        private SqlConnection sqlConnection1;
        private SqlDataAdapter sqlDataAdapterFirmware;
        private SqlDataAdapter sqlDataAdapterFirmwareByPhoneID;
        private SqlDataAdapter sqlDataAdapterFirmwareByID;
        private SqlDataAdapter sqlDataAdapterValueListPhoneID;

        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataTable table = new DataSetFirmware().Firmware;
            this.sqlDataAdapterFirmware = DMAdapters.Table(c, table, "Firmware", "EntryID", null);
            this.sqlDataAdapterFirmwareByPhoneID = DMAdapters.Table(c, table, "Firmware", null,
                "(PhoneID = @PhoneID)", DMAdapters.P("@PhoneID", SqlDbType.NVarChar));
            this.sqlDataAdapterFirmwareByID = DMAdapters.Table(c, table, "Firmware", null,
                "(EntryID = @EntryID)", DMAdapters.P("@EntryID", SqlDbType.Int));
            this.sqlDataAdapterValueListPhoneID = new SqlDataAdapter(DMAdapters.Command(c, "SELECT EntryID, PhoneID FROM Firmware ORDER BY PhoneID"));
        }
    }
}
