/*
 * Builds every adapter and delete command of DMPortBundle on one shared connection, against the
 * tables of a fresh DataSetPortBundle; only the deletes and value lists are literal SQL.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMPortBundle, written from its callers: the master table PortBundle (all,
    // by ID, location, name and type) and its subtables, each with an adapter by its parent's ID
    // (written back) and a foreign adapter that SQLFactory restricts to the parents read (see
    // DesignerComponents).
    public partial class DMPortBundle
    {
        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataSetPortBundle schema = new DataSetPortBundle();

            this.sqlDataAdapterPortBundle = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.PortBundle, "PortBundle", null), schema.PortBundle, "PortBundle", "PortBundleID", true);
            this.sqlDataAdapterPortBundleSP = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.PortBundle, "PortBundle", null), schema.PortBundle, "PortBundle", "PortBundleID", true);
            this.sqlDataAdapterPortBundleByID = DesignerComponents.Select(c, schema.PortBundle, "PortBundle", "(PortBundleID = @PortBundleID)",
                DMAdapters.P("@PortBundleID", SqlDbType.Int));
            this.sqlDataAdapterPortBundleByLocationID = DesignerComponents.Select(c, schema.PortBundle, "PortBundle", "(LocationID = @LocationID)",
                DMAdapters.P("@LocationID", SqlDbType.Int));
            this.sqlDataAdapterPortBundleByName = DesignerComponents.Select(c, schema.PortBundle, "PortBundle", "(Name = @Name)",
                DMAdapters.P("@Name", SqlDbType.NVarChar));
            this.sqlDataAdapterPortBundleByType = DesignerComponents.Select(c, schema.PortBundle, "PortBundle", "(PortBundleType = @PortBundleType)",
                DMAdapters.P("@PortBundleType", SqlDbType.SmallInt));

            this.sqlDataAdapterRoutedNumbers = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.RoutedNumbers, "RoutedNumbers", "(PortBundleID = @PortBundleID)", DMAdapters.P("@PortBundleID", SqlDbType.Int)),
                schema.RoutedNumbers, "RoutedNumbers", "RoutedNumbersEntryID", true);
            this.sqlDataAdapterRoutedNumbersForForeign = DesignerComponents.Select(c, schema.RoutedNumbers, "RoutedNumbers", null);
            this.sqlDataAdapterTimeSlices = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.TimeSlices, "TimeSlices", null), schema.TimeSlices, "TimeSlices", "EntryID", true);
            this.sqlDataAdapterTimeSlicesForForeign = DesignerComponents.Select(c, schema.TimeSlices, "TimeSlices", null);
            this.sqlDataAdapterPort = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.Port, "Port", "(PortBundleID = @PortBundleID)", DMAdapters.P("@PortBundleID", SqlDbType.Int)),
                schema.Port, "Port", "PortID", true);
            this.sqlDataAdapterPortSP = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.Port, "Port", null), schema.Port, "Port", "PortID", true);
            this.sqlDataAdapterPortForForeignSelect = DesignerComponents.Select(c, schema.Port, "Port", null);
            this.sqlDataAdapterPortParameters = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.PortParameters, "PortParameters", null), schema.PortParameters, "PortParameters", "EntryID", true);
            this.sqlDataAdapterPortParametersForForeign = DesignerComponents.Select(c, schema.PortParameters, "PortParameters", null);
            this.sqlDataAdapterPortNumberRanges = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.PortNumberRanges, "PortNumberRanges", null), schema.PortNumberRanges, "PortNumberRanges", "PortNumberRangeID", true);
            this.sqlDataAdapterPortNumberRangesForForreign = DesignerComponents.Select(c, schema.PortNumberRanges, "PortNumberRanges", null);
            this.sqlDataAdapterPublishedItems = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.PublishedItems, "PublishedItems", null), schema.PublishedItems, "PublishedItems", "PublishedItemID", true);
            this.sqlDataAdapterPublishedItemsForForeign = DesignerComponents.Select(c, schema.PublishedItems, "PublishedItems", null);
            this.sqlDataAdapterOutNumRepl = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.PortBundleLineOutNumRepls, "PortBundleLineOutNumRepls", "(PortBundleID = @PortBundleID)", DMAdapters.P("@PortBundleID", SqlDbType.Int)),
                schema.PortBundleLineOutNumRepls, "PortBundleLineOutNumRepls", "EntryID", true);
            this.sqlDataAdapterOutNumReplForForeign = DesignerComponents.Select(c, schema.PortBundleLineOutNumRepls, "PortBundleLineOutNumRepls", null);
            this.sqlDataAdapterPortBundleParameters = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.PortBundleParameters, "PortBundleParameters", "(PortBundleID = @PortBundleID)", DMAdapters.P("@PortBundleID", SqlDbType.Int)),
                schema.PortBundleParameters, "PortBundleParameters", "EntryID", true);
            this.sqlDataAdapterPortBundleParametersForForeign = DesignerComponents.Select(c, schema.PortBundleParameters, "PortBundleParameters", null);

            // @PortID 0 reads the keys of every port.
            this.sqlDataAdapterPortPSK = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.PortPSK, "PortPSK", "(Type = @Type) AND ((@PortID = 0) OR (PortID = @PortID))",
                    DMAdapters.P("@Type", SqlDbType.SmallInt), DMAdapters.P("@PortID", SqlDbType.Int)),
                schema.PortPSK, "PortPSK", "PortID, Type", false);
            this.sqlDataAdapterRoutedNumberIDsByDescription = DesignerComponents.Select(c,
                "SELECT RoutedNumbersEntryID FROM RoutedNumbers WHERE (Description LIKE @Description)", DMAdapters.P("@Description", SqlDbType.NVarChar));

            this.sqlCommandDeleteRoutedNumber = DMAdapters.Command(c,
                "DELETE FROM TimeSlices WHERE (RoutedNumbersEntryID = @RoutedNumbersEntryID); DELETE FROM RoutedNumbers WHERE (RoutedNumbersEntryID = @RoutedNumbersEntryID)",
                DMAdapters.P("@RoutedNumbersEntryID", SqlDbType.Int));
            // DeleteRoutedNumbers(bundle): the time slices of the bundle's routed numbers, then the routed numbers.
            this.sqlCommandDeleteTimeSlicesByPortBundleID = DMAdapters.Command(c,
                "DELETE FROM TimeSlices WHERE (RoutedNumbersEntryID IN (SELECT RoutedNumbersEntryID FROM RoutedNumbers WHERE (PortBundleID = @PortBundleID)))",
                DMAdapters.P("@PortBundleID", SqlDbType.Int));
            this.sqlCommandDeletePortBundles = DMAdapters.Command(c, "DELETE FROM RoutedNumbers WHERE (PortBundleID = @PortBundleID)",
                DMAdapters.P("@PortBundleID", SqlDbType.Int));

            this.sqlDataAdapterValueListLocations = DesignerComponents.Select(c, "SELECT LocationID, Name FROM Locations ORDER BY Name");
            this.sqlDataAdapterValueListPublicNumber = DesignerComponents.Select(c, "SELECT PublicNumberID, Number FROM PublicNumbers ORDER BY Number");
            this.sqlDataAdapterValueListProfile = DesignerComponents.Select(c, "SELECT ProfileID, Name FROM Profiles ORDER BY Name");
            this.sqlDataAdapterValueListGroupID = DesignerComponents.Select(c, "SELECT GroupID, Name FROM Groups ORDER BY Name");
            this.sqlDataAdapterValueListUserID = DesignerComponents.Select(c, "SELECT UserID, Name FROM Users ORDER BY Name");
            this.sqlDataAdapterValueListPortBundle = DesignerComponents.Select(c, "SELECT PortBundleID, Name FROM PortBundle ORDER BY Name");
        }
    }
}
