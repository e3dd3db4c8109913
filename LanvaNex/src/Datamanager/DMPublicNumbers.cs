using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the public numbers (table PublicNumbers of <see cref="DataSetPublicNumbers"/>):
    /// reads them by ID, internal number, number or a list of numbers, writes a DataSet's
    /// changes and checks a new public number against the numbering plan.
    /// </summary>
    public partial class DMPublicNumbers : Component
    {
        ///<summary>
        /// Subtables to load; the DataSet holds the PublicNumbers table alone.
        ///</summary>
        [Flags]
        public enum SubtableNames : uint
        {
            None = 0,
            NoSubtables = None,
            ALL = System.UInt32.MaxValue
        }

        /// <summary>The subtables selectSingleEntry loads with the row.</summary>
        static public SubtableNames embeddedSubTables = SubtableNames.None;

        /// <summary>Value lists of getValueLists(); each set flag adds a table named after it.</summary>
        [Flags]
        public enum ValueLists : uint
        {
            None = 0,
            InternalNumberID = (1 << 0),
            ALL = System.UInt32.MaxValue
        }

        /// <summary> the database connection manager.
        /// </summary>
        protected ConnectionManager connectionManager;

        private IContainer components = null;

        public DMPublicNumbers()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMPublicNumbers(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        public DMPublicNumbers(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        private SqlDataAdapter search(OrderBy[] orderByList, int PublicNumberID, string Number, int InternalNumberID)
        {
            return PublicNumberSQLFactory.getDataAdapterPublicNumberSearch(this.sqlConnection1, this.sqlDataAdapterPublicNumbers, false,
                orderByList, PublicNumberID, Number, InternalNumberID);
        }

        private void fill(SqlDataAdapter da, DataSetPublicNumbers ds)
        {
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () => da.Fill(ds.PublicNumbers));
        }

        /// <summary>Fills the public number of this ID.</summary>
        public void fillDataSetByID(ref DataSetPublicNumbers ds, int PublicNumberID, SubtableNames subtables)
        {
            fill(search(OrderByFactory.EmptyList, PublicNumberID, "", 0), ds);
        }

        /// <summary>Fills the public numbers of the internal number.</summary>
        public void fillDataSetByInternalNumberID(ref DataSetPublicNumbers ds, int InternalNumberID, SubtableNames subtables)
        {
            fill(search(OrderByFactory.EmptyList, 0, "", InternalNumberID), ds);
        }

        /// <summary>Fills the public numbers matching the number (LIKE).</summary>
        public void fillDataSetByNumber(ref DataSetPublicNumbers ds, OrderBy[] orderByList, string Number, SubtableNames subtables)
        {
            fill(search(orderByList, 0, Number ?? "", 0), ds);
        }

        /// <summary>Fills the public numbers equal to one of the numbers (none for an empty list).</summary>
        public void fillDataSetByNumberList(ref DataSetPublicNumbers ds, string[] Numbers)
        {
            if (Numbers == null || Numbers.Length == 0)
                return;
            SqlDataAdapter da = SQLFactory.cloneDataAdapaterSelectCommandOnly(this.sqlDataAdapterPublicNumbers);
            da.SelectCommand.CommandText += " WHERE (Number IN (" + string.Join(", ", Numbers.Select((n, i) => "@Number" + i)) + "))";
            for (int i = 0; i < Numbers.Length; i++)
                da.SelectCommand.Parameters.Add(new SqlParameter("@Number" + i, SqlDbType.NVarChar) { Value = Numbers[i] });
            fill(da, ds);
        }

        /// <summary>Loads the public number of this ID; throws when there is none.</summary>
        public DataSetPublicNumbers.PublicNumbersRow selectSingleEntry(ref DataSetPublicNumbers ds, int PublicNumberID, bool clearDataSet)
        {
            if (clearDataSet)
                ds.Clear();
            fillDataSetByID(ref ds, PublicNumberID, embeddedSubTables);
            DataRow[] rows = ds.PublicNumbers.Select("PublicNumberID=" + PublicNumberID.ToString());
            if (rows.Length == 0)
                throw new UserDbException(UserDbException.Err.LoadingDataFromDatabase, "PublicNumber not found by PublicNumberID: " + PublicNumberID.ToString());
            return (DataSetPublicNumbers.PublicNumbersRow)rows[0];
        }

        /// <summary>Writes the DataSet's changes.</summary>
        public void updateDataSet(DataSetPublicNumbers ds)
        {
            DMAdapters.Update(connectionManager, ds, this.sqlDataAdapterPublicNumbers);
        }

        /// <summary>Whether the number is not yet used as a public number.</summary>
        public bool CheckNewPublicNumber(string PublicNumber)
        {
            bool ambiguous;
            return CheckNewPublicNumber(PublicNumber, out ambiguous);
        }

        /// <summary>
        /// Whether the number is not yet used as a public number; ambiguous tells that it overlaps
        /// with another number (one is the beginning of the other).
        /// </summary>
        public bool CheckNewPublicNumber(string PublicNumber, out bool Ambiguous)
        {
            SqlParameterCollection p = this.sqlCommandCheckNewPublicNumber.Parameters;
            p["@PublicNumber"].Value = PublicNumber;
            DMAdapters.Execute(connectionManager, this.sqlCommandCheckNewPublicNumber);
            Ambiguous = p["@Ambiguous"].Value is bool a && a;
            return p["@IsNew"].Value is bool n && n;
        }

        /// <summary>Whether the number keeps overlapped dialing working (no other public number begins with it or it with one).</summary>
        public bool CheckPublicNumberForOverlappedDialingIntegrity(string PublicNumber)
        {
            SqlParameterCollection p = this.sqlCommandCheckOverlappedDialingIntegrity.Parameters;
            p["@PublicNumber"].Value = PublicNumber;
            DMAdapters.Execute(connectionManager, this.sqlCommandCheckOverlappedDialingIntegrity);
            return p["@IsValid"].Value is bool v && v;
        }

        /// <summary>The value lists chosen; each a table (ID, name) named after its flag.</summary>
        public DataSet getValueLists(ValueLists valueLists)
        {
            DataSet ds = new DataSet();
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                if ((valueLists & ValueLists.InternalNumberID) != 0)
                    this.sqlDataAdapterValueListInternalNumberID.Fill(ds, ValueLists.InternalNumberID.ToString());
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
