/*
 * Carries the rows of the TimeSlices table of a DataSetPortBundle across a data contract and
 * writes them back. Each TTimeSliceEntry copies a row's columns into public fields and, when built
 * for update, keeps a DataRowStore Guid for that row. UpdateDataSet inserts entries that have an
 * empty Guid into the given data set, pushes changed fields into the bound rows of the other
 * entries, and deletes the bound rows of entries listed as deleted. Each slice holds a
 * RoutedNumbersEntryID. SetForeignKey overwrites it on every live entry and must run before
 * UpdateDataSet for the new key to reach the rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;

namespace RenviLix.Transport
{
	namespace PortBundle
	{
	[DataContract]
	public class TTimeSliceEnum : TEnum
	{
		/// <summary>
		/// Live entries; UpdateDataSet inserts or updates one row for each.
		/// </summary>
		[DataMember] public TTimeSliceEntry[] TimeSlicesEntries; 
		/// <summary>
		/// Rows to remove; the row-based constructors leave this empty.
		/// </summary>
		[DataMember] public TTimeSliceEntry[] TimeSlicesDeletedEntries;
		
		public TTimeSliceEnum()
			{
			}
		
		public TTimeSliceEnum(DataSetPortBundle dataSet) : 
			this(dataSet, true)
			{
			}
		
		/// <summary>
		/// Entries keep table order; each row must be a TimeSlicesRow or the cast throws.
		/// </summary>
		public TTimeSliceEnum(DataSetPortBundle dataSet, bool forUpdate) 
			{
			for(int iCounter = 0; iCounter < dataSet.TimeSlices.Rows.Count; iCounter++) 
				{
					objectList.Add(new TTimeSliceEntry((DataSetPortBundle.TimeSlicesRow) dataSet.TimeSlices.Rows[iCounter], forUpdate));
					}
			this.TimeSlicesEntries = new TTimeSliceEntry[objectList.Count];
			for (int jCounter = 0; jCounter < objectList.Count; jCounter++) 
				{
					this.TimeSlicesEntries[jCounter] = (TTimeSliceEntry) objectList[jCounter];
					}
			// An empty array rather than null lets the deletion loops run zero times.
			this.TimeSlicesDeletedEntries = new TTimeSliceEntry[0];
			}
		
		/// <summary>
		/// Entries built from these rows are always bound, through the single-argument entry
		/// constructor.
		/// </summary>
		public TTimeSliceEnum(DataRow[] rows) 
			{
			for(int iCounter = 0; iCounter < rows.Length; iCounter++) 
				{
					objectList.Add(new TTimeSliceEntry((DataSetPortBundle.TimeSlicesRow) rows[iCounter]));
					}
			this.TimeSlicesEntries = new TTimeSliceEntry[objectList.Count];
			for (int jCounter = 0; jCounter < objectList.Count; jCounter++) 
				{
					this.TimeSlicesEntries[jCounter] = (TTimeSliceEntry) objectList[jCounter];
					}
			this.TimeSlicesDeletedEntries = new TTimeSliceEntry[0];
			}
		
		public TTimeSliceEnum(DataRow[] rows, bool forUpdate) 
			{
			for(int iCounter = 0; iCounter < rows.Length; iCounter++) 
				{
					objectList.Add(new TTimeSliceEntry((DataSetPortBundle.TimeSlicesRow) rows[iCounter], forUpdate));
					}
			this.TimeSlicesEntries = new TTimeSliceEntry[objectList.Count];
			for (int jCounter = 0; jCounter < objectList.Count; jCounter++) 
				{
					this.TimeSlicesEntries[jCounter] = (TTimeSliceEntry) objectList[jCounter];
					}
			this.TimeSlicesDeletedEntries = new TTimeSliceEntry[0];
			}
		
		/// <summary>
		/// Example: for one unbound entry and one bound entry, a new TimeSlices row is added to ds
		/// and the bound row gets its differing columns overwritten.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetPortBundle ds) 
			{
				for(int iCounter = 0; iCounter < TimeSlicesEntries.Length; iCounter++) 
					{
						if (TimeSlicesEntries[iCounter].m_DataRowId.Equals(Guid.Empty)) 
							{
								TimeSlicesEntries[iCounter].AddToDataSet(ref ds);
								}
					else 
							{
								// The result is dropped; the call writes the entry's fields into
								// its bound row.
								TimeSlicesEntries[iCounter].GetBoundDataRow();
								}
						}
				for (int iCounter = 0; iCounter < TimeSlicesDeletedEntries.Length; iCounter++) 
					{
						// Unbound deleted entries have no row, so they are skipped.
						if (!TimeSlicesDeletedEntries[iCounter].m_DataRowId.Equals(Guid.Empty)) 
							{
								TimeSlicesDeletedEntries[iCounter].Delete();
								}
						}
				}
		
		/// <summary>
		/// Deletes bound rows for both arrays without checking for Guid.Empty.
		/// </summary>
		public virtual void Delete() 
			{
				for (int iCounter = 0; iCounter < TimeSlicesEntries.Length; iCounter++) 
					{
						TimeSlicesEntries[iCounter].Delete();
						}
				for (int iCounter = 0; iCounter < TimeSlicesDeletedEntries.Length; iCounter++) 
					{
						TimeSlicesDeletedEntries[iCounter].Delete();
						}
				}
		
		/// <summary>
		/// Stamps the key only on the entries' fields, and only on live entries; rows change when
		/// UpdateDataSet later creates or updates them.
		/// </summary>
		public virtual void SetForeignKey(int valueRoutedNumbersEntryID) 
			{
				for (int jCounter = 0; jCounter < this.TimeSlicesEntries.Length; jCounter++) 
					{
					TimeSlicesEntries[jCounter].SetForeignKey(valueRoutedNumbersEntryID);
					}
				}
		
		[DataContract]
		public class TTimeSliceEntry
			{
			/// <summary>
			/// DataRowStore key of the source row, or Guid.Empty for an entry to be inserted.
			/// </summary>
			[DataMember] public Guid m_DataRowId;
			[DataMember] public int m_EntryID;
			/// <summary>
			/// Init, CreateDataRow and ExecuteChanges copy every column as present, regardless of
			/// these flags.
			/// </summary>
			[DataMember] public bool m_EntryID_Is_Null;
			[DataMember] public int m_RoutedNumbersEntryID;
			[DataMember] public bool m_RoutedNumbersEntryID_Is_Null;
			[DataMember] public byte m_DayOfWeek;
			[DataMember] public bool m_DayOfWeek_Is_Null;
			[DataMember] public short m_StartMinOfDay;
			[DataMember] public bool m_StartMinOfDay_Is_Null;
			[DataMember] public short m_EndMinOfDay;
			[DataMember] public bool m_EndMinOfDay_Is_Null;
			
			public TTimeSliceEntry()
				{
				}
			
			public TTimeSliceEntry(DataSetPortBundle.TimeSlicesRow dataRow) 
				{
				Init(dataRow, true);
				}
			
			public TTimeSliceEntry(DataSetPortBundle.TimeSlicesRow dataRow, bool forUpdate) 
				{
				Init(dataRow, forUpdate);
				}
			
			public virtual void Init(DataSetPortBundle.TimeSlicesRow dataRow) 
				{
				Init(dataRow, true);
				}
			
			/// <summary>
			/// With forUpdate the row is registered and its key kept; without it the entry counts
			/// as new for UpdateDataSet.
			/// </summary>
			public virtual void Init(DataSetPortBundle.TimeSlicesRow dataRow, bool forUpdate) 
				{
				if (forUpdate) 
					{
				this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
					}
				else 
					{
				this.m_DataRowId = Guid.Empty;
							}
// EntryID is copied here, but CreateDataRow and ExecuteChanges never write it, so this entry never
// changes a row's EntryID.
this.m_EntryID = dataRow.EntryID;
this.m_RoutedNumbersEntryID = dataRow.RoutedNumbersEntryID;
this.m_DayOfWeek = dataRow.DayOfWeek;
this.m_StartMinOfDay = dataRow.StartMinOfDay;
this.m_EndMinOfDay = dataRow.EndMinOfDay;
				}
			
			/// <summary>
			/// Builds a detached row with four columns set; AddToDataSet puts it into a table.
			/// </summary>
			public virtual DataSetPortBundle.TimeSlicesRow CreateDataRow(DataSetPortBundle.TimeSlicesDataTable dataTable) 
				{
				DataSetPortBundle.TimeSlicesRow dataRow = dataTable.NewTimeSlicesRow();

				dataRow.RoutedNumbersEntryID = this.m_RoutedNumbersEntryID;
				dataRow.DayOfWeek = this.m_DayOfWeek;
				dataRow.StartMinOfDay = this.m_StartMinOfDay;
				dataRow.EndMinOfDay = this.m_EndMinOfDay;
				return dataRow;
				}
			
			internal virtual void ExecuteChanges(ref DataSetPortBundle.TimeSlicesRow dataRow) 
				{
					this.ExecuteChanges(ref dataRow, true);
					}
			
			/// <summary>
			/// Assigns only the columns that differ. Example: entry DayOfWeek 3 against row 3 is
			/// left alone, while StartMinOfDay 480 against 540 is overwritten with 480. SetNull has
			/// no effect here, since no column is set to null.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetPortBundle.TimeSlicesRow dataRow, bool SetNull) 
				{
			DataSetPortBundle dataSet = (DataSetPortBundle) dataRow.Table.DataSet;
			
			try
				{
				if(!this.m_RoutedNumbersEntryID.Equals(dataRow.RoutedNumbersEntryID)) 
					{
						dataRow.RoutedNumbersEntryID = this.m_RoutedNumbersEntryID;
						}
				if(!this.m_DayOfWeek.Equals(dataRow.DayOfWeek)) 
					{
						dataRow.DayOfWeek = this.m_DayOfWeek;
						}
				if(!this.m_StartMinOfDay.Equals(dataRow.StartMinOfDay)) 
					{
						dataRow.StartMinOfDay = this.m_StartMinOfDay;
						}
				if(!this.m_EndMinOfDay.Equals(dataRow.EndMinOfDay)) 
					{
						dataRow.EndMinOfDay = this.m_EndMinOfDay;
						}
				}
			catch (Exception e)
				{
				// Rolls the row back to its last accepted values before rethrowing.
				if(dataRow != null)
					{
						dataRow.RejectChanges();
						}
					throw;
					}
					}
			
			public virtual DataSetPortBundle.TimeSlicesRow GetBoundDataRow() 
				{
					return this.GetBoundDataRow(true);
					}
			
			/// <summary>
			/// Resolves the Guid through DataRowStore and by default applies the entry's fields
			/// before returning the row.
			/// </summary>
			public virtual DataSetPortBundle.TimeSlicesRow GetBoundDataRow(bool applyChanges) 
				{
			DataSetPortBundle.TimeSlicesRow dataRow = (DataSetPortBundle.TimeSlicesRow) DataRowStore.Instance[this.m_DataRowId].dataRow;

			// A detached row has left its table, so the entry is stale.
			if(dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TTimeSliceEntry is no longer valid.", false);
					}

			// Values of a Deleted row cannot be written, so changes are skipped for it.
			if(applyChanges && dataRow.RowState != DataRowState.Deleted)
				{
					this.ExecuteChanges(ref dataRow);
					}

				return dataRow;
					}
			
			public virtual DataSetPortBundle GetBoundDataSet() 
				{
				try
					{
				// Any failure in this lookup chain becomes SDBConcurrencyException.
				return (DataSetPortBundle) DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
					}
				catch(Exception e)
					{
					throw new SDBConcurrencyException("TTimeSliceEntry is no longer valid.", false);
					}
					}
			
			public virtual DataSetPortBundle.TimeSlicesRow GetUnboundDataRow() 
				{
					// A fresh, empty data set hosts the row, and the row is never added to it.
					DataSetPortBundle newData = new DataSetPortBundle();
					return this.CreateDataRow(newData.TimeSlices);
					}
			
			/// <summary>
			/// The entry's m_DataRowId is left unchanged, so the entry stays unbound after the
			/// insert.
			/// </summary>
			public virtual DataSetPortBundle.TimeSlicesRow AddToDataSet(ref DataSetPortBundle dataSet) 
				{
					DataSetPortBundle.TimeSlicesRow newRow = this.CreateDataRow(dataSet.TimeSlices);
					dataSet.TimeSlices.AddTimeSlicesRow(newRow);
					return newRow;
					}
			
			public virtual void Delete() 
				{
				// Pending field changes are applied before the row is deleted.
				this.GetBoundDataRow().Delete();
					}
			
			public virtual void SetForeignKey(int valueRoutedNumbersEntryID) 
				{
				// Only the field changes; a bound row receives the value on its next
				// ExecuteChanges, and a new row in CreateDataRow.
				this.m_RoutedNumbersEntryID = valueRoutedNumbersEntryID;
				}
			}
		}
	}
}
