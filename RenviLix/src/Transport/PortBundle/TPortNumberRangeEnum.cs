/*
 * Mirrors the PortNumberRanges table of a DataSetPortBundle as serializable entry objects and
 * writes edits back to it. The row-reading constructors turn each row into a
 * TPortNumberRangeEntry, optionally registering the row in DataRowStore under a Guid kept in
 * m_DataRowId. UpdateDataSet later uses that Guid to choose between inserting (Guid.Empty) and
 * updating, and it deletes the rows behind PortNumberRangesDeletedEntries. Entries hold copies of
 * the columns, so edits reach a bound row only when GetBoundDataRow applies them through
 * ExecuteChanges. SetForeignKey must run before UpdateDataSet for a new port ID to reach the rows.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.ServiceModel;

using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;


namespace RenviLix.Transport.PortBundle
{
    [DataContractAttribute]
    public class TPortNumberRangeEnum : TEnum
    {
        #region Data Members

        /// <summary>
        /// Live entries that UpdateDataSet inserts or updates. The row-reading constructors fill it
        /// from objectList, so both hold the same entries in table or array order.
        /// </summary>
        [DataMemberAttribute]
        public TPortNumberRangeEntry[] PortNumberRangesEntries;
        /// <summary>
        /// Entries whose rows UpdateDataSet removes. The row-reading constructors start it empty,
        /// so the caller is the one who fills it.
        /// </summary>
        [DataMemberAttribute]
        public TPortNumberRangeEntry[] PortNumberRangesDeletedEntries;

        #endregion

        #region Constructors

        /// <summary>
        /// Used by deserialization; both arrays stay null here, so UpdateDataSet, Delete and
        /// SetForeignKey throw NullReferenceException until they are assigned.
        /// </summary>
        public TPortNumberRangeEnum()
        {
        }
        /// <summary>
        /// Binds every entry to its row, as if forUpdate were true.
        /// </summary>
        public TPortNumberRangeEnum(DataSetPortBundle dataSet) : this(dataSet, true)
        {
        }
        /// <summary>
        /// Reads every row of dataSet.PortNumberRanges in table order. With forUpdate false, each
        /// entry gets Guid.Empty, so a later UpdateDataSet inserts it as a new row instead of
        /// updating the source row.
        /// </summary>
        public TPortNumberRangeEnum(DataSetPortBundle dataSet, bool forUpdate)
        {
            for (int cx = 0; cx < dataSet.PortNumberRanges.Rows.Count; cx++)
            {
                this.objectList.Add(new TPortNumberRangeEntry((DataSetPortBundle.PortNumberRangesRow)dataSet.PortNumberRanges.Rows[cx], forUpdate));
            }
            // Copy objectList into the typed array, which is the form that is serialized.
            PortNumberRangesEntries = new TPortNumberRangeEntry[this.objectList.Count];

            for (int cx = 0; cx < this.objectList.Count; cx++)
            {
                PortNumberRangesEntries[cx] = (TPortNumberRangeEntry)(this.objectList[cx]);
            }
            PortNumberRangesDeletedEntries = new TPortNumberRangeEntry[0];
        }
        /// <summary>
        /// Takes rows selected elsewhere. Each row must be a PortNumberRangesRow or the cast
        /// throws. The one-argument entry constructor binds every row, the same as forUpdate true.
        /// </summary>
        public TPortNumberRangeEnum(DataRow[] rows)
        {
            for (int cx = 0; cx < rows.Length; cx++)
            {
                this.objectList.Add(new TPortNumberRangeEntry((DataSetPortBundle.PortNumberRangesRow)rows[cx]));
            }
            PortNumberRangesEntries = new TPortNumberRangeEntry[this.objectList.Count];

            for (int cx = 0; cx < this.objectList.Count; cx++)
            {
                PortNumberRangesEntries[cx] = (TPortNumberRangeEntry)(this.objectList[cx]);
            }
            PortNumberRangesDeletedEntries = new TPortNumberRangeEntry[0];
        }
        /// <summary>
        /// Same as the constructor above, but the caller decides whether rows are registered in
        /// DataRowStore.
        /// </summary>
        public TPortNumberRangeEnum(DataRow[] rows, bool forUpdate)
        {
            for (int cx = 0; cx < rows.Length; cx++)
            {
                this.objectList.Add(new TPortNumberRangeEntry((DataSetPortBundle.PortNumberRangesRow)rows[cx], forUpdate));
            }
            PortNumberRangesEntries = new TPortNumberRangeEntry[this.objectList.Count];

            for (int cx = 0; cx < this.objectList.Count; cx++)
            {
                PortNumberRangesEntries[cx] = (TPortNumberRangeEntry)(this.objectList[cx]);
            }
            PortNumberRangesDeletedEntries = new TPortNumberRangeEntry[0];
        }

        #endregion

        #region Methods

        /// <summary>
        /// Unbound entries become new rows in ds, while bound entries write their fields into their
        /// stored row, which may belong to a different DataSet than ds. Example: live ids {Empty,
        /// g1} and deleted ids {g2, Empty} give one insert, one update of g1's row and one delete
        /// of g2's row.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetPortBundle ds)
        {
            for (int cx = 0; cx < this.PortNumberRangesEntries.Length; cx++)
            {
                if (this.PortNumberRangesEntries[cx].m_DataRowId.Equals(Guid.Empty))
                {
                    this.PortNumberRangesEntries[cx].AddToDataSet(ref ds);
                }
                else
                {
                    this.PortNumberRangesEntries[cx].GetBoundDataRow();
                }
            }
            for (int cx = 0; cx < this.PortNumberRangesDeletedEntries.Length; cx++)
            {
                // An unbound deleted entry never had a stored row, so there is nothing to remove.
                if (!this.PortNumberRangesDeletedEntries[cx].m_DataRowId.Equals(Guid.Empty))
                {
                    this.PortNumberRangesDeletedEntries[cx].Delete();
                }
            }


        }
        /// <summary>
        /// Marks the rows of both arrays deleted. Unlike UpdateDataSet, this method does not skip
        /// entries whose m_DataRowId is Guid.Empty.
        /// </summary>
        public virtual void Delete()
        {
            for (int cx = 0; cx < this.PortNumberRangesEntries.Length; cx++)
            {
                this.PortNumberRangesEntries[cx].Delete();
            }
            for (int cx = 0; cx < this.PortNumberRangesDeletedEntries.Length; cx++)
            {
                this.PortNumberRangesDeletedEntries[cx].Delete();
            }

        }
        /// <summary>
        /// Only live entries get the new port ID. It reaches their rows on the next UpdateDataSet,
        /// GetBoundDataRow or CreateDataRow.
        /// </summary>
        public virtual void SetForeignKey(int valuePortID)
        {
            for (int cx = 0; cx < this.PortNumberRangesEntries.Length; cx++)
            {
                this.PortNumberRangesEntries[cx].SetForeignKey(valuePortID);
            }

        }

        #endregion

        #region Child Entities

        //
        // TPortNumberRangeEntry
        //
        [DataContractAttribute]
        public class TPortNumberRangeEntry
        {
            #region Data Members

            /// <summary>
            /// Key into DataRowStore for the source row, or Guid.Empty for an entry that
            /// UpdateDataSet should insert.
            /// </summary>
            [DataMemberAttribute] public Guid m_DataRowId;
            [DataMemberAttribute] public int m_PortNumberRangeID;
            [DataMemberAttribute] public bool m_PortNumberRangeID_Is_Null;
            [DataMemberAttribute] public int m_PortID;
            [DataMemberAttribute] public bool m_PortID_Is_Null;
            [DataMemberAttribute] public string m_CountryCode;
            [DataMemberAttribute] public bool m_CountryCode_Is_Null;
            [DataMemberAttribute] public string m_AreaCode;
            [DataMemberAttribute] public bool m_AreaCode_Is_Null;
            [DataMemberAttribute] public string m_HeadNumber;
            [DataMemberAttribute] public bool m_HeadNumber_Is_Null;
            [DataMemberAttribute] public string m_TailNumberStart;
            [DataMemberAttribute] public bool m_TailNumberStart_Is_Null;
            [DataMemberAttribute] public string m_TailNumberEnd;
            [DataMemberAttribute] public bool m_TailNumberEnd_Is_Null;
            [DataMemberAttribute] public int m_NumberType;
            [DataMemberAttribute] public bool m_NumberType_Is_Null;
            [DataMemberAttribute] public string m_Realm;
            [DataMemberAttribute] public bool m_Realm_Is_Null;
            #endregion

            #region Constructors

            public TPortNumberRangeEntry()
            {
            }
            /// <summary>
            /// Binds to the row, the same as forUpdate true.
            /// </summary>
            public TPortNumberRangeEntry(DataSetPortBundle.PortNumberRangesRow dataRow)
            {
                Init(dataRow, true);
            }
            public TPortNumberRangeEntry(DataSetPortBundle.PortNumberRangesRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }
            #endregion

            #region Methods

            public virtual void Init(DataSetPortBundle.PortNumberRangesRow dataRow)
            {
                Init(dataRow, true);
            }
            /// <summary>
            /// Copies every column into the fields. With forUpdate true, the row is also registered
            /// in DataRowStore, and the returned Guid lets GetBoundDataRow find the row later.
            /// </summary>
            public virtual void Init(DataSetPortBundle.PortNumberRangesRow dataRow, bool forUpdate)
            {

                if (forUpdate)
                    this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    this.m_DataRowId = Guid.Empty;

                // Read only. Neither CreateDataRow nor ExecuteChanges writes this ID back, so the
                // entry never changes the row's key.
                this.m_PortNumberRangeID = dataRow.PortNumberRangeID;
                this.m_PortID = dataRow.PortID;
                this.m_CountryCode = dataRow.CountryCode;
                this.m_AreaCode = dataRow.AreaCode;
                this.m_HeadNumber = dataRow.HeadNumber;
                this.m_TailNumberStart = dataRow.TailNumberStart;
                this.m_TailNumberEnd = dataRow.TailNumberEnd;
                this.m_NumberType = dataRow.NumberType;
                this.m_Realm = dataRow.Realm;

            }
            /// <summary>
            /// Builds a row that follows dataTable's schema but is not added to it.
            /// PortNumberRangeID is not assigned, so the row keeps whatever value
            /// NewPortNumberRangesRow gives it.
            /// </summary>
            public virtual DataSetPortBundle.PortNumberRangesRow CreateDataRow(DataSetPortBundle.PortNumberRangesDataTable dataTable)
            {
                DataSetPortBundle.PortNumberRangesRow dataRow = dataTable.NewPortNumberRangesRow();
                dataRow.PortID = this.m_PortID;
                dataRow.CountryCode = this.m_CountryCode;
                dataRow.AreaCode = this.m_AreaCode;
                dataRow.HeadNumber = this.m_HeadNumber;
                dataRow.TailNumberStart = this.m_TailNumberStart;
                dataRow.TailNumberEnd = this.m_TailNumberEnd;
                dataRow.NumberType = this.m_NumberType;
                dataRow.Realm = this.m_Realm;

                return dataRow;
            }
            /// <summary>
            /// Delegates with SetNull set to true.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetPortBundle.PortNumberRangesRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }
            /// <summary>
            /// Assigns only the fields that differ from the row, so a call with no edits writes
            /// nothing. On any exception, RejectChanges reverts every change pending on the row
            /// since its last AcceptChanges, not only this call's changes, and the exception is
            /// rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetPortBundle.PortNumberRangesRow dataRow, bool SetNull)
            {
                DataSetPortBundle dataSet = (DataSetPortBundle)dataRow.Table.DataSet;

                try
                {

                    if (!this.m_PortID.Equals(dataRow.PortID))
                        dataRow.PortID = this.m_PortID;
                    // Equals is called on the entry's string, so a null m_CountryCode (or another
                    // null string field below) throws here and triggers the rollback.
                    if (!this.m_CountryCode.Equals(dataRow.CountryCode))
                        dataRow.CountryCode = this.m_CountryCode;
                    if (!this.m_AreaCode.Equals(dataRow.AreaCode))
                        dataRow.AreaCode = this.m_AreaCode;
                    if (!this.m_HeadNumber.Equals(dataRow.HeadNumber))
                        dataRow.HeadNumber = this.m_HeadNumber;
                    if (!this.m_TailNumberStart.Equals(dataRow.TailNumberStart))
                        dataRow.TailNumberStart = this.m_TailNumberStart;
                    if (!this.m_TailNumberEnd.Equals(dataRow.TailNumberEnd))
                        dataRow.TailNumberEnd = this.m_TailNumberEnd;
                    if (!this.m_NumberType.Equals(dataRow.NumberType))
                        dataRow.NumberType = this.m_NumberType;
                    if (!this.m_Realm.Equals(dataRow.Realm))
                        dataRow.Realm = this.m_Realm;
                }
                catch (Exception)
                {
                    if (dataRow != null)
                        dataRow.RejectChanges();
                    throw;
                }
            }
            public virtual DataSetPortBundle.PortNumberRangesRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }
            /// <summary>
            /// Fetches the row by m_DataRowId. A detached row means the entry is stale, and
            /// SDBConcurrencyException is thrown. A row already marked Deleted is returned as it
            /// is, without applying the fields.
            /// </summary>
            public virtual DataSetPortBundle.PortNumberRangesRow GetBoundDataRow(bool applyChanges)
            {
                DataSetPortBundle.PortNumberRangesRow dataRow = (DataSetPortBundle.PortNumberRangesRow)DataRowStore.Instance[this.m_DataRowId].dataRow;

                if (dataRow.RowState == DataRowState.Detached)
                    throw new SDBConcurrencyException("TPortNumberRangeEntry is no longer valid.", false);

                if (applyChanges && (dataRow.RowState != DataRowState.Deleted))
                    ExecuteChanges(ref dataRow);

                return dataRow;
            }
            public virtual DataSetPortBundle GetBoundDataSet()
            {
                try
                {
                    // Any exception on the way to the DataSet is replaced by
                    // SDBConcurrencyException, and the original exception is dropped.
                    return (DataSetPortBundle)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception err)
                {
                    throw new SDBConcurrencyException("TPortNumberRangeEntry is no longer valid.", false);
                }
            }
            /// <summary>
            /// Creates a throwaway DataSetPortBundle only to get a table with the right schema. The
            /// returned row is never added to that table.
            /// </summary>
            public virtual DataSetPortBundle.PortNumberRangesRow GetUnboundDataRow()
            {
                DataSetPortBundle dataSet = new DataSetPortBundle();

                return CreateDataRow(dataSet.PortNumberRanges);
            }
            /// <summary>
            /// Appends a new row built from the fields. m_DataRowId is left unchanged, so the entry
            /// stays unbound, and running UpdateDataSet again on the same entry would insert it a
            /// second time.
            /// </summary>
            public virtual DataSetPortBundle.PortNumberRangesRow AddToDataSet(ref DataSetPortBundle dataSet)
            {
                DataSetPortBundle.PortNumberRangesRow dataRow = CreateDataRow(dataSet.PortNumberRanges);
                dataSet.PortNumberRanges.AddPortNumberRangesRow(dataRow);

                return dataRow;
            }
            public virtual void Delete()
            {
                // GetBoundDataRow() applies changes by default, so the fields are written into the
                // row before it is marked deleted. A detached row throws SDBConcurrencyException
                // instead.
                GetBoundDataRow().Delete();
            }
            public virtual void SetForeignKey(int valuePortID)
            {
                // Only the field changes; the row sees the new value on the next GetBoundDataRow
                // or CreateDataRow.
                this.m_PortID = valuePortID;
            }

            #endregion

        }
        #endregion

    }
}
