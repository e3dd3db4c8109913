/*
 * Creates the adapters DMPortManager reads ports with, all on one connection whose connection
 * string is not set here. Ports, a single port and the used card ports come from stored
 * procedures, filling tables Port and CardPortIDs. The two joined reads return the default result
 * table "Table", which TableMappings renames so they fill PortPublicNumbers and LocationPAP.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMPortManager: the ports with their trunk group settings come from
    // stored procedures; the subtables are read from their tables (PortPublicNumbers and
    // LocationPAP joined with the tables that give their columns).
    public partial class DMPortManager
    {
        private SqlConnection sqlConnection1;
        private SqlDataAdapter sqlDataAdapterPorts;
        private SqlDataAdapter sqlDataAdapterPortByPortID;
        private SqlDataAdapter sqlDataAdapterPortParameters;
        private SqlDataAdapter sqlDataAdapterPortParameterByName;
        private SqlDataAdapter sqlDataAdapterPortNumberRanges;
        /// <summary>
        /// The left outer join keeps a public number without an internal number, with the internal
        /// columns null.
        /// </summary>
        private SqlDataAdapter sqlDataAdapterPortPublicNumbers;
        /// <summary>
        /// A location with several bundles yields each of its prefixes once per bundle.
        /// </summary>
        private SqlDataAdapter sqlDataAdapterLocationPAP;
        private SqlDataAdapter sqlDataAdapterPortBundleParameters;
        private SqlDataAdapter sqlDataAdapterPortBundleLineOutNumRepls;
        private SqlDataAdapter sqlDataAdapterUsedCardPortIDs;
        private SqlDataAdapter sqlDataAdapterValueListPortBundleID;
        private SqlDataAdapter sqlDataAdapterValueListLocationID;

        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataSetPortManager schema = new DataSetPortManager();

            this.sqlDataAdapterPorts = DMAdapters.ProcedureAdapter(c, "Port", "dbo.ixtenex_getPorts",
                DMAdapters.P("@PortBundleType", SqlDbType.SmallInt), DMAdapters.P("@Host", SqlDbType.NVarChar));
            this.sqlDataAdapterPortByPortID = DMAdapters.ProcedureAdapter(c, "Port", "dbo.ixtenex_getPortByPortID",
                DMAdapters.P("@PortID", SqlDbType.Int));

            this.sqlDataAdapterPortParameters = DMAdapters.Table(c, schema.PortParameters, "PortParameters", "EntryID", null);
            this.sqlDataAdapterPortParameterByName = DMAdapters.Table(c, schema.PortParameters, "PortParameters", null,
                "(PortID = @PortID) AND (Name = @Name)", DMAdapters.P("@PortID", SqlDbType.Int), DMAdapters.P("@Name", SqlDbType.NVarChar));
            this.sqlDataAdapterPortNumberRanges = DMAdapters.Table(c, schema.PortNumberRanges, "PortNumberRanges", null, null);
            this.sqlDataAdapterPortBundleParameters = DMAdapters.Table(c, schema.PortBundleParameters, "PortBundleParameters", null, null);
            this.sqlDataAdapterPortBundleLineOutNumRepls = DMAdapters.Table(c, schema.PortBundleLineOutNumRepls, "PortBundleLineOutNumRepls", null, null);

            this.sqlDataAdapterPortPublicNumbers = new SqlDataAdapter(DMAdapters.Command(c,
                "SELECT PublicNumbers.Number AS PublicNumber, PortPublicNumbers.Hide AS HidePublic, InternalNumbers.Number AS InternalNumber, " +
                "InternalNumbers.Hide AS HideInternal, InternalNumbers.UserID, InternalNumbers.GroupID, PortPublicNumbers.PortID " +
                "FROM PortPublicNumbers INNER JOIN PublicNumbers ON (PublicNumbers.PublicNumberID = PortPublicNumbers.PublicNumberID) " +
                "LEFT OUTER JOIN InternalNumbers ON (InternalNumbers.InternalNumberID = PublicNumbers.InternalNumberID)"));
            this.sqlDataAdapterPortPublicNumbers.TableMappings.Add("Table", "PortPublicNumbers");
            this.sqlDataAdapterLocationPAP = new SqlDataAdapter(DMAdapters.Command(c,
                "SELECT PublicAccessPrefix.PublicAccessPrefixID, PublicAccessPrefix.Prefix, PublicAccessPrefix.LocationID, PortBundle.PortBundleID " +
                "FROM PublicAccessPrefix INNER JOIN PortBundle ON (PortBundle.LocationID = PublicAccessPrefix.LocationID)"));
            this.sqlDataAdapterLocationPAP.TableMappings.Add("Table", "LocationPAP");

            this.sqlDataAdapterUsedCardPortIDs = DMAdapters.ProcedureAdapter(c, "CardPortIDs", "dbo.ixtenex_getUsedCardPortIDs",
                DMAdapters.P("@Host", SqlDbType.NVarChar));

            this.sqlDataAdapterValueListPortBundleID = new SqlDataAdapter(DMAdapters.Command(c, "SELECT PortBundleID, Name FROM PortBundle ORDER BY Name"));
            this.sqlDataAdapterValueListLocationID = new SqlDataAdapter(DMAdapters.Command(c, "SELECT LocationID, Name FROM Locations ORDER BY Name"));
        }
    }
}
