/*
 * Carries rows of the PublicNumbers table across a serialization boundary as plain entries and
 * writes them back afterwards. The constructors turn each row into a TPublicNumberEntry. When
 * binding is requested, an entry registers its source row in DataRowStore and keeps the returned
 * Guid. Entries are collected in the inherited objectList, then copied into the serialized array.
 * On the way back, UpdateDataSet adds unbound entries as new rows, pushes field values into bound
 * rows through GetBoundDataRow and ExecuteChanges, and deletes bound rows listed in the deleted
 * array.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

using LanvaNex.Datamanager;

namespace RenviLix.Transport.PublicNumbers
{
	[DataContractAttribute]
	public class TPublicNumberEnum: TEnum
	{
		#region public properties
		/// <summary>
		/// Holds the entries in the same order as the source rows, and is the form that gets
		/// serialized.
		/// </summary>
		[DataMemberAttribute]
		public TPublicNumberEntry[] PublicNumbersEntries;
		[DataMemberAttribute]
		public TPublicNumberEntry[] PublicNumbersDeletedEntries; //holds deleting data rows
		#endregion
		
		#region constructors
		public TPublicNumberEnum()
		{
		}
		public TPublicNumberEnum(DataSetPublicNumbers dataSet)
			: this(dataSet, true)
		{
		}
		/// <summary>
		/// With forUpdate true, each row is registered in DataRowStore so the entry can find and
		/// change it later. With false, the Guid stays empty and UpdateDataSet would add the entry
		/// as a new row.
		/// </summary>
		public TPublicNumberEnum(DataSetPublicNumbers dataSet, bool forUpdate)
		{
			int i;

			for (i = 0;i < dataSet.PublicNumbers.Rows.Count;i++)
			{
				this.objectList.Add(new TPublicNumberEntry((DataSetPublicNumbers.PublicNumbersRow) dataSet.PublicNumbers.Rows[i], forUpdate));
			}

			// The array is sized only after the list is complete, so an empty table gives a
			// zero-length array rather than null.
			this.PublicNumbersEntries = new TPublicNumberEntry[this.objectList.Count];

			for (i = 0;i < this.objectList.Count;i++)
			{
				this.PublicNumbersEntries[i] = ((TPublicNumberEntry) (this.objectList[i]));
			}

			// Starts empty, so UpdateDataSet deletes only entries that a caller later places here.
			this.PublicNumbersDeletedEntries = new TPublicNumberEntry[0];
		}
		/// <summary>
		/// Binds every row, as Init with forUpdate true does; each element must be a
		/// PublicNumbersRow or the cast throws InvalidCastException.
		/// </summary>
		public TPublicNumberEnum(DataRow[] rows)
		{
			int i;

			for (i = 0;i < rows.Length;i++)
			{
				this.objectList.Add(new TPublicNumberEntry((DataSetPublicNumbers.PublicNumbersRow) rows[i]));
			}

			this.PublicNumbersEntries = new TPublicNumberEntry[this.objectList.Count];

			for (i = 0;i < this.objectList.Count;i++)
			{
				this.PublicNumbersEntries[i] = ((TPublicNumberEntry) (this.objectList[i]));
			}

			this.PublicNumbersDeletedEntries = new TPublicNumberEntry[0];
		}
		public TPublicNumberEnum(DataRow[] rows, bool forUpdate)
		{
			int i;

			for (i = 0;i < rows.Length;i++)
			{
				this.objectList.Add(new TPublicNumberEntry((DataSetPublicNumbers.PublicNumbersRow) rows[i], forUpdate));
			}

			this.PublicNumbersEntries = new TPublicNumberEntry[this.objectList.Count];

			for (i = 0;i < this.objectList.Count;i++)
			{
				this.PublicNumbersEntries[i] = ((TPublicNumberEntry) (this.objectList[i]));
			}

			this.PublicNumbersDeletedEntries = new TPublicNumberEntry[0];
		}
		#endregion

		#region public functions
		/// <summary>
		/// Updates a DataSet with any record changes.  Adds new objects to the
		/// DataSet.
		/// </summary>
		/// <param name="ds">The data set.</param>
		public virtual void UpdateDataSet(ref DataSetPublicNumbers ds)
		{
			int i;

			// New entries go into ds, but bound entries update their own stored row, which belongs
			// to whatever DataSet it was read from.
			for (i = 0;i < this.PublicNumbersEntries.Length;i++)
			{
				if (this.PublicNumbersEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.PublicNumbersEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					this.PublicNumbersEntries[i].GetBoundDataRow(); // This applies any changes, does not really get the row.
				}
			}

			// Deleted entries without a bound row have nothing to remove and are skipped;
			// deletions run only after all adds and updates.
			for (i = 0;i < this.PublicNumbersDeletedEntries.Length;i++)
			{
				if (!this.PublicNumbersDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.PublicNumbersDeletedEntries[i].Delete();
				}
			}
		}
		
		/// <summary>
		/// Deletes all data rows.
		/// </summary>
		public virtual void Delete()
		{
			int i;

			// Unlike UpdateDataSet, there is no Guid check here, so every entry in both arrays is
			// looked up in DataRowStore.
			for (i = 0;i < this.PublicNumbersEntries.Length;i++)
			{
				this.PublicNumbersEntries[i].Delete();
			}

			for (i = 0;i < this.PublicNumbersDeletedEntries.Length;i++)
			{
				this.PublicNumbersDeletedEntries[i].Delete();
			}
		}
		
		/// <summary>
		/// Each entry's SetForeignKey has an empty body, so this loop changes nothing.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0;i < this.PublicNumbersEntries.Length;i++)
			{
				this.PublicNumbersEntries[i].SetForeignKey();
			}
		}
		#endregion

		#region TPublicNumberEntry
		[DataContractAttribute]
		public class TPublicNumberEntry
		{
			/// <summary>
			/// Key into DataRowStore; Guid.Empty marks an entry with no bound row.
			/// </summary>
			[DataMemberAttribute]
			public Guid m_DataRowId;

			[DataMemberAttribute]
			public System.Int32 m_PublicNumberID; // Key
			[DataMemberAttribute]
			public bool m_PublicNumberID_Is_Null;

			[DataMemberAttribute]
			public System.Int32 m_InternalNumberID; // FK, Null
			[DataMemberAttribute]
			public bool m_InternalNumberID_Is_Null;

			[DataMemberAttribute]
			public System.String m_Number; // Required
			[DataMemberAttribute]
			public bool m_Number_Is_Null;
			
			[DataMemberAttribute]
			public System.Boolean m_Hide; // Required
			[DataMemberAttribute]
			public bool m_Hide_Is_Null;

			public TPublicNumberEntry()
			{
			}
			public TPublicNumberEntry(DataSetPublicNumbers.PublicNumbersRow dataRow)
			{
				this.Init(dataRow, true);
			}
			public TPublicNumberEntry(DataSetPublicNumbers.PublicNumbersRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}
			public virtual void Init(DataSetPublicNumbers.PublicNumbersRow dataRow)
			{
				this.Init(dataRow, true);
			}
			public virtual void Init(DataSetPublicNumbers.PublicNumbersRow dataRow, bool forUpdate)
			{
				// The Guid returned by DataRowStore.Add is what GetBoundDataRow and
				// GetBoundDataSet later use to reach this same row.
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = Guid.Empty;

                this.m_PublicNumberID = dataRow.PublicNumberID;

                // The flag lets CreateDataRow and ExecuteChanges write DBNull back; the value
                // field stays 0 while the column is null.
                this.m_InternalNumberID_Is_Null = dataRow.IsInternalNumberIDNull();
				if (!dataRow.IsInternalNumberIDNull())
				{
					this.m_InternalNumberID = dataRow.InternalNumberID;
                }

                this.m_Number = dataRow.Number;

                this.m_Hide  = dataRow.Hide;
			}
			public virtual DataSetPublicNumbers.PublicNumbersRow CreateDataRow(DataSetPublicNumbers.PublicNumbersDataTable dataTable)
			{
				// PublicNumberID is not written, so the new row keeps whatever value the table
				// gives a new row.
				DataSetPublicNumbers.PublicNumbersRow dataRow = dataTable.NewPublicNumbersRow();

				if (this.m_InternalNumberID_Is_Null)
				{
					dataRow.SetInternalNumberIDNull();
				}
				else
				{
					dataRow.InternalNumberID = this.m_InternalNumberID;
				}

				dataRow.Number = this.m_Number;

				dataRow.Hide = this.m_Hide;

				return dataRow;
			}
			internal virtual void ExecuteChanges(ref DataSetPublicNumbers.PublicNumbersRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}
			/// <summary>
			/// Each column is assigned only when it differs from the entry. With SetNull false, a
			/// null on the entry leaves the row's value alone: for an entry with a null
			/// InternalNumberID and a row holding 5, the row keeps 5 with false and becomes DBNull
			/// with true.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetPublicNumbers.PublicNumbersRow dataRow, bool SetNull)
			{
				DataSetPublicNumbers ds = (DataSetPublicNumbers) dataRow.Table.DataSet;

				try
				{
					if (!this.m_InternalNumberID_Is_Null)
					{
						if (dataRow.IsInternalNumberIDNull() || !(this.m_InternalNumberID.Equals(dataRow.InternalNumberID)))
						{
							dataRow.InternalNumberID = this.m_InternalNumberID;
						}
					}
					else if (!dataRow.IsInternalNumberIDNull())
					{
						if (SetNull)
							dataRow.SetInternalNumberIDNull();
					}

					if (!this.m_Number.Equals(dataRow.Number))
					 {
						dataRow.Number = this.m_Number;
					}

					if (!this.m_Hide.Equals(dataRow.Hide))
					 {
						dataRow.Hide = this.m_Hide;
					}
				}
				catch(Exception)
				{
					// RejectChanges undoes the row's pending edits, so a failure partway through
					// does not leave some columns written and others not; throw; keeps the
					// original stack trace.
					if (dataRow != null) dataRow.RejectChanges();

					throw;
				}
			}
			public virtual DataSetPublicNumbers.PublicNumbersRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			}
			public virtual DataSetPublicNumbers.PublicNumbersRow GetBoundDataRow(bool applyChanges)
			{
				DataSetPublicNumbers.PublicNumbersRow dataRow;

				dataRow = (DataSetPublicNumbers.PublicNumbersRow)DataRowStore.Instance[this.m_DataRowId].dataRow;

				// A Detached row is no longer in any table, so the entry cannot be applied and the
				// concurrency exception is raised.
				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPublicNumberEntry is no longer valid.", false);
				}

				// In ADO.NET, reading the columns of a Deleted row throws, so such a row is
				// returned without applying changes.
				if (applyChanges && dataRow.RowState != DataRowState.Deleted)
				{
					this.ExecuteChanges(ref dataRow);
				}

				return dataRow;
			}
			public virtual DataSetPublicNumbers GetBoundDataSet()
			{
				try
				{
					// Any failure in the lookup, such as a Guid the store does not hold, surfaces
					// as the concurrency exception.
					return (DataSetPublicNumbers) DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch(Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TPublicNumberEntry is no longer valid.", false);
				}
			}
			public virtual DataSetPublicNumbers.PublicNumbersRow GetUnboundDataRow()
			{
				// The row is built against a fresh DataSet and never added to it, so it stays
				// Detached and touches no shared data.
				DataSetPublicNumbers ds = new DataSetPublicNumbers();

				return this.CreateDataRow(ds.PublicNumbers);
			}
			public virtual DataSetPublicNumbers.PublicNumbersRow AddToDataSet(ref DataSetPublicNumbers dataSet)
			{
				DataSetPublicNumbers.PublicNumbersRow dataRow = this.CreateDataRow(dataSet.PublicNumbers);

				dataSet.PublicNumbers.AddPublicNumbersRow(dataRow);

				return dataRow;
			}
			public virtual void Delete()
			{
				// Pending field values are applied first; then ADO.NET marks the row Deleted, or
				// removes it outright if it was still Added.
				this.GetBoundDataRow().Delete();	
			}
			public virtual void SetForeignKey()
			{
			}

		}
		#endregion
	}
}
