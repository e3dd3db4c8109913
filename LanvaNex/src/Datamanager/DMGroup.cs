using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the groups (<see cref="DataSetGroups"/>): the master table Groups and
    /// its subtables InternalNumbers, Membership, SubstitutedNumbers and SignalRelations.
    /// As in the other data managers, a fill loads the groups through the master adapter and
    /// then the subtables chosen by <see cref="SubtableNames"/> through their foreign adapters,
    /// restricted to the groups the master select found.
    /// </summary>
    public partial class DMGroup : Component
    {
        ///<summary>
        /// Which subtables to load or write; combine with | (or).
        ///</summary>
        [Flags]
        public enum SubtableNames : uint
        {
            None = 0,
            /// <summary>The groups table alone.</summary>
            Table = None,
            InternalNumbers = (1 << 0),
            Members = (1 << 1),
            membership = Members,
            NumberTranslation = (1 << 2),
            SignalRelations = (1 << 3),
            ALL = System.UInt32.MaxValue,
            All = ALL
        }

        /// <summary>The subtables selectSingleEntry loads with the row.</summary>
        static public SubtableNames embeddedSubTables = SubtableNames.InternalNumbers | SubtableNames.Members | SubtableNames.NumberTranslation | SubtableNames.SignalRelations;

        /// <summary>Value lists of getValueLists(); each set flag adds a table named after it.</summary>
        [Flags]
        public enum ValueLists : uint
        {
            None = 0,
            UserID = (1 << 0),
            InternalNumberID = (1 << 1),
            ALL = System.UInt32.MaxValue
        }

        /// <summary> the database connection manager.
        /// </summary>
        protected ConnectionManager connectionManager;

        private IContainer components = null;

        public DMGroup()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMGroup(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        public DMGroup(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        /// <summary>Fills Groups through the master adapter da, then the chosen subtables of those groups.</summary>
        private void fillDataSet(SqlDataAdapter da, ref DataSetGroups ds, SubtableNames subtables)
        {
            DataSetGroups target = ds;
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                da.Fill(target.Groups);
                if ((subtables & SubtableNames.InternalNumbers) != 0)
                    SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterInternalNumbersForForeign, "GroupID", da, "GroupID").Fill(target);
                if ((subtables & SubtableNames.Members) != 0)
                    membersOf(da).Fill(target);
                if ((subtables & SubtableNames.NumberTranslation) != 0)
                    SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterSubstitutedNumbersForForeign, "GroupID", da, "GroupID").Fill(target);
                if ((subtables & SubtableNames.SignalRelations) != 0)
                    SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterSignalRelationsForForeign, "GroupId", da, "GroupID").Fill(target);
            });
        }

        /// <summary>Fills the groups matching the filters (GroupID &gt; 0, Name and InternalName with LIKE, IsEveryoneGroup when set).</summary>
        public void fillDataSet(ref DataSetGroups ds, OrderBy[] orderByList, int GroupID, string Name, string InternalName, SBoolean IsEveryoneGroup, SubtableNames subtables)
        {
            fillDataSet(search(orderByList, GroupID, Name, InternalName, IsEveryoneGroup), ref ds, subtables);
        }

        /// <summary>The groups select with the filters that are set (see GroupsSQLFactory).</summary>
        internal SqlDataAdapter search(OrderBy[] orderByList, int GroupID, string Name, string InternalName, SBoolean IsEveryoneGroup)
        {
            return GroupsSQLFactory.getDataAdapterGroupSearch(this.sqlConnection1, this.sqlDataAdapterGroups, orderByList,
                GroupID, Name ?? "", InternalName ?? "", IsEveryoneGroup);
        }

        /// <summary>The select of the subtable's rows that belong to the groups the master adapter finds.</summary>
        internal SqlDataAdapter membersOf(SqlDataAdapter groups)
        {
            return SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterMembershipForForeign, "GroupID", groups, "GroupID");
        }

        /// <summary>Fills the group of this ID.</summary>
        public void fillDataSetByID(ref DataSetGroups ds, OrderBy[] orderByList, int GroupID, SubtableNames subtables)
        {
            SqlDataAdapter da = SQLFactory.createDAWithOrder(this.sqlDataAdapterGroupByID, orderByList);
            da.SelectCommand.Parameters["@GroupID"].Value = GroupID;
            fillDataSet(da, ref ds, subtables);
        }

        /// <summary>Fills the groups of this name.</summary>
        public void fillDataSetByName(ref DataSetGroups ds, string Name, SubtableNames subtables)
        {
            SqlDataAdapter da = SQLFactory.cloneDataAdapaterSelectCommandOnly(this.sqlDataAdapterGroupByName);
            da.SelectCommand.Parameters["@Name"].Value = Name;
            fillDataSet(da, ref ds, subtables);
        }

        /// <summary>Reloads the chosen subtables of one group row of ds.</summary>
        public void fillDataSetWithChildData(ref DataSetGroups ds, DataSetGroups.GroupsRow groupRow, SubtableNames sub)
        {
            if (groupRow.Table.DataSet != ds)
                throw new SBaseException("fillDataSetWithChildData invoked with disjointed DataSet and DataRow parameter.");
            DataSetGroups target = ds;
            int groupID = groupRow.GroupID;
            DMAdapters.Run(connectionManager, UserDbException.Err.DatarowMissingLoadDatasetByID, () =>
            {
                if ((sub & SubtableNames.InternalNumbers) != 0)
                    reload(target, target.InternalNumbers, "GroupID", groupID, this.sqlDataAdapterInternalNumbers);
                if ((sub & SubtableNames.Members) != 0)
                    reload(target, target.Membership, "GroupID", groupID, this.sqlDataAdapterMembership);
                if ((sub & SubtableNames.NumberTranslation) != 0)
                    reload(target, target.SubstitutedNumbers, "GroupID", groupID, this.sqlDataAdapterSubstitutedNumbers);
                if ((sub & SubtableNames.SignalRelations) != 0)
                    reload(target, target.SignalRelations, "GroupId", groupID, this.sqlDataAdapterSignalRelations);
            });
        }

        /// <summary>Removes the group's rows from the table (nothing reaches the database) and reads them again.</summary>
        private static void reload(DataSet ds, DataTable table, string column, int groupID, SqlDataAdapter da)
        {
            foreach (DataRow row in table.Select(column + "=" + groupID.ToString()))
                table.Rows.Remove(row);
            da.SelectCommand.Parameters["@GroupID"].Value = groupID;
            da.Fill(ds);
        }

        /// <summary>Loads the group of this ID with its embedded subtables; throws when there is none.</summary>
        public DataSetGroups.GroupsRow selectSingleEntry(ref DataSetGroups ds, int GroupID, bool clearDataSet)
        {
            if (clearDataSet)
                ds.Clear();
            fillDataSetByID(ref ds, OrderByFactory.EmptyList, GroupID, SubtableNames.None);
            DataRow[] rows = ds.Groups.Select("GroupID=" + GroupID.ToString());
            if (rows.Length == 0)
                throw new UserDbException(UserDbException.Err.LoadingDataFromDatabase, "Group not found by GroupID: " + GroupID.ToString());
            DataSetGroups.GroupsRow row = (DataSetGroups.GroupsRow)rows[0];
            fillDataSetWithChildData(ref ds, row, embeddedSubTables);
            return row;
        }

        /// <summary>Writes the groups and their subtables in one transaction; returns the rows written.</summary>
        public int updateDataSet(DataSetGroups ds)
        {
            return DMAdapters.Update(connectionManager, ds, this.sqlDataAdapterGroups, this.sqlDataAdapterInternalNumbers,
                this.sqlDataAdapterMembership, this.sqlDataAdapterSubstitutedNumbers, this.sqlDataAdapterSignalRelations);
        }

        /// <summary>The value lists chosen; each a table (ID, name) named after its flag.</summary>
        public DataSet getValueLists(ValueLists valueLists)
        {
            DataSet ds = new DataSet();
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                if ((valueLists & ValueLists.UserID) != 0)
                    this.sqlDataAdapterValueListUserID.Fill(ds, ValueLists.UserID.ToString());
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
