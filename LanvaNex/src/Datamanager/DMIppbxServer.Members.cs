/*
 * Runs the reads and writes of DMIppbxServer on the connection and connection manager that its
 * constructors set up. For stored-procedure adapters, the input and output parameters are set on
 * the shared adapter, the adapter is filled through DMAdapters with connectionManager, and the
 * outputs are read back after the fill. Signalling data is read with a LINQ DataContext over
 * sqlConnection1 inside DMAdapters.Run, and result columns are mapped onto classes by name. Single
 * columns of table Users are written with parameterised UPDATE commands built per call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Linq;
using LanvaNex.Datamanager.IpPbxServer;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;

namespace LanvaNex.Datamanager
{
    // The members of DMIppbxServer that the server's facades and change management call: number
    // owners and routing through the designer's stored procedures, signal relations, provider
    // and number format profiles, the signalling data, and the user's forwarding and voice mail
    // settings (table Users).
    public partial class DMIppbxServer
    {
        #region Number owners and routing

        /// <summary>
        /// Fills NumberOwnerList with the owners of the number as the calling party sees them
        /// (stored procedure ixtenex_getOwnerListFromNumber); possibleHits gives how many numbers
        /// could still match, isNumberConfiguredOnTrunk whether the number is a trunk's.
        /// </summary>
        public void fillDataSetWithNumberOwnerList(ref DataSetIppbxServer ds, int callingPartyID, CallingPartyType callingPartyType, string number,
            bool includePublicNumbers, bool includeInternalNumbers, bool includeMobilePhoneNumbers, bool includeExternalNumbers,
            out int PossibleHits, out bool IsNumberConfiguredOnTrunk)
        {
            // The parameters belong to the shared adapter and keep the previous call's values, so
            // every input and output is set again here before the fill.
            SqlParameterCollection p = this.sqlDataAdapterNumberOwnerList.SelectCommand.Parameters;
            p["@callingPartyID"].Value = callingPartyID;
            // The enum is sent as its integer value.
            p["@callingPartyType"].Value = (int)callingPartyType;
            p["@number"].Value = number;
            p["@publicNumbers"].Value = includePublicNumbers;
            p["@internalNumbers"].Value = includeInternalNumbers;
            p["@mobileNumbers"].Value = includeMobilePhoneNumbers;
            p["@externalNumbers"].Value = includeExternalNumbers;
            // The output parameters are seeded before the fill. Afterwards they are read with type
            // patterns, so a DBNull result falls back to 0 or false.
            p["@possibleHits"].Value = 0;
            p["@isNumberConfiguredOnAnyTrunk"].Value = false;
            // A ref parameter cannot be captured by a lambda, so ds is copied to a local first.
            // The copy refers to the same DataSet, so the rows still land in the caller's object.
            DataSetIppbxServer target = ds;
            // The fill runs through DMAdapters.Run under connectionManager, with Err.SQLException
            // as the error code.
            DMAdapters.Run(connectionManager, UserDbException.Err.SQLException, () => this.sqlDataAdapterNumberOwnerList.Fill(target.NumberOwnerList));
            // Output values are only available once Fill has finished reading the result. A
            // procedure that sets no count reports 0 possible hits.
            PossibleHits = p["@possibleHits"].Value is int hits ? hits : 0;
            // Only a boxed true counts; false, DBNull or any non-bool value gives false.
            IsNumberConfiguredOnTrunk = p["@isNumberConfiguredOnAnyTrunk"].Value is bool onTrunk && onTrunk;
        }

        /// <summary>
        /// Fills MatchingRoutedNumbers with the routing entries matching the number for the
        /// calling party at the time (stored procedure ixtenex_getMatchingPortBundles); the outs
        /// give how many entries and prefixes could still match and the number routed.
        /// </summary>
        public void fillDataSetWithMatchingRoutedNumbers(ref DataSetIppbxServer ds, int callingPartyID, CallingPartyType callingPartyType,
            string number, string numberServerRepresentation, string callingPartyNumber, DateTime dateTime, bool ReturnAllPossible,
            out int PossibleMatchingEntries, out int PossibleMatchingPrefixes, out string resultingNumber)
        {
            SqlParameterCollection p = this.sqlDataAdapterGetMatchingRoutedNumbers.SelectCommand.Parameters;
            p["@CallingPartyID"].Value = callingPartyID;
            p["@CallingPartyType"].Value = (int)callingPartyType;
            p["@rawNumber"].Value = number;
            p["@number"].Value = number;
            // A null calling number or server representation is sent as DBNull, because a
            // parameter whose Value is null would be treated as not supplied.
            p["@CallingNumber"].Value = (object)callingPartyNumber ?? DBNull.Value;
            p["@DateTimeUTC"].Value = dateTime;
            p["@ReturnAllPossible"].Value = ReturnAllPossible;
            p["@ServerInternalNumberRepresentation"].Value = (object)numberServerRepresentation ?? DBNull.Value;
            p["@possibleHits"].Value = 0;
            p["@possiblePrefixHits"].Value = 0;
            // Seeded with an empty string, so a procedure that leaves it unchanged returns "".
            p["@resultNumber"].Value = "";
            DataSetIppbxServer target = ds;
            DMAdapters.Run(connectionManager, UserDbException.Err.SQLException, () => this.sqlDataAdapterGetMatchingRoutedNumbers.Fill(target.MatchingRoutedNumbers));
            PossibleMatchingEntries = p["@possibleHits"].Value is int hits ? hits : 0;
            PossibleMatchingPrefixes = p["@possiblePrefixHits"].Value is int prefixHits ? prefixHits : 0;
            // Only a non-string result such as DBNull falls back to the input. For example, input
            // "123" with a NULL result yields "123".
            resultingNumber = p["@resultNumber"].Value as string ?? number;
        }

        /// <summary>The IDs of the users owning the number (internal, public or mobile as chosen).</summary>
        public List<int> GetSimpleNumberOwnerList(string number, bool includePublicNumbers, bool includeInternalNumbers, bool includeMobilePhoneNumbers)
        {
            SqlParameterCollection p = this.sqlDataAdapterSimpleNumberOwnerList.SelectCommand.Parameters;
            p["@Number"].Value = number;
            p["@bPublic"].Value = includePublicNumbers;
            p["@bInternal"].Value = includeInternalNumbers;
            p["@bMobile"].Value = includeMobilePhoneNumbers;
            // A standalone DataTable receives the rows, so none of the caller's DataSets are
            // touched.
            DataTable owners = new DataTable();
            DMAdapters.Run(connectionManager, UserDbException.Err.SQLException, () => this.sqlDataAdapterSimpleNumberOwnerList.Fill(owners));
            // Rows with a null UserID are skipped and duplicate IDs removed, so a user who matches
            // through several number kinds appears once. For example, UserIDs 5, 5, null, 7 give 5
            // and 7.
            return owners.Rows.Cast<DataRow>().Where(r => !r.IsNull("UserID")).Select(r => (int)r["UserID"]).Distinct().ToList();
        }

        #endregion

        #region Signal relations

        /// <summary>
        /// The four signal relation readers follow one pattern: set the filter parameters on the
        /// adapter's select command, then fill ds. As with the owner list, these values stay on the
        /// shared adapter between calls.
        /// </summary>
        public void fillDataSetWithSignalRelationsByUserID(ref DataSetIppbxServer ds, int UserID, int SiteID, bool bBothDirections)
        {
            SqlParameterCollection p = this.sqlDataAdapterSignalRelationsByUserID.SelectCommand.Parameters;
            p["@UserID"].Value = UserID;
            p["@SiteID"].Value = SiteID;
            p["@bBothDirections"].Value = bBothDirections;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterSignalRelationsByUserID);
        }

        public void fillDataSetWithSignalRelationsByGroupID(ref DataSetIppbxServer ds, int GroupID, int SiteID, bool bBothDirections)
        {
            SqlParameterCollection p = this.sqlDataAdapterSignalRelationsByGroupID.SelectCommand.Parameters;
            p["@GroupID"].Value = GroupID;
            p["@SiteID"].Value = SiteID;
            p["@bBothDirections"].Value = bBothDirections;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterSignalRelationsByGroupID);
        }

        public void fillDataSetWithSignalRelationsBySigRelID(ref DataSetIppbxServer ds, int SigRelID)
        {
            this.sqlDataAdapterSignalRelationsBySigRelID.SelectCommand.Parameters["@SigRelID"].Value = SigRelID;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterSignalRelationsBySigRelID);
        }

        public void fillDataSetWithSignalRelationsBySiteID(ref DataSetIppbxServer ds, int SiteID, bool bBothDirections)
        {
            SqlParameterCollection p = this.sqlDataAdapterSignalRelationsBySiteID.SelectCommand.Parameters;
            p["@SiteID"].Value = SiteID;
            p["@bBothDirections"].Value = bBothDirections;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterSignalRelationsBySiteID);
        }

        /// <summary>Fills SignalRelationsAggregatedType with the site's relations, one per type.</summary>
        public void fillDataSetWithSignalAggregatedRelationsBySiteID(ref DataSetIppbxServer ds, int SiteID, bool bBothDirections)
        {
            SqlParameterCollection p = this.sqlDataAdapterAllSignalRelationsBySiteIDAggregated.SelectCommand.Parameters;
            p["@SiteID"].Value = SiteID;
            p["@bBothDirections"].Value = bBothDirections;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterAllSignalRelationsBySiteIDAggregated);
        }

        /// <summary>Writes the changed signal relations.</summary>
        public void updateDataSetWithSignalRelations(DataSetIppbxServer ds)
        {
            DMAdapters.Update(connectionManager, ds, this.sqlDataAdapterSignalRelations);
        }

        #endregion

        #region Provider and number format profiles

        /// <summary>An adapter of table ProviderProfiles (where: the condition, with its parameters).</summary>
        internal SqlDataAdapter ProviderProfilesAdapter(string where, params SqlParameter[] parameters)
        {
            // A throwaway DataSetIppbxServer supplies the typed ProviderProfiles table passed to
            // DMAdapters.Table, and the adapter is bound to sqlConnection1.
            // fillDataSetAllProviderProfiles passes a null condition and no parameters.
            return DMAdapters.Table(this.sqlConnection1, new DataSetIppbxServer().ProviderProfiles, "ProviderProfiles", null, where, parameters);
        }

        /// <summary>Fills every provider profile (removed ones too).</summary>
        public void fillDataSetAllProviderProfiles(ref DataSetIppbxServer ds)
        {
            DMAdapters.Fill(connectionManager, ds, ProviderProfilesAdapter(null));
        }

        /// <summary>Fills the provider profile of the provider ID.</summary>
        public void fillDataSetProviderProfilesById(ref DataSetIppbxServer ds, string providerID)
        {
            // The provider ID goes in as an NVarChar parameter referenced by the condition, not as
            // text spliced into the SQL.
            DMAdapters.Fill(connectionManager, ds, ProviderProfilesAdapter("(ProviderID = @ProviderID)",
                new SqlParameter("@ProviderID", SqlDbType.NVarChar) { Value = providerID }));
        }

        /// <summary>Fills the provider profiles (not removed) of the trunk group type.</summary>
        public void fillDataSetProviderProfilesByPortBundleType(ref DataSetIppbxServer ds, PortBundleType portBundleType)
        {
            SqlParameterCollection p = this.sqlDataAdapterProviderProfilesByPortBundleType.SelectCommand.Parameters;
            // The cast to short makes the parameter carry the numeric value as text, for example
            // "2", not the name of the enum member.
            p["@PortBundleType"].Value = ((short)portBundleType).ToString();
            p["@IncludeRemoved"].Value = false;
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterProviderProfilesByPortBundleType);
        }

        /// <summary>Fills every number format profile.</summary>
        public void fillDataSetAllNumberFormatProfiles(ref DataSetIppbxServer ds)
        {
            DMAdapters.Fill(connectionManager, ds, this.sqlDataAdapterAllNumberProfiles);
        }

        /// <summary>Fills the number format profile of the profile ID.</summary>
        public void fillDataSetNumberFormatProfilesByProfileID(ref DataSetIppbxServer ds, string profileID)
        {
            // The filtered adapter is derived from the all-profiles adapter with ProfileID equal
            // to profileID.
            DMAdapters.Fill(connectionManager, ds, SQLFactory.createDA4WithSimpleWhereClause(this.sqlDataAdapterAllNumberProfiles, "ProfileID", profileID));
        }

        #endregion

        #region Signalling data

        /// <summary>Runs the query on the manager's connection and reads its rows into T by column name.</summary>
        private List<T> query<T>(string sql, params object[] parameters)
        {
            List<T> result = null;
            DMAdapters.Run(connectionManager, UserDbException.Err.SQLException, () =>
            {
                // A new DataContext is built on sqlConnection1 for each query and disposed
                // afterwards. ExecuteQuery maps result columns to the members of T by name, and
                // ToList forces the whole read inside the using block, before disposal.
                using (DataContext context = new DataContext(this.sqlConnection1))
                    result = context.ExecuteQuery<T>(sql, parameters).ToList();
            });
            return result;
        }

        public List<Membership> GetAllGroupMemberships()
        {
            return query<Membership>("SELECT UserID, GroupID, Position FROM Membership");
        }

        public List<SignalRelation> GetAllSignalRelations()
        {
            return query<SignalRelation>("SELECT SigRelID, UserId, GroupId, Type, SignalToUserId, SignalToGroupId, SignalToSiteId, SiteId, GlobalID FROM SignalRelations");
        }

        public List<Group> GetAllGroups()
        {
            return query<Group>("SELECT GroupID, Name, Comment, InternalName, IsEveryoneGroup, CallingType, CallingTimeout FROM Groups ORDER BY Name");
        }

        /// <summary>The internal numbers each user may use (with the group's numbers if includeGroups).</summary>
        public List<ixtenex_GetAllowedInternalNumberListResult> GetAllowedInternalNumbers(bool includeGroups)
        {
            // ExecuteQuery turns the {0} placeholder into a SQL parameter holding includeGroups,
            // not into text pasted into the statement.
            return query<ixtenex_GetAllowedInternalNumberListResult>("EXEC dbo.ixtenex_GetAllowedInternalNumberList @IncludeGroups = {0}", includeGroups);
        }

        /// <summary>The internal numbers the user may use, his groups' numbers included.</summary>
        public List<string> GetAllowedInternalNumbers(int UserID)
        {
            // Loads the allowed numbers of every user, groups included, and filters for this user
            // in memory, so each call reads the whole list. A user with no numbers gives an empty
            // list.
            return GetAllowedInternalNumbers(true).Where(n => n.UserID == UserID).Select(n => n.Number).ToList();
        }

        #endregion

        #region User forwarding and voice mail settings

        /// <summary>The forwarding settings of the user; null when there is no such user.</summary>
        public ForwardingConfig GetForwardingConfig(int userID)
        {
            // FirstOrDefault returns null when no row comes back. If the select yields several
            // rows, only the first is kept.
            return query<ForwardingConfig>(ForwardingConfig.SelectByUserID, userID).FirstOrDefault();
        }

        /// <summary>Sets one column of the user's row in table Users to the value.</summary>
        private void setUserValue(int userID, string column, SqlDbType type, object value)
        {
            // The command is built anew for each call and run through DMAdapters.Execute under
            // connectionManager.
            DMAdapters.Execute(connectionManager, UserValueCommand(this.sqlConnection1, userID, column, type, value));
        }

        /// <summary>"UPDATE Users SET column = @Value WHERE (UserID = @UserID)" with the values as parameters.</summary>
        internal static SqlCommand UserValueCommand(SqlConnection connection, int userID, string column, SqlDbType type, object value)
        {
            // The column name goes into the SQL text in brackets because identifiers cannot be
            // parameters; only the value and the user ID are parameters. A null value becomes
            // DBNull, which sets the column to NULL. The setters below pass fixed column names.
            return DMAdapters.Command(connection, "UPDATE Users SET [" + column + "] = @Value WHERE (UserID = @UserID)",
                new SqlParameter("@Value", type) { Value = value ?? DBNull.Value },
                new SqlParameter("@UserID", SqlDbType.Int) { Value = userID });
        }

        /// <summary>
        /// Flags are stored as SmallInt 1 or 0, so true writes 1. A user ID with no row updates
        /// nothing.
        /// </summary>
        public void SetDefaultForwardingEnabled(int userID, bool value) { setUserValue(userID, "DefaultFwd", SqlDbType.SmallInt, (short)(value ? 1 : 0)); }
        /// <summary>
        /// A null number writes NULL through the DBNull fallback in UserValueCommand.
        /// </summary>
        public void SetDefaultForwardingNumber(int userID, string number) { setUserValue(userID, "DefaultFwdNum", SqlDbType.NVarChar, number); }
        public void SetForwardOnBusyEnabled(int userID, bool value) { setUserValue(userID, "FwdOnBusy", SqlDbType.SmallInt, (short)(value ? 1 : 0)); }
        public void SetForwardOnBusyNumber(int userID, string number) { setUserValue(userID, "FwdOnBusyNumber", SqlDbType.NVarChar, number); }
        public void SetForwardOnNoAnswerEnabled(int userID, bool value) { setUserValue(userID, "FwdOnNoAnswer", SqlDbType.SmallInt, (short)(value ? 1 : 0)); }
        public void SetForwardOnNoAnswerNumber(int userID, string number) { setUserValue(userID, "FwdOnNoAnswerNumber", SqlDbType.NVarChar, number); }
        public void SetForwardOnNoAnswerTimeout(int userID, int timeout) { setUserValue(userID, "FwdOnNoAnswerTimeout", SqlDbType.Int, timeout); }
        public void SetEmailAddress(int userID, string emailAddress) { setUserValue(userID, "EMailAddr", SqlDbType.NVarChar, emailAddress); }
        public void SetObleRoPin(int userID, string pin) { setUserValue(userID, "ObleRoPin", SqlDbType.NVarChar, pin); }
        public void SetVoiceMailFile(int userID, string voiceMailFile) { setUserValue(userID, "VoiceMailFile", SqlDbType.NVarChar, voiceMailFile); }
        public void SetVoiceMailRecLen(int userID, int voiceMailRecLen) { setUserValue(userID, "MaxVoiceMailRecLen", SqlDbType.Int, voiceMailRecLen); }

        /// <summary>Counts one more new voice mail for the user; returns the new count.</summary>
        public int IncreaseVoicemail(int userID)
        {
            // The increment and the read happen in one UPDATE with OUTPUT, so the count returned
            // is the value just stored. A NULL count starts from 0: NULL becomes 1, and 4 becomes
            // 5.
            SqlCommand command = DMAdapters.Command(this.sqlConnection1,
                "UPDATE Users SET NewVoicemail = ISNULL(NewVoicemail, 0) + 1 OUTPUT INSERTED.NewVoicemail WHERE (UserID = @UserID)",
                new SqlParameter("@UserID", SqlDbType.Int) { Value = userID });
            object result = DMAdapters.Scalar(connectionManager, command);
            // A null result, as for a user ID with no row, gives 0.
            return result == null ? 0 : (int)result;
        }

        /// <summary>Sets the user's count of new voice mails; returns the count stored.</summary>
        public int SetNewVoicemailNum(int userID, int number)
        {
            // OUTPUT returns the stored value, so for an existing user the result equals number.
            SqlCommand command = DMAdapters.Command(this.sqlConnection1,
                "UPDATE Users SET NewVoicemail = @Value OUTPUT INSERTED.NewVoicemail WHERE (UserID = @UserID)",
                new SqlParameter("@Value", SqlDbType.Int) { Value = number }, new SqlParameter("@UserID", SqlDbType.Int) { Value = userID });
            object result = DMAdapters.Scalar(connectionManager, command);
            // A missing user produces no OUTPUT row, so 0 is returned.
            return result == null ? 0 : (int)result;
        }

        #endregion
    }
}
