using System;
using System.Data;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

#pragma warning disable CS0108

#pragma warning disable CS0067

namespace RenviLix.Transport.InternalNumbers
{
	/// <summary>
	/// Wrapper class to store multiple PreferredPublicNumbersEntry in array
	/// </summary>
	[DataContract]
	public class TPreferredPublicNumberEnum : TEnum 
	{
		/// <summary>
		/// Holds the live and new entries; after deserialization this array is the whole content,
		/// so the filling loops in the constructors are not rerun on the receiving side.
		/// </summary>
		[DataMember]
		public TPreferredPublicNumberEntry[] PreferredPublicNumbersEntries;

		/// <summary>
		/// Entries the caller has removed; the constructors always start it empty and UpdateDataSet
		/// deletes only those still bound to a stored row.
		/// </summary>
		[DataMember]
		public TPreferredPublicNumberEntry[] PreferredPublicNumbersDeletedEntries;


		/// <summary>
		/// Empty constructor.
		/// </summary>
		public TPreferredPublicNumberEnum()
		{
			// Empty

		}

		/// <summary>
		/// Constructor to create an enum out of ALL rows within a dataset.
		/// </summary>
		/// <param name="dataSet"></param>
		public TPreferredPublicNumberEnum(DataSetInternalNumbers dataSet)
			: this(dataSet, true)
		{
			// Empty

		}

		/// <summary>
		/// Constructor to create an enum out of ALL rows within a dataset and to ask if the constructed object is used
		/// for updating or not.
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="forUpdate"></param>
		public TPreferredPublicNumberEnum(DataSetInternalNumbers dataSet, bool forUpdate)
		{
			int i;
			for(i = 0; i < dataSet.PreferredPublicNumbers.Rows.Count; i++){
				objectList.Add(new TPreferredPublicNumberEntry((DataSetInternalNumbers.PreferredPublicNumbersRow)dataSet.PreferredPublicNumbers.Rows[i], forUpdate));
			}
			PreferredPublicNumbersEntries = new TPreferredPublicNumberEntry[objectList.Count];
			for(i = 0; i < objectList.Count; i++){
				PreferredPublicNumbersEntries[i] = (TPreferredPublicNumberEntry) objectList[i];
			}
			PreferredPublicNumbersDeletedEntries = new TPreferredPublicNumberEntry[0];

		}


		/// <summary>
		/// Constructor to create an enum out of an array of rows with the same origin.
		/// </summary>
		/// <param name="rows"></param>
		public TPreferredPublicNumberEnum(DataRow[] rows)
		{
			int i;
			for(i = 0; i < rows.Length; i++){
				objectList.Add(new TPreferredPublicNumberEntry((DataSetInternalNumbers.PreferredPublicNumbersRow) rows[i]));
			}
			PreferredPublicNumbersEntries = new TPreferredPublicNumberEntry[objectList.Count];
			for(i = 0; i < objectList.Count; i++){
				PreferredPublicNumbersEntries[i] = (TPreferredPublicNumberEntry) objectList[i];
			}
			PreferredPublicNumbersDeletedEntries = new TPreferredPublicNumberEntry[0];

		}


		/// <summary>
		/// Constructor to create an enum out of an array of rows with the same origin.
		/// And to define if this object is bound for updating or read-only/one-time-purpose.
		/// </summary>
		/// <param name="rows"></param>
		public TPreferredPublicNumberEnum(DataRow[] rows, bool forUpdate)
		{
			int i;
			for(i = 0; i < rows.Length; i++){
				objectList.Add(new TPreferredPublicNumberEntry((DataSetInternalNumbers.PreferredPublicNumbersRow) rows[i], forUpdate));
			}
			PreferredPublicNumbersEntries = new TPreferredPublicNumberEntry[objectList.Count];
			for(i = 0; i < objectList.Count; i++){
				PreferredPublicNumbersEntries[i] = (TPreferredPublicNumberEntry) objectList[i];
			}
			PreferredPublicNumbersDeletedEntries = new TPreferredPublicNumberEntry[0];

		}


		/// <summary>
		/// Allows to update the data within a dataset with the 
		/// enum with fresh perhaps new generated data
		/// </summary>
		/// <param name="ds"></param>
		public virtual void UpdateDataSet(ref DataSetInternalNumbers ds)
		{
			int i;
			// Updates changed or inserts new rows
			for(i = 0; i < this.PreferredPublicNumbersEntries.Length; i++){
				// An empty row id means the entry was never registered for update, so a fresh row
				// is inserted instead of editing an existing one.
				if (this.PreferredPublicNumbersEntries[i].m_DataRowId.Equals(System.Guid.Empty)){
					this.PreferredPublicNumbersEntries[i].AddToDataSet(ref ds);
				} else {
					// Called for its side effect: GetBoundDataRow(true) copies the cached values
					// into the bound row and throws if that row was detached.
					this.PreferredPublicNumbersEntries[i].GetBoundDataRow();
					// make sure that the DataRow is correct (e.g. RowState is Modified or Added)
				}
			}
			// Deletes marked rows
			for(i = 0; i < this.PreferredPublicNumbersDeletedEntries.Length; i++){
				// Entries with an empty id have no stored row to remove; calling Delete on them
				// would look up the empty id in the row store.
				if (!this.PreferredPublicNumbersDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty)){
					this.PreferredPublicNumbersDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Allows to delete all data marked as deleted within the containing data set
		/// </summary>
		public virtual void Delete()
		{
			int i;
			// Deletes changed or inserted rows
			for(i = 0; i < this.PreferredPublicNumbersEntries.Length; i++){
				// Unlike UpdateDataSet, no empty-id check is made here, so every entry must have
				// been built with forUpdate set.
				this.PreferredPublicNumbersEntries[i].Delete();
				// make sure that the DataRow is correct (e.g. RowState is Deleted)
			}
			// Deletes marked rows
			for(i = 0; i < this.PreferredPublicNumbersDeletedEntries.Length; i++){
				this.PreferredPublicNumbersDeletedEntries[i].Delete();
			}
		}


		/// <summary>
		/// Sets the corresponding foreign key values within and below this enumeration of entries.
		/// </summary>
		/// 			<param name="valuePublicNumberID">Column name: PublicNumberID</param>
		public virtual void SetForeignKey(int valuePublicNumberID) 
		{
			// Only the live entries get the new key; deleted entries keep their old value because
			// they are removed rather than written.
			for(int i = 0; i < PreferredPublicNumbersEntries.Length; i++){
				PreferredPublicNumbersEntries[i].SetForeignKey(valuePublicNumberID);
			}
		}


		[DataContract]
		public class TPreferredPublicNumberEntry
		{
			/// <summary>
			/// Holds a serialized identifier for the corresponding localized datarow
			/// </summary>
			[DataMember]
			public System.Guid m_DataRowId;


/// <summary>
/// Column name <c>EntryID</c>
/// </summary>
[DataMember]
public int m_EntryID;


/// <summary>
/// Null flags travel with the contract but Init and ExecuteChanges here never read or set them.
/// </summary>
[DataMember]
public bool m_EntryID_Is_Null;

			/// <summary>
			/// Column name <c>PortBundleID</c>
			/// </summary>
			[DataMember]
			public System.Int32 m_PortBundleID;


[DataMember]
public bool m_PortBundleID_Is_Null;

			/// <summary>
			/// Column name <c>PublicNumberID</c>
			/// </summary>
			[DataMember]
			public System.Int32 m_PublicNumberID;


[DataMember]
public bool m_PublicNumberID_Is_Null;


			/// <summary>
			/// Empty constructor.
			/// </summary>
			public TPreferredPublicNumberEntry()
			{
				// Empty

			}
			/// <summary>
			/// Constructor to create an entry from a databaserow by copying
			/// the databaserow data.
			/// </summary>
			public TPreferredPublicNumberEntry(DataSetInternalNumbers.PreferredPublicNumbersRow dataRow)
			{
				Init(dataRow, true);

			}
			/// <summary>
			/// Constructor to create an entry from a databaserow by copying
			/// the databaserow data. Indicates if the row is used to get updated or not.
			/// </summary>
			public TPreferredPublicNumberEntry(DataSetInternalNumbers.PreferredPublicNumbersRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);

			}


			/// <summary>
			/// Initializes the entry from a databaserow by copying
			/// the databaserow data.
			/// </summary>
			public virtual void Init(DataSetInternalNumbers.PreferredPublicNumbersRow dataRow)
			{
				Init(dataRow, true);

			}
			/// <summary>
			/// Initializes the entry from a databaserow by copying
			/// the databaserow data. Indicates if the row is used to get updated or not.
			/// </summary>
			public virtual void Init(DataSetInternalNumbers.PreferredPublicNumbersRow dataRow, bool forUpdate)
			{
				if (forUpdate){
					// Registers the row in the shared store and keeps only its key, so the entry
					// stays serializable while still able to find its row later.
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				} else {
					// An empty id marks a read-only copy; UpdateDataSet will treat such an entry
					// as a new row to insert.
					m_DataRowId = System.Guid.Empty;
				}

m_EntryID = dataRow.EntryID;





m_PortBundleID = dataRow.PortBundleID;





m_PublicNumberID = dataRow.PublicNumberID;


			}

			/// <summary>
			/// Contructs a new database row within the given datatable.
			/// </summary>
			/// <param name="dataTable"></param>
			public virtual DataSetInternalNumbers.PreferredPublicNumbersRow CreateDataRow(DataSetInternalNumbers.PreferredPublicNumbersDataTable dataTable)
			{
				// EntryID is not copied, so the new row gets whatever the table assigns for that
				// column.
				DataSetInternalNumbers.PreferredPublicNumbersRow dataRow = dataTable.NewPreferredPublicNumbersRow();






				dataRow.PortBundleID = this.m_PortBundleID;






				dataRow.PublicNumberID = this.m_PublicNumberID;



				return dataRow;
			}

			/// <summary>
			/// Wites the cached values into the database row.
			/// </summary>
			/// <param name="dataRow"></param>
			internal virtual void ExecuteChanges(ref DataSetInternalNumbers.PreferredPublicNumbersRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			internal virtual void ExecuteChanges(ref DataSetInternalNumbers.PreferredPublicNumbersRow dataRow, bool SetNull)
			{
				DataSetInternalNumbers ds;
				// The data set is fetched but unused; this line still throws if the row has no
				// table or the table no data set.
				ds = (DataSetInternalNumbers) dataRow.Table.DataSet;

				try {
					// Assigning only on a real difference keeps unchanged rows out of the Modified
					// state.
					if (!this.m_PortBundleID.Equals(dataRow.PortBundleID))
						dataRow.PortBundleID = this.m_PortBundleID;

					if (!this.m_PublicNumberID.Equals(dataRow.PublicNumberID))
						dataRow.PublicNumberID = this.m_PublicNumberID;
		
				} catch (Exception){
					// Any failing assignment undoes all pending edits on the row, not only those
					// from this call, before the error is rethrown.
					if (!(dataRow == null))
						dataRow.RejectChanges();
					throw;
				}
			}



			/// <summary>
			/// Obtains the localized datarow by evaluating the identifier from the underlying datarow buffer.
			/// Supports stealth mode that is disables the autoapply mode. This value is mostly used within
			/// and between getter methods.
			/// </summary>
			public virtual DataSetInternalNumbers.PreferredPublicNumbersRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			/// <summary>
			/// Obtains the localized datarow by evaluating the identifier from the underlying datarow buffer.
			/// Indicates if cached and changed values within the enum will be applied into the database row
			/// having in mind the name of the getter method and the private field.
			/// Supports stealth mode that is disables the autoapply mode. This value is mostly used within
			/// and between getter methods.
			/// </summary>
			public virtual DataSetInternalNumbers.PreferredPublicNumbersRow GetBoundDataRow(bool applyChanges)
			{
				// Throws from the store lookup when the id is empty or no longer registered.
				DataSetInternalNumbers.PreferredPublicNumbersRow dataRow = (DataSetInternalNumbers.PreferredPublicNumbersRow) DataRowStore.Instance[m_DataRowId].dataRow;

				// A detached row was removed from its table after this entry was built, so the
				// entry no longer matches stored data.
				if (dataRow.RowState == DataRowState.Detached){
					throw new SDBConcurrencyException("TPreferredPublicNumberEntry is no longer valid.", false);
				}

				// A deleted row cannot be written, so changes are applied only while it is still
				// present.
				if (applyChanges && !dataRow.RowState.Equals(DataRowState.Deleted))
					ExecuteChanges(ref dataRow);

				return dataRow;
			}

			/// <summary>
            /// Gets the data set the DataRow is bound to
            /// </summary>
            /// <returns></returns>
            public virtual DataSetInternalNumbers GetBoundDataSet()
            {
                try
                {
                    // Any failure in the lookup chain is reported as the same stale-entry error as
                    // in GetBoundDataRow.
                    return (DataSetInternalNumbers)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception) {
                    throw new SDBConcurrencyException("TPreferredPublicNumberEntry is no longer valid.", false);
                }
            }

			/// <summary>
			/// Creates a new unbound datarow with the help of a temporary unbound dataset.
			/// </summary>
			public virtual DataSetInternalNumbers.PreferredPublicNumbersRow GetUnboundDataRow()
			{
				// We create a new dataset and a new datarow
				DataSetInternalNumbers ds = new DataSetInternalNumbers();
				return CreateDataRow(ds.PreferredPublicNumbers);
			}

			/// <summary>
			/// Contructs a new database row within the given datatable.
			/// </summary>
			public virtual DataSetInternalNumbers.PreferredPublicNumbersRow AddToDataSet(ref DataSetInternalNumbers dataSet)
			{
// The row is built with the cached values before it is added, so the table sees the full row at
// insert time.
DataSetInternalNumbers.PreferredPublicNumbersRow dataRow = this.CreateDataRow(dataSet.PreferredPublicNumbers);
				dataSet.PreferredPublicNumbers.AddPreferredPublicNumbersRow(dataRow);
	            return dataRow;
			}

			/// <summary>
			/// Deletes the row by marking it as deleted.
			/// </summary>
			public virtual void Delete()
			{
				// Writes pending values into the row first, then marks it deleted.
				GetBoundDataRow().Delete();
			}


			/// <summary>
			/// Sets the corresponding foreign key value in the local private copy (will be bound to the field during the update part).
			/// </summary>
			/// <param name="valuePublicNumberID"></param>
			public virtual void SetForeignKey(int valuePublicNumberID)
			{
				// Only the cached field changes; the row sees it at the next GetBoundDataRow or
				// AddToDataSet.
				m_PublicNumberID = valuePublicNumberID;
			}

		}



	}
}
