/*
 * Carries the rows of a DataSetInternalNumbers' PublicNumbers table as serializable data-contract
 * objects, each with its preferred-number and port child collections, and writes edits back into
 * the data set. Entries built for update register their source row in DataRowStore and keep the
 * returned Guid, which later calls use to find the live row again. UpdateDataSet is the write
 * path: it inserts entries holding the default Guid as new rows, applies field edits to bound
 * entries through GetBoundDataRow and ExecuteChanges, and deletes the bound entries in the deleted
 * array. When a parent is inserted, its new PublicNumberID is handed to both child collections
 * before they are written.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

/// -----------------------------------------------------------------------------
/// This is an enumerator object that will allows to bind to an array of
/// TPublicNumberEntry.
/// -----------------------------------------------------------------------------
namespace RenviLix.Transport.InternalNumbers
{
    /// <summary>
    /// Every constructor except the parameterless one fills PublicNumbersEntries from the inherited
    /// objectList and sets PublicNumbersDeletedEntries to an empty array. Deleted entries therefore
    /// only arrive by deserialization or by direct assignment.
    /// </summary>
    [DataContract]
    public class TPublicNumberEnum : TEnum
    {
        [DataMember]
        public TPublicNumberEntry[] PublicNumbersEntries;
        [DataMember]
        public TPublicNumberEntry[] PublicNumbersDeletedEntries;

        /// <summary>
        /// Leaves both arrays null, so they must be assigned before UpdateDataSet, Delete or
        /// SetForeignKey runs.
        /// </summary>
        public TPublicNumberEnum()
        {
        }

        /// <summary>
        /// Wraps every row of the PublicNumbers table, bound for update.
        /// </summary>
        public TPublicNumberEnum(LanvaNex.Datamanager.DataSetInternalNumbers dataSet) : this(dataSet, true)
        {
        }

        /// <summary>
        /// Each entry also wraps that row's preferred and port child rows. Entries are then copied
        /// into PublicNumbersEntries in table order. With forUpdate false no row is registered, so
        /// each entry and its children later take the insert path.
        /// </summary>
        public TPublicNumberEnum(LanvaNex.Datamanager.DataSetInternalNumbers dataSet, bool forUpdate)
        {
            for (int i = 0; i < dataSet.PublicNumbers.Rows.Count; i++)
            {
                this.objectList.Add(new TPublicNumberEntry((LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow)dataSet.PublicNumbers.Rows[i], forUpdate));
            }
            this.PublicNumbersEntries = new TPublicNumberEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
            {
                this.PublicNumbersEntries[i] = ((TPublicNumberEntry)this.objectList[i]);
            }
            this.PublicNumbersDeletedEntries = new TPublicNumberEntry[0];
        }

        /// <summary>
        /// Each element must be a PublicNumbersRow or the cast throws. Entries are bound for
        /// update.
        /// </summary>
        public TPublicNumberEnum(DataRow[] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TPublicNumberEntry((LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow)rows[i]));
            }
            this.PublicNumbersEntries = new TPublicNumberEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
            {
                this.PublicNumbersEntries[i] = ((TPublicNumberEntry)this.objectList[i]);
            }
            this.PublicNumbersDeletedEntries = new TPublicNumberEntry[0];
        }

        public TPublicNumberEnum(DataRow[] rows, bool forUpdate)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TPublicNumberEntry((LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow)rows[i], forUpdate));
            }
            this.PublicNumbersEntries = new TPublicNumberEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
            {
                this.PublicNumbersEntries[i] = ((TPublicNumberEntry)this.objectList[i]);
            }
            this.PublicNumbersDeletedEntries = new TPublicNumberEntry[0];
        }

        /// <summary>
        /// Example: with two live entries, one holding the default Guid and one bound, the first is
        /// added to ds together with its children, and the second has its edits applied to its
        /// stored row. A deleted entry still holding the default Guid was never in a data set, so
        /// it is skipped. Bound rows are found through DataRowStore, not through ds.
        /// </summary>
        public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetInternalNumbers ds)
        {
            for (int i = 0; i < this.PublicNumbersEntries.Length; i++)
            {
                if (this.PublicNumbersEntries[i].m_DataRowId.Equals(new System.Guid()))
                {
                    this.PublicNumbersEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Called only for its side effect: fetching with applyChanges true copies the
                    // entry's fields and child collections into the stored row.
                    this.PublicNumbersEntries[i].GetBoundDataRow();
                }
            }
            for (int i = 0; i < this.PublicNumbersDeletedEntries.Length; i++)
            {
                if (!this.PublicNumbersDeletedEntries[i].m_DataRowId.Equals(new System.Guid()))
                {
                    this.PublicNumbersDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Unlike UpdateDataSet, this deletes entries in both arrays without checking for the
        /// default Guid.
        /// </summary>
        public virtual void Delete()
        {
            for (int i = 0; i < this.PublicNumbersEntries.Length; i++)
            {
                this.PublicNumbersEntries[i].Delete();
            }
            for (int i = 0; i < this.PublicNumbersDeletedEntries.Length; i++)
            {
                this.PublicNumbersDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Sets the field on live entries only. The value reaches a row on the next insert or
        /// ExecuteChanges.
        /// </summary>
        public virtual void SetForeignKey(int valueInternalNumberID)
        {
            for (int i = 0; i < this.PublicNumbersEntries.Length; i++)
            {
                this.PublicNumbersEntries[i].SetForeignKey(valueInternalNumberID);
            }
        }
        #region	TPublicNumberEntry

        /// <summary>
        /// m_DataRowId links the entry to its source row. The two child collections hold the
        /// preferred-number and port rows of that public number.
        /// </summary>
        [DataContract]
        public class TPublicNumberEntry
        {
            [DataMember]
            public System.Guid m_DataRowId;
            [DataMember]
            public TPreferredPublicNumberEnum m_TPreferredPublicNumberEnum;
            [DataMember]
            public TPortPublicNumberEnum m_TPortPublicNumberEnum;
            [DataMember]
            public int m_PublicNumberID;
            [DataMember]
            public bool m_PublicNumberID_Is_Null;
            [DataMember]
            public int m_InternalNumberID;
            [DataMember]
            public bool m_InternalNumberID_Is_Null;
            [DataMember]
            public string m_Number;
            [DataMember]
            public bool m_Number_Is_Null;
            [DataMember]
            public bool m_Hide;
            [DataMember]
            public bool m_Hide_Is_Null;

            public TPublicNumberEntry()
            {
            }

            public TPublicNumberEntry(LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow dataRow)
            {
                this.Init(dataRow, true);
            }

            public TPublicNumberEntry(LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow dataRow, bool forUpdate)
            {
                this.Init(dataRow, forUpdate);
            }

            public virtual void Init(LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow dataRow)
            {
                this.Init(dataRow, true);
            }

            /// <summary>
            /// forUpdate true stores the row in DataRowStore and keeps the Guid it returns. False
            /// keeps the default Guid, which UpdateDataSet reads as a new entry. Both child
            /// collections receive the same flag, so parent and children are bound or unbound
            /// together.
            /// </summary>
            public virtual void Init(LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                {
                    this.m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
                }
                else
                {
                    this.m_DataRowId = new System.Guid();
                }
                this.m_PublicNumberID = dataRow.PublicNumberID;
                this.m_InternalNumberID = dataRow.InternalNumberID;
                this.m_Number = dataRow.Number;
                this.m_Hide = dataRow.Hide;
                DataRow[] PreferredPublicNumbersRows = dataRow.GetPreferredPublicNumbersRows();
                this.m_TPreferredPublicNumberEnum = new TPreferredPublicNumberEnum(PreferredPublicNumbersRows, forUpdate);
                DataRow[] PortPublicNumbersRows = dataRow.GetPortPublicNumbersRows();
                this.m_TPortPublicNumberEnum = new TPortPublicNumberEnum(PortPublicNumbersRows, forUpdate);
            }

            /// <summary>
            /// The row gets InternalNumberID, Number and Hide. PublicNumberID is not copied, and
            /// child collections are not written here.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow CreateDataRow(LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersDataTable dataTable)
            {
                LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow dataRow = dataTable.NewPublicNumbersRow();
                dataRow.InternalNumberID = this.m_InternalNumberID;
                dataRow.Number = this.m_Number;
                dataRow.Hide = this.m_Hide;
                return dataRow;
            }

            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow dataRow)
            {
                this.ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Each column is written only when it differs from the row. After that, both child
            /// collections apply their own inserts, updates and deletes to the row's data set, so a
            /// child failure lands in this catch. RejectChanges then rolls back every pending
            /// change on this row, not just this call's, before rethrowing.
            /// </summary>
            internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow dataRow, bool SetNull)
            {
                LanvaNex.Datamanager.DataSetInternalNumbers dataSet = (LanvaNex.Datamanager.DataSetInternalNumbers)dataRow.Table.DataSet;
                try
                {
                    if (!this.m_InternalNumberID.Equals(dataRow.InternalNumberID))
                    {
                        dataRow.InternalNumberID = this.m_InternalNumberID;
                    }
                    if (!this.m_Number.Equals(dataRow.Number))
                    {
                        dataRow.Number = this.m_Number;
                    }
                    if (!this.m_Hide.Equals(dataRow.Hide))
                    {
                        dataRow.Hide = this.m_Hide;
                    }
                    if (this.m_TPreferredPublicNumberEnum != null)
                    {
                        this.m_TPreferredPublicNumberEnum.UpdateDataSet(ref dataSet);
                    }
                    if (this.m_TPortPublicNumberEnum != null)
                    {
                        this.m_TPortPublicNumberEnum.UpdateDataSet(ref dataSet);
                    }
                }
                catch (Exception)
                {
                    dataRow?.RejectChanges();
                    
                    throw;
                }
            }

            public virtual LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }

            /// <summary>
            /// A detached row no longer belongs to a table and is reported as a concurrency
            /// failure. A row already marked Deleted is returned without writing edits into it.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow GetBoundDataRow(bool applyChanges)
            {
                LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow dataRow =
                    (LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow)LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow;
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPublicNumberEntry is no longer valid.", false);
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
                    throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPublicNumberEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// The row comes from a new, empty data set and is never added to its table, so it
            /// stays detached.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow GetUnboundDataRow()
            {
                LanvaNex.Datamanager.DataSetInternalNumbers ds = new LanvaNex.Datamanager.DataSetInternalNumbers();
                return this.CreateDataRow(ds.PublicNumbers);
            }

            /// <summary>
            /// PublicNumberID is read after the row is added to the table. That value is then
            /// passed to both child collections as their foreign key before their UpdateDataSet
            /// runs, so their rows carry this row's id. The entry's own Guid stays default.
            /// </summary>
            public virtual LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow AddToDataSet(ref LanvaNex.Datamanager.DataSetInternalNumbers dataSet)
            {
                LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow dataRow = this.CreateDataRow(dataSet.PublicNumbers);
                dataSet.PublicNumbers.AddPublicNumbersRow(dataRow);
                this.m_PublicNumberID = dataRow.PublicNumberID;
                if (this.m_TPreferredPublicNumberEnum != null)
                {
                    this.m_TPreferredPublicNumberEnum.SetForeignKey(dataRow.PublicNumberID);
                    this.m_TPreferredPublicNumberEnum.UpdateDataSet(ref dataSet);
                }
                this.m_PublicNumberID = dataRow.PublicNumberID;
                if (this.m_TPortPublicNumberEnum != null)
                {
                    this.m_TPortPublicNumberEnum.SetForeignKey(dataRow.PublicNumberID);
                    this.m_TPortPublicNumberEnum.UpdateDataSet(ref dataSet);
                }
                return dataRow;
            }

            /// <summary>
            /// Fetching the row also applies pending edits. Both child collections are deleted
            /// before this row.
            /// </summary>
            public virtual void Delete()
            {
                LanvaNex.Datamanager.DataSetInternalNumbers.PublicNumbersRow dataRow = this.GetBoundDataRow();
                if (this.m_TPreferredPublicNumberEnum != null)
                {
                    this.m_TPreferredPublicNumberEnum.Delete();
                }
                if (this.m_TPortPublicNumberEnum != null)
                {
                    this.m_TPortPublicNumberEnum.Delete();
                }
                dataRow.Delete();
            }

            public virtual void SetForeignKey(int valueInternalNumberID)
            {
                this.m_InternalNumberID = valueInternalNumberID;
            }
        }
        #endregion
    }
}
