using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the editable (network) phone book, table EditablePhonebook of
    /// <see cref="DataSetEditablePhoneBook"/>: reads all entries, one by ID or by name, inserts
    /// single entries and writes a DataSet's changes.
    /// </summary>
    public partial class DMEditablePhoneBook : Component
    {
        /// <summary> the database connection manager.
        /// </summary>
        protected ConnectionManager connectionManager;

        private IContainer components = null;

        public DMEditablePhoneBook()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMEditablePhoneBook(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        public DMEditablePhoneBook(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        /// <summary>Fills the DataSet with every entry, ordered by name.</summary>
        public void fillDataSet(ref DataSetEditablePhoneBook ds)
        {
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterEditablePhonebook);
        }

        /// <summary>Adds the entry of this ID to the DataSet (cleared first if clearDataSet).</summary>
        public void fillDataSet(ref DataSetEditablePhoneBook ds, int EntryID, bool clearDataSet)
        {
            if (clearDataSet)
                ds.Clear();
            this.sqlDataAdapterEditablePhonebookByID.SelectCommand.Parameters["@EntryID"].Value = EntryID;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterEditablePhonebookByID);
        }

        /// <summary>A new DataSet holding the entry of this ID.</summary>
        public DataSetEditablePhoneBook selectSingleEntry(int EntryID)
        {
            DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
            selectSingleEntry(ref ds, EntryID, false);
            return ds;
        }

        /// <summary>Loads the entry of this ID into the DataSet and returns its row; throws when there is none.</summary>
        public DataSetEditablePhoneBook.EditablePhonebookRow selectSingleEntry(ref DataSetEditablePhoneBook ds, int EntryID, bool clearDataSet)
        {
            fillDataSet(ref ds, EntryID, clearDataSet);
            DataRow[] rows = ds.EditablePhonebook.Select("EntryID=" + EntryID.ToString());
            if (rows.Length == 0)
                throw new UserDbException(UserDbException.Err.DatarowMissingLoadDatasetByID, "EditablePhonebook entry not found by EntryID: " + EntryID.ToString());
            return (DataSetEditablePhoneBook.EditablePhonebookRow)rows[0];
        }

        /// <summary>The first entry of this name; throws when there is none.</summary>
        public DataSetEditablePhoneBook.EditablePhonebookRow selectSingleEntry(string Name)
        {
            DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
            this.sqlDataAdapterEditablePhonebookByName.SelectCommand.Parameters["@Name"].Value = Name;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterEditablePhonebookByName);
            if (ds.EditablePhonebook.Rows.Count == 0)
                throw new UserDbException(UserDbException.Err.DatarowMissingLoadDatasetByID, "EditablePhonebook entry not found by Name: " + Name);
            return ds.EditablePhonebook[0];
        }

        /// <summary>Inserts a copy of the (unbound) row; returns the stored row with its new EntryID.</summary>
        public DataSetEditablePhoneBook.EditablePhonebookRow insertSingleEntry(DataSetEditablePhoneBook.EditablePhonebookRow row)
        {
            DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
            DataSetEditablePhoneBook.EditablePhonebookRow newRow = ds.EditablePhonebook.NewEditablePhonebookRow();
            DataSetManager.copyContentOfFields(row, newRow);
            ds.EditablePhonebook.AddEditablePhonebookRow(newRow);
            updateDataSet(ds);
            return newRow;
        }

        /// <summary>Writes the DataSet's changes.</summary>
        public void updateDataSet(DataSetEditablePhoneBook ds)
        {
            DMAdapters.Update(connectionManager, ds, this.sqlDataAdapterEditablePhonebook);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
