/*
 * Turns the pending changes held in ADO.NET data sets for users, fax channels, feature profiles,
 * internal numbers and port bundles into change-log entries. Each class derives from DMChangeLog
 * and does all its work in its constructor. It stores the source data, then runs a fixed series of
 * Detect methods. These open DataViews filtered by DataViewRowState (Added, Deleted,
 * ModifiedOriginal) and call the inherited AddLogEntry with a kind of change, an object name, and
 * an old and new value as text. Throughout, an added item passes null as the old value and a
 * removed one passes null as the new value. Detection only works while the data sets still carry
 * their row states and original versions, which AcceptChanges would clear.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LanvaNex;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Config;
using System.Data;

namespace LanvaNex.Datamanager.ChangeLog
{
	/// <summary>
	/// Works in one of two modes, chosen by the constructor: across the whole DataSetUser, or for a
	/// single UsersRow. Exactly one of m_cSourceDS and m_cSourceRow is non-null, and the
	/// internal-number counting methods pick their data set from whichever one is set.
	/// </summary>
	internal class UserChangeLog : DMChangeLog
	{
		private static STraceInfo ClassTrace = new STraceInfo(
			new TraceSwitch("ChngLog", "ChngLog", "1"),
			typeof(UserChangeLog));

		private DataSetUser m_cSourceDS;
		private DataSetUser.UsersRow m_cSourceRow;

		/// <summary>
		/// Maps feature profile ID to display name so entries show names instead of IDs. It is
		/// filled before any Detect method runs, because each of them looks IDs up here; a missing
		/// ID only produces an error trace and no entry.
		/// </summary>
		private Dictionary<int, string> m_dictFeatureProfileNames;



		/// <summary>
		/// Whole-set mode: InitFeatureProfileNames must run before the Detect calls, which then run
		/// in this fixed sequence.
		/// </summary>
		internal UserChangeLog(string sUserName, DataSetUser ds)
			: base(sUserName)
		{
			m_cSourceDS = ds;
			m_cSourceRow = null;
			InitFeatureProfileNames();
			DetectAddedUsers();
			DetectModifiedUsers();
			DetectRemovedUsers();
			DetectModifiedConferenceUsers();
		}

		/// <summary>
		/// Single-row mode: only the given row's modifications and its conference numbers are
		/// examined, so users added or deleted elsewhere in the table are not detected. The row's
		/// table must belong to a DataSetUser, since the count methods cast its DataSet to that
		/// type.
		/// </summary>
		internal UserChangeLog(string sUserName, DataSetUser.UsersRow userRow)
			: base(sUserName)
		{
			m_cSourceDS = null;
			m_cSourceRow = userRow;
			InitFeatureProfileNames();
			DetectModifiedUser();
		}

		/// <summary>
		/// Loads the ID/name pairs through DMUser.getValueLists, reading column 0 as int and column
		/// 1 as string from the first table. A different column type throws InvalidCastException,
		/// and a repeated ID makes Dictionary.Add throw ArgumentException; the capacity argument is
		/// only a sizing hint.
		/// </summary>
		private void InitFeatureProfileNames()
		{
			DMUser user = new DMUser();
			DataSet dataSet = user.getValueLists(DMUser.ValueLists.FeatureProfileID);
			m_dictFeatureProfileNames = new Dictionary<int, string>(dataSet.Tables[0].Rows.Count);
			foreach (DataRow profileRow in dataSet.Tables[0].Rows)
			{
				m_dictFeatureProfileNames.Add((int)profileRow[0], (string)profileRow[1]);
			}
		}


		private void DetectRemovedUsers()
		{
			ClassTrace.TraceInfo("DetectRemovedUsers", "()");

			// Deleted rows keep only an Original version, so every column here is read with
			// DataRowVersion.Original; the default version would throw
			// DeletedRowInaccessibleException.
			DataView dataView = new DataView(
				m_cSourceDS.Users,
				"",
				"",
				DataViewRowState.Deleted);

			string sName = "";
			int iFeatureProfileId = 0;
			foreach (DataRowView row in dataView)
			{
				sName = (string)row.Row["Name", DataRowVersion.Original];

				// Each removed user gets up to two entries: first the removal itself, with the
				// name as old value, then the profile it held, with a null new value. If the
				// profile ID is unknown, only the first entry is written.
				AddLogEntry(true,
					KindOfChange.UserChanged_UserRemoved,
					sName,
					sName,
					null);
				iFeatureProfileId = (int)row.Row["FeatureProfileID", DataRowVersion.Original];
				if (m_dictFeatureProfileNames.ContainsKey(iFeatureProfileId))
				{
					AddLogEntry(true,
						KindOfChange.UserChanged_ProfileModified,
						sName,
						m_dictFeatureProfileNames[iFeatureProfileId],
						null);
				}
				else
				{
					ClassTrace.TraceError("DetectModifiedUsers", "Unknown FeatureProfileID");
				}
			}
		}
		private void DetectAddedUsers()
		{
			ClassTrace.TraceInfo("DetectAddedUsers", "()");

			// Added rows have only a Current version, which the plain indexer reads below.
			DataView dataView = new DataView(
				m_cSourceDS.Users,
				"",
				"",
				DataViewRowState.Added);

			string sName;
			int iFeatureProfileId;
			foreach (DataRowView row in dataView)
			{
				sName = (string)row.Row["Name"];
				iFeatureProfileId = (int)row.Row["FeatureProfileID"];
				// The profile entry comes first and the UserAdded entry second. Both are skipped
				// when the profile ID is unknown, so such a user leaves only an error trace.
				if (m_dictFeatureProfileNames.ContainsKey(iFeatureProfileId))
				{
					AddLogEntry(true,
						KindOfChange.UserChanged_ProfileModified,
						sName,
						null,
						m_dictFeatureProfileNames[iFeatureProfileId]);
					AddLogEntry(true,
						KindOfChange.UserChanged_UserAdded,
						sName,
						null,
						sName);
				}
				else
				{
					ClassTrace.TraceError("DetectModifiedUsers", "Unknown FeatureProfileID");
				}
			}
		}

		/// <summary>
		/// Compares the Current and Original versions of each modified user and logs a profile
		/// change and a rename independently, so one row yields zero, one or two entries. A row
		/// modified only in other columns, such as ConferenceUser, yields none here.
		/// </summary>
		private void DetectModifiedUsers( )
		{
			ClassTrace.TraceInfo("DetectModifiedUsers", "()");
			

			DataView dataView = new DataView(
				m_cSourceDS.Users,
				"",
				"",
				DataViewRowState.ModifiedOriginal);

			string sName;
			int iNewFeatureProfileId;
			int iOldFeatureProfileId;
			string sOldName,sNewName;
			
			foreach (DataRowView row in dataView)
			{
				// Equals on the boxed column values compares by value; a plain != between the two
				// object-typed values would compare references instead.
				if (!row.Row["FeatureProfileID", DataRowVersion.Current].Equals(row.Row["FeatureProfileID", DataRowVersion.Original]))
				{
					// The plain indexer reads the Current, i.e. new, name of a modified row.
					sName = (string)row.Row["Name"];
					iNewFeatureProfileId = (int)row.Row["FeatureProfileID", DataRowVersion.Current];
					iOldFeatureProfileId = (int)row.Row["FeatureProfileID", DataRowVersion.Original];

					if (m_dictFeatureProfileNames.ContainsKey(iNewFeatureProfileId) && m_dictFeatureProfileNames.ContainsKey(iOldFeatureProfileId))
					{
						AddLogEntry(true,
							KindOfChange.UserChanged_ProfileModified,
							sName,
							m_dictFeatureProfileNames[iOldFeatureProfileId],
							m_dictFeatureProfileNames[iNewFeatureProfileId]);
					}
					else
					{
						ClassTrace.TraceError("DetectModifiedUsers", "Unknown FeatureProfileID");
					}
				}

				if ( !row.Row["Name",DataRowVersion.Current].Equals(row.Row["Name",DataRowVersion.Original]) )
				{
					ClassTrace.TraceInfo("DetectModifiedUsers", "Found user with modifed user name");
					sNewName = (string)row.Row["Name", DataRowVersion.Current];
					sOldName = (string)row.Row["Name", DataRowVersion.Original];

					// The new name serves as both the entry's object name and its new value, while
					// the old name goes in as the old value.
					AddLogEntry(true, KindOfChange.UserChanged_NameModified, sNewName, sOldName, sNewName);
				}

			}
		}

		/// <summary>
		/// Logs conference-room number counts in three passes: deleted conference users (old count
		/// to null), added ones (null to new count), and existing users whose conference flag or
		/// number count changed. The counts come from the InternalNumbers table of the same data
		/// set, so both tables must still hold their pending changes.
		/// </summary>
		private void DetectModifiedConferenceUsers()
		{
			ClassTrace.TraceInfo("DetectModifiedUsers", "()");

			// All deleted records any way are conference users
			DataView dataView = new DataView(
				m_cSourceDS.Users,
				"ConferenceUser=1",
				"",
				DataViewRowState.Deleted);

			string sName;
			int iUserId;
			int iOldNumberCount;
			foreach (DataRowView row in dataView)
			{
				sName = (string)row.Row["Name", DataRowVersion.Original];
				iUserId = (int)row.Row["UserID", DataRowVersion.Original];
				// OriginalRows includes rows already marked Deleted, so a deleted user's numbers
				// still count here even if they were deleted along with the user.
				iOldNumberCount = GetOldInternalNumberCount(iUserId);
				AddLogEntry(true, KindOfChange.ConferenceRoom_Modified, sName, iOldNumberCount.ToString(), null);
			}

			// All added records any way are conference users
			dataView = new DataView(
				m_cSourceDS.Users,
				"ConferenceUser=1",
				"",
				DataViewRowState.Added);
			foreach (DataRowView row in dataView)
			{
				// An added row has only a Current version, so both columns are read from it.
				sName = (string)row.Row["Name", DataRowVersion.Current];
				iUserId = (int)row.Row["UserID", DataRowVersion.Current];
				int iNewInternaNumberCount = GetNewInternalNumberCount(iUserId);
				AddLogEntry(true, KindOfChange.ConferenceRoom_Modified, sName, null, iNewInternaNumberCount.ToString());
			}

			// Unchanged and modified users, filtered below on both versions of the conference flag
			dataView = new DataView(
				m_cSourceDS.Users,
				"",
				"",
				DataViewRowState.Unchanged|DataViewRowState.ModifiedOriginal);
			bool bOldConf;
			bool bNewConf;
			// For Unchanged rows, the Original and Current versions are equal, so only
			// ModifiedOriginal rows can differ in the flag. Rows that neither were nor are
			// conference users are skipped before any counting.
			foreach (DataRowView row in dataView)
			{
				bOldConf = (bool)row.Row["ConferenceUser", DataRowVersion.Original];
				bNewConf = (bool)row.Row["ConferenceUser", DataRowVersion.Current];
				if (!bOldConf && !bNewConf)
					continue;
				sName = (string)row.Row["Name",DataRowVersion.Current];
				ClassTrace.TraceVerbose("DetectModifiedUsers", "Conference user {0} changed. Old {1} new {2}", sName, bOldConf, bNewConf);

				iUserId = (int)row.Row["UserID", DataRowVersion.Current];
				iOldNumberCount = GetOldInternalNumberCount(iUserId);
				int iNewNumberCount = GetNewInternalNumberCount(iUserId);

				// An entry is written only when the count or the flag changed, and the three
				// blocks below cover disjoint flag cases, so at most one entry per row. For
				// example, a conference user going from 2 numbers to 3 gives old 2, new 3. A user
				// who stops being a conference user with 2 numbers gives old 2, new null. A user
				// who becomes one with 1 number gives null, 1.
				if (iOldNumberCount != iNewNumberCount || bOldConf != bNewConf)
				{
					if (bOldConf && !bNewConf)
					{
						// ConferenceUser removed. User was removed
						AddLogEntry(true, KindOfChange.ConferenceRoom_Modified, sName, iOldNumberCount.ToString(), null );
					}
					if (!bOldConf)
					{
						if (bNewConf)
						{
							AddLogEntry(true, KindOfChange.ConferenceRoom_Modified, sName, null, iNewNumberCount.ToString());
						}
					}
					if (bOldConf)
					{
						if ( bNewConf)
						{
							AddLogEntry(true, KindOfChange.ConferenceRoom_Modified, sName, iOldNumberCount.ToString(), iNewNumberCount.ToString());
						}
					}
				}
			}
		}

		/// <summary>
		/// Single-row counterpart of DetectModifiedUsers and of the third pass of
		/// DetectModifiedConferenceUsers, restricted by a row filter on the row's UserID.
		/// </summary>
		private void DetectModifiedUser()
		{
			ClassTrace.TraceInfo("DetectModifiedUser", "()");

			bool bOldConf = false;
			bool bNewConf = false;

			// The filter text is built by concatenating the integer ID, e.g. UserID=42. If the row
			// is not modified, this view is empty and only the conference pass below can log.
			DataView dataView = new DataView(
				m_cSourceRow.Table,
				"UserID="+m_cSourceRow.UserID,
				"",
				DataViewRowState.ModifiedOriginal);

			string sName;
			int iNewFeatureProfileId;
			int iOldFeatureProfileId;
			string sOldName, sNewName;

			foreach (DataRowView row in dataView)
			{
				if (!row.Row["FeatureProfileID", DataRowVersion.Current].Equals(row.Row["FeatureProfileID", DataRowVersion.Original]))
				{
					ClassTrace.TraceInfo("DetectModifiedUsers", "Found user with modifed featrue profile");
					sName = (string)row.Row["Name"];
					iNewFeatureProfileId = (int)row.Row["FeatureProfileID", DataRowVersion.Current];
					iOldFeatureProfileId = (int)row.Row["FeatureProfileID", DataRowVersion.Original];

					if (m_dictFeatureProfileNames.ContainsKey(iNewFeatureProfileId) && m_dictFeatureProfileNames.ContainsKey(iOldFeatureProfileId))
					{
						AddLogEntry(true,
							KindOfChange.UserChanged_ProfileModified,
							sName,
							m_dictFeatureProfileNames[iOldFeatureProfileId],
							m_dictFeatureProfileNames[iNewFeatureProfileId]);
					}
					else
					{
						ClassTrace.TraceError("DetectModifiedUsers", "Unknown FeatureProfileID");
					}
				}

				if (!row.Row["Name", DataRowVersion.Current].Equals(row.Row["Name", DataRowVersion.Original]))
				{
					ClassTrace.TraceInfo("DetectModifiedUsers", "Found user with modifed user name");
					sNewName = (string)row.Row["Name", DataRowVersion.Current];
					sOldName = (string)row.Row["Name", DataRowVersion.Original];

					AddLogEntry(true, KindOfChange.UserChanged_NameModified, sNewName, sOldName, sNewName);
				}

			}

			// The user's row whether or not it is or was a conference user
			dataView = new DataView(
				m_cSourceRow.Table,
				"UserID="+m_cSourceRow.UserID,
				"",
				DataViewRowState.Unchanged | DataViewRowState.ModifiedOriginal);

			// Unchanged is included so that a user whose own row is untouched, but whose internal
			// numbers changed, is still checked.
			foreach (DataRowView row in dataView)
			{
				bOldConf = (bool)row.Row["ConferenceUser", DataRowVersion.Original];
				bNewConf = (bool)row.Row["ConferenceUser", DataRowVersion.Current];
				sName = (string)row.Row["Name"];
				ClassTrace.TraceVerbose("DetectModifiedUser", "Conference user {0} changed. Old {1} new {2}", sName, bOldConf, bNewConf);

				if (bOldConf || bNewConf)
				{

					int iOldNumberCount = GetOldInternalNumberCount(m_cSourceRow.UserID);
					int iNewNumberCount = GetNewInternalNumberCount(m_cSourceRow.UserID);

					// Only a changed number count leads to an entry here; a flag change with equal
					// old and new counts writes nothing. For example, flag true before and after
					// with counts 1 and 2 gives old 1, new 2.
					if (iOldNumberCount != iNewNumberCount)
					{
						if (bOldConf && !bNewConf)
						{
							// ConferenceUser removed. User was removed
							AddLogEntry(true, KindOfChange.ConferenceRoom_Modified, sName, iOldNumberCount.ToString(), null);
						}
						if (!bOldConf)
						{
							if (bNewConf)
							{
								AddLogEntry(true, KindOfChange.ConferenceRoom_Modified, sName, null, iNewNumberCount.ToString());
							}
						}
						if (bOldConf)
						{
							if (bNewConf)
							{
								AddLogEntry(true, KindOfChange.ConferenceRoom_Modified, sName, iOldNumberCount.ToString(), iNewNumberCount.ToString());
							}
						}
					}
				}
			}
			ClassTrace.TraceInfo("DetectModifiedUser", "done");
		}

		/// <summary>
		/// Counts the user's internal number rows as they were before the pending changes.
		/// OriginalRows covers Unchanged, ModifiedOriginal and Deleted rows, but not Added ones.
		/// For example, 2 stored numbers, with one deleted and one added, gives 2 here and 2 from
		/// GetNewInternalNumberCount.
		/// </summary>
		private int GetOldInternalNumberCount(int UserID)
		{
			DataSetUser ds;
			if (m_cSourceDS == null)
			{
				// In single-row mode, the data set is reached through the row's table; the cast
				// throws InvalidCastException if it is not a DataSetUser.
				ds = (DataSetUser)m_cSourceRow.Table.DataSet;
			}
			else
			{
				ds = m_cSourceDS;
			}

			DataView dataView = new DataView(
				ds.InternalNumbers,
				"UserID="+UserID,
				"",
				DataViewRowState.OriginalRows);


			return dataView.Count;
		}

		/// <summary>
		/// CurrentRows covers Unchanged, Added and ModifiedCurrent rows, so deleted numbers drop
		/// out and added ones count.
		/// </summary>
		private int GetNewInternalNumberCount(int UserID)
		{
			DataSetUser ds;
			if (m_cSourceDS == null)
			{
				ds = (DataSetUser)m_cSourceRow.Table.DataSet;
			}
			else
			{
				ds = m_cSourceDS;
			}

			DataView dataView = new DataView(
				ds.InternalNumbers,
				"UserID=" + UserID,
				"",
				DataViewRowState.CurrentRows);

			return dataView.Count;
		}

	}

	/// <summary>
	/// Logs added and removed fax channels by name; modified channel rows are not examined.
	/// </summary>
	internal class FaxChangeLog : DMChangeLog
	{
		private static STraceInfo ClassTrace = new STraceInfo(
		   new TraceSwitch("ChngLog", "ChngLog", "1"),
		   typeof(UserChangeLog));

		private DataSetFaxServer m_cSourceDS;

		internal FaxChangeLog(string sUserName, DataSetFaxServer ds)
			: base(sUserName)
		{
			m_cSourceDS = ds;
			DetectAddedChannels();
			DetectRemovedChannels();
		}

		private void DetectRemovedChannels()
		{
			ClassTrace.TraceInfo("DetectRemovedChannels", "()");

			DataView dataView = new DataView(
				m_cSourceDS.FaxChannels,
				"",
				"",
				DataViewRowState.Deleted);

			string sName;

			foreach (DataRowView row in dataView)
			{
				sName = (string)row.Row["Name", DataRowVersion.Original];
				// The channel name serves as both the object name and the old value, and the new
				// value is null.
				AddLogEntry(true, KindOfChange.FaxChanged_ChannelRemoved, sName, sName,null);
			}
		}

		private void DetectAddedChannels()
		{
			ClassTrace.TraceInfo("DetectAddedChannels", "()");

			DataView dataView = new DataView(
				m_cSourceDS.FaxChannels,
				"",
				"",
				DataViewRowState.Added);

			string sName;

			foreach (DataRowView row in dataView)
			{
				sName = (string)row.Row["Name", DataRowVersion.Current];
				AddLogEntry(true, KindOfChange.FaxChanged_ChannledAdded, sName, null, sName);
			}
		}

	}

	/// <summary>
	/// Logs feature entries added to or removed from profiles, plus MaxUsers and name changes of
	/// profiles. Added and removed profiles themselves are logged as MaxUsers changes from or to
	/// null.
	/// </summary>
	internal class FeatureProfileChangeLog : DMChangeLog
	{
		private static STraceInfo ClassTrace = new STraceInfo(
		   new TraceSwitch("ChngLog", "ChngLog", "1"),
		   typeof(FeatureProfileChangeLog));

		private DataSetFeatureProfile m_cSourceDS;
		/// <summary>
		/// ID to name for every profile row, deleted ones included, so features removed together
		/// with their profile can still be attributed to it.
		/// </summary>
		private Dictionary<int, string> m_dictFeatureProfileNames;

		/// <summary>
		/// Feature catalogue built from AllUserFeatureIDs. One static instance is shared by all
		/// these change logs and is read by casting it to a Guid-keyed Feature dictionary.
		/// </summary>
		internal class FeatureList : FeatureListBase
		{
			internal FeatureList()
				: base(AllUserFeatureIDs)
			{
			}
		};

		private static FeatureList ms_cFeatureList = new FeatureList();


		/// <summary>
		/// FillFeatureNames must come first, since every Detect method resolves profile IDs through
		/// its dictionary.
		/// </summary>
		internal FeatureProfileChangeLog(string sUserName, DataSetFeatureProfile ds)
			: base(sUserName)
		{
			m_cSourceDS = ds;
			FillFeatureNames();
			DetectRemovedFeatures();
			DetectAddedFeatures();
			DetectAddedFeatureProfiles();
			DetectModifiedFeatureProfiles();
			DetectRemovedFeatureProfiles();
		}

		private void FillFeatureNames()
		{
			m_dictFeatureProfileNames = new Dictionary<int, string>(m_cSourceDS.FeatureProfile.Rows.Count);

			// Non-deleted rows are read through the typed Name property, which gives the Current
			// name, so a renamed profile is listed under its new name.
			foreach (DataSetFeatureProfile.FeatureProfileRow profileRow in m_cSourceDS.FeatureProfile.Rows)
			{
				if (profileRow.RowState != DataRowState.Deleted)
				{
					m_dictFeatureProfileNames.Add(profileRow.FeatureProfileID, profileRow.Name);
				}
			}
			// Deleted rows are added separately from their Original version. Dictionary.Add throws
			// ArgumentException if a deleted row and a live row share an ID.
			DataView dataView = new DataView(
				m_cSourceDS.FeatureProfile,
				"",
				"",
				DataViewRowState.Deleted);
			string sName;
			int iFeaturProfileId;
			foreach (DataRowView row in dataView)
			{
				sName = (string)row.Row["Name", DataRowVersion.Original];
				iFeaturProfileId = (int)row.Row["FeatureProfileID", DataRowVersion.Original];
				m_dictFeatureProfileNames.Add(iFeaturProfileId, sName);
			}
		}

		private void DetectRemovedFeatures()
		{
			ClassTrace.TraceInfo("DetectRemovedFeatures", "()");

			DataView dataView = new DataView(
				m_cSourceDS.FeatureProfileEntry,
				"",
				"",
				DataViewRowState.Deleted);

			int iFeatureProfileId;
			string sFeatureName;
			foreach (DataRowView row in dataView)
			{
				iFeatureProfileId = (int)row.Row["FeatureProfileID", DataRowVersion.Original];
				if (m_dictFeatureProfileNames.ContainsKey(iFeatureProfileId))
				{
					// An unknown FeatureID makes the dictionary indexer throw
					// KeyNotFoundException, which is not caught in this method.
					sFeatureName = ((Dictionary<Guid, Feature>)ms_cFeatureList)[(Guid)row.Row["FeatureID", DataRowVersion.Original]].NameLocalized;

					AddLogEntry(
						true,
						KindOfChange.ProfileChanged_FeatureRemoved,
						m_dictFeatureProfileNames[iFeatureProfileId],
						sFeatureName,
						null);
				}
				else
				{
					ClassTrace.TraceError("DetectRemovedFeatures", "Unknown FeatureProfileID");
				}
			}
		}

		private void DetectAddedFeatures()
		{
			ClassTrace.TraceInfo("DetectAddedFeatures", "()");

			DataView dataView = new DataView(
				m_cSourceDS.FeatureProfileEntry,
				"",
				"",
				DataViewRowState.Added);

			int iFeatureProfileId;
			string sFeatureName;
			foreach (DataRowView row in dataView)
			{
				iFeatureProfileId = (int)row.Row["FeatureProfileID", DataRowVersion.Current];
				if (m_dictFeatureProfileNames.ContainsKey(iFeatureProfileId))
				{
					sFeatureName = ((Dictionary<Guid, Feature>)ms_cFeatureList)[(Guid)row.Row["FeatureID", DataRowVersion.Current]].NameLocalized;

					AddLogEntry(
						true,
						KindOfChange.ProfileChanged_FeatureAdded,
						m_dictFeatureProfileNames[iFeatureProfileId],
						null,
						sFeatureName);
				}
				else
				{
					ClassTrace.TraceError("DetectAddedFeatures", "Unknown FeatureProfileID");
				}
			}
		}


		private void DetectModifiedFeatureProfiles()
		{
			ClassTrace.TraceInfo("DetectModifiedFeatureProfiles", "()");

			DataView dataView = new DataView(
				m_cSourceDS.FeatureProfile,
				"",
				"",
				DataViewRowState.ModifiedOriginal);

			int iFeatureProfileId;
			int iMaxUsersNew;
			int iMaxUsersOld;
			string sNewName;
			string sOldName;
			foreach (DataRowView row in dataView)
			{
				// DBNull and an int compare unequal through Equals, so setting or clearing
				// MaxUsers counts as a change, and DBNull is then logged as 0. For example,
				// Original DBNull and Current 10 give old 0, new 10; two DBNull versions compare
				// equal and log nothing.
				if (!row.Row["MaxUsers", DataRowVersion.Current].Equals(row.Row["MaxUsers", DataRowVersion.Original]))
				{
					iFeatureProfileId = (int)row.Row["FeatureProfileID", DataRowVersion.Current];
					if (m_dictFeatureProfileNames.ContainsKey(iFeatureProfileId))
					{
						iMaxUsersNew = 0;
						if (!(row.Row["MaxUsers", DataRowVersion.Current] is DBNull))
						{
							iMaxUsersNew = (int)row.Row["MaxUsers", DataRowVersion.Current];
						}

						iMaxUsersOld = 0;
						if (!(row.Row["MaxUsers", DataRowVersion.Original] is DBNull))
						{
							iMaxUsersOld = (int)row.Row["MaxUsers", DataRowVersion.Original];
						}

						AddLogEntry(
							true,
							KindOfChange.ProfileChanged_MaxUsersModified,
							m_dictFeatureProfileNames[iFeatureProfileId],
							iMaxUsersOld.ToString(),
							iMaxUsersNew.ToString());
					}
					else
					{
						ClassTrace.TraceError("DetectModifiedFeatureProfiles", "Unknown FeatureProfileID");
					}
				}

				if (!row.Row["Name", DataRowVersion.Current].Equals(row.Row["Name", DataRowVersion.Original]))
				{
					iFeatureProfileId = (int)row.Row["FeatureProfileID", DataRowVersion.Current];
					if (m_dictFeatureProfileNames.ContainsKey(iFeatureProfileId))
					{
						sNewName = (string)row.Row["Name", DataRowVersion.Current];
						sOldName = (string)row.Row["Name", DataRowVersion.Original];
						// The object name comes from the dictionary, which holds the Current name,
						// so it equals the new value passed after it.
						AddLogEntry(true, KindOfChange.ProfileChanged_NameModified, m_dictFeatureProfileNames[iFeatureProfileId], sOldName, sNewName);
					}
					else
					{
						ClassTrace.TraceError("DetectModifiedFeatureProfiles", "Unknown FeatureProfileID");
					}
				}

			}
		}

		private void DetectAddedFeatureProfiles()
		{
			ClassTrace.TraceInfo("DetectAddedFeatureProfiles", "()");

			// A new profile is logged as a MaxUsers change from null to its limit, or to 0 when
			// MaxUsers is DBNull.
			DataView dataView = new DataView(
				m_cSourceDS.FeatureProfile,
				"",
				"",
				DataViewRowState.Added);

			int iFeatureProfileId;
			int iMaxUsers;

			foreach (DataRowView row in dataView)
			{
				iFeatureProfileId = (int)row.Row["FeatureProfileID", DataRowVersion.Current];
				if (m_dictFeatureProfileNames.ContainsKey(iFeatureProfileId))
				{
					iMaxUsers = 0;
					if (!(row.Row["MaxUsers", DataRowVersion.Current] is DBNull))
					{
						iMaxUsers = (int)row.Row["MaxUsers", DataRowVersion.Current];
					}

					AddLogEntry(
						true,
						KindOfChange.ProfileChanged_MaxUsersModified,
						m_dictFeatureProfileNames[iFeatureProfileId],
						null,
						iMaxUsers.ToString());
				}
				else
				{
					ClassTrace.TraceError("DetectAddedFeatureProfiles", "Unknown FeatureProfileID");
				}
			}
		}

		private void DetectRemovedFeatureProfiles()
		{
			ClassTrace.TraceInfo("DetectDeleteFeatureProfiles", "()");

			// A removed profile is logged as a MaxUsers change from its original limit (0 when
			// DBNull) to null.
			DataView dataView = new DataView(
				m_cSourceDS.FeatureProfile,
				"",
				"",
				DataViewRowState.Deleted);

			int iFeatureProfileId;
			int iMaxUsers;

			foreach (DataRowView row in dataView)
			{
				iFeatureProfileId = (int)row.Row["FeatureProfileID", DataRowVersion.Original];
				if (m_dictFeatureProfileNames.ContainsKey(iFeatureProfileId))
				{
					iMaxUsers = 0;
					if (!(row.Row["MaxUsers", DataRowVersion.Original] is DBNull))
					{
						iMaxUsers = (int)row.Row["MaxUsers", DataRowVersion.Original];
					}

					AddLogEntry(
						true,
						KindOfChange.ProfileChanged_MaxUsersModified,
						m_dictFeatureProfileNames[iFeatureProfileId],
						iMaxUsers.ToString(),
						null);
				}
				else
				{
					ClassTrace.TraceError("DetectDeleteFeatureProfiles", "Unknown FeatureProfileID");
				}
			}
		}
	}

	/// <summary>
	/// Tracks conference rooms per conference user. Each added or deleted number row whose UserID
	/// is in the conference-user dictionary adjusts that user's tally through AddRoom or
	/// RemoveRoom, and afterwards every user marked HasBeenChanged gets one entry with its original
	/// and current room counts.
	/// </summary>
	internal class InternalNumberChangeLog : DMChangeLog
	{
		private static STraceInfo ClassTrace = new STraceInfo(
		   new TraceSwitch("ChngLog", "ChngLog", "1"),
		   typeof(InternalNumberChangeLog));

		private DataSetInternalNumbers m_cSourceDS;

		private Dictionary<int, ConferenceUser> m_dictConferenceUsers;

		internal InternalNumberChangeLog(string sUserName, DataSetInternalNumbers ds, ConnectionManager cm)
			: base(sUserName)
		{
			m_cSourceDS = ds;
			// The dictionary comes from GetConferenceUserFromDatabase through the connection
			// manager. Both Detect passes must run before the loop below so that the tallies
			// include every pending addition and deletion.
			m_dictConferenceUsers = GetConferenceUserFromDatabase(cm);
			
			DetectAddedNumbers();
			DetectRemovedNumbers();

			foreach( ConferenceUser cf in m_dictConferenceUsers.Values )
			{
				if( cf.HasBeenChanged )
				{
					AddLogEntry( true, KindOfChange.ConferenceRoom_Modified, cf.Name, cf.OrigNumberRooms.ToString(), cf.NumberRooms.ToString() );
				}
			}
		}

		
		private void DetectRemovedNumbers()
		{
			ClassTrace.TraceInfo("DetectRemovedNumbers", "()");

			DataView dataView = new DataView(
				m_cSourceDS.InternalNumbers,
				"",
				"",
				DataViewRowState.Deleted);

			int iUserId;

			foreach (DataRowView row in dataView)
			{
				// Number rows with a DBNull UserID, and rows of users not in the conference
				// dictionary, are skipped.
				if (!(row.Row["UserID", DataRowVersion.Original] is DBNull))
				{
					iUserId = (int)row.Row["UserID", DataRowVersion.Original];
					if (m_dictConferenceUsers.ContainsKey(iUserId))
					{
						m_dictConferenceUsers[iUserId].RemoveRoom();
					}
				}
			}
		}
		private void DetectAddedNumbers()
		{
			ClassTrace.TraceInfo("DetectAddedNumbers", "()");

			DataView dataView = new DataView(
				m_cSourceDS.InternalNumbers,
				"",
				"",
				DataViewRowState.Added);

			int iUserId;

			foreach (DataRowView row in dataView)
			{
				if (!(row.Row["UserID", DataRowVersion.Current] is DBNull))
				{
					iUserId = (int)row.Row["UserID", DataRowVersion.Current];
					if (m_dictConferenceUsers.ContainsKey(iUserId))
					{
						m_dictConferenceUsers[iUserId].AddRoom();
					}
				}
			}
		}

	}
	/// <summary>
	/// Derives fax and voice channel counts for each port from its codec flags and MaxCalls, and
	/// logs them as trunk changes. Removed ports log their counts to null, added ports log null to
	/// their counts, and modified ports log only the counts that differ.
	/// </summary>
	internal class PortBundleChangeLog : DMChangeLog
	{
		private static STraceInfo ClassTrace = new STraceInfo(
		   new TraceSwitch("ChngLog", "ChngLog", "1"),
		   typeof(PortBundleChangeLog));

		private DataSetPortBundle m_cSourceDS;


		internal PortBundleChangeLog(string sUserName, DataSetPortBundle ds)
			: base(sUserName)
		{
			m_cSourceDS = ds;
			DetectRemovedPorts();
			DetectChangedPorts();
			DetectAddedPorts();
		}

		private void DetectRemovedPorts()
		{
			ClassTrace.TraceInfo("DetectRemovedPorts", "()");

			DataView dataView = new DataView(
				m_cSourceDS.Port,
				"",
				"",
				DataViewRowState.Deleted);

			string sName;
			int iNewVoiceChannels, iNewFaxChannels;
			
			foreach (DataRowView row in dataView)
			{
				sName = (string)row.Row["Name", DataRowVersion.Original];
				// Removed ports always get both entries, even when a count is 0.
				GetValues(row, DataRowVersion.Original, out iNewFaxChannels, out iNewVoiceChannels );
				AddLogEntry(true, KindOfChange.TrunkChanged_FaxChannelsModifed, sName, iNewFaxChannels.ToString(),null);
				AddLogEntry(true, KindOfChange.TrunkChanged_VoiceChannelsModifed, sName, iNewVoiceChannels.ToString(), null);
			}
			ClassTrace.TraceInfo("DetectRemovedPorts", "done");
		}

		private void DetectAddedPorts()
		{
			ClassTrace.TraceInfo("DetectRemovedPorts", "()");

			DataView dataView = new DataView(
				m_cSourceDS.Port,
				"",
				"",
				DataViewRowState.Added);

			string sName;
			int iNewVoiceChannels, iNewFaxChannels;

			foreach (DataRowView row in dataView)
			{
				sName = (string)row.Row["Name", DataRowVersion.Current];
				GetValues(row, DataRowVersion.Current, out iNewFaxChannels, out iNewVoiceChannels);
				AddLogEntry(true, KindOfChange.TrunkChanged_FaxChannelsModifed, sName, null, iNewFaxChannels.ToString());
				AddLogEntry(true, KindOfChange.TrunkChanged_VoiceChannelsModifed, sName, null, iNewVoiceChannels.ToString());
			}
			ClassTrace.TraceInfo("DetectRemovedPorts", "done");
		}

		private void DetectChangedPorts()
		{
			ClassTrace.TraceInfo("DetectChangedPorts", "()");

			DataView dataView = new DataView(
				m_cSourceDS.Port,
				"",
				"",
				DataViewRowState.ModifiedOriginal);

			string sName;
			int iOldVoiceChannels,iOldFaxChannels;
			int iNewVoiceChannels,iNewFaxChannels;

			foreach (DataRowView row in dataView)
			{
				// A modified port is logged under its Original name, so a port that was renamed
				// appears with its old name.
				sName = (string)row.Row["Name", DataRowVersion.Original];
				GetValues(row, DataRowVersion.Original, out iOldFaxChannels, out iOldVoiceChannels);
				GetValues(row, DataRowVersion.Current, out iNewFaxChannels, out iNewVoiceChannels);

				// A codec or MaxCalls change that leaves both derived counts equal writes no
				// entry.
				if (iOldFaxChannels != iNewFaxChannels)
				{
					AddLogEntry(true, KindOfChange.TrunkChanged_FaxChannelsModifed, sName, iOldFaxChannels.ToString(), iNewFaxChannels.ToString());
				}

				if (iNewVoiceChannels != iOldVoiceChannels)
				{
					AddLogEntry(true, KindOfChange.TrunkChanged_VoiceChannelsModifed, sName, iOldVoiceChannels.ToString(), iNewVoiceChannels.ToString());
				}
			}
			ClassTrace.TraceInfo("DetectChangedPorts", "done");
		}

		/// <summary>
		/// Computes the derived counts for one row version. The voice count is MaxCalls when
		/// CodecG711 or CodecG729 is set, the fax count is MaxCalls when CodecT38 is set, and each
		/// is 0 otherwise. For example, MaxCalls 8 with only CodecG729 set gives 8 voice and 0 fax
		/// channels. A DBNull in any of these columns makes its cast throw InvalidCastException.
		/// </summary>
		private void GetValues(DataRowView rowView, DataRowVersion version, out int NumberFaxChannels, out int NumberVoiceChannels)
		{
			bool bCodecG711 = false;
			bool bCodecT38 = false;
			if (!bCodecG711)
			{
				bCodecG711 = (bool)rowView.Row["CodecG711", version];
			}
			// CodecG729 is read only when CodecG711 is false, and either one sets the voice flag.
			if (!bCodecG711)
			{
				bCodecG711 = (bool)rowView.Row["CodecG729", version];
			}
			if (!bCodecT38)
			{
				bCodecT38 = (bool)rowView.Row["CodecT38", version];
			}

			int iMaxCalls = (int)rowView.Row["MaxCalls", version];
			NumberFaxChannels = 0;
			NumberVoiceChannels = 0;

			if (bCodecT38)
			{
				NumberFaxChannels = iMaxCalls;
			}

			if (bCodecG711)
			{
				NumberVoiceChannels = iMaxCalls;
			}

			ClassTrace.TraceInfo("GetValues", "version:{0}, NumberFaxChannels: {1}, NumberVoiceChannels: {2}, HasVoiceCodec: {3}, HasFaxCodec: {4}", version.ToString(), NumberFaxChannels, NumberVoiceChannels, bCodecG711, bCodecT38);
		}

	}
}
