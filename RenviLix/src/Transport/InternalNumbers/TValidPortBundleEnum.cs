/*
 * Carries the rows of a DataSetInternalNumbers' PortBundle table as serializable data-contract
 * entries and writes edits back into the data set. Entries built for update register their source
 * row in DataRowStore and keep the returned Guid, which later calls use to find the live row.
 * UpdateDataSet inserts entries holding the default Guid, applies Name edits to bound rows through
 * GetBoundDataRow and ExecuteChanges, and deletes bound entries listed as deleted. Name carries a
 * separate null flag, so a null column survives the round trip instead of turning into a value.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

/// -----------------------------------------------------------------------------
/// This is an enumerator object that will allows to bind to an array of
/// TValidPortBundleEntry.
/// -----------------------------------------------------------------------------
namespace RenviLix.Transport.InternalNumbers
{
    /// <summary>
    /// Every constructor except the parameterless one fills ValidPortBundlesEntries from the
    /// inherited objectList in source order and leaves ValidPortBundlesDeletedEntries empty. The
    /// parameterless one leaves both null, so they must be assigned before UpdateDataSet, Delete or
    /// SetForeignKey.
    /// </summary>
    [DataContract]
    public class TValidPortBundleEnum : TEnum
    {
        [DataMember]
        public TValidPortBundleEntry[] ValidPortBundlesEntries;
        [DataMember]
        public TValidPortBundleEntry[] ValidPortBundlesDeletedEntries;

        public TValidPortBundleEnum()
        {
        }

        public TValidPortBundleEnum(LanvaNex.Datamanager.DataSetInternalNumbers dataSet) : this(dataSet, true)
        {
        }

        /// <summary>
        /// With forUpdate false no row is registered, so every entry keeps the default Guid and is
        /// inserted by UpdateDataSet rather than updated.
        /// </summary>
        public TValidPortBundleEnum(LanvaNex.Datamanager.DataSetInternalNumbers dataSet, bool forUpdate)
        {
            for (int i = 0; i < dataSet.PortBundle.Rows.Count; i++)
            {
                this.objectList.Add(new TValidPortBundleEntry((LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow)dataSet.PortBundle.Rows[i], forUpdate));
            }
            this.ValidPortBundlesEntries = new TValidPortBundleEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
            {
                this.ValidPortBundlesEntries[i] = ((TValidPortBundleEntry)this.objectList[i]);
            }
            this.ValidPortBundlesDeletedEntries = new TValidPortBundleEntry[0];
        }

        /// <summary>
        /// Each element must be a PortBundleRow or the cast throws. Entries are bound for update.
        /// </summary>
        public TValidPortBundleEnum(DataRow[] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TValidPortBundleEntry((LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow)rows[i]));
            }
            this.ValidPortBundlesEntries = new TValidPortBundleEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
            {
                this.ValidPortBundlesEntries[i] = ((TValidPortBundleEntry)this.objectList[i]);
            }
            this.ValidPortBundlesDeletedEntries = new TValidPortBundleEntry[0];
        }

        public TValidPortBundleEnum(DataRow[] rows, bool forUpdate)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TValidPortBundleEntry((LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow)rows[i], forUpdate));
            }
            this.ValidPortBundlesEntries = new TValidPortBundleEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
            {
                this.ValidPortBundlesEntries[i] = ((TValidPortBundleEntry)this.objectList[i]);
            }
            this.ValidPortBundlesDeletedEntries = new TValidPortBundleEntry[0];
        }

        /// <summary>
        /// Example: a live entry with the default Guid is appended to ds as a new row, and a bound
        /// live entry has its Name applied to its stored row. A deleted entry with the default Guid
        /// is skipped, since it never had a row. Bound rows are found through DataRowStore, not
        /// through ds.
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetInternalNumbers ds)
        {
            for (int i = 0; i < this.ValidPortBundlesEntries.Length; i++)
            {
                if (this.ValidPortBundlesEntries[i].m_DataRowId.Equals(new System.Guid()))
                {
                    this.ValidPortBundlesEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // The returned row is discarded; the call matters because applyChanges true
                    // writes the entry's Name into the stored row.
                    this.ValidPortBundlesEntries[i].GetBoundDataRow();
                }
            }
            for (int i = 0; i < this.ValidPortBundlesDeletedEntries.Length; i++)
            {
                if (!this.ValidPortBundlesDeletedEntries[i].m_DataRowId.Equals(new System.Guid()))
                {
                    this.ValidPortBundlesDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Unlike UpdateDataSet, this deletes entries from both arrays without checking for the
        /// default Guid.
        /// </summary>
        public virtual void Delete()
        {
            for (int i = 0; i < this.ValidPortBundlesEntries.Length; i++)
            {
                this.ValidPortBundlesEntries[i].Delete();
            }
            for (int i = 0; i < this.ValidPortBundlesDeletedEntries.Length; i++)
            {
                this.ValidPortBundlesDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Forwards to each live entry, whose SetForeignKey has no body, so no field changes.
        /// </summary>
        public virtual void SetForeignKey()
        {
            for (int i = 0; i < this.ValidPortBundlesEntries.Length; i++)
            {
                this.ValidPortBundlesEntries[i].SetForeignKey();
            }
        }
        #region	TValidPortBundleEntry

        [DataContract]
        public class TValidPortBundleEntry
        {
            [DataMember]
            public System.Guid m_DataRowId;
            [DataMember]
            public int m_PortBundleID;
            [DataMember]
            public bool m_PortBundleID_Is_Null;
            [DataMember]
            public string m_Name;
            [DataMember]
            public bool m_Name_Is_Null;

            public TValidPortBundleEntry()
            {
            }

            public TValidPortBundleEntry(LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow dataRow)
            {
                this.Init(dataRow, true);
            }

            public TValidPortBundleEntry(LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }

            public virtual void Init(LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow dataRow)
            {
                this.Init(dataRow, true);
            }

            /// <summary>
            /// The null flag is read from the row first. m_Name is assigned only when the column
            /// holds a value, so for a null column it keeps whatever it held before.
            /// </summary>
            public virtual void Init(LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                {
                    this.m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
                }
                else
                {
                    this.m_DataRowId = new System.Guid();
                }
                this.m_PortBundleID = dataRow.PortBundleID;
                this.m_Name_Is_Null = dataRow.IsNameNull();
                if (!dataRow.IsNameNull())
                {
                    this.m_Name = dataRow.Name;
                }
            }

            /// <summary>
            /// Only Name is set, or explicitly nulled when the flag says so; PortBundleID is not
            /// copied into the new row.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow CreateDataRow(LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleDataTable dataTable)
            {
                LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow dataRow = dataTable.NewPortBundleRow();
                if (this.m_Name_Is_Null)
                {
                    dataRow.SetNameNull();
                }
                else
                {
                    dataRow.Name = this.m_Name;
                }
                return dataRow;
            }

            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow dataRow)
            {
                this.ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Cases: entry "B", row "A" writes "B"; entry "B", row null also writes "B"; entry
            /// "A", row "A" skips the write. When the entry is null and the row holds a value, the
            /// column is cleared only if SetNull is true, which the one-argument overload always
            /// passes. On any exception RejectChanges rolls back all pending changes on the row
            /// before rethrowing.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow dataRow, bool SetNull)
            {
                LanvaNex.Datamanager.DataSetInternalNumbers dataSet = (LanvaNex.Datamanager.DataSetInternalNumbers)dataRow.Table.DataSet;
                try
                {
                    if (!this.m_Name_Is_Null)
                    {
                        if (dataRow.IsNameNull() || !this.m_Name.Equals(dataRow.Name))
                        {
                            dataRow.Name = this.m_Name;
                        }
                    }
                    else if (!dataRow.IsNameNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetNameNull();
                        }
                    }
                }
                catch (Exception)
                {
                    dataRow?.RejectChanges();
                    
                    throw;
                }
            }

            public virtual LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }

            /// <summary>
            /// A detached row no longer belongs to a table and is reported as a concurrency
            /// failure. A row already marked Deleted is returned without writing edits into it.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow GetBoundDataRow(bool applyChanges)
            {
                LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow dataRow =
                    (LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow)LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow;
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TValidPortBundleEntry is no longer valid.", false);
                }
                else
                {
                    if (applyChanges && (dataRow.RowState != DataRowState.Deleted))
                    {
                        this.ExecuteChanges(ref dataRow);
                    }
                    return dataRow;
                }
            }

            /// <summary>
            /// Any exception while resolving the stored row, its table or its data set becomes the
            /// concurrency exception.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetInternalNumbers GetBoundDataSet()
            {
                try
                {
                    return (LanvaNex.Datamanager.DataSetInternalNumbers)LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TValidPortBundleEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// The row comes from a new, empty data set and is never added to its table, so it
            /// stays detached.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow GetUnboundDataRow()
            {
                LanvaNex.Datamanager.DataSetInternalNumbers ds = new LanvaNex.Datamanager.DataSetInternalNumbers();
                return this.CreateDataRow(ds.PortBundle);
            }

            /// <summary>
            /// There are no child collections, so inserting is only creating and appending the row.
            /// The entry's Guid stays default.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow AddToDataSet(ref LanvaNex.Datamanager.DataSetInternalNumbers dataSet)
            {
                LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow dataRow = this.CreateDataRow(dataSet.PortBundle);
                dataSet.PortBundle.AddPortBundleRow(dataRow);
                return dataRow;
            }

            /// <summary>
            /// Fetching the row first writes any pending Name edit, then marks it deleted.
            /// </summary>
            public virtual void Delete()
            {
                LanvaNex.Datamanager.DataSetInternalNumbers.PortBundleRow dataRow = this.GetBoundDataRow();
                dataRow.Delete();
            }

            public virtual void SetForeignKey()
            {
            }
        }
        #endregion
    }
}
