/*
 * Converts rows of the UserObleRoPINMACList table of DataSetPhoneClient and of the
 * UserPhoneCallbackRequests table of DataSetPhoneCalls into serializable arrays of plain entries,
 * and writes those entries back. Each Enum class builds its entry array from a whole data set or
 * from a chosen row array. Each nested Entry copies one row: unbound (m_DataRowId is Guid.Empty),
 * or bound, where the row is registered in the shared DataRowStore and the Guid is kept to find
 * that same row later. UpdateDataSet then adds rows for unbound entries, pushes field values into
 * the stored row for bound ones, and deletes the rows behind the deleted-entries array. Nullable
 * columns travel as a value plus an _Is_Null flag.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.PhoneClient
{
	/// <summary>
	/// Marked as a data contract, so only the DataMember arrays below are serialized. The entries
	/// are built through the objectList collection the TEnum base supplies.
	/// </summary>
	[DataContract]
	public class TUserObleRoPINMACListEnum : TEnum
	{
		#region Values

		/// <summary>
		/// Live entries; those with a Guid.Empty id are added as new rows by UpdateDataSet, the
		/// others update their stored row.
		/// </summary>
		[DataMember]
		public TUserObleRoPINMACListEntry[] UserObleRoPINMACListEntries;
	
		#endregion
	
		/// <summary>
		/// Entries whose rows UpdateDataSet must delete; entries here with a Guid.Empty id are
		/// skipped there.
		/// </summary>
		[DataMember]
		public TUserObleRoPINMACListEntry[] UserObleRoPINMACListDeletedEntries;
	
		#region Constructors / Destructors

		public TUserObleRoPINMACListEnum() {}

		public TUserObleRoPINMACListEnum(DataSetPhoneClient dataSet) : this(dataSet, true) { }
		
		/// <summary>
		/// Wraps every row of the table, except rows whose RowState is Deleted, in order.
		/// Deleted entries always start empty; a client fills them to request removals.
		/// </summary>
		public TUserObleRoPINMACListEnum(DataSetPhoneClient dataSet, bool forUpdate)
		{
			int i;
		
			#region  Initialize entries
			// Example: three rows where row 1 is Deleted give two entries, holding rows 0 and 2 in
			// that order. Deleted rows are skipped because their current values can no longer be
			// read.
			for (i = 0; i < dataSet.UserObleRoPINMACList.Rows.Count; ++i)
			{
				if (dataSet.UserObleRoPINMACList.Rows[i].RowState == DataRowState.Deleted)
					continue;
				objectList.Add(new TUserObleRoPINMACListEntry((DataSetPhoneClient.UserObleRoPINMACListRow)dataSet.UserObleRoPINMACList.Rows[i], forUpdate));
			}
		
			// objectList is copied into a typed array because the serializer sees only the
			// DataMember fields.
			UserObleRoPINMACListEntries = new TUserObleRoPINMACListEntry[objectList.Count];
			for (i = 0; i < objectList.Count; ++i)
			{
				UserObleRoPINMACListEntries[i] = (TUserObleRoPINMACListEntry)objectList[i];
			}
			#endregion
		
			#region  Initialize deleted entries
			// A zero-length array rather than null, so UpdateDataSet and Delete can loop over it
			// without a null check.
			UserObleRoPINMACListDeletedEntries = new TUserObleRoPINMACListEntry[0];
			#endregion
		
		}

		/// <summary>
		/// Same as the data set constructor but takes a chosen subset of rows. Each row must be a
		/// UserObleRoPINMACListRow or the cast throws.
		/// </summary>
		public TUserObleRoPINMACListEnum(DataRow[] rows)
		{
			int i;
		
			#region  Initialize entries
			// No RowState filter here: every passed row is converted, and each entry is bound to
			// its row.
			for (i = 0; i < rows.Length; ++i)
			{
				objectList.Add(new TUserObleRoPINMACListEntry((DataSetPhoneClient.UserObleRoPINMACListRow)rows[i]));
			}
		
			UserObleRoPINMACListEntries = new TUserObleRoPINMACListEntry[objectList.Count];
			for (i = 0; i < objectList.Count; ++i)
			{
				UserObleRoPINMACListEntries[i] = (TUserObleRoPINMACListEntry)objectList[i];
			}
			#endregion
		
			#region  Initialize deleted entries
			UserObleRoPINMACListDeletedEntries = new TUserObleRoPINMACListEntry[0];
			#endregion
		
		}

		/// <summary>
		/// Like the constructor above, but forUpdate decides whether each entry is bound to its row
		/// or copied unbound.
		/// </summary>
		public TUserObleRoPINMACListEnum(DataRow[] rows, bool forUpdate)
		{
			int i;
		
			#region  Initialize entries
			for (i = 0; i < rows.Length; ++i)
			{
				objectList.Add(new TUserObleRoPINMACListEntry((DataSetPhoneClient.UserObleRoPINMACListRow)rows[i], forUpdate));
			}
		
			UserObleRoPINMACListEntries = new TUserObleRoPINMACListEntry[objectList.Count];
			for (i = 0; i < objectList.Count; ++i)
			{
				UserObleRoPINMACListEntries[i] = (TUserObleRoPINMACListEntry)objectList[i];
			}
			#endregion
		
			#region  Initialize deleted entries
			UserObleRoPINMACListDeletedEntries = new TUserObleRoPINMACListEntry[0];
			#endregion
		
		}

		#endregion
		#region Data manipulation methods

		/// <summary>
		/// Applies every live entry to ds first, then every deleted entry. A bound entry writes
		/// into the row held by the DataRowStore, which need not belong to ds; only new rows are
		/// added to ds itself.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetPhoneClient ds)
		{
			int i;
		
			for (i = 0; i < UserObleRoPINMACListEntries.Length; ++i)
			{
				// Guid.Empty marks an entry never bound to a row, so it becomes a new row;
				// otherwise GetBoundDataRow(true) copies the entry's values into the stored row.
				if (UserObleRoPINMACListEntries[i].m_DataRowId.Equals(Guid.Empty))
					UserObleRoPINMACListEntries[i].AddToDataSet(ref ds);
				else
					UserObleRoPINMACListEntries[i].GetBoundDataRow();
			}
		
			for (i = 0; i < UserObleRoPINMACListDeletedEntries.Length; ++i)
			{
				// An unbound deleted entry has no row to remove, so it is ignored.
				if (!UserObleRoPINMACListDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
					UserObleRoPINMACListDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Deletes the stored row behind every entry in both arrays, each entry looking its row up
		/// through the DataRowStore.
		/// </summary>
		public virtual void Delete()
		{
			int i;
			for (i = 0; i < UserObleRoPINMACListEntries.Length; ++i)
				UserObleRoPINMACListEntries[i].Delete();
		
			for (i = 0; i < UserObleRoPINMACListDeletedEntries.Length; ++i)
				UserObleRoPINMACListDeletedEntries[i].Delete();
		}

		public virtual void SetForeignKey()
		{
			int i;
		
			for (i = 0; i < UserObleRoPINMACListEntries.Length; ++i)
				UserObleRoPINMACListEntries[i].SetForeignKey();
		
		}

		#endregion
		
		#region TUserObleRoPINMACListEntry container

		/// <summary>
		/// Flat, serializable copy of one table row. m_DataRowId ties it to the stored row; each
		/// nullable value has a matching _Is_Null flag.
		/// </summary>
		[DataContract]
		public class TUserObleRoPINMACListEntry
		{
			#region Properties
	
			/// <summary>
			/// Key into DataRowStore for the bound row; Guid.Empty when the entry was created
			/// unbound or received without a row.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;
		
			[DataMember]
			public int m_UserID;
		
			/// <summary>
			/// Not set by Init and not read by CreateDataRow or ExecuteChanges; m_UserID is copied
			/// as it is.
			/// </summary>
			[DataMember]
			public bool m_UserID_Is_Null;
		
			[DataMember]
			public string m_ObleRoPin;
		
			[DataMember]
			public bool m_ObleRoPin_Is_Null;
		
			[DataMember]
			public string m_AutoLoginPhone;
		
			[DataMember]
			public bool m_AutoLoginPhone_Is_Null;
		
			[DataMember]
			public bool m_AutoLogin;
		
			[DataMember]
			public bool m_AutoLogin_Is_Null;
		
			#endregion
		
			#region  Constructors / Destructor
	
			public TUserObleRoPINMACListEntry() {}
		
			public TUserObleRoPINMACListEntry(DataSetPhoneClient.UserObleRoPINMACListRow dataRow)
			{
				Init(dataRow, true);
			}

			public TUserObleRoPINMACListEntry(DataSetPhoneClient.UserObleRoPINMACListRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			
			#endregion
			
			#region Data manipulation methods

			public virtual void Init(DataSetPhoneClient.UserObleRoPINMACListRow dataRow)
			{
				Init(dataRow, true);
			}
		
			/// <summary>
			/// Copies a stored row into the entry. With forUpdate the entry is bound to the row;
			/// without it m_DataRowId is Guid.Empty and UpdateDataSet treats the entry as new. Only
			/// ObleRoPin and AutoLoginPhone get their null flags filled in. The string fields stay
			/// null when the column is null.
			/// </summary>
			public virtual void Init(DataSetPhoneClient.UserObleRoPINMACListRow dataRow, bool forUpdate)
			{
				// Binding registers the row in the singleton store, and the returned Guid is what
				// GetBoundDataRow and GetBoundDataSet later use.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = Guid.Empty;
		
				m_UserID = dataRow.UserID;
		
				// The flag is recorded even when the value is skipped, so CreateDataRow and
				// ExecuteChanges can tell null from an empty string.
				m_ObleRoPin_Is_Null = dataRow.IsObleRoPinNull();
				if (!dataRow.IsObleRoPinNull())
				{
					m_ObleRoPin = dataRow.ObleRoPin;
				}
		
				m_AutoLoginPhone_Is_Null = dataRow.IsAutoLoginPhoneNull();
				if (!dataRow.IsAutoLoginPhoneNull())
				{
					m_AutoLoginPhone = dataRow.AutoLoginPhone;
				}
		
				m_AutoLogin = dataRow.AutoLogin;
		
			}
		
			/// <summary>
			/// Builds a detached row from the entry, for the entry's user. Nothing is added to the
			/// table; AddToDataSet does that.
			/// </summary>
			public virtual DataSetPhoneClient.UserObleRoPINMACListRow CreateDataRow(DataSetPhoneClient.UserObleRoPINMACListDataTable dataTable)
			{
				DataSetPhoneClient.UserObleRoPINMACListRow dataRow;
				dataRow = dataTable.NewUserObleRoPINMACListRow();
		
				// UserID and AutoLogin are always copied; the two strings follow their null flags,
				// e.g. with m_ObleRoPin_Is_Null true the column is set to DBNull whatever
				// m_ObleRoPin holds.
				dataRow.UserID = m_UserID;
				if (m_ObleRoPin_Is_Null)
					dataRow.SetObleRoPinNull();
				else
					dataRow.ObleRoPin = m_ObleRoPin;
				if (m_AutoLoginPhone_Is_Null)
					dataRow.SetAutoLoginPhoneNull();
				else
					dataRow.AutoLoginPhone = m_AutoLoginPhone;
				dataRow.AutoLogin = m_AutoLogin;
			
				return dataRow;
			}
		
			internal virtual void ExecuteChanges(ref DataSetPhoneClient.UserObleRoPINMACListRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}
			
			/// <summary>
			/// Writes only fields whose value differs from the row. SetNull controls whether a null
			/// flag on the entry clears a non-null column: with the flag set and the row holding a
			/// value, true clears it, false leaves the row's value in place.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetPhoneClient.UserObleRoPINMACListRow dataRow, bool SetNull)
			{
				DataSetPhoneClient dataSet = (DataSetPhoneClient)dataRow.Table.DataSet;
			
				try
				{
					if (!m_ObleRoPin_Is_Null)
					{
						// A null column can't be compared with Equals, so a null row value always
						// gets the entry's string.
						if (dataRow.IsObleRoPinNull() || !m_ObleRoPin.Equals(dataRow.ObleRoPin))
							dataRow.ObleRoPin = m_ObleRoPin;
					}
					else if (!dataRow.IsObleRoPinNull())
					{
						if (SetNull)
							dataRow.SetObleRoPinNull();
					}
					if (!m_AutoLoginPhone_Is_Null)
					{
						if (dataRow.IsAutoLoginPhoneNull() || !m_AutoLoginPhone.Equals(dataRow.AutoLoginPhone))
							dataRow.AutoLoginPhone = m_AutoLoginPhone;
					}
					else if (!dataRow.IsAutoLoginPhoneNull())
					{
						if (SetNull)
							dataRow.SetAutoLoginPhoneNull();
					}
					// AutoLogin has no null handling here; it is compared and copied as a plain
					// bool.
					if (!m_AutoLogin.Equals(dataRow.AutoLogin))
						dataRow.AutoLogin = m_AutoLogin;
				
				}
				catch (Exception)
				{
					// RejectChanges returns the row to its last accepted values, undoing this
					// call's writes and any other pending edits on the row; the exception is then
					// rethrown unchanged.
					if (dataRow != null) dataRow.RejectChanges();
					throw;
				}
			}
			
			public virtual DataSetPhoneClient.UserObleRoPINMACListRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
		
			public virtual DataSetPhoneClient.UserObleRoPINMACListRow GetBoundDataRow(bool applyChanges)
			{
				// Looks the row up by the stored Guid; the cast assumes the store holds a row of
				// this table type.
				DataSetPhoneClient.UserObleRoPINMACListRow dataRow = (DataSetPhoneClient.UserObleRoPINMACListRow)DataRowStore.Instance[m_DataRowId].dataRow;
				// A Detached row has been removed from its table, so the entry no longer refers to
				// data in any table and the call fails with a concurrency error.
				if (dataRow.RowState == DataRowState.Detached)
					throw (new SDBConcurrencyException("TUserObleRoPINMACListEntry is no longer valid.", false));
				// Values are not pushed into a Deleted row because its current version can no
				// longer be read or written.
				if (applyChanges && (dataRow.RowState != DataRowState.Deleted))
					ExecuteChanges(ref dataRow);
				return dataRow;
			}
		
			public virtual DataSetPhoneClient GetBoundDataSet()
			{
				try
				{
					// Any failure on the way from store entry to data set is reported as the same
					// concurrency exception.
					return (DataSetPhoneClient)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
					}
				catch (Exception)
				{
					throw (new SDBConcurrencyException("TUserObleRoPINMACListEntry is no longer valid.", false));
				}
			}
		
			public virtual DataSetPhoneClient.UserObleRoPINMACListRow GetUnboundDataRow()
			{
				// Builds the row in a new, throwaway data set, so the returned row is detached and
				// tied to no caller's table.
				DataSetPhoneClient ds = new DataSetPhoneClient();
				return CreateDataRow(ds.UserObleRoPINMACList);
			}
		
			public virtual DataSetPhoneClient.UserObleRoPINMACListRow AddToDataSet(ref DataSetPhoneClient dataSet)
			{
				// CreateDataRow gives a detached row; adding it to the table makes it an Added row
				// of dataSet.
				DataSetPhoneClient.UserObleRoPINMACListRow dataRow = CreateDataRow(dataSet.UserObleRoPINMACList);
				dataSet.UserObleRoPINMACList.AddUserObleRoPINMACListRow(dataRow);
				return dataRow;
			}

			public virtual void Delete()
			{
				// GetBoundDataRow() also applies the entry's values before the row is marked
				// Deleted, and throws if the row is already detached.
				DataSetPhoneClient.UserObleRoPINMACListRow dataRow = GetBoundDataRow();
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

namespace RenviLix.Transport.PhoneClient
{
	/// <summary>
	/// Same pattern as TUserObleRoPINMACListEnum, over the UserPhoneCallbackRequests table of
	/// DataSetPhoneCalls.
	/// </summary>
	[DataContract]
	public class TUserPhoneCallbackRequestEnum : TEnum
	{
		#region Values

		/// <summary>
		/// Live callback entries; UpdateDataSet adds the ones with a Guid.Empty id and updates the
		/// rest.
		/// </summary>
		[DataMember]
		public TUserPhoneCallbackRequestEntry[] UserPhoneCallbackRequestsEntries;
	
		#endregion
	
		/// <summary>
		/// Entries whose bound rows UpdateDataSet deletes; unbound ones are ignored there.
		/// </summary>
		[DataMember]
		public TUserPhoneCallbackRequestEntry[] UserPhoneCallbackRequestsDeletedEntries;
	
		#region Constructors / Destructors

		public TUserPhoneCallbackRequestEnum() {}

		public TUserPhoneCallbackRequestEnum(DataSetPhoneCalls dataSet) : this(dataSet, true) { }
		
		/// <summary>
		/// Converts each table row in order, except rows whose RowState is Deleted. Deleted entries are always empty when created here.
		/// </summary>
		public TUserPhoneCallbackRequestEnum(DataSetPhoneCalls dataSet, bool forUpdate)
		{
			int i;
		
			#region  Initialize entries
			for (i = 0; i < dataSet.UserPhoneCallbackRequests.Rows.Count; ++i)
			{
				if (dataSet.UserPhoneCallbackRequests.Rows[i].RowState == DataRowState.Deleted)
					continue;
				objectList.Add(new TUserPhoneCallbackRequestEntry((DataSetPhoneCalls.UserPhoneCallbackRequestsRow)dataSet.UserPhoneCallbackRequests.Rows[i], forUpdate));
			}
		
			UserPhoneCallbackRequestsEntries = new TUserPhoneCallbackRequestEntry[objectList.Count];
			for (i = 0; i < objectList.Count; ++i)
			{
				UserPhoneCallbackRequestsEntries[i] = (TUserPhoneCallbackRequestEntry)objectList[i];
			}
			#endregion
		
			#region  Initialize deleted entries
			UserPhoneCallbackRequestsDeletedEntries = new TUserPhoneCallbackRequestEntry[0];
			#endregion
		
		}

		/// <summary>
		/// Converts every given row with no RowState check, binding each entry; a row of another
		/// table fails the cast.
		/// </summary>
		public TUserPhoneCallbackRequestEnum(DataRow[] rows)
		{
			int i;
		
			#region  Initialize entries
			for (i = 0; i < rows.Length; ++i)
			{
				objectList.Add(new TUserPhoneCallbackRequestEntry((DataSetPhoneCalls.UserPhoneCallbackRequestsRow)rows[i]));
			}
		
			UserPhoneCallbackRequestsEntries = new TUserPhoneCallbackRequestEntry[objectList.Count];
			for (i = 0; i < objectList.Count; ++i)
			{
				UserPhoneCallbackRequestsEntries[i] = (TUserPhoneCallbackRequestEntry)objectList[i];
			}
			#endregion
		
			#region  Initialize deleted entries
			UserPhoneCallbackRequestsDeletedEntries = new TUserPhoneCallbackRequestEntry[0];
			#endregion
		
		}

		/// <summary>
		/// Same as above, with forUpdate choosing bound or unbound entries.
		/// </summary>
		public TUserPhoneCallbackRequestEnum(DataRow[] rows, bool forUpdate)
		{
			int i;
		
			#region  Initialize entries
			for (i = 0; i < rows.Length; ++i)
			{
				objectList.Add(new TUserPhoneCallbackRequestEntry((DataSetPhoneCalls.UserPhoneCallbackRequestsRow)rows[i], forUpdate));
			}
		
			UserPhoneCallbackRequestsEntries = new TUserPhoneCallbackRequestEntry[objectList.Count];
			for (i = 0; i < objectList.Count; ++i)
			{
				UserPhoneCallbackRequestsEntries[i] = (TUserPhoneCallbackRequestEntry)objectList[i];
			}
			#endregion
		
			#region  Initialize deleted entries
			UserPhoneCallbackRequestsDeletedEntries = new TUserPhoneCallbackRequestEntry[0];
			#endregion
		
		}

		#endregion
		#region Data manipulation methods

		/// <summary>
		/// Adds or updates all live entries before deleting the rows of the deleted entries.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetPhoneCalls ds)
		{
			int i;
		
			for (i = 0; i < UserPhoneCallbackRequestsEntries.Length; ++i)
			{
				// New entries are appended to ds; bound ones write their fields into the row kept
				// by DataRowStore.
				if (UserPhoneCallbackRequestsEntries[i].m_DataRowId.Equals(Guid.Empty))
					UserPhoneCallbackRequestsEntries[i].AddToDataSet(ref ds);
				else
					UserPhoneCallbackRequestsEntries[i].GetBoundDataRow();
			}
		
			for (i = 0; i < UserPhoneCallbackRequestsDeletedEntries.Length; ++i)
			{
				if (!UserPhoneCallbackRequestsDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
					UserPhoneCallbackRequestsDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Deletes the stored row of every entry in both arrays.
		/// </summary>
		public virtual void Delete()
		{
			int i;
			for (i = 0; i < UserPhoneCallbackRequestsEntries.Length; ++i)
				UserPhoneCallbackRequestsEntries[i].Delete();
		
			for (i = 0; i < UserPhoneCallbackRequestsDeletedEntries.Length; ++i)
				UserPhoneCallbackRequestsDeletedEntries[i].Delete();
		}

		public virtual void SetForeignKey()
		{
			int i;
		
			for (i = 0; i < UserPhoneCallbackRequestsEntries.Length; ++i)
				UserPhoneCallbackRequestsEntries[i].SetForeignKey();
		
		}

		#endregion
		
		#region TUserPhoneCallbackRequestEntry container

		/// <summary>
		/// Serializable copy of one callback request row, keyed to its stored row by m_DataRowId.
		/// </summary>
		[DataContract]
		public class TUserPhoneCallbackRequestEntry
		{
			#region Properties
	
			/// <summary>
			/// Guid.Empty means not bound; otherwise the DataRowStore key of the source row.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;
		
			[DataMember]
			public int m_IpPbxPhoneCallID;
		
			[DataMember]
			public bool m_IpPbxPhoneCallID_Is_Null;
		
			[DataMember]
			public int m_UserID;
		
			[DataMember]
			public bool m_UserID_Is_Null;
		
			[DataMember]
			public short m_State;
		
			[DataMember]
			public bool m_State_Is_Null;
		
			[DataMember]
			public string m_CalledNumber;
		
			[DataMember]
			public bool m_CalledNumber_Is_Null;
		
			[DataMember]
			public string m_CalledName;
		
			[DataMember]
			public bool m_CalledName_Is_Null;
		
			[DataMember]
			public int m_CalledUserID;
		
			[DataMember]
			public bool m_CalledUserID_Is_Null;
		
			[DataMember]
			public DateTime m_DateTime;
		
			[DataMember]
			public bool m_DateTime_Is_Null;
		
			#endregion
		
			#region  Constructors / Destructor
	
			public TUserPhoneCallbackRequestEntry() {}
		
			public TUserPhoneCallbackRequestEntry(DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow)
			{
				Init(dataRow, true);
			}

			public TUserPhoneCallbackRequestEntry(DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			
			#endregion
			
			#region Data manipulation methods

			public virtual void Init(DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow)
			{
				Init(dataRow, true);
			}
		
			/// <summary>
			/// Copies a stored row into the entry, bound to it with forUpdate (else m_DataRowId is
			/// Guid.Empty). Null flags are set only for CalledNumber and CalledName. The other
			/// columns are read directly, so the row must hold values for them.
			/// </summary>
			public virtual void Init(DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow, bool forUpdate)
			{
				// With forUpdate the row is registered in the store and its key kept; otherwise
				// the entry stays unbound.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = Guid.Empty;
		
				m_IpPbxPhoneCallID = dataRow.IpPbxPhoneCallID;
		
				m_UserID = dataRow.UserID;
		
				m_State = dataRow.State;
		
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
			/// Builds a detached row. The int, short and DateTime fields are copied as they are and
			/// their _Is_Null flags are not read; only CalledNumber and CalledName can come out as
			/// DBNull.
			/// </summary>
			public virtual DataSetPhoneCalls.UserPhoneCallbackRequestsRow CreateDataRow(DataSetPhoneCalls.UserPhoneCallbackRequestsDataTable dataTable)
			{
				DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow;
				dataRow = dataTable.NewUserPhoneCallbackRequestsRow();
		
				dataRow.IpPbxPhoneCallID = m_IpPbxPhoneCallID;
				dataRow.UserID = m_UserID;
				dataRow.State = m_State;
				if (m_CalledNumber_Is_Null)
					dataRow.SetCalledNumberNull();
				else
					dataRow.CalledNumber = m_CalledNumber;
				if (m_CalledName_Is_Null)
					dataRow.SetCalledNameNull();
				else
					dataRow.CalledName = m_CalledName;
				dataRow.CalledUserID = m_CalledUserID;
				dataRow.DateTime = m_DateTime;
			
				return dataRow;
			}
		
			internal virtual void ExecuteChanges(ref DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}
			
			internal virtual void ExecuteChanges(ref DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow, bool SetNull)
			{
				DataSetPhoneCalls dataSet = (DataSetPhoneCalls)dataRow.Table.DataSet;
			
				try
				{
					// Each non-string column is compared first and written only when it differs
					// from the entry.
					if (!m_IpPbxPhoneCallID.Equals(dataRow.IpPbxPhoneCallID))
						dataRow.IpPbxPhoneCallID = m_IpPbxPhoneCallID;
					if (!m_UserID.Equals(dataRow.UserID))
						dataRow.UserID = m_UserID;
					if (!m_State.Equals(dataRow.State))
						dataRow.State = m_State;
					// Same null handling as in the other entry: a non-null entry value replaces a
					// null or different row value, and a null flag clears the column only when
					// SetNull is true.
					if (!m_CalledNumber_Is_Null)
					{
						if (dataRow.IsCalledNumberNull() || !m_CalledNumber.Equals(dataRow.CalledNumber))
							dataRow.CalledNumber = m_CalledNumber;
					}
					else if (!dataRow.IsCalledNumberNull())
					{
						if (SetNull)
							dataRow.SetCalledNumberNull();
					}
					if (!m_CalledName_Is_Null)
					{
						if (dataRow.IsCalledNameNull() || !m_CalledName.Equals(dataRow.CalledName))
							dataRow.CalledName = m_CalledName;
					}
					else if (!dataRow.IsCalledNameNull())
					{
						if (SetNull)
							dataRow.SetCalledNameNull();
					}
					if (!m_CalledUserID.Equals(dataRow.CalledUserID))
						dataRow.CalledUserID = m_CalledUserID;
					if (!m_DateTime.Equals(dataRow.DateTime))
						dataRow.DateTime = m_DateTime;
				
				}
				catch (Exception)
				{
					// Undoes all pending edits on the row before rethrowing, so an exception
					// leaves no partial update.
					if (dataRow != null) dataRow.RejectChanges();
					throw;
				}
			}
			
			public virtual DataSetPhoneCalls.UserPhoneCallbackRequestsRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
		
			public virtual DataSetPhoneCalls.UserPhoneCallbackRequestsRow GetBoundDataRow(bool applyChanges)
			{
				// Resolves the bound row through the store; a row of the wrong type fails the
				// cast.
				DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow = (DataSetPhoneCalls.UserPhoneCallbackRequestsRow)DataRowStore.Instance[m_DataRowId].dataRow;
				if (dataRow.RowState == DataRowState.Detached)
					throw (new SDBConcurrencyException("TUserPhoneCallbackRequestEntry is no longer valid.", false));
				// Skips writing into Deleted rows, whose current values are inaccessible; Detached
				// rows have already thrown above.
				if (applyChanges && (dataRow.RowState != DataRowState.Deleted))
					ExecuteChanges(ref dataRow);
				return dataRow;
			}
		
			public virtual DataSetPhoneCalls GetBoundDataSet()
			{
				try
				{
					// Store lookup failures and rows no longer in a table both end in the
					// concurrency exception below.
					return (DataSetPhoneCalls)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
					}
				catch (Exception)
				{
					throw (new SDBConcurrencyException("TUserPhoneCallbackRequestEntry is no longer valid.", false));
				}
			}
		
			public virtual DataSetPhoneCalls.UserPhoneCallbackRequestsRow GetUnboundDataRow()
			{
				// The new data set exists only to provide a table for a detached copy of the
				// entry.
				DataSetPhoneCalls ds = new DataSetPhoneCalls();
				return CreateDataRow(ds.UserPhoneCallbackRequests);
			}
		
			public virtual DataSetPhoneCalls.UserPhoneCallbackRequestsRow AddToDataSet(ref DataSetPhoneCalls dataSet)
			{
				// The row joins dataSet's table in the Added state.
				DataSetPhoneCalls.UserPhoneCallbackRequestsRow dataRow = CreateDataRow(dataSet.UserPhoneCallbackRequests);
				dataSet.UserPhoneCallbackRequests.AddUserPhoneCallbackRequestsRow(dataRow);
				return dataRow;
			}

			public virtual void Delete()
			{
				// Applies the entry's values, then marks the bound row Deleted; the row leaves the
				// table only when changes are accepted.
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
