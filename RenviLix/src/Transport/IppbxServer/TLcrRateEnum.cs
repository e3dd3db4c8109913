/*
 * Carries the LcrRates rows of a DataSetIppbxServer across a WCF data contract and writes edits
 * back into them. Each TLcrRateEntry holds a rate id and an enabled flag. Every constructor that
 * takes rows binds its entries to their source rows through DataRowStore, because this type has no
 * forUpdate option. UpdateDataSet inserts entries with an empty Guid as new rows, writes bound
 * entries' values into their rows, and deletes the rows of bound entries in
 * LcrRatesDeletedEntries. CreateDataRow and ExecuteChanges write RateId as well as Enabled.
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
    /// Summary description for LcrRateEntry.
    /// </summary>
    [DataContract]
    public class TLcrRateEnum : TEnum
    {

        // Properties
        [DataMember]
        public TLcrRateEntry[] LcrRatesEntries;
        /// <summary>
        /// Entries whose rows are to be removed. Both constructors leave this empty, and
        /// UpdateDataSet deletes only the bound entries among them.
        /// </summary>
        [DataMember]
        public TLcrRateEntry[] LcrRatesDeletedEntries;

        // methods
        public TLcrRateEnum()
        {
            // constructor
        }

        /// ****************************************************************
        public TLcrRateEnum(DataSetIppbxServer dataSet)
        {
            // constructor
            for (int i = 0; i < dataSet.LcrRates.Rows.Count; i++)
            {
                // Rows marked Deleted are skipped, because reading them throws.
                if (dataSet.LcrRates.Rows[i].RowState == DataRowState.Deleted)
                {
                    continue;
                }
                // The cast throws InvalidCastException if the table holds rows of another type.
                objectList.Add(new TLcrRateEntry((DataSetIppbxServer.LcrRatesRow)dataSet.LcrRates.Rows[i]));
            }
            // Skipped rows leave no gaps, because the array is sized from objectList, which comes
            // from TEnum. Example: 5 rows with the 2nd and 4th Deleted give an array of 3 entries,
            // in table order.
            LcrRatesEntries = new TLcrRateEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                LcrRatesEntries[i] = (TLcrRateEntry)objectList[i];
            }
            // A freshly built enum has no pending deletions.
            LcrRatesDeletedEntries = new TLcrRateEntry[0];
        }

        /// ****************************************************************
        /// <summary>
        /// Creates a LcrRateEntry instance for each DataRow in the
        /// rows array.
        /// </summary>
        public TLcrRateEnum(DataRow[] rows)
        {
            // constructor
            for (int i = 0; i < rows.Length; i++)
            {
                // Unlike the DataSet constructor, this one does not check RowState, so the rows
                // passed in must not be Deleted.
                objectList.Add(new TLcrRateEntry((DataSetIppbxServer.LcrRatesRow)rows[i]));
            }
            LcrRatesEntries = new TLcrRateEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                LcrRatesEntries[i] = (TLcrRateEntry)objectList[i];
            }
            // Same empty start for deletions as the other constructor.
            LcrRatesDeletedEntries = new TLcrRateEntry[0];
        }

        /// ****************************************************************
        public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
        {
            for (int i = 0; i < LcrRatesEntries.Length; i++)
            {
                // Every row-taking constructor binds its entries, so an empty Guid only appears on
                // an entry whose m_DataRowId was never set by Init. Such an entry is added to ds
                // as a new row.
                if (LcrRatesEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    LcrRatesEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Called for its side effect: GetBoundDataRow writes the entry's values into
                    // the stored row, which may belong to a data set other than ds.
                    LcrRatesEntries[i].GetBoundDataRow();
                }
            }
            for (int i = 0; i < LcrRatesDeletedEntries.Length; i++)
            {
                // An unbound deleted entry never had a row, so nothing is deleted for it.
                if (!LcrRatesDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    LcrRatesDeletedEntries[i].Delete();
                }
            }
        }

        /// ****************************************************************
        public virtual void Delete()
        {
            // Deletes the rows of all entries in both arrays. Each entry's Delete writes its
            // values first through GetBoundDataRow.
            for (int i = 0; i < LcrRatesEntries.Length; i++)
            {
                LcrRatesEntries[i].Delete();
            }
            for (int i = 0; i < LcrRatesDeletedEntries.Length; i++)
            {
                LcrRatesDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Takes no key, and calls the entry method once for each current entry.
        /// </summary>
        public virtual void SetForeignKey()
        {
            for (int i = 0; i < LcrRatesEntries.Length; i++)
            {
                LcrRatesEntries[i].SetForeignKey();
            }
        }


        // --------------------------------------------------------------------
        [DataContract]
        public class TLcrRateEntry
        {
            // Public properties
            [DataMember]
            public Guid m_DataRowId;

            /// <summary>
            /// Copied by Init and written back by both CreateDataRow and ExecuteChanges, so a
            /// changed m_RateId changes the row's RateId.
            /// </summary>
            [DataMember]
            public Int32 m_RateId;
            [DataMember]
            public Boolean m_RateId_Is_Null;

            [DataMember]
            public Boolean m_Enabled;
            [DataMember]
            public Boolean m_Enabled_Is_Null;


            // methods
            /// ****************************************************************
            public TLcrRateEntry()
            {
                // constructor
            }

            /// ****************************************************************
            public TLcrRateEntry(DataSetIppbxServer.LcrRatesRow dataRow)
            {
                // constructor
                Init(dataRow);
            }

            /// ****************************************************************
            /// [Summary]
            /// Initializes this TLcrRateEntry instance based on a DataRow.
            ///</summary>
            /// [/Summary]
            public virtual void Init(DataSetIppbxServer.LcrRatesRow dataRow)
            {
                // The entry is bound to its row through DataRowStore, so UpdateDataSet writes into it.
                m_DataRowId = DataRowStore.Instance.Add(dataRow);
                // Both columns are read without a null check, so the row must hold values in them.
                m_RateId = dataRow.RateId;
                m_Enabled = dataRow.Enabled;
            }

            /// ****************************************************************
            /// [Summary]
            /// Returns a new DataRow based on this TLcrRateEntry instance.
            ///</summary>
            /// [/Summary]
            public virtual DataSetIppbxServer.LcrRatesRow CreateDataRow(
                DataSetIppbxServer.LcrRatesDataTable dataTable
            ) 
            {
                // The row is created against the table's schema but not added to it; AddToDataSet
                // adds it.
                DataSetIppbxServer.LcrRatesRow newRow = dataTable.NewLcrRatesRow();
                newRow.RateId = this.m_RateId;
                newRow.Enabled = this.m_Enabled;
                return newRow;
            }

            /// ****************************************************************
            internal virtual void ExecuteChanges(ref DataSetIppbxServer.LcrRatesRow dataRow) 
            {
                // Passes SetNull true, but the two-argument ExecuteChanges does not consult
                // SetNull.
                ExecuteChanges(ref dataRow, true);
            }

            internal virtual void ExecuteChanges(ref DataSetIppbxServer.LcrRatesRow dataRow, bool SetNull)
            {
                DataSetIppbxServer ds = (DataSetIppbxServer)dataRow.Table.DataSet;
                try
                {
                    // Each column is assigned only when its value differs, so an entry that was
                    // not edited leaves the row's RowState as it was.
                    if (!this.m_RateId.Equals(dataRow.RateId))
                    {
                        dataRow.RateId = this.m_RateId;
                    }
                    if (!this.m_Enabled.Equals(dataRow.Enabled))
                    {
                        dataRow.Enabled = this.m_Enabled;
                    }
                }
                catch (Exception)
                {
                    // RejectChanges restores the row's last accepted values, dropping all of its
                    // pending edits; an Added row becomes Detached. The exception is then
                    // rethrown.
                    if (dataRow != null)
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }

            /// ****************************************************************
            public virtual DataSetIppbxServer.LcrRatesRow GetBoundDataRow()
            {
                // There is no applyChanges overload here: every call writes the entry's values
                // into the row unless the row is Deleted. The Guid from Init is the lookup key.
                DataSetIppbxServer.LcrRatesRow dataRow = 
                  (DataSetIppbxServer.LcrRatesRow)DataRowStore.Instance
                      [this.m_DataRowId].dataRow;
                // A Detached row is no longer in any table, so the entry cannot be written back.
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TLcrRateEntry is no longer valid.", false);
                }
                // A Deleted row's current values cannot be read, so ExecuteChanges is skipped for
                // it.
                if (dataRow.RowState != DataRowState.Deleted)
                {
                    this.ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            public virtual DataSetIppbxServer GetBoundDataSet()
            {
                try
                {
                    // Any failure of the lookup is reported as SDBConcurrencyException.
                    return (DataSetIppbxServer)DataRowStore.Instance[this.m_DataRowId].
                        dataRow.Table.DataSet;
                }
                catch (Exception ex)
                {
                    throw new 
                      SDBConcurrencyException("TLcrRateEntry is no longer valid.", 
                                              false);
                }
            }

            public virtual DataSetIppbxServer.LcrRatesRow GetUnboundDataRow()
            {
                // The row belongs to a new, empty DataSetIppbxServer and is not added to it, so it
                // stays Detached.
                DataSetIppbxServer ds = new DataSetIppbxServer();
                return this.CreateDataRow(ds.LcrRates);
            }

            public virtual DataSetIppbxServer.LcrRatesRow AddToDataSet(
                ref DataSetIppbxServer dataSet
            ) 
            {
                // The row enters the table as Added. m_DataRowId is not changed, so the entry
                // stays unbound.
                DataSetIppbxServer.LcrRatesRow newRow = CreateDataRow(dataSet.LcrRates);
                dataSet.LcrRates.AddLcrRatesRow(newRow);
                return newRow;
            }

            public virtual void Delete()
            {
                // Writes the entry's values, then marks the row Deleted. A row that was only Added
                // becomes Detached, so later lookups for this entry throw.
                this.GetBoundDataRow().Delete();
            }

            /// <summary>
            /// Has no body, so the enum-level SetForeignKey leaves every entry unchanged.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }
    }
}
