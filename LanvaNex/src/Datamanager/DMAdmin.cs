using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the administration views (<see cref="DataSetAdmin"/>): the user, group,
    /// trunk group, trunk, signal relation, number range, number mapping, routing and
    /// substituted number views the administration reads, the phone controllers it writes, and
    /// the public number and connected site look-ups. The views come from stored procedures
    /// named after them; the phone controller tables are read and written directly.
    /// </summary>
    public partial class DMAdmin : Component
    {
        /// <summary> the database connection manager.
        /// </summary>
        protected ConnectionManager connectionManager;

        private IContainer components = null;

        public DMAdmin()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMAdmin(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        public DMAdmin(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        #region Admin views

        /// <summary>Fills UserAdminView1 with the users matching the filters (0: any).</summary>
        public void fillDataSetWithUserView1(ref DataSetAdmin ds, int UserID, int GroupID, int LocationID, bool ShowUserFileSize)
        {
            SqlParameterCollection p = this.sqlDataAdapterUserAdminView1.SelectCommand.Parameters;
            p["@UserID"].Value = UserID;
            p["@GroupID"].Value = GroupID;
            p["@LocationID"].Value = LocationID;
            p["@ShowUserFileSize"].Value = ShowUserFileSize;
            fill(this.sqlDataAdapterUserAdminView1, ds);
        }

        /// <summary>Fills GroupAdminView1 (GroupID 0: all groups).</summary>
        public void fillDataSetWithGroupView1(ref DataSetAdmin ds, int GroupID)
        {
            this.sqlDataAdapterGroupAdminView1.SelectCommand.Parameters["@GroupID"].Value = GroupID;
            fill(this.sqlDataAdapterGroupAdminView1, ds);
        }

        /// <summary>Fills TrunkGroupAdminView1 (PortBundleID 0: all trunk groups).</summary>
        public void fillDataSetWithTrunkGroupView1(ref DataSetAdmin ds, int PortBundleID)
        {
            this.sqlDataAdapterTrunkGroupAdminView1.SelectCommand.Parameters["@PortBundleID"].Value = PortBundleID;
            fill(this.sqlDataAdapterTrunkGroupAdminView1, ds);
        }

        /// <summary>Fills TrunkAdminView1 (PortID 0: all trunks).</summary>
        public void fillDataSetWithTrunkView1(ref DataSetAdmin ds, int PortID)
        {
            this.sqlDataAdapterTrunkAdminView1.SelectCommand.Parameters["@PortID"].Value = PortID;
            fill(this.sqlDataAdapterTrunkAdminView1, ds);
        }

        /// <summary>Fills TrunkAdminView1 with the trunks whose number ranges hold the public number.</summary>
        public void fillDataSetWithTrunkView1(ref DataSetAdmin ds, string PublicNumber)
        {
            this.sqlDataAdapterTrunkAdminView1ByPublicNumber.SelectCommand.Parameters["@PublicNumber"].Value = PublicNumber;
            fill(this.sqlDataAdapterTrunkAdminView1ByPublicNumber, ds);
        }

        /// <summary>Fills SignalRelationView with the relations of the group and the user (0: any).</summary>
        public void fillDataSetWithSignalRelationsView(ref DataSetAdmin ds, int GroupID, int UserID)
        {
            this.sqlDataAdapterSignalRelationView.SelectCommand.Parameters["@GroupID"].Value = GroupID;
            this.sqlDataAdapterSignalRelationView.SelectCommand.Parameters["@UserID"].Value = UserID;
            fill(this.sqlDataAdapterSignalRelationView, ds);
        }

        /// <summary>Fills NumberRangeAdminView with the number ranges of the port (0: all ports).</summary>
        public void fillDataSetWithNumberRanges1(ref DataSetAdmin ds, int PortID)
        {
            this.sqlDataAdapterNumberRangeAdminView.SelectCommand.Parameters["@PortID"].Value = PortID;
            fill(this.sqlDataAdapterNumberRangeAdminView, ds);
        }

        public void fillDataSetWithWithNumberMappingAdminView(ref DataSetAdmin ds)
        {
            fill(this.sqlDataAdapterNumberMappingAdminView, ds);
        }

        public void fillDataSetWithRoutingTableAdminView(ref DataSetAdmin ds)
        {
            fill(this.sqlDataAdapterRoutingTableAdminView1, ds);
        }

        public void fillDataSetWithAutomaticRoutingTableAdminView(ref DataSetAdmin ds)
        {
            fill(this.sqlDataAdapterAutomaticRoutingTableAdminView, ds);
        }

        public void fillDataSetWithInternalAndExternalNumberView(ref DataSetAdmin ds)
        {
            fill(this.sqlDataAdapterInternalAndExternalNumbersView, ds);
        }

        /// <summary>Fills UsedSubstitutionNumbers with the substituted numbers the group uses.</summary>
        public void fillDataSetWithWithUsedSubstitutedNumbersByGroupID(ref DataSetAdmin ds, int GroupID)
        {
            this.sqlDataAdapterUsedSubstitutionNumbersByGroupID.SelectCommand.Parameters["@GroupID"].Value = GroupID;
            fill(this.sqlDataAdapterUsedSubstitutionNumbersByGroupID, ds);
        }

        /// <summary>Fills UsedSubstitutionNumbers with the substituted numbers the user uses.</summary>
        public void fillDataSetWithWithUsedSubstitutedNumbersByUserID(ref DataSetAdmin ds, int UserID)
        {
            this.sqlDataAdapterUsedSubstitutionNumbersByUserID.SelectCommand.Parameters["@UserID"].Value = UserID;
            fill(this.sqlDataAdapterUsedSubstitutionNumbersByUserID, ds);
        }

        /// <summary>Fills UsedSubstitutionNumbers with the numbers the internal number can call substituted.</summary>
        public void fillDataSetWithWithUsedSubstitutedNumbersByInternalNumberID(ref DataSetAdmin ds, int InternalNumberID)
        {
            this.sqlDataAdapterUsedSubstitutionNumbersByInternalNumberID.SelectCommand.Parameters["@InternalNumberID"].Value = InternalNumberID;
            fill(this.sqlDataAdapterUsedSubstitutionNumbersByInternalNumberID, ds);
        }

        #endregion

        #region Phone controller

        /// <summary>Fills PhoneController and its PhoneControllerAddressRange rows.</summary>
        public void fillDataSetWithPhoneController(DataSetAdmin ds, int PhoneControllerID)
        {
            this.sqlDataAdapterPhoneController.SelectCommand.Parameters["@PhoneControllerID"].Value = PhoneControllerID;
            this.sqlDataAdapterPhoneControllerAddressRange.SelectCommand.Parameters["@PhoneControllerID"].Value = PhoneControllerID;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterPhoneController, this.sqlDataAdapterPhoneControllerAddressRange);
        }

        /// <summary>Writes the phone controllers and their address ranges in one transaction.</summary>
        public void updateDataSetWithPhoneController(DataSetAdmin ds)
        {
            DMAdapters.Update(connectionManager, ds, this.sqlDataAdapterPhoneController, this.sqlDataAdapterPhoneControllerAddressRange);
        }

        #endregion

        #region Look-ups

        /// <summary>ID and number of every public number.</summary>
        public Dictionary<int, string> GetPublicNumbers()
        {
            return DMAdapters.Read(connectionManager, this.sqlCommandGetPublicNumbers, r => new KeyValuePair<int, string>(r.GetInt32(0), r.IsDBNull(1) ? null : r.GetString(1)))
                .ToDictionary(e => e.Key, e => e.Value);
        }

        /// <summary>The public numbers that depend on the port (reached through its number ranges).</summary>
        public List<string> GetDependantPublicNumbers(int PortID)
        {
            this.sqlCommandGetDependantPublicNumbers.Parameters["@PortID"].Value = PortID;
            return DMAdapters.Read(connectionManager, this.sqlCommandGetDependantPublicNumbers, r => r.GetString(0));
        }

        /// <summary>The public numbers that lie in the given port number range.</summary>
        public IList<string> GetDependantPublicNumbersByPortNumberRange(PortNumberRangeType NumberType, string CountryCode, string AreaCode, string HeadNumber, string TailNumberStart, string TailNumberEnd, string Realm)
        {
            SqlParameterCollection p = this.sqlCommandGetDependantPublicNumbersByPortNumberRange.Parameters;
            p["@NumberType"].Value = (int)NumberType;
            p["@CountryCode"].Value = CountryCode;
            p["@AreaCode"].Value = AreaCode;
            p["@HeadNumber"].Value = HeadNumber;
            p["@TailNumberStart"].Value = TailNumberStart;
            p["@TailNumberEnd"].Value = TailNumberEnd;
            p["@Realm"].Value = Realm;
            return DMAdapters.Read(connectionManager, this.sqlCommandGetDependantPublicNumbersByPortNumberRange, r => r.GetString(0));
        }

        /// <summary>The public numbers that depend on the stored port number range alone.</summary>
        public List<string> GetDirectlyDependantPublicNumbersByPortNumberRange(int PortNumberRangeID)
        {
            this.sqlCommandGetDirectlyDependantPublicNumbersByPortNumberRange.Parameters["@PortNumberRangeID"].Value = PortNumberRangeID;
            return DMAdapters.Read(connectionManager, this.sqlCommandGetDirectlyDependantPublicNumbersByPortNumberRange, r => r.GetString(0));
        }

        /// <summary>The connected sites that no sync port links to any more.</summary>
        public int[] GetLooseConnectedSiteIDs()
        {
            return DMAdapters.Read(connectionManager, this.sqlCommandGetLooseConnectedSiteIDs, r => r.GetInt32(0)).ToArray();
        }

        /// <summary>The number of conference rooms configured (table ConferenceRooms).</summary>
        public int GetNumberOfConferenceRooms()
        {
            object result = DMAdapters.Scalar(connectionManager, this.sqlCommandGetNumberOfConferenceRooms);
            return result == null ? 0 : (int)result;
        }

        #endregion

        private void fill(SqlDataAdapter adapter, DataSet ds)
        {
            DMAdapters.Fill(connectionManager, ds, adapter);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
    }
}
