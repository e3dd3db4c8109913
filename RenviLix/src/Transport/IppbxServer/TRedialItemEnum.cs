/*
 * Wraps the rows of the RedialItems table of a DataSetUser in serializable TRedialItemEntry
 * objects and writes edits back. A constructor copies each row into an entry. The entry is either
 * bound to its row through a Guid handle from DataRowStore.Instance.Add, or left unbound with
 * Guid.Empty. UpdateDataSet later adds unbound entries as new rows, pushes field values into bound
 * rows and deletes the bound rows listed in RedialItemsDeletedEntries. Each nullable column
 * travels as a value plus an _Is_Null flag, so nulls survive the data contract.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using RenviLix.Transport.IppbxServer;
using LanvaNex;
using LanvaNex.Datamanager;


namespace RenviLix.Transport.IppbxServer
{
	/// <summary>
	/// Constructors fill only RedialItemsEntries and set RedialItemsDeletedEntries to an empty
	/// array rather than null, so the deleted-entry loops in UpdateDataSet and Delete simply run
	/// zero times.
	/// </summary>
	[DataContractAttribute()]
	public class TRedialItemEnum : TEnum
	{
		[DataMemberAttribute()]
		public TRedialItemEntry[] RedialItemsEntries;
		[DataMemberAttribute()]
		public TRedialItemEntry[] RedialItemsDeletedEntries;

		/// <summary>
		/// Leaves both arrays null until they are assigned or deserialized. Calling UpdateDataSet,
		/// Delete or SetForeignKey before that dereferences null.
		/// </summary>
		public TRedialItemEnum() : base()
		{
		}



		/// <summary>
		/// Binds every entry, since forUpdate defaults to true.
		/// </summary>
		public TRedialItemEnum(DataSetUser dataSet) : this(dataSet, true)
		{
		}


		public TRedialItemEnum(DataSetUser dataSet, bool forUpdate) : base()
		{
			int i = 0;


			// Each row must be a RedialItemsRow or the cast throws InvalidCastException. Entries
			// go into the inherited objectList first and are then copied into the typed array.
			for (i = 0; (i < dataSet.RedialItems.Rows.Count); i = (i + 1)) {
				objectList.Add(new TRedialItemEntry(((DataSetUser.RedialItemsRow)(dataSet.RedialItems.Rows[i])), forUpdate));
			}

			RedialItemsEntries = new TRedialItemEntry[objectList.Count];
			for (i = 0; (i < objectList.Count); i = (i + 1)) {
				RedialItemsEntries[i] = ((TRedialItemEntry)(objectList[i]));
			}

			RedialItemsDeletedEntries = new TRedialItemEntry[0];
		}


		/// <summary>
		/// The single-argument entry constructor passes forUpdate true, so these entries are bound
		/// just like in the overload below with true.
		/// </summary>
		public TRedialItemEnum(System.Data.DataRow[] rows) : base()
		{
			int i = 0;


			for (i = 0; (i < rows.Length); i = (i + 1)) {
				objectList.Add(new TRedialItemEntry(((DataSetUser.RedialItemsRow)(rows[i]))));
			}

			RedialItemsEntries = new TRedialItemEntry[objectList.Count];
			for (i = 0; (i < objectList.Count); i = (i + 1)) {
				RedialItemsEntries[i] = ((TRedialItemEntry)(objectList[i]));
			}

			RedialItemsDeletedEntries = new TRedialItemEntry[0];
		}


		public TRedialItemEnum(System.Data.DataRow[] rows, bool forUpdate) : base()
		{
			int i = 0;


			for (i = 0; (i < rows.Length); i = (i + 1)) {
				objectList.Add(new TRedialItemEntry(((DataSetUser.RedialItemsRow)(rows[i])), forUpdate));
			}

			RedialItemsEntries = new TRedialItemEntry[objectList.Count];
			for (i = 0; (i < objectList.Count); i = (i + 1)) {
				RedialItemsEntries[i] = ((TRedialItemEntry)(objectList[i]));
			}

			RedialItemsDeletedEntries = new TRedialItemEntry[0];
		}


		/// <summary>
		/// Example: with two entries, one with Guid.Empty and one bound, the first becomes a new
		/// row in ds. The second is looked up in the store and gets its differing fields written by
		/// GetBoundDataRow(true). That row may belong to a different dataset than ds.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetUser ds)
		{
			int i = 0;


			for (i = 0; (i < RedialItemsEntries.Length); i = (i + 1)) {
				if (RedialItemsEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
					RedialItemsEntries[i].AddToDataSet(ref ds);
				}
				else {
					RedialItemsEntries[i].GetBoundDataRow();
				}
			}

			// A deleted entry with Guid.Empty never had a row, so there is nothing to remove.
			for (i = 0; (i < RedialItemsDeletedEntries.Length); i = (i + 1)) {
				if ((RedialItemsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty) == false)) {
					RedialItemsDeletedEntries[i].Delete();
				}
			}
		}


		/// <summary>
		/// Each entry's Delete first applies its pending field values to the row and then deletes
		/// it. Unbound entries are skipped in both arrays.
		/// </summary>
		public virtual void Delete()
		{
			int i = 0;


			for (i = 0; (i < RedialItemsEntries.Length); i = (i + 1)) {
				if ((RedialItemsEntries[i].m_DataRowId.Equals(System.Guid.Empty) == false)) {
					RedialItemsEntries[i].Delete();
				}
			}

			for (i = 0; (i < RedialItemsDeletedEntries.Length); i = (i + 1)) {
				if ((RedialItemsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty) == false)) {
					RedialItemsDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Visits only the current entries, not the deleted ones. The entry method has an empty
		/// body.
		/// </summary>
		public virtual void SetForeignKey()
		{
            for(int i=0; i<RedialItemsEntries.Length; i++)
            {
                RedialItemsEntries[i].SetForeignKey();
            }

        }




		/// <summary>
		/// Flat, data-contract copy of one RedialItems row, linked to that row only through
		/// m_DataRowId.
		/// </summary>
		[DataContractAttribute()]
		public class TRedialItemEntry
		{


			/// <summary>
			/// Key into DataRowStore.Instance. Guid.Empty marks the entry as new, so UpdateDataSet
			/// adds it instead of updating.
			/// </summary>
			[DataMemberAttribute()]
			public System.Guid m_DataRowId;

			[DataMemberAttribute()]
			public int m_Id;

			/// <summary>
			/// The flags for Id, UserID and DateTime are neither set by Init nor read by
			/// CreateDataRow or ExecuteChanges; those three columns always travel as plain values.
			/// </summary>
			[DataMemberAttribute()]
			public bool m_Id_Is_Null;

			[DataMemberAttribute()]
			public int m_UserID;

			[DataMemberAttribute()]
			public bool m_UserID_Is_Null;

			[DataMemberAttribute()]
			public string m_Number;

			[DataMemberAttribute()]
			public bool m_Number_Is_Null;

			[DataMemberAttribute()]
			public System.DateTime m_DateTime;

			[DataMemberAttribute()]
			public bool m_DateTime_Is_Null;

			[DataMemberAttribute()]
			public string m_Name;

			[DataMemberAttribute()]
			public bool m_Name_Is_Null;

			[DataMemberAttribute()]
			public System.DateTime m_EndTime;

			[DataMemberAttribute()]
			public bool m_EndTime_Is_Null;

			[DataMemberAttribute()]
			public System.DateTime m_StartTime;

			[DataMemberAttribute()]
			public bool m_StartTime_Is_Null;


			/// <summary>
			/// m_DataRowId stays Guid.Empty here, so an entry built this way is treated as new by
			/// UpdateDataSet.
			/// </summary>
			public TRedialItemEntry()
			{
			}


			public TRedialItemEntry(DataSetUser.RedialItemsRow dataRow)
			{
				Init(dataRow, true);
			}


			public TRedialItemEntry(DataSetUser.RedialItemsRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}

			public virtual void Init(DataSetUser.RedialItemsRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// With forUpdate the entry is bound to its row; without it m_DataRowId is empty and the
			/// entry counts as new.
			/// </summary>
			public virtual void Init(DataSetUser.RedialItemsRow dataRow, bool forUpdate)
			{

				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = System.Guid.Empty;

				// Id, UserID and DateTime are read without null checks, unlike the four columns
				// below.
				m_Id = dataRow.Id;
				m_UserID = dataRow.UserID;
				// The flag is always written, but the value only when the column is non-null.
				// After a null, the value field keeps whatever it held before: null for a fresh
				// entry, or an old value if Init runs again.
				m_Number_Is_Null = dataRow.IsNumberNull();
				if ((dataRow.IsNumberNull() == false)) {
					m_Number = dataRow.Number;
				}
				m_DateTime = dataRow.DateTime;
				m_Name_Is_Null = dataRow.IsNameNull();
				if ((dataRow.IsNameNull() == false)) {
					m_Name = dataRow.Name;
				}
				m_EndTime_Is_Null = dataRow.IsEndTimeNull();
				if ((dataRow.IsEndTimeNull() == false)) {
					m_EndTime = dataRow.EndTime;
				}
				m_StartTime_Is_Null = dataRow.IsStartTimeNull();
				if ((dataRow.IsStartTimeNull() == false)) {
					m_StartTime = dataRow.StartTime;
				}
			}


			/// <summary>
			/// Builds a detached row from the table's factory without adding it to the table;
			/// AddToDataSet does that. Id is not assigned, so the row keeps whatever the table
			/// supplies for it.
			/// </summary>
			public virtual DataSetUser.RedialItemsRow CreateDataRow(DataSetUser.RedialItemsDataTable dataTable)
			{
				DataSetUser.RedialItemsRow dataRow = dataTable.NewRedialItemsRow();


				dataRow.UserID = m_UserID;
				// A true flag wins over the value field: with m_Number_Is_Null true and m_Number
				// "5", the column is set to null.
				if ((m_Number_Is_Null == true)) {
					dataRow.SetNumberNull();
				}
                else
                {
                    dataRow.Number = m_Number;
                }
				dataRow.DateTime = m_DateTime;
				if ((m_Name_Is_Null == true)) {
					dataRow.SetNameNull();
				}
                else
                {
                    dataRow.Name = m_Name;
                }
				if ((m_EndTime_Is_Null == true)) {
					dataRow.SetEndTimeNull();
				}
                else
                {
                    dataRow.EndTime = m_EndTime;
                }
				if ((m_StartTime_Is_Null == true)) {
					dataRow.SetStartTimeNull();
				}
                else
                {
                    dataRow.StartTime = m_StartTime;
                }
				return dataRow;
			}


			/// <summary>
			/// The default SetNull true lets null flags in the entry clear values in the row.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetUser.RedialItemsRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}


			/// <summary>
			/// Writes only columns whose values differ and never touches Id. Example: entry Number
			/// "200" and row Number "100" sets the column to "200". An entry null with SetNull true
			/// clears it, while with SetNull false the row keeps "100".
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetUser.RedialItemsRow dataRow, bool SetNull)
			{
				DataSetUser existingDataSet = ((DataSetUser)(dataRow.Table.DataSet));

				try
				{



					if (m_UserID.Equals(dataRow.UserID) == false) {
						dataRow.UserID = m_UserID;
					}
					if (m_Number_Is_Null == false)
					{
                        // IsNumberNull is tested first because reading a null column through the
                        // typed property throws.
                        if ((dataRow.IsNumberNull() || ( m_Number.Equals(dataRow.Number) == false)) )
                        {
							dataRow.Number = m_Number;
						}
					}
                    else
                    {
                        if ((dataRow.IsNumberNull() == false) )
                        {
                            if( SetNull )
                            {
                                dataRow.SetNumberNull();
                            }
						}
					}
					if (m_DateTime.Equals(dataRow.DateTime) == false) {
						dataRow.DateTime = m_DateTime;
					}
					if (m_Name_Is_Null == false)
					{
                        if ((dataRow.IsNameNull() || ( m_Name.Equals(dataRow.Name) == false)) )
                        {
							dataRow.Name = m_Name;
						}
					}
                    else
                    {
                        if ((dataRow.IsNameNull() == false) )
                        {
                            if( SetNull )
                            {
                                dataRow.SetNameNull();
                            }
						}
					}
					if (m_EndTime_Is_Null == false)
					{
                        if ((dataRow.IsEndTimeNull() || ( m_EndTime.Equals(dataRow.EndTime) == false)) )
                        {
							dataRow.EndTime = m_EndTime;
						}
					}
                    else
                    {
                        if ((dataRow.IsEndTimeNull() == false) )
                        {
                            if( SetNull )
                            {
                                dataRow.SetEndTimeNull();
                            }
						}
					}
					if (m_StartTime_Is_Null == false)
					{
                        if ((dataRow.IsStartTimeNull() || ( m_StartTime.Equals(dataRow.StartTime) == false)) )
                        {
							dataRow.StartTime = m_StartTime;
						}
					}
                    else
                    {
                        if ((dataRow.IsStartTimeNull() == false) )
                        {
                            if( SetNull )
                            {
                                dataRow.SetStartTimeNull();
                            }
						}
					}
				}
				catch (System.Exception ex) {
					// RejectChanges reverts the whole row to its values at the last AcceptChanges,
					// discarding this call's writes and any earlier ones. The original exception
					// is then rethrown.
					if ((dataRow != null)) {
						dataRow.RejectChanges();
					}
					throw;
				}
			}


			public virtual DataSetUser.RedialItemsRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}


			/// <summary>
			/// Looks the row up by m_DataRowId. A Detached row, no longer in its table, raises
			/// SDBConcurrencyException. A Deleted row is returned without applying changes, because
			/// writing to a deleted row throws in ADO.NET.
			/// </summary>
			public virtual DataSetUser.RedialItemsRow GetBoundDataRow(bool applyChanges)
			{
				DataSetUser.RedialItemsRow dataRow = ((DataSetUser.RedialItemsRow)(DataRowStore.Instance[m_DataRowId].dataRow));

				if ((dataRow.RowState == System.Data.DataRowState.Detached)) {
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TRedialItemEntry is no longer valid.", false);
				}

				if ((applyChanges && (dataRow.RowState != System.Data.DataRowState.Deleted))) {
					ExecuteChanges(ref dataRow);
				}

				return dataRow;
			}



			/// <summary>
			/// Any exception from the lookup or the Table.DataSet chain is replaced by the same
			/// concurrency exception, and the original is dropped.
			/// </summary>
			public virtual DataSetUser GetBoundDataSet()
			{
				try
				{
					return ((DataSetUser)(DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet));
				}
				catch (System.Exception ex)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TRedialItemEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// The row lives in a brand-new DataSetUser but is never added to its table, so it
			/// stays detached and the entry stays unbound.
			/// </summary>
			public virtual DataSetUser.RedialItemsRow GetUnboundDataRow()
			{
				DataSetUser dataSet = new DataSetUser();

				return CreateDataRow(dataSet.RedialItems);
			}

			/// <summary>
			/// Adds a new row but does not bind the entry, because m_DataRowId is left unchanged.
			/// </summary>
			public virtual DataSetUser.RedialItemsRow AddToDataSet(ref DataSetUser dataSet)
			{
				DataSetUser.RedialItemsRow dataRow = CreateDataRow(dataSet.RedialItems);
				dataSet.RedialItems.AddRedialItemsRow(dataRow);
				return dataRow;
			}

			/// <summary>
			/// GetBoundDataRow() applies pending values before the delete. In ADO.NET, deleting an
			/// Added row detaches it outright, while an Unchanged or Modified row is marked
			/// Deleted.
			/// </summary>
			public virtual void Delete()
			{
				GetBoundDataRow().Delete();
			}
            /// <summary>
            /// Has an empty body; TRedialItemEnum.SetForeignKey calls it once per current entry.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }
    }
}
