/*
 * Loads and saves a phone-client user's data in a DataSetPhoneClient. Each public method opens the
 * shared connection through connectionManager, sets parameters on one adapter or command built in
 * InitializeComponent, runs a Fill, Update or ExecuteScalar, and closes the connection in a
 * finally block. The commands are fields, so a parameter value set by one call stays on the
 * command until the next call overwrites it. The fill methods read through stored procedures or
 * SQL text, and the update methods write a typed table's pending row changes back. Failures come
 * out as UserDbException, or as SDBConcurrencyException from the five updateDataSetWith methods.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
	/// <summary>
	/// Summary description for DMPhoneClient.
	/// </summary>
	public partial class DMPhoneClient : System.ComponentModel.Component
	{
		// Member-Variablen
		protected ConnectionManager  connectionManager;
	
		/// <summary>
		/// Every command and adapter field below is created and wired up in InitializeComponent,
		/// and each command uses sqlConnection1. Each public method fills or sets the parameters of
		/// one of these commands and then runs it.
		/// </summary>
		private System.Data.SqlClient.SqlCommand sqlSelectCommand1;
		/// <summary>
		/// This adapter only reads. It maps the result of ixtenex_CreatePhoneClientView column by
		/// column into PhoneClientView and has no insert, update or delete command, so that table
		/// can be read but never saved back.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterClientMainView;
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand2;
		/// <summary>
		/// Maps two result sets that have the same five columns: the first goes to
		/// UserNumberMappingView and the second to a table named Table1.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserNumberMappingsView;
		/// <summary>
		/// Reads Users rows through sqlCommand1 and writes them back through sqlUpdateCommand or
		/// sqlDeleteCommand. No InsertCommand is set, so an added row in ds.Users makes Update
		/// throw InvalidOperationException, which updateDataSetWithUser reports as CREATE_FAILED.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUser;
		private System.Data.SqlClient.SqlCommand sqlCommand1;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand4;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand2;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand2;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand2;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserPhoneBookSP;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserPhoneBookSingleEntry;
		private System.Data.SqlClient.SqlCommand sqlCommand4;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand3;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterPbxPhoneBook;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand5;
		/// <summary>
		/// Select-only adapter. Its command takes no input parameters, only the return-value slot,
		/// and the rows are mapped to NarrowUserList.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGetNarrowUserList;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterPbxPhoneBookLimited;
		private System.Data.SqlClient.SqlCommand sqlCommand2;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand6;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand1;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand1;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand1;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterParallelCallsSP;
		/// <summary>
		/// Search adapter for ixtenex_getPBXPhoneBookEx. sqlDataAdapterGetPBXPhoneBookExLimited
		/// takes the same seven parameters but calls ixtenex_getPBXPhoneBookLimitedEx.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGetPBXPhoneBookEx;
		private System.Data.SqlClient.SqlCommand sqlCommand3;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterGetPBXPhoneBookExLimited;
		private System.Data.SqlClient.SqlCommand sqlCommand5;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand7;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand3;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand3;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand3;
		/// <summary>
		/// Has the same select, add, set and delete shape as the parallel-calls adapter, with
		/// RuleName in place of Number.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterEnabledCRMRulesSP;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand8;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand4;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand4;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand4;
		/// <summary>
		/// Has the same shape again for MobileIdentificationNumbers, with MIN in place of Number.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterMINSP;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand9;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand5;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand5;
		/// <summary>
		/// Reads UserID, ObleRoPin, AutoLoginPhone and AutoLogin from Users with no parameters. It
		/// has update and delete commands on Users but no insert command, and
		/// fillDataSetWithUserPinMacList uses it only to fill.
		/// </summary>
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserObleRoPINMACList;
		private System.Data.SqlClient.SqlCommand sqlSelectCommand10;
		private System.Data.SqlClient.SqlCommand sqlInsertCommand5;
		private System.Data.SqlClient.SqlCommand sqlUpdateCommand6;
		private System.Data.SqlClient.SqlCommand sqlDeleteCommand6;
		private System.Data.SqlClient.SqlDataAdapter sqlDataAdapterUserPresenceData;
		/// <summary>
		/// This command and the next return single values through ExecuteScalar, not through an
		/// adapter.
		/// </summary>
		private System.Data.SqlClient.SqlCommand sqlCommandGetUserIDByShortName;
		private System.Data.SqlClient.SqlCommand sqlCommandGetLocationIDByUserID;
		/// <summary>
		/// Stays null, because InitializeComponent adds nothing to a container.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// DMIppbxServer.ValueLists gives each list kind its own bit, but this enum holds only ALL.
		/// </summary>
		public enum ValueLists : uint
		{
			/// <summary>
			/// This is the all-bits-set uint value, 4294967295.
			/// </summary>
			ALL = 0xFFFFFFFF
		}

		/// <summary>
		/// Parameterless constructor, for use outside a designer container.
		/// </summary>
		public DMPhoneClient() {
			// sqlConnection1 is null until InitializeComponent creates it, so this call must come
			// before the ConnectionManager is built from that field.
			InitializeComponent();
			// The connection field is passed by ref, so ConnectionManager works on the same
			// connection object that every command is bound to. Each public method opens it
			// through connectionManager and closes it again in a finally block.
			connectionManager = new ConnectionManager( ref sqlConnection1 );
		}

		/// <summary>
		/// A null container makes container.Add throw before any field is set.
		/// </summary>
		public DMPhoneClient( System.ComponentModel.IContainer container ) {
			// The component is registered with the container before InitializeComponent runs, so
			// the container takes care of disposing it.
			container.Add(this);
			InitializeComponent();
			connectionManager = new ConnectionManager( ref sqlConnection1 );
		}

		/// <summary>
		/// Fullfills the dataset with Userprofile with the user with the UserID specified
		/// </summary>
		/// <param name="ds">Dataset to be filled</param>
		/// <param name="UserID">Id of the user whose userRow is to be fetched</param>
		/// <returns></returns>
		public void fillDataSetWithPhoneClientView( ref DataSetPhoneClient ds, Int32 UserID) {
			try {
				connectionManager.open();
				// The target table is cleared first, so repeated calls replace the view instead of
				// adding rows to it.
				ds.PhoneClientView.Clear();
				// The inner try/finally closes the connection even when Fill throws. The outer
				// catches then wrap whatever escaped, including a failed open.
				try {
					// The value is written onto the shared select command and stays there after
					// the call returns.
					sqlDataAdapterClientMainView.SelectCommand.Parameters["@UserID"].Value = UserID;
					sqlDataAdapterClientMainView.Fill(ds.PhoneClientView);
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				// Every SqlException is labelled INVALID_USER_ID, whether the user ID was bad or
				// the connection failed. The original exception is passed along with it.
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch ( Exception e )	{
				// Except for SQL errors, every failure here, including a missing "@UserID"
				// parameter, is reported as INVALID_USER_ID with only the message kept.
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e.Message );
			}
		}

		/// <summary>
		/// Fullfills the dataset with the number mappings of the user with the UserID specified
		/// </summary>
		/// <param name="ds">Dataset to be filled</param>
		/// <param name="UserID">Id of the user whose number mappings are to be fetched</param>
		/// <returns></returns>
		public void fillDataSetWithNumberMappings( ref DataSetPhoneClient ds, Int32 UserID) {
			try {
				connectionManager.open();
				ds.UserNumberMappingView.Clear();
				try {
					sqlDataAdapterUserNumberMappingsView.SelectCommand.Parameters["@UserID"].Value = UserID;
					sqlDataAdapterUserNumberMappingsView.Fill(ds.UserNumberMappingView);
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch ( Exception e )	{
				// In this method and in those below it, SqlException is wrapped whole, while any
				// other exception becomes CREATE_FAILED carrying only its message, so its stack
				// trace is lost.
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}
		
		/// <summary>
		/// Fullfills the dataset with Userprofile with the user with the UserID specified
		/// </summary>
		/// <param name="ds">Dataset to be filled</param>
		/// <param name="UserID">Id of the user whose userRow is to be fetched</param>
		/// <returns></returns>
		public void fillDataSetWithUser( ref DataSetPhoneClient ds, Int32 UserID) {
			// Follows the same pattern as the view fill, but the result lands in ds.Users, the
			// table that updateDataSetWithUser later saves.
			try {
				connectionManager.open();
				// Clearing removes the old rows together with any unsaved changes in them.
				ds.Users.Clear();
				try {
					sqlDataAdapterUser.SelectCommand.Parameters["@UserID"].Value = UserID;
					sqlDataAdapterUser.Fill(ds.Users);
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch ( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		public void updateDataSetWithUser(DataSetPhoneClient ds) {
			try {
				connectionManager.open();
				try {
					// The update and delete SQL for Users require every original column value to
					// match. If another writer changed the row after it was filled, zero rows are
					// affected, Update throws DBConcurrencyException, and that arrives here as
					// SDBConcurrencyException.
					sqlDataAdapterUser.Update( ds.Users);
				}
				finally {
					connectionManager.close();
				}

			}
			catch( System.Data.DBConcurrencyException e )	{
				// A row that no longer matches its original values ends here instead of as
				// CREATE_FAILED.
				throw new SDBConcurrencyException(e);
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch ( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}
		/// <summary>
		/// Fullfills the dataset with the user's phonebook for the user with the UserID specified
		/// </summary>
		/// <param name="ds">Dataset to be filled</param>
		/// <param name="UserID">Id of the user whose phonebook is to be filled</param>
		/// <returns></returns>
		public void fillDataSetWithUserPhonebook( DataSetPhoneClient ds, Int32 UserID ) {
			// Here ds is taken by value, unlike the fills above, but the effect on the caller's
			// dataset is the same, because only its PhoneBook table is changed.
			try {
				connectionManager.open();
				ds.PhoneBook.Clear();
				try {
					sqlDataAdapterUserPhoneBookSP.SelectCommand.Parameters["@UserID"].Value = UserID;
					sqlDataAdapterUserPhoneBookSP.Fill(ds.PhoneBook);
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Fullfills the dataset with a single Phonebook entry.
		/// </summary>
		/// <param name="ds">Dataset to be filled</param>
		/// <param name="EntryID">Id of the phonebook entry</param>
		/// <returns></returns>
		public DataSetPhoneClient.PhoneBookRow fillDataSetWithSinglePhoneBookEntry( DataSetPhoneClient ds, int EntryID ) {
			try {
				// Unlike the other fills, this one returns the row it loaded. That row sits in
				// ds.PhoneBook, the table updateDataSetWithUserPhoneBook saves.
				connectionManager.open();
				try {
					sqlDataAdapterUserPhoneBookSingleEntry.SelectCommand.Parameters["@EntryID"].Value = EntryID;
					// The single-entry adapter maps the result to the "PhoneBook" table, so the
					// row lands in ds.PhoneBook next to any entries loaded earlier.
					sqlDataAdapterUserPhoneBookSingleEntry.Fill(ds.PhoneBook);
					try {
						// Fill appends into ds.PhoneBook without clearing it first, so rows
						// already in the table stay there. The Select then picks out the requested
						// entry. If nothing matches, indexing [0] throws, and that is reported as
						// SArgumentException, which the outer general catch wraps as CREATE_FAILED
						// with only the message kept.
						return (DataSetPhoneClient.PhoneBookRow) (ds.PhoneBook.Select( "EntryID = " + EntryID.ToString() )[0]);
					}
					catch {
						throw new SArgumentException( "PhoneBook entry not found" ) ;
					}
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Updates the database with the user's phonebook
		/// </summary>
		/// <param name="ds">Dataset to be updated</param>
		/// <returns></returns>
		public void updateDataSetWithUserPhoneBook( DataSetPhoneClient ds ) {
			// Saves the pending changes of ds.PhoneBook. Its rows need their original values, so
			// they should come from fillDataSetWithUserPhonebook or
			// fillDataSetWithSinglePhoneBookEntry.
			try {
				connectionManager.open();
				// The table cleared here is PhoneClientView, not the PhoneBook being saved, so the
				// changes in ds.PhoneBook are kept for the Update.
				ds.PhoneClientView.Clear();
				// For a changed row, ixtenex_SetUserPhoneBookEntry receives the new values
				// together with the original UserID, Name, Number, SearchNumber and EntryID. A
				// delete sends only original values.
				try {
					// Added, modified and deleted rows are sent through the stored procedures
					// ixtenex_AddUserPhoneBookEntry, ixtenex_SetUserPhoneBookEntry and
					// ixtenex_DeleteUserPhoneBookEntry. A DBConcurrencyException raised by Update is
					// rethrown as SDBConcurrencyException.
					sqlDataAdapterUserPhoneBookSP.Update( ds.PhoneBook);
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.DBConcurrencyException e )	{
				throw new SDBConcurrencyException(e);
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch ( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Fullfills the dataset with the user's parallel calls for the user with the UserID specified
		/// </summary>
		/// <param name="ds">Dataset to be filled</param>
		/// <param name="UserID">Id of the user whose parallel calls are to be filled</param>
		/// <returns></returns>
		public void fillDataSetWithUserParallelCalls( DataSetPhoneClient ds, Int32 UserID ) {
			try {
				connectionManager.open();
				// Cleared first, so the table holds only this user's numbers, and unsaved edits
				// already in it are lost.
				ds.ParallelCalls.Clear();
				try {
					sqlDataAdapterParallelCallsSP.SelectCommand.Parameters["@UserID"].Value = UserID;
					sqlDataAdapterParallelCallsSP.Fill(ds.ParallelCalls);
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Updates the database with the user's parallel calls
		/// </summary>
		/// <param name="ds">Dataset to be updated</param>
		/// <returns></returns>
		public void updateDataSetWithUserParallelCalls( DataSetPhoneClient ds ) {
			try {
				connectionManager.open();
				// Here too the table cleared is PhoneClientView, and the ParallelCalls changes
				// pass through untouched.
				ds.PhoneClientView.Clear();
				try {
					// New rows go to ixtenex_AddUserParallelCalls with only UserID and Number, so
					// no EntryID is sent for them. Changed and deleted rows are identified by
					// their original EntryID, UserID and Number.
					sqlDataAdapterParallelCallsSP.Update( ds.ParallelCalls);
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.DBConcurrencyException e )	{
				throw new SDBConcurrencyException(e);
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch ( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Fullfills the dataset with the user's enabled CRM rules for the user with the UserID specified
		/// </summary>
		/// <param name="ds">Dataset to be filled</param>
		/// <param name="UserID">Id of the user whose CRM rules are to be filled</param>
		/// <returns></returns>
		public void fillDataSetWithEnabledCRMRules( DataSetPhoneClient ds, Int32 UserID ) {
			try {
				connectionManager.open();
				ds.EnabledCRMRules.Clear();
				try {
					sqlDataAdapterEnabledCRMRulesSP.SelectCommand.Parameters["@UserID"].Value = UserID;
					sqlDataAdapterEnabledCRMRulesSP.Fill(ds.EnabledCRMRules);
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Updates the database with the user's CRM rules
		/// </summary>
		/// <param name="ds">Dataset to be updated</param>
		/// <returns></returns>
		public void updateDataSetWithEnabledCRMRulesCalls( DataSetPhoneClient ds ) {
			try {
				connectionManager.open();
				// Here PhoneClientView is cleared, not EnabledCRMRules.
				ds.PhoneClientView.Clear();
				try {
					// New rules are added with UserID and RuleName. Changed and deleted rules are
					// identified by their original EntryID, UserID and RuleName.
					sqlDataAdapterEnabledCRMRulesSP.Update( ds.EnabledCRMRules);
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.DBConcurrencyException e )	{
				throw new SDBConcurrencyException(e);
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch ( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Fullfills the dataset with the user's MINs for the user with the UserID specified
		/// </summary>
		/// <param name="ds">Dataset to be filled</param>
		/// <param name="UserID">Id of the user whose MINs are to be filled</param>
		/// <returns></returns>
		public void fillDataSetWithMINs( DataSetPhoneClient ds, Int32 UserID ) {
			try {
				connectionManager.open();
				ds.MobileIdentificationNumbers.Clear();
				try {
					sqlDataAdapterMINSP.SelectCommand.Parameters["@UserID"].Value = UserID;
					sqlDataAdapterMINSP.Fill(ds.MobileIdentificationNumbers);
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Updates the database with the user's MINs
		/// </summary>
		/// <param name="ds">Dataset to be updated</param>
		/// <returns></returns>
		public void updateDataSetWithMINs( DataSetPhoneClient ds ) {
			try {
				connectionManager.open();
				// Here PhoneClientView is cleared, not MobileIdentificationNumbers.
				ds.PhoneClientView.Clear();
				try {
					// New MINs are added with UserID and MIN. Changed and deleted ones are
					// identified by their original EntryID, UserID and MIN.
					sqlDataAdapterMINSP.Update( ds.MobileIdentificationNumbers);
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.DBConcurrencyException e )	{
				throw new SDBConcurrencyException(e);
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch ( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Fullfills the dataset with the PBX phonebook for the user specified
		/// </summary>
		/// <param name="ds">Dataset to be filled</param>
		/// <param name="UserName">Name of the user requesting the phonebook</param>
		/// <param name="showHidden">Whether hidden entries are included</param>
		/// <returns></returns>
		public void fillDataSetWithPBXPhoneBook( DataSetPhoneClient ds, String UserName, Boolean showHidden ){
			try {
				connectionManager.open();
				try {
					// @UserName is declared NVarChar(80), and SqlClient cuts a longer name to that
					// size before sending it.
					sqlDataAdapterPbxPhoneBook.SelectCommand.Parameters["@UserName"].Value  = UserName;
					// @bShowHidden is declared Int, so true and false are sent as 1 and 0.
					sqlDataAdapterPbxPhoneBook.SelectCommand.Parameters["@bShowHidden"].Value  = showHidden;
					// The table is not cleared before this fill, so calling it more than once adds
					// the results to whatever is already in ds.PBXPhoneBook.
					sqlDataAdapterPbxPhoneBook.Fill(ds.PBXPhoneBook ) ;
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Fullfills the dataset with the PBX phonebook for the user specified
		/// </summary>
		/// <param name="ds">Dataset to be filled</param>
		/// <param name="UserName">Name of the user requesting the phonebook</param>
		/// <param name="showHidden">Whether hidden entries are included</param>
		/// <param name="bLimitResult">Whether the result is limited</param>
		/// <returns></returns>
		public void fillDataSetWithPBXPhoneBook( DataSetPhoneClient ds, String UserName, Boolean showHidden, Boolean bLimitResult ){
			// With bLimitResult false, this does the same as the three-argument overload.
			try {
				connectionManager.open();
				try {
					// Both adapters take the same parameters and write into ds.PBXPhoneBook. Only
					// the stored procedure differs: ixtenex_getPBXPhoneBook in one case and
					// ixtenex_getPBXPhoneBookLimited in the other.
					if( !bLimitResult) {
						sqlDataAdapterPbxPhoneBook.SelectCommand.Parameters["@UserName"].Value  = UserName;
						sqlDataAdapterPbxPhoneBook.SelectCommand.Parameters["@bShowHidden"].Value  = showHidden;
						sqlDataAdapterPbxPhoneBook.Fill(ds.PBXPhoneBook ) ;
					}
					else
					{
						sqlDataAdapterPbxPhoneBookLimited.SelectCommand.Parameters["@UserName"].Value  = UserName;
						sqlDataAdapterPbxPhoneBookLimited.SelectCommand.Parameters["@bShowHidden"].Value  = showHidden;
						sqlDataAdapterPbxPhoneBookLimited.Fill(ds.PBXPhoneBook ) ;
					}
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Fullfills the dataset with the database searched for the name or number specified
		/// </summary>
		/// <param name="ds">Dataset to be filled</param>
		/// <param name="UserID">Id of the user starting the search</param>
		/// <param name="Pattern">Name or number to be searched for</param>
		/// <returns></returns>
		public void fillDataSetWithPBXPhoneBookEx( DataSetPhoneClient ds, Int32 UserID, String Pattern, Boolean SearchNames, Boolean SearchNumbers, Boolean showHidden, Boolean bLimitResult ){
			// Unlike the plain PBX phonebook fills, this one identifies the caller by UserID
			// rather than by name, and adds a search pattern and flags for names and numbers.
			try {
				connectionManager.open();
				try {
					if( !bLimitResult) {
						sqlDataAdapterGetPBXPhoneBookEx.SelectCommand.Parameters["@UserID"].Value  = UserID;
						// @Pattern is declared NVarChar(80), so a longer pattern is cut to 80
						// characters before it reaches the procedure.
						sqlDataAdapterGetPBXPhoneBookEx.SelectCommand.Parameters["@Pattern"].Value  = Pattern;
						sqlDataAdapterGetPBXPhoneBookEx.SelectCommand.Parameters["@SearchNames"].Value  = SearchNames;
						// The single SearchNumbers flag feeds both @SearchNumber and
						// @SearchSearchNumber, so both number searches are always on or off
						// together.
						sqlDataAdapterGetPBXPhoneBookEx.SelectCommand.Parameters["@SearchNumber"].Value  = SearchNumbers;
						sqlDataAdapterGetPBXPhoneBookEx.SelectCommand.Parameters["@SearchSearchNumber"].Value  = SearchNumbers;
						sqlDataAdapterGetPBXPhoneBookEx.SelectCommand.Parameters["@bShowHidden"].Value  = showHidden;
						// As with the other PBX fills, nothing is cleared first, so a search
						// result is added to rows from earlier fills or searches.
						sqlDataAdapterGetPBXPhoneBookEx.Fill(ds.PBXPhoneBook ) ;
					}
					else
					{
						sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand.Parameters["@UserID"].Value  = UserID;
						sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand.Parameters["@Pattern"].Value  = Pattern;
						sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand.Parameters["@SearchNames"].Value  = SearchNames;
						sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand.Parameters["@SearchNumber"].Value  = SearchNumbers;
						sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand.Parameters["@SearchSearchNumber"].Value  = SearchNumbers;
						sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand.Parameters["@bShowHidden"].Value  = showHidden;
						sqlDataAdapterGetPBXPhoneBookExLimited.Fill(ds.PBXPhoneBook ) ;
					}
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Fullfills the dataset with a list of all users
		/// </summary>
		/// <param name="ds">Dataset to be filled</param>
		/// <returns></returns>
		public void fillDataSetWithNarrowUserList( DataSetPhoneClient ds ) {
			try {
				connectionManager.open();
				try {
					// NarrowUserList is not cleared before filling, so existing rows stay and the
					// new rows are added to them.
					sqlDataAdapterGetNarrowUserList.Fill( ds.NarrowUserList ) ;
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException( UserDbException.Err.INVALID_USER_ID, e );
			}
			catch( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Takes no user parameter. Nothing is cleared before the fill, unlike in the per-user
		/// fills above.
		/// </summary>
		public void fillDataSetWithUserPinMacList( DataSetPhoneClient ds) {
			try {
				connectionManager.open();
				try {
					// Only users with a LAN phone PIN, or with an auto-login phone and AutoLogin
					// set to 1, are returned.
					sqlDataAdapterUserObleRoPINMACList.Fill( ds.UserObleRoPINMACList ) ;
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				// From here on, a SqlException is wrapped without an error code, instead of the
				// INVALID_USER_ID used by the fills above.
				throw new UserDbException(e);
			}
			catch( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}

		}

		public int GetLocationIDByUserID( int id) {
			try {
				connectionManager.open();
				try {
					// The value given to this parameter in InitializeComponent is only a default,
					// and it is replaced on every call.
					sqlCommandGetLocationIDByUserID.Parameters["@UserID"].Value = id;
					object res = sqlCommandGetLocationIDByUserID.ExecuteScalar();
					// ExecuteScalar returns null when no user matches and DBNull when LocationID
					// is NULL. Both cases, and any value that is not an int, come back as 0.
					if (res is int)
						return (int) res;
					else
						return 0;
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException sqlEx )	{
				throw new UserDbException(sqlEx);
			}
			catch( Exception ex )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, ex.Message );
			}
		}

		/// <summary>
		/// Helper function which returns UserID associated with the passed in shortname.
		/// </summary>
		/// <param name="shortname">Shortname of the user whose ID is required.</param>
		/// <returns></returns>
		public int GetUserIdByShortname( string shortname) {
			try {
				connectionManager.open();
				try {
					sqlCommandGetUserIDByShortName.Parameters["@shortname"].Value = shortname;
					// If several users share the shortname, ExecuteScalar returns the UserID from
					// the first row only.
					Object res = sqlCommandGetUserIDByShortName.ExecuteScalar();
					// A shortname that matches no user gives null from ExecuteScalar, and this
					// returns 0. The parameter is declared NVarChar(8).
					if (res is int)
						return (int) res;
					else
						return 0;
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException sqlEx )	{
				throw new UserDbException(sqlEx);
			}
			catch( Exception ex )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, ex.Message );
			}
		}

		/// <summary>
		/// Keeps one presence row per user. It reads the current row, then changes, deletes or adds
		/// it in memory, and a single adapter Update applies that change. A DBConcurrencyException
		/// from that Update has no catch of its own here, so it arrives as CREATE_FAILED with only
		/// its message. For example, for user 5 with no row, bIsAway true, sAwayText "Lunch" and
		/// both expiries DateTime.MinValue, a row is inserted with ExpirationDate at
		/// SqlDateTime.MaxValue and AppointmentExpirationDate at SqlDateTime.MinValue.
		/// </summary>
		public void SetPresenceData( int iUserID, bool bIsAway, bool bDoNotDisturb, String sAwayText, System.DateTime dExpirationDate, String sAppointmentText, System.DateTime dAppointmentExpirationDate, bool showMeAwayFromFederatedAppointments, bool showFederatedAppointmentAsAwayText  ) {
			try {
				connectionManager.open();
				try {
					// A new dataset is made on each call, so no rows or pending changes from an
					// earlier call can reach the Update.
					DataSetPhoneClient ds = new DataSetPhoneClient();
					sqlDataAdapterUserPresenceData.SelectCommand.Parameters["@UserID"].Value = iUserID;
					// Fill(DataSet) goes through the adapter's "Table" mapping, which names
					// UserPresenceData, so the row lands in ds.UserPresenceData.
					sqlDataAdapterUserPresenceData.Fill(ds);

					// Finding exactly one row means the user already has presence data. Any other
					// count, including zero, goes to the insert branch.
					if( ds.UserPresenceData.Count == 1 ) {
						// When the user is neither away nor in do-not-disturb and has no away or
						// appointment text, the row is deleted rather than kept with empty values.
						// Because of this, GetPresenceData then returns its defaults for that
						// user.
						if( !bIsAway && !bDoNotDisturb && string.IsNullOrEmpty( sAwayText ) && string.IsNullOrEmpty( sAppointmentText ) ) 
							ds.UserPresenceData[0].Delete();
						else {
							ds.UserPresenceData[0].AwayText =  sAwayText;
							ds.UserPresenceData[0].IsAway = bIsAway;
							ds.UserPresenceData[0].DoNotDisturb = bDoNotDisturb;
							ds.UserPresenceData[0].AppointmentText = sAppointmentText;
							ds.UserPresenceData[0].ShowMeAwayFromFederatedAppointments = showMeAwayFromFederatedAppointments;
							ds.UserPresenceData[0].ShowFederatedAppointmentAsAwayText = showFederatedAppointmentAsAwayText;
							// Both DateTime.MaxValue and DateTime.MinValue lie outside the SQL
							// datetime range, so they are taken to mean "never expires" and stored
							// as SqlDateTime.MaxValue (9999-12-31 23:59:59.997). GetPresenceData
							// turns that value back into DateTime.MaxValue.
							if( dExpirationDate.Equals( System.DateTime.MaxValue ) || dExpirationDate.Equals( System.DateTime.MinValue ) )
								ds.UserPresenceData[0].ExpirationDate = System.Data.SqlTypes.SqlDateTime.MaxValue.Value;
							else
								ds.UserPresenceData[0].ExpirationDate = dExpirationDate;

							// For appointments the sentinel runs the other way: MaxValue or
							// MinValue is stored as SqlDateTime.MinValue (1753-01-01), which
							// GetPresenceData reads back as DateTime.MinValue, meaning no
							// appointment expiry.
							if( dAppointmentExpirationDate.Equals( System.DateTime.MaxValue ) || dAppointmentExpirationDate.Equals( System.DateTime.MinValue ) )
								ds.UserPresenceData[0].AppointmentExpirationDate = System.Data.SqlTypes.SqlDateTime.MinValue.Value;
							else
								ds.UserPresenceData[0].AppointmentExpirationDate = dAppointmentExpirationDate;
						}
					}
					else {
						// A new row is added only when there is something to record. An all-clear
						// call for a user who has no row leaves the table unchanged, and the
						// Update below then has no changes to send.
						if( bIsAway || bDoNotDisturb || !string.IsNullOrEmpty( sAwayText ) || !string.IsNullOrEmpty( sAppointmentText ) ) {
							// A date earlier than SqlDateTime.MinValue, other than
							// DateTime.MinValue, makes the SqlDateTime constructor throw
							// SqlTypeException, which ends up as CREATE_FAILED.
							System.Data.SqlTypes.SqlDateTime expirationDate;
							if( dExpirationDate.Equals( System.DateTime.MaxValue ) || dExpirationDate.Equals( System.DateTime.MinValue ) )
								expirationDate = System.Data.SqlTypes.SqlDateTime.MaxValue;
							else
								expirationDate = new System.Data.SqlTypes.SqlDateTime( dExpirationDate );

							System.Data.SqlTypes.SqlDateTime appExpirationDate;
							if( dAppointmentExpirationDate.Equals( System.DateTime.MaxValue ) || dAppointmentExpirationDate.Equals( System.DateTime.MinValue ) )
								appExpirationDate = System.Data.SqlTypes.SqlDateTime.MinValue;
							else
								appExpirationDate = new System.Data.SqlTypes.SqlDateTime( dAppointmentExpirationDate );

							// The new row is in the Added state, so the Update below sends it
							// through sqlInsertCommand5.
							ds.UserPresenceData.AddUserPresenceDataRow( iUserID, bIsAway, sAwayText, expirationDate.Value, bDoNotDisturb, sAppointmentText, appExpirationDate.Value, showMeAwayFromFederatedAppointments, showFederatedAppointmentAsAwayText );
						}
					}

					// This one call sends whichever change was made above, a delete, an update or
					// an insert, through sqlDeleteCommand6, sqlUpdateCommand6 or
					// sqlInsertCommand5. Both the update and the delete compare every original
					// column, so a row that has changed since the Fill matches nothing.
					sqlDataAdapterUserPresenceData.Update(ds);
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException(e);
			}
			catch( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}
		}

		/// <summary>
		/// Reads the user's presence row and turns stored values and NULLs into plain out values.
		/// NULL texts become string.Empty, a NULL or boundary away expiry becomes
		/// DateTime.MaxValue, and a NULL or boundary appointment expiry becomes DateTime.MinValue.
		/// </summary>
		public void GetPresenceData( Int32 iUserID, out bool bIsAway, out bool bDoNotDisturb, out String sAwayText, out System.DateTime dExpirationDate, out String sAppointmentText, out System.DateTime dAppointmentExpirationDate, out bool showMeAwayFromFederatedAppointments, out bool showFederatedAppointmentAsAwayText  ) {
			try {
				connectionManager.open();
				try {
					// A fresh dataset, as in SetPresenceData, so only this user's row can be
					// present after the fill.
					DataSetPhoneClient ds = new DataSetPhoneClient();
					sqlDataAdapterUserPresenceData.SelectCommand.Parameters["@UserID"].Value = iUserID;
					sqlDataAdapterUserPresenceData.Fill(ds);

					// If no row is found, the defaults in the else branch are returned. These are
					// the same values SetPresenceData treats as "clear".
					if(ds.UserPresenceData.Count == 1) {
						bIsAway = ds.UserPresenceData[0].IsAway;
						bDoNotDisturb = ds.UserPresenceData[0].DoNotDisturb;
						// For example, a stored SqlDateTime.MaxValue comes back as
						// DateTime.MaxValue, while any other stored date comes back unchanged.
						if( !ds.UserPresenceData[0].IsExpirationDateNull() ) {
							// Both SQL boundary dates count as "no expiry" and are returned as
							// DateTime.MaxValue, which matches how SetPresenceData stores that
							// value.
							if( ds.UserPresenceData[0].ExpirationDate.Equals( System.Data.SqlTypes.SqlDateTime.MaxValue.Value ) || ds.UserPresenceData[0].ExpirationDate.Equals( System.Data.SqlTypes.SqlDateTime.MinValue.Value ) )
								dExpirationDate = System.DateTime.MaxValue;
							else
								dExpirationDate = ds.UserPresenceData[0].ExpirationDate;
						}
						else
							dExpirationDate = System.DateTime.MaxValue;

						// A NULL text comes back as an empty string, which SetPresenceData in turn
						// counts as no text.
						if( !ds.UserPresenceData[0].IsAwayTextNull() )
							sAwayText = ds.UserPresenceData[0].AwayText;
						else
							sAwayText = string.Empty;

						if( !ds.UserPresenceData[0].IsAppointmentTextNull() )
							sAppointmentText = ds.UserPresenceData[0].AppointmentText;
						else
							sAppointmentText = string.Empty;

						if( !ds.UserPresenceData[0].IsAppointmentExpirationDateNull() ) {
							// The appointment expiry maps both boundaries to DateTime.MinValue,
							// the opposite of the away expiry above. Callers must test the
							// appointment date against MinValue.
							if( ds.UserPresenceData[0].AppointmentExpirationDate.Equals( System.Data.SqlTypes.SqlDateTime.MaxValue.Value ) || ds.UserPresenceData[0].AppointmentExpirationDate.Equals( System.Data.SqlTypes.SqlDateTime.MinValue.Value ) )
								dAppointmentExpirationDate = System.DateTime.MinValue;
							else
								dAppointmentExpirationDate = ds.UserPresenceData[0].AppointmentExpirationDate;
						}
						else
							dAppointmentExpirationDate = System.DateTime.MinValue;

						showFederatedAppointmentAsAwayText = ds.UserPresenceData[0].ShowFederatedAppointmentAsAwayText;
						showMeAwayFromFederatedAppointments = ds.UserPresenceData[0].ShowMeAwayFromFederatedAppointments;

					}
					else {
						bIsAway = false;
						bDoNotDisturb = false;
						dExpirationDate = System.DateTime.MaxValue;
						sAwayText = string.Empty;
						sAppointmentText = string.Empty;
						dAppointmentExpirationDate = System.DateTime.MinValue;
						// Without a stored row, both federated-appointment flags are reported as
						// on.
						showFederatedAppointmentAsAwayText = true;
						showMeAwayFromFederatedAppointments = true;
					}
				}
				finally {
					connectionManager.close();
				}
			}
			catch( System.Data.SqlClient.SqlException e )	{
				throw new UserDbException(e);
			}
			catch( Exception e )	{
				throw new UserDbException( UserDbException.Err.CREATE_FAILED, e.Message );
			}

		}
		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>

		protected override void Dispose( bool disposing )
		{
			// Only the disposing path touches managed objects, and a finalizer call goes straight
			// to the base class.
			if( disposing )
			{
				// components is initialized to null and InitializeComponent does not assign it, so
				// this guard stops a null dereference when the component is disposed.
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.sqlSelectCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
			this.sqlDataAdapterClientMainView = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlSelectCommand2 = new System.Data.SqlClient.SqlCommand();
			this.sqlDataAdapterUserNumberMappingsView = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlDataAdapterUser = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlDeleteCommand = new System.Data.SqlClient.SqlCommand();
			this.sqlCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateCommand = new System.Data.SqlClient.SqlCommand();
			this.sqlSelectCommand4 = new System.Data.SqlClient.SqlCommand();
			this.sqlInsertCommand2 = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateCommand2 = new System.Data.SqlClient.SqlCommand();
			this.sqlDeleteCommand2 = new System.Data.SqlClient.SqlCommand();
			this.sqlDataAdapterUserPhoneBookSP = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlDataAdapterUserPhoneBookSingleEntry = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlCommand4 = new System.Data.SqlClient.SqlCommand();
			this.sqlSelectCommand3 = new System.Data.SqlClient.SqlCommand();
			this.sqlDataAdapterPbxPhoneBook = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlSelectCommand5 = new System.Data.SqlClient.SqlCommand();
			this.sqlDataAdapterGetNarrowUserList = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlDataAdapterPbxPhoneBookLimited = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlCommand2 = new System.Data.SqlClient.SqlCommand();
			this.sqlSelectCommand6 = new System.Data.SqlClient.SqlCommand();
			this.sqlInsertCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlDeleteCommand1 = new System.Data.SqlClient.SqlCommand();
			this.sqlDataAdapterParallelCallsSP = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlDataAdapterGetPBXPhoneBookEx = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlCommand3 = new System.Data.SqlClient.SqlCommand();
			this.sqlDataAdapterGetPBXPhoneBookExLimited = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlCommand5 = new System.Data.SqlClient.SqlCommand();
			this.sqlSelectCommand7 = new System.Data.SqlClient.SqlCommand();
			this.sqlInsertCommand3 = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateCommand3 = new System.Data.SqlClient.SqlCommand();
			this.sqlDeleteCommand3 = new System.Data.SqlClient.SqlCommand();
			this.sqlDataAdapterEnabledCRMRulesSP = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlSelectCommand8 = new System.Data.SqlClient.SqlCommand();
			this.sqlInsertCommand4 = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateCommand4 = new System.Data.SqlClient.SqlCommand();
			this.sqlDeleteCommand4 = new System.Data.SqlClient.SqlCommand();
			this.sqlDataAdapterMINSP = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlSelectCommand9 = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateCommand5 = new System.Data.SqlClient.SqlCommand();
			this.sqlDeleteCommand5 = new System.Data.SqlClient.SqlCommand();
			this.sqlDataAdapterUserObleRoPINMACList = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlSelectCommand10 = new System.Data.SqlClient.SqlCommand();
			this.sqlInsertCommand5 = new System.Data.SqlClient.SqlCommand();
			this.sqlUpdateCommand6 = new System.Data.SqlClient.SqlCommand();
			this.sqlDeleteCommand6 = new System.Data.SqlClient.SqlCommand();
			this.sqlDataAdapterUserPresenceData = new System.Data.SqlClient.SqlDataAdapter();
			this.sqlCommandGetUserIDByShortName = new System.Data.SqlClient.SqlCommand();
			this.sqlCommandGetLocationIDByUserID = new System.Data.SqlClient.SqlCommand();
			// 
			// sqlSelectCommand1
			// 
			this.sqlSelectCommand1.CommandText = "dbo.ixtenex_CreatePhoneClientView";
			this.sqlSelectCommand1.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlSelectCommand1.Connection = this.sqlConnection1;
			this.sqlSelectCommand1.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4)} );
			// 
			// sqlConnection1
			// 
			this.sqlConnection1.ConnectionString = "Data Source=(localdb)\\MSSQLLocalDB;Initial Catalog=IpPbx.Database;Integrated Secu" +
				"rity=True;Pooling=False;Encrypt=False";
			this.sqlConnection1.FireInfoMessageEventOnUserErrors = false;
			// 
			// sqlDataAdapterClientMainView
			// 
			this.sqlDataAdapterClientMainView.SelectCommand = this.sqlSelectCommand1;
			this.sqlDataAdapterClientMainView.TableMappings.AddRange(new System.Data.Common.DataTableMapping[] {
																											  new System.Data.Common.DataTableMapping("Table", "PhoneClientView", new System.Data.Common.DataColumnMapping[] {
																																																				  new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																				  new System.Data.Common.DataColumnMapping("Name", "Name"),
																																																				  new System.Data.Common.DataColumnMapping("bDefaultFwd", "bDefaultFwd"),
																																																				  new System.Data.Common.DataColumnMapping("bSuppressOwnNumber", "bSuppressOwnNumber"),
																																																				  new System.Data.Common.DataColumnMapping("bSecondaryCallEnabled", "bSecondaryCallEnabled"),
																																																				  new System.Data.Common.DataColumnMapping("bForwardSecondaryCall", "bForwardSecondaryCall"),
																																																				  new System.Data.Common.DataColumnMapping("bEnablePhoneCallList", "bEnablePhoneCallList"),
																																																				  new System.Data.Common.DataColumnMapping("bRedialImmediately", "bRedialImmediately"),
																																																				  new System.Data.Common.DataColumnMapping("DefaultFwdNumber", "DefaultFwdNumber"),
																																																				  new System.Data.Common.DataColumnMapping("MaxRedialListLen", "MaxRedialListLen"),
																																																				  new System.Data.Common.DataColumnMapping("MaxPhoneCallListLen", "MaxPhoneCallListLen"),
																																																				  new System.Data.Common.DataColumnMapping("EMailAddress", "EMailAddress"),
																																																				  new System.Data.Common.DataColumnMapping("ShortName", "ShortName"),
																																																				  new System.Data.Common.DataColumnMapping("ObleRoPin", "ObleRoPin"),
																																																				  new System.Data.Common.DataColumnMapping("bLocked", "bLocked"),
																																																				  new System.Data.Common.DataColumnMapping("bAutoLogin", "bAutoLogin"),
																																																				  new System.Data.Common.DataColumnMapping("AutoLoginPhone", "AutoLoginPhone"),
																																																				  new System.Data.Common.DataColumnMapping("AutoLoginEndpoint", "AutoLoginEndpoint"),
																																																				  new System.Data.Common.DataColumnMapping("bFwdOnBusy", "bFwdOnBusy"),
																																																				  new System.Data.Common.DataColumnMapping("bFwdOnNoAnswer", "bFwdOnNoAnswer"),
																																																				  new System.Data.Common.DataColumnMapping("FwdOnBusyNumber", "FwdOnBusyNumber"),
																																																				  new System.Data.Common.DataColumnMapping("FwdOnNoAnswerNumber", "FwdOnNoAnswerNumber"),
																																																				  new System.Data.Common.DataColumnMapping("FwdOnNoAnswerTimeout", "FwdOnNoAnswerTimeout"),
																																																				  new System.Data.Common.DataColumnMapping("VoiceMailFile", "VoiceMailFile"),
																																																				  new System.Data.Common.DataColumnMapping("H323Alias", "H323Alias"),
																																																				  new System.Data.Common.DataColumnMapping("MaxVoiceMailRecLen", "MaxVoiceMailRecLen"),
																																																				  new System.Data.Common.DataColumnMapping("bH323LoginAllowed", "bH323LoginAllowed"),
																																																				  new System.Data.Common.DataColumnMapping("NewVoicemail", "NewVoicemail"),
																																																				  new System.Data.Common.DataColumnMapping("LastFailedPINAuth", "LastFailedPINAuth"),
																																																				  new System.Data.Common.DataColumnMapping("NumFailedPINAuth", "NumFailedPINAuth"),
																																																				  new System.Data.Common.DataColumnMapping("CodecG711", "CodecG711"),
																																																				  new System.Data.Common.DataColumnMapping("CodecG729", "CodecG729"),
																																																				  new System.Data.Common.DataColumnMapping("CodecT38", "CodecT38"),
																																																				  new System.Data.Common.DataColumnMapping("bConferenceUser", "bConferenceUser"),
																																																				  new System.Data.Common.DataColumnMapping("RecordingCodec", "RecordingCodec"),
																																																				  new System.Data.Common.DataColumnMapping("SIPAuthMode", "SIPAuthMode"),
																																																				  new System.Data.Common.DataColumnMapping("LoginDeviceType", "LoginDeviceType"),
																																																				  new System.Data.Common.DataColumnMapping("IntrusionNumbers", "IntrusionNumbers"),
																																																				  new System.Data.Common.DataColumnMapping("LocationName", "LocationName"),
																																																				  new System.Data.Common.DataColumnMapping("LongDistCallPrefix", "LongDistCallPrefix"),
																																																				  new System.Data.Common.DataColumnMapping("InternationalCallPrefix", "InternationalCallPrefix"),
																																																				  new System.Data.Common.DataColumnMapping("CountryCode", "CountryCode"),
																																																				  new System.Data.Common.DataColumnMapping("AreaCode", "AreaCode"),
																																																				  new System.Data.Common.DataColumnMapping("TimeZoneDelta", "TimeZoneDelta"),
																																																				  new System.Data.Common.DataColumnMapping("DayLightSavingTimeDelta", "DayLightSavingTimeDelta"),
																																																				  new System.Data.Common.DataColumnMapping("DefaultPublicAccessPrefix", "DefaultPublicAccessPrefix"),
																																																				  new System.Data.Common.DataColumnMapping("PublicAccessPrefixes", "PublicAccessPrefixes"),
																																																				  new System.Data.Common.DataColumnMapping("DefaultVoiceMailFile", "DefaultVoiceMailFile"),
																																																				  new System.Data.Common.DataColumnMapping("DefaultVoiceMailRecCodec", "DefaultVoiceMailRecCodec"),
																																																				  new System.Data.Common.DataColumnMapping("VoiceMailSenderAddress", "VoiceMailSenderAddress"),
																																																				  new System.Data.Common.DataColumnMapping("VoiceMailServer", "VoiceMailServer"),
																																																				  new System.Data.Common.DataColumnMapping("DefaultHoldMusicFile", "DefaultHoldMusicFile"),
																																																				  new System.Data.Common.DataColumnMapping("DefaultSkinFileName", "DefaultSkinFileName"),
																																																				  new System.Data.Common.DataColumnMapping("DefaultHoldmusicVolume", "DefaultHoldmusicVolume"),
																																																				  new System.Data.Common.DataColumnMapping("DefaultLoginDeviceType", "DefaultLoginDeviceType"),
																																																				  new System.Data.Common.DataColumnMapping("DefaultSIPAuthMode", "DefaultSIPAuthMode"),
																																																				  new System.Data.Common.DataColumnMapping("DefaultSIPRealm", "DefaultSIPRealm"),
																																																				  new System.Data.Common.DataColumnMapping("DefaultConversationRecordingPath", "DefaultConversationRecordingPath"),
																																																				  new System.Data.Common.DataColumnMapping("StunServer", "StunServer"),
																																																				  new System.Data.Common.DataColumnMapping("StunServerPort", "StunServerPort"),
																																																				  new System.Data.Common.DataColumnMapping("TenantDomain", "TenantDomain"),
																																																				  new System.Data.Common.DataColumnMapping("BeginDayLightSavingTime", "BeginDayLightSavingTime"),
																																																				  new System.Data.Common.DataColumnMapping("EndDayLightSavingTime", "EndDayLightSavingTime"),
																																																				  new System.Data.Common.DataColumnMapping("bWindowsLoginAllowed", "bWindowsLoginAllowed"),
																																																				  new System.Data.Common.DataColumnMapping("bFederatedLoginAllowed", "bFederatedLoginAllowed"),
																																																				  new System.Data.Common.DataColumnMapping("VoiceMessageQuotaHandling", "VoiceMessageQuotaHandling"),
																																																				  new System.Data.Common.DataColumnMapping("RIEnabled", "RIEnabled"),
																																																				  new System.Data.Common.DataColumnMapping("RIUsePIN", "RIUsePIN"),
																																																				  new System.Data.Common.DataColumnMapping("RIPIN", "RIPIN"),
																																																				  new System.Data.Common.DataColumnMapping("EnableParallelCalls", "EnableParallelCalls"),
																																																				  new System.Data.Common.DataColumnMapping("MobileExtensionEnabled", "MobileExtensionEnabled"),
																																																				  new System.Data.Common.DataColumnMapping("NumberMobilePhone", "NumberMobilePhone"),
																																																				  new System.Data.Common.DataColumnMapping("IpPbxLoginAllowed", "IpPbxLoginAllowed"),
																																																				  new System.Data.Common.DataColumnMapping("CodecG722", "CodecG722"),
																																																				  new System.Data.Common.DataColumnMapping("UserMediaEncryptionType", "UserMediaEncryptionType"),
																																																				  new System.Data.Common.DataColumnMapping("ServerMediaEncryptionType", "ServerMediaEncryptionType"),
																																																				  new System.Data.Common.DataColumnMapping("CodecTransparent", "CodecTransparent"),
																																																				  new System.Data.Common.DataColumnMapping("NoSupportOfInitialInvitesWithG711AndT38", "NoSupportOfInitialInvitesWithG711AndT38"),
																																																				  new System.Data.Common.DataColumnMapping("SupportsFaxmethod3", "SupportsFaxmethod3"),
																																																				  new System.Data.Common.DataColumnMapping("CodecG711_A_law", "CodecG711_A_law"),
																																																				  new System.Data.Common.DataColumnMapping("CodecPreferenceMode", "CodecPreferenceMode"),
																																																				  new System.Data.Common.DataColumnMapping("IsAway", "IsAway"),
																																																				  new System.Data.Common.DataColumnMapping("AwayText", "AwayText"),
																																																				  new System.Data.Common.DataColumnMapping("iLocalSiteID", "iLocalSiteID"),
																																																				  new System.Data.Common.DataColumnMapping("DoNotDisturb", "DoNotDisturb"),
																																																				  new System.Data.Common.DataColumnMapping("RecordingWizard", "RecordingWizard"),
																																																				  new System.Data.Common.DataColumnMapping("LocationID", "LocationID"),
																																																				  new System.Data.Common.DataColumnMapping("PasswordExpired", "PasswordExpired"),
																																																				  new System.Data.Common.DataColumnMapping("CertificateThumbprint", "CertificateThumbprint"),
																																																				  new System.Data.Common.DataColumnMapping("CertificateAvailable", "CertificateAvailable"),
																																																				  new System.Data.Common.DataColumnMapping("PasswordPolicyEnabled", "PasswordPolicyEnabled"),
																																																				  new System.Data.Common.DataColumnMapping("AppMode", "AppMode"),
																																																				  new System.Data.Common.DataColumnMapping("VoiceTranscriptionEnabled", "VoiceTranscriptionEnabled"),
																																																				  new System.Data.Common.DataColumnMapping("ServerDefaultVoiceTranscriptionEnabled", "ServerDefaultVoiceTranscriptionEnabled"),
																																																				  new System.Data.Common.DataColumnMapping("IsPasswordPolicyDefault", "IsPasswordPolicyDefault"),
																																																				  new System.Data.Common.DataColumnMapping("CallAccessProfileID", "CallAccessProfileID"),
																																																				  new System.Data.Common.DataColumnMapping("CallAccessProfileName", "CallAccessProfileName"),
																																																				  new System.Data.Common.DataColumnMapping("AdminProfileID", "AdminProfileID"),
																																																				  new System.Data.Common.DataColumnMapping("AdminProfileName", "AdminProfileName"),
																																																				  new System.Data.Common.DataColumnMapping("UserEmailAddress", "UserEmailAddress"),
																																																				  new System.Data.Common.DataColumnMapping("Comment", "Comment"),
																																																				  new System.Data.Common.DataColumnMapping("SIPLoginAllowed", "SIPLoginAllowed"),
																																																				  new System.Data.Common.DataColumnMapping("Login", "Login"),
																																																				  new System.Data.Common.DataColumnMapping("MessagingSystem", "MessagingSystem"),
																																																				  new System.Data.Common.DataColumnMapping("ExtendedCallJournal", "ExtendedCallJournal"),
																																																				  new System.Data.Common.DataColumnMapping("EntraIdUniquePrincipalName", "EntraIdUniquePrincipalName"),
																																																				  new System.Data.Common.DataColumnMapping("NumberRangeStartsForExtensions", "NumberRangeStartsForExtensions"),
																																																				  new System.Data.Common.DataColumnMapping("NumberRangeEndsForExtensions", "NumberRangeEndsForExtensions")})});
			// 
			// sqlSelectCommand2
			// 
			this.sqlSelectCommand2.CommandText = "dbo.ixtenex_CreateUserNumberMappingView";
			this.sqlSelectCommand2.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlSelectCommand2.Connection = this.sqlConnection1;
			this.sqlSelectCommand2.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4)} );
			// 
			// sqlDataAdapterUserNumberMappingsView
			// 
			this.sqlDataAdapterUserNumberMappingsView.SelectCommand = this.sqlSelectCommand2;
			this.sqlDataAdapterUserNumberMappingsView.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																															new System.Data.Common.DataTableMapping("Table", "UserNumberMappingView", new System.Data.Common.DataColumnMapping[] {
																																																										  new System.Data.Common.DataColumnMapping("GroupNumber", "GroupNumber"),
																																																										  new System.Data.Common.DataColumnMapping("Name", "Name"),
																																																										  new System.Data.Common.DataColumnMapping("InternalNumber", "InternalNumber"),
																																																										  new System.Data.Common.DataColumnMapping("PublicNumber", "PublicNumber"),
																																																										  new System.Data.Common.DataColumnMapping("IsSubstituteNumber", "IsSubstituteNumber")}),
																															new System.Data.Common.DataTableMapping("Table1", "Table1", new System.Data.Common.DataColumnMapping[] {
																																																										 new System.Data.Common.DataColumnMapping("GroupNumber", "GroupNumber"),
																																																										 new System.Data.Common.DataColumnMapping("Name", "Name"),
																																																										 new System.Data.Common.DataColumnMapping("InternalNumber", "InternalNumber"),
																																																										 new System.Data.Common.DataColumnMapping("PublicNumber", "PublicNumber"),
																																																										 new System.Data.Common.DataColumnMapping("IsSubstituteNumber", "IsSubstituteNumber")})});
			// 
			// sqlDataAdapterUser
			// 
			this.sqlDataAdapterUser.DeleteCommand = this.sqlDeleteCommand;
			this.sqlDataAdapterUser.SelectCommand = this.sqlCommand1;
			this.sqlDataAdapterUser.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																										   new System.Data.Common.DataTableMapping("Table", "Users", new System.Data.Common.DataColumnMapping[] {
																																																					new System.Data.Common.DataColumnMapping("bDefaultFwd", "bDefaultFwd"),
																																																					new System.Data.Common.DataColumnMapping("bSuppressOwnNumber", "bSuppressOwnNumber"),
																																																					new System.Data.Common.DataColumnMapping("bSecondaryCallEnabled", "bSecondaryCallEnabled"),
																																																					new System.Data.Common.DataColumnMapping("bForwardSecondaryCall", "bForwardSecondaryCall"),
																																																					new System.Data.Common.DataColumnMapping("bEnablePhoneCallList", "bEnablePhoneCallList"),
																																																					new System.Data.Common.DataColumnMapping("bRedialImmediately", "bRedialImmediately"),
																																																					new System.Data.Common.DataColumnMapping("DefaultFwdNumber", "DefaultFwdNumber"),
																																																					new System.Data.Common.DataColumnMapping("MaxRedialListLen", "MaxRedialListLen"),
																																																					new System.Data.Common.DataColumnMapping("MaxPhoneCallListLen", "MaxPhoneCallListLen"),
																																																					new System.Data.Common.DataColumnMapping("EMailAddress", "EMailAddress"),
																																																					new System.Data.Common.DataColumnMapping("ObleRoPin", "ObleRoPin"),
																																																					new System.Data.Common.DataColumnMapping("bAutoLogin", "bAutoLogin"),
																																																					new System.Data.Common.DataColumnMapping("bFwdOnBusy", "bFwdOnBusy"),
																																																					new System.Data.Common.DataColumnMapping("bFwdOnNoAnswer", "bFwdOnNoAnswer"),
																																																					new System.Data.Common.DataColumnMapping("FwdOnBusyNumber", "FwdOnBusyNumber"),
																																																					new System.Data.Common.DataColumnMapping("FwdOnNoAnswerNumber", "FwdOnNoAnswerNumber"),
																																																					new System.Data.Common.DataColumnMapping("FwdOnNoAnswerTimeout", "FwdOnNoAnswerTimeout"),
																																																					new System.Data.Common.DataColumnMapping("VoiceMailFile", "VoiceMailFile"),
																																																					new System.Data.Common.DataColumnMapping("MaxVoiceMailRecLen", "MaxVoiceMailRecLen"),
																																																					new System.Data.Common.DataColumnMapping("NewVoicemail", "NewVoicemail"),
																																																					new System.Data.Common.DataColumnMapping("LastFailedPINAuth", "LastFailedPINAuth"),
																																																					new System.Data.Common.DataColumnMapping("NumFailedPINAuth", "NumFailedPINAuth"),
																																																					new System.Data.Common.DataColumnMapping("CodecG711", "CodecG711"),
																																																					new System.Data.Common.DataColumnMapping("CodecG729", "CodecG729"),
																																																					new System.Data.Common.DataColumnMapping("CodecT38", "CodecT38"),
																																																					new System.Data.Common.DataColumnMapping("RecordingCodec", "RecordingCodec"),
																																																					new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																					new System.Data.Common.DataColumnMapping("LoginDeviceType", "LoginDeviceType"),
																																																					new System.Data.Common.DataColumnMapping("RIEnabled", "RIEnabled"),
																																																					new System.Data.Common.DataColumnMapping("RIUsePIN", "RIUsePIN"),
																																																					new System.Data.Common.DataColumnMapping("RIPIN", "RIPIN"),
																																																					new System.Data.Common.DataColumnMapping("EnableParallelCalls", "EnableParallelCalls"),
																																																					new System.Data.Common.DataColumnMapping("MobileExtensionEnabled", "MobileExtensionEnabled"),
																																																					new System.Data.Common.DataColumnMapping("NumberMobilePhone", "NumberMobilePhone"),
																																																					new System.Data.Common.DataColumnMapping("IpPbxPassword", "IpPbxPassword"),
																																																					new System.Data.Common.DataColumnMapping("UserMediaEncryptionType", "UserMediaEncryptionType"),
																																																					new System.Data.Common.DataColumnMapping("CodecG722", "CodecG722"),
																																																					new System.Data.Common.DataColumnMapping("RecordingWizard", "RecordingWizard"),
																																																					new System.Data.Common.DataColumnMapping("VoiceMessageQuotaHandling", "VoiceMessageQuotaHandling"),
																																																					new System.Data.Common.DataColumnMapping("VoiceTranscriptionEnabled", "VoiceTranscriptionEnabled")})});
			this.sqlDataAdapterUser.UpdateCommand = this.sqlUpdateCommand;
			// 
			// sqlDeleteCommand
			// 
			this.sqlDeleteCommand.CommandText = @"DELETE FROM [Users] WHERE (([UserID] = @Original_UserID) AND ((@IsNull_bDefaultFwd = 1 AND [bDefaultFwd] IS NULL) OR ([bDefaultFwd] = @Original_bDefaultFwd)) AND ((@IsNull_bSuppressOwnNumber = 1 AND [bSuppressOwnNumber] IS NULL) OR ([bSuppressOwnNumber] = @Original_bSuppressOwnNumber)) AND ((@IsNull_bSecondaryCallEnabled = 1 AND [bSecondaryCallEnabled] IS NULL) OR ([bSecondaryCallEnabled] = @Original_bSecondaryCallEnabled)) AND ((@IsNull_bForwardSecondaryCall = 1 AND [bForwardSecondaryCall] IS NULL) OR ([bForwardSecondaryCall] = @Original_bForwardSecondaryCall)) AND ((@IsNull_bEnablePhoneCallList = 1 AND [bEnablePhoneCallList] IS NULL) OR ([bEnablePhoneCallList] = @Original_bEnablePhoneCallList)) AND ((@IsNull_bRedialImmediately = 1 AND [bRedialImmediately] IS NULL) OR ([bRedialImmediately] = @Original_bRedialImmediately)) AND ((@IsNull_DefaultFwdNumber = 1 AND [DefaultFwdNumber] IS NULL) OR ([DefaultFwdNumber] = @Original_DefaultFwdNumber)) AND ((@IsNull_MaxRedialListLen = 1 AND [MaxRedialListLen] IS NULL) OR ([MaxRedialListLen] = @Original_MaxRedialListLen)) AND ((@IsNull_MaxPhoneCallListLen = 1 AND [MaxPhoneCallListLen] IS NULL) OR ([MaxPhoneCallListLen] = @Original_MaxPhoneCallListLen)) AND ((@IsNull_EMailAddress = 1 AND [EMailAddress] IS NULL) OR ([EMailAddress] = @Original_EMailAddress)) AND ((@IsNull_ObleRoPin = 1 AND [ObleRoPin] IS NULL) OR ([ObleRoPin] = @Original_ObleRoPin)) AND ([bAutoLogin] = @Original_bAutoLogin) AND ((@IsNull_bFwdOnBusy = 1 AND [bFwdOnBusy] IS NULL) OR ([bFwdOnBusy] = @Original_bFwdOnBusy)) AND ((@IsNull_bFwdOnNoAnswer = 1 AND [bFwdOnNoAnswer] IS NULL) OR ([bFwdOnNoAnswer] = @Original_bFwdOnNoAnswer)) AND ((@IsNull_FwdOnBusyNumber = 1 AND [FwdOnBusyNumber] IS NULL) OR ([FwdOnBusyNumber] = @Original_FwdOnBusyNumber)) AND ((@IsNull_FwdOnNoAnswerNumber = 1 AND [FwdOnNoAnswerNumber] IS NULL) OR ([FwdOnNoAnswerNumber] = @Original_FwdOnNoAnswerNumber)) AND ((@IsNull_FwdOnNoAnswerTimeout = 1 AND [FwdOnNoAnswerTimeout] IS NULL) OR ([FwdOnNoAnswerTimeout] = @Original_FwdOnNoAnswerTimeout)) AND ((@IsNull_VoiceMailFile = 1 AND [VoiceMailFile] IS NULL) OR ([VoiceMailFile] = @Original_VoiceMailFile)) AND ((@IsNull_MaxVoiceMailRecLen = 1 AND [MaxVoiceMailRecLen] IS NULL) OR ([MaxVoiceMailRecLen] = @Original_MaxVoiceMailRecLen)) AND ([NewVoicemail] = @Original_NewVoicemail) AND ((@IsNull_LastFailedPINAuth = 1 AND [LastFailedPINAuth] IS NULL) OR ([LastFailedPINAuth] = @Original_LastFailedPINAuth)) AND ((@IsNull_NumFailedPINAuth = 1 AND [NumFailedPINAuth] IS NULL) OR ([NumFailedPINAuth] = @Original_NumFailedPINAuth)) AND ([CodecG711] = @Original_CodecG711) AND ([CodecG729] = @Original_CodecG729) AND ([CodecT38] = @Original_CodecT38) AND ((@IsNull_RecordingCodec = 1 AND [RecordingCodec] IS NULL) OR ([RecordingCodec] = @Original_RecordingCodec)) AND ([LoginDeviceType] = @Original_LoginDeviceType) AND ((@IsNull_RIEnabled = 1 AND [RIEnabled] IS NULL) OR ([RIEnabled] = @Original_RIEnabled)) AND ((@IsNull_RIUsePIN = 1 AND [RIUsePIN] IS NULL) OR ([RIUsePIN] = @Original_RIUsePIN)) AND ((@IsNull_RIPIN = 1 AND [RIPIN] IS NULL) OR ([RIPIN] = @Original_RIPIN)) AND ((@IsNull_EnableParallelCalls = 1 AND [EnableParallelCalls] IS NULL) OR ([EnableParallelCalls] = @Original_EnableParallelCalls)) AND ([MobileExtensionEnabled] = @Original_MobileExtensionEnabled) AND ((@IsNull_NumberMobilePhone = 1 AND [NumberMobilePhone] IS NULL) OR ([NumberMobilePhone] = @Original_NumberMobilePhone)) AND ((@IsNull_IpPbxPassword = 1 AND [IpPbxPassword] IS NULL) OR ([IpPbxPassword] = @Original_IpPbxPassword)) AND ([UserMediaEncryptionType] = @Original_UserMediaEncryptionType) AND ([CodecG722] = @Original_CodecG722) AND ([RecordingWizard] = @Original_RecordingWizard) AND ([VoiceMessageQuotaHandling] = @Original_VoiceMessageQuotaHandling))";
			this.sqlDeleteCommand.Connection = this.sqlConnection1;
			this.sqlDeleteCommand.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bDefaultFwd", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bDefaultFwd", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bDefaultFwd", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bDefaultFwd", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bSuppressOwnNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bSuppressOwnNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bSuppressOwnNumber", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bSuppressOwnNumber", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bSecondaryCallEnabled", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bSecondaryCallEnabled", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bSecondaryCallEnabled", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bSecondaryCallEnabled", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bForwardSecondaryCall", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bForwardSecondaryCall", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bForwardSecondaryCall", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bForwardSecondaryCall", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bEnablePhoneCallList", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bEnablePhoneCallList", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bEnablePhoneCallList", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bEnablePhoneCallList", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bRedialImmediately", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bRedialImmediately", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bRedialImmediately", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bRedialImmediately", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_DefaultFwdNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "DefaultFwdNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_DefaultFwdNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "DefaultFwdNumber", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_MaxRedialListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "MaxRedialListLen", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_MaxRedialListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MaxRedialListLen", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_MaxPhoneCallListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "MaxPhoneCallListLen", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_MaxPhoneCallListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MaxPhoneCallListLen", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_EMailAddress", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "EMailAddress", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_EMailAddress", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EMailAddress", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_ObleRoPin", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_ObleRoPin", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_bAutoLogin", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bAutoLogin", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bFwdOnBusy", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bFwdOnBusy", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bFwdOnBusy", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bFwdOnBusy", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bFwdOnNoAnswer", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bFwdOnNoAnswer", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bFwdOnNoAnswer", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bFwdOnNoAnswer", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_FwdOnBusyNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "FwdOnBusyNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_FwdOnBusyNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "FwdOnBusyNumber", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_FwdOnNoAnswerNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "FwdOnNoAnswerNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_FwdOnNoAnswerNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "FwdOnNoAnswerNumber", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_FwdOnNoAnswerTimeout", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "FwdOnNoAnswerTimeout", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_FwdOnNoAnswerTimeout", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "FwdOnNoAnswerTimeout", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_VoiceMailFile", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "VoiceMailFile", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_VoiceMailFile", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "VoiceMailFile", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_MaxVoiceMailRecLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "MaxVoiceMailRecLen", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_MaxVoiceMailRecLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MaxVoiceMailRecLen", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_NewVoicemail", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NewVoicemail", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_LastFailedPINAuth", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "LastFailedPINAuth", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_LastFailedPINAuth", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "LastFailedPINAuth", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_NumFailedPINAuth", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "NumFailedPINAuth", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_NumFailedPINAuth", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NumFailedPINAuth", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_CodecG711", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecG711", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_CodecG729", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecG729", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_CodecT38", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecT38", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_RecordingCodec", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RecordingCodec", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_RecordingCodec", System.Data.SqlDbType.TinyInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RecordingCodec", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_LoginDeviceType", System.Data.SqlDbType.TinyInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "LoginDeviceType", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_RIEnabled", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RIEnabled", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_RIEnabled", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RIEnabled", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_RIUsePIN", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RIUsePIN", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_RIUsePIN", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RIUsePIN", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_RIPIN", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RIPIN", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_RIPIN", System.Data.SqlDbType.VarBinary, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RIPIN", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_EnableParallelCalls", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "EnableParallelCalls", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_EnableParallelCalls", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EnableParallelCalls", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_MobileExtensionEnabled", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MobileExtensionEnabled", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_NumberMobilePhone", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "NumberMobilePhone", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_NumberMobilePhone", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NumberMobilePhone", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_IpPbxPassword", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "IpPbxPassword", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_IpPbxPassword", System.Data.SqlDbType.VarBinary, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IpPbxPassword", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_UserMediaEncryptionType", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserMediaEncryptionType", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_CodecG722", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecG722", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_RecordingWizard", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RecordingWizard", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_VoiceMessageQuotaHandling", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "VoiceMessageQuotaHandling", System.Data.DataRowVersion.Original, null)} );
			// 
			// sqlCommand1
			// 
			this.sqlCommand1.CommandText = @"SELECT        bDefaultFwd, bSuppressOwnNumber, bSecondaryCallEnabled, bForwardSecondaryCall, bEnablePhoneCallList, bRedialImmediately, DefaultFwdNumber, MaxRedialListLen, MaxPhoneCallListLen, EMailAddress, ObleRoPin, bAutoLogin, bFwdOnBusy, bFwdOnNoAnswer, FwdOnBusyNumber, FwdOnNoAnswerNumber, FwdOnNoAnswerTimeout, VoiceMailFile, 
                         MaxVoiceMailRecLen, NewVoicemail, LastFailedPINAuth, NumFailedPINAuth, CodecG711, CodecG729, CodecT38, RecordingCodec, UserID, LoginDeviceType, RIEnabled, RIUsePIN, RIPIN, EnableParallelCalls, MobileExtensionEnabled, NumberMobilePhone, IpPbxPassword, UserMediaEncryptionType, CodecG722, RecordingWizard, 
                         VoiceMessageQuotaHandling, VoiceTranscriptionEnabled
FROM            Users
WHERE        (UserID = @UserID)";
			this.sqlCommand1.Connection = this.sqlConnection1;
			this.sqlCommand1.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																							new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")} );
			// 
			// sqlUpdateCommand
			// 
			this.sqlUpdateCommand.CommandText = @"UPDATE [Users] SET [bDefaultFwd] = @bDefaultFwd, [bSuppressOwnNumber] = @bSuppressOwnNumber, [bSecondaryCallEnabled] = @bSecondaryCallEnabled, [bForwardSecondaryCall] = @bForwardSecondaryCall, [bEnablePhoneCallList] = @bEnablePhoneCallList, [bRedialImmediately] = @bRedialImmediately, [DefaultFwdNumber] = @DefaultFwdNumber, [MaxRedialListLen] = @MaxRedialListLen, [MaxPhoneCallListLen] = @MaxPhoneCallListLen, [EMailAddress] = @EMailAddress, [ObleRoPin] = @ObleRoPin, [bAutoLogin] = @bAutoLogin, [bFwdOnBusy] = @bFwdOnBusy, [bFwdOnNoAnswer] = @bFwdOnNoAnswer, [FwdOnBusyNumber] = @FwdOnBusyNumber, [FwdOnNoAnswerNumber] = @FwdOnNoAnswerNumber, [FwdOnNoAnswerTimeout] = @FwdOnNoAnswerTimeout, [VoiceMailFile] = @VoiceMailFile, [MaxVoiceMailRecLen] = @MaxVoiceMailRecLen, [NewVoicemail] = @NewVoicemail, [LastFailedPINAuth] = @LastFailedPINAuth, [NumFailedPINAuth] = @NumFailedPINAuth, [CodecG711] = @CodecG711, [CodecG729] = @CodecG729, [CodecT38] = @CodecT38, [RecordingCodec] = @RecordingCodec, [LoginDeviceType] = @LoginDeviceType, [RIEnabled] = @RIEnabled, [RIUsePIN] = @RIUsePIN, [RIPIN] = @RIPIN, [EnableParallelCalls] = @EnableParallelCalls, [MobileExtensionEnabled] = @MobileExtensionEnabled, [NumberMobilePhone] = @NumberMobilePhone, [IpPbxPassword] = @IpPbxPassword, [UserMediaEncryptionType] = @UserMediaEncryptionType, [CodecG722] = @CodecG722, [RecordingWizard] = @RecordingWizard, [VoiceMessageQuotaHandling] = @VoiceMessageQuotaHandling WHERE (([UserID] = @Original_UserID) AND ((@IsNull_bDefaultFwd = 1 AND [bDefaultFwd] IS NULL) OR ([bDefaultFwd] = @Original_bDefaultFwd)) AND ((@IsNull_bSuppressOwnNumber = 1 AND [bSuppressOwnNumber] IS NULL) OR ([bSuppressOwnNumber] = @Original_bSuppressOwnNumber)) AND ((@IsNull_bSecondaryCallEnabled = 1 AND [bSecondaryCallEnabled] IS NULL) OR ([bSecondaryCallEnabled] = @Original_bSecondaryCallEnabled)) AND ((@IsNull_bForwardSecondaryCall = 1 AND [bForwardSecondaryCall] IS NULL) OR ([bForwardSecondaryCall] = @Original_bForwardSecondaryCall)) AND ((@IsNull_bEnablePhoneCallList = 1 AND [bEnablePhoneCallList] IS NULL) OR ([bEnablePhoneCallList] = @Original_bEnablePhoneCallList)) AND ((@IsNull_bRedialImmediately = 1 AND [bRedialImmediately] IS NULL) OR ([bRedialImmediately] = @Original_bRedialImmediately)) AND ((@IsNull_DefaultFwdNumber = 1 AND [DefaultFwdNumber] IS NULL) OR ([DefaultFwdNumber] = @Original_DefaultFwdNumber)) AND ((@IsNull_MaxRedialListLen = 1 AND [MaxRedialListLen] IS NULL) OR ([MaxRedialListLen] = @Original_MaxRedialListLen)) AND ((@IsNull_MaxPhoneCallListLen = 1 AND [MaxPhoneCallListLen] IS NULL) OR ([MaxPhoneCallListLen] = @Original_MaxPhoneCallListLen)) AND ((@IsNull_EMailAddress = 1 AND [EMailAddress] IS NULL) OR ([EMailAddress] = @Original_EMailAddress)) AND ((@IsNull_ObleRoPin = 1 AND [ObleRoPin] IS NULL) OR ([ObleRoPin] = @Original_ObleRoPin)) AND ([bAutoLogin] = @Original_bAutoLogin) AND ((@IsNull_bFwdOnBusy = 1 AND [bFwdOnBusy] IS NULL) OR ([bFwdOnBusy] = @Original_bFwdOnBusy)) AND ((@IsNull_bFwdOnNoAnswer = 1 AND [bFwdOnNoAnswer] IS NULL) OR ([bFwdOnNoAnswer] = @Original_bFwdOnNoAnswer)) AND ((@IsNull_FwdOnBusyNumber = 1 AND [FwdOnBusyNumber] IS NULL) OR ([FwdOnBusyNumber] = @Original_FwdOnBusyNumber)) AND ((@IsNull_FwdOnNoAnswerNumber = 1 AND [FwdOnNoAnswerNumber] IS NULL) OR ([FwdOnNoAnswerNumber] = @Original_FwdOnNoAnswerNumber)) AND ((@IsNull_FwdOnNoAnswerTimeout = 1 AND [FwdOnNoAnswerTimeout] IS NULL) OR ([FwdOnNoAnswerTimeout] = @Original_FwdOnNoAnswerTimeout)) AND ((@IsNull_VoiceMailFile = 1 AND [VoiceMailFile] IS NULL) OR ([VoiceMailFile] = @Original_VoiceMailFile)) AND ((@IsNull_MaxVoiceMailRecLen = 1 AND [MaxVoiceMailRecLen] IS NULL) OR ([MaxVoiceMailRecLen] = @Original_MaxVoiceMailRecLen)) AND ([NewVoicemail] = @Original_NewVoicemail) AND ((@IsNull_LastFailedPINAuth = 1 AND [LastFailedPINAuth] IS NULL) OR ([LastFailedPINAuth] = @Original_LastFailedPINAuth)) AND ((@IsNull_NumFailedPINAuth = 1 AND [NumFailedPINAuth] IS NULL) OR ([NumFailedPINAuth] = @Original_NumFailedPINAuth)) AND ([CodecG711] = @Original_CodecG711) AND ([CodecG729] = @Original_CodecG729) AND ([CodecT38] = @Original_CodecT38) AND ((@IsNull_RecordingCodec = 1 AND [RecordingCodec] IS NULL) OR ([RecordingCodec] = @Original_RecordingCodec)) AND ([LoginDeviceType] = @Original_LoginDeviceType) AND ((@IsNull_RIEnabled = 1 AND [RIEnabled] IS NULL) OR ([RIEnabled] = @Original_RIEnabled)) AND ((@IsNull_RIUsePIN = 1 AND [RIUsePIN] IS NULL) OR ([RIUsePIN] = @Original_RIUsePIN)) AND ((@IsNull_RIPIN = 1 AND [RIPIN] IS NULL) OR ([RIPIN] = @Original_RIPIN)) AND ((@IsNull_EnableParallelCalls = 1 AND [EnableParallelCalls] IS NULL) OR ([EnableParallelCalls] = @Original_EnableParallelCalls)) AND ([MobileExtensionEnabled] = @Original_MobileExtensionEnabled) AND ((@IsNull_NumberMobilePhone = 1 AND [NumberMobilePhone] IS NULL) OR ([NumberMobilePhone] = @Original_NumberMobilePhone)) AND ((@IsNull_IpPbxPassword = 1 AND [IpPbxPassword] IS NULL) OR ([IpPbxPassword] = @Original_IpPbxPassword)) AND ([UserMediaEncryptionType] = @Original_UserMediaEncryptionType) AND ([CodecG722] = @Original_CodecG722) AND ([RecordingWizard] = @Original_RecordingWizard) AND ([VoiceMessageQuotaHandling] = @Original_VoiceMessageQuotaHandling))";
			this.sqlUpdateCommand.Connection = this.sqlConnection1;
			this.sqlUpdateCommand.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								 new System.Data.SqlClient.SqlParameter("@bDefaultFwd", System.Data.SqlDbType.SmallInt, 0, "bDefaultFwd"),
																								 new System.Data.SqlClient.SqlParameter("@bSuppressOwnNumber", System.Data.SqlDbType.SmallInt, 0, "bSuppressOwnNumber"),
																								 new System.Data.SqlClient.SqlParameter("@bSecondaryCallEnabled", System.Data.SqlDbType.SmallInt, 0, "bSecondaryCallEnabled"),
																								 new System.Data.SqlClient.SqlParameter("@bForwardSecondaryCall", System.Data.SqlDbType.SmallInt, 0, "bForwardSecondaryCall"),
																								 new System.Data.SqlClient.SqlParameter("@bEnablePhoneCallList", System.Data.SqlDbType.SmallInt, 0, "bEnablePhoneCallList"),
																								 new System.Data.SqlClient.SqlParameter("@bRedialImmediately", System.Data.SqlDbType.SmallInt, 0, "bRedialImmediately"),
																								 new System.Data.SqlClient.SqlParameter("@DefaultFwdNumber", System.Data.SqlDbType.NVarChar, 0, "DefaultFwdNumber"),
																								 new System.Data.SqlClient.SqlParameter("@MaxRedialListLen", System.Data.SqlDbType.Int, 0, "MaxRedialListLen"),
																								 new System.Data.SqlClient.SqlParameter("@MaxPhoneCallListLen", System.Data.SqlDbType.Int, 0, "MaxPhoneCallListLen"),
																								 new System.Data.SqlClient.SqlParameter("@EMailAddress", System.Data.SqlDbType.NVarChar, 0, "EMailAddress"),
																								 new System.Data.SqlClient.SqlParameter("@ObleRoPin", System.Data.SqlDbType.NVarChar, 0, "ObleRoPin"),
																								 new System.Data.SqlClient.SqlParameter("@bAutoLogin", System.Data.SqlDbType.Bit, 0, "bAutoLogin"),
																								 new System.Data.SqlClient.SqlParameter("@bFwdOnBusy", System.Data.SqlDbType.SmallInt, 0, "bFwdOnBusy"),
																								 new System.Data.SqlClient.SqlParameter("@bFwdOnNoAnswer", System.Data.SqlDbType.SmallInt, 0, "bFwdOnNoAnswer"),
																								 new System.Data.SqlClient.SqlParameter("@FwdOnBusyNumber", System.Data.SqlDbType.NVarChar, 0, "FwdOnBusyNumber"),
																								 new System.Data.SqlClient.SqlParameter("@FwdOnNoAnswerNumber", System.Data.SqlDbType.NVarChar, 0, "FwdOnNoAnswerNumber"),
																								 new System.Data.SqlClient.SqlParameter("@FwdOnNoAnswerTimeout", System.Data.SqlDbType.Int, 0, "FwdOnNoAnswerTimeout"),
																								 new System.Data.SqlClient.SqlParameter("@VoiceMailFile", System.Data.SqlDbType.NVarChar, 0, "VoiceMailFile"),
																								 new System.Data.SqlClient.SqlParameter("@MaxVoiceMailRecLen", System.Data.SqlDbType.Int, 0, "MaxVoiceMailRecLen"),
																								 new System.Data.SqlClient.SqlParameter("@NewVoicemail", System.Data.SqlDbType.Int, 0, "NewVoicemail"),
																								 new System.Data.SqlClient.SqlParameter("@LastFailedPINAuth", System.Data.SqlDbType.DateTime, 0, "LastFailedPINAuth"),
																								 new System.Data.SqlClient.SqlParameter("@NumFailedPINAuth", System.Data.SqlDbType.Int, 0, "NumFailedPINAuth"),
																								 new System.Data.SqlClient.SqlParameter("@CodecG711", System.Data.SqlDbType.Bit, 0, "CodecG711"),
																								 new System.Data.SqlClient.SqlParameter("@CodecG729", System.Data.SqlDbType.Bit, 0, "CodecG729"),
																								 new System.Data.SqlClient.SqlParameter("@CodecT38", System.Data.SqlDbType.Bit, 0, "CodecT38"),
																								 new System.Data.SqlClient.SqlParameter("@RecordingCodec", System.Data.SqlDbType.TinyInt, 0, "RecordingCodec"),
																								 new System.Data.SqlClient.SqlParameter("@LoginDeviceType", System.Data.SqlDbType.TinyInt, 0, "LoginDeviceType"),
																								 new System.Data.SqlClient.SqlParameter("@RIEnabled", System.Data.SqlDbType.Bit, 0, "RIEnabled"),
																								 new System.Data.SqlClient.SqlParameter("@RIUsePIN", System.Data.SqlDbType.Bit, 0, "RIUsePIN"),
																								 new System.Data.SqlClient.SqlParameter("@RIPIN", System.Data.SqlDbType.VarBinary, 0, "RIPIN"),
																								 new System.Data.SqlClient.SqlParameter("@EnableParallelCalls", System.Data.SqlDbType.Bit, 0, "EnableParallelCalls"),
																								 new System.Data.SqlClient.SqlParameter("@MobileExtensionEnabled", System.Data.SqlDbType.Bit, 0, "MobileExtensionEnabled"),
																								 new System.Data.SqlClient.SqlParameter("@NumberMobilePhone", System.Data.SqlDbType.NVarChar, 0, "NumberMobilePhone"),
																								 new System.Data.SqlClient.SqlParameter("@IpPbxPassword", System.Data.SqlDbType.VarBinary, 0, "IpPbxPassword"),
																								 new System.Data.SqlClient.SqlParameter("@UserMediaEncryptionType", System.Data.SqlDbType.SmallInt, 0, "UserMediaEncryptionType"),
																								 new System.Data.SqlClient.SqlParameter("@CodecG722", System.Data.SqlDbType.Bit, 0, "CodecG722"),
																								 new System.Data.SqlClient.SqlParameter("@RecordingWizard", System.Data.SqlDbType.Bit, 0, "RecordingWizard"),
																								 new System.Data.SqlClient.SqlParameter("@VoiceMessageQuotaHandling", System.Data.SqlDbType.Int, 0, "VoiceMessageQuotaHandling"),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bDefaultFwd", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bDefaultFwd", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bDefaultFwd", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bDefaultFwd", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bSuppressOwnNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bSuppressOwnNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bSuppressOwnNumber", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bSuppressOwnNumber", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bSecondaryCallEnabled", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bSecondaryCallEnabled", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bSecondaryCallEnabled", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bSecondaryCallEnabled", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bForwardSecondaryCall", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bForwardSecondaryCall", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bForwardSecondaryCall", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bForwardSecondaryCall", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bEnablePhoneCallList", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bEnablePhoneCallList", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bEnablePhoneCallList", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bEnablePhoneCallList", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bRedialImmediately", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bRedialImmediately", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bRedialImmediately", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bRedialImmediately", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_DefaultFwdNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "DefaultFwdNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_DefaultFwdNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "DefaultFwdNumber", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_MaxRedialListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "MaxRedialListLen", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_MaxRedialListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MaxRedialListLen", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_MaxPhoneCallListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "MaxPhoneCallListLen", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_MaxPhoneCallListLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MaxPhoneCallListLen", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_EMailAddress", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "EMailAddress", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_EMailAddress", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EMailAddress", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_ObleRoPin", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_ObleRoPin", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_bAutoLogin", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bAutoLogin", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bFwdOnBusy", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bFwdOnBusy", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bFwdOnBusy", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bFwdOnBusy", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_bFwdOnNoAnswer", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "bFwdOnNoAnswer", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_bFwdOnNoAnswer", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "bFwdOnNoAnswer", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_FwdOnBusyNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "FwdOnBusyNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_FwdOnBusyNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "FwdOnBusyNumber", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_FwdOnNoAnswerNumber", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "FwdOnNoAnswerNumber", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_FwdOnNoAnswerNumber", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "FwdOnNoAnswerNumber", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_FwdOnNoAnswerTimeout", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "FwdOnNoAnswerTimeout", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_FwdOnNoAnswerTimeout", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "FwdOnNoAnswerTimeout", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_VoiceMailFile", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "VoiceMailFile", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_VoiceMailFile", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "VoiceMailFile", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_MaxVoiceMailRecLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "MaxVoiceMailRecLen", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_MaxVoiceMailRecLen", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MaxVoiceMailRecLen", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_NewVoicemail", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NewVoicemail", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_LastFailedPINAuth", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "LastFailedPINAuth", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_LastFailedPINAuth", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "LastFailedPINAuth", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_NumFailedPINAuth", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "NumFailedPINAuth", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_NumFailedPINAuth", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NumFailedPINAuth", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_CodecG711", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecG711", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_CodecG729", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecG729", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_CodecT38", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecT38", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_RecordingCodec", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RecordingCodec", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_RecordingCodec", System.Data.SqlDbType.TinyInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RecordingCodec", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_LoginDeviceType", System.Data.SqlDbType.TinyInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "LoginDeviceType", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_RIEnabled", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RIEnabled", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_RIEnabled", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RIEnabled", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_RIUsePIN", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RIUsePIN", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_RIUsePIN", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RIUsePIN", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_RIPIN", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "RIPIN", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_RIPIN", System.Data.SqlDbType.VarBinary, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RIPIN", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_EnableParallelCalls", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "EnableParallelCalls", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_EnableParallelCalls", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EnableParallelCalls", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_MobileExtensionEnabled", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MobileExtensionEnabled", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_NumberMobilePhone", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "NumberMobilePhone", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_NumberMobilePhone", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "NumberMobilePhone", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@IsNull_IpPbxPassword", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "IpPbxPassword", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								 new System.Data.SqlClient.SqlParameter("@Original_IpPbxPassword", System.Data.SqlDbType.VarBinary, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IpPbxPassword", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_UserMediaEncryptionType", System.Data.SqlDbType.SmallInt, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserMediaEncryptionType", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_CodecG722", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "CodecG722", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_RecordingWizard", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RecordingWizard", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@Original_VoiceMessageQuotaHandling", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "VoiceMessageQuotaHandling", System.Data.DataRowVersion.Original, null),
																								 new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")} );
			// 
			// sqlSelectCommand4
			// 
			this.sqlSelectCommand4.CommandText = "dbo.ixtenex_GetUserPhoneBookEntry";
			this.sqlSelectCommand4.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlSelectCommand4.Connection = this.sqlConnection1;
			this.sqlSelectCommand4.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4)} );
			// 
			// sqlInsertCommand2
			// 
			this.sqlInsertCommand2.CommandText = "dbo.ixtenex_AddUserPhoneBookEntry";
			this.sqlInsertCommand2.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlInsertCommand2.Connection = this.sqlConnection1;
			this.sqlInsertCommand2.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID"),
																								  new System.Data.SqlClient.SqlParameter("@Name", System.Data.SqlDbType.NVarChar, 50, "Name"),
																								  new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.VarChar, 50, "Number"),
																								  new System.Data.SqlClient.SqlParameter("@SearchNumber", System.Data.SqlDbType.VarChar, 50, "SearchNumber"),
																								  new System.Data.SqlClient.SqlParameter("@Hide", System.Data.SqlDbType.Bit, 1, "Hide")} );
			// 
			// sqlUpdateCommand2
			// 
			this.sqlUpdateCommand2.CommandText = "dbo.ixtenex_SetUserPhoneBookEntry";
			this.sqlUpdateCommand2.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlUpdateCommand2.Connection = this.sqlConnection1;
			this.sqlUpdateCommand2.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID"),
																								  new System.Data.SqlClient.SqlParameter("@Name", System.Data.SqlDbType.NVarChar, 50, "Name"),
																								  new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.VarChar, 50, "Number"),
																								  new System.Data.SqlClient.SqlParameter("@SearchNumber", System.Data.SqlDbType.VarChar, 50, "SearchNumber"),
																								  new System.Data.SqlClient.SqlParameter("@Hide", System.Data.SqlDbType.Bit, 1, "Hide"),
																								  new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_Name", System.Data.SqlDbType.NVarChar, 50, System.Data.ParameterDirection.Input, 0, 0, "Name", System.Data.DataRowVersion.Current, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_Name", System.Data.SqlDbType.NVarChar, 50, System.Data.ParameterDirection.Input, false, 0, 0, "Name", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_Number", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, 0, 0, "Number", System.Data.DataRowVersion.Current, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_Number", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, 0, 0, "Number", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_SearchNumber", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, 0, 0, "SearchNumber", System.Data.DataRowVersion.Current, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_SearchNumber", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, 0, 0, "SearchNumber", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID")} );
			// 
			// sqlDeleteCommand2
			// 
			this.sqlDeleteCommand2.CommandText = "dbo.ixtenex_DeleteUserPhoneBookEntry";
			this.sqlDeleteCommand2.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlDeleteCommand2.Connection = this.sqlConnection1;
			this.sqlDeleteCommand2.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_Name", System.Data.SqlDbType.NVarChar, 50, System.Data.ParameterDirection.Input, 0, 0, "Name", System.Data.DataRowVersion.Current, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_Name", System.Data.SqlDbType.NVarChar, 50, System.Data.ParameterDirection.Input, false, 0, 0, "Name", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_Number", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, 0, 0, "Number", System.Data.DataRowVersion.Current, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_Number", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, 0, 0, "Number", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_SearchNumber", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, 0, 0, "SearchNumber", System.Data.DataRowVersion.Current, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_SearchNumber", System.Data.SqlDbType.VarChar, 50, System.Data.ParameterDirection.Input, false, 0, 0, "SearchNumber", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null)} );
			// 
			// sqlDataAdapterUserPhoneBookSP
			// 
			this.sqlDataAdapterUserPhoneBookSP.DeleteCommand = this.sqlDeleteCommand2;
			this.sqlDataAdapterUserPhoneBookSP.InsertCommand = this.sqlInsertCommand2;
			this.sqlDataAdapterUserPhoneBookSP.SelectCommand = this.sqlSelectCommand4;
			this.sqlDataAdapterUserPhoneBookSP.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																													 new System.Data.Common.DataTableMapping("Table", "ixtenex_GetUserPhoneBookEntry", new System.Data.Common.DataColumnMapping[] {
																																																					   new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																					   new System.Data.Common.DataColumnMapping("Name", "Name"),
																																																					   new System.Data.Common.DataColumnMapping("Number", "Number"),
																																																					   new System.Data.Common.DataColumnMapping("SearchNumber", "SearchNumber"),
																																																					   new System.Data.Common.DataColumnMapping("EntryID", "EntryID"),
																																																					   new System.Data.Common.DataColumnMapping("Hide", "Hide")})});
			this.sqlDataAdapterUserPhoneBookSP.UpdateCommand = this.sqlUpdateCommand2;
			// 
			// sqlDataAdapterUserPhoneBookSingleEntry
			// 
			this.sqlDataAdapterUserPhoneBookSingleEntry.SelectCommand = this.sqlCommand4;
			this.sqlDataAdapterUserPhoneBookSingleEntry.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																															new System.Data.Common.DataTableMapping("Table", "PhoneBook", new System.Data.Common.DataColumnMapping[] {
																																																						  new System.Data.Common.DataColumnMapping("EntryID", "EntryID"),
																																																						  new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																						  new System.Data.Common.DataColumnMapping("Name", "Name"),
																																																						  new System.Data.Common.DataColumnMapping("Number", "Number"),
																																																						  new System.Data.Common.DataColumnMapping("SearchNumber", "SearchNumber"),
																																																						  new System.Data.Common.DataColumnMapping("Hide", "Hide")})});
			// 
			// sqlCommand4
			// 
			this.sqlCommand4.CommandText = "SELECT     EntryID, UserID, Name, Number, SearchNumber, Hide\r\nFROM         PhoneBook\r" +
				"\nWHERE     (EntryID = @EntryID)";
			this.sqlCommand4.Connection = this.sqlConnection1;
			this.sqlCommand4.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																							new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID")} );
			// 
			// sqlSelectCommand3
			// 
			this.sqlSelectCommand3.CommandText = "dbo.ixtenex_getPBXPhoneBook";
			this.sqlSelectCommand3.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlSelectCommand3.Connection = this.sqlConnection1;
			this.sqlSelectCommand3.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserName", System.Data.SqlDbType.NVarChar, 80),
																								  new System.Data.SqlClient.SqlParameter("@bShowHidden", System.Data.SqlDbType.Int, 4)} );
			// 
			// sqlDataAdapterPbxPhoneBook
			// 
			this.sqlDataAdapterPbxPhoneBook.SelectCommand = this.sqlSelectCommand3;
			this.sqlDataAdapterPbxPhoneBook.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																												  new System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBook", new System.Data.Common.DataColumnMapping[] {
																																																							  new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																							  new System.Data.Common.DataColumnMapping("Name", "Name"),
																																																							  new System.Data.Common.DataColumnMapping("Number", "Number"),
																																																							  new System.Data.Common.DataColumnMapping("Hide", "Hide"),
																																																							  new System.Data.Common.DataColumnMapping("Editable", "Editable"),
																																																							  new System.Data.Common.DataColumnMapping("Description", "Description"),
																																																							  new System.Data.Common.DataColumnMapping("EditableEntryID", "EditableEntryID")})});
			// 
			// sqlSelectCommand5
			// 
			this.sqlSelectCommand5.CommandText = "dbo.ixtenex_GetNarrowUserList";
			this.sqlSelectCommand5.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlSelectCommand5.Connection = this.sqlConnection1;
			this.sqlSelectCommand5.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null)} );
			// 
			// sqlDataAdapterGetNarrowUserList
			// 
			this.sqlDataAdapterGetNarrowUserList.SelectCommand = this.sqlSelectCommand5;
			this.sqlDataAdapterGetNarrowUserList.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																														new System.Data.Common.DataTableMapping("Table", "NarrowUserList", new System.Data.Common.DataColumnMapping[] {
																																																							new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																							new System.Data.Common.DataColumnMapping("Name", "Name"),
																																																							new System.Data.Common.DataColumnMapping("Comment", "Comment"),
																																																							new System.Data.Common.DataColumnMapping("EMailAddr", "EMailAddr"),
																																																							new System.Data.Common.DataColumnMapping("ShortName", "ShortName"),
																																																							new System.Data.Common.DataColumnMapping("Locked", "Locked"),
																																																							new System.Data.Common.DataColumnMapping("FaxType", "FaxType"),
																																																							new System.Data.Common.DataColumnMapping("LoginTime", "LoginTime")})});
			// 
			// sqlDataAdapterPbxPhoneBookLimited
			// 
			this.sqlDataAdapterPbxPhoneBookLimited.SelectCommand = this.sqlCommand2;
			this.sqlDataAdapterPbxPhoneBookLimited.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																														  new System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookLimited", new System.Data.Common.DataColumnMapping[] {
																																																									   new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																									   new System.Data.Common.DataColumnMapping("Name", "Name"),
																																																									   new System.Data.Common.DataColumnMapping("Number", "Number"),
																																																									   new System.Data.Common.DataColumnMapping("Hide", "Hide"),
																																																									   new System.Data.Common.DataColumnMapping("Editable", "Editable"),
																																																									   new System.Data.Common.DataColumnMapping("Description", "Description"),
																																																									   new System.Data.Common.DataColumnMapping("EditableEntryID", "EditableEntryID")})});
			// 
			// sqlCommand2
			// 
			this.sqlCommand2.CommandText = "dbo.ixtenex_getPBXPhoneBookLimited";
			this.sqlCommand2.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlCommand2.Connection = this.sqlConnection1;
			this.sqlCommand2.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																							new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																							new System.Data.SqlClient.SqlParameter("@UserName", System.Data.SqlDbType.NVarChar, 80),
																							new System.Data.SqlClient.SqlParameter("@bShowHidden", System.Data.SqlDbType.Int, 4)} );
			// 
			// sqlSelectCommand6
			// 
			this.sqlSelectCommand6.CommandText = "dbo.ixtenex_GetUserParallelCalls";
			this.sqlSelectCommand6.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlSelectCommand6.Connection = this.sqlConnection1;
			this.sqlSelectCommand6.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")} );
			// 
			// sqlInsertCommand1
			// 
			this.sqlInsertCommand1.CommandText = "dbo.ixtenex_AddUserParallelCalls";
			this.sqlInsertCommand1.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlInsertCommand1.Connection = this.sqlConnection1;
			this.sqlInsertCommand1.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
																								  new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.NVarChar, 0, "Number")} );
			// 
			// sqlUpdateCommand1
			// 
			this.sqlUpdateCommand1.CommandText = "dbo.ixtenex_SetUserParallelCalls";
			this.sqlUpdateCommand1.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlUpdateCommand1.Connection = this.sqlConnection1;
			this.sqlUpdateCommand1.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
																								  new System.Data.SqlClient.SqlParameter("@Number", System.Data.SqlDbType.NVarChar, 0, "Number"),
																								  new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_Number", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "Number", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID")} );
			// 
			// sqlDeleteCommand1
			// 
			this.sqlDeleteCommand1.CommandText = "dbo.ixtenex_DeleteUserParallelCalls";
			this.sqlDeleteCommand1.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlDeleteCommand1.Connection = this.sqlConnection1;
			this.sqlDeleteCommand1.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_Number", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "Number", System.Data.DataRowVersion.Original, null)} );
			// 
			// sqlDataAdapterParallelCallsSP
			// 
			this.sqlDataAdapterParallelCallsSP.DeleteCommand = this.sqlDeleteCommand1;
			this.sqlDataAdapterParallelCallsSP.InsertCommand = this.sqlInsertCommand1;
			this.sqlDataAdapterParallelCallsSP.SelectCommand = this.sqlSelectCommand6;
			this.sqlDataAdapterParallelCallsSP.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																													 new System.Data.Common.DataTableMapping("Table", "ParallelCalls", new System.Data.Common.DataColumnMapping[] {
																																																					   new System.Data.Common.DataColumnMapping("EntryID", "EntryID"),
																																																					   new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																					   new System.Data.Common.DataColumnMapping("Number", "Number")})});
			this.sqlDataAdapterParallelCallsSP.UpdateCommand = this.sqlUpdateCommand1;
			// 
			// sqlDataAdapterGetPBXPhoneBookEx
			// 
			this.sqlDataAdapterGetPBXPhoneBookEx.SelectCommand = this.sqlCommand3;
			this.sqlDataAdapterGetPBXPhoneBookEx.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																													 new System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookEx", new System.Data.Common.DataColumnMapping[] {
																																																						  new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																						  new System.Data.Common.DataColumnMapping("Name", "Name"),
																																																						  new System.Data.Common.DataColumnMapping("Number", "Number"),
																																																						  new System.Data.Common.DataColumnMapping("Hide", "Hide"),
																																																						  new System.Data.Common.DataColumnMapping("Editable", "Editable"),
																																																						  new System.Data.Common.DataColumnMapping("Description", "Description"),
																																																						  new System.Data.Common.DataColumnMapping("EditableEntryID", "EditableEntryID")})});
			// 
			// sqlCommand3
			// 
			this.sqlCommand3.CommandText = "dbo.ixtenex_getPBXPhoneBookEx";
			this.sqlCommand3.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlCommand3.Connection = this.sqlConnection1;
			this.sqlCommand3.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																							new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																							new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4),
																							new System.Data.SqlClient.SqlParameter("@Pattern", System.Data.SqlDbType.NVarChar, 80),
																							new System.Data.SqlClient.SqlParameter("@SearchNames", System.Data.SqlDbType.Bit, 1),
																							new System.Data.SqlClient.SqlParameter("@SearchNumber", System.Data.SqlDbType.Bit, 1),
																							new System.Data.SqlClient.SqlParameter("@SearchSearchNumber", System.Data.SqlDbType.Bit, 1),
																							new System.Data.SqlClient.SqlParameter("@bShowHidden", System.Data.SqlDbType.Int, 4)} );
			// 
			// sqlDataAdapterGetPBXPhoneBookExLimited
			// 
			this.sqlDataAdapterGetPBXPhoneBookExLimited.SelectCommand = this.sqlCommand5;
			this.sqlDataAdapterGetPBXPhoneBookExLimited.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																															  new System.Data.Common.DataTableMapping("Table", "ixtenex_getPBXPhoneBookLimitedEx", new System.Data.Common.DataColumnMapping[] {
																																																											   new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																											   new System.Data.Common.DataColumnMapping("Name", "Name"),
																																																											   new System.Data.Common.DataColumnMapping("Number", "Number"),
																																																											   new System.Data.Common.DataColumnMapping("Hide", "Hide"),
																																																											   new System.Data.Common.DataColumnMapping("Editable", "Editable"),
																																																											   new System.Data.Common.DataColumnMapping("Description", "Description"),
																																																											   new System.Data.Common.DataColumnMapping("EditableEntryID", "EditableEntryID")})});
			// 
			// sqlCommand5
			// 
			this.sqlCommand5.CommandText = "dbo.ixtenex_getPBXPhoneBookLimitedEx";
			this.sqlCommand5.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlCommand5.Connection = this.sqlConnection1;
			this.sqlCommand5.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																							new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																							new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4),
																							new System.Data.SqlClient.SqlParameter("@Pattern", System.Data.SqlDbType.NVarChar, 80),
																							new System.Data.SqlClient.SqlParameter("@SearchNames", System.Data.SqlDbType.Bit, 1),
																							new System.Data.SqlClient.SqlParameter("@SearchNumber", System.Data.SqlDbType.Bit, 1),
																							new System.Data.SqlClient.SqlParameter("@SearchSearchNumber", System.Data.SqlDbType.Bit, 1),
																							new System.Data.SqlClient.SqlParameter("@bShowHidden", System.Data.SqlDbType.Int, 4)} );
			// 
			// sqlSelectCommand7
			// 
			this.sqlSelectCommand7.CommandText = "dbo.ixtenex_GetEnabledCRMRules";
			this.sqlSelectCommand7.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlSelectCommand7.Connection = this.sqlConnection1;
			this.sqlSelectCommand7.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")} );
			// 
			// sqlInsertCommand3
			// 
			this.sqlInsertCommand3.CommandText = "dbo.ixtenex_AddEnabledCRMRules";
			this.sqlInsertCommand3.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlInsertCommand3.Connection = this.sqlConnection1;
			this.sqlInsertCommand3.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
																								  new System.Data.SqlClient.SqlParameter("@RuleName", System.Data.SqlDbType.NVarChar, 0, "RuleName")} );
			// 
			// sqlUpdateCommand3
			// 
			this.sqlUpdateCommand3.CommandText = "dbo.ixtenex_SetEnabledCRMRules";
			this.sqlUpdateCommand3.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlUpdateCommand3.Connection = this.sqlConnection1;
			this.sqlUpdateCommand3.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
																								  new System.Data.SqlClient.SqlParameter("@RuleName", System.Data.SqlDbType.NVarChar, 0, "RuleName"),
																								  new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_RuleName", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RuleName", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID")} );
			// 
			// sqlDeleteCommand3
			// 
			this.sqlDeleteCommand3.CommandText = "dbo.ixtenex_DeleteEnabledCRMRules";
			this.sqlDeleteCommand3.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlDeleteCommand3.Connection = this.sqlConnection1;
			this.sqlDeleteCommand3.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_RuleName", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "RuleName", System.Data.DataRowVersion.Original, null)} );
			// 
			// sqlDataAdapterEnabledCRMRulesSP
			// 
			this.sqlDataAdapterEnabledCRMRulesSP.DeleteCommand = this.sqlDeleteCommand3;
			this.sqlDataAdapterEnabledCRMRulesSP.InsertCommand = this.sqlInsertCommand3;
			this.sqlDataAdapterEnabledCRMRulesSP.SelectCommand = this.sqlSelectCommand7;
			this.sqlDataAdapterEnabledCRMRulesSP.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																													 new System.Data.Common.DataTableMapping("Table", "EnabledCRMRules", new System.Data.Common.DataColumnMapping[] {
																																																						   new System.Data.Common.DataColumnMapping("EntryID", "EntryID"),
																																																						   new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																						   new System.Data.Common.DataColumnMapping("RuleName", "RuleName")})});
			this.sqlDataAdapterEnabledCRMRulesSP.UpdateCommand = this.sqlUpdateCommand3;
			// 
			// sqlSelectCommand8
			// 
			this.sqlSelectCommand8.CommandText = "dbo.ixtenex_GetMobileIdentificationNumbers";
			this.sqlSelectCommand8.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlSelectCommand8.Connection = this.sqlConnection1;
			this.sqlSelectCommand8.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")} );
			// 
			// sqlInsertCommand4
			// 
			this.sqlInsertCommand4.CommandText = "dbo.ixtenex_AddMobileIdentificationNumbers";
			this.sqlInsertCommand4.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlInsertCommand4.Connection = this.sqlConnection1;
			this.sqlInsertCommand4.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
																								  new System.Data.SqlClient.SqlParameter("@MIN", System.Data.SqlDbType.NVarChar, 0, "MIN")} );
			// 
			// sqlUpdateCommand4
			// 
			this.sqlUpdateCommand4.CommandText = "dbo.ixtenex_SetMobileIdentificationNumbers";
			this.sqlUpdateCommand4.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlUpdateCommand4.Connection = this.sqlConnection1;
			this.sqlUpdateCommand4.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
																								  new System.Data.SqlClient.SqlParameter("@MIN", System.Data.SqlDbType.NVarChar, 0, "MIN"),
																								  new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_MIN", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MIN", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@EntryID", System.Data.SqlDbType.Int, 4, "EntryID")} );
			// 
			// sqlDeleteCommand4
			// 
			this.sqlDeleteCommand4.CommandText = "dbo.ixtenex_DeleteMobileIdentificationNumbers";
			this.sqlDeleteCommand4.CommandType = System.Data.CommandType.StoredProcedure;
			this.sqlDeleteCommand4.Connection = this.sqlConnection1;
			this.sqlDeleteCommand4.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.Variant, 0, System.Data.ParameterDirection.ReturnValue, false, 0, 0, "", System.Data.DataRowVersion.Current, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_EntryID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "EntryID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_MIN", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "MIN", System.Data.DataRowVersion.Original, null)} );
			// 
			// sqlDataAdapterMINSP
			// 
			this.sqlDataAdapterMINSP.DeleteCommand = this.sqlDeleteCommand4;
			this.sqlDataAdapterMINSP.InsertCommand = this.sqlInsertCommand4;
			this.sqlDataAdapterMINSP.SelectCommand = this.sqlSelectCommand8;
			this.sqlDataAdapterMINSP.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																											new System.Data.Common.DataTableMapping("Table", "MobileIdentificationNumbers", new System.Data.Common.DataColumnMapping[] {
																																																							  new System.Data.Common.DataColumnMapping("EntryID", "EntryID"),
																																																							  new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																							  new System.Data.Common.DataColumnMapping("MIN", "MIN")})});
			this.sqlDataAdapterMINSP.UpdateCommand = this.sqlUpdateCommand4;
			// 
			// sqlSelectCommand9
			// 
			this.sqlSelectCommand9.CommandText = @"SELECT        UserID, ObleRoPin, AutoLoginPhone, AutoLogin
FROM            Users
WHERE        (ObleRoPin IS NOT NULL) OR
                         (AutoLoginPhone IS NOT NULL AND AutoLogin=1)";
			this.sqlSelectCommand9.Connection = this.sqlConnection1;
			// 
			// sqlUpdateCommand5
			// 
			this.sqlUpdateCommand5.CommandText = @"UPDATE [Users] SET [ObleRoPin] = @ObleRoPin, [AutoLoginPhone] = @AutoLoginPhone, [AutoLogin] = @AutoLogin WHERE (([UserID] = @Original_UserID) AND ((@IsNull_ObleRoPin = 1 AND [ObleRoPin] IS NULL) OR ([ObleRoPin] = @Original_ObleRoPin)) AND ((@IsNull_AutoLoginPhone = 1 AND [AutoLoginPhone] IS NULL) OR ([AutoLoginPhone] = @Original_AutoLoginPhone)) AND ([AutoLogin] = @Original_AutoLogin))";
			this.sqlUpdateCommand5.Connection = this.sqlConnection1;
			this.sqlUpdateCommand5.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@ObleRoPin", System.Data.SqlDbType.NVarChar, 0, "ObleRoPin"),
																								  new System.Data.SqlClient.SqlParameter("@AutoLoginPhone", System.Data.SqlDbType.VarChar, 0, "AutoLoginPhone"),
																								  new System.Data.SqlClient.SqlParameter("@AutoLogin", System.Data.SqlDbType.Bit, 0, "AutoLogin"),
																								  new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_ObleRoPin", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_ObleRoPin", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_AutoLoginPhone", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AutoLoginPhone", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_AutoLoginPhone", System.Data.SqlDbType.VarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AutoLoginPhone", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_AutoLogin", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AutoLogin", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")} );
			// 
			// sqlDeleteCommand5
			// 
			this.sqlDeleteCommand5.CommandText = @"DELETE FROM [Users] WHERE (([UserID] = @Original_UserID) AND ((@IsNull_ObleRoPin = 1 AND [ObleRoPin] IS NULL) OR ([ObleRoPin] = @Original_ObleRoPin)) AND ((@IsNull_AutoLoginPhone = 1 AND [AutoLoginPhone] IS NULL) OR ([AutoLoginPhone] = @Original_AutoLoginPhone)) AND ([AutoLogin] = @Original_AutoLogin))";
			this.sqlDeleteCommand5.Connection = this.sqlConnection1;
			this.sqlDeleteCommand5.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_ObleRoPin", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_ObleRoPin", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ObleRoPin", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_AutoLoginPhone", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AutoLoginPhone", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_AutoLoginPhone", System.Data.SqlDbType.VarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AutoLoginPhone", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_AutoLogin", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AutoLogin", System.Data.DataRowVersion.Original, null)} );
			// 
			// sqlDataAdapterUserObleRoPINMACList
			// 
			this.sqlDataAdapterUserObleRoPINMACList.DeleteCommand = this.sqlDeleteCommand5;
			this.sqlDataAdapterUserObleRoPINMACList.SelectCommand = this.sqlSelectCommand9;
			this.sqlDataAdapterUserObleRoPINMACList.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																														 new System.Data.Common.DataTableMapping("Table", "Users", new System.Data.Common.DataColumnMapping[] {
																																																					new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																					new System.Data.Common.DataColumnMapping("ObleRoPin", "ObleRoPin"),
																																																					new System.Data.Common.DataColumnMapping("AutoLoginPhone", "AutoLoginPhone"),
																																																					new System.Data.Common.DataColumnMapping("AutoLogin", "AutoLogin")})});
			this.sqlDataAdapterUserObleRoPINMACList.UpdateCommand = this.sqlUpdateCommand5;
			// 
			// sqlSelectCommand10
			// 
			this.sqlSelectCommand10.CommandText = @"SELECT        UserID, IsAway, AwayText, ExpirationDate, DoNotDisturb, AppointmentText, AppointmentExpirationDate, ShowMeAwayFromFederatedAppointments, ShowFederatedAppointmentAsAwayText
FROM            UserPresenceData
WHERE        (UserID = @UserID)";
			this.sqlSelectCommand10.Connection = this.sqlConnection1;
			this.sqlSelectCommand10.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								   new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, "UserID")} );
			// 
			// sqlInsertCommand5
			// 
			this.sqlInsertCommand5.CommandText = "INSERT INTO [UserPresenceData] ([UserID], [IsAway], [AwayText], [ExpirationDate], " +
				"[DoNotDisturb], [AppointmentText], [AppointmentExpirationDate], [ShowMeAwayFromF" +
				"ederatedAppointments], [ShowFederatedAppointmentAsAwayText]) VALUES (@UserID, @" +
				"IsAway, @AwayText, @ExpirationDate, @DoNotDisturb, @AppointmentText, @Appointmen" +
				"tExpirationDate, @ShowMeAwayFromFederatedAppointments, @ShowFederatedAppointment" +
				"AsAwayText)"; 
			this.sqlInsertCommand5.Connection = this.sqlConnection1;
			this.sqlInsertCommand5.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
																								  new System.Data.SqlClient.SqlParameter("@IsAway", System.Data.SqlDbType.Bit, 0, "IsAway"),
																								  new System.Data.SqlClient.SqlParameter("@AwayText", System.Data.SqlDbType.NVarChar, 0, "AwayText"),
																								  new System.Data.SqlClient.SqlParameter("@ExpirationDate", System.Data.SqlDbType.DateTime, 0, "ExpirationDate"),
																								  new System.Data.SqlClient.SqlParameter("@DoNotDisturb", System.Data.SqlDbType.Bit, 0, "DoNotDisturb"),
																								  new System.Data.SqlClient.SqlParameter("@AppointmentText", System.Data.SqlDbType.NVarChar, 0, "AppointmentText"),
																								  new System.Data.SqlClient.SqlParameter("@AppointmentExpirationDate", System.Data.SqlDbType.DateTime, 0, "AppointmentExpirationDate"),
																								  new System.Data.SqlClient.SqlParameter("@ShowMeAwayFromFederatedAppointments", System.Data.SqlDbType.Bit, 0, "ShowMeAwayFromFederatedAppointments"),
																								  new System.Data.SqlClient.SqlParameter("@ShowFederatedAppointmentAsAwayText", System.Data.SqlDbType.Bit, 0, "ShowFederatedAppointmentAsAwayText")} );
			// 
			// sqlUpdateCommand6
			// 
			this.sqlUpdateCommand6.CommandText = "UPDATE [UserPresenceData] SET [UserID] = @UserID, [IsAway] = @IsAway, [AwayText] " +
				"= @AwayText, [ExpirationDate] = @ExpirationDate, [DoNotDisturb] = @DoNotDisturb," +
				" [AppointmentText] = @AppointmentText, [AppointmentExpirationDate] = @Appointmen" +
				"tExpirationDate, [ShowMeAwayFromFederatedAppointments] = @ShowMeAwayFromFederate" +
				"dAppointments, [ShowFederatedAppointmentAsAwayText] = @ShowFederatedAppointmentA" +
				"sAwayText WHERE (([UserID] = @Original_UserID) AND ([IsAway] = @Original_IsAway)" +
				" AND ((@IsNull_AwayText = 1 AND [AwayText] IS NULL) OR ([AwayText] = @Original_AwayText)) AND " +
				"((@IsNull_ExpirationDate = 1 AND [ExpirationDate] IS NULL) OR ([ExpirationDate] =" +
				" @Original_ExpirationDate)) AND ([DoNotDisturb] = @Original_DoNotDisturb) AND ((" +
				"@IsNull_AppointmentText = 1 AND [AppointmentText] IS NULL) OR ([AppointmentText]" +
				" = @Original_AppointmentText)) AND ((@IsNull_AppointmentExpirationDate = 1 AND [" +
				"AppointmentExpirationDate] IS NULL) OR ([AppointmentExpirationDate] = @Original_" +
				"AppointmentExpirationDate)) AND ([ShowMeAwayFromFederatedAppointments] = @Origin" +
				"al_ShowMeAwayFromFederatedAppointments) AND ([ShowFederatedAppointmentAsAwayText" +
				"] = @Original_ShowFederatedAppointmentAsAwayText))"; 
			this.sqlUpdateCommand6.Connection = this.sqlConnection1;
			this.sqlUpdateCommand6.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 0, "UserID"),
																								  new System.Data.SqlClient.SqlParameter("@IsAway", System.Data.SqlDbType.Bit, 0, "IsAway"),
																								  new System.Data.SqlClient.SqlParameter("@AwayText", System.Data.SqlDbType.NVarChar, 0, "AwayText"),
																								  new System.Data.SqlClient.SqlParameter("@ExpirationDate", System.Data.SqlDbType.DateTime, 0, "ExpirationDate"),
																								  new System.Data.SqlClient.SqlParameter("@DoNotDisturb", System.Data.SqlDbType.Bit, 0, "DoNotDisturb"),
																								  new System.Data.SqlClient.SqlParameter("@AppointmentText", System.Data.SqlDbType.NVarChar, 0, "AppointmentText"),
																								  new System.Data.SqlClient.SqlParameter("@AppointmentExpirationDate", System.Data.SqlDbType.DateTime, 0, "AppointmentExpirationDate"),
																								  new System.Data.SqlClient.SqlParameter("@ShowMeAwayFromFederatedAppointments", System.Data.SqlDbType.Bit, 0, "ShowMeAwayFromFederatedAppointments"),
																								  new System.Data.SqlClient.SqlParameter("@ShowFederatedAppointmentAsAwayText", System.Data.SqlDbType.Bit, 0, "ShowFederatedAppointmentAsAwayText"),
																								  new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_IsAway", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsAway", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_AwayText", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AwayText", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_AwayText", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AwayText", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_ExpirationDate", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ExpirationDate", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_ExpirationDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ExpirationDate", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_DoNotDisturb", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "DoNotDisturb", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_AppointmentText", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AppointmentText", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_AppointmentText", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AppointmentText", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_AppointmentExpirationDate", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AppointmentExpirationDate", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_AppointmentExpirationDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AppointmentExpirationDate", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_ShowMeAwayFromFederatedAppointments", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ShowMeAwayFromFederatedAppointments", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_ShowFederatedAppointmentAsAwayText", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ShowFederatedAppointmentAsAwayText", System.Data.DataRowVersion.Original, null)} );
			// 
			// sqlDeleteCommand6
			// 
			this.sqlDeleteCommand6.CommandText = "DELETE FROM [UserPresenceData] WHERE (([UserID] = @Original_UserID) AND ([IsAway] " +
				"= @Original_IsAway) AND ((@IsNull_AwayText = 1 AND [AwayText] IS NULL) OR ([Away" +
				"Text] = @Original_AwayText)) AND ((@IsNull_ExpirationDate = 1 AND [ExpirationDat" +
				"e] IS NULL) OR ([ExpirationDate] = @Original_ExpirationDate)) AND ([DoNotDisturb" +
				"] = @Original_DoNotDisturb) AND ((@IsNull_AppointmentText = 1 AND [AppointmentTex" +
				"t] IS NULL) OR ([AppointmentText] = @Original_AppointmentText)) AND ((@IsNull_Ap" +
				"pointmentExpirationDate = 1 AND [AppointmentExpirationDate] IS NULL) OR ([Appoint" +
				"mentExpirationDate] = @Original_AppointmentExpirationDate)) AND ([ShowMeAwayFrom" +
				"FederatedAppointments] = @Original_ShowMeAwayFromFederatedAppointments) AND ([Sh" +
				"owFederatedAppointmentAsAwayText] = @Original_ShowFederatedAppointmentAsAwayText" +
				"))"; 
			this.sqlDeleteCommand6.Connection = this.sqlConnection1;
			this.sqlDeleteCommand6.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																								  new System.Data.SqlClient.SqlParameter("@Original_UserID", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_IsAway", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "IsAway", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_AwayText", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AwayText", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_AwayText", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AwayText", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_ExpirationDate", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "ExpirationDate", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_ExpirationDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ExpirationDate", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_DoNotDisturb", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "DoNotDisturb", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_AppointmentText", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AppointmentText", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_AppointmentText", System.Data.SqlDbType.NVarChar, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AppointmentText", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@IsNull_AppointmentExpirationDate", System.Data.SqlDbType.Int, 0, System.Data.ParameterDirection.Input, 0, 0, "AppointmentExpirationDate", System.Data.DataRowVersion.Original, true, null, "", "", ""),
																								  new System.Data.SqlClient.SqlParameter("@Original_AppointmentExpirationDate", System.Data.SqlDbType.DateTime, 0, System.Data.ParameterDirection.Input, false, 0, 0, "AppointmentExpirationDate", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_ShowMeAwayFromFederatedAppointments", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ShowMeAwayFromFederatedAppointments", System.Data.DataRowVersion.Original, null),
																								  new System.Data.SqlClient.SqlParameter("@Original_ShowFederatedAppointmentAsAwayText", System.Data.SqlDbType.Bit, 0, System.Data.ParameterDirection.Input, false, 0, 0, "ShowFederatedAppointmentAsAwayText", System.Data.DataRowVersion.Original, null)} );
			// 
			// sqlDataAdapterUserPresenceData
			// 
			this.sqlDataAdapterUserPresenceData.DeleteCommand = this.sqlDeleteCommand6;
			this.sqlDataAdapterUserPresenceData.InsertCommand = this.sqlInsertCommand5;
			this.sqlDataAdapterUserPresenceData.SelectCommand = this.sqlSelectCommand10;
			this.sqlDataAdapterUserPresenceData.TableMappings.AddRange( new System.Data.Common.DataTableMapping[] {
																													new System.Data.Common.DataTableMapping("Table", "UserPresenceData", new System.Data.Common.DataColumnMapping[] {
																																																						 new System.Data.Common.DataColumnMapping("UserID", "UserID"),
																																																						 new System.Data.Common.DataColumnMapping("IsAway", "IsAway"),
																																																						 new System.Data.Common.DataColumnMapping("AwayText", "AwayText"),
																																																						 new System.Data.Common.DataColumnMapping("ExpirationDate", "ExpirationDate"),
																																																						 new System.Data.Common.DataColumnMapping("DoNotDisturb", "DoNotDisturb"),
																																																						 new System.Data.Common.DataColumnMapping("AppointmentText", "AppointmentText"),
																																																						 new System.Data.Common.DataColumnMapping("AppointmentExpirationDate", "AppointmentExpirationDate"),
																																																						 new System.Data.Common.DataColumnMapping("ShowMeAwayFromFederatedAppointments", "ShowMeAwayFromFederatedAppointments"),
																																																						 new System.Data.Common.DataColumnMapping("ShowFederatedAppointmentAsAwayText", "ShowFederatedAppointmentAsAwayText")})});
			this.sqlDataAdapterUserPresenceData.UpdateCommand = this.sqlUpdateCommand6;
			// 
			// sqlCommandGetUserIDByShortName
			// 
			this.sqlCommandGetUserIDByShortName.CommandText = "SELECT        UserID\r\nFROM            Users\r\nWHERE        (ShortName = @shortname" +
				")";
			this.sqlCommandGetUserIDByShortName.Connection = this.sqlConnection1;
			this.sqlCommandGetUserIDByShortName.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																												   new System.Data.SqlClient.SqlParameter("@shortname", System.Data.SqlDbType.NVarChar, 8, "ShortName")} );
			// 
			// sqlCommandGetLocationIDByUserID
			// 
			this.sqlCommandGetLocationIDByUserID.CommandText = "SELECT        LocationID\r\nFROM            Users\r\nWHERE        (UserID = @UserID)" +
				"";
			this.sqlCommandGetLocationIDByUserID.Connection = this.sqlConnection1;
			this.sqlCommandGetLocationIDByUserID.Parameters.AddRange( new System.Data.SqlClient.SqlParameter[] {
																													new System.Data.SqlClient.SqlParameter("@UserID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "UserID", System.Data.DataRowVersion.Current, "100")} );

		}
		#endregion
	}
}
