/*
 * Builds every adapter and command of the user manager on one new connection, using DataSetUser
 * only for table shapes. Subtables follow one pattern: ByUser, wrapped in Writes with the table's
 * key, plus an unfiltered foreign select. The phone book alone goes through stored procedures.
 */
using System.Data;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Designer part of DMUser, written from its callers: the master table Users (the user search
    // of UserSQLFactory appends its WHERE and ORDER BY to its select) and its subtables, each with
    // an adapter by UserID (written back) and a foreign adapter that SQLFactory restricts to the
    // users read; the commands and value lists the manager runs (see DesignerComponents).
    public partial class DMUser
    {
        private void InitializeComponent()
        {
            SqlConnection c = this.sqlConnection1 = new SqlConnection();
            DataSetUser schema = new DataSetUser();

            this.sqlDataAdapterUser = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.Users, "Users", null), schema.Users, "Users", "UserID", true);
            this.sqlDataAdapterUserSP = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.Users, "Users", null), schema.Users, "Users", "UserID", true);

            this.sqlDataAdapterPhoneBookSP = PhoneBookProcedures(c);
            this.sqlDataAdapterPhoneBookForForreign = DesignerComponents.Select(c, schema.PhoneBook, "PhoneBook", null);
            this.sqlDataAdapterUserSituations = ByUser(c, schema.UserSituations, "UserSituations", "UserId");
            this.sqlDataAdapterUserSituationsSP = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.UserSituations, "UserSituations", null), schema.UserSituations, "UserSituations", "SituationId", true);
            this.sqlDataAdapterUserNTAccount = DesignerComponents.Writes(
                ByUser(c, schema.UserNTAccounts, "UserNTAccounts", "UserID"), schema.UserNTAccounts, "UserNTAccounts", "EntryID", true);
            this.sqlDataAdapterUserNTAccountForForeign = DesignerComponents.Select(c, schema.UserNTAccounts, "UserNTAccounts", null);
            this.sqlDataAdapterSignalRelations = DesignerComponents.Writes(
                ByUser(c, schema.SignalRelations, "SignalRelations", "UserId"), schema.SignalRelations, "SignalRelations", "SigRelID", true);
            this.sqlDataAdapterSignalRelationsForForeign = DesignerComponents.Select(c, schema.SignalRelations, "SignalRelations", null);
            this.sqlDataAdapterInternalNumbers = ByUser(c, schema.InternalNumbers, "InternalNumbers", "UserID");
            this.sqlDataAdapterInternalNumbersSP = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.InternalNumbers, "InternalNumbers", null), schema.InternalNumbers, "InternalNumbers", "InternalNumberID", true);
            this.sqlDataAdapterInternalNumbersForForeign = DesignerComponents.Select(c, schema.InternalNumbers, "InternalNumbers", null);
            this.sqlDataAdapterGroupMembership = DesignerComponents.Writes(
                ByUser(c, schema.Membership, "Membership", "UserID"), schema.Membership, "Membership", "UserID, GroupID", false);
            this.sqlDataAdapterGroupMembershipForForeign = DesignerComponents.Select(c, schema.Membership, "Membership", null);
            this.sqlDataAdapterParallelCalls = DesignerComponents.Writes(
                ByUser(c, schema.ParallelCalls, "ParallelCalls", "UserID"), schema.ParallelCalls, "ParallelCalls", "EntryID", true);
            this.sqlDataAdapterParallelCallsForForeign = DesignerComponents.Select(c, schema.ParallelCalls, "ParallelCalls", null);
            this.sqlDataAdapterUserIntrusionNumbers = DesignerComponents.Writes(
                ByUser(c, schema.UserIntrusionNumbers, "UserIntrusionNumbers", "UserID"), schema.UserIntrusionNumbers, "UserIntrusionNumbers", "EntryID", true);
            this.sqlDataAdapterUserIntrusionNumbersForForeign = DesignerComponents.Select(c, schema.UserIntrusionNumbers, "UserIntrusionNumbers", null);
            this.sqlDataAdapterSubstitutedNumbers = DesignerComponents.Writes(
                ByUser(c, schema.SubstitutedNumbers, "SubstitutedNumbers", "UserID"), schema.SubstitutedNumbers, "SubstitutedNumbers", "SubstitutedNumberID", true);
            this.sqlDataAdapterSubstitutedNumbersForForeign = DesignerComponents.Select(c, schema.SubstitutedNumbers, "SubstitutedNumbers", null);
            this.sqlDataAdapterFaxForwarding = DesignerComponents.Writes(
                ByUser(c, schema.FaxForwarding, "FaxForwarding", "UserID"), schema.FaxForwarding, "FaxForwarding", "FaxForwardingID", true);
            this.sqlDataAdapterFaxForwardingForForeign = DesignerComponents.Select(c, schema.FaxForwarding, "FaxForwarding", null);
            this.sqlDataAdapterUserEmailAddresses = DesignerComponents.Writes(
                ByUser(c, schema.UserEmailAddresses, "UserEmailAddresses", "UserID"), schema.UserEmailAddresses, "UserEmailAddresses", "EntryID", true);
            this.sqlDataAdapterUserEmailAddressesForForeign = DesignerComponents.Select(c, schema.UserEmailAddresses, "UserEmailAddresses", null);
            // The devices registered by this server (@Server: the machine name).
            this.sqlDataAdapterCurrentUserDevices = DesignerComponents.Select(c, schema.CurrentUserDevices, "CurrentUserDevices", "(UserID = @UserID) AND (Server = @Server)",
                DMAdapters.P("@UserID", SqlDbType.Int), DMAdapters.P("@Server", SqlDbType.NVarChar));
            this.sqlDataAdapterCurrentUserDevicesForForeign = DesignerComponents.Select(c, schema.CurrentUserDevices, "CurrentUserDevices", "(Server = @Server)",
                DMAdapters.P("@Server", SqlDbType.NVarChar));

            this.sqlDataAdapterRedialItem = ByUser(c, schema.RedialItems, "RedialItems", "UserID");
            this.sqlDataAdapterRedialItemById = DesignerComponents.Select(c, schema.RedialItems, "RedialItems", "(Id = @Id)", DMAdapters.P("@Id", SqlDbType.Int));
            this.sqlDataAdapterUserData = DesignerComponents.Writes(
                ByUser(c, schema.UserData, "UserData", "UserID"), schema.UserData, "UserData", "UserID", false);
            this.sqlDataAdapterPSK = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.PSK, "PSK", "(Type = @Type) AND ((@UserID = 0) OR (UserID = @UserID))",
                    DMAdapters.P("@Type", SqlDbType.SmallInt), DMAdapters.P("@UserID", SqlDbType.Int)),
                schema.PSK, "PSK", "UserID, Type", false);

            // The user's files: an entry holds the data, UserFileFolder links it to its user.
            this.sqlDataAdapterFileFolderEntry = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.FileFolderEntry, "FileFolderEntry", "(FileId = @FileID)", DMAdapters.P("@FileID", SqlDbType.Int)),
                schema.FileFolderEntry, "FileFolderEntry", "FileId", true);
            this.sqlDataAdapterUserFileFolder = DesignerComponents.Writes(
                DesignerComponents.Select(c, schema.UserFileFolder, "UserFileFolder", "(FileId = @FileID)", DMAdapters.P("@FileID", SqlDbType.Int)),
                schema.UserFileFolder, "UserFileFolder", "FileId, UserID", false);
            const string userFileNames = "(SELECT UserFileFolder.UserID, UserFileFolder.FileId, FileFolderEntry.Name, FileFolderEntry.FileName, FileFolderEntry.FileId AS ID " +
                "FROM UserFileFolder INNER JOIN FileFolderEntry ON UserFileFolder.FileId = FileFolderEntry.FileId) AS UserFileNames";
            this.sqlDataAdapterUserFileNames = DesignerComponents.Select(c, schema.UserFileNames, userFileNames, "(UserID = @UserID)", DMAdapters.P("@UserID", SqlDbType.Int));
            this.sqlDataAdapterUserFileNamesForeign = DesignerComponents.Select(c, schema.UserFileNames, userFileNames, null);

            this.sqlDataAdapterGetPublicNumbersWithOwners = DesignerComponents.Select(c,
                "SELECT PublicNumbers.Number AS PublicNumber, PublicNumbers.PublicNumberID, PublicNumbers.Hide AS PublicHide, InternalNumbers.Number AS InternalNumber, " +
                "InternalNumbers.InternalNumberID, InternalNumbers.Hide AS InternalHide, ISNULL(InternalNumbers.UserID, InternalNumbers.GroupID) AS OwnerID, " +
                "ISNULL(Users.Name, Groups.Name) AS OwnerName, CAST(CASE WHEN InternalNumbers.GroupID IS NULL THEN 0 ELSE 1 END AS bit) AS IsGroup " +
                "FROM PublicNumbers LEFT OUTER JOIN InternalNumbers ON PublicNumbers.InternalNumberID = InternalNumbers.InternalNumberID " +
                "LEFT OUTER JOIN Users ON InternalNumbers.UserID = Users.UserID LEFT OUTER JOIN Groups ON InternalNumbers.GroupID = Groups.GroupID");
            this.sqlDataAdapterGetInternalNumbersWithOwnersAndPublicNumberList = DesignerComponents.Select(c,
                "SELECT InternalNumbers.InternalNumberID, InternalNumbers.Number, InternalNumbers.Hide, ISNULL(InternalNumbers.UserID, InternalNumbers.GroupID) AS OwnerID, " +
                "ISNULL(Users.Name, Groups.Name) AS OwnerName, CAST(CASE WHEN InternalNumbers.GroupID IS NULL THEN 0 ELSE 1 END AS bit) AS IsGroup, " +
                "STUFF((SELECT ', ' + PublicNumbers.Number FROM PublicNumbers WHERE (PublicNumbers.InternalNumberID = InternalNumbers.InternalNumberID) FOR XML PATH('')), 1, 2, '') AS PublicNumberList, " +
                "InternalNumbers.IsFaxNumber FROM InternalNumbers LEFT OUTER JOIN Users ON InternalNumbers.UserID = Users.UserID " +
                "LEFT OUTER JOIN Groups ON InternalNumbers.GroupID = Groups.GroupID");

            // Outer selects of SQLFactory.createDA4ForeignSelect: the UserIDs they return select the users.
            this.sqlCommandGetUserIDByAccountName = DMAdapters.Command(c, "SELECT UserID FROM UserNTAccounts WHERE (NTAccount = @NTAccount)",
                DMAdapters.P("@NTAccount", SqlDbType.NVarChar));
            this.sqlCommandGetUserIDByGroupID = DMAdapters.Command(c, "SELECT UserID FROM Membership WHERE (GroupID = @GroupID)",
                DMAdapters.P("@GroupID", SqlDbType.Int));
            this.sqlCommandSelectUserIDbyExistingFaxNumber = DMAdapters.Command(c,
                "SELECT UserID FROM InternalNumbers WHERE (IsFaxNumber = 1) AND (UserID IS NOT NULL)");
            this.sqlCommandSelectObleRoPin = DMAdapters.Command(c, "SELECT UserID FROM Users WHERE (ObleRoPin = @ObleRoPin)",
                DMAdapters.P("@ObleRoPin", SqlDbType.NVarChar));
            this.sqlCommandUserCount = DMAdapters.Command(c, "SELECT COUNT(UserID) FROM Users");

            // The directory owner (a SID) of a user.
            this.sqlCommandADOwnerGetIpPbxBySID = DMAdapters.Command(c, "SELECT UserID FROM ADOwner WHERE (OwnerSID = @OwnerSID)",
                DMAdapters.P("@OwnerSID", SqlDbType.NVarChar));
            this.sqlCommandADOwnerGetOwnerSIDByUserID = DMAdapters.Command(c, "SELECT OwnerSID FROM ADOwner WHERE (UserID = @UserID)",
                DMAdapters.P("@UserID", SqlDbType.Int));
            this.sqlCommandSetADOwner = DMAdapters.Command(c, "UPDATE ADOwner SET OwnerSID = @OwnerSID WHERE (UserID = @UserID)",
                DMAdapters.P("@OwnerSID", SqlDbType.NVarChar), DMAdapters.P("@UserID", SqlDbType.Int));
            this.sqlCommandAddOwnerRelation = DMAdapters.Command(c, "INSERT INTO ADOwner (UserID, OwnerSID) VALUES (@UserID, @OwnerSID)",
                DMAdapters.P("@OwnerSID", SqlDbType.NVarChar), DMAdapters.P("@UserID", SqlDbType.Int));
            this.sqlCommandDeleteADOwner = DMAdapters.Command(c, "DELETE FROM ADOwner WHERE (UserID = @UserID)",
                DMAdapters.P("@UserID", SqlDbType.Int));
            // Users with exactly one account that no other user holds.
            this.sqlDataAdapterUniqueNTAccountMappings = DesignerComponents.Select(c,
                "SELECT UserID, MIN(NTAccount) AS NTAccount FROM UserNTAccounts GROUP BY UserID HAVING (COUNT(NTAccount) = 1) " +
                "AND (MIN(NTAccount) NOT IN (SELECT NTAccount FROM UserNTAccounts GROUP BY NTAccount HAVING (COUNT(UserID) > 1)))");

            // Value lists: the key, then the text.
            this.sqlDataAdapterValueListInternalNumber = DesignerComponents.Select(c, "SELECT InternalNumberID, Number FROM InternalNumbers ORDER BY Number");
            this.sqlDataAdapterValueListGroupID = DesignerComponents.Select(c, "SELECT GroupID, Name FROM Groups ORDER BY Name");
            this.sqlDataAdapterValueListProfileID = DesignerComponents.Select(c, "SELECT ProfileID, Name FROM Profiles ORDER BY Name");
            this.sqlDataAdapterValueListLocationID = DesignerComponents.Select(c, "SELECT LocationID, Name FROM Locations ORDER BY Name");
            this.sqlDataAdapterValueListUserID = DesignerComponents.Select(c, "SELECT UserID, Name FROM Users ORDER BY Name");
            this.sqlDataAdapterValueListAdminProfiles = DesignerComponents.Select(c, "SELECT AdminProfileID, Name FROM AdminProfiles ORDER BY Name");
            this.sqlDataAdapterValueListFeatureProfiles = DesignerComponents.Select(c, "SELECT FeatureProfileID, Name FROM FeatureProfile ORDER BY Name");
            this.sqlDataAdapterValueListPAP = DesignerComponents.Select(c, "SELECT LocationID, DefaultPublicAccessPrefix FROM Locations ORDER BY LocationID");
            this.sqlDataAdapterValueListNotOwnedUsers = DesignerComponents.Select(c,
                "SELECT UserID, Name FROM Users WHERE (UserID NOT IN (SELECT UserID FROM ADOwner)) ORDER BY Name");
            this.sqlDataAdapterValueListExternalUsers = DesignerComponents.Select(c, "SELECT ExternalUserID, Name FROM ExternalUsers ORDER BY Name");
            this.sqlDataAdapterValueListExternalGroups = DesignerComponents.Select(c, "SELECT ExternalGroupID, Name FROM ExternalGroup ORDER BY Name");
        }

        /// <summary>An adapter of the table's rows of one user (@UserID).</summary>
        private static SqlDataAdapter ByUser(SqlConnection c, DataTable table, string from, string userColumn)
        {
            // For userColumn "UserId" the filter is "(UserId = @UserID)". The column's case varies
            // by table, but the parameter name is always @UserID.
            return DesignerComponents.Select(c, table, from, "(" + userColumn + " = @UserID)", DMAdapters.P("@UserID", SqlDbType.Int));
        }

        /// <summary>
        /// The personal phone book through its stored procedures (the ones DMPhoneClient's phone
        /// book adapter runs, with the same parameters).
        /// </summary>
        private static SqlDataAdapter PhoneBookProcedures(SqlConnection c)
        {
            // Fills one user's entries through the get procedure, and the mapping below puts its
            // result set into PhoneBook.
            SqlDataAdapter adapter = new SqlDataAdapter(DMAdapters.Procedure(c, "dbo.ixtenex_GetUserPhoneBookEntry", DMAdapters.P("@UserID", SqlDbType.Int)));
            adapter.TableMappings.Add("Table", "PhoneBook");
            SqlParameter[] values =
            {
                new SqlParameter("@UserID", SqlDbType.Int, 0, "UserID"),
                new SqlParameter("@Name", SqlDbType.NVarChar, 0, "Name"),
                new SqlParameter("@Number", SqlDbType.VarChar, 0, "Number"),
                new SqlParameter("@SearchNumber", SqlDbType.VarChar, 0, "SearchNumber"),
                new SqlParameter("@Hide", SqlDbType.Bit, 0, "Hide"),
            };
            adapter.InsertCommand = DMAdapters.Procedure(c, "dbo.ixtenex_AddUserPhoneBookEntry", values);
            adapter.UpdateCommand = DMAdapters.Procedure(c, "dbo.ixtenex_SetUserPhoneBookEntry");
            // A SqlParameter can sit in only one collection, so the update gets copies of the
            // insert's parameters rather than the same objects.
            foreach (SqlParameter p in values)
                adapter.UpdateCommand.Parameters.Add(new SqlParameter(p.ParameterName, p.SqlDbType, 0, p.SourceColumn));
            // After the new values come the original values and null flags, then @EntryID, so the
            // procedure sees both the row's new state and its state as read.
            adapter.UpdateCommand.Parameters.AddRange(PhoneBookOriginals());
            adapter.UpdateCommand.Parameters.Add(new SqlParameter("@EntryID", SqlDbType.Int, 0, "EntryID"));
            // Calls PhoneBookOriginals again because the update's parameter objects cannot be
            // shared with the delete.
            adapter.DeleteCommand = DMAdapters.Procedure(c, "dbo.ixtenex_DeleteUserPhoneBookEntry", PhoneBookOriginals());
            return adapter;
        }

        /// <summary>
        /// Returns new objects on every call. Original_ parameters read the row's Original version.
        /// IsNull_ parameters set SourceColumnNullMapping, so they carry whether the column is null
        /// rather than its value.
        /// </summary>
        private static SqlParameter[] PhoneBookOriginals()
        {
            return new SqlParameter[]
            {
                new SqlParameter("@Original_UserID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "UserID", DataRowVersion.Original, null),
                new SqlParameter("@IsNull_Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, 0, 0, "Name", DataRowVersion.Current, true, null, "", "", ""),
                new SqlParameter("@Original_Name", SqlDbType.NVarChar, 0, ParameterDirection.Input, false, 0, 0, "Name", DataRowVersion.Original, null),
                new SqlParameter("@IsNull_Number", SqlDbType.VarChar, 0, ParameterDirection.Input, 0, 0, "Number", DataRowVersion.Current, true, null, "", "", ""),
                new SqlParameter("@Original_Number", SqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, "Number", DataRowVersion.Original, null),
                new SqlParameter("@IsNull_SearchNumber", SqlDbType.VarChar, 0, ParameterDirection.Input, 0, 0, "SearchNumber", DataRowVersion.Current, true, null, "", "", ""),
                new SqlParameter("@Original_SearchNumber", SqlDbType.VarChar, 0, ParameterDirection.Input, false, 0, 0, "SearchNumber", DataRowVersion.Original, null),
                new SqlParameter("@Original_EntryID", SqlDbType.Int, 0, ParameterDirection.Input, false, 0, 0, "EntryID", DataRowVersion.Original, null),
            };
        }
    }
}
