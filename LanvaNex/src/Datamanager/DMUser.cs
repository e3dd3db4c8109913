/*
 * Holds the SQL Server data-access state for DMUser: a long set of SqlDataAdapter and SqlCommand
 * fields, one SqlConnection field, a ConnectionManager and a components container, all reachable
 * from any member of the class. Each constructor runs InitializeComponent first and only then
 * builds the ConnectionManager. The constructor hands the manager the sqlConnection1 field by
 * reference, so the manager and the rest of the class share one connection slot. The three
 * constructors differ only in whether the component is added to a container first and whether an
 * explicit connection string is passed on. Dispose releases the components container when called
 * with disposing true, then defers to Component.Dispose.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace LanvaNex.Datamanager
{
	public partial class DMUser : System.ComponentModel.Component
	{
		#region DataMember
		/// <summary>
		/// Every adapter and command field in this region is declared without an initializer, so
		/// each holds null until something assigns it. In the constructors, InitializeComponent is
		/// the only call that runs before ConnectionManager is built, so it is the first point at
		/// which these fields can hold objects.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUser;
		/// <summary>
		/// This is the one SqlConnection field. Every constructor passes it with ref to
		/// ConnectionManager, which receives the field's storage location rather than its current
		/// value. The manager can therefore read it and also store a different connection object
		/// into it, and any such store is what every later read of sqlConnection1 in this class
		/// sees.
		/// </summary>
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterRedialItem;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand2;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand2;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand2;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand2;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserSituations;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand3;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand3;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand3;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand3;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserSituationsSP;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand7;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand7;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterPhoneBookSP;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterPhoneBookByName;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand8;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand8;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand10;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand10;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserNTAccount;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand11;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand11;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterPhoneBookForForreign;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserFileNames;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserFileNamesForeign;
		/// <summary>
		/// Numbered names such as sqlCommand1 or sqlSelectCommand12 say nothing about the SQL they
		/// run. The numbering has gaps (sqlSelectCommand5 is not declared), and nothing in these
		/// declarations ties a command to the adapter declared near it. Trace where a field is
		/// assigned and used before changing or removing it.
		/// </summary>
		private System.Data.SqlClient.SqlCommand sqlCommand1;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand12;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFileFolderEntry;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserFileFolder;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand13;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand12;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand5;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand7;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand14;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand13;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand6;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand8;
		/// <summary>
		/// Fields with descriptive names sit among the numbered ones, but the declaration alone
		/// fixes only the type. The command text, parameters and connection are whatever is
		/// assigned later, so the name is not proof of what the command does.
		/// </summary>
		private System.Data.SqlClient.SqlCommand sqlCommandGetUserIDByAccountName;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserNTAccountForForeign;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand15;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand14;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand1;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand1;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand1;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand16;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand15;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand7;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand9;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterSignalRelationsForForeign;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterSignalRelations;
		private System.Data.SqlClient.SqlCommand sqlCommand2;
		private System.Data.SqlClient.SqlCommand sqlCommand3;
		private System.Data.SqlClient.SqlCommand sqlCommand4;
		private System.Data.SqlClient.SqlCommand sqlCommand5;
		private System.Data.SqlClient.SqlCommand sqlCommandGetUserIDByGroupID;
		private System.Data.SqlClient.SqlCommand sqlCommandGetUserIDByPublicNumber;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand20;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand19;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand10;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand12;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterValueListInternalNumber;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGroupMembershipForForeign;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand13;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand20;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand21;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand11;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGroupMembership;
		private System.Data.SqlClient.SqlCommand sqlCommand16;
		private System.Data.SqlClient.SqlCommand sqlCommand18;
		private System.Data.SqlClient.SqlCommand sqlCommand19;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand22;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand12;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand14;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterValueListGroupID;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand23;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterValueListProfileID;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand24;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand14;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand16;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterValueListLocationID;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand25;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand15;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand17;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterValueListUserID;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand17;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand16;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand8;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand10;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserData;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserDataForForeign;
		private System.Data.SqlClient.SqlCommand sqlCommand6;
		private System.Data.SqlClient.SqlCommand sqlCommand7;
		private System.Data.SqlClient.SqlCommand sqlCommand8;
		private System.Data.SqlClient.SqlCommand sqlCommand9;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand18;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand17;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand16;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand18;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterInternalNumbersForForeign;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterInternalNumbers;
		private System.Data.SqlClient.SqlCommand sqlCommand10;
		private System.Data.SqlClient.SqlCommand sqlCommand11;
		private System.Data.SqlClient.SqlCommand sqlCommand20;
		private System.Data.SqlClient.SqlCommand sqlCommand21;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand26;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand22;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand17;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand19;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterInternalNumbersSP;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand20;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserSP;
		private System.Data.SqlClient.SqlCommand sqlCommand23;
		private System.Data.SqlClient.SqlCommand sqlCommand22;
		private System.Data.SqlClient.SqlCommand sqlCommandInsertMembership;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand29;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand25;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand20;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand23;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterParallelCallsForForeign;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterParallelCalls;
		private System.Data.SqlClient.SqlCommand sqlCommand31;
		private System.Data.SqlClient.SqlCommand sqlCommand32;
		private System.Data.SqlClient.SqlCommand sqlCommand33;
		private System.Data.SqlClient.SqlCommand sqlCommand34;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand28;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand24;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand19;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand22;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserIntrusionNumbersForForeign;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserIntrusionNumbers;
		private System.Data.SqlClient.SqlCommand sqlCommand36;
		private System.Data.SqlClient.SqlCommand sqlCommand37;
		private System.Data.SqlClient.SqlCommand sqlCommand38;
		private System.Data.SqlClient.SqlCommand sqlCommand39;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterRedialItemById;
		private System.Data.SqlClient.SqlCommand sqlCommand25;
		private System.Data.SqlClient.SqlCommand sqlCommand40;
		private System.Data.SqlClient.SqlCommand sqlCommand41;
		private System.Data.SqlClient.SqlCommand sqlCommand42;
		private System.Data.SqlClient.SqlCommand sqlCommandSelectObleRoPin;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterValueListAdminProfiles;
		private System.Data.SqlClient.SqlCommand sqlCommand44;
		private System.Data.SqlClient.SqlCommand sqlCommand47;
		private System.Data.SqlClient.SqlCommand sqlCommand48;
		private System.Data.SqlClient.SqlCommand sqlCommandUserCount;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterValueListFeatureProfiles;
		private System.Data.SqlClient.SqlCommand sqlCommand49;
		private System.Data.SqlClient.SqlCommand sqlCommand50;
		private System.Data.SqlClient.SqlCommand sqlCommand51;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterValueListPAP;
		private System.Data.SqlClient.SqlCommand sqlCommand12;
		private System.Data.SqlClient.SqlCommand sqlCommand13;
		private System.Data.SqlClient.SqlCommand sqlCommand14;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterCurrentUserDevices;
		private System.Data.SqlClient.SqlCommand sqlCommand24;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand;
		private System.Data.SqlClient.SqlCommand sqlCommand26;
		private System.Data.SqlClient.SqlCommand sqlCommand27;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterCurrentUserDevicesForForeign;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand21;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand23;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand27;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand18;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterSubstitutedNumbers;
		private System.Data.SqlClient.SqlCommand sqlCommand15;
		private System.Data.SqlClient.SqlCommand sqlCommand17;
		private System.Data.SqlClient.SqlCommand sqlCommand28;
		private System.Data.SqlClient.SqlCommand sqlCommand29;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterSubstitutedNumbersForForeign;
		private System.Data.SqlClient.SqlCommand sqlCommand30;
		private System.Data.SqlClient.SqlCommand sqlCommand35;
		private System.Data.SqlClient.SqlCommand sqlCommand43;
		private System.Data.SqlClient.SqlCommand sqlCommand45;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand6;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGetPublicNumbersWithOwners;
		private System.Data.SqlClient.SqlCommand sqlCommandADOwnerGetIpPbxBySID;
		private System.Data.SqlClient.SqlCommand sqlCommand46;
		private System.Data.SqlClient.SqlCommand sqlCommand52;
		private System.Data.SqlClient.SqlCommand sqlCommandSetADOwner;
		private System.Data.SqlClient.SqlCommand sqlCommandADOwnerGetOwnerSIDByUserID;
		private System.Data.SqlClient.SqlCommand sqlCommandAddOwnerRelation;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterValueListNotOwnedUsers;
		private System.Data.SqlClient.SqlCommand sqlCommand53;
		private System.Data.SqlClient.SqlCommand sqlCommand54;
		private System.Data.SqlClient.SqlCommand sqlCommand55;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand4;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand4;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand4;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand4;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUniqueNTAccountMappings;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGetInternalNumbersWithOwnersAndPublicNumberList;
		private System.Data.SqlClient.SqlCommand sqlCommand56;
		private System.Data.SqlClient.SqlCommand sqlCommandDeleteADOwner;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand9;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand6;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand9;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand6;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterPSK;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand19;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand9;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand13;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand11;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxForwardingForForeign;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterFaxForwarding;
		private System.Data.SqlClient.SqlCommand sqlCommand57;
		private System.Data.SqlClient.SqlCommand sqlCommand58;
		private System.Data.SqlClient.SqlCommand sqlCommand59;
		private System.Data.SqlClient.SqlCommand sqlCommand60;
		private System.Data.SqlClient.SqlCommand sqlCommandSelectUserIDbyExistingFaxNumber;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterValueListExternalUsers;
		private System.Data.SqlClient.SqlCommand sqlCommand62;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterValueListExternalGroups;
		private System.Data.SqlClient.SqlCommand sqlCommand61;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserEmailAddresses;
		private System.Data.SqlClient.SqlCommand sqlCommand63;
		private System.Data.SqlClient.SqlCommand sqlCommand64;
		private System.Data.SqlClient.SqlCommand sqlCommand65;
		private System.Data.SqlClient.SqlCommand sqlCommand66;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserEmailAddressesForForeign;
		private System.Data.SqlClient.SqlCommand sqlCommand67;
		private System.Data.SqlClient.SqlCommand sqlCommand68;
		private System.Data.SqlClient.SqlCommand sqlCommand69;
		private System.Data.SqlClient.SqlCommand sqlCommand70;
		/// <summary>
		/// Assigned in every constructor, always after InitializeComponent, so it is non-null once
		/// any constructor returns normally. If ConnectionManager's constructor throws, no DMUser
		/// reaches the caller.
		/// </summary>
		private ConnectionManager connectionManager;
		/// <summary>
		/// Starts as null and is not assigned by any constructor itself. Dispose checks it for null
		/// before use, so disposing a DMUser whose container was never created skips this step
		/// without error.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion DataMember

		#region Constructor
		/// <summary>
		/// Builds the component inside a given container. Because Component.Dispose removes a sited
		/// component from its container, and disposing an IContainer disposes every component it
		/// holds, this DMUser is cleaned up together with the container.
		/// </summary>
		public DMUser(System.ComponentModel.IContainer container)
		{
			// Runs before InitializeComponent, so if container is null the call throws a
			// NullReferenceException. That happens before any field is set up or a
			// ConnectionManager exists.
			container.Add(this);
			// Must precede the ConnectionManager creation below. The manager is given
			// sqlConnection1 by reference, and whatever InitializeComponent leaves in that field
			// is what the manager starts with.
			InitializeComponent();
			// The two-argument-free overload takes no connection string, so which connection
			// settings apply is decided inside ConnectionManager, not here.
			this.connectionManager = new ConnectionManager(ref this.sqlConnection1);
		}

		/// <summary>
		/// Parameterless construction follows the same order as the container version without the
		/// container step. Nothing else will dispose this instance, so the caller owns its lifetime
		/// and should call Dispose.
		/// </summary>
		public DMUser()
		{
			InitializeComponent();
			// Same order as the other constructors: InitializeComponent first, then the manager
			// wrapping the sqlConnection1 field by reference.
			this.connectionManager = new ConnectionManager(ref this.sqlConnection1);
		}
		/// <summary>
		/// Lets the caller choose the connection string. The string is passed to ConnectionManager
		/// without any checking here, so empty or null values reach the manager unchanged.
		/// InitializeComponent still runs before the manager sees the connection field.
		/// </summary>
		public DMUser(string connectionString)
		{
			InitializeComponent();
			// Differs from the other constructors only in using the ConnectionManager overload
			// that also takes the caller's connection string.
			this.connectionManager = new ConnectionManager(ref this.sqlConnection1, connectionString);
		}
		#endregion Constructor

		#region Dispose
		/// <summary>
		/// Follows the Component dispose pattern. disposing is true when reached through Dispose()
		/// or the owning container, and false when reached from a finalizer. In the false case
		/// other managed objects may already be finalized, so only base.Dispose runs.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed members are touched only on the disposing path. Moving the components
			// cleanup outside this check would let a finalizer call Dispose on objects that may
			// already be gone.
			if( disposing )
			{
				// components is null unless something assigned it, so this guard is what keeps a
				// default-constructed DMUser from throwing a NullReferenceException on Dispose.
				if(components != null)
				{
					// Disposing the container in turn disposes every component added to it.
					components.Dispose();
				}
			}
			// Runs on both the disposing and finalizer paths. Component uses it to remove itself
			// from its site's container and raise the Disposed event, and it comes after this
			// class's own cleanup so listeners observe a component whose container has already
			// been released.
			base.Dispose( disposing );
		}
		#endregion Dispose
    }
}
