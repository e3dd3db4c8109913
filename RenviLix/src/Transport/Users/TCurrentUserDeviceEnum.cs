/*
 * Turns the rows of the CurrentUserDevices table of a DataSetUser into serializable entries and
 * writes edits back to them later. Each entry copies the row's columns into public fields. When an
 * entry is built for update, it also registers its source row in DataRowStore.Instance and keeps
 * the returned Guid in m_DataRowId; Guid.Empty marks an entry with no bound row. UpdateDataSet
 * adds unbound entries as new rows, pushes field values into bound rows, and deletes the rows
 * listed in CurrentUserDevicesDeletedEntries. A bound row must still be in its table when its
 * entry is applied, because a detached row raises a concurrency exception.
 */
using System;
using System.Data;
using LanvaNex.Datamanager;
using System.Runtime.Serialization;


namespace RenviLix.Transport.Users
{
	/// <summary>
	/// Both arrays are serialized. UpdateDataSet reads new or edited entries from the first array
	/// and rows to remove from the second.
	/// </summary>
	[DataContract]
	public  class TCurrentUserDeviceEnum:TEnum
	{
		[DataMember]
		public TCurrentUserDeviceEntry[] CurrentUserDevicesEntries;
		[DataMember]
		public TCurrentUserDeviceEntry[] CurrentUserDevicesDeletedEntries;
		/// <summary>
		/// Leaves both arrays null, so a caller must assign them before calling UpdateDataSet,
		/// Delete or SetForeignKey, which read them without a null check.
		/// </summary>
		public TCurrentUserDeviceEnum()
			: base()
		{
		}
		//! enum constructor
		public TCurrentUserDeviceEnum(DataSetUser dataSet)
			: this(dataSet, true)
		{
		}
		//! enum constructor
		public TCurrentUserDeviceEnum(DataSetUser dataSet, bool forUpdate)
		{
			// Entries are collected in the inherited objectList and then copied into a typed
			// array. With forUpdate false, every entry gets Guid.Empty, so a later UpdateDataSet
			// adds them as new rows instead of editing the originals.
			for (int i = 0; i < dataSet.CurrentUserDevices.Rows.Count; i++)
			{
				objectList.Add(new TCurrentUserDeviceEntry(((DataSetUser.CurrentUserDevicesRow)(dataSet.CurrentUserDevices).Rows[i]), forUpdate));
			}
			CurrentUserDevicesEntries = new TCurrentUserDeviceEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				CurrentUserDevicesEntries[i] = (TCurrentUserDeviceEntry)objectList[i];
			}
			// Starts with no deleted entries; for example, a table of 3 rows yields 3 entries and
			// a deleted array of length 0.
			CurrentUserDevicesDeletedEntries = new TCurrentUserDeviceEntry[0];  
		}
		//! enum constructor
		public TCurrentUserDeviceEnum(DataRow[] rows) 
		{
			// This overload passes no flag, so each row is registered in the row store as with
			// forUpdate true. Every element must be a CurrentUserDevicesRow, or the cast throws
			// InvalidCastException.
			for (int i = 0; i < rows.Length; i++)
			{
				objectList.Add(new TCurrentUserDeviceEntry(((DataSetUser.CurrentUserDevicesRow)(rows[i]))));
			}
			CurrentUserDevicesEntries = new TCurrentUserDeviceEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				CurrentUserDevicesEntries[i] = (TCurrentUserDeviceEntry)objectList[i];
			}
			CurrentUserDevicesDeletedEntries = new TCurrentUserDeviceEntry[0];  
		}
		//! enum constructor
		public TCurrentUserDeviceEnum(DataRow[] rows, bool forUpdate) 
		{
			for (int i = 0; i < rows.Length; i++)
			{
				objectList.Add(new TCurrentUserDeviceEntry(((DataSetUser.CurrentUserDevicesRow)(rows[i])), forUpdate));
			}
			CurrentUserDevicesEntries = new TCurrentUserDeviceEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				CurrentUserDevicesEntries[i] = (TCurrentUserDeviceEntry)objectList[i];
			}
			CurrentUserDevicesDeletedEntries = new TCurrentUserDeviceEntry[0];  
		}
		/// <summary>
		/// The ds argument is used only for unbound entries. Bound entries write into whatever data
		/// set holds their registered row.
		/// </summary>
		public virtual  void UpdateDataSet(ref DataSetUser ds)
		{
			for (int i = 0; i < CurrentUserDevicesEntries.Length; i++)
			{
				if (CurrentUserDevicesEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					// AddToDataSet does not register the new row, so the entry keeps Guid.Empty
					// and a second UpdateDataSet call would add it again.
					CurrentUserDevicesEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					CurrentUserDevicesEntries[i].GetBoundDataRow(); //!< Apply changes
				}
			}
			// A deleted entry without a key never had a row, so there is nothing to remove.
			for (int i = 0; i < CurrentUserDevicesDeletedEntries.Length; i++)
			{
				if (!CurrentUserDevicesDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					CurrentUserDevicesDeletedEntries[i].Delete();
				}
			}
		}
		/// <summary>
		/// As in UpdateDataSet, entries with empty keys are unbound and skipped.
		/// </summary>
		public virtual  void Delete()
		{
			// Each bound entry is deleted through GetBoundDataRow, which first writes the entry's
			// field values into the row.
			for (int i = 0; i < CurrentUserDevicesEntries.Length; i++)
			{
				if (!CurrentUserDevicesEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					CurrentUserDevicesEntries[i].Delete();
				}
			}
			for (int i = 0; i < CurrentUserDevicesDeletedEntries.Length; i++)
			{
				if (!CurrentUserDevicesDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					CurrentUserDevicesDeletedEntries[i].Delete();
				}
			}
		}
		/// <summary>
		/// Only live entries get the new user ID; deleted entries keep theirs. Rows change only at
		/// the next ExecuteChanges.
		/// </summary>
		public virtual  void SetForeignKey(Int32 valueUserID)
		{
			for (int i = 0; i < CurrentUserDevicesEntries.Length; i++)
			{
				CurrentUserDevicesEntries[i].SetForeignKey(valueUserID);
			}
		}

		#region Persistence support
		#region TEntries

		/// <summary>
		/// Holds one CurrentUserDevices row as serializable fields. The _Is_Null flags are
		/// serialized, but Init, CreateDataRow and ExecuteChanges never read or set them, so every
		/// column is copied as a plain value.
		/// </summary>
		[DataContract]
		public  class TCurrentUserDeviceEntry
		{
			//source table CurrentUserDevices
			//! Persistence CurrentUserDevices Member m_DataRowId
			[DataMember]
  			public System.Guid m_DataRowId;
			//! Persistence CurrentUserDevices Member m_EntryID
			[DataMember]
  			public System.Guid m_EntryID;
			//! Persistence CurrentUserDevices Member m_EntryID_Is_Null
			[DataMember]
  			public bool m_EntryID_Is_Null;
			//! Persistence CurrentUserDevices Member m_UserID
			[DataMember]
  			public System.Int32 m_UserID;
			//! Persistence CurrentUserDevices Member m_UserID_Is_Null
			[DataMember]
  			public bool m_UserID_Is_Null;
			//! Persistence CurrentUserDevices Member m_Version
			[DataMember]
  			public System.String m_Version;
			//! Persistence CurrentUserDevices Member m_Version_Is_Null
			[DataMember]
  			public bool m_Version_Is_Null;
			//! Persistence CurrentUserDevices Member m_IPAddress
			[DataMember]
  			public System.String m_IPAddress;
			//! Persistence CurrentUserDevices Member m_IPAddress_Is_Null
			[DataMember]
  			public bool m_IPAddress_Is_Null;
			//! Persistence CurrentUserDevices Member m_MACAddress
			[DataMember]
  			public System.String m_MACAddress;
			//! Persistence CurrentUserDevices Member m_MACAddress_Is_Null
			[DataMember]
  			public bool m_MACAddress_Is_Null;
			//! Persistence CurrentUserDevices Member m_LoginTime
			[DataMember]
  			public System.DateTime m_LoginTime;
			//! Persistence CurrentUserDevices Member m_LoginTime_Is_Null
			[DataMember]
  			public bool m_LoginTime_Is_Null;
			//! Persistence CurrentUserDevices Member m_DeviceType
			[DataMember]
  			public System.Int32 m_DeviceType;
			//! Persistence CurrentUserDevices Member m_DeviceType_Is_Null
			[DataMember]
  			public bool m_DeviceType_Is_Null;
			//! Persistence CurrentUserDevices Member m_CTIMaster
			[DataMember]
  			public bool m_CTIMaster;
			//! Persistence CurrentUserDevices Member m_CTIMaster_Is_Null
			[DataMember]
  			public bool m_CTIMaster_Is_Null;

			public TCurrentUserDeviceEntry()
			{
			}
			public TCurrentUserDeviceEntry(DataSetUser.CurrentUserDevicesRow dataRow)
			{
				Init(dataRow, true);
			}
			public TCurrentUserDeviceEntry(DataSetUser.CurrentUserDevicesRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			public virtual  void Init(DataSetUser.CurrentUserDevicesRow dataRow)
			{
				Init (dataRow, true);
			}
			/// <summary>
			/// forUpdate chooses between registering the row, which gives a non-empty key so edits
			/// can be written back, and a detached snapshot with Guid.Empty.
			/// </summary>
			public virtual  void Init(DataSetUser.CurrentUserDevicesRow dataRow, bool forUpdate)
			{
				if (forUpdate)
				{
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					m_DataRowId = System.Guid.Empty;
				}
				m_EntryID = ((System.Guid)dataRow.EntryID);
				m_UserID = ((System.Int32)dataRow.UserID);
				m_Version = ((System.String)dataRow.Version);
				m_IPAddress = ((System.String)dataRow.IPAddress);
				m_MACAddress = ((System.String)dataRow.MACAddress);
				m_LoginTime = ((System.DateTime)dataRow.LoginTime);
				m_DeviceType = ((System.Int32)dataRow.DeviceType);
				m_CTIMaster = ((System.Boolean)dataRow.CTIMaster);

			}
			/// <summary>
			/// Builds a row from the table's schema without adding it. AddToDataSet adds it to the
			/// table, while GetUnboundDataRow uses a throwaway data set. EntryID is copied as well,
			/// so the new row keeps the entry's Guid.
			/// </summary>
			public virtual  DataSetUser.CurrentUserDevicesRow CreateDataRow(DataSetUser.CurrentUserDevicesDataTable dataTable)
			{
				DataSetUser.CurrentUserDevicesRow row = dataTable.NewCurrentUserDevicesRow();

				row.EntryID = m_EntryID;
				row.UserID = m_UserID;
				row.Version = m_Version;
				row.IPAddress = m_IPAddress;
				row.MACAddress = m_MACAddress;
				row.LoginTime = m_LoginTime;
				row.DeviceType = m_DeviceType;
				row.CTIMaster = m_CTIMaster;

				return row;
			}
			//internal
			internal virtual  void ExecuteChanges(ref DataSetUser.CurrentUserDevicesRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Writes only the columns whose field value differs from the row; SetNull is not read
			/// here. On any exception, RejectChanges undoes every edit made to the row since its
			/// last AcceptChanges, including edits made before this call, and the exception is
			/// rethrown.
			/// </summary>
			internal virtual  void ExecuteChanges(ref DataSetUser.CurrentUserDevicesRow dataRow, bool SetNull)
			{
				DataSetUser ds = (DataSetUser) dataRow.Table.DataSet;
				try
				{
					if (!this.m_EntryID.Equals(dataRow.EntryID)) {
					dataRow.EntryID = m_EntryID;
				}
				if (!this.m_UserID.Equals(dataRow.UserID)) {
					dataRow.UserID = this.m_UserID;
				}
				if (!this.m_Version.Equals(dataRow.Version)) {
					dataRow.Version = this.m_Version;
				}
				if (!this.m_IPAddress.Equals(dataRow.IPAddress)) {
					dataRow.IPAddress = this.m_IPAddress;
				}
				if (!this.m_MACAddress.Equals(dataRow.MACAddress)) {
					dataRow.MACAddress = this.m_MACAddress;
				}
				if (!this.m_LoginTime.Equals(dataRow.LoginTime)) {
					dataRow.LoginTime = m_LoginTime;
				}
				if (!this.m_DeviceType.Equals(dataRow.DeviceType)) {
					dataRow.DeviceType = this.m_DeviceType;
				}
				if (!this.m_CTIMaster.Equals(dataRow.CTIMaster)) {
					dataRow.CTIMaster = this.m_CTIMaster;
				}
				}
				catch (Exception)
				{
					if (dataRow != null)
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}
			// public
			public virtual  DataSetUser.CurrentUserDevicesRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
			public virtual  DataSetUser.CurrentUserDevicesRow GetBoundDataRow(bool applyChanges)
			{
				// Looks the row up in the store by m_DataRowId. A detached row, one no longer in
				// its table, means the entry is stale.
				DataSetUser.CurrentUserDevicesRow dataRow = (DataSetUser.CurrentUserDevicesRow)((DataRowStore.Instance[m_DataRowId]).dataRow);
				if ((dataRow).RowState == DataRowState.Detached)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TCurrentUserDeviceEntry is no longer valid.", false);
				}
				// A row already marked Deleted is returned unchanged, because writing values to a
				// deleted DataRow throws.
				if (applyChanges && (dataRow).RowState != DataRowState.Deleted)
				{
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}
			public virtual  DataSetUser GetBoundDataSet()
			{
				try
				{
					// Any exception from the lookup or the cast becomes the same concurrency
					// exception that GetBoundDataRow raises for detached rows.
					return (DataSetUser) (DataRowStore.Instance[m_DataRowId].dataRow).Table.DataSet;
				}
				catch (Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TCurrentUserDeviceEntry is no longer valid.", false);
				}
			}

			public virtual  DataSetUser.CurrentUserDevicesRow GetUnboundDataRow()
			{
				DataSetUser ds = new DataSetUser();
				return CreateDataRow(ds.CurrentUserDevices);
			}
			/// <summary>
			/// Returns the added row, but the entry stays unbound; m_DataRowId is not changed.
			/// </summary>
			public virtual  DataSetUser.CurrentUserDevicesRow AddToDataSet(ref DataSetUser dataSet)
			{
				DataSetUser.CurrentUserDevicesRow dataRow = CreateDataRow(dataSet.CurrentUserDevices);
				dataSet.CurrentUserDevices.AddCurrentUserDevicesRow(dataRow);
				return dataRow;
			}
			/// <summary>
			/// Field values are written first, then the row is marked deleted. A row in the Added
			/// state becomes detached, so later GetBoundDataRow calls on this entry throw.
			/// </summary>
			public virtual void Delete()
			{
				(GetBoundDataRow()).Delete();
			}
			public virtual void SetForeignKey(Int32 valueUserID)
			{
				// Changes only the field; the row sees the new value at the next ExecuteChanges.
				m_UserID = valueUserID;
			}
		}

		#endregion
		#endregion
	}
}
