using System;
using System.Data;
using System.Runtime.Serialization;
using RenviLix;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.FeatureProfiles {
	/// <summary>
	/// Enumerator class for the TFeatureEntry struct.
	/// </summary>
	[DataContract]
	public class TFeatureEnum : TEnum {
		/// <summary>
		/// The array of TFeatureEntry entries.
		/// </summary>
		[DataMember]
		public TFeatureEntry[] FeatureEntries;
		/// <summary>
		/// The array of TFeatureEntry entries to delete.
		/// </summary>
		[DataMember]
		public TFeatureEntry[] FeatureDeletedEntries;
		/// <summary>
		/// Create the new instance of the TFeatureEnum class.
		/// </summary>
		public TFeatureEnum() { }

		/// <summary>
		/// Create the new instance of the TFeatureEnum class.
		/// </summary>
		/// <param name="dataSet">The data set to be used to initialize the collection of TFeatureEntry entries.</param>
		public TFeatureEnum(DataSetFeatureProfile dataSet) : this(dataSet, true) { }
		/// <summary>
		/// Create the new instance of the TFeatureEnum class.
		/// </summary>
		/// <param name="dataSet">The data set to be used to initialize the collection of TFeatureEntry entries.</param>
		/// <param name="forUpdate">Determines whether or not this enumerator will be used to call the UpdateDataSet function.</param>
		public TFeatureEnum(DataSetFeatureProfile dataSet, bool forUpdate) {
			// Builds one entry per row of the FeatureProfileEntry table, in table order. With
			// forUpdate true, each row is registered in DataRowStore so that UpdateDataSet can
			// later write back to that same row.
			int i = 0;

			for (i = 0; i < dataSet.FeatureProfileEntry.Rows.Count; i++) {
				objectList.Add(new TFeatureEntry((DataSetFeatureProfile.FeatureProfileEntryRow)dataSet.FeatureProfileEntry.Rows[i], forUpdate));
			}

			// The rows are copied into a typed array because FeatureEntries, not the base list, is
			// the DataMember that travels over the wire.
			FeatureEntries = new TFeatureEntry[objectList.Count];
			for (i = 0; i < objectList.Count; i++) {
				FeatureEntries[i] = (TFeatureEntry)objectList[i];
			}
			// no support for deleted entries in general data sets
			FeatureDeletedEntries = new TFeatureEntry[0];
		}
		/// <summary>
		/// Create the new instance of the TFeatureEnum class.
		/// </summary>
		/// <param name="rows">An array of un-typed data rows from which the collection of TFeatureEntry entries can be created.</param>
		public TFeatureEnum(DataRow[] rows) {
			int i = 0;

			// Each row must be a FeatureProfileEntryRow, or the cast throws InvalidCastException.
			// This overload always registers the rows, as if forUpdate were true.
			for (i = 0; i < rows.Length; i++) {
				objectList.Add(new TFeatureEntry((DataSetFeatureProfile.FeatureProfileEntryRow)rows[i]));
			}

			FeatureEntries = new TFeatureEntry[objectList.Count];
			for (i = 0; i < objectList.Count; i++) {
				FeatureEntries[i] = (TFeatureEntry)objectList[i];
			}
			// no support for deleted entries in general data sets
			FeatureDeletedEntries = new TFeatureEntry[0];
		}
		/// <summary>
		/// Create the new instance of the TFeatureEnum class.
		/// </summary>
		/// <param name="rows">An array of un-typed data rows from which the collection of TFeatureEntry entries can be created.</param>
		/// <param name="forUpdate">Determines whether or not this enumerator will be used to call the UpdateDataSet function.</param>
		public TFeatureEnum(DataRow[] rows, bool forUpdate) {
			int i = 0;

			// Passing forUpdate false gives entries with an empty DataRowId, so a later
			// UpdateDataSet adds them as new rows instead of updating these ones.
			for (i = 0; i < rows.Length; i++) {
				objectList.Add(new TFeatureEntry((DataSetFeatureProfile.FeatureProfileEntryRow)rows[i], forUpdate));
			}

			FeatureEntries = new TFeatureEntry[objectList.Count];
			for (i = 0; i < objectList.Count; i++) {
				FeatureEntries[i] = (TFeatureEntry)objectList[i];
			}
			// no support for deleted entries in general data sets
			FeatureDeletedEntries = new TFeatureEntry[0];
		}
		/// <summary>
		/// Updates the provided data set using the information contained in this TFeatureEnum.
		/// </summary>
		/// <param name="ds">A reference to the data set to be updated.</param>
		public virtual void UpdateDataSet(ref DataSetFeatureProfile ds) {
			int i = 0;

			// Add or update all entries in this enumerator
			for (i = 0; i < FeatureEntries.Length; i++) {
				// An empty DataRowId marks an entry that was never bound to a stored row, such as
				// one built by a client, so it is added as a new row. A bound entry is only
				// fetched; the returned row is ignored, and the call is made for the field changes
				// it writes into the row.
				if (FeatureEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
					FeatureEntries[i].AddToDataSet(ref ds);
				} else {
					FeatureEntries[i].GetBoundDataRow();
				}
			}
			// Delete all deleted entries in this enumerator
			for (i = 0; i < FeatureDeletedEntries.Length; i++) {
				// An entry with no bound row has nothing to delete in the data set, so it is
				// skipped.
				if (!FeatureDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
					FeatureDeletedEntries[i].Delete();
				}
			}
		}
		/// <summary>
		/// Delete all TFeatureEntry entries in this collection.
		/// </summary>
		public virtual void Delete() {
			int i = 0;

			// Delete any existing entries already in this enumerator
			for (i = 0; i < FeatureEntries.Length; i++) {
				// No empty-Guid check is made here, so every entry in both arrays is expected to
				// be bound to a stored row.
				FeatureEntries[i].Delete();
			}
			// Delete any deleted entries that are flagged for deletion
			for (i = 0; i < FeatureDeletedEntries.Length; i++) {
				FeatureDeletedEntries[i].Delete();
			}
		}
		/// <summary>
		/// Sets the value of the foreign keys for each of the TFeatureEntry entries in this collection.
		/// </summary>

		/// <param name="valueFeatureProfileID">The value of the FeatureProfileID field to set.</param>
		public virtual void SetForeignKey(int valueFeatureProfileID) {
			int i = 0;

			// Only the current entries get the new key; entries in FeatureDeletedEntries keep
			// theirs.
			for (i = 0; i < FeatureEntries.Length; i++) {
				FeatureEntries[i].SetForeignKey(valueFeatureProfileID);
			}
		}
		/// <summary>
		/// Represents the entries of the FeatureProfileEntry data table.
		/// </summary>
		[DataContract]
		public class TFeatureEntry {
			/// <summary>
			/// Used for internal tracking of records.
			/// </summary>
			[DataMember]
			public System.Guid m_DataRowId;
			/// <summary>
			/// A description for m_EntryID
			/// </summary>
			[DataMember]
			public int m_EntryID;
			[DataMember]
			public bool m_EntryID_Is_Null;
			/// <summary>
			/// A description for m_FeatureProfileID
			/// </summary>
			[DataMember]
			public int m_FeatureProfileID;
			[DataMember]
			public bool m_FeatureProfileID_Is_Null;
			/// <summary>
			/// A description for m_FeatureID
			/// </summary>
			[DataMember]
			public System.Guid m_FeatureID;
			[DataMember]
			public bool m_FeatureID_Is_Null;
			/// <summary>
			/// Create the new instance of the TFeatureEntry entry.
			/// </summary>
			public TFeatureEntry() { }
			public TFeatureEntry(DataSetFeatureProfile.FeatureProfileEntryRow dataRow) {
				Init(dataRow, true);
			}
			public TFeatureEntry(DataSetFeatureProfile.FeatureProfileEntryRow dataRow, bool forUpdate) {
				Init(dataRow, forUpdate);
			}
			public virtual void Init(DataSetFeatureProfile.FeatureProfileEntryRow dataRow) {
				Init(dataRow, true);
			}
			public virtual void Init(DataSetFeatureProfile.FeatureProfileEntryRow dataRow, bool forUpdate) {
				if (forUpdate) {
					// The Guid returned by DataRowStore is the only link back to the row. If it is
					// Guid.Empty, the entry counts as new.
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				} else {
					m_DataRowId = System.Guid.Empty;
				}
				{ // EntryID
					m_EntryID = dataRow.EntryID;
				}
				{ // FeatureProfileID
					m_FeatureProfileID = dataRow.FeatureProfileID;
				}
				{ // FeatureID
					m_FeatureID = dataRow.FeatureID;
				}
			}
			/// <summary>
			/// Initializes a data row using the data of this TFeatureEntry entry.
			/// </summary>
			/// <param name="dataTable">The table to created the new data row from.</param>
			/// <returns>The created data row object.</returns>
			public virtual DataSetFeatureProfile.FeatureProfileEntryRow CreateDataRow(DataSetFeatureProfile.FeatureProfileEntryDataTable dataTable) {
				// EntryID is not copied, so a new row takes whatever EntryID the table gives it,
				// not the one the client sent.
				DataSetFeatureProfile.FeatureProfileEntryRow r = dataTable.NewFeatureProfileEntryRow();
				r.FeatureProfileID = m_FeatureProfileID;
				r.FeatureID = m_FeatureID;
				return r;
			}
			/// <summary>
			/// Updates the data row using the unbound information contained in this TFeatureEntry entry.
			/// </summary>
			/// <param name="dataRow">The data row to be updated.</param>
			internal virtual void ExecuteChanges(ref DataSetFeatureProfile.FeatureProfileEntryRow dataRow) {
				ExecuteChanges(ref dataRow, true);
			}
			/// <summary>
			/// Updates the data row using the unbound information contained in this TFeatureEntry entry.
			/// </summary>
			/// <param name="dataRow">The data row to be updated.</param>
			/// <param name="SetNull">A flag to specify whether to set fields that are null as NULL in the data set.</param>
			internal virtual void ExecuteChanges(ref DataSetFeatureProfile.FeatureProfileEntryRow dataRow, bool SetNull) {
				DataSetFeatureProfile dataSet = (DataSetFeatureProfile)dataRow.Table.DataSet;

				try {
					// Each field is assigned only when it differs, because any assignment marks
					// the row Modified even when the value is the same.
					if (!m_FeatureProfileID.Equals(dataRow.FeatureProfileID)) {
						dataRow.FeatureProfileID = m_FeatureProfileID;
					}
					if (!m_FeatureID.Equals(dataRow.FeatureID)) {
						dataRow.FeatureID = m_FeatureID;
					}
				} catch (System.Exception) {
					// RejectChanges reverts the whole row to its last accepted state, discarding
					// every pending edit and not just this call's. The exception is then rethrown.
					if (dataRow != null)
						dataRow.RejectChanges();

					throw;
				}
			}
			/// <summary>
			/// Gets the data row object that corresponds to this TFeatureEntry entry.
			/// </summary>
			/// <returns>The data row object that corresponds to this TFeatureEntry entry.</returns>
			/// <remarks>
			/// The values contained in this TFeatureEntry entry will be used to update the row prior to returning it.
			/// </remarks>
			public virtual DataSetFeatureProfile.FeatureProfileEntryRow GetBoundDataRow() {
				return GetBoundDataRow(true);
			}
			/// <summary>
			/// Gets the data row object that corresponds to this TFeatureEntry entry.
			/// </summary>
			/// <param name="applyChanges">Specifies whether or not the data row should be updated based on the information in this object.</param>
			/// <returns>The data row object that corresponds to this TFeatureEntry entry.</returns>
			public virtual DataSetFeatureProfile.FeatureProfileEntryRow GetBoundDataRow(bool applyChanges) {
				DataSetFeatureProfile.FeatureProfileEntryRow r;

				r = (DataSetFeatureProfile.FeatureProfileEntryRow)(DataRowStore.Instance[m_DataRowId].dataRow);
				// A Detached row has been removed from its table, and this is reported as a
				// concurrency conflict. A Deleted row is returned without applying changes,
				// because reading its current values would throw.
				if (r.RowState == DataRowState.Detached) {
					throw new SDBConcurrencyException("TFeatureEntry is no longer valid.", false);
				}
				if (applyChanges && r.RowState != DataRowState.Deleted) {
					ExecuteChanges(ref r);
				}
				return r;
			}
			/// <summary>
			/// Gets the data set object that corresponds to this TFeatureEntry entry.
			/// </summary>
			/// <returns>The data set object that this TFeatureEntry entry is contained in.</returns>
			public virtual DataSetFeatureProfile GetBoundDataSet() {
				try {
					// Any failure to find the stored row or its data set is turned into the same
					// concurrency exception.
					return (DataSetFeatureProfile)(DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet);
				} catch (System.Exception) {
					throw new SDBConcurrencyException("TFeatureEntry is no longer valid.", false);
				}
			}
			/// <summary>
			/// Creates an unbound data row based on this TFeatureEntry entry.
			/// </summary>
			/// <returns>A new, unbound data row based on this TFeatureEntry entry.</returns>
			public virtual DataSetFeatureProfile.FeatureProfileEntryRow GetUnboundDataRow() {
				// The row is created against a throwaway data set and never added to it, so it
				// stays Detached.
				DataSetFeatureProfile dataSet = new DataSetFeatureProfile();

				return CreateDataRow(dataSet.FeatureProfileEntry);
			}
			/// <summary>
			/// Adds this TFeatureEntry entry to an unbound data set.
			/// </summary>
			/// <param name="dataSet">The unbound data set that this TFeatureEntry entry should be added to.</param>
			/// <returns>The newly created row in the unbound data set.</returns>
			public virtual DataSetFeatureProfile.FeatureProfileEntryRow AddToDataSet(ref DataSetFeatureProfile dataSet) {
				DataSetFeatureProfile.FeatureProfileEntryRow r;
				{
					r = CreateDataRow(dataSet.FeatureProfileEntry);
					// Adding the row is the step where table constraints are checked. A violation
					// throws here, and the row is then not part of the data set.
					dataSet.FeatureProfileEntry.AddFeatureProfileEntryRow(r);
				}
				return r;
			}
			/// <summary>
			/// Deletes the data row referenced by this TFeatureEntry entry.
			/// </summary>
			public virtual void Delete() {
				// Field changes are applied before the row is deleted. An entry whose row is
				// Detached throws instead of deleting.
				GetBoundDataRow().Delete();
			}
			/// <summary>
			/// Sets the value of the foreign keys for a TFeatureEntry entry.
			/// </summary>

			/// <param name="valueFeatureProfileID">The value of the FeatureProfileID field to set.</param>
			public virtual void SetForeignKey(int valueFeatureProfileID) {
				// Only the transport field changes here. A bound row picks up the new key on its
				// next ExecuteChanges; an unbound entry picks it up in CreateDataRow.
				m_FeatureProfileID = valueFeatureProfileID;
			}
		}
	}
}
