/*
 * Converts rows of the FaxForwarding table of a DataSetUser into serializable entries and writes
 * them back. Each constructor wraps rows as TFaxForwardingEntry objects, collects them in the
 * inherited objectList, copies them into FaxForwardingEntries and leaves
 * FaxForwardingDeletedEntries empty. An entry built for update registers its row in DataRowStore
 * and keeps the returned Guid. After a round trip, UpdateDataSet uses that Guid to find the
 * original row and copy changed fields back into it. It also appends rows for unbound entries and
 * deletes the rows of bound entries that were moved to the deleted list.
 */
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport.FaxServer;
using System;
using System.Data;
using System.Runtime.Serialization;

namespace RenviLix.Transport.FaxServer
{
    [DataContract]
    public class TFaxForwardingEnum : TEnum
    {
        /// <summary>
        /// Current entries. UpdateDataSet treats an entry whose m_DataRowId is Guid.Empty as a new
        /// row to append.
        /// </summary>
        [DataMember]
        public TFaxForwardingEntry[] FaxForwardingEntries;

        /// <summary>
        /// Entries the caller has removed. UpdateDataSet deletes only those still bound to a stored
        /// row, and every constructor with arguments starts this array empty.
        /// </summary>
        [DataMember]
        public TFaxForwardingEntry[] FaxForwardingDeletedEntries;

        /// <summary>
        /// Leaves both arrays null. UpdateDataSet, Delete and SetForeignKey read their Length, so
        /// both arrays must be assigned before any of these is called.
        /// </summary>
        public TFaxForwardingEnum()
        {
        }

        public TFaxForwardingEnum(DataSetUser dataSet)
            : this(dataSet, true)
        {
        }

        /// <summary>
        /// With forUpdate false the entries are detached copies carrying Guid.Empty, so a later
        /// UpdateDataSet appends them as new rows instead of changing the originals. An empty table
        /// gives two empty arrays.
        /// </summary>
        public TFaxForwardingEnum(DataSetUser dataSet, bool forUpdate)
        {
            for (int i = 0; i < dataSet.FaxForwarding.Rows.Count; i++)
            {
                objectList.Add(new TFaxForwardingEntry((DataSetUser.FaxForwardingRow)dataSet.FaxForwarding.Rows[i], forUpdate));
            }

            FaxForwardingEntries = new TFaxForwardingEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                FaxForwardingEntries[i] = (TFaxForwardingEntry)objectList[i];
            }

            FaxForwardingDeletedEntries = new TFaxForwardingEntry[0];
        }

        /// <summary>
        /// Each DataRow must be a DataSetUser.FaxForwardingRow, or the cast throws
        /// InvalidCastException. The single-argument entry constructor binds every row for update.
        /// </summary>
        public TFaxForwardingEnum(DataRow[] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TFaxForwardingEntry((DataSetUser.FaxForwardingRow)rows[i]));
            }

            FaxForwardingEntries = new TFaxForwardingEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                FaxForwardingEntries[i] = (TFaxForwardingEntry)objectList[i];
            }

            FaxForwardingDeletedEntries = new TFaxForwardingEntry[0];
        }

        public TFaxForwardingEnum(DataRow[] rows, bool forUpdate)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TFaxForwardingEntry((DataSetUser.FaxForwardingRow)rows[i], forUpdate));
            }

            FaxForwardingEntries = new TFaxForwardingEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                FaxForwardingEntries[i] = (TFaxForwardingEntry)objectList[i];
            }

            FaxForwardingDeletedEntries = new TFaxForwardingEntry[0];
        }

        /// <summary>
        /// Example: with three entries, one holding Guid.Empty and two bound, the first is appended
        /// as a new row to ds.FaxForwarding. The other two have their changed fields written into
        /// their own stored rows, which may belong to a DataSet other than ds. The ref parameter is
        /// never reassigned.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetUser ds)
        {
            for (int i = 0; i < FaxForwardingEntries.Length; i++)
            {
                if (FaxForwardingEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    FaxForwardingEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // The returned row is discarded; the call is made for its side effect, since
                    // GetBoundDataRow copies the entry's fields into the row and throws
                    // SDBConcurrencyException if the row was detached.
                    FaxForwardingEntries[i].GetBoundDataRow();
                }
            }

            for (int i = 0; i < FaxForwardingDeletedEntries.Length; i++)
            {
                // An unbound deleted entry never had a stored row, so there is nothing to remove.
                if (!FaxForwardingDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    FaxForwardingDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Marks the rows of the entries in both arrays as deleted. Unlike UpdateDataSet, it does
        /// not skip entries with Guid.Empty, so each entry is looked up in DataRowStore by its id.
        /// </summary>
        public virtual void Delete()
        {
            for (int i = 0; i < FaxForwardingEntries.Length; i++)
            {
                FaxForwardingEntries[i].Delete();
            }

            for (int i = 0; i < FaxForwardingDeletedEntries.Length; i++)
            {
                FaxForwardingDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Forwards only to current entries, not deleted ones.
        /// </summary>
        public virtual void SetForeignKey()
        {
            for (int i = 0; i < FaxForwardingEntries.Length; i++)
            {
                FaxForwardingEntries[i].SetForeignKey();
            }
        }

        [DataContract]
        public class TFaxForwardingEntry
        {
            /// <summary>
            /// Key returned by DataRowStore.Instance.Add for the source row, or Guid.Empty when the
            /// entry is not tied to a row.
            /// </summary>
            [DataMember]
            public Guid m_DataRowId;

            [DataMember]
            public int m_FaxForwardingID;

            [DataMember]
            public bool m_FaxForwardingID_Is_Null;

            [DataMember]
            public int m_UserID;

            [DataMember]
            public bool m_UserID_Is_Null;

            [DataMember]
            public short m_Type;

            [DataMember]
            public bool m_Type_Is_Null;

            /// <summary>
            /// Each value field is paired with an _Is_Null flag. CreateDataRow and ExecuteChanges
            /// use the Address and Data flags to decide between writing the value and writing
            /// DBNull.
            /// </summary>
            [DataMember]
            public string m_Address;

            [DataMember]
            public bool m_Address_Is_Null;

            [DataMember]
            public string m_Data;

            [DataMember]
            public bool m_Data_Is_Null;

            public TFaxForwardingEntry()
            {
            }

            public TFaxForwardingEntry(DataSetUser.FaxForwardingRow dataRow)
            {
                Init(dataRow, true);
            }

            public TFaxForwardingEntry(DataSetUser.FaxForwardingRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetUser.FaxForwardingRow dataRow)
            {
                Init(dataRow, true);
            }

            /// <summary>
            /// With forUpdate the entry is bound to its row through DataRowStore, else m_DataRowId
            /// is Guid.Empty. The _Is_Null flags for
            /// FaxForwardingID, UserID and Type are not filled.
            /// </summary>
            public virtual void Init(DataSetUser.FaxForwardingRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = Guid.Empty;
                // FaxForwardingID, UserID and Type are read without a null check, so the row must
                // hold values for them or the typed getter throws.
                m_FaxForwardingID = dataRow.FaxForwardingID;
                m_UserID = dataRow.UserID;
                m_Type = dataRow.Type;
                m_Address_Is_Null = dataRow.IsAddressNull();

                // When Address is null, m_Address keeps its previous value (null on a fresh
                // entry); the flag, not the string, tells the writers what to store.
                if (!dataRow.IsAddressNull())
                {
                    m_Address = dataRow.Address;
                }
                m_Data_Is_Null = dataRow.IsDataNull();

                if (!dataRow.IsDataNull())
                {
                    m_Data = dataRow.Data;
                }
            }

            /// <summary>
            /// Builds a new row from the entry without adding it to dataTable. FaxForwardingID is
            /// not set, so the row keeps whatever value the table assigns; callers add the row
            /// themselves, as AddToDataSet does.
            /// </summary>
            public virtual DataSetUser.FaxForwardingRow CreateDataRow(DataSetUser.FaxForwardingDataTable dataTable)
            {
                DataSetUser.FaxForwardingRow row = dataTable.NewFaxForwardingRow();
                row.UserID = m_UserID;
                row.Type = m_Type;

                if (m_Address_Is_Null)
                {
                    row.SetAddressNull();
                }
                else
                {
                    row.Address = m_Address;
                }

                if (m_Data_Is_Null)
                {
                    row.SetDataNull();
                }
                else
                {
                    row.Data = m_Data;
                }

                return row;
            }

            /// <summary>
            /// Uses SetNull true, so columns flagged null in the entry are cleared in the row.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetUser.FaxForwardingRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Only columns whose value differs are assigned, so unchanged columns get no new
            /// proposed value, and FaxForwardingID is never written. Example: if m_Address_Is_Null
            /// is true and the row holds an address, SetNull true clears it, while SetNull false
            /// leaves the row's address as it is.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetUser.FaxForwardingRow dataRow, bool SetNull)
            {
                DataSetUser dataSet = (DataSetUser)dataRow.Table.DataSet;
                try
                {
                    if (!m_UserID.Equals(dataRow.UserID))
                    {
                        dataRow.UserID = m_UserID;
                    }

                    if (!m_Type.Equals(dataRow.Type))
                    {
                        dataRow.Type = m_Type;
                    }

                    if (!m_Address_Is_Null)
                    {
                        if (dataRow.IsAddressNull() || !m_Address.Equals(dataRow.Address))
                        {
                            dataRow.Address = m_Address;
                        }
                    }
                    else if (!dataRow.IsAddressNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetAddressNull();
                        }
                    }

                    if (!m_Data_Is_Null)
                    {
                        if (dataRow.IsDataNull() || !m_Data.Equals(dataRow.Data))
                        {
                            dataRow.Data = m_Data;
                        }
                    }
                    else if (!dataRow.IsDataNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDataNull();
                        }
                    }
                }
                catch (Exception e)
                {
                    // RejectChanges restores the row's last accepted values, undoing every pending
                    // change on it and not only this call's. A row in the Added state is removed
                    // from its table.
                    if (dataRow != null)
                    {
                        dataRow.RejectChanges();
                    }

                    throw;
                }
            }

            public virtual DataSetUser.FaxForwardingRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// A Detached row has left its table since binding, so the entry is rejected. Deleted
            /// rows are returned without applying changes, because reading or setting values on a
            /// deleted row throws.
            /// </summary>
            public virtual DataSetUser.FaxForwardingRow GetBoundDataRow(bool applyChanges)
            {
                DataSetUser.FaxForwardingRow dataRow = (DataSetUser.FaxForwardingRow)DataRowStore.Instance[m_DataRowId].dataRow;
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TFaxForwardingEntry is no longer valid.", false);
                }

                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                    ExecuteChanges(ref dataRow);
                }

                return dataRow;
            }

            /// <summary>
            /// Any exception while resolving the stored row or its DataSet is turned into
            /// SDBConcurrencyException.
            /// </summary>
            public virtual DataSetUser GetBoundDataSet()
            {
                try
                {
                    return (DataSetUser)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception e)
                {
                    throw new SDBConcurrencyException("TFaxForwardingEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// Builds the row in a new, otherwise empty DataSetUser and leaves it unattached to
            /// that table, so the entry's values can be read as a row without touching bound data.
            /// </summary>
            public virtual DataSetUser.FaxForwardingRow GetUnboundDataRow()
            {
                DataSetUser dataSet = new DataSetUser();
                return CreateDataRow(dataSet.FaxForwarding);
            }

            /// <summary>
            /// The new row is not registered in DataRowStore, so m_DataRowId keeps its value.
            /// </summary>
            public virtual DataSetUser.FaxForwardingRow AddToDataSet(ref DataSetUser dataSet)
            {
                DataSetUser.FaxForwardingRow row = CreateDataRow(dataSet.FaxForwarding);
                dataSet.FaxForwarding.AddFaxForwardingRow(row);
                return row;
            }

            /// <summary>
            /// GetBoundDataRow writes the entry's values before the row is marked deleted, and it
            /// throws SDBConcurrencyException if the row is already detached.
            /// </summary>
            public virtual void Delete()
            {
                DataSetUser.FaxForwardingRow row = GetBoundDataRow();
                row.Delete();
            }

            /// <summary>
            /// Empty body, so TFaxForwardingEnum.SetForeignKey changes nothing.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }
    }
}
