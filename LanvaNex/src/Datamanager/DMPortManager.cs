using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the ports (trunks) as the port manager sees them (<see cref="DataSetPortManager"/>):
    /// each Port row with its trunk group's settings, and its parameters, number ranges, public
    /// numbers, the public access prefixes of its location and its trunk group's parameters and
    /// outgoing number replacements. The ports come from stored procedures; the subtables are
    /// read for the ports found.
    /// </summary>
    public partial class DMPortManager : Component
    {
        /// <summary>Value lists of getValueLists(); each set flag adds a table named after it.</summary>
        [Flags]
        public enum ValueLists : uint
        {
            None = 0,
            PortBundleID = (1 << 0),
            LocationID = (1 << 1),
            ALL = System.UInt32.MaxValue
        }

        /// <summary> the database connection manager.
        /// </summary>
        protected ConnectionManager connectionManager;

        private IContainer components = null;

        public DMPortManager()
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        public DMPortManager(string connectionString)
        {
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        public DMPortManager(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        /// <summary>Fills the ports of the trunk group type on every host.</summary>
        public void fillDataSetWithPorts(ref DataSetPortManager ds, PortBundleType portBundleType)
        {
            fillDataSetWithPorts(ref ds, portBundleType, "%", false);
        }

        /// <summary>
        /// Fills the ports of the trunk group type whose host matches (LIKE, "%" for all), with
        /// their subtables; clearDataSet empties ds first, else the ports are added to it.
        /// </summary>
        public void fillDataSetWithPorts(ref DataSetPortManager ds, PortBundleType portBundleType, string Host, bool clearDataSet)
        {
            if (clearDataSet)
                ds.Clear();
            this.sqlDataAdapterPorts.SelectCommand.Parameters["@PortBundleType"].Value = (short)portBundleType;
            this.sqlDataAdapterPorts.SelectCommand.Parameters["@Host"].Value = Host;
            fillPorts(this.sqlDataAdapterPorts, ds);
        }

        /// <summary>Fills the port of this ID with its subtables.</summary>
        public void fillDataSetWithPortsByPortID(ref DataSetPortManager ds, int PortID)
        {
            this.sqlDataAdapterPortByPortID.SelectCommand.Parameters["@PortID"].Value = PortID;
            fillPorts(this.sqlDataAdapterPortByPortID, ds);
        }

        /// <summary>Fills Port through the adapter, then the subtables of the ports in ds.</summary>
        private void fillPorts(SqlDataAdapter ports, DataSetPortManager ds)
        {
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                ports.Fill(ds);
                int[] portIDs = ds.Port.Rows.Cast<DataRow>().Select(r => (int)r["PortID"]).ToArray();
                int[] bundleIDs = ds.Port.Rows.Cast<DataRow>().Where(r => !r.IsNull("PortBundleID")).Select(r => (int)r["PortBundleID"]).ToArray();
                foreach (DataTable child in new DataTable[] { ds.PortParameters, ds.PortNumberRanges, ds.PortPublicNumbers, ds.LocationPAP, ds.PortBundleParameters, ds.PortBundleLineOutNumRepls })
                    child.Clear();
                fillIn(ds, this.sqlDataAdapterPortParameters, "PortID", portIDs);
                fillIn(ds, this.sqlDataAdapterPortNumberRanges, "PortID", portIDs);
                fillIn(ds, this.sqlDataAdapterPortPublicNumbers, "PortPublicNumbers.PortID", portIDs);
                fillIn(ds, this.sqlDataAdapterLocationPAP, "PortBundle.PortBundleID", bundleIDs);
                fillIn(ds, this.sqlDataAdapterPortBundleParameters, "PortBundleID", bundleIDs);
                fillIn(ds, this.sqlDataAdapterPortBundleLineOutNumRepls, "PortBundleID", bundleIDs);
            });
        }

        private static void fillIn(DataSet ds, SqlDataAdapter template, string column, int[] ids)
        {
            SqlDataAdapter da = DMAdapters.WhereIn(template, column, ids);
            if (da != null)
                da.Fill(ds);
        }

        /// <summary>Fills the port of this ID and its parameter of this name.</summary>
        public void fillDataSetWithPortParameters(DataSetPortManager ds, int PortID, string ParameterName)
        {
            this.sqlDataAdapterPortByPortID.SelectCommand.Parameters["@PortID"].Value = PortID;
            this.sqlDataAdapterPortParameterByName.SelectCommand.Parameters["@PortID"].Value = PortID;
            this.sqlDataAdapterPortParameterByName.SelectCommand.Parameters["@Name"].Value = ParameterName;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterPortByPortID, this.sqlDataAdapterPortParameterByName);
        }

        /// <summary>Writes the changed port parameters.</summary>
        public void updateDataSetPortParameters(DataSetPortManager ds)
        {
            DMAdapters.Update(connectionManager, ds, this.sqlDataAdapterPortParameters);
        }

        /// <summary>Fills CardPortIDs with the gateway card ports the ports of the host use.</summary>
        public void fillDataSetWithUsedCardPortIDs(DataSetPortManager ds, string Host)
        {
            this.sqlDataAdapterUsedCardPortIDs.SelectCommand.Parameters["@Host"].Value = Host;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterUsedCardPortIDs);
        }

        /// <summary>The value lists chosen; each a table (ID, name) named after its flag.</summary>
        public DataSet getValueLists(ValueLists valueLists)
        {
            DataSet ds = new DataSet();
            DMAdapters.Run(connectionManager, UserDbException.Err.LoadingDataFromDatabase, () =>
            {
                if ((valueLists & ValueLists.PortBundleID) != 0)
                    this.sqlDataAdapterValueListPortBundleID.Fill(ds, ValueLists.PortBundleID.ToString());
                if ((valueLists & ValueLists.LocationID) != 0)
                    this.sqlDataAdapterValueListLocationID.Fill(ds, ValueLists.LocationID.ToString());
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
