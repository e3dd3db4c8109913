/*
 * Carries the rows of a DataSetFaxServer's FaxAdminJobQueueView table as serializable
 * data-contract entries and writes edits back to that table. The constructors wrap each row in a
 * TFaxAdminJobQueueViewEntry. They can register the row in DataRowStore, so that the entry keeps a
 * Guid leading back to it, and they copy the entries into a typed array that is a DataMember.
 * UpdateDataSet later walks that array. Unbound entries become new rows in the given dataset,
 * bound ones push their field values into their own row, and bound entries in the deleted array
 * have their rows deleted. Each nullable column travels as a value plus an _Is_Null flag, because
 * fields such as DateTime cannot themselves hold DBNull.
 */
using System.Data;
using System.Runtime.Serialization;

using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.FaxJobs
    {
    /// <summary>
    /// Holds two arrays: live entries to insert or update, and entries whose rows are to be
    /// deleted. In the constructors shown, objectList from TEnum is a staging list that is then
    /// copied into the typed array.
    /// </summary>
    [DataContract]
    public class TFaxAdminJobQueueViewEnum : TEnum
        {
        /// <summary>
        /// Live entries in the order of their source rows; UpdateDataSet adds or updates each one,
        /// and Delete deletes each one's row.
        /// </summary>
        [DataMember]
        public TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry[] FaxAdminJobQueueViewEntries = null;
        /// <summary>
        /// Entries whose rows UpdateDataSet deletes. Every constructor that takes rows starts this
        /// array empty, so it holds entries only once something else fills it.
        /// </summary>
        [DataMember]
        public TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry[] FaxAdminJobQueueViewDeletedEntries = null;

        /// <summary>
        /// Leaves both arrays null. UpdateDataSet, Delete and SetForeignKey read their Length, so
        /// the arrays must be set before any of those is called.
        /// </summary>
        public TFaxAdminJobQueueViewEnum()
            {
            }

        /// <summary>
        /// Binds every entry to its row, as with forUpdate true.
        /// </summary>
        public TFaxAdminJobQueueViewEnum(DataSetFaxServer dataSet)
            : this(dataSet, true)
            {
            }

        /// <summary>
        /// Takes every row in the table. With forUpdate false the entries are plain copies whose
        /// m_DataRowId is Guid.Empty, so a later UpdateDataSet inserts them as new rows instead of
        /// updating these rows.
        /// </summary>
        public TFaxAdminJobQueueViewEnum(DataSetFaxServer dataSet, bool forUpdate)
            {
            // fill enum
            for (int i = 0; i < dataSet.FaxAdminJobQueueView.Rows.Count; i++)
                {
                this.objectList.Add(
                    new TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry(
                        // bad style cast
                        (DataSetFaxServer.FaxAdminJobQueueViewRow)dataSet.FaxAdminJobQueueView.Rows[i], forUpdate));
                }

            // The typed array is sized after the loop from objectList. For example, three rows
            // give a three-slot array, filled in the same order.
            this.FaxAdminJobQueueViewEntries = new TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
                {
                // bad style cast
                this.FaxAdminJobQueueViewEntries[i] = (TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry)this.objectList[i];
                }

            // Nothing is marked for deletion at construction.
            this.FaxAdminJobQueueViewDeletedEntries = new TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry[0];
            }

        /// <summary>
        /// Works like the next constructor with forUpdate true. Each row must be a
        /// FaxAdminJobQueueViewRow, or the cast throws InvalidCastException.
        /// </summary>
        public TFaxAdminJobQueueViewEnum(DataRow[] rows)
            {
            // fill enum
            for (int i = 0; i < rows.Length; i++)
                {
                this.objectList.Add(
                    new TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry(
                        // bad style cast
                        (DataSetFaxServer.FaxAdminJobQueueViewRow)rows[i]));
                }

            this.FaxAdminJobQueueViewEntries = new TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
                {
                // bad style cast
                this.FaxAdminJobQueueViewEntries[i] = (TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry)this.objectList[i];
                }

            this.FaxAdminJobQueueViewDeletedEntries = new TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry[0];
            }

        /// <summary>
        /// Builds entries from the given rows, in array order. An empty array gives empty entry
        /// arrays.
        /// </summary>
        public TFaxAdminJobQueueViewEnum(DataRow[] rows, bool forUpdate)
            {
            // fill enum
            for (int i = 0; i < rows.Length; i++)
                {
                this.objectList.Add(
                    new TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry(
                        // bad style cast
                        (DataSetFaxServer.FaxAdminJobQueueViewRow)rows[i], forUpdate));
                }

            this.FaxAdminJobQueueViewEntries = new TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry[this.objectList.Count];
            for (int i = 0; i < this.objectList.Count; i++)
                {
                // bad style cast
                this.FaxAdminJobQueueViewEntries[i] = (TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry)this.objectList[i];
                }

            this.FaxAdminJobQueueViewDeletedEntries = new TFaxAdminJobQueueViewEnum.TFaxAdminJobQueueViewEntry[0];
            }

        /// <summary>
        /// Handles the live entries first, in array order, then the deleted ones. ds is used only
        /// for unbound entries. A bound entry writes into whatever dataset holds its registered
        /// row, which need not be ds.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetFaxServer ds)
            {
            for (int i = 0; i < FaxAdminJobQueueViewEntries.Length; i++)
                {
                // Guid.Empty marks an entry never bound to a row, either one built with forUpdate
                // false or one left at the default constructor's values, so it is inserted rather
                // than looked up.
                if (FaxAdminJobQueueViewEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                    {
                    FaxAdminJobQueueViewEntries[i].AddToDataSet(ref ds);
                    }
                else
                    {
                    // Called for its side effect: GetBoundDataRow() applies the entry's values to
                    // its row, and the returned row is not needed here.
                    FaxAdminJobQueueViewEntries[i].GetBoundDataRow();
                    }
                }
            for (int i = 0; i < this.FaxAdminJobQueueViewDeletedEntries.Length; i++)
                {
                // An unbound entry has no row in any dataset, so there is nothing to delete and it
                // is skipped.
                if (!FaxAdminJobQueueViewDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
                    {
                    FaxAdminJobQueueViewDeletedEntries[i].Delete();
                    }
                }
            }

        /// <summary>
        /// Each row is fetched through GetBoundDataRow, which first applies the entry's values, and
        /// is then deleted. No Guid.Empty check is made here, unlike in UpdateDataSet, so every
        /// entry in both arrays is expected to be bound.
        /// </summary>
        public virtual void Delete()
            {
            for (int i = 0; i < FaxAdminJobQueueViewEntries.Length; i++)
                {
                this.FaxAdminJobQueueViewEntries[i].Delete();
                }
            for (int i = 0; i < FaxAdminJobQueueViewDeletedEntries.Length; i++)
                {
                this.FaxAdminJobQueueViewDeletedEntries[i].Delete();
                }
            }

        /// <summary>
        /// Forwards the call to each live entry. TFaxAdminJobQueueViewEntry.SetForeignKey has an
        /// empty body, so no value changes.
        /// </summary>
        public virtual void SetForeignKey()
            {
            for (int j = 0; j < FaxAdminJobQueueViewEntries.Length; j++)
                {
                FaxAdminJobQueueViewEntries[j].SetForeignKey();
                }
            }



        /// <summary>
        /// One FaxAdminJobQueueView row held as plain fields, so it can be serialized without the
        /// DataSet. m_DataRowId ties the entry to the source row kept in DataRowStore, and
        /// Guid.Empty means it is tied to none.
        /// </summary>
        [DataContract]
        public class TFaxAdminJobQueueViewEntry
            {
        [DataMember]
        public System.Guid m_DataRowId = System.Guid.Empty;
        /// <summary>
        /// JobID is read by Init, but CreateDataRow and ExecuteChanges never write it back. Init
        /// never sets m_JobID_Is_Null.
        /// </summary>
        [DataMember]
        public int m_JobID = (int)0;
        [DataMember]
        public bool m_JobID_Is_Null = false;
        /// <summary>
        /// Status, StatusString, DestinationType and Destination are copied without null checks, so
        /// their _Is_Null flags stay false after Init.
        /// </summary>
        [DataMember]
        public int m_Status = (int)0;
        [DataMember]
        public bool m_Status_Is_Null = false;
        [DataMember]
        public string m_StatusString = null;
        [DataMember]
        public bool m_StatusString_Is_Null = false;
        /// <summary>
        /// While m_SendReceiveTime_Is_Null is true, this value carries no meaning. Init assigns it
        /// only for a non-null column, so it keeps DateTime.MinValue or its earlier value.
        /// </summary>
        [DataMember]
        public System.DateTime m_SendReceiveTime = System.DateTime.MinValue;
        [DataMember]
        public bool m_SendReceiveTime_Is_Null = false;
        [DataMember]
        public System.DateTime m_ScheduledTime = System.DateTime.MinValue;
        [DataMember]
        public bool m_ScheduledTime_Is_Null = false;
        [DataMember]
        public int m_DestinationType = (int)0;
        [DataMember]
        public bool m_DestinationType_Is_Null = false;
        [DataMember]
        public string m_Destination = null;
        [DataMember]
        public bool m_Destination_Is_Null = false;
        [DataMember]
        public string m_CalledNumber = null;
        [DataMember]
        public bool m_CalledNumber_Is_Null = false;
        [DataMember]
        public string m_RecipientName = null;
        [DataMember]
        public bool m_RecipientName_Is_Null = false;
        [DataMember]
        public string m_RecipientEmail = null;
        [DataMember]
        public bool m_RecipientEmail_Is_Null = false;
        [DataMember]
        public string m_RecipientFaxNumber = null;
        [DataMember]
        public bool m_RecipientFaxNumber_Is_Null = false;
        [DataMember]
        public string m_Description = null;
        [DataMember]
        public bool m_Description_Is_Null = false;



        /// <summary>
        /// Leaves every field at its initializer. m_DataRowId stays Guid.Empty, so UpdateDataSet
        /// would insert this entry.
        /// </summary>
        public TFaxAdminJobQueueViewEntry()
            {
            }

        /// <summary>
        /// Binds the entry to dataRow and copies its columns.
        /// </summary>
        public TFaxAdminJobQueueViewEntry(DataSetFaxServer.FaxAdminJobQueueViewRow dataRow)
            {
            Init(dataRow, true);
            }

        public TFaxAdminJobQueueViewEntry(DataSetFaxServer.FaxAdminJobQueueViewRow dataRow, bool forUpdate)
            {
            Init(dataRow, forUpdate);
            }

        public virtual void Init(DataSetFaxServer.FaxAdminJobQueueViewRow dataRow)
            {
            Init(dataRow, true);
            }

        /// <summary>
        /// With forUpdate the entry is bound to its row through DataRowStore, which
        /// GetBoundDataRow and Delete need; without it m_DataRowId is Guid.Empty, and
        /// UpdateDataSet treats the entry as new and adds it.
        /// </summary>
        public virtual void Init(DataSetFaxServer.FaxAdminJobQueueViewRow dataRow, bool forUpdate)
            {
            // DataRowStore.Instance.Add returns the Guid under which the row is kept.
            // GetBoundDataRow, GetBoundDataSet and Delete look the row up by that Guid.
            if (forUpdate)
                m_DataRowId = DataRowStore.Instance.Add(dataRow);
            else
                m_DataRowId = System.Guid.Empty;
            // These columns are read with no null check. The typed row getter throws if one of
            // them holds DBNull, so the row must have values in them.
            m_JobID = dataRow.JobID;
            m_Status = dataRow.Status;
            m_StatusString = dataRow.StatusString;
            // Each nullable column sets its flag first and reads the value only when the column is
            // not null, because reading a DBNull column through the typed property throws. For
            // example, a row with no ScheduledTime gives m_ScheduledTime_Is_Null true and, on a
            // fresh entry, leaves m_ScheduledTime at DateTime.MinValue.
            m_SendReceiveTime_Is_Null = dataRow.IsSendReceiveTimeNull();
            if (!dataRow.IsSendReceiveTimeNull())
                {
                m_SendReceiveTime = dataRow.SendReceiveTime;
                }
            m_ScheduledTime_Is_Null = dataRow.IsScheduledTimeNull();
            if (!dataRow.IsScheduledTimeNull())
                {
                m_ScheduledTime = dataRow.ScheduledTime;
                }
            m_DestinationType = dataRow.DestinationType;
            m_Destination = dataRow.Destination;
            m_CalledNumber_Is_Null = dataRow.IsCalledNumberNull();
            if (!dataRow.IsCalledNumberNull())
                {
                m_CalledNumber = dataRow.CalledNumber;
                }
            m_RecipientName_Is_Null = dataRow.IsRecipientNameNull();
            if (!dataRow.IsRecipientNameNull())
                {
                m_RecipientName = dataRow.RecipientName;
                }
            m_RecipientEmail_Is_Null = dataRow.IsRecipientEmailNull();
            if (!dataRow.IsRecipientEmailNull())
                {
                m_RecipientEmail = dataRow.RecipientEmail;
                }
            m_RecipientFaxNumber_Is_Null = dataRow.IsRecipientFaxNumberNull();
            if (!dataRow.IsRecipientFaxNumberNull())
                {
                m_RecipientFaxNumber = dataRow.RecipientFaxNumber;
                }
            m_Description_Is_Null = dataRow.IsDescriptionNull();
            if (!dataRow.IsDescriptionNull())
                {
                m_Description = dataRow.Description;
                }
            }

        /// <summary>
        /// Builds a new row from the fields without adding it to dataTable, so the row is still
        /// Detached on return. JobID is not set, so the row keeps whatever
        /// NewFaxAdminJobQueueViewRow gives it. m_DataRowId is not touched.
        /// </summary>
        public virtual DataSetFaxServer.FaxAdminJobQueueViewRow CreateDataRow(DataSetFaxServer.FaxAdminJobQueueViewDataTable dataTable)
            {
            DataSetFaxServer.FaxAdminJobQueueViewRow dataRow = (DataSetFaxServer.FaxAdminJobQueueViewRow)dataTable.NewFaxAdminJobQueueViewRow();

            dataRow.Status = m_Status;

            dataRow.StatusString = m_StatusString;
            // Each flag chooses between SetXNull and the value, so a true flag writes DBNull even
            // when the value field holds something.
            if (m_SendReceiveTime_Is_Null)
                {
                dataRow.SetSendReceiveTimeNull();
                }
            else
                {
                dataRow.SendReceiveTime = m_SendReceiveTime;
                }
            if (m_ScheduledTime_Is_Null)
                {
                dataRow.SetScheduledTimeNull();
                }
            else
                {
                dataRow.ScheduledTime = m_ScheduledTime;
                }

            dataRow.DestinationType = m_DestinationType;

            dataRow.Destination = m_Destination;
            if (m_CalledNumber_Is_Null)
                {
                dataRow.SetCalledNumberNull();
                }
            else
                {
                dataRow.CalledNumber = m_CalledNumber;
                }
            if (m_RecipientName_Is_Null)
                {
                dataRow.SetRecipientNameNull();
                }
            else
                {
                dataRow.RecipientName = m_RecipientName;
                }
            if (m_RecipientEmail_Is_Null)
                {
                dataRow.SetRecipientEmailNull();
                }
            else
                {
                dataRow.RecipientEmail = m_RecipientEmail;
                }
            if (m_RecipientFaxNumber_Is_Null)
                {
                dataRow.SetRecipientFaxNumberNull();
                }
            else
                {
                dataRow.RecipientFaxNumber = m_RecipientFaxNumber;
                }
            if (m_Description_Is_Null)
                {
                dataRow.SetDescriptionNull();
                }
            else
                {
                dataRow.Description = m_Description;
                }
            return dataRow;
            }

        /// <summary>
        /// Applies every field with SetNull true, which clears each row column whose flag is set.
        /// </summary>
        internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxAdminJobQueueViewRow dataRow)
            {
            ExecuteChanges(ref dataRow, true);
            }

        /// <summary>
        /// Copies into dataRow the fields that differ from it. For a nullable column with its flag
        /// false, the value is written when the row's column is null or different. With the flag
        /// true, the row's column is cleared only if SetNull is true. For example, row
        /// RecipientName "A" with the entry flag true becomes DBNull when SetNull is true and stays
        /// "A" when it is false.
        /// </summary>
        internal virtual void ExecuteChanges(ref DataSetFaxServer.FaxAdminJobQueueViewRow dataRow, bool SetNull)
            {
            DataSetFaxServer dsServer = (DataSetFaxServer)dataRow.Table.DataSet;
            try
                {
                
                // Status, StatusString, DestinationType and Destination are compared directly,
                // with no flag, matching how Init reads them.
                if (!this.m_Status.Equals(dataRow.Status))
                    {
                    dataRow.Status = this.m_Status;
                    }
                
                if (!this.m_StatusString.Equals(dataRow.StatusString))
                    {
                    dataRow.StatusString = this.m_StatusString;
                    }
                if (!m_SendReceiveTime_Is_Null)
                    {
                    if (dataRow.IsSendReceiveTimeNull() || !this.m_SendReceiveTime.Equals(dataRow.SendReceiveTime))
                        {
                        dataRow.SendReceiveTime = this.m_SendReceiveTime;
                        }
                    }
                else if (!dataRow.IsSendReceiveTimeNull())
                    {
                    if (SetNull)
                        {
                        dataRow.SetSendReceiveTimeNull();
                        }
                    }
                if (!m_ScheduledTime_Is_Null)
                    {
                    if (dataRow.IsScheduledTimeNull() || !this.m_ScheduledTime.Equals(dataRow.ScheduledTime))
                        {
                        dataRow.ScheduledTime = this.m_ScheduledTime;
                        }
                    }
                else if (!dataRow.IsScheduledTimeNull())
                    {
                    if (SetNull)
                        {
                        dataRow.SetScheduledTimeNull();
                        }
                    }
                
                if (!this.m_DestinationType.Equals(dataRow.DestinationType))
                    {
                    dataRow.DestinationType = this.m_DestinationType;
                    }
                
                if (!this.m_Destination.Equals(dataRow.Destination))
                    {
                    dataRow.Destination = this.m_Destination;
                    }
                if (!m_CalledNumber_Is_Null)
                    {
                    if (dataRow.IsCalledNumberNull() || !this.m_CalledNumber.Equals(dataRow.CalledNumber))
                        {
                        dataRow.CalledNumber = this.m_CalledNumber;
                        }
                    }
                else if (!dataRow.IsCalledNumberNull())
                    {
                    if (SetNull)
                        {
                        dataRow.SetCalledNumberNull();
                        }
                    }
                if (!m_RecipientName_Is_Null)
                    {
                    if (dataRow.IsRecipientNameNull() || !this.m_RecipientName.Equals(dataRow.RecipientName))
                        {
                        dataRow.RecipientName = this.m_RecipientName;
                        }
                    }
                else if (!dataRow.IsRecipientNameNull())
                    {
                    if (SetNull)
                        {
                        dataRow.SetRecipientNameNull();
                        }
                    }
                if (!m_RecipientEmail_Is_Null)
                    {
                    if (dataRow.IsRecipientEmailNull() || !this.m_RecipientEmail.Equals(dataRow.RecipientEmail))
                        {
                        dataRow.RecipientEmail = this.m_RecipientEmail;
                        }
                    }
                else if (!dataRow.IsRecipientEmailNull())
                    {
                    if (SetNull)
                        {
                        dataRow.SetRecipientEmailNull();
                        }
                    }
                if (!m_RecipientFaxNumber_Is_Null)
                    {
                    if (dataRow.IsRecipientFaxNumberNull() || !this.m_RecipientFaxNumber.Equals(dataRow.RecipientFaxNumber))
                        {
                        dataRow.RecipientFaxNumber = this.m_RecipientFaxNumber;
                        }
                    }
                else if (!dataRow.IsRecipientFaxNumberNull())
                    {
                    if (SetNull)
                        {
                        dataRow.SetRecipientFaxNumberNull();
                        }
                    }
                if (!m_Description_Is_Null)
                    {
                    if (dataRow.IsDescriptionNull() || !this.m_Description.Equals(dataRow.Description))
                        {
                        dataRow.Description = this.m_Description;
                        }
                    }
                else if (!dataRow.IsDescriptionNull())
                    {
                    if (SetNull)
                        {
                        dataRow.SetDescriptionNull();
                        }
                    }
                }
            catch (System.Exception)
                {
                // DataRow.RejectChanges rolls back every pending change on the row, including
                // changes from earlier calls, and removes a row in the Added state from its table.
                // The exception is then rethrown to the caller.
                if (dataRow != null)
                    {
                    dataRow.RejectChanges();
                    }
                throw;
                }
            }

        /// <summary>
        /// Fetches the bound row and applies this entry's values to it.
        /// </summary>
        public virtual DataSetFaxServer.FaxAdminJobQueueViewRow GetBoundDataRow()
            {
            return GetBoundDataRow(true);
            }

        public virtual DataSetFaxServer.FaxAdminJobQueueViewRow GetBoundDataRow(bool applyChanges)
            {
            // Looks up the row registered by Init under m_DataRowId.
            DataSetFaxServer.FaxAdminJobQueueViewRow dataRow =
                (DataSetFaxServer.FaxAdminJobQueueViewRow)DataRowStore.Instance[m_DataRowId].dataRow;
            // A Detached row is no longer part of its table, so the entry cannot be written back
            // and a concurrency exception is raised instead.
            if (dataRow.RowState == DataRowState.Detached)
                {
                throw new SDBConcurrencyException("TFaxAdminJobQueueViewEntry is no longer valid.", false);
                }
            // A Deleted row's current values cannot be written, so it is returned as it is.
            // applyChanges false gives a fetch that leaves the row unchanged.
            if ((applyChanges) && (dataRow.RowState != DataRowState.Deleted))
                {
                ExecuteChanges(ref dataRow);
                }
            return dataRow;
            }

        /// <summary>
        /// Any failure during the lookup or the cast is reported as SDBConcurrencyException, and
        /// the original exception is not passed on.
        /// </summary>
        public virtual DataSetFaxServer GetBoundDataSet()
            {
            try
                {
                return (DataSetFaxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
            catch (System.Exception)
                {
                throw new SDBConcurrencyException("TFaxAdminJobQueueViewEntry is no longer valid.", false);
                }
            }

        /// <summary>
        /// Builds the row in a fresh DataSetFaxServer and never adds it, so the result is Detached
        /// and no existing dataset is changed.
        /// </summary>
        public virtual DataSetFaxServer.FaxAdminJobQueueViewRow GetUnboundDataRow()
            {
            DataSetFaxServer temp = new DataSetFaxServer();
            return CreateDataRow(temp.FaxAdminJobQueueView);
            }

        /// <summary>
        /// Inserts the entry as a new row, with RowState Added, in dataSet. m_DataRowId is not set
        /// here.
        /// </summary>
        public virtual DataSetFaxServer.FaxAdminJobQueueViewRow AddToDataSet(ref DataSetFaxServer dataSet)
            {
            DataSetFaxServer.FaxAdminJobQueueViewRow dataRow = CreateDataRow(dataSet.FaxAdminJobQueueView);
            dataSet.FaxAdminJobQueueView.Rows.Add(dataRow);
            return dataRow;
            }

        /// <summary>
        /// GetBoundDataRow() first applies the entry's values. DataRow.Delete then marks the row
        /// Deleted, or removes it at once if it was Added.
        /// </summary>
        public virtual void Delete()
            {
            DataSetFaxServer.FaxAdminJobQueueViewRow dataRow = GetBoundDataRow();
            dataRow.Delete();
            }

        /// <summary>
        /// Empty body; calling it has no effect.
        /// </summary>
        public virtual void SetForeignKey()
            {
            }
        }


        }
    }
