/*
 * Converts rows of the FaxChannels table of a DataSetFaxServer into serializable entries and
 * writes them back. Constructors wrap each row as a TFaxChannelEntry, gather the entries in the
 * inherited objectList, copy them into FaxChannelsEntries and leave FaxChannelsDeletedEntries
 * empty. Entries built for update hold the Guid under which DataRowStore keeps their row.
 * UpdateDataSet uses that Guid to write changed fields back into the row; it also appends rows for
 * entries without one and deletes rows for bound entries in the deleted list. SetForeignKey pushes
 * a server id into every current entry before rows are built or written.
 */
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using RenviLix.Transport.FaxServerConfig;
using System;
using System.Data;
using System.Runtime.Serialization;

namespace RenviLix.Transport.FaxServerConfig
{
    [DataContract]
    public class TFaxChannelEnum : TEnum
    {
        /// <summary>
        /// Current channel entries. An entry with m_DataRowId equal to Guid.Empty is appended as a
        /// new row by UpdateDataSet; the others update their stored rows.
        /// </summary>
        [DataMember]
        public TFaxChannelEntry[] FaxChannelsEntries;

        /// <summary>
        /// Channels the caller has removed. Only bound ones lead to a row deletion in
        /// UpdateDataSet, and every constructor with arguments starts this array empty.
        /// </summary>
        [DataMember]
        public TFaxChannelEntry[] FaxChannelsDeletedEntries;

        /// <summary>
        /// Leaves both arrays null. The instance methods read their Length, so both arrays must be
        /// assigned before UpdateDataSet, Delete or SetForeignKey is called.
        /// </summary>
        public TFaxChannelEnum()
        {
        }

        /// <summary>
        /// Wraps every FaxChannels row of dataSet and binds each entry for update.
        /// </summary>
        public TFaxChannelEnum(DataSetFaxServer dataSet)
            : this(dataSet, true)
        {
        }

        /// <summary>
        /// With forUpdate false each entry carries Guid.Empty, so UpdateDataSet later appends it as
        /// a new row rather than changing the source row. An empty table yields two empty arrays.
        /// </summary>
        public TFaxChannelEnum(DataSetFaxServer dataSet, bool forUpdate)
        {
            for (int i = 0; i < dataSet.FaxChannels.Rows.Count; i++)
            {
                objectList.Add(new TFaxChannelEntry((DataSetFaxServer.FaxChannelsRow)dataSet.FaxChannels.Rows[i], forUpdate));
            }

            FaxChannelsEntries = new TFaxChannelEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                FaxChannelsEntries[i] = (TFaxChannelEntry)objectList[i];
            }

            FaxChannelsDeletedEntries = new TFaxChannelEntry[0];
        }

        /// <summary>
        /// Each DataRow must be a DataSetFaxServer.FaxChannelsRow, or the cast throws
        /// InvalidCastException. These entries are always bound for update.
        /// </summary>
        public TFaxChannelEnum(DataRow[] rows)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TFaxChannelEntry((DataSetFaxServer.FaxChannelsRow)rows[i]));
            }

            FaxChannelsEntries = new TFaxChannelEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                FaxChannelsEntries[i] = (TFaxChannelEntry)objectList[i];
            }

            FaxChannelsDeletedEntries = new TFaxChannelEntry[0];
        }

        /// <summary>
        /// As the previous constructor, but forUpdate chooses between bound entries and detached
        /// copies.
        /// </summary>
        public TFaxChannelEnum(DataRow[] rows, bool forUpdate)
        {
            for (int i = 0; i < rows.Length; i++)
            {
                objectList.Add(new TFaxChannelEntry((DataSetFaxServer.FaxChannelsRow)rows[i], forUpdate));
            }

            FaxChannelsEntries = new TFaxChannelEntry[objectList.Count];
            for (int i = 0; i < objectList.Count; i++)
            {
                FaxChannelsEntries[i] = (TFaxChannelEntry)objectList[i];
            }

            FaxChannelsDeletedEntries = new TFaxChannelEntry[0];
        }

        /// <summary>
        /// Example: an entry built with forUpdate false adds a new row to ds.FaxChannels. A bound
        /// entry writes its changed fields into its own stored row, which need not be in ds. A
        /// bound entry in FaxChannelsDeletedEntries has its row marked deleted.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetFaxServer ds)
        {
            for (int i = 0; i < FaxChannelsEntries.Length; i++)
            {
                if (FaxChannelsEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    FaxChannelsEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Called for its side effect: GetBoundDataRow runs ExecuteChanges on the
                    // stored row, or throws SDBConcurrencyException if that row was detached.
                    FaxChannelsEntries[i].GetBoundDataRow();
                }
            }

            for (int i = 0; i < FaxChannelsDeletedEntries.Length; i++)
            {
                // An unbound deleted entry has no stored row, so it is skipped.
                if (!FaxChannelsDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    FaxChannelsDeletedEntries[i].Delete();
                }
            }
        }

        /// <summary>
        /// Deletes the rows behind the entries in both lists. Entries are not checked for
        /// Guid.Empty first, so each one is looked up in DataRowStore by its id.
        /// </summary>
        public virtual void Delete()
        {
            for (int i = 0; i < FaxChannelsEntries.Length; i++)
            {
                FaxChannelsEntries[i].Delete();
            }

            for (int i = 0; i < FaxChannelsDeletedEntries.Length; i++)
            {
                FaxChannelsDeletedEntries[i].Delete();
            }
        }

        /// <summary>
        /// Example: SetForeignKey(7) sets m_ServerID to 7 on each current entry. Rows later built
        /// by AddToDataSet get ServerID 7, and bound rows get 7 through ExecuteChanges because the
        /// values differ. Entries in FaxChannelsDeletedEntries keep their old ServerID.
        /// </summary>
        public virtual void SetForeignKey(int valueServerID)
        {
            for (int i = 0; i < FaxChannelsEntries.Length; i++)
            {
                FaxChannelsEntries[i].SetForeignKey(valueServerID);
            }
        }

        [DataContract]
        public class TFaxChannelEntry
        {
            /// <summary>
            /// Key returned by DataRowStore.Instance.Add for the source row, or Guid.Empty for an
            /// entry not tied to a row.
            /// </summary>
            [DataMember]
            public Guid m_DataRowId;

            [DataMember]
            public int m_ChannelID;

            [DataMember]
            public bool m_ChannelID_Is_Null;

            [DataMember]
            public int m_ServerID;

            [DataMember]
            public bool m_ServerID_Is_Null;

            [DataMember]
            public string m_Name;

            [DataMember]
            public bool m_Name_Is_Null;

            /// <summary>
            /// Only the Description, StationID, ReservedNumbers and DefaultNumbers flags are filled
            /// by Init and read by CreateDataRow and ExecuteChanges; the other columns are always
            /// copied as plain values.
            /// </summary>
            [DataMember]
            public string m_Description;

            [DataMember]
            public bool m_Description_Is_Null;

            [DataMember]
            public int m_Status;

            [DataMember]
            public bool m_Status_Is_Null;

            [DataMember]
            public string m_StatusString;

            [DataMember]
            public bool m_StatusString_Is_Null;

            [DataMember]
            public bool m_SendMode;

            [DataMember]
            public bool m_SendMode_Is_Null;

            [DataMember]
            public bool m_ReceiveMode;

            [DataMember]
            public bool m_ReceiveMode_Is_Null;

            [DataMember]
            public string m_StationID;

            [DataMember]
            public bool m_StationID_Is_Null;

            [DataMember]
            public int m_ReservationMode;

            [DataMember]
            public bool m_ReservationMode_Is_Null;

            [DataMember]
            public string m_ReservedNumbers;

            [DataMember]
            public bool m_ReservedNumbers_Is_Null;

            [DataMember]
            public string m_DefaultNumbers;

            [DataMember]
            public bool m_DefaultNumbers_Is_Null;

            public TFaxChannelEntry()
            {
            }

            public TFaxChannelEntry(DataSetFaxServer.FaxChannelsRow dataRow)
            {
                Init(dataRow, true);
            }

            public TFaxChannelEntry(DataSetFaxServer.FaxChannelsRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetFaxServer.FaxChannelsRow dataRow)
            {
                Init(dataRow, true);
            }

            public virtual void Init(DataSetFaxServer.FaxChannelsRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                {
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                }
                else
                {
                    m_DataRowId = Guid.Empty;
                }
                // ChannelID, ServerID, Name, Status, StatusString, SendMode, ReceiveMode and
                // ReservationMode are read without null checks, so the row must hold values for
                // them or the typed getter throws.
                m_ChannelID = dataRow.ChannelID;
                m_ServerID = dataRow.ServerID;
                m_Name = dataRow.Name;
                m_Description_Is_Null = dataRow.IsDescriptionNull();

                // When Description is null, m_Description keeps its earlier value (null on a fresh
                // entry); the flag tells the writers to store DBNull instead.
                if (!dataRow.IsDescriptionNull())
                {
                    m_Description = dataRow.Description;
                }
                m_Status = dataRow.Status;
                m_StatusString = dataRow.StatusString;
                m_SendMode = dataRow.SendMode;
                m_ReceiveMode = dataRow.ReceiveMode;
                m_StationID_Is_Null = dataRow.IsStationIDNull();

                if (!dataRow.IsStationIDNull())
                {
                    m_StationID = dataRow.StationID;
                }
                m_ReservationMode = dataRow.ReservationMode;
                m_ReservedNumbers_Is_Null = dataRow.IsReservedNumbersNull();

                if (!dataRow.IsReservedNumbersNull())
                {
                    m_ReservedNumbers = dataRow.ReservedNumbers;
                }
                m_DefaultNumbers_Is_Null = dataRow.IsDefaultNumbersNull();

                if (!dataRow.IsDefaultNumbersNull())
                {
                    m_DefaultNumbers = dataRow.DefaultNumbers;
                }
            }

            /// <summary>
            /// Builds a new row from the entry without adding it to dataTable. ChannelID is not
            /// set, so the row keeps the value the table gives it; AddToDataSet adds the row.
            /// </summary>
            public virtual DataSetFaxServer.FaxChannelsRow CreateDataRow(DataSetFaxServer.FaxChannelsDataTable dataTable)
            {
                DataSetFaxServer.FaxChannelsRow row = dataTable.NewFaxChannelsRow();
                row.ServerID = m_ServerID;
                row.Name = m_Name;

                if (m_Description_Is_Null)
                {
                    row.SetDescriptionNull();
                }
                else
                {
                    row.Description = m_Description;
                }
                row.Status = m_Status;
                row.StatusString = m_StatusString;
                row.SendMode = m_SendMode;
                row.ReceiveMode = m_ReceiveMode;

                if (m_StationID_Is_Null)
                {
                    row.SetStationIDNull();
                }
                else
                {
                    row.StationID = m_StationID;
                }
                row.ReservationMode = m_ReservationMode;

                if (m_ReservedNumbers_Is_Null)
                {
                    row.SetReservedNumbersNull();
                }
                else
                {
                    row.ReservedNumbers = m_ReservedNumbers;
                }

                if (m_DefaultNumbers_Is_Null)
                {
                    row.SetDefaultNumbersNull();
                }
                else
                {
                    row.DefaultNumbers = m_DefaultNumbers;
                }

                return row;
            }

            /// <summary>
            /// Uses SetNull true, so columns flagged null in the entry are cleared in the row.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxChannelsRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Each column is assigned only when its value differs, so untouched columns get no
            /// proposed value, and ChannelID is never written. Name and StatusString are compared
            /// by calling Equals on the entry's string, which requires both fields to be non-null.
            /// Example: with m_StationID_Is_Null true and a StationID in the row, SetNull true
            /// clears the column, while SetNull false keeps the row's value.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxChannelsRow dataRow, bool SetNull)
            {
                DataSetFaxServer dataSet = (DataSetFaxServer)dataRow.Table.DataSet;
                try
                {
                    if (!m_ServerID.Equals(dataRow.ServerID))
                    {
                        dataRow.ServerID = m_ServerID;
                    }

                    if (!m_Name.Equals(dataRow.Name))
                    {
                        dataRow.Name = m_Name;
                    }

                    if (!m_Description_Is_Null)
                    {
                        // An entry value is written when the row is null or holds a different
                        // string; equal strings leave the row unchanged.
                        if (dataRow.IsDescriptionNull() || !m_Description.Equals(dataRow.Description))
                        {
                            dataRow.Description = m_Description;
                        }
                    }
                    else if (!dataRow.IsDescriptionNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDescriptionNull();
                        }
                    }

                    if (!m_Status.Equals(dataRow.Status))
                    {
                        dataRow.Status = m_Status;
                    }

                    if (!m_StatusString.Equals(dataRow.StatusString))
                    {
                        dataRow.StatusString = m_StatusString;
                    }

                    if (!m_SendMode.Equals(dataRow.SendMode))
                    {
                        dataRow.SendMode = m_SendMode;
                    }

                    if (!m_ReceiveMode.Equals(dataRow.ReceiveMode))
                    {
                        dataRow.ReceiveMode = m_ReceiveMode;
                    }

                    if (!m_StationID_Is_Null)
                    {
                        if (dataRow.IsStationIDNull() || !m_StationID.Equals(dataRow.StationID))
                        {
                            dataRow.StationID = m_StationID;
                        }
                    }
                    else if (!dataRow.IsStationIDNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetStationIDNull();
                        }
                    }

                    if (!m_ReservationMode.Equals(dataRow.ReservationMode))
                    {
                        dataRow.ReservationMode = m_ReservationMode;
                    }

                    if (!m_ReservedNumbers_Is_Null)
                    {
                        if (dataRow.IsReservedNumbersNull() || !m_ReservedNumbers.Equals(dataRow.ReservedNumbers))
                        {
                            dataRow.ReservedNumbers = m_ReservedNumbers;
                        }
                    }
                    else if (!dataRow.IsReservedNumbersNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetReservedNumbersNull();
                        }
                    }

                    if (!m_DefaultNumbers_Is_Null)
                    {
                        if (dataRow.IsDefaultNumbersNull() || !m_DefaultNumbers.Equals(dataRow.DefaultNumbers))
                        {
                            dataRow.DefaultNumbers = m_DefaultNumbers;
                        }
                    }
                    else if (!dataRow.IsDefaultNumbersNull())
                    {
                        if (SetNull)
                        {
                            dataRow.SetDefaultNumbersNull();
                        }
                    }
                }
                catch (Exception e)
                {
                    // RejectChanges restores the row's last accepted values, dropping every
                    // pending change on it, including changes made before this call. A row in the
                    // Added state is removed from its table. The original exception is then
                    // rethrown.
                    if (dataRow != null)
                    {
                        dataRow.RejectChanges();
                    }

                    throw;
                }
            }

            public virtual DataSetFaxServer.FaxChannelsRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// A Detached row has left its table since binding, so the entry is reported as no
            /// longer valid. A Deleted row is returned as is, since setting values on a deleted row
            /// throws.
            /// </summary>
            public virtual DataSetFaxServer.FaxChannelsRow GetBoundDataRow(bool applyChanges)
            {
                DataSetFaxServer.FaxChannelsRow dataRow = (DataSetFaxServer.FaxChannelsRow)DataRowStore.Instance[m_DataRowId].dataRow;
                if (dataRow.RowState == DataRowState.Detached)
                {
                    throw new SDBConcurrencyException("TFaxChannelEntry is no longer valid.", false);
                }

                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                {
                    ExecuteChanges(ref dataRow);
                }

                return dataRow;
            }

            /// <summary>
            /// Any exception raised while resolving the stored row or its DataSet becomes
            /// SDBConcurrencyException.
            /// </summary>
            public virtual DataSetFaxServer GetBoundDataSet()
            {
                try
                {
                    return (DataSetFaxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception e)
                {
                    throw new SDBConcurrencyException("TFaxChannelEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// Builds the row in a fresh DataSetFaxServer without adding it to that table, so the
            /// entry can be turned into a row without affecting any bound data.
            /// </summary>
            public virtual DataSetFaxServer.FaxChannelsRow GetUnboundDataRow()
            {
                DataSetFaxServer dataSet = new DataSetFaxServer();
                return CreateDataRow(dataSet.FaxChannels);
            }

            /// <summary>
            /// The new row is not registered in DataRowStore, so m_DataRowId does not change and
            /// the entry stays unbound.
            /// </summary>
            public virtual DataSetFaxServer.FaxChannelsRow AddToDataSet(ref DataSetFaxServer dataSet)
            {
                DataSetFaxServer.FaxChannelsRow row = CreateDataRow(dataSet.FaxChannels);
                dataSet.FaxChannels.AddFaxChannelsRow(row);
                return row;
            }

            /// <summary>
            /// GetBoundDataRow first writes the entry's values into the row, then the row is marked
            /// deleted. A detached row raises SDBConcurrencyException instead.
            /// </summary>
            public virtual void Delete()
            {
                DataSetFaxServer.FaxChannelsRow row = GetBoundDataRow();
                row.Delete();
            }

            /// <summary>
            /// Changes only the entry field. A bound row sees the new ServerID the next time
            /// ExecuteChanges runs, and a new row sees it when CreateDataRow builds it.
            /// </summary>
            public virtual void SetForeignKey(int valueServerID)
            {
                m_ServerID = valueServerID;
            }
        }
    }
}
