using System;
using System.Data;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.Admin
{
	/// <summary>
	/// Transport class for Members of table admin.AutomaticRoutingTableAdminView
	/// </summary>
	[DataContract]
	public class TAutomaticRoutingTableAdminViewEnum: TEnum
	{
		/// <summary>
		/// Holds the enumeration of TAutomaticRoutingTableAdminViewEntry transport objects
		/// </summary>
		[DataMember]
		public TAutomaticRoutingTableAdminViewEntry[] AutomaticRoutingTableAdminViewEntries;

		/// <summary>
		/// Holds the enumeration of all deleted TAutomaticRoutingTableAdminViewEntry transport objects
		/// </summary>
		[DataMember]
		public TAutomaticRoutingTableAdminViewEntry[] AutomaticRoutingTableAdminViewDeletedEntries;

		/// <summary>
		/// Constructor for TAutomaticRoutingTableAdminViewEnum
		/// </summary>
		public TAutomaticRoutingTableAdminViewEnum()
		{
		}

		/// <summary>
		/// Constructor for TAutomaticRoutingTableAdminViewEnum
		/// </summary>
		/// <param name="dataSet"></param>
		public TAutomaticRoutingTableAdminViewEnum(DataSetAdmin dataSet) : this(dataSet, true)
		{
		}

		/// <summary>
		/// Constructor for TAutomaticRoutingTableAdminViewEnum
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="forUpdate"></param>
		public TAutomaticRoutingTableAdminViewEnum(DataSetAdmin dataSet, bool forUpdate)
		{
			// Each row becomes one entry in table order, so the entry array index matches the row
			// index of the table at the time of the call. An empty table yields an empty array,
			// never null.
			for (int i = 0; i < dataSet.AutomaticRoutingTableAdminView.Rows.Count; i++)
			{
				objectList.Add(new TAutomaticRoutingTableAdminViewEntry((DataSetAdmin.AutomaticRoutingTableAdminViewRow)dataSet.AutomaticRoutingTableAdminView.Rows[i], forUpdate));
			}
			AutomaticRoutingTableAdminViewEntries = new TAutomaticRoutingTableAdminViewEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				AutomaticRoutingTableAdminViewEntries[i] = (TAutomaticRoutingTableAdminViewEntry)objectList[i];
			}
			// Deleted entries always start empty here; only a client fills this array before
			// sending the object back to UpdateDataSet.
			AutomaticRoutingTableAdminViewDeletedEntries = new TAutomaticRoutingTableAdminViewEntry[0];
		}

		/// <summary>
		/// Constructor for TAutomaticRoutingTableAdminViewEnum.
		/// </summary>
		/// <param name="rows"></param>
		public TAutomaticRoutingTableAdminViewEnum(DataRow[] rows)
		{
			// Every row must be an AutomaticRoutingTableAdminViewRow or the cast throws
			// InvalidCastException before any array is built.
			for (int i = 0; i < rows.Length; i++)
			{
				objectList.Add(new TAutomaticRoutingTableAdminViewEntry((DataSetAdmin.AutomaticRoutingTableAdminViewRow)rows[i]));
			}
			AutomaticRoutingTableAdminViewEntries = new TAutomaticRoutingTableAdminViewEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				AutomaticRoutingTableAdminViewEntries[i] = (TAutomaticRoutingTableAdminViewEntry)objectList[i];
			}
			AutomaticRoutingTableAdminViewDeletedEntries = new TAutomaticRoutingTableAdminViewEntry[0];
		}

		/// <summary>
		/// Constructor for TAutomaticRoutingTableAdminViewEnum
		/// </summary>
		/// <param name="rows"></param>
		/// <param name="forUpdate"></param>
		public TAutomaticRoutingTableAdminViewEnum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				objectList.Add(new TAutomaticRoutingTableAdminViewEntry((DataSetAdmin.AutomaticRoutingTableAdminViewRow)rows[i], forUpdate));
			}
			AutomaticRoutingTableAdminViewEntries = new TAutomaticRoutingTableAdminViewEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				AutomaticRoutingTableAdminViewEntries[i] = (TAutomaticRoutingTableAdminViewEntry)objectList[i];
			}
			AutomaticRoutingTableAdminViewDeletedEntries = new TAutomaticRoutingTableAdminViewEntry[0];
		}

		/// <summary>
		/// Transfers all data that is stored in transport objects to table data set.
		/// </summary>
		/// <param name="ds">Data set to add to</param>
		public virtual void UpdateDataSet(ref DataSetAdmin ds)
		{
			// Entries with an empty row id are new and get appended to ds; all others are looked
			// up in DataRowStore, and GetBoundDataRow copies their changed values onto the stored
			// row.
			for (int i = 0; i < AutomaticRoutingTableAdminViewEntries.Length; i++)
			{
				if (AutomaticRoutingTableAdminViewEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					AutomaticRoutingTableAdminViewEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// The returned row is not needed; the call is made for its side effect of
					// writing the member values into the bound row.
					AutomaticRoutingTableAdminViewEntries[i].GetBoundDataRow();
				}
			}
			// A deleted entry with an empty row id was never stored, so there is no row to mark
			// deleted and it is skipped.
			for (int i = 0; i < AutomaticRoutingTableAdminViewDeletedEntries.Length; i++)
			{
				if (!AutomaticRoutingTableAdminViewDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					AutomaticRoutingTableAdminViewDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Delete all Entries
		/// </summary>
		public virtual void Delete()
		{
			// Unlike UpdateDataSet, no empty-id check is made, so every entry here must be bound
			// or the lookup in DataRowStore is reached with Guid.Empty.
			for (int i = 0; i < AutomaticRoutingTableAdminViewEntries.Length; i++)
			{
				AutomaticRoutingTableAdminViewEntries[i].Delete();
			}
			for (int i = 0; i < AutomaticRoutingTableAdminViewDeletedEntries.Length; i++)
			{
				AutomaticRoutingTableAdminViewDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Set foreign key 
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < AutomaticRoutingTableAdminViewEntries.Length; i++)
			{
				AutomaticRoutingTableAdminViewEntries[i].SetForeignKey();
			}
		}


		/// <summary>
		/// Transport class for table entry of table admin.automaticroutingtableadminview
		/// </summary>
		[DataContract]
		public class TAutomaticRoutingTableAdminViewEntry
		{
			/// <summary>
			/// Id of a data row.
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;
			[DataMember]
			public string m_MasterServer;
			[DataMember]
			public bool m_MasterServer_Is_Null;
			[DataMember]
			public string m_Name;
			[DataMember]
			public bool m_Name_Is_Null;
			[DataMember]
			public int m_Hops;
			[DataMember]
			public bool m_Hops_Is_Null;
			[DataMember]
			public int m_PortID;
			[DataMember]
			public bool m_PortID_Is_Null;
			[DataMember]
			public int m_PortBundleID;
			[DataMember]
			public bool m_PortBundleID_Is_Null;

			/// <summary>
			/// Constructor for TAutomaticRoutingTableAdminViewEntry
			/// </summary>
			public TAutomaticRoutingTableAdminViewEntry()
			{
			}

			/// <summary>
			/// Constructor for TAutomaticRoutingTableAdminViewEntry
			/// </summary>
			/// <param name="dataRow">A DataRow with valid member id(s)</param>
			public TAutomaticRoutingTableAdminViewEntry(DataSetAdmin.AutomaticRoutingTableAdminViewRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// Constructor for TAutomaticRoutingTableAdminViewEntry
			/// </summary>
			/// <param name="dataRow">A DataRow with valid member id(s)</param>
			/// <param name="forUpdate"></param>
			public TAutomaticRoutingTableAdminViewEntry(DataSetAdmin.AutomaticRoutingTableAdminViewRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}

			/// <summary>
			/// Initialization.
			/// </summary>
			/// <param name="dataRow"></param>
			public virtual void Init(DataSetAdmin.AutomaticRoutingTableAdminViewRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// Initialization.
			/// </summary>
			/// <param name="dataRow"></param>
			/// <param name="forUpdate"></param>
			public virtual void Init(DataSetAdmin.AutomaticRoutingTableAdminViewRow dataRow, bool forUpdate)
			{
				// The row id is reset to empty even when built from a stored row, so UpdateDataSet
				// treats such an entry as new unless the caller sets m_DataRowId afterwards.
				m_DataRowId = Guid.Empty;
				// MasterServer, Hops, PortID and PortBundleID are read without a null check and
				// their _Is_Null flags stay false; only Name carries its null state.
				m_MasterServer = dataRow.MasterServer;
				m_Name_Is_Null = dataRow.IsNameNull();
				if (!dataRow.IsNameNull())
				{
					m_Name = dataRow.Name;
				}
				// The forUpdate flag is not read in this method; both overloads fill the same
				// members.
				m_Hops = dataRow.Hops;
				m_PortID = dataRow.PortID;
				m_PortBundleID = dataRow.PortBundleID;
			}

			/// <summary>
			/// Create a new data row from member values.
			/// </summary>
			/// <param name="dataTable">The member table to create the data from</param>
			/// <returns></returns>
			public virtual DataSetAdmin.AutomaticRoutingTableAdminViewRow CreateDataRow(DataSetAdmin.AutomaticRoutingTableAdminViewDataTable dataTable)
			{
				DataSetAdmin.AutomaticRoutingTableAdminViewRow dataRow = dataTable.NewAutomaticRoutingTableAdminViewRow();
				// Name is not written to the new row, so a new row keeps the column default for
				// Name whatever m_Name holds.
				dataRow.MasterServer = m_MasterServer;
				dataRow.Hops = m_Hops;
				dataRow.PortID = m_PortID;
				dataRow.PortBundleID = m_PortBundleID;
				return dataRow;
			}

			/// <summary>
			/// Execute changes.
			/// </summary>
			/// <param name="dataRow"></param>
			internal virtual void ExecuteChanges(ref DataSetAdmin.AutomaticRoutingTableAdminViewRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Execute changes.
			/// </summary>
			/// <param name="dataRow"></param>
			/// <param name="SetNull"> </param>
			internal virtual void ExecuteChanges(ref DataSetAdmin.AutomaticRoutingTableAdminViewRow dataRow, bool SetNull)
			{
				DataSetAdmin dataSet = (DataSetAdmin)dataRow.Table.DataSet;
				try
				{
					// Each column is assigned only when it differs, so unchanged columns do not
					// raise change events. m_MasterServer must not be null here, since Equals is
					// called on it.
					if (!m_MasterServer.Equals(dataRow.MasterServer)) dataRow.MasterServer = m_MasterServer;
					if (!m_Hops.Equals(dataRow.Hops)) dataRow.Hops = m_Hops;
					if (!m_PortID.Equals(dataRow.PortID)) dataRow.PortID = m_PortID;
					if (!m_PortBundleID.Equals(dataRow.PortBundleID)) dataRow.PortBundleID = m_PortBundleID;
				}
				catch (Exception)
				{
					// On any failure all pending changes of the row are undone, including edits
					// made before this call, and the exception is passed on.
					if (dataRow != null) dataRow.RejectChanges();
					throw;
				}
			}

			/// <summary>
			/// Update data source with members
			/// </summary>
			/// <returns></returns>
			public virtual DataSetAdmin.AutomaticRoutingTableAdminViewRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}

			/// <summary>
			/// Update data source with members
			/// </summary>
			/// <param name="applyChanges">Indicated whether to apply changes</param>
			/// <returns></returns>
			public virtual DataSetAdmin.AutomaticRoutingTableAdminViewRow GetBoundDataRow(bool applyChanges)
			{
				DataSetAdmin.AutomaticRoutingTableAdminViewRow tmpDataRow =
					(DataSetAdmin.AutomaticRoutingTableAdminViewRow)DataRowStore.Instance[m_DataRowId].dataRow;
				// A detached row has been removed from its table, so the entry can no longer be
				// written back and a concurrency error is raised instead.
				if (tmpDataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TAutomaticRoutingTableAdminViewEntry is no longer valid.", false);
				}
				// Rows already marked deleted are returned as they are; writing values into them
				// would throw.
				if (applyChanges && (tmpDataRow.RowState != DataRowState.Deleted)) ExecuteChanges(ref tmpDataRow);
				return tmpDataRow;
			}

			/// <summary>
			/// Get data set
			/// </summary>
			/// <returns></returns>
			public virtual DataSetAdmin GetBoundDataSet()
			{
				DataSetAdmin dataSet;
				try
				{
					// Any failure of the lookup, such as an unknown id or a row without a table,
					// is reported as the same concurrency error.
					dataSet = (DataSetAdmin)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
				}
				catch (Exception)
				{
					throw new SDBConcurrencyException("TAutomaticRoutingTableAdminViewEntry is no longer valid.", false);
				}
				return dataSet;
			}

			/// <summary>
			/// Get an unbound data row to create new data.
			/// </summary>
			/// <returns></returns>
			public virtual DataSetAdmin.AutomaticRoutingTableAdminViewRow GetUnboundDataRow()
			{
				// The row belongs to a fresh, otherwise empty data set and is never added to its
				// table, so it stays detached.
				DataSetAdmin dataSet = new DataSetAdmin();
				return CreateDataRow(dataSet.AutomaticRoutingTableAdminView);
			}

			/// <summary>
			/// Adds a new row to the dataset.
			/// </summary>
			/// <param name="dataSet">Dataset to add this member to.</param>
			/// <returns>Newly created data row</returns>
			public virtual DataSetAdmin.AutomaticRoutingTableAdminViewRow AddToDataSet(ref DataSetAdmin dataSet)
			{
				DataSetAdmin.AutomaticRoutingTableAdminViewRow
					dataRow = CreateDataRow(dataSet.AutomaticRoutingTableAdminView);
				dataSet.AutomaticRoutingTableAdminView.AddAutomaticRoutingTableAdminViewRow(dataRow);
				return dataRow;
			}

			/// <summary>
			/// Marks this member as deleted.
			/// </summary>
			public virtual void Delete()
			{
				// Delete goes through GetBoundDataRow(), which first writes the member values into
				// the row before marking it deleted.
				GetBoundDataRow().Delete();
			}

			/// <summary>
			/// Set foreign key 
			/// </summary>
			public virtual void SetForeignKey()
			{
			}
		}
	}
}
