/*
 * Builds the fax adapters and commands on one new connection; FaxChannelStatus reads FaxChannels
 * into its own table and has no write commands.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMFaxServer, written from its callers: the fax server settings with their
    // channels and printers, the client settings, the journal and the counts (see
    // DesignerComponents).
    public partial class DMFaxServer
    {
        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataSetFaxServer schema = new DataSetFaxServer();

            this.sqlDataAdapterServerSettings = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.FaxServerConfig, "FaxServerConfig", null), schema.FaxServerConfig, "FaxServerConfig", "ServerID", true);
            this.sqlDataAdapterFaxChannels = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.FaxChannels, "FaxChannels", null), schema.FaxChannels, "FaxChannels", "ChannelID", true);
            this.sqlDataAdapterFaxPrinters = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.FaxPrinters, "FaxPrinters", null), schema.FaxPrinters, "FaxPrinters", "PrinterID", true);
            this.sqlDataAdapterFaxChannelStatus = DesignerComponents.Select(c, schema.FaxChannelStatus, "FaxChannels", null);
            this.sqlCommandGetChannelByID = DMAdapters.Command(c, "SELECT ChannelID FROM FaxChannels WHERE (ChannelID = @ChannelID)",
                DMAdapters.P("@ChannelID", SqlDbType.Int));

            // The users with a fax number, their public numbers and fax forwardings (Type 0: fax
            // client, 1: e-mail address, 2: printer), the lists comma-separated.
            this.sqlDataAdapterFaxFwdTableView = DesignerComponents.Select(c,
                "SELECT Users.Name, InternalNumbers.Number, InternalNumbers.Hide, " +
                "STUFF((SELECT ', ' + PublicNumbers.Number FROM PublicNumbers WHERE (PublicNumbers.InternalNumberID = InternalNumbers.InternalNumberID) FOR XML PATH('')), 1, 2, '') AS PublicNumbers, " +
                "CAST(CASE WHEN EXISTS (SELECT FaxForwardingID FROM FaxForwarding WHERE (FaxForwarding.UserID = Users.UserID) AND (FaxForwarding.Type = 0)) THEN 1 ELSE 0 END AS bit) AS FaxClientForwarding, " +
                "STUFF((SELECT ', ' + FaxForwarding.Address FROM FaxForwarding WHERE (FaxForwarding.UserID = Users.UserID) AND (FaxForwarding.Type = 1) FOR XML PATH('')), 1, 2, '') AS EmailForwardings, " +
                "STUFF((SELECT ', ' + FaxForwarding.Address FROM FaxForwarding WHERE (FaxForwarding.UserID = Users.UserID) AND (FaxForwarding.Type = 2) FOR XML PATH('')), 1, 2, '') AS PrinterForwardings, " +
                "Users.UserID FROM Users INNER JOIN InternalNumbers ON InternalNumbers.UserID = Users.UserID WHERE (InternalNumbers.IsFaxNumber = 1) ORDER BY Users.Name");

            this.sqlDataAdapterFaxClientSettings = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.FaxClientLocalConfig, "FaxClientLocalConfig", "(UserID = @UserID)", DMAdapters.P("@UserID", SqlDbType.Int)),
                schema.FaxClientLocalConfig, "FaxClientLocalConfig", "SettingID", true);

            // @LimitDate NULL: no limit; the newest entries first (the caller may add TOP n).
            this.sqlDataAdapterFaxJournal = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.FaxJournal, "FaxJournal", "((@LimitDate IS NULL) OR ([Date] <= @LimitDate)) ORDER BY [Date] DESC",
                    DMAdapters.P("@LimitDate", SqlDbType.DateTime)),
                schema.FaxJournal, "FaxJournal", "JournalEntryID", true);
            this.sqlCommandDeleteFaxJournalUpToDate = DMAdapters.Command(c, "DELETE FROM FaxJournal WHERE ([Date] <= @LimitDate)",
                DMAdapters.P("@LimitDate", SqlDbType.DateTime));

            this.sqlCommandGetJobCount = DMAdapters.Command(c, "SELECT COUNT(JobID) FROM FaxJobs");
            this.sqlCommandGetNumberOfUsersWithFaxNumber = DMAdapters.Command(c,
                "SELECT COUNT(DISTINCT UserID) FROM InternalNumbers WHERE (IsFaxNumber = 1) AND (UserID IS NOT NULL)");
        }
    }
}
