/*
 * Loads user rows and their child tables from the database into a typed DataSetUser, and writes
 * changes back. Both public fillDataSet overloads build a search adapter through UserSQLFactory
 * and pass it to a private overload. That overload fills Users first, then fills each child table
 * selected by a bit in SubtableNames, using an adapter derived from the search adapter.
 * fillDataSetWithChildData refreshes the child rows of one user that is already in the dataset.
 * The updateDataSet overloads write deletions and changes in one transaction, then commit or roll
 * back. Each database method opens connectionManager first and closes it in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Security.Principal;

using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib;

namespace LanvaNex.Datamanager
{
	/// <summary>
	/// Datamanager For User object specific access to the BrilaRix database.
	/// </summary>
	public partial class DMUser : System.ComponentModel.Component
	{
        /// <summary>
        /// Reports whether ds.Users holds a row with the given UserID, using a DataTable.Select
        /// filter such as "UserID=7" built from the integer.
        /// </summary>
        private bool containsUser( DataSetUser ds, int UserID )
        {
            // An empty Users table returns false at once, without building or evaluating the
            // filter expression.
            if( ds.Users.Rows.Count == 0 ) 
                return false;
            else
                return ds.Users.Select("UserID=" + UserID.ToString()).Length > 0;
        }
        /// <summary>
        /// filling the DataSet using the given parameters
        /// the method fills the DataSet with SELECT statements
        /// </summary>
        /// <param name="ds">the dataset to fill</param>
        /// <param name="orderByList">the order-by-clauses for the SQL</param>
        /// <param name="clear">clear the dataset before filling?</param>
        /// <param name="sub">specify, which tables to use</param>
        /// <param name="orJoined">shall the AND conditions be replaced by OR. Not all conditions will be set as OR, only the specified '*Search' ones.</param>
        /// <param name="UserID">search value</param>
        /// <param name="Name">search value</param>
        /// <param name="ShortName">search value</param>
        /// <param name="H323Alias">search value</param>
        /// <param name="H323LoginAllowed">search value</param>
        /// <param name="ObleRoPin">search value</param>
        /// <param name="AutoLoginPhone">search value</param>
        /// <remarks>All subtables not specified in sub will NOT be filled, record might be deleted</remarks>
        public void fillDataSet( ref DataSetUser ds, OrderBy[] orderByList, bool clear,
                bool orJoined, SubtableNames sub, 
				int UserID, string Name, string ShortName, string H323Alias, SBoolean H323LoginAllowed, SBoolean SipLoginAllowed, string ObleRoPin, string AutoLoginPhone )
        {
			// Passes 0 for both LocationID and ProfileID; how a 0 affects the search is decided
			// inside UserSQLFactory.
			fillDataSet(ref ds, orderByList, clear, orJoined, sub, UserID, Name, ShortName, H323Alias, H323LoginAllowed, SipLoginAllowed, ObleRoPin, AutoLoginPhone, 0, 0);
        }

		/// <summary>
		/// filling the DataSet using the given parameters
		/// the method fills the DataSet with SELECT statements
		/// </summary>
		/// <param name="ds">the dataset to fill</param>
		/// <param name="orderByList">the order-by-clauses for the SQL</param>
		/// <param name="clear">clear the dataset before filling?</param>
		/// <param name="sub">specify, which tables to use</param>
		/// <param name="orJoined">shall the AND conditions be replaced by OR. Not all conditions will be set as OR, only the specified '*Search' ones.</param>
		/// <param name="UserID">search value</param>
		/// <param name="Name">search value</param>
		/// <param name="ShortName">search value</param>
		/// <param name="H323Alias">search value</param>
		/// <param name="H323LoginAllowed">search value</param>
		/// <param name="ObleRoPin">search value</param>
		/// <param name="AutoLoginPhone">search value</param>
		/// <param name="LocationID">search value</param>
		/// <param name="ProfileID">search value</param>
		/// <remarks>All subtables not specified in sub will NOT be filled, record might be deleted</remarks>
		public void fillDataSet( ref DataSetUser ds, OrderBy[] orderByList, bool clear,
			bool orJoined, SubtableNames sub, 
			int UserID, string Name, string ShortName, string H323Alias, SBoolean H323LoginAllowed, SBoolean SipLoginAllowed, string ObleRoPin, string AutoLoginPhone, int LocationID, int ProfileID )
		{
			// Only SqlException is translated here. Any other exception from the factory or the
			// fill passes to the caller unchanged.
			try
			{
				// The factory gets the shared connection and the sqlDataAdapterUser field along
				// with every search value; the final false is passed as it stands.
				SqlDataAdapter da = UserSQLFactory.getDataAdapterUserSearch( connectionManager.Connection,
					sqlDataAdapterUser, orJoined, orderByList, UserID, Name, ShortName, H323Alias, H323LoginAllowed, SipLoginAllowed, ObleRoPin, AutoLoginPhone, LocationID, ProfileID , false);

				// the users table is mandatory
				fillDataSet( ref ds, da, clear, sub );

			} 
			catch ( SqlException ex )
			{
				// Only the SqlException message is kept, with the ReadingFromDatabase code; the
				// original exception object is not attached.
				throw new UserDbException( UserDbException.Err.ReadingFromDatabase, ex.Message );
			} 
		}

        /// <summary>
        /// Core fill shared by the public overloads: optional clear, fill Users from da, then one
        /// foreign select per requested subtable. It has no catch of its own, so a SqlException
        /// reaches the public overload, which wraps it.
        /// </summary>
        private void fillDataSet( ref DataSetUser ds, SqlDataAdapter da, bool clear, SubtableNames sub )
        { 
			// One variable is reused by every branch below; each branch overwrites it with a fresh
			// adapter for its own child table.
			SqlDataAdapter sdaf;
			try
			{
				// With clear false, the rows read are added to whatever ds already holds. Whether
				// matching rows are merged or duplicated depends on the primary keys the typed
				// tables define.
				if (clear) ds.Clear();
				// The connection stays open across all the fills below and is closed in the
				// finally block, even when a fill fails part way.
				connectionManager.open();

				// the users table is mandatory
				da.Fill( ds.Users );
            
				// the rest is optional and depends on the 'sub' parameter
				if ( (sub & SubtableNames.PhoneBook) != 0 )
				{
					// Each child adapter comes from SQLFactory.createDA4ForeignSelect, given a
					// per-table template adapter, the search adapter da and the UserID column
					// named on both sides. The Situations bit has no branch in this method, so it
					// is ignored here; fillDataSetWithChildData handles it.
					sdaf = SQLFactory.createDA4ForeignSelect(sqlDataAdapterPhoneBookForForreign,"UserID",da,"UserID");
					sdaf.Fill( ds.PhoneBook );
				}
				if ( (sub & SubtableNames.FileNameList) != 0 )
				{
					// Fills UserFileNames through the same foreign-select pattern, from
					// sqlDataAdapterUserFileNamesForeign.
					sdaf = SQLFactory.createDA4ForeignSelect(sqlDataAdapterUserFileNamesForeign,"UserID",da,"UserID");
					sdaf.Fill( ds.UserFileNames );
				}
				if ( (sub & SubtableNames.NTAccounts) != 0 )
				{
					// Fills the UserNTAccounts table through the foreign-select pattern.
					sdaf = SQLFactory.createDA4ForeignSelect(sqlDataAdapterUserNTAccountForForeign,"UserID",da,"UserID");
					sdaf.Fill( ds.UserNTAccounts );
				}
				if ( (sub & SubtableNames.SignalRelations) != 0 )
				{
					// Fills SignalRelations through the foreign-select pattern.
					sdaf = SQLFactory.createDA4ForeignSelect(sqlDataAdapterSignalRelationsForForeign,"UserID",da,"UserID");
					sdaf.Fill( ds.SignalRelations );
				}
				if ( (sub & SubtableNames.InternalNumbers) != 0 )
				{
					// Fills InternalNumbers through the foreign-select pattern.
					sdaf = SQLFactory.createDA4ForeignSelect(sqlDataAdapterInternalNumbersForForeign,"UserID",da,"UserID");
					sdaf.Fill( ds.InternalNumbers );
				}
				if ( (sub & SubtableNames.GroupMembership) != 0 )
				{
					// For the GroupMembership bit, the rows go into the table named Membership.
					sdaf = SQLFactory.createDA4ForeignSelect(sqlDataAdapterGroupMembershipForForeign,"UserID",da,"UserID");
					sdaf.Fill( ds.Membership );
				}
				if ( (sub & SubtableNames.CurrentUserDevices) != 0 )
				{
					sdaf = SQLFactory.createDA4ForeignSelect(sqlDataAdapterCurrentUserDevicesForForeign,"UserID",da,"UserID");
					// This select has an extra @Server parameter, set to this process's machine
					// name. The rows returned can therefore differ depending on which host runs
					// the code.
					sdaf.SelectCommand.Parameters["@Server"].Value = System.Environment.MachineName;
					sdaf.Fill( ds.CurrentUserDevices );
				}
				if ( (sub & SubtableNames.ParallelCalls) != 0 )
				{
					// Fills ParallelCalls through the foreign-select pattern.
					sdaf = SQLFactory.createDA4ForeignSelect(sqlDataAdapterParallelCallsForForeign,"UserID",da,"UserID");
					sdaf.Fill( ds.ParallelCalls );
				}
				if ( (sub & SubtableNames.IntrusionNumbers) != 0 )
				{
					// For the IntrusionNumbers bit, the rows go into UserIntrusionNumbers.
					sdaf = SQLFactory.createDA4ForeignSelect(sqlDataAdapterUserIntrusionNumbersForForeign,"UserID",da,"UserID");
					sdaf.Fill( ds.UserIntrusionNumbers );
				}
				if ( (sub & SubtableNames.SubstitutedNumbers) != 0 )
				{
					// Fills SubstitutedNumbers through the foreign-select pattern.
					sdaf = SQLFactory.createDA4ForeignSelect(sqlDataAdapterSubstitutedNumbersForForeign,"UserID",da,"UserID");
					sdaf.Fill( ds.SubstitutedNumbers );
				}
				if ( (sub & SubtableNames.FaxForwarding) != 0 )
				{
					// Fills FaxForwarding through the foreign-select pattern.
					sdaf = SQLFactory.createDA4ForeignSelect(sqlDataAdapterFaxForwardingForForeign,"UserID",da,"UserID");
					sdaf.Fill( ds.FaxForwarding );
				}
                if ((sub & SubtableNames.UserEmailAddresses) != 0)
                {
                    // Fills UserEmailAddresses through the foreign-select pattern; this is the
                    // last optional subtable.
                    sdaf = SQLFactory.createDA4ForeignSelect(sqlDataAdapterUserEmailAddressesForForeign, "UserID", da, "UserID");
                    sdaf.Fill(ds.UserEmailAddresses);
                }
			}
			finally
			{
				// The connection is closed whether the fills succeed or throw.
				connectionManager.close();
			}
        }


        /// <summary>
        /// Detaches a user's child rows from ds with DataRowCollection.Remove, so they leave the
        /// dataset entirely instead of being marked Deleted. A later updateDataSet therefore issues
        /// no database deletes for them. This method has no step for CurrentUserDevices or
        /// UserEmailAddresses, so rows in those tables stay.
        /// </summary>
        public  void removeChildRowsFromDataSet( ref DataSetUser ds, DataSetUser.UsersRow userRow )
        {
            // Each Get...Rows accessor returns an array, so removing rows from the table while the
            // loop runs does not disturb the iteration.
            foreach (DataRow row in userRow.GetUserSituationsRows()) ds.UserSituations.Rows.Remove(row);
            foreach (DataRow row in userRow.GetPhoneBookRows()) ds.PhoneBook.Rows.Remove(row);
            foreach( DataRow row in userRow.GetUserNTAccountsRows() ) ds.UserNTAccounts.Rows.Remove( row );
            foreach( DataRow row in userRow.GetUserFileNamesRows() ) ds.UserFileNames.Rows.Remove( row );
            // SignalRelations is matched with a UserID filter expression instead of a relation
            // accessor. For UserID 12 the filter is "UserID=12".
            foreach( DataRow row in ds.SignalRelations.Select( "UserID=" + userRow.UserID.ToString() ) ) ds.SignalRelations.Rows.Remove( row );
            foreach( DataRow row in userRow.GetInternalNumbersRows() ) ds.InternalNumbers.Rows.Remove( row );
            foreach( DataRow row in userRow.GetMembershipRows() ) ds.Membership.Rows.Remove( row );
            foreach( DataRow row in userRow.GetParallelCallsRows() ) ds.ParallelCalls.Rows.Remove( row );
            foreach( DataRow row in userRow.GetUserIntrusionNumbersRows() ) ds.UserIntrusionNumbers.Rows.Remove( row );
            foreach( DataRow row in userRow.GetSubstitutedNumbersRows() ) ds.SubstitutedNumbers.Rows.Remove( row );
            foreach( DataRow row in userRow.GetFaxForwardingRows() ) ds.FaxForwarding.Rows.Remove( row );
        }
		
		public void fillDataSetWithChildData( ref DataSetUser ds, DataSetUser.UsersRow userRow, SubtableNames sub )
        {
            // A reference comparison: the row must belong to this very dataset object. This check
            // runs before the try block, so the SBaseException is neither rewrapped nor preceded
            // by opening the connection.
            if( ds != userRow.Table.DataSet )
                throw new SBaseException( "fillDataSetWithChildData invoked with disjointed DataSet and DataRow parameter." );
            try
			{
                // Opened once for every refill below and closed in the finally block.
                connectionManager.open();

                #region Situations
				if ((sub & SubtableNames.Situations) != 0)
				{
					// The removal must come before the fill; otherwise the fill would add to the
					// old rows rather than replace them.
					foreach (DataRow row in userRow.GetUserSituationsRows()) ds.UserSituations.Rows.Remove(row);
					// The parameter is set on the shared adapter field, so it keeps this UserID
					// after the call returns.
					sqlDataAdapterUserSituations.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterUserSituations.Fill(ds.UserSituations);
				}
                #endregion
				#region PhoneBook
				if ( (sub & SubtableNames.PhoneBook) != 0 )
				{
					foreach( DataRow row in userRow.GetPhoneBookRows() ) ds.PhoneBook.Rows.Remove( row );
					// Phone book rows are refilled through the stored-procedure adapter, with
					// @UserID set just before the fill.
					sqlDataAdapterPhoneBookSP.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterPhoneBookSP.Fill( ds.PhoneBook );
				}
				#endregion
				#region NTAccounts
				if ( (sub & SubtableNames.NTAccounts) != 0 )
				{
					// Refreshes the user's UserNTAccounts rows: removes them, then refills with
					// @UserID.
					foreach( DataRow row in userRow.GetUserNTAccountsRows() ) ds.UserNTAccounts.Rows.Remove( row );
					sqlDataAdapterUserNTAccount.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterUserNTAccount.Fill( ds.UserNTAccounts );
				}
				
                #endregion
				#region FileNameList
				if ( (sub & SubtableNames.FileNameList) != 0 )
				{
					// Unlike the other regions, this fill passes the whole dataset instead of a
					// single table. The table that receives the rows is chosen by the adapter's
					// table mappings.
					foreach( DataRow row in userRow.GetUserFileNamesRows() ) ds.UserFileNames.Rows.Remove( row );
					sqlDataAdapterUserFileNames.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterUserFileNames.Fill(ds);
				}
                #endregion
				#region SignalRelations
				if ( (sub & SubtableNames.SignalRelations) != 0 )
				{
					// As in removeChildRowsFromDataSet, old SignalRelations rows are found by a
					// UserID filter instead of a relation accessor.
					foreach( DataRow row in ds.SignalRelations.Select( "UserID=" + userRow.UserID.ToString() ) ) ds.SignalRelations.Rows.Remove( row );
					sqlDataAdapterSignalRelations.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterSignalRelations.Fill( ds.SignalRelations );
				}
                #endregion
				#region InternalNumbers
				if ( (sub & SubtableNames.InternalNumbers) != 0 )
				{
					// Refreshes InternalNumbers: removes the user's rows, then refills with
					// @UserID.
					foreach( DataRow row in userRow.GetInternalNumbersRows() ) ds.InternalNumbers.Rows.Remove( row );
					sqlDataAdapterInternalNumbers.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterInternalNumbers.Fill( ds.InternalNumbers );
				}
				#endregion
				#region GroupMembership
				if ( (sub & SubtableNames.GroupMembership) != 0 )
				{
					// Refreshes Membership rows for the GroupMembership bit.
					foreach( DataRow row in userRow.GetMembershipRows() ) ds.Membership.Rows.Remove( row );
					sqlDataAdapterGroupMembership.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterGroupMembership.Fill( ds.Membership );
				}
				#endregion
				#region CurrentUserDevices
				if ((sub & SubtableNames.CurrentUserDevices) != 0)
				{
					// This is the only refill that also sets @Server, to the local machine name,
					// matching the same parameter in the private fillDataSet.
					foreach(DataRow row in userRow.GetCurrentUserDevicesRows()) ds.CurrentUserDevices.Rows.Remove(row);
					sqlDataAdapterCurrentUserDevices.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterCurrentUserDevices.SelectCommand.Parameters["@Server"].Value = System.Environment.MachineName;
					sqlDataAdapterCurrentUserDevices.Fill(ds.CurrentUserDevices);
				}
				#endregion
				#region ParallelCalls
				if ( (sub & SubtableNames.ParallelCalls) != 0 )
				{
					// Refreshes ParallelCalls: removes the user's rows, then refills with @UserID.
					foreach( DataRow row in userRow.GetParallelCallsRows() ) ds.ParallelCalls.Rows.Remove( row );
					sqlDataAdapterParallelCalls.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterParallelCalls.Fill( ds.ParallelCalls );
				}
				#endregion
				#region IntrusionNumbers
				if ( (sub & SubtableNames.IntrusionNumbers) != 0 )
				{
					// Refreshes UserIntrusionNumbers: removes the user's rows, then refills with
					// @UserID.
					foreach( DataRow row in userRow.GetUserIntrusionNumbersRows() ) ds.UserIntrusionNumbers.Rows.Remove( row );
					sqlDataAdapterUserIntrusionNumbers.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterUserIntrusionNumbers.Fill( ds.UserIntrusionNumbers );
				}
				#endregion
				#region SubstitutedNumbers
				if ((sub & SubtableNames.SubstitutedNumbers) != 0)
				{
					// Refreshes SubstitutedNumbers: removes the user's rows, then refills with
					// @UserID.
					foreach( DataRow row in userRow.GetSubstitutedNumbersRows() ) ds.SubstitutedNumbers.Rows.Remove( row );
					sqlDataAdapterSubstitutedNumbers.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterSubstitutedNumbers.Fill( ds.SubstitutedNumbers );
				}
				#endregion

				#region FaxForwarding
				if ( (sub & SubtableNames.FaxForwarding) != 0 )
				{
					// Refreshes FaxForwarding: removes the user's rows, then refills with @UserID.
					foreach( DataRow row in userRow.GetFaxForwardingRows() ) ds.FaxForwarding.Rows.Remove( row );
					sqlDataAdapterFaxForwarding.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterFaxForwarding.Fill( ds.FaxForwarding );
				}
				#endregion
				#region UserEmailAddresses
				if ((sub & SubtableNames.UserEmailAddresses) != 0)
				{
					// Refreshes UserEmailAddresses: removes the user's rows, then refills with
					// @UserID.
					foreach (DataRow row in userRow.GetUserEmailAddressesRows()) ds.UserEmailAddresses.Rows.Remove(row);
					sqlDataAdapterUserEmailAddresses.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
					sqlDataAdapterUserEmailAddresses.Fill(ds.UserEmailAddresses);
				}
				#endregion
			} catch( System.InvalidOperationException ex )
			{
				// InvalidOperationException and SqlException both become a UserDbException with
				// the SQL code, keeping only the message text.
				throw new UserDbException( UserDbException.Err.SQL,ex.Message );
			} catch( SqlException ex )
			{
				throw new UserDbException( UserDbException.Err.SQL,ex.Message );
			} catch( Exception ex )
			{
				// Any other failure is wrapped in SSystemException, with the original kept as the
				// inner exception.
				throw new SSystemException(ex.Message, ex );
			} finally
			{
				connectionManager.close();
			}
		}


        ///<summary>
        ///Update all tables of DataSetUser (respecting subtable relations)
        /// using managed SQL update commands
        ///</summary>
        /// <param name="ds">the dataset to update</param>
        /// <param name="forceUserFolderCheck">defines whether the dataset shall be through a check for modified user parameters</param>
		public int updateDataSet( DataSetUser ds, bool forceUserFolderCheck )
        {
			// Writes the whole dataset in two phases inside one transaction: deletions first,
			// working from a copy, then inserts and updates on ds itself. The return value sums
			// only some Update results. For example, deleting one user with two membership rows
			// adds 2 from GroupMembership and 1 from sqlDataAdapterUserSP, giving 3. An updated
			// phone book row adds nothing to the count.
			try
			{
				int i = 0;

				connectionManager.open();
				connectionManager.beginTransaction();
				// Every adapter that runs Update below is registered with the connection manager
				// after beginTransaction, so their commands are tied to the open transaction.
				connectionManager.registerTransactionConnection(sqlDataAdapterUserSP);
				connectionManager.registerTransactionConnection(sqlDataAdapterUser);
				connectionManager.registerTransactionConnection(sqlDataAdapterUserSituationsSP);
				connectionManager.registerTransactionConnection(sqlDataAdapterPhoneBookSP);
				connectionManager.registerTransactionConnection(sqlDataAdapterUserNTAccount);
				connectionManager.registerTransactionConnection(sqlDataAdapterInternalNumbersSP);
				connectionManager.registerTransactionConnection(sqlDataAdapterGroupMembership);
				connectionManager.registerTransactionConnection(sqlDataAdapterUserData);
				connectionManager.registerTransactionConnection(sqlDataAdapterSignalRelations);

				connectionManager.registerTransactionConnection(sqlDataAdapterParallelCalls);
				connectionManager.registerTransactionConnection(sqlDataAdapterUserIntrusionNumbers);
				connectionManager.registerTransactionConnection(sqlDataAdapterSubstitutedNumbers);
				connectionManager.registerTransactionConnection(sqlDataAdapterFaxForwarding);
                connectionManager.registerTransactionConnection(sqlDataAdapterUserEmailAddresses);

				// The same value of 150 is applied through setCommandTimeout to each registered
				// adapter.
				int timeOut = 150;
				connectionManager.setCommandTimeout(sqlDataAdapterUserSP, timeOut);
				connectionManager.setCommandTimeout(sqlDataAdapterUser, timeOut);
				connectionManager.setCommandTimeout(sqlDataAdapterUserSituationsSP, timeOut);
				connectionManager.setCommandTimeout(sqlDataAdapterPhoneBookSP, timeOut);
				connectionManager.setCommandTimeout(sqlDataAdapterUserNTAccount, timeOut);
				connectionManager.setCommandTimeout(sqlDataAdapterInternalNumbersSP, timeOut);
				connectionManager.setCommandTimeout(sqlDataAdapterGroupMembership, timeOut);
				connectionManager.setCommandTimeout(sqlDataAdapterUserData, timeOut);
				connectionManager.setCommandTimeout(sqlDataAdapterSignalRelations, timeOut);
				
				connectionManager.setCommandTimeout(sqlDataAdapterParallelCalls, timeOut);
				connectionManager.setCommandTimeout(sqlDataAdapterUserIntrusionNumbers, timeOut);
				connectionManager.setCommandTimeout(sqlDataAdapterSubstitutedNumbers, timeOut);
				connectionManager.setCommandTimeout(sqlDataAdapterFaxForwarding, timeOut);
                connectionManager.setCommandTimeout(sqlDataAdapterUserEmailAddresses, timeOut);

				IDictionary shareChanges;
				// The share change set must be built before any Update call. Update accepts
				// changes on the rows it writes, so the original row states would be gone
				// afterwards.
				if( forceUserFolderCheck )
				{
					shareChanges = CreateAllUserShareChangeSet( ref ds );
				}
				else
				{
					shareChanges = CreateUserShareChangeSet( ref ds );
				}

					// workaround for Dataset Deletion problem ...
					DataSet deletedDataSet = ds.GetChanges( DataRowState.Deleted );
				// GetChanges returns null when nothing is deleted, which skips this phase. Child
				// tables are deleted before Users, which goes last through sqlDataAdapterUserSP.
				// Adapters given the whole copy write the tables their mappings select.
				if( deletedDataSet != null )
				{
					sqlDataAdapterUserSituationsSP.Update( deletedDataSet.Tables[ds.UserSituations.TableName] );
					sqlDataAdapterPhoneBookSP.Update( deletedDataSet );
					sqlDataAdapterUserNTAccount.Update( deletedDataSet );
					i += sqlDataAdapterSignalRelations.Update( deletedDataSet );
					sqlDataAdapterSubstitutedNumbers.Update(deletedDataSet);
					sqlDataAdapterFaxForwarding.Update(deletedDataSet);
					i += sqlDataAdapterInternalNumbersSP.Update( deletedDataSet.Tables[ds.InternalNumbers.TableName] );
					i += sqlDataAdapterGroupMembership.Update( deletedDataSet );
					sqlDataAdapterUserIntrusionNumbers.Update( deletedDataSet );
					sqlDataAdapterParallelCalls.Update( deletedDataSet );
                    i += sqlDataAdapterUserEmailAddresses.Update(deletedDataSet.Tables[ds.UserEmailAddresses.TableName]);
					i += sqlDataAdapterUserSP.Update( deletedDataSet.Tables[ds.Users.TableName] );
					// Writing the copy accepts changes only on the copy, so the rows are still
					// marked Deleted in ds. RemoveDeletedRows runs on ds before the second phase
					// updates ds directly.
					connectionManager.RemoveDeletedRows( ds );
				}
				
				// Users is written first in this phase, by a different adapter than the one used
				// for deletions. A new user row is therefore stored before any child rows that
				// refer to it by UserID.
				i += sqlDataAdapterUser.Update( ds.Users );
				sqlDataAdapterParallelCalls.Update( ds.ParallelCalls );
				sqlDataAdapterUserSituationsSP.Update( ds.UserSituations );
				sqlDataAdapterUserIntrusionNumbers.Update( ds.UserIntrusionNumbers);
				sqlDataAdapterPhoneBookSP.Update( ds.PhoneBook );
				sqlDataAdapterUserNTAccount.Update( ds.UserNTAccounts );
				i += sqlDataAdapterSignalRelations.Update( ds.SignalRelations );
				sqlDataAdapterSubstitutedNumbers.Update( ds.SubstitutedNumbers );
				sqlDataAdapterFaxForwarding.Update( ds.FaxForwarding );
				i += sqlDataAdapterInternalNumbersSP.Update( ds.InternalNumbers );
				i += sqlDataAdapterGroupMembership.Update( ds.Membership );
				// This result is not added to i, unlike the UserEmailAddresses Update in the
				// deletion phase.
				sqlDataAdapterUserEmailAddresses.Update( ds.UserEmailAddresses );
				
				// Commits only after both phases succeed. Any exception below rolls back the whole
				// set of writes and is then rethrown in wrapped form.
				connectionManager.commitTransaction();
				return i;
			} catch( System.Data.DBConcurrencyException ex )
			{
				connectionManager.rollbackTransaction();
				// A concurrency conflict from any adapter becomes SDBConcurrencyException, after
				// the rollback.
				throw new SDBConcurrencyException( ex );
			} catch( SqlException ex )
			{
				connectionManager.rollbackTransaction();
				throw new UserDbException( ex );
			} catch( Exception ex )
			{
				connectionManager.rollbackTransaction();
				throw new SSystemException(ex.Message, ex );
			} finally
			{
				// Closes the connection after either commit or rollback.
				connectionManager.close();
			}
		}


		///<summary>
		///Update all tables of DataSetUser for one UserRow (respecting subtable relations)
		/// using managed SQL update commands
		///</summary>
		/// <param name="row">the row to update</param>
		public int updateDataSet( DataSetUser.UsersRow row )
		{
			try
			{
				// Update takes a DataRow array, so the single row is wrapped in a one-element
				// array.
				int i = 0;
				DataSetUser.UsersRow[] rows = new DataSetUser.UsersRow[1];
				rows[0] = row;
				connectionManager.open();
				connectionManager.beginTransaction();
				connectionManager.registerTransactionConnection(sqlDataAdapterUserSP);
				connectionManager.registerTransactionConnection(sqlDataAdapterUser);
				connectionManager.registerTransactionConnection(sqlDataAdapterUserSituationsSP);
				connectionManager.registerTransactionConnection(sqlDataAdapterPhoneBookSP);
				connectionManager.registerTransactionConnection(sqlDataAdapterUserNTAccount);
				connectionManager.registerTransactionConnection(sqlDataAdapterInternalNumbersSP);
				connectionManager.registerTransactionConnection(sqlDataAdapterGroupMembership);
				connectionManager.registerTransactionConnection(sqlDataAdapterUserData);
				connectionManager.registerTransactionConnection(sqlDataAdapterSignalRelations);

				connectionManager.registerTransactionConnection(sqlDataAdapterParallelCalls);
				connectionManager.registerTransactionConnection(sqlDataAdapterUserIntrusionNumbers);
				connectionManager.registerTransactionConnection(sqlDataAdapterSubstitutedNumbers);
				connectionManager.registerTransactionConnection(sqlDataAdapterFaxForwarding);
                connectionManager.registerTransactionConnection(sqlDataAdapterUserEmailAddresses);

				// Unlike the dataset overload, this one always builds the change set for this row
				// only; it has no forced full check.
				IDictionary shareChanges = CreateUserShareChangeSetForRow( row );

				// This is a fresh, empty DataSetUser, not the dataset that row belongs to. Only
				// its tables are passed, together with row, to ConnectionManager.GetChildRows.
				DataSetUser ds = new DataSetUser() ;
				//Delete operation not possible on given rows
                // any childrows will be also deleted from DataBase 
                // on a delete/replace sceanrio

			i += sqlDataAdapterUser.Update( rows );
                // Child tables are written after the user row, each restricted to rows returned by
                // GetChildRows. The count adds the Users, SignalRelations, InternalNumbers,
                // GroupMembership and UserEmailAddresses results.
                sqlDataAdapterParallelCalls.Update( ConnectionManager.GetChildRows( row, ds.ParallelCalls ) );
                sqlDataAdapterUserSituationsSP.Update( ConnectionManager.GetChildRows( row, ds.UserSituations ) );
                sqlDataAdapterUserIntrusionNumbers.Update( ConnectionManager.GetChildRows( row, ds.UserIntrusionNumbers ) );
                sqlDataAdapterSubstitutedNumbers.Update( ConnectionManager.GetChildRows( row, ds.SubstitutedNumbers ) );
                sqlDataAdapterFaxForwarding.Update( ConnectionManager.GetChildRows( row, ds.FaxForwarding ) );
                sqlDataAdapterPhoneBookSP.Update( ConnectionManager.GetChildRows( row, ds.PhoneBook ) );
                sqlDataAdapterUserNTAccount.Update( ConnectionManager.GetChildRows( row, ds.UserNTAccounts ) );
                i += sqlDataAdapterSignalRelations.Update( ConnectionManager.GetChildRows( row, ds.SignalRelations ) );
                i += sqlDataAdapterInternalNumbersSP.Update( ConnectionManager.GetChildRows( row, ds.InternalNumbers ) );
                i += sqlDataAdapterGroupMembership.Update( ConnectionManager.GetChildRows( row, ds.Membership ) );
                i += sqlDataAdapterUserEmailAddresses.Update( ConnectionManager.GetChildRows( row, ds.UserEmailAddresses ) );
				
				// The row and all its child writes commit together, or the catches below roll them
				// all back.
				connectionManager.commitTransaction();
				return i;
			} catch( System.Data.DBConcurrencyException ex )
			{
				connectionManager.rollbackTransaction();
				throw new SDBConcurrencyException( ex );
			} catch( SqlException ex )
			{
				connectionManager.rollbackTransaction();
				throw new UserDbException( ex );
			} catch( Exception ex )
			{
				connectionManager.rollbackTransaction();
				throw new SSystemException(ex.Message, ex );
			} finally
			{
				connectionManager.close();
			}
		}


		public int updateDataSet( DataSetUser ds )
		{
			// Uses the per-dataset change set, because forceUserFolderCheck is false.
			return updateDataSet( ds, false );
		}



		/// <summary>
		/// updates a subtable data table NOT regarding any changes of related tables
		/// </summary>
		/// <param name="table">data table that will be updated</param>
		/// <param name="tableName">name of the subtable in the type enum</param>
		/// <param name="UserID">the UserID is needed to select the correct records</param>
		public void updateSubtableDataTable( System.Data.DataTable table, SubtableNames tableName, int UserID  )
		{
			// Writes one subtable for one user without a transaction. It picks rows matching
			// "UserID=<id>" whose state is Added, Deleted or ModifiedCurrent, so unchanged rows
			// are skipped. SubtableNames values that have no case, such as FileNameList,
			// CurrentUserDevices or combined flags, do nothing.
			try
			{
				connectionManager.open();
				switch( tableName )
				{
					case SubtableNames.Situations:
						// For rows in the Deleted state, Select evaluates the filter against their
						// original values. A deleted row of user 5 therefore still matches
						// "UserID=5".
						sqlDataAdapterUserSituationsSP.Update( table.Select( "UserID=" + UserID.ToString(), "", DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent ) );
						break;
					case SubtableNames.SignalRelations:
						sqlDataAdapterSignalRelations.Update( table.Select( "UserID=" + UserID.ToString(), "", DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent ) );
						break;
					case SubtableNames.InternalNumbers:
						// The UserDbException thrown by these cases is caught by the general catch
						// below. It is rethrown with the SQL code and the same message, so the
						// InconsistentDB code does not reach the caller.
						throw new UserDbException( UserDbException.Err.InconsistentDB, "Update on GroupMembership ist not possible." );
					case SubtableNames.GroupMembership:
						throw new UserDbException( UserDbException.Err.InconsistentDB, "Update on GroupMembership ist not possible." );
					case SubtableNames.PhoneBook:
						sqlDataAdapterPhoneBookSP.Update( table.Select( "UserID=" + UserID.ToString(), "", DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent ) );
						break;
					case SubtableNames.SubstitutedNumbers:
						// SubstitutedNumbers rows for this user are written with the same state
						// filter as the cases above.
						sqlDataAdapterSubstitutedNumbers.Update( table.Select( "UserID=" + UserID.ToString(), "", DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent ) );
						break;
					case SubtableNames.FaxForwarding:
						// FaxForwarding rows for this user are written with the same state filter.
						sqlDataAdapterFaxForwarding.Update( table.Select( "UserID=" + UserID.ToString(), "", DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent ) );
						break;
                    case SubtableNames.UserEmailAddresses:
                        // UserEmailAddresses rows for this user are written with the same state
                        // filter.
                        sqlDataAdapterUserEmailAddresses.Update(table.Select("UserID=" + UserID.ToString(), "", DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent));
                        break;
					case SubtableNames.NTAccounts:
						// NTAccounts, ParallelCalls and IntrusionNumbers are refused in the same
						// way and get the same rewrapping.
						throw new UserDbException( UserDbException.Err.InconsistentDB, "Update on UserNTAccount ist not possible." );
					case SubtableNames.ParallelCalls:
						throw new UserDbException( UserDbException.Err.InconsistentDB, "Update on ParallelCalls ist not possible." );
					case SubtableNames.IntrusionNumbers:
						throw new UserDbException( UserDbException.Err.InconsistentDB, "Update on IntrusionNumbers ist not possible." );
				}
			} catch( System.Data.DBConcurrencyException ex )
			{
				// A concurrency conflict is wrapped in SDBConcurrencyException. No rollback
				// happens here because no transaction was started.
				throw new SDBConcurrencyException( ex );
			} catch( SqlException ex )
			{
				throw new UserDbException( ex );
			} catch( Exception ex )
			{
				// Any other exception becomes a UserDbException with the SQL code, keeping only
				// the message text.
				throw new UserDbException( UserDbException.Err.SQL, ex.Message );
			} finally
			{
				connectionManager.close();
			}
		}

		/// <summary>
		/// Return the usercount in database
		/// </summary>
		public int GetUserCount()
		{
			// The outer catches only see failures from connectionManager.open. Anything thrown
			// while executing the query is absorbed by the inner catch.
			try
			{
				connectionManager.open();
				try
				{
					// The inner finally closes the connection after the scalar is read or after a
					// failure.
					Object o = sqlCommandUserCount.ExecuteScalar();
					// Only a boxed Int32 is returned as a count. A scalar of another type, such as
					// a long or DBNull, yields -1.
					if (o is Int32)
					{
						return (int)o;
					}
					else
					{
						return-1;						
					}
				} 
				catch
				{
					// Any exception during execution is swallowed and reported as -1, so callers
					// cannot tell a failure from an unexpected result type.
					return -1;
				}
				finally
				{
					connectionManager.close();
				}
			} catch( System.Data.DBConcurrencyException ex )
			{
				throw new SDBConcurrencyException( ex );
			} catch( SqlException ex )
			{
				throw new UserDbException( ex );
			} catch( Exception ex )
			{
				throw new UserDbException( UserDbException.Err.SQL, ex.Message );
			} 
		}

    }
}
