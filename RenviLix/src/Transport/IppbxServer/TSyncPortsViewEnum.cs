/*
 * Wraps the rows of the SyncPortsView table of a DataSetSyncManager in serializable
 * TSyncPortsViewEntry objects and writes edits back. Constructors copy each row into an entry,
 * bound to its row through a DataRowStore Guid or unbound with Guid.Empty. UpdateDataSet adds
 * unbound entries as new rows, pushes differing values into bound rows and deletes bound rows from
 * the deleted list. All eight columns are copied as plain values in both directions, so the
 * _Is_Null flags carry no information here.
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
	/// RedialItems-style container: constructors fill SyncPortsViewEntries and set
	/// SyncPortsViewDeletedEntries to an empty array, never null.
	/// </summary>
	[DataContractAttribute()]
	public class TSyncPortsViewEnum : TEnum
	{
		[DataMemberAttribute()]
		public TSyncPortsViewEntry[] SyncPortsViewEntries;
		[DataMemberAttribute()]
		public TSyncPortsViewEntry[] SyncPortsViewDeletedEntries;

		/// <summary>
		/// Both arrays stay null until assigned or deserialized, so the loop methods would
		/// dereference null before that.
		/// </summary>
		public TSyncPortsViewEnum() : base()
		{
		}



		public TSyncPortsViewEnum(DataSetSyncManager dataSet) : this(dataSet, true)
		{
		}


		public TSyncPortsViewEnum(DataSetSyncManager dataSet, bool forUpdate) : base()
		{
			int i = 0;


			// Every row must be a SyncPortsViewRow or the cast throws. With forUpdate false the
			// entries are unbound and UpdateDataSet later adds them as new rows.
			for (i = 0; (i < dataSet.SyncPortsView.Rows.Count); i = (i + 1)) {
				objectList.Add(new TSyncPortsViewEntry(((DataSetSyncManager.SyncPortsViewRow)(dataSet.SyncPortsView.Rows[i])), forUpdate));
			}

			SyncPortsViewEntries = new TSyncPortsViewEntry[objectList.Count];
			for (i = 0; (i < objectList.Count); i = (i + 1)) {
				SyncPortsViewEntries[i] = ((TSyncPortsViewEntry)(objectList[i]));
			}

			SyncPortsViewDeletedEntries = new TSyncPortsViewEntry[0];
		}


		public TSyncPortsViewEnum(System.Data.DataRow[] rows) : base()
		{
			int i = 0;


			// The single-argument entry constructor binds each entry, matching forUpdate true.
			for (i = 0; (i < rows.Length); i = (i + 1)) {
				objectList.Add(new TSyncPortsViewEntry(((DataSetSyncManager.SyncPortsViewRow)(rows[i]))));
			}

			SyncPortsViewEntries = new TSyncPortsViewEntry[objectList.Count];
			for (i = 0; (i < objectList.Count); i = (i + 1)) {
				SyncPortsViewEntries[i] = ((TSyncPortsViewEntry)(objectList[i]));
			}

			SyncPortsViewDeletedEntries = new TSyncPortsViewEntry[0];
		}


		public TSyncPortsViewEnum(System.Data.DataRow[] rows, bool forUpdate) : base()
		{
			int i = 0;


			for (i = 0; (i < rows.Length); i = (i + 1)) {
				objectList.Add(new TSyncPortsViewEntry(((DataSetSyncManager.SyncPortsViewRow)(rows[i])), forUpdate));
			}

			SyncPortsViewEntries = new TSyncPortsViewEntry[objectList.Count];
			for (i = 0; (i < objectList.Count); i = (i + 1)) {
				SyncPortsViewEntries[i] = ((TSyncPortsViewEntry)(objectList[i]));
			}

			SyncPortsViewDeletedEntries = new TSyncPortsViewEntry[0];
		}


		/// <summary>
		/// Example: an entry with Guid.Empty is appended to ds.SyncPortsView. A bound entry is
		/// written back into its stored row, which may sit in another dataset.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetSyncManager ds)
		{
			int i = 0;


			for (i = 0; (i < SyncPortsViewEntries.Length); i = (i + 1)) {
				if (SyncPortsViewEntries[i].m_DataRowId.Equals(System.Guid.Empty)) {
					SyncPortsViewEntries[i].AddToDataSet(ref ds);
				}
				else {
					SyncPortsViewEntries[i].GetBoundDataRow();
				}
			}

			// Only deleted entries that were bound have a row to delete.
			for (i = 0; (i < SyncPortsViewDeletedEntries.Length); i = (i + 1)) {
				if ((SyncPortsViewDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty) == false)) {
					SyncPortsViewDeletedEntries[i].Delete();
				}
			}
		}


		/// <summary>
		/// Calls Delete on every entry in both arrays, bound or not. Each call looks up the stored
		/// row by m_DataRowId, applies pending values and then deletes the row.
		/// </summary>
		public virtual void Delete()
		{
			int i = 0;


			for (i = 0; (i < SyncPortsViewEntries.Length); i = (i + 1)) {
				SyncPortsViewEntries[i].Delete();
			}

			for (i = 0; (i < SyncPortsViewDeletedEntries.Length); i = (i + 1)) {
				SyncPortsViewDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Visits only current entries; the entry method has an empty body.
		/// </summary>
		public virtual void SetForeignKey()
		{
            for(int i=0; i<SyncPortsViewEntries.Length; i++)
            {
                SyncPortsViewEntries[i].SetForeignKey();
            }

        }




		/// <summary>
		/// Flat, data-contract copy of one SyncPortsView row, tied to it only by m_DataRowId.
		/// </summary>
		[DataContractAttribute()]
		public class TSyncPortsViewEntry
		{


			/// <summary>
			/// Key into DataRowStore.Instance. Guid.Empty makes UpdateDataSet add the entry as a
			/// new row.
			/// </summary>
			[DataMemberAttribute()]
			public System.Guid m_DataRowId;

			[DataMemberAttribute()]
			public int m_PortID;

			/// <summary>
			/// No method in the entry sets or reads any of the _Is_Null flags, so they keep
			/// whatever value they receive from outside.
			/// </summary>
			[DataMemberAttribute()]
			public bool m_PortID_Is_Null;

			[DataMemberAttribute()]
			public int m_ConnectedIpPbxID;

			[DataMemberAttribute()]
			public bool m_ConnectedIpPbxID_Is_Null;

			[DataMemberAttribute()]
			public int m_Hops;

			[DataMemberAttribute()]
			public bool m_Hops_Is_Null;

			[DataMemberAttribute()]
			public long m_Timestamp;

			[DataMemberAttribute()]
			public bool m_Timestamp_Is_Null;

			[DataMemberAttribute()]
			public int m_RoutingIpPbxID;

			[DataMemberAttribute()]
			public bool m_RoutingIpPbxID_Is_Null;

			[DataMemberAttribute()]
			public int m_SiteConnectionType;

			[DataMemberAttribute()]
			public bool m_SiteConnectionType_Is_Null;

			[DataMemberAttribute()]
			public int m_SyncDataType;

			[DataMemberAttribute()]
			public bool m_SyncDataType_Is_Null;

			[DataMemberAttribute()]
			public int m_TransportDataType;

			[DataMemberAttribute()]
			public bool m_TransportDataType_Is_Null;


			public TSyncPortsViewEntry()
			{
			}


			public TSyncPortsViewEntry(DataSetSyncManager.SyncPortsViewRow dataRow)
			{
				Init(dataRow, true);
			}


			public TSyncPortsViewEntry(DataSetSyncManager.SyncPortsViewRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}

			public virtual void Init(DataSetSyncManager.SyncPortsViewRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// With forUpdate the entry is bound to its row. All fields are copied without null checks, so a null
			/// column throws and every null flag stays false.
			/// </summary>
			public virtual void Init(DataSetSyncManager.SyncPortsViewRow dataRow, bool forUpdate)
			{

				// Add stores the row and returns the Guid that later lookups use.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = System.Guid.Empty;

				m_PortID = dataRow.PortID;
				m_ConnectedIpPbxID = dataRow.ConnectedIpPbxID;
				m_Hops = dataRow.Hops;
				m_Timestamp = dataRow.Timestamp;
				m_RoutingIpPbxID = dataRow.RoutingIpPbxID;
				m_SiteConnectionType = dataRow.SiteConnectionType;
				m_SyncDataType = dataRow.SyncDataType;
				m_TransportDataType = dataRow.TransportDataType;
			}


			/// <summary>
			/// Sets all eight columns, including PortID, on a detached row; the table is unchanged
			/// until AddToDataSet adds it.
			/// </summary>
			public virtual DataSetSyncManager.SyncPortsViewRow CreateDataRow(DataSetSyncManager.SyncPortsViewDataTable dataTable)
			{
				DataSetSyncManager.SyncPortsViewRow dataRow = dataTable.NewSyncPortsViewRow();


				dataRow.PortID = m_PortID;
				dataRow.ConnectedIpPbxID = m_ConnectedIpPbxID;
				dataRow.Hops = m_Hops;
				dataRow.Timestamp = m_Timestamp;
				dataRow.RoutingIpPbxID = m_RoutingIpPbxID;
				dataRow.SiteConnectionType = m_SiteConnectionType;
				dataRow.SyncDataType = m_SyncDataType;
				dataRow.TransportDataType = m_TransportDataType;
				return dataRow;
			}


			internal virtual void ExecuteChanges(ref DataSetSyncManager.SyncPortsViewRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}


			/// <summary>
			/// Writes a column only when its value differs from the entry. SetNull has no effect
			/// because no column is ever set to null here.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetSyncManager.SyncPortsViewRow dataRow, bool SetNull)
			{
				DataSetSyncManager existingDataSet = ((DataSetSyncManager)(dataRow.Table.DataSet));

				try
				{



					// Example: entry Hops 3 and row Hops 2 writes 3. If both are 3, nothing is
					// assigned.
					if (m_PortID.Equals(dataRow.PortID) == false) {
						dataRow.PortID = m_PortID;
					}
					if (m_ConnectedIpPbxID.Equals(dataRow.ConnectedIpPbxID) == false) {
						dataRow.ConnectedIpPbxID = m_ConnectedIpPbxID;
					}
					if (m_Hops.Equals(dataRow.Hops) == false) {
						dataRow.Hops = m_Hops;
					}
					if (m_Timestamp.Equals(dataRow.Timestamp) == false) {
						dataRow.Timestamp = m_Timestamp;
					}
					if (m_RoutingIpPbxID.Equals(dataRow.RoutingIpPbxID) == false) {
						dataRow.RoutingIpPbxID = m_RoutingIpPbxID;
					}
					if (m_SiteConnectionType.Equals(dataRow.SiteConnectionType) == false) {
						dataRow.SiteConnectionType = m_SiteConnectionType;
					}
					if (m_SyncDataType.Equals(dataRow.SyncDataType) == false) {
						dataRow.SyncDataType = m_SyncDataType;
					}
					if (m_TransportDataType.Equals(dataRow.TransportDataType) == false) {
						dataRow.TransportDataType = m_TransportDataType;
					}
				}
				catch (System.Exception ex) {
					// Reverts every column of the row to its last accepted values, not only this
					// call's writes, before rethrowing.
					if ((dataRow != null)) {
						dataRow.RejectChanges();
					}
					throw;
				}
			}


			public virtual DataSetSyncManager.SyncPortsViewRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}


			/// <summary>
			/// Detached rows raise SDBConcurrencyException. Deleted rows are returned untouched,
			/// because writing to them would throw.
			/// </summary>
			public virtual DataSetSyncManager.SyncPortsViewRow GetBoundDataRow(bool applyChanges)
			{
				DataSetSyncManager.SyncPortsViewRow dataRow = ((DataSetSyncManager.SyncPortsViewRow)(DataRowStore.Instance[m_DataRowId].dataRow));

				if ((dataRow.RowState == System.Data.DataRowState.Detached)) {
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TSyncPortsViewEntry is no longer valid.", false);
				}

				if ((applyChanges && (dataRow.RowState != System.Data.DataRowState.Deleted))) {
					ExecuteChanges(ref dataRow);
				}

				return dataRow;
			}



			/// <summary>
			/// Any failure in the lookup chain surfaces as the same concurrency exception, and the
			/// original is discarded.
			/// </summary>
			public virtual DataSetSyncManager GetBoundDataSet()
			{
				try
				{
					return ((DataSetSyncManager)(DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet));
				}
				catch (System.Exception ex)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TSyncPortsViewEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// Creates the row in a fresh DataSetSyncManager without adding it, so it stays
			/// detached.
			/// </summary>
			public virtual DataSetSyncManager.SyncPortsViewRow GetUnboundDataRow()
			{
				DataSetSyncManager dataSet = new DataSetSyncManager();

				return CreateDataRow(dataSet.SyncPortsView);
			}

			/// <summary>
			/// The entry stays unbound, since m_DataRowId is not updated with the new row.
			/// </summary>
			public virtual DataSetSyncManager.SyncPortsViewRow AddToDataSet(ref DataSetSyncManager dataSet)
			{
				DataSetSyncManager.SyncPortsViewRow dataRow = CreateDataRow(dataSet.SyncPortsView);
				dataSet.SyncPortsView.AddSyncPortsViewRow(dataRow);
				return dataRow;
			}

			/// <summary>
			/// Applies pending values through GetBoundDataRow(), then deletes. In ADO.NET an Added
			/// row becomes detached and other rows are marked Deleted.
			/// </summary>
			public virtual void Delete()
			{
				GetBoundDataRow().Delete();
			}
            /// <summary>
            /// Has an empty body; TSyncPortsViewEnum.SetForeignKey calls it once per current entry.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }
    }
}
