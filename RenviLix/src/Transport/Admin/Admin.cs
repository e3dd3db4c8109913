using System;
using System.Data;
using System.IO.Compression;
using System.Runtime.Serialization;
using LanvaNex;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.Admin
{
	/// <summary>
	///This is a data transport object for transporting objects between the client and proxy.
	/// </summary>
	[DataContract]
	public class TInternalAndExternalNumbersViewEnum : TEnum
	{
		/// <summary> 
		///Array of TInternalAndExternalNumbersViewEntry objects that represent the DataTable contents. 
		///</summary>
		[DataMember]
		public TInternalAndExternalNumbersViewEntry[] InternalAndExternalNumbersViewEntries;
		/// <summary> 
		///An array of TInternalAndExternalNumbersViewEntry objects to help manage deletes of TInternalAndExternalNumbersViewEntry. 
		///</summary>
		[DataMember]
		public TInternalAndExternalNumbersViewEntry[] InternalAndExternalNumbersViewDeletedEntries;
		public TInternalAndExternalNumbersViewEnum()
		{
		}

		/// <summary> 
		///Constructor overload. Collects an entry for each row of the table. 
		///</summary>
		/// <param name="dataSet">The current LanvaNex.Datamanager.DataSetAdmin holding the InternalAndExternalNumbersView table</param>
		public TInternalAndExternalNumbersViewEnum(DataSetAdmin dataSet) : this(dataSet, true)
		{
		}

		/// <summary> 
		///Constructor overload. Collects an entry for each row of the table. 
		///</summary>
		/// <param name="dataSet">The current LanvaNex.Datamanager.DataSetAdmin holding the InternalAndExternalNumbersView table</param>
		/// <param name="forUpdate">Whether or not this data is for update</param>
		public TInternalAndExternalNumbersViewEnum(DataSetAdmin dataSet, bool forUpdate)
		{
			// objectList comes from TEnum. The rows are gathered there first and then copied into
			// a typed array, because the array field is the one serialized as a data member.
			for (var i = 0; i < dataSet.InternalAndExternalNumbersView.Rows.Count; i++)
				objectList.Add(new TInternalAndExternalNumbersViewEntry(dataSet.InternalAndExternalNumbersView[i], forUpdate));

			InternalAndExternalNumbersViewEntries = new TInternalAndExternalNumbersViewEntry[objectList.Count];

			for (var i = 0; i < objectList.Count; i++)
			{
				InternalAndExternalNumbersViewEntries[i] = (TInternalAndExternalNumbersViewEntry)objectList[i];
			}

			// This is set to an empty array rather than left null, so UpdateDataSet and Delete can
			// loop over a server-built object without a null check.
			InternalAndExternalNumbersViewDeletedEntries = new TInternalAndExternalNumbersViewEntry[0];
		}

		/// <summary> 
		///Constructor overload. Accepts a  System.Data.DataRow[] array.  
		///Collects an entry for each row. 
		///</summary>
		/// <param name="rows">An array of System.Data.DataRow[] </param>
		public TInternalAndExternalNumbersViewEnum(DataRow[] rows)
		{
			// Each row must be an InternalAndExternalNumbersViewRow. Any other row type fails the
			// cast with InvalidCastException. An empty array gives an empty entry list.
			for (var i = 0; i < rows.Length; i++)
				objectList.Add(new TInternalAndExternalNumbersViewEntry((DataSetAdmin.InternalAndExternalNumbersViewRow)rows[i]));

			InternalAndExternalNumbersViewEntries = new TInternalAndExternalNumbersViewEntry[objectList.Count];

			for (var i = 0; i < objectList.Count; i++)
			{
				InternalAndExternalNumbersViewEntries[i] = (TInternalAndExternalNumbersViewEntry)objectList[i];
			}

			InternalAndExternalNumbersViewDeletedEntries = new TInternalAndExternalNumbersViewEntry[0];
		}

		/// <summary> 
		///Constructor overload. Accepts a  System.Data.DataRow[] array.  
		///Collects an entry for each row. 
		///</summary>
		/// <param name="rows">An array of System.Data.DataRow[] </param>
		/// <param name="forUpdate">Whether or not this data is for update</param>
		public TInternalAndExternalNumbersViewEnum(DataRow[] rows, bool forUpdate)
		{
			// Same as the constructor above, but forUpdate is passed on to each entry.
			for (var i = 0; i < rows.Length; i++)
				objectList.Add(new TInternalAndExternalNumbersViewEntry((DataSetAdmin.InternalAndExternalNumbersViewRow)rows[i], forUpdate));

			InternalAndExternalNumbersViewEntries = new TInternalAndExternalNumbersViewEntry[objectList.Count];

			for (var i = 0; i < objectList.Count; i++)
			{
				InternalAndExternalNumbersViewEntries[i] = (TInternalAndExternalNumbersViewEntry)objectList[i];
			}

			InternalAndExternalNumbersViewDeletedEntries = new TInternalAndExternalNumbersViewEntry[0];
		}

		/// <summary> 
		///This method is used to apply data to a local dataset. 
		///</summary>
		/// <param name="ds">The local LanvaNex.Datamanager.DataSetAdmin to apply to</param>
		///<returns>void</returns>
		public virtual void UpdateDataSet(ref DataSetAdmin ds)
		{
			// Entries with an empty m_DataRowId were never bound to a stored row, so they are
			// added as new rows. Any other entry is applied through GetBoundDataRow, which writes
			// this entry's values into the stored row as a side effect. Adds run before deletes
			// for the whole array.
			for (var i = 0; i < this.InternalAndExternalNumbersViewEntries.Length; i++)
				//If they're new add them to the dataSet
				if (this.InternalAndExternalNumbersViewEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.InternalAndExternalNumbersViewEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					this.InternalAndExternalNumbersViewEntries[i].GetBoundDataRow();
				}

			// A deleted entry with an empty m_DataRowId never reached the data set, so there is no
			// row to remove and it is skipped.
			for (var i = 0; i < this.InternalAndExternalNumbersViewDeletedEntries.Length; i++)
				if (!this.InternalAndExternalNumbersViewDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.InternalAndExternalNumbersViewDeletedEntries[i].Delete();
				}
		}

		/// <summary> 
		///Remove all the elements in this TInternalAndExternalNumbersViewEnum from the data set, if they exist 
		///</summary>
		/// <returns>void</returns>
		public virtual void Delete()
		{
			// Unlike UpdateDataSet, this does not check for an empty m_DataRowId. Every entry is
			// resolved through the row store and deleted, and the deleted entries are included as
			// well.
			for (var i = 0; i < this.InternalAndExternalNumbersViewEntries.Length; i++)
				this.InternalAndExternalNumbersViewEntries[i].Delete();

			for (var i = 0; i < this.InternalAndExternalNumbersViewDeletedEntries.Length; i++)
				this.InternalAndExternalNumbersViewDeletedEntries[i].Delete();
		}


		/// <summary> 
		///Calls SetForeignKey on every entry 
		///</summary>
		/// <returns>void</returns>
		public virtual void SetForeignKey()
		{

			for (var i = 0; i < this.InternalAndExternalNumbersViewEntries.Length; i++)
				this.InternalAndExternalNumbersViewEntries[i].SetForeignKey();
		}
		[DataContract]
		public class TInternalAndExternalNumbersViewEntry
		{
			/// <summary>
			/// This field is for reference purposes locally. 
			///Instantiate new uses will be Guid.Empty.
			///Existing instances will be updated in the proxy to be a unique Guid
			/// </summary>			
			[DataMember]
			public Guid m_DataRowId;

			[DataMember]
			public int m_SiteID;

			[DataMember]
			public bool m_SiteID_Is_Null;

			[DataMember]
			public string m_Number;

			[DataMember]
			public bool m_Number_Is_Null;

			[DataMember]
			public string m_Name;

			[DataMember]
			public bool m_Name_Is_Null;

			[DataMember]
			public string m_MasterServer;

			[DataMember]
			public bool m_MasterServer_Is_Null;

			[DataMember]
			public int m_NumberID;

			[DataMember]
			public bool m_NumberID_Is_Null;

			[DataMember]
			public bool m_IsInternal;

			[DataMember]
			public bool m_IsInternal_Is_Null;

			public TInternalAndExternalNumbersViewEntry()
			{
			}

			/// <summary>
			/// This method initializes the current instance from a data row 
			/// </summary>
			/// <param name="dataRow">Required is a LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow object to collect data from</param>
			public TInternalAndExternalNumbersViewEntry(DataSetAdmin.InternalAndExternalNumbersViewRow dataRow)
			{
				this.Init(dataRow);
			}

			/// <summary>
			/// This method initializes the current instance from a data row 
			/// </summary>
			/// <param name="dataRow">Required is a LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow object to collect data from</param>
			/// <param name="forUpdate">Whether or not it is dor update</param>		
			public TInternalAndExternalNumbersViewEntry(DataSetAdmin.InternalAndExternalNumbersViewRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}

			/// <summary>
			/// This method initializes the current instance from a data row 
			/// </summary>
			/// <param name="dataRow">Required is a LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow object to collect data from</param>
			/// <returns>void</returns>
			public virtual void Init(DataSetAdmin.InternalAndExternalNumbersViewRow dataRow)
			{
				this.Init(dataRow, true);
			}

			/// <summary>
			/// This method initializes the current instance from a data row 
			/// </summary>
			/// <param name="dataRow">Required is a LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow object to collect data from</param>
			/// <param name="forUpdate">Whether or not it is for update</param>		
			/// <returns>void</returns>
			public virtual void Init(DataSetAdmin.InternalAndExternalNumbersViewRow dataRow, bool forUpdate)
			{
				// A row read from the table is not yet known to the row store, so the entry looks
				// new until the proxy assigns it a Guid. Sending it back unchanged would make
				// UpdateDataSet add it as a new row.
				this.m_DataRowId = Guid.Empty; //We have no way to know until it is updated
				// The null flag is recorded first. When the column is null the value field keeps
				// its default (0, null or false), so readers must check the flag before trusting
				// the value.
				m_SiteID_Is_Null = dataRow.IsSiteIDNull();
				if (!dataRow.IsSiteIDNull())
					this.m_SiteID = dataRow.SiteID;

				m_Number_Is_Null = dataRow.IsNumberNull();
				if (!dataRow.IsNumberNull())
					this.m_Number = dataRow.Number;

				m_Name_Is_Null = dataRow.IsNameNull();
				if (!dataRow.IsNameNull())
					this.m_Name = dataRow.Name;

				// MasterServer and NumberID are read directly, without a null check.
				this.m_MasterServer = dataRow.MasterServer;
				this.m_NumberID = dataRow.NumberID;

				m_IsInternal_Is_Null = dataRow.IsIsInternalNull();
				if (!dataRow.IsIsInternalNull())
					this.m_IsInternal = dataRow.IsInternal;

			}
			/// <summary>
			/// This method creates LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow object with Natural Keys already set. 
			/// This will need to be added to the table with a subsequent calling routine, usually performed by "UpdateDataset" routine
			/// </summary>
			/// <param name="dataTable">a LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewDataTable provided only to be used to call the NewInternalAndExternalNumbersViewRow method </param>
			/// <returns>LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow</returns>
			public virtual DataSetAdmin.InternalAndExternalNumbersViewRow CreateDataRow(DataSetAdmin.InternalAndExternalNumbersViewDataTable dataTable)
			{
				// The new row is detached. It belongs to dataTable's schema but is not yet in its
				// Rows collection until AddToDataSet or a caller adds it.
				var row = dataTable.NewInternalAndExternalNumbersViewRow();

				// For this view, MasterServer is the only column copied into a new row.
				row.MasterServer = this.m_MasterServer;

				return row;

			}

			/// <summary>
			/// This method sets a LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow 
			/// member values to the values of this TInternalAndExternalNumbersViewEntry object.
			/// </summary>
			/// <param name="dataRow">a LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow to apply the values to</param>
			/// <returns>void</returns>
			internal virtual void ExecuteChanges(ref DataSetAdmin.InternalAndExternalNumbersViewRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// This method sets a LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow
			/// member values to the values of this TInternalAndExternalNumbersViewEntry object.
			/// </summary>
			/// <param name="dataRow">a LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow to apply the values to</param>
			/// <param name="SetNull">Whether or not to set nulls</param>
			/// <returns>void</returns>
			internal virtual void ExecuteChanges(ref DataSetAdmin.InternalAndExternalNumbersViewRow dataRow,
			                                     bool SetNull)
			{
				// The row must belong to a table inside a DataSetAdmin, otherwise this cast throws
				// before the try block.
				var datasetAdmin = (DataSetAdmin)dataRow.Table.DataSet;

				try
				{
					// The value is assigned only when it differs, so an unchanged row keeps its
					// row state and is not reported as modified. A null m_MasterServer throws
					// here, inside the try block.
					if (!this.m_MasterServer.Equals(dataRow.MasterServer))
						dataRow.MasterServer = this.m_MasterServer;

				}
				catch (Exception)
				{
					// RejectChanges rolls back every pending change on the row since its last
					// AcceptChanges, not just the assignment made in this call. The exception is
					// then rethrown unchanged.
					if (dataRow != null)
						dataRow.RejectChanges();
					throw;
				}

			}

			/// <summary>
			/// This method gets the local LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow bound to this current instance
			/// </summary>
			/// <returns>LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow</returns>
			public virtual DataSetAdmin.InternalAndExternalNumbersViewRow GetBoundDataRow()
			{

				return this.GetBoundDataRow(true);
			}

			/// <summary>
			/// This method gets the local LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow bound to this current instance
			/// </summary>
			/// <returns>LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow</returns>
			public virtual DataSetAdmin.InternalAndExternalNumbersViewRow GetBoundDataRow(bool applyChanges)
			{
				// The row store is indexed by m_DataRowId. The cast assumes the stored row belongs
				// to this view's table.
				var row = (DataSetAdmin.InternalAndExternalNumbersViewRow)DataRowStore.Instance[this.m_DataRowId].dataRow;

				// A detached row was removed from its table or never added, so the entry no longer
				// refers to live data. This is reported as a concurrency conflict.
				if (row.RowState == DataRowState.Detached)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TInternalAndExternalNumbersViewEntry is no longer valid.", false);
				}

				// A row already marked Deleted is returned as is. Writing to a deleted row's
				// values would throw in ADO.NET.
				if (applyChanges && row.RowState != DataRowState.Deleted) this.ExecuteChanges(ref row);

				return row;

			}

			/// <summary>
			/// This method gets the local LanvaNex.Datamanager.DataSetAdmin that's bound to the local LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow
			/// </summary>
			/// <returns>LanvaNex.Datamanager.DataSetAdmin</returns>
			public virtual DataSetAdmin GetBoundDataSet()
			{
				try
				{
					// Any failure here, such as an unknown id or a row with no table or data set,
					// is turned into the same concurrency exception.
					return (DataSetAdmin)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch (Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException(
							  "TInternalAndExternalNumbersViewEntry is no longer valid.",
							  false);
				}

			}

			/// <summary>
			/// This method gets a unbound LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow
			/// </summary>
			/// <returns>LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow</returns>
			public virtual DataSetAdmin.InternalAndExternalNumbersViewRow GetUnboundDataRow()
			{
				// A new, empty data set is built on each call. The returned row is detached and
				// tied to that throwaway table.
				var dataSet = new DataSetAdmin();

				return this.CreateDataRow(dataSet.InternalAndExternalNumbersView);

			}

			/// <summary>
			/// This method adds the current object to a local LanvaNex.Datamanager.DataSetAdmin.
			/// Use this method instead of the CreateDataRow Method, if you want the row added to a dataset.
			///  The CreateDataRow Method only creates an "Unbound" row
			/// </summary>
			/// <param name="dataSet">A LanvaNex.Datamanager.DataSetAdmin to add this TInternalAndExternalNumbersViewEntry object to</param>
			/// <returns>LanvaNex.Datamanager.DataSetAdmin.InternalAndExternalNumbersViewRow</returns>
			public virtual DataSetAdmin.InternalAndExternalNumbersViewRow AddToDataSet(ref DataSetAdmin dataSet)
			{
				// CreateDataRow only builds the row. It is attached to the table here, so it
				// becomes Added in the caller's data set.
				var dataRow = this.CreateDataRow(dataSet.InternalAndExternalNumbersView);

				dataSet.InternalAndExternalNumbersView.AddInternalAndExternalNumbersViewRow(dataRow);

				return dataRow;
			}

			public virtual void Delete()
			{
				// GetBoundDataRow() first writes this entry's values into the row and then the row
				// is deleted. For a row in Added state, Delete removes it from the table entirely.
				this.GetBoundDataRow().Delete();
			}

			/// <summary>
			/// This entry has no key fields to set.
			/// </summary>
			/// <returns>void</returns>
			public virtual void SetForeignKey()
			{
			}
		}
	}

	/// <summary>
	///This is a data transport object for transporting objects between the client and proxy.
	/// </summary>
	[DataContract]
	public class TLcrRateEnum : TEnum
	{
		/// <summary> 
		///Array of TLcrRateEntry objects that represent the DataTable contents. 
		///</summary>
		[DataMember]
		public TLcrRateEntry[] LcrRatesEntries;
		/// <summary> 
		///An array of TLcrRateEntry objects to help manage deletes of TLcrRateEntry. 
		///</summary>
		[DataMember]
		public TLcrRateEntry[] LcrRatesDeletedEntries;
		public TLcrRateEnum()
		{
		}

		/// <summary> 
		///Constructor overload. Collects an entry for each row of the table. 
		///</summary>
		/// <param name="dataSet">The current LanvaNex.Datamanager.DataSetIppbxServer holding the LcrRates table</param>
		public TLcrRateEnum(
			DataSetIppbxServer dataSet)
		{
			// Same pattern as the view enum: rows are gathered in objectList and copied into the
			// serialized array.
			for (var i = 0; i < dataSet.LcrRates.Rows.Count; i++)
				this.objectList.Add(
								   new TLcrRateEntry(dataSet.LcrRates[i]));

			this.LcrRatesEntries = new TLcrRateEntry[objectList.Count];

			for (var i = 0; i < objectList.Count; i++)
			{
				this.LcrRatesEntries[i] = (TLcrRateEntry)objectList[i];
			}

			// Empty rather than null, so UpdateDataSet and Delete can loop without a null check.
			this.LcrRatesDeletedEntries = new TLcrRateEntry[0];
		}

		/// <summary> 
		///Constructor overload. Accepts a  System.Data.DataRow[] array.  
		///Collects an entry for each row. 
		///</summary>
		/// <param name="rows">An array of System.Data.DataRow[] </param>
		public TLcrRateEnum(
			DataRow[] rows)
		{
			// Each row must be an LcrRatesRow, otherwise the cast throws InvalidCastException.
			for (var i = 0; i < rows.Length; i++)
				this.objectList.Add(
								   new TLcrRateEntry((
												  DataSetIppbxServer.
													  LcrRatesRow)rows[
														  i]));

			this.LcrRatesEntries = new TLcrRateEntry[objectList.Count];

			for (var i = 0; i < objectList.Count; i++)
			{
				this.LcrRatesEntries[i] = (TLcrRateEntry)objectList[i];
			}

			this.LcrRatesDeletedEntries = new TLcrRateEntry[0];
		}

		/// <summary> 
		///This method is used to apply data to a local dataset. 
		///</summary>
		/// <param name="ds">The local LanvaNex.Datamanager.DataSetIppbxServer to apply to</param>
		///<returns>void</returns>
		public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
		{
			// New entries, those with an empty m_DataRowId, are added. Existing ones have their
			// RateId and Enabled written through GetBoundDataRow.
			for (var i = 0; i < this.LcrRatesEntries.Length; i++)
				//If they're new add them to the dataSet
				if (this.LcrRatesEntries[i].m_DataRowId.Equals(
						 Guid.Empty))
				{
					this.LcrRatesEntries[i].AddToDataSet(
													 ref ds);
				}
				else
				{
					this.LcrRatesEntries[i].GetBoundDataRow();
				}

			// Deletes run after all adds and updates. Entries that were never bound are skipped.
			for (var i = 0; i < this.LcrRatesDeletedEntries.Length; i++)
				if (!this.LcrRatesDeletedEntries[i].
					  m_DataRowId.Equals(Guid.Empty))
				{
					this.LcrRatesDeletedEntries[i].Delete();
				}
		}

		/// <summary> 
		///Remove all the elements in this TLcrRateEnum from the data set, if they exist 
		///</summary>
		/// <returns>void</returns>
		public virtual void Delete()
		{
			// Every entry is resolved through the row store and deleted, including the deleted
			// entries, without checking for an empty id.
			for (var i = 0; i < this.LcrRatesEntries.Length; i++)
				this.LcrRatesEntries[i].Delete();

			for (var i = 0; i < this.LcrRatesDeletedEntries.Length; i++)
				this.LcrRatesDeletedEntries[i].Delete();
		}


		/// <summary> 
		///Calls SetForeignKey on every entry 
		///</summary>
		/// <returns>void</returns>
		public virtual void SetForeignKey()
		{
			for (var i = 0; i < this.LcrRatesEntries.Length; i++)
				this.LcrRatesEntries[i].SetForeignKey();
		}

		[DataContract]
		public class TLcrRateEntry
		{
			/// <summary>
			/// This field is for reference purposes locally. 
			///Instantiate new uses will be Guid.Empty.
			///Existing instances will be updated in the proxy to be a unique Guid
			/// </summary>			
			[DataMember]
			public Guid m_DataRowId;

			[DataMember]
			public int m_RateId;

			[DataMember]
			public bool m_RateId_Is_Null;

			[DataMember]
			public bool m_Enabled;

			[DataMember]
			public bool m_Enabled_Is_Null;

			public TLcrRateEntry()
			{
			}

			/// <summary>
			/// This method initializes the current instance from a data row 
			/// </summary>
			/// <param name="dataRow">Required is a LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow object to collect data from</param>
			public TLcrRateEntry(DataSetIppbxServer.LcrRatesRow dataRow)
			{
				this.Init(dataRow);
			}

			/// <summary>
			/// This method initializes the current instance from a data row 
			/// </summary>
			/// <param name="dataRow">Required is a LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow object to collect data from</param>
			/// <returns>void</returns>
			public virtual void Init(
				DataSetIppbxServer.LcrRatesRow dataRow)
			{
				// The entry is bound to its row through DataRowStore, so UpdateDataSet writes into it.
				this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				// RateId and Enabled are read without null checks, so the _Is_Null flags stay
				// false.
				this.m_RateId = dataRow.RateId;
				this.m_Enabled = dataRow.Enabled;
			}
			/// <summary>
			/// This method creates LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow object with Natural Keys already set. 
			/// This will need to be added to the table with a subsequent calling routine, usually performed by "UpdateDataset" routine
			/// </summary>
			/// <param name="dataTable">a LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesDataTable provided only to be used to call the NewLcrRatesRow method </param>
			/// <returns>LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow</returns>
			public virtual DataSetIppbxServer.LcrRatesRow CreateDataRow(DataSetIppbxServer.LcrRatesDataTable dataTable)
			{
				// The row stays detached until AddToDataSet or a caller adds it to the table.
				var row = dataTable.NewLcrRatesRow();

				row.RateId = this.m_RateId;

				row.Enabled = this.m_Enabled;

				return row;

			}

			/// <summary>
			/// This method sets a LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow 
			/// member values to the values of this TLcrRateEntry object.
			/// </summary>
			/// <param name="dataRow">a LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow to apply the values to</param>
			/// <returns>void</returns>
			internal virtual void ExecuteChanges(
				ref DataSetIppbxServer.LcrRatesRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// This method sets a LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow
			/// member values to the values of this TLcrRateEntry object.
			/// </summary>
			/// <param name="dataRow">a LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow to apply the values to</param>
			/// <returns>void</returns>
			internal virtual void ExecuteChanges(
				ref DataSetIppbxServer.LcrRatesRow dataRow,
				bool SetNull)
			{
				// The row must belong to a table inside a DataSetIppbxServer, otherwise this cast
				// throws before the try block.
				var datasetIppbxServer = (DataSetIppbxServer)dataRow.Table.
															 DataSet;

				try
				{
					// Each column is written only when it differs, so an unchanged row is not
					// marked modified. With RateId and Enabled both equal, the row state stays as
					// it was.
					if (!this.m_RateId.Equals(dataRow.RateId))
						dataRow.RateId = this.m_RateId;

					if (!this.m_Enabled.Equals(dataRow.Enabled))
						dataRow.Enabled = this.m_Enabled;

				}
				catch (Exception)
				{
					// On any failure, every pending change on the row is rolled back, including
					// the RateId written just before, and then the exception is rethrown.
					if (dataRow != null)
						dataRow.RejectChanges();
					throw;
				}

			}

			/// <summary>
			/// This method gets the local LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow bound to this current instance
			/// </summary>
			/// <returns>LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow</returns>
			public virtual DataSetIppbxServer.LcrRatesRow GetBoundDataRow()
			{
				var row =
					(DataSetIppbxServer.LcrRatesRow)DataRowStore.Instance[
														this.m_DataRowId].
														dataRow;

				// A detached row no longer belongs to a table, so the entry is reported as a
				// concurrency conflict.
				if (row.RowState == DataRowState.Detached)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException(
							  "TLcrRateEntry is no longer valid.",
							  false);
				}

				// Unlike the view entry, there is no applyChanges switch here. Any row that is not
				// deleted always receives this entry's values.
				if (row.RowState != DataRowState.Deleted)
					this.ExecuteChanges(ref row);

				return row;

			}

			/// <summary>
			/// This method gets the local LanvaNex.Datamanager.DataSetIppbxServer that's bound to the local LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow
			/// </summary>
			/// <returns>LanvaNex.Datamanager.DataSetIppbxServer</returns>
			public virtual DataSetIppbxServer GetBoundDataSet()
			{
				try
				{
					return
						(DataSetIppbxServer)DataRowStore.Instance[
												this.m_DataRowId].dataRow.
											  Table.DataSet;
				}
				catch (Exception)
				{
					// An unknown id or a row without a table or data set ends up here as the same
					// concurrency exception.
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException(
							  "TLcrRateEntry is no longer valid.", false);
				}

			}

			/// <summary>
			/// This method gets a unbound LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow
			/// </summary>
			/// <returns>LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow</returns>
			public virtual DataSetIppbxServer.LcrRatesRow GetUnboundDataRow()
			{
				// Each call builds a throwaway data set, so the returned row is detached from any
				// data set the caller holds.
				var dataSet = new DataSetIppbxServer();

				return this.CreateDataRow(dataSet.LcrRates);

			}

			/// <summary>
			/// This method adds the current object to a local LanvaNex.Datamanager.DataSetIppbxServer.
			/// Use this method instead of the CreateDataRow Method, if you want the row added to a dataset.
			///  The CreateDataRow Method only creates an "Unbound" row
			/// </summary>
			/// <param name="dataSet">A LanvaNex.Datamanager.DataSetIppbxServer to add this TLcrRateEntry object to</param>
			/// <returns>LanvaNex.Datamanager.DataSetIppbxServer.LcrRatesRow</returns>
			public virtual DataSetIppbxServer.LcrRatesRow AddToDataSet(
				ref DataSetIppbxServer dataSet)
			{
				var dataRow = this.CreateDataRow(dataSet.LcrRates);

				// Adding the row puts it in Added state. If LcrRates has a key on RateId, a
				// duplicate RateId makes this call throw.
				dataSet.LcrRates.AddLcrRatesRow(dataRow);

				return dataRow;
			}

			public virtual void Delete()
			{
				// The entry's values are written into the row before the delete. A row still in
				// Added state is removed from the table outright.
				this.GetBoundDataRow().Delete();
			}

			/// <summary>
			/// This entry has no key fields to set.
			/// </summary>
			/// <returns>void</returns>
			public virtual void SetForeignKey()
			{
			}
		}
	}
}
