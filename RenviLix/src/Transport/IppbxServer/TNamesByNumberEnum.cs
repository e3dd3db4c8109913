/*
 * Carries the rows of the NamesByNumber table of DataSetIppbxServer as serializable data-contract
 * entries and writes them back. A TNamesByNumberEnum is built from a whole DataSet or from a row
 * array, and each row becomes a TNamesByNumberEntry. When built for update, each entry registers
 * its row in DataRowStore and keeps the returned key in m_DataRowId. UpdateDataSet later uses that
 * key for each entry: with no key a new row is added, and with a key the entry's values are copied
 * onto the stored row; keyed entries in the deleted array have their rows deleted. Each entry
 * holds only the Name column and its null flag.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.Xml.Serialization;
using RenviLix.Transport.IppbxServer;
using LanvaNex.Datamanager;


namespace RenviLix.Transport.IppbxServer
{
    /// <summary>
    /// Enum for the NamesByNumber table.
    /// </summary>
    [DataContract()]
    public class TNamesByNumberEnum : TEnum
    {
        /// <summary>
        /// Entries in row order; UpdateDataSet either adds or updates each one, depending on
        /// whether it holds a row key.
        /// </summary>
        [DataMember()]
        public TNamesByNumberEntry[] NamesByNumberEntries;

        /// <summary>
        /// UpdateDataSet deletes the rows only of those entries here that hold a row key.
        /// </summary>
        [DataMember()]
        public TNamesByNumberEntry[] NamesByNumberDeletedEntries;

        public TNamesByNumberEnum() { }

        /// <summary>
        /// Defaults forUpdate to true, so every entry is bound to its source row.
        /// </summary>
        public TNamesByNumberEnum(DataSetIppbxServer dataSet) : this(dataSet, true) { }

        /// <summary>
        /// With forUpdate false the entries carry values only, and UpdateDataSet would later add
        /// each of them as a new row.
        /// </summary>
        public TNamesByNumberEnum(DataSetIppbxServer dataSet, bool forUpdate)
        {
            int i;
            for (i = 0; i < dataSet.NamesByNumber.Rows.Count; i++)
                objectList.Add(new TNamesByNumberEntry(dataSet.NamesByNumber[i], forUpdate));

            // FillFromObjectList
            NamesByNumberEntries = new TNamesByNumberEntry[objectList.Count];
            // Copies the collected entries, in the same order, into the array that is serialized.
            for (i = 0; i < objectList.Count; i++)
                NamesByNumberEntries[i] = (TNamesByNumberEntry)objectList[i];
            
            // An empty array rather than null lets the loops in UpdateDataSet and Delete run over
            // it.
            NamesByNumberDeletedEntries = new TNamesByNumberEntry[0];
        }

        /// <summary>
        /// Each row is cast to NamesByNumberRow, so a row from another table throws
        /// InvalidCastException; the entries are bound as with forUpdate true.
        /// </summary>
        public TNamesByNumberEnum(DataRow[] rows)
        {
            int i;
            for (i = 0; i < rows.Length; i++)
                objectList.Add(new TNamesByNumberEntry((DataSetIppbxServer.NamesByNumberRow)rows[i]));

            // FillFromObjectList
            NamesByNumberEntries = new TNamesByNumberEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
                NamesByNumberEntries[i] = (TNamesByNumberEntry)objectList[i];
            
            NamesByNumberDeletedEntries = new TNamesByNumberEntry[0];
        }

        /// <summary>
        /// Same as the row-array constructor above, but the caller chooses whether the entries are
        /// bound.
        /// </summary>
        public TNamesByNumberEnum(DataRow[] rows, bool forUpdate)
        {
            int i;
            for (i = 0; i < rows.Length; i++)
                objectList.Add(new TNamesByNumberEntry((DataSetIppbxServer.NamesByNumberRow)rows[i], forUpdate));

            // FillFromObjectList
            NamesByNumberEntries = new TNamesByNumberEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
                NamesByNumberEntries[i] = (TNamesByNumberEntry)objectList[i];
            
            NamesByNumberDeletedEntries = new TNamesByNumberEntry[0];
        }

        /// <summary>
        /// Set all values to the DataSet
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
        {
            int i = 0;
            for (i = 0; i < NamesByNumberEntries.Length; i++)
            {
                // An entry with no row key is added to ds as a new row; a bound entry writes
                // through its stored row in whatever DataSet holds it, so ds is used only for
                // additions.
                if (NamesByNumberEntries[i].m_DataRowId.Equals(Guid.Empty))
                    NamesByNumberEntries[i].AddToDataSet(ref ds);
                else
                {
                    // Called for its side effect: with applyChanges true it runs ExecuteChanges,
                    // and it throws SDBConcurrencyException if the stored row is detached.
                    NamesByNumberEntries[i].GetBoundDataRow();
                }
            }
            // Runs after the adds and updates; deleted entries without a row key have no row to
            // remove and are skipped.
            for (i = 0; i < NamesByNumberDeletedEntries.Length; i++)
            {
                if (!NamesByNumberDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                    NamesByNumberDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Deletes all members from the DataSet.
        /// </summary>
        public virtual void Delete()
        {
            int i = 0;
            // Unlike UpdateDataSet, this does not check the row key, so every entry in both arrays
            // goes through its own Delete.
            for (i = 0; i < NamesByNumberEntries.Length; i++)
            {
                NamesByNumberEntries[i].Delete();
            }
            for (i = 0; i < NamesByNumberDeletedEntries.Length; i++)
            {
                NamesByNumberDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Sets Foreign Keys.
        /// </summary>
        public virtual void SetForeignKey()
        {
            // Each entry's SetForeignKey has an empty body, so this loop changes nothing for this
            // table.
            for (int i = 0; i < NamesByNumberEntries.Length; i++)
            {
                NamesByNumberEntries[i].SetForeignKey();
            }
        }

        /// <summary>
        /// Entry class for the NamesByNumber table.
        /// </summary>
        [DataContract()]
        public class TNamesByNumberEntry
        {
            /// <summary>
            /// Key into DataRowStore for the source row; Guid.Empty marks an unbound entry that
            /// UpdateDataSet adds as a new row.
            /// </summary>
            [DataMember()]
            public Guid m_DataRowId;
            [DataMember()]
            public string m_Name;
            /// <summary>
            /// True when the Name column was null; CreateDataRow and ExecuteChanges check this flag
            /// before using m_Name.
            /// </summary>
            [DataMember()]
            public bool m_Name_Is_Null;
            
            public TNamesByNumberEntry() { }

            public TNamesByNumberEntry(DataSetIppbxServer.NamesByNumberRow dataRow)
            {
                this.Init(dataRow, true);
            }

            public TNamesByNumberEntry(DataSetIppbxServer.NamesByNumberRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetIppbxServer.NamesByNumberRow dataRow)
            {
                this.Init(dataRow, true);
            }

            /// <summary>
            /// With forUpdate the entry is bound to its row; without it m_DataRowId is Guid.Empty. m_Name is
            /// left untouched when the column is null.
            /// </summary>
            public virtual void Init(DataSetIppbxServer.NamesByNumberRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = Guid.Empty;
                    // Runs whether or not forUpdate is set, since only the assignment above
                    // belongs to the else branch.
                    m_Name_Is_Null = dataRow.IsNameNull();
                    if (!dataRow.IsNameNull()) m_Name = dataRow.Name;
            }

            public virtual DataSetIppbxServer.NamesByNumberRow CreateDataRow(DataSetIppbxServer.NamesByNumberDataTable dataTable)
            {
                // NewNamesByNumberRow returns a detached row with the table's schema; AddToDataSet
                // or the caller decides whether it joins the table.
                DataSetIppbxServer.NamesByNumberRow newNamesByNumberRow = dataTable.NewNamesByNumberRow();
                    if (m_Name_Is_Null) newNamesByNumberRow.SetNameNull();
                    else newNamesByNumberRow.Name = m_Name;
                return newNamesByNumberRow;
            }

            internal virtual void ExecuteChanges(ref DataSetIppbxServer.NamesByNumberRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Writes only where values differ. Example: entry "Desk" and row "Lobby" make the row
            /// "Desk"; a null entry and row "Lobby" null the column when SetNull is true and keep
            /// "Lobby" when false.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetIppbxServer.NamesByNumberRow dataRow, bool SetNull)
            {
                DataSetIppbxServer ds = (DataSetIppbxServer)dataRow.Table.DataSet;
                try
                {
                    if (!m_Name_Is_Null)
                    {
                        if (dataRow.IsNameNull() || (!m_Name.Equals(dataRow.Name))) 
                            dataRow.Name = m_Name;
                    }
                    else if (!dataRow.IsNameNull())
                    {
                        if (SetNull) dataRow.SetNameNull();
                    }
                }
                catch (System.Exception)
                {
                    // RejectChanges rolls the whole row back to its last accepted values, which
                    // discards other pending edits too, and then the exception is rethrown.
                    if (dataRow != null) dataRow.RejectChanges();
                    throw;
                }
            }

            public virtual DataSetIppbxServer.NamesByNumberRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }

            public virtual DataSetIppbxServer.NamesByNumberRow GetBoundDataRow(bool applyChanges)
            {
                DataSetIppbxServer.NamesByNumberRow dataRow = (DataSetIppbxServer.NamesByNumberRow)DataRowStore.Instance[m_DataRowId].dataRow;
                // A detached row has left its table, so the entry can no longer be written back.
                if (dataRow.RowState == DataRowState.Detached)
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TNamesByNumberEntry is no longer valid.", false);

                // The values of a deleted row cannot be edited, so changes are applied only to
                // rows still present.
                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                    ExecuteChanges(ref dataRow);

                return dataRow;
            }
            
            public virtual DataSetIppbxServer GetBoundDataSet()
            {
                try
                {
                    // Any failure in the key lookup or in reaching the DataSet is reported as
                    // SDBConcurrencyException.
                    return (DataSetIppbxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (System.Exception)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TNamesByNumberEntry is no longer valid.", false);
                }
            }

            public virtual DataSetIppbxServer.NamesByNumberRow GetUnboundDataRow()
            {
                // Builds the row in a new DataSet and never adds it to the table, so it stays
                // detached and apart from any bound row.
                DataSetIppbxServer dataSet = new DataSetIppbxServer();
                return CreateDataRow(dataSet.NamesByNumber);
            }

            public virtual DataSetIppbxServer.NamesByNumberRow AddToDataSet(ref DataSetIppbxServer dataSet)
            {
                // The row enters the table in Added state but is not registered in DataRowStore,
                // so m_DataRowId stays Guid.Empty.
                DataSetIppbxServer.NamesByNumberRow newNamesByNumberRow = CreateDataRow(dataSet.NamesByNumber);
                    dataSet.NamesByNumber.AddNamesByNumberRow(newNamesByNumberRow);
                return newNamesByNumberRow;
            }

            /// <summary>
            /// Deletes this member from the DataSet.
            /// </summary>
            public virtual void Delete()
            {
                // GetBoundDataRow first applies the entry's values and throws if the row is
                // detached; deleting an Added row removes it outright, while any other row is
                // marked Deleted.
                this.GetBoundDataRow().Delete();
            }

            /// <summary>
            /// Sets Foreign Keys.
            /// </summary>
            public virtual void SetForeignKey()
            {

            }
        }
    }
}
