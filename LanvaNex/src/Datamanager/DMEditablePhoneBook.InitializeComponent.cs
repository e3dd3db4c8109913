/*
 * Sets up the EditablePhonebook adapters: the whole table, plus lookups by entry ID or by exact
 * name.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMEditablePhoneBook: table EditablePhonebook, keyed by EntryID.
    public partial class DMEditablePhoneBook
    {
        private SqlConnection sqlConnection1;
        private SqlDataAdapter sqlDataAdapterEditablePhonebook;
        private SqlDataAdapter sqlDataAdapterEditablePhonebookByID;
        private SqlDataAdapter sqlDataAdapterEditablePhonebookByName;

        /// <summary>
        /// Only the full-table select gets ORDER BY Name; the lookups by ID and by name return
        /// their rows unsorted.
        /// </summary>
        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataTable table = new DataSetEditablePhoneBook().EditablePhonebook;
            this.sqlDataAdapterEditablePhonebook = DMAdapters.Table(c, table, "EditablePhonebook", "EntryID", null);
            this.sqlDataAdapterEditablePhonebook.SelectCommand.CommandText += " ORDER BY Name";
            this.sqlDataAdapterEditablePhonebookByID = DMAdapters.Table(c, table, "EditablePhonebook", null,
                "(EntryID = @EntryID)", DMAdapters.P("@EntryID", SqlDbType.Int));
            this.sqlDataAdapterEditablePhonebookByName = DMAdapters.Table(c, table, "EditablePhonebook", null,
                "(Name = @Name)", DMAdapters.P("@Name", SqlDbType.NVarChar));
        }
    }
}
