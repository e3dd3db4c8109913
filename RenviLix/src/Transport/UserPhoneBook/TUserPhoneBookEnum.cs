/*
 * Wraps typed DataSet rows for phone book entries and licensing clients in serializable transport
 * objects, and writes edits back to the rows. Each enum copies every row of a table, or of a given
 * row array, into an entry array. An entry can register its source row in the shared DataRowStore
 * under the Guid kept in m_DataRowId. When the entries return, UpdateDataSet adds entries with an
 * empty Guid as new rows, pushes field changes onto registered rows through GetBoundDataRow and
 * ExecuteChanges, and deletes registered rows listed in the deleted array. Both namespaces follow
 * the same pattern with different columns.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using SDBConcurrencyException = SWConfigDataSharedLib.Exceptions.SDBConcurrencyException;
using DataSetPhoneClient = LanvaNex.Datamanager.DataSetPhoneClient;
using DataSetReportLicensing = LanvaNex.Datamanager.DataSetReportLicensing;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.UserPhoneBook
{
    /// <summary>
    /// Holds the phone book entries to send and a separate array of entries to remove; both arrays
    /// are serialized as data members.
    /// </summary>
    [DataContract()]
    public class TUserPhoneBookEnum : TEnum
    {
        /// <summary>
        /// Current entries in row order. UpdateDataSet either inserts each one or writes it onto
        /// its registered row, depending on m_DataRowId.
        /// </summary>
        [DataMember()]
        public TUserPhoneBookEntry[] UserPhoneBookEntries;
        /// <summary>
        /// Entries to remove. Every constructor here sets it to an empty array, so whoever edits
        /// the enum must fill it before calling UpdateDataSet.
        /// </summary>
        [DataMember()]
        public TUserPhoneBookEntry[] UserPhoneBookDeletedEntries;


        /// <summary>
        /// Parameterless constructor for the serializer. Both arrays stay null, so they must be
        /// assigned before UpdateDataSet, Delete or SetForeignKey reads their Length.
        /// </summary>
        public TUserPhoneBookEnum()
        {
        }

        /// <summary>
        /// Takes every PhoneBook row and registers each one in DataRowStore, because forUpdate
        /// defaults to true here.
        /// </summary>
        public TUserPhoneBookEnum(DataSetPhoneClient dataSet)
            : this(dataSet, true)
        {
        }

        /// <summary>
        /// Copies the table in two passes: rows go into the list inherited from TEnum, and that
        /// list is then copied into the typed array. With forUpdate false, each entry gets an empty
        /// m_DataRowId, so a later UpdateDataSet inserts it as a new row instead of editing the
        /// source row.
        /// </summary>
        public TUserPhoneBookEnum(DataSetPhoneClient dataSet, bool forUpdate)
        {
            int i;

            //---------------------------------------------------------------------
            //	list rows
            for (i = 0; i < dataSet.PhoneBook.Rows.Count; i++)
                objectList.Add(new TUserPhoneBookEntry((DataSetPhoneClient.PhoneBookRow)dataSet.PhoneBook.Rows[i], forUpdate));

            // Sized from the list count, so the array holds whatever the list contains at this
            // point, in the same order.
            UserPhoneBookEntries = new TUserPhoneBookEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
                UserPhoneBookEntries[i] = (TUserPhoneBookEntry)objectList[i];


            UserPhoneBookDeletedEntries = new TUserPhoneBookEntry[0];
        }

        /// <summary>
        /// Builds entries from a chosen set of rows, such as the result of a Select. Each row is
        /// cast to PhoneBookRow, so a row from another table throws InvalidCastException. Every
        /// entry is registered, because the one-argument entry constructor passes true.
        /// </summary>
        public TUserPhoneBookEnum(DataRow[] rows)
        {
            int i;

            //---------------------------------------------------------------------
            //	list rows
            for (i = 0; i < rows.Length; i++)
                objectList.Add(new TUserPhoneBookEntry((DataSetPhoneClient.PhoneBookRow)rows[i]));

            UserPhoneBookEntries = new TUserPhoneBookEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
                UserPhoneBookEntries[i] = (TUserPhoneBookEntry)objectList[i];


            UserPhoneBookDeletedEntries = new TUserPhoneBookEntry[0];
        }

        /// <summary>
        /// Same as the constructor above, but the caller chooses whether the entries are registered
        /// for later updates.
        /// </summary>
        public TUserPhoneBookEnum(DataRow[] rows, bool forUpdate)
        {
            int i;

            //---------------------------------------------------------------------
            //	list rows
            for (i = 0; i < rows.Length; i++)
                objectList.Add(new TUserPhoneBookEntry((DataSetPhoneClient.PhoneBookRow)rows[i], forUpdate));

            UserPhoneBookEntries = new TUserPhoneBookEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
                UserPhoneBookEntries[i] = (TUserPhoneBookEntry)objectList[i];


            UserPhoneBookDeletedEntries = new TUserPhoneBookEntry[0];
        }

        /// <summary>
        /// Applies the received state. New entries are appended to ds. Registered entries are
        /// looked up in DataRowStore, and their values are written onto the stored row, which lives
        /// in the data set it was read from and not necessarily in ds. The ref on ds is only passed
        /// through to AddToDataSet.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetPhoneClient ds)
        {
            int i;

            //  A. update
            for (i = 0; i < UserPhoneBookEntries.Length; i++)
            {
                // Guid.Empty marks an entry that has no source row, for example one built with
                // forUpdate false or with the parameterless constructor, so it is inserted instead
                // of looked up.
                if (UserPhoneBookEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    UserPhoneBookEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Called for its side effect: GetBoundDataRow(true) runs ExecuteChanges on the
                    // stored row, and the returned row is discarded. It throws
                    // SDBConcurrencyException if that row has been detached.
                    UserPhoneBookEntries[i].GetBoundDataRow();
                }
            }


            //  B. delete
            for (i = 0; i < UserPhoneBookDeletedEntries.Length; i++)
            {
                // An entry that was never registered has no row to remove, so it is skipped.
                if (!UserPhoneBookDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    UserPhoneBookDeletedEntries[i].Delete();
                }
            }
        }


        /// <summary>
        /// Deletes the stored row of every entry in both arrays. Each deletion goes through
        /// GetBoundDataRow, which first applies the entry's values and then lets the row be marked
        /// Deleted.
        /// </summary>
        public virtual void Delete()
        {
            int i;

            for (i = 0; i < UserPhoneBookEntries.Length; i++)
                UserPhoneBookEntries[i].Delete();

            for (i = 0; i < UserPhoneBookDeletedEntries.Length; i++)
                UserPhoneBookDeletedEntries[i].Delete();
        }


        /// <summary>
        /// Forwards to each current entry; entries in the deleted array are not visited.
        /// </summary>
        public virtual void SetForeignKey()
        {
            for (int i = 0; i < UserPhoneBookEntries.Length; i++)
            {
                UserPhoneBookEntries[i].SetForeignKey();
            }


        }




        /// <summary>
        /// Serializable copy of one PhoneBook row. Each column value sits beside an _Is_Null flag,
        /// so a database null can be told apart from an empty or default value after transport.
        /// </summary>
        [DataContract()]
        public class TUserPhoneBookEntry
        {
            /// <summary>
            /// Key into DataRowStore for the source row; Guid.Empty means the entry has no bound
            /// row.
            /// </summary>
            [DataMember()]
            public Guid m_DataRowId;

            [DataMember()]
            public int m_EntryID;
            [DataMember()]
            public bool m_EntryID_Is_Null;

            [DataMember()]
            public int m_UserID;
            [DataMember()]
            public bool m_UserID_Is_Null;

            [DataMember()]
            public string m_Name;
            [DataMember()]
            public bool m_Name_Is_Null;

            [DataMember()]
            public string m_Number;
            [DataMember()]
            public bool m_Number_Is_Null;

            [DataMember()]
            public string m_SearchNumber;
            [DataMember()]
            public bool m_SearchNumber_Is_Null;

            [DataMember()]
            public bool m_Hide;
            [DataMember()]
            public bool m_Hide_Is_Null;


            /// <summary>
            /// Parameterless constructor for the serializer. The fields keep their defaults,
            /// including an empty m_DataRowId, so UpdateDataSet treats such an entry as new.
            /// </summary>
            public TUserPhoneBookEntry()
            {
            }

            public TUserPhoneBookEntry(DataSetPhoneClient.PhoneBookRow dataRow)
            {
                Init(dataRow, true);
            }

            public TUserPhoneBookEntry(DataSetPhoneClient.PhoneBookRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetPhoneClient.PhoneBookRow dataRow)
            {
                Init(dataRow, true);
            }

            /// <summary>
            /// Copies the row's values. EntryID, UserID and Hide are read directly. Name, Number
            /// and SearchNumber are read only when they are not null, because a typed getter throws
            /// StrongTypingException on a null column; their flags record the null state.
            /// </summary>
            public virtual void Init(DataSetPhoneClient.PhoneBookRow dataRow, bool forUpdate)
            {
                if (forUpdate)
                {
                    // The store returns the key that GetBoundDataRow and GetBoundDataSet later use
                    // to find this same row.
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                }
                else
                {
                    m_DataRowId = Guid.Empty;
                }
                m_EntryID = dataRow.EntryID;
                m_UserID = dataRow.UserID;
                m_Name_Is_Null = dataRow.IsNameNull();
                if (!dataRow.IsNameNull())
                {
                    m_Name = dataRow.Name;
                }

                m_Number_Is_Null = dataRow.IsNumberNull();
                if (!dataRow.IsNumberNull())
                {
                    m_Number = dataRow.Number;
                }

                m_SearchNumber_Is_Null = dataRow.IsSearchNumberNull();
                if (!dataRow.IsSearchNumberNull())
                {
                    m_SearchNumber = dataRow.SearchNumber;
                }

                m_Hide = dataRow.Hide;
            }

            /// <summary>
            /// Builds a new row from the entry without adding it to the table. EntryID is not
            /// copied, so the row keeps whatever value the table gives a fresh row. Name, Number
            /// and SearchNumber follow their _Is_Null flags.
            /// </summary>
            public virtual DataSetPhoneClient.PhoneBookRow CreateDataRow(DataSetPhoneClient.PhoneBookDataTable dataTable)
            {
                DataSetPhoneClient.PhoneBookRow myNewRow = dataTable.NewPhoneBookRow();

                myNewRow.UserID = m_UserID;

                if (m_Name_Is_Null)
                {
                    myNewRow.SetNameNull();
                }
                else
                {
                    myNewRow.Name = m_Name;
                }

                if (m_Number_Is_Null)
                {
                    myNewRow.SetNumberNull();
                }
                else
                {
                    myNewRow.Number = m_Number;
                }

                if (m_SearchNumber_Is_Null)
                {
                    myNewRow.SetSearchNumberNull();
                }
                else
                {
                    myNewRow.SearchNumber = m_SearchNumber;
                }

                myNewRow.Hide = m_Hide;

                return myNewRow;
            }

            /// <summary>
            /// Shortcut that clears a row value whenever the entry holds null for that column.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetPhoneClient.PhoneBookRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Writes the entry onto dataRow column by column, assigning only where the value
            /// differs. For nullable columns the entry's flag decides: a value replaces a null or a
            /// different value, and a null entry clears the row only when SetNull is true. Example:
            /// the entry's Name is null and the row's Name is set; with SetNull false, the row
            /// keeps its name.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetPhoneClient.PhoneBookRow dataRow, bool SetNull)
            {
                // ReSharper disable once UnusedVariable
                // ReSharper disable once NotAccessedVariable
                DataSetPhoneClient myDataSet = (DataSetPhoneClient)dataRow.Table.DataSet;

                try
                {
                    // EntryID is never written back to the row.
                    if (!m_UserID.Equals(dataRow.UserID))
                    {
                        dataRow.UserID = m_UserID;
                    }

                    if (!m_Name_Is_Null)
                    {
                        // IsNameNull is tested first, so the Name getter is never read while the
                        // column is null.
                        if (dataRow.IsNameNull() || !m_Name.Equals(dataRow.Name))
                        {
                            dataRow.Name = m_Name;
                        }
                    }
                    else
                    {
                        if (!dataRow.IsNameNull())
                        {
                            if (SetNull)
                            {
                                dataRow.SetNameNull();
                            }
                        }
                    }

                    if (!m_Number_Is_Null)
                    {
                        if (dataRow.IsNumberNull() || !m_Number.Equals(dataRow.Number))
                        {
                            dataRow.Number = m_Number;
                        }
                    }
                    else
                    {
                        if (!dataRow.IsNumberNull())
                        {
                            if (SetNull)
                            {
                                dataRow.SetNumberNull();
                            }
                        }
                    }

                    if (!m_SearchNumber_Is_Null)
                    {
                        if (dataRow.IsSearchNumberNull() || !m_SearchNumber.Equals(dataRow.SearchNumber))
                        {
                            dataRow.SearchNumber = m_SearchNumber;
                        }
                    }
                    else
                    {
                        if (!dataRow.IsSearchNumberNull())
                        {
                            if (SetNull)
                            {
                                dataRow.SetSearchNumberNull();
                            }
                        }
                    }

                    if (!m_Hide.Equals(dataRow.Hide))
                    {
                        dataRow.Hide = m_Hide;
                    }
                }
                catch (Exception)
                {
                    // RejectChanges rolls the row back to its original values, which discards
                    // every pending edit since the last AcceptChanges, not only the edits made in
                    // this call. The exception is then rethrown unchanged.
                    if (dataRow != null)
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }

            public virtual DataSetPhoneClient.PhoneBookRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Looks the row up by m_DataRowId. A Detached row, one no longer in its table, means
            /// the entry is stale and raises SDBConcurrencyException. A Deleted row is returned as
            /// it is, because its values can no longer be written.
            /// </summary>
            public virtual DataSetPhoneClient.PhoneBookRow GetBoundDataRow(bool applyChanges)
            {
                DataSetPhoneClient.PhoneBookRow myBoundDataRow = (DataSetPhoneClient.PhoneBookRow)DataRowStore.Instance[m_DataRowId].dataRow;
                if (myBoundDataRow.RowState == DataRowState.Detached)
                {
                    throw (new SDBConcurrencyException("TUserPhoneBookEntry is no longer valid.", false));
                }
                if (applyChanges && myBoundDataRow.RowState != DataRowState.Deleted)
                {
                    ExecuteChanges(ref myBoundDataRow);
                }
                return myBoundDataRow;
            }

            /// <summary>
            /// Any exception thrown while following the stored row to its DataSet is replaced by
            /// the same concurrency exception.
            /// </summary>
            public virtual DataSetPhoneClient GetBoundDataSet()
            {
                try
                {
                    return (DataSetPhoneClient)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw (new SDBConcurrencyException("TUserPhoneBookEntry is no longer valid.", false));
                }
            }

            /// <summary>
            /// Returns a row built in a fresh, otherwise empty DataSetPhoneClient. The row is never
            /// added to its table, so it stays Detached.
            /// </summary>
            public virtual DataSetPhoneClient.PhoneBookRow GetUnboundDataRow()
            {
                DataSetPhoneClient myDataSet = new DataSetPhoneClient();

                return CreateDataRow(myDataSet.PhoneBook);
            }

            /// <summary>
            /// Creates the row from the entry and appends it to the PhoneBook table of the given
            /// set, where its state becomes Added. m_DataRowId is not updated, so the entry stays
            /// unbound.
            /// </summary>
            public virtual DataSetPhoneClient.PhoneBookRow AddToDataSet(ref DataSetPhoneClient dataSet)
            {
                DataSetPhoneClient.PhoneBookRow myNewRow = CreateDataRow(dataSet.PhoneBook);
                dataSet.PhoneBook.AddPhoneBookRow(myNewRow);

                return myNewRow;
            }

            /// <summary>
            /// Applies the entry's values to the stored row and then marks the row Deleted. It
            /// throws SDBConcurrencyException if the row is Detached.
            /// </summary>
            public virtual void Delete()
            {
                GetBoundDataRow().Delete();
            }

            /// <summary>
            /// Does nothing for this entry type; TUserPhoneBookEnum.SetForeignKey calls it for each
            /// current entry.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }


    }


}


namespace RenviLix.Transport.Reporting
{
    /// <summary>
    /// Same transport pattern as TUserPhoneBookEnum, for rows of the Client table of
    /// DataSetReportLicensing.
    /// </summary>
    [DataContract()]
    public class TClientEnum : TEnum
    {
        [DataMember()]
        public TClientEntry[] ClientEntries;
        [DataMember()]
        public TClientEntry[] ClientDeletedEntries;


        public TClientEnum()
        {
        }

        public TClientEnum(DataSetReportLicensing dataSet)
            : this(dataSet, true)
        {
        }

        /// <summary>
        /// Walks every Client row, collects the entries in the inherited list, then copies them
        /// into the typed array; the deleted array starts empty.
        /// </summary>
        public TClientEnum(DataSetReportLicensing dataSet, bool forUpdate)
        {
            int i;

            //---------------------------------------------------------------------
            //	list rows
            for (i = 0; i < dataSet.Client.Rows.Count; i++)
                objectList.Add(new TClientEntry((DataSetReportLicensing.ClientRow)dataSet.Client.Rows[i], forUpdate));

            ClientEntries = new TClientEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
                ClientEntries[i] = (TClientEntry)objectList[i];


            ClientDeletedEntries = new TClientEntry[0];
        }

        /// <summary>
        /// Casts each given row to ClientRow, so a row from another table throws
        /// InvalidCastException.
        /// </summary>
        public TClientEnum(DataRow[] rows)
        {
            int i;

            //---------------------------------------------------------------------
            //	list rows
            for (i = 0; i < rows.Length; i++)
                objectList.Add(new TClientEntry((DataSetReportLicensing.ClientRow)rows[i]));

            ClientEntries = new TClientEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
                ClientEntries[i] = (TClientEntry)objectList[i];


            ClientDeletedEntries = new TClientEntry[0];
        }

        public TClientEnum(DataRow[] rows, bool forUpdate)
        {
            int i;

            //---------------------------------------------------------------------
            //	list rows
            for (i = 0; i < rows.Length; i++)
                objectList.Add(new TClientEntry((DataSetReportLicensing.ClientRow)rows[i], forUpdate));

            ClientEntries = new TClientEntry[objectList.Count];
            for (i = 0; i < objectList.Count; i++)
                ClientEntries[i] = (TClientEntry)objectList[i];


            ClientDeletedEntries = new TClientEntry[0];
        }

        /// <summary>
        /// Same two steps as the phone book version. Entries with an empty m_DataRowId are appended
        /// to ds, the others have their values written onto the stored row, and registered entries
        /// in ClientDeletedEntries are deleted.
        /// </summary>
        public virtual void UpdateDataSet(ref DataSetReportLicensing ds)
        {
            int i;

            //  A. update
            for (i = 0; i < ClientEntries.Length; i++)
            {
                if (ClientEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    ClientEntries[i].AddToDataSet(ref ds);
                }
                else
                {
                    // Used only for the ExecuteChanges side effect inside GetBoundDataRow; the
                    // returned row is discarded.
                    ClientEntries[i].GetBoundDataRow();
                }
            }


            //  B. delete
            for (i = 0; i < ClientDeletedEntries.Length; i++)
            {
                if (!ClientDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
                {
                    ClientDeletedEntries[i].Delete();
                }
            }
        }


        /// <summary>
        /// Deletes the stored row of every entry in both arrays, each through GetBoundDataRow.
        /// </summary>
        public virtual void Delete()
        {
            int i;

            for (i = 0; i < ClientEntries.Length; i++)
                ClientEntries[i].Delete();

            for (i = 0; i < ClientDeletedEntries.Length; i++)
                ClientDeletedEntries[i].Delete();
        }


        /// <summary>
        /// Forwards to each current entry only.
        /// </summary>
        public virtual void SetForeignKey()
        {
            for (int i = 0; i < ClientEntries.Length; i++)
            {
                ClientEntries[i].SetForeignKey();
            }


        }




        /// <summary>
        /// Serializable copy of one Client row, with an _Is_Null flag beside each column.
        /// </summary>
        [DataContract()]
        public class TClientEntry
        {
            [DataMember()]
            public Guid m_DataRowId;

            [DataMember()]
            public Guid m_ClientID;
            [DataMember()]
            public bool m_ClientID_Is_Null;

            [DataMember()]
            public Guid m_ResellerID;
            [DataMember()]
            public bool m_ResellerID_Is_Null;

            [DataMember()]
            public string m_Name;
            [DataMember()]
            public bool m_Name_Is_Null;

            [DataMember()]
            public string m_Server;
            [DataMember()]
            public bool m_Server_Is_Null;

            [DataMember()]
            public short m_Status;
            [DataMember()]
            public bool m_Status_Is_Null;

            [DataMember()]
            public DateTime m_LastClientAccess;
            [DataMember()]
            public bool m_LastClientAccess_Is_Null;

            [DataMember()]
            public DateTime m_LastClientCheck;
            [DataMember()]
            public bool m_LastClientCheck_Is_Null;

            [DataMember()]
            public DateTime m_ExpirationDate;
            [DataMember()]
            public bool m_ExpirationDate_Is_Null;

            [DataMember()]
            public string m_ClientConnection;
            [DataMember()]
            public bool m_ClientConnection_Is_Null;

            [DataMember()]
            public string m_Signature;
            [DataMember()]
            public bool m_Signature_Is_Null;

            [DataMember()]
            public DateTime m_FirstClientAccess;
            [DataMember()]
            public bool m_FirstClientAccess_Is_Null;

            [DataMember()]
            public DateTime m_DeactivationDate;
            [DataMember()]
            public bool m_DeactivationDate_Is_Null;

            [DataMember()]
            public string m_DataSource;
            [DataMember()]
            public bool m_DataSource_Is_Null;

            [DataMember()]
            public string m_DataBaseName;
            [DataMember()]
            public bool m_DataBaseName_Is_Null;


            public TClientEntry()
            {
            }

            public TClientEntry(DataSetReportLicensing.ClientRow dataRow)
            {
                Init(dataRow, true);
            }

            public TClientEntry(DataSetReportLicensing.ClientRow dataRow, bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            public virtual void Init(DataSetReportLicensing.ClientRow dataRow)
            {
                Init(dataRow, true);
            }

            /// <summary>
            /// Copies the columns straight from the row. Only FirstClientAccess and
            /// DeactivationDate are tested for null first and have their flags set from the row.
            /// </summary>
            public virtual void Init(DataSetReportLicensing.ClientRow dataRow, bool forUpdate)
            {
                m_DataRowId = Guid.Empty;
                m_ClientID = dataRow.ClientID;
                m_ResellerID = dataRow.ResellerID;
                m_Name = dataRow.Name;
                m_Server = dataRow.Server;
                m_Status = dataRow.Status;
                m_LastClientAccess = dataRow.LastClientAccess;
                m_LastClientCheck = dataRow.LastClientCheck;
                m_ExpirationDate = dataRow.ExpirationDate;
                m_ClientConnection = dataRow.ClientConnection;
                m_Signature = dataRow.Signature;
                m_FirstClientAccess_Is_Null = dataRow.IsFirstClientAccessNull();
                if (!dataRow.IsFirstClientAccessNull())
                {
                    m_FirstClientAccess = dataRow.FirstClientAccess;
                }

                m_DeactivationDate_Is_Null = dataRow.IsDeactivationDateNull();
                if (!dataRow.IsDeactivationDateNull())
                {
                    m_DeactivationDate = dataRow.DeactivationDate;
                }

                m_DataSource = dataRow.DataSource;
                m_DataBaseName = dataRow.DataBaseName;
            }

            /// <summary>
            /// Builds a new Client row that is not added to the table. ClientID is copied as well.
            /// Only the two date columns with tested flags can be set to null here.
            /// </summary>
            public virtual DataSetReportLicensing.ClientRow CreateDataRow(DataSetReportLicensing.ClientDataTable dataTable)
            {
                DataSetReportLicensing.ClientRow myNewRow = dataTable.NewClientRow();

                myNewRow.ClientID = m_ClientID;

                myNewRow.ResellerID = m_ResellerID;

                myNewRow.Name = m_Name;

                myNewRow.Server = m_Server;

                myNewRow.Status = m_Status;

                myNewRow.LastClientAccess = m_LastClientAccess;

                myNewRow.LastClientCheck = m_LastClientCheck;

                myNewRow.ExpirationDate = m_ExpirationDate;

                myNewRow.ClientConnection = m_ClientConnection;

                myNewRow.Signature = m_Signature;

                if (m_FirstClientAccess_Is_Null)
                {
                    myNewRow.SetFirstClientAccessNull();
                }
                else
                {
                    myNewRow.FirstClientAccess = m_FirstClientAccess;
                }

                if (m_DeactivationDate_Is_Null)
                {
                    myNewRow.SetDeactivationDateNull();
                }
                else
                {
                    myNewRow.DeactivationDate = m_DeactivationDate;
                }

                myNewRow.DataSource = m_DataSource;

                myNewRow.DataBaseName = m_DataBaseName;

                return myNewRow;
            }

            internal virtual void ExecuteChanges(ref DataSetReportLicensing.ClientRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }

            /// <summary>
            /// Writes each differing value onto dataRow. DateTime.Equals compares ticks, so two
            /// dates that differ only in Kind count as equal and are not rewritten.
            /// FirstClientAccess and DeactivationDate use their flags with the same SetNull rule as
            /// the phone book entry.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetReportLicensing.ClientRow dataRow, bool SetNull)
            {
                // ReSharper disable once UnusedVariable
                // ReSharper disable once NotAccessedVariable
                DataSetReportLicensing myDataSet = (DataSetReportLicensing)dataRow.Table.DataSet;

                try
                {
                    if (!m_ClientID.Equals(dataRow.ClientID))
                    {
                        dataRow.ClientID = m_ClientID;
                    }

                    if (!m_ResellerID.Equals(dataRow.ResellerID))
                    {
                        dataRow.ResellerID = m_ResellerID;
                    }

                    if (!m_Name.Equals(dataRow.Name))
                    {
                        dataRow.Name = m_Name;
                    }

                    if (!m_Server.Equals(dataRow.Server))
                    {
                        dataRow.Server = m_Server;
                    }

                    if (!m_Status.Equals(dataRow.Status))
                    {
                        dataRow.Status = m_Status;
                    }

                    if (!m_LastClientAccess.Equals(dataRow.LastClientAccess))
                    {
                        dataRow.LastClientAccess = m_LastClientAccess;
                    }

                    if (!m_LastClientCheck.Equals(dataRow.LastClientCheck))
                    {
                        dataRow.LastClientCheck = m_LastClientCheck;
                    }

                    if (!m_ExpirationDate.Equals(dataRow.ExpirationDate))
                    {
                        dataRow.ExpirationDate = m_ExpirationDate;
                    }

                    if (!m_ClientConnection.Equals(dataRow.ClientConnection))
                    {
                        dataRow.ClientConnection = m_ClientConnection;
                    }

                    if (!m_Signature.Equals(dataRow.Signature))
                    {
                        dataRow.Signature = m_Signature;
                    }

                    // Example: with the flag false and the row null, the value is written; with
                    // the flag true, a date in the row and SetNull true, the column is cleared.
                    if (!m_FirstClientAccess_Is_Null)
                    {
                        if (dataRow.IsFirstClientAccessNull() || !m_FirstClientAccess.Equals(dataRow.FirstClientAccess))
                        {
                            dataRow.FirstClientAccess = m_FirstClientAccess;
                        }
                    }
                    else
                    {
                        if (!dataRow.IsFirstClientAccessNull())
                        {
                            if (SetNull)
                            {
                                dataRow.SetFirstClientAccessNull();
                            }
                        }
                    }

                    if (!m_DeactivationDate_Is_Null)
                    {
                        if (dataRow.IsDeactivationDateNull() || !m_DeactivationDate.Equals(dataRow.DeactivationDate))
                        {
                            dataRow.DeactivationDate = m_DeactivationDate;
                        }
                    }
                    else
                    {
                        if (!dataRow.IsDeactivationDateNull())
                        {
                            if (SetNull)
                            {
                                dataRow.SetDeactivationDateNull();
                            }
                        }
                    }

                    if (!m_DataSource.Equals(dataRow.DataSource))
                    {
                        dataRow.DataSource = m_DataSource;
                    }

                    if (!m_DataBaseName.Equals(dataRow.DataBaseName))
                    {
                        dataRow.DataBaseName = m_DataBaseName;
                    }
                }
                catch (Exception)
                {
                    // Rolls back all pending edits on the row, not only those from this call,
                    // before rethrowing.
                    if (dataRow != null)
                    {
                        dataRow.RejectChanges();
                    }
                    throw;
                }
            }

            public virtual DataSetReportLicensing.ClientRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Same lookup rules as the phone book entry: a Detached row raises
            /// SDBConcurrencyException, and a Deleted row is returned without changes.
            /// </summary>
            public virtual DataSetReportLicensing.ClientRow GetBoundDataRow(bool applyChanges)
            {
                DataSetReportLicensing.ClientRow myBoundDataRow = (DataSetReportLicensing.ClientRow)DataRowStore.Instance[m_DataRowId].dataRow;
                if (myBoundDataRow.RowState == DataRowState.Detached)
                {
                    throw (new SDBConcurrencyException("TClientEntry is no longer valid.", false));
                }
                if (applyChanges && myBoundDataRow.RowState != DataRowState.Deleted)
                {
                    ExecuteChanges(ref myBoundDataRow);
                }
                return myBoundDataRow;
            }

            /// <summary>
            /// Any exception on the way from the stored row to its DataSet becomes the same
            /// concurrency exception.
            /// </summary>
            public virtual DataSetReportLicensing GetBoundDataSet()
            {
                try
                {
                    return (DataSetReportLicensing)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw (new SDBConcurrencyException("TClientEntry is no longer valid.", false));
                }
            }

            /// <summary>
            /// The row belongs to a fresh DataSetReportLicensing but is never added to it, so it
            /// stays Detached.
            /// </summary>
            public virtual DataSetReportLicensing.ClientRow GetUnboundDataRow()
            {
                DataSetReportLicensing myDataSet = new DataSetReportLicensing();

                return CreateDataRow(myDataSet.Client);
            }

            /// <summary>
            /// Appends the new row to the Client table, where its state becomes Added. The entry
            /// keeps its m_DataRowId unchanged.
            /// </summary>
            public virtual DataSetReportLicensing.ClientRow AddToDataSet(ref DataSetReportLicensing dataSet)
            {
                DataSetReportLicensing.ClientRow myNewRow = CreateDataRow(dataSet.Client);
                dataSet.Client.AddClientRow(myNewRow);

                return myNewRow;
            }

            /// <summary>
            /// Applies the entry's values first, then marks the stored row Deleted.
            /// </summary>
            public virtual void Delete()
            {
                GetBoundDataRow().Delete();
            }

            /// <summary>
            /// Does nothing for this entry type; TClientEnum.SetForeignKey calls it for each
            /// current entry.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }


    }


}
