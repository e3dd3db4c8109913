/*
 * Carries the rows of the NumberMapping table of DataSetIppbxServer as serializable data-contract
 * entries and writes them back. A TNumberMappingEnum is built from a whole DataSet or from a row
 * array, and each row becomes a TNumberMappingEntry. When built for update, each entry registers
 * its row in DataRowStore and keeps the key in m_DataRowId. UpdateDataSet uses that key for each
 * entry: with no key a row is added, with a key the stored row is updated, and keyed entries in
 * the deleted array are deleted. Entries copy InternalNumberID, InternalNumber and PublicNumber
 * out of a row, but write back only the two number strings.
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
    /// Enum for the NumberMapping table.
    /// </summary>
    [DataContract()]
    public class TNumberMappingEnum : TEnum
    {
        /// <summary>
        /// Entries in row order; the presence of a row key decides between adding and updating in
        /// UpdateDataSet.
        /// </summary>
        [DataMember()]
        public TNumberMappingEntry[] NumberMappingEntries;

        /// <summary>
        /// Only entries here that still hold a row key cause a deletion in UpdateDataSet.
        /// </summary>
        [DataMember()]
        public TNumberMappingEntry[] NumberMappingDeletedEntries;

        public TNumberMappingEnum() { }

        /// <summary>
        /// Binds every entry by passing forUpdate as true.
        /// </summary>
        public TNumberMappingEnum(DataSetIppbxServer dataSet) : this(dataSet, true) { }

        /// <summary>
        /// Indexes every row of the NumberMapping table; with forUpdate false, a later
        /// UpdateDataSet treats every entry as a new row.
        /// </summary>
        public TNumberMappingEnum(DataSetIppbxServer dataSet, bool forUpdate)
        {
            int i;
            for (i = 0; i < dataSet.NumberMapping.Rows.Count; i++)
                objectList.Add(new TNumberMappingEntry(dataSet.NumberMapping[i], forUpdate));

            // FillFromObjectList
            NumberMappingEntries = new TNumberMappingEntry[objectList.Count];
            // Transfers the collected entries, keeping their order, into the serialized array.
            for (i = 0; i < objectList.Count; i++)
                NumberMappingEntries[i] = (TNumberMappingEntry)objectList[i];
            
            // An empty array instead of null keeps the loops over deleted entries valid.
            NumberMappingDeletedEntries = new TNumberMappingEntry[0];
        }

        /// <summary>
        /// The cast to NumberMappingRow throws InvalidCastException for a row of another table; the
        /// entries are bound.
        /// </summary>
        public TNumberMappingEnum(DataRow[] rows)
        {
            int i;
            for (i = 0; i < rows.Length; i++)
                objectList.Add(new TNumberMappingEntry((DataSetIppbxServer.NumberMappingRow)rows[i]));

            // FillFromObjectList
            NumberMappingEntries = new TNumberMappingEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
                NumberMappingEntries[i] = (TNumberMappingEntry)objectList[i];
            
            NumberMappingDeletedEntries = new TNumberMappingEntry[0];
        }

        /// <summary>
        /// Like the previous constructor, with the binding left to the forUpdate argument.
        /// </summary>
        public TNumberMappingEnum(DataRow[] rows, bool forUpdate)
        {
            int i;
            for (i = 0; i < rows.Length; i++)
                objectList.Add(new TNumberMappingEntry((DataSetIppbxServer.NumberMappingRow)rows[i], forUpdate));

            // FillFromObjectList
            NumberMappingEntries = new TNumberMappingEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
                NumberMappingEntries[i] = (TNumberMappingEntry)objectList[i];
            
            NumberMappingDeletedEntries = new TNumberMappingEntry[0];
        }

        /// <summary>
        /// Set all values to the DataSet
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
        {
            int i = 0;
            for (i = 0; i < NumberMappingEntries.Length; i++)
            {
                // Example: an entry built with forUpdate false has Guid.Empty and gets a fresh
                // Added row in ds, while an entry built with forUpdate true is written onto its
                // original row instead.
                if (NumberMappingEntries[i].m_DataRowId.Equals(Guid.Empty))
                    NumberMappingEntries[i].AddToDataSet(ref ds);
                else
                {
                    // The returned row is unused; the call matters because it applies the entry's
                    // numbers and throws if the row has been detached.
                    NumberMappingEntries[i].GetBoundDataRow();
                }
            }
            // Deletions run only after every add and update has been done.
            for (i = 0; i < NumberMappingDeletedEntries.Length; i++)
            {
                if (!NumberMappingDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                    NumberMappingDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Deletes all members from the DataSet.
        /// </summary>
        public virtual void Delete()
        {
            int i = 0;
            // Neither array is filtered by row key here, unlike in UpdateDataSet.
            for (i = 0; i < NumberMappingEntries.Length; i++)
            {
                NumberMappingEntries[i].Delete();
            }
            for (i = 0; i < NumberMappingDeletedEntries.Length; i++)
            {
                NumberMappingDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Sets Foreign Keys.
        /// </summary>
        public virtual void SetForeignKey()
        {
            // Each entry's SetForeignKey has an empty body, so this loop has no effect.
            for (int i = 0; i < NumberMappingEntries.Length; i++)
            {
                NumberMappingEntries[i].SetForeignKey();
            }
        }

        /// <summary>
        /// Entry class for the NumberMapping table.
        /// </summary>
        [DataContract()]
        public class TNumberMappingEntry
        {
            /// <summary>
            /// DataRowStore key of the source row, or Guid.Empty when the entry is not bound to a
            /// row.
            /// </summary>
            [DataMember()]
            public Guid m_DataRowId;
            /// <summary>
            /// Read from the row by Init, but neither CreateDataRow nor ExecuteChanges writes it
            /// back.
            /// </summary>
            [DataMember()]
            public int m_InternalNumberID;
            [DataMember()]
            public bool m_InternalNumberID_Is_Null;
            [DataMember()]
            public string m_InternalNumber;
            [DataMember()]
            public bool m_InternalNumber_Is_Null;
            [DataMember()]
            public string m_PublicNumber;
            [DataMember()]
            public bool m_PublicNumber_Is_Null;
            
            public TNumberMappingEntry() { }

            public TNumberMappingEntry(DataSetIppbxServer.NumberMappingRow dataRow)
            {
                this.Init(dataRow, true);
            }

            public TNumberMappingEntry(DataSetIppbxServer.NumberMappingRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetIppbxServer.NumberMappingRow dataRow)
            {
                this.Init(dataRow, true);
            }

            /// <summary>
            /// Copies the three columns directly, with no null checks. With forUpdate the entry is
            /// bound to its row; without it m_DataRowId is Guid.Empty.
            /// </summary>
            public virtual void Init(DataSetIppbxServer.NumberMappingRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = Guid.Empty;
                        // Reading a typed column that holds DBNull throws, so a row with a null in
                        // any of these three columns cannot be loaded here.
                        m_InternalNumberID = dataRow.InternalNumberID;
                        m_InternalNumber = dataRow.InternalNumber;
                        m_PublicNumber = dataRow.PublicNumber;
            }

            public virtual DataSetIppbxServer.NumberMappingRow CreateDataRow(DataSetIppbxServer.NumberMappingDataTable dataTable)
            {
                DataSetIppbxServer.NumberMappingRow newNumberMappingRow = dataTable.NewNumberMappingRow();
                        // Only InternalNumber and PublicNumber are set; InternalNumberID is not
                        // assigned on the new row.
                        newNumberMappingRow.InternalNumber = m_InternalNumber;
                        newNumberMappingRow.PublicNumber = m_PublicNumber;
                return newNumberMappingRow;
            }

            internal virtual void ExecuteChanges(ref DataSetIppbxServer.NumberMappingRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }

            internal virtual void ExecuteChanges(ref DataSetIppbxServer.NumberMappingRow dataRow, bool SetNull)
            {
                // The ds local is not used further in this method.
                DataSetIppbxServer ds = (DataSetIppbxServer)dataRow.Table.DataSet;
                try
                {
                        // Each number string is assigned only when it differs from the row's
                        // current value; InternalNumberID is left as it is.
                        if (!m_InternalNumber.Equals(dataRow.InternalNumber)) dataRow.InternalNumber = m_InternalNumber;
                        if (!m_PublicNumber.Equals(dataRow.PublicNumber)) dataRow.PublicNumber = m_PublicNumber;
                }
                catch (System.Exception)
                {
                    // On failure the row returns to its last accepted values, which loses every
                    // pending edit and not only these two, before the exception propagates.
                    if (dataRow != null) dataRow.RejectChanges();
                    throw;
                }
            }

            public virtual DataSetIppbxServer.NumberMappingRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }

            public virtual DataSetIppbxServer.NumberMappingRow GetBoundDataRow(bool applyChanges)
            {
                DataSetIppbxServer.NumberMappingRow dataRow = (DataSetIppbxServer.NumberMappingRow)DataRowStore.Instance[m_DataRowId].dataRow;
                // Once the row is detached the entry has nothing to write to, and this is reported
                // as a concurrency failure.
                if (dataRow.RowState == DataRowState.Detached)
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TNumberMappingEntry is no longer valid.", false);

                // Editing a row in Deleted state is not allowed, so the changes are skipped for
                // such rows.
                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                    ExecuteChanges(ref dataRow);

                return dataRow;
            }
            
            public virtual DataSetIppbxServer GetBoundDataSet()
            {
                try
                {
                    // Failures anywhere in the lookup chain surface as SDBConcurrencyException.
                    return (DataSetIppbxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (System.Exception)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TNumberMappingEntry is no longer valid.", false);
                }
            }

            public virtual DataSetIppbxServer.NumberMappingRow GetUnboundDataRow()
            {
                // The row belongs to a throwaway DataSet and is never added, so it remains
                // detached.
                DataSetIppbxServer dataSet = new DataSetIppbxServer();
                return CreateDataRow(dataSet.NumberMapping);
            }

            public virtual DataSetIppbxServer.NumberMappingRow AddToDataSet(ref DataSetIppbxServer dataSet)
            {
                // Adds the row in Added state without registering it, so the entry still holds
                // Guid.Empty afterwards.
                DataSetIppbxServer.NumberMappingRow newNumberMappingRow = CreateDataRow(dataSet.NumberMapping);
                        dataSet.NumberMapping.AddNumberMappingRow(newNumberMappingRow);
                return newNumberMappingRow;
            }

            /// <summary>
            /// Deletes this member from the DataSet.
            /// </summary>
            public virtual void Delete()
            {
                // Applies the entry's numbers before deleting; an Added row disappears at once,
                // other rows become Deleted.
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
