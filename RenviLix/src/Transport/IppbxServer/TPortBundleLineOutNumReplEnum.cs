/*
 * Carries the rows of the PortBundleLineOutNumRepls table as serializable entries and writes edits
 * back to them. A constructor copies each typed row into a TPortBundleLineOutNumReplEntry. With
 * forUpdate the entry registers its row in the shared DataRowStore and keeps the returned Guid;
 * without it the entry keeps Guid.Empty. UpdateDataSet later uses that Guid to decide per entry:
 * unbound entries become new rows, bound entries push their field values onto the stored row, and
 * bound entries in the deleted array have their rows deleted. SetForeignKey only changes entry
 * fields, so it must run before UpdateDataSet for the new key to reach any row.
 */
using System.Runtime.Serialization;

namespace RenviLix.Transport.IppbxServer
{
    [DataContract]
    public class TPortBundleLineOutNumReplEnum : TEnum
    {
        /// <summary>
        /// Live entries; UpdateDataSet adds a row for each unbound one and updates the stored row
        /// of each bound one.
        /// </summary>
        [DataMember]
        public TPortBundleLineOutNumReplEntry[] PortBundleLineOutNumReplsEntries;
        /// <summary>
        /// Entries whose rows are to be removed. Every constructor that takes rows sets this to an
        /// empty array, so the loops in UpdateDataSet and Delete can read Length without a null
        /// check.
        /// </summary>
        [DataMember]
        public TPortBundleLineOutNumReplEntry[] PortBundleLineOutNumReplsDeletedEntries;
        
        /// <summary>
        /// Leaves both arrays null, while UpdateDataSet, Delete and SetForeignKey read their
        /// Length, so the arrays must be filled before those are called.
        /// </summary>
        public TPortBundleLineOutNumReplEnum() { }

        /// <summary>
        /// Binds every entry, so each one can later update or delete its source row.
        /// </summary>
        public TPortBundleLineOutNumReplEnum(LanvaNex.Datamanager.DataSetIppbxServer dataSet) : this(dataSet, true) { }
        
        public TPortBundleLineOutNumReplEnum(LanvaNex.Datamanager.DataSetIppbxServer dataSet, bool forUpdate)
        {
            int i;

            // Each row is cast to the typed row, so a row of another table throws
            // InvalidCastException here. Entries collect in the inherited objectList first and are
            // then copied into the typed array.
            for (i = 0; i < dataSet.PortBundleLineOutNumRepls.Rows.Count; i++)
            {
                objectList.Add(new TPortBundleLineOutNumReplEntry((LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow)dataSet.PortBundleLineOutNumRepls.Rows[i], forUpdate));
            }
            PortBundleLineOutNumReplsEntries = new TPortBundleLineOutNumReplEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                PortBundleLineOutNumReplsEntries[i] = (TPortBundleLineOutNumReplEntry)objectList[i];
            }
            PortBundleLineOutNumReplsDeletedEntries = new TPortBundleLineOutNumReplEntry[0];

        }

        /// <summary>
        /// Uses the single-argument entry constructor, which calls Init with true, so every entry
        /// is bound just as with forUpdate true.
        /// </summary>
        public TPortBundleLineOutNumReplEnum(System.Data.DataRow[] rows)
        {
            int i;

            for (i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TPortBundleLineOutNumReplEntry((LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow)rows[i]));
            }
            PortBundleLineOutNumReplsEntries = new TPortBundleLineOutNumReplEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                PortBundleLineOutNumReplsEntries[i] = (TPortBundleLineOutNumReplEntry)objectList[i];
            }
            PortBundleLineOutNumReplsDeletedEntries = new TPortBundleLineOutNumReplEntry[0];
        }

        /// <summary>
        /// Same as the DataSet constructor but over the given rows only; with forUpdate false the
        /// entries are unbound, and UpdateDataSet inserts them as new rows.
        /// </summary>
        public TPortBundleLineOutNumReplEnum(System.Data.DataRow[] rows, bool forUpdate)
        {
            int i;

            for (i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TPortBundleLineOutNumReplEntry((LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow)rows[i], forUpdate));
            }
            PortBundleLineOutNumReplsEntries = new TPortBundleLineOutNumReplEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                PortBundleLineOutNumReplsEntries[i] = (TPortBundleLineOutNumReplEntry)objectList[i];
            }
            PortBundleLineOutNumReplsDeletedEntries = new TPortBundleLineOutNumReplEntry[0];

        }

        /// <summary>
        /// Adds and updates run before deletes. Bound entries are written through the row held in
        /// DataRowStore, so they change the DataSet that row belongs to, which need not be ds; only
        /// unbound entries go into ds.
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetIppbxServer ds)
        {
            int i;

            for (i = 0; i < PortBundleLineOutNumReplsEntries.Length; i++)
            {
                // Guid.Empty marks an entry that has no row yet, so it is added. Otherwise
                // GetBoundDataRow is called only for its side effect of copying the entry's fields
                // onto the stored row, and its return value is dropped.
                if (PortBundleLineOutNumReplsEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    // Add
                    PortBundleLineOutNumReplsEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Update
                    PortBundleLineOutNumReplsEntries[i].GetBoundDataRow();
                }
            }
            for (i = 0; i < PortBundleLineOutNumReplsDeletedEntries.Length; i++)
            {
                // An unbound deleted entry never had a row, so there is nothing to remove and it
                // is skipped.
                if (!PortBundleLineOutNumReplsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    // Delete
                    PortBundleLineOutNumReplsDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Unlike UpdateDataSet there is no Guid.Empty check here, so every entry in both arrays
        /// has to be bound. Each entry's values are written to its row before the row is deleted.
        /// </summary>
        public virtual void Delete()
        {
            int i;

            for (i = 0; i < PortBundleLineOutNumReplsEntries.Length; i++)
            {
                // Delete
                PortBundleLineOutNumReplsEntries[i].Delete();
            }
            for (i = 0; i < PortBundleLineOutNumReplsDeletedEntries.Length; i++)
            {
                // Delete
                PortBundleLineOutNumReplsDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Only the live entries get the new key, and it reaches the rows at the next
        /// UpdateDataSet. For example, SetForeignKey(42) followed by UpdateDataSet gives new rows
        /// PortBundleID 42 and overwrites the value on bound rows where it differs.
        /// </summary>
        public virtual void SetForeignKey(int valuePortBundleID)
        {
            for (int i = 0; i < PortBundleLineOutNumReplsEntries.Length; i++)
            {
                PortBundleLineOutNumReplsEntries[i].SetForeignKey(valuePortBundleID);
            }
        }

        [DataContract]
        public class TPortBundleLineOutNumReplEntry
        {
            /// <summary>
            /// Key of the row in DataRowStore, or Guid.Empty for an entry that has no row to
            /// update.
            /// </summary>
            [DataMember]
            public System.Guid m_DataRowId;
            [DataMember]
            public int m_EntryID;
            /// <summary>
            /// No method of this entry sets or reads any of the _Is_Null flags, so they are carried
            /// only as transferred data.
            /// </summary>
            [DataMember]
            public bool m_EntryID_Is_Null;
            [DataMember]
            public int m_PortBundleID;
            [DataMember]
            public bool m_PortBundleID_Is_Null;
            [DataMember]
            public string m_Number;
            [DataMember]
            public bool m_Number_Is_Null;
            [DataMember]
            public short m_PartyType;
            [DataMember]
            public bool m_PartyType_Is_Null;
            [DataMember]
            public short m_ReplacementType;
            [DataMember]
            public bool m_ReplacementType_Is_Null;
            [DataMember]
            public string m_Replacement;
            [DataMember]
            public bool m_Replacement_Is_Null;

            public TPortBundleLineOutNumReplEntry() { }
            public TPortBundleLineOutNumReplEntry(LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow dataRow) { Init(dataRow, true); }
            public TPortBundleLineOutNumReplEntry(LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow dataRow, bool forUpdate) { Init(dataRow, forUpdate); }

            public virtual void Init(LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow dataRow) { Init(dataRow, true); }

            /// <summary>
            /// With forUpdate the entry is bound to its row; without it m_DataRowId is Guid.Empty and
            /// UpdateDataSet treats the entry as new. The
            /// _Is_Null flags are left false for every field.
            /// </summary>
            public virtual void Init(LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow dataRow, bool forUpdate) 
            { 
                // The Guid returned by DataRowStore.Add is what GetBoundDataRow and
                // GetBoundDataSet look up later.
                if (forUpdate)
                    m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = System.Guid.Empty;
                m_EntryID = dataRow.EntryID;
                m_PortBundleID = dataRow.PortBundleID;
                m_Number = dataRow.Number;
                m_PartyType = dataRow.PartyType;
                m_ReplacementType = dataRow.ReplacementType;
                m_Replacement = dataRow.Replacement;
            }

            /// <summary>
            /// Builds a new row of dataTable from the entry's fields but does not add it.
            /// AddToDataSet then adds the row to the table, and GetUnboundDataRow returns it
            /// detached.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow CreateDataRow(LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsDataTable dataTable)
            {
                LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow dataRow = dataTable.NewPortBundleLineOutNumReplsRow();

                dataRow.EntryID = m_EntryID;
                dataRow.PortBundleID = m_PortBundleID;
                dataRow.Number = m_Number;
                dataRow.PartyType = m_PartyType;
                dataRow.ReplacementType = m_ReplacementType;
                dataRow.Replacement = m_Replacement;
                return dataRow;
            }

            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow dataRow) { ExecuteChanges(ref dataRow, true); }

            /// <summary>
            /// Assigns a column only when its value differs, so unchanged columns are not written.
            /// If any assignment throws, RejectChanges rolls the whole row back to its last
            /// accepted values, which also drops earlier changes not yet accepted, and the
            /// exception is rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow dataRow, bool SetNull)
            {
                LanvaNex.Datamanager.DataSetIppbxServer ds = (LanvaNex.Datamanager.DataSetIppbxServer)dataRow.Table.DataSet;
                try
                {
                    if (!m_EntryID.Equals(dataRow.EntryID)) dataRow.EntryID = m_EntryID;
                    if (!m_PortBundleID.Equals(dataRow.PortBundleID)) dataRow.PortBundleID = m_PortBundleID;
                    if (!m_Number.Equals(dataRow.Number)) dataRow.Number = m_Number;
                    if (!m_PartyType.Equals(dataRow.PartyType)) dataRow.PartyType = m_PartyType;
                    if (!m_ReplacementType.Equals(dataRow.ReplacementType)) dataRow.ReplacementType = m_ReplacementType;
                    if (!m_Replacement.Equals(dataRow.Replacement)) dataRow.Replacement = m_Replacement;
                }
                catch (System.Exception)
                {
                    if (dataRow != null) dataRow.RejectChanges();
                    throw;
                }
            }

            public virtual LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow GetBoundDataRow() { return GetBoundDataRow(true); }

            /// <summary>
            /// A Detached row, such as one removed from its table, raises SDBConcurrencyException.
            /// A Deleted row is returned without writing the entry's values, because a deleted
            /// row's fields cannot be set.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow GetBoundDataRow(bool applyChanges)
            {
                LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow dataRow = (LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow;
                if (dataRow.RowState.Equals(System.Data.DataRowState.Detached)) throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPortBundleLineOutNumReplEntry is no longer valid.", false);
                if (applyChanges && !dataRow.RowState.Equals(System.Data.DataRowState.Deleted)) ExecuteChanges(ref dataRow);
                return dataRow;
            }

            /// <summary>
            /// Any exception from the store lookup, the row's table or the cast is reported as
            /// SDBConcurrencyException.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetIppbxServer GetBoundDataSet()
            {
                try
                {
                    return (LanvaNex.Datamanager.DataSetIppbxServer)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (System.Exception)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPortBundleLineOutNumReplEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// The row belongs to a fresh, otherwise empty DataSet and is never added to its table,
            /// so it stays Detached and changes no shared data.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow GetUnboundDataRow()
            {
                LanvaNex.Datamanager.DataSetIppbxServer ds = new LanvaNex.Datamanager.DataSetIppbxServer();
                return CreateDataRow(ds.PortBundleLineOutNumRepls);
            }

            /// <summary>
            /// The row is added in the Added state, but m_DataRowId is not changed. The entry
            /// therefore stays unbound, and a second UpdateDataSet with the same entry adds another
            /// row.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow AddToDataSet(ref LanvaNex.Datamanager.DataSetIppbxServer dataSet)
            {
                LanvaNex.Datamanager.DataSetIppbxServer.PortBundleLineOutNumReplsRow dataRow = CreateDataRow(dataSet.PortBundleLineOutNumRepls);
                dataSet.PortBundleLineOutNumRepls.AddPortBundleLineOutNumReplsRow(dataRow);
                return dataRow;
            }

            /// <summary>
            /// GetBoundDataRow writes the entry's values onto the row before it is deleted. For a
            /// row in the Added state, DataRow.Delete removes it from the table instead of marking
            /// it.
            /// </summary>
            public virtual void Delete()
            {
                GetBoundDataRow().Delete();
            }

            public virtual void SetForeignKey(int valuePortBundleID)
            {
                m_PortBundleID = valuePortBundleID;
            }
        }
    }
}
