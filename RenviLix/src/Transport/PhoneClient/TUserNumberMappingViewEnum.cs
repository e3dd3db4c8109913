/*
 * Moves the rows of a DataSetPhoneClient's UserNumberMappingView table across a data contract as
 * plain entries, and writes those entries back into a data set. Each constructor turns every given
 * row into a TUserNumberMappingViewEntry, collects the entries in the inherited objectList, copies
 * them into the serialized array and leaves the deleted array empty. An entry built for update
 * registers its row in DataRowStore and keeps the returned id. UpdateDataSet uses that id to
 * choose between adding a new row and copying the entry's fields into the registered row through
 * GetBoundDataRow and ExecuteChanges. It then deletes the rows of deleted entries that still carry
 * an id.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;
namespace RenviLix.Transport.PhoneClient 
{
	///<summary>
	/// Transport class
	///</summary>
	[DataContract]
	public class TUserNumberMappingViewEnum : TEnum
	{
		[DataMember]
		public TUserNumberMappingViewEntry[] UserNumberMappingViewEntries;
		/// <summary>
		/// UpdateDataSet deletes the rows of entries in this array only if they still hold a
		/// DataRowStore id.
		/// </summary>
		[DataMember]
		public TUserNumberMappingViewEntry[] UserNumberMappingViewDeletedEntries;
		/// <summary>
		/// Leaves both arrays null, and UpdateDataSet, Delete and SetForeignKey read their Length,
		/// so both arrays must be set before any of those calls.
		/// </summary>
		public TUserNumberMappingViewEnum() 
		{
		}
		/// <summary>
		/// forUpdate is passed to each entry, so each entry is bound to its row.
		/// </summary>
		public TUserNumberMappingViewEnum(DataSetPhoneClient dataSet) : this(dataSet, true)
		{
		}
		public TUserNumberMappingViewEnum(DataSetPhoneClient dataSet, bool forUpdate)
		{
			// Entries keep table order: a table of three rows gives three entries at indexes 0 to
			// 2.
			for (int i = 0; i < dataSet.UserNumberMappingView.Rows.Count; i++) 
			{
				objectList.Add(new TUserNumberMappingViewEntry((DataSetPhoneClient.UserNumberMappingViewRow)dataSet.UserNumberMappingView.Rows[i], forUpdate));
			}
			UserNumberMappingViewEntries = new TUserNumberMappingViewEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++) 
			{
				UserNumberMappingViewEntries[i] = (TUserNumberMappingViewEntry)objectList[i]; 
			}
			// An empty array rather than null lets the deleted-entry loops run zero times.
			UserNumberMappingViewDeletedEntries = new TUserNumberMappingViewEntry[0];
		}
		/// <summary>
		/// Every row must be a UserNumberMappingViewRow or the cast throws InvalidCastException.
		/// These entries are always bound, because the entry constructor passes true to Init.
		/// </summary>
		public TUserNumberMappingViewEnum(DataRow[] rows)
		{
			for (int i = 0; i < rows.Length; i++) 
			{
				objectList.Add(new TUserNumberMappingViewEntry((DataSetPhoneClient.UserNumberMappingViewRow)rows[i]));
			}
			UserNumberMappingViewEntries = new TUserNumberMappingViewEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++) 
			{
				UserNumberMappingViewEntries[i] = (TUserNumberMappingViewEntry)objectList[i]; 
			}
			UserNumberMappingViewDeletedEntries = new TUserNumberMappingViewEntry[0];
		}
		public TUserNumberMappingViewEnum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i < rows.Length; i++) 
			{
				objectList.Add(new TUserNumberMappingViewEntry((DataSetPhoneClient.UserNumberMappingViewRow)rows[i], forUpdate));
			}
			UserNumberMappingViewEntries = new TUserNumberMappingViewEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++) 
			{
				UserNumberMappingViewEntries[i] = (TUserNumberMappingViewEntry)objectList[i]; 
			}
			UserNumberMappingViewDeletedEntries = new TUserNumberMappingViewEntry[0];
		}
		/// <summary>
		/// Updates run before deletes. A row's state can change during the first loop, and the
		/// second loop then deletes whatever is bound. The ds reference is not reassigned here.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetPhoneClient ds)
		{
			for (int i = 0; i < UserNumberMappingViewEntries.Length; i++) 
			{
				// Guid.Empty marks an entry built without forUpdate or created on the receiving
				// side, so it gets a new row. For example, an entry with id Guid.Empty and name
				// "A" adds a new row named "A".
				if ( UserNumberMappingViewEntries [i].m_DataRowId.Equals( System.Guid.Empty ) ) 
				{
					UserNumberMappingViewEntries[i].AddToDataSet(ref ds);
				}
				else 
				{
					// The returned row is discarded. The call matters because it runs
					// ExecuteChanges on the registered row, and it throws SDBConcurrencyException
					// if that row is detached.
					UserNumberMappingViewEntries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < UserNumberMappingViewDeletedEntries.Length; i++) 
			{
				if ( !UserNumberMappingViewDeletedEntries [i].m_DataRowId.Equals( System.Guid.Empty ) ) 
				{
					UserNumberMappingViewDeletedEntries[i].Delete();
				}
			}
		}
		/// <summary>
		/// Each entry goes through GetBoundDataRow, so every entry in both arrays needs a
		/// registered row.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < UserNumberMappingViewEntries.Length; i++) 
			{
				UserNumberMappingViewEntries[i].Delete();
			}
			for (int i = 0; i < UserNumberMappingViewDeletedEntries.Length; i++)
			{
				UserNumberMappingViewDeletedEntries[i].Delete();
			}
		}
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < UserNumberMappingViewEntries.Length; i++) 
			{
				UserNumberMappingViewEntries[i].SetForeignKey(); 
			}
		}



		///<summary>
		/// Transport class for "UserNumberMappingView"
		///</summary>
		[DataContract]
		public class TUserNumberMappingViewEntry 
		{
			/// <summary>
			/// Key into DataRowStore; Guid.Empty means no row is bound.
			/// </summary>
			[DataMember]
			public System.Guid m_DataRowId;
			[DataMember]
			public bool m_GroupNumber;
			[DataMember]
			public bool m_GroupNumber_Is_Null;
			[DataMember]
			public string m_Name;
			[DataMember]
			public bool m_Name_Is_Null;
			[DataMember]
			public string m_InternalNumber;
			[DataMember]
			public bool m_InternalNumber_Is_Null;
			[DataMember]
			public string m_PublicNumber;
			/// <summary>
			/// True means the row's PublicNumber column is null and m_PublicNumber is not read.
			/// </summary>
			[DataMember]
			public bool m_PublicNumber_Is_Null;
			[DataMember]
			public bool m_IsSubstituteNumber;
			[DataMember]
			public bool m_IsSubstituteNumber_Is_Null;


			public TUserNumberMappingViewEntry()
			{
			}
			public TUserNumberMappingViewEntry(DataSetPhoneClient.UserNumberMappingViewRow dataRow)
			{
				this.Init(dataRow, true);
			}
			public TUserNumberMappingViewEntry(DataSetPhoneClient.UserNumberMappingViewRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}
			///<summary>
			/// Method: Init
			/// Init the current instance with the passed data row
			///</summary>
			///<param name="dataRow">The instance of the <see cref="DataSetPhoneClient.UserNumberMappingViewRow"/> to use</param>	
			public virtual void Init(DataSetPhoneClient.UserNumberMappingViewRow dataRow)
			{
				this.Init(dataRow, true);
			}

			///<summary>
			/// Method: Init
			/// Init the current instance with the passed data row
			///</summary>
			///<param name="dataRow">The instance of the <see cref="DataSetPhoneClient.UserNumberMappingViewRow"/> to use</param>	
			public virtual void Init(DataSetPhoneClient.UserNumberMappingViewRow dataRow, bool forUpdate)
			{
				// With forUpdate the row is put into DataRowStore and the entry keeps its id; without
				// it the id is Guid.Empty and UpdateDataSet treats the entry as new.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = System.Guid.Empty;
				m_GroupNumber = dataRow.GroupNumber;
				m_Name = dataRow.Name;
				m_InternalNumber = dataRow.InternalNumber;
				// The typed PublicNumber and IsSubstituteNumber getters throw on DBNull, so each
				// value is read only after its null check.
				m_PublicNumber_Is_Null = dataRow.IsPublicNumberNull();
				if (!dataRow.IsPublicNumberNull()) 
				{
					m_PublicNumber = dataRow.PublicNumber;
				}

				m_IsSubstituteNumber_Is_Null = dataRow.IsIsSubstituteNumberNull();
				if (!dataRow.IsIsSubstituteNumberNull()) 
				{
					m_IsSubstituteNumber = dataRow.IsSubstituteNumber;
				}

			}

			
			/// <summary>
			/// NewUserNumberMappingViewRow returns a detached row, so the caller must add it to the
			/// table. AddToDataSet does this.
			/// </summary>
			public virtual DataSetPhoneClient.UserNumberMappingViewRow CreateDataRow(DataSetPhoneClient.UserNumberMappingViewDataTable dataTable)
			{
				DataSetPhoneClient.UserNumberMappingViewRow dataRow = dataTable.NewUserNumberMappingViewRow();
				dataRow.Name = m_Name;
				dataRow.InternalNumber = m_InternalNumber;
				if (m_PublicNumber_Is_Null)
				{
					dataRow.SetPublicNumberNull();
				}
				else 
				{
					dataRow.PublicNumber = m_PublicNumber;
				}
				return dataRow;
			}

			
			///<summary>
			/// Method: ExecuteChanges
			/// Executes the transport fields into the DataRow
			///</summary>
			///<param name="dataRow">The <see cref="DataSetPhoneClient.UserNumberMappingViewRow"/> to which to apply the fields</param>	
			internal virtual void ExecuteChanges(ref DataSetPhoneClient.UserNumberMappingViewRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}

			///<summary>
			/// Method: ExecuteChanges
			/// Executes the transport fields into the DataRow
			///</summary>
			///<param name="dataRow">The <see cref="DataSetPhoneClient.UserNumberMappingViewRow"/> to which to apply the fields</param>	
			internal virtual void ExecuteChanges(ref DataSetPhoneClient.UserNumberMappingViewRow dataRow, bool SetNull)
			{
				DataSetPhoneClient dataSet = (DataSetPhoneClient) dataRow.Table.DataSet;
				try 
				{
					if (!m_Name.Equals(dataRow.Name)) 
					{
						dataRow.Name = m_Name;
					}
					if (!m_InternalNumber.Equals(dataRow.InternalNumber)) 
					{
						dataRow.InternalNumber = m_InternalNumber;
					}
					if (!m_PublicNumber_Is_Null) 
					{
						// The IsPublicNumberNull check comes first so that PublicNumber is never
						// read from a null column.
						if (dataRow.IsPublicNumberNull() || !m_PublicNumber.Equals(dataRow.PublicNumber)) 
						{
							dataRow.PublicNumber = m_PublicNumber;
						}
					} 
					else if (!dataRow.IsPublicNumberNull()) 
					{
						if (SetNull)
										{
							dataRow.SetPublicNumberNull();
						}
					}
				}
				catch (System.Exception) 
				{
					// RejectChanges returns the row to its last accepted values, so a failure
					// partway through leaves no half-applied fields. The exception is then
					// rethrown.
					if (dataRow != null) 
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}
			
			public virtual DataSetPhoneClient.UserNumberMappingViewRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			/// <summary>
			/// A Detached row has been removed from its table, which is reported as a concurrency
			/// conflict. A Deleted row is returned without applying changes, because writing fields
			/// of a deleted row throws.
			/// </summary>
			public virtual DataSetPhoneClient.UserNumberMappingViewRow GetBoundDataRow(bool applyChanges)
			{
				DataSetPhoneClient.UserNumberMappingViewRow dataRow = (DataSetPhoneClient.UserNumberMappingViewRow)DataRowStore.Instance[m_DataRowId].dataRow;
				//If the row is already deleted, the RowState value is Detached.
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TUserNumberMappingViewEntry is no longer valid.", false);
				}
				if (applyChanges && dataRow.RowState != DataRowState.Deleted) 
				{
					this.ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}

			public virtual DataSetPhoneClient GetBoundDataSet()
			{
				try 
				{
					// A failure anywhere in the lookup or in the walk from row to table to data
					// set becomes the same SDBConcurrencyException.
					return (DataSetPhoneClient)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				} 
				catch (System.Exception) 
				{
					throw new SDBConcurrencyException("TUserNumberMappingViewEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// The row belongs to a new, throwaway data set and is neither added nor registered, so
			/// it cannot be used with GetBoundDataRow.
			/// </summary>
			public virtual DataSetPhoneClient.UserNumberMappingViewRow GetUnboundDataRow()
			{
				DataSetPhoneClient dataSet = new DataSetPhoneClient();
				return this.CreateDataRow(dataSet.UserNumberMappingView);
			}

			/// <summary>
			/// The entry's m_DataRowId stays Guid.Empty, so the entry remains unbound after the new
			/// row is added.
			/// </summary>
			public virtual DataSetPhoneClient.UserNumberMappingViewRow AddToDataSet(ref DataSetPhoneClient dataSet)
			{
				DataSetPhoneClient.UserNumberMappingViewRow addedDataRow = CreateDataRow(dataSet.UserNumberMappingView);
				dataSet.UserNumberMappingView.AddUserNumberMappingViewRow(addedDataRow);

				return addedDataRow;
			}
			 
			public virtual void Delete()
			{
				// The entry's fields are applied to the row first, then the row is deleted.
				// Deleting a row in Added state removes it from the table outright.
				GetBoundDataRow().Delete();
			}

			public virtual void SetForeignKey()
			{ 
				 
			}
		}
	}
}
