/*
 * These classes carry rows of three user-related tables of a typed DataSetUser as serializable
 * data-contract objects and write edits back to them. Each Enum class turns a table or an array of
 * rows into Entry objects. When an entry is built for update, its source row is registered in
 * DataRowStore and it keeps the returned Guid. Otherwise it gets Guid.Empty and is added as a new
 * row. UpdateDataSet then adds new rows, copies changed fields onto the stored rows, and deletes
 * rows listed in the deleted-entries array. SetForeignKey, where it sets anything, must run before
 * UpdateDataSet so the user id reaches both new and existing rows.
 */
using SWConfigDataSharedLib.Exceptions;
using System;
using System.Data;
using System.Runtime.Serialization;
using LanvaNex;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.Users {
	/// <summary>
	/// Holds UserFileNames rows as entries, split into current entries and entries whose stored
	/// rows are to be deleted.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	public class TUserFileNameEnum : TEnum {
		/// <summary>
		/// Kept in source-row order. UpdateDataSet adds the entries that have no handle and
		/// reapplies the fields of the others to their stored rows.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public TUserFileNameEntry[] UserFileNamesEntries;

		/// <summary>
		/// Every row-reading constructor sets this to an empty array. It only gets content when
		/// assigned after construction, for example through deserialization.
		/// </summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public TUserFileNameEntry[] UserFileNamesDeletedEntries;

		/// <summary>
		/// Leaves both arrays null. They must be assigned before UpdateDataSet, Delete or
		/// SetForeignKey, which read their Length.
		/// </summary>
		public TUserFileNameEnum() {
		}

		public TUserFileNameEnum(DataSetUser dataSet) : this(dataSet, true) {}
		
		/// <summary>
		/// Converts every row of dataSet.UserFileNames into an entry. The entries are collected in
		/// objectList, which is inherited from TEnum, and then copied into the typed array. With
		/// forUpdate false, every entry gets Guid.Empty. For example, 3 rows read with forUpdate
		/// false give 3 unbound entries, and UpdateDataSet on another dataset then appends 3 new
		/// rows instead of editing these.
		/// </summary>
		public TUserFileNameEnum(DataSetUser dataSet, bool forUpdate) {
			int i;
			
			for(i = 0; i < dataSet.UserFileNames.Rows.Count; i++) {
				objectList.Add(new TUserFileNameEntry((DataSetUser.UserFileNamesRow)dataSet.UserFileNames.Rows[i], forUpdate));
			}
			// The array is sized from objectList.Count, so anything already in objectList before
			// the loop would be copied too.
			UserFileNamesEntries = new TUserFileNameEntry[objectList.Count];
			for(i = 0; i < objectList.Count; i++) {
				this.UserFileNamesEntries[i] = (TUserFileNameEntry)this.objectList[i];
			}
			UserFileNamesDeletedEntries = new TUserFileNameEntry[0];
		}
		
		/// <summary>
		/// Each element must be a UserFileNamesRow, or the cast throws InvalidCastException. Rows
		/// are always registered in DataRowStore through the one-argument entry constructor.
		/// </summary>
		public TUserFileNameEnum(DataRow[] rows) {
			int i;
			
			for(i = 0; i < rows.Length; i++) {
				objectList.Add(new TUserFileNameEntry((DataSetUser.UserFileNamesRow)rows[i]));
			}
			UserFileNamesEntries = new TUserFileNameEntry[objectList.Count];
			for(i = 0; i < objectList.Count; i++) {
				this.UserFileNamesEntries[i] = (TUserFileNameEntry)this.objectList[i];
			}
			UserFileNamesDeletedEntries = new TUserFileNameEntry[0];
		}
		
		/// <summary>
		/// Same as the previous constructor, but forUpdate decides whether each row is registered
		/// or the entry is left unbound.
		/// </summary>
		public TUserFileNameEnum(DataRow[] rows, bool forUpdate) {
			int i;
			
			for(i = 0; i < rows.Length; i++) {
				objectList.Add(new TUserFileNameEntry((DataSetUser.UserFileNamesRow)rows[i], forUpdate));
			}
			UserFileNamesEntries = new TUserFileNameEntry[objectList.Count];
			for(i = 0; i < objectList.Count; i++) {
				this.UserFileNamesEntries[i] = (TUserFileNameEntry)this.objectList[i];
			}
			UserFileNamesDeletedEntries = new TUserFileNameEntry[0];
		}
		
		/// <summary>
		/// Runs two passes. In the first, an entry with Guid.Empty gets a new row appended to ds.
		/// Any other entry is pushed onto its stored row, which lives in whatever dataset it was
		/// read from, not necessarily ds. In the second, deleted entries that have a handle get
		/// their stored rows deleted, and those without one are skipped. Example: entries [unbound,
		/// bound] and deleted [bound, unbound] lead to one row added, one updated, one deleted and
		/// one ignored.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetUser ds) {
			int i;
			
			for(i = 0; i < UserFileNamesEntries.Length; i++) {
				if(this.UserFileNamesEntries[i].m_DataRowId == System.Guid.Empty) {
					this.UserFileNamesEntries[i].AddToDataSet(ref ds);
				} else {
					// The returned row is discarded. The call is made for ExecuteChanges inside
					// it, and it throws SDBConcurrencyException when the stored row is detached.
					this.UserFileNamesEntries[i].GetBoundDataRow();
				}
			}
			for(i = 0; i < UserFileNamesDeletedEntries.Length; i++) {
				if(this.UserFileNamesDeletedEntries[i].m_DataRowId != System.Guid.Empty) {
					this.UserFileNamesDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Deletes the stored row of every entry in both arrays without checking the handle. Each
		/// entry must therefore be registered in DataRowStore.
		/// </summary>
		public virtual void Delete() {
			int i;
			
			for(i = 0; i < UserFileNamesEntries.Length; i++) {
				this.UserFileNamesEntries[i].Delete();
			}
			for(i = 0; i < UserFileNamesDeletedEntries.Length; i++) {
				this.UserFileNamesDeletedEntries[i].Delete();
			}
		}
		
		/// <summary>
		/// Forwards to each current entry, whose SetForeignKey body is empty, so no field changes.
		/// </summary>
		public virtual void SetForeignKey() {
			int i;
			
			for(i = 0; i < this.UserFileNamesEntries.Length; i++) {
				UserFileNamesEntries[i].SetForeignKey();
			}
		}

		/// <summary>
		/// One UserFileNames row as public serializable fields, plus a handle to the original row.
		/// </summary>
		[System.Runtime.Serialization.DataContractAttribute()]
		public class TUserFileNameEntry {
			/// <summary>
			/// The Guid returned by DataRowStore.Instance.Add when the entry was built for update.
			/// Guid.Empty marks an entry that UpdateDataSet turns into a new row.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public System.Guid m_DataRowId;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_UserID;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_UserID_Is_Null;

			/// <summary>
			/// Init fills this from the row, but neither CreateDataRow nor ExecuteChanges writes it
			/// back. m_ID behaves the same way.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_FileId;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_FileId_Is_Null;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public string m_Name;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_Name_Is_Null;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public string m_FileName;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_FileName_Is_Null;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_ID;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_ID_Is_Null;
			
			/// <summary>
			/// All fields take their defaults, so the handle is Guid.Empty.
			/// </summary>
			public TUserFileNameEntry() {}

			public TUserFileNameEntry(DataSetUser.UserFileNamesRow dataRow) : this(dataRow, true) {}
			
			public TUserFileNameEntry(DataSetUser.UserFileNamesRow dataRow, bool forUpdate) {
				Init(dataRow, forUpdate);
			}
			
			public virtual void Init(DataSetUser.UserFileNamesRow dataRow) {
				Init(dataRow, true);
			}
			
			/// <summary>
			/// With forUpdate true, the row is stored in DataRowStore and the entry keeps the Guid
			/// handle. With forUpdate false, the handle stays Guid.Empty and the entry is a
			/// detached copy. Either way, the column values are copied into the fields.
			/// </summary>
			public virtual void Init(DataSetUser.UserFileNamesRow dataRow, bool forUpdate) {
				if(forUpdate) {
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				} else {
					this.m_DataRowId = System.Guid.Empty;
				}
				
				this.m_UserID = dataRow.UserID;
				
				this.m_FileId = dataRow.FileId;
				
				this.m_Name = dataRow.Name;
				
				this.m_FileName = dataRow.FileName;
				
				this.m_ID = dataRow.ID;
								
			}
			
			/// <summary>
			/// NewUserFileNamesRow creates a row with the table's schema that is not yet in the
			/// table. Only UserID, Name and FileName are copied, and the caller must add the row to
			/// the table itself.
			/// </summary>
			public virtual DataSetUser.UserFileNamesRow CreateDataRow(DataSetUser.UserFileNamesDataTable dataTable) {
				DataSetUser.UserFileNamesRow dataRow = dataTable.NewUserFileNamesRow();
				
				dataRow.UserID = this.m_UserID;
				
				dataRow.Name = this.m_Name;
				
				dataRow.FileName = this.m_FileName;
				
				return dataRow;
			}
			
			internal virtual void ExecuteChanges(ref DataSetUser.UserFileNamesRow dataRow) {
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Assigns only the fields that differ from the row, so an entry that still matches its
			/// row leaves the row untouched. For example, with m_UserID 5 and row UserID 5, but
			/// m_Name "a" and row Name "b", only Name is set. The SetNull argument is not read.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetUser.UserFileNamesRow dataRow, bool SetNull) {
				DataSetUser ds = (DataSetUser)dataRow.Table.DataSet;
				
				try {
					if(!(this.m_UserID == dataRow.UserID)) {
						dataRow.UserID = this.m_UserID;
					}
					// string.Equals is ordinal and case-sensitive, so "Log" and "log" count as a
					// change.
					if(!this.m_Name.Equals(dataRow.Name)) {
						dataRow.Name = this.m_Name;
					}
					if(!this.m_FileName.Equals(dataRow.FileName)) {
						dataRow.FileName = this.m_FileName;
					}
				}
				catch (Exception) {
					 // RejectChanges reverts the row to its last accepted values. This also
					 // discards earlier unaccepted edits, not just the ones made here. The bare
					 // throw then rethrows with the original stack trace.
					 if(dataRow != null) {
						dataRow.RejectChanges();
					 }
					throw;
				}
			}

			public virtual DataSetUser.UserFileNamesRow GetBoundDataRow() {
				return GetBoundDataRow(true);
			}
			
			/// <summary>
			/// Looks up the stored row by handle. A detached row, one removed from its table or
			/// never added, is reported as SDBConcurrencyException. A Deleted row is returned
			/// without copying fields, since its values can no longer be written. With applyChanges
			/// false, the row is returned untouched.
			/// </summary>
			public virtual DataSetUser.UserFileNamesRow GetBoundDataRow(bool applyChanges) {
				DataSetUser.UserFileNamesRow dataRow = (DataSetUser.UserFileNamesRow) DataRowStore.Instance[this.m_DataRowId].dataRow;
				if(dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TUserFileNameEntry is no longer valid.", false);
				}
				
				if(applyChanges && (dataRow.RowState != DataRowState.Deleted)) {
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}

			/// <summary>
			/// Any failure in the lookup or cast becomes SDBConcurrencyException, and the original
			/// exception is not kept as the inner exception.
			/// </summary>
			public virtual DataSetUser GetBoundDataSet() {
				try {
					return (DataSetUser) DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch(Exception) {
					throw new SDBConcurrencyException("TUserFileNameEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// Each call creates a throwaway DataSetUser, and the row returned is never added to
			/// its table.
			/// </summary>
			public virtual DataSetUser.UserFileNamesRow GetUnboundDataRow() {
				DataSetUser ds = new DataSetUser();
				return CreateDataRow(ds.UserFileNames);
			}

			/// <summary>
			/// The new row is not registered in DataRowStore and m_DataRowId stays Guid.Empty.
			/// Running UpdateDataSet again with the same entry therefore appends another row.
			/// </summary>
			public virtual DataSetUser.UserFileNamesRow AddToDataSet(ref DataSetUser dataSet) {
				DataSetUser.UserFileNamesRow dataRow = CreateDataRow(dataSet.UserFileNames);
				dataSet.UserFileNames.AddUserFileNamesRow(dataRow);
				return dataRow;
			}
			
			/// <summary>
			/// Goes through GetBoundDataRow(true), so the entry's fields are written first.
			/// DataRow.Delete then removes an Added row outright and marks any other row Deleted
			/// until AcceptChanges.
			/// </summary>
			public virtual void Delete() {
				this.GetBoundDataRow().Delete();
			}
			
			/// <summary>
			/// Takes no user id. m_UserID keeps the value from Init or from the caller.
			/// </summary>
			public virtual void SetForeignKey() {
				
			}
		}
	}

	/// <summary>
	/// Same pattern for UserIntrusionNumbers rows, where UserID and InternalNumberID are the fields
	/// written back.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	public class TUserIntrusionNumberEnum : TEnum {
		[System.Runtime.Serialization.DataMemberAttribute()]
		public TUserIntrusionNumberEntry[] UserIntrusionNumbersEntries;

		[System.Runtime.Serialization.DataMemberAttribute()]
		public TUserIntrusionNumberEntry[] UserIntrusionNumbersDeletedEntries;

		public TUserIntrusionNumberEnum() {
		}

		public TUserIntrusionNumberEnum(DataSetUser dataSet) : this(dataSet, true) {}
		
		/// <summary>
		/// Converts every row of dataSet.UserIntrusionNumbers. forUpdate decides between registered
		/// entries and unbound ones that UpdateDataSet later appends.
		/// </summary>
		public TUserIntrusionNumberEnum(DataSetUser dataSet, bool forUpdate) {
			int i;
			
			for(i = 0; i < dataSet.UserIntrusionNumbers.Rows.Count; i++) {
				objectList.Add(new TUserIntrusionNumberEntry((DataSetUser.UserIntrusionNumbersRow)dataSet.UserIntrusionNumbers.Rows[i], forUpdate));
			}
			UserIntrusionNumbersEntries = new TUserIntrusionNumberEntry[objectList.Count];
			for(i = 0; i < objectList.Count; i++) {
				this.UserIntrusionNumbersEntries[i] = (TUserIntrusionNumberEntry)this.objectList[i];
			}
			UserIntrusionNumbersDeletedEntries = new TUserIntrusionNumberEntry[0];
		}
		
		public TUserIntrusionNumberEnum(DataRow[] rows) {
			int i;
			
			for(i = 0; i < rows.Length; i++) {
				objectList.Add(new TUserIntrusionNumberEntry((DataSetUser.UserIntrusionNumbersRow)rows[i]));
			}
			UserIntrusionNumbersEntries = new TUserIntrusionNumberEntry[objectList.Count];
			for(i = 0; i < objectList.Count; i++) {
				this.UserIntrusionNumbersEntries[i] = (TUserIntrusionNumberEntry)this.objectList[i];
			}
			UserIntrusionNumbersDeletedEntries = new TUserIntrusionNumberEntry[0];
		}
		
		public TUserIntrusionNumberEnum(DataRow[] rows, bool forUpdate) {
			int i;
			
			for(i = 0; i < rows.Length; i++) {
				objectList.Add(new TUserIntrusionNumberEntry((DataSetUser.UserIntrusionNumbersRow)rows[i], forUpdate));
			}
			UserIntrusionNumbersEntries = new TUserIntrusionNumberEntry[objectList.Count];
			for(i = 0; i < objectList.Count; i++) {
				this.UserIntrusionNumbersEntries[i] = (TUserIntrusionNumberEntry)this.objectList[i];
			}
			UserIntrusionNumbersDeletedEntries = new TUserIntrusionNumberEntry[0];
		}
		
		/// <summary>
		/// Adds unbound entries to ds, reapplies the fields of bound entries to their stored rows,
		/// then deletes stored rows for deleted entries that have a handle.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetUser ds) {
			int i;
			
			for(i = 0; i < UserIntrusionNumbersEntries.Length; i++) {
				if(this.UserIntrusionNumbersEntries[i].m_DataRowId == System.Guid.Empty) {
					this.UserIntrusionNumbersEntries[i].AddToDataSet(ref ds);
				} else {
					this.UserIntrusionNumbersEntries[i].GetBoundDataRow();
				}
			}
			for(i = 0; i < UserIntrusionNumbersDeletedEntries.Length; i++) {
				if(this.UserIntrusionNumbersDeletedEntries[i].m_DataRowId != System.Guid.Empty) {
					this.UserIntrusionNumbersDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Entries without a handle have no stored row, so they are skipped in both arrays.
		/// </summary>
		public virtual void Delete() {
			int i;
			
			for(i = 0; i < UserIntrusionNumbersEntries.Length; i++) {
				if(this.UserIntrusionNumbersEntries[i].m_DataRowId != System.Guid.Empty) {
					this.UserIntrusionNumbersEntries[i].Delete();
				}
			}
			for(i = 0; i < UserIntrusionNumbersDeletedEntries.Length; i++) {
				if(this.UserIntrusionNumbersDeletedEntries[i].m_DataRowId != System.Guid.Empty) {
					this.UserIntrusionNumbersDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Sets the user id on current entries only; deleted entries keep theirs. For example,
		/// after the parent user receives ID 42, this makes every m_UserID 42. UpdateDataSet then
		/// writes 42 into new rows through CreateDataRow and into bound rows through
		/// ExecuteChanges.
		/// </summary>
		public virtual void SetForeignKey(int valueUserID) {
			int i;
			
			for(i = 0; i < this.UserIntrusionNumbersEntries.Length; i++) {
				UserIntrusionNumbersEntries[i].SetForeignKey(valueUserID);
			}
		}

		[System.Runtime.Serialization.DataContractAttribute()]
		public class TUserIntrusionNumberEntry {
			[System.Runtime.Serialization.DataMemberAttribute()]
			public System.Guid m_DataRowId;

			/// <summary>
			/// Init copies this from the row, but nothing here writes it back. New rows keep the
			/// value the new row starts with.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_EntryID;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_EntryID_Is_Null;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_UserID;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_UserID_Is_Null;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_InternalNumberID;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_InternalNumberID_Is_Null;
			
			public TUserIntrusionNumberEntry() {}

			public TUserIntrusionNumberEntry(DataSetUser.UserIntrusionNumbersRow dataRow) : this(dataRow, true) {}
			
			public TUserIntrusionNumberEntry(DataSetUser.UserIntrusionNumbersRow dataRow, bool forUpdate) {
				Init(dataRow, forUpdate);
			}
			
			public virtual void Init(DataSetUser.UserIntrusionNumbersRow dataRow) {
				Init(dataRow, true);
			}
			
			/// <summary>
			/// forUpdate true registers the row and stores its Guid. forUpdate false leaves
			/// Guid.Empty so the entry counts as new.
			/// </summary>
			public virtual void Init(DataSetUser.UserIntrusionNumbersRow dataRow, bool forUpdate) {
				if(forUpdate) {
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				} else {
					this.m_DataRowId = System.Guid.Empty;
				}
				
				this.m_EntryID = dataRow.EntryID;
				
				this.m_UserID = dataRow.UserID;
				
				this.m_InternalNumberID = dataRow.InternalNumberID;
								
			}
			
			/// <summary>
			/// Copies only UserID and InternalNumberID into a new row, which is not yet added to
			/// the table.
			/// </summary>
			public virtual DataSetUser.UserIntrusionNumbersRow CreateDataRow(DataSetUser.UserIntrusionNumbersDataTable dataTable) {
				DataSetUser.UserIntrusionNumbersRow dataRow = dataTable.NewUserIntrusionNumbersRow();
				
				dataRow.UserID = this.m_UserID;
				
				dataRow.InternalNumberID = this.m_InternalNumberID;
				
				return dataRow;
			}
			
			internal virtual void ExecuteChanges(ref DataSetUser.UserIntrusionNumbersRow dataRow) {
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Both fields are ints, so they are compared with ==. On any exception, the row is
			/// rolled back with RejectChanges and the exception is rethrown.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetUser.UserIntrusionNumbersRow dataRow, bool SetNull) {
				DataSetUser ds = (DataSetUser)dataRow.Table.DataSet;
				
				try {
					if(!(this.m_UserID == dataRow.UserID)) {
						dataRow.UserID = this.m_UserID;
					}
					if(!(this.m_InternalNumberID == dataRow.InternalNumberID)) {
						dataRow.InternalNumberID = this.m_InternalNumberID;
					}
				}
				catch (Exception) {
					 if(dataRow != null) {
						dataRow.RejectChanges();
					 }
					throw;
				}
			}

			public virtual DataSetUser.UserIntrusionNumbersRow GetBoundDataRow() {
				return GetBoundDataRow(true);
			}
			
			/// <summary>
			/// A detached stored row raises SDBConcurrencyException. A Deleted one is returned
			/// without changes being applied.
			/// </summary>
			public virtual DataSetUser.UserIntrusionNumbersRow GetBoundDataRow(bool applyChanges) {
				DataSetUser.UserIntrusionNumbersRow dataRow = (DataSetUser.UserIntrusionNumbersRow) DataRowStore.Instance[this.m_DataRowId].dataRow;
				if(dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TUserIntrusionNumberEntry is no longer valid.", false);
				}
				
				if(applyChanges && (dataRow.RowState != DataRowState.Deleted)) {
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}

			public virtual DataSetUser GetBoundDataSet() {
				try {
					return (DataSetUser) DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch(Exception) {
					throw new SDBConcurrencyException("TUserIntrusionNumberEntry is no longer valid.", false);
				}
			}

			public virtual DataSetUser.UserIntrusionNumbersRow GetUnboundDataRow() {
				DataSetUser ds = new DataSetUser();
				return CreateDataRow(ds.UserIntrusionNumbers);
			}

			/// <summary>
			/// The handle stays Guid.Empty, so the entry is still treated as new on a later
			/// UpdateDataSet.
			/// </summary>
			public virtual DataSetUser.UserIntrusionNumbersRow AddToDataSet(ref DataSetUser dataSet) {
				DataSetUser.UserIntrusionNumbersRow dataRow = CreateDataRow(dataSet.UserIntrusionNumbers);
				dataSet.UserIntrusionNumbers.AddUserIntrusionNumbersRow(dataRow);
				return dataRow;
			}
			
			/// <summary>
			/// Pending field values are written to the row before it is deleted or marked Deleted.
			/// </summary>
			public virtual void Delete() {
				this.GetBoundDataRow().Delete();
			}
			
			/// <summary>
			/// Only changes the field. The row changes when CreateDataRow or ExecuteChanges runs
			/// afterwards.
			/// </summary>
			public virtual void SetForeignKey(int valueUserID) {
				this.m_UserID = valueUserID;
			}
		}
	}

	/// <summary>
	/// Same pattern for UserNTAccounts rows, where UserID and NTAccount are the fields written
	/// back.
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	public class TUserNTAccountEnum : TEnum {
		[System.Runtime.Serialization.DataMemberAttribute()]
		public TUserNTAccountEntry[] UserNTAccountsEntries;

		[System.Runtime.Serialization.DataMemberAttribute()]
		public TUserNTAccountEntry[] UserNTAccountsDeletedEntries;

		public TUserNTAccountEnum() {
		}

		public TUserNTAccountEnum(DataSetUser dataSet) : this(dataSet, true) {}
		
		/// <summary>
		/// Converts every row of dataSet.UserNTAccounts into an entry, registered in DataRowStore
		/// only when forUpdate is true.
		/// </summary>
		public TUserNTAccountEnum(DataSetUser dataSet, bool forUpdate) {
			int i;
			
			for(i = 0; i < dataSet.UserNTAccounts.Rows.Count; i++) {
				objectList.Add(new TUserNTAccountEntry((DataSetUser.UserNTAccountsRow)dataSet.UserNTAccounts.Rows[i], forUpdate));
			}
			UserNTAccountsEntries = new TUserNTAccountEntry[objectList.Count];
			for(i = 0; i < objectList.Count; i++) {
				this.UserNTAccountsEntries[i] = (TUserNTAccountEntry)this.objectList[i];
			}
			UserNTAccountsDeletedEntries = new TUserNTAccountEntry[0];
		}
		
		public TUserNTAccountEnum(DataRow[] rows) {
			int i;
			
			for(i = 0; i < rows.Length; i++) {
				objectList.Add(new TUserNTAccountEntry((DataSetUser.UserNTAccountsRow)rows[i]));
			}
			UserNTAccountsEntries = new TUserNTAccountEntry[objectList.Count];
			for(i = 0; i < objectList.Count; i++) {
				this.UserNTAccountsEntries[i] = (TUserNTAccountEntry)this.objectList[i];
			}
			UserNTAccountsDeletedEntries = new TUserNTAccountEntry[0];
		}
		
		public TUserNTAccountEnum(DataRow[] rows, bool forUpdate) {
			int i;
			
			for(i = 0; i < rows.Length; i++) {
				objectList.Add(new TUserNTAccountEntry((DataSetUser.UserNTAccountsRow)rows[i], forUpdate));
			}
			UserNTAccountsEntries = new TUserNTAccountEntry[objectList.Count];
			for(i = 0; i < objectList.Count; i++) {
				this.UserNTAccountsEntries[i] = (TUserNTAccountEntry)this.objectList[i];
			}
			UserNTAccountsDeletedEntries = new TUserNTAccountEntry[0];
		}
		
		/// <summary>
		/// Appends entries with Guid.Empty to ds, pushes field changes onto the rows of bound
		/// entries, then deletes stored rows for deleted entries that have a handle.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetUser ds) {
			int i;
			
			for(i = 0; i < UserNTAccountsEntries.Length; i++) {
				if(this.UserNTAccountsEntries[i].m_DataRowId == System.Guid.Empty) {
					this.UserNTAccountsEntries[i].AddToDataSet(ref ds);
				} else {
					this.UserNTAccountsEntries[i].GetBoundDataRow();
				}
			}
			for(i = 0; i < UserNTAccountsDeletedEntries.Length; i++) {
				if(this.UserNTAccountsDeletedEntries[i].m_DataRowId != System.Guid.Empty) {
					this.UserNTAccountsDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Entries without a handle are skipped, since there is no stored row to delete.
		/// </summary>
		public virtual void Delete() {
			int i;
			
			for(i = 0; i < UserNTAccountsEntries.Length; i++) {
				if(this.UserNTAccountsEntries[i].m_DataRowId != System.Guid.Empty) {
					this.UserNTAccountsEntries[i].Delete();
				}
			}
			for(i = 0; i < UserNTAccountsDeletedEntries.Length; i++) {
				if(this.UserNTAccountsDeletedEntries[i].m_DataRowId != System.Guid.Empty) {
					this.UserNTAccountsDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Must run before UpdateDataSet for the new user id to reach both added and existing rows.
		/// Deleted entries are not touched.
		/// </summary>
		public virtual void SetForeignKey(int valueUserID) {
			int i;
			
			for(i = 0; i < this.UserNTAccountsEntries.Length; i++) {
				UserNTAccountsEntries[i].SetForeignKey(valueUserID);
			}
		}

		[System.Runtime.Serialization.DataContractAttribute()]
		public class TUserNTAccountEntry {
			[System.Runtime.Serialization.DataMemberAttribute()]
			public System.Guid m_DataRowId;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_UserID;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_UserID_Is_Null;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public string m_NTAccount;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_NTAccount_Is_Null;

			/// <summary>
			/// Read from the row in Init but not written back by CreateDataRow or ExecuteChanges.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute()]
			public int m_EntryID;

			[System.Runtime.Serialization.DataMemberAttribute()]
			public bool m_EntryID_Is_Null;
			
			public TUserNTAccountEntry() {}

			public TUserNTAccountEntry(DataSetUser.UserNTAccountsRow dataRow) : this(dataRow, true) {}
			
			public TUserNTAccountEntry(DataSetUser.UserNTAccountsRow dataRow, bool forUpdate) {
				Init(dataRow, forUpdate);
			}
			
			public virtual void Init(DataSetUser.UserNTAccountsRow dataRow) {
				Init(dataRow, true);
			}
			
			/// <summary>
			/// The handle is the Guid from DataRowStore when forUpdate is true, and Guid.Empty
			/// otherwise.
			/// </summary>
			public virtual void Init(DataSetUser.UserNTAccountsRow dataRow, bool forUpdate) {
				if(forUpdate) {
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				} else {
					this.m_DataRowId = System.Guid.Empty;
				}
				
				this.m_UserID = dataRow.UserID;
				
				this.m_NTAccount = dataRow.NTAccount;
				
				this.m_EntryID = dataRow.EntryID;
								
			}
			
			public virtual DataSetUser.UserNTAccountsRow CreateDataRow(DataSetUser.UserNTAccountsDataTable dataTable) {
				DataSetUser.UserNTAccountsRow dataRow = dataTable.NewUserNTAccountsRow();
				
				dataRow.UserID = this.m_UserID;
				
				dataRow.NTAccount = this.m_NTAccount;
				
				return dataRow;
			}
			
			internal virtual void ExecuteChanges(ref DataSetUser.UserNTAccountsRow dataRow) {
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Assigns only changed values, so an unchanged entry leaves its row untouched.
			/// NTAccount is compared ordinally, so a difference in letter case alone still counts
			/// as a change.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetUser.UserNTAccountsRow dataRow, bool SetNull) {
				DataSetUser ds = (DataSetUser)dataRow.Table.DataSet;
				
				try {
					if(!(this.m_UserID == dataRow.UserID)) {
						dataRow.UserID = this.m_UserID;
					}
					if(!this.m_NTAccount.Equals(dataRow.NTAccount)) {
						dataRow.NTAccount = this.m_NTAccount;
					}
				}
				catch (Exception) {
					 if(dataRow != null) {
						dataRow.RejectChanges();
					 }
					throw;
				}
			}

			public virtual DataSetUser.UserNTAccountsRow GetBoundDataRow() {
				return GetBoundDataRow(true);
			}
			
			/// <summary>
			/// Throws SDBConcurrencyException when the stored row is detached, and skips copying
			/// fields onto a row already marked Deleted.
			/// </summary>
			public virtual DataSetUser.UserNTAccountsRow GetBoundDataRow(bool applyChanges) {
				DataSetUser.UserNTAccountsRow dataRow = (DataSetUser.UserNTAccountsRow) DataRowStore.Instance[this.m_DataRowId].dataRow;
				if(dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TUserNTAccountEntry is no longer valid.", false);
				}
				
				if(applyChanges && (dataRow.RowState != DataRowState.Deleted)) {
					ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}

			public virtual DataSetUser GetBoundDataSet() {
				try {
					return (DataSetUser) DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch(Exception) {
					throw new SDBConcurrencyException("TUserNTAccountEntry is no longer valid.", false);
				}
			}

			public virtual DataSetUser.UserNTAccountsRow GetUnboundDataRow() {
				DataSetUser ds = new DataSetUser();
				return CreateDataRow(ds.UserNTAccounts);
			}

			/// <summary>
			/// Appends a new row built from UserID and NTAccount. The entry itself stays unbound.
			/// </summary>
			public virtual DataSetUser.UserNTAccountsRow AddToDataSet(ref DataSetUser dataSet) {
				DataSetUser.UserNTAccountsRow dataRow = CreateDataRow(dataSet.UserNTAccounts);
				dataSet.UserNTAccounts.AddUserNTAccountsRow(dataRow);
				return dataRow;
			}
			
			public virtual void Delete() {
				this.GetBoundDataRow().Delete();
			}
			
			/// <summary>
			/// Changes only the field. The value reaches a row on the next CreateDataRow or
			/// ExecuteChanges.
			/// </summary>
			public virtual void SetForeignKey(int valueUserID) {
				this.m_UserID = valueUserID;
			}
		}
	}
}
