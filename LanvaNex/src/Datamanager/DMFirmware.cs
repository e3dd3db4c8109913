using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the phone firmware table (Firmware of <see cref="DataSetFirmware"/>):
    /// one entry per phone type (PhoneID) with its firmware file and version.
    /// </summary>
    public partial class DMFirmware : Component
    {
        ///<summary>
        /// Subtables to load; the DataSet holds the Firmware table alone.
        ///</summary>
        [Flags]
        public enum SubtableNames : uint
        {
            None = 0,
            ALL = System.UInt32.MaxValue
        }

        /// <summary>The subtables selectSingleEntry loads with the row.</summary>
        static public SubtableNames embeddedSubTables = SubtableNames.None;

        /// <summary>Value lists of getValueLists(); each set flag adds a table named after it.</summary>
        [Flags]
        public enum ValueLists : uint
        {
            None = 0,
            PhoneID = (1 << 0),
            ALL = System.UInt32.MaxValue
        }

        /// <summary> the database connection manager.
        /// </summary>
        protected ConnectionManager connectionManager;

        private IContainer components = null;

        public DMFirmware()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMFirmware(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        public DMFirmware(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        /// <summary>Fills every firmware entry in the given order.</summary>
        public void fillDataSet(ref DataSetFirmware ds, OrderBy[] orderByList, SubtableNames subtables)
        {
            DMAdapters.Fill(connectionManager, ds, SQLFactory.createDAWithOrder(this.sqlDataAdapterFirmware, orderByList));
        }

        /// <summary>Fills the firmware entry of the phone type.</summary>
        public void fillDataSet(ref DataSetFirmware ds, string PhoneID, SubtableNames subtables)
        {
            this.sqlDataAdapterFirmwareByPhoneID.SelectCommand.Parameters["@PhoneID"].Value = PhoneID;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterFirmwareByPhoneID);
        }

        /// <summary>Fills the firmware entry of this ID.</summary>
        public void fillDataSetByID(ref DataSetFirmware ds, int EntryID)
        {
            this.sqlDataAdapterFirmwareByID.SelectCommand.Parameters["@EntryID"].Value = EntryID;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterFirmwareByID);
        }

        /// <summary>Loads the firmware entry of the phone type; throws when there is none.</summary>
        public DataSetFirmware.FirmwareRow selectSingleEntry(ref DataSetFirmware ds, string PhoneID, bool clearDataSet)
        {
            if (clearDataSet)
                ds.Clear();
            fillDataSet(ref ds, PhoneID, embeddedSubTables);
            foreach (DataSetFirmware.FirmwareRow row in ds.Firmware)
                if (row.RowState != DataRowState.Deleted && row.PhoneID == PhoneID)
                    return row;
            throw new UserDbException(UserDbException.Err.LoadingDataFromDatabase, "Firmware not found by PhoneID: " + PhoneID);
        }

        /// <summary>Writes the DataSet's changes.</summary>
        public void updateDataSet(DataSetFirmware ds)
        {
            DMAdapters.Update(connectionManager, ds, this.sqlDataAdapterFirmware);
        }

        /// <summary>The value lists chosen; each a table (ID, name) named after its flag.</summary>
        public DataSet getValueLists(ValueLists valueLists)
        {
            DataSet ds = new DataSet();
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                if ((valueLists & ValueLists.PhoneID) != 0)
                    this.sqlDataAdapterValueListPhoneID.Fill(ds, ValueLists.PhoneID.ToString());
            });
            return ds;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
