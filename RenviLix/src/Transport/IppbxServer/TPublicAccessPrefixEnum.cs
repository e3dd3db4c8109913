/*
 * Carries rows of the PublicAccessPrefix table of DataSetLocations across the service boundary as
 * serializable entries and applies them back. Constructors wrap each row and can register it in
 * DataRowStore, so the entry keeps a Guid handle to that same row. SetForeignKey rewrites every
 * entry's LocationID. That value reaches a row only when UpdateDataSet later creates or updates
 * it, so SetForeignKey must be called first. UpdateDataSet adds unbound entries as new rows,
 * copies changed Prefix and LocationID onto bound rows, and deletes bound rows listed as deleted.
 */
using System;
using System.Runtime.Serialization;
using System.Data;
using Microsoft.SqlServer.Server;

using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

// Turn off missing XML comment warnings
#pragma warning disable 1591

namespace RenviLix.Transport.IppbxServer
{

    /// <summary>
    /// Data Transfer Object for translating objects between client and WebService Lib
    /// </summary>
    [DataContract]
    public class TPublicAccessPrefixEnum : TEnum
    {

        /// <summary>
        /// Keeps the source row order. Each entry counts as new or bound depending on m_DataRowId.
        /// </summary>
        [DataMember]
        public TPublicAccessPrefixEntry[] PublicAccessPrefixEntries;

        /// <summary>
        /// Starts empty. UpdateDataSet deletes only the entries here that hold a DataRowStore
        /// handle.
        /// </summary>
        [DataMember]
        public TPublicAccessPrefixEntry[] PublicAccessPrefixDeletedEntries;

        public TPublicAccessPrefixEnum()
            : base()
        {
        }

        public TPublicAccessPrefixEnum(DataSetLocations dataSet)
            : this(dataSet, true)
        {
        }

        /// <summary>
        /// With forUpdate false every entry is unbound, so passing the result to UpdateDataSet
        /// copies the rows instead of editing them: three source rows give three new Added rows.
        /// </summary>
        public TPublicAccessPrefixEnum(DataSetLocations dataSet, bool forUpdate)
            : base()
        {
            for (int i = 0; i < dataSet.PublicAccessPrefix.Rows.Count; i++)
            {
                objectList.Add(new TPublicAccessPrefixEntry(((DataSetLocations.PublicAccessPrefixRow)dataSet.PublicAccessPrefix.Rows[i]), forUpdate));
            }

            PublicAccessPrefixEntries = new TPublicAccessPrefixEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                PublicAccessPrefixEntries[i] = (TPublicAccessPrefixEntry)(objectList[i]);
            }

            PublicAccessPrefixDeletedEntries = new TPublicAccessPrefixEntry[0];
        }

        public TPublicAccessPrefixEnum(DataRow[] rows)
            : base()
        {
            for (int i = 0; i < rows.Length; i++)
            {
                // Binds each row, as the (rows, true) overload does. Rows that are not
                // PublicAccessPrefixRow fail the cast.
                objectList.Add(new TPublicAccessPrefixEntry(((DataSetLocations.PublicAccessPrefixRow)rows[i])));
            }

            PublicAccessPrefixEntries = new TPublicAccessPrefixEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                PublicAccessPrefixEntries[i] = (TPublicAccessPrefixEntry)(objectList[i]);
            }

            PublicAccessPrefixDeletedEntries = new TPublicAccessPrefixEntry[0];
        }

        public TPublicAccessPrefixEnum(DataRow[] rows, bool forUpdate)
            : base()
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TPublicAccessPrefixEntry(((DataSetLocations.PublicAccessPrefixRow)rows[i]), forUpdate));
            }

            PublicAccessPrefixEntries = new TPublicAccessPrefixEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                PublicAccessPrefixEntries[i] = (TPublicAccessPrefixEntry)(objectList[i]);
            }

            PublicAccessPrefixDeletedEntries = new TPublicAccessPrefixEntry[0];
        }

        /// <summary>
        /// New and bound entries are handled first, then deletions. With one unbound entry and one
        /// bound deleted entry, ds gains an Added row and the bound row is deleted.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetLocations ds)
        {
            for (int i = 0; i < PublicAccessPrefixEntries.Length; i++)
            {
                if (PublicAccessPrefixEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    // The added row is not registered in DataRowStore, so this entry stays unbound
                    // afterwards.
                    PublicAccessPrefixEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // The return value is discarded; the call exists to run ExecuteChanges on the
                    // stored row.
                    PublicAccessPrefixEntries[i].GetBoundDataRow();
                }
            }
            for (int i = 0; i < PublicAccessPrefixDeletedEntries.Length; i++)
            {
                if (!PublicAccessPrefixDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    PublicAccessPrefixDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Every entry of both lists goes to the entry's Delete, which needs a DataRowStore handle
        /// for each.
        /// </summary>
        public virtual void Delete()
        {
            for (int i = 0; i < PublicAccessPrefixEntries.Length; i++)
            {
                PublicAccessPrefixEntries[i].Delete();
            }
            for (int i = 0; i < PublicAccessPrefixDeletedEntries.Length; i++)
            {
                PublicAccessPrefixDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Example: SetForeignKey(42) followed by UpdateDataSet writes LocationID 42 into new rows
        /// and into bound rows whose LocationID differed.
        /// </summary>
        public virtual void SetForeignKey(int valueLocationID)
        {
            for (int i = 0; i < PublicAccessPrefixEntries.Length; i++)
            {
                PublicAccessPrefixEntries[i].SetForeignKey(valueLocationID);
            }
        }


        /// <summary>
        /// Summary description for Generic entitiy object
        /// </summary>
        [DataContract]
        public class TPublicAccessPrefixEntry
        {
            [DataMember]
            public Guid m_DataRowId;
            /// <summary>
            /// Copied from the row but never written back, so new rows keep what
            /// NewPublicAccessPrefixRow assigns.
            /// </summary>
            [DataMember]
            public int m_PublicAccessPrefixID;
            [DataMember]
            public bool m_PublicAccessPrefixID_Is_Null;
            [DataMember]
            public string m_Prefix;
            [DataMember]
            public bool m_Prefix_Is_Null;
            /// <summary>
            /// Changed by SetForeignKey and written to the row by CreateDataRow and ExecuteChanges.
            /// </summary>
            [DataMember]
            public int m_LocationID;
            [DataMember]
            public bool m_LocationID_Is_Null;

            public TPublicAccessPrefixEntry()
            {
            }

            public TPublicAccessPrefixEntry(DataSetLocations.PublicAccessPrefixRow dataRow)
            {
                Init(dataRow, true);
            }

            public TPublicAccessPrefixEntry(DataSetLocations.PublicAccessPrefixRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetLocations.PublicAccessPrefixRow dataRow)
            {
                this.Init(dataRow, true);
            }

            /// <summary>
            /// The _Is_Null flags are not used here. With forUpdate the entry is bound to its row;
            /// without it the row id is empty.
            /// </summary>
            public virtual void Init(DataSetLocations.PublicAccessPrefixRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                    this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    this.m_DataRowId = System.Guid.Empty;
                this.m_PublicAccessPrefixID = dataRow.PublicAccessPrefixID;
                this.m_Prefix = dataRow.Prefix;
                this.m_LocationID = dataRow.LocationID;
            }

            public virtual DataSetLocations.PublicAccessPrefixRow CreateDataRow(DataSetLocations.PublicAccessPrefixDataTable dataTable)
            {
                // The row is created detached; only AddToDataSet adds it to the table.
                DataSetLocations.PublicAccessPrefixRow dataRow = (DataSetLocations.PublicAccessPrefixRow)dataTable.NewPublicAccessPrefixRow();
                dataRow.Prefix = this.m_Prefix;
                dataRow.LocationID = this.m_LocationID;
                return dataRow;
            }

            //- "SetNull" missing
            internal virtual void ExecuteChanges(ref DataSetLocations.PublicAccessPrefixRow dataRow)
            {
                this.ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Each field is compared with Equals and set only when different. m_Prefix is on the
            /// left, so a null Prefix throws before that field is assigned. On any exception,
            /// RejectChanges reverts all pending changes on the row since its last AcceptChanges
            /// and the exception is rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetLocations.PublicAccessPrefixRow dataRow, bool SetNull)
            {
                DataSetLocations ds = (DataSetLocations)dataRow.Table.DataSet;
                try
                {
                    if (!this.m_Prefix.Equals(dataRow.Prefix)) { dataRow.Prefix = this.m_Prefix; }
                    if (!this.m_LocationID.Equals(dataRow.LocationID)) { dataRow.LocationID = this.m_LocationID; }
                }
                catch (Exception)
                {
                    if (dataRow != null) { dataRow.RejectChanges(); }
                    throw;
                }
            }

            public virtual DataSetLocations.PublicAccessPrefixRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }

            public virtual DataSetLocations.PublicAccessPrefixRow GetBoundDataRow(bool applyChanges)
            {
                DataSetLocations.PublicAccessPrefixRow dataRow = (DataSetLocations.PublicAccessPrefixRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
                // A row removed from its table can no longer be edited, so the entry is reported
                // as stale.
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TPublicAccessPrefixEntry is no longer valid.", false);
                }
                // A Deleted row's fields cannot be read or set, so changes are applied only to
                // rows still present.
                if ((applyChanges == true) && (dataRow.RowState != DataRowState.Deleted))
                {
                    this.ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            public virtual DataSetLocations GetBoundDataSet()
            {
                try
                {
                    // Exceptions from the lookup, or from a detached row's missing Table, become
                    // SDBConcurrencyException.
                    return (DataSetLocations)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw new SDBConcurrencyException("TPublicAccessPrefixEntry is no longer valid.", false);
                }
            }

            public virtual DataSetLocations.PublicAccessPrefixRow GetUnboundDataRow()
            {
                // The fresh DataSet gives the row a table schema without tying it to any existing
                // data.
                DataSetLocations dataSet = new DataSetLocations();
                return this.CreateDataRow(dataSet.PublicAccessPrefix);
            }

            public virtual DataSetLocations.PublicAccessPrefixRow AddToDataSet(ref DataSetLocations dataSet)
            {
                DataSetLocations.PublicAccessPrefixRow dataRow = this.CreateDataRow(dataSet.PublicAccessPrefix);
                dataSet.PublicAccessPrefix.AddPublicAccessPrefixRow(dataRow);
                return dataRow;
            }

            public virtual void Delete()
            {
                // Values are applied before the delete. An Added row leaves the table; other rows
                // are marked Deleted.
                this.GetBoundDataRow().Delete();
            }

            /// <summary>
            /// Only updates the entry field. The row changes when the entry is next written to the
            /// table.
            /// </summary>
            public virtual void SetForeignKey(int valueLocationID)
            {
                this.m_LocationID = valueLocationID;
            }

        } //- TPublicAccessPrefixEntry
    }
}
