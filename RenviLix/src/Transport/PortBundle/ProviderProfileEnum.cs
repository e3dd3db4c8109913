/*
 * Wraps rows of two typed DataSet tables, provider profiles and routed numbers, in serializable
 * entry objects and writes entry edits back into a DataSet. Each collection class builds entries
 * from a whole table or from a row array, and keeps an array of live entries and a separate array
 * of deleted ones. An entry is either bound to its source row by a Guid key into DataRowStore or
 * holds an empty Guid. UpdateDataSet adds rows for unbound entries, pushes field values into bound
 * rows through GetBoundDataRow and ExecuteChanges, and deletes bound rows listed as deleted.
 * Routed-number entries also carry a time-slice collection that is loaded, keyed, updated and
 * deleted together with their own row.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using System;
using LanvaNex;
using SWConfigDataSharedLib;

namespace RenviLix.Transport.PortBundle
{
    /// <summary>
    /// Serializable collection of provider-profile entries. Both arrays are data members, and every
    /// constructor here sets the deleted array to an empty array, so anything listed there comes
    /// from the caller or from deserialized input.
    /// </summary>
    [DataContract]
    public class TProviderProfileEnum : TEnum
    {
        /// <summary>
        /// Live entries, in the same order as the rows they were built from. UpdateDataSet, Delete
        /// and SetForeignKey walk this array, not the inherited objectList.
        /// </summary>
        [DataMember]
        public TProviderProfileEntry[] ProviderProfilesEntries;
        /// <summary>
        /// Entries whose bound rows UpdateDataSet marks deleted. Entries with an empty row key are
        /// skipped there.
        /// </summary>
        [DataMember]
        public TProviderProfileEntry[] ProviderProfilesDeletedEntries;

        /// <summary>
        /// Leaves both arrays null, so UpdateDataSet, Delete and SetForeignKey throw
        /// NullReferenceException until the arrays are assigned, for example by deserialization.
        /// </summary>
        public TProviderProfileEnum() { }

        /// <summary>
        /// Defaults forUpdate to true.
        /// </summary>
        public TProviderProfileEnum(DataSetIppbxServer dataSet)
            : this(dataSet, true) { }

        /// <summary>
        /// Each row of the ProviderProfiles table becomes an entry. Entries go first into the
        /// inherited objectList and are then copied in the same order into ProviderProfilesEntries,
        /// so both hold the same objects. An empty table yields an empty array.
        /// </summary>
        public TProviderProfileEnum(DataSetIppbxServer dataSet, Boolean forUpdate)
        {
            // Rows collection still contains rows in the Deleted state, and reading their columns
            // in Init throws DeletedRowInaccessibleException.
            for (int i = 0; i < dataSet.ProviderProfiles.Rows.Count; i++)
            {
                this.objectList.Add(
                    new TProviderProfileEntry((DataSetIppbxServer.ProviderProfilesRow)dataSet.ProviderProfiles.Rows[i], forUpdate));
            }
            this.ProviderProfilesEntries = new TProviderProfileEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
            {
                this.ProviderProfilesEntries[i] = (TProviderProfileEntry)this.objectList[i];
            }
            this.ProviderProfilesDeletedEntries =	new TProviderProfileEntry[0];
        }

        /// <summary>
        /// Builds entries from a row array chosen by the caller, for example the result of a
        /// Select. Each element must be a ProviderProfilesRow or the cast throws
        /// InvalidCastException. The one-argument entry constructor used here defaults forUpdate to
        /// true.
        /// </summary>
        public TProviderProfileEnum(System.Data.DataRow[] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(
                    new TProviderProfileEntry((DataSetIppbxServer.ProviderProfilesRow)rows[i]));
            }
            this.ProviderProfilesEntries = new TProviderProfileEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
            {
                this.ProviderProfilesEntries[i] = (TProviderProfileEntry)this.objectList[i];
            }
            this.ProviderProfilesDeletedEntries =	new TProviderProfileEntry[0];
        }

        /// <summary>
        /// Same as the constructor above, but passes forUpdate through to each entry.
        /// </summary>
        public TProviderProfileEnum(System.Data.DataRow[] rows, Boolean forUpdate)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(
                    new TProviderProfileEntry((DataSetIppbxServer.ProviderProfilesRow)rows[i], forUpdate));
            }
            this.ProviderProfilesEntries = new TProviderProfileEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
            {
                this.ProviderProfilesEntries[i] = (TProviderProfileEntry)this.objectList[i];
            }
            this.ProviderProfilesDeletedEntries =	new TProviderProfileEntry[0];
        }

        /// <summary>
        /// An entry with an empty row key has no bound row, so it is added to ds as a new row. Any
        /// other entry is resolved through GetBoundDataRow(), whose default applyChanges copies its
        /// fields onto the bound row. That row lives in whatever DataSet it was registered from,
        /// which need not be ds.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
        {
            for (int i = 0; i < ProviderProfilesEntries.Length; i++)
            {
                if (this.ProviderProfilesEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    this.ProviderProfilesEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // The returned row is discarded. The call is made for its side effects: it
                    // applies the changes, and it throws SDBConcurrencyException if the row was
                    // detached.
                    this.ProviderProfilesEntries[i].GetBoundDataRow();
                }
            }
            // Unbound deleted entries never reached a table, so there is no row to delete for
            // them.
            for (int i = 0; i < ProviderProfilesDeletedEntries.Length; i++)
            {
                if (!ProviderProfilesDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    ProviderProfilesDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Deletes every entry in both arrays without the empty-key check that UpdateDataSet makes,
        /// so each entry has to be bound to a row.
        /// </summary>
        public virtual void Delete()
		{
			for (int i = 0; i < ProviderProfilesEntries.Length; i++)
			{
				this.ProviderProfilesEntries[i].Delete();
			}
			for (int i = 0; i < ProviderProfilesDeletedEntries.Length; i++)
			{
				this.ProviderProfilesDeletedEntries[i].Delete();
			}
		}
		/// <summary>
		/// Each provider-profile entry's SetForeignKey has an empty body, so this loop changes no
		/// data.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < ProviderProfilesEntries.Length; i++)
			{
				this.ProviderProfilesEntries[i].SetForeignKey();
			}
		}

        #region TProviderProfileEntry

        /// <summary>
        /// Serializable copy of one ProviderProfiles row's columns. m_DataRowId is the key into
        /// DataRowStore that links the entry to a live row, and an empty Guid means the entry is
        /// unbound.
        /// </summary>
        [DataContract]
        public class TProviderProfileEntry
        {
            [DataMember]
            public System.Guid m_DataRowId;
            [DataMember]
            public System.Int32 m_ProviderProfileID;
            [DataMember]
            public Boolean m_ProviderProfileID_Is_Null;
            [DataMember]
            public System.String m_ProviderID;
            [DataMember]
            public Boolean m_ProviderID_Is_Null;
            [DataMember]
            public System.String m_ProviderName;
            [DataMember]
            public Boolean m_ProviderName_Is_Null;
            [DataMember]
            public System.String m_ProfileType;
            [DataMember]
            public Boolean m_ProfileType_Is_Null;
            [DataMember]
            public System.Int32 m_FileID;
            [DataMember]
            public Boolean m_FileID_Is_Null;
            [DataMember]
            public System.String m_Node;
            [DataMember]
            public Boolean m_Node_Is_Null;

            /// <summary>
            /// Leaves m_DataRowId empty and all fields at their defaults, so UpdateDataSet treats
            /// such an entry as new.
            /// </summary>
            public TProviderProfileEntry() {}

            public TProviderProfileEntry(
                DataSetIppbxServer.ProviderProfilesRow dataRow)
            {
                this.Init(dataRow);
            }

            public TProviderProfileEntry(
                DataSetIppbxServer.ProviderProfilesRow dataRow, Boolean forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }

            public virtual void Init(
                DataSetIppbxServer.ProviderProfilesRow dataRow)
            {
                this.Init(dataRow, true);
            }

            /// <summary>
            /// Columns are read through the typed accessors, which throw StrongTypingException if a
            /// column holds DBNull.
            /// </summary>
            public virtual void Init(
                DataSetIppbxServer.ProviderProfilesRow dataRow, Boolean forUpdate)
            {
                // Set to Guid.Empty whatever forUpdate holds, so UpdateDataSet passes entries
                // built here to AddToDataSet instead of resolving a bound row.
                this.m_DataRowId = System.Guid.Empty;
                this.m_ProviderProfileID = dataRow.ProviderProfileID;
                this.m_ProviderID = dataRow.ProviderID;
                this.m_ProviderName = dataRow.ProviderName;
                this.m_ProfileType = dataRow.ProfileType;
                this.m_FileID = dataRow.FileID;
                this.m_Node = dataRow.Node;
            }

            /// <summary>
            /// Returns a new row that has not been added to dataTable; AddToDataSet or the caller
            /// decides whether to add it. ProviderProfileID is not written, so that column keeps
            /// whatever NewProviderProfilesRow put there.
            /// </summary>
            public virtual DataSetIppbxServer.ProviderProfilesRow CreateDataRow(
                DataSetIppbxServer.ProviderProfilesDataTable dataTable)
            {
                DataSetIppbxServer.ProviderProfilesRow dataRow = dataTable.NewProviderProfilesRow();
                dataRow.ProviderID = this.m_ProviderID;
                dataRow.ProviderName = this.m_ProviderName;
                dataRow.ProfileType = this.m_ProfileType;
                dataRow.FileID = this.m_FileID;
                dataRow.Node = this.m_Node;

                return dataRow;
            }

            internal virtual void ExecuteChanges(
                ref DataSetIppbxServer.ProviderProfilesRow dataRow)
            {
                this.ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Copies entry fields onto an existing row, and writes a column only when its value
            /// differs from the row's, so equal columns are left alone.
            /// </summary>
            internal virtual void ExecuteChanges(
                ref DataSetIppbxServer.ProviderProfilesRow dataRow, Boolean SetNull)
            {
                DataSetIppbxServer dataSet = (DataSetIppbxServer)dataRow.Table.DataSet;
                try
                {
                    // Equals is called on the entry's own value, so a null string field throws
                    // NullReferenceException and takes the rollback path below.
                    if (!this.m_ProviderID.Equals(dataRow.ProviderID))
                    {
                        dataRow.ProviderID = this.m_ProviderID;
                    }
                    if (!this.m_ProviderName.Equals(dataRow.ProviderName))
                    {
                        dataRow.ProviderName = this.m_ProviderName;
                    }
                    if (!this.m_ProfileType.Equals(dataRow.ProfileType))
                    {
                        dataRow.ProfileType = this.m_ProfileType;
                    }
                    if (!this.m_FileID.Equals(dataRow.FileID))
                    {
                        dataRow.FileID = this.m_FileID;
                    }
                    if (!this.m_Node.Equals(dataRow.Node))
                    {
                        dataRow.Node = this.m_Node;
                    }
                }
                catch (System.Exception)
                {
                    // RejectChanges returns the row to its last accepted values. This discards
                    // every pending edit on the row, not only the writes made in this call. A row
                    // still in the Added state is removed from its table. The exception is then
                    // rethrown.
                    if (dataRow!= null)
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }

            public virtual DataSetIppbxServer.ProviderProfilesRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }

            /// <summary>
            /// Looks up the row registered under m_DataRowId. A Detached row has been removed from
            /// its table, so the entry is stale and SDBConcurrencyException is raised.
            /// </summary>
            public virtual DataSetIppbxServer.ProviderProfilesRow GetBoundDataRow(
                Boolean applyChanges)
            {
                DataSetIppbxServer.ProviderProfilesRow dataRow = (DataSetIppbxServer.ProviderProfilesRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
                if (dataRow.RowState == System.Data.DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TProviderProfileEntry is no longer valid.", false);
                }
                else
                {
                    // A Deleted row is returned unchanged, because ADO.NET does not allow reading
                    // or writing the current values of a deleted row.
                    if (applyChanges && (dataRow.RowState != System.Data.DataRowState.Deleted))
                    {
                        this.ExecuteChanges(ref dataRow);
                    }
                    return dataRow;
                }
            }

            /// <summary>
            /// Any failure while looking up the key or following the row to its table and DataSet
            /// is reported as SDBConcurrencyException, and the original exception is not kept.
            /// </summary>
            public virtual DataSetIppbxServer GetBoundDataSet()
            {
                try
                {
                    return (DataSetIppbxServer)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
                }
                catch (System.Exception) { throw new SDBConcurrencyException("TProviderProfileEntry is no longer valid.", false); }
            }

            /// <summary>
            /// Each call creates a fresh, empty DataSetIppbxServer. The returned row is therefore
            /// detached, copies the entry's values and has no link to m_DataRowId.
            /// </summary>
            public virtual DataSetIppbxServer.ProviderProfilesRow GetUnboundDataRow()
            {
                DataSetIppbxServer dataSet = new DataSetIppbxServer();
                return this.CreateDataRow(dataSet.ProviderProfiles);
            }

            /// <summary>
            /// m_DataRowId is left unchanged, so the entry stays unbound after the add, and a
            /// second UpdateDataSet on the same collection adds another row.
            /// </summary>
            public virtual DataSetIppbxServer.ProviderProfilesRow AddToDataSet(
                ref DataSetIppbxServer dataSet)
            {
                DataSetIppbxServer.ProviderProfilesRow dataRow = CreateDataRow(dataSet.ProviderProfiles);
                dataSet.ProviderProfiles.AddProviderProfilesRow(dataRow);
                return dataRow;
            }

            /// <summary>
            /// Goes through GetBoundDataRow() with applyChanges true, so pending field values are
            /// written before the row is deleted, and a detached row throws SDBConcurrencyException
            /// instead. DataRow.Delete marks an accepted row Deleted and removes a row still in the
            /// Added state.
            /// </summary>
            public virtual void Delete()
            {
                DataSetIppbxServer.ProviderProfilesRow dataRow = this.GetBoundDataRow();
                dataRow.Delete();
            }

            /// <summary>
            /// Has no body, so the collection's SetForeignKey loop changes no data.
            /// </summary>
            public virtual void SetForeignKey()
            {}
        }
        #endregion
    }

    /// <summary>
    /// Same collection pattern as TProviderProfileEnum, over RoutedNumbers rows of a
    /// DataSetPortBundle. Here entries honour forUpdate and own child time-slice collections, and
    /// SetForeignKey assigns a port bundle ID to every live entry.
    /// </summary>
    [DataContract]
    public class TRoutedNumberEnum : TEnum
    {
        [DataMember]
        public TRoutedNumberEntry[] RoutedNumbersEntries;
        [DataMember]
        public TRoutedNumberEntry[] RoutedNumbersDeletedEntries;

        public TRoutedNumberEnum() { }

        public TRoutedNumberEnum(DataSetPortBundle dataSet)
            : this(dataSet, true) { }

        /// <summary>
        /// Every row in RoutedNumbers becomes an entry, whichever port bundle it references. To
        /// limit the set, pass a row array to one of the other constructors.
        /// </summary>
        public TRoutedNumberEnum(DataSetPortBundle dataSet, Boolean forUpdate)
        {
            for (int i = 0; i < dataSet.RoutedNumbers.Rows.Count; i++)
            {
                this.objectList.Add(
                    new TRoutedNumberEntry((DataSetPortBundle.RoutedNumbersRow)dataSet.RoutedNumbers.Rows[i], forUpdate));
            }
            this.RoutedNumbersEntries = new TRoutedNumberEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
            {
                this.RoutedNumbersEntries[i] = (TRoutedNumberEntry)this.objectList[i];
            }
            this.RoutedNumbersDeletedEntries =	new TRoutedNumberEntry[0];
        }

        /// <summary>
        /// The one-argument entry constructor defaults forUpdate to true, so each row and its time
        /// slices are registered in DataRowStore.
        /// </summary>
        public TRoutedNumberEnum(System.Data.DataRow[] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(
                    new TRoutedNumberEntry((DataSetPortBundle.RoutedNumbersRow)rows[i]));
            }
            this.RoutedNumbersEntries = new TRoutedNumberEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
            {
                this.RoutedNumbersEntries[i] = (TRoutedNumberEntry)this.objectList[i];
            }
            this.RoutedNumbersDeletedEntries =	new TRoutedNumberEntry[0];
        }

        public TRoutedNumberEnum(System.Data.DataRow[] rows, Boolean forUpdate)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(
                    new TRoutedNumberEntry((DataSetPortBundle.RoutedNumbersRow)rows[i], forUpdate));
            }
            this.RoutedNumbersEntries = new TRoutedNumberEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
            {
                this.RoutedNumbersEntries[i] = (TRoutedNumberEntry)this.objectList[i];
            }
            this.RoutedNumbersDeletedEntries =	new TRoutedNumberEntry[0];
        }

        /// <summary>
        /// For a bound entry, GetBoundDataRow also runs its time-slice collection's UpdateDataSet
        /// against the row's own DataSet. For a new entry, AddToDataSet writes the row and then its
        /// time slices into ds.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetPortBundle ds)
        {
            for (int i = 0; i < RoutedNumbersEntries.Length; i++)
            {
                if (this.RoutedNumbersEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    this.RoutedNumbersEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    this.RoutedNumbersEntries[i].GetBoundDataRow();
                }
            }
            for (int i = 0; i < RoutedNumbersDeletedEntries.Length; i++)
            {
                if (!RoutedNumbersDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    RoutedNumbersDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Unbound entries are not filtered out here, so every entry in either array has to be
        /// bound to a row. Each entry deletes its time slices before its own row.
        /// </summary>
        public virtual void Delete()
		{
			for (int i = 0; i < RoutedNumbersEntries.Length; i++)
			{
				this.RoutedNumbersEntries[i].Delete();
			}
			for (int i = 0; i < RoutedNumbersDeletedEntries.Length; i++)
			{
				this.RoutedNumbersDeletedEntries[i].Delete();
			}
		}
		/// <summary>
		/// Stores valuePortBundleID on each live entry only, and rows are untouched until
		/// UpdateDataSet. Example: after SetForeignKey(42), a new entry gets PortBundleID 42 from
		/// CreateDataRow, and a bound entry whose row holds 7 is rewritten to 42 by ExecuteChanges.
		/// </summary>
		public virtual void SetForeignKey(
			 System.Int32 valuePortBundleID
		)
		{
			for (int i = 0; i < RoutedNumbersEntries.Length; i++)
			{
				this.RoutedNumbersEntries[i].SetForeignKey(
					 valuePortBundleID
				);
			}
		}

        #region TRoutedNumberEntry

        /// <summary>
        /// Serializable copy of one RoutedNumbers row together with its time slices. The four
        /// restriction columns may hold DBNull, and Init and CreateDataRow keep their _Is_Null
        /// flags in step with the row. The other columns are copied without null handling.
        /// </summary>
        [DataContract]
        public class TRoutedNumberEntry
        {
            [DataMember]
            public System.Guid m_DataRowId;
            /// <summary>
            /// Loaded in Init from the row's child rows. It may be null, for example on an entry
            /// from the parameterless constructor, and every use here checks for that.
            /// </summary>
            [DataMember]
            public TTimeSliceEnum m_TTimeSliceEnum;
            [DataMember]
            public System.Int32 m_RoutedNumbersEntryID;
            [DataMember]
            public Boolean m_RoutedNumbersEntryID_Is_Null;
            [DataMember]
            public Boolean m_GrantAccess;
            [DataMember]
            public Boolean m_GrantAccess_Is_Null;
            [DataMember]
            public System.Int16 m_Priority;
            [DataMember]
            public Boolean m_Priority_Is_Null;
            [DataMember]
            public Boolean m_NoFurtherRetries;
            [DataMember]
            public Boolean m_NoFurtherRetries_Is_Null;
            [DataMember]
            public System.String m_Prefix;
            [DataMember]
            public Boolean m_Prefix_Is_Null;
            [DataMember]
            public System.Int32 m_PortBundleID;
            [DataMember]
            public Boolean m_PortBundleID_Is_Null;
            [DataMember]
            public System.String m_NumberFilter;
            [DataMember]
            public Boolean m_NumberFilter_Is_Null;
            [DataMember]
            public System.Int16 m_Retries;
            [DataMember]
            public Boolean m_Retries_Is_Null;
            [DataMember]
            public System.String m_Description;
            [DataMember]
            public Boolean m_Description_Is_Null;
            [DataMember]
            public Boolean m_Enabled;
            [DataMember]
            public Boolean m_Enabled_Is_Null;
            /// <summary>
            /// Meaningful only while m_LocationRestriction_Is_Null is false. The user, group and
            /// source-number restrictions below follow the same pairing.
            /// </summary>
            [DataMember]
            public System.Int32 m_LocationRestriction;
            [DataMember]
            public Boolean m_LocationRestriction_Is_Null;
            [DataMember]
            public System.Int32 m_UserRestriction;
            [DataMember]
            public Boolean m_UserRestriction_Is_Null;
            [DataMember]
            public System.Int32 m_GroupRestriction;
            [DataMember]
            public Boolean m_GroupRestriction_Is_Null;
            [DataMember]
            public System.String m_SourceNumberRestriction;
            [DataMember]
            public Boolean m_SourceNumberRestriction_Is_Null;

            /// <summary>
            /// Leaves m_DataRowId empty and m_TTimeSliceEnum null.
            /// </summary>
            public TRoutedNumberEntry() {}

            public TRoutedNumberEntry(
                DataSetPortBundle.RoutedNumbersRow dataRow)
            {
                this.Init(dataRow);
            }

            public TRoutedNumberEntry(
                DataSetPortBundle.RoutedNumbersRow dataRow, Boolean forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }

            public virtual void Init(
                DataSetPortBundle.RoutedNumbersRow dataRow)
            {
                this.Init(dataRow, true);
            }

            /// <summary>
            /// With forUpdate, the row is registered in DataRowStore and the returned Guid binds
            /// the entry to it, so UpdateDataSet later edits that row. Without it, the key stays
            /// empty and the entry is treated as new.
            /// </summary>
            public virtual void Init(
                DataSetPortBundle.RoutedNumbersRow dataRow, Boolean forUpdate)
            {
                if (forUpdate)
                {
                    this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                }
                else
                {
                    this.m_DataRowId = System.Guid.Empty;
                }
                // Non-nullable columns are read directly. The typed accessors throw
                // StrongTypingException if one of them holds DBNull.
                this.m_RoutedNumbersEntryID = dataRow.RoutedNumbersEntryID;
                this.m_GrantAccess = dataRow.GrantAccess;
                this.m_Priority = dataRow.Priority;
                this.m_NoFurtherRetries = dataRow.NoFurtherRetries;
                this.m_Prefix = dataRow.Prefix;
                this.m_PortBundleID = dataRow.PortBundleID;
                this.m_NumberFilter = dataRow.NumberFilter;
                this.m_Retries = dataRow.Retries;
                this.m_Description = dataRow.Description;
                this.m_Enabled = dataRow.Enabled;
                // The null flag is read first and the value only when present, because reading a
                // DBNull column through the typed property throws. When the column is null, the
                // value field keeps its prior content, which is zero or null on a new entry.
                this.m_LocationRestriction_Is_Null = dataRow.IsLocationRestrictionNull();
                if(!dataRow.IsLocationRestrictionNull())
                {
                    this.m_LocationRestriction = dataRow.LocationRestriction;
                }
                this.m_UserRestriction_Is_Null = dataRow.IsUserRestrictionNull();
                if(!dataRow.IsUserRestrictionNull())
                {
                    this.m_UserRestriction = dataRow.UserRestriction;
                }
                this.m_GroupRestriction_Is_Null = dataRow.IsGroupRestrictionNull();
                if(!dataRow.IsGroupRestrictionNull())
                {
                    this.m_GroupRestriction = dataRow.GroupRestriction;
                }
                this.m_SourceNumberRestriction_Is_Null = dataRow.IsSourceNumberRestrictionNull();
                if(!dataRow.IsSourceNumberRestrictionNull())
                {
                    this.m_SourceNumberRestriction = dataRow.SourceNumberRestriction;
                }

                // Child time-slice rows are wrapped with the same forUpdate, so parent and
                // children are bound or unbound together.
                System.Data.DataRow[] TTimeSlice;
                TTimeSlice = dataRow.GetTimeSlicesRows();
                this.m_TTimeSliceEnum = new TTimeSliceEnum(TTimeSlice, forUpdate);

            }

            /// <summary>
            /// RoutedNumbersEntryID is not written; AddToDataSet reads it back after the row is
            /// added. The flags choose between a value and SetXxxNull, so an entry with
            /// m_UserRestriction_Is_Null true yields DBNull even if m_UserRestriction holds 5.
            /// </summary>
            public virtual DataSetPortBundle.RoutedNumbersRow CreateDataRow(
                DataSetPortBundle.RoutedNumbersDataTable dataTable)
            {
                DataSetPortBundle.RoutedNumbersRow dataRow = dataTable.NewRoutedNumbersRow();
                dataRow.GrantAccess = this.m_GrantAccess;
                dataRow.Priority = this.m_Priority;
                dataRow.NoFurtherRetries = this.m_NoFurtherRetries;
                dataRow.Prefix = this.m_Prefix;
                dataRow.PortBundleID = this.m_PortBundleID;
                dataRow.NumberFilter = this.m_NumberFilter;
                dataRow.Retries = this.m_Retries;
                dataRow.Description = this.m_Description;
                dataRow.Enabled = this.m_Enabled;
                if(this.m_LocationRestriction_Is_Null)
                {
                    dataRow.SetLocationRestrictionNull();
                }
                else
                {
                    dataRow.LocationRestriction = this.m_LocationRestriction;
                }
                if(this.m_UserRestriction_Is_Null)
                {
                    dataRow.SetUserRestrictionNull();
                }
                else
                {
                    dataRow.UserRestriction = this.m_UserRestriction;
                }
                if(this.m_GroupRestriction_Is_Null)
                {
                    dataRow.SetGroupRestrictionNull();
                }
                else
                {
                    dataRow.GroupRestriction = this.m_GroupRestriction;
                }
                if(this.m_SourceNumberRestriction_Is_Null)
                {
                    dataRow.SetSourceNumberRestrictionNull();
                }
                else
                {
                    dataRow.SourceNumberRestriction = this.m_SourceNumberRestriction;
                }

                return dataRow;
            }

            internal virtual void ExecuteChanges(
                ref DataSetPortBundle.RoutedNumbersRow dataRow)
            {
                this.ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Writes only differing columns. If any step throws, the row's pending changes are
            /// rejected, an Added row is removed from its table, and the exception is rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(
                ref DataSetPortBundle.RoutedNumbersRow dataRow, Boolean SetNull)
            {
                DataSetPortBundle dataSet = (DataSetPortBundle)dataRow.Table.DataSet;
                try
                {
                    if (!this.m_GrantAccess.Equals(dataRow.GrantAccess))
                    {
                        dataRow.GrantAccess = this.m_GrantAccess;
                    }
                    if (!this.m_Priority.Equals(dataRow.Priority))
                    {
                        dataRow.Priority = this.m_Priority;
                    }
                    if (!this.m_NoFurtherRetries.Equals(dataRow.NoFurtherRetries))
                    {
                        dataRow.NoFurtherRetries = this.m_NoFurtherRetries;
                    }
                    // The string comparisons call Equals on the entry's value, so a null m_Prefix,
                    // m_NumberFilter or m_Description throws and takes the rollback path.
                    if (!this.m_Prefix.Equals(dataRow.Prefix))
                    {
                        dataRow.Prefix = this.m_Prefix;
                    }
                    if (!this.m_PortBundleID.Equals(dataRow.PortBundleID))
                    {
                        dataRow.PortBundleID = this.m_PortBundleID;
                    }
                    if (!this.m_NumberFilter.Equals(dataRow.NumberFilter))
                    {
                        dataRow.NumberFilter = this.m_NumberFilter;
                    }
                    if (!this.m_Retries.Equals(dataRow.Retries))
                    {
                        dataRow.Retries = this.m_Retries;
                    }
                    if (!this.m_Description.Equals(dataRow.Description))
                    {
                        dataRow.Description = this.m_Description;
                    }
                    if (!this.m_Enabled.Equals(dataRow.Enabled))
                    {
                        dataRow.Enabled = this.m_Enabled;
                    }
                    // A restriction value is written when the row's column is null or differs. If
                    // the entry's flag says null but the row has a value, the column is cleared
                    // only when SetNull is true. Example: flag true and row holding 5 gives DBNull
                    // with SetNull, and 5 stays without it. The one-argument overload passes true.
                    if (!this.m_LocationRestriction_Is_Null)
                    {
                        if (dataRow.IsLocationRestrictionNull()
                            || !this.m_LocationRestriction.Equals(dataRow.LocationRestriction))
                        {
                            dataRow.LocationRestriction = this.m_LocationRestriction;
                        }
                    }
                    else if (!dataRow.IsLocationRestrictionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetLocationRestrictionNull();
                        }
                    }
                    if (!this.m_UserRestriction_Is_Null)
                    {
                        if (dataRow.IsUserRestrictionNull()
                            || !this.m_UserRestriction.Equals(dataRow.UserRestriction))
                        {
                            dataRow.UserRestriction = this.m_UserRestriction;
                        }
                    }
                    else if (!dataRow.IsUserRestrictionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetUserRestrictionNull();
                        }
                    }
                    if (!this.m_GroupRestriction_Is_Null)
                    {
                        if (dataRow.IsGroupRestrictionNull()
                            || !this.m_GroupRestriction.Equals(dataRow.GroupRestriction))
                        {
                            dataRow.GroupRestriction = this.m_GroupRestriction;
                        }
                    }
                    else if (!dataRow.IsGroupRestrictionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetGroupRestrictionNull();
                        }
                    }
                    if (!this.m_SourceNumberRestriction_Is_Null)
                    {
                        if (dataRow.IsSourceNumberRestrictionNull()
                            || !this.m_SourceNumberRestriction.Equals(dataRow.SourceNumberRestriction))
                        {
                            dataRow.SourceNumberRestriction = this.m_SourceNumberRestriction;
                        }
                    }
                    else if (!dataRow.IsSourceNumberRestrictionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetSourceNumberRestrictionNull();
                        }
                    }
                    // The time slices are updated inside the try, so a failure there also rejects
                    // this row's changes. They are written into the row's own DataSet.
                    if (this.m_TTimeSliceEnum != null)
                    {
                        this.m_TTimeSliceEnum.UpdateDataSet(ref dataSet);
                    }
                }
                catch (System.Exception)
                {
                    // RejectChanges undoes every pending change on the row, not only those made in
                    // this call.
                    if (dataRow!= null)
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }

            public virtual DataSetPortBundle.RoutedNumbersRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }

            public virtual DataSetPortBundle.RoutedNumbersRow GetBoundDataRow(
                Boolean applyChanges)
            {
                // Same lookup and state checks as the provider-profile version. With applyChanges,
                // ExecuteChanges also pushes the time slices.
                DataSetPortBundle.RoutedNumbersRow dataRow = (DataSetPortBundle.RoutedNumbersRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
                if (dataRow.RowState == System.Data.DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TRoutedNumberEntry is no longer valid.", false);
                }
                else
                {
                    if (applyChanges && (dataRow.RowState != System.Data.DataRowState.Deleted))
                    {
                        this.ExecuteChanges(ref dataRow);
                    }
                    return dataRow;
                }
            }

            public virtual DataSetPortBundle GetBoundDataSet()
            {
                try
                {
                    return (DataSetPortBundle)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
                }
                catch (System.Exception) { throw new SDBConcurrencyException("TRoutedNumberEntry is no longer valid.", false); }
            }

            /// <summary>
            /// Fresh DataSet per call. Only the parent row is created, so the detached row has no
            /// time-slice children.
            /// </summary>
            public virtual DataSetPortBundle.RoutedNumbersRow GetUnboundDataRow()
            {
                DataSetPortBundle dataSet = new DataSetPortBundle();
                return this.CreateDataRow(dataSet.RoutedNumbers);
            }

            /// <summary>
            /// Order matters. The row must be in the table before RoutedNumbersEntryID is read
            /// back, and the time-slice collection receives that ID before its UpdateDataSet writes
            /// its rows. m_DataRowId stays as it was.
            /// </summary>
            public virtual DataSetPortBundle.RoutedNumbersRow AddToDataSet(
                ref DataSetPortBundle dataSet)
            {
                DataSetPortBundle.RoutedNumbersRow dataRow = CreateDataRow(dataSet.RoutedNumbers);
                dataSet.RoutedNumbers.AddRoutedNumbersRow(dataRow);
                this.m_RoutedNumbersEntryID = dataRow.RoutedNumbersEntryID;
                if (this.m_TTimeSliceEnum != null)
                {
                    this.m_TTimeSliceEnum.SetForeignKey(dataRow.RoutedNumbersEntryID);
                    this.m_TTimeSliceEnum.UpdateDataSet(ref dataSet);
                }

                return dataRow;
            }

            /// <summary>
            /// Resolving the row first writes pending field and time-slice changes, and throws
            /// SDBConcurrencyException if the row is detached. The children are then deleted before
            /// the parent row.
            /// </summary>
            public virtual void Delete()
            {
                DataSetPortBundle.RoutedNumbersRow dataRow = this.GetBoundDataRow();
                if (this.m_TTimeSliceEnum != null)
                {
                    this.m_TTimeSliceEnum.Delete();
                }

                dataRow.Delete();
            }

            /// <summary>
            /// Only the field changes. The row takes the new value on the next CreateDataRow or
            /// ExecuteChanges.
            /// </summary>
            public virtual void SetForeignKey(System.Int32 valuePortBundleID)
            {
                this.m_PortBundleID = valuePortBundleID;
            }
        }
        #endregion
    }
}
