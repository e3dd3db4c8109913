/*
 * Declares the SQL commands and data adapters of DMIppbxServer, its single connection, the
 * connection manager and the component container, plus three constructors that set them up. Each
 * constructor runs InitializeComponent before wrapping sqlConnection1 in a ConnectionManager, and
 * passes that field by reference. The string overload also hands its connection string to the
 * ConnectionManager. The container overload registers the instance with the container before
 * initialising. The query and update methods of the class rely on these fields, so each call needs
 * one of these constructors to have run first.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
    // Fields and constructors of DMIppbxServer, derived from its InitializeComponent
    // (DMIppbxServer.InitializeComponent.cs) and written the way its sibling data managers have them.
    public partial class DMIppbxServer
    {
        /// <summary>
        /// A name made only of a kind and a number says nothing about the SQL the command holds, so
        /// check what such a command is assigned before reusing or changing it.
        /// </summary>
        private SqlCommand sqlSelectCommand1;
        /// <summary>
        /// This is the manager's one connection. It is handed by reference to the
        /// ConnectionManager, and the Members part also uses it directly for the LINQ DataContext,
        /// the ProviderProfiles adapter and the Users update commands, so all of them run on the
        /// same connection.
        /// </summary>
        private SqlConnection sqlConnection1;
        /// <summary>
        /// fillDataSetWithNumberOwnerList overwrites the input and output parameters of this
        /// adapter's select command on each call and reads the outputs back afterwards, so the
        /// adapter is shared state: calls on one instance must run one at a time.
        /// </summary>
        private SqlDataAdapter sqlDataAdapterNumberOwnerList;
        private SqlDataAdapter sqlDataAdapterGetSignalDestinations;
        private SqlCommand sqlSelectCommand26;
        private SqlDataAdapter sqlDataAdapterValueListUserID;
        private SqlCommand sqlSelectCommand25;
        private SqlDataAdapter sqlDataAdapterValueListGroupID;
        private SqlCommand sqlSelectCommand22;
        private SqlCommand sqlSelectCommand2;
        private SqlDataAdapter sqlDataAdapterValueListPortBundle;
        private SqlDataAdapter sqlDataAdapterPhonebook;
        private SqlCommand sqlCommand1;
        private SqlCommand sqlSelectCommand3;
        private SqlDataAdapter sqlDataAdapterPBXPhoneBookSP;
        private SqlCommand sqlCommandCanDialNumber;
        private SqlCommand sqlSelectCommand4;
        private SqlDataAdapter sqlDataAdapterGetMatchingRoutedNumbers;
        private SqlCommand sqlSelectCommand5;
        private SqlCommand sqlInsertCommand1;
        private SqlCommand sqlUpdateCommand2;
        private SqlCommand sqlDeleteCommand2;
        private SqlDataAdapter sqlDataAdapterCurrentUserDevices;
        private SqlCommand sqlCommandRemoveCurrentUserDevice;
        private SqlCommand sqlCommandDeleteAllCurrentUserDevices;
        private SqlDataAdapter sqlDataAdapterCurrentPortDevices;
        private SqlCommand sqlCommand2;
        private SqlCommand sqlCommand3;
        private SqlCommand sqlCommand4;
        private SqlCommand sqlCommand5;
        private SqlCommand sqlCommandDeleteCurrentPortDevice;
        private SqlCommand sqlCommandDeleteAllCurrentPortDevices;
        private SqlCommand sqlSelectCommand6;
        private SqlDataAdapter sqlDataAdapterValueListPortID;
        private SqlCommand sqlSelectCommand7;
        private SqlCommand sqlInsertCommand2;
        private SqlCommand sqlUpdateCommand4;
        private SqlCommand sqlDeleteCommand4;
        /// <summary>
        /// updateDataSetWithSignalRelations writes changed relations through this adapter; the
        /// ByUserID, ByGroupID, BySigRelID and BySiteID adapters below are used only for filling.
        /// </summary>
        private SqlDataAdapter sqlDataAdapterSignalRelations;
        private SqlDataAdapter sqlDataAdapterSignalRelationsByUserID;
        private SqlCommand sqlCommand16;
        private SqlCommand sqlCommand17;
        private SqlCommand sqlCommand18;
        private SqlCommand sqlCommand19;
        private SqlDataAdapter sqlDataAdapterSignalRelationsByGroupID;
        private SqlCommand sqlCommand20;
        private SqlCommand sqlCommand21;
        private SqlCommand sqlCommand22;
        private SqlCommand sqlCommand23;
        private SqlDataAdapter sqlDataAdapterSignalRelationsBySigRelID;
        private SqlCommand sqlCommand24;
        private SqlCommand sqlCommand25;
        private SqlCommand sqlCommand26;
        private SqlCommand sqlCommand27;
        private SqlCommand sqlCommandInitDataBase;
        private SqlCommand sqlCommandGetNextRoutingChangeTime;
        private SqlCommand sqlCommandGetNextRoutingChangeTimeForPort;
        private SqlCommand sqlSelectCommand9;
        private SqlDataAdapter sqlDataAdapterPorts;
        private SqlCommand sqlCommandPortIDByName;
        private SqlCommand sqlCommandPortIDBySIPUserID;
        private SqlCommand sqlCommandPortIDBySIPUserName;
        private SqlCommand sqlSelectCommand10;
        private SqlCommand sqlInsertCommand3;
        private SqlCommand sqlUpdateCommand5;
        private SqlCommand sqlDeleteCommand5;
        private SqlDataAdapter sqlDataAdapterPortBundleParameters;
        private SqlCommand sqlSelectCommand11;
        private SqlCommand sqlInsertCommand4;
        private SqlCommand sqlUpdateCommand6;
        private SqlCommand sqlDeleteCommand6;
        private SqlDataAdapter sqlDataAdapterPortParameters;
        private SqlCommand sqlCommandSetLastLogin;
        private SqlCommand sqlCommandGetLastLogin;
        private SqlCommand sqlSelectCommand12;
        private SqlCommand sqlInsertCommand5;
        private SqlCommand sqlUpdateCommand7;
        private SqlCommand sqlDeleteCommand7;
        private SqlDataAdapter sqlDataAdapterPortNumberRanges;
        private SqlCommand sqlSelectCommand13;
        private SqlCommand sqlInsertCommand6;
        private SqlCommand sqlUpdateCommand8;
        private SqlCommand sqlDeleteCommand8;
        private SqlDataAdapter sqlDataAdapterPortBundleNumberRepls;
        private SqlCommand sqlCommandPortIDByPortID;
        private SqlCommand sqlSelectCommand14;
        private SqlDataAdapter sqlDataAdapterPortPublicNumbers;
        private SqlCommand sqlCommandPortsByMatchingNumber;
        private SqlCommand sqlSelectCommand15;
        private SqlDataAdapter sqlDataAdapterGetSignalSenders;
        private SqlCommand sqlCommandSetUserAutoLoginPhone;
        private SqlCommand sqlCommandGetSchemaVersion;
        private SqlDataAdapter sqlDataAdapterProviderProfilesByPortBundleType;
        private SqlCommand sqlCommand6;
        private SqlCommand sqlCommand7;
        private SqlCommand sqlCommand28;
        private SqlCommand sqlCommand29;
        private SqlCommand sqlSelectCommand16;
        private SqlCommand sqlInsertCommand7;
        private SqlCommand sqlUpdateCommand9;
        private SqlCommand sqlDeleteCommand9;
        /// <summary>
        /// Serves two reads: filling every number format profile, and acting as the template that
        /// SQLFactory.createDA4WithSimpleWhereClause narrows to one ProfileID. Changing its select
        /// therefore changes both.
        /// </summary>
        private SqlDataAdapter sqlDataAdapterAllNumberProfiles;
        private SqlCommand sqlCommandPortIDByPortBundleID;
        private SqlCommand sqlSelectCommand17;
        private SqlDataAdapter sqlDataAdapterPortSelectionEx;
        private SqlCommand sqlSelectCommand18;
        private SqlDataAdapter sqlDataAdapterUserNumberMapping;
        private SqlCommand sqlSelectCommand19;
        private SqlDataAdapter sqlDataAdapterNamesByNumber;
        private SqlCommand sqlSelectCommand20;
        private SqlCommand sqlInsertCommand8;
        private SqlCommand sqlUpdateCommand10;
        private SqlCommand sqlDeleteCommand10;
        private SqlDataAdapter sqlDataAdapterLCRRates;
        private SqlCommand sqlSelectCommand21;
        private SqlDataAdapter sqlDataAdapterNTAccounts;
        private SqlCommand sqlDeleteCommand11;
        private SqlCommand sqlUpdateCommand11;
        private SqlCommand sqlInsertCommand9;
        private SqlCommand sqlSelectCommand23;
        private SqlDataAdapter sqlDataAdapterCurrentUserDevicesSP;
        private SqlCommand sqlCommandMakeNumberCanonical;
        private SqlCommand sqlCommandGetUTCDate;
        private SqlCommand sqlSelectCommand24;
        private SqlDataAdapter sqlDataAdapterUserByNameAndExistingFile;
        private SqlCommand sqlCommandGetUserIDByUserDeviceID;
        private SqlCommand sqlCommandDeleteOldUserDevices;
        private SqlCommand sqlCommandUpdateUserLastSignOfLife;
        private SqlCommand sqlCommandUpdatePortsLastSignOfLife;
        private SqlCommand sqlCommand38;
        private SqlCommand sqlCommandDeleteOldPortDevices;
        private SqlDataAdapter sqlDataAdapterAllNtAccounts;
        private SqlCommand sqlDeleteCommand;
        private SqlCommand sqlInsertCommand10;
        private SqlCommand sqlCommand39;
        private SqlCommand sqlUpdateCommand;
        private SqlDataAdapter sqlDataAdapterALLMINS;
        private SqlCommand sqlCommand41;
        private SqlCommand sqlCommand42;
        private SqlCommand sqlSelectCommand27;
        private SqlDataAdapter sqlDataAdapterPortSelection;
        private SqlDataAdapter sqlDataAdapterUserInternalNumbers;
        private SqlCommand sqlCommand40;
        private SqlDataAdapter sqlDataAdapterUserPublicNumbers;
        private SqlCommand sqlSelectCommand8;
        private SqlDataAdapter sqlDataAdapterSignalRelationsBySiteID;
        private SqlCommand sqlCommand43;
        private SqlCommand sqlCommand44;
        private SqlCommand sqlCommand45;
        private SqlCommand sqlCommand46;
        private SqlDataAdapter sqlDataAdapterAllSignalRelationsBySiteIDAggregated;
        private SqlCommand sqlCommand49;
        private SqlCommand sqlSelectCommand29;
        private SqlDataAdapter sqlDataAdapterIsCallAllowed;
        private SqlCommand sqlCommandInitDatabaseDeletePortDevices;
        private SqlCommand sqlCommandInitDatabaseDeleteUserDevices;
        private SqlCommand sqlCommandGetUserCount;
        /// <summary>
        /// Feeds GetSimpleNumberOwnerList, which keeps only the UserID column of the result, skips
        /// null IDs and removes duplicates.
        /// </summary>
        private SqlDataAdapter sqlDataAdapterSimpleNumberOwnerList;
        private SqlCommand sqlCommand47;
        private SqlCommand sqlCommandMatchingPublicNumber;
        private SqlDataAdapter sqlDataAdapterGetNumberPossibleHits;
        private SqlCommand sqlCommand48;
        /// <summary>
        /// Wraps sqlConnection1. Every DMAdapters call in the Members part receives it, together
        /// with an error code where one is given.
        /// </summary>
        private ConnectionManager connectionManager;
        private IContainer components = null;

        /// <summary>
        /// Uses no connection string of its own. InitializeComponent runs first, so the field
        /// passed by reference already holds whatever connection it assigned.
        /// </summary>
        public DMIppbxServer()
        {
            InitializeComponent();
            this.connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }

        /// <summary>
        /// Follows the same order as the parameterless constructor, but the ConnectionManager also
        /// receives the connection string.
        /// </summary>
        public DMIppbxServer(string connectionString)
        {
            InitializeComponent();
            this.connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
        }

        public DMIppbxServer(IContainer container)
        {
            // Adding the instance to the container first means that disposing the container also
            // disposes this component.
            container.Add(this);
            InitializeComponent();
            this.connectionManager = new ConnectionManager(ref this.sqlConnection1);
        }
    }
}
