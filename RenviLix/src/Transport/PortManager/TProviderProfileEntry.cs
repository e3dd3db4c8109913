using System;
using System.Data;
using System.Net.Sockets;


using LanvaNex;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.PortManager
{
	/// <summary>
	/// This transport entry hold a collection of 
	/// TProviderProfileEntry entries.
	/// 
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	public class TProviderProfileEnum : TEnum
	{
		// Entries:
		[System.Runtime.Serialization.DataMemberAttribute]
		public TProviderProfileEntry[]	ProviderProfilesEntries;
		[System.Runtime.Serialization.DataMemberAttribute]
		public TProviderProfileEntry[]	ProviderProfilesDeletedEntries;

		#region constructors

		/// <summary>
		/// The root constructor. To be used be Deserialization.
		/// </summary>
		public TProviderProfileEnum()
		{
		}

		/// <summary>
		/// Initializes the enum based on its datarows
		/// provided by a dataset.
		/// </summary>
		/// <param name="dataSet">
		/// An initilalized DataSetIppbxServer.
		/// </param>
		public TProviderProfileEnum(DataSetIppbxServer dataSet)
			:  this(dataSet, true)
		{
		}

		/// <summary>
		/// Initializes the enum based on its datarows
		/// provided by a dataset.
		/// </summary>
		/// <param name="dataSet">
		/// An initilalized DataSetIppbxServer.
		/// </param>
		/// <param name="forUpdate">
		/// When passing "false" only the datafields used
		/// in the view are copied. Otherwise all datafields
		/// are used that are known by the client.
		/// </param>
		public TProviderProfileEnum(DataSetIppbxServer dataSet, bool forUpdate)
				: base()
		{
			// The same collect-then-copy pattern as the port number enum, over the
			// ProviderProfiles table of a DataSetIppbxServer.
			DataSetIppbxServer.ProviderProfilesRow dataRow;
			TProviderProfileEntry dataEntry;

			// Insert an entry of each row 
			for (int ctr = 0; ctr < dataSet.ProviderProfiles.Rows.Count; ctr++)
			{
				dataRow = (DataSetIppbxServer.ProviderProfilesRow)
							dataSet.ProviderProfiles.Rows[ctr];
				dataEntry = new TProviderProfileEntry(dataRow,forUpdate);
				objectList.Add(dataEntry);
			}

			// Sized from objectList.Count, which must be empty when this constructor starts.
			ProviderProfilesEntries = new TProviderProfileEntry[objectList.Count];
			for (int ctr = 0; ctr < objectList.Count; ctr++)
			{
				ProviderProfilesEntries[ctr] =
							(TProviderProfileEntry)objectList[ctr];
			}

			// An empty deleted list, not null, lets UpdateDataSet and Delete loop over it
			// directly.
			ProviderProfilesDeletedEntries = new TProviderProfileEntry[0];
		}

		/// <summary>
		/// Initializes the enum based on its datarows
		/// provided by a list of rows.
		/// </summary>
		/// <param name="rows">
		/// Datarows.
		/// </param>
		public TProviderProfileEnum(DataRow[] rows)
				: base()
		{
			DataSetIppbxServer.ProviderProfilesRow dataRow;
			TProviderProfileEntry dataEntry;

			// Insert an entry of each row 
			for (int ctr = 0; ctr < rows.Length; ctr++)
			{
				// Each row must be a ProviderProfilesRow, or the cast throws InvalidCastException.
				dataRow = (DataSetIppbxServer.ProviderProfilesRow)rows[ctr];
				dataEntry = new TProviderProfileEntry(dataRow);
				objectList.Add(dataEntry);
			}

			ProviderProfilesEntries = new TProviderProfileEntry[objectList.Count];
			for (int ctr = 0; ctr < objectList.Count; ctr++)
			{
				ProviderProfilesEntries[ctr] =
							(TProviderProfileEntry)objectList[ctr];
			}

			ProviderProfilesDeletedEntries = new TProviderProfileEntry[0];
		}

		/// <summary>
		/// Initializes the enum based on its datarows
		/// provided by a list of rows.
		/// </summary>
		/// <param name="rows">
		/// Datarows.
		/// </param>
		/// <param name="forUpdate">
		/// When passing "false" only the datafields used
		/// in the view are copied. Otherwise all datafields
		/// are used that are known by the client.
		/// </param>
		public TProviderProfileEnum(DataRow[] rows, bool forUpdate)
				: base()
		{
			DataSetIppbxServer.ProviderProfilesRow dataRow;
			TProviderProfileEntry dataEntry;

			// Insert an entry of each row 
			for (int ctr = 0; ctr < rows.Length; ctr++)
			{
				dataRow = (DataSetIppbxServer.ProviderProfilesRow)rows[ctr];
				dataEntry = new TProviderProfileEntry(dataRow,forUpdate);
				objectList.Add(dataEntry);
			}

			ProviderProfilesEntries = new TProviderProfileEntry[objectList.Count];
			for (int ctr = 0; ctr < objectList.Count; ctr++)
			{
				ProviderProfilesEntries[ctr] =
							(TProviderProfileEntry)objectList[ctr];
			}

			ProviderProfilesDeletedEntries = new TProviderProfileEntry[0];
		}
		#endregion

		#region methods

		/// <summary>
		/// New entries are added as rows, bound entries overwrite their stored rows, and bound
		/// entries in the deleted list are removed, in that order.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
		{
			for (int i = 0; i < ProviderProfilesEntries.Length; i++)
			{
				// Check for new rows
				if ( ProviderProfilesEntries[i].m_DataRowId.Equals(
							System.Guid.Empty))	
					ProviderProfilesEntries[i].AddToDataSet(ref ds);
				else
					ProviderProfilesEntries[i].GetBoundDataRow();
			}

			for (int i = 0; i < ProviderProfilesDeletedEntries.Length; i++)
			{
				// Only delete rows already added to the dataset
				if ( !ProviderProfilesDeletedEntries[i].m_DataRowId.Equals(
						System.Guid.Empty) )	
				{
					ProviderProfilesDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Deletes all entries and all deleted entries of the enum.
		/// </summary>
		public virtual void Delete()
		{
			// Both lists are deleted through bound rows, so each entry needs a valid m_DataRowId.
			for (int ctr = 0; ctr < ProviderProfilesEntries.Length; ctr++)
				ProviderProfilesEntries[ctr].Delete();
			for (int ctr = 0; ctr < ProviderProfilesDeletedEntries.Length; ctr++)
				ProviderProfilesDeletedEntries[ctr].Delete();
		}

		/// <summary>
		/// Provider profiles have no parent key; the call reaches each live entry and is kept for
		/// symmetry with other enums.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int ctr = 0; ctr < ProviderProfilesEntries.Length; ctr++)
				ProviderProfilesEntries[ctr].SetForeignKey();
		}
		#endregion

		/// <summary>
		/// It may contain all data of TProviderProfileEntry
		/// contained in DataSetIppbxServer and it may represent one 
		/// row in a server side.dataset.ProviderProfiles table.
		/// 
		/// The entry represent an abstraction
		/// layer to all subordinate classes in the client-server
		/// context. It can become part of object lists or other
		/// vehicles for transporting a table, similarly to any other
		/// member of the above class.
		/// </summary>
		[System.Runtime.Serialization.DataContractAttribute()]
		public class TProviderProfileEntry
		{
			#region variables

			/// <summary>
			/// Guid.Empty means not bound to a DataRowStore row, which UpdateDataSet treats as a
			/// new entry.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.Guid	m_DataRowId;
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.Int32         m_ProviderProfileID;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool              m_ProviderProfileID_Is_Null;
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.String   m_ProviderID;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool      m_ProviderID_Is_Null;
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.String m_ProviderName;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_ProviderName_Is_Null;
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.String m_ProfileType;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_ProfileType_Is_Null;
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.Int32         m_FileID;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool              m_FileID_Is_Null;
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.String  m_Node;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool       m_Node_Is_Null;

			#endregion

			#region constructors

			/// <summary>
			/// The root constructor. To be used by class'
			/// Deserialization, too.
			/// </summary>
			public TProviderProfileEntry()
			{
			}

			/// <summary>
			/// This constructor initializes the object from a
			/// passed dataRow.
			/// </summary>
			/// <param name="dataRow">
			/// ProviderProfilesRow.
			/// </param>
			public TProviderProfileEntry(
				DataSetIppbxServer.ProviderProfilesRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// This constructor initializes the object from a
			/// passed dataRow.
			/// </summary>
			/// <param name="dataRow">
			/// ProviderProfilesRow.
			/// </param>
			/// <param name="forUpdate">
			/// When passing "false" only the datafields used
			/// in the view and primary keys are copied. Otherwise
			/// all datafields in the row are copied.
			/// </param>
			public TProviderProfileEntry(
				DataSetIppbxServer.ProviderProfilesRow dataRow,
				bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			#endregion

			#region methods
			public virtual void Init(
				DataSetIppbxServer.ProviderProfilesRow dataRow)
			{
				Init(dataRow,true);
			}

			/// <summary>
			/// This initializes the object from a
			/// passed dataRow.
			/// </summary>
			/// <param name="dataRow">
			/// ProviderProfilesRow.
			/// </param>
			/// <param name="forUpdate">
			/// When passing "false" only the datafields used
			/// in the view and primary keys are copied. Otherwise
			/// all datafields in the row are copied.
			/// </param>
			public virtual void Init(
				DataSetIppbxServer.ProviderProfilesRow dataRow,
				bool forUpdate)
			{
				// With forUpdate the entry is bound to its row; without it the entry is unbound.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = System.Guid.Empty;

				// The columns are read without null checks and the _Is_Null flags are not set
				// here, so every column read must hold a value.
				m_ProviderProfileID = dataRow.ProviderProfileID;
				m_ProviderID = dataRow.ProviderID;
				m_ProviderName = dataRow.ProviderName;
				m_ProfileType = dataRow.ProfileType;
				m_FileID = dataRow.FileID;
				m_Node = dataRow.Node;
			}

			/// <summary>
			/// Creates a new dataRow from the
			/// entry for the provided dataset.
			/// </summary>
			/// <param name="dataTable">
			/// Initilalized DataSetIppbxServer.ProviderProfilesDataTable.
			/// </param>
			/// <returns>
			/// The new dataRow, not yet added to the table.
			/// </returns>
			public virtual DataSetIppbxServer.ProviderProfilesRow
				CreateDataRow(
				DataSetIppbxServer.ProviderProfilesDataTable dataTable)
			{
				DataSetIppbxServer.ProviderProfilesRow dataRow;
				
				// ProviderProfileID is not written, so the new row keeps whatever the table
				// supplies for it.
				dataRow = dataTable.NewProviderProfilesRow();
				dataRow.ProviderID = m_ProviderID;
				dataRow.ProviderName = m_ProviderName;
				dataRow.ProfileType = m_ProfileType;
				dataRow.FileID = m_FileID;
				dataRow.Node = m_Node;
				return(dataRow);
			}

			/// <summary>
			/// This version executes bindingless changes to the 
			/// datarow.
			/// </summary>
			/// <param name="dataRow">
			/// ProviderProfilesRow.
			/// </param>
			internal virtual void ExecuteChanges(ref
				DataSetIppbxServer.ProviderProfilesRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// This version executes bindingless changes to the
			/// datarow.
			/// </summary>
			/// <param name="dataRow">
			/// ProviderProfilesRow.
			/// </param>
			/// <param name="SetNull">
			/// Not used for this entry.
			/// </param>
			internal virtual void ExecuteChanges(ref
				DataSetIppbxServer.ProviderProfilesRow dataRow,
				bool SetNull)
			{
				DataSetIppbxServer ds  =
					(DataSetIppbxServer)dataRow.Table.DataSet;
				try
				{
					// Fields are written only when they differ; unlike the port number entry, no
					// field here is cleared to null, so SetNull has no effect.
					if ( !m_ProviderID.Equals(dataRow.ProviderID) )
						dataRow.ProviderID = m_ProviderID;

					if ( !m_ProviderName.Equals(dataRow.ProviderName) )
						dataRow.ProviderName = m_ProviderName;

					if ( !m_ProfileType.Equals(dataRow.ProfileType) )
						dataRow.ProfileType = m_ProfileType;

					if ( !m_FileID.Equals(dataRow.FileID) )
						dataRow.FileID = m_FileID;

					if ( !m_Node.Equals(dataRow.Node) )
						dataRow.Node = m_Node;
				}
				catch ( System.Exception )
				{
					// On any failure the row is returned to its last accepted values before the
					// exception is rethrown.
					if ( dataRow != null )
						dataRow.RejectChanges();
					throw;
				}
			}

			/// <summary>
			/// Finds the m_DataRowId in DataRowStore's internal table and
			/// updates the found dataRow with the current entry's
			/// content.
			/// 
			/// MIND THAT ALL FUNCTIONS IN THIS SECTION ARE ONLY USED
			/// AT THE SERVER SIDE, WITH REFERENCE TO ITS DATASET,
			/// AND TO THE SAME ROW DURING THE CURRENTLY RUNNING TRANSACTION!
			/// </summary>
			/// <returns>
			/// The bound datarow.
			/// </returns>
			public virtual DataSetIppbxServer.ProviderProfilesRow GetBoundDataRow()
			{
				return(GetBoundDataRow(true));
			}

			/// <summary>
			/// Finds the m_DataRowId in DataRowStore's internal table the
			/// and returns datarow. Depending on "applyChanges", the
			/// data in the datarow is modified by the content of the
			/// entry before returning it.
			/// </summary>
			/// <param name="applyChanges">
			///  "true" for updating the row's or "false" for just returning
			/// the row without maodification.
			/// </param>
			/// <returns>
			/// The bound datarow or throws SDBConcurrencyException if row
			/// is Detached.
			/// </returns>
			public virtual DataSetIppbxServer.ProviderProfilesRow GetBoundDataRow(
				bool applyChanges)
			{
				DataSetIppbxServer.ProviderProfilesRow dataRow;

				// The lookup depends on the DataRowStore entry registered for m_DataRowId during
				// the running server transaction.
				dataRow = (DataSetIppbxServer.ProviderProfilesRow)
					DataRowStore.Instance[m_DataRowId].dataRow;

				// A detached row is no longer in any table and is reported as a concurrency
				// conflict.
				if ( dataRow.RowState == DataRowState.Detached )
						throw new SDBConcurrencyException(
							"TProviderProfileEntry is no longer valid.", false);
				// Changes are not applied to a row already marked Deleted.
				if ( applyChanges && dataRow.RowState != DataRowState.Deleted )
					ExecuteChanges(ref dataRow);
				return(dataRow);
			}

			/// <summary>
			/// Finds the m_DataRowId in DataRowStore's internal table and
			/// returns the dataset containing thr datarow.
			/// </summary>
			/// <returns>
			/// The bound dataset.
			/// </returns>
			public virtual DataSetIppbxServer GetBoundDataSet()
			{
				try
				{
					// Any failure during lookup or cast becomes the same concurrency exception
					// that GetBoundDataRow uses.
					return((DataSetIppbxServer)
						DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet);
				}
				catch ( System.Exception )
				{
					throw new SDBConcurrencyException(
							"TProviderProfileEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// Creates a new dataset and a ProviderProfilesTable
			/// within the set from the current entry's content.
			/// 
			/// This function is only to be used in rare cases where
			/// it is not certain whether a datarow with all its attributes
			/// already exists at all. Otherwise, you should prefer
			/// "GetBoundDataRow()".
			/// </summary>
			/// <returns>
			/// The newly created dataRow.
			/// </returns>
			public virtual DataSetIppbxServer.ProviderProfilesRow GetUnboundDataRow()
			{
				// The returned row belongs to a new, private data set and is never added to a
				// table.
				DataSetIppbxServer dataSet = new
						DataSetIppbxServer();
				return(CreateDataRow(dataSet.ProviderProfiles));
			}

			/// <summary>
			/// Creates a dataRow from the member's content, specified by
			/// argument "dataSet", and adds the dtarow to the dataset.
			/// </summary>
			/// <returns>
			/// The added datarow.
			/// </returns>
			public virtual DataSetIppbxServer.ProviderProfilesRow AddToDataSet(ref
				DataSetIppbxServer dataSet)
			{
				DataSetIppbxServer.ProviderProfilesRow dataRow;

				// Adding puts the row in state Added and runs the table constraints, which may
				// throw.
				dataRow = CreateDataRow(dataSet.ProviderProfiles);
				dataSet.ProviderProfiles.AddProviderProfilesRow(dataRow);
				return(dataRow);
			}


			/// <summary>
			/// The entry's values are applied to the bound row first and the row is then marked
			/// deleted; a detached row throws.
			/// </summary>
			public virtual void Delete()
			{
				DataSetIppbxServer.ProviderProfilesRow dataRow;

				dataRow = GetBoundDataRow();
				dataRow.Delete();
			}

			/// <summary>
			/// Nothing to set, since provider profiles carry no foreign key in this entry.
			/// </summary>
			public virtual void SetForeignKey()
			{
			}
			#endregion
		}
	}
}
