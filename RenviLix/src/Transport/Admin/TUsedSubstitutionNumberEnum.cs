/*
 * Maps the rows of the UsedSubstitutionNumbers table in a DataAdmin data set to serializable
 * entries and writes edits back into the data set. The outer class builds one entry per row,
 * copies the entries into UsedSubstitutionNumbersEntries and starts with an empty deleted list.
 * UpdateDataSet adds entries that have no row id as new rows, pushes field values into rows that
 * entries are bound to, and deletes the bound rows listed as deleted. Each entry finds its row
 * again through the DataRowStore singleton, using the Guid it got in Init.
 */
namespace RenviLix.Transport.Admin
{
	#region namespace

	using System;
	using System.Data;
	using System.Runtime.Serialization;
	using LanvaNex.Datamanager;
	using SWConfigDataSharedLib.Exceptions;
	using DataAdmin = LanvaNex.Datamanager.DataSetAdmin;

	#endregion namespace

	#region TUsedSubstitutionNumberEnum

	[System.Runtime.Serialization.DataContract()]
	public class TUsedSubstitutionNumberEnum : TEnum
	{
		#region public member variables

		/// <summary>
		/// On UpdateDataSet, entries with an empty id become new rows, and bound entries get their
		/// values copied into their rows.
		/// </summary>
		[System.Runtime.Serialization.DataMember()]
		public TUsedSubstitutionNumberEntry[] UsedSubstitutionNumbersEntries ;

		/// <summary>
		/// The data constructors set this to an empty array, so the loops never meet null here;
		/// only bound entries in it are deleted.
		/// </summary>
		[System.Runtime.Serialization.DataMember()]
		public TUsedSubstitutionNumberEntry[] UsedSubstitutionNumbersDeletedEntries ;
		#endregion public member variables

		#region Constructors
		/// <summary>
		/// Both arrays stay null until the caller or deserialization sets them.
		/// </summary>
		public TUsedSubstitutionNumberEnum()
		{
		}

		public TUsedSubstitutionNumberEnum(DataAdmin dataSet) 
			: this(dataSet, true)
		{
		}

		public TUsedSubstitutionNumberEnum(DataAdmin dataSet, bool forUpdate)
		{
			// Entries are gathered in the inherited objectList and then copied into the typed
			// array.
			for(int i=0; i<dataSet.UsedSubstitutionNumbers.Rows.Count; i++)
			{
				objectList.Add(new TUsedSubstitutionNumberEntry(dataSet.UsedSubstitutionNumbers[i], forUpdate));
			}
			UsedSubstitutionNumbersEntries = new TUsedSubstitutionNumberEntry[objectList.Count];
			for(int i=0; i<objectList.Count; i++)
			{
				UsedSubstitutionNumbersEntries[i] = (TUsedSubstitutionNumberEntry)objectList[i];
			}
			UsedSubstitutionNumbersDeletedEntries = new TUsedSubstitutionNumberEntry[0];
		}

		/// <summary>
		/// Each row is cast to UsedSubstitutionNumbersRow, so a row of any other type throws
		/// InvalidCastException; entries are bound, as with forUpdate true.
		/// </summary>
		public TUsedSubstitutionNumberEnum(DataRow[] rows)
		{
			for(int i=0; i<rows.Length; i++)
			{
				objectList.Add(new TUsedSubstitutionNumberEntry((DataAdmin.UsedSubstitutionNumbersRow)rows[i]));
			}
			UsedSubstitutionNumbersEntries = new TUsedSubstitutionNumberEntry[objectList.Count];
			for(int i=0; i<objectList.Count; i++)
			{
				UsedSubstitutionNumbersEntries[i] = (TUsedSubstitutionNumberEntry)objectList[i];
			}
			UsedSubstitutionNumbersDeletedEntries = new TUsedSubstitutionNumberEntry[0];
		}

		public TUsedSubstitutionNumberEnum(DataRow[] rows, bool forUpdate)
		{
			for(int i=0; i<rows.Length; i++)
			{
				objectList.Add(new TUsedSubstitutionNumberEntry((DataAdmin.UsedSubstitutionNumbersRow)rows[i], forUpdate));
			}
			UsedSubstitutionNumbersEntries = new TUsedSubstitutionNumberEntry[objectList.Count];
			for(int i=0; i<objectList.Count; i++)
			{
				UsedSubstitutionNumbersEntries[i] = (TUsedSubstitutionNumberEntry)objectList[i];
			}
			UsedSubstitutionNumbersDeletedEntries = new TUsedSubstitutionNumberEntry[0];
		}
		#endregion Constructors

		#region public methods

		/// <summary>
		/// Additions and changes run before deletions. Example: live A (empty id) and B (bound),
		/// deleted C (bound) and D (empty): A is added to ds, B's row gets its values, C's row is
		/// deleted, D is skipped. Only new rows go into ds; bound rows are changed in their own
		/// data set.
		/// </summary>
		public virtual void UpdateDataSet(ref DataAdmin ds)
		{
			for (int i = 0; i < UsedSubstitutionNumbersEntries.Length; ++i)
			{
				if (UsedSubstitutionNumbersEntries[i].m_DataRowId.Equals (Guid.Empty)) 
				{
					UsedSubstitutionNumbersEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// The return value is dropped; the call is made for its side effect of
					// applying this entry's values to the bound row.
					UsedSubstitutionNumbersEntries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < UsedSubstitutionNumbersDeletedEntries.Length; ++i)
			{
				if (!UsedSubstitutionNumbersDeletedEntries[i].m_DataRowId.Equals (Guid.Empty)) 
				{
					UsedSubstitutionNumbersDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Every entry in both arrays goes through GetBoundDataRow, which applies pending values
		/// before the row is marked deleted.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < UsedSubstitutionNumbersEntries.Length; ++i)
			{
				UsedSubstitutionNumbersEntries[i].Delete();
			}
			for (int i = 0; i < UsedSubstitutionNumbersDeletedEntries.Length; ++i)
			{
				UsedSubstitutionNumbersDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Forwards to each live entry; the entry's own SetForeignKey has an empty body.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < UsedSubstitutionNumbersEntries.Length; ++i)
			{
				UsedSubstitutionNumbersEntries[i].SetForeignKey();
			}
		}
		#endregion public methods

		#region TUsedSubstitutionNumberEntry

		[System.Runtime.Serialization.DataContract()]
		public class TUsedSubstitutionNumberEntry
		{
			#region public member variables

			/// <summary>
			/// Key into DataRowStore; Guid.Empty means the entry has no row yet.
			/// </summary>
			[System.Runtime.Serialization.DataMember()]
			public Guid m_DataRowId ;

			/// <summary>
			/// Holds a value only when m_UserID_Is_Null is false.
			/// </summary>
			[System.Runtime.Serialization.DataMember()]
			public int m_UserID ;
			[System.Runtime.Serialization.DataMember()]
			public bool m_UserID_Is_Null ;

			[System.Runtime.Serialization.DataMember()]
			public int m_GroupID ;
			[System.Runtime.Serialization.DataMember()]
			public bool m_GroupID_Is_Null ;

			[System.Runtime.Serialization.DataMember()]
			public string m_Number ;
			[System.Runtime.Serialization.DataMember()]
			public bool m_Number_Is_Null ;

			#endregion TUsedSubstitutionNumberEntry public member variables

			#region Constructors
			public TUsedSubstitutionNumberEntry()
			{
			}
			
			public TUsedSubstitutionNumberEntry(DataAdmin.UsedSubstitutionNumbersRow dataRow)
			{
				Init(dataRow, true);
			}

			public TUsedSubstitutionNumberEntry(DataAdmin.UsedSubstitutionNumbersRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			#endregion Constructors
		
			#region public methods

			public virtual void Init(DataAdmin.UsedSubstitutionNumbersRow dataRow)
			{
				Init(dataRow, true);
			}

			public virtual void Init(DataAdmin.UsedSubstitutionNumbersRow dataRow, bool forUpdate)
			{
				// With forUpdate the entry is bound to its row through DataRowStore; else it
				// starts unbound (empty id), and UpdateDataSet adds it as a new row.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = Guid.Empty;
				// The flag is set first, and the value is read only when the column is not null,
				// because typed row getters throw on null columns.
				m_UserID_Is_Null = dataRow.IsUserIDNull();
				if	(dataRow.IsUserIDNull()==false)
				{
					m_UserID = dataRow.UserID;
				}
				m_GroupID_Is_Null = dataRow.IsGroupIDNull();
				if	(dataRow.IsGroupIDNull()==false)
				{
					m_GroupID = dataRow.GroupID;
				}
				m_Number = dataRow.Number;
			}

			/// <summary>
			/// The new row is detached; AddToDataSet is what puts it into a table.
			/// </summary>
			public virtual DataAdmin.UsedSubstitutionNumbersRow CreateDataRow(DataAdmin.UsedSubstitutionNumbersDataTable dataTable)
			{
				DataAdmin.UsedSubstitutionNumbersRow dataRow = dataTable.NewUsedSubstitutionNumbersRow();
				if	(m_UserID_Is_Null)
				{
					dataRow.SetUserIDNull();
				}
				else
				{
					dataRow.UserID = m_UserID;
				}
				if	(m_GroupID_Is_Null)
				{
					dataRow.SetGroupIDNull();
				}
				else
				{
					dataRow.GroupID = m_GroupID;
				}
				dataRow.Number = m_Number;
				return dataRow;
			}

			internal virtual void ExecuteChanges(ref DataAdmin.UsedSubstitutionNumbersRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Writes a column only when its value differs, so unchanged columns leave the row
			/// state alone. Example: the entry has a null UserID and the row holds 5. With SetNull
			/// true the row's UserID becomes null; with SetNull false it stays 5.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataAdmin.UsedSubstitutionNumbersRow dataRow, bool SetNull)
			{
				DataAdmin ds = (DataAdmin)dataRow.Table.DataSet;
				try
				{
					if	(m_UserID_Is_Null==false)
					{
						if (dataRow.IsUserIDNull() || !m_UserID.Equals(dataRow.UserID))
						{
							dataRow.UserID = m_UserID;
						}
					}
					else if	(dataRow.IsUserIDNull()==false)
					{
						if	(SetNull)
						{
							dataRow.SetUserIDNull();
						}
					}
					if	(m_GroupID_Is_Null==false)
					{
						if (dataRow.IsGroupIDNull() || !m_GroupID.Equals(dataRow.GroupID))
						{
							dataRow.GroupID = m_GroupID;
						}
					}
					else if	(dataRow.IsGroupIDNull()==false)
					{
						if	(SetNull)
						{
							dataRow.SetGroupIDNull();
						}
					}
					if (!m_Number.Equals(dataRow.Number))
					{
						dataRow.Number = m_Number;
					}
				}
				catch(System.Exception)
				{
					// RejectChanges reverts every uncommitted edit on the row, including edits
					// made before this call, and the exception is then rethrown.
					if( dataRow != null )
						dataRow.RejectChanges();
					throw;
				}
			}

			public virtual DataAdmin.UsedSubstitutionNumbersRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			}	

			/// <summary>
			/// A Detached row has been removed from its table, so the entry is stale. A row in the
			/// Deleted state is returned as it is, with no changes applied.
			/// </summary>
			public virtual DataAdmin.UsedSubstitutionNumbersRow GetBoundDataRow(bool applyChanges)
			{
				DataAdmin.UsedSubstitutionNumbersRow dataRow = (DataAdmin.UsedSubstitutionNumbersRow)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow;

				if( dataRow.RowState == DataRowState.Detached )
				{
					throw new SDBConcurrencyException("TUsedSubstitutionNumberEntry is no longer valid.", false);
				}

				if( applyChanges )
				{
					if( dataRow.RowState != DataRowState.Deleted )
					{
						ExecuteChanges(ref dataRow);
					}
				}

				return dataRow;
			}

			/// <summary>
			/// Any failure while following the store entry to its data set is reported as
			/// SDBConcurrencyException.
			/// </summary>
			public virtual DataAdmin GetBoundDataSet()
			{
				try
				{
					return (DataAdmin)LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				}
				catch (System.Exception)
				{
					throw new SDBConcurrencyException("TUsedSubstitutionNumberEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// A new DataAdmin is created only to supply the table schema; the returned row is
			/// detached and belongs to no caller's data set.
			/// </summary>
			public virtual DataAdmin.UsedSubstitutionNumbersRow GetUnboundDataRow()
			{
				DataAdmin ds = new DataAdmin();
				return CreateDataRow(ds.UsedSubstitutionNumbers);
			}
		
			/// <summary>
			/// m_DataRowId is not set here, so the entry stays unbound after its row is added.
			/// </summary>
			public virtual DataAdmin.UsedSubstitutionNumbersRow AddToDataSet(ref DataAdmin dataSet)
			{
				DataAdmin.UsedSubstitutionNumbersRow dataRow = CreateDataRow(dataSet.UsedSubstitutionNumbers);
				dataSet.UsedSubstitutionNumbers.AddUsedSubstitutionNumbersRow(dataRow);
				return dataRow;
			}

			/// <summary>
			/// The bound row's pending values are applied first, and then the row is marked for
			/// deletion.
			/// </summary>
			public virtual void Delete()
			{
				GetBoundDataRow().Delete();
			}

			public virtual void SetForeignKey()
			{

			}

			#endregion public methods
		}	

		#endregion TUsedSubstitutionNumberEntry

	}

	#endregion TUsedSubstitutionNumberEnum
}
