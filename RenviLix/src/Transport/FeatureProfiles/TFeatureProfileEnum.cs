using System;
using System.Data;
using System.Runtime.Serialization;
using RenviLix;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.FeatureProfiles {
	/// <summary>
	/// Enumerator class for the TFeatureProfileEntry struct.
	/// </summary>
	[DataContract]
	public class TFeatureProfileEnum : TEnum {
		/// <summary>
		/// The array of TFeatureProfileEntry entries.
		/// </summary>
		[DataMember]
		public TFeatureProfileEntry[] FeatureProfileEntries;
		/// <summary>
		/// The array of TFeatureProfileEntry entries to delete.
		/// </summary>
		[DataMember]
		public TFeatureProfileEntry[] FeatureProfileDeletedEntries;
		/// <summary>
		/// Create the new instance of the TFeatureProfileEnum class.
		/// </summary>
		public TFeatureProfileEnum() { }

		/// <summary>
		/// Create the new instance of the TFeatureProfileEnum class.
		/// </summary>
		/// <param name="dataSet">The data set to be used to initialize the collection of TFeatureProfileEntry entries.</param>
		public TFeatureProfileEnum(DataSetFeatureProfile dataSet) : this(dataSet, true) { }
		/// <summary>
		/// Create the new instance of the TFeatureProfileEnum class.
		/// </summary>
		/// <param name="dataSet">The data set to be used to initialize the collection of TFeatureProfileEntry entries.</param>
		/// <param name="forUpdate">Determines whether or not this enumerator will be used to call the UpdateDataSet function.</param>
		public TFeatureProfileEnum(DataSetFeatureProfile dataSet, bool forUpdate) {
			// Each profile entry also builds its own TFeatureEnum from the profile's child rows,
			// so the whole tree is registered when forUpdate is true.
			int i = 0;

			for (i = 0; i < dataSet.FeatureProfile.Rows.Count; i++) {
				objectList.Add(new TFeatureProfileEntry((DataSetFeatureProfile.FeatureProfileRow)dataSet.FeatureProfile.Rows[i], forUpdate));
			}

			FeatureProfileEntries = new TFeatureProfileEntry[objectList.Count];
			for (i = 0; i < objectList.Count; i++) {
				FeatureProfileEntries[i] = (TFeatureProfileEntry)objectList[i];
			}
			// no support for deleted entries in general data sets
			FeatureProfileDeletedEntries = new TFeatureProfileEntry[0];
		}
		/// <summary>
		/// Create the new instance of the TFeatureProfileEnum class.
		/// </summary>
		/// <param name="rows">An array of un-typed data rows from which the collection of TFeatureProfileEntry entries can be created.</param>
		public TFeatureProfileEnum(DataRow[] rows) {
			int i = 0;

			for (i = 0; i < rows.Length; i++) {
				objectList.Add(new TFeatureProfileEntry((DataSetFeatureProfile.FeatureProfileRow)rows[i]));
			}

			FeatureProfileEntries = new TFeatureProfileEntry[objectList.Count];
			for (i = 0; i < objectList.Count; i++) {
				FeatureProfileEntries[i] = (TFeatureProfileEntry)objectList[i];
			}
			// no support for deleted entries in general data sets
			FeatureProfileDeletedEntries = new TFeatureProfileEntry[0];
		}
		/// <summary>
		/// Create the new instance of the TFeatureProfileEnum class.
		/// </summary>
		/// <param name="rows">An array of un-typed data rows from which the collection of TFeatureProfileEntry entries can be created.</param>
		/// <param name="forUpdate">Determines whether or not this enumerator will be used to call the UpdateDataSet function.</param>
		public TFeatureProfileEnum(DataRow[] rows, bool forUpdate) {
			int i = 0;

			for (i = 0; i < rows.Length; i++) {
				objectList.Add(new TFeatureProfileEntry((DataSetFeatureProfile.FeatureProfileRow)rows[i], forUpdate));
			}

			FeatureProfileEntries = new TFeatureProfileEntry[objectList.Count];
			for (i = 0; i < objectList.Count; i++) {
				FeatureProfileEntries[i] = (TFeatureProfileEntry)objectList[i];
			}
			// no support for deleted entries in general data sets
			FeatureProfileDeletedEntries = new TFeatureProfileEntry[0];
		}
		/// <summary>
		/// Updates the provided data set using the information contained in this TFeatureProfileEnum.
		/// </summary>
		/// <param name="ds">A reference to the data set to be updated.</param>
		public virtual void UpdateDataSet(ref DataSetFeatureProfile ds) {
			int i = 0;

			// Add or update all entries in this enumerator
			for (i = 0; i < FeatureProfileEntries.Length; i++) {
				// Unbound profiles are added together with their contained features. For bound
				// profiles, GetBoundDataRow also pushes the contained features into the data set.
				if (FeatureProfileEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
					FeatureProfileEntries[i].AddToDataSet(ref ds);
				} else {
					FeatureProfileEntries[i].GetBoundDataRow();
				}
			}
			// Delete all deleted entries in this enumerator
			for (i = 0; i < FeatureProfileDeletedEntries.Length; i++) {
				// Only bound profiles can be deleted. Delete also removes their contained feature
				// rows first.
				if (!FeatureProfileDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
					FeatureProfileDeletedEntries[i].Delete();
				}
			}
		}
		/// <summary>
		/// Delete all TFeatureProfileEntry entries in this collection.
		/// </summary>
		public virtual void Delete() {
			int i = 0;

			// Delete any existing entries already in this enumerator
			for (i = 0; i < FeatureProfileEntries.Length; i++) {
				FeatureProfileEntries[i].Delete();
			}
			// Delete any deleted entries that are flagged for deletion
			for (i = 0; i < FeatureProfileDeletedEntries.Length; i++) {
				FeatureProfileDeletedEntries[i].Delete();
			}
		}
		/// <summary>
		/// Sets the value of the foreign keys for each of the TFeatureProfileEntry entries in this collection.
		/// </summary>

		public virtual void SetForeignKey() {
			// Profiles have no parent key, so this only forwards to each entry, whose
			// SetForeignKey does nothing.
			int i = 0;

			for (i = 0; i < FeatureProfileEntries.Length; i++) {
				FeatureProfileEntries[i].SetForeignKey();
			}
		}
		/// <summary>
		/// Represents the entries of the FeatureProfile data table.
		/// </summary>
		[DataContract]
		public class TFeatureProfileEntry {
			/// <summary>
			/// Used for internal tracking of records.
			/// </summary>
			[DataMember]
			public System.Guid m_DataRowId;
			/// <summary>
			/// A description for TFeatureEnum
			/// </summary>
			[DataMember]
			public TFeatureEnum m_TFeatureEnum;
			/// <summary>
			/// A description for m_FeatureProfileID
			/// </summary>
			[DataMember]
			public int m_FeatureProfileID;
			[DataMember]
			public bool m_FeatureProfileID_Is_Null;
			/// <summary>
			/// A description for m_Name
			/// </summary>
			[DataMember]
			public string m_Name;
			[DataMember]
			public bool m_Name_Is_Null;
			/// <summary>
			/// A description for m_Description
			/// </summary>
			[DataMember]
			public string m_Description;
			[DataMember]
			public bool m_Description_Is_Null;
			/// <summary>
			/// A description for m_DisplayName
			/// </summary>
			[DataMember]
			public string m_DisplayName;
			[DataMember]
			public bool m_DisplayName_Is_Null;
			/// <summary>
			/// A description for m_ReadOnly
			/// </summary>
			[DataMember]
			public bool m_ReadOnly;
			[DataMember]
			public bool m_ReadOnly_Is_Null;
			/// <summary>
			/// A description for m_GlobalId
			/// </summary>
			[DataMember]
			public System.Guid m_GlobalId;
			[DataMember]
			public bool m_GlobalId_Is_Null;
			/// <summary>
			/// A description for m_MaxUsers
			/// </summary>
			[DataMember]
			public int m_MaxUsers;
			[DataMember]
			public bool m_MaxUsers_Is_Null = true;
			/// <summary>
			/// Create the new instance of the TFeatureProfileEntry entry.
			/// </summary>
			public TFeatureProfileEntry() {}
			public TFeatureProfileEntry(DataSetFeatureProfile.FeatureProfileRow dataRow) {
				Init(dataRow, true);
			}
			public TFeatureProfileEntry(DataSetFeatureProfile.FeatureProfileRow dataRow, bool forUpdate) {
				Init(dataRow, forUpdate);
			}
			public virtual void Init(DataSetFeatureProfile.FeatureProfileRow dataRow) {
				Init(dataRow, true);
			}
			public virtual void Init(DataSetFeatureProfile.FeatureProfileRow dataRow, bool forUpdate) {
				if (forUpdate) {
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				} else {
					m_DataRowId = System.Guid.Empty;
				}
				{ // FeatureProfileID
					m_FeatureProfileID = dataRow.FeatureProfileID;
				}
				{ // Name
					// Name and DisplayName are read without a null check, so a DBNull in either
					// column makes the typed getter throw StrongTypingException. Only Description
					// and GlobalId are treated as nullable.
					m_Name = dataRow.Name;
				}
				{ // Description
					// When the column is null, the field keeps its default (null or Guid.Empty),
					// and only the flag records that it was null.
					m_Description_Is_Null = dataRow.IsDescriptionNull();
					if (!dataRow.IsDescriptionNull()) {
						m_Description = dataRow.Description;
					}
				}
				{ // DisplayName
					m_DisplayName = dataRow.DisplayName;
				}
				{ // ReadOnly
					m_ReadOnly = dataRow.ReadOnly;
				}
				{ // GlobalId
					m_GlobalId_Is_Null = dataRow.IsGlobalIdNull();
					if (!dataRow.IsGlobalIdNull()) {
						m_GlobalId = dataRow.GlobalId;
					}
				}
				// TFeatureEnum table FeatureProfileEntry
				{
					DataRow[] rows;

					// The child rows are found through the data set relation. They take the same
					// forUpdate choice as the parent, so parent and children are either all bound
					// or all unbound.
					DataRow[] rowsTFeatureEnum = dataRow.GetFeatureProfileEntryRows();
					rows = rowsTFeatureEnum;
					m_TFeatureEnum = new TFeatureEnum(rows, forUpdate);
				}
			}
			/// <summary>
			/// Initializes a data row using the data of this TFeatureProfileEntry entry.
			/// </summary>
			/// <param name="dataTable">The table to created the new data row from.</param>
			/// <returns>The created data row object.</returns>
			public virtual DataSetFeatureProfile.FeatureProfileRow CreateDataRow(DataSetFeatureProfile.FeatureProfileDataTable dataTable) {
				// FeatureProfileID is not set here; the table assigns the key. AddToDataSet reads
				// it back after the row is added.
				DataSetFeatureProfile.FeatureProfileRow r = dataTable.NewFeatureProfileRow();
				r.Name = m_Name;
				if (m_Description_Is_Null) {
					r.SetDescriptionNull();
				} else {
					r.Description = m_Description;
				}
				r.DisplayName = m_DisplayName;
				r.ReadOnly = m_ReadOnly;
				if (m_GlobalId_Is_Null) {
					r.SetGlobalIdNull();
				} else {
					r.GlobalId = m_GlobalId;
				}
				return r;
			}
			/// <summary>
			/// Updates the data row using the unbound information contained in this TFeatureProfileEntry entry.
			/// </summary>
			/// <param name="dataRow">The data row to be updated.</param>
			internal virtual void ExecuteChanges(ref DataSetFeatureProfile.FeatureProfileRow dataRow) {
				ExecuteChanges(ref dataRow, true);
			}
			/// <summary>
			/// Updates the data row using the unbound information contained in this TFeatureProfileEntry entry.
			/// </summary>
			/// <param name="dataRow">The data row to be updated.</param>
			/// <param name="SetNull">A flag to specify whether to set fields that are null as NULL in the data set.</param>
			internal virtual void ExecuteChanges(ref DataSetFeatureProfile.FeatureProfileRow dataRow, bool SetNull) {
				DataSetFeatureProfile dataSet = (DataSetFeatureProfile)dataRow.Table.DataSet;

				try {
					// If m_Name or m_DisplayName is null, Equals throws NullReferenceException.
					// That exception lands in the catch below, which rejects the row's changes and
					// rethrows.
					if (!m_Name.Equals(dataRow.Name)) {
						dataRow.Name = m_Name;
					}
					if (!m_Description_Is_Null) {
						if (dataRow.IsDescriptionNull() || !m_Description.Equals(dataRow.Description)) {
							dataRow.Description = m_Description;
						}
					} else if (!dataRow.IsDescriptionNull()) {
						// With SetNull false, a null sent by the client leaves the stored value in
						// place instead of clearing it.
						if (SetNull) {
							dataRow.SetDescriptionNull();
						}
					}
					if (!m_DisplayName.Equals(dataRow.DisplayName)) {
						dataRow.DisplayName = m_DisplayName;
					}
					if (!m_ReadOnly.Equals(dataRow.ReadOnly)) {
						dataRow.ReadOnly = m_ReadOnly;
					}
					if (!m_GlobalId_Is_Null) {
						if (dataRow.IsGlobalIdNull() || !m_GlobalId.Equals(dataRow.GlobalId)) {
							dataRow.GlobalId = m_GlobalId;
						}
					} else if (!dataRow.IsGlobalIdNull()) {
						if (SetNull) {
							dataRow.SetGlobalIdNull();
						}
					}
					// Execute changes on TFeatureEnum contained entries.
					if (m_TFeatureEnum != null) {
						// Contained features are written into the same data set that holds this
						// profile row, after the profile's own fields have been changed.
						m_TFeatureEnum.UpdateDataSet(ref dataSet);
					}
				} catch (System.Exception) {
					// This reverts only the profile row. Feature rows already changed by
					// UpdateDataSet keep their edits.
					if (dataRow != null)
						dataRow.RejectChanges();

					throw;
				}
			}
			/// <summary>
			/// Gets the data row object that corresponds to this TFeatureProfileEntry entry.
			/// </summary>
			/// <returns>The data row object that corresponds to this TFeatureProfileEntry entry.</returns>
			/// <remarks>
			/// The values contained in this TFeatureProfileEntry entry will be used to update the row prior to returning it.
			/// </remarks>
			public virtual DataSetFeatureProfile.FeatureProfileRow GetBoundDataRow() {
				return GetBoundDataRow(true);
			}
			/// <summary>
			/// Gets the data row object that corresponds to this TFeatureProfileEntry entry.
			/// </summary>
			/// <param name="applyChanges">Specifies whether or not the data row should be updated based on the information in this object.</param>
			/// <returns>The data row object that corresponds to this TFeatureProfileEntry entry.</returns>
			public virtual DataSetFeatureProfile.FeatureProfileRow GetBoundDataRow(bool applyChanges) {
				DataSetFeatureProfile.FeatureProfileRow r;

				r = (DataSetFeatureProfile.FeatureProfileRow)(DataRowStore.Instance[m_DataRowId].dataRow);
				if (r.RowState == DataRowState.Detached) {
					throw new SDBConcurrencyException("TFeatureProfileEntry is no longer valid.", false);
				}
				if (applyChanges && r.RowState != DataRowState.Deleted) {
					ExecuteChanges(ref r);
				}
				return r;
			}
			/// <summary>
			/// Gets the data set object that corresponds to this TFeatureProfileEntry entry.
			/// </summary>
			/// <returns>The data set object that this TFeatureProfileEntry entry is contained in.</returns>
			public virtual DataSetFeatureProfile GetBoundDataSet() {
				try {
					return (DataSetFeatureProfile)(DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet);
				} catch (System.Exception) {
					throw new SDBConcurrencyException("TFeatureProfileEntry is no longer valid.", false);
				}
			}
			/// <summary>
			/// Creates an unbound data row based on this TFeatureProfileEntry entry.
			/// </summary>
			/// <returns>A new, unbound data row based on this TFeatureProfileEntry entry.</returns>
			public virtual DataSetFeatureProfile.FeatureProfileRow GetUnboundDataRow() {
				DataSetFeatureProfile dataSet = new DataSetFeatureProfile();

				return CreateDataRow(dataSet.FeatureProfile);
			}
			/// <summary>
			/// Adds this TFeatureProfileEntry entry to an unbound data set.
			/// </summary>
			/// <param name="dataSet">The unbound data set that this TFeatureProfileEntry entry should be added to.</param>
			/// <returns>The newly created row in the unbound data set.</returns>
			public virtual DataSetFeatureProfile.FeatureProfileRow AddToDataSet(ref DataSetFeatureProfile dataSet) {
				DataSetFeatureProfile.FeatureProfileRow r;
				{
					r = CreateDataRow(dataSet.FeatureProfile);
					dataSet.FeatureProfile.AddFeatureProfileRow(r);
					// The key can only be read after the row is added. It must be read before
					// SetForeignKey, so that new feature rows point at this profile's key and not
					// at the one the client sent.
					m_FeatureProfileID = r.FeatureProfileID;
				}
				// Save TFeatureEnum entries
				if (m_TFeatureEnum != null) {
					m_TFeatureEnum.SetForeignKey(r.FeatureProfileID);
					m_TFeatureEnum.UpdateDataSet(ref dataSet);
				}
				return r;
			}
			/// <summary>
			/// Deletes the data row referenced by this TFeatureProfileEntry entry.
			/// </summary>
			public virtual void Delete() {
				// Fetching the row first applies any pending field changes and throws if the
				// profile row is already Detached, before any feature row is touched.
				DataSetFeatureProfile.FeatureProfileRow r = GetBoundDataRow();

				// Delete contained TFeatureEntry entries.
				if (m_TFeatureEnum != null) {
					// Features are deleted before their profile. If the profile went first, a
					// cascading relation could detach the feature rows, and their Delete would
					// then throw.
					m_TFeatureEnum.Delete();
				}
				r.Delete();
			}
			/// <summary>
			/// Sets the value of the foreign keys for a TFeatureProfileEntry entry.
			/// </summary>

			public virtual void SetForeignKey() {
			}
		}
	}
}
