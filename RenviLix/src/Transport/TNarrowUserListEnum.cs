/*
 * Carries the rows of the NarrowUserList table of a DataSetPhoneClient across a data contract and
 * later writes them back. The outer class wraps each row in a TNarrowUserListEntry. Each entry
 * copies the row's columns into public fields, with separate _Is_Null flags for the nullable ones.
 * When built for update, an entry also registers its row in DataRowStore and keeps the returned
 * Guid. UpdateDataSet then routes each entry by that Guid: an empty Guid becomes a new row in the
 * given data set, a set Guid is looked up again and gets its changed fields written back, and
 * entries in the deleted array have their bound rows deleted.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;

namespace RenviLix.Transport
{
	namespace PhoneClient
	{
	[DataContract]
	public class TNarrowUserListEnum : TEnum
	{
		/// <summary>
		/// Live entries; UpdateDataSet inserts or updates one row for each of them.
		/// </summary>
		[DataMember] public TNarrowUserListEntry[] NarrowUserListEntries; 
		/// <summary>
		/// Entries whose rows are to be removed; every row-based constructor below leaves this
		/// empty.
		/// </summary>
		[DataMember] public TNarrowUserListEntry[] NarrowUserListDeletedEntries;
		
		/// <summary>
		/// Leaves both arrays null; they must be assigned before UpdateDataSet, Delete or
		/// SetForeignKey loop over them.
		/// </summary>
		public TNarrowUserListEnum()
			{
			}
		
		/// <summary>
		/// Binds every entry to its row, so a later UpdateDataSet updates rows instead of inserting
		/// them.
		/// </summary>
		public TNarrowUserListEnum(DataSetPhoneClient dataSet) : 
			this(dataSet, true)
			{
			}
		
		public TNarrowUserListEnum(DataSetPhoneClient dataSet, bool forUpdate) 
			{
			// Entries are gathered in the inherited objectList and then copied into a typed array
			// in the same order, so entry i matches row i of the table.
			for(int iCounter = 0; iCounter < dataSet.NarrowUserList.Rows.Count; iCounter++) 
				{
					objectList.Add(new TNarrowUserListEntry((DataSetPhoneClient.NarrowUserListRow) dataSet.NarrowUserList.Rows[iCounter], forUpdate));
					}
			this.NarrowUserListEntries = new TNarrowUserListEntry[objectList.Count];
			for (int jCounter = 0; jCounter < objectList.Count; jCounter++) 
				{
					this.NarrowUserListEntries[jCounter] = (TNarrowUserListEntry) objectList[jCounter];
					}
			// An empty array rather than null lets the deleted-entries loops run zero times.
			this.NarrowUserListDeletedEntries = new TNarrowUserListEntry[0];
			}
		
		/// <summary>
		/// Same as the data-set constructor but over rows the caller picks, always bound; each
		/// element must be a NarrowUserListRow or the cast throws InvalidCastException.
		/// </summary>
		public TNarrowUserListEnum(DataRow[] rows) 
			{
			for(int iCounter = 0; iCounter < rows.Length; iCounter++) 
				{
					objectList.Add(new TNarrowUserListEntry((DataSetPhoneClient.NarrowUserListRow) rows[iCounter]));
					}
			this.NarrowUserListEntries = new TNarrowUserListEntry[objectList.Count];
			for (int jCounter = 0; jCounter < objectList.Count; jCounter++) 
				{
					this.NarrowUserListEntries[jCounter] = (TNarrowUserListEntry) objectList[jCounter];
					}
			this.NarrowUserListDeletedEntries = new TNarrowUserListEntry[0];
			}
		
		public TNarrowUserListEnum(DataRow[] rows, bool forUpdate) 
			{
			for(int iCounter = 0; iCounter < rows.Length; iCounter++) 
				{
					objectList.Add(new TNarrowUserListEntry((DataSetPhoneClient.NarrowUserListRow) rows[iCounter], forUpdate));
					}
			this.NarrowUserListEntries = new TNarrowUserListEntry[objectList.Count];
			for (int jCounter = 0; jCounter < objectList.Count; jCounter++) 
				{
					this.NarrowUserListEntries[jCounter] = (TNarrowUserListEntry) objectList[jCounter];
					}
			this.NarrowUserListDeletedEntries = new TNarrowUserListEntry[0];
			}
		
		/// <summary>
		/// Example: with two bound entries and one unbound entry, one new row is added to ds and
		/// two existing rows get their differing fields written.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetPhoneClient ds) 
			{
				for(int iCounter = 0; iCounter < NarrowUserListEntries.Length; iCounter++) 
					{
						// Guid.Empty marks an entry built with forUpdate false, which has no row
						// yet.
						if (NarrowUserListEntries[iCounter].m_DataRowId.Equals(Guid.Empty)) 
							{
								NarrowUserListEntries[iCounter].AddToDataSet(ref ds);
								}
					else 
							{
								// The returned row is dropped; the call writes this entry's fields
								// into its bound row, which belongs to whichever data set it was
								// registered from.
								NarrowUserListEntries[iCounter].GetBoundDataRow();
								}
						}
				for (int iCounter = 0; iCounter < NarrowUserListDeletedEntries.Length; iCounter++) 
					{
						// An unbound entry has no row to remove, so it is skipped.
						if (!NarrowUserListDeletedEntries[iCounter].m_DataRowId.Equals(Guid.Empty)) 
							{
								NarrowUserListDeletedEntries[iCounter].Delete();
								}
						}
				}
		
		/// <summary>
		/// Deletes the bound row of every entry in both arrays, without the Guid.Empty check that
		/// UpdateDataSet makes.
		/// </summary>
		public virtual void Delete() 
			{
				for (int iCounter = 0; iCounter < NarrowUserListEntries.Length; iCounter++) 
					{
						NarrowUserListEntries[iCounter].Delete();
						}
				for (int iCounter = 0; iCounter < NarrowUserListDeletedEntries.Length; iCounter++) 
					{
						NarrowUserListDeletedEntries[iCounter].Delete();
						}
				}
		
		/// <summary>
		/// Forwards to each live entry; for this entry type the per-entry call does nothing.
		/// </summary>
		public virtual void SetForeignKey() 
			{
				for (int jCounter = 0; jCounter < this.NarrowUserListEntries.Length; jCounter++) 
					{
					NarrowUserListEntries[jCounter].SetForeignKey();
					}
				}
		
		[DataContract]
		public class TNarrowUserListEntry
			{
			/// <summary>
			/// Key into DataRowStore for the source row, or Guid.Empty for an entry to be inserted
			/// as a new row.
			/// </summary>
			[DataMember] public Guid m_DataRowId;
			[DataMember] public int m_UserID;
			/// <summary>
			/// These flags tell CreateDataRow and ExecuteChanges whether to write the value or set
			/// the column to DBNull.
			/// </summary>
			[DataMember] public bool m_UserID_Is_Null;
			[DataMember] public string m_Name;
			[DataMember] public bool m_Name_Is_Null;
			[DataMember] public string m_Comment;
			[DataMember] public bool m_Comment_Is_Null;
			[DataMember] public string m_EMailAddr;
			[DataMember] public bool m_EMailAddr_Is_Null;
			[DataMember] public string m_ShortName;
			[DataMember] public bool m_ShortName_Is_Null;
			[DataMember] public bool m_Locked;
			[DataMember] public bool m_Locked_Is_Null;
			[DataMember] public byte m_FaxType;
			[DataMember] public bool m_FaxType_Is_Null;
			[DataMember] public System.DateTime m_LoginTime;
			[DataMember] public bool m_LoginTime_Is_Null;
			
			public TNarrowUserListEntry()
				{
				}
			
			public TNarrowUserListEntry(DataSetPhoneClient.NarrowUserListRow dataRow) 
				{
				Init(dataRow, true);
				}
			
			public TNarrowUserListEntry(DataSetPhoneClient.NarrowUserListRow dataRow, bool forUpdate) 
				{
				Init(dataRow, forUpdate);
				}
			
			public virtual void Init(DataSetPhoneClient.NarrowUserListRow dataRow) 
				{
				Init(dataRow, true);
				}
			
			public virtual void Init(DataSetPhoneClient.NarrowUserListRow dataRow, bool forUpdate) 
				{
				// With forUpdate the entry is bound to its row; without it the id is Guid.Empty and
				// UpdateDataSet adds the entry as a new row.
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = Guid.Empty;
// UserID, Name, Locked and FaxType are read without null checks, and their null flags stay false.
this.m_UserID = dataRow.UserID;
this.m_Name = dataRow.Name;
// The flag is set first, and the value is copied only when present, so a null column leaves the
// field at its default.
this.m_Comment_Is_Null = dataRow.IsCommentNull();
if (!dataRow.IsCommentNull()) 
	{
	this.m_Comment = dataRow.Comment;
	}
this.m_EMailAddr_Is_Null = dataRow.IsEMailAddrNull();
if (!dataRow.IsEMailAddrNull()) 
	{
	this.m_EMailAddr = dataRow.EMailAddr;
	}
this.m_ShortName_Is_Null = dataRow.IsShortNameNull();
if (!dataRow.IsShortNameNull()) 
	{
	this.m_ShortName = dataRow.ShortName;
	}
this.m_Locked = dataRow.Locked;
this.m_FaxType = dataRow.FaxType;
this.m_LoginTime_Is_Null = dataRow.IsLoginTimeNull();
if (!dataRow.IsLoginTimeNull()) 
	{
	this.m_LoginTime = dataRow.LoginTime;
	}
				}
			
			/// <summary>
			/// Builds a new detached row from the fields; it joins a table only when the caller
			/// adds it, as AddToDataSet does.
			/// </summary>
			public virtual DataSetPhoneClient.NarrowUserListRow CreateDataRow(DataSetPhoneClient.NarrowUserListDataTable dataTable) 
				{
				DataSetPhoneClient.NarrowUserListRow dataRow = dataTable.NewNarrowUserListRow();

				dataRow.Name = this.m_Name;
				if(this.m_Comment_Is_Null) 
					{
						dataRow.SetCommentNull();
						}
				else 
					{
						dataRow.Comment = this.m_Comment;
						}
				if(this.m_EMailAddr_Is_Null) 
					{
						dataRow.SetEMailAddrNull();
						}
				else 
					{
						dataRow.EMailAddr = this.m_EMailAddr;
						}
				if(this.m_ShortName_Is_Null) 
					{
						dataRow.SetShortNameNull();
						}
				else 
					{
						dataRow.ShortName = this.m_ShortName;
						}
				dataRow.Locked = this.m_Locked;
				dataRow.FaxType = this.m_FaxType;
				if(this.m_LoginTime_Is_Null) 
					{
						dataRow.SetLoginTimeNull();
						}
				else 
					{
						dataRow.LoginTime = this.m_LoginTime;
						}
				return dataRow;
				}
			
			internal virtual void ExecuteChanges(ref DataSetPhoneClient.NarrowUserListRow dataRow) 
				{
					this.ExecuteChanges(ref dataRow, true);
					}
			
			/// <summary>
			/// Writes into an existing row only the columns whose values differ. SetNull decides
			/// whether a null flag on the entry clears a non-null column. Example: with the entry's
			/// Comment flagged null and the row's Comment "x", SetNull true makes the column DBNull
			/// and false keeps "x".
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetPhoneClient.NarrowUserListRow dataRow, bool SetNull) 
				{
			DataSetPhoneClient dataSet = (DataSetPhoneClient) dataRow.Table.DataSet;
			
			try
				{
				// m_Name must be non-null here, since Equals is called on it.
				if(!this.m_Name.Equals(dataRow.Name)) 
					{
						dataRow.Name = this.m_Name;
						}
				if(!this.m_Comment_Is_Null) 
					{
						// A null column is always overwritten; a non-null one only when its value
						// differs.
						if(dataRow.IsCommentNull() || !this.m_Comment.Equals(dataRow.Comment)) 
							{
									dataRow.Comment = this.m_Comment;
									}
						}
				else 
					{
						if (!dataRow.IsCommentNull()) 
							{
								if(SetNull) 
									{
										dataRow.SetCommentNull();
										}
						}
					}
				if(!this.m_EMailAddr_Is_Null) 
					{
						if(dataRow.IsEMailAddrNull() || !this.m_EMailAddr.Equals(dataRow.EMailAddr)) 
							{
									dataRow.EMailAddr = this.m_EMailAddr;
									}
						}
				else 
					{
						if (!dataRow.IsEMailAddrNull()) 
							{
								if(SetNull) 
									{
										dataRow.SetEMailAddrNull();
										}
						}
					}
				if(!this.m_ShortName_Is_Null) 
					{
						if(dataRow.IsShortNameNull() || !this.m_ShortName.Equals(dataRow.ShortName)) 
							{
									dataRow.ShortName = this.m_ShortName;
									}
						}
				else 
					{
						if (!dataRow.IsShortNameNull()) 
							{
								if(SetNull) 
									{
										dataRow.SetShortNameNull();
										}
						}
					}
				// Non-nullable columns are compared and assigned directly.
				if(!this.m_Locked.Equals(dataRow.Locked)) 
					{
						dataRow.Locked = this.m_Locked;
						}
				if(!this.m_FaxType.Equals(dataRow.FaxType)) 
					{
						dataRow.FaxType = this.m_FaxType;
						}
				if(!this.m_LoginTime_Is_Null) 
					{
						if(dataRow.IsLoginTimeNull() || !this.m_LoginTime.Equals(dataRow.LoginTime)) 
							{
									dataRow.LoginTime = this.m_LoginTime;
									}
						}
				else 
					{
						if (!dataRow.IsLoginTimeNull()) 
							{
								if(SetNull) 
									{
										dataRow.SetLoginTimeNull();
										}
						}
					}
				}
			catch (Exception e)
				{
				// RejectChanges rolls the row back to its last accepted values, which undoes the
				// columns already written in this call; the bare throw keeps the original
				// exception and stack.
				if(dataRow != null)
					{
						dataRow.RejectChanges();
						}
					throw;
					}
					}
			
			public virtual DataSetPhoneClient.NarrowUserListRow GetBoundDataRow() 
				{
					return this.GetBoundDataRow(true);
					}
			
			/// <summary>
			/// Resolves the Guid through DataRowStore and, by default, pushes the entry's fields
			/// into the row before returning it.
			/// </summary>
			public virtual DataSetPhoneClient.NarrowUserListRow GetBoundDataRow(bool applyChanges) 
				{
			DataSetPhoneClient.NarrowUserListRow dataRow = (DataSetPhoneClient.NarrowUserListRow) DataRowStore.Instance[this.m_DataRowId].dataRow;

			// A detached row is no longer in a table, so the entry is treated as stale.
			if(dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TNarrowUserListEntry is no longer valid.", false);
					}

			// ADO.NET throws when a Deleted row's values are written, so changes are applied only
			// to rows still present.
			if(applyChanges && dataRow.RowState != DataRowState.Deleted)
				{
					this.ExecuteChanges(ref dataRow);
					}

				return dataRow;
					}
			
			/// <summary>
			/// Any exception in the lookup chain is replaced by SDBConcurrencyException.
			/// </summary>
			public virtual DataSetPhoneClient GetBoundDataSet() 
				{
				try
					{
				return (DataSetPhoneClient) DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
					}
				catch(Exception e)
					{
					throw new SDBConcurrencyException("TNarrowUserListEntry is no longer valid.", false);
					}
					}
			
			/// <summary>
			/// Builds the row from a fresh, empty DataSetPhoneClient and never adds it to that
			/// table, so no bound data set is touched.
			/// </summary>
			public virtual DataSetPhoneClient.NarrowUserListRow GetUnboundDataRow() 
				{
					DataSetPhoneClient newData = new DataSetPhoneClient();
					return this.CreateDataRow(newData.NarrowUserList);
					}
			
			/// <summary>
			/// Adds the row to the passed set's table; the entry's m_DataRowId is not updated, so
			/// the entry stays unbound.
			/// </summary>
			public virtual DataSetPhoneClient.NarrowUserListRow AddToDataSet(ref DataSetPhoneClient dataSet) 
				{
					DataSetPhoneClient.NarrowUserListRow newRow = this.CreateDataRow(dataSet.NarrowUserList);
					dataSet.NarrowUserList.AddNarrowUserListRow(newRow);
					return newRow;
					}
			
			/// <summary>
			/// Goes through GetBoundDataRow(), so pending field changes are applied first, and a
			/// detached row raises SDBConcurrencyException.
			/// </summary>
			public virtual void Delete() 
				{
				this.GetBoundDataRow().Delete();
					}
			
			public virtual void SetForeignKey() 
				{
				}
			}
		}
	}
}
