/*
 * Loads and saves feature profiles, the features each profile grants and the global feature list,
 * running SQL through DMSqlHelper with a connection string chosen on every call. Every fill goes
 * through Fill, which runs one SELECT on FeatureProfile with an optional WHERE suffix. When the
 * SubtableNames flag asks for it, Fill also runs a SELECT on FeatureProfileEntry narrowed by the
 * same suffix through a subquery. SetProfile and AddMissingFeatures change only the in-memory
 * DataSet, and nothing reaches the database until updateDataSet writes all three tables in one
 * call. AssignUsers and GetFeatureUsage skip the DataSet and run SQL on Users directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LanvaNex.Config;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// Data manager of the feature profiles in <see cref="DataSetFeatureProfile"/>: the profiles
    /// (FeatureProfile), the features each grants (FeatureProfileEntry) and the list of features
    /// the store knows (FeatureList). Written from the callers in the setup (ZenmeDor), the service
    /// (ConfigDataStoreService) and the server core (RenviLix).
    /// </summary>
    public partial class DMFeatureProfiles : System.ComponentModel.Component
    {
        /// <summary>Which child tables a fill takes along with the profiles.</summary>
        [Flags]
        public enum SubtableNames : uint
        {
            /// <summary>
            /// With None, a fill loads only profile rows and leaves FeatureProfileEntry untouched.
            /// </summary>
            None = 0,
            GetFeatureProfileEntryRows = 1,
            /// <summary>
            /// ALL sets every bit, so it passes every flag test in Fill.
            /// </summary>
            ALL = 0xFFFFFFFF,
            All = ALL
        }

        /// <summary>
        /// This is the default for the fillDataSetAll overload that takes no subtables argument. It
        /// is a public static field, so a change made by any caller affects every instance in the
        /// process.
        /// </summary>
        public static SubtableNames embeddedSubTables = SubtableNames.ALL;

        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.Datastore, typeof(DMFeatureProfiles));

        /// <summary>
        /// This stays null when the parameterless constructor is used, and the ConnectionString
        /// property then falls back to the configured string.
        /// </summary>
        private readonly string m_ConnectionString;

        public DMFeatureProfiles()
        {
        }

        public DMFeatureProfiles(string connectionString)
        {
            m_ConnectionString = connectionString;
        }

        /// <summary>
        /// The string is read from the connection once, here, and is kept as a plain string after
        /// that.
        /// </summary>
        public DMFeatureProfiles(SDBConnection connection) : this(connection.ConnectionString(false))
        {
        }

        private string ConnectionString
        {
            // This is evaluated on every access. With no string of its own, each query asks
            // DBConfig.getDBConnectionString() again, and an empty string counts the same as null.
            get { return string.IsNullOrEmpty(m_ConnectionString) ? DBConfig.getDBConnectionString() : m_ConnectionString; }
        }

        private const string SelectProfiles = "SELECT * FROM FeatureProfile";
        private const string SelectEntries = "SELECT * FROM FeatureProfileEntry";

        /// <summary>
        /// The suffix is constant SQL text supplied by the fill methods, while caller values travel
        /// only as parameters, so those values never become part of the SQL text.
        /// </summary>
        private void Fill(DataSetFeatureProfile ds, string where, SubtableNames subtables, params System.Data.SqlClient.SqlParameter[] parameters)
        {
            DMSqlHelper.Fill(ConnectionString, ds.FeatureProfile, SelectProfiles + where, parameters);
            if ((subtables & SubtableNames.GetFeatureProfileEntryRows) != 0)
            {
                // For example, with the ID suffix the entries query becomes "SELECT * FROM
                // FeatureProfileEntry WHERE FeatureProfileID IN (SELECT FeatureProfileID FROM
                // FeatureProfile WHERE FeatureProfileID = @FeatureProfileID)". With an empty
                // suffix every entry is loaded.
                string entries = where.Length == 0 ? SelectEntries : SelectEntries + " WHERE FeatureProfileID IN (SELECT FeatureProfileID FROM FeatureProfile" + where + ")";
                // The entries query gets its own parameter objects with the same names and values,
                // because ADO.NET lets a SqlParameter belong to only one parameter collection at a
                // time.
                var copies = new System.Data.SqlClient.SqlParameter[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                    copies[i] = DMSqlHelper.P(parameters[i].ParameterName, parameters[i].Value);
                DMSqlHelper.Fill(ConnectionString, ds.FeatureProfileEntry, entries, copies);
            }
        }

        public void fillDataSetAll(ref DataSetFeatureProfile ds)
        {
            fillDataSetAll(ref ds, embeddedSubTables);
        }

        public void fillDataSetAll(ref DataSetFeatureProfile ds, SubtableNames subtables)
        {
            Fill(ds, "", subtables);
        }

        public void fillDataSetByFeatureProfileID(ref DataSetFeatureProfile ds, int featureProfileID, SubtableNames subtables)
        {
            Fill(ds, " WHERE FeatureProfileID = @FeatureProfileID", subtables, DMSqlHelper.P("@FeatureProfileID", featureProfileID));
        }

        public void fillDataSetByFeatureProfileName(ref DataSetFeatureProfile ds, string name, SubtableNames subtables)
        {
            Fill(ds, " WHERE Name = @Name", subtables, DMSqlHelper.P("@Name", name));
        }

        /// <summary>The feature profile the user is assigned to.</summary>
        public void fillDataSetByUserID(ref DataSetFeatureProfile ds, int userID, SubtableNames subtables)
        {
            // A user whose FeatureProfileID is NULL, or an unknown UserID, makes the IN list match
            // nothing, so no profile or entry rows are loaded.
            Fill(ds, " WHERE FeatureProfileID IN (SELECT FeatureProfileID FROM Users WHERE UserID = @UserID)", subtables, DMSqlHelper.P("@UserID", userID));
        }

        /// <summary>The profile with its features; null when there is none.</summary>
        public DataSetFeatureProfile.FeatureProfileRow selectSingleEntry(ref DataSetFeatureProfile ds, int featureProfileID)
        {
            // Entries are always loaded here (ALL), whatever embeddedSubTables is set to.
            fillDataSetByFeatureProfileID(ref ds, featureProfileID, SubtableNames.ALL);
            // The lookup searches the DataSet, so a row for that ID already held in ds from an
            // earlier fill is found as well.
            return ds.FeatureProfile.FindByFeatureProfileID(featureProfileID);
        }

        public void FillDataSetWithFeatureList(ref DataSetFeatureProfile ds)
        {
            DMSqlHelper.Fill(ConnectionString, ds.FeatureList, "SELECT * FROM FeatureList");
        }

        /// <summary>How many users each of the profiles is assigned to, in the order given.</summary>
        public int[] GetFeatureUsage(int[] featureProfileIDs)
        {
            // One COUNT query runs per ID. An empty array returns an empty result without touching
            // the database, and an ID that no user has gives 0.
            var result = new int[featureProfileIDs.Length];
            for (int i = 0; i < featureProfileIDs.Length; i++)
                result[i] = Convert.ToInt32(DMSqlHelper.Scalar(ConnectionString, "SELECT COUNT(*) FROM Users WHERE FeatureProfileID = @FeatureProfileID",
                    DMSqlHelper.P("@FeatureProfileID", featureProfileIDs[i])));
            return result;
        }

        /// <summary>Assigns the users to the profile (Users.FeatureProfileID); returns how many users were changed.</summary>
        public int AssignUsers(int featureProfileID, List<int> userIDs)
        {
            // A null or empty list returns 0 before any SQL is built.
            if (userIDs == null || userIDs.Count == 0)
                return 0;
            var parameters = new List<System.Data.SqlClient.SqlParameter> { DMSqlHelper.P("@FeatureProfileID", featureProfileID) };
            var names = new List<string>();
            // Each ID gets its own parameter. For IDs [7, 9] the statement ends in "WHERE UserID
            // IN (@UserID0, @UserID1)", and a repeated ID just adds a second parameter that
            // matches the same row.
            for (int i = 0; i < userIDs.Count; i++)
            {
                names.Add("@UserID" + i);
                parameters.Add(DMSqlHelper.P("@UserID" + i, userIDs[i]));
            }
            return DMSqlHelper.Execute(ConnectionString,
                "UPDATE Users SET FeatureProfileID = @FeatureProfileID WHERE UserID IN (" + string.Join(", ", names) + ")", parameters.ToArray());
        }

        /// <summary>
        /// Adds the profile of that name, or changes it if the DataSet holds it, and makes its
        /// features exactly the given ones. Nothing is written until updateDataSet.
        /// </summary>
        public DataSetFeatureProfile.FeatureProfileRow SetProfile(ref DataSetFeatureProfile ds, string name, string displayName, string description, List<Guid> featureIDs)
        {
            DataSetFeatureProfile.FeatureProfileRow profile = null;
            // Deleted rows are skipped because reading Name on a row in the Deleted state throws.
            // The name comparison is ordinal and case-sensitive.
            foreach (DataSetFeatureProfile.FeatureProfileRow row in ds.FeatureProfile.Rows)
                if (row.RowState != DataRowState.Deleted && row.Name == name) { profile = row; break; }

            if (profile == null)
            {
                // A new profile starts with ReadOnly false, and DisplayName and Description are
                // filled in by the lines below.
                profile = ds.FeatureProfile.NewFeatureProfileRow();
                profile.Name = name;
                profile.ReadOnly = false;
                ds.FeatureProfile.AddFeatureProfileRow(profile);
            }
            // Each value is assigned only when the stored one is null or different, so a value
            // that already matches is not written again.
            if (profile.IsDisplayNameNull() || profile.DisplayName != displayName) profile.DisplayName = displayName;
            if (profile.IsDescriptionNull() || profile.Description != description) profile.Description = description;

            // The set removes duplicate IDs, and a null list counts as empty, which deletes every
            // existing entry of the profile.
            var wanted = new HashSet<Guid>(featureIDs ?? new List<Guid>());
            // For existing features {A, B} and wanted {B, C}: B is removed from the set and kept,
            // and A is not in the set, so it is deleted. C is then left for the loop below.
            foreach (DataSetFeatureProfile.FeatureProfileEntryRow entry in profile.GetFeatureProfileEntryRows())
            {
                if (!wanted.Remove(entry.FeatureID))
                    entry.Delete();
            }
            // This walks the caller's list rather than the set so entries are added in the given
            // order. Removing each ID as it is added stops a repeated ID from being added twice.
            foreach (Guid id in featureIDs ?? new List<Guid>())
            {
                if (wanted.Remove(id))
                    ds.FeatureProfileEntry.AddFeatureProfileEntryRow(profile, id);
            }
            return profile;
        }

        /// <summary>Writes profiles, their features and the feature list.</summary>
        public void updateDataSet(DataSetFeatureProfile ds)
        {
            try
            {
                // Tables are passed with features and profiles ahead of the entries that refer to
                // them.
                DMSqlHelper.Update(ConnectionString,
                    new DMSqlHelper.TableMap(ds.FeatureList),
                    new DMSqlHelper.TableMap(ds.FeatureProfile, null, "FeatureProfileID"),
                    new DMSqlHelper.TableMap(ds.FeatureProfileEntry, null, "EntryID"));
            }
            catch (Exception e)
            {
                // Any failure, SQL or otherwise, leaves as SSystemException with the original
                // exception passed along.
                throw new SSystemException("Update FeatureProfiles failed.", e);
            }
        }

        /// <summary>
        /// Adds every user feature the product knows (FeatureListBase) that the database's
        /// FeatureList lacks. Returns how many were added.
        /// </summary>
        public int CheckFeatureListConfiguration(SDBConnection connection)
        {
            // A separate instance bound to the given connection does the work, so this instance's
            // own connection string plays no part.
            var dm = new DMFeatureProfiles(connection);
            var ds = new DataSetFeatureProfile();
            dm.FillDataSetWithFeatureList(ref ds);
            int added = AddMissingFeatures(ds, FeatureListBase.AllUserFeatureIDs);
            // The database is written only when at least one feature was added.
            if (added > 0)
                dm.updateDataSet(ds);
            ClassTrace.TraceInfo("CheckFeatureListConfiguration", "{0} features added", added);
            return added;
        }

        internal static int AddMissingFeatures(DataSetFeatureProfile ds, IEnumerable<Guid> featureIDs)
        {
            int added = 0;
            foreach (Guid id in featureIDs)
            {
                // Rows added earlier in this loop are found too, so an ID repeated in the input is
                // added and counted once.
                if (ds.FeatureList.FindByFeatureID(id) == null)
                {
                    // A new row gets the ID and null for its second column.
                    ds.FeatureList.AddFeatureListRow(id, null);
                    added++;
                }
            }
            return added;
        }
    }
}
