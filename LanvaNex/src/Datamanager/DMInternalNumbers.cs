using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the internal numbers (<see cref="DataSetInternalNumbers"/>): the master
    /// table InternalNumbers, its public numbers (PublicNumbers, with their PreferredPublicNumbers
    /// and PortPublicNumbers) and the owning Users. A fill loads the internal numbers through the
    /// master adapter, then the subtables chosen by <see cref="SubtableNames"/> restricted to them.
    /// </summary>
    public partial class DMInternalNumbers : Component
    {
        ///<summary>
        /// Which subtables to load or write; combine with | (or).
        ///</summary>
        [Flags]
        public enum SubtableNames : uint
        {
            None = 0,
            PublicNumbers = (1 << 0),
            PreferredPublicNumbers = (1 << 1),
            PortPublicNumbers = (1 << 2),
            Users = (1 << 3),
            /// <summary>The public numbers the internal number is translated to, with their trunk settings.</summary>
            NumberTranslation = PublicNumbers | PreferredPublicNumbers | PortPublicNumbers,
            ALL = System.UInt32.MaxValue,
            All = ALL
        }

        /// <summary>The subtables selectSingleEntry loads with the row.</summary>
        static public SubtableNames embeddedSubTables = SubtableNames.NumberTranslation;

        /// <summary>Value lists of getValueLists(); each set flag adds a table named after it.</summary>
        [Flags]
        public enum ValueLists : uint
        {
            None = 0,
            UserID = (1 << 0),
            GroupID = (1 << 1),
            ALL = System.UInt32.MaxValue
        }

        /// <summary> the database connection manager.
        /// </summary>
        protected ConnectionManager connectionManager;

        private IContainer components = null;

        public DMInternalNumbers()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMInternalNumbers(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        public DMInternalNumbers(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        /// <summary>Fills InternalNumbers through the master adapter da, then the chosen subtables of those numbers.</summary>
        private void fillDataSet(SqlDataAdapter da, ref DataSetInternalNumbers ds, SubtableNames subtables)
        {
            DataSetInternalNumbers target = ds;
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                da.Fill(target.InternalNumbers);
                SqlDataAdapter publicNumbers = SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterPublicNumbersForForeign, "InternalNumberID", da, "InternalNumberID");
                if ((subtables & SubtableNames.PublicNumbers) != 0)
                    publicNumbers.Fill(target);
                if ((subtables & SubtableNames.PreferredPublicNumbers) != 0)
                    SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterPreferredPublicNumbersForForeign, "PublicNumberID", publicNumbers, "PublicNumberID").Fill(target);
                if ((subtables & SubtableNames.PortPublicNumbers) != 0)
                    SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterPortPublicNumbersForForeign, "PublicNumberID", publicNumbers, "PublicNumberID").Fill(target);
                if ((subtables & SubtableNames.Users) != 0)
                    SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterUsersForForeign, "UserID", da, "UserID").Fill(target);
            });
        }

        /// <summary>Fills all internal numbers in the given order.</summary>
        public void fillDataSet(ref DataSetInternalNumbers ds, OrderBy[] orderByList, SubtableNames subtables)
        {
            fillDataSet(SQLFactory.createDAWithOrder(this.sqlDataAdapterInternalNumbers, orderByList), ref ds, subtables);
        }

        /// <summary>Fills the internal number of this ID.</summary>
        public void fillDataSetByID(ref DataSetInternalNumbers ds, int InternalNumberID, SubtableNames subtables)
        {
            fillDataSet(search(OrderByFactory.EmptyList, InternalNumberID, "", 0, 0), ref ds, subtables);
        }

        /// <summary>Fills the internal numbers matching the number (LIKE).</summary>
        public void fillDataSetByNumber(ref DataSetInternalNumbers ds, OrderBy[] orderByList, string Number, SubtableNames subtables)
        {
            fillDataSet(search(orderByList, 0, Number ?? "", 0, 0), ref ds, subtables);
        }

        /// <summary>Fills the internal numbers of the user.</summary>
        public void fillDataSetByUserID(ref DataSetInternalNumbers ds, OrderBy[] orderByList, int UserID, SubtableNames subtables)
        {
            fillDataSet(search(orderByList, 0, "", UserID, 0), ref ds, subtables);
        }

        /// <summary>Fills the internal numbers of the group.</summary>
        public void fillDataSetByGroupID(ref DataSetInternalNumbers ds, OrderBy[] orderByList, int GroupID, SubtableNames subtables)
        {
            fillDataSet(search(orderByList, 0, "", 0, GroupID), ref ds, subtables);
        }

        private SqlDataAdapter search(OrderBy[] orderByList, int InternalNumberID, string Number, int UserID, int GroupID)
        {
            return InternalNumberSQLFactory.getDataAdapterInternalNmberSearch(this.sqlConnection1, this.sqlDataAdapterInternalNumbers, false,
                orderByList, InternalNumberID, Number, UserID, GroupID);
        }

        /// <summary>Reloads the chosen subtables of one internal number row of ds.</summary>
        public void fillDataSetWithChildData(ref DataSetInternalNumbers ds, DataSetInternalNumbers.InternalNumbersRow row, SubtableNames sub)
        {
            if (row.Table.DataSet != ds)
                throw new SBaseException("fillDataSetWithChildData invoked with disjointed DataSet and DataRow parameter.");
            DataSetInternalNumbers target = ds;
            SqlDataAdapter byID = search(OrderByFactory.EmptyList, row.InternalNumberID, "", 0, 0);
            DMAdapters.Run(connectionManager, UserDbException.Err.DatarowMissingLoadDatasetByID, () =>
            {
                DataSetInternalNumbers.PublicNumbersRow[] publicNumbers = row.GetPublicNumbersRows();
                if ((sub & SubtableNames.PreferredPublicNumbers) != 0)
                    foreach (DataSetInternalNumbers.PublicNumbersRow p in publicNumbers)
                        foreach (DataRow child in p.GetPreferredPublicNumbersRows())
                            target.PreferredPublicNumbers.Rows.Remove(child);
                if ((sub & SubtableNames.PortPublicNumbers) != 0)
                    foreach (DataSetInternalNumbers.PublicNumbersRow p in publicNumbers)
                        foreach (DataRow child in p.GetPortPublicNumbersRows())
                            target.PortPublicNumbers.Rows.Remove(child);
                if ((sub & SubtableNames.PublicNumbers) != 0)
                    foreach (DataRow child in publicNumbers)
                        target.PublicNumbers.Rows.Remove(child);

                SqlDataAdapter publicNumbersOfRow = SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterPublicNumbersForForeign, "InternalNumberID", byID, "InternalNumberID");
                if ((sub & SubtableNames.PublicNumbers) != 0)
                    publicNumbersOfRow.Fill(target);
                if ((sub & SubtableNames.PreferredPublicNumbers) != 0)
                    SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterPreferredPublicNumbersForForeign, "PublicNumberID", publicNumbersOfRow, "PublicNumberID").Fill(target);
                if ((sub & SubtableNames.PortPublicNumbers) != 0)
                    SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterPortPublicNumbersForForeign, "PublicNumberID", publicNumbersOfRow, "PublicNumberID").Fill(target);
                if ((sub & SubtableNames.Users) != 0 && !row.IsUserIDNull() && target.Users.Select("UserID=" + row.UserID.ToString()).Length == 0)
                    SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterUsersForForeign, "UserID", byID, "UserID").Fill(target);
            });
        }

        /// <summary>Loads the internal number of this ID into a new DataSet.</summary>
        public DataSetInternalNumbers.InternalNumbersRow selectSingleEntry(int InternalNumberID)
        {
            DataSetInternalNumbers ds = new DataSetInternalNumbers();
            return selectSingleEntry(ref ds, InternalNumberID, false);
        }

        /// <summary>Loads the internal number of this ID with its embedded subtables; throws when there is none.</summary>
        public DataSetInternalNumbers.InternalNumbersRow selectSingleEntry(ref DataSetInternalNumbers ds, int InternalNumberID, bool clearDataSet)
        {
            if (clearDataSet)
                ds.Clear();
            fillDataSetByID(ref ds, InternalNumberID, SubtableNames.None);
            DataRow[] rows = ds.InternalNumbers.Select("InternalNumberID=" + InternalNumberID.ToString());
            if (rows.Length == 0)
                throw new UserDbException(UserDbException.Err.LoadingDataFromDatabase, "InternalNumber not found by InternalNumberID: " + InternalNumberID.ToString());
            DataSetInternalNumbers.InternalNumbersRow row = (DataSetInternalNumbers.InternalNumbersRow)rows[0];
            fillDataSetWithChildData(ref ds, row, embeddedSubTables);
            return row;
        }

        /// <summary>Writes the internal numbers and their public numbers in one transaction; returns the rows written.</summary>
        public int updateDataSet(DataSetInternalNumbers ds)
        {
            return DMAdapters.Update(connectionManager, ds, this.sqlDataAdapterInternalNumbers, this.sqlDataAdapterPublicNumbers,
                this.sqlDataAdapterPreferredPublicNumbers, this.sqlDataAdapterPortPublicNumbers);
        }

        /// <summary>
        /// Whether the number can be used as a new internal number. When not, required tells that
        /// only this number is taken (another one may be free); false means the number is not
        /// usable at all (it breaks the numbering plan).
        /// </summary>
        public bool CheckInternalNumber(string InternalNumber, out bool required)
        {
            SqlParameterCollection p = this.sqlCommandCheckInternalNumber.Parameters;
            p["@Number"].Value = InternalNumber;
            DMAdapters.Execute(connectionManager, this.sqlCommandCheckInternalNumber);
            required = p["@Required"].Value is bool r && r;
            return p["@Available"].Value is bool a && a;
        }

        /// <summary>The user owning the internal fax number; 0 for none.</summary>
        public int GetInternalFaxNumberOwnerID(string number)
        {
            this.sqlCommandGetInternalFaxNumberOwnerID.Parameters["@Number"].Value = number;
            object result = DMAdapters.Scalar(connectionManager, this.sqlCommandGetInternalFaxNumberOwnerID);
            return result == null ? 0 : (int)result;
        }

        /// <summary>The number of the internal number of this ID; null for none.</summary>
        public string GetInternalNumberByID(int InternalNumberID)
        {
            this.sqlCommandGetInternalNumberByID.Parameters["@InternalNumberID"].Value = InternalNumberID;
            return (string)DMAdapters.Scalar(connectionManager, this.sqlCommandGetInternalNumberByID);
        }

        /// <summary>Fills PortBundle with the trunk groups that may carry the public number.</summary>
        public void fillDataSetWithValidPortBundles(ref DataSetInternalNumbers ds, string number)
        {
            this.sqlDataAdapterValidPortBundles.SelectCommand.Parameters["@Number"].Value = number;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterValidPortBundles);
        }

        /// <summary>The value lists chosen; each a table (ID, name) named after its flag.</summary>
        public DataSet getValueLists(ValueLists valueLists)
        {
            DataSet ds = new DataSet();
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                if ((valueLists & ValueLists.UserID) != 0)
                    this.sqlDataAdapterValueListUserID.Fill(ds, ValueLists.UserID.ToString());
                if ((valueLists & ValueLists.GroupID) != 0)
                    this.sqlDataAdapterValueListGroupID.Fill(ds, ValueLists.GroupID.ToString());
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
