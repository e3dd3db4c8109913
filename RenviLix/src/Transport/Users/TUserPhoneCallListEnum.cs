/*
 * Carries the rows of a phone-call data set's UserPhoneCallList table across a data-contract
 * boundary and writes client changes back. Each TUserPhoneCallListEntry copies one row's columns
 * into public fields and records nulls in _Is_Null flags for the columns read through a null test.
 * The entry either registers the row in DataRowStore under a Guid or stays unbound with
 * Guid.Empty. UpdateDataSet adds unbound entries to the given data set as new rows, pushes bound
 * entries' values into their stored rows through GetBoundDataRow and ExecuteChanges, and deletes
 * the rows behind the deleted array. GetBoundDataRow throws SDBConcurrencyException once its row
 * is detached.
 */
namespace RenviLix.Transport.Users
{
	using System;
	using System.Security;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	using System.Xml.Xsl;
	using System.Data;
	using System.Collections;
	using LanvaNex.Datamanager;
	
	
	[System.Runtime.Serialization.DataContractAttribute()]
	public class TUserPhoneCallListEnum : RenviLix.Transport.TEnum
	{
		/// <summary>
		/// Live entries, in the order of their source rows; each becomes an added or an updated row
		/// in UpdateDataSet.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute]
		public TUserPhoneCallListEnum.TUserPhoneCallListEntry[] UserPhoneCallListEntries;
		
		/// <summary>
		/// Every constructor sets this to an empty array, so any content arrives through the data
		/// contract or direct assignment; the rows behind its bound entries are deleted by
		/// UpdateDataSet and Delete.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute]
		public TUserPhoneCallListEnum.TUserPhoneCallListEntry[] UserPhoneCallListDeletedEntries;
		
		/// <summary>
		/// Leaves both arrays null; they must be assigned before UpdateDataSet, Delete or
		/// SetForeignKey, which index them without null checks.
		/// </summary>
		public TUserPhoneCallListEnum()
		{
		}
		
		// Constructor for update
		public TUserPhoneCallListEnum(DataSetPhoneCalls dataSet) : 
				this(dataSet, true)
		{
		}
		
		/// <summary>
		/// forUpdate true binds every row through DataRowStore; false yields entries with
		/// Guid.Empty, which UpdateDataSet treats as new rows. Entry i is built from
		/// UserPhoneCallList.Rows[i].
		/// </summary>
		public TUserPhoneCallListEnum(DataSetPhoneCalls dataSet, bool forUpdate)
		{
			int i;
			// Retrieve data
			for(i=0; (i < dataSet.UserPhoneCallList.Rows.Count); i=(i + 1))
			{
				this.objectList.Add(new TUserPhoneCallListEnum.TUserPhoneCallListEntry(((DataSetPhoneCalls.UserPhoneCallListRow)(dataSet.UserPhoneCallList.Rows[i])), forUpdate));
			}
			// Create array
			UserPhoneCallListEntries = new TUserPhoneCallListEnum.TUserPhoneCallListEntry[this.objectList.Count];
			// Convert ArrayList to array
			for(i=0; (i < this.objectList.Count); i=(i + 1))
			{
				// objectList, inherited from TEnum, only stages the entries; the typed array is
				// the member that gets serialized.
				UserPhoneCallListEntries[i] = ((TUserPhoneCallListEnum.TUserPhoneCallListEntry)(this.objectList[i]));
			}
			UserPhoneCallListDeletedEntries = new TUserPhoneCallListEnum.TUserPhoneCallListEntry[0];
		}
		
		// Constructor for getting a list
		public TUserPhoneCallListEnum(DataRow[] rows)
		{
			int i;
			// The one-argument entry constructor calls Init with forUpdate true, so these entries
			// are bound. A row from another table fails the cast with InvalidCastException.
			for(i=0; (i < rows.Length); i=(i + 1))
			{
				this.objectList.Add(new TUserPhoneCallListEnum.TUserPhoneCallListEntry(((DataSetPhoneCalls.UserPhoneCallListRow)(rows[i]))));
			}
			// Create array
			UserPhoneCallListEntries = new TUserPhoneCallListEnum.TUserPhoneCallListEntry[this.objectList.Count];
			// Convert ArrayList to array
			for(i=0; (i < this.objectList.Count); i=(i + 1))
			{
				UserPhoneCallListEntries[i] = ((TUserPhoneCallListEnum.TUserPhoneCallListEntry)(this.objectList[i]));
			}
			UserPhoneCallListDeletedEntries = new TUserPhoneCallListEnum.TUserPhoneCallListEntry[0];
		}
		
		// Constructor for getting a list
		public TUserPhoneCallListEnum(DataRow[] rows, bool forUpdate)
		{
			int i;
			// For example, two rows with forUpdate false give two unbound entries, and a later
			// UpdateDataSet appends two new rows to its data set.
			for(i=0; (i < rows.Length); i=(i + 1))
			{
				this.objectList.Add(new TUserPhoneCallListEnum.TUserPhoneCallListEntry(((DataSetPhoneCalls.UserPhoneCallListRow)(rows[i])), forUpdate));
			}
			// Create array
			UserPhoneCallListEntries = new TUserPhoneCallListEnum.TUserPhoneCallListEntry[this.objectList.Count];
			// Convert ArrayList to array
			for(i=0; (i < this.objectList.Count); i=(i + 1))
			{
				UserPhoneCallListEntries[i] = ((TUserPhoneCallListEnum.TUserPhoneCallListEntry)(this.objectList[i]));
			}
			UserPhoneCallListDeletedEntries = new TUserPhoneCallListEnum.TUserPhoneCallListEntry[0];
		}
		
		/// <summary>
		/// Only unbound entries go into ds; a bound entry is updated in whichever data set its
		/// stored row belongs to.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetPhoneCalls ds)
		{
			for(int i=0; i < UserPhoneCallListEntries.Length; i=(i + 1))
			{
				// Guid.Empty marks an entry never registered in DataRowStore, so CreateDataRow
				// builds a new row from its fields.
				if (UserPhoneCallListEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					UserPhoneCallListEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// Called only for its effect: ExecuteChanges copies the entry's fields into
					// the bound row, or SDBConcurrencyException is thrown if that row is detached.
					UserPhoneCallListEntries[i].GetBoundDataRow();
				}
			}
			for(int i=0; i < UserPhoneCallListDeletedEntries.Length; i=(i + 1))
			{
				// A deleted entry without a row id never had a stored row, so it is skipped.
				if (!UserPhoneCallListDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					UserPhoneCallListDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Calls each entry's Delete without the Guid.Empty test that UpdateDataSet makes, and each
		/// entry's Delete looks its row up in DataRowStore, so every entry in both arrays must be
		/// bound.
		/// </summary>
		public virtual void Delete()
		{
			for(int i=0; i < UserPhoneCallListEntries.Length; i=(i + 1))
			{
				UserPhoneCallListEntries[i].Delete();
			}
			for(int i=0; i < UserPhoneCallListDeletedEntries.Length; i=(i + 1))
			{
				UserPhoneCallListDeletedEntries[i].Delete();
			}
		}
		
		/// <summary>
		/// The entry's SetForeignKey has an empty body, so this loop leaves every field as it is;
		/// UserID comes only from Init or direct assignment.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for(int i=0; i < UserPhoneCallListEntries.Length; i=(i + 1))
			{
				UserPhoneCallListEntries[i].SetForeignKey();
			}
		}
		
		// Wrapping of an UserPhoneCallList entry
		[System.Runtime.Serialization.DataContractAttribute()]
		public class TUserPhoneCallListEntry
		{
			/// <summary>
			/// Handle returned by DataRowStore.Add; Guid.Empty means unbound, which makes
			/// UpdateDataSet add the entry as a new row.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.Guid m_DataRowId;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public int m_IpPbxPhoneCallID;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_IpPbxPhoneCallID_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public int m_UserID;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_UserID_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public string m_CallingNumber;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_CallingNumber_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public string m_CallingName;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_CallingName_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public short m_State;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_State_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.DateTime m_DateTime;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_DateTime_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_Viewed;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_Viewed_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public short m_CallbackState;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_CallbackState_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public string m_CalledNumber;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_CalledNumber_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public string m_CalledName;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_CalledName_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public string m_ConnectedName;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_ConnectedName_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public string m_ConnectedNumber;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_ConnectedNumber_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.DateTime m_StartTime;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_StartTime_Is_Null;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.DateTime m_EndTime;
			
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_EndTime_Is_Null;
			
			public TUserPhoneCallListEntry()
			{
			}
			
			// Constructor for unbound data
			public TUserPhoneCallListEntry(DataSetPhoneCalls.UserPhoneCallListRow dataRow)
			{
				Init(dataRow);
			}
			
			// Constructor for unbound data or the purpose of update
			public TUserPhoneCallListEntry(DataSetPhoneCalls.UserPhoneCallListRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			
			public virtual void Init(DataSetPhoneCalls.UserPhoneCallListRow dataRow)
			{
				Init(dataRow, true);
			}
			
			public virtual void Init(DataSetPhoneCalls.UserPhoneCallListRow dataRow, bool forUpdate)
			{
				// Registering yields the Guid that GetBoundDataRow, GetBoundDataSet and Delete
				// later use to find this row again.
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = System.Guid.Empty;
				// IpPbxPhoneCallID, UserID, State, DateTime and Viewed are read without a null
				// test; CreateDataRow and ExecuteChanges also write them unconditionally.
				this.m_IpPbxPhoneCallID = dataRow.IpPbxPhoneCallID;
				
				this.m_UserID = dataRow.UserID;
				
				// For each nullable column the flag is stored first and the value is read only
				// when the column is not null. A null column therefore leaves the field at its
				// previous value: null for a string, 0 for a short or DateTime.MinValue for a
				// fresh entry.
				this.m_CallingNumber_Is_Null = dataRow.IsCallingNumberNull();
				if ((dataRow.IsCallingNumberNull() == false))
				{
					this.m_CallingNumber = dataRow.CallingNumber;
				}
				this.m_CallingName_Is_Null = dataRow.IsCallingNameNull();
				if ((dataRow.IsCallingNameNull() == false))
				{
					this.m_CallingName = dataRow.CallingName;
				}
				this.m_State = dataRow.State;
				
				this.m_DateTime = dataRow.DateTime;
				
				this.m_Viewed = dataRow.Viewed;
				
				this.m_CallbackState_Is_Null = dataRow.IsCallbackStateNull();
				if ((dataRow.IsCallbackStateNull() == false))
				{
					this.m_CallbackState = dataRow.CallbackState;
				}
				this.m_CalledNumber_Is_Null = dataRow.IsCalledNumberNull();
				if ((dataRow.IsCalledNumberNull() == false))
				{
					this.m_CalledNumber = dataRow.CalledNumber;
				}
				this.m_CalledName_Is_Null = dataRow.IsCalledNameNull();
				if ((dataRow.IsCalledNameNull() == false))
				{
					this.m_CalledName = dataRow.CalledName;
				}
				this.m_ConnectedName_Is_Null = dataRow.IsConnectedNameNull();
				if ((dataRow.IsConnectedNameNull() == false))
				{
					this.m_ConnectedName = dataRow.ConnectedName;
				}
				this.m_ConnectedNumber_Is_Null = dataRow.IsConnectedNumberNull();
				if ((dataRow.IsConnectedNumberNull() == false))
				{
					this.m_ConnectedNumber = dataRow.ConnectedNumber;
				}
				this.m_StartTime_Is_Null = dataRow.IsStartTimeNull();
				if ((dataRow.IsStartTimeNull() == false))
				{
					this.m_StartTime = dataRow.StartTime;
				}
				// For a null StartTime or EndTime the field keeps DateTime.MinValue in a fresh
				// entry, so only the flag tells a null apart from a real value.
				this.m_EndTime_Is_Null = dataRow.IsEndTimeNull();
				if ((dataRow.IsEndTimeNull() == false))
				{
					this.m_EndTime = dataRow.EndTime;
				}
			}
			
			// Update DataSet
			public virtual DataSetPhoneCalls.UserPhoneCallListRow CreateDataRow(DataSetPhoneCalls.UserPhoneCallListDataTable dataTable)
			{
				// Create new DataRow
				DataSetPhoneCalls.UserPhoneCallListRow dataRow = dataTable.NewUserPhoneCallListRow();
				// Set data
				dataRow.IpPbxPhoneCallID = this.m_IpPbxPhoneCallID;
				
				// The row comes from NewUserPhoneCallListRow and is not added to the table here;
				// AddToDataSet adds it, and GetUnboundDataRow leaves it detached.
				dataRow.UserID = this.m_UserID;
				
				// Each nullable column follows its flag: a true flag stores DBNull through the
				// matching Set...Null method, and otherwise the field is written. For example,
				// m_CallbackState_Is_Null false with m_CallbackState 2 stores 2.
				if ((this.m_CallingNumber_Is_Null == true))
				{
					dataRow.SetCallingNumberNull();
				}
				else
				{
					dataRow.CallingNumber = this.m_CallingNumber;
				}
				if ((this.m_CallingName_Is_Null == true))
				{
					dataRow.SetCallingNameNull();
				}
				else
				{
					dataRow.CallingName = this.m_CallingName;
				}
				dataRow.State = this.m_State;
				
				dataRow.DateTime = this.m_DateTime;
				
				dataRow.Viewed = this.m_Viewed;
				
				if ((this.m_CallbackState_Is_Null == true))
				{
					dataRow.SetCallbackStateNull();
				}
				else
				{
					dataRow.CallbackState = this.m_CallbackState;
				}
				if ((this.m_CalledNumber_Is_Null == true))
				{
					dataRow.SetCalledNumberNull();
				}
				else
				{
					dataRow.CalledNumber = this.m_CalledNumber;
				}
				if ((this.m_CalledName_Is_Null == true))
				{
					dataRow.SetCalledNameNull();
				}
				else
				{
					dataRow.CalledName = this.m_CalledName;
				}
				if ((this.m_ConnectedName_Is_Null == true))
				{
					dataRow.SetConnectedNameNull();
				}
				else
				{
					dataRow.ConnectedName = this.m_ConnectedName;
				}
				if ((this.m_ConnectedNumber_Is_Null == true))
				{
					dataRow.SetConnectedNumberNull();
				}
				else
				{
					dataRow.ConnectedNumber = this.m_ConnectedNumber;
				}
				if ((this.m_StartTime_Is_Null == true))
				{
					dataRow.SetStartTimeNull();
				}
				else
				{
					dataRow.StartTime = this.m_StartTime;
				}
				if ((this.m_EndTime_Is_Null == true))
				{
					dataRow.SetEndTimeNull();
				}
				else
				{
					dataRow.EndTime = this.m_EndTime;
				}
				return dataRow;
			}
			
			/// <summary>
			/// Passes SetNull true, so null fields in the entry clear the matching values in the
			/// row.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetPhoneCalls.UserPhoneCallListRow dataRow)
			{
				// Forward to FW interface
				ExecuteChanges(ref dataRow, true);
			}
			
			// Update DataSet
			internal virtual void ExecuteChanges(ref DataSetPhoneCalls.UserPhoneCallListRow dataRow, bool SetNull)
			{
				// Get DataSet
				DataSetPhoneCalls dataSet = ((DataSetPhoneCalls)(dataRow.Table.DataSet));
				// Each column is written only when its value differs from the row's, so unchanged
				// columns are not assigned. Strings compare ordinally and case sensitively, and
				// DateTime values compare by ticks without regard to Kind.
				try
				{
					// Set data
					if ((this.m_IpPbxPhoneCallID.Equals(dataRow.IpPbxPhoneCallID) == false))
					{
						dataRow.IpPbxPhoneCallID = this.m_IpPbxPhoneCallID;
					}
					if ((this.m_UserID.Equals(dataRow.UserID) == false))
					{
						dataRow.UserID = this.m_UserID;
					}
					// Nullable columns take one of three paths. An entry value that is set is
					// written when the row is null or differs. A null entry clears a non-null row
					// only when SetNull is true. Null in both leaves the row alone. For example,
					// m_CallingNumber_Is_Null true, a row holding a number and SetNull false keep
					// the row's number.
					if ((this.m_CallingNumber_Is_Null == false))
					{
						if (((dataRow.IsCallingNumberNull() == true) 
									|| (this.m_CallingNumber.Equals(dataRow.CallingNumber) == false)))
						{
							dataRow.CallingNumber = this.m_CallingNumber;
						}
					}
					else
					{
						if ((dataRow.IsCallingNumberNull() == false))
						{
							if ((SetNull == true))
							{
								dataRow.SetCallingNumberNull();
							}
						}
					}
					if ((this.m_CallingName_Is_Null == false))
					{
						if (((dataRow.IsCallingNameNull() == true) 
									|| (this.m_CallingName.Equals(dataRow.CallingName) == false)))
						{
							dataRow.CallingName = this.m_CallingName;
						}
					}
					else
					{
						if ((dataRow.IsCallingNameNull() == false))
						{
							if ((SetNull == true))
							{
								dataRow.SetCallingNameNull();
							}
						}
					}
					if ((this.m_State.Equals(dataRow.State) == false))
					{
						dataRow.State = this.m_State;
					}
					if ((this.m_DateTime.Equals(dataRow.DateTime) == false))
					{
						dataRow.DateTime = this.m_DateTime;
					}
					if ((this.m_Viewed.Equals(dataRow.Viewed) == false))
					{
						dataRow.Viewed = this.m_Viewed;
					}
					if ((this.m_CallbackState_Is_Null == false))
					{
						if (((dataRow.IsCallbackStateNull() == true) 
									|| (this.m_CallbackState.Equals(dataRow.CallbackState) == false)))
						{
							dataRow.CallbackState = this.m_CallbackState;
						}
					}
					else
					{
						if ((dataRow.IsCallbackStateNull() == false))
						{
							if ((SetNull == true))
							{
								dataRow.SetCallbackStateNull();
							}
						}
					}
					if ((this.m_CalledNumber_Is_Null == false))
					{
						if (((dataRow.IsCalledNumberNull() == true) 
									|| (this.m_CalledNumber.Equals(dataRow.CalledNumber) == false)))
						{
							dataRow.CalledNumber = this.m_CalledNumber;
						}
					}
					else
					{
						if ((dataRow.IsCalledNumberNull() == false))
						{
							if ((SetNull == true))
							{
								dataRow.SetCalledNumberNull();
							}
						}
					}
					if ((this.m_CalledName_Is_Null == false))
					{
						if (((dataRow.IsCalledNameNull() == true) 
									|| (this.m_CalledName.Equals(dataRow.CalledName) == false)))
						{
							dataRow.CalledName = this.m_CalledName;
						}
					}
					else
					{
						if ((dataRow.IsCalledNameNull() == false))
						{
							if ((SetNull == true))
							{
								dataRow.SetCalledNameNull();
							}
						}
					}
					if ((this.m_ConnectedName_Is_Null == false))
					{
						if (((dataRow.IsConnectedNameNull() == true) 
									|| (this.m_ConnectedName.Equals(dataRow.ConnectedName) == false)))
						{
							dataRow.ConnectedName = this.m_ConnectedName;
						}
					}
					else
					{
						if ((dataRow.IsConnectedNameNull() == false))
						{
							if ((SetNull == true))
							{
								dataRow.SetConnectedNameNull();
							}
						}
					}
					if ((this.m_ConnectedNumber_Is_Null == false))
					{
						if (((dataRow.IsConnectedNumberNull() == true) 
									|| (this.m_ConnectedNumber.Equals(dataRow.ConnectedNumber) == false)))
						{
							dataRow.ConnectedNumber = this.m_ConnectedNumber;
						}
					}
					else
					{
						if ((dataRow.IsConnectedNumberNull() == false))
						{
							if ((SetNull == true))
							{
								dataRow.SetConnectedNumberNull();
							}
						}
					}
					if ((this.m_StartTime_Is_Null == false))
					{
						// A StartTime differing by a single tick counts as a change and is
						// written.
						if (((dataRow.IsStartTimeNull() == true) 
									|| (this.m_StartTime.Equals(dataRow.StartTime) == false)))
						{
							dataRow.StartTime = this.m_StartTime;
						}
					}
					else
					{
						if ((dataRow.IsStartTimeNull() == false))
						{
							if ((SetNull == true))
							{
								dataRow.SetStartTimeNull();
							}
						}
					}
					if ((this.m_EndTime_Is_Null == false))
					{
						if (((dataRow.IsEndTimeNull() == true) 
									|| (this.m_EndTime.Equals(dataRow.EndTime) == false)))
						{
							dataRow.EndTime = this.m_EndTime;
						}
					}
					else
					{
						if ((dataRow.IsEndTimeNull() == false))
						{
							if ((SetNull == true))
							{
								dataRow.SetEndTimeNull();
							}
						}
					}
				}
				catch (Exception e)
				{
					// Roll back changes, if an exception occur during processing
					if ((dataRow != null))
					{
						// RejectChanges reverts the whole row to its last accepted values,
						// including columns set earlier in this call; throw then rethrows the
						// original exception with its stack.
						dataRow.RejectChanges();
					}
					throw;
				}
			}
			
			public virtual DataSetPhoneCalls.UserPhoneCallListRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
			
			public virtual DataSetPhoneCalls.UserPhoneCallListRow GetBoundDataRow(bool applyChanges)
			{
				// Get the DataRow
				DataSetPhoneCalls.UserPhoneCallListRow dataRow = ((DataSetPhoneCalls.UserPhoneCallListRow)(DataRowStore.Instance[this.m_DataRowId].dataRow));
				// Test, if the DataRow is still valid
				if ((dataRow.RowState == System.Data.DataRowState.Detached))
				{
					// A detached row is no longer in any table, so the entry's handle no longer
					// points at live data.
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TUserPhoneCallListEntry is no longer valid.", false);
				}
				// A row already marked Deleted skips ExecuteChanges, because ADO.NET throws when
				// values of a deleted row are read or set.
				if (((applyChanges == true) 
								&& (dataRow.RowState != System.Data.DataRowState.Deleted)))
				{
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}
			
			public virtual DataSetPhoneCalls GetBoundDataSet()
			{
				try
				{
					// Any exception while resolving the stored row, its table or its data set is
					// reported as SDBConcurrencyException.
					return ((DataSetPhoneCalls)(DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
				}
				catch (Exception ex)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TUserPhoneCallListEntry is no longer valid.", false);
				}
			}
			
			public virtual DataSetPhoneCalls.UserPhoneCallListRow GetUnboundDataRow()
			{
				// Creates a fresh data set on each call; the row is built against its table but
				// never added, so it stays Detached and is not registered in DataRowStore.
				DataSetPhoneCalls dataSet = new DataSetPhoneCalls();
				return this.CreateDataRow(dataSet.UserPhoneCallList);
			}
			
			public virtual DataSetPhoneCalls.UserPhoneCallListRow AddToDataSet(ref DataSetPhoneCalls dataSet)
			{
				DataSetPhoneCalls.UserPhoneCallListRow dataRow = this.CreateDataRow(dataSet.UserPhoneCallList);
				// The row enters the Added state; m_DataRowId stays as it was, and the row is not
				// registered in DataRowStore.
				dataSet.UserPhoneCallList.AddUserPhoneCallListRow(dataRow);
				return dataRow;
			}
			
			public virtual void Delete()
			{
				// GetBoundDataRow() first applies this entry's values unless the row is already
				// Deleted; DataRow.Delete then detaches a row in the Added state and marks any
				// other row as Deleted.
				this.GetBoundDataRow().Delete();
			}
			
			/// <summary>
			/// Has no body; the list's SetForeignKey calls it once for each live entry, and nothing
			/// changes.
			/// </summary>
			public virtual void SetForeignKey()
			{
			}
		}
	}
}
