/*
 * Part of the IP-PBX server's data manager class. It queries and cleans up the database through
 * adapter and command fields that are already set up, and they all share one connectionManager.
 * Most methods follow the same steps: bind the adapter or command to the manager's connection,
 * open it, write the parameter values into the shared command object, then Fill a DataSet or
 * execute a scalar, and close the connection in a finally block. ADO.NET failures are rethrown as
 * UserDbException, with error codes that differ from method to method. The port loaders work in
 * two stages. A public wrapper sets the parameters of a command that selects port ids, then hands
 * that command to a private fillDataSetWithPorts overload, which builds one chain of restricted
 * adapters for the port table and its dependent tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Security.Principal;
using System.Collections.Generic;

using LanvaNex.Factories;

using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Config;
using LanvaNex.Datamanager;


namespace LanvaNex.Datamanager
{
    /// <summary>
    ///   The data manager for the IP-PBX Server database.
    /// </summary>
    public partial class DMIppbxServer
    {
        /// <summary>
        /// Returns a list with all other Users which are the destination of a signla relation from this User.
        /// </summary>
        /// <param name="UserID"> The user id</param>
        /// <param name="signalType">The type of the signal</param>
        /// <param name="bOnlyLocal">True returns local calls, false returns non local calls</param>
        public TUserID[] GetUsersSignalRelationDestinations(int UserID, SignalType signalType, bool bOnlyLocal)
        {
            try
            {
                // Binds the adapter to the manager's connection and then opens it. The finally
                // below closes it on every exit path, including when a catch block rethrows.
                connectionManager.SetConnection(sqlDataAdapterGetSignalDestinations);
                connectionManager.open();
                // The values are written into the shared SelectCommand field, so they stay set
                // after the call returns. Every call overwrites all three parameters before
                // filling.
                sqlDataAdapterGetSignalDestinations.SelectCommand.Parameters["@userID"].Value = UserID;
                // SignalType is passed as its underlying int value, not as its name.
                sqlDataAdapterGetSignalDestinations.SelectCommand.Parameters["@type"].Value = (int)signalType;
                sqlDataAdapterGetSignalDestinations.SelectCommand.Parameters["@bOnlyLocal"].Value = bOnlyLocal;

                DataSet ds = new DataSet();
                // Fill adds a table named Destination to a brand-new DataSet, so Tables[0] below
                // is this result. A query that matches nothing still creates the table, and the
                // method then returns a zero-length array.
                sqlDataAdapterGetSignalDestinations.Fill(ds, "Destination");

                // Each row becomes one TUserID built from its first two columns, both cast
                // directly to int. For example, rows (5, 1) and (9, 1) give a two-element array in
                // row order. A NULL in either column raises InvalidCastException, which neither
                // catch block below converts.
                TUserID[] ret = new TUserID[ds.Tables[0].Rows.Count];
                for (int i = 0; i < ds.Tables[0].Rows.Count; ++i)
                    ret[i] = new TUserID((int)ds.Tables[0].Rows[i][0], (int)ds.Tables[0].Rows[i][1]);

                return ret;
            }
            catch (InvalidOperationException exc)
            {
                // Both ADO.NET failure types become UserDbException with the
                // GeneralDataManagmentStatement code. Only the original message is passed on, so
                // callers need to handle just one exception type.
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
            catch (SqlException exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
            finally
            {
                connectionManager.close();
            }
        }

        /// <summary>
        /// Returns a list with all other Users which has a signal relation where it is the destination.
        /// </summary>
        /// <param name="RecvUserID">The receiving user id</param>
        /// <param name="signalType">The type of the signal</param>
        /// <param name="bOnlyLocal">True returns local calls, false returns non local calls</param>
        public TUserID[] GetUsersSignalRelationSenders(int RecvUserID, SignalType signalType, bool bOnlyLocal)
        {
            try
            {
                // Works like GetUsersSignalRelationDestinations, but is keyed by the receiving
                // user through @RecvUserId on a separate adapter. Each of the two queries
                // therefore keeps its own parameter values between calls.
                connectionManager.SetConnection(sqlDataAdapterGetSignalSenders);
                connectionManager.open();
                sqlDataAdapterGetSignalSenders.SelectCommand.Parameters["@RecvUserId"].Value = RecvUserID;
                sqlDataAdapterGetSignalSenders.SelectCommand.Parameters["@type"].Value = (int)signalType;
                sqlDataAdapterGetSignalSenders.SelectCommand.Parameters["@bOnlyLocal"].Value = bOnlyLocal;

                DataSet ds = new DataSet();
                // The result table is named Sender. Columns 0 and 1 of each row become the TUserID
                // pair, and an empty result gives an empty array.
                sqlDataAdapterGetSignalSenders.Fill(ds, "Sender");

                TUserID[] ret = new TUserID[ds.Tables[0].Rows.Count];
                for (int i = 0; i < ds.Tables[0].Rows.Count; ++i)
                    ret[i] = new TUserID((int)ds.Tables[0].Rows[i][0], (int)ds.Tables[0].Rows[i][1]);

                return ret;
            }
            catch (InvalidOperationException exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
            catch (SqlException exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
            finally
            {
                connectionManager.close();
            }
        }

        private bool CanDialNumber(int UserID, string Number)
        {
            connectionManager.SetConnection(sqlCommandCanDialNumber);
            sqlCommandCanDialNumber.Parameters["@UserID"].Value = UserID;
            sqlCommandCanDialNumber.Parameters["@Number"].Value = Number;

            // ExecuteNonQuery is enough here because only the parameter is read afterwards. Its
            // value is available once the command has completed.
            sqlCommandCanDialNumber.ExecuteNonQuery();
            return (bool)sqlCommandCanDialNumber.Parameters["@RETURN"].Value;
        }

        /// <summary>
        /// Passes nameFilter and showHidden to the phonebook query and loads the rows into the
        /// PBXPhonebook table of the caller's typed DataSet. The object passed in is changed in
        /// place.
        /// </summary>
        public void fillDataSetWithPBXPhonebook(ref DataSetIppbxServer ds, string nameFilter, bool showHidden)
        {
            try
            {
                connectionManager.SetConnection(sqlDataAdapterPBXPhoneBookSP);
                connectionManager.open();
                // Clearing first leaves only this call's rows in the table. Fill alone would add
                // to, or merge by key with, rows left over from an earlier call.
                ds.PBXPhonebook.Clear();
                sqlDataAdapterPBXPhoneBookSP.SelectCommand.Parameters["@userName"].Value = nameFilter;
                sqlDataAdapterPBXPhoneBookSP.SelectCommand.Parameters["@bShowHidden"].Value = showHidden;
                sqlDataAdapterPBXPhoneBookSP.Fill(ds.PBXPhonebook);
            }
            catch (InvalidOperationException exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
            catch (SqlException exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
            finally
            {
                connectionManager.close();
            }
        }
        /// <summary>
        /// Loads NamesByNumber through sqlDataAdapterNamesByNumber, passing the number, the hidden
        /// flag and the user id. The table is cleared first, so results of earlier lookups do not
        /// remain.
        /// </summary>
        public void fillDataSetWithNamesFromNumber
            (ref DataSetIppbxServer ds,
             string numberFilter,
             bool showHidden, int UserID)
        {
            try
            {
                connectionManager.SetConnection(sqlDataAdapterPBXPhoneBookSP);
                connectionManager.open();
                ds.NamesByNumber.Clear();
                sqlDataAdapterNamesByNumber.SelectCommand.Parameters["@Number"].Value = numberFilter;
                sqlDataAdapterNamesByNumber.SelectCommand.Parameters["@bShowHidden"].Value = showHidden;
                sqlDataAdapterNamesByNumber.SelectCommand.Parameters["@UserID"].Value = UserID;
                sqlDataAdapterNamesByNumber.Fill(ds.NamesByNumber);
            }
            catch (InvalidOperationException exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
            catch (SqlException exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
            finally
            {
                connectionManager.close();
            }
        }

        /// <summary>
        /// Removes the device rows recorded against this machine, first those on ports and then
        /// those on users. Both deletes are keyed by System.Environment.MachineName, so rows
        /// written under other machine names are not touched.
        /// </summary>
        public void initDatabase()
        {
            try
            {
                connectionManager.SetConnection(sqlCommandInitDataBase);
                connectionManager.open();

                // Delete all devices on ports for this server
                sqlCommandInitDatabaseDeletePortDevices.Parameters["@Server"].Value = System.Environment.MachineName;
                // If this first delete throws, the second delete is not attempted, even when the
                // error is then swallowed by the "unique" check below.
                sqlCommandInitDatabaseDeletePortDevices.ExecuteNonQuery();

                // Delete all devices on users for this server
                sqlCommandInitDatabaseDeleteUserDevices.Parameters["@Server"].Value = System.Environment.MachineName;
                sqlCommandInitDatabaseDeleteUserDevices.ExecuteNonQuery();
            }
            catch (InvalidOperationException exc)
            {
                // An error whose message contains "unique" is swallowed and the call returns
                // normally. The check uses string.Contains, which is case-sensitive, so a message
                // with only "Unique" is still rethrown. Any other error becomes UserDbException
                // with GeneralError.
                if (!exc.Message.Contains("unique"))
                    throw new UserDbException(UserDbException.Err.GeneralError, exc.Message);
            }
            catch (SqlException exc)
            {
                if (!exc.Message.Contains("unique"))
                    throw new UserDbException(UserDbException.Err.GeneralError, exc.Message);
            }
            finally
            {
                connectionManager.close();
            }
        }

        /// <summary>
        /// Get the current time
        /// </summary>
        /// <returns>The current time</returns>
        public DateTime GetNowUTC()
        {
            try
            {
                connectionManager.open();
                connectionManager.SetConnection(sqlCommandGetUTCDate);
                // The time is the single scalar returned by sqlCommandGetUTCDate, so it comes from
                // the database side, not from this machine's clock. Only a boxed DateTime is
                // accepted; a NULL or any other type leads to the SSystemException below.
                Object obj = sqlCommandGetUTCDate.ExecuteScalar();
                if (obj is DateTime)
                    return (DateTime)obj;
                throw new SSystemException("sqlCommandGetUTCDate failed");
            }
            catch (InvalidOperationException exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralError, exc.Message);
            }
            catch (SqlException exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralError, exc.Message);
            }
            finally
            {
                connectionManager.close();
            }
        }

    
       /// <summary>
        /// Returns the canonical form of this number
        /// </summary>
        /// <param name="Number">The number to make canonical</param>
        /// <param name="LocationID">LocationID of the checking entity, for subtracting local number of foreign numbers and vice versa.</param> 
        public string MakeNumberCanonical(string Number, int LocationID)
        {
            // open is called outside the try, so a failure while opening propagates as thrown and
            // the close in the finally is not reached. Inside the try, every exception is caught
            // by the general handler and rewrapped as GeneralError with the same message. That
            // includes the UserDbException raised below for a non-string result.
            connectionManager.open();
            try
            {
                connectionManager.SetConnection(sqlCommandMakeNumberCanonical);

                sqlCommandMakeNumberCanonical.Parameters["@Number"].Value = Number;
                sqlCommandMakeNumberCanonical.Parameters["@LocationID"].Value = LocationID;

                // The canonical number comes back as a single scalar. A NULL or a non-string value
                // counts as failure.
                Object obj = sqlCommandMakeNumberCanonical.ExecuteScalar();
                if (obj is string)
                    return (string)obj;
                throw new UserDbException(UserDbException.Err.GeneralError, "Unknwon failure in sqlCommandMakeNumberCanonical");
            }
            catch (Exception exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralError, exc.Message);
            }
            finally
            {
                connectionManager.close();
            }
        }

        /// <summary>
        /// Find Users by Name and an existing file (which must start with Name + @).
        /// </summary>
        /// <param name="UserName">The searched username (wildcard * is suported on start and end)</param>
        /// <param name="FileName">The existing filename (exact match)</param>
        /// <returns>A List of found UserIDs</returns>
        public int[] GetUsersByNameAndExistingFile(string UserName, string FileName, string Category, bool bShowHidden, bool bShowPrivate)
        {
            // As in MakeNumberCanonical, open runs before the try. If opening fails, the error is
            // not wrapped and close is not called.
            connectionManager.open();
            try
            {
                List<int> idList = new List<int>();

                connectionManager.SetConnection(sqlDataAdapterUserByNameAndExistingFile);
                sqlDataAdapterUserByNameAndExistingFile.SelectCommand.Parameters["@UserName"].Value = UserName;
                sqlDataAdapterUserByNameAndExistingFile.SelectCommand.Parameters["@FileName"].Value = FileName;
                sqlDataAdapterUserByNameAndExistingFile.SelectCommand.Parameters["@Category"].Value = Category;
                // The scope is always DeviceFile.DeviceScope.SINGLE, passed as its int value;
                // callers cannot choose it.
                sqlDataAdapterUserByNameAndExistingFile.SelectCommand.Parameters["@Scope"].Value = (int)DeviceFile.DeviceScope.SINGLE;
                sqlDataAdapterUserByNameAndExistingFile.SelectCommand.Parameters["@bShowHidden"].Value = bShowHidden;
                sqlDataAdapterUserByNameAndExistingFile.SelectCommand.Parameters["@bShowPrivate"].Value = bShowPrivate;

                DataSet ds = new DataSet();
                sqlDataAdapterUserByNameAndExistingFile.Fill(ds, "Users");

                // Only the first column of each row is read, cast to int and added in row order. A
                // query with no matches returns an empty array.
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    idList.Add((int)row[0]);
                }
                return idList.ToArray();
            }
            catch (Exception exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralError, exc.Message);
            }
            finally
            {
                connectionManager.close();
            }
        }


        /// <summary>
        /// Returns user count
        /// </summary>
        /// <returns>User count in the database</returns>
        public int GetUserCount()
        {
            // open sits outside the try, so a failure to open is not wrapped and skips the
            // finally.
            connectionManager.open();
            try
            {
                connectionManager.SetConnection(sqlCommandGetUserCount);
                Object obj = sqlCommandGetUserCount.ExecuteScalar();
                // The scalar must be a boxed int exactly. A bigint (long) or NULL result falls
                // through to the exception on the next line. That exception is then caught by the
                // general handler below and rewrapped with the same message.
                if (obj is int)
                    return (int)obj;
                throw new UserDbException(UserDbException.Err.GeneralError, "Unknwon failure in sqlCommandGetUserCount");
            }
            catch (SqlException exc)
            {
                // A SqlException is passed whole to the UserDbException(SqlException) constructor,
                // while other exceptions keep only their message. C# rejects a specific catch
                // placed after catch (Exception), so this handler must stay first.
                throw new UserDbException(exc);
            }
            catch (Exception exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralError, exc.Message);
            }
            finally
            {
                connectionManager.close();
            }
        }


        /// <summary>
        /// Converts now into a position in the week and asks the stored command for a minute
        /// offset. It then turns that offset back into a date counted from the Sunday midnight that
        /// starts now's week.
        /// </summary>
        public DateTime GetNextRoutingChangeTime(DateTime now)
        {
            // DayOfWeek numbers the days with Sunday as 0 and Saturday as 6.
            int dayOfWeek = (int)now.DayOfWeek;
            // minOfDay runs from 0 to 1439 and drops seconds: 14:30:59 gives 870, the same as
            // 14:30:00.
            int minOfDay = (now.Hour * 60) + now.Minute;

            try
            {
                // The nested try lets the inner finally close the connection before the outer
                // catch wraps the error. If open itself fails, the error is still wrapped, but
                // close is not called.
                connectionManager.open();
                try
                {
                    connectionManager.SetConnection(sqlCommandGetNextRoutingChangeTime);
                    DataSet ds = new DataSet();
                    sqlCommandGetNextRoutingChangeTime.Parameters["@DayOfWeek"].Value = dayOfWeek;
                    sqlCommandGetNextRoutingChangeTime.Parameters["@MinuteOfDay"].Value = minOfDay;

                    // The command returns minutes counted from Sunday 00:00 of the current week. A
                    // NULL or non-int result goes to the SSystemException below, which passes
                    // through the inner finally and is then wrapped as UserDbException.
                    Object obj = sqlCommandGetNextRoutingChangeTime.ExecuteScalar();
                    if (obj is int)
                    {
                        int result = (int)obj;
                        DateTime next = now;
                        // Worked example: for now = Wednesday 14:30, dayOfWeek is 3. Subtracting 3
                        // days gives Sunday 14:30, and rebuilding with a time of 00:00 gives
                        // Sunday midnight. A result of 5400 minutes (3 days 18 hours) then gives
                        // Wednesday 18:00. Offsets of 10080 or more land in a later week.
                        next = next.Subtract(new TimeSpan(dayOfWeek, 0, 0, 0));

                        // Now next is the date of the last sunday 00:00:00.000
                        next = new DateTime(next.Year, next.Month, next.Day, 0, 0, 0);

                        // Add the minutes foreseen 
                        next = next.Add(new TimeSpan(0, result, 0));
                        return next;
                    }
                    else
                        throw new SSystemException("Error getting next routing chnage time.");
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (Exception exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralError, exc.Message);
            }
        }

        public DateTime GetNextRoutingChangeTime(DateTime now, int PortID)
        {
            int dayOfWeek = (int)now.DayOfWeek;
            int minOfDay = (now.Hour * 60) + now.Minute;

            try
            {
                connectionManager.open();
                try
                {
                    connectionManager.SetConnection(sqlCommandGetNextRoutingChangeTimeForPort);
                    DataSet ds = new DataSet();
                    sqlCommandGetNextRoutingChangeTimeForPort.Parameters["@DayOfWeek"].Value = dayOfWeek;
                    sqlCommandGetNextRoutingChangeTimeForPort.Parameters["@MinuteOfDay"].Value = minOfDay;
                    sqlCommandGetNextRoutingChangeTimeForPort.Parameters["@PortID"].Value = PortID;

                    Object obj = sqlCommandGetNextRoutingChangeTimeForPort.ExecuteScalar();
                    if (obj is int)
                    {
                        int result = (int)obj;
                        DateTime next = now;
                        next = next.Subtract(new TimeSpan(dayOfWeek, 0, 0, 0));

                        // Now next is the date of the last sunday 00:00:00.000
                        next = new DateTime(next.Year, next.Month, next.Day, 0, 0, 0);

                        // Add the minutes foreseen 
                        next = next.Add(new TimeSpan(0, result, 0));
                        return next;
                    }
                    else
                        throw new SSystemException("Error getting next routing chnage time.");
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (Exception exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralError, exc.Message);
            }
        }


        /// <summary>
        /// Get DataSet with valuelists.
        /// </summary>
        /// <param name="valueLists">Selection of valuelists. Can be ORed.</param>
        /// <returns>The DataSet filled with the valuelists.</returns>
        public DataSet getValueLists(ValueLists valueLists)
        {
            // All four adapters are bound up front, even those the flags do not select, so the
            // single open below serves whichever fills actually run.
            connectionManager.SetConnection(sqlDataAdapterValueListGroupID);
            connectionManager.SetConnection(sqlDataAdapterValueListUserID);
            connectionManager.SetConnection(sqlDataAdapterValueListPortBundle);
            connectionManager.SetConnection(sqlDataAdapterValueListPortID);

            DataSet dataSet = new DataSet();
            try
            {
                connectionManager.open();
                // Each flag bit selects one list, and its table is named after the enum member.
                // For example, ValueLists.GroupID | ValueLists.PortID fills two tables, "GroupID"
                // and "PortID", and skips the other two. Passing no bits returns an empty DataSet.
                if ((valueLists & ValueLists.GroupID) != 0)
                    sqlDataAdapterValueListGroupID.Fill(dataSet, ValueLists.GroupID.ToString());
                if ((valueLists & ValueLists.UserID) != 0)
                    sqlDataAdapterValueListUserID.Fill(dataSet, ValueLists.UserID.ToString());
                if ((valueLists & ValueLists.PortBundleID) != 0)
                    sqlDataAdapterValueListPortBundle.Fill(dataSet, ValueLists.PortBundleID.ToString());
                if ((valueLists & ValueLists.PortID) != 0)
                    sqlDataAdapterValueListPortID.Fill(dataSet, ValueLists.PortID.ToString());
                return dataSet;
            }
            catch (Exception exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralError, exc.Message);
            }
            finally
            {
                connectionManager.close();
            }
        }



        /// <summary>
        /// Fill the port selection dataset for the given line group.
        /// </summary>
        /// <param name="ds">The dataset which should be filled.</param>
        /// <param name="PortBundleID">The selected line group.</param>
        /// <param name="CallingPartyID">The id of the calling party (id is "unknown" if = 0).</param>
        /// <param name="CallingPartyType">The type of the calling party.</param>
        /// <param name="CallingNumber">The number of the calling party which is used for number selection.</param>
        /// <param name="CalledNumber">The number which is called</param>
        public void fillDataSetWithPortSelection(ref DataSetIppbxServer ds,
                                                    int PortBundleID,
                                                    int CallingPartyID,
                                                    CallingPartyType CallingPartyType,
                                                    string CallingNumber,
                                                    string CalledNumber)
        {
            try
            {
                // The connection is opened before PortSelection is cleared. An error from either
                // step is wrapped by the outer catch, with no close, because the inner try has not
                // yet started.
                connectionManager.open();
                ds.PortSelection.Clear();
                try
                {
                    sqlDataAdapterPortSelection.SelectCommand.Parameters["@PortBundleID"].Value = PortBundleID;
                    sqlDataAdapterPortSelection.SelectCommand.Parameters["@CallingPartyID"].Value = CallingPartyID;
                    // CallingPartyType is sent as its int value. A CallingPartyID of 0 is passed
                    // unchanged, so the query itself receives the unknown-caller case.
                    sqlDataAdapterPortSelection.SelectCommand.Parameters["@CallingPartyType"].Value = (int)CallingPartyType;
                    sqlDataAdapterPortSelection.SelectCommand.Parameters["@CallingNumber"].Value = CallingNumber;
                    sqlDataAdapterPortSelection.SelectCommand.Parameters["@CalledNumber"].Value = CalledNumber;
                    // Fills the PortSelection table with the rows the stored selection returns for
                    // these five inputs. The inner finally closes the connection before any error
                    // reaches the outer catch.
                    sqlDataAdapterPortSelection.Fill(ds.PortSelection);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (Exception exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
        }

        /// <summary>
        /// Fill the port selection dataset for the given line group.
        /// </summary>
        /// <param name="ds">The dataset which should be filled.</param>
        /// <param name="PortBundleID">The selected line group.</param>
        /// <param name="OriginatingPartyID">The id of the originating party.</param>
        /// <param name="OriginatingPartyType">The type of the originating party.</param>
        /// <param name="OriginatingNumber">The number of the originating party.</param>
        /// <param name="RedirectingPartyID">The id of the redirecting party.</param>
        /// <param name="RedirectingPartyNumber">The number of the redirecting party.</param>
        /// <param name="CalledNumber">The number which is called</param>
        /// <param name="NetworkSrcNumber">The source number from the network.</param>
        public void fillDataSetWithPortSelectionEx(ref DataSetIppbxServer ds,
                                                    int PortBundleID,
                                                    // Originalor stuff
                                                    int OriginatingPartyID,
                                                    CallingPartyType OriginatingPartyType,
                                                    string OriginatingNumber,
                                                    // Redirector stuff
                                                    int RedirectingPartyID,
                                                    string RedirectingPartyNumber,

                                                    string CalledNumber,
                                                    string NetworkSrcNumber
                                                    )
        {
            // The redirecting party's type is always User; no parameter lets the caller supply a
            // different one.
            CallingPartyType RedirectingPartyType = CallingPartyType.User;

            try
            {
                // CallingPartyType.None is rejected before any connection is opened. The
                // SArgumentException is caught by the outer handler and reaches the caller as
                // UserDbException with GeneralDataManagmentStatement.
                if (OriginatingPartyType == CallingPartyType.None)
                    throw new SArgumentException("CallingPartyType.None is not supported");

                connectionManager.open();
                ds.PortSelection.Clear();
                try
                {
                    sqlDataAdapterPortSelectionEx.SelectCommand.Parameters["@PortBundleID"].Value = PortBundleID;

                    // Originator stuff
                    sqlDataAdapterPortSelectionEx.SelectCommand.Parameters["@OriginatingPartyID"].Value = OriginatingPartyID;
                    sqlDataAdapterPortSelectionEx.SelectCommand.Parameters["@OriginatingPartyType"].Value = (int)OriginatingPartyType;
                    sqlDataAdapterPortSelectionEx.SelectCommand.Parameters["@OriginatingNumber"].Value = OriginatingNumber;

                    // Redirector stuff
                    sqlDataAdapterPortSelectionEx.SelectCommand.Parameters["@RedirectingPartyID"].Value = RedirectingPartyID;
                    sqlDataAdapterPortSelectionEx.SelectCommand.Parameters["@RedirectingPartyType"].Value = (int)RedirectingPartyType;
                    sqlDataAdapterPortSelectionEx.SelectCommand.Parameters["@RedirectingNumber"].Value = RedirectingPartyNumber;

                    sqlDataAdapterPortSelectionEx.SelectCommand.Parameters["@CalledNumber"].Value = CalledNumber;
                    sqlDataAdapterPortSelectionEx.SelectCommand.Parameters["@NetworkSrcNumber"].Value = NetworkSrcNumber;
                    // Uses its own adapter but fills the same PortSelection table as
                    // fillDataSetWithPortSelection. Both methods clear that table first, so
                    // whichever runs last determines its contents.
                    sqlDataAdapterPortSelectionEx.Fill(ds.PortSelection);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (Exception exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
        }

        public void fillDataSetWithNTAccounts(ref DataSetIppbxServer ds)
        {
            try
            {
                connectionManager.open();
                ds.SIDNTAccounts.Clear();
                try
                {
                    // Fill(ds) writes to the table named by the adapter's table mappings. The
                    // connection is closed as soon as the fill ends, before the account
                    // translation below, which needs no database access.
                    sqlDataAdapterNTAccounts.Fill(ds);
                }
                finally
                {
                    connectionManager.close();
                }
                foreach (DataSetIppbxServer.SIDNTAccountsRow row in ds.SIDNTAccounts.Rows)
                {
                    try
                    {
                        // The SecurityIdentifier constructor throws on text that is not a SID, and
                        // Translate throws when the SID cannot be mapped. Both cases fall into the
                        // catch below, which handles them per row, so the remaining rows still get
                        // a Name.
                        SecurityIdentifier sid = new SecurityIdentifier(row.NTAccount);
                        if (sid.IsValidTargetType(typeof(System.Security.Principal.NTAccount)))
                            row.Name = ((System.Security.Principal.NTAccount)sid.Translate(typeof(System.Security.Principal.NTAccount))).ToString();
                        else
                            row.Name = row.NTAccount;
                    }
                    catch
                    {
                        row.Name = row.NTAccount; // Should be invalid type
                    }
                }
            }
            catch (Exception exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
        }


        public void fillDataSetWithAlluserNTAccounts(ref DataSetIppbxServer ds)
        {
            try
            {
                connectionManager.open();
                ds.UserNTAccounts.Clear();
                try
                {
                    // Clears UserNTAccounts and fills the DataSet through the adapter's mapping.
                    // Unlike fillDataSetWithNTAccounts, no SID translation is done.
                    sqlDataAdapterAllNtAccounts.Fill(ds);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (Exception exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
        }
       public void fillDataSetWithPorts(ref DataSetIppbxServer ds)
        {
            try
            {
                // Every adapter is bound before the single open, so all six fills below share one
                // connection.
                connectionManager.SetConnection(sqlDataAdapterPorts);
                connectionManager.SetConnection(sqlDataAdapterPortParameters);
                connectionManager.SetConnection(sqlDataAdapterPortBundleParameters);
                connectionManager.SetConnection(sqlDataAdapterPortNumberRanges);
                connectionManager.SetConnection(sqlDataAdapterPortBundleNumberRepls);
                connectionManager.SetConnection(sqlDataAdapterPortPublicNumbers);
                connectionManager.open();
                // Only Port is cleared. The parameter, bundle, number range and public number
                // tables are filled without clearing, so rows from earlier calls are kept, or
                // refreshed by key where the table has one.
                ds.Port.Clear();
                try
                {
                    sqlDataAdapterPorts.Fill(ds.Port);
                    sqlDataAdapterPortParameters.Fill(ds.PortParameters);
                    sqlDataAdapterPortBundleParameters.Fill(ds.PortBundleParameters);
                    sqlDataAdapterPortBundleNumberRepls.Fill(ds.PortBundleLineOutNumRepls);
                    sqlDataAdapterPortNumberRanges.Fill(ds.PortNumberRanges);
                    sqlDataAdapterPortPublicNumbers.Fill(ds.PortPublicNumbers);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (Exception ex)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, ex.Message);
            }
        }

        /// <summary>
        /// Does the same loading as the public overload, but limited to the ports that cmd selects.
        /// foreignTableName qualifies cmd's PortID column; for example, "Port" gives Port.PortID.
        /// SQLFactory.createDA4ForeignSelect combines that key with the base port adapter, and each
        /// dependent adapter is then built from the resulting port adapter rather than from cmd
        /// directly.
        /// </summary>
        private void fillDataSetWithPorts(ref DataSetIppbxServer ds, SqlCommand cmd, string foreignTableName)
        {
            try
            {
                connectionManager.SetConnection(sqlDataAdapterPorts);
                connectionManager.SetConnection(sqlDataAdapterPortParameters);
                connectionManager.SetConnection(sqlDataAdapterPortBundleParameters);
                connectionManager.SetConnection(sqlDataAdapterPortNumberRanges);
                connectionManager.SetConnection(sqlDataAdapterPortBundleNumberRepls);
                connectionManager.SetConnection(sqlDataAdapterPortPublicNumbers);
                // cmd is bound as well, since the restricted adapters built below are derived from
                // it.
                connectionManager.SetConnection(cmd);
                connectionManager.open();
                // As in the public overload, only Port is cleared before the fills.
                ds.Port.Clear();
                try
                {
                    // cmdDA_Ports must be built first, because the five dependent adapters take it
                    // as their source.
                    SqlDataAdapter cmdDA_Ports = SQLFactory.createDA4ForeignSelect(sqlDataAdapterPorts
                        , "Port.PortID", cmd, foreignTableName + ".PortID");
                    cmdDA_Ports.Fill(ds.Port);

                    // Per-port tables match on Port.PortID.
                    SqlDataAdapter cmdDA_PortParams = SQLFactory.createDA4ForeignSelect(sqlDataAdapterPortParameters
                        , "PortParameters.PortID", cmdDA_Ports, "Port.PortID");
                    cmdDA_PortParams.Fill(ds.PortParameters);

                    SqlDataAdapter cmdDA_PortNumbers = SQLFactory.createDA4ForeignSelect(sqlDataAdapterPortNumberRanges
                        , "PortNumberRanges.PortID", cmdDA_Ports, "Port.PortID");
                    cmdDA_PortNumbers.Fill(ds.PortNumberRanges);

                    SqlDataAdapter cmdDA_PortPublicNumbers = SQLFactory.createDA4ForeignSelect(sqlDataAdapterPortPublicNumbers
                        , "PortPublicNumbers.PortID", cmdDA_Ports, "Port.PortID");
                    cmdDA_PortPublicNumbers.Fill(ds.PortPublicNumbers);

                    // The two bundle tables match on PortBundle.PortBundleID instead of on the
                    // port id.
                    SqlDataAdapter cmdDA_PortBundleParams = SQLFactory.createDA4ForeignSelect(sqlDataAdapterPortBundleParameters
                                                            , "PortBundleParameters.PortBundleID", cmdDA_Ports, "PortBundle.PortBundleID");
                    cmdDA_PortBundleParams.Fill(ds.PortBundleParameters);

                    SqlDataAdapter cmdDA_PortBundleLineOutNumberReplacements = SQLFactory.createDA4ForeignSelect(sqlDataAdapterPortBundleNumberRepls
                                                                            , "PortBundleLineOutNumRepls.PortBundleID", cmdDA_Ports, "PortBundle.PortBundleID");
                    cmdDA_PortBundleLineOutNumberReplacements.Fill(ds.PortBundleLineOutNumRepls);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (Exception ex)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, ex.Message);
            }
        }

        /// <summary>
        /// The name is written into the shared command in its own try, because the private overload
        /// wraps only its own errors. The overload call sits outside that try, so the
        /// UserDbException it may throw is not wrapped a second time.
        /// </summary>
        public void fillDataSetWithPortsByName(ref DataSetIppbxServer ds, string name)
        {
            try
            {
                sqlCommandPortIDByName.Parameters["@Name"].Value = name;
            }
            catch (Exception ex)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, ex.Message);
            }
            // "Port" makes the restricting key Port.PortID.
            fillDataSetWithPorts(ref ds, sqlCommandPortIDByName, "Port");
        }
       public void fillDataSetWithPortsBySIPUserID(ref DataSetIppbxServer ds, string SIPUserID)
        {
            try
            {
                // The lookup passes three bundle types as their int values: ISDN_E164,
                // ISDN_Residential and SIP.
                sqlCommandPortIDBySIPUserID.Parameters["@PortBundleType1"].Value = (int)PortBundleType.ISDN_E164;
                sqlCommandPortIDBySIPUserID.Parameters["@PortBundleType2"].Value = (int)PortBundleType.ISDN_Residential;
                sqlCommandPortIDBySIPUserID.Parameters["@PortBundleType3"].Value = (int)PortBundleType.SIP;
                sqlCommandPortIDBySIPUserID.Parameters["@SIPUserID"].Value = SIPUserID;
            }
            catch (Exception ex)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, ex.Message);
            }
            // The restricting key here is PortParameters.PortID, the table this command takes
            // PortID from.
            fillDataSetWithPorts(ref ds, sqlCommandPortIDBySIPUserID, "PortParameters");
        }

        public void fillDataSetWithPortsBySIPUserName(ref DataSetIppbxServer ds, string SIPUserName)
        {
            try
            {
                // An IndexOutOfRangeException from a missing parameter name is wrapped here as
                // UserDbException.
                sqlCommandPortIDBySIPUserName.Parameters["@SIPUserName"].Value = SIPUserName;
            }
            catch (Exception ex)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, ex.Message);
            }
            // As with the SIP user id lookup, the key is PortParameters.PortID.
            fillDataSetWithPorts(ref ds, sqlCommandPortIDBySIPUserName, "PortParameters");
        }

        public void fillDataSetWithPortsByPortID(ref DataSetIppbxServer ds, int PortID)
        {
            try
            {
                // The given id passes through sqlCommandPortIDByPortID like every other filter, so
                // the same restricted chain loads the dependent tables.
                sqlCommandPortIDByPortID.Parameters["@PortID"].Value = PortID;
            }
            catch (Exception ex)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, ex.Message);
            }
            fillDataSetWithPorts(ref ds, sqlCommandPortIDByPortID, "Port");
        }

        

        public void fillDataSetWithPortsByMatchingPublicNumber(ref DataSetIppbxServer ds,
                                                                string publicNumber)
        {
            try
            {
                // The public number is handed to the matching command as given. Which ports match
                // is decided by the stored query, and ports are reached through their rows in
                // PortNumberRanges.
                sqlCommandPortsByMatchingNumber.Parameters["@PublicNumber"].Value = publicNumber;
            }
            catch (Exception ex)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, ex.Message);
            }
            // "PortNumberRanges" makes the restricting key PortNumberRanges.PortID.
            fillDataSetWithPorts(ref ds, sqlCommandPortsByMatchingNumber, "PortNumberRanges");
        }

        public void fillDataSetWithPortsByPortBundleID(ref DataSetIppbxServer ds,
                                                            int PortBundleID)
        {
            try
            {
                // All ports of one bundle are selected through their bundle id, and "Port" below
                // makes the key Port.PortID.
                sqlCommandPortIDByPortBundleID.Parameters["@PortBundleID"].Value = PortBundleID;
            }
            catch (Exception ex)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, ex.Message);
            }
            fillDataSetWithPorts(ref ds, sqlCommandPortIDByPortBundleID, "Port");
        }



        public void fillDataSetWithNumberMappingByUserID(ref DataSetIppbxServer ds, int UserID)
        {
            try
            {
                // NumberMapping is cleared after open and before the fill, so only this user's
                // mapping rows remain.
                connectionManager.open();
                ds.NumberMapping.Clear();
                try
                {
                    sqlDataAdapterUserNumberMapping.SelectCommand.Parameters["@UserID"].Value = UserID;
                    // Fill(ds) writes to the table named by the adapter's table mappings.
                    sqlDataAdapterUserNumberMapping.Fill(ds);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (Exception exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
        }


        /// <summary>
        /// Get matching Publicnumber with specific search priority for the calling user id.
        /// </summary>
        /// <param name="UserID">Calling user id.</param>
        /// <param name="PortID">Calling port id.</param>
        /// <param name="PortBundleID">Calling port bundle id.</param>
        /// <param name="InternalNumber">Number to transform.</param>
        /// <returns>Matching external number if found, null otherwise.</returns>
        public string GetMatchingPublicNumber(int UserID, int PortID, int PortBundleID, string InternalNumber)
        {
            try
            {
                connectionManager.open();
                try
                {
                    sqlCommandMatchingPublicNumber.Parameters["@UserID"].Value = UserID;
                    sqlCommandMatchingPublicNumber.Parameters["@PortID"].Value = PortID;
                    sqlCommandMatchingPublicNumber.Parameters["@PortBundleID"].Value = PortBundleID;
                    sqlCommandMatchingPublicNumber.Parameters["@InternalNumber"].Value = InternalNumber;
                    // @Ret is preset to an empty string. The result itself is taken from
                    // ExecuteScalar, not from this parameter.
                    sqlCommandMatchingPublicNumber.Parameters["@Ret"].Value = "";

                    // Returns null if there is no matching number, but throws exception if proc fails
                    return sqlCommandMatchingPublicNumber.ExecuteScalar() as string;
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (SqlException exc)
            {
                // A SqlException is passed whole to UserDbException; any other exception keeps
                // only its message.
                throw new UserDbException(exc);
            }
            catch (Exception ex)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, ex.Message);
            }
        }

        public void fillDataSetWithLcrRates(ref DataSetIppbxServer ds)
        {
            try
            {
                connectionManager.SetConnection(sqlDataAdapterLCRRates);
                connectionManager.open();

                // Clearing LcrRates before Fill(ds) leaves only the current rates in the table.
                // Fill writes to the table named by the adapter's mapping, and the inner finally
                // closes the connection before any error is wrapped.
                ds.LcrRates.Clear();
                try
                {
                    sqlDataAdapterLCRRates.Fill(ds);
                }
                finally
                {
                    connectionManager.close();
                }
            }
            catch (Exception exc)
            {
                throw new UserDbException(UserDbException.Err.GeneralDataManagmentStatement, exc.Message);
            }
        }

    }
}
