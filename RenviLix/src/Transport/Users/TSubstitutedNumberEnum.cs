/*
 * Wraps the rows of the SubstitutedNumbers table of a DataSetUser as serializable entries and
 * later writes edits back into a data set. A constructor copies each row into a
 * TSubstitutedNumberEntry; with forUpdate true the entry registers its source row in DataRowStore
 * and keeps the returned Guid, otherwise the Guid is empty. UpdateDataSet uses that Guid to choose
 * between adding a new row and pushing the entry's values into the stored row through
 * GetBoundDataRow and ExecuteChanges, then deletes the stored rows of entries in
 * SubstitutedNumbersDeletedEntries. Entries built with forUpdate false are therefore written back
 * as new rows.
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
	public class TSubstitutedNumberEnum : TEnum
	{
		[DataMember]
		public TSubstitutedNumberEntry[] SubstitutedNumbersEntries;
		[DataMember]
		public TSubstitutedNumberEntry[] SubstitutedNumbersDeletedEntries;

		#region Constructors
		public TSubstitutedNumberEnum() : base()
		{
		}

		public TSubstitutedNumberEnum(DataSetUser dataSet) : this(dataSet, true)
		{
		}

		/// <summary>
		/// Entries are gathered in the inherited objectList and then copied into the array.
		/// SubstitutedNumbersDeletedEntries starts empty, so UpdateDataSet deletes nothing until
		/// entries are placed there.
		/// </summary>
		public TSubstitutedNumberEnum(DataSetUser dataSet, bool forUpdate) : base()
		{
			for(int count = 0; count < dataSet.SubstitutedNumbers.Rows.Count; count++)
			{
				objectList.Add(new TSubstitutedNumberEntry((DataSetUser.SubstitutedNumbersRow)dataSet.SubstitutedNumbers.Rows[count], forUpdate));
			}
			SubstitutedNumbersEntries = new TSubstitutedNumberEntry[objectList.Count];
			for(int count = 0; count < objectList.Count; count++)
			{
				SubstitutedNumbersEntries[count] = (TSubstitutedNumberEntry)objectList[count];
			}
			SubstitutedNumbersDeletedEntries = new TSubstitutedNumberEntry[0];
		}

		/// <summary>
		/// Each row is cast to SubstitutedNumbersRow, so a row from another table throws
		/// InvalidCastException. The one-argument entry constructor means every row is registered
		/// in DataRowStore.
		/// </summary>
		public TSubstitutedNumberEnum(DataRow[] rows) : base()
		{
			for(int count = 0; count < rows.Length; count++)
			{
				objectList.Add(new TSubstitutedNumberEntry((DataSetUser.SubstitutedNumbersRow)rows[count]));
			}
			SubstitutedNumbersEntries = new TSubstitutedNumberEntry[objectList.Count];
			for(int count = 0; count < objectList.Count; count++)
			{
				SubstitutedNumbersEntries[count] = (TSubstitutedNumberEntry)objectList[count];
			}
			SubstitutedNumbersDeletedEntries = new TSubstitutedNumberEntry[0];
		}

		public TSubstitutedNumberEnum(DataRow[] rows, bool forUpdate) : base()
		{
			for(int count = 0; count < rows.Length; count++)
			{
				objectList.Add(new TSubstitutedNumberEntry((DataSetUser.SubstitutedNumbersRow)rows[count], forUpdate));
			}
			SubstitutedNumbersEntries = new TSubstitutedNumberEntry[objectList.Count];
			for(int count = 0; count < objectList.Count; count++)
			{
				SubstitutedNumbersEntries[count] = (TSubstitutedNumberEntry)objectList[count];
			}
			SubstitutedNumbersDeletedEntries = new TSubstitutedNumberEntry[0];
		}
		#endregion


		#region Methods

		/// <summary>
		/// Example: with three entries, one having an empty Guid, one new row is added to ds and
		/// the other two are written into their stored rows, which belong to whatever data set they
		/// came from rather than necessarily ds. Deleted entries with an empty Guid never had a
		/// stored row and are skipped.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetUser ds)
		{
			for(int count = 0; count < this.SubstitutedNumbersEntries.Length; count++)
			{
				if (SubstitutedNumbersEntries[count].m_DataRowId.Equals(Guid.Empty))
				{
					SubstitutedNumbersEntries[count].AddToDataSet(ref ds);
				}
				else
				{
					// The returned row is discarded; the call is made so that ExecuteChanges runs.
					// It throws SDBConcurrencyException if the stored row has been detached.
					SubstitutedNumbersEntries[count].GetBoundDataRow();
				}
			}
			for(int count = 0; count < this.SubstitutedNumbersDeletedEntries.Length; count++)
			{
				if (!SubstitutedNumbersDeletedEntries[count].m_DataRowId.Equals(Guid.Empty))
				{
					SubstitutedNumbersDeletedEntries[count].Delete();
				}
			}
		}

		/// <summary>
		/// Delete on an entry goes through GetBoundDataRow, so entries with an empty row id are
		/// skipped.
		/// </summary>
		public virtual void Delete()
		{
			for(int count = 0; count < this.SubstitutedNumbersEntries.Length; count++)
			{
				if (!SubstitutedNumbersEntries[count].m_DataRowId.Equals(Guid.Empty))
				{
					SubstitutedNumbersEntries[count].Delete();
				}
			}
			for(int count = 0; count < this.SubstitutedNumbersDeletedEntries.Length; count++)
			{
				if (!SubstitutedNumbersDeletedEntries[count].m_DataRowId.Equals(Guid.Empty))
				{
					SubstitutedNumbersDeletedEntries[count].Delete();
				}
			}
		}

		/// <summary>
		/// Only live entries receive the key; deleted entries keep their old UserID.
		/// </summary>
		public virtual void SetForeignKey(int valueUserID)
			{
			for(int count = 0; count < this.SubstitutedNumbersEntries.Length; count++)
				{
				this.SubstitutedNumbersEntries[count].SetForeignKey(valueUserID);
				}
			}
		#endregion
		#region Nested Classes

		[DataContract]
		public class TSubstitutedNumberEntry
		{
			#region Member Variables
			/// <summary>
			/// Key into DataRowStore for the row this entry was read from; Guid.Empty means the
			/// entry has no stored row.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;
			[DataMember]
			public int m_SubstitutedNumberID;
			[DataMember]
			public bool m_SubstitutedNumberID_Is_Null = false;
			[DataMember]
			public int m_InternalNumberID;
			[DataMember]
			public bool m_InternalNumberID_Is_Null = false;
			[DataMember]
			public int m_UserID;
			[DataMember]
			public bool m_UserID_Is_Null = false;
			#endregion


			#region Constructors

			public TSubstitutedNumberEntry() : base ()
			{
			}

			public TSubstitutedNumberEntry(DataSetUser.SubstitutedNumbersRow dataRow) : this (dataRow, true)
			{
				
			}

			public TSubstitutedNumberEntry(DataSetUser.SubstitutedNumbersRow dataRow, bool forUpdate) :base ()
			{
				Init(dataRow, forUpdate);
			}
			#endregion

			#region Methods
			public virtual void Init(DataSetUser.SubstitutedNumbersRow dataRow)
			{
				this.Init(dataRow, true);
			}

			public virtual void Init(DataSetUser.SubstitutedNumbersRow dataRow, bool forUpdate)
			{
				if (forUpdate)
				{
					// The store holds the row so that GetBoundDataRow can find it again by this
					// Guid.
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				}
				else
				{
					this.m_DataRowId = Guid.Empty;
				}
				// SubstitutedNumberID is copied but CreateDataRow does not write it, so a new row
				// takes whatever the table supplies for that column.
				this.m_SubstitutedNumberID  = dataRow.SubstitutedNumberID;
			
				this.m_InternalNumberID  = dataRow.InternalNumberID;
			
				// UserID is read only when not null, because a typed row throws
				// StrongTypingException when a null column is read.
				this.m_UserID_Is_Null = dataRow.IsUserIDNull();
				if (!dataRow.IsUserIDNull())
				{
					this.m_UserID  = dataRow.UserID;
				}
			}



			/// <summary>
			/// The row is created against the table but not added to it; AddToDataSet adds it.
			/// </summary>
			public virtual DataSetUser.SubstitutedNumbersRow CreateDataRow(DataSetUser.SubstitutedNumbersDataTable dataTable)
			{
				DataSetUser.SubstitutedNumbersRow dataRow = dataTable.NewSubstitutedNumbersRow();
				dataRow.InternalNumberID = this.m_InternalNumberID;
				if (this.m_UserID_Is_Null)
				{
					dataRow.SetUserIDNull();
				}
				else
				{
					dataRow.UserID = this.m_UserID;
				}
				return dataRow;
			}

			internal virtual void ExecuteChanges(ref DataSetUser.SubstitutedNumbersRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Only columns whose values differ are assigned. With SetNull false, an existing
			/// UserID in the row is kept when the entry's UserID is null.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetUser.SubstitutedNumbersRow dataRow, bool SetNull)
			{
				DataSetUser dataSet = ((DataSetUser)dataRow.Table.DataSet);
				try
				{
					if (!this.m_InternalNumberID.Equals(dataRow.InternalNumberID))
					{
						dataRow.InternalNumberID = this.m_InternalNumberID;
					}
					if (!this.m_UserID_Is_Null)
					{
						if(dataRow.IsUserIDNull()
							|| !this.m_UserID.Equals(dataRow.UserID))
						{
							dataRow.UserID = this.m_UserID;
						}
					}
					else
					{
						if(!dataRow.IsUserIDNull())
						{
							if (SetNull) 
							{
								dataRow.SetUserIDNull();
							}
						}
					}
				}
				catch(System.Exception)
				{
					// RejectChanges rolls back every change made to the row since its last
					// AcceptChanges, not only those from this call, before the exception is
					// rethrown.
					if(dataRow != null)
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}

			public virtual DataSetUser.SubstitutedNumbersRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			public virtual DataSetUser.SubstitutedNumbersRow GetBoundDataRow(bool applyChanges)
			{
				DataSetUser.SubstitutedNumbersRow dataRow    = (DataSetUser.SubstitutedNumbersRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TSubstitutedNumberEntry is no longer valid.", false);
				}
				// A Deleted row is returned without writing values, since setting a column on a
				// deleted row throws.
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
					// Any failure in reaching the row or its data set is reported as
					// SDBConcurrencyException.
					return (DataSetUser) DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch (System.Exception)
				{
					throw new SDBConcurrencyException("TSubstitutedNumberEntry is no longer valid.", false);
				}
			}

			public virtual DataSetUser.SubstitutedNumbersRow  GetUnboundDataRow()
			{
				// The row belongs to a new data set and is not added to that data set's table.
				DataSetUser dataSet = new DataSetUser();
				return CreateDataRow(dataSet.SubstitutedNumbers);
			}

			public virtual DataSetUser.SubstitutedNumbersRow  AddToDataSet(ref DataSetUser dataSet)
			{
				DataSetUser.SubstitutedNumbersRow dataRow    = CreateDataRow(dataSet.SubstitutedNumbers);
				dataSet.SubstitutedNumbers.AddSubstitutedNumbersRow(dataRow);
				return dataRow;
			}

			public virtual void Delete()
			{
				// Pending field values are written first, because GetBoundDataRow() applies
				// changes. A row in the Added state is detached by DataRow.Delete, so a later
				// GetBoundDataRow on this entry throws SDBConcurrencyException.
				GetBoundDataRow().Delete();
			}

			/// <summary>
			/// Sets UserID and clears m_UserID_Is_Null, so the new UserID is written.
			/// </summary>
			public virtual void SetForeignKey(int valueUserID)
			{
				this.m_UserID = valueUserID;
				this.m_UserID_Is_Null = false;
			}

			#endregion

		}
		#endregion
	}
}
