/*
 * Wraps the rows of the PortBundleLineOutNumRepls table in a data-contract object so they can be
 * serialized, changed elsewhere and written back. The constructors turn each typed row into a
 * TPortBundleLineOutNumReplEntry, which copies the column values into public fields. When
 * forUpdate is true, the entry also registers its row with DataRowStore and keeps the returned
 * Guid. UpdateDataSet then walks the entries: an entry with an empty Guid becomes a new row, a
 * bound entry has its values pushed into the row it came from, and a bound entry in the deleted
 * list has its row deleted. SetForeignKey has to run before UpdateDataSet for a new bundle id to
 * reach the rows.
 */
namespace RenviLix.Transport.PortManager
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;


    /// <summary>
    /// The 'TPortBundleLineOutNumReplEnum' object can be tranported via
    /// web services. Consumer application may then instanciate a proxy
    /// object and perform operations on it without need to
    /// know intrinsic details.
    /// </summary>
    [DataContract]
    public class TPortBundleLineOutNumReplEnum : RenviLix.Transport.TEnum
    {

        /// <summary>
        /// Live entries: UpdateDataSet adds or updates one row for each, and SetForeignKey changes
        /// only this array.
        /// </summary>
        [DataMember]
        public TPortBundleLineOutNumReplEntry[] PortBundleLineOutNumReplsEntries;
        /// <summary>
        /// Every constructor sets this to an empty array, so its contents come from outside these
        /// constructors; UpdateDataSet deletes only the entries in it that are bound to a row.
        /// </summary>
        [DataMember]
        public TPortBundleLineOutNumReplEntry[] PortBundleLineOutNumReplsDeletedEntries;

        /// <summary>
        /// Leaves both arrays null, so UpdateDataSet, Delete and SetForeignKey need them assigned
        /// before they are called.
        /// </summary>
        public TPortBundleLineOutNumReplEnum()
        {

        }

        /// <summary>
        /// Binds every entry to its row, which UpdateDataSet needs in order to update rows in place
        /// instead of adding new ones.
        /// </summary>
        public TPortBundleLineOutNumReplEnum(DataSetPortManager dataSet) : this(dataSet, true)
        {

        }

        public TPortBundleLineOutNumReplEnum(DataSetPortManager dataSet, bool forUpdate)
        {
            // ADO.NET
            // existing rows
            for (int i = 0; i < dataSet.PortBundleLineOutNumRepls.Rows.Count; i++)
            {
                // Entries are first gathered in objectList from the base class and then copied
                // into the typed array below, because the data-contract member is an array.
                objectList.Add(new TPortBundleLineOutNumReplEntry((DataSetPortManager.PortBundleLineOutNumReplsRow)
                      dataSet.PortBundleLineOutNumRepls.Rows[i],
                      forUpdate));
            }

            // Entry order and count follow the table: a table of 3 rows gives entries 0 to 2 in
            // row order.
            PortBundleLineOutNumReplsEntries = new
               TPortBundleLineOutNumReplEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                PortBundleLineOutNumReplsEntries[i] = (TPortBundleLineOutNumReplEntry)objectList[i];

            }

            // An empty array rather than null, so the deleted-entry loops in UpdateDataSet and
            // Delete run zero times.
            PortBundleLineOutNumReplsDeletedEntries = new TPortBundleLineOutNumReplEntry[0];

        }

        /// <summary>
        /// Behaves like the overload below with forUpdate true, because the one-argument entry
        /// constructor passes true to Init; every element must be a PortBundleLineOutNumReplsRow or
        /// the cast throws InvalidCastException.
        /// </summary>
        public TPortBundleLineOutNumReplEnum(DataRow[] rows)
        {
            // ADO.NET
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TPortBundleLineOutNumReplEntry((DataSetPortManager.PortBundleLineOutNumReplsRow)
                   rows[i]));
            }

            PortBundleLineOutNumReplsEntries = new
               TPortBundleLineOutNumReplEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                PortBundleLineOutNumReplsEntries[i] = (TPortBundleLineOutNumReplEntry)objectList[i];

            }

            PortBundleLineOutNumReplsDeletedEntries = new TPortBundleLineOutNumReplEntry[0];

        }

        /// <summary>
        /// Builds entries from any array of rows of this table type, keeping the array order.
        /// </summary>
        public TPortBundleLineOutNumReplEnum(DataRow[] rows, bool forUpdate)
        {
            // ADO.NET
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TPortBundleLineOutNumReplEntry((DataSetPortManager.PortBundleLineOutNumReplsRow)
                   rows[i],
                   forUpdate));
            }

            PortBundleLineOutNumReplsEntries = new
               TPortBundleLineOutNumReplEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                PortBundleLineOutNumReplsEntries[i] = (TPortBundleLineOutNumReplEntry)objectList[i];

            }

            PortBundleLineOutNumReplsDeletedEntries = new TPortBundleLineOutNumReplEntry[0];

        }

        /// <summary>
        /// Example: Entries holds A (bound) and B (unbound), and the deleted list holds C (bound)
        /// and D (unbound). A's row receives A's values, B becomes a new row in ds, C's row is
        /// deleted and D is skipped because it never had a row. Only new rows go into ds; updates
        /// and deletes go to whichever DataSet the bound rows belong to.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetPortManager ds)
        {
            // ADO.NET
            for (int i = 0; (i < PortBundleLineOutNumReplsEntries.Length); i++)
            {
                if (PortBundleLineOutNumReplsEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    // AddToDataSet does not store a DataRowStore id, so m_DataRowId stays empty
                    // and the entry still counts as new on each later call.
                    PortBundleLineOutNumReplsEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Called for its side effect: GetBoundDataRow() runs ExecuteChanges on the
                    // stored row, and the returned row is discarded. A detached row raises
                    // SDBConcurrencyException here.
                    PortBundleLineOutNumReplsEntries[i].GetBoundDataRow();
                }
            }

            for (int i = 0; (i < PortBundleLineOutNumReplsDeletedEntries.Length); i++)
            {
                if ((!PortBundleLineOutNumReplsDeletedEntries[i].m_DataRowId.Equals(Guid.Empty)))
                {
                    PortBundleLineOutNumReplsDeletedEntries[i].Delete();
                }
            }

        }

        /// <summary>
        /// Each entry in both arrays goes through the entry's Delete, which looks up its row in
        /// DataRowStore, writes the entry's values into it and then deletes it.
        /// </summary>
        public virtual void Delete()
        {
            // ADO.NET
            for (int i = 0; (i < PortBundleLineOutNumReplsEntries.Length); i++)
            {
                PortBundleLineOutNumReplsEntries[i].Delete();
            }

            for (int i = 0; (i < PortBundleLineOutNumReplsDeletedEntries.Length); i++)
            {
                PortBundleLineOutNumReplsDeletedEntries[i].Delete();
            }
            
        }

        /// <summary>
        /// Only the fields of the live entries change; the rows take the new id when UpdateDataSet
        /// later writes them.
        /// </summary>
        public virtual void SetForeignKey(int valuePortBundleID)
        {
            for (int i = 0; (i < PortBundleLineOutNumReplsEntries.Length); i++)
            {
                PortBundleLineOutNumReplsEntries[i].SetForeignKey(valuePortBundleID);
            }
        }

        /// <summary>
        /// Holds one row's values plus the DataRowStore key that links the entry back to that row.
        /// Init fills it from a row, and CreateDataRow and ExecuteChanges write it back.
        /// </summary>
        [DataContract]
        public class TPortBundleLineOutNumReplEntry
        {

            // ' Indicates Id of corresponding row in DataSet
            [DataMember]
            public Guid m_DataRowId;

            [DataMember]
            public Int32 m_EntryID;

            [DataMember]
            public bool m_EntryID_Is_Null;

            [DataMember]
            public Int32 m_PortBundleID;

            [DataMember]
            public bool m_PortBundleID_Is_Null;

            [DataMember]
            public string m_Number;

            [DataMember]
            public bool m_Number_Is_Null;

            [DataMember]
            public Int16 m_PartyType;

            [DataMember]
            public bool m_PartyType_Is_Null;

            [DataMember]
            public Int16 m_ReplacementType;

            [DataMember]
            public bool m_ReplacementType_Is_Null;

            [DataMember]
            public string m_Replacement;

            [DataMember]
            public bool m_Replacement_Is_Null;

            public TPortBundleLineOutNumReplEntry()
            {
            }

            public TPortBundleLineOutNumReplEntry(DataSetPortManager.PortBundleLineOutNumReplsRow dataRow)
            {
                Init(dataRow, true);
            }

            public TPortBundleLineOutNumReplEntry(DataSetPortManager.PortBundleLineOutNumReplsRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetPortManager.PortBundleLineOutNumReplsRow dataRow)
            {
                Init(dataRow, true);
            }

            public virtual void Init(DataSetPortManager.PortBundleLineOutNumReplsRow dataRow, bool forUpdate)
            {

                // With forUpdate the entry is bound to its row; without it the id is empty and
                // UpdateDataSet would treat it as new.
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = Guid.Empty;

                // The typed accessors are read without a null check, so these columns must hold
                // values when Init runs.
                m_EntryID = dataRow.EntryID;

                m_PortBundleID = dataRow.PortBundleID;

                m_Number = dataRow.Number;

                m_PartyType = dataRow.PartyType;

                m_ReplacementType = dataRow.ReplacementType;

                m_Replacement = dataRow.Replacement;

            }

            /// <summary>
            /// NewPortBundleLineOutNumReplsRow creates a row with the table's schema that is not
            /// yet in the table; AddToDataSet adds it, and GetUnboundDataRow leaves it detached.
            /// </summary>
            public virtual DataSetPortManager.PortBundleLineOutNumReplsRow CreateDataRow(DataSetPortManager.PortBundleLineOutNumReplsDataTable dataTable)
            {
                DataSetPortManager.PortBundleLineOutNumReplsRow dataRow = dataTable.NewPortBundleLineOutNumReplsRow();

                // EntryID is copied as well, so the new row carries the entry's id.
                dataRow.EntryID = m_EntryID;
                dataRow.PortBundleID = m_PortBundleID;
                dataRow.Number = m_Number;
                dataRow.PartyType = m_PartyType;
                dataRow.ReplacementType = m_ReplacementType;
                dataRow.Replacement = m_Replacement;
                return dataRow;
            }

            internal virtual void ExecuteChanges(ref DataSetPortManager.PortBundleLineOutNumReplsRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Writes only the columns whose value differs from the entry's field, so a row whose
            /// values all match is left as it was. On any exception, RejectChanges returns the row
            /// to its values at the last AcceptChanges, which also undoes edits made before this
            /// call, and the exception is rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetPortManager.PortBundleLineOutNumReplsRow dataRow, bool SetNull)
            {

                DataSetPortManager dataSet = (DataSetPortManager)dataRow.Table.DataSet;

                try
                {

                    if ((!m_EntryID.Equals(dataRow.EntryID)))
                    {
                        dataRow.EntryID = m_EntryID;
                    }

                    if ((!m_PortBundleID.Equals(dataRow.PortBundleID)))
                    {
                        dataRow.PortBundleID = m_PortBundleID;
                    }

                    // m_Number must not be null: Equals on a null string throws here, which sends
                    // control to the rollback below.
                    if ((!m_Number.Equals(dataRow.Number)))
                    {
                        dataRow.Number = m_Number;
                    }


                    if ((!m_PartyType.Equals(dataRow.PartyType)))
                    {
                        dataRow.PartyType = m_PartyType;
                    }
                    if ((!m_ReplacementType.Equals(dataRow.ReplacementType)))
                    {
                        dataRow.ReplacementType = m_ReplacementType;
                    }

                    if ((!m_Replacement.Equals(dataRow.Replacement)))
                    {
                        dataRow.Replacement = m_Replacement;
                    }

                }
                catch (Exception)
                {
                    if ((dataRow != null))
                    {
                        // For a row still in Added state, ADO.NET's RejectChanges removes it from
                        // its table.
                        dataRow.RejectChanges();
                    }

                    throw;
                }

            }


            public virtual DataSetPortManager.PortBundleLineOutNumReplsRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Looks up the row by m_DataRowId. A Detached row means the entry no longer matches
            /// the data and is reported as SDBConcurrencyException. A Deleted row is returned
            /// without applying values, since writing to a deleted row throws in ADO.NET.
            /// </summary>
            public virtual DataSetPortManager.PortBundleLineOutNumReplsRow GetBoundDataRow(bool applyChanges)
            {
                
                DataRow dataRow = DataRowStore.Instance[m_DataRowId].dataRow;

                if ((dataRow.RowState == DataRowState.Detached))
                {
                    throw new SDBConcurrencyException("TPortBundleLineOutNumReplEntry is no longer valid.", false);
                }

                DataSetPortManager.PortBundleLineOutNumReplsRow rowTypeDataRow =
                   (DataSetPortManager.PortBundleLineOutNumReplsRow)dataRow;

                if ((applyChanges && (rowTypeDataRow.RowState != DataRowState.Deleted)))
                {
                    ExecuteChanges(ref rowTypeDataRow);
                }

                return rowTypeDataRow;
            }

            /// <summary>
            /// Any exception from the lookup or the cast becomes SDBConcurrencyException; unlike
            /// GetBoundDataRow, it writes no values into the row.
            /// </summary>
            public virtual DataSetPortManager GetBoundDataSet()
            {
                DataSetPortManager dataSet;

                try
                {
                    DataRow dataRow;

                    dataRow = DataRowStore.Instance[m_DataRowId].dataRow;
                    dataSet = (DataSetPortManager)dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw new SDBConcurrencyException("TPortBundleLineOutNumReplEntry is no longer valid.", false);
                }

                return dataSet;
            }

            /// <summary>
            /// The row is built in a fresh DataSetPortManager and never added, so the result is a
            /// detached copy that leaves every existing DataSet untouched.
            /// </summary>
            public virtual DataSetPortManager.PortBundleLineOutNumReplsRow GetUnboundDataRow()
            {
                DataSetPortManager dataSet = new DataSetPortManager();

                return CreateDataRow(dataSet.PortBundleLineOutNumRepls);

            }

            /// <summary>
            /// The added row is in Added state, and this entry's m_DataRowId is not changed.
            /// </summary>
            public virtual DataSetPortManager.PortBundleLineOutNumReplsRow AddToDataSet(ref DataSetPortManager dataSet)
            {
                DataSetPortManager.PortBundleLineOutNumReplsRow thisRow = CreateDataRow(dataSet.PortBundleLineOutNumRepls);
                dataSet.PortBundleLineOutNumRepls.AddPortBundleLineOutNumReplsRow(thisRow);
                return thisRow;
            }

            /// <summary>
            /// GetBoundDataRow() first writes the entry's values into the row, and then the row is
            /// deleted. ADO.NET removes a row still in Added state outright; any other row stays
            /// marked Deleted until AcceptChanges.
            /// </summary>
            public virtual void Delete()
            {
                GetBoundDataRow().Delete();

            }

            /// <summary>
            /// Only the field changes; the row takes the value at the next ExecuteChanges or
            /// CreateDataRow.
            /// </summary>
            public virtual void SetForeignKey(int valuePortBundleID)
            {
            	m_PortBundleID = valuePortBundleID;
            }

        }

    }
}
