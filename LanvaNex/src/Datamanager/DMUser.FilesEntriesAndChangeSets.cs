/*
 * Stores and reads user data through the data adapters and commands held by the DMUser component:
 * files attached to users, rows of the Users table, lookup value lists and each user's binary
 * config data. Most database methods open the shared connectionManager connection, sometimes begin
 * a transaction and register the adapters that must join it, run Fill or Update on a typed
 * DataSetUser, then commit or roll back and close in a finally block. They wrap ADO.NET failures
 * in UserDbException or SSystemException. User lookups build a select adapter through the
 * factories and hand it to fillDataSet together with the subtables to load. The change-set
 * builders at the end read the row states and Original versions of pending changes, so they only
 * work before the dataset's changes are accepted, and several of them also write ScriptPath back
 * into the rows.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Security;

using LanvaNex.Factories;
using LanvaNex.File;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Summary description for DMUser.
    /// </summary>
    public partial class DMUser : Component
    {
        //
        // Save files to db (FAX, Custom Tone etc.)
        //

        public void addUserFileEntry( ref DataSetUser ds, DataSetUser.UsersRow userRow, string name, string filename, byte[] fileData )
        {
            // Inserts the file entry, links it to the user and reloads that user's UserFileNames
            // rows, all inside one transaction, so a failure in any step rolls back the earlier
            // inserts.
            try
            {
                // Open connection
                connectionManager.open();

                // Begin transaction
                connectionManager.beginTransaction();
                // All three adapters that run below are registered with the transaction before any
                // of them runs. The inserts and the reload then share the transaction that is
                // committed or rolled back at the end.
                connectionManager.registerTransactionConnection(sqlDataAdapterFileFolderEntry);
                connectionManager.registerTransactionConnection(sqlDataAdapterUserFileFolder);
                connectionManager.registerTransactionConnection(sqlDataAdapterUserFileNames);

                // Add record to the FileFolderEntry table
                DataSetUser.FileFolderEntryRow fileFolderEntryRow = ds.FileFolderEntry.NewFileFolderEntryRow();
                fileFolderEntryRow.FileData = fileData;
                fileFolderEntryRow.FileName = filename;
                fileFolderEntryRow.Name = name;
                ds.FileFolderEntry.AddFileFolderEntryRow(fileFolderEntryRow);
                // Update sends the new row as an insert, using the adapter's insert command.
                sqlDataAdapterFileFolderEntry.Update(ds.FileFolderEntry);

                // Add record to the UserFileFolder table
                DataSetUser.UserFileFolderRow userFileFolderRow = ds.UserFileFolder.NewUserFileFolderRow();
                // FileId is read only after the Update above, so the link row gets whatever key
                // the insert left in the entry row.
                userFileFolderRow.FileId = fileFolderEntryRow.FileId;
                userFileFolderRow.UserID = userRow.UserID;
                ds.UserFileFolder.AddUserFileFolderRow(userFileFolderRow);
                sqlDataAdapterUserFileFolder.Update(ds.UserFileFolder);

                // remove old rows from the UserFileNames table
                foreach (DataRow r in userRow.GetUserFileNamesRows())
                    ds.UserFileNames.Rows.Remove(r);

                // The loop above detaches the user's old UserFileNames rows with Rows.Remove,
                // which does not mark them deleted, so no delete reaches the database. This Fill
                // then loads the current names for the user, including the new file, and names
                // that no longer exist do not stay in the table.
                sqlDataAdapterUserFileNames.SelectCommand.Parameters["@UserID"].Value = userRow.UserID;
                sqlDataAdapterUserFileNames.Fill(ds);

                // Commit transaction
                connectionManager.commitTransaction();
            }
            catch (InvalidOperationException ine)
            {
                // The rollback runs before the exception is wrapped, and the finally block closes
                // the connection afterwards. The original message is kept under GENERIC_ERROR.
                connectionManager.rollbackTransaction();
                throw new UserDbException(UserDbException.Err.GENERIC_ERROR, ine.Message);
            }
            catch (SqlException se)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(se);
            }
            finally
            {
                // Runs after the commit as well as after the rollback and rethrow.
                connectionManager.close();
            }
        }

        /// <summary>
        /// Reads one file's bytes without a transaction, using a fresh dataset so no other rows get
        /// mixed in.
        /// </summary>
        public byte[] getFileData( int FileID)
        {
            try
            {

                // open connection
                connectionManager.open();

                DataSetUser ds = new DataSetUser();
                sqlDataAdapterFileFolderEntry.SelectCommand.Parameters["@FileID"].Value = FileID;
                sqlDataAdapterFileFolderEntry.Fill(ds);

                // Exactly one matching row is required. No match throws UserDbException with the
                // USER_NOT_FOUND code and a message about the file.
                if (ds.FileFolderEntry.Rows.Count == 1)
                    return ((DataSetUser.FileFolderEntryRow)ds.FileFolderEntry.Rows[0]).FileData;
                else
                    throw new UserDbException(UserDbException.Err.USER_NOT_FOUND, "No file found by id.");
            }
            catch (InvalidOperationException ine)
            {
                throw new UserDbException(UserDbException.Err.GENERIC_ERROR, ine.Message);
            }
            catch (SqlException se)
            {
                throw new UserDbException(se);
            }
            finally
            {
                connectionManager.close();
            }
        }

        /// <summary>
        /// Loads the file entry and every user link to it inside one transaction, then deletes them
        /// from the database.
        /// </summary>
        public void removeFile( int FileID)
        {
            // Both adapters are registered with the transaction so the link deletes and the entry
            // delete commit or roll back together.
            try
            {
                // open connection
                connectionManager.open();
                connectionManager.beginTransaction();
                connectionManager.registerTransactionConnection(sqlDataAdapterFileFolderEntry);
                connectionManager.registerTransactionConnection(sqlDataAdapterUserFileFolder);

                // A fresh dataset holds only the rows for this FileID, so the deletes below touch
                // nothing else.
                DataSetUser ds = new DataSetUser();

                sqlDataAdapterFileFolderEntry.SelectCommand.Parameters["@FileID"].Value = FileID;
                sqlDataAdapterFileFolderEntry.Fill(ds);

                sqlDataAdapterUserFileFolder.SelectCommand.Parameters["@FileID"].Value = FileID;
                sqlDataAdapterUserFileFolder.Fill(ds);

                // Delete only marks each row as deleted and leaves it in the collection, so
                // changing rows while enumerating is fine here.
                foreach (DataSetUser.UserFileFolderRow row in ds.UserFileFolder.Rows)
                    row.Delete();
                // The user links are deleted in the database before the entry they point to. If no
                // rows matched the FileID, both Updates send nothing and the commit still
                // succeeds, so a missing file raises no error here.
                sqlDataAdapterUserFileFolder.Update(ds.UserFileFolder);

                foreach (DataSetUser.FileFolderEntryRow row in ds.FileFolderEntry.Rows)
                    row.Delete();
                sqlDataAdapterFileFolderEntry.Update(ds.FileFolderEntry);

                connectionManager.commitTransaction();
            }

            catch (InvalidOperationException ine)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(UserDbException.Err.GENERIC_ERROR, ine.Message);
            }
            catch (SqlException se)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(se);
            }
            finally
            {
                connectionManager.close();
            }
        }

        //
        // Manage content of the Users table
        //

        public DataSetUser.UsersRow selectSingleEntry( int UserID )
        {
            // Use no tmpl. DataSet
            DataSetUser tmpDS = new DataSetUser();
            // Uses a throwaway dataset that is not cleared, and returns a row that belongs to that
            // dataset.
            return selectSingleEntry(ref tmpDS, UserID, false);
        }

        /// <summary>
        /// Loads one user into the caller's dataset, refreshing it if the user is already there,
        /// and returns that user's row.
        /// </summary>
        public DataSetUser.UsersRow selectSingleEntry( ref DataSetUser ds, int UserID, bool clearDataSet )
        {
            // Make sure that the requested row doesn't extits twice
            DataRow[] rows = ds.Users.Select("UserID=" + UserID.ToString());
            // When the user is already in the dataset, its child rows are removed first, so the
            // refill does not merge new children with stale ones.
            if (rows.Length == 1)
            {
                // Remove all child rows
                removeChildRowsFromDataSet(ref ds, (DataSetUser.UsersRow)rows[0]);
            }

            // The adapter selects this single UserID with an empty ordering list.
            SqlDataAdapter da = UserSQLFactory.getDataAdapterUserSearch(this.connectionManager.Connection, sqlDataAdapterUser, OrderByFactory.EmptyList, UserID);
            this.fillDataSet(ref ds, da, clearDataSet, embeddedSubTables);

            // Searching again after the fill finds the refreshed row. Zero rows throws
            // USER_NOT_FOUND, and the first match is returned.
            rows = ds.Users.Select("UserID=" + UserID.ToString());
            if (rows.Length == 0)
                throw new UserDbException(UserDbException.Err.USER_NOT_FOUND, "User not found by UserID: " + UserID.ToString());

            return (DataSetUser.UsersRow)rows[0];
        }

        public void fillDataSetByNTAccountName(ref DataSetUser ds, bool clear, String ntAccountName)
        {
            // The parameter is set on a shared command field, so its value stays there until the
            // next call.
            sqlCommandGetUserIDByAccountName.Parameters["@NTAccount"].Value = ntAccountName;

            // createDA4ForeignSelect builds the user adapter from the command that yields matching
            // UserID values.
            SqlDataAdapter da = SQLFactory.createDA4ForeignSelect(sqlDataAdapterUser, "UserID", sqlCommandGetUserIDByAccountName, "UserID");
            this.fillDataSet(ref ds, da, clear, embeddedSubTables);

            // This checks the total count in ds.Users. When clear is false and the dataset already
            // held users, no exception is raised even if the account matched nobody.
            if (ds.Users.Rows.Count == 0)
                throw new UserDbException(UserDbException.Err.USER_NOT_FOUND, "User not found by NTAccount: " + ntAccountName);
        }

        public void fillDataSetByGroupID( ref DataSetUser ds, bool clear, int GroupID, OrderBy[] orderByList)
        {
            // Same pattern as the account lookup. The extra step applies the caller's ordering
            // list to the adapter before the fill.
            sqlCommandGetUserIDByGroupID.Parameters["@GroupID"].Value = GroupID;
            
            SqlDataAdapter da = SQLFactory.createDA4ForeignSelect(sqlDataAdapterUser, "UserID", sqlCommandGetUserIDByGroupID, "UserID");
            da = SQLFactory.createDAWithOrder(da, orderByList);
            this.fillDataSet(ref ds, da, clear, embeddedSubTables);

            // As in the account lookup, a non-cleared dataset that already holds users suppresses
            // this exception.
            if (ds.Users.Rows.Count == 0)
                throw new UserDbException(UserDbException.Err.USER_NOT_FOUND, "User not found byGroup ID: " + GroupID.ToString());
        }

        /// <summary>
        /// Loads users chosen by the shared fax-number command. An empty result raises no error.
        /// </summary>
        public void fillDataSetByExistingFaxNumber(ref DataSetUser ds, bool clear, OrderBy[] orderByList)
        {
            SqlDataAdapter da = SQLFactory.createDA4ForeignSelect(sqlDataAdapterUser, "UserID", sqlCommandSelectUserIDbyExistingFaxNumber, "UserID");
            da = SQLFactory.createDAWithOrder(da, orderByList);
            this.fillDataSet(ref ds, da, clear, embeddedSubTables);
        }

        /// <summary>
        /// Loads every user, ordered by orderByList, with the default subtables.
        /// </summary>
        public void fillDataSetAll(ref DataSetUser ds, bool clear, OrderBy[] orderByList)
        {
            SqlDataAdapter da = SQLFactory.createDAWithOrder(sqlDataAdapterUser, orderByList);
            this.fillDataSet(ref ds, da, clear, embeddedSubTables);
        }

        /// <summary>
        /// Uses a new command per call that holds the prefix query built by
        /// GetLongestNumberSelectCommand. An empty result raises no error.
        /// </summary>
        public void fillDataSetByLongestNumber(ref DataSetUser ds, bool clear, string number)
        {
            SqlDataAdapter da = SQLFactory.createDA4ForeignSelect(sqlDataAdapterUser, "UserID", GetLongestNumberSelectCommand(number), "UserID");
            this.fillDataSet(ref ds, da, clear, embeddedSubTables);
        }

        /// <summary>
        /// Matches the number exactly and, unlike the other lookups, loads the subtables the caller
        /// passes in.
        /// </summary>
        public void fillDataSetByInternalNumber(ref DataSetUser ds, bool clear, string number, SubtableNames subtables)
        {
            SqlDataAdapter da = SQLFactory.createDA4ForeignSelect(sqlDataAdapterUser, "UserID", GetNumberSelectCommand(number), "UserID");
            this.fillDataSet(ref ds, da, clear, subtables);
        }

        /// <summary>
        /// Loads the stored user into a fresh dataset and copies the given row's fields over it.
        /// The row states then reflect the differences from the database, and updateDataSet writes
        /// them. modifiedRow itself is left unchanged.
        /// </summary>
        public void updateSingleEntry(DataSetUser.UsersRow modifiedRow)
        {
            DataSetUser ds = new DataSetUser();
            bindDataRow(ref ds, modifiedRow);
            this.updateDataSet(ds);
        }

        /// <summary>
        /// Sends the row as it is, with its own row state, through
        /// connectionManager.updateSingleRow, without reloading it.
        /// </summary>
        public void updateSingleBoundEntry(DataSetUser.UsersRow modifiedRow)
        {
            this.connectionManager.updateSingleRow(sqlDataAdapterUser, modifiedRow);
        }

        /// <summary>
        /// Reloads the user into a fresh dataset, marks that copy deleted and lets updateDataSet
        /// send the delete.
        /// </summary>
        public void deleteSingleEntry(DataSetUser.UsersRow row)
        {
            DataSetUser ds = new DataSetUser();
            bindDataRow(ref ds, row).Delete();
            this.updateDataSet(ds);
        }

        protected DataSetUser.UsersRow bindDataRow(ref DataSetUser ds, DataSetUser.UsersRow row)
        {
            return bindDataRow(ref ds, row, false);
        }

        /// <summary>
        /// selectSingleEntry runs with clear set to true, so ds.Users then holds only this user and
        /// Rows[0] is that user. A user missing from the database throws USER_NOT_FOUND even when
        /// newRow is true.
        /// </summary>
        protected DataSetUser.UsersRow bindDataRow(ref DataSetUser ds, DataSetUser.UsersRow row, bool newRow)
        {
            selectSingleEntry(ref ds, row.UserID, true);

            DataSetUser.UsersRow boundRow;
            // With newRow, NewUsersRow returns a detached row that is not added to the table. The
            // caller has to add it for it to be saved.
            if (!newRow)
                boundRow = (DataSetUser.UsersRow)ds.Users.Rows[0];
            else
                boundRow = ds.Users.NewUsersRow();
            DataSetManager.copyContentOfFields(row, boundRow);

            return boundRow;
        }


        /// <summary>
        /// ValueLists is used as a bit flag set. Each set bit fills its own table named after the
        /// flag. For example, InternalNumberID | GroupID gives the tables "InternalNumberID" and
        /// "GroupID", and flags that are not set produce no table.
        /// </summary>
        public DataSet getValueLists(ValueLists valueLists)
        {
            DataSet ds = new DataSet();

            try
            {
                // connectionManager is not opened here. DbDataAdapter.Fill opens a closed
                // connection itself and closes it again afterwards.
                if ((valueLists & ValueLists.InternalNumberID) != 0) sqlDataAdapterValueListInternalNumber.Fill(ds, ValueLists.InternalNumberID.ToString());
                if ((valueLists & ValueLists.GroupID) != 0) sqlDataAdapterValueListGroupID.Fill(ds, ValueLists.GroupID.ToString());
                if ((valueLists & ValueLists.ProfileID) != 0) sqlDataAdapterValueListProfileID.Fill(ds, ValueLists.ProfileID.ToString());
                if ((valueLists & ValueLists.LocationID) != 0) sqlDataAdapterValueListLocationID.Fill(ds, ValueLists.LocationID.ToString());
                if ((valueLists & ValueLists.UserID) != 0) sqlDataAdapterValueListUserID.Fill(ds, ValueLists.UserID.ToString());
                if ((valueLists & ValueLists.AdminProfileID) != 0) sqlDataAdapterValueListAdminProfiles.Fill(ds, ValueLists.AdminProfileID.ToString());
                if ((valueLists & ValueLists.FeatureProfileID) != 0) sqlDataAdapterValueListFeatureProfiles.Fill(ds, ValueLists.FeatureProfileID.ToString());
                if ((valueLists & ValueLists.LocationDefaultPAP) != 0) sqlDataAdapterValueListPAP.Fill(ds, ValueLists.LocationDefaultPAP.ToString());
                if ((valueLists & ValueLists.NotOwnedUsers) != 0) sqlDataAdapterValueListNotOwnedUsers.Fill(ds, ValueLists.NotOwnedUsers.ToString());
			    if ((valueLists & ValueLists.ExternalUsers) != 0) sqlDataAdapterValueListExternalUsers.Fill(ds, ValueLists.ExternalUsers.ToString());
			    if ((valueLists & ValueLists.ExternalGroups) != 0) sqlDataAdapterValueListExternalGroups.Fill(ds, ValueLists.ExternalGroups.ToString());

                return ds;
            }
            catch (SqlException se)
            {
                throw new UserDbException(se);
            }
            catch (Exception e)
            {
                // Any exception other than SqlException is reported with the USER_NOT_FOUND code
                // and its message.
                throw new UserDbException(UserDbException.Err.USER_NOT_FOUND, e.Message);
            }
        }

        //
        // Manage user binaries
        //

        public void setUserData(int userID, Binary userData)
        {
            DataSetUser ds = new DataSetUser();
            ds.Clear();

            // If there are  no data, creat new data row
            fillDataSetWithUserData(ref ds, userID);
            // Acts as an upsert. With no stored row, a new row for userID is added. Otherwise
            // ConfigData of the first row is overwritten, and Update sends an insert or an update
            // to match.
            if (ds.UserData.Rows.Count == 0)
            {
                DataSetUser.UserDataRow dataRow = ds.UserData.NewUserDataRow();
                dataRow.UserID = userID;
                // ToArray copies the Binary's bytes into the row.
                dataRow.ConfigData = userData.ToArray();
                ds.UserData.AddUserDataRow(dataRow);
            }
            else
            {
                DataSetUser.UserDataRow dataRow = (DataSetUser.UserDataRow)ds.UserData.Rows[0];
                dataRow.ConfigData = userData.ToArray();
            }

            // The read and the write run in separate open/close scopes, and only the write runs
            // inside a transaction.
            updateDataSetWithUserData(ref ds);
            // Clearing drops the binary data from the local dataset once it has been saved.
            ds.Clear();
        }

        public byte[] getUserData(int userID)
        {
            DataSetUser ds = new DataSetUser();

            // A user with no stored row gets an empty array back, not null.
            fillDataSetWithUserData(ref ds, userID);
            if (ds.UserData.Rows.Count == 0)
            {
                return new byte[0];
            }
            else
            {
                DataSetUser.UserDataRow dataRow = (DataSetUser.UserDataRow)ds.UserData.Rows[0];
                byte[] b = dataRow.ConfigData;
                // The byte array reference is taken before the table is cleared, so the returned
                // data stays usable.
                ds.UserData.Clear();
                
                return b;
            }
        }

        /// <summary>
        /// Loads only the given user's UserData row into ds. The connection closes in the inner
        /// finally before the outer handlers wrap any exception.
        /// </summary>
        public void fillDataSetWithUserData(ref DataSetUser ds, int UserID)
        {
            try
            {
                connectionManager.open();
                try
                {
                    //need to clear this table since it will contain binaray data
                    ds.UserData.Clear();

                    // The parameter is set on the shared adapter's select command, so it has to be
                    // set before every Fill.
                    sqlDataAdapterUserData.SelectCommand.Parameters["@UserID"].Value = UserID;
                    sqlDataAdapterUserData.Fill(ds);
                }
                finally
                {
                    connectionManager.close();
                }
            }

            catch (SqlException exception)
            {
                connectionManager.rollbackTransaction();
                // SqlException becomes UserDbException. Any other failure becomes SSystemException
                // with the original as its inner exception.
                throw new UserDbException(exception);
            }
            catch (Exception exception)
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException(exception.Message, exception);
            }
        }

        /// <summary>
        /// Writes all pending UserData changes of ds in one transaction.
        /// </summary>
        public void updateDataSetWithUserData(ref DataSetUser ds)
        {
            try
            {
                connectionManager.open();
                connectionManager.beginTransaction();

                try
                {
                    // The adapter is registered inside the inner try, so a failure during
                    // registration also leads to the rollback.
                    connectionManager.registerTransactionConnection(sqlDataAdapterUserData);
                    sqlDataAdapterUserData.Update(ds.UserData);
                    connectionManager.commitTransaction();
                }
                catch
                {
                    // Rolls back and rethrows unchanged. The finally block then closes the
                    // connection, and the outer handlers wrap the exception.
                    connectionManager.rollbackTransaction();
                    throw;
                }
                finally
                {
                    connectionManager.close();
                }
            }

            catch (SqlException exception)
            {
                throw new UserDbException(exception);
            }
            catch (Exception exception)
            {
                throw new SSystemException(exception.Message, exception);
            }
        }





        //
        // Internal helper
        //


        SqlCommand GetLongestNumberSelectCommand(string number)
        {
            // Builds a query for the users whose own internal number, or whose group's internal
            // number, best matches the given number as a prefix in either direction.
            SqlCommand command = new SqlCommand("", connectionManager.Connection);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("SELECT *");
            sb.AppendLine("FROM   Users");
            // User part: an internal number qualifies if either value is a prefix of the other and
            // its length equals the longest stored number that is a prefix of @number. Example:
            // with stored "12", "123" and "12345" and @number "1234", the longest prefix length is
            // 3, so only the user owning "123" matches. "12345" is excluded because its length is
            // 5.
            sb.AppendLine("WHERE (UserID IN");
            sb.AppendLine("       (select UserID ");
            sb.AppendLine("        from dbo.InternalNumbers");
            sb.AppendLine("        where (@number like (Number + '%') OR Number like (@number + '%'))");
            sb.AppendLine("              AND len(number) = (select max(len(number))");
            sb.AppendLine("                                 FROM InternalNumbers");
            sb.AppendLine("                                 where @number like (Number + '%')))");
            //
            // Normal TIM Numbers have: (Number + '%') and IP-Phone numbers: (@number + '%'))
            // Search for the longest number (all combined numbers)
            //
            sb.AppendLine("      )");
            // Group part: members of groups whose number matches either way, but here the maximum
            // length is taken over both directions. With the same example, "12345" (length 5)
            // wins, so members of its group are returned.
            sb.AppendLine("   OR (UserID IN");
            sb.AppendLine("	   (");
            sb.AppendLine("		select Membership.UserID from Groups inner join Membership on Groups.GroupID=Membership.GroupID");
            sb.AppendLine("		where (Groups.GroupID in");
            sb.AppendLine("       (select GroupID from dbo.InternalNumbers");
            sb.AppendLine("        where (@number like (Number + '%') OR Number like (@number + '%'))");
            sb.AppendLine("        AND len(Number) =  (select max(len(Number))");
            sb.AppendLine("                         FROM dbo.InternalNumbers");
            sb.AppendLine("                         where (@number like (Number + '%') OR Number like (@number + '%')))))))");
            //
            // Normal TIM Numbers have: (number + '%') and IP-Phone numbers: (@number + '%'))
            // Search for the longest number (all combined numbers)
            //

            command.CommandText = sb.ToString();
            // The one @number parameter serves every occurrence in the text, so the number is
            // never placed into the SQL itself.
            command.Parameters.Add(new SqlParameter("@number", number));

            return command;
        }


        /// <summary>
        /// Exact match on Number, with DISTINCT so a user holding the number in several rows yields
        /// one UserID.
        /// </summary>
        SqlCommand GetNumberSelectCommand(string number)
        {
            SqlCommand command = new SqlCommand("", connectionManager.Connection);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            sb.AppendLine("SELECT DISTINCT UserID FROM InternalNumbers WHERE Number=@number");

            command.CommandText = sb.ToString();
            command.Parameters.Add(new SqlParameter("@number", number));

            return command;
        }


		/// <summary>
		/// Returns the UserID bound to the given ObleRoPin, or 0 when there is none.
		/// </summary>
		public int GetUserIDByObleRoPin(string ObleRoPin)
		{
			try
			{
				connectionManager.open();
				try
				{
					sqlCommandSelectObleRoPin.Parameters["@ObleRoPin"].Value = ObleRoPin;
					object o = sqlCommandSelectObleRoPin.ExecuteScalar();
					// ExecuteScalar returns the first column of the first row, or null when there
					// are no rows. Anything that is not an int, including null and DBNull, becomes
					// 0.
					if (o is int) return (int)o;
					return 0;
				}
				finally
				{
					connectionManager.close();
				}
			}

			catch (SqlException exception)
			{
				throw new UserDbException(exception);
			}
			catch (Exception exception)
			{
				throw new SSystemException(exception.Message, exception);
			}
		}


        /// <summary>
        /// Throws SArgumentException unless exactly one row has this UserID, so duplicates fail as
        /// well as misses.
        /// </summary>
        private DataSetUser.UsersRow GetUserRow(DataSetUser ds, int UserID)
        {
            DataRow[] rows = ds.Users.Select("UserID=" + UserID.ToString());
            if (rows.Length != 1) throw new SArgumentException("User with UserID: " + UserID.ToString() + " not in dataset.");
            return (DataSetUser.UsersRow)rows[0];
        }


        private DataSetUser.UsersRow GetUserRow(DataSetUser ds, string UserName)
        {
            // Single quotes are doubled for the DataTable filter literal, so a'b becomes 'a''b'. A
            // null UserName concatenates as empty, which gives Name=''.
            DataRow[] rows = ds.Users.Select("Name='" + (UserName == null ? null : UserName.Replace("'", "''")) + "'");
            if (rows.Length != 1) throw new SArgumentException("User with UserName: " + UserName + " not in dataset.");
            return (DataSetUser.UsersRow)rows[0];
        }


        /// <summary>
        /// Maps every user name to a script path value depending on row state: Added gives "",
        /// Modified gives the original ScriptPath and Unchanged gives the current ScriptPath.
        /// Deleted and detached rows are skipped.
        /// </summary>
        private IDictionary CreateAllUserShareChangeSet(ref DataSetUser ds)
        {
            // Create user share change set
            SortedList userShareChangeSet = new SortedList();

            foreach (DataSetUser.UsersRow userRow in ds.Users)
            {
                switch (userRow.RowState)
                {
                    case DataRowState.Added:
                        // An added user keeps an existing ScriptPath. Only a null one is derived
                        // from Name with the invalid characters removed.
                        if (userRow.IsScriptPathNull()) userRow.ScriptPath = DirectoryHelper.removeInvalidChars(userRow.Name);
                        // SortedList.Add throws ArgumentException on a duplicate key, so two rows
                        // with the same Name fail here.
                        userShareChangeSet.Add(userRow.Name, "");
                        break;

                    case DataRowState.Modified:
                        // A modified user always gets ScriptPath recomputed from Name. The next
                        // statement still reads the Original version, which this assignment does
                        // not change.
                        userRow.ScriptPath = DirectoryHelper.removeInvalidChars(userRow.Name);
                        userShareChangeSet.Add(userRow.Name, userRow["ScriptPath",DataRowVersion.Original].ToString());
                        break;

                    case DataRowState.Unchanged:
                        userShareChangeSet.Add(userRow.Name, userRow.ScriptPath);
                        break;
                }
            }

            return userShareChangeSet;
        }


        /// <summary>
        /// Builds a SortedList keyed by user name in three passes: renamed users, added users and
        /// users with added or modified NT accounts. Each later pass skips keys that are already
        /// present, so the first pass that sees a user decides its value.
        /// </summary>
        private IDictionary CreateUserShareChangeSet(ref DataSetUser ds)
        {
            // Create user share change set
            SortedList userShareChangeSet = new SortedList();

            // Create Share Change Set (1/2) Modified User Names
            DataView userModifiedView = new DataView(ds.Users, "", "",
            DataViewRowState.ModifiedCurrent);
            foreach (DataRowView drv in userModifiedView)
            {
                // Only rows whose Name really changed count. In those, the key is the current
                // Name, the value is the original Name, and ScriptPath is recomputed from the new
                // name.
                if (!drv.Row["Name", DataRowVersion.Current].Equals(drv.Row["Name", DataRowVersion.Original]))
                {
                    DataSetUser.UsersRow userRow = (DataSetUser.UsersRow)drv.Row;

                    string oldName = userRow.Name;
                    userRow.ScriptPath = DirectoryHelper.removeInvalidChars(userRow.Name);

                    if (!userShareChangeSet.ContainsKey(oldName))
                        userShareChangeSet.Add(oldName, drv.Row["Name", DataRowVersion.Original].ToString());
                }
            }


            // Create Share Change Set (2/2) Added Users
            DataView userAddedView = new DataView(ds.Users, "", "",
            DataViewRowState.Added);
            foreach (DataRowView drv in userAddedView)
            {
                DataSetUser.UsersRow userRow = (DataSetUser.UsersRow)drv.Row;
                string newName = userRow.Name;

                if (userRow.IsScriptPathNull()) userRow.ScriptPath = DirectoryHelper.removeInvalidChars(userRow.Name);

                // Added users map to "", and a null ScriptPath is filled from the name first.
                if (!userShareChangeSet.ContainsKey(newName))
                    userShareChangeSet.Add(newName, "");
                
            }


            // Create UserShareChangeSet NTAccounts
            DataView DocumentOwnerView = new DataView(ds.UserNTAccounts, "", "",
                DataViewRowState.Added | DataViewRowState.ModifiedCurrent);
            foreach (DataRowView drv in DocumentOwnerView)
            {
                // The key is the owning user's name, reached through the parent UsersRow. Example:
                // if user "a" is renamed to "b" and gets a new NT account, the first pass stores
                // b→"a" and this pass finds "b" already present and skips it.
                string docOwnerKey = ((DataSetUser.UserNTAccountsRow)drv.Row).UsersRow.Name;

                // Add only when it does not allready exist (may be because of name change)
                if (!userShareChangeSet.ContainsKey(docOwnerKey))
                {
                    // we must also store the script path for a recreation in some cases
                    string scriptValue = "";
                    // The value is the owner's ScriptPath, or "" when it is null.
                    if (!((DataSetUser.UserNTAccountsRow)drv.Row).UsersRow.IsScriptPathNull())
                        scriptValue = ((DataSetUser.UserNTAccountsRow)drv.Row).UsersRow.ScriptPath;

                    userShareChangeSet.Add(
                                    ((DataSetUser.UserNTAccountsRow)drv.Row).UsersRow.Name, 
                                    scriptValue);
                }
            }

            return userShareChangeSet;
        }



        /// <summary>
        /// Same three passes as CreateUserShareChangeSet, but every view is filtered to this row's
        /// UserID. The row has to belong to a table inside a dataset that has a "UserNTAccounts"
        /// table.
        /// </summary>
        private IDictionary CreateUserShareChangeSetForRow(DataSetUser.UsersRow userRow)
        {
            // Create user share change set
            SortedList userShareChangeSet = new SortedList();

            // Create Share Change Set (1/2) Modified User Names
            DataView userModifiedView = new DataView(userRow.Table, "UserID=" + userRow.UserID.ToString(), "",
            DataViewRowState.ModifiedCurrent);
            foreach (DataRowView drv in userModifiedView)
            {
                if (!drv.Row["Name", DataRowVersion.Current].Equals(drv.Row["Name", DataRowVersion.Original]))
                {
                    DataSetUser.UsersRow drUser = (DataSetUser.UsersRow)drv.Row;

                    string oldName = drUser.Name;
                    drUser.ScriptPath = DirectoryHelper.removeInvalidChars(drUser.Name);

                    if (!userShareChangeSet.ContainsKey(oldName))
                        userShareChangeSet.Add(oldName, drv.Row["Name", DataRowVersion.Original].ToString());
                }
            }


            // Create Share Change Set (2/2) Added Users
            DataView userAddedView = new DataView(userRow.Table, "UserID=" + userRow.UserID.ToString(), "",
            DataViewRowState.Added);
            foreach (DataRowView drv in userAddedView)
            {
                DataSetUser.UsersRow drUser = (DataSetUser.UsersRow)drv.Row;
                string newName = drUser.Name;

                if (drUser.IsScriptPathNull()) drUser.ScriptPath = DirectoryHelper.removeInvalidChars(drUser.Name);

                if (!userShareChangeSet.ContainsKey(newName))
                    userShareChangeSet.Add(newName, "");

            }


            // Create UserShareChangeSet NTAccounts
            DataView DocumentOwnerView = new DataView(userRow.Table.DataSet.Tables["UserNTAccounts"], "UserID=" + userRow.UserID.ToString(), "",
                DataViewRowState.Added | DataViewRowState.ModifiedCurrent);
            // Only NT account rows of this user that are added or modified are considered.
            foreach (DataRowView drv in DocumentOwnerView)
            {
                string docOwnerKey = ((DataSetUser.UserNTAccountsRow)drv.Row).UsersRow.Name;

                // Add only when it does not allready exist (may be because of name change)
                if (!userShareChangeSet.ContainsKey(docOwnerKey))
                {
                    // we must also store the script path for a recreation in some cases
                    string scriptValue = "";
                    if (!((DataSetUser.UserNTAccountsRow)drv.Row).UsersRow.IsScriptPathNull())
                        scriptValue = ((DataSetUser.UserNTAccountsRow)drv.Row).UsersRow.ScriptPath;

                    userShareChangeSet.Add(
                                    ((DataSetUser.UserNTAccountsRow)drv.Row).UsersRow.Name,
                                    scriptValue);
                }
            }

            return userShareChangeSet;
        }


        /// <summary>
        /// Collects account names whose passwords are affected by pending user changes. The
        /// Dictionary serves as a set with initial capacity 130, and only its keys are returned, in
        /// no promised order.
        /// </summary>
        public List<string> CreateUserPasswordChangeSet(DataSetUser ds)
        {
            // Create user password change set
            // use the set to avoid replicates.
            Dictionary<string, string> userPasswordChangeSet = new Dictionary<string, string>(130);

            // Handle deleted users (old NT-Account)
            DataView userDeletedView = new DataView(ds.Users, "", "",
                DataViewRowState.Deleted);
            // Deleted users are read through DataRowVersion.Original because deleted rows have no
            // Current version. Both the user's original Name and every NT account of that user are
            // added.
            foreach (DataRowView drv in userDeletedView)
            {
                string key = drv.Row["Name", DataRowVersion.Original].ToString();
                if (!userPasswordChangeSet.ContainsKey(key))
                    userPasswordChangeSet.Add(key, key);

                int userId = (int)drv.Row["UserID", DataRowVersion.Original];
                // OriginalRows covers the user's unchanged, modified and deleted NT account rows,
                // so all of its original accounts are included.
                DataView docOwnerDeletedView = new DataView(ds.UserNTAccounts, "UserID=" + userId.ToString(), "",
                    DataViewRowState.OriginalRows);

                foreach (DataRowView docOwnerDrv in docOwnerDeletedView)
                {
                    string docOwnerKey = (string)docOwnerDrv.Row["NTAccount", DataRowVersion.Original];
                    if (!userPasswordChangeSet.ContainsKey(docOwnerKey))
                        userPasswordChangeSet.Add(docOwnerKey, docOwnerKey);
                }
            }


            // Create Share Change Set (1/2) Modified User Names
            userDeletedView = new DataView(ds.Users, "", "",
            DataViewRowState.ModifiedCurrent);
            
            // This pass walks modified users, reusing the variable name. For a renamed user whose
            // current name is not yet in the set, the original name is added, and ScriptPath is
            // recomputed from the new name.
            foreach (DataRowView drv in userDeletedView)
            {
                if (!drv.Row["Name", DataRowVersion.Current].Equals(drv.Row["Name", DataRowVersion.Original]))
                {
                    DataSetUser.UsersRow userRow = (DataSetUser.UsersRow)drv.Row;
                    string key = userRow.Name;
                    userRow.ScriptPath = DirectoryHelper.removeInvalidChars(userRow.Name);
                    if (!userPasswordChangeSet.ContainsKey(key))
                    {
                        string newkey = drv.Row["Name", DataRowVersion.Original].ToString();
                        if (!userPasswordChangeSet.ContainsKey(newkey))
                            userPasswordChangeSet.Add(newkey, newkey);
                    }
                }
            }

            // Handle NT ACCOUNTS
            DataView userModifiedView = new DataView(ds.Users, "", "",
                DataViewRowState.Added | DataViewRowState.ModifiedCurrent);
            foreach (DataRowView drv in userModifiedView)
            {
                // Default resolves to Current for both added and modified rows, so the UserID
                // filter matches their present key.
                int userId = (int)drv.Row["UserID", DataRowVersion.Default];

                // Deleted or modified NT accounts of each added or modified user contribute their
                // original NTAccount values.
                DataView docOwnerDeletedView = new DataView(ds.UserNTAccounts, "UserID=" + userId.ToString(), "",
                    DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
                foreach (DataRowView docOwnerDrv in docOwnerDeletedView)
                {
                    string docOwnerKey = (string)docOwnerDrv.Row["NTAccount", DataRowVersion.Original];
                    if (!userPasswordChangeSet.ContainsKey(docOwnerKey))
                        userPasswordChangeSet.Add(docOwnerKey, docOwnerKey);
                }

                // Create NTAccount Change Set (2/2) Added NT Accounts
                DataView docOwnerAddedView = new DataView(ds.UserNTAccounts, "UserID=" + userId.ToString(), "",
                DataViewRowState.Added);
                foreach (DataRowView docOwnerDrv in docOwnerAddedView)
                {
                    // Added NT accounts contribute their current NTAccount value.
                    string docOwnerKey = (string)docOwnerDrv.Row["NTAccount", DataRowVersion.Default];
                    if (!userPasswordChangeSet.ContainsKey(docOwnerKey))
                        userPasswordChangeSet.Add(docOwnerKey, docOwnerKey);
                }
            }

            // cast the dictionary keys as a list to be able to add unique users 
            return new List<string>(userPasswordChangeSet.Keys);
        }


        /// <summary>
        /// Single-row version. Unlike the dataset-wide builder it returns a plain list without
        /// removing duplicates, so a row whose Name and AdminProfileID both changed yields its
        /// original name twice.
        /// </summary>
        public List<string> CreateUserPasswordChangeSetForRow(DataSetUser.UsersRow userRow)
        {
            // Create user password change set
            List<string> userPasswordChangeSet = new List<string>();

            // Create Share Change Set (1/2) Modified User Names
            DataView userModifiedView = new DataView(userRow.Table, "UserID=" + userRow.UserID.ToString(), "",
            DataViewRowState.ModifiedCurrent);
            foreach (DataRowView drv in userModifiedView)
            {
                // A changed Name, AdminProfileID or IpPbxLoginAllowed each adds the original Name.
                if (!drv.Row["Name", DataRowVersion.Current].Equals(drv.Row["Name", DataRowVersion.Original]))
                {
                    DataSetUser.UsersRow drUser = (DataSetUser.UsersRow)drv.Row;
                    string oldName = drv.Row["Name", DataRowVersion.Original].ToString();
                    userPasswordChangeSet.Add(oldName);
                }

                // new rule 4.3.788 - AdminProfiles or //4.3.940 - AdminProfiles or IP-Phone authentication
                if (!drv.Row["AdminProfileID", DataRowVersion.Current].Equals(drv.Row["AdminProfileID", DataRowVersion.Original]))
                {
                    DataSetUser.UsersRow drUser = (DataSetUser.UsersRow)drv.Row;
                    string oldName = drv.Row["Name", DataRowVersion.Original].ToString();
                    userPasswordChangeSet.Add(oldName);
                }

                // new rule 4.3.940 - IP-Phone athentication
                if (!drv.Row["IpPbxLoginAllowed", DataRowVersion.Current].Equals(drv.Row["IpPbxLoginAllowed", DataRowVersion.Original]))
                {
                    DataSetUser.UsersRow drUser = (DataSetUser.UsersRow)drv.Row;
                    string oldName = drv.Row["Name", DataRowVersion.Original].ToString();
                    userPasswordChangeSet.Add(oldName);
                }

                bool CurrentLocked;
                bool OriginalLocked;

                // A DBNull Locked value counts as false, so going from null to false is no change,
                // while going from null to true is one.
                if (!(drv.Row["Locked", DataRowVersion.Current] is System.DBNull))
                    CurrentLocked = (bool)drv.Row["Locked", DataRowVersion.Current];
                else CurrentLocked = false;

                if (!(drv.Row["Locked", DataRowVersion.Original] is System.DBNull))
                    OriginalLocked = (bool)drv.Row["Locked", DataRowVersion.Original];
                else OriginalLocked = false;

                // A change in Locked adds the current Name, not the original one.
                if (CurrentLocked != OriginalLocked)
                {
                    DataSetUser.UsersRow drUser = (DataSetUser.UsersRow)drv.Row;
                    userPasswordChangeSet.Add(drUser.Name);
                }
            }

            // The NT account part is skipped when the current name is already in the list, for
            // example after a Locked change.
            if (!userPasswordChangeSet.Contains(userRow.Name))
            {
                DataSetUser ds = (DataSetUser)userRow.Table.DataSet;
                

                // Handle NT ACCOUNTS OLD
                DataView docOwnerModifiedView = new DataView(ds.UserNTAccounts, "UserID=" + userRow.UserID.ToString(), "",
                    DataViewRowState.Added | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);

                // Runs only if at least one of the user's NT account rows is added, deleted or
                // modified. In that case every account is listed, not just the changed ones.
                // Example: with account A unchanged and B added, both A (original value) and B
                // (current value) are added.
                if (docOwnerModifiedView.Count > 0)
                {
                    // Handle NTAccounts
                    docOwnerModifiedView = new DataView(ds.UserNTAccounts, "UserID=" + userRow.UserID.ToString(), "",
                        DataViewRowState.Unchanged | DataViewRowState.Deleted | DataViewRowState.ModifiedCurrent);
                    foreach (DataRowView drv in docOwnerModifiedView)
                    {
                        string docOwnerKey = (string)drv.Row["NTAccount", DataRowVersion.Original];
                        userPasswordChangeSet.Add(docOwnerKey);
                    }

                    // Create NTAccount Change Set (2/2) Added NTAccounts
                    DataView docOwnerAddedView = new DataView(ds.UserNTAccounts, "UserID=" + userRow.UserID.ToString(), "",
                    DataViewRowState.Added);
                    foreach (DataRowView drv in docOwnerAddedView)
                    {
                        string docOwnerKey = (string)drv.Row["NTAccount", DataRowVersion.Default];
                        userPasswordChangeSet.Add(docOwnerKey);
                    }
                }
            }

            return userPasswordChangeSet;
        }
    }
}
