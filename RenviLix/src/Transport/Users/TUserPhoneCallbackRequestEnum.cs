/*
 * Turns the rows of a DataSetPhoneCalls callback-request table into serializable entries and
 * writes edits back to the data set. The constructors wrap each row in an entry that copies the
 * column values and, when bound, keeps a Guid returned by DataRowStore for its source row. The
 * entries are collected in the inherited objectList and then copied into the typed entry array,
 * while the deleted array starts empty. UpdateDataSet adds unbound entries as new rows, copies
 * changed fields into the rows of bound ones through GetBoundDataRow and ExecuteChanges, and
 * deletes the rows of bound deleted entries. Nullable string columns travel as a value plus an
 * _Is_Null flag.
 */
using System;
using System.Runtime.Serialization;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.Users
{
	[DataContract]
	public class TUserPhoneCallbackRequestEnum : TEnum
	{
        #region Data Members

        /// <summary>
        /// Entries that are current; UpdateDataSet adds or updates a row for each of them.
        /// </summary>
        [DataMember] public TUserPhoneCallbackRequestEntry[] UserPhoneCallbackRequestsEntries;

        /// <summary>
        /// Entries whose rows are to be deleted; every constructor here sets it to an empty array,
        /// so only a caller or the deserializer fills it.
        /// </summary>
        [DataMember] public TUserPhoneCallbackRequestEntry[] UserPhoneCallbackRequestsDeletedEntries;

        #endregion

		#region Constructors

		public TUserPhoneCallbackRequestEnum(): base()
		{
		}

		/// <summary>
		/// forUpdate defaults to true, so Init binds each entry to its row.
		/// </summary>
		public TUserPhoneCallbackRequestEnum(DataSetPhoneCalls dataSet) : this(dataSet, true)
		{
		}
		
		/// <summary>
		/// Wraps every row of the data set's UserPhoneCallbackRequests table in order, so index i
		/// of the entry array matches row i of the table.
		/// </summary>
		public TUserPhoneCallbackRequestEnum(DataSetPhoneCalls dataSet, bool forUpdate) : base()
		{
			for (int i = 0; i < dataSet.UserPhoneCallbackRequests.Rows.Count; i++)
				objectList.Add(new TUserPhoneCallbackRequestEntry((DataSetPhoneCalls.UserPhoneCallbackRequestsRow)dataSet.UserPhoneCallbackRequests.Rows[i], forUpdate));

			// The list is copied into the typed array because the array is the member that gets
			// serialized.
			UserPhoneCallbackRequestsEntries = new TUserPhoneCallbackRequestEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
				UserPhoneCallbackRequestsEntries[i] = (TUserPhoneCallbackRequestEntry)objectList[i];
			UserPhoneCallbackRequestsDeletedEntries = new TUserPhoneCallbackRequestEntry[0];
		}

		/// <summary>
		/// Each DataRow is cast to UserPhoneCallbackRequestsRow, so a row from any other table
		/// throws InvalidCastException; the one-argument entry constructor binds each entry.
		/// </summary>
		public TUserPhoneCallbackRequestEnum(System.Data.DataRow[] rows) : base()
		{
			for (int i = 0; i < rows.Length; i++)
				objectList.Add(new TUserPhoneCallbackRequestEntry((DataSetPhoneCalls.UserPhoneCallbackRequestsRow)rows[i]));

			UserPhoneCallbackRequestsEntries = new TUserPhoneCallbackRequestEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
				UserPhoneCallbackRequestsEntries[i] = (TUserPhoneCallbackRequestEntry)objectList[i];
			UserPhoneCallbackRequestsDeletedEntries = new TUserPhoneCallbackRequestEntry[0];
		}

		public TUserPhoneCallbackRequestEnum(System.Data.DataRow[] rows, bool forUpdate) : base()
		{
			for (int i = 0; i < rows.Length; i++)
				objectList.Add(new TUserPhoneCallbackRequestEntry((DataSetPhoneCalls.UserPhoneCallbackRequestsRow)rows[i], forUpdate));

			UserPhoneCallbackRequestsEntries = new TUserPhoneCallbackRequestEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
				UserPhoneCallbackRequestsEntries[i] = (TUserPhoneCallbackRequestEntry)objectList[i];
			UserPhoneCallbackRequestsDeletedEntries = new TUserPhoneCallbackRequestEntry[0];
        }
		#endregion

		#region Public Methods
		
		/// <summary>
		/// Current entries are handled before deleted ones. For example, with entries [bound,
		/// unbound] and deleted [bound, unbound], the first entry's row is updated, the second gets
		/// a new row in ds, the bound deleted entry's row is deleted and the unbound deleted one is
		/// skipped.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetPhoneCalls ds)
		{
			for (int i = 0; i < UserPhoneCallbackRequestsEntries.Length; i++) 
			{
				// An empty id marks an entry built with forUpdate false or never bound, so it
				// becomes a new row instead of updating one.
				if (UserPhoneCallbackRequestsEntries[i].m_DataRowId.Equals(Guid.Empty)) 
				{
					UserPhoneCallbackRequestsEntries[i].AddToDataSet(ref ds);
				} 
				else 
				{
					// The returned row is not used; the call is made for its side effect of
					// copying changed fields into the bound row.
					UserPhoneCallbackRequestsEntries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < UserPhoneCallbackRequestsDeletedEntries.Length; i++) 
			{
				if (!UserPhoneCallbackRequestsDeletedEntries[i].m_DataRowId.Equals(Guid.Empty)) 
				{
					UserPhoneCallbackRequestsDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Marks the bound row of every entry in both arrays as deleted, with no check for empty
		/// ids.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < UserPhoneCallbackRequestsEntries.Length; i++) 
				UserPhoneCallbackRequestsEntries[i].Delete();
			for (int i = 0; i < UserPhoneCallbackRequestsDeletedEntries.Length; i++) 
				UserPhoneCallbackRequestsDeletedEntries[i].Delete();
		}

		public virtual void SetForeignKey()
		{
			for (int i = 0; i < UserPhoneCallbackRequestsEntries.Length; i++) 
				UserPhoneCallbackRequestsEntries[i].SetForeignKey();
		}
		#endregion
        #region TUserPhoneCallbackRequestEntry Class

        /// <summary>
        /// Data-contract copy of one callback-request row that can be bound to its source row
        /// through m_DataRowId.
        /// </summary>
        [DataContract]
        public class TUserPhoneCallbackRequestEntry
        {
            #region Data Members

            /// <summary>
            /// Key into DataRowStore for the source row, or Guid.Empty when the entry is unbound.
            /// </summary>
            [DataMember] public Guid m_DataRowId;
            [DataMember] public System.Int32 m_IpPbxPhoneCallID;
            [DataMember] public bool m_IpPbxPhoneCallID_Is_Null;
            [DataMember] public System.Int32 m_UserID;
            [DataMember] public bool m_UserID_Is_Null;
            [DataMember] public System.Int16 m_State;
            [DataMember] public bool m_State_Is_Null;
            [DataMember] public System.String m_CalledNumber;
            [DataMember] public bool m_CalledNumber_Is_Null;
            [DataMember] public System.String m_CalledName;
            [DataMember] public bool m_CalledName_Is_Null;
            [DataMember] public System.Int32 m_CalledUserID;
            [DataMember] public bool m_CalledUserID_Is_Null;
            [DataMember] public System.DateTime m_DateTime;
            [DataMember] public bool m_DateTime_Is_Null;
            #endregion

            #region Constructors

            public TUserPhoneCallbackRequestEntry()
            {
            }

            public TUserPhoneCallbackRequestEntry(DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow)
            {
                Init(dataRow, true);
            }

            public TUserPhoneCallbackRequestEntry(DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow,
                bool forUpdate)
            {
                Init(dataRow, forUpdate);
            }

            #endregion

            #region Public Methods

            public virtual void Init(DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow)
            {
                Init(dataRow, true);
            }

            /// <summary>
            /// Value-type columns are copied straight from the row; only CalledNumber and
            /// CalledName are checked for null before they are read.
            /// </summary>
            public virtual void Init(DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow, bool forUpdate)
            {
                // With forUpdate the entry is bound to its source row; without it the id is
                // Guid.Empty and the entry counts as new in UpdateDataSet.
                if (forUpdate)
                    m_DataRowId = DataRowStore.Instance.Add(dataRow);
                else
                    m_DataRowId = Guid.Empty;
                m_IpPbxPhoneCallID = dataRow.IpPbxPhoneCallID;
                m_UserID = dataRow.UserID;
                m_State = dataRow.State;
                // The flag is stored first, and the value is read only when the column is not
                // null, so a null column leaves the field at its previous value.
                m_CalledNumber_Is_Null = dataRow.IsCalledNumberNull();
                if (!dataRow.IsCalledNumberNull())
                {
                    m_CalledNumber = dataRow.CalledNumber;
                }

                m_CalledName_Is_Null = dataRow.IsCalledNameNull();
                if (!dataRow.IsCalledNameNull())
                {
                    m_CalledName = dataRow.CalledName;
                }

                m_CalledUserID = dataRow.CalledUserID;
                m_DateTime = dataRow.DateTime;
            }

            /// <summary>
            /// Builds a detached row from the entry's fields, turning a set _Is_Null flag into a
            /// null column; the caller decides whether to add it to a table.
            /// </summary>
            public virtual DataSetPhoneCalls.UserPhoneCallbackRequestsRow CreateDataRow(
                DataSetPhoneCalls.UserPhoneCallbackRequestsDataTable dataTable)
            {
                DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow = dataTable.NewUserPhoneCallbackRequestsRow();
                dataRow.IpPbxPhoneCallID = m_IpPbxPhoneCallID;
                dataRow.UserID = m_UserID;
                dataRow.State = m_State;
                if (this.m_CalledNumber_Is_Null)
                {
                    dataRow.SetCalledNumberNull();
                }
                else
                {
                    dataRow.CalledNumber = m_CalledNumber;
                }

                if (this.m_CalledName_Is_Null)
                {
                    dataRow.SetCalledNameNull();
                }
                else
                {
                    dataRow.CalledName = m_CalledName;
                }

                dataRow.CalledUserID = m_CalledUserID;
                dataRow.DateTime = m_DateTime;
                return dataRow;
            }

            /// <summary>
            /// SetNull defaults to true, so a flagged null field clears a column that still holds a
            /// value.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow)
            {
                ExecuteChanges(ref dataRow, true);
            }

            internal virtual void ExecuteChanges(ref DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow,
                bool SetNull)
            {
                DataSetPhoneCalls ds = (DataSetPhoneCalls)dataRow.Table.DataSet;
                try
                {
                    // Each column is assigned only when it differs from the entry, so columns that
                    // already match are not written.
                    if (!m_IpPbxPhoneCallID.Equals(dataRow.IpPbxPhoneCallID))
                    {
                        dataRow.IpPbxPhoneCallID = m_IpPbxPhoneCallID;
                    }

                    if (!m_UserID.Equals(dataRow.UserID))
                    {
                        dataRow.UserID = m_UserID;
                    }

                    if (!m_State.Equals(dataRow.State))
                    {
                        dataRow.State = m_State;
                    }

                    if (!this.m_CalledNumber_Is_Null)
                    {
                        // A null column counts as different, so a value is written even if the
                        // string would compare equal.
                        if (dataRow.IsCalledNumberNull() || !m_CalledNumber.Equals(dataRow.CalledNumber))
                        {
                            dataRow.CalledNumber = m_CalledNumber;
                        }
                    }
                    else
                    {
                        if (!dataRow.IsCalledNumberNull())
                        {
                            // With SetNull false, a null field in the entry leaves the row's
                            // existing value alone; for example, a row holding a number keeps it
                            // instead of being cleared.
                            if (SetNull)
                            {
                                dataRow.SetCalledNumberNull();
                            }
                        }
                    }

                    if (!this.m_CalledName_Is_Null)
                    {
                        if (dataRow.IsCalledNameNull() || !m_CalledName.Equals(dataRow.CalledName))
                        {
                            dataRow.CalledName = m_CalledName;
                        }
                    }
                    else
                    {
                        if (!dataRow.IsCalledNameNull())
                        {
                            if (SetNull)
                            {
                                dataRow.SetCalledNameNull();
                            }
                        }
                    }

                    if (!m_CalledUserID.Equals(dataRow.CalledUserID))
                    {
                        dataRow.CalledUserID = m_CalledUserID;
                    }

                    if (!m_DateTime.Equals(dataRow.DateTime))
                    {
                        dataRow.DateTime = m_DateTime;
                    }
                }
                catch (Exception)
                {
                    // RejectChanges reverts the row to its state at the last AcceptChanges, which
                    // drops these assignments together with any earlier pending edits, and the
                    // exception is then rethrown.
                    if (dataRow != null) dataRow.RejectChanges();
                    throw;
                }
            }

            public virtual DataSetPhoneCalls.UserPhoneCallbackRequestsRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Looks the row up in DataRowStore by m_DataRowId and, when applyChanges is set,
            /// writes the entry's fields into it before returning it.
            /// </summary>
            public virtual DataSetPhoneCalls.UserPhoneCallbackRequestsRow GetBoundDataRow(bool applyChanges)
            {
                DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow =
                    (DataSetPhoneCalls.UserPhoneCallbackRequestsRow)DataRowStore.Instance[m_DataRowId].dataRow;

                // A detached row is no longer in its table, so the binding is reported as a
                // concurrency failure.
                if (dataRow.RowState == System.Data.DataRowState.Detached)
                    throw new SDBConcurrencyException("TUserPhoneCallbackRequestEntry is no longer valid.", false);

                // A deleted row is returned unchanged, because writing to the fields of a deleted
                // row throws.
                if (applyChanges && (dataRow.RowState != System.Data.DataRowState.Deleted))
                    ExecuteChanges(ref dataRow);

                return dataRow;
            }

            public virtual DataSetPhoneCalls GetBoundDataSet()
            {
                try
                {
                    // Any failure in the lookup or the Table and DataSet chain is reported as the
                    // same concurrency exception.
                    DataSetPhoneCalls dataSet = (DataSetPhoneCalls)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                    return dataSet;
                }
                catch (Exception)
                {
                    throw new SDBConcurrencyException("TUserPhoneCallbackRequestEntry is no longer valid.", false);
                }
            }

            /// <summary>
            /// The row comes from a new, empty data set and is never added to it, so it stays
            /// detached and is not in DataRowStore.
            /// </summary>
            public virtual DataSetPhoneCalls.UserPhoneCallbackRequestsRow GetUnboundDataRow()
            {
                DataSetPhoneCalls dataSet = new DataSetPhoneCalls();

                return
                    (CreateDataRow(dataSet.UserPhoneCallbackRequests));
            }

            public virtual DataSetPhoneCalls.UserPhoneCallbackRequestsRow AddToDataSet(ref DataSetPhoneCalls dataSet)
            {
                DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow = CreateDataRow(dataSet.UserPhoneCallbackRequests);
                // The new row is not registered in DataRowStore, so m_DataRowId stays unchanged
                // and a later UpdateDataSet treats the entry as new again.
                dataSet.UserPhoneCallbackRequests.AddUserPhoneCallbackRequestsRow(dataRow);
                return dataRow;
            }

            public virtual void Delete()
            {
                // GetBoundDataRow applies the entry's pending field changes before the row is
                // marked deleted.
                DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow = GetBoundDataRow();
                dataRow.Delete();
            }

            public virtual void SetForeignKey()
            {
            }

            #endregion
        }

        #endregion
    }
}
