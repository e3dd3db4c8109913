using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;

namespace LanvaNex.Datamanager {

    public partial class DMIppbxServer : System.ComponentModel.Component {

        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DMIppbxServer));
            this.sqlSelectCommand1 = new SqlCommand();
            this.sqlConnection1 = new SqlConnection();
            this.sqlDataAdapterNumberOwnerList = new SqlDataAdapter();
            this.sqlDataAdapterGetSignalDestinations = new SqlDataAdapter();
            this.sqlSelectCommand26 = new SqlCommand();
            this.sqlDataAdapterValueListUserID = new SqlDataAdapter();
            this.sqlSelectCommand25 = new SqlCommand();
            this.sqlDataAdapterValueListGroupID = new SqlDataAdapter();
            this.sqlSelectCommand22 = new SqlCommand();
            this.sqlSelectCommand2 = new SqlCommand();
            this.sqlDataAdapterValueListPortBundle = new SqlDataAdapter();
            this.sqlDataAdapterPhonebook = new SqlDataAdapter();
            this.sqlCommand1 = new SqlCommand();
            this.sqlSelectCommand3 = new SqlCommand();
            this.sqlDataAdapterPBXPhoneBookSP = new SqlDataAdapter();
            this.sqlCommandCanDialNumber = new SqlCommand();
            this.sqlSelectCommand4 = new SqlCommand();
            this.sqlDataAdapterGetMatchingRoutedNumbers = new SqlDataAdapter();
            this.sqlSelectCommand5 = new SqlCommand();
            this.sqlInsertCommand1 = new SqlCommand();
            this.sqlUpdateCommand2 = new SqlCommand();
            this.sqlDeleteCommand2 = new SqlCommand();
            this.sqlDataAdapterCurrentUserDevices = new SqlDataAdapter();
            this.sqlCommandRemoveCurrentUserDevice = new SqlCommand();
            this.sqlCommandDeleteAllCurrentUserDevices = new SqlCommand();
            this.sqlDataAdapterCurrentPortDevices = new SqlDataAdapter();
            this.sqlCommand2 = new SqlCommand();
            this.sqlCommand3 = new SqlCommand();
            this.sqlCommand4 = new SqlCommand();
            this.sqlCommand5 = new SqlCommand();
            this.sqlCommandDeleteCurrentPortDevice = new SqlCommand();
            this.sqlCommandDeleteAllCurrentPortDevices = new SqlCommand();
            this.sqlSelectCommand6 = new SqlCommand();
            this.sqlDataAdapterValueListPortID = new SqlDataAdapter();
            this.sqlSelectCommand7 = new SqlCommand();
            this.sqlInsertCommand2 = new SqlCommand();
            this.sqlUpdateCommand4 = new SqlCommand();
            this.sqlDeleteCommand4 = new SqlCommand();
            this.sqlDataAdapterSignalRelations = new SqlDataAdapter();
            this.sqlDataAdapterSignalRelationsByUserID = new SqlDataAdapter();
            this.sqlCommand16 = new SqlCommand();
            this.sqlCommand17 = new SqlCommand();
            this.sqlCommand18 = new SqlCommand();
            this.sqlCommand19 = new SqlCommand();
            this.sqlDataAdapterSignalRelationsByGroupID = new SqlDataAdapter();
            this.sqlCommand20 = new SqlCommand();
            this.sqlCommand21 = new SqlCommand();
            this.sqlCommand22 = new SqlCommand();
            this.sqlCommand23 = new SqlCommand();
            this.sqlDataAdapterSignalRelationsBySigRelID = new SqlDataAdapter();
            this.sqlCommand24 = new SqlCommand();
            this.sqlCommand25 = new SqlCommand();
            this.sqlCommand26 = new SqlCommand();
            this.sqlCommand27 = new SqlCommand();
            this.sqlCommandInitDataBase = new SqlCommand();
            this.sqlCommandGetNextRoutingChangeTime = new SqlCommand();
            this.sqlCommandGetNextRoutingChangeTimeForPort = new SqlCommand();
            this.sqlSelectCommand9 = new SqlCommand();
            this.sqlDataAdapterPorts = new SqlDataAdapter();
            this.sqlCommandPortIDByName = new SqlCommand();
            this.sqlCommandPortIDBySIPUserID = new SqlCommand();
            this.sqlCommandPortIDBySIPUserName = new SqlCommand();
            this.sqlSelectCommand10 = new SqlCommand();
            this.sqlInsertCommand3 = new SqlCommand();
            this.sqlUpdateCommand5 = new SqlCommand();
            this.sqlDeleteCommand5 = new SqlCommand();
            this.sqlDataAdapterPortBundleParameters = new SqlDataAdapter();
            this.sqlSelectCommand11 = new SqlCommand();
            this.sqlInsertCommand4 = new SqlCommand();
            this.sqlUpdateCommand6 = new SqlCommand();
            this.sqlDeleteCommand6 = new SqlCommand();
            this.sqlDataAdapterPortParameters = new SqlDataAdapter();
            this.sqlCommandSetLastLogin = new SqlCommand();
            this.sqlCommandGetLastLogin = new SqlCommand();
            this.sqlSelectCommand12 = new SqlCommand();
            this.sqlInsertCommand5 = new SqlCommand();
            this.sqlUpdateCommand7 = new SqlCommand();
            this.sqlDeleteCommand7 = new SqlCommand();
            this.sqlDataAdapterPortNumberRanges = new SqlDataAdapter();
            this.sqlSelectCommand13 = new SqlCommand();
            this.sqlInsertCommand6 = new SqlCommand();
            this.sqlUpdateCommand8 = new SqlCommand();
            this.sqlDeleteCommand8 = new SqlCommand();
            this.sqlDataAdapterPortBundleNumberRepls = new SqlDataAdapter();
            this.sqlCommandPortIDByPortID = new SqlCommand();
            this.sqlSelectCommand14 = new SqlCommand();
            this.sqlDataAdapterPortPublicNumbers = new SqlDataAdapter();
            this.sqlCommandPortsByMatchingNumber = new SqlCommand();
            this.sqlSelectCommand15 = new SqlCommand();
            this.sqlDataAdapterGetSignalSenders = new SqlDataAdapter();
            this.sqlCommandSetUserAutoLoginPhone = new SqlCommand();
            this.sqlCommandGetSchemaVersion = new SqlCommand();
            this.sqlDataAdapterProviderProfilesByPortBundleType = new SqlDataAdapter();
            this.sqlCommand6 = new SqlCommand();
            this.sqlCommand7 = new SqlCommand();
            this.sqlCommand28 = new SqlCommand();
            this.sqlCommand29 = new SqlCommand();
            this.sqlSelectCommand16 = new SqlCommand();
            this.sqlInsertCommand7 = new SqlCommand();
            this.sqlUpdateCommand9 = new SqlCommand();
            this.sqlDeleteCommand9 = new SqlCommand();
            this.sqlDataAdapterAllNumberProfiles = new SqlDataAdapter();
            this.sqlCommandPortIDByPortBundleID = new SqlCommand();
            this.sqlSelectCommand17 = new SqlCommand();
            this.sqlDataAdapterPortSelectionEx = new SqlDataAdapter();
            this.sqlSelectCommand18 = new SqlCommand();
            this.sqlDataAdapterUserNumberMapping = new SqlDataAdapter();
            this.sqlSelectCommand19 = new SqlCommand();
            this.sqlDataAdapterNamesByNumber = new SqlDataAdapter();
            this.sqlSelectCommand20 = new SqlCommand();
            this.sqlInsertCommand8 = new SqlCommand();
            this.sqlUpdateCommand10 = new SqlCommand();
            this.sqlDeleteCommand10 = new SqlCommand();
            this.sqlDataAdapterLCRRates = new SqlDataAdapter();
            this.sqlSelectCommand21 = new SqlCommand();
            this.sqlDataAdapterNTAccounts = new SqlDataAdapter();
            this.sqlDeleteCommand11 = new SqlCommand();
            this.sqlUpdateCommand11 = new SqlCommand();
            this.sqlInsertCommand9 = new SqlCommand();
            this.sqlSelectCommand23 = new SqlCommand();
            this.sqlDataAdapterCurrentUserDevicesSP = new SqlDataAdapter();
            this.sqlCommandMakeNumberCanonical = new SqlCommand();
            this.sqlCommandGetUTCDate = new SqlCommand();
            this.sqlSelectCommand24 = new SqlCommand();
            this.sqlDataAdapterUserByNameAndExistingFile = new SqlDataAdapter();
            this.sqlCommandGetUserIDByUserDeviceID = new SqlCommand();
            this.sqlCommandDeleteOldUserDevices = new SqlCommand();
            this.sqlCommandUpdateUserLastSignOfLife = new SqlCommand();
            this.sqlCommandUpdatePortsLastSignOfLife = new SqlCommand();
            this.sqlCommand38 = new SqlCommand();
            this.sqlCommandDeleteOldPortDevices = new SqlCommand();
            this.sqlDataAdapterAllNtAccounts = new SqlDataAdapter();
            this.sqlDeleteCommand = new SqlCommand();
            this.sqlInsertCommand10 = new SqlCommand();
            this.sqlCommand39 = new SqlCommand();
            this.sqlUpdateCommand = new SqlCommand();
            this.sqlDataAdapterALLMINS = new SqlDataAdapter();
            this.sqlCommand41 = new SqlCommand();
            this.sqlCommand42 = new SqlCommand();
            this.sqlSelectCommand27 = new SqlCommand();
            this.sqlDataAdapterPortSelection = new SqlDataAdapter();
            this.sqlDataAdapterUserInternalNumbers = new SqlDataAdapter();
            this.sqlCommand40 = new SqlCommand();
            this.sqlDataAdapterUserPublicNumbers = new SqlDataAdapter();
            this.sqlSelectCommand8 = new SqlCommand();
            this.sqlDataAdapterSignalRelationsBySiteID = new SqlDataAdapter();
            this.sqlCommand43 = new SqlCommand();
            this.sqlCommand44 = new SqlCommand();
            this.sqlCommand45 = new SqlCommand();
            this.sqlCommand46 = new SqlCommand();
            this.sqlDataAdapterAllSignalRelationsBySiteIDAggregated = new SqlDataAdapter();
            this.sqlCommand49 = new SqlCommand();
            this.sqlSelectCommand29 = new SqlCommand();
            this.sqlDataAdapterIsCallAllowed = new SqlDataAdapter();
            this.sqlCommandInitDatabaseDeletePortDevices = new SqlCommand();
            this.sqlCommandInitDatabaseDeleteUserDevices = new SqlCommand();
            this.sqlCommandGetUserCount = new SqlCommand();
            this.sqlDataAdapterSimpleNumberOwnerList = new SqlDataAdapter();
            this.sqlCommand47 = new SqlCommand();
            this.sqlCommandMatchingPublicNumber = new SqlCommand();
            this.sqlDataAdapterGetNumberPossibleHits = new SqlDataAdapter();
            this.sqlCommand48 = new SqlCommand();
            // 
            // sqlSelectCommand1
            // 
            this.sqlSelectCommand1.CommandText = "dbo.ixtenex_getOwnerListFromNumber";
            this.sqlSelectCommand1.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand1.Connection = this.sqlConnection1;
            this.sqlSelectCommand1.Parameters.AddRange(new SqlParameter[] {
                ReturnValueParameter(SqlDbType.Int, 4),
                new SqlParameter("@callingPartyID", SqlDbType.Int, 4),
                new SqlParameter("@callingPartyType", SqlDbType.Int, 4),
                new SqlParameter("@number", SqlDbType.NVarChar, 128),
                new SqlParameter("@publicNumbers", SqlDbType.Bit, 1),
                new SqlParameter("@internalNumbers", SqlDbType.Bit, 1),
                new SqlParameter("@mobileNumbers", SqlDbType.Bit, 1),
                new SqlParameter("@externalNumbers", SqlDbType.Bit, 1),
                InputOutputParameter("@possibleHits", SqlDbType.Int, 4),
                InputOutputParameter("@isNumberConfiguredOnAnyTrunk", SqlDbType.Bit, 1)});
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=(localdb)\\mssqllocaldb;Initial Catalog=IpPbx.Database;Integrated Security=True;Pooling=False;Encrypt=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlDataAdapterNumberOwnerList
            // 
            this.sqlDataAdapterNumberOwnerList.SelectCommand = this.sqlSelectCommand1;
            this.sqlDataAdapterNumberOwnerList.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "NumberOwnerList", "MatchType", "Position", "UserID", "CallingType", "CallingTimeout", "Number", "NumberAccessGranted", "GroupID", "InternalNumber", "IsFaxNumber", "PortID", "IsMemCallAllowed", "Hops", "PortBundleID")});
            // 
            // sqlDataAdapterGetSignalDestinations
            // 
            this.sqlDataAdapterGetSignalDestinations.SelectCommand = this.sqlSelectCommand26;
            this.sqlDataAdapterGetSignalDestinations.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "ixtenex_getSignalReceiver", "SignaltoUserid", "SignalToSiteId")});
            // 
            // sqlSelectCommand26
            // 
            this.sqlSelectCommand26.CommandText = "dbo.ixtenex_getSignalReceiver";
            this.sqlSelectCommand26.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand26.Connection = this.sqlConnection1;
            this.sqlSelectCommand26.Parameters.AddRange(new SqlParameter[] {
                ReturnValueParameter(SqlDbType.Int, 4),
                new SqlParameter("@userId", SqlDbType.Int, 4),
                new SqlParameter("@type", SqlDbType.Int, 4),
                new SqlParameter("@bOnlyLocal", SqlDbType.Bit, 1)});
            // 
            // sqlDataAdapterValueListUserID
            // 
            this.sqlDataAdapterValueListUserID.SelectCommand = this.sqlSelectCommand25;
            this.sqlDataAdapterValueListUserID.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "Users", "UserID", "Name", "Comment")});
            // 
            // sqlSelectCommand25
            // 
            this.sqlSelectCommand25.CommandText = "SELECT     UserID, Name, Comment\r\nFROM         Users\r\nORDER BY Name";
            this.sqlSelectCommand25.Connection = this.sqlConnection1;
            // 
            // sqlDataAdapterValueListGroupID
            // 
            this.sqlDataAdapterValueListGroupID.SelectCommand = this.sqlSelectCommand22;
            this.sqlDataAdapterValueListGroupID.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "Groups", "GroupID", "Name", "Comment")});
            // 
            // sqlSelectCommand22
            // 
            this.sqlSelectCommand22.CommandText = "SELECT     GroupID, Name, Comment\r\nFROM         Groups";
            this.sqlSelectCommand22.Connection = this.sqlConnection1;
            // 
            // sqlSelectCommand2
            // 
            this.sqlSelectCommand2.CommandText = "SELECT     PortBundleID, Name, Description\r\nFROM         PortBundle";
            this.sqlSelectCommand2.Connection = this.sqlConnection1;
            // 
            // sqlDataAdapterValueListPortBundle
            // 
            this.sqlDataAdapterValueListPortBundle.SelectCommand = this.sqlSelectCommand2;
            this.sqlDataAdapterValueListPortBundle.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "PortBundle", "PortBundleID", "Name", "Description")});
            // 
            // sqlDataAdapterPhonebook
            // 
            this.sqlDataAdapterPhonebook.SelectCommand = this.sqlCommand1;
            this.sqlDataAdapterPhonebook.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "ixtenex_getPBXPhoneBook", "UserId", "Name", "Number", "Hide")});
            // 
            // sqlCommand1
            // 
            this.sqlCommand1.CommandText = "[ixtenex_getPBXPhoneBook]";
            this.sqlCommand1.CommandType = CommandType.StoredProcedure;
            this.sqlCommand1.Connection = this.sqlConnection1;
            this.sqlCommand1.Parameters.AddRange(new SqlParameter[] {
                ReturnValueParameter(SqlDbType.Int, 4),
                new SqlParameter("@UserName", SqlDbType.NVarChar, 80),
                new SqlParameter("@bShowHidden", SqlDbType.Int, 4)});
            // 
            // sqlSelectCommand3
            // 
            this.sqlSelectCommand3.CommandText = "dbo.ixtenex_getPBXPhoneBook";
            this.sqlSelectCommand3.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand3.Connection = this.sqlConnection1;
            this.sqlSelectCommand3.Parameters.AddRange(new SqlParameter[] {
                ReturnValueParameter(SqlDbType.Int, 4),
                new SqlParameter("@UserName", SqlDbType.NVarChar, 80),
                new SqlParameter("@bShowHidden", SqlDbType.Int, 4)});
            // 
            // sqlDataAdapterPBXPhoneBookSP
            // 
            this.sqlDataAdapterPBXPhoneBookSP.SelectCommand = this.sqlSelectCommand3;
            this.sqlDataAdapterPBXPhoneBookSP.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "PBXPhonebook", "UserID", "Name", "Number", "Hide", "Editable", "Description", "EditableEntryID")});
            // 
            // sqlCommandCanDialNumber
            // 
            this.sqlCommandCanDialNumber.CommandText = "ixtenex_canDialNumber";
            this.sqlCommandCanDialNumber.CommandType = CommandType.StoredProcedure;
            this.sqlCommandCanDialNumber.Connection = this.sqlConnection1;
            this.sqlCommandCanDialNumber.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@UserID", SqlDbType.Int),
                new SqlParameter("@Number", SqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 30, "", DataRowVersion.Current, null),
                new SqlParameter("@RETURN", SqlDbType.Bit, 0, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null)});
            // 
            // sqlSelectCommand4
            // 
            this.sqlSelectCommand4.CommandText = "dbo.ixtenex_getMatchingPortBundles";
            this.sqlSelectCommand4.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand4.Connection = this.sqlConnection1;
            this.sqlSelectCommand4.Parameters.AddRange(new SqlParameter[] {
                ReturnValueParameter(SqlDbType.Int, 4),
                new SqlParameter("@CallingPartyID", SqlDbType.Int, 4),
                new SqlParameter("@CallingPartyType", SqlDbType.Int, 4),
                new SqlParameter("@rawNumber", SqlDbType.NVarChar, 128),
                new SqlParameter("@number", SqlDbType.NVarChar, 128),
                new SqlParameter("@CallingNumber", SqlDbType.NVarChar, 128),
                new SqlParameter("@DateTimeUTC", SqlDbType.DateTime, 8),
                new SqlParameter("@ReturnAllPossible", SqlDbType.Bit, 1),
                new SqlParameter("@ServerInternalNumberRepresentation", SqlDbType.NVarChar, 128),
                InputOutputParameter("@possibleHits", SqlDbType.Int, 4),
                InputOutputParameter("@possiblePrefixHits", SqlDbType.Int, 4),
                InputOutputParameter("@resultNumber", SqlDbType.VarChar, 128)});
            // 
            // sqlDataAdapterGetMatchingRoutedNumbers
            // 
            this.sqlDataAdapterGetMatchingRoutedNumbers.SelectCommand = this.sqlSelectCommand4;
            this.sqlDataAdapterGetMatchingRoutedNumbers.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "ixtenex_getMatchingPortBundles", "RoutingAccessGranted", "Priority", "NoFurtherRetries", "Prefix", "ItemID", "NumberFilter", "Retries", "Description", "PublicAccessPrefix", "PortAccessPrefix", "MatchType", "NumberAccessGranted"),
                TableMapping("Table1", "Table1", "RoutingAccessGranted", "Priority", "NoFurtherRetries", "Prefix", "ItemID", "NumberFilter", "Retries", "Description", "PublicAccessPrefix", "PortAccessPrefix", "MatchType", "NumberAccessGranted", "NumberFilterLen"),
                TableMapping("Table2", "Table2", "RoutingAccessGranted", "Priority", "NoFurtherRetries", "Prefix", "ItemID", "NumberFilter", "Retries", "Description", "PublicAccessPrefix", "PortAccessPrefix", "MatchType", "NumberAccessGranted", "NumberFilterLen")});
            // 
            // sqlSelectCommand5
            // 
            this.sqlSelectCommand5.CommandText = resources.GetString("sqlSelectCommand5.CommandText");
            this.sqlSelectCommand5.Connection = this.sqlConnection1;
            this.sqlSelectCommand5.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@UserID", SqlDbType.Int, 4, "UserID"),
                new SqlParameter("@Server", SqlDbType.NVarChar, 128, "Server")});
            // 
            // sqlInsertCommand1
            // 
            this.sqlInsertCommand1.CommandText = resources.GetString("sqlInsertCommand1.CommandText");
            this.sqlInsertCommand1.Connection = this.sqlConnection1;
            this.sqlInsertCommand1.Parameters.AddRange(DeviceValueParameters("UserID", SqlDbType.Char));
            // 
            // sqlUpdateCommand2
            // 
            this.sqlUpdateCommand2.CommandText = resources.GetString("sqlUpdateCommand2.CommandText");
            this.sqlUpdateCommand2.Connection = this.sqlConnection1;
            this.sqlUpdateCommand2.Parameters.AddRange(Combine(
                DeviceValueParameters("UserID", SqlDbType.Char),
                DeviceOriginalParameters("UserID", SqlDbType.Char)));
            // 
            // sqlDeleteCommand2
            // 
            this.sqlDeleteCommand2.CommandText = resources.GetString("sqlDeleteCommand2.CommandText");
            this.sqlDeleteCommand2.Connection = this.sqlConnection1;
            this.sqlDeleteCommand2.Parameters.AddRange(DeviceOriginalParameters("UserID", SqlDbType.Char));
            // 
            // sqlDataAdapterCurrentUserDevices
            // 
            this.sqlDataAdapterCurrentUserDevices.DeleteCommand = this.sqlDeleteCommand2;
            this.sqlDataAdapterCurrentUserDevices.InsertCommand = this.sqlInsertCommand1;
            this.sqlDataAdapterCurrentUserDevices.SelectCommand = this.sqlSelectCommand5;
            this.sqlDataAdapterCurrentUserDevices.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "CurrentUserDevices", "EntryID", "UserID", "Version", "IPAddress", "MACAddress", "LoginTime", "DeviceType", "CTIMaster", "Server", "LastSignOfLife")});
            this.sqlDataAdapterCurrentUserDevices.UpdateCommand = this.sqlUpdateCommand2;
            // 
            // sqlCommandRemoveCurrentUserDevice
            // 
            this.sqlCommandRemoveCurrentUserDevice.CommandText = "DELETE FROM CurrentUserDevices\r\nWHERE     (EntryID = @EntryID)";
            this.sqlCommandRemoveCurrentUserDevice.Connection = this.sqlConnection1;
            this.sqlCommandRemoveCurrentUserDevice.Parameters.AddRange(new SqlParameter[] {
                OriginalParameter("@EntryID", SqlDbType.UniqueIdentifier, "EntryID", 16)});
            // 
            // sqlCommandDeleteAllCurrentUserDevices
            // 
            this.sqlCommandDeleteAllCurrentUserDevices.CommandText = "DELETE FROM CurrentUserDevices\r\nWHERE     (Server = @Server)";
            this.sqlCommandDeleteAllCurrentUserDevices.Connection = this.sqlConnection1;
            this.sqlCommandDeleteAllCurrentUserDevices.Parameters.AddRange(new SqlParameter[] {
                OriginalParameter("@Server", SqlDbType.NVarChar, "Server", 128)});
            // 
            // sqlDataAdapterCurrentPortDevices
            // 
            this.sqlDataAdapterCurrentPortDevices.DeleteCommand = this.sqlCommand2;
            this.sqlDataAdapterCurrentPortDevices.InsertCommand = this.sqlCommand3;
            this.sqlDataAdapterCurrentPortDevices.SelectCommand = this.sqlCommand4;
            this.sqlDataAdapterCurrentPortDevices.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "CurrentPortDevices", "EntryID", "PortID", "Version", "IPAddress", "MACAddress", "LoginTime", "DeviceType", "CTIMaster", "Server", "LastSignOfLife")});
            this.sqlDataAdapterCurrentPortDevices.UpdateCommand = this.sqlCommand5;
            // 
            // sqlCommand2
            // 
            this.sqlCommand2.CommandText = resources.GetString("sqlCommand2.CommandText");
            this.sqlCommand2.Connection = this.sqlConnection1;
            this.sqlCommand2.Parameters.AddRange(DeviceOriginalParameters("PortID", SqlDbType.VarChar));
            // 
            // sqlCommand3
            // 
            this.sqlCommand3.CommandText = resources.GetString("sqlCommand3.CommandText");
            this.sqlCommand3.Connection = this.sqlConnection1;
            this.sqlCommand3.Parameters.AddRange(DeviceValueParameters("PortID", SqlDbType.VarChar));
            // 
            // sqlCommand4
            // 
            this.sqlCommand4.CommandText = resources.GetString("sqlCommand4.CommandText");
            this.sqlCommand4.Connection = this.sqlConnection1;
            this.sqlCommand4.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@PortID", SqlDbType.Int, 4, "PortID"),
                new SqlParameter("@Server", SqlDbType.NVarChar, 120, "Server")});
            // 
            // sqlCommand5
            // 
            this.sqlCommand5.CommandText = resources.GetString("sqlCommand5.CommandText");
            this.sqlCommand5.Connection = this.sqlConnection1;
            this.sqlCommand5.Parameters.AddRange(Combine(
                DeviceValueParameters("PortID", SqlDbType.VarChar),
                DeviceOriginalParameters("PortID", SqlDbType.VarChar)));
            // 
            // sqlCommandDeleteCurrentPortDevice
            // 
            this.sqlCommandDeleteCurrentPortDevice.CommandText = "DELETE FROM CurrentPortDevices\r\nWHERE     (EntryID = @EntryID)";
            this.sqlCommandDeleteCurrentPortDevice.Connection = this.sqlConnection1;
            this.sqlCommandDeleteCurrentPortDevice.Parameters.AddRange(new SqlParameter[] {
                OriginalParameter("@EntryID", SqlDbType.UniqueIdentifier, "EntryID", 16)});
            // 
            // sqlCommandDeleteAllCurrentPortDevices
            // 
            this.sqlCommandDeleteAllCurrentPortDevices.CommandText = "DELETE FROM CurrentPortDevices\r\nWHERE     (Server = @Server)";
            this.sqlCommandDeleteAllCurrentPortDevices.Connection = this.sqlConnection1;
            this.sqlCommandDeleteAllCurrentPortDevices.Parameters.AddRange(new SqlParameter[] {
                OriginalParameter("@Server", SqlDbType.NVarChar, "Server", 120)});
            // 
            // sqlSelectCommand6
            // 
            this.sqlSelectCommand6.CommandText = "SELECT     PortID, Name, Description\r\nFROM         Port";
            this.sqlSelectCommand6.Connection = this.sqlConnection1;
            // 
            // sqlDataAdapterValueListPortID
            // 
            this.sqlDataAdapterValueListPortID.SelectCommand = this.sqlSelectCommand6;
            this.sqlDataAdapterValueListPortID.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "Port", "PortID", "Name", "Description")});
            // 
            // sqlSelectCommand7
            // 
            this.sqlSelectCommand7.CommandText = "SELECT     SignalRelations.*\r\nFROM         SignalRelations";
            this.sqlSelectCommand7.Connection = this.sqlConnection1;
            // 
            // sqlInsertCommand2
            // 
            this.sqlInsertCommand2.CommandText = resources.GetString("sqlInsertCommand2.CommandText");
            this.sqlInsertCommand2.Connection = this.sqlConnection1;
            this.sqlInsertCommand2.Parameters.AddRange(SignalRelationValueParameters());
            // 
            // sqlUpdateCommand4
            // 
            this.sqlUpdateCommand4.CommandText = resources.GetString("sqlUpdateCommand4.CommandText");
            this.sqlUpdateCommand4.Connection = this.sqlConnection1;
            this.sqlUpdateCommand4.Parameters.AddRange(SignalRelationUpdateParameters());
            // 
            // sqlDeleteCommand4
            // 
            this.sqlDeleteCommand4.CommandText = resources.GetString("sqlDeleteCommand4.CommandText");
            this.sqlDeleteCommand4.Connection = this.sqlConnection1;
            this.sqlDeleteCommand4.Parameters.AddRange(SignalRelationOriginalParameters());
            // 
            // sqlDataAdapterSignalRelations
            // 
            this.sqlDataAdapterSignalRelations.DeleteCommand = this.sqlDeleteCommand4;
            this.sqlDataAdapterSignalRelations.InsertCommand = this.sqlInsertCommand2;
            this.sqlDataAdapterSignalRelations.SelectCommand = this.sqlSelectCommand7;
            this.sqlDataAdapterSignalRelations.TableMappings.AddRange(new DataTableMapping[] {
                SignalRelationsMapping()});
            this.sqlDataAdapterSignalRelations.UpdateCommand = this.sqlUpdateCommand4;
            // 
            // sqlDataAdapterSignalRelationsByUserID
            // 
            this.sqlDataAdapterSignalRelationsByUserID.DeleteCommand = this.sqlCommand16;
            this.sqlDataAdapterSignalRelationsByUserID.InsertCommand = this.sqlCommand17;
            this.sqlDataAdapterSignalRelationsByUserID.SelectCommand = this.sqlCommand18;
            this.sqlDataAdapterSignalRelationsByUserID.TableMappings.AddRange(new DataTableMapping[] {
                SignalRelationsMapping()});
            this.sqlDataAdapterSignalRelationsByUserID.UpdateCommand = this.sqlCommand19;
            // 
            // sqlCommand16
            // 
            this.sqlCommand16.CommandText = resources.GetString("sqlCommand16.CommandText");
            this.sqlCommand16.Connection = this.sqlConnection1;
            this.sqlCommand16.Parameters.AddRange(SignalRelationOriginalParameters());
            // 
            // sqlCommand17
            // 
            this.sqlCommand17.CommandText = resources.GetString("sqlCommand17.CommandText");
            this.sqlCommand17.Connection = this.sqlConnection1;
            this.sqlCommand17.Parameters.AddRange(SignalRelationValueParameters());
            // 
            // sqlCommand18
            // 
            this.sqlCommand18.CommandText = resources.GetString("sqlCommand18.CommandText");
            this.sqlCommand18.Connection = this.sqlConnection1;
            this.sqlCommand18.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@UserID", SqlDbType.Int, 4, "UserId"),
                new SqlParameter("@SiteID", SqlDbType.Int, 4, "SiteId"),
                new SqlParameter("@bBothDirections", SqlDbType.VarChar, 1024)});
            // 
            // sqlCommand19
            // 
            this.sqlCommand19.CommandText = resources.GetString("sqlCommand19.CommandText");
            this.sqlCommand19.Connection = this.sqlConnection1;
            this.sqlCommand19.Parameters.AddRange(SignalRelationUpdateParameters());
            // 
            // sqlDataAdapterSignalRelationsByGroupID
            // 
            this.sqlDataAdapterSignalRelationsByGroupID.DeleteCommand = this.sqlCommand20;
            this.sqlDataAdapterSignalRelationsByGroupID.InsertCommand = this.sqlCommand21;
            this.sqlDataAdapterSignalRelationsByGroupID.SelectCommand = this.sqlCommand22;
            this.sqlDataAdapterSignalRelationsByGroupID.TableMappings.AddRange(new DataTableMapping[] {
                SignalRelationsMapping()});
            this.sqlDataAdapterSignalRelationsByGroupID.UpdateCommand = this.sqlCommand23;
            // 
            // sqlCommand20
            // 
            this.sqlCommand20.CommandText = resources.GetString("sqlCommand20.CommandText");
            this.sqlCommand20.Connection = this.sqlConnection1;
            this.sqlCommand20.Parameters.AddRange(SignalRelationOriginalParameters());
            // 
            // sqlCommand21
            // 
            this.sqlCommand21.CommandText = resources.GetString("sqlCommand21.CommandText");
            this.sqlCommand21.Connection = this.sqlConnection1;
            this.sqlCommand21.Parameters.AddRange(SignalRelationValueParameters());
            // 
            // sqlCommand22
            // 
            this.sqlCommand22.CommandText = resources.GetString("sqlCommand22.CommandText");
            this.sqlCommand22.Connection = this.sqlConnection1;
            this.sqlCommand22.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@GroupID", SqlDbType.Int, 4, "GroupId"),
                new SqlParameter("@SiteID", SqlDbType.Int, 4, "SiteId"),
                new SqlParameter("@bBothDirections", SqlDbType.VarChar, 1024)});
            // 
            // sqlCommand23
            // 
            this.sqlCommand23.CommandText = resources.GetString("sqlCommand23.CommandText");
            this.sqlCommand23.Connection = this.sqlConnection1;
            this.sqlCommand23.Parameters.AddRange(SignalRelationUpdateParameters());
            // 
            // sqlDataAdapterSignalRelationsBySigRelID
            // 
            this.sqlDataAdapterSignalRelationsBySigRelID.DeleteCommand = this.sqlCommand24;
            this.sqlDataAdapterSignalRelationsBySigRelID.InsertCommand = this.sqlCommand25;
            this.sqlDataAdapterSignalRelationsBySigRelID.SelectCommand = this.sqlCommand26;
            this.sqlDataAdapterSignalRelationsBySigRelID.TableMappings.AddRange(new DataTableMapping[] {
                SignalRelationsMapping()});
            this.sqlDataAdapterSignalRelationsBySigRelID.UpdateCommand = this.sqlCommand27;
            // 
            // sqlCommand24
            // 
            this.sqlCommand24.CommandText = resources.GetString("sqlCommand24.CommandText");
            this.sqlCommand24.Connection = this.sqlConnection1;
            this.sqlCommand24.Parameters.AddRange(SignalRelationOriginalParameters());
            // 
            // sqlCommand25
            // 
            this.sqlCommand25.CommandText = resources.GetString("sqlCommand25.CommandText");
            this.sqlCommand25.Connection = this.sqlConnection1;
            this.sqlCommand25.Parameters.AddRange(SignalRelationValueParameters());
            // 
            // sqlCommand26
            // 
            this.sqlCommand26.CommandText = "SELECT        SigRelID, UserId, GroupId, Type, SignalToUserId, SignalToGroupId, SignalToSiteId, SiteId, GlobalID\r\nFROM            SignalRelations\r\nWHERE        (SigRelID = @SigRelID)";
            this.sqlCommand26.Connection = this.sqlConnection1;
            this.sqlCommand26.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@SigRelID", SqlDbType.Int, 4, "SigRelID")});
            // 
            // sqlCommand27
            // 
            this.sqlCommand27.CommandText = resources.GetString("sqlCommand27.CommandText");
            this.sqlCommand27.Connection = this.sqlConnection1;
            this.sqlCommand27.Parameters.AddRange(SignalRelationUpdateParameters());
            // 
            // sqlCommandInitDataBase
            // 
            this.sqlCommandInitDataBase.CommandText = "ixtenex_InitDatabase";
            this.sqlCommandInitDataBase.CommandType = CommandType.StoredProcedure;
            this.sqlCommandInitDataBase.Connection = this.sqlConnection1;
            // 
            // sqlCommandGetNextRoutingChangeTime
            // 
            this.sqlCommandGetNextRoutingChangeTime.CommandText = resources.GetString("sqlCommandGetNextRoutingChangeTime.CommandText");
            this.sqlCommandGetNextRoutingChangeTime.Connection = this.sqlConnection1;
            this.sqlCommandGetNextRoutingChangeTime.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@DayOfWeek", SqlDbType.Int),
                new SqlParameter("@MinuteOfDay", SqlDbType.Int)});
            // 
            // sqlCommandGetNextRoutingChangeTimeForPort
            // 
            this.sqlCommandGetNextRoutingChangeTimeForPort.CommandText = resources.GetString("sqlCommandGetNextRoutingChangeTimeForPort.CommandText");
            this.sqlCommandGetNextRoutingChangeTimeForPort.Connection = this.sqlConnection1;
            this.sqlCommandGetNextRoutingChangeTimeForPort.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@DayOfWeek", SqlDbType.Int),
                new SqlParameter("@MinuteOfDay", SqlDbType.Int),
                new SqlParameter("@PortID", SqlDbType.Int, 4)});
            // 
            // sqlSelectCommand9
            // 
            this.sqlSelectCommand9.CommandText = resources.GetString("sqlSelectCommand9.CommandText");
            this.sqlSelectCommand9.Connection = this.sqlConnection1;
            // 
            // sqlDataAdapterPorts
            // 
            this.sqlDataAdapterPorts.SelectCommand = this.sqlSelectCommand9;
            this.sqlDataAdapterPorts.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "Port", "PortID", "PortBundleID", "PortName", "Host", "NonMatchingNumberBehavior", "NonMatchingNumberCallingNumber", "MaxIncommingCalls", "MaxOutgoingCalls", "MaxCalls", "Enabled", "PortDescription", "CodecG711", "CodecG729", "CodecT38", "MasterPBXPublicAccessPrefix", "LocationID", "ProfileID", "PortBundleName", "EnableLCR", "AccessPrefix", "PortBundleType", "ProviderID", "CustomProviderSettingsEnabled", "ProviderSettingsName", "PortBundleDescription", "OutBoundCalledNumberConversion", "OutBoundCallingNumberConversion", "InBoundCalledNumberConversion", "InBoundCallingNumberConversion", "EnableCallRecording", "Name", "CodecG722", "PSK_S", "MediaEncryptionType", "SiteConnectionType", "TransportDataType", "SyncDataType", "CodecTransparent", "NoSupportOfInitialInvitesWithG711AndT38", "SupportsFaxmethod3", "CodecG711_A_law", "CodecPreferenceMode")});
            // 
            // sqlCommandPortIDByName
            // 
            this.sqlCommandPortIDByName.CommandText = "SELECT     PortID\r\nFROM         Port\r\nWHERE     (Name = @Name)";
            this.sqlCommandPortIDByName.Connection = this.sqlConnection1;
            this.sqlCommandPortIDByName.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@Name", SqlDbType.NVarChar, 50, "Name")});
            // 
            // sqlCommandPortIDBySIPUserID
            // 
            this.sqlCommandPortIDBySIPUserID.CommandText = resources.GetString("sqlCommandPortIDBySIPUserID.CommandText");
            this.sqlCommandPortIDBySIPUserID.Connection = this.sqlConnection1;
            this.sqlCommandPortIDBySIPUserID.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@SIPUserID", SqlDbType.NVarChar, 256, "ValueString"),
                new SqlParameter("@PortBundleType1", SqlDbType.SmallInt, 2, "PortBundleType"),
                new SqlParameter("@PortBundleType2", SqlDbType.SmallInt, 2, "PortBundleType"),
                new SqlParameter("@PortBundleType3", SqlDbType.SmallInt, 2, "PortBundleType")});
            // 
            // sqlCommandPortIDBySIPUserName
            // 
            this.sqlCommandPortIDBySIPUserName.CommandText = "SELECT     PortID\r\nFROM         PortParameters\r\nWHERE     (Name = 'SIPUserName') AND (ValueString = @SIPUserName)";
            this.sqlCommandPortIDBySIPUserName.Connection = this.sqlConnection1;
            this.sqlCommandPortIDBySIPUserName.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@SIPUserName", SqlDbType.NVarChar, 256, "ValueString")});
            // 
            // sqlSelectCommand10
            // 
            this.sqlSelectCommand10.CommandText = "SELECT     EntryID, PortBundleID, Name, ValueType, ValueString, ValueText, ValueInt, ValueDecimal, ValueGuid, ValueBinary, ValueBit\r\nFROM         PortBundleParameters";
            this.sqlSelectCommand10.Connection = this.sqlConnection1;
            // 
            // sqlInsertCommand3
            // 
            this.sqlInsertCommand3.CommandText = resources.GetString("sqlInsertCommand3.CommandText");
            this.sqlInsertCommand3.Connection = this.sqlConnection1;
            this.sqlInsertCommand3.Parameters.AddRange(Combine(
                new SqlParameter[] { new SqlParameter("@PortBundleID", SqlDbType.Int, 0, "PortBundleID") },
                ParameterValueParameters()));
            // 
            // sqlUpdateCommand5
            // 
            this.sqlUpdateCommand5.CommandText = resources.GetString("sqlUpdateCommand5.CommandText");
            this.sqlUpdateCommand5.Connection = this.sqlConnection1;
            this.sqlUpdateCommand5.Parameters.AddRange(Combine(
                new SqlParameter[] { new SqlParameter("@PortBundleID", SqlDbType.Int, 0, "PortBundleID") },
                ParameterValueParameters(),
                new SqlParameter[] {
                    OriginalParameter("@Original_EntryID", SqlDbType.Int, "EntryID"),
                    OriginalParameter("@Original_PortBundleID", SqlDbType.Int, "PortBundleID")},
                ParameterOriginalParameters(),
                new SqlParameter[] { new SqlParameter("@EntryID", SqlDbType.Int, 4, "EntryID") }));
            // 
            // sqlDeleteCommand5
            // 
            this.sqlDeleteCommand5.CommandText = resources.GetString("sqlDeleteCommand5.CommandText");
            this.sqlDeleteCommand5.Connection = this.sqlConnection1;
            this.sqlDeleteCommand5.Parameters.AddRange(Combine(
                new SqlParameter[] {
                    OriginalParameter("@Original_EntryID", SqlDbType.Int, "EntryID"),
                    OriginalParameter("@Original_PortBundleID", SqlDbType.Int, "PortBundleID")},
                ParameterOriginalParameters()));
            // 
            // sqlDataAdapterPortBundleParameters
            // 
            this.sqlDataAdapterPortBundleParameters.DeleteCommand = this.sqlDeleteCommand5;
            this.sqlDataAdapterPortBundleParameters.InsertCommand = this.sqlInsertCommand3;
            this.sqlDataAdapterPortBundleParameters.SelectCommand = this.sqlSelectCommand10;
            this.sqlDataAdapterPortBundleParameters.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "PortBundleParameters", "EntryID", "PortBundleID", "Name", "ValueType", "ValueString", "ValueText", "ValueInt", "ValueDecimal", "ValueGuid", "ValueBinary", "ValueBit")});
            this.sqlDataAdapterPortBundleParameters.UpdateCommand = this.sqlUpdateCommand5;
            // 
            // sqlSelectCommand11
            // 
            this.sqlSelectCommand11.CommandText = "SELECT     EntryID, Name, ValueType, ValueString, ValueText, ValueInt, ValueDecimal, ValueGuid, ValueBinary, ValueBit, PortID\r\nFROM         PortParameters";
            this.sqlSelectCommand11.Connection = this.sqlConnection1;
            // 
            // sqlInsertCommand4
            // 
            this.sqlInsertCommand4.CommandText = resources.GetString("sqlInsertCommand4.CommandText");
            this.sqlInsertCommand4.Connection = this.sqlConnection1;
            this.sqlInsertCommand4.Parameters.AddRange(Combine(
                ParameterValueParameters(),
                new SqlParameter[] { new SqlParameter("@PortID", SqlDbType.Int, 0, "PortID") }));
            // 
            // sqlUpdateCommand6
            // 
            this.sqlUpdateCommand6.CommandText = resources.GetString("sqlUpdateCommand6.CommandText");
            this.sqlUpdateCommand6.Connection = this.sqlConnection1;
            this.sqlUpdateCommand6.Parameters.AddRange(Combine(
                ParameterValueParameters(),
                new SqlParameter[] {
                    new SqlParameter("@PortID", SqlDbType.Int, 0, "PortID"),
                    OriginalParameter("@Original_EntryID", SqlDbType.Int, "EntryID")},
                ParameterOriginalParameters(),
                new SqlParameter[] {
                    OriginalParameter("@Original_PortID", SqlDbType.Int, "PortID"),
                    new SqlParameter("@EntryID", SqlDbType.Int, 4, "EntryID")}));
            // 
            // sqlDeleteCommand6
            // 
            this.sqlDeleteCommand6.CommandText = resources.GetString("sqlDeleteCommand6.CommandText");
            this.sqlDeleteCommand6.Connection = this.sqlConnection1;
            this.sqlDeleteCommand6.Parameters.AddRange(Combine(
                new SqlParameter[] { OriginalParameter("@Original_EntryID", SqlDbType.Int, "EntryID") },
                ParameterOriginalParameters(),
                new SqlParameter[] { OriginalParameter("@Original_PortID", SqlDbType.Int, "PortID") }));
            // 
            // sqlDataAdapterPortParameters
            // 
            this.sqlDataAdapterPortParameters.DeleteCommand = this.sqlDeleteCommand6;
            this.sqlDataAdapterPortParameters.InsertCommand = this.sqlInsertCommand4;
            this.sqlDataAdapterPortParameters.SelectCommand = this.sqlSelectCommand11;
            this.sqlDataAdapterPortParameters.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "PortParameters", "EntryID", "Name", "ValueType", "ValueString", "ValueText", "ValueInt", "ValueDecimal", "ValueGuid", "ValueBinary", "ValueBit", "PortID")});
            this.sqlDataAdapterPortParameters.UpdateCommand = this.sqlUpdateCommand6;
            // 
            // sqlCommandSetLastLogin
            // 
            this.sqlCommandSetLastLogin.CommandText = "ixtenex_SetUserLoginTimeEx";
            this.sqlCommandSetLastLogin.CommandType = CommandType.StoredProcedure;
            this.sqlCommandSetLastLogin.Connection = this.sqlConnection1;
            this.sqlCommandSetLastLogin.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@UserID", SqlDbType.Int),
                new SqlParameter("@LoginTime", SqlDbType.DateTime)});
            // 
            // sqlCommandGetLastLogin
            // 
            this.sqlCommandGetLastLogin.CommandText = "SELECT     LoginTime\r\nFROM         Users\r\nWHERE     (UserID = @UserID)";
            this.sqlCommandGetLastLogin.Connection = this.sqlConnection1;
            this.sqlCommandGetLastLogin.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@UserID", SqlDbType.Int, 4, "UserID")});
            // 
            // sqlSelectCommand12
            // 
            this.sqlSelectCommand12.CommandText = "SELECT     PortNumberRanges.*\r\nFROM         PortNumberRanges";
            this.sqlSelectCommand12.Connection = this.sqlConnection1;
            // 
            // sqlInsertCommand5
            // 
            this.sqlInsertCommand5.CommandText = resources.GetString("sqlInsertCommand5.CommandText");
            this.sqlInsertCommand5.Connection = this.sqlConnection1;
            this.sqlInsertCommand5.Parameters.AddRange(NumberRangeValueParameters());
            // 
            // sqlUpdateCommand7
            // 
            this.sqlUpdateCommand7.CommandText = resources.GetString("sqlUpdateCommand7.CommandText");
            this.sqlUpdateCommand7.Connection = this.sqlConnection1;
            this.sqlUpdateCommand7.Parameters.AddRange(Combine(
                NumberRangeValueParameters(),
                NumberRangeOriginalParameters(),
                new SqlParameter[] { new SqlParameter("@PortNumberRangeID", SqlDbType.Int, 4, "PortNumberRangeID") }));
            // 
            // sqlDeleteCommand7
            // 
            this.sqlDeleteCommand7.CommandText = resources.GetString("sqlDeleteCommand7.CommandText");
            this.sqlDeleteCommand7.Connection = this.sqlConnection1;
            this.sqlDeleteCommand7.Parameters.AddRange(NumberRangeOriginalParameters());
            // 
            // sqlDataAdapterPortNumberRanges
            // 
            this.sqlDataAdapterPortNumberRanges.DeleteCommand = this.sqlDeleteCommand7;
            this.sqlDataAdapterPortNumberRanges.InsertCommand = this.sqlInsertCommand5;
            this.sqlDataAdapterPortNumberRanges.SelectCommand = this.sqlSelectCommand12;
            this.sqlDataAdapterPortNumberRanges.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "PortNumberRanges", "PortNumberRangeID", "PortID", "NumberType", "CountryCode", "AreaCode", "HeadNumber", "TailNumberStart", "TailNumberEnd", "Realm")});
            this.sqlDataAdapterPortNumberRanges.UpdateCommand = this.sqlUpdateCommand7;
            // 
            // sqlSelectCommand13
            // 
            this.sqlSelectCommand13.CommandText = "SELECT     PortBundleLineOutNumRepls.*\r\nFROM         PortBundleLineOutNumRepls";
            this.sqlSelectCommand13.Connection = this.sqlConnection1;
            // 
            // sqlInsertCommand6
            // 
            this.sqlInsertCommand6.CommandText = resources.GetString("sqlInsertCommand6.CommandText");
            this.sqlInsertCommand6.Connection = this.sqlConnection1;
            this.sqlInsertCommand6.Parameters.AddRange(NumberReplacementValueParameters());
            // 
            // sqlUpdateCommand8
            // 
            this.sqlUpdateCommand8.CommandText = resources.GetString("sqlUpdateCommand8.CommandText");
            this.sqlUpdateCommand8.Connection = this.sqlConnection1;
            this.sqlUpdateCommand8.Parameters.AddRange(Combine(
                NumberReplacementValueParameters(),
                NumberReplacementOriginalParameters()));
            // 
            // sqlDeleteCommand8
            // 
            this.sqlDeleteCommand8.CommandText = resources.GetString("sqlDeleteCommand8.CommandText");
            this.sqlDeleteCommand8.Connection = this.sqlConnection1;
            this.sqlDeleteCommand8.Parameters.AddRange(NumberReplacementOriginalParameters());
            // 
            // sqlDataAdapterPortBundleNumberRepls
            // 
            this.sqlDataAdapterPortBundleNumberRepls.DeleteCommand = this.sqlDeleteCommand8;
            this.sqlDataAdapterPortBundleNumberRepls.InsertCommand = this.sqlInsertCommand6;
            this.sqlDataAdapterPortBundleNumberRepls.SelectCommand = this.sqlSelectCommand13;
            this.sqlDataAdapterPortBundleNumberRepls.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "PortBundleLineOutNumRepls", "EntryID", "PortBundleID", "Number", "PartyType", "ReplacementType", "Replacement")});
            this.sqlDataAdapterPortBundleNumberRepls.UpdateCommand = this.sqlUpdateCommand8;
            // 
            // sqlCommandPortIDByPortID
            // 
            this.sqlCommandPortIDByPortID.CommandText = "SELECT     PortID\r\nFROM         Port\r\nWHERE     (PortID = @PortID)";
            this.sqlCommandPortIDByPortID.Connection = this.sqlConnection1;
            this.sqlCommandPortIDByPortID.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@PortID", SqlDbType.Int, 4, "PortID")});
            // 
            // sqlSelectCommand14
            // 
            this.sqlSelectCommand14.CommandText = resources.GetString("sqlSelectCommand14.CommandText");
            this.sqlSelectCommand14.Connection = this.sqlConnection1;
            // 
            // sqlDataAdapterPortPublicNumbers
            // 
            this.sqlDataAdapterPortPublicNumbers.SelectCommand = this.sqlSelectCommand14;
            this.sqlDataAdapterPortPublicNumbers.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "PortPublicNumbers", "HidePublic", "PublicNumber", "InternalNumber", "HideInternal", "UserID", "GroupID", "PortID")});
            // 
            // sqlCommandPortsByMatchingNumber
            // 
            this.sqlCommandPortsByMatchingNumber.CommandText = resources.GetString("sqlCommandPortsByMatchingNumber.CommandText");
            this.sqlCommandPortsByMatchingNumber.Connection = this.sqlConnection1;
            this.sqlCommandPortsByMatchingNumber.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@PublicNumber", SqlDbType.VarChar, 1024)});
            // 
            // sqlSelectCommand15
            // 
            this.sqlSelectCommand15.CommandText = "dbo.ixtenex_getSignalSender";
            this.sqlSelectCommand15.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand15.Connection = this.sqlConnection1;
            this.sqlSelectCommand15.Parameters.AddRange(new SqlParameter[] {
                ReturnValueParameter(SqlDbType.Int, 4),
                new SqlParameter("@RecvUserId", SqlDbType.Int, 4),
                new SqlParameter("@type", SqlDbType.Int, 4),
                new SqlParameter("@bOnlyLocal", SqlDbType.Bit, 1)});
            // 
            // sqlDataAdapterGetSignalSenders
            // 
            this.sqlDataAdapterGetSignalSenders.SelectCommand = this.sqlSelectCommand15;
            this.sqlDataAdapterGetSignalSenders.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "ixtenex_getSignalSender", "UserId", "SiteId")});
            // 
            // sqlCommandSetUserAutoLoginPhone
            // 
            this.sqlCommandSetUserAutoLoginPhone.CommandText = "UPDATE    Users\r\nSET              AutoLoginPhone = @AutoLoginPhone\r\nWHERE     (UserID = @UserID)";
            this.sqlCommandSetUserAutoLoginPhone.Connection = this.sqlConnection1;
            this.sqlCommandSetUserAutoLoginPhone.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@AutoLoginPhone", SqlDbType.VarChar, 20, "AutoLoginPhone"),
                OriginalParameter("@UserID", SqlDbType.Int, "UserID", 4)});
            // 
            // sqlCommandGetSchemaVersion
            // 
            this.sqlCommandGetSchemaVersion.CommandText = "ixtenex_getSchemaVersion";
            this.sqlCommandGetSchemaVersion.CommandType = CommandType.StoredProcedure;
            this.sqlCommandGetSchemaVersion.Connection = this.sqlConnection1;
            this.sqlCommandGetSchemaVersion.Parameters.AddRange(new SqlParameter[] {
                InputOutputParameter("@SchemaVer", SqlDbType.NVarChar, 30),
                new SqlParameter("@SchemaDate", SqlDbType.NVarChar, 10, ParameterDirection.InputOutput, false, 0, 0, "", DataRowVersion.Current, "10"),
                InputOutputParameter("@OldVersions", SqlDbType.Bit, 0)});
            // 
            // sqlDataAdapterProviderProfilesByPortBundleType
            // 
            this.sqlDataAdapterProviderProfilesByPortBundleType.DeleteCommand = this.sqlCommand6;
            this.sqlDataAdapterProviderProfilesByPortBundleType.InsertCommand = this.sqlCommand7;
            this.sqlDataAdapterProviderProfilesByPortBundleType.SelectCommand = this.sqlCommand28;
            this.sqlDataAdapterProviderProfilesByPortBundleType.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "ProviderProfiles", "ProviderProfileID", "ProviderID", "ProviderName", "ProfileType", "FileID", "Node", "PortBundleType", "Removed")});
            this.sqlDataAdapterProviderProfilesByPortBundleType.UpdateCommand = this.sqlCommand29;
            // 
            // sqlCommand6
            // 
            this.sqlCommand6.CommandText = resources.GetString("sqlCommand6.CommandText");
            this.sqlCommand6.Connection = this.sqlConnection1;
            this.sqlCommand6.Parameters.AddRange(ProviderProfileOriginalParameters());
            // 
            // sqlCommand7
            // 
            this.sqlCommand7.CommandText = resources.GetString("sqlCommand7.CommandText");
            this.sqlCommand7.Connection = this.sqlConnection1;
            this.sqlCommand7.Parameters.AddRange(ProviderProfileValueParameters());
            // 
            // sqlCommand28
            // 
            this.sqlCommand28.CommandText = resources.GetString("sqlCommand28.CommandText");
            this.sqlCommand28.Connection = this.sqlConnection1;
            this.sqlCommand28.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@PortBundleType", SqlDbType.VarChar, 1024),
                new SqlParameter("@IncludeRemoved", SqlDbType.Bit, 1024)});
            // 
            // sqlCommand29
            // 
            this.sqlCommand29.CommandText = resources.GetString("sqlCommand29.CommandText");
            this.sqlCommand29.Connection = this.sqlConnection1;
            this.sqlCommand29.Parameters.AddRange(Combine(
                ProviderProfileValueParameters(),
                ProviderProfileOriginalParameters(),
                new SqlParameter[] { new SqlParameter("@ProviderProfileID", SqlDbType.Int, 4, "ProviderProfileID") }));
            // 
            // sqlSelectCommand16
            // 
            this.sqlSelectCommand16.CommandText = "SELECT     NumberProfiles.*\r\nFROM         NumberProfiles";
            this.sqlSelectCommand16.Connection = this.sqlConnection1;
            // 
            // sqlInsertCommand7
            // 
            this.sqlInsertCommand7.CommandText = resources.GetString("sqlInsertCommand7.CommandText");
            this.sqlInsertCommand7.Connection = this.sqlConnection1;
            this.sqlInsertCommand7.Parameters.AddRange(NumberProfileValueParameters());
            // 
            // sqlUpdateCommand9
            // 
            this.sqlUpdateCommand9.CommandText = resources.GetString("sqlUpdateCommand9.CommandText");
            this.sqlUpdateCommand9.Connection = this.sqlConnection1;
            this.sqlUpdateCommand9.Parameters.AddRange(Combine(
                NumberProfileValueParameters(),
                NumberProfileOriginalParameters(),
                new SqlParameter[] { new SqlParameter("@NumberProfileID", SqlDbType.Int, 4, "NumberProfileID") }));
            // 
            // sqlDeleteCommand9
            // 
            this.sqlDeleteCommand9.CommandText = resources.GetString("sqlDeleteCommand9.CommandText");
            this.sqlDeleteCommand9.Connection = this.sqlConnection1;
            this.sqlDeleteCommand9.Parameters.AddRange(NumberProfileOriginalParameters());
            // 
            // sqlDataAdapterAllNumberProfiles
            // 
            this.sqlDataAdapterAllNumberProfiles.DeleteCommand = this.sqlDeleteCommand9;
            this.sqlDataAdapterAllNumberProfiles.InsertCommand = this.sqlInsertCommand7;
            this.sqlDataAdapterAllNumberProfiles.SelectCommand = this.sqlSelectCommand16;
            this.sqlDataAdapterAllNumberProfiles.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "NumberProfiles", "NumberProfileID", "ProfileID", "ProfileName", "FileID", "Node")});
            this.sqlDataAdapterAllNumberProfiles.UpdateCommand = this.sqlUpdateCommand9;
            // 
            // sqlCommandPortIDByPortBundleID
            // 
            this.sqlCommandPortIDByPortBundleID.CommandText = "SELECT     PortID\r\nFROM         Port\r\nWHERE     (PortBundleID = @PortBundleID)";
            this.sqlCommandPortIDByPortBundleID.Connection = this.sqlConnection1;
            this.sqlCommandPortIDByPortBundleID.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@PortBundleID", SqlDbType.Int, 4, "PortBundleID")});
            // 
            // sqlSelectCommand17
            // 
            this.sqlSelectCommand17.CommandText = resources.GetString("sqlSelectCommand17.CommandText");
            this.sqlSelectCommand17.Connection = this.sqlConnection1;
            this.sqlSelectCommand17.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@PortBundleID", SqlDbType.Int),
                new SqlParameter("@OriginatingPartyID", SqlDbType.Int),
                new SqlParameter("@OriginatingPartyType", SqlDbType.Int),
                new SqlParameter("@OriginatingNumber", SqlDbType.VarChar, 1024),
                new SqlParameter("@RedirectingPartyID", SqlDbType.Int),
                new SqlParameter("@RedirectingPartyType", SqlDbType.Int),
                new SqlParameter("@RedirectingNumber", SqlDbType.VarChar, 1024),
                new SqlParameter("@CalledNumber", SqlDbType.VarChar, 1024),
                new SqlParameter("@NetworkSrcNumber", SqlDbType.VarChar, 1024)});
            // 
            // sqlDataAdapterPortSelectionEx
            // 
            this.sqlDataAdapterPortSelectionEx.SelectCommand = this.sqlSelectCommand17;
            this.sqlDataAdapterPortSelectionEx.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "PortSelection", "Number", "MatchType", "PortID", "NumberIsConfiguredOnTrunk", "NumberIsConfiguredOnTrunkAmbiguous", "SuppressNumber", "NetworkNumber")});
            // 
            // sqlSelectCommand18
            // 
            this.sqlSelectCommand18.CommandText = resources.GetString("sqlSelectCommand18.CommandText");
            this.sqlSelectCommand18.Connection = this.sqlConnection1;
            this.sqlSelectCommand18.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@UserID", SqlDbType.Int, 4, "UserID")});
            // 
            // sqlDataAdapterUserNumberMapping
            // 
            this.sqlDataAdapterUserNumberMapping.SelectCommand = this.sqlSelectCommand18;
            this.sqlDataAdapterUserNumberMapping.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "NumberMapping", "InternalNumberID", "InternalNumber", "PublicNumber")});
            // 
            // sqlSelectCommand19
            // 
            this.sqlSelectCommand19.CommandText = "dbo.ixtenex_GetNameByNumber";
            this.sqlSelectCommand19.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand19.Connection = this.sqlConnection1;
            this.sqlSelectCommand19.Parameters.AddRange(new SqlParameter[] {
                ReturnValueParameter(SqlDbType.Int, 4),
                new SqlParameter("@Number", SqlDbType.NVarChar, 128),
                new SqlParameter("@UserID", SqlDbType.Int, 4),
                new SqlParameter("@bShowHidden", SqlDbType.Int, 4)});
            // 
            // sqlDataAdapterNamesByNumber
            // 
            this.sqlDataAdapterNamesByNumber.SelectCommand = this.sqlSelectCommand19;
            this.sqlDataAdapterNamesByNumber.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "NamesByNumber", "PrivateNumber", "Name")});
            // 
            // sqlSelectCommand20
            // 
            this.sqlSelectCommand20.CommandText = "SELECT     LcrRates.*\r\nFROM         LcrRates";
            this.sqlSelectCommand20.Connection = this.sqlConnection1;
            // 
            // sqlInsertCommand8
            // 
            this.sqlInsertCommand8.CommandText = "INSERT INTO [LcrRates] ([RateId], [Enabled]) VALUES (@RateId, @Enabled);\r\nSELECT RateId, Enabled FROM LcrRates WHERE (RateId = @RateId)";
            this.sqlInsertCommand8.Connection = this.sqlConnection1;
            this.sqlInsertCommand8.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@RateId", SqlDbType.Int, 0, "RateId"),
                new SqlParameter("@Enabled", SqlDbType.Bit, 0, "Enabled")});
            // 
            // sqlUpdateCommand10
            // 
            this.sqlUpdateCommand10.CommandText = "UPDATE [LcrRates] SET [RateId] = @RateId, [Enabled] = @Enabled WHERE (([RateId] = @Original_RateId) AND ([Enabled] = @Original_Enabled));\r\nSELECT RateId, Enabled FROM LcrRates WHERE (RateId = @RateId)";
            this.sqlUpdateCommand10.Connection = this.sqlConnection1;
            this.sqlUpdateCommand10.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@RateId", SqlDbType.Int, 0, "RateId"),
                new SqlParameter("@Enabled", SqlDbType.Bit, 0, "Enabled"),
                OriginalParameter("@Original_RateId", SqlDbType.Int, "RateId"),
                OriginalParameter("@Original_Enabled", SqlDbType.Bit, "Enabled")});
            // 
            // sqlDeleteCommand10
            // 
            this.sqlDeleteCommand10.CommandText = "DELETE FROM [LcrRates] WHERE (([RateId] = @Original_RateId) AND ([Enabled] = @Original_Enabled))";
            this.sqlDeleteCommand10.Connection = this.sqlConnection1;
            this.sqlDeleteCommand10.Parameters.AddRange(new SqlParameter[] {
                OriginalParameter("@Original_RateId", SqlDbType.Int, "RateId"),
                OriginalParameter("@Original_Enabled", SqlDbType.Bit, "Enabled")});
            // 
            // sqlDataAdapterLCRRates
            // 
            this.sqlDataAdapterLCRRates.DeleteCommand = this.sqlDeleteCommand10;
            this.sqlDataAdapterLCRRates.InsertCommand = this.sqlInsertCommand8;
            this.sqlDataAdapterLCRRates.SelectCommand = this.sqlSelectCommand20;
            this.sqlDataAdapterLCRRates.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "LcrRates", "RateId", "Enabled")});
            this.sqlDataAdapterLCRRates.UpdateCommand = this.sqlUpdateCommand10;
            // 
            // sqlSelectCommand21
            // 
            this.sqlSelectCommand21.CommandText = "SELECT DISTINCT NTAccount\r\nFROM         UserNTAccounts";
            this.sqlSelectCommand21.Connection = this.sqlConnection1;
            // 
            // sqlDataAdapterNTAccounts
            // 
            this.sqlDataAdapterNTAccounts.SelectCommand = this.sqlSelectCommand21;
            this.sqlDataAdapterNTAccounts.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "SIDNTAccounts", "NTAccount")});
            // 
            // sqlDeleteCommand11
            // 
            this.sqlDeleteCommand11.CommandText = "dbo.ixtenex_DeleteCurrentUserDevices";
            this.sqlDeleteCommand11.CommandType = CommandType.StoredProcedure;
            this.sqlDeleteCommand11.Connection = this.sqlConnection1;
            this.sqlDeleteCommand11.Parameters.AddRange(Combine(
                new SqlParameter[] { ReturnValueParameter(SqlDbType.Variant, 0) },
                ProcedureDeviceOriginalParameters()));
            // 
            // sqlUpdateCommand11
            // 
            this.sqlUpdateCommand11.CommandText = "dbo.ixtenex_SetCurrentUserDevices";
            this.sqlUpdateCommand11.CommandType = CommandType.StoredProcedure;
            this.sqlUpdateCommand11.Connection = this.sqlConnection1;
            this.sqlUpdateCommand11.Parameters.AddRange(Combine(
                new SqlParameter[] { ReturnValueParameter(SqlDbType.Variant, 0) },
                ProcedureDeviceValueParameters(),
                ProcedureDeviceOriginalParameters()));
            // 
            // sqlInsertCommand9
            // 
            this.sqlInsertCommand9.CommandText = "dbo.ixtenex_AddCurrentUserDevices";
            this.sqlInsertCommand9.CommandType = CommandType.StoredProcedure;
            this.sqlInsertCommand9.Connection = this.sqlConnection1;
            this.sqlInsertCommand9.Parameters.AddRange(Combine(
                new SqlParameter[] { ReturnValueParameter(SqlDbType.Variant, 0) },
                ProcedureDeviceValueParameters()));
            // 
            // sqlSelectCommand23
            // 
            this.sqlSelectCommand23.CommandText = "dbo.ixtenex_GetCurrentUserDevices";
            this.sqlSelectCommand23.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand23.Connection = this.sqlConnection1;
            this.sqlSelectCommand23.Parameters.AddRange(new SqlParameter[] {
                ReturnValueParameter(SqlDbType.Variant, 0)});
            // 
            // sqlDataAdapterCurrentUserDevicesSP
            // 
            this.sqlDataAdapterCurrentUserDevicesSP.DeleteCommand = this.sqlDeleteCommand11;
            this.sqlDataAdapterCurrentUserDevicesSP.InsertCommand = this.sqlInsertCommand9;
            this.sqlDataAdapterCurrentUserDevicesSP.SelectCommand = this.sqlSelectCommand23;
            this.sqlDataAdapterCurrentUserDevicesSP.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "CurrentUserDevices", "UserID", "Version", "IPAddress", "MACAddress", "LoginTime", "DeviceType", "CTIMaster", "EntryID", "Server", "LastSignOfLife")});
            this.sqlDataAdapterCurrentUserDevicesSP.UpdateCommand = this.sqlUpdateCommand11;
            // 
            // sqlCommandMakeNumberCanonical
            // 
            this.sqlCommandMakeNumberCanonical.CommandText = "SELECT        dbo.swbpx_CanonicalizeNumber(@Number, @LocationID, 0) AS CanonicalNumber";
            this.sqlCommandMakeNumberCanonical.Connection = this.sqlConnection1;
            this.sqlCommandMakeNumberCanonical.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@Number", SqlDbType.NVarChar, 1024),
                new SqlParameter("@LocationID", SqlDbType.Int)});
            // 
            // sqlCommandGetUTCDate
            // 
            this.sqlCommandGetUTCDate.CommandText = "SELECT     GetUTCDate() AS NowUTC";
            this.sqlCommandGetUTCDate.Connection = this.sqlConnection1;
            // 
            // sqlSelectCommand24
            // 
            this.sqlSelectCommand24.CommandText = resources.GetString("sqlSelectCommand24.CommandText");
            this.sqlSelectCommand24.Connection = this.sqlConnection1;
            this.sqlSelectCommand24.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@UserName", SqlDbType.NVarChar, 80, "Name"),
                new SqlParameter("@FileName", SqlDbType.NVarChar, 256, "Name"),
                new SqlParameter("@bShowPrivate", SqlDbType.Bit, 1, "Private"),
                new SqlParameter("@bShowHidden", SqlDbType.Bit, 1, "Hidden"),
                new SqlParameter("@Category", SqlDbType.NVarChar, 50, "Category"),
                new SqlParameter("@Scope", SqlDbType.Int, 4, "Scope")});
            // 
            // sqlDataAdapterUserByNameAndExistingFile
            // 
            this.sqlDataAdapterUserByNameAndExistingFile.SelectCommand = this.sqlSelectCommand24;
            this.sqlDataAdapterUserByNameAndExistingFile.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "Users", "UserID")});
            // 
            // sqlCommandGetUserIDByUserDeviceID
            // 
            this.sqlCommandGetUserIDByUserDeviceID.CommandText = "SELECT     UserID\r\nFROM         CurrentUserDevices\r\nWHERE     (EntryID = @EntryID)";
            this.sqlCommandGetUserIDByUserDeviceID.Connection = this.sqlConnection1;
            this.sqlCommandGetUserIDByUserDeviceID.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@EntryID", SqlDbType.UniqueIdentifier, 16, "EntryID")});
            // 
            // sqlCommandDeleteOldUserDevices
            // 
            this.sqlCommandDeleteOldUserDevices.CommandText = "DELETE FROM CurrentUserDevices\r\nWHERE     (LastSignOfLife < @TimeOutDate) AND (Server = @Server)";
            this.sqlCommandDeleteOldUserDevices.Connection = this.sqlConnection1;
            this.sqlCommandDeleteOldUserDevices.Parameters.AddRange(new SqlParameter[] {
                OriginalParameter("@TimeOutDate", SqlDbType.DateTime, "LastSignOfLife", 8),
                OriginalParameter("@Server", SqlDbType.NVarChar, "Server", 128)});
            // 
            // sqlCommandUpdateUserLastSignOfLife
            // 
            this.sqlCommandUpdateUserLastSignOfLife.CommandText = "UPDATE    CurrentUserDevices\r\nSET              LastSignOfLife = @Time\r\nWHERE     (EntryID = @EntryID)";
            this.sqlCommandUpdateUserLastSignOfLife.Connection = this.sqlConnection1;
            this.sqlCommandUpdateUserLastSignOfLife.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@Time", SqlDbType.DateTime, 8, "LastSignOfLife"),
                OriginalParameter("@EntryID", SqlDbType.UniqueIdentifier, "EntryID", 16)});
            // 
            // sqlCommandUpdatePortsLastSignOfLife
            // 
            this.sqlCommandUpdatePortsLastSignOfLife.CommandText = "UPDATE    CurrentPortDevices\r\nSET              LastSignOfLife = @Time\r\nWHERE     (EntryID = @EntryID)";
            this.sqlCommandUpdatePortsLastSignOfLife.Connection = this.sqlConnection1;
            this.sqlCommandUpdatePortsLastSignOfLife.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@Time", SqlDbType.DateTime, 8, "LastSignOfLife"),
                OriginalParameter("@EntryID", SqlDbType.UniqueIdentifier, "EntryID", 16)});
            // 
            // sqlCommand38
            // 
            this.sqlCommand38.CommandText = "DELETE FROM CurrentUserDevices\r\nWHERE     (LastSignOfLife < @TimeOutDate)";
            this.sqlCommand38.Connection = this.sqlConnection1;
            this.sqlCommand38.Parameters.AddRange(new SqlParameter[] {
                OriginalParameter("@TimeOutDate", SqlDbType.DateTime, "LastSignOfLife", 8)});
            // 
            // sqlCommandDeleteOldPortDevices
            // 
            this.sqlCommandDeleteOldPortDevices.CommandText = "DELETE FROM CurrentPortDevices\r\nWHERE     (LastSignOfLife < @TimeOutDate) AND (Server = @Server)";
            this.sqlCommandDeleteOldPortDevices.Connection = this.sqlConnection1;
            this.sqlCommandDeleteOldPortDevices.Parameters.AddRange(new SqlParameter[] {
                OriginalParameter("@TimeOutDate", SqlDbType.DateTime, "LastSignOfLife", 8),
                OriginalParameter("@Server", SqlDbType.NVarChar, "Server", 120)});
            // 
            // sqlDataAdapterAllNtAccounts
            // 
            this.sqlDataAdapterAllNtAccounts.DeleteCommand = this.sqlDeleteCommand;
            this.sqlDataAdapterAllNtAccounts.InsertCommand = this.sqlInsertCommand10;
            this.sqlDataAdapterAllNtAccounts.SelectCommand = this.sqlCommand39;
            this.sqlDataAdapterAllNtAccounts.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "UserNTAccounts", "UserID", "NTAccount", "EntryID")});
            this.sqlDataAdapterAllNtAccounts.UpdateCommand = this.sqlUpdateCommand;
            // 
            // sqlDeleteCommand
            // 
            this.sqlDeleteCommand.CommandText = "DELETE FROM [UserNTAccounts] WHERE (([UserID] = @Original_UserID) AND ([NTAccount] = @Original_NTAccount) AND ([EntryID] = @Original_EntryID))";
            this.sqlDeleteCommand.Connection = this.sqlConnection1;
            this.sqlDeleteCommand.Parameters.AddRange(new SqlParameter[] {
                OriginalParameter("@Original_UserID", SqlDbType.Int, "UserID"),
                OriginalParameter("@Original_NTAccount", SqlDbType.NVarChar, "NTAccount"),
                OriginalParameter("@Original_EntryID", SqlDbType.Int, "EntryID")});
            // 
            // sqlInsertCommand10
            // 
            this.sqlInsertCommand10.CommandText = "INSERT INTO [UserNTAccounts] ([UserID], [NTAccount]) VALUES (@UserID, @NTAccount);\r\nSELECT UserID, NTAccount, EntryID FROM UserNTAccounts WHERE (EntryID = SCOPE_IDENTITY())";
            this.sqlInsertCommand10.Connection = this.sqlConnection1;
            this.sqlInsertCommand10.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@UserID", SqlDbType.Int, 0, "UserID"),
                new SqlParameter("@NTAccount", SqlDbType.NVarChar, 0, "NTAccount")});
            // 
            // sqlCommand39
            // 
            this.sqlCommand39.CommandText = "SELECT UserID, NTAccount, EntryID FROM UserNTAccounts";
            this.sqlCommand39.Connection = this.sqlConnection1;
            // 
            // sqlUpdateCommand
            // 
            this.sqlUpdateCommand.CommandText = resources.GetString("sqlUpdateCommand.CommandText");
            this.sqlUpdateCommand.Connection = this.sqlConnection1;
            this.sqlUpdateCommand.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@UserID", SqlDbType.Int, 0, "UserID"),
                new SqlParameter("@NTAccount", SqlDbType.NVarChar, 0, "NTAccount"),
                OriginalParameter("@Original_UserID", SqlDbType.Int, "UserID"),
                OriginalParameter("@Original_NTAccount", SqlDbType.NVarChar, "NTAccount"),
                OriginalParameter("@Original_EntryID", SqlDbType.Int, "EntryID"),
                new SqlParameter("@EntryID", SqlDbType.Int, 4, "EntryID")});
            // 
            // sqlDataAdapterALLMINS
            // 
            this.sqlDataAdapterALLMINS.InsertCommand = this.sqlCommand41;
            this.sqlDataAdapterALLMINS.SelectCommand = this.sqlCommand42;
            this.sqlDataAdapterALLMINS.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "MobileIdentificationNumbers", "MIN", "UserID")});
            // 
            // sqlCommand41
            // 
            this.sqlCommand41.CommandText = "INSERT INTO [MobileIdentificationNumbers] ([MIN], [UserID]) VALUES (@MIN, @UserID)";
            this.sqlCommand41.Connection = this.sqlConnection1;
            this.sqlCommand41.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@MIN", SqlDbType.NVarChar, 0, "MIN"),
                new SqlParameter("@UserID", SqlDbType.Int, 0, "UserID")});
            // 
            // sqlCommand42
            // 
            this.sqlCommand42.CommandText = "SELECT     MIN, UserID\r\nFROM         MobileIdentificationNumbers";
            this.sqlCommand42.Connection = this.sqlConnection1;
            // 
            // sqlSelectCommand27
            // 
            this.sqlSelectCommand27.CommandText = "select   *, 0 as MatchType  from dbo.ixtenex_PortSelection(@PortBundleID, @CallingPartyID, @CallingPartyType, @CallingNumber, @CalledNumber) as PortSelection";
            this.sqlSelectCommand27.Connection = this.sqlConnection1;
            this.sqlSelectCommand27.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@PortBundleID", SqlDbType.Int),
                new SqlParameter("@CallingPartyID", SqlDbType.Int),
                new SqlParameter("@CallingPartyType", SqlDbType.Int),
                new SqlParameter("@CallingNumber", SqlDbType.VarChar, 1024),
                new SqlParameter("@CalledNumber", SqlDbType.VarChar, 1024)});
            // 
            // sqlDataAdapterPortSelection
            // 
            this.sqlDataAdapterPortSelection.SelectCommand = this.sqlSelectCommand27;
            this.sqlDataAdapterPortSelection.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "PortSelection", "Number", "PortID", "NumberIsConfiguredOnTrunk", "NumberIsConfiguredOnTrunkAmbiguous", "SuppressNumber", "MatchType")});
            // 
            // sqlDataAdapterUserInternalNumbers
            // 
            this.sqlDataAdapterUserInternalNumbers.SelectCommand = this.sqlCommand40;
            this.sqlDataAdapterUserInternalNumbers.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "UserInternalNumbers", "UserID", "InternalNumber", "IsFaxNumber")});
            // 
            // sqlCommand40
            // 
            this.sqlCommand40.CommandText = resources.GetString("sqlCommand40.CommandText");
            this.sqlCommand40.Connection = this.sqlConnection1;
            // 
            // sqlDataAdapterUserPublicNumbers
            // 
            this.sqlDataAdapterUserPublicNumbers.SelectCommand = this.sqlSelectCommand8;
            this.sqlDataAdapterUserPublicNumbers.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "UserPublicNumbers", "PublicNumber", "UserID", "InternalNumber", "IsFaxNumber")});
            // 
            // sqlSelectCommand8
            // 
            this.sqlSelectCommand8.CommandText = resources.GetString("sqlSelectCommand8.CommandText");
            this.sqlSelectCommand8.Connection = this.sqlConnection1;
            // 
            // sqlDataAdapterSignalRelationsBySiteID
            // 
            this.sqlDataAdapterSignalRelationsBySiteID.DeleteCommand = this.sqlCommand43;
            this.sqlDataAdapterSignalRelationsBySiteID.InsertCommand = this.sqlCommand44;
            this.sqlDataAdapterSignalRelationsBySiteID.SelectCommand = this.sqlCommand45;
            this.sqlDataAdapterSignalRelationsBySiteID.TableMappings.AddRange(new DataTableMapping[] {
                SignalRelationsMapping()});
            this.sqlDataAdapterSignalRelationsBySiteID.UpdateCommand = this.sqlCommand46;
            // 
            // sqlCommand43
            // 
            this.sqlCommand43.CommandText = resources.GetString("sqlCommand43.CommandText");
            this.sqlCommand43.Connection = this.sqlConnection1;
            this.sqlCommand43.Parameters.AddRange(SignalRelationOriginalParameters());
            // 
            // sqlCommand44
            // 
            this.sqlCommand44.CommandText = resources.GetString("sqlCommand44.CommandText");
            this.sqlCommand44.Connection = this.sqlConnection1;
            this.sqlCommand44.Parameters.AddRange(SignalRelationValueParameters());
            // 
            // sqlCommand45
            // 
            this.sqlCommand45.CommandText = resources.GetString("sqlCommand45.CommandText");
            this.sqlCommand45.Connection = this.sqlConnection1;
            this.sqlCommand45.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@SiteID", SqlDbType.Int, 4, "SiteId"),
                new SqlParameter("@bBothDirections", SqlDbType.VarChar, 1024)});
            // 
            // sqlCommand46
            // 
            this.sqlCommand46.CommandText = resources.GetString("sqlCommand46.CommandText");
            this.sqlCommand46.Connection = this.sqlConnection1;
            this.sqlCommand46.Parameters.AddRange(SignalRelationUpdateParameters());
            // 
            // sqlDataAdapterAllSignalRelationsBySiteIDAggregated
            // 
            this.sqlDataAdapterAllSignalRelationsBySiteIDAggregated.SelectCommand = this.sqlCommand49;
            this.sqlDataAdapterAllSignalRelationsBySiteIDAggregated.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "SignalRelationsAggregatedType", "UserId", "GroupId", "Type", "SignalToUserId", "SignalToGroupId", "SignalToSiteId", "SiteId")});
            // 
            // sqlCommand49
            // 
            this.sqlCommand49.CommandText = resources.GetString("sqlCommand49.CommandText");
            this.sqlCommand49.Connection = this.sqlConnection1;
            this.sqlCommand49.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@SiteID", SqlDbType.Int, 4, "SiteId"),
                new SqlParameter("@bBothDirections", SqlDbType.VarChar, 1024)});
            // 
            // sqlSelectCommand29
            // 
            this.sqlSelectCommand29.CommandText = "dbo.ixtenex_IsCallAllowed";
            this.sqlSelectCommand29.CommandType = CommandType.StoredProcedure;
            this.sqlSelectCommand29.Connection = this.sqlConnection1;
            this.sqlSelectCommand29.Parameters.AddRange(new SqlParameter[] {
                ReturnValueParameter(SqlDbType.Int, 4),
                new SqlParameter("@Number", SqlDbType.NVarChar, 128),
                new SqlParameter("@PublicAccessPrefix", SqlDbType.VarChar, 10),
                new SqlParameter("@CallingPartyID", SqlDbType.Int, 4),
                new SqlParameter("@CallingPartyType", SqlDbType.TinyInt, 1)});
            // 
            // sqlDataAdapterIsCallAllowed
            // 
            this.sqlDataAdapterIsCallAllowed.SelectCommand = this.sqlSelectCommand29;
            this.sqlDataAdapterIsCallAllowed.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "ixtenex_IsCallAllowed", "Column1")});
            // 
            // sqlCommandInitDatabaseDeletePortDevices
            // 
            this.sqlCommandInitDatabaseDeletePortDevices.CommandText = "DELETE FROM CurrentPortDevices\r\nWHERE        (Server = @Server)";
            this.sqlCommandInitDatabaseDeletePortDevices.Connection = this.sqlConnection1;
            this.sqlCommandInitDatabaseDeletePortDevices.Parameters.AddRange(new SqlParameter[] {
                OriginalParameter("@Server", SqlDbType.NVarChar, "Server", 120)});
            // 
            // sqlCommandInitDatabaseDeleteUserDevices
            // 
            this.sqlCommandInitDatabaseDeleteUserDevices.CommandText = "DELETE FROM CurrentUserDevices\r\nWHERE        (Server = @Server)";
            this.sqlCommandInitDatabaseDeleteUserDevices.Connection = this.sqlConnection1;
            this.sqlCommandInitDatabaseDeleteUserDevices.Parameters.AddRange(new SqlParameter[] {
                OriginalParameter("@Server", SqlDbType.NVarChar, "Server", 128)});
            // 
            // sqlCommandGetUserCount
            // 
            this.sqlCommandGetUserCount.CommandText = "SELECT        COUNT(UserID) AS UserCount\r\nFROM            Users";
            this.sqlCommandGetUserCount.Connection = this.sqlConnection1;
            // 
            // sqlDataAdapterSimpleNumberOwnerList
            // 
            this.sqlDataAdapterSimpleNumberOwnerList.SelectCommand = this.sqlCommand47;
            this.sqlDataAdapterSimpleNumberOwnerList.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "ixtenex_getNumberOwners", "UserID")});
            // 
            // sqlCommand47
            // 
            this.sqlCommand47.CommandText = resources.GetString("sqlCommand47.CommandText");
            this.sqlCommand47.Connection = this.sqlConnection1;
            this.sqlCommand47.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@Number", SqlDbType.NVarChar, 1024),
                new SqlParameter("@bInternal", SqlDbType.Bit),
                new SqlParameter("@bPublic", SqlDbType.Bit),
                new SqlParameter("@bMobile", SqlDbType.Bit)});
            // 
            // sqlCommandMatchingPublicNumber
            // 
            this.sqlCommandMatchingPublicNumber.CommandText = resources.GetString("sqlCommandMatchingPublicNumber.CommandText");
            this.sqlCommandMatchingPublicNumber.Connection = this.sqlConnection1;
            this.sqlCommandMatchingPublicNumber.Parameters.AddRange(new SqlParameter[] {
                new SqlParameter("@UserID", SqlDbType.Int, 4, "UserID"),
                new SqlParameter("@PortID", SqlDbType.Int, 4, "PortID"),
                new SqlParameter("@PortBundleID", SqlDbType.Int, 4, "PortBundleID"),
                new SqlParameter("@InternalNumber", SqlDbType.NVarChar, 128, "InternalNumber"),
                new SqlParameter("@Ret", SqlDbType.NVarChar, 256, "Ret")});
            // 
            // sqlDataAdapterGetNumberPossibleHits
            // 
            this.sqlDataAdapterGetNumberPossibleHits.SelectCommand = this.sqlCommand48;
            this.sqlDataAdapterGetNumberPossibleHits.TableMappings.AddRange(new DataTableMapping[] {
                TableMapping("Table", "NumberPossibleHits", "PublicNumberHits", "InternalNumberHits", "MobileNumberHits", "ExternalNumberHits", "IsExactMatch")});
            // 
            // sqlCommand48
            // 
            this.sqlCommand48.CommandText = "dbo.ixtenex_GetNumberPossibleHits";
            this.sqlCommand48.CommandType = CommandType.StoredProcedure;
            this.sqlCommand48.Connection = this.sqlConnection1;
            this.sqlCommand48.Parameters.AddRange(new SqlParameter[] {
                ReturnValueParameter(SqlDbType.Int, 4),
                new SqlParameter("@Number", SqlDbType.NVarChar, 128, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Current, ""),
                new SqlParameter("@SearchPublicNumbers", SqlDbType.Bit, 1, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Current, "true"),
                new SqlParameter("@SearchInternalNumbers", SqlDbType.Bit, 1, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Current, "true"),
                new SqlParameter("@SearchMobileNumbers", SqlDbType.Bit, 1, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Current, "true"),
                new SqlParameter("@SearchExternalNumbers", SqlDbType.Bit, 1, ParameterDirection.Input, false, 0, 0, "", DataRowVersion.Current, "true")});
        }

        private static SqlParameter[] Combine(params SqlParameter[][] parts) {
            return parts.SelectMany(part => part).ToArray();
        }

        private static DataTableMapping TableMapping(string sourceTable, string dataSetTable, params string[] columns) {
            return new DataTableMapping(sourceTable, dataSetTable, columns.Select(column => new DataColumnMapping(column, column)).ToArray());
        }

        private static SqlParameter ReturnValueParameter(SqlDbType type, int size) {
            return new SqlParameter("@RETURN_VALUE", type, size, ParameterDirection.ReturnValue, false, 0, 0, "", DataRowVersion.Current, null);
        }

        private static SqlParameter InputOutputParameter(string name, SqlDbType type, int size) {
            return new SqlParameter(name, type, size, ParameterDirection.InputOutput, false, 0, 0, "", DataRowVersion.Current, null);
        }

        private static SqlParameter OriginalParameter(string name, SqlDbType type, string sourceColumn, int size = 0) {
            return new SqlParameter(name, type, size, ParameterDirection.Input, false, 0, 0, sourceColumn, DataRowVersion.Original, null);
        }

        private static SqlParameter IsNullParameter(string name, string sourceColumn) {
            return new SqlParameter(name, SqlDbType.Int, 0, ParameterDirection.Input, 0, 0, sourceColumn, DataRowVersion.Original, true, null, "", "", "");
        }

        private static SqlParameter[] DeviceValueParameters(string ownerColumn, SqlDbType macAddressType) {
            return new SqlParameter[] {
                new SqlParameter("@EntryID", SqlDbType.UniqueIdentifier, 0, "EntryID"),
                new SqlParameter("@" + ownerColumn, SqlDbType.Int, 0, ownerColumn),
                new SqlParameter("@Version", SqlDbType.NVarChar, 0, "Version"),
                new SqlParameter("@IPAddress", SqlDbType.VarChar, 0, "IPAddress"),
                new SqlParameter("@MACAddress", macAddressType, 0, "MACAddress"),
                new SqlParameter("@LoginTime", SqlDbType.DateTime, 0, "LoginTime"),
                new SqlParameter("@DeviceType", SqlDbType.Int, 0, "DeviceType"),
                new SqlParameter("@CTIMaster", SqlDbType.Bit, 0, "CTIMaster"),
                new SqlParameter("@Server", SqlDbType.NVarChar, 0, "Server"),
                new SqlParameter("@LastSignOfLife", SqlDbType.DateTime, 0, "LastSignOfLife")};
        }

        private static SqlParameter[] DeviceOriginalParameters(string ownerColumn, SqlDbType macAddressType) {
            return new SqlParameter[] {
                OriginalParameter("@Original_EntryID", SqlDbType.UniqueIdentifier, "EntryID"),
                OriginalParameter("@Original_" + ownerColumn, SqlDbType.Int, ownerColumn),
                OriginalParameter("@Original_Version", SqlDbType.NVarChar, "Version"),
                OriginalParameter("@Original_IPAddress", SqlDbType.VarChar, "IPAddress"),
                OriginalParameter("@Original_MACAddress", macAddressType, "MACAddress"),
                OriginalParameter("@Original_LoginTime", SqlDbType.DateTime, "LoginTime"),
                OriginalParameter("@Original_DeviceType", SqlDbType.Int, "DeviceType"),
                OriginalParameter("@Original_CTIMaster", SqlDbType.Bit, "CTIMaster"),
                OriginalParameter("@Original_Server", SqlDbType.NVarChar, "Server"),
                OriginalParameter("@Original_LastSignOfLife", SqlDbType.DateTime, "LastSignOfLife")};
        }

        private static SqlParameter[] ProcedureDeviceValueParameters() {
            return new SqlParameter[] {
                new SqlParameter("@UserID", SqlDbType.Int, 0, "UserID"),
                new SqlParameter("@Version", SqlDbType.NVarChar, 0, "Version"),
                new SqlParameter("@IPAddress", SqlDbType.VarChar, 0, "IPAddress"),
                new SqlParameter("@MACAddress", SqlDbType.Char, 0, "MACAddress"),
                new SqlParameter("@LoginTime", SqlDbType.DateTime, 0, "LoginTime"),
                new SqlParameter("@DeviceType", SqlDbType.Int, 0, "DeviceType"),
                new SqlParameter("@CTIMaster", SqlDbType.Bit, 0, "CTIMaster"),
                new SqlParameter("@EntryID", SqlDbType.UniqueIdentifier, 0, "EntryID"),
                new SqlParameter("@Server", SqlDbType.NVarChar, 0, "Server"),
                new SqlParameter("@LastSignOfLife", SqlDbType.DateTime, 0, "LastSignOfLife")};
        }

        private static SqlParameter[] ProcedureDeviceOriginalParameters() {
            return new SqlParameter[] {
                OriginalParameter("@Original_UserID", SqlDbType.Int, "UserID"),
                OriginalParameter("@Original_Version", SqlDbType.NVarChar, "Version"),
                OriginalParameter("@Original_IPAddress", SqlDbType.VarChar, "IPAddress"),
                OriginalParameter("@Original_MACAddress", SqlDbType.Char, "MACAddress"),
                OriginalParameter("@Original_LoginTime", SqlDbType.DateTime, "LoginTime"),
                OriginalParameter("@Original_DeviceType", SqlDbType.Int, "DeviceType"),
                OriginalParameter("@Original_CTIMaster", SqlDbType.Bit, "CTIMaster"),
                OriginalParameter("@Original_EntryID", SqlDbType.UniqueIdentifier, "EntryID"),
                OriginalParameter("@Original_Server", SqlDbType.NVarChar, "Server"),
                OriginalParameter("@Original_LastSignOfLife", SqlDbType.DateTime, "LastSignOfLife")};
        }

        private static SqlParameter[] SignalRelationValueParameters() {
            return new SqlParameter[] {
                new SqlParameter("@UserId", SqlDbType.Int, 0, "UserId"),
                new SqlParameter("@GroupId", SqlDbType.Int, 0, "GroupId"),
                new SqlParameter("@Type", SqlDbType.Int, 0, "Type"),
                new SqlParameter("@SignalToUserId", SqlDbType.Int, 0, "SignalToUserId"),
                new SqlParameter("@SignalToGroupId", SqlDbType.Int, 0, "SignalToGroupId"),
                new SqlParameter("@SignalToSiteId", SqlDbType.Int, 0, "SignalToSiteId"),
                new SqlParameter("@SiteId", SqlDbType.Int, 0, "SiteId"),
                new SqlParameter("@GlobalID", SqlDbType.UniqueIdentifier, 0, "GlobalID")};
        }

        private static SqlParameter[] SignalRelationOriginalParameters() {
            return new SqlParameter[] {
                OriginalParameter("@Original_SigRelID", SqlDbType.Int, "SigRelID"),
                IsNullParameter("@IsNull_UserId", "UserId"),
                OriginalParameter("@Original_UserId", SqlDbType.Int, "UserId"),
                IsNullParameter("@IsNull_GroupId", "GroupId"),
                OriginalParameter("@Original_GroupId", SqlDbType.Int, "GroupId"),
                OriginalParameter("@Original_Type", SqlDbType.Int, "Type"),
                IsNullParameter("@IsNull_SignalToUserId", "SignalToUserId"),
                OriginalParameter("@Original_SignalToUserId", SqlDbType.Int, "SignalToUserId"),
                IsNullParameter("@IsNull_SignalToGroupId", "SignalToGroupId"),
                OriginalParameter("@Original_SignalToGroupId", SqlDbType.Int, "SignalToGroupId"),
                OriginalParameter("@Original_SignalToSiteId", SqlDbType.Int, "SignalToSiteId"),
                OriginalParameter("@Original_SiteId", SqlDbType.Int, "SiteId"),
                IsNullParameter("@IsNull_GlobalID", "GlobalID"),
                OriginalParameter("@Original_GlobalID", SqlDbType.UniqueIdentifier, "GlobalID")};
        }

        private static SqlParameter[] SignalRelationUpdateParameters() {
            return Combine(
                SignalRelationValueParameters(),
                SignalRelationOriginalParameters(),
                new SqlParameter[] { new SqlParameter("@SigRelID", SqlDbType.Int, 4, "SigRelID") });
        }

        private static DataTableMapping SignalRelationsMapping() {
            return TableMapping("Table", "SignalRelations", "SigRelID", "UserId", "GroupId", "Type", "SignalToUserId", "SignalToGroupId", "SignalToSiteId", "SiteId", "GlobalID");
        }

        private static SqlParameter[] ParameterValueParameters() {
            return new SqlParameter[] {
                new SqlParameter("@Name", SqlDbType.NVarChar, 0, "Name"),
                new SqlParameter("@ValueType", SqlDbType.SmallInt, 0, "ValueType"),
                new SqlParameter("@ValueString", SqlDbType.NVarChar, 0, "ValueString"),
                new SqlParameter("@ValueText", SqlDbType.Text, 0, "ValueText"),
                new SqlParameter("@ValueInt", SqlDbType.Int, 0, "ValueInt"),
                new SqlParameter("@ValueDecimal", SqlDbType.Decimal, 0, ParameterDirection.Input, false, 18, 4, "ValueDecimal", DataRowVersion.Current, null),
                new SqlParameter("@ValueGuid", SqlDbType.UniqueIdentifier, 0, "ValueGuid"),
                new SqlParameter("@ValueBinary", SqlDbType.VarBinary, 0, "ValueBinary"),
                new SqlParameter("@ValueBit", SqlDbType.Bit, 0, "ValueBit")};
        }

        private static SqlParameter[] ParameterOriginalParameters() {
            return new SqlParameter[] {
                OriginalParameter("@Original_Name", SqlDbType.NVarChar, "Name"),
                OriginalParameter("@Original_ValueType", SqlDbType.SmallInt, "ValueType"),
                IsNullParameter("@IsNull_ValueString", "ValueString"),
                OriginalParameter("@Original_ValueString", SqlDbType.NVarChar, "ValueString"),
                IsNullParameter("@IsNull_ValueInt", "ValueInt"),
                OriginalParameter("@Original_ValueInt", SqlDbType.Int, "ValueInt"),
                IsNullParameter("@IsNull_ValueDecimal", "ValueDecimal"),
                new SqlParameter("@Original_ValueDecimal", SqlDbType.Decimal, 0, ParameterDirection.Input, false, 18, 4, "ValueDecimal", DataRowVersion.Original, null),
                IsNullParameter("@IsNull_ValueGuid", "ValueGuid"),
                OriginalParameter("@Original_ValueGuid", SqlDbType.UniqueIdentifier, "ValueGuid"),
                IsNullParameter("@IsNull_ValueBinary", "ValueBinary"),
                OriginalParameter("@Original_ValueBinary", SqlDbType.VarBinary, "ValueBinary"),
                IsNullParameter("@IsNull_ValueBit", "ValueBit"),
                OriginalParameter("@Original_ValueBit", SqlDbType.Bit, "ValueBit")};
        }

        private static SqlParameter[] NumberRangeValueParameters() {
            return new SqlParameter[] {
                new SqlParameter("@PortID", SqlDbType.Int, 0, "PortID"),
                new SqlParameter("@NumberType", SqlDbType.Int, 0, "NumberType"),
                new SqlParameter("@CountryCode", SqlDbType.VarChar, 0, "CountryCode"),
                new SqlParameter("@AreaCode", SqlDbType.VarChar, 0, "AreaCode"),
                new SqlParameter("@HeadNumber", SqlDbType.VarChar, 0, "HeadNumber"),
                new SqlParameter("@TailNumberStart", SqlDbType.VarChar, 0, "TailNumberStart"),
                new SqlParameter("@TailNumberEnd", SqlDbType.VarChar, 0, "TailNumberEnd"),
                new SqlParameter("@Realm", SqlDbType.VarChar, 0, "Realm")};
        }

        private static SqlParameter[] NumberRangeOriginalParameters() {
            return new SqlParameter[] {
                OriginalParameter("@Original_PortNumberRangeID", SqlDbType.Int, "PortNumberRangeID"),
                OriginalParameter("@Original_PortID", SqlDbType.Int, "PortID"),
                OriginalParameter("@Original_NumberType", SqlDbType.Int, "NumberType"),
                OriginalParameter("@Original_CountryCode", SqlDbType.VarChar, "CountryCode"),
                OriginalParameter("@Original_AreaCode", SqlDbType.VarChar, "AreaCode"),
                OriginalParameter("@Original_HeadNumber", SqlDbType.VarChar, "HeadNumber"),
                OriginalParameter("@Original_TailNumberStart", SqlDbType.VarChar, "TailNumberStart"),
                OriginalParameter("@Original_TailNumberEnd", SqlDbType.VarChar, "TailNumberEnd"),
                OriginalParameter("@Original_Realm", SqlDbType.VarChar, "Realm")};
        }

        private static SqlParameter[] NumberReplacementValueParameters() {
            return new SqlParameter[] {
                new SqlParameter("@EntryID", SqlDbType.Int, 0, "EntryID"),
                new SqlParameter("@PortBundleID", SqlDbType.Int, 0, "PortBundleID"),
                new SqlParameter("@Number", SqlDbType.VarChar, 0, "Number"),
                new SqlParameter("@PartyType", SqlDbType.SmallInt, 0, "PartyType"),
                new SqlParameter("@ReplacementType", SqlDbType.SmallInt, 0, "ReplacementType"),
                new SqlParameter("@Replacement", SqlDbType.VarChar, 0, "Replacement")};
        }

        private static SqlParameter[] NumberReplacementOriginalParameters() {
            return new SqlParameter[] {
                OriginalParameter("@Original_EntryID", SqlDbType.Int, "EntryID"),
                OriginalParameter("@Original_PortBundleID", SqlDbType.Int, "PortBundleID"),
                OriginalParameter("@Original_Number", SqlDbType.VarChar, "Number"),
                OriginalParameter("@Original_PartyType", SqlDbType.SmallInt, "PartyType"),
                OriginalParameter("@Original_ReplacementType", SqlDbType.SmallInt, "ReplacementType"),
                OriginalParameter("@Original_Replacement", SqlDbType.VarChar, "Replacement")};
        }

        private static SqlParameter[] ProviderProfileValueParameters() {
            return new SqlParameter[] {
                new SqlParameter("@ProviderID", SqlDbType.VarChar, 0, "ProviderID"),
                new SqlParameter("@ProviderName", SqlDbType.VarChar, 0, "ProviderName"),
                new SqlParameter("@ProfileType", SqlDbType.VarChar, 0, "ProfileType"),
                new SqlParameter("@FileID", SqlDbType.Int, 0, "FileID"),
                new SqlParameter("@Node", SqlDbType.Text, 0, "Node"),
                new SqlParameter("@PortBundleType", SqlDbType.Int, 0, "PortBundleType"),
                new SqlParameter("@Removed", SqlDbType.Bit, 0, "Removed")};
        }

        private static SqlParameter[] ProviderProfileOriginalParameters() {
            return new SqlParameter[] {
                OriginalParameter("@Original_ProviderProfileID", SqlDbType.Int, "ProviderProfileID"),
                OriginalParameter("@Original_ProviderID", SqlDbType.VarChar, "ProviderID"),
                OriginalParameter("@Original_ProviderName", SqlDbType.VarChar, "ProviderName"),
                OriginalParameter("@Original_ProfileType", SqlDbType.VarChar, "ProfileType"),
                OriginalParameter("@Original_FileID", SqlDbType.Int, "FileID"),
                OriginalParameter("@Original_PortBundleType", SqlDbType.Int, "PortBundleType"),
                OriginalParameter("@Original_Removed", SqlDbType.Bit, "Removed")};
        }

        private static SqlParameter[] NumberProfileValueParameters() {
            return new SqlParameter[] {
                new SqlParameter("@ProfileID", SqlDbType.VarChar, 0, "ProfileID"),
                new SqlParameter("@ProfileName", SqlDbType.VarChar, 0, "ProfileName"),
                new SqlParameter("@FileID", SqlDbType.Int, 0, "FileID"),
                new SqlParameter("@Node", SqlDbType.Text, 0, "Node")};
        }

        private static SqlParameter[] NumberProfileOriginalParameters() {
            return new SqlParameter[] {
                OriginalParameter("@Original_NumberProfileID", SqlDbType.Int, "NumberProfileID"),
                OriginalParameter("@Original_ProfileID", SqlDbType.VarChar, "ProfileID"),
                OriginalParameter("@Original_ProfileName", SqlDbType.VarChar, "ProfileName"),
                OriginalParameter("@Original_FileID", SqlDbType.Int, "FileID")};
        }
    }
}
