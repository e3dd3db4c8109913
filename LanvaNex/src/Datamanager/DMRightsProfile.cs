using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the call permission (rights) profiles of <see cref="DataSetRightsProfile"/>:
    /// the master table Profiles and its ProfileItem rows (called party patterns allowed or
    /// denied per trunk group).
    /// </summary>
    public partial class DMRightsProfile : Component
    {
        ///<summary>
        /// Which subtables to load or write; combine with | (or).
        ///</summary>
        [Flags]
        public enum SubtableNames : uint
        {
            None = 0,
            ProfileItems = (1 << 0),
            ALL = System.UInt32.MaxValue
        }

        /// <summary>The subtables selectSingleEntry loads with the row.</summary>
        static public SubtableNames embeddedSubTables = SubtableNames.ProfileItems;

        /// <summary> the database connection manager.
        /// </summary>
        protected ConnectionManager connectionManager;

        private IContainer components = null;

        public DMRightsProfile()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMRightsProfile(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        public DMRightsProfile(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        /// <summary>Fills Profiles through the master adapter da, then the items of those profiles.</summary>
        private void fillDataSet(SqlDataAdapter da, DataSetRightsProfile ds, SubtableNames subtables)
        {
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                da.Fill(ds);
                if ((subtables & SubtableNames.ProfileItems) != 0)
                    SQLFactory.createDA4ForeignSelect(this.sqlDataAdapterProfileItemForForeign, "ProfileID", da, "ProfileID").Fill(ds);
            });
        }

        /// <summary>Fills every profile in the given order.</summary>
        public void fillDataSetAll(ref DataSetRightsProfile ds, OrderBy[] orderByList, SubtableNames subtables)
        {
            fillDataSet(SQLFactory.createDAWithOrder(this.sqlDataAdapterProfiles, orderByList), ds, subtables);
        }

        /// <summary>Fills the profile of this ID.</summary>
        public void fillDataSetByID(ref DataSetRightsProfile ds, int ProfileID, SubtableNames subtables)
        {
            SqlDataAdapter da = SQLFactory.cloneDataAdapaterSelectCommandOnly(this.sqlDataAdapterProfileByID);
            da.SelectCommand.Parameters["@ProfileID"].Value = ProfileID;
            fillDataSet(da, ds, subtables);
        }

        /// <summary>Loads the profile of this ID with its items; throws when there is none.</summary>
        public DataSetRightsProfile.ProfilesRow selectSingleEntry(ref DataSetRightsProfile ds, int ProfileID, bool clearDataSet)
        {
            if (clearDataSet)
                ds.Clear();
            fillDataSetByID(ref ds, ProfileID, embeddedSubTables);
            DataRow[] rows = ds.Profiles.Select("ProfileID=" + ProfileID.ToString());
            if (rows.Length == 0)
                throw new UserDbException(UserDbException.Err.LoadingDataFromDatabase, "Profile not found by ProfileID: " + ProfileID.ToString());
            return (DataSetRightsProfile.ProfilesRow)rows[0];
        }

        /// <summary>Writes the profiles and their items in one transaction.</summary>
        public void updateDataSet(DataSetRightsProfile ds)
        {
            DMAdapters.Update(connectionManager, ds, this.sqlDataAdapterProfiles, this.sqlDataAdapterProfileItem);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
