/*
 * Carries the InternalNumbers rows of a DataSetUserView across a WCF data contract and writes
 * edits back into them. Each TInternalNumberEntry copies one row. For UserID, GroupID and Pin it
 * records in a paired _Is_Null flag whether the column was DBNull, and when bound it keeps the
 * DataRowStore Guid that leads back to that row. UpdateDataSet inserts unbound entries as new
 * rows, writes bound entries' values into their rows, and deletes the rows of bound entries listed
 * in InternalNumbersDeletedEntries. In CreateDataRow and ExecuteChanges the _Is_Null flags, not
 * the value fields, decide whether a column gets a value or DBNull.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.ServiceModel;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.IppbxServer
{

    /// <summary>
    /// Summary description for InternalNumberEntry.
    /// </summary>
    [DataContract]
    public class TInternalNumberEnum : TEnum
    {

        // Properties
        [DataMember]
        public TInternalNumberEntry[] InternalNumbersEntries;
        /// <summary>
        /// Entries whose rows are to be removed. Every constructor leaves this empty, and
        /// UpdateDataSet deletes only the bound entries placed here.
        /// </summary>
        [DataMember]
        public TInternalNumberEntry[] InternalNumbersDeletedEntries;

        // methods
        public TInternalNumberEnum()
        {
            // constructor
        }

        /// ****************************************************************
        public TInternalNumberEnum(DataSetUserView dataSet): this(dataSet, true) 
        {
            // default constructor
        }

        /// ****************************************************************
        public TInternalNumberEnum(DataSetUserView dataSet, bool forUpdate) : base()
        {
            // constructor
            for (int i = 0; i < dataSet.InternalNumbers.Rows.Count; i++)
            {
                // Rows are wrapped in table order and not filtered by RowState, so the table must
                // hold no Deleted rows here, because reading a deleted row's values throws.
                objectList.Add(new TInternalNumberEntry((DataSetUserView.InternalNumbersRow)dataSet.InternalNumbers.Rows[i], forUpdate));
            }
            // Entries gathered in objectList, inherited from TEnum, are copied index for index
            // into the serialized array, which has the same length.
            InternalNumbersEntries = new TInternalNumberEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                InternalNumbersEntries[i] = (TInternalNumberEntry)objectList[i];
            }
            // A freshly built enum starts with no pending deletions.
            InternalNumbersDeletedEntries = new TInternalNumberEntry[0];
        }

        /// ****************************************************************
        /// <summary>
        /// Creates a InternalNumberEntry instance for each DataRow in the
        /// rows array.
        /// </summary>
        public TInternalNumberEnum(DataRow[] rows) : base()
        {
            // constructor
            for (int i = 0; i < rows.Length; i++)
            {
                // The one-argument entry constructor binds every entry. The cast throws
                // InvalidCastException for a row from a different table.
                objectList.Add(new TInternalNumberEntry((DataSetUserView.InternalNumbersRow)rows[i]));
            }
            InternalNumbersEntries = new TInternalNumberEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                InternalNumbersEntries[i] = (TInternalNumberEntry)objectList[i];
            }
            InternalNumbersDeletedEntries = new TInternalNumberEntry[0];
        }

        /// ****************************************************************
        public TInternalNumberEnum(DataRow[] rows, bool forUpdate) : base()
        {
            // constructor
            for (int i = 0; i < rows.Length; i++)
            {
                // With forUpdate false every entry has an empty m_DataRowId, so UpdateDataSet
                // later inserts copies of these rows instead of editing them.
                objectList.Add(new TInternalNumberEntry((DataSetUserView.InternalNumbersRow)rows[i], forUpdate));
            }
            InternalNumbersEntries = new TInternalNumberEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                InternalNumbersEntries[i] = (TInternalNumberEntry)objectList[i];
            }
            InternalNumbersDeletedEntries = new TInternalNumberEntry[0];
        }

        /// ****************************************************************
        public virtual void UpdateDataSet(ref DataSetUserView ds)
        {
            // An empty Guid marks an entry that was never bound, so it is added to ds as a new
            // row; any other Guid leads to the stored row, which receives the entry's values.
            for (int i = 0; i < InternalNumbersEntries.Length; i++)
            {
                if (InternalNumbersEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    InternalNumbersEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Called for its side effect of running ExecuteChanges with SetNull true on
                    // the stored row, which may belong to a data set other than ds. A Detached row
                    // throws SDBConcurrencyException.
                    InternalNumbersEntries[i].GetBoundDataRow();
                }
            }
            // A deleted entry with an empty Guid never had a row, so there is nothing to delete
            // for it.
            for (int i = 0; i < InternalNumbersDeletedEntries.Length; i++)
            {
                if (!InternalNumbersDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    InternalNumbersDeletedEntries[i].Delete();
                }
            }
        }

        /// ****************************************************************
        public virtual void Delete()
        {
            // Removes the rows of all entries in both arrays. Each entry's Delete first writes its
            // values through GetBoundDataRow.
            for (int i = 0; i < InternalNumbersEntries.Length; i++)
            {
                InternalNumbersEntries[i].Delete();
            }
            for (int i = 0; i < InternalNumbersDeletedEntries.Length; i++)
            {
                InternalNumbersDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Only current entries are stamped; the id reaches their rows on the next CreateDataRow or
        /// ExecuteChanges.
        /// </summary>
        public virtual void SetForeignKey(int valueUserID)
        {
            for (int i = 0; i < InternalNumbersEntries.Length; i++)
            {
                InternalNumbersEntries[i].SetForeignKey(valueUserID);
            }
        }


        // --------------------------------------------------------------------
        [DataContract]
        public class TInternalNumberEntry
        {
            // Public properties
            [DataMember]
            public Guid m_DataRowId;

            /// <summary>
            /// Copied from the row by Init, but not written by CreateDataRow or ExecuteChanges.
            /// </summary>
            [DataMember]
            public Int32 m_InternalNumberID;
            [DataMember]
            public Boolean m_InternalNumberID_Is_Null;

            [DataMember]
            public String m_Number;
            [DataMember]
            public Boolean m_Number_Is_Null;

            [DataMember]
            public Boolean m_Hide;
            [DataMember]
            public Boolean m_Hide_Is_Null;

            /// <summary>
            /// m_UserID_Is_Null, not the value of m_UserID, decides whether UserID is written or
            /// set to DBNull.
            /// </summary>
            [DataMember]
            public Int32 m_UserID;
            [DataMember]
            public Boolean m_UserID_Is_Null;

            /// <summary>
            /// Handled like UserID: the flag decides between writing m_GroupID and writing DBNull.
            /// </summary>
            [DataMember]
            public Int32 m_GroupID;
            [DataMember]
            public Boolean m_GroupID_Is_Null;

            [DataMember]
            public Boolean m_IsFaxNumber;
            [DataMember]
            public Boolean m_IsFaxNumber_Is_Null;

            /// <summary>
            /// Pin is carried as a byte array. m_Pin_Is_Null, not a null m_Pin, is what marks the
            /// column as DBNull when writing back.
            /// </summary>
            [DataMember]
            public Byte[] m_Pin;
            [DataMember]
            public Boolean m_Pin_Is_Null;


            // methods
            /// ****************************************************************
            public TInternalNumberEntry()
            {
                // constructor
            }

            /// ****************************************************************
            public TInternalNumberEntry(DataSetUserView.InternalNumbersRow dataRow) : this(dataRow, true) 
            {
                // default constructor
            }

            /// ****************************************************************
            public TInternalNumberEntry(DataSetUserView.InternalNumbersRow dataRow, bool forUpdate) : base()
            {
                // constructor
                Init(dataRow, forUpdate);
            }

            /// ****************************************************************
            /// [Summary]
            /// Initializes this TInternalNumberEntry instance based on a DataRow.
            ///</summary>
            /// [/Summary]
            public virtual void Init(DataSetUserView.InternalNumbersRow dataRow)
            {
                // Binds by default, like the one-argument constructor.
                Init(dataRow, true);
            }

            public virtual void Init(DataSetUserView.InternalNumbersRow dataRow, bool forUpdate)
            {
                // With forUpdate the entry is bound to its row; without it UpdateDataSet inserts
                // it as a new row.
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = System.Guid.Empty;
                // InternalNumberID, Number, Hide and IsFaxNumber are read without a null check, so
                // the row must hold values there. Their _Is_Null flags are not set here.
                m_InternalNumberID = dataRow.InternalNumberID;
                m_Number = dataRow.Number;
                m_Hide = dataRow.Hide;
                // The flag always comes from the row, but the value is read only when the column
                // is not null. A null column leaves m_UserID unchanged, which is 0 on a new entry.
                m_UserID_Is_Null = dataRow.IsUserIDNull();
                if (!dataRow.IsUserIDNull())
                {
                    m_UserID = dataRow.UserID;
                }
                // Same pattern as UserID: the flag is recorded, and GroupID is read only when
                // present.
                m_GroupID_Is_Null = dataRow.IsGroupIDNull();
                if (!dataRow.IsGroupIDNull())
                {
                    m_GroupID = dataRow.GroupID;
                }
                m_IsFaxNumber = dataRow.IsFaxNumber;
                // Same pattern for Pin; a null column leaves m_Pin unchanged.
                m_Pin_Is_Null = dataRow.IsPinNull();
                if (!dataRow.IsPinNull())
                {
                    m_Pin = dataRow.Pin;
                }
            }

            /// ****************************************************************
            /// [Summary]
            /// Returns a new DataRow based on this TInternalNumberEntry instance.
            ///</summary>
            /// [/Summary]
            public virtual DataSetUserView.InternalNumbersRow CreateDataRow(
                DataSetUserView.InternalNumbersDataTable dataTable
            ) 
            {
                // The row is created against the table's schema but not added to it; AddToDataSet
                // adds it. InternalNumberID is not set here.
                DataSetUserView.InternalNumbersRow newRow = dataTable.NewInternalNumbersRow();
                newRow.Number = this.m_Number;
                newRow.Hide = this.m_Hide;
                // A true flag writes DBNull even when m_UserID holds a number; a false flag writes
                // m_UserID as it is.
                if (m_UserID_Is_Null)
                {
                    newRow.SetUserIDNull();
                }
                else
                {
                    newRow.UserID = this.m_UserID;
                }
                // Mirrors UserID for GroupID.
                if (m_GroupID_Is_Null)
                {
                    newRow.SetGroupIDNull();
                }
                else
                {
                    newRow.GroupID = this.m_GroupID;
                }
                newRow.IsFaxNumber = this.m_IsFaxNumber;
                // Mirrors UserID for Pin.
                if (m_Pin_Is_Null)
                {
                    newRow.SetPinNull();
                }
                else
                {
                    newRow.Pin = this.m_Pin;
                }
                return newRow;
            }

            /// ****************************************************************
            internal virtual void ExecuteChanges(ref DataSetUserView.InternalNumbersRow dataRow) 
            {
                // Passes SetNull true, so columns the entry marks as null are cleared in the row.
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// SetNull decides whether an entry's null flag clears a column that holds a value in
            /// the row; with SetNull false such columns keep their value.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetUserView.InternalNumbersRow dataRow, bool SetNull)
            {
                DataSetUserView ds = (DataSetUserView)dataRow.Table.DataSet;
                try
                {
                    // Each column is assigned only when its value differs, so an entry that was
                    // not edited leaves the row's RowState as it was.
                    if (!this.m_Number.Equals(dataRow.Number))
                    {
                        dataRow.Number = this.m_Number;
                    }
                    if (!this.m_Hide.Equals(dataRow.Hide))
                    {
                        dataRow.Hide = this.m_Hide;
                    }
                    if (!this.m_UserID_Is_Null)
                    {
                        // The || short-circuits, so when the row's UserID is DBNull its value is
                        // never read. Example: m_UserID 12 against a null column writes 12 without
                        // comparing.
                        if (dataRow.IsUserIDNull() || !this.m_UserID.Equals(dataRow.UserID))
                        {
                            dataRow.UserID = this.m_UserID;
                        }
                    }
                    else 
                    if (!dataRow.IsUserIDNull()) 
                    {
                        // Example: m_GroupID_Is_Null true against a row holding 7 clears the
                        // column when SetNull is true and keeps 7 when SetNull is false; UserID
                        // behaves the same way.
                        if (SetNull)
                        {
                            dataRow.SetUserIDNull();
                        }
                    }
                    // Same rules as UserID, applied to GroupID.
                    if (!this.m_GroupID_Is_Null)
                    {
                        if (dataRow.IsGroupIDNull() || !this.m_GroupID.Equals(dataRow.GroupID))
                        {
                            dataRow.GroupID = this.m_GroupID;
                        }
                    }
                    else 
                    if (!dataRow.IsGroupIDNull()) 
                    {
                        if (SetNull)
                        {
                            dataRow.SetGroupIDNull();
                        }
                    }
                    if (!this.m_IsFaxNumber.Equals(dataRow.IsFaxNumber))
                    {
                        dataRow.IsFaxNumber = this.m_IsFaxNumber;
                    }
                    // Same rules as UserID, applied to Pin.
                    if (!this.m_Pin_Is_Null)
                    {
                        if (dataRow.IsPinNull() || !this.m_Pin.Equals(dataRow.Pin))
                        {
                            dataRow.Pin = this.m_Pin;
                        }
                    }
                    else 
                    if (!dataRow.IsPinNull()) 
                    {
                        if (SetNull)
                        {
                            dataRow.SetPinNull();
                        }
                    }
                }
                catch (Exception)
                {
                    // RejectChanges restores the row's last accepted values, discarding all of its
                    // pending edits and not only those from this call; an Added row becomes
                    // Detached. The exception is then rethrown.
                    if (dataRow != null)
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }

            /// ****************************************************************
            public virtual DataSetUserView.InternalNumbersRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            public virtual DataSetUserView.InternalNumbersRow 
            GetBoundDataRow(bool applyChanges)
            {
                // The Guid stored by Init is the key into DataRowStore, and the stored record's
                // dataRow is the original typed row.
                DataSetUserView.InternalNumbersRow dataRow = 
                  (DataSetUserView.InternalNumbersRow)DataRowStore.Instance
                      [this.m_DataRowId].dataRow;
                // A Detached row is no longer in any table, so the entry cannot be written back.
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TInternalNumberEntry is no longer valid.", false);
                }
                // With applyChanges false, or when the row is already Deleted, the row is returned
                // without writing the entry's values; a Deleted row's values cannot be read.
                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                    this.ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            public virtual DataSetUserView GetBoundDataSet()
            {
                try
                {
                    // Any failure of the lookup is reported as SDBConcurrencyException.
                    return (DataSetUserView)DataRowStore.Instance[this.m_DataRowId].
                        dataRow.Table.DataSet;
                }
                catch (Exception ex)
                {
                    throw new 
                      SDBConcurrencyException("TInternalNumberEntry is no longer valid.", 
                                              false);
                }
            }

            public virtual DataSetUserView.InternalNumbersRow GetUnboundDataRow()
            {
                // The row belongs to a new, empty DataSetUserView and is not added to it, so it
                // stays Detached.
                DataSetUserView ds = new DataSetUserView();
                return this.CreateDataRow(ds.InternalNumbers);
            }

            public virtual DataSetUserView.InternalNumbersRow AddToDataSet(
                ref DataSetUserView dataSet
            ) 
            {
                // The row enters the table as Added. m_DataRowId is not changed, so the entry
                // stays unbound.
                DataSetUserView.InternalNumbersRow newRow = CreateDataRow(dataSet.InternalNumbers);
                dataSet.InternalNumbers.AddInternalNumbersRow(newRow);
                return newRow;
            }

            public virtual void Delete()
            {
                // Writes the entry's values, then marks the row Deleted. A row that was only Added
                // becomes Detached, so later lookups for this entry throw.
                this.GetBoundDataRow().Delete();
            }

            public virtual void SetForeignKey(int valueUserID)
            {
                // m_UserID_Is_Null is cleared, so the new id is written.
                this.m_UserID=valueUserID;
                this.m_UserID_Is_Null = false;
            }
        }
    }
}
