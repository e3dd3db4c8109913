/*
 * Wraps the rows of the UserEmailAddresses table of a DataSetUser as serializable entries and
 * writes their edits back. Each TUserEmailAddressesEntry copies EntryID, UserID, Address and Type
 * from its row, and when forUpdate is true it also stores the row in DataRowStore under a Guid.
 * UpdateDataSet adds entries without a Guid as new rows of the target data set and updates the
 * stored rows of the others, then deletes the stored rows of entries in
 * UserEmailAddressesDeletedEntries. Unlike the substituted-number entries, these entries read and
 * write every column without checking for nulls.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using System.Xml.Serialization;

using LanvaNex.Datamanager;
using RenviLix;
using SWConfigDataSharedLib.Exceptions;

using SWConfigDataSharedLib;


namespace RenviLix.Transport.Users
{
	[DataContract]
	public class TUserEmailAddressesEnum : TEnum
	{
		[DataMember]
		public TUserEmailAddressesEntry[] UserEmailAddressesEntries;
		[DataMember]
		public TUserEmailAddressesEntry[] UserEmailAddressesDeletedEntries;

		#region Constructors
		public TUserEmailAddressesEnum() : base()
		{
		}

		public TUserEmailAddressesEnum(DataSetUser dataSet) : this(dataSet, true)
		{
		}

		/// <summary>
		/// Entries are collected in the inherited objectList and then copied into the array.
		/// UserEmailAddressesDeletedEntries starts empty, so nothing is deleted by UpdateDataSet
		/// until entries are placed there.
		/// </summary>
		public TUserEmailAddressesEnum(DataSetUser dataSet, bool forUpdate) : base()
		{
			for(int count = 0; count < dataSet.UserEmailAddresses.Rows.Count; count++)
			{
				objectList.Add(new TUserEmailAddressesEntry((DataSetUser.UserEmailAddressesRow)dataSet.UserEmailAddresses.Rows[count], forUpdate));
			}
			UserEmailAddressesEntries = new TUserEmailAddressesEntry[objectList.Count];
			for(int count = 0; count < objectList.Count; count++)
			{
				UserEmailAddressesEntries[count] = (TUserEmailAddressesEntry)objectList[count];
			}
			UserEmailAddressesDeletedEntries = new TUserEmailAddressesEntry[0];
		}

		/// <summary>
		/// Uses the one-argument entry constructor, so forUpdate is true and each row is registered
		/// in DataRowStore. A row of another table fails the cast with InvalidCastException.
		/// </summary>
		public TUserEmailAddressesEnum(DataRow[] rows) : base()
		{
			for(int count = 0; count < rows.Length; count++)
			{
				objectList.Add(new TUserEmailAddressesEntry((DataSetUser.UserEmailAddressesRow)rows[count]));
			}
			UserEmailAddressesEntries = new TUserEmailAddressesEntry[objectList.Count];
			for(int count = 0; count < objectList.Count; count++)
			{
				UserEmailAddressesEntries[count] = (TUserEmailAddressesEntry)objectList[count];
			}
			UserEmailAddressesDeletedEntries = new TUserEmailAddressesEntry[0];
		}

		public TUserEmailAddressesEnum(DataRow[] rows, bool forUpdate) : base()
		{
			for(int count = 0; count < rows.Length; count++)
			{
				objectList.Add(new TUserEmailAddressesEntry((DataSetUser.UserEmailAddressesRow)rows[count], forUpdate));
			}
			UserEmailAddressesEntries = new TUserEmailAddressesEntry[objectList.Count];
			for(int count = 0; count < objectList.Count; count++)
			{
				UserEmailAddressesEntries[count] = (TUserEmailAddressesEntry)objectList[count];
			}
			UserEmailAddressesDeletedEntries = new TUserEmailAddressesEntry[0];
		}
		#endregion


		#region Methods

		/// <summary>
		/// Example: two entries, the first with an empty Guid and the second bound, give one row
		/// added to ds and one stored row updated in place through GetBoundDataRow.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetUser ds)
		{
			for(int count = 0; count < this.UserEmailAddressesEntries.Length; count++)
			{
				if (UserEmailAddressesEntries[count].m_DataRowId.Equals(Guid.Empty))
				{
					UserEmailAddressesEntries[count].AddToDataSet(ref ds);
				}
				else
				{
					// Called only for its side effect of running ExecuteChanges on the stored row.
					// It throws SDBConcurrencyException if that row is detached.
					UserEmailAddressesEntries[count].GetBoundDataRow();
				}
			}
			for(int count = 0; count < this.UserEmailAddressesDeletedEntries.Length; count++)
			{
				if (!UserEmailAddressesDeletedEntries[count].m_DataRowId.Equals(Guid.Empty))
				{
					UserEmailAddressesDeletedEntries[count].Delete();
				}
			}
		}

		/// <summary>
		/// Entries with an empty id have no row in DataRowStore and are skipped.
		/// </summary>
		public virtual void Delete()
		{
			for(int count = 0; count < this.UserEmailAddressesEntries.Length; count++)
			{
				if (!UserEmailAddressesEntries[count].m_DataRowId.Equals(Guid.Empty))
				{
					UserEmailAddressesEntries[count].Delete();
				}
			}
			for(int count = 0; count < this.UserEmailAddressesDeletedEntries.Length; count++)
			{
				if (!UserEmailAddressesDeletedEntries[count].m_DataRowId.Equals(Guid.Empty))
				{
					UserEmailAddressesDeletedEntries[count].Delete();
				}
			}
		}

		/// <summary>
		/// Deleted entries are not touched and keep their previous UserID.
		/// </summary>
		public virtual void SetForeignKey(int valueUserID)
			{
			for(int count = 0; count < this.UserEmailAddressesEntries.Length; count++)
				{
				this.UserEmailAddressesEntries[count].SetForeignKey(valueUserID);
				}
			}
		#endregion
		#region Nested Classes

		[DataContract]
		public class TUserEmailAddressesEntry
		{
			#region Member Variables
			/// <summary>
			/// Guid under which DataRowStore holds the source row; Guid.Empty marks an entry that
			/// was never registered.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;
			[DataMember]
			public int m_EntryID;
			[DataMember]
			public bool m_EntryID_Is_Null = false;
			[DataMember]
			public int m_UserID;
			[DataMember]
			public bool m_UserID_Is_Null = false;
			[DataMember]
			public string m_Address;
			[DataMember]
			public bool m_Address_Is_Null = false;
			[DataMember]
			public short m_Type;
			[DataMember]
			public bool m_Type_Is_Null = false;
			#endregion


			#region Constructors

			public TUserEmailAddressesEntry() : base ()
			{
			}

			public TUserEmailAddressesEntry(DataSetUser.UserEmailAddressesRow dataRow) : this (dataRow, true)
			{
				
			}

			public TUserEmailAddressesEntry(DataSetUser.UserEmailAddressesRow dataRow, bool forUpdate) :base ()
			{
				Init(dataRow, forUpdate);
			}
			#endregion

			#region Methods
			public virtual void Init(DataSetUser.UserEmailAddressesRow dataRow)
			{
				this.Init(dataRow, true);
			}

			public virtual void Init(DataSetUser.UserEmailAddressesRow dataRow, bool forUpdate)
			{
				if (forUpdate)
				{
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					this.m_DataRowId = Guid.Empty;
				}
				// The columns are read directly, so a null column in the row throws
				// StrongTypingException. EntryID is kept on the entry but CreateDataRow does not
				// copy it into new rows.
				this.m_EntryID  = dataRow.EntryID;
			
				this.m_UserID  = dataRow.UserID;
			
				this.m_Address  = dataRow.Address;
			
				this.m_Type  = dataRow.Type;
			
			}



			/// <summary>
			/// Returns a row that belongs to dataTable but is not yet in its Rows collection.
			/// </summary>
			public virtual DataSetUser.UserEmailAddressesRow CreateDataRow(DataSetUser.UserEmailAddressesDataTable dataTable)
			{
				DataSetUser.UserEmailAddressesRow dataRow = dataTable.NewUserEmailAddressesRow();
				dataRow.UserID = this.m_UserID;
				dataRow.Address = this.m_Address;
				dataRow.Type = this.m_Type;
				return dataRow;
			}

			internal virtual void ExecuteChanges(ref DataSetUser.UserEmailAddressesRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// SetNull is accepted but not consulted here. Each column is assigned only when its
			/// value differs from the row's.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetUser.UserEmailAddressesRow dataRow, bool SetNull)
			{
				DataSetUser dataSet = ((DataSetUser)dataRow.Table.DataSet);
				try
				{
					if (!this.m_UserID.Equals(dataRow.UserID))
					{
						dataRow.UserID = this.m_UserID;
					}
					if (!this.m_Address.Equals(dataRow.Address))
					{
						dataRow.Address = this.m_Address;
					}
					if (!this.m_Type.Equals(dataRow.Type))
					{
						dataRow.Type = this.m_Type;
					}
				}
				catch(System.Exception)
				{
					// RejectChanges reverts all uncommitted changes on the row, including earlier
					// ones, and the exception is rethrown.
					if(dataRow != null)
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}

			public virtual DataSetUser.UserEmailAddressesRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			public virtual DataSetUser.UserEmailAddressesRow GetBoundDataRow(bool applyChanges)
			{
				DataSetUser.UserEmailAddressesRow dataRow    = (DataSetUser.UserEmailAddressesRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TUserEmailAddressesEntry is no longer valid.", false);
				}
				// Deleted rows are returned as they are, because writing to a deleted row throws.
				if (applyChanges && dataRow.RowState != DataRowState.Deleted)
				{
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}

			public virtual DataSetUser GetBoundDataSet()
			{
				try
				{
					return (DataSetUser) DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch (System.Exception)
				{
					throw new SDBConcurrencyException("TUserEmailAddressesEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// The row is built against a new, separate data set and is never added to its table.
			/// </summary>
			public virtual DataSetUser.UserEmailAddressesRow  GetUnboundDataRow()
			{
				DataSetUser dataSet = new DataSetUser();
				return CreateDataRow(dataSet.UserEmailAddresses);
			}

			public virtual DataSetUser.UserEmailAddressesRow  AddToDataSet(ref DataSetUser dataSet)
			{
				DataSetUser.UserEmailAddressesRow dataRow    = CreateDataRow(dataSet.UserEmailAddresses);
				dataSet.UserEmailAddresses.AddUserEmailAddressesRow(dataRow);
				return dataRow;
			}

			public virtual void Delete()
			{
				// Current field values are written before the row is deleted. An Added row becomes
				// detached, so using this entry's Guid again throws SDBConcurrencyException.
				GetBoundDataRow().Delete();
			}

			/// <summary>
			/// Only the field changes; the row takes the new UserID when ExecuteChanges or
			/// CreateDataRow next runs.
			/// </summary>
			public virtual void SetForeignKey(int valueUserID)
			{
				this.m_UserID = valueUserID;
			}

			#endregion

		}
		#endregion
	}
}
