/*
 * Applies the same pattern to the mobile identification number rows of DataSetUserView. Entries
 * copy EntryID, UserID and MIN from a row and can bind the row in DataRowStore by Guid. Later they
 * write UserID and MIN back, create new rows, or delete bound rows. SetForeignKey lets a caller
 * stamp one user id onto every live entry before UpdateDataSet runs, so new or updated rows end up
 * under that user.
 */
using System;
using System.Xml.Serialization; 
using System.Data;
using System.Runtime.Serialization; 
using LanvaNex.Datamanager; 
namespace RenviLix.Transport.IppbxServer
{
	[DataContract]
	public class TMobileIdentificationNumberEnum : TEnum
	{
		[DataMember]
		public TMobileIdentificationNumberEntry[] MobileIdentificationNumbersEntries;
		[DataMember]
		public TMobileIdentificationNumberEntry[] MobileIdentificationNumbersDeletedEntries;
		[DataContract]
		public class TMobileIdentificationNumberEntry
		{
			[DataMember]
			public Guid m_DataRowId;
			/// <summary>
			/// EntryID is copied out of the row but never written back by CreateDataRow or
			/// ExecuteChanges, so changing it on an entry has no effect on any row.
			/// </summary>
			[DataMember]
			public int m_EntryID;
			/// <summary>
			/// The three _Is_Null flags are neither set nor read in this class, so null handling
			/// for these columns rests on the typed accessors alone.
			/// </summary>
			[DataMember]
			public Boolean m_EntryID_Is_Null;
			[DataMember]
			public int m_UserID;
			[DataMember]
			public Boolean m_UserID_Is_Null;
			[DataMember]
			public string m_MIN;
			[DataMember]
			public Boolean m_MIN_Is_Null;
			public TMobileIdentificationNumberEntry()
			{
			}
			public TMobileIdentificationNumberEntry(DataSetUserView.MobileIdentificationNumbersRow dataRow)
			{
				Init(dataRow,true);
			}
			public TMobileIdentificationNumberEntry(DataSetUserView.MobileIdentificationNumbersRow dataRow, bool forUpdate)
			{
				Init(dataRow,forUpdate);
			}
			public virtual void Init(DataSetUserView.MobileIdentificationNumbersRow dataRow)
			{
				Init(dataRow,true);
			}
			/// <summary>
			/// With forUpdate the entry is bound to its row; without it m_DataRowId is empty. EntryID,
			/// UserID and MIN are read without null checks, so a DBNull column throws from the typed
			/// accessor.
			/// </summary>
			public virtual void Init(DataSetUserView.MobileIdentificationNumbersRow dataRow, bool forUpdate)
			{
				// Binding stores the row in DataRowStore and keeps the Guid; with forUpdate false
				// the entry can only be inserted later as a new row.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = Guid.Empty;
				m_EntryID = dataRow.EntryID;
				m_UserID = dataRow.UserID;
				m_MIN = dataRow.MIN;
			}
			public virtual DataSetUserView.MobileIdentificationNumbersRow CreateDataRow(DataSetUserView.MobileIdentificationNumbersDataTable dataTable)
			{
				// EntryID is left unset, so the new row takes whatever the table supplies for that
				// column; UserID and MIN come from the entry.
				DataSetUserView.MobileIdentificationNumbersRow newRow = dataTable.NewMobileIdentificationNumbersRow();
				newRow.UserID = m_UserID;
				newRow.MIN = m_MIN;
				return newRow;
			}
			internal virtual void ExecuteChanges(ref DataSetUserView.MobileIdentificationNumbersRow dataRow)
			{
				ExecuteChanges(ref dataRow,true);
			}
			/// <summary>
			/// SetNull is not used here: only UserID and MIN are compared, and each is assigned
			/// only when its value differs.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetUserView.MobileIdentificationNumbersRow dataRow, bool SetNull)
			{
				DataSetUserView dataSet = (DataSetUserView)dataRow.Table.DataSet;
				try
				{
					if(!m_UserID.Equals(dataRow.UserID))
						dataRow.UserID = m_UserID;
					// m_MIN is compared with instance Equals, so a null m_MIN throws and lands in
					// the catch below.
					if(!m_MIN.Equals(dataRow.MIN))
						dataRow.MIN = m_MIN;
				}
				catch(Exception)
				{
					// RejectChanges returns the row to its last accepted values, undoing a UserID
					// change made just above as well as any other pending edits, and the exception
					// is then rethrown.
					if(dataRow != null)
						dataRow.RejectChanges();
					throw;
				}
			}
			public virtual DataSetUserView.MobileIdentificationNumbersRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
			public virtual DataSetUserView.MobileIdentificationNumbersRow GetBoundDataRow(bool applyChanges)
			{
				// The lookup relies on m_DataRowId from Init. A detached row raises a concurrency
				// exception, and a deleted row is returned without applying the entry's fields.
				DataSetUserView.MobileIdentificationNumbersRow foundRow = (DataSetUserView.MobileIdentificationNumbersRow) DataRowStore.Instance[m_DataRowId].dataRow;
				if (((DataRow)foundRow).RowState == DataRowState.Detached)
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TMobileIdentificationNumberEntry is no longer valid.", false);
				if (applyChanges && ((DataRow)foundRow).RowState != DataRowState.Deleted)
					this.ExecuteChanges(ref foundRow);
				return foundRow;
			}
			public virtual DataSetUserView GetBoundDataSet()
			{
				try
				{
					return (DataSetUserView) DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				}
				catch(Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TMobileIdentificationNumberEntry is no longer valid.", false);
				}
			}
			public virtual DataSetUserView.MobileIdentificationNumbersRow GetUnboundDataRow()
			{
				// The row lives in a new DataSetUserView and is not added to its table, so it
				// stays detached.
				DataSetUserView dataSet = new DataSetUserView();
				return CreateDataRow(dataSet.MobileIdentificationNumbers);
			}
			public virtual DataSetUserView.MobileIdentificationNumbersRow AddToDataSet(ref DataSetUserView dataSet)
			{
				DataSetUserView.MobileIdentificationNumbersRow newRow = this.CreateDataRow(dataSet.MobileIdentificationNumbers);
				dataSet.MobileIdentificationNumbers.AddMobileIdentificationNumbersRow(newRow);
				return newRow;
			}
			public virtual void Delete()
			{
				// Pending UserID and MIN values are written to the row before it is deleted.
				this.GetBoundDataRow().Delete();
			}
			/// <summary>
			/// Only the entry field changes; the row sees the new value when ExecuteChanges or
			/// CreateDataRow next runs. For example, an entry with m_UserID 7 given 12 here leaves
			/// its bound row at 7 until UpdateDataSet compares 12 with 7 and writes 12.
			/// </summary>
			public virtual void SetForeignKey(int valueUserID)
			{
				m_UserID = valueUserID;
			}
		}
		public TMobileIdentificationNumberEnum()
		{
		}
		public TMobileIdentificationNumberEnum(DataSetUserView dataSet)
			: this(dataSet,true)
		{
		}
		/// <summary>
		/// Each row in the table is wrapped in table order; the cast throws if a row is not a
		/// MobileIdentificationNumbersRow.
		/// </summary>
		public TMobileIdentificationNumberEnum(DataSetUserView dataSet, bool forUpdate)
		{
			int rowCount = 0;
			for(rowCount = 0;  rowCount < dataSet.MobileIdentificationNumbers.Rows.Count;  rowCount++)
				objectList.Add(new TMobileIdentificationNumberEntry((DataSetUserView.MobileIdentificationNumbersRow) dataSet.MobileIdentificationNumbers.Rows[rowCount],forUpdate));
			MobileIdentificationNumbersEntries = new TMobileIdentificationNumberEntry[objectList.Count];
			for(rowCount = 0;  rowCount < objectList.Count;  rowCount++)
				MobileIdentificationNumbersEntries[rowCount] = (TMobileIdentificationNumberEntry) objectList[rowCount];
			MobileIdentificationNumbersDeletedEntries = new TMobileIdentificationNumberEntry[0];
		}
		/// <summary>
		/// The one-argument entry constructor binds every row, the same as forUpdate true.
		/// </summary>
		public TMobileIdentificationNumberEnum(DataRow[] rows)
		{
			int rowCount = 0;
			for(rowCount = 0;  rowCount < rows.Length;  rowCount++)
				objectList.Add(new TMobileIdentificationNumberEntry((DataSetUserView.MobileIdentificationNumbersRow) rows[rowCount]));
			MobileIdentificationNumbersEntries = new TMobileIdentificationNumberEntry[objectList.Count];
			for(rowCount = 0;  rowCount < objectList.Count;  rowCount++)
				MobileIdentificationNumbersEntries[rowCount] = (TMobileIdentificationNumberEntry) objectList[rowCount];
			MobileIdentificationNumbersDeletedEntries = new TMobileIdentificationNumberEntry[0];
		}
		public TMobileIdentificationNumberEnum(DataRow[] rows, bool forUpdate)
		{
			int rowCount = 0;
			for(rowCount = 0;  rowCount < rows.Length;  rowCount++)
				objectList.Add(new TMobileIdentificationNumberEntry((DataSetUserView.MobileIdentificationNumbersRow) rows[rowCount],forUpdate));
			MobileIdentificationNumbersEntries = new TMobileIdentificationNumberEntry[objectList.Count];
			for(rowCount = 0;  rowCount < objectList.Count;  rowCount++)
				MobileIdentificationNumbersEntries[rowCount] = (TMobileIdentificationNumberEntry) objectList[rowCount];
			MobileIdentificationNumbersDeletedEntries = new TMobileIdentificationNumberEntry[0];
		}
		/// <summary>
		/// Entries with Guid.Empty are added to ds, bound entries update their stored rows, and
		/// bound deleted entries delete theirs, in that order.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetUserView ds)
		{
			int i = 0;
			for(i = 0;i < MobileIdentificationNumbersEntries.Length;i++)
			{
				if(MobileIdentificationNumbersEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					MobileIdentificationNumbersEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					MobileIdentificationNumbersEntries[i].GetBoundDataRow();
				}
			}
			for(i = 0;i < MobileIdentificationNumbersDeletedEntries.Length;i++)
			{
				if(!MobileIdentificationNumbersDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					MobileIdentificationNumbersDeletedEntries[i].Delete();
				}
			}
		}
		public virtual void Delete()
		{
			int i = 0;
			// Every entry in both arrays is deleted through its bound row, with no Guid.Empty
			// check.
			for(i = 0;i < MobileIdentificationNumbersEntries.Length;i++)
			{
				MobileIdentificationNumbersEntries[i].Delete();
			}
			for(i = 0;i < MobileIdentificationNumbersDeletedEntries.Length;i++)
			{
				MobileIdentificationNumbersDeletedEntries[i].Delete();
			}
		}
		/// <summary>
		/// Deleted entries do not get the new user id, because UpdateDataSet only deletes their
		/// rows.
		/// </summary>
		public virtual void SetForeignKey(int valueUserID)
		{
			for(int i = 0;i < MobileIdentificationNumbersEntries.Length;i++)
			{
				MobileIdentificationNumbersEntries[i].SetForeignKey(valueUserID);
			}
		}
	}//End of Transport Class Block
}//End of Namespace 
