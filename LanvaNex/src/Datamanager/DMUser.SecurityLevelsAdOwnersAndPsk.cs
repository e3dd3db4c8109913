/*
 * Data-access helpers on the partial DMUser class. The database methods each open the shared
 * connectionManager, run one prepared command or data adapter, and close it in a finally block,
 * wrapping SqlException as UserDbException and any other exception as SSystemException. They fill
 * tables of a caller-supplied DataSetUser (redial items, number views, PSK rows) or read and write
 * owner SID relations. Other methods touch no database: they inspect the pending row states of
 * ds.Users before it is saved, to work out the highest security level the change needs and which
 * users are new or had their password policy changed. The flag enums name subtables and value
 * lists, with aliases sharing the same bits.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using SWConfigDataSharedLib.Exceptions;
using System.ComponentModel;
using System.Data;

namespace LanvaNex.Datamanager
{
    public partial class DMUser : Component
    {        

       
        /// <summary>
        /// Loads every redial row for one user into ds.RedialItems; the table is cleared first so
        /// rows from an earlier fill, including one by fillDataSetWithRedialItem, do not stay
        /// beside the new ones.
        /// </summary>
        public void fillDataSetWithRedialItems(ref DataSetUser ds, int UserID)
        {
            try
            {
                // open is called outside the inner try, so if it throws, close is not reached and
                // the outer handlers still roll back and wrap the error.
                connectionManager.open();

                try
                {
                    ds.RedialItems.Clear();
                    // The parameter is set on the adapter's own SelectCommand, so the value stays
                    // there until the next call overwrites it.
                    sqlDataAdapterRedialItem.SelectCommand.Parameters["@UserID"].Value = UserID;
                    sqlDataAdapterRedialItem.Fill(ds.RedialItems);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                // On a database error the pending transaction is rolled back before rethrowing;
                // the SqlException is passed in so its details travel with the new exception.
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException(e.Message, e);
            }
        }

        public void fillDataSetWithRedialItem(ref DataSetUser ds, int PhoneCallID)
        {
            try
            {
                connectionManager.open();

                try
                {
                    ds.RedialItems.Clear();
                    sqlDataAdapterRedialItemById.SelectCommand.Parameters["@Id"].Value = PhoneCallID;
                    sqlDataAdapterRedialItemById.Fill(ds.RedialItems);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException(e.Message, e);
            }
        }


        /// <summary>
        /// Computes the highest security level needed to save the pending changes in ds.Users,
        /// taking each level from SecurityLevels keyed by admin profile ID; an ID missing from the
        /// dictionary throws KeyNotFoundException. The result starts at 0, so a dataset with no
        /// changes returns 0. The out flags report the current user deleting or locking their own
        /// account, or changing their own admin profile away from one of level 6 or more.
        /// </summary>
        public short GetMaxSecurityLevelRequired(DataSetUser ds, System.Collections.Generic.Dictionary<int, short> SecurityLevels, int CurrentUserID, out bool isSelfDeleting, out bool isRemovingSystemAdmin)
        {
            short secLevel = 0;
            isRemovingSystemAdmin = false;
            isSelfDeleting = false;

            // modified rows
            DataView modifiedUsers = new DataView(ds.Users, "", "", DataViewRowState.ModifiedCurrent);
            // ModifiedCurrent shows only rows edited since the last AcceptChanges, so both the
            // Current and Original versions can be read for each of them.
            foreach (DataRowView modifiedUser in modifiedUsers)
            {
                // check the admin profile
                if (!modifiedUser.Row["AdminProfileID", DataRowVersion.Current].Equals(modifiedUser.Row["AdminProfileID", DataRowVersion.Original]))
                {
                    // A changed admin profile needs the level of both the new and the old profile:
                    // moving a user between a level-2 and a level-5 profile raises secLevel to 5
                    // in either direction.
                    int adminProfileID = (int)modifiedUser.Row["AdminProfileID", DataRowVersion.Current];
                    if (secLevel < SecurityLevels[adminProfileID])
                        secLevel = SecurityLevels[adminProfileID];

                    adminProfileID = (int)modifiedUser.Row["AdminProfileID", DataRowVersion.Original];
                    if (secLevel < SecurityLevels[adminProfileID])
                        secLevel = SecurityLevels[adminProfileID];

                    // adminProfileID now holds the Original profile, so the flag is set only when
                    // the current user's own previous profile had level 6 or more.
                    if (CurrentUserID.Equals(modifiedUser.Row["UserID"]))
                        if(SecurityLevels[adminProfileID] >= 6)
                            isRemovingSystemAdmin = true;
                }

                // check the Password Policy Enabled field
                byte passwordPolicyEnabledNew = 0;
                // DBNull counts as 0 on both sides, so a change from null to 0 is not treated as a
                // change of the policy flag.
                if (!(modifiedUser.Row["PasswordPolicyEnabled", DataRowVersion.Current] is System.DBNull))
                    passwordPolicyEnabledNew = (byte)modifiedUser.Row["PasswordPolicyEnabled", DataRowVersion.Current];
                byte passwordPolicyEnabledOld = 0;
                if (!(modifiedUser.Row["PasswordPolicyEnabled", DataRowVersion.Original] is System.DBNull))
                    passwordPolicyEnabledOld = (byte)modifiedUser.Row["PasswordPolicyEnabled", DataRowVersion.Original];

                if (passwordPolicyEnabledOld != passwordPolicyEnabledNew)
                {
                    // Toggling another user's password policy needs one level less than that
                    // user's profile, old or new; a change to the current user's own row adds
                    // nothing here.
                    if (!CurrentUserID.Equals(modifiedUser.Row["UserID"]))
                    {
                        int adminProfileID = (int)modifiedUser.Row["AdminProfileID", DataRowVersion.Current];
                        // Keeps secLevel at the larger of itself and the profile level minus one:
                        // with secLevel 3 and a level-5 profile, 4 < 5 so secLevel becomes 4; with
                        // a level-4 profile, 4 < 4 fails and secLevel stays 3.
                        if (secLevel + 1 < SecurityLevels[adminProfileID])
                        {
                            secLevel = SecurityLevels[adminProfileID];
                            secLevel--;
                        }

                        adminProfileID = (int)modifiedUser.Row["AdminProfileID", DataRowVersion.Original];
                        if (secLevel + 1 < SecurityLevels[adminProfileID])
                        {
                            secLevel = SecurityLevels[adminProfileID];
                            secLevel--;
                        }
                    }
                }
                
                // check the locked field
                bool lockedNew = false;
                // Null Locked values count as false, as with the password policy above.
                if (!(modifiedUser.Row["Locked", DataRowVersion.Current] is System.DBNull))
                    lockedNew = (bool)modifiedUser.Row["Locked", DataRowVersion.Current];
                bool lockedOld = false;
                if (!(modifiedUser.Row["Locked", DataRowVersion.Original] is System.DBNull))
                    lockedOld = (bool)modifiedUser.Row["Locked", DataRowVersion.Original];

                if (lockedOld != lockedNew)
                {
                    // Locking or unlocking another user follows the same level-minus-one rule; for
                    // the current user only locking their own account matters, and it is reported
                    // through isSelfDeleting rather than by raising the level.
                    if (!CurrentUserID.Equals(modifiedUser.Row["UserID"]))
                    {
                        int adminProfileID = (int)modifiedUser.Row["AdminProfileID", DataRowVersion.Current];
                        if (secLevel + 1 < SecurityLevels[adminProfileID])
                        {
                            secLevel = SecurityLevels[adminProfileID];
                            secLevel--;
                        }

                        adminProfileID = (int)modifiedUser.Row["AdminProfileID", DataRowVersion.Original];
                        if (secLevel + 1 < SecurityLevels[adminProfileID])
                        {
                            secLevel = SecurityLevels[adminProfileID];
                            secLevel--;
                        }
                    }
                    else if (lockedNew)
                        isSelfDeleting = true;
                }
            }

            // added rows
            DataView addedUsers = new DataView(ds.Users, "", "", DataViewRowState.Added);
            // Added rows have no Original version, so the default Current AdminProfileID is read;
            // a new user requires the full level of their profile.
            foreach (System.Data.DataRowView row in addedUsers)
            {
                int profileID = (int)row.Row["AdminProfileID"];
                if (secLevel < SecurityLevels[profileID])
                    secLevel = SecurityLevels[profileID];
            }

            // deleted rows
            DataView deletedUsers = new DataView(ds.Users, "", "", DataViewRowState.Deleted);
            foreach (System.Data.DataRowView row in deletedUsers)
            {
                // Deleted rows keep only their Original version, and reading the default version
                // of a deleted row throws, hence the explicit Original for both AdminProfileID and
                // UserID.
                int profileID = (int)row.Row["AdminProfileID", DataRowVersion.Original];
                if (secLevel < SecurityLevels[profileID])
                    secLevel = SecurityLevels[profileID];
                if (CurrentUserID.Equals(row.Row["UserID", DataRowVersion.Original]))
                    isSelfDeleting = true;
            }

            return secLevel;
        }


        /// <summary>
        /// Lists the IDs of edited users whose PasswordPolicyEnabled differs between versions. The
        /// comparison uses object Equals, so unlike GetMaxSecurityLevelRequired a change between
        /// DBNull and 0 counts. Added and deleted rows are not checked, and an empty list comes
        /// back when nothing matches.
        /// </summary>
        public ICollection<int> GetUsersWithPasswordPolicyChanged(DataSetUser ds)
        {
            List<int> changedUsers = new List<int>();

            // modified rows
            DataView users = new DataView(ds.Users, "", "", DataViewRowState.ModifiedCurrent);
            foreach (DataRowView user in users)
            {
                // check the Password Policy Enabled field
                if (!user.Row["PasswordPolicyEnabled", DataRowVersion.Current].Equals(user.Row["PasswordPolicyEnabled", DataRowVersion.Original]))
                {
                    changedUsers.Add((int)user.Row["UserID"]);
                }
            }

            return changedUsers;
        }

        /// <summary>
        /// Returns the typed rows of users added since the last AcceptChanges, in view order;
        /// DataRowView.Row hands back the dataset's own rows, so edits to them change ds.
        /// </summary>
        public List<DataSetUser.UsersRow> GetNewUsers(DataSetUser ds)
        {
            List<DataSetUser.UsersRow> newUsers = new List<DataSetUser.UsersRow>();

            // added rows
            DataView users = new DataView(ds.Users, "", "", DataViewRowState.Added);

            for (int i = 0; i < users.Count; i++)
            {
                newUsers.Add((DataSetUser.UsersRow)users[i].Row);                
            }

            return newUsers;
        }

        /// <summary>
        /// Bit flags naming user subtables, combinable with |. The aliases after ALL reuse existing
        /// values, so for example UserSituations and Situations are the same flag, and All equals
        /// ALL with every bit set.
        /// </summary>
        public enum SubtableNames : uint { None = 0, PhoneBook = 1 << 3, NTAccounts = 1 << 4, Situations = 1 << 5, StatusReceivers = 1 << 6, IncomingCallReceivers = 1 << 7, GroupsList = 1 << 8, FileNameList = 1 << 9, SignalRelations = 1 << 10, InternalNumbers = 1 << 11, GroupMembership = 1 << 12, CurrentUserDevices = 1 << 14, ParallelCalls = 1 << 15, IntrusionNumbers = 1 << 16, SubstitutedNumbers = 1 << 17, FaxForwarding = 1<<18, UserEmailAddresses = 1 << 19, ALL = 0xFFFFFFFF,
            // the names the server's callers use for the same sets
            All = ALL, NONE = None, NoSubtables = None, NotSet = None, UserFaxForwarding = FaxForwarding, UserFileNames = FileNameList, UserSituations = Situations }
        /// <summary>
        /// Combines nine single-bit flags; since each bit is distinct, XOR gives the same value as
        /// OR. PhoneBook, Situations, StatusReceivers, IncomingCallReceivers, GroupsList,
        /// FileNameList and SignalRelations are not included.
        /// </summary>
        public static DMUser.SubtableNames embeddedSubTables = DMUser.SubtableNames.NTAccounts ^ DMUser.SubtableNames.InternalNumbers ^ DMUser.SubtableNames.GroupMembership ^ 
			DMUser.SubtableNames.CurrentUserDevices ^ DMUser.SubtableNames.ParallelCalls ^ DMUser.SubtableNames.IntrusionNumbers ^
			DMUser.SubtableNames.SubstitutedNumbers ^ DMUser.SubtableNames.FaxForwarding ^ DMUser.SubtableNames.UserEmailAddresses;

        /// <summary>
        /// Bit flags selecting value lists; aliases share values, so Codecs, CallProfiles and
        /// SCfgCallProfiles all equal ProfileID, and a test for one matches the others.
        /// </summary>
        public enum ValueLists : uint { InternalNumberID = 1, GroupID = 1 << 1, ProfileID = 1 << 2, LocationID = 1 << 3, UserID = 1 << 4, AdminProfileID = 1 << 5, FeatureProfileID = 1 << 6, LocationDefaultPAP = 1 << 7, 
            NotOwnedUsers = 1 << 8, ExternalUsers = 1 << 9, ExternalGroups = 1 << 10, ALL = 0xFFFFFFFF,
            // the names the change log's callers use for the same lists (ID, name)
            Internals = InternalNumberID, Locations = LocationID, SCfgLocations = LocationID, CallProfiles = ProfileID, SCfgCallProfiles = ProfileID,
            Codecs = ProfileID, AdminProfiles = AdminProfileID, FeatureProfile = FeatureProfileID, Features = FeatureProfileID }




        /// <summary>
        /// Replaces ds.PublicNumbersWithOwnersView with a fresh load; unlike the redial and owner
        /// methods, the view and PSK methods do not call rollbackTransaction before wrapping an
        /// error.
        /// </summary>
        public void FillDataSetWithPublicNumberView(DataSetUser ds)
        {
            try
            {
                connectionManager.open();

                try
                {
                    ds.PublicNumbersWithOwnersView.Clear();
                    sqlDataAdapterGetPublicNumbersWithOwners.Fill(ds.PublicNumbersWithOwnersView);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
				throw new SSystemException(e.Message, e);
			}
        }

		/// <summary>
		/// Same pattern for ds.InternalNumbersWithOwnersView, cleared and refilled by its own
		/// adapter.
		/// </summary>
		public void FillDataSetWithInternalNumberView(DataSetUser ds)
		{
			try
			{
				connectionManager.open();

				try
				{
					ds.InternalNumbersWithOwnersView.Clear();
					sqlDataAdapterGetInternalNumbersWithOwnersAndPublicNumberList.Fill(ds.InternalNumbersWithOwnersView);
				}
				finally
				{
					connectionManager.close();
				}
			}
			catch (System.Data.SqlClient.SqlException e)
			{
				throw new UserDbException(e);
			}
			catch (Exception e)
			{
				throw new SSystemException(e.Message, e);
			}
		}

        #region AD management

        /// <summary>
        /// Looks up the user ID related to an owner SID. ExecuteScalar yields null when no row
        /// matches and DBNull for a null column; neither is an int, so both give 0.
        /// </summary>
        public int GetIpPbxUserBySID(string sid)
        {
            try
            {
                connectionManager.open();

                try
                {
                    sqlCommandADOwnerGetIpPbxBySID.Parameters["@OwnerSID"].Value = sid;
                    object result = sqlCommandADOwnerGetIpPbxBySID.ExecuteScalar();
                    if (result is int)
                        return (int)result;
                    else
                        return 0;
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException(e.Message, e);
            }
        }

        /// <summary>
        /// Reverse of GetIpPbxUserBySID: returns the owner SID stored for a user, or an empty
        /// string rather than null when the scalar is not a string.
        /// </summary>
        public string GetIpPbxOwnerSIDByUserID(int UserID)
        {
            try
            {
                connectionManager.open();

                try
                {
                    sqlCommandADOwnerGetOwnerSIDByUserID.Parameters["@UserID"].Value = UserID;
                    object result = sqlCommandADOwnerGetOwnerSIDByUserID.ExecuteScalar();
                    if (result is string)
                        return (string)result;
                    else
                        return "";
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException(e.Message, e);
            }
        }


        /// <summary>
        /// Writes the SID for the user through sqlCommandSetADOwner and returns the affected row
        /// count from ExecuteNonQuery, so 0 means no row was changed.
        /// </summary>
        public int SetOwnerSID(int UserID, string sid)
        {
            try
            {
                connectionManager.open();

                try
                {
                    sqlCommandSetADOwner.Parameters["@OwnerSID"].Value = sid;
                    sqlCommandSetADOwner.Parameters["@UserID"].Value = UserID;
                    return sqlCommandSetADOwner.ExecuteNonQuery();
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException(e.Message, e);
            }
        }
        /// <summary>
        /// Removes the user's owner relation and returns how many rows the command affected.
        /// </summary>
        public int DeleteADOwner(int UserID)
        {
            try
            {
                connectionManager.open();

                try
                {
                    sqlCommandDeleteADOwner.Parameters["@UserID"].Value = UserID;
                    return sqlCommandDeleteADOwner.ExecuteNonQuery();
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException(e.Message, e);
            }
        }

        /// <summary>
        /// Adds an owner relation through a separate command from SetOwnerSID; the returned count
        /// comes from ExecuteNonQuery.
        /// </summary>
        public int AddOwnerSID(int UserID, string sid)
        {
            try
            {
                connectionManager.open();

                try
                {
                    sqlCommandAddOwnerRelation.Parameters["@OwnerSID"].Value = sid;
                    sqlCommandAddOwnerRelation.Parameters["@UserID"].Value = UserID;
                    return sqlCommandAddOwnerRelation.ExecuteNonQuery();
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException(e.Message, e);
            }
        }

        /// <summary>
        /// Reads the adapter's first result table as pairs of an int ID in column 0 and a string in
        /// column 1. A repeated ID makes Dictionary.Add throw ArgumentException, and a DBNull in
        /// either column fails the cast; both reach the general catch and become SSystemException.
        /// </summary>
        public Dictionary<int, string> GetUniqueNTAccountMappings()
        {
            try
            {
                connectionManager.open();

                try
                {
                    DataSet data = new DataSet();
                    sqlDataAdapterUniqueNTAccountMappings.Fill(data, "NTAccounts");

                    // Capacity is preset to the row count so the dictionary does not resize while
                    // filling.
                    Dictionary<int, string> result = new Dictionary<int, string>(data.Tables[0].Rows.Count);
                    
                    foreach (DataRow row in data.Tables[0].Rows)
                        result.Add((int)row[0], (string)row[1]);

                    return result;
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (SqlException e)
            {
                connectionManager.rollbackTransaction();
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                connectionManager.rollbackTransaction();
                throw new SSystemException(e.Message, e);
            }
        }

        #endregion AD management

        #region PSK management

        /// <summary>
        /// Loads PSK rows for one user and type into ds.PSK, cleared first so only the requested
        /// rows remain.
        /// </summary>
        public void FillDataSetWithPSK(DataSetUser ds, int UserID, PSKType type)
        {
            try
            {
                connectionManager.open();

                try
                {
                    ds.PSK.Clear();
                    // The enum is sent as short to match the @Type parameter.
                    sqlDataAdapterPSK.SelectCommand.Parameters["@Type"].Value = (short)type;
                    sqlDataAdapterPSK.SelectCommand.Parameters["@UserID"].Value = UserID;
                    sqlDataAdapterPSK.Fill(ds.PSK);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                throw new SSystemException(e.Message, e);
            }
        }

        /// <summary>
        /// Writes pending changes of ds.PSK back through sqlDataAdapterPSK's insert, update and
        /// delete commands; rows unchanged since the last fill are skipped, and rows saved
        /// successfully are accepted by Update.
        /// </summary>
        public void UpdateDataSetWithPSK(DataSetUser ds)
        {
            try
            {
                connectionManager.open();

                try
                {
                    sqlDataAdapterPSK.Update(ds.PSK);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                throw new UserDbException(e);
            }
            catch (Exception e)
            {
                throw new SSystemException(e.Message, e);
            }
        }

        #endregion PSK management
    }
}
