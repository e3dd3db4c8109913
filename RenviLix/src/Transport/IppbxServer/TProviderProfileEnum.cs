/*
 * Converts rows of the typed ProviderProfiles table into serializable entries and writes client
 * edits back. Each constructor wraps every row in a TProviderProfileEntry. With forUpdate, the
 * entry stores a Guid handle from DataRowStore that later finds the same row again; otherwise the
 * handle is Guid.Empty. UpdateDataSet then routes each entry by that handle: unbound entries
 * become new rows, bound entries copy their changed values onto the stored row, and bound entries
 * in the deleted list delete their row. A stored row that has been detached in the meantime
 * surfaces as SDBConcurrencyException.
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
    public class TProviderProfileEnum : TEnum
    {

        /// <summary>
        /// The constructors fill this in row order. On the way back, UpdateDataSet treats each
        /// entry by whether its m_DataRowId is empty.
        /// </summary>
        [DataMember]
        public TProviderProfileEntry[] ProviderProfilesEntries;

        /// <summary>
        /// The row-based constructors always leave this empty. Of the entries put here afterwards,
        /// UpdateDataSet deletes only those bound to a stored row.
        /// </summary>
        [DataMember]
        public TProviderProfileEntry[] ProviderProfilesDeletedEntries;

        public TProviderProfileEnum()
            : base()
        {
        }

        /// <summary>
        /// Binds each entry to its row, so a later UpdateDataSet edits those rows in place instead
        /// of adding copies.
        /// </summary>
        public TProviderProfileEnum(DataSetIppbxServer dataSet)
            : this(dataSet, true)
        {
        }

        public TProviderProfileEnum(DataSetIppbxServer dataSet, bool forUpdate)
            : base()
        {
            // Entries are collected in objectList first and then copied into the typed array, so
            // the array length equals the table's row count, which may be zero.
            for (int i = 0; i < dataSet.ProviderProfiles.Rows.Count; i++)
            {
                objectList.Add(new TProviderProfileEntry(((DataSetIppbxServer.ProviderProfilesRow)dataSet.ProviderProfiles.Rows[i]), forUpdate));
            }

            ProviderProfilesEntries = new TProviderProfileEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                ProviderProfilesEntries[i] = (TProviderProfileEntry)(objectList[i]);
            }

            ProviderProfilesDeletedEntries = new TProviderProfileEntry[0];
        }

        public TProviderProfileEnum(DataRow[] rows)
            : base()
        {
            for (int i = 0; i < rows.Length; i++)
            {
                // The single-argument entry constructor binds, so this behaves like the (rows,
                // true) overload. A row from another table fails the cast with
                // InvalidCastException.
                objectList.Add(new TProviderProfileEntry(((DataSetIppbxServer.ProviderProfilesRow)rows[i])));
            }

            ProviderProfilesEntries = new TProviderProfileEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                ProviderProfilesEntries[i] = (TProviderProfileEntry)(objectList[i]);
            }

            ProviderProfilesDeletedEntries = new TProviderProfileEntry[0];
        }

        public TProviderProfileEnum(DataRow[] rows, bool forUpdate)
            : base()
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TProviderProfileEntry(((DataSetIppbxServer.ProviderProfilesRow)rows[i]), forUpdate));
            }

            ProviderProfilesEntries = new TProviderProfileEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                ProviderProfilesEntries[i] = (TProviderProfileEntry)(objectList[i]);
            }

            ProviderProfilesDeletedEntries = new TProviderProfileEntry[0];
        }

        /// <summary>
        /// Example: entries with handles [Empty, g1] and deleted entries [Empty, g2] give one new
        /// row added to ds and the g1 row updated with its entry's values. The empty deleted entry
        /// is skipped and the g2 row is deleted.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
        {
            for (int i = 0; i < ProviderProfilesEntries.Length; i++)
            {
                // An empty handle means the entry never had a stored row, for example one built
                // with forUpdate false, so it becomes a new row. AddToDataSet stores no handle, so
                // running this twice adds the row twice.
                if (ProviderProfilesEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    ProviderProfilesEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Called only for its side effect: GetBoundDataRow(true) runs ExecuteChanges
                    // on the stored row, and it throws if that row is detached.
                    ProviderProfilesEntries[i].GetBoundDataRow();
                }
            }
            for (int i = 0; i < ProviderProfilesDeletedEntries.Length; i++)
            {
                // An entry without a stored row has nothing to delete.
                if (!ProviderProfilesDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                {
                    ProviderProfilesDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Sends every entry of both lists, bound or not, through the entry's Delete and its
        /// DataRowStore lookup.
        /// </summary>
        public virtual void Delete()
        {
            for (int i = 0; i < ProviderProfilesEntries.Length; i++)
            {
                ProviderProfilesEntries[i].Delete();
            }
            for (int i = 0; i < ProviderProfilesDeletedEntries.Length; i++)
            {
                ProviderProfilesDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Forwards to each entry. For this table the entry method does nothing.
        /// </summary>
        public virtual void SetForeignKey()
        {
            for (int i = 0; i < ProviderProfilesEntries.Length; i++)
            {
                ProviderProfilesEntries[i].SetForeignKey();
            }
        }


        /// <summary>
        /// Summary description for Generic entitiy object
        /// </summary>
        [DataContract]
        public class TProviderProfileEntry
        {
            /// <summary>
            /// Handle into DataRowStore for the bound row. Guid.Empty marks an entry with no stored
            /// row.
            /// </summary>
            [DataMember]
            public Guid m_DataRowId;
            /// <summary>
            /// Init reads this from the row, but CreateDataRow and ExecuteChanges never write it
            /// back, so a new row keeps whatever ID NewProviderProfilesRow gives it.
            /// </summary>
            [DataMember]
            public int m_ProviderProfileID;
            [DataMember]
            public bool m_ProviderProfileID_Is_Null;
            [DataMember]
            public string m_ProviderID;
            [DataMember]
            public bool m_ProviderID_Is_Null;
            [DataMember]
            public string m_ProviderName;
            [DataMember]
            public bool m_ProviderName_Is_Null;
            [DataMember]
            public string m_ProfileType;
            [DataMember]
            public bool m_ProfileType_Is_Null;
            [DataMember]
            public int m_FileID;
            [DataMember]
            public bool m_FileID_Is_Null;
            [DataMember]
            public string m_Node;
            [DataMember]
            public bool m_Node_Is_Null;

            public TProviderProfileEntry()
            {
            }

            public TProviderProfileEntry(DataSetIppbxServer.ProviderProfilesRow dataRow)
            {
                Init(dataRow, true);
            }

            public TProviderProfileEntry(DataSetIppbxServer.ProviderProfilesRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetIppbxServer.ProviderProfilesRow dataRow)
            {
                this.Init(dataRow, true);
            }

            /// <summary>
            /// The _Is_Null flags are not read or set here. With forUpdate the entry is bound to its
            /// row; without it the row id is empty and the entry is treated as unbound.
            /// </summary>
            public virtual void Init(DataSetIppbxServer.ProviderProfilesRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                    this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    this.m_DataRowId = System.Guid.Empty;
                this.m_ProviderProfileID = dataRow.ProviderProfileID;
                this.m_ProviderID = dataRow.ProviderID;
                this.m_ProviderName = dataRow.ProviderName;
                this.m_ProfileType = dataRow.ProfileType;
                this.m_FileID = dataRow.FileID;
                this.m_Node = dataRow.Node;
            }

            public virtual DataSetIppbxServer.ProviderProfilesRow CreateDataRow(DataSetIppbxServer.ProviderProfilesDataTable dataTable)
            {
                // NewProviderProfilesRow only creates the row. It stays detached until a caller
                // adds it, as AddToDataSet does.
                DataSetIppbxServer.ProviderProfilesRow dataRow = (DataSetIppbxServer.ProviderProfilesRow)dataTable.NewProviderProfilesRow();
                dataRow.ProviderID = this.m_ProviderID;
                dataRow.ProviderName = this.m_ProviderName;
                dataRow.ProfileType = this.m_ProfileType;
                dataRow.FileID = this.m_FileID;
                dataRow.Node = this.m_Node;
                return dataRow;
            }

            //- "SetNull" missing
            internal virtual void ExecuteChanges(ref DataSetIppbxServer.ProviderProfilesRow dataRow)
            {
                this.ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Assigns only the fields whose value differs from the row's. If any comparison or
            /// assignment throws, for instance with a null string field on the left of Equals,
            /// RejectChanges rolls back every pending change on the row since its last
            /// AcceptChanges, not just these, and the exception is rethrown.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetIppbxServer.ProviderProfilesRow dataRow, bool SetNull)
            {
                DataSetIppbxServer ds = (DataSetIppbxServer)dataRow.Table.DataSet;
                try
                {
                    if (!this.m_ProviderID.Equals(dataRow.ProviderID)) { dataRow.ProviderID = this.m_ProviderID; }
                    if (!this.m_ProviderName.Equals(dataRow.ProviderName)) { dataRow.ProviderName = this.m_ProviderName; }
                    if (!this.m_ProfileType.Equals(dataRow.ProfileType)) { dataRow.ProfileType = this.m_ProfileType; }
                    if (!this.m_FileID.Equals(dataRow.FileID)) { dataRow.FileID = this.m_FileID; }
                    if (!this.m_Node.Equals(dataRow.Node)) { dataRow.Node = this.m_Node; }
                }
                catch (Exception)
                {
                    if (dataRow != null) { dataRow.RejectChanges(); }
                    throw;
                }
            }

            public virtual DataSetIppbxServer.ProviderProfilesRow GetBoundDataRow()
            {
                return this.GetBoundDataRow(true);
            }

            public virtual DataSetIppbxServer.ProviderProfilesRow GetBoundDataRow(bool applyChanges)
            {
                // The handle indexes DataRowStore, so an entry with Guid.Empty has no stored row
                // to find here.
                DataSetIppbxServer.ProviderProfilesRow dataRow = (DataSetIppbxServer.ProviderProfilesRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
                // Detached means the row was removed from its table, so the entry no longer points
                // at live data.
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TProviderProfileEntry is no longer valid.", false);
                }
                // Values are not written to a Deleted row, because reading or setting fields of a
                // deleted DataRow throws in ADO.NET.
                if ((applyChanges == true) && (dataRow.RowState != DataRowState.Deleted))
                {
                    this.ExecuteChanges(ref dataRow);
                }
                return dataRow;
            }

            public virtual DataSetIppbxServer GetBoundDataSet()
            {
                try
                {
                    // Any failure of the lookup, such as a null Table on a removed row, is
                    // reported as the same concurrency exception.
                    return (DataSetIppbxServer)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw new SDBConcurrencyException("TProviderProfileEntry is no longer valid.", false);
                }
            }

            public virtual DataSetIppbxServer.ProviderProfilesRow GetUnboundDataRow()
            {
                // Builds the row in a fresh, empty DataSet and does not add it to the table, so
                // the result stays detached.
                DataSetIppbxServer dataSet = new DataSetIppbxServer();
                return this.CreateDataRow(dataSet.ProviderProfiles);
            }

            public virtual DataSetIppbxServer.ProviderProfilesRow AddToDataSet(ref DataSetIppbxServer dataSet)
            {
                // The new row ends up in Added state, and this entry's handle stays as it was.
                DataSetIppbxServer.ProviderProfilesRow dataRow = this.CreateDataRow(dataSet.ProviderProfiles);
                dataSet.ProviderProfiles.AddProviderProfilesRow(dataRow);
                return dataRow;
            }

            public virtual void Delete()
            {
                // GetBoundDataRow() applies this entry's values before the delete. Deleting an
                // Added row removes it from the table; other rows are marked Deleted until changes
                // are accepted.
                this.GetBoundDataRow().Delete();
            }

            public virtual void SetForeignKey()
            {
            }

        } //- TProviderProfileEntry
    }
}
