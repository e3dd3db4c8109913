/*
 * Maintains SQL Server triggers that write a row into a ChangeList table whenever a watched table
 * row is inserted, updated or deleted and a matching entry exists in
 * ChangeNotificationSubscriptions. It also runs a few maintenance queries: refreshing statistics,
 * counting users and reading the server clock. The public alterTriggers and deleteTriggers walk a
 * fixed list of tables, taking table names and column objects from typed DataSets. For each table
 * they call private builders that compose trigger DDL as text and execute it. Each trigger name is
 * built from a prefix, the table name and an optional foreign key column, so the drop path finds
 * exactly what the create path made. All database work goes through connectionManager, which every
 * helper opens before and closes after its own commands.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Collections.Specialized;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using IpPbx.Configuration.Model;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Managment component methods, which relate to changes
    /// and change management, such as:
    /// creating change triggers or updating change list statistics
    /// </summary>
    public class DMChangeManagement : Component
    {/// <summary>
     /// Returns the connection manager.
     /// You are responsible for opening and closing the Connection
     /// Only private use! Connection is not thread-safe!
     /// </summary>
        public ConnectionManager ConnectionManager
        {
            get { return connectionManager; }
        }

        #region Database Access Components
        /// <summary>
        /// Designer-created connection. InitializeComponent gives it a design-time connection
        /// string, and every constructor then passes this same field by reference to
        /// ConnectionManager. The designer commands below are bound to this object, so they only
        /// work when the manager opens this same connection.
        /// </summary>
        private SqlConnection sqlConnection1;
        /// <summary>
        /// Counts non-null UserID values in Users. GetUserCount runs it with ExecuteScalar after
        /// opening the connection through connectionManager.
        /// </summary>
        private SqlCommand sqlCommandGetUserCount;
        /// <summary>
        /// Returns one row holding the server's local time and UTC time. It is used only as the
        /// select command of sqlDataAdapterGetDBTime.
        /// </summary>
        private SqlCommand sqlSelectCommand1;
        /// <summary>
        /// The adapter's table mapping renames the default result table "Table" to "DBTime" and
        /// keeps both column names. This makes the result line up with the typed DBTime table that
        /// fillDataSetWithDBTime fills.
        /// </summary>
        private SqlDataAdapter sqlDataAdapterGetDBTime;
        /// <summary>
        /// Connection manager handles connections to the database server
        /// </summary>
        private ConnectionManager connectionManager;
        #endregion

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        #region Construction and Initialization
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="container"></param>
        public DMChangeManagement(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            // InitializeComponent must run before the ConnectionManager is created. Until it runs,
            // sqlConnection1 is null, and the manager would receive a null reference.
            InitializeComponent();

            //DMChangeManagement specific code here.
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DMChangeManagement()
        {
            ///
            /// Required for Windows.Form Class Composition Designer support
            ///
            InitializeComponent();

            //DMChangeManagement specific code here.
            connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DMChangeManagement(string strConnectionString)
        {
            ///
            /// Required for Windows.Form Class Composition Designer support
            ///
            InitializeComponent();

            //DMChangeManagement specific code here.
            connectionManager = new ConnectionManager(ref this.sqlConnection1, strConnectionString);
        }
        #endregion

        #region Resource Cleanup
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are disposed only on an explicit Dispose call (disposing true),
            // never from the finalizer path, as the standard Component dispose pattern requires.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base Component disposal runs in both cases, after any child components.
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            this.sqlCommandGetUserCount = new System.Data.SqlClient.SqlCommand();
            this.sqlSelectCommand1 = new System.Data.SqlClient.SqlCommand();
            this.sqlDataAdapterGetDBTime = new System.Data.SqlClient.SqlDataAdapter();
            // 
            // sqlConnection1
            // 
            this.sqlConnection1.ConnectionString = "Data Source=dbserver.example\\TEMPLATES;Initial Catalog=IpPbxCDS_Latest;Integrated" +
    " Security=True";
            this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlCommandGetUserCount
            // 
            this.sqlCommandGetUserCount.CommandText = "SELECT        COUNT(UserID) AS UserCount\r\nFROM            Users";
            this.sqlCommandGetUserCount.Connection = this.sqlConnection1;
            // 
            // sqlSelectCommand1
            // 
            this.sqlSelectCommand1.CommandText = "SELECT        GETDATE() AS DBTimeLocal, GetUTCDate() AS DBTimeUTC";
            this.sqlSelectCommand1.Connection = this.sqlConnection1;
            // 
            // sqlDataAdapterGetDBTime
            // 
            this.sqlDataAdapterGetDBTime.SelectCommand = this.sqlSelectCommand1;
            this.sqlDataAdapterGetDBTime.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
            new System.Data.Common.DataTableMapping("Table", "DBTime", new System.Data.Common.DataColumnMapping[] {
                        new System.Data.Common.DataColumnMapping("DBTimeLocal", "DBTimeLocal"),
                        new System.Data.Common.DataColumnMapping("DBTimeUTC", "DBTimeUTC")})});
        }
        #endregion

        #region Private Triggers Methods
        /// <summary>
        /// Deletes all triggers from the database
        /// </summary>
        public void deleteTriggers()
        {
            // Every step drops up to three triggers for one table: change, insert and delete. A
            // drop is skipped when no trigger of that name exists. Tables are visited once with
            // their foreign key column and again with null, because the two variants carry
            // different names. Each step opens and closes the connection on its own.
            try
            {
                // The typed DataSets are created only to read table names and column objects. No
                // rows are loaded from the database here.
                DataSetPhoneCalls phoneCallsDataSet = new DataSetPhoneCalls();
                DataSetUser userDataSet = new DataSetUser();
                DataSetUserView userDataSetView = new DataSetUserView();
                // This dataset supplies CurrentUserDevices, ProviderProfiles and NumberProfiles to
                // the steps below.
                DataSetIppbxServer userDataSetIppBxServ = new DataSetIppbxServer();
                DataSetPublicNumbers publicNumbersDataSet = new DataSetPublicNumbers();

                // Users
                deleteTriggers(userDataSet.Users.TableName, userDataSet.Users, null);

                // User NT Accounts
                deleteTriggers(userDataSet.UserNTAccounts.TableName, userDataSet.UserNTAccounts,
                    userDataSet.UserNTAccounts.Columns["UserID"]);

                // Internal Nubmers
                deleteTriggers(userDataSet.InternalNumbers.TableName, userDataSet.InternalNumbers,
                    userDataSet.InternalNumbers.Columns["UserID"]);

                // Membership
                deleteTriggers(userDataSet.Membership.TableName, userDataSet.Membership,
                    userDataSet.Membership.Columns["UserID"]);

                // PhoneBook
                deleteTriggers(userDataSet.PhoneBook.TableName, userDataSet.PhoneBook,
                    null);

                // Phone Call Cache for Active Devices
                deleteTriggers(userDataSetIppBxServ.CurrentUserDevices.TableName, userDataSetIppBxServ.CurrentUserDevices, userDataSetIppBxServ.CurrentUserDevices.Columns["UserID"]);

                // Redial entries
                deleteTriggers(userDataSet.RedialItems.TableName, userDataSet.RedialItems,
                    userDataSet.RedialItems.Columns["UserID"]);

                // User phone calls
                deleteTriggers(phoneCallsDataSet.UserPhoneCalls.TableName, phoneCallsDataSet.UserPhoneCalls,
                    phoneCallsDataSet.UserPhoneCalls.Columns["UserID"]);
                deleteTriggers(phoneCallsDataSet.UserPhoneCalls.TableName, phoneCallsDataSet.UserPhoneCalls,
                    phoneCallsDataSet.UserPhoneCalls.Columns["UserID"]);

                deleteTriggers(phoneCallsDataSet.UserPhoneCalls.TableName, phoneCallsDataSet.UserPhoneCalls,
                    phoneCallsDataSet.UserPhoneCalls.Columns["UserID"]);

                // Phone call back requests
                deleteTriggers(phoneCallsDataSet.UserPhoneCallbackRequests.TableName, phoneCallsDataSet.UserPhoneCallbackRequests,
                    phoneCallsDataSet.UserPhoneCallbackRequests.Columns["CalledUserID"]);

                // Local Phone Book
                deleteTriggers(userDataSet.PhoneBook.TableName, userDataSet.PhoneBook,
                    userDataSet.PhoneBook.Columns["UserID"]);

                // UserData
                deleteTriggers(userDataSet.UserData.TableName, userDataSet.UserData,
                    userDataSet.UserData.Columns["UserID"]);

                // SignalRelations
                deleteTriggers(userDataSet.SignalRelations.TableName, userDataSet.SignalRelations,
                    userDataSet.SignalRelations.Columns["UserID"]);

                // Parallel Calls
                deleteTriggers(userDataSet.ParallelCalls.TableName, userDataSet.ParallelCalls,
                    userDataSet.ParallelCalls.Columns["UserID"]);

                // UserIntrusionNumbers
                deleteTriggers(userDataSet.UserIntrusionNumbers.TableName, userDataSet.UserIntrusionNumbers,
                    userDataSet.UserIntrusionNumbers.Columns["UserID"]);

                // MobileIdentificationNumbers
                deleteTriggers(userDataSetView.MobileIdentificationNumbers.TableName, userDataSetView.MobileIdentificationNumbers,
                    userDataSetView.MobileIdentificationNumbers.Columns["UserID"]);

                // EnabledCRMRules
                deleteTriggers(userDataSetView.EnabledCRMRules.TableName, userDataSetView.EnabledCRMRules,
                    userDataSetView.EnabledCRMRules.Columns["UserID"]);

                //
                // For groups
                //
                DataSetGroups groupDataSet = new DataSetGroups();

                // Groups
                deleteTriggers(groupDataSet.Groups.TableName, groupDataSet.Groups, null);

                // Internal Nubmers
                deleteTriggers(groupDataSet.InternalNumbers.TableName, groupDataSet.InternalNumbers,
                    groupDataSet.InternalNumbers.Columns["GroupID"]);

                // Membership
                deleteTriggers(groupDataSet.Membership.TableName, groupDataSet.Membership,
                    groupDataSet.Membership.Columns["GroupID"]);

                //
                // Editable phone books
                //
                DataSetEditablePhoneBook ephonebook = new DataSetEditablePhoneBook();

                // Nubmers
                deleteTriggers(ephonebook.EditablePhonebook.TableName, ephonebook.EditablePhonebook, null);

                //
                // Port Bundle
                //
                DataSetPortBundle portBunbleDataSet = new DataSetPortBundle();

                // Ports
                deleteTriggers(portBunbleDataSet.Port.TableName, portBunbleDataSet.Port, null);

                // Port Bundles
                deleteTriggers(portBunbleDataSet.PortBundle.TableName, portBunbleDataSet.PortBundle, null);

                // PortBundleParameters
                deleteTriggers(portBunbleDataSet.PortBundleParameters.TableName, portBunbleDataSet.PortBundleParameters,
                    portBunbleDataSet.PortBundleParameters.Columns["PortBundleID"]);

                // PortBundleLineOutNumRepls
                deleteTriggers(portBunbleDataSet.PortBundleLineOutNumRepls.TableName, portBunbleDataSet.PortBundleLineOutNumRepls,
                    portBunbleDataSet.PortBundleLineOutNumRepls.Columns["PortBundleID"]);

                // PortParameters
                deleteTriggers(portBunbleDataSet.PortParameters.TableName, portBunbleDataSet.PortParameters,
                    portBunbleDataSet.PortParameters.Columns["PortID"]);

                // PortNumberRanges
                deleteTriggers(portBunbleDataSet.PortNumberRanges.TableName, portBunbleDataSet.PortNumberRanges, null);

                //
                // Locations
                //
                DataSetLocations locationsDataSet = new DataSetLocations();

                // Locations
                deleteTriggers(locationsDataSet.Locations.TableName, locationsDataSet.Locations, null);
                // PublicAccessPrefix
                deleteTriggers(locationsDataSet.PublicAccessPrefix.TableName, locationsDataSet.PublicAccessPrefix,
                    locationsDataSet.PublicAccessPrefix.Columns["LocationID"]);

                //
                // GlobalConfig
                //
                DataSetGlobalConfig globalConfigDataSet = new DataSetGlobalConfig();

                // GlobalConfig
                deleteTriggers(globalConfigDataSet.GlobalConfig.TableName, globalConfigDataSet.GlobalConfig, null);

                // Provider Profiles
                deleteTriggers(userDataSetIppBxServ.ProviderProfiles.TableName, userDataSetIppBxServ.ProviderProfiles, null);

                // Number Profiles
                deleteTriggers(userDataSetIppBxServ.NumberProfiles.TableName, userDataSetIppBxServ.NumberProfiles, null);

                //
                // phone controller
                //
                DataSetAdmin AdminDataSet = new DataSetAdmin();

                // Phone Controller
                deleteTriggers(AdminDataSet.PhoneController.TableName, AdminDataSet.PhoneController, null);
                // Phone Controller IP Address
                deleteTriggers(AdminDataSet.PhoneControllerAddressRange.TableName, AdminDataSet.PhoneControllerAddressRange,
                    AdminDataSet.PhoneControllerAddressRange.Columns["PhoneControllerID"]);

                //
                // feature profile
                //
                DataSetFeatureProfile FeatureProfileDataSet = new DataSetFeatureProfile();

                // Feature Profile
                deleteTriggers(FeatureProfileDataSet.FeatureProfile.TableName, FeatureProfileDataSet.FeatureProfile, null);
                // Feature Profile Entry
                deleteTriggers(FeatureProfileDataSet.FeatureProfileEntry.TableName, FeatureProfileDataSet.FeatureProfileEntry,
                    FeatureProfileDataSet.FeatureProfileEntry.Columns["FeatureProfileID"]);

                //
                // admin profile
                //
                DataSetSecurity AdminProfDataSet = new DataSetSecurity();

                // Admin Profile
                deleteTriggers(AdminProfDataSet.AdminProfiles.TableName, AdminProfDataSet.AdminProfiles, null);
                // Admin Profile Entry
                deleteTriggers(AdminProfDataSet.AdminProfileEntry.TableName, AdminProfDataSet.AdminProfileEntry,
                    AdminProfDataSet.AdminProfileEntry.Columns["AdminProfileID"]);

                //
                // Delete all triggers on tables without row identification
                //

                // SignalRelations
                deleteTriggers(userDataSet.SignalRelations.TableName, userDataSet.SignalRelations, null);

                // Membership
                deleteTriggers(userDataSet.Membership.TableName, userDataSet.Membership, null);

                // User NT Accounts
                deleteTriggers(userDataSet.UserNTAccounts.TableName, userDataSet.UserNTAccounts, null);

                // Internal Nubmers
                deleteTriggers(userDataSet.InternalNumbers.TableName, userDataSet.InternalNumbers, null);

                // Public Nubmers
                deleteTriggers(publicNumbersDataSet.PublicNumbers.TableName, publicNumbersDataSet.PublicNumbers, null);

                // Substituted Numbers
                deleteTriggers(userDataSet.SubstitutedNumbers.TableName, userDataSet.SubstitutedNumbers, null);
            }
            catch (Exception ex)
            {
                // Any failure in any step is rethrown as UserDbException with EOtherError. Only
                // ex.Message is passed on, not the exception object, so the original type and
                // stack trace are not carried into the new exception.
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(UserDbException.Err.EOtherError, ex.Message);
            }
        }

        /// <summary>
        /// Adds or replaces all triggers on the sql server
        /// </summary>
        public void alterTriggers()
        {
            // Each call names a table, an optional foreign key column and a sourceId, which is the
            // column whose value lands in ChangeList.ModifiedEntry. When sourceId is "", the
            // builders substitute the table's primary key if it has exactly one column.
            // Membership, UserNTAccounts, InternalNumbers and SignalRelations are passed twice,
            // with and without a foreign key, so each gets two independent trigger sets named with
            // and without the "For" suffix. CurrentUserDevices, RedialItems and UserPhoneCalls get
            // their foreign-key triggers dropped in this pass rather than created.
            try
            {
                // These datasets are instantiated only for schema access. Their TableName and
                // Columns entries feed the trigger builders, and no data is read into them.
                DataSetPhoneCalls phoneCallsDataSet = new DataSetPhoneCalls();
                DataSetUser userDataSet = new DataSetUser();
                DataSetUserView userDataSetView = new DataSetUserView();
                DataSetIppbxServer userDataSetIppBxServ = new DataSetIppbxServer();
                DataSetPublicNumbers publicNumbersDataSet = new DataSetPublicNumbers();

                // Users
                alterTriggers(userDataSet.Users.TableName, userDataSet.Users, null, "UserID");

                // UserNTAccounts
                alterTriggers(userDataSet.UserNTAccounts.TableName, userDataSet.UserNTAccounts, userDataSet.UserNTAccounts.Columns["UserID"], "");

                // Internal Nubmers
                alterTriggers(userDataSet.InternalNumbers.TableName, userDataSet.InternalNumbers, userDataSet.InternalNumbers.Columns["UserID"], "");

                // Membership
                alterTriggers(userDataSet.Membership.TableName, userDataSet.Membership, userDataSet.Membership.Columns["UserID"], "UserID");

                // Phone Call Cache for Active Devices
                deleteTriggers(userDataSetIppBxServ.CurrentUserDevices.TableName, userDataSetIppBxServ.CurrentUserDevices, userDataSetIppBxServ.CurrentUserDevices.Columns["UserID"]);

                // Redial entries
                deleteTriggers(userDataSet.RedialItems.TableName, userDataSet.RedialItems, userDataSet.RedialItems.Columns["UserID"]);

                // User phone calls
                deleteTriggers(phoneCallsDataSet.UserPhoneCalls.TableName, phoneCallsDataSet.UserPhoneCalls, phoneCallsDataSet.UserPhoneCalls.Columns["UserID"]);

                // Phone call back requests
                alterTriggers(phoneCallsDataSet.UserPhoneCallbackRequests.TableName, phoneCallsDataSet.UserPhoneCallbackRequests, phoneCallsDataSet.UserPhoneCallbackRequests.Columns["CalledUserID"], "IpPbxPhoneCallID");

                // Local Phone Book
                alterTriggers(userDataSet.PhoneBook.TableName, userDataSet.PhoneBook, userDataSet.PhoneBook.Columns["UserID"], "");

                // SignalRelations
                alterTriggers(userDataSet.SignalRelations.TableName, userDataSet.SignalRelations,
                    userDataSet.SignalRelations.Columns["UserID"], "");

                // Parallel Calls
                alterTriggers(userDataSet.ParallelCalls.TableName, userDataSet.ParallelCalls,
                    userDataSet.ParallelCalls.Columns["UserID"], "");

                // UserIntrusionNumbers
                alterTriggers(userDataSet.UserIntrusionNumbers.TableName, userDataSet.UserIntrusionNumbers,
                    userDataSet.UserIntrusionNumbers.Columns["UserID"], "");

                // MobileIdentificationNumbers
                alterTriggers(userDataSetView.MobileIdentificationNumbers.TableName, userDataSetView.MobileIdentificationNumbers,
                    userDataSetView.MobileIdentificationNumbers.Columns["UserID"], "");

                // EnabledCRMRules
                alterTriggers(userDataSetView.EnabledCRMRules.TableName, userDataSetView.EnabledCRMRules,
                    userDataSetView.EnabledCRMRules.Columns["UserID"], "");

                //
                // For groups
                //
                DataSetGroups groupDataSet = new DataSetGroups();

                // Groups
                alterTriggers(groupDataSet.Groups.TableName, groupDataSet.Groups, null, "GroupID");

                // Internal Nubmers
                alterTriggers(groupDataSet.InternalNumbers.TableName, groupDataSet.InternalNumbers,
                    groupDataSet.InternalNumbers.Columns["GroupID"], "");

                // Membership
                alterTriggers(groupDataSet.Membership.TableName, groupDataSet.Membership,
                    groupDataSet.Membership.Columns["GroupID"], "GroupID");

                //
                // Editable phone books
                //
                DataSetEditablePhoneBook ephonebook = new DataSetEditablePhoneBook();

                // Numbers
                alterTriggers(ephonebook.EditablePhonebook.TableName, ephonebook.EditablePhonebook,
                    null, "EntryID");

                //
                // Port Bundle
                //
                DataSetPortBundle portBunbleDataSet = new DataSetPortBundle();

                // Ports
                alterTriggers(portBunbleDataSet.Port.TableName, portBunbleDataSet.Port, null, "PortID");

                // Port Bundles
                alterTriggers(portBunbleDataSet.PortBundle.TableName, portBunbleDataSet.PortBundle, null, "PortBundleID");

                // PortBundleParameters
                alterTriggers(portBunbleDataSet.PortBundleParameters.TableName, portBunbleDataSet.PortBundleParameters,
                    portBunbleDataSet.PortBundleParameters.Columns["PortBundleID"], "PortBundleID");

                // PortBundleLineOutNumRepls
                alterTriggers(portBunbleDataSet.PortBundleLineOutNumRepls.TableName, portBunbleDataSet.PortBundleLineOutNumRepls,
                    portBunbleDataSet.PortBundleLineOutNumRepls.Columns["PortBundleID"], "");

                // PortParameters
                alterTriggers(portBunbleDataSet.PortParameters.TableName, portBunbleDataSet.PortParameters,
                    portBunbleDataSet.PortParameters.Columns["PortID"], "PortID");

                // PortNumberRanges
                alterTriggers(portBunbleDataSet.PortNumberRanges.TableName, portBunbleDataSet.PortNumberRanges,
                    null, "");

                //
                // Locations
                //
                DataSetLocations locationsDataSet = new DataSetLocations();

                // Locations
                alterTriggers(locationsDataSet.Locations.TableName, locationsDataSet.Locations, null, "LocationID");
                // PublicAccessPrefix
                alterTriggers(locationsDataSet.PublicAccessPrefix.TableName, locationsDataSet.PublicAccessPrefix,
                    locationsDataSet.PublicAccessPrefix.Columns["LocationID"],
                    "LocationID");

                //
                // GlobalConfig
                //
                DataSetGlobalConfig globalConfigDataSet = new DataSetGlobalConfig();

                // GlobalConfig
                alterTriggers(globalConfigDataSet.GlobalConfig.TableName, globalConfigDataSet.GlobalConfig, null, "");

                // Provider Profiles
                alterTriggers(userDataSetIppBxServ.ProviderProfiles.TableName, userDataSetIppBxServ.ProviderProfiles, null, "ProviderProfileID");

                // Number Profiles
                alterTriggers(userDataSetIppBxServ.NumberProfiles.TableName, userDataSetIppBxServ.NumberProfiles, null, "NumberProfileID");

                //
                // phone controller
                //
                DataSetAdmin AdminDataSet = new DataSetAdmin();

                // Phone Controller
                alterTriggers(AdminDataSet.PhoneController.TableName, AdminDataSet.PhoneController, null, "PhoneControllerID");
                // Phone Controller IP Address
                alterTriggers(AdminDataSet.PhoneControllerAddressRange.TableName, AdminDataSet.PhoneControllerAddressRange,
                    AdminDataSet.PhoneControllerAddressRange.Columns["PhoneControllerID"], "PhoneControllerID");

                //
                // feature profile
                //
                DataSetFeatureProfile FeatureProfileDataSet = new DataSetFeatureProfile();

                // Feature Profile
                alterTriggers(FeatureProfileDataSet.FeatureProfile.TableName, FeatureProfileDataSet.FeatureProfile, null, "FeatureProfileID");
                // Feature Profile Entry
                alterTriggers(FeatureProfileDataSet.FeatureProfileEntry.TableName, FeatureProfileDataSet.FeatureProfileEntry,
                    FeatureProfileDataSet.FeatureProfileEntry.Columns["FeatureProfileID"], "FeatureProfileID");

                //
                // admin profile
                //
                DataSetSecurity AdminProfDataSet = new DataSetSecurity();

                // Admin Profile
                alterTriggers(AdminProfDataSet.AdminProfiles.TableName, AdminProfDataSet.AdminProfiles, null, "AdminProfileID");
                // Admin Profile Entry
                alterTriggers(AdminProfDataSet.AdminProfileEntry.TableName, AdminProfDataSet.AdminProfileEntry,
                    AdminProfDataSet.AdminProfileEntry.Columns["AdminProfileID"], "AdminProfileID");

                //
                // Create triggers on tables without row identification
                //

                // SignalRelations
                alterTriggers(userDataSet.SignalRelations.TableName, userDataSet.SignalRelations,
                    null, "SigRelID");

                // Membership
                alterTriggers(userDataSet.Membership.TableName, userDataSet.Membership,
                    null, "UserID");

                // User NT Accounts
                alterTriggers(userDataSet.UserNTAccounts.TableName, userDataSet.UserNTAccounts,
                    null, "UserID");

                // Internal Nubmers
                alterTriggers(userDataSet.InternalNumbers.TableName, userDataSet.InternalNumbers, null, "InternalNumberID");

                // Public Nubmers
                alterTriggers(publicNumbersDataSet.PublicNumbers.TableName, publicNumbersDataSet.PublicNumbers, null, "PublicNumberID");

                // Substituted Numbers
                alterTriggers(userDataSet.SubstitutedNumbers.TableName, userDataSet.SubstitutedNumbers, null, "SubstitutedNumberID");
            }
            catch (Exception ex)
            {
                // Same wrapping as in deleteTriggers: any failure becomes UserDbException with
                // EOtherError and keeps only the message text. Triggers already altered or created
                // by earlier calls are not rolled back by this method.
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(UserDbException.Err.EOtherError, ex.Message);
            }
        }
        #region Update trigger tablename for foreign key
        /// <summary>
        /// Used by every call in alterTriggers. It installs a single trigger that fires on both
        /// UPDATE and INSERT, plus a separate DELETE trigger. No ixtenex_insert trigger is made on
        /// this path, because the combined change trigger already covers inserts.
        /// </summary>
        private void alterTriggers(string tableName, DataTable table, DataColumn foreignKey, string sourceId)
        {
            // The change trigger is written first, then the delete trigger. Each builder opens and
            // closes the connection independently.
            alterChangesTrigger(tableName, table, foreignKey, sourceId);
            // The delete trigger logs removed rows with WasDeleted set to 1. It uses the same name
            // scheme, so deleteTriggers can find it.
            alterDeleteTrigger(tableName, table, foreignKey, sourceId);
        }
        /// <summary>
        /// The three names built here must match those produced by alterChangesTrigger,
        /// alterInsertTrigger and alterDeleteTrigger for the same table and foreign key. Otherwise
        /// triggers would be left behind.
        /// </summary>
        private void deleteTriggers(string tableName, DataTable table, DataColumn foreignKey)
        {
            string changeTn;
            string insertTn;
            string deleteTn;
            // A non-null foreign key selects the "For"-suffixed names. A null one selects the
            // plain names, so the two variants of one table are independent objects in the
            // database.
            if (foreignKey != null)
            {
                // The foreign key column is concatenated through its ToString; for a column
                // without an expression this is the column name, so a table traced by "UserID"
                // gets e.g. ixtenex_changeUsersForUserID. These names must match the ones built
                // in the alter methods, or the drop finds nothing.
                changeTn = "ixtenex_change" + tableName + "For" + foreignKey;
                insertTn = "ixtenex_insert" + tableName + "For" + foreignKey;
                deleteTn = "ixtenex_delete" + tableName + "For" + foreignKey;
            }
            else
            {
                // For example, for PortBundle the plain names are ixtenex_changePortBundle,
                // ixtenex_insertPortBundle and ixtenex_deletePortBundle.
                changeTn = "ixtenex_change" + tableName;
                insertTn = "ixtenex_insert" + tableName;
                deleteTn = "ixtenex_delete" + tableName;
            }

            // Each statement first looks the name up in sysobjects with type 'TR' (trigger). Only
            // when it is found does DROP TRIGGER run, so dropping a trigger that was never created
            // raises no SQL error.
            string sqlDropChange =
                String.Format("IF EXISTS (SELECT name FROM sysobjects WHERE name = '{0}' AND type = 'TR') DROP TRIGGER {0}"
                , changeTn);
            string sqlDropInsert =
                String.Format("IF EXISTS (SELECT name FROM sysobjects WHERE name = '{0}' AND type = 'TR') DROP TRIGGER {0}"
                , insertTn);
            string sqlDropDelete =
                String.Format("IF EXISTS (SELECT name FROM sysobjects WHERE name = '{0}' AND type = 'TR') DROP TRIGGER {0}"
                , deleteTn);

            // All three commands are bound to the manager's connection before it is opened.
            // SqlCommand only needs the connection to be open at execution time.
            SqlCommand changeTriggerCommand =
                new SqlCommand(sqlDropChange, connectionManager.Connection);
            SqlCommand insertTriggerCommand =
                new SqlCommand(sqlDropInsert, connectionManager.Connection);
            SqlCommand deleteTriggerCommand =
                new SqlCommand(sqlDropDelete, connectionManager.Connection);

            // Open the connection
            connectionManager.open();
            // The drops run in order: change, insert, delete. If one throws, the ones after it are
            // skipped for this table, and the exception travels up to the public deleteTriggers
            // wrapper.
            try
            {
                // execute drop commands (change, insert, delete)
                changeTriggerCommand.ExecuteNonQuery();
                insertTriggerCommand.ExecuteNonQuery();
                deleteTriggerCommand.ExecuteNonQuery();
            }
            finally
            {
                // The connection is closed in finally, so a failing drop does not leave it open
                // for the next table's call.
                connectionManager.close();
            }
        }
        /// <summary>
        /// The path depends on the excluded-columns array. A non-empty array splits the work: an
        /// UPDATE-only change trigger that ignores those columns, plus a separate INSERT trigger.
        /// An empty array falls back to the combined UPDATE, INSERT trigger. A null array throws
        /// NullReferenceException when Length is read.
        /// </summary>
        private void alterTriggers(string tableName, DataTable table, DataColumn foreignKey, string sourceId, DataColumn[] exlcludedCols)
        {
            // Excluding columns only makes sense for updates, where old and new values can be
            // compared. That is why inserts then need their own ixtenex_insert trigger.
            if (exlcludedCols.Length != 0)
            {
                alterChangesTrigger(tableName, table, foreignKey, sourceId, exlcludedCols);
                // The insert trigger gets the same tableName, foreignKey and sourceId as the
                // change trigger, so both log the same ModifiedEntry column.
                alterInsertTrigger(tableName, table, foreignKey, sourceId);
            }
            else
                alterChangesTrigger(tableName, table, foreignKey, sourceId);
            // The delete trigger is installed in both branches.
            alterDeleteTrigger(tableName, table, foreignKey, sourceId);
        }
        /// <summary>
        /// Builds one trigger body that fires on UPDATE and INSERT and runs it as ALTER, or as
        /// CREATE if ALTER fails. For example, tableName "Users", foreignKey null and sourceId
        /// "UserID" give "Alter Trigger  ixtenex_changeUsers on dbo.Users", then "FOR UPDATE,
        /// INSERT", "NOT FOR REPLICATION", "AS", "BEGIN", an INSERT INTO ChangeList ... SELECT from
        /// inserted, and "END".
        /// </summary>
        private void alterChangesTrigger(string tableName, DataTable table, DataColumn foreignKey, string sourceId)
        {

            StringBuilder sqlStmt = new StringBuilder();
            if (foreignKey != null)
                sqlStmt.Append(" ixtenex_change" + tableName + "For" + foreignKey);
            else
                sqlStmt.Append(" ixtenex_change" + tableName);
            // The body starts with the trigger name, so it can be prefixed with either "Alter
            // Trigger " or "Create Trigger " unchanged.
            sqlStmt.Append(" on dbo." + tableName + "\n");
            // NOT FOR REPLICATION keeps the trigger from firing when a replication agent changes
            // the table.
            sqlStmt.AppendLine(" FOR UPDATE, INSERT");
            sqlStmt.AppendLine("NOT FOR REPLICATION");
            sqlStmt.AppendLine("AS");
            sqlStmt.AppendLine("BEGIN");

            //Use default source
            string defaultSource = "null";
            // An empty sourceId is replaced by the primary key's column name only when the key has
            // exactly one column. Callers passing "" must rely on that, or sourceId stays empty
            // inside the generated SQL.
            if ((table.PrimaryKey.Length == 1) && (sourceId.Length == 0))
                sourceId = table.PrimaryKey[0].ColumnName;
            // defaultSource is the bare foreign key column name. It is only used in the WHERE
            // filter added when a foreign key is given.
            if (foreignKey != null) defaultSource = foreignKey.ColumnName;

            // The trigger writes one ChangeList row per matching subscription. The row holds the
            // subscription id, the server time from GetDate(), a deleted flag of 0, and the
            // sourceId column of the inserted or updated row.
            sqlStmt.AppendLine("INSERT INTO ChangeList (SubscriptionID, LastChange, WasDeleted, ModifiedEntry) ");
            sqlStmt.AppendLine(" SELECT ChangeNotificationSubscriptions.SubscriptionID, GetDate(), 0 as IsDeleted, inserted." + sourceId);
            // Joining the inserted pseudo-table with the subscriptions means a multi-row statement
            // produces one ChangeList row for each pair of changed row and matching subscription.
            sqlStmt.AppendLine(" From inserted inner join dbo.ChangeNotificationSubscriptions  on  ");
            sqlStmt.AppendLine(" (ChangeNotificationSubscriptions.TableName='" + tableName + "')  ");
            sqlStmt.AppendLine(" AND");
            // A subscription matches when its TableName is this table and either it watches the
            // whole table (IsTable = 1) or its SourceEntryID equals the row's sourceId value. With
            // a foreign key, it also matches when SourceForeignID equals that column. For example,
            // a new row with UserID 7 reaches a subscription that has SourceForeignID 7.
            sqlStmt.Append(" (ChangeNotificationSubscriptions.IsTable = Cast(1 as bit) OR ChangeNotificationSubscriptions.SourceEntryID=inserted." + sourceId);
            if (foreignKey != null)
                sqlStmt.Append(" OR ChangeNotificationSubscriptions.SourceForeignID=inserted."
                    + foreignKey.ColumnName);
            // This closes the OR group. With a foreign key, a WHERE clause follows and discards
            // changed rows whose foreign key column is NULL. Without one, an empty line is added
            // and every matching row is logged.
            sqlStmt.AppendLine(")");
            //Use default source
            if (foreignKey != null)
                sqlStmt.AppendLine(" Where (inserted." + defaultSource + " is not null)");
            else
                sqlStmt.AppendLine("");
            sqlStmt.AppendLine("END");

            // Both commands are built from the same StringBuilder output, so ALTER and CREATE
            // always carry an identical trigger body.
            SqlCommand alterCommand =
                new SqlCommand("Alter Trigger " + sqlStmt.ToString(), connectionManager.Connection);
            SqlCommand createCommand =
                new SqlCommand("Create Trigger " + sqlStmt.ToString(), connectionManager.Connection);

            // Open the connection
            connectionManager.open();
            // ALTER TRIGGER raises a SqlException when the named trigger does not exist. Any
            // SqlException from ALTER is treated as that case.
            try
            {
                // execute alter statement, if it fails, the trigger does not exist. so create it
                alterCommand.ExecuteNonQuery();
            }
            catch (SqlException)
            {
                // CREATE is run with the same text. A SqlException raised here leaves the method
                // and reaches the public alterTriggers wrapper.
                createCommand.ExecuteNonQuery();
            }

            // Close the connection
            connectionManager.close();
        }

        /// <summary>
        /// Same body as the combined change trigger, but named ixtenex_insert and fired only on
        /// INSERT. It is called only from the excluded-columns overload, where the change trigger
        /// has become UPDATE-only.
        /// </summary>
        private void alterInsertTrigger(string tableName, DataTable table, DataColumn foreignKey, string sourceId)
        {

            StringBuilder sqlStmt = new StringBuilder();
            if (foreignKey != null)
                sqlStmt.Append(" ixtenex_insert" + tableName + "For" + foreignKey);
            else
                sqlStmt.Append(" ixtenex_insert" + tableName);
            sqlStmt.Append(" on dbo." + tableName + "\n");
            // The trigger fires only on INSERT, so the rows come solely from the inserted
            // pseudo-table.
            sqlStmt.AppendLine(" FOR INSERT");
            sqlStmt.AppendLine("NOT FOR REPLICATION");
            sqlStmt.AppendLine("AS");
            sqlStmt.AppendLine("BEGIN");

            //Use default source
            string defaultSource = "null";
            // The sourceId fallback matches the other builders: "" becomes the single primary key
            // column name when there is exactly one.
            if ((table.PrimaryKey.Length == 1) && (sourceId.Length == 0))
                sourceId = table.PrimaryKey[0].ColumnName;
            if (foreignKey != null) defaultSource = foreignKey.ColumnName;

            sqlStmt.AppendLine("INSERT INTO ChangeList (SubscriptionID, LastChange, WasDeleted, ModifiedEntry) ");
            // Inserted rows are logged with a deleted flag of 0, the same as updates, so
            // ChangeList readers cannot tell an insert from an update by this flag.
            sqlStmt.AppendLine(" SELECT ChangeNotificationSubscriptions.SubscriptionID, GetDate(), 0 as IsDeleted, inserted." + sourceId);
            sqlStmt.AppendLine(" From inserted inner join dbo.ChangeNotificationSubscriptions  on  ");
            sqlStmt.AppendLine(" (ChangeNotificationSubscriptions.TableName='" + tableName + "')  ");
            sqlStmt.AppendLine(" AND");
            sqlStmt.Append(" (ChangeNotificationSubscriptions.IsTable = Cast(1 as bit) OR ChangeNotificationSubscriptions.SourceEntryID=inserted." + sourceId);
            if (foreignKey != null)
                sqlStmt.Append(" OR ChangeNotificationSubscriptions.SourceForeignID=inserted."
                    + foreignKey.ColumnName);
            sqlStmt.AppendLine(")");
            //Use default source
            if (foreignKey != null)
                sqlStmt.AppendLine(" Where (inserted." + defaultSource + " is not null)");
            else
                sqlStmt.AppendLine("");
            sqlStmt.AppendLine("END");

            SqlCommand alterCommand =
                new SqlCommand("Alter Trigger " + sqlStmt.ToString(), connectionManager.Connection);
            SqlCommand createCommand =
                new SqlCommand("Create Trigger " + sqlStmt.ToString(), connectionManager.Connection);

            // Open the connection
            connectionManager.open();
            try
            {
                // execute alter statement, if it fails, the trigger does not exist. so create it
                alterCommand.ExecuteNonQuery();
            }
            catch (SqlException)
            {
                // This is the CREATE fallback for a missing trigger, used in the same way as in
                // the change trigger builder.
                createCommand.ExecuteNonQuery();
            }

            // Close the connection
            connectionManager.close();
        }
        /// <summary>
        /// Alters the trigger according to the specified table changes
        /// </summary>
        /// <remarks>
        /// Recreates the changes trigger on the database. Automatically 
        /// creates a trigger mask. Neccessary for the change notification.
        /// On creation of change notifications a changes trigger must
        /// be created, which notices each change to the tables.
        /// 
        /// Uses the primary key of the table as source entry.
        /// The primary key must consist of only one column!
        /// </remarks>
        /// <param name="tableName">table which is changed</param>
        /// <param name="table">table with modified columns or primary key</param>
        /// <param name="foreignKey">foreign key or null</param>
        /// <param name="sourceId">
        /// Column, which is referenced in modifications
        /// The primary key of the table is used when it consists of only one column
        /// </param>
        /// <param name="excludedColumns">Column Names to exclude</param>
        private void alterChangesTrigger(string tableName, DataTable table,
            DataColumn foreignKey, string sourceId, DataColumn[] excludedColumns)
        {
            // The excluded column names are collected into a StringCollection so the loop below
            // can test each table column by name with Contains.
            StringCollection exludeColumnNames = new StringCollection();
            foreach (DataColumn column in excludedColumns)
            {
                exludeColumnNames.Add(column.ColumnName);
            }

            // This join condition pairs each row's new version in inserted with its old version in
            // deleted, using the first primary key column. For PortID it reads
            // "inserted.PortID=deleted.PortID". A table with no primary key throws
            // IndexOutOfRangeException here.
            string tableNameUpdated = "inserted." + table.PrimaryKey[0].ColumnName + "=deleted."
                + table.PrimaryKey[0].ColumnName;

            StringBuilder sqlStmt = new StringBuilder();
            if (foreignKey != null)
                sqlStmt.Append(" ixtenex_change" + tableName + "For" + foreignKey);
            else
                sqlStmt.Append(" ixtenex_change" + tableName);
            sqlStmt.Append(" on dbo." + tableName + "\n");
            // This variant fires on UPDATE only. Inserts are left to alterInsertTrigger.
            sqlStmt.AppendLine(" FOR UPDATE");
            sqlStmt.AppendLine("NOT FOR REPLICATION");
            sqlStmt.AppendLine("AS");
            sqlStmt.AppendLine("BEGIN");

            //Use default source
            string defaultSource = "null";
            // Unlike the other builders, this one overwrites sourceId with the primary key
            // whenever the key has exactly one column, even when the caller passed a non-empty
            // sourceId.
            if (table.PrimaryKey.Length == 1)
                sourceId = table.PrimaryKey[0].ColumnName;
            // Here defaultSource already carries the "inserted." prefix, because it is placed
            // directly into the WHERE clause built below.
            if (foreignKey != null) defaultSource = "inserted." + foreignKey.ColumnName;

            sqlStmt.AppendLine("INSERT INTO ChangeList (SubscriptionID, LastChange, WasDeleted, ModifiedEntry) ");
            // ModifiedEntry takes the sourceId value from inserted, so after an update it records
            // the row's new key value.
            sqlStmt.AppendLine(" SELECT ChangeNotificationSubscriptions.SubscriptionID, GetDate(), 0 as IsDeleted, inserted." + sourceId);
            sqlStmt.AppendLine(" From inserted inner join dbo.ChangeNotificationSubscriptions  on  ");
            sqlStmt.AppendLine(" (ChangeNotificationSubscriptions.TableName='" + tableName + "')  ");
            sqlStmt.AppendLine(" AND");
            sqlStmt.Append(" (ChangeNotificationSubscriptions.IsTable = Cast(1 as bit) OR ChangeNotificationSubscriptions.SourceEntryID=inserted." + sourceId);
            if (foreignKey != null)
                sqlStmt.Append(" OR ChangeNotificationSubscriptions.SourceForeignID=inserted."
                    + foreignKey.ColumnName);
            sqlStmt.AppendLine(")");
            //Use default source
            if (foreignKey != null)
                sqlStmt.AppendLine(" inner join deleted on "
                    + tableNameUpdated + " Where (" + defaultSource + " is not null) AND ");
            else
                sqlStmt.AppendLine(" inner join deleted on "
                    + tableNameUpdated + " Where ");

            //create sql conditions for updated columns
            StringBuilder conditions = new StringBuilder();
            // The loop adds one "(inserted.X <> deleted.X)" test for each column that is neither
            // the first primary key column nor excluded. The tests are joined with OR, so the
            // trigger logs a change only when at least one watched column changed. For example,
            // columns PortID (key), Name and Speed with Speed excluded give " ((inserted.Name <>
            // deleted.Name))".
            foreach (DataColumn column in table.Columns)
                if (table.PrimaryKey[0] != column)
                    if (!exludeColumnNames.Contains(column.ColumnName))
                    {
                        // The first condition opens the group with " (" and each later one is
                        // joined with " OR ".
                        if (conditions.Length == 0) conditions.Append(" (");
                        else conditions.Append(" OR ");
                        conditions.Append(
                            "(inserted." + column.ColumnName
                            + " <> deleted." + column.ColumnName + ")");
                    }
            // This closing parenthesis ends the group opened by the first condition. It completes
            // the WHERE clause, which after the join ends either with "Where " or with a null
            // check followed by "AND ".
            conditions.Append(")");

            sqlStmt.AppendLine(conditions.ToString());
            sqlStmt.AppendLine("END");

            SqlCommand alterCommand =
                new SqlCommand("Alter Trigger " + sqlStmt.ToString(), connectionManager.Connection);
            SqlCommand createCommand =
                new SqlCommand("Create Trigger " + sqlStmt.ToString(), connectionManager.Connection);

            // Open the connection
            connectionManager.open();
            try
            {
                // execute alter statement, if it fails, the trigger does not exist. so create it
                alterCommand.ExecuteNonQuery();
            }
            catch (SqlException)
            {
                createCommand.ExecuteNonQuery();
            }

            // Close the connection
            connectionManager.close();
        }

        /// <summary>
        /// Builds a DELETE trigger that logs each removed row from the deleted pseudo-table with a
        /// deleted flag of 1. It uses the same subscription matching as the change trigger, so
        /// subscribers learn about removals of the entries they watch.
        /// </summary>
        private void alterDeleteTrigger(string tableName, DataTable table, DataColumn foreignKey, string sourceId)
        {
            StringBuilder sqlStmt = new StringBuilder();
            if (foreignKey != null)
                sqlStmt.Append(" ixtenex_delete" + tableName + "For" + foreignKey);
            else
                sqlStmt.Append(" ixtenex_delete" + tableName);
            // The FOR DELETE clause follows the table name on the same line, with no line break
            // between them. The statement layout differs from the other builders but has the same
            // meaning to SQL Server.
            sqlStmt.Append(" on dbo." + tableName);
            sqlStmt.AppendLine(" FOR DELETE");
            sqlStmt.AppendLine("NOT FOR REPLICATION");
            sqlStmt.AppendLine("AS");
            sqlStmt.AppendLine("BEGIN");

            //Use default source
            string defaultSource = "null";
            // The same fallback to a single-column primary key applies when sourceId is "".
            if ((table.PrimaryKey.Length == 1) && (sourceId.Length == 0))
                sourceId = table.PrimaryKey[0].ColumnName;
            if (foreignKey != null) defaultSource = foreignKey.ColumnName;

            sqlStmt.AppendLine("INSERT INTO ChangeList (SubscriptionID, LastChange, WasDeleted, ModifiedEntry) ");
            // ModifiedEntry records the sourceId value of the row as it was before deletion. This
            // is the only source available, since inserted is empty for a DELETE.
            sqlStmt.AppendLine(" SELECT ChangeNotificationSubscriptions.SubscriptionID, GetDate(), 1 as IsDeleted, deleted." + sourceId);
            sqlStmt.AppendLine(" From deleted inner join dbo.ChangeNotificationSubscriptions  on  ");
            sqlStmt.AppendLine(" (ChangeNotificationSubscriptions.TableName='" + tableName + "')  ");
            sqlStmt.AppendLine(" AND");
            // Matching uses the deleted row's sourceId and, with a foreign key, its foreign key
            // column. A subscriber keyed to an owner therefore also sees removals of the owner's
            // dependent rows.
            sqlStmt.Append(" (ChangeNotificationSubscriptions.IsTable = Cast(1 as bit) OR ChangeNotificationSubscriptions.SourceEntryID=deleted." + sourceId);
            if (foreignKey != null)
                sqlStmt.Append(" OR ChangeNotificationSubscriptions.SourceForeignID=deleted."
                    + foreignKey.ColumnName);
            sqlStmt.AppendLine(")");
            //Use default source
            if (foreignKey != null)
                sqlStmt.AppendLine(" Where (deleted." + defaultSource + " is not null)");
            else
                sqlStmt.AppendLine(" ");
            // T-SQL keywords are not case-sensitive, so "End" closes the BEGIN block just like
            // "END" does in the other builders.
            sqlStmt.AppendLine("End");

            SqlCommand alterCommand =
                new SqlCommand("Alter Trigger " + sqlStmt.ToString(), connectionManager.Connection);
            SqlCommand createCommand =
                new SqlCommand("Create Trigger " + sqlStmt.ToString(), connectionManager.Connection);

            // Open the connection
            connectionManager.open();
            try
            {
                // execute alter statement, if it fails, the trigger does not exist. so create it
                alterCommand.ExecuteNonQuery();
            }
            catch (SqlException)
            {
                // This is the CREATE fallback when ALTER fails because the delete trigger is
                // missing.
                createCommand.ExecuteNonQuery();
            }

            // Close the connection
            connectionManager.close();
        }
        #endregion
        #endregion

        #region Update Statistics
        /// <summary>
        /// Creates SQL comstaement, which updates
        /// the statistics for a list of tables
        ///</summary>
        public void UpdateStatistics()
        {
            // Collects one UPDATE STATISTICS line per listed table into a single command and sends
            // them to the server as one batch. If a table in the list does not exist, the whole
            // batch fails, and the error is rethrown as UserDbException.
            try
            {
                // Open the database
                connectionManager.open();

                try
                {
                    // cmd starts as null. The first AddCreateUpdateStatisticsCommand call creates
                    // it, and each later call appends to its text.
                    SqlCommand cmd = null;

                    // update statistics of Change Notification tables
                    AddCreateUpdateStatisticsCommand(ref cmd, "ChangeNotificationSubscriptions");
                    AddCreateUpdateStatisticsCommand(ref cmd, "ChangeList");

                    // update statistics of user specific tables
                    AddCreateUpdateStatisticsCommand(ref cmd, "InternalNumbers");
                    AddCreateUpdateStatisticsCommand(ref cmd, "PublicNumbers");
                    AddCreateUpdateStatisticsCommand(ref cmd, "EditablePhonebook");
                    AddCreateUpdateStatisticsCommand(ref cmd, "Phonebook");
                    AddCreateUpdateStatisticsCommand(ref cmd, "UserPhoneCalls");
                    AddCreateUpdateStatisticsCommand(ref cmd, "RedialItems");

                    // update statistics of CommunicationRoutes
                    AddCreateUpdateStatisticsCommand(ref cmd, "ProfileItemForLocation");
                    AddCreateUpdateStatisticsCommand(ref cmd, "RoutedNumbers");
                    AddCreateUpdateStatisticsCommand(ref cmd, "TimeSlices");
                    AddCreateUpdateStatisticsCommand(ref cmd, "Locations");

                    // cmd is non-null here because the Add calls above always create it. The
                    // connection was opened before the first Add, so the batch runs right away.
                    cmd.ExecuteNonQuery();
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (System.InvalidOperationException nsEx)
            {
                // InvalidOperationException, for example from connection state problems, and every
                // other exception below are both wrapped as UserDbException with ENts. Only the
                // message text is kept.
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(UserDbException.Err.ENts, nsEx.Message);
            }
            catch (Exception ex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(UserDbException.Err.ENts, ex.Message);
            }
        }

        /// <summary>
        /// Uses a ref parameter so the caller's variable receives the command created on the first
        /// call. Each call rewrites CommandText as the old text plus "update statistics
        /// dbo.&lt;table&gt;" and a line break. After the first two calls in UpdateStatistics, the
        /// text holds the lines for ChangeNotificationSubscriptions and ChangeList.
        /// </summary>
        private void AddCreateUpdateStatisticsCommand(ref SqlCommand cmd, string tableName)
        {
            // A new command starts with empty text and is bound to the manager's connection, so
            // all appended lines run on that connection.
            if (cmd == null) cmd = new SqlCommand("", connectionManager.Connection);
            // StringBuilder is seeded with the existing CommandText, so earlier lines are kept and
            // the new line is added at the end.
            StringBuilder sqlCreate = new StringBuilder(cmd.CommandText);
            sqlCreate.AppendLine("update statistics dbo." + tableName);
            cmd.CommandText = sqlCreate.ToString();
        }
        #endregion

        /// <summary>
        /// Gets the count of existing users
        /// </summary>
        /// <returns>Count of users</returns>
        public int GetUserCount()
        {
            // Opens the connection through connectionManager, runs the designer's COUNT command
            // and closes again in finally. The designer command and the manager must therefore
            // share sqlConnection1.
            try
            {
                // open the db connection
                connectionManager.open();
                try
                {
                    // ExecuteScalar returns the first column of the first row. For COUNT on SQL
                    // Server this is a boxed Int32.
                    object result = sqlCommandGetUserCount.ExecuteScalar();

                    // Any other result, such as null when no row comes back or DBNull, yields 0
                    // instead of a cast exception.
                    if (result is Int32)
                        return (Int32)result;

                    return 0;
                }
                finally
                {
                    // close the connection
                    connectionManager.close();
                }
            }
            catch (SqlException ex)
            {
                // SqlException must be caught before the general Exception clause, because C#
                // rejects a catch that a previous clause already covers. It is wrapped through the
                // constructor that takes the SqlException itself.
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(ex);
            }
            catch (Exception ex)
            {
                // Every other failure, including a connection that cannot be opened, is wrapped
                // with ENts and keeps only the message.
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(UserDbException.Err.ENts, ex.Message);
            }
        }

        /// <summary>
        /// Gets the date/time to write into the newly created change entries.
        /// The process is to create the entries from multiple nearly simultaneous historic
        /// events, and we need to calculate a date that will put them in order (the newest
        /// last). if we rely on local system clock, this lead to nonsense results
        /// when the local machine with the caller is behind the SQL Server, and we 
        /// couldn't try to correct it.
        /// calling this function lets the server generate
        /// a timestamp that we can save together as the change, which guaranties a
        /// corrected order.
        /// </summary>
        public void fillDataSetWithDBTime(DataSetChanges ds)
        {
            // Replaces the contents of ds.DBTime with one row holding the server's local and UTC
            // time at the moment of the call. Callers then take timestamps for new change entries
            // from that row instead of the local clock.
            try
            {
                // open the db connection
                connectionManager.open();
                // Fill adds rows to a table that already has rows, so clearing first leaves only
                // the freshly read server time.
                ds.DBTime.Clear();
                try
                {
                    // The connection is already open, so Fill leaves it open after reading, and
                    // the finally block closes it.
                    sqlDataAdapterGetDBTime.Fill(ds.DBTime);
                }
                finally
                {
                    // close the connection
                    connectionManager.close();
                }
            }
            catch (SqlException ex)
            {
                // The exception mapping matches GetUserCount: SqlException is passed to
                // UserDbException whole, and everything else becomes ENts with its message.
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(ex);
            }
            catch (Exception ex)
            {
                throw new SWConfigDataSharedLib.Exceptions.UserDbException(UserDbException.Err.ENts, ex.Message);
            }
        }
    }
}
