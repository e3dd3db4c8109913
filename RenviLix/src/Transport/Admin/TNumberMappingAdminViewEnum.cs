/*
 * Wraps the rows of a DataSetAdmin's NumberMappingAdminView table in serializable
 * TNumberMappingAdminViewEntry objects and writes edits back. A constructor copies each row into
 * an entry. When forUpdate is true, it registers the row in DataRowStore and keeps the returned
 * Guid in m_DataRowId. UpdateDataSet routes entries by that Guid: an entry with Guid.Empty becomes
 * a new row in the passed DataSet, and a bound entry copies its fields onto the stored row through
 * GetBoundDataRow and ExecuteChanges. Entries in the deleted array mark their bound rows deleted.
 */
namespace RenviLix.Transport.Admin
{
    using System;
    using System.Data;
    using System.Runtime.Serialization;
    using LanvaNex.Datamanager;
    using SWConfigDataSharedLib.Exceptions;



    [DataContract]
    public class TNumberMappingAdminViewEnum : TEnum
    {

        [DataMember]
        public TNumberMappingAdminViewEntry[] NumberMappingAdminViewEntries;
        /// <summary>
        /// Lists the entries whose rows UpdateDataSet should remove. Every constructor with
        /// parameters sets it to a zero-length array. After the parameterless constructor it stays
        /// null, as does the entries array, and UpdateDataSet or Delete would throw
        /// NullReferenceException on them.
        /// </summary>
        [DataMember]
        public TNumberMappingAdminViewEntry[] NumberMappingAdminViewDeletedEntries;

        /// <summary>
        ///  Default empty constructor, required for dataset serializing
        /// </summary>
        public TNumberMappingAdminViewEnum()
        {

        }

        /// <summary>
        /// Binds every entry to its row, the same as passing forUpdate true.
        /// </summary>
        public TNumberMappingAdminViewEnum(DataSetAdmin dataSet)
            : this(dataSet, true)
        {

        }

        /// <summary>
        /// Copies the table in row order into objectList and then into the typed array, so
        /// NumberMappingAdminViewEntries[i] matches Rows[i]. With forUpdate false no row is
        /// registered, and every entry counts as new in UpdateDataSet. An empty table gives a
        /// zero-length array.
        /// </summary>
        public TNumberMappingAdminViewEnum(DataSetAdmin dataSet, bool forUpdate)
        {
            int i = 0;
            
            
            
            for (i = 0; i < dataSet.NumberMappingAdminView.Rows.Count; i++)
            {
                this.objectList.Add(new TNumberMappingAdminViewEntry(((DataSetAdmin.NumberMappingAdminViewRow)(dataSet.NumberMappingAdminView.Rows[i])), forUpdate));
            }
            NumberMappingAdminViewEntries = new TNumberMappingAdminViewEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                NumberMappingAdminViewEntries[i] = ((TNumberMappingAdminViewEntry)(objectList[i]));
            }
            NumberMappingAdminViewDeletedEntries = new TNumberMappingAdminViewEntry[0];
        }

        /// <summary>
        /// Each element must be a NumberMappingAdminViewRow, or the cast throws
        /// InvalidCastException. The one-argument entry constructor used here binds every row.
        /// </summary>
        public TNumberMappingAdminViewEnum(System.Data.DataRow[] rows)
        {
            int i = 0;
            
            
            
            for (i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TNumberMappingAdminViewEntry(((DataSetAdmin.NumberMappingAdminViewRow)(rows[i]))));
            }
            NumberMappingAdminViewEntries = new TNumberMappingAdminViewEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                NumberMappingAdminViewEntries[i] = ((TNumberMappingAdminViewEntry)(objectList[i]));
            }
            NumberMappingAdminViewDeletedEntries = new TNumberMappingAdminViewEntry[0];
        }

        public TNumberMappingAdminViewEnum(System.Data.DataRow[] rows, bool forUpdate)
        {
            int i = 0;
            
            
            
            for (i = 0; i < rows.Length; i++)
            {
                this.objectList.Add(new TNumberMappingAdminViewEntry(((DataSetAdmin.NumberMappingAdminViewRow)(rows[i])), forUpdate));
            }
            NumberMappingAdminViewEntries = new TNumberMappingAdminViewEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
            {
                NumberMappingAdminViewEntries[i] = ((TNumberMappingAdminViewEntry)(objectList[i]));
            }
            NumberMappingAdminViewDeletedEntries = new TNumberMappingAdminViewEntry[0];
        }

        /// <summary>
        /// Kept entries are handled before deleted ones, each in array order. For a bound entry,
        /// GetBoundDataRow is called for its side effect: it writes changed fields onto the stored
        /// row, which may belong to a different DataSet than ds. A stored row that has become
        /// Detached throws SDBConcurrencyException and stops the loop, and the entries before it
        /// stay applied.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetAdmin ds)
        {
            int i = 0;
            for (i = 0; i < this.NumberMappingAdminViewEntries.Length; i++)
            {
                if (this.NumberMappingAdminViewEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    this.NumberMappingAdminViewEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    this.NumberMappingAdminViewEntries[i].GetBoundDataRow();
                }
            }
            for (i = 0; i < this.NumberMappingAdminViewDeletedEntries.Length; i++)
            {
                // An unbound deleted entry never had a row, so there is nothing to remove and it
                // is skipped.
                if (!this.NumberMappingAdminViewDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    this.NumberMappingAdminViewDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Calls Delete on every entry, kept and deleted alike, with no Guid.Empty test. Each
        /// Delete goes through GetBoundDataRow, so pending field values are written to the row
        /// before it is marked deleted.
        /// </summary>
        public virtual void Delete()
        {
            int i = 0;

            for (i = 0; i < this.NumberMappingAdminViewEntries.Length; i++)
            {
                this.NumberMappingAdminViewEntries[i].Delete();
            }
            for (i = 0; i < this.NumberMappingAdminViewDeletedEntries.Length; i++)
            {
                this.NumberMappingAdminViewDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Visits only the kept entries; the deleted array is not touched.
        /// </summary>
        public virtual void SetForeignKey()
        {

            for (int i = 0; i < NumberMappingAdminViewEntries.Length; i++)
            {
                NumberMappingAdminViewEntries[i].SetForeignKey();
            }

        }

        /// <summary>
        /// Holds one row's values plus a _Is_Null flag per column. Init sets only the flags for
        /// UserID, GroupID, Trunks and UserOrGroupName, and CreateDataRow and ExecuteChanges read
        /// only the UserID and GroupID flags.
        /// </summary>
        [DataContract]
        public class TNumberMappingAdminViewEntry
        {

            /// <summary>
            /// Key into DataRowStore for the source row. Guid.Empty means the entry is unbound and
            /// is treated as a new row.
            /// </summary>
            [DataMember]
            public System.Guid m_DataRowId;
            [DataMember]
            public int m_PublicNumberID;
            [DataMember]
            public bool m_PublicNumberID_Is_Null;
            [DataMember]
            public string m_PublicNumber;
            [DataMember]
            public bool m_PublicNumber_Is_Null;
            [DataMember]
            public string m_InternalNumber;
            [DataMember]
            public bool m_InternalNumber_Is_Null;
            [DataMember]
            public int m_UserID;
            [DataMember]
            public bool m_UserID_Is_Null;
            [DataMember]
            public int m_GroupID;
            [DataMember]
            public bool m_GroupID_Is_Null;
            [DataMember]
            public int m_InternalNumberID;
            [DataMember]
            public bool m_InternalNumberID_Is_Null;
            [DataMember]
            public string m_Trunks;
            [DataMember]
            public bool m_Trunks_Is_Null;
            [DataMember]
            public string m_UserOrGroupName;
            [DataMember]
            public bool m_UserOrGroupName_Is_Null;

            /// <summary>
            ///  Default empty constructor, required for dataset serializing
            /// </summary>
            public TNumberMappingAdminViewEntry()
            {

            }

            public TNumberMappingAdminViewEntry(DataSetAdmin.NumberMappingAdminViewRow dataRow)
            {
                Init(dataRow, true);
            }

            public TNumberMappingAdminViewEntry(DataSetAdmin.NumberMappingAdminViewRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetAdmin.NumberMappingAdminViewRow dataRow)
            {
                Init(dataRow, true);
            }

            /// <summary>
            /// With forUpdate the entry is bound to its row through DataRowStore; without it
            /// m_DataRowId is Guid.Empty, and UpdateDataSet counts the entry as new.
            /// </summary>
            public virtual void Init(DataSetAdmin.NumberMappingAdminViewRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = System.Guid.Empty;
                // PublicNumberID, PublicNumber, InternalNumber and InternalNumberID are read with
                // no null test, unlike the four guarded columns below.
                m_PublicNumberID = dataRow.PublicNumberID;
                m_PublicNumber = dataRow.PublicNumber;
                m_InternalNumber = dataRow.InternalNumber;
                // Example: a row whose UserID is DBNull sets m_UserID_Is_Null to true and leaves
                // m_UserID at its default 0, so only the flag tells a null apart from a real 0.
                m_UserID_Is_Null = dataRow.IsUserIDNull();
                if (!(dataRow.IsUserIDNull()))
                {
                    m_UserID = dataRow.UserID;
                }
                m_GroupID_Is_Null = dataRow.IsGroupIDNull();
                if (!(dataRow.IsGroupIDNull()))
                {
                    m_GroupID = dataRow.GroupID;
                }
                m_InternalNumberID = dataRow.InternalNumberID;
                m_Trunks_Is_Null = dataRow.IsTrunksNull();
                if (!(dataRow.IsTrunksNull()))
                {
                    m_Trunks = dataRow.Trunks;
                }
                m_UserOrGroupName_Is_Null = dataRow.IsUserOrGroupNameNull();
                if (!(dataRow.IsUserOrGroupNameNull()))
                {
                    m_UserOrGroupName = dataRow.UserOrGroupName;
                }
            }

            /// <summary>
            /// Returns a new detached row of dataTable without adding it. It writes PublicNumberID,
            /// PublicNumber, InternalNumber, InternalNumberID and the nullable UserID and GroupID.
            /// Every other column keeps the value the table gives new rows.
            /// </summary>
            public virtual DataSetAdmin.NumberMappingAdminViewRow CreateDataRow(DataSetAdmin.NumberMappingAdminViewDataTable dataTable)
            {
                DataSetAdmin.NumberMappingAdminViewRow dataRow = dataTable.NewNumberMappingAdminViewRow();
                dataRow.PublicNumberID = m_PublicNumberID;
                dataRow.PublicNumber = m_PublicNumber;
                dataRow.InternalNumber = m_InternalNumber;
                if (m_UserID_Is_Null)
                {
                    dataRow.SetUserIDNull();
                }
                else
                {
                    dataRow.UserID = m_UserID;
                }
                if (m_GroupID_Is_Null)
                {
                    dataRow.SetGroupIDNull();
                }
                else
                {
                    dataRow.GroupID = m_GroupID;
                }
                dataRow.InternalNumberID = m_InternalNumberID;
                return dataRow;
            }

            /// <summary>
            /// Executes changes on a DataRow using the already updated fields in the current instance of this type
            /// </summary>
            /// <param name="dataRow"></param>
            internal virtual void ExecuteChanges(ref DataSetAdmin.NumberMappingAdminViewRow dataRow)
            {
                this.ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Assigns a column only when its value differs, so matching columns are never written.
            /// With SetNull false, a true null flag leaves an existing row value in place instead
            /// of clearing it; the one-argument overload passes true. A null m_PublicNumber or
            /// m_InternalNumber makes Equals throw, which lands in the catch.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetAdmin.NumberMappingAdminViewRow dataRow, bool SetNull)
            {
                DataSetAdmin ds = ((DataSetAdmin)(dataRow.Table.DataSet));

                try
                {
                    if (!m_PublicNumberID.Equals(dataRow.PublicNumberID))
                    {
                        dataRow.PublicNumberID = m_PublicNumberID;
                    }
                    if (!m_PublicNumber.Equals(dataRow.PublicNumber))
                    {
                        dataRow.PublicNumber = m_PublicNumber;
                    }
                    if (!m_InternalNumber.Equals(dataRow.InternalNumber))
                    {
                        dataRow.InternalNumber = m_InternalNumber;
                    }
                    if (!m_UserID_Is_Null)
                    {
                        // Writes when the row is null or holds another number. For example,
                        // m_UserID 12 against a row value of 12 does nothing, while against 15 or
                        // DBNull it writes 12.
                        if (dataRow.IsUserIDNull() || !m_UserID.Equals(dataRow.UserID))
                        {
                            dataRow.UserID = m_UserID;
                        }
                    }
                    else if (!dataRow.IsUserIDNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetUserIDNull();
                        }
                    }
                    if (!m_GroupID_Is_Null)
                    {
                        if (dataRow.IsGroupIDNull() || !m_GroupID.Equals(dataRow.GroupID))
                        {
                            dataRow.GroupID = m_GroupID;
                        }
                    }
                    else if (!dataRow.IsGroupIDNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetGroupIDNull();
                        }
                    }
                    if (!m_InternalNumberID.Equals(dataRow.InternalNumberID))
                    {
                        dataRow.InternalNumberID = m_InternalNumberID;
                    }
                }

                catch (System.Exception)
                {
                    // RejectChanges returns the whole row to its last accepted values, which also
                    // undoes edits made before this call. The original exception is then rethrown.
                    if ((dataRow != null))
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }

            public virtual DataSetAdmin.NumberMappingAdminViewRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Looks up the row by m_DataRowId. A Detached row, one that is no longer in its table,
            /// is reported as a concurrency error. A Deleted row is returned untouched, because its
            /// current values can no longer be read. Otherwise, applyChanges true writes the
            /// entry's fields onto the row first.
            /// </summary>
            public virtual DataSetAdmin.NumberMappingAdminViewRow GetBoundDataRow(bool applyChanges)
            {
                DataSetAdmin.NumberMappingAdminViewRow dataRow = ((DataSetAdmin.NumberMappingAdminViewRow)(DataRowStore.Instance[this.m_DataRowId].dataRow));
                if ((dataRow.RowState == System.Data.DataRowState.Detached))
                {
                    throw new SDBConcurrencyException("TNumberMappingAdminViewEntry is no longer valid.", false);
                }
                if ((applyChanges && (dataRow.RowState != System.Data.DataRowState.Deleted)))
                {
                    ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            /// <summary>
            /// Turns any failure of the lookup into SDBConcurrencyException. Unlike
            /// GetBoundDataRow, it does not check RowState.
            /// </summary>
            public virtual DataSetAdmin GetBoundDataSet()
            {
                try
                {
                    //this returns the DataSet contained within the DataRow, 
                    // its not the same as the DataSet passed into UpdateDataSet
                    return ((DataSetAdmin)(DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
                }
                catch (System.Exception)
                {
                    throw new SDBConcurrencyException("TNumberMappingAdminViewEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// Creates a fresh DataSetAdmin on each call, so the returned row is detached and
            /// shares nothing with bound rows.
            /// </summary>
            public virtual DataSetAdmin.NumberMappingAdminViewRow GetUnboundDataRow()
            {
                DataSetAdmin tempDataSet = new DataSetAdmin();
                return CreateDataRow(tempDataSet.NumberMappingAdminView);
            }

            /// <summary>
            /// Adds a NumberMappingAdminViewRow to the passed DataSet
            /// </summary>
            /// <param name="dataSet"></param>
            public virtual DataSetAdmin.NumberMappingAdminViewRow AddToDataSet(ref DataSetAdmin dataSet)
            {
                // The row joins the table in the Added state, but m_DataRowId is left unchanged.
                // The entry therefore stays unbound, and each further UpdateDataSet call adds
                // another row.
                DataSetAdmin.NumberMappingAdminViewRow dataRow = CreateDataRow(dataSet.NumberMappingAdminView);
                dataSet.NumberMappingAdminView.AddNumberMappingAdminViewRow(dataRow);
                return dataRow;
            }

            /// <summary>
            ///  Schedules for Deletion of the corresponding DataRow
            /// </summary>	
            public virtual void Delete()
            {
                // Writes pending field values first, then deletes. A row in the Added state leaves
                // the table and becomes Detached, so a second Delete throws
                // SDBConcurrencyException. Any other row becomes Deleted until its DataSet accepts
                // changes.
                this.GetBoundDataRow().Delete();
            }

            public virtual void SetForeignKey()
            {

            }
        }
    }
}
