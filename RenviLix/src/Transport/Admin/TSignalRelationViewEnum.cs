using System;
using System.Data;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.Admin
{
	/// <summary>
	///Transport object for List SignalRelationViewEnum
	/// </summary>
	[DataContract()]
	public class TSignalRelationViewEnum : TEnum
	{
		/// <summary>
		///Array of SignalRelationViews
		/// </summary>
		[DataMember()]
		public TSignalRelationViewEnum.TSignalRelationViewEntry[] SignalRelationViewEntries;
		/// <summary>
		///Array of removed SignalRelationViews
		/// </summary>
		[DataMember()]
		public TSignalRelationViewEnum.TSignalRelationViewEntry[] SignalRelationViewDeletedEntries;
		/// <summary>
		/// Default constructor
		/// </summary>
		public TSignalRelationViewEnum()
		{
		}
		/// <summary>
		/// Constructs Transport Object
		/// </summary>
		/// <param name="dataSet">Data Set</param>
		public TSignalRelationViewEnum( DataSetAdmin dataSet)
		:this(dataSet, true)
		{
		}
		/// <summary>
		/// Constructs Transport Object
		/// </summary>
		/// <param name="dataSet">Data Set</param>
		/// <param name="forUpdate">True for update, false for read only.</param>
		public TSignalRelationViewEnum( DataSetAdmin dataSet, bool forUpdate)
		{
			int i=0;
			for (i=0;i<dataSet.SignalRelationView.Rows.Count;i++)
			{
				// Every row must be a SignalRelationViewRow, or the cast throws
				// InvalidCastException.
				objectList.Add(new TSignalRelationViewEnum.TSignalRelationViewEntry((DataSetAdmin.SignalRelationViewRow)dataSet.SignalRelationView.Rows[i], forUpdate));
			}
			// The array is sized to the list after it is filled. An empty table gives a
			// zero-length array, not null.
			SignalRelationViewEntries = new TSignalRelationViewEnum.TSignalRelationViewEntry[objectList.Count];
			for (i=0;i<objectList.Count;i++)
			{
				SignalRelationViewEntries[i] = (TSignalRelationViewEnum.TSignalRelationViewEntry)objectList[i];
			}
			// The deleted list is always an empty array rather than null, so UpdateDataSet and
			// Delete can loop over it without a check.
			SignalRelationViewDeletedEntries = new TSignalRelationViewEnum.TSignalRelationViewEntry[0];
		}
		/// <summary>
		/// Constructs Transport Object
		/// </summary>
		/// <param name="rows">SignalRelationView rows</param>
		public TSignalRelationViewEnum(DataRow[] rows)
		{
			int i=0;
			for (i=0;i<rows.Length;i++)
			{
				// This overload always builds update entries, the same as passing forUpdate true.
				objectList.Add(new TSignalRelationViewEnum.TSignalRelationViewEntry((DataSetAdmin.SignalRelationViewRow)rows[i]));
			}
			SignalRelationViewEntries = new TSignalRelationViewEnum.TSignalRelationViewEntry[objectList.Count];
			for (i=0;i<objectList.Count;i++)
			{
				SignalRelationViewEntries[i] = (TSignalRelationViewEnum.TSignalRelationViewEntry)objectList[i];
			}
			// The deleted list is always an empty array rather than null, so the loops that read
			// it need no null check.
			SignalRelationViewDeletedEntries = new TSignalRelationViewEnum.TSignalRelationViewEntry[0];
		}
		/// <summary>
		/// Constructs Transport Object
		/// </summary>
		/// <param name="rows">SignalRelationView rows</param>
		/// <param name="forUpdate">True for update, false for read only.</param>
		public TSignalRelationViewEnum(DataRow[] rows, bool forUpdate)
		{
			int i=0;
			for (i=0;i<rows.Length;i++)
			{
				objectList.Add(new TSignalRelationViewEnum.TSignalRelationViewEntry((DataSetAdmin.SignalRelationViewRow)rows[i], forUpdate));
			}
			// The array is sized to the list after it is filled. An empty rows array gives a
			// zero-length array, not null.
			SignalRelationViewEntries = new TSignalRelationViewEnum.TSignalRelationViewEntry[objectList.Count];
			for (i=0;i<objectList.Count;i++)
			{
				SignalRelationViewEntries[i] = (TSignalRelationViewEnum.TSignalRelationViewEntry)objectList[i];
			}
			// The deleted list is always an empty array rather than null, so the loops that read
			// it need no null check.
			SignalRelationViewDeletedEntries = new TSignalRelationViewEnum.TSignalRelationViewEntry[0];
		}

		/// <summary>
		/// Updates the dataset with the data from the Transportobject  
		/// </summary>
		/// <param name="ds">DatasetAdmin to be updatet</param>
		public virtual void UpdateDataSet(ref DataSetAdmin  ds )
		{
			 for(int i=0;i < SignalRelationViewEntries.Length;i++)
			{
				// An empty id means the entry was never bound to a stored row, so it becomes a new
				// row. Any other id updates the existing row in place through GetBoundDataRow.
				if( SignalRelationViewEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
				   SignalRelationViewEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					SignalRelationViewEntries[i].GetBoundDataRow();
				}
			}
			for(int i=0;i < SignalRelationViewDeletedEntries.Length;i++)
			{
				// Entries with an empty id never had a row, so there is nothing to delete for
				// them.
				if( ! SignalRelationViewDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
				   SignalRelationViewDeletedEntries[i].Delete();
				}
			}
		}
		/// <summary>
		/// Marks contained rows for deletion
		/// </summary>
		public virtual void Delete()
		{
			int  i=0;
			// Entries are marked first and then the deleted list. Each mark goes through
			// GetBoundDataRow, so any entry whose row is already detached stops the loop with a
			// concurrency exception.
			for(i=0;i < SignalRelationViewEntries.Length;i++)
			{
				SignalRelationViewEntries[i].Delete();
			}
			for(i=0;i < SignalRelationViewDeletedEntries.Length;i++)
			{
				SignalRelationViewDeletedEntries[i].Delete();
			}
		}
		/// <summary>
		/// Sets ForeignKey of Childrens
		/// </summary>
		public virtual void SetForeignKey()
		{
			// Each entry's SetForeignKey has an empty body, so this loop changes nothing.
			for(int i=0;i < SignalRelationViewEntries.Length;i++)
			{
			   SignalRelationViewEntries[i].SetForeignKey();
			}
		}

		/// <summary>
		/// Transport object for bulk of SignalRelationView
		/// </summary>
		[DataContract()]
		public class TSignalRelationViewEntry 
		{

			/// <summary>
			/// Id to identify Datarow
			/// </summary>
			[DataMember()]
			public Guid m_DataRowId;
			/// <summary>
			/// Column type
			/// </summary>
			[DataMember()]
			public int m_Type;
			/// <summary>
			/// Indicates if column has database value NULL
			/// </summary>
			[DataMember()]
			public bool m_Type_Is_Null;
			/// <summary>
			/// Column RelatedUserId
			/// </summary>
			[DataMember()]
			public int m_RelatedUserId;
			/// <summary>
			/// Indicates if column has database value NULL
			/// </summary>
			[DataMember()]
			public bool m_RelatedUserId_Is_Null;
			/// <summary>
			/// Column RelatedGroupID
			/// </summary>
			[DataMember()]
			public int m_RelatedGroupID;
			/// <summary>
			/// Indicates if column has database value NULL
			/// </summary>
			[DataMember()]
			public bool m_RelatedGroupID_Is_Null;
			/// <summary>
			/// Column SignalTo
			/// </summary>
			[DataMember()]
			public bool m_SignalTo;
			/// <summary>
			/// Indicates if column has database value NULL
			/// </summary>
			[DataMember()]
			public bool m_SignalTo_Is_Null;
			/// <summary>
			/// Column SigRelID
			/// </summary>
			[DataMember()]
			public int m_SigRelID;
			/// <summary>
			/// Indicates if column has database value NULL
			/// </summary>
			[DataMember()]
			public bool m_SigRelID_Is_Null;


			/// <summary>
			/// Constructs TSignalRelationViewEntry
			/// </summary>
			public TSignalRelationViewEntry()
			{
			}

			/// <summary>
			/// Constructs TSignalRelationViewEntry
			/// </summary>
			/// <param name="dataRow">Datarow</param>
			public TSignalRelationViewEntry(DataSetAdmin.SignalRelationViewRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// Constructs TSignalRelationViewEntry
			/// </summary>
			/// <param name="dataRow">Datarow</param>
			/// <param name="forUpdate">True for update entry, false for read only copy.</param>
			public TSignalRelationViewEntry(DataSetAdmin.SignalRelationViewRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}

			/// <summary>
			/// Constructs TSignalRelationViewEntry
			/// </summary>
			/// <param name="dataRow">SignalRelationViewRow</param>
			public virtual void Init(DataSetAdmin.SignalRelationViewRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// Constructs TSignalRelationViewEntry
			/// </summary>
			/// <param name="dataRow">DataRow</param>
			/// <param name="forUpdate">True for update entry, false for read only copy.</param>
			public virtual void Init(DataSetAdmin.SignalRelationViewRow dataRow, bool forUpdate)
			{
				// An update entry is bound to its row; a read only copy starts unbound, and
				// UpdateDataSet treats it as a new row.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = Guid.Empty;
				this.m_Type = dataRow.Type;
				this.m_RelatedUserId_Is_Null = dataRow.IsRelatedUserIdNull();
				// Reading a null column through the typed accessor throws. When the column is
				// null, the field keeps its default of 0 or false, and the _Is_Null flag carries
				// the real state.
				if(!dataRow.IsRelatedUserIdNull())
				{
					this.m_RelatedUserId = dataRow.RelatedUserId;
				}
				this.m_RelatedGroupID_Is_Null = dataRow.IsRelatedGroupIDNull();
				if(!dataRow.IsRelatedGroupIDNull())
				{
					this.m_RelatedGroupID = dataRow.RelatedGroupID;
				}
				this.m_SignalTo_Is_Null = dataRow.IsSignalToNull();
				if(!dataRow.IsSignalToNull())
				{
					this.m_SignalTo = dataRow.SignalTo;
				}
				this.m_SigRelID = dataRow.SigRelID;
			}
			/// <summary>
			/// Creates a new DataRow with the data from Transport Object
			/// </summary>
			/// <param name="dataTable">Database Admin</param>
			/// <returns>Created DataBase Row</returns>
			public virtual DataSetAdmin.SignalRelationViewRow CreateDataRow(DataSetAdmin.SignalRelationViewDataTable dataTable)
			{
				DataSetAdmin.SignalRelationViewRow tmp = dataTable.NewSignalRelationViewRow();

				tmp.Type = this.m_Type;

				if(this.m_RelatedUserId_Is_Null)
				{
					tmp.SetRelatedUserIdNull();
				}
				else
				{
					tmp.RelatedUserId = this.m_RelatedUserId;
				}


				return tmp;
			}

			/// <summary>
			/// Updates the existing DataRow with the data of the Transport Object
			/// </summary>
			/// <param name="dataRow">Datarow to update</param>
			internal virtual void ExecuteChanges(ref DataSetAdmin.SignalRelationViewRow dataRow)
			{
				ExecuteChanges (ref dataRow, true);
			}

			/// <summary>
			/// Updates the existing DataRow with the data of the Transportobject
			/// </summary>
			/// <param name="dataRow">Datarow to update</param>
			/// <param name="SetNull">If true db values will be set to null where transport values are null</param>
			internal virtual void ExecuteChanges(ref DataSetAdmin.SignalRelationViewRow dataRow, bool SetNull)
			{
				DataSetAdmin ds = (DataSetAdmin)dataRow.Table.DataSet;
				try
				{
					// The value is compared before it is written so an unchanged row keeps its
					// current RowState.
					if(!this.m_Type.Equals(dataRow.Type))
					{
						dataRow.Type = this.m_Type;
					}

					if(!this.m_RelatedUserId_Is_Null)
					{
						// The value is written only when it differs. This keeps rows whose data is
						// unchanged from being flagged as Modified.
						if(dataRow.IsRelatedUserIdNull() || !this.m_RelatedUserId.Equals(dataRow.RelatedUserId))
						{
							dataRow.RelatedUserId = this.m_RelatedUserId;
						}
					}
					else if(!dataRow.IsRelatedUserIdNull())
					{
						// With SetNull false, a null transport value leaves the stored value
						// untouched, so callers can send partial updates.
						if (SetNull) dataRow.SetRelatedUserIdNull();
					}
				}
				catch (Exception)
				{	
 					 // RejectChanges reverts every pending change on the row since its last
 					 // AcceptChanges, not only the values set in this call. The rethrow then keeps
 					 // the original stack trace for the caller.
 					 if (dataRow!=null) dataRow.RejectChanges();
					 throw;
				}
			}
			
			/// <summary>
			/// Updates the existing DataRow with the data of the Transport Object
			/// </summary>
			/// <returns>Updated DataRow</returns>
			public virtual DataSetAdmin.SignalRelationViewRow GetBoundDataRow()
			{
				return GetBoundDataRow (true);
			}
			/// <summary>
			/// Updates the existing DataRow with the data of the Transport Object
			/// </summary>
			/// <param name="applyChanges">Applys changes to dataset if true</param>
			/// <returns>Updated DataRow</returns>
			public virtual DataSetAdmin.SignalRelationViewRow GetBoundDataRow(bool applyChanges)
			{
				// The entry finds its row only through the id held in DataRowStore. A Detached row
				// has been removed from its table, so the entry no longer refers to anything and
				// is reported as a concurrency conflict.
				DataSetAdmin.SignalRelationViewRow tmp =  (DataSetAdmin.SignalRelationViewRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
				if(tmp.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TSignalRelationViewEntry is no longer valid.", false);
				}

				// A row in Deleted state cannot have its values read or written, so pending
				// transport values are applied only to rows that are still live.
				if(applyChanges && tmp.RowState != DataRowState.Deleted)
				{
					this.ExecuteChanges(ref tmp);
				}

				return tmp;
			}

			/// <summary>
			/// Gets the bound DataSet of this datarow.
			/// </summary>
			/// <returns>Returns the DataSet for this datarow.</returns>
			public virtual DataSetAdmin GetBoundDataSet()
			{
				try
				{
					// Any failure while resolving the id, row, table or data set is turned into
					// the same concurrency exception.
					return (DataSetAdmin)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch (Exception)
				{	
 					 throw new SDBConcurrencyException("TSignalRelationViewEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// Creates a new and unbound DataRow
			/// </summary>
			/// <returns>Unbound DataRow</returns>
			public virtual DataSetAdmin.SignalRelationViewRow GetUnboundDataRow()
			{
				// The row is created in a throwaway data set and never added to its table, so it
				// stays Detached.
				DataSetAdmin ds   = new   DataSetAdmin();					
				return   CreateDataRow(ds.SignalRelationView);
			}

			/// <summary>
			/// Creates a new DataRow and adds it to the DataSetAdmin
			/// </summary>
			/// <param name="dataSet">DataSetModel to add new DataRow</param>
			/// <returns>Added DataRow</returns>
			public virtual DataSetAdmin.SignalRelationViewRow AddToDataSet(ref DataSetAdmin  dataSet)
			{
				DataSetAdmin.SignalRelationViewRow tmp =  this.CreateDataRow(dataSet.SignalRelationView);
				// NewSignalRelationViewRow alone leaves the row Detached. Only this Add puts it
				// into the table with state Added.
				dataSet.SignalRelationView.AddSignalRelationViewRow(tmp);
				return tmp;
			}
			/// <summary>
			/// Marks the dataRow to be deleted
			/// </summary>
			public virtual void Delete()
			{
				 // Delete first goes through GetBoundDataRow(true). Pending transport values are
				 // therefore applied before the row is marked, and a detached row throws instead
				 // of being deleted.
				 this.GetBoundDataRow().Delete();
			}
			/// <summary>
			/// Sets all ForeignKeys of Childrens. Not implemented
			/// </summary>
			public virtual void SetForeignKey()
			{
			}
		}
	}
}
