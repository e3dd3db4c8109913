using System;
using System.Data;
using System.Runtime.Serialization;
using LanvaNex;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.EditablePhonebook {
	/// <summary>
	/// Auto generated top level transport class for DataTable : EditablePhonebook
	/// </summary>
	[DataContract]
	public class TEditablePhonebookEnum : TEnum {

		//
		//EditablePhonebook
		//
		[DataMember]
		public TEditablePhonebookEnum.TEditablePhonebookEntry[] EditablePhonebookEntries;

		//
		//EditablePhonebookDeleted
		//
		[DataMember]
		public TEditablePhonebookEnum.TEditablePhonebookEntry[] EditablePhonebookDeletedEntries;

		public TEditablePhonebookEnum() {
		}

		/// <summary>
		/// Rows are registered by default so that the resulting object can be sent back through
		/// UpdateDataSet.
		/// </summary>
		public TEditablePhonebookEnum(DataSetEditablePhoneBook dataSet):this(dataSet,true){			
		}

		public TEditablePhonebookEnum(DataSetEditablePhoneBook dataSet,bool forUpdate) {

			//
			//EditablePhonebook
			//
			for (int i = 0; i < dataSet.EditablePhonebook.Rows.Count; i++) {
				// Entries keep the order of the table rows.
				objectList.Add(new TEditablePhonebookEnum.TEditablePhonebookEntry((DataSetEditablePhoneBook.EditablePhonebookRow)dataSet.EditablePhonebook.Rows[i], forUpdate));
			}
			EditablePhonebookEntries = new TEditablePhonebookEnum.TEditablePhonebookEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++) EditablePhonebookEntries[i] = (TEditablePhonebookEnum.TEditablePhonebookEntry)objectList[i];

			//
			//EditablePhonebookDeleted are never instanciated by
			//contructor, so fill with empty objects
			//
			EditablePhonebookDeletedEntries = new TEditablePhonebookEnum.TEditablePhonebookEntry[0];

		}

		public TEditablePhonebookEnum(DataRow[] rows) {

			//
			//EditablePhonebook
			//
			for (int i = 0; i < rows.Length; i++) {
				objectList.Add( new TEditablePhonebookEnum.TEditablePhonebookEntry((DataSetEditablePhoneBook.EditablePhonebookRow)rows[i]));
			}
			EditablePhonebookEntries = new TEditablePhonebookEnum.TEditablePhonebookEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++) EditablePhonebookEntries[i] = (TEditablePhonebookEnum.TEditablePhonebookEntry)objectList[i];

			//
			//EditablePhonebookDeleted are never instanciated by
			//contructor, so fill with empty objects
			//
			EditablePhonebookDeletedEntries = new TEditablePhonebookEnum.TEditablePhonebookEntry[0];

		}

		public TEditablePhonebookEnum(DataRow[] rows, bool forUpdate) {

			//
			//EditablePhonebook
			//
			for (int i = 0; i < rows.Length; i++) {
				objectList.Add( new TEditablePhonebookEnum.TEditablePhonebookEntry((DataSetEditablePhoneBook.EditablePhonebookRow)rows[i], forUpdate));
			}
			EditablePhonebookEntries = new TEditablePhonebookEnum.TEditablePhonebookEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++) EditablePhonebookEntries[i] = (TEditablePhonebookEnum.TEditablePhonebookEntry)objectList[i];

			//
			//EditablePhonebookDeleted are never instanciated by
			//contructor, so fill with empty objects
			//
			EditablePhonebookDeletedEntries = new TEditablePhonebookEnum.TEditablePhonebookEntry[0];

		}

		/// <summary>
		/// Update byref Dataset with the values of the current umbound transport class
		/// </summary>
		/// <param name="ds"></param>
		public virtual void UpdateDataSet(ref DataSetEditablePhoneBook ds) {

			//
			//EditablePhonebook
			//
			for (int i = 0; i < EditablePhonebookEntries.Length; i++) {
				// An empty id means the entry came from a client or a snapshot rather than from a
				// registered row. A new row is created for it.
				if (EditablePhonebookEntries[i].m_DataRowId.Equals(Guid.Empty)) { // structure did not referr a data row, so add row to table
					EditablePhonebookEntries[i].AddToDataSet(ref ds);
				}else {
					// The returned row is not needed here. The call throws SDBConcurrencyException
					// if the row was detached in the meantime, and otherwise writes the entry's
					// values into it.
					EditablePhonebookEntries[i].GetBoundDataRow(); //will check for concurrency
				}
			}

			//
			//EditablePhonebookDeleted
			//
			for (int i = 0; i < EditablePhonebookDeletedEntries.Length; i++) {
				// An entry with no bound row was never in the data set, so there is nothing to
				// delete.
				if (!EditablePhonebookDeletedEntries[i].m_DataRowId.Equals(Guid.Empty)) {
					EditablePhonebookDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Method must be called after the WS call, because datarows become Detached after calling DataAccessLayer
		/// </summary>
		public virtual void Delete() {

			//
			//EditablePhonebook
			//
			for (int i = 0; i < EditablePhonebookEntries.Length; i++) {
				// Every entry is deleted through its bound row. A detached row stops the loop with
				// a concurrency exception.
				EditablePhonebookEntries[i].Delete();
			}

			//
			//EditablePhonebookDeleted
			//
			for (int i = 0; i < EditablePhonebookDeletedEntries.Length; i++) {
				EditablePhonebookDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// After annother table will be added to the set this 
		/// method might be called to update the foreign keys
		/// in all related child sets.
		/// </summary>
		public virtual void SetForeignKey() {

			//
			//EditablePhonebook
			//
			for (int i = 0; i < EditablePhonebookEntries.Length; i++) {
				// Each entry's SetForeignKey is currently empty, so this loop changes nothing.
				EditablePhonebookEntries[i].SetForeignKey();
			}
		}
		
		//
		//Top level class
		//
		[DataContract]
		public  class TEditablePhonebookEntry {

			[DataMember]
			public Guid   m_DataRowId;
			[DataMember]
			public int    m_EntryID;
			[DataMember]
			public bool   m_EntryID_Is_Null;
			[DataMember]
			public string m_Name;
			[DataMember]
			public bool   m_Name_Is_Null;
			[DataMember]
			public string m_Number;
			[DataMember]
			public bool   m_Number_Is_Null;
			[DataMember]
			public string m_SearchNumber;
			[DataMember]
			public bool   m_SearchNumber_Is_Null;
			[DataMember]
			public string m_Description;
			[DataMember]
			public bool   m_Description_Is_Null;
			[DataMember]
			public bool   m_Hide;
			[DataMember]
			public bool   m_Hide_Is_Null;

			/// <summary>
			/// Default contructor, sets all values to the default value.
			/// </summary>
			public TEditablePhonebookEntry() {
			}

			/// <summary>
			/// Contructor, initializes transport object with dataRow values.
			/// </summary>
			/// <param name="dataRow"></param>
			public TEditablePhonebookEntry(DataSetEditablePhoneBook.EditablePhonebookRow dataRow) {
				Init(dataRow, true);
			}

			/// <summary>
			/// Contructor, initializes transport object with dataRow values.
			/// </summary>
			/// <param name="dataRow"></param>
			public TEditablePhonebookEntry(DataSetEditablePhoneBook.EditablePhonebookRow dataRow, bool forUpdate) {
				Init(dataRow, forUpdate);
			}

			/// <summary>
			/// Initializes transport object with dataRow values.
			/// </summary>
			/// <param name="dataRow"></param>
			public virtual void Init(DataSetEditablePhoneBook.EditablePhonebookRow dataRow) {
				Init(dataRow, true);
			}

			/// <summary>
			/// construction helper used by both above constructors
			/// </summary>
			/// <param name="dataRow"></param>
			public virtual void Init(DataSetEditablePhoneBook.EditablePhonebookRow dataRow, bool forUpdate) {

					if (forUpdate) {
						// Registering the row gives this entry a key back to the live row.
						// UpdateDataSet and GetBoundDataRow rely on that key, and Guid.Empty is
						// the sign that no row is bound.
						m_DataRowId = DataRowStore.Instance.Add(dataRow);
					}else {
						// A snapshot taken without forUpdate has no bound row. If it is passed to
						// UpdateDataSet, it is added as a new row instead of updating the one it
						// was copied from.
						m_DataRowId = Guid.Empty;
					}

					m_EntryID = dataRow.EntryID;

					m_Name = dataRow.Name;

					m_Number = dataRow.Number;

					m_SearchNumber_Is_Null = dataRow.IsSearchNumberNull();
					// The value is read only when it is not DBNull, since the typed getter would
					// throw. When it is null, m_SearchNumber stays at its default.
					if (!dataRow.IsSearchNumberNull()) m_SearchNumber = dataRow.SearchNumber;

					m_Description_Is_Null = dataRow.IsDescriptionNull();
					if (!dataRow.IsDescriptionNull()) m_Description = dataRow.Description;

					m_Hide = dataRow.Hide;

			}


			/// <summary>
			/// Creates a data row in a dataTable
			/// </summary>
			/// <param name="dataTable"></param>
			public virtual DataSetEditablePhoneBook.EditablePhonebookRow CreateDataRow(DataSetEditablePhoneBook.EditablePhonebookDataTable dataTable) {

				DataSetEditablePhoneBook.EditablePhonebookRow dataRow = dataTable.NewEditablePhonebookRow();

				dataRow.Name = m_Name;

				dataRow.Number = m_Number;

				if (m_SearchNumber_Is_Null) {
					dataRow.SetSearchNumberNull();
				} else {
					dataRow.SearchNumber = m_SearchNumber;
				}

				if (m_Description_Is_Null) {
					dataRow.SetDescriptionNull();
				} else {
					dataRow.Description = m_Description;
				}

				dataRow.Hide = m_Hide;

				return dataRow;

			}

			/// <summary>
			/// Executes the changes specified in the transport software to the dataRow.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetEditablePhoneBook.EditablePhonebookRow dataRow) {
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Executes the changes specified in the transport software to the dataRow.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetEditablePhoneBook.EditablePhonebookRow dataRow, bool SetNull) {

				DataSetEditablePhoneBook ds = (DataSetEditablePhoneBook)dataRow.Table.DataSet;

				//m_EntryID can't be changed, because it's a primary key column

				try {
					if (!m_Name.Equals(dataRow.Name)) {
						dataRow.Name = m_Name;
					}


					if (!m_Number.Equals(dataRow.Number)) {
						dataRow.Number = m_Number;
					}


					if (!m_SearchNumber_Is_Null) {
						// The null test comes first because reading SearchNumber from a typed row
						// whose value is DBNull throws.
						if ((dataRow.IsSearchNumberNull()) || (!m_SearchNumber.Equals(dataRow.SearchNumber))) {
							dataRow.SearchNumber = m_SearchNumber;
						}
					} else if (!dataRow.IsSearchNumberNull())
						if (SetNull) dataRow.SetSearchNumberNull();

					if (!m_Description_Is_Null) {
						if ((dataRow.IsDescriptionNull()) || (!m_Description.Equals(dataRow.Description))) {
							dataRow.Description = m_Description;
						}
					} else if (!dataRow.IsDescriptionNull())
						if (SetNull) dataRow.SetDescriptionNull();

					if (!m_Hide.Equals(dataRow.Hide)) {
						dataRow.Hide = m_Hide;
					}

				} catch (Exception) {
					// RejectChanges rolls back every pending edit on the row, not only the one
					// that failed, so a partial update never stays behind. The rethrow keeps the
					// original exception and stack.
					if (dataRow != null)  dataRow.RejectChanges();
					throw;
				}
			}

			/// <summary>
			/// Returns the reference to the datarow of the datatable of the dataset
			/// </summary>
			public virtual DataSetEditablePhoneBook.EditablePhonebookRow GetBoundDataRow() {
				return GetBoundDataRow(true);
			}

			/// <summary>
			/// Returns the reference to the datarow of the datatable of the dataset
			/// ckreck concurrency and attach datarow to dataTable, executes all changes
			///
			/// </summary>
			public virtual DataSetEditablePhoneBook.EditablePhonebookRow GetBoundDataRow(bool applyChanges) {

				DataSetEditablePhoneBook.EditablePhonebookRow dataRow = (DataSetEditablePhoneBook.EditablePhonebookRow)DataRowStore.Instance[m_DataRowId].dataRow;

				// A detached row has left its table, so any change to it would not reach the data
				// set. This is reported as a concurrency conflict instead.
				if (dataRow.RowState == DataRowState.Detached) { // this field is not longer valid
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TEditablePhonebookEntry is no longer valid.",false);
				}

				// Setting fields on a row in the Deleted state throws in ADO.NET, so changes are
				// only applied to rows that still exist.
				if (applyChanges && dataRow.RowState != DataRowState.Deleted)
					ExecuteChanges(ref dataRow);

				return dataRow;

			}

			/// <summary>
			/// Returns a reference to the dataset
			/// </summary>
			public virtual DataSetEditablePhoneBook GetBoundDataSet() {
				try {
					// Any failure here, such as an id not found in the store or a row with no
					// table, is reported as a concurrency exception.
					return (DataSetEditablePhoneBook)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				} catch (Exception) {
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TEditablePhonebookEntry is no longer valid.",false);
				}
			}


			/// <summary>
			/// Creates a dataset and returns an unbound datarow of type DataSetEditablePhoneBook.EditablePhonebookRow
			/// </summary>
			public virtual DataSetEditablePhoneBook.EditablePhonebookRow GetUnboundDataRow() {
				// The row belongs to a new, empty data set but is never added to its table, so its
				// RowState stays Detached.
				DataSetEditablePhoneBook ds = new DataSetEditablePhoneBook();
				return CreateDataRow(ds.EditablePhonebook);
			}

			/// <summary>
			/// Creates a dataRow and adds it to the in byref specified dataset.
			/// A reference to the created dataRow is returned.
			/// </summary>
			public virtual DataSetEditablePhoneBook.EditablePhonebookRow AddToDataSet(ref DataSetEditablePhoneBook dataSet) {
				DataSetEditablePhoneBook.EditablePhonebookRow dataRow = CreateDataRow(dataSet.EditablePhonebook);
				// Adding the row puts it in the Added state, and that state is what the later save
				// turns into an insert.
				dataSet.EditablePhonebook.AddEditablePhonebookRow(dataRow);
				return dataRow;
			}

			/// <summary>
			/// Deletes the referenced data row.
			/// </summary>
			public virtual void Delete() {

				// GetBoundDataRow applies the entry's pending values before the delete, and it
				// throws if the row is already detached.
				DataSetEditablePhoneBook.EditablePhonebookRow dataRow = (DataSetEditablePhoneBook.EditablePhonebookRow)GetBoundDataRow();
				dataRow.Delete();
			}

			/// <summary>
			/// After annother table will be added to the set this method might be called.
			/// Is is possible , that annother part of the application have changed the foreign key.
			/// So before we call the method we don't know the new foreign key.
			/// </summary>
			public virtual void SetForeignKey() {
			}

		}

	}

}
