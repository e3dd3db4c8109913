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
	/// TPortPublicNumberEntry entries.
	/// 
	/// </summary>
	[System.Runtime.Serialization.DataContractAttribute()]
	public class TPortPublicNumberEnum : TEnum
	{
		// Entries:
		[System.Runtime.Serialization.DataMemberAttribute]
		public TPortPublicNumberEntry[]	PortPublicNumbersEntries;
		[System.Runtime.Serialization.DataMemberAttribute]
		public TPortPublicNumberEntry[]	PortPublicNumbersDeletedEntries;

		#region constructors

		/// <summary>
		/// The root constructor. To be used be Deserialization.
		/// </summary>
		public TPortPublicNumberEnum()
		{
		}

		/// <summary>
		/// Initializes the enum based on its datarows
		/// provided by a dataset.
		/// </summary>
		/// <param name="dataSet">
		/// An initilalized DataSetPortManager.
		/// </param>
		public TPortPublicNumberEnum(DataSetPortManager dataSet)
			:  this(dataSet, true)
		{
		}

		/// <summary>
		/// Initializes the enum based on its datarows
		/// provided by a dataset.
		/// </summary>
		/// <param name="dataSet">
		/// An initilalized DataSetPortManager.
		/// </param>
		/// <param name="forUpdate">
		/// When passing "false" only the datafields used
		/// in the view are copied. Otherwise all datafields
		/// are used that are known by the client.
		/// </param>
		public TPortPublicNumberEnum(DataSetPortManager dataSet, bool forUpdate)
				: base()
		{
			// The three filling constructors share one pattern: collect entries in the inherited
			// objectList, copy them into a typed array for the data contract, and send an empty
			// deleted list rather than null.
			DataSetPortManager.PortPublicNumbersRow dataRow;
			TPortPublicNumberEntry dataEntry;

			// Insert an entry of each row 
			for (int ctr = 0; ctr < dataSet.PortPublicNumbers.Rows.Count; ctr++)
			{
				// The cast throws InvalidCastException if the table holds rows of another type;
				// row order is kept in the array.
				dataRow = (DataSetPortManager.PortPublicNumbersRow)
							dataSet.PortPublicNumbers.Rows[ctr];
				dataEntry = new TPortPublicNumberEntry(dataRow,forUpdate);
				objectList.Add(dataEntry);
			}

			// Sizing from objectList.Count assumes objectList was empty before this constructor
			// ran.
			PortPublicNumbersEntries = new TPortPublicNumberEntry[objectList.Count];
			for (int ctr = 0; ctr < objectList.Count; ctr++)
			{
				PortPublicNumbersEntries[ctr] =
							(TPortPublicNumberEntry)objectList[ctr];
			}

			// An empty array, not null, lets UpdateDataSet and Delete loop over it without a null
			// check.
			PortPublicNumbersDeletedEntries = new TPortPublicNumberEntry[0];
		}

		/// <summary>
		/// Initializes the enum based on its datarows
		/// provided by a list of rows.
		/// </summary>
		/// <param name="rows">
		/// Datarows.
		/// </param>
		public TPortPublicNumberEnum(DataRow[] rows)
				: base()
		{
			DataSetPortManager.PortPublicNumbersRow dataRow;
			TPortPublicNumberEntry dataEntry;

			// Insert an entry of each row 
			for (int ctr = 0; ctr < rows.Length; ctr++)
			{
				// Rows from a Select or a filtered view must come from a PortPublicNumbers table,
				// or this cast throws.
				dataRow = (DataSetPortManager.PortPublicNumbersRow)rows[ctr];
				// This overload copies with forUpdate true through the single-argument entry
				// constructor.
				dataEntry = new TPortPublicNumberEntry(dataRow);
				objectList.Add(dataEntry);
			}

			PortPublicNumbersEntries = new TPortPublicNumberEntry[objectList.Count];
			for (int ctr = 0; ctr < objectList.Count; ctr++)
			{
				PortPublicNumbersEntries[ctr] =
							(TPortPublicNumberEntry)objectList[ctr];
			}

			PortPublicNumbersDeletedEntries = new TPortPublicNumberEntry[0];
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
		public TPortPublicNumberEnum(DataRow[] rows, bool forUpdate)
				: base()
		{
			DataSetPortManager.PortPublicNumbersRow dataRow;
			TPortPublicNumberEntry dataEntry;

			// Insert an entry of each row 
			for (int ctr = 0; ctr < rows.Length; ctr++)
			{
				dataRow = (DataSetPortManager.PortPublicNumbersRow)rows[ctr];
				dataEntry = new TPortPublicNumberEntry(dataRow,forUpdate);
				objectList.Add(dataEntry);
			}

			PortPublicNumbersEntries = new TPortPublicNumberEntry[objectList.Count];
			for (int ctr = 0; ctr < objectList.Count; ctr++)
			{
				PortPublicNumbersEntries[ctr] =
							(TPortPublicNumberEntry)objectList[ctr];
			}

			PortPublicNumbersDeletedEntries = new TPortPublicNumberEntry[0];
		}
		#endregion

		#region methods

		/// <summary>
		/// Entries whose m_DataRowId is Guid.Empty are added as new rows; all others are looked up
		/// in DataRowStore and overwritten with the entry's values. Deletions run after additions
		/// and updates, so an entry listed in both arrays is updated first and then deleted.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetPortManager ds)
		{
			for (int i = 0; i < PortPublicNumbersEntries.Length; i++)
			{
				// Check for new rows
				if ( PortPublicNumbersEntries[i].m_DataRowId.Equals(
							System.Guid.Empty))	
					PortPublicNumbersEntries[i].AddToDataSet(ref ds);
				else
					PortPublicNumbersEntries[i].GetBoundDataRow();
			}

			for (int i = 0; i < PortPublicNumbersDeletedEntries.Length; i++)
			{
				// Only delete rows already added to the dataset
				if ( !PortPublicNumbersDeletedEntries[i].m_DataRowId.Equals(
						System.Guid.Empty) )	
				{
					PortPublicNumbersDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Deletes all entries and all deleted entries of the enum.
		/// </summary>
		public virtual void Delete()
		{
			for (int ctr = 0; ctr < PortPublicNumbersEntries.Length; ctr++)
				PortPublicNumbersEntries[ctr].Delete();
			for (int ctr = 0; ctr < PortPublicNumbersDeletedEntries.Length; ctr++)
				PortPublicNumbersDeletedEntries[ctr].Delete();
		}

		/// <summary>
		/// Sets the provided 'valuePortID' as the value of 
		/// the (foreign) key of all entries of this enum.
		/// </summary>
		/// <param name="valuePortID">
		/// The value to set.
		/// </param>
		public virtual void SetForeignKey(int valuePortID)
		{
			// Only live entries get the new PortID; entries in the deleted list keep their old
			// key.
			for (int ctr = 0; ctr < PortPublicNumbersEntries.Length; ctr++)
				PortPublicNumbersEntries[ctr].SetForeignKey(valuePortID);
		}
		#endregion

		/// <summary>
		/// It may contain all data of TPortPublicNumberEntry
		/// contained in DataSetPortManager and it may represent one 
		/// row in a server side.dataset.PortPublicNumbers table.
		/// 
		/// The entry represent an abstraction
		/// layer to all subordinate classes in the client-server
		/// context. It can become part of object lists or other
		/// vehicles for transporting a table, similarly to any other
		/// member of the above class.
		/// </summary>
		[System.Runtime.Serialization.DataContractAttribute()]
		public class TPortPublicNumberEntry
		{
			#region variables

			/// <summary>
			/// Guid.Empty marks an entry that is not bound to a row in DataRowStore; UpdateDataSet
			/// treats such entries as new.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.Guid	m_DataRowId;
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.String m_PublicNumber;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_PublicNumber_Is_Null;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool            m_HidePublic;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool             m_HidePublic_Is_Null;
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.String m_InternalNumber;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool m_InternalNumber_Is_Null;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool            m_HideInternal;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool             m_HideInternal_Is_Null;
			/// <summary>
			/// Meaningful only when m_UserID_Is_Null is false; for a null column it keeps its
			/// previous value, 0 for a fresh entry.
			/// </summary>
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.Int32         m_UserID;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool              m_UserID_Is_Null;
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.Int32         m_GroupID;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool              m_GroupID_Is_Null;
			[System.Runtime.Serialization.DataMemberAttribute]
			public System.Int32         m_PortID;
			[System.Runtime.Serialization.DataMemberAttribute]
			public bool              m_PortID_Is_Null;

			#endregion

			#region constructors

			/// <summary>
			/// The root constructor. To be used by class'
			/// Deserialization, too.
			/// </summary>
			public TPortPublicNumberEntry()
			{
			}

			/// <summary>
			/// This constructor initializes the object from a
			/// passed dataRow.
			/// </summary>
			/// <param name="dataRow">
			/// PortPublicNumbersRow.
			/// </param>
			public TPortPublicNumberEntry(
				DataSetPortManager.PortPublicNumbersRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// This constructor initializes the object from a
			/// passed dataRow.
			/// </summary>
			/// <param name="dataRow">
			/// PortPublicNumbersRow.
			/// </param>
			/// <param name="forUpdate">
			/// When passing "false" only the datafields used
			/// in the view and primary keys are copied. Otherwise
			/// all datafields in the row are copied.
			/// </param>
			public TPortPublicNumberEntry(
				DataSetPortManager.PortPublicNumbersRow dataRow,
				bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			#endregion

			#region methods
			public virtual void Init(
				DataSetPortManager.PortPublicNumbersRow dataRow)
			{
				Init(dataRow,true);
			}

			/// <summary>
			/// This initializes the object from a
			/// passed dataRow.
			/// </summary>
			/// <param name="dataRow">
			/// PortPublicNumbersRow.
			/// </param>
			/// <param name="forUpdate">
			/// When passing "false" only the datafields used
			/// in the view and primary keys are copied. Otherwise
			/// all datafields in the row are copied.
			/// </param>
			public virtual void Init(
				DataSetPortManager.PortPublicNumbersRow dataRow,
				bool forUpdate)
			{
				// With forUpdate the entry is bound to its row; without it the entry is unbound
				// and is added as a new row by UpdateDataSet.
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = System.Guid.Empty;

				m_PublicNumber = dataRow.PublicNumber;
				m_HidePublic = dataRow.HidePublic;
				m_InternalNumber = dataRow.InternalNumber;
				m_HideInternal = dataRow.HideInternal;

				// The flag is set from the row even when the value is skipped, e.g. a null UserID
				// gives m_UserID_Is_Null true and leaves m_UserID at 0.
				m_UserID_Is_Null = dataRow.IsUserIDNull();
				if ( !dataRow.IsUserIDNull() )
					m_UserID = dataRow.UserID;

				m_GroupID_Is_Null = dataRow.IsGroupIDNull();
				if ( !dataRow.IsGroupIDNull() )
					m_GroupID = dataRow.GroupID;

				// PortID is read without a null check, so the row must hold a value for it.
				m_PortID = dataRow.PortID;
			}

			/// <summary>
			/// Creates a new dataRow from the
			/// entry for the provided dataset.
			/// </summary>
			/// <param name="dataTable">
			/// Initilalized DataSetPortManager.PortPublicNumbersDataTable.
			/// </param>
			/// <returns>
			/// The new dataRow, not yet added to the table.
			/// </returns>
			public virtual DataSetPortManager.PortPublicNumbersRow
				CreateDataRow(
				DataSetPortManager.PortPublicNumbersDataTable dataTable)
			{
				DataSetPortManager.PortPublicNumbersRow dataRow;
				
				// NewPortPublicNumbersRow gives a detached row with the table's schema and
				// defaults; the caller decides whether to add it.
				dataRow = dataTable.NewPortPublicNumbersRow();
				dataRow.PublicNumber = m_PublicNumber;
				dataRow.HidePublic = m_HidePublic;
				dataRow.InternalNumber = m_InternalNumber;
				dataRow.HideInternal = m_HideInternal;

				// The null flags decide between SetUserIDNull and the value, so an entry with
				// m_UserID_Is_Null true writes DBNull even if m_UserID holds 0.
				if ( m_UserID_Is_Null )
					dataRow.SetUserIDNull();
				else
					dataRow.UserID = m_UserID; 

				if ( m_GroupID_Is_Null )
					dataRow.SetGroupIDNull();
				else
					dataRow.GroupID = m_GroupID; 

				dataRow.PortID = m_PortID;
				return(dataRow);
			}

			/// <summary>
			/// This version executes bindingless changes to the 
			/// datarow.
			/// </summary>
			/// <param name="dataRow">
			/// PortPublicNumbersRow.
			/// </param>
			internal virtual void ExecuteChanges(ref
				DataSetPortManager.PortPublicNumbersRow dataRow)
			{
				// The short form clears nullable columns that are null in the entry.
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// This version executes bindingless changes to the
			/// datarow.
			/// </summary>
			/// <param name="dataRow">
			/// PortPublicNumbersRow.
			/// </param>
			/// <param name="SetNull">
			/// "true" for clearing values in the datarow that are
			/// null in the entry.
			/// </param>
			internal virtual void ExecuteChanges(ref
				DataSetPortManager.PortPublicNumbersRow dataRow,
				bool SetNull)
			{
				// The casted data set is kept for callers of this virtual method that override it.
				DataSetPortManager ds  =
					(DataSetPortManager)dataRow.Table.DataSet;
				try
				{
					// Each field is written only when it differs from the row, so the row holds
					// the entry's values afterwards while equal fields are left as they are.
					if ( !m_PublicNumber.Equals(dataRow.PublicNumber) )
						dataRow.PublicNumber = m_PublicNumber;

					if ( !m_HidePublic.Equals(dataRow.HidePublic) )
						dataRow.HidePublic = m_HidePublic;

					if ( !m_InternalNumber.Equals(dataRow.InternalNumber) )
						dataRow.InternalNumber = m_InternalNumber;

					if ( !m_HideInternal.Equals(dataRow.HideInternal) )
						dataRow.HideInternal = m_HideInternal;

					// A non-null entry value is written when the column is null or different; a
					// null entry value clears the column only when SetNull is true, otherwise the
					// stored value stays.
					if ( !m_UserID_Is_Null )
					{
						if ( dataRow.IsUserIDNull() ||
							!m_UserID.Equals(dataRow.UserID) )
							dataRow.UserID = m_UserID;
					}
					else if ( !dataRow.IsUserIDNull() )
					{
						if ( SetNull )
							dataRow.SetUserIDNull();
					}

					if ( !m_GroupID_Is_Null )
					{
						if ( dataRow.IsGroupIDNull() ||
							!m_GroupID.Equals(dataRow.GroupID) )
							dataRow.GroupID = m_GroupID;
					}
					else if ( !dataRow.IsGroupIDNull() )
					{
						if ( SetNull )
							dataRow.SetGroupIDNull();
					}

					if ( !m_PortID.Equals(dataRow.PortID) )
						dataRow.PortID = m_PortID;
				}
				catch ( System.Exception )
				{
					// RejectChanges restores the whole row to its last accepted values, undoing
					// fields already written in this call, before the exception goes on to the
					// caller.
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
			public virtual DataSetPortManager.PortPublicNumbersRow GetBoundDataRow()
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
			public virtual DataSetPortManager.PortPublicNumbersRow GetBoundDataRow(
				bool applyChanges)
			{
				DataSetPortManager.PortPublicNumbersRow dataRow;

				// The row is found through the process-wide DataRowStore by m_DataRowId, so it
				// must be bound in the same server transaction that registered it.
				dataRow = (DataSetPortManager.PortPublicNumbersRow)
					DataRowStore.Instance[m_DataRowId].dataRow;

				// A detached row was removed from its table, so the entry no longer points to
				// stored data and the call fails as a concurrency conflict.
				if ( dataRow.RowState == DataRowState.Detached )
						throw new SDBConcurrencyException(
							"TPortPublicNumberEntry is no longer valid.", false);
				// A row already marked Deleted is returned unchanged, because writing fields of a
				// deleted row throws in ADO.NET.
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
			public virtual DataSetPortManager GetBoundDataSet()
			{
				try
				{
					// Any failure of the lookup or casts is reported as the same concurrency
					// exception that GetBoundDataRow uses.
					return((DataSetPortManager)
						DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet);
				}
				catch ( System.Exception )
				{
					throw new SDBConcurrencyException(
							"TPortPublicNumberEntry is no longer valid.", false);
				}
			}

			/// <summary>
			/// Creates a new dataset and a PortPublicNumbersTable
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
			public virtual DataSetPortManager.PortPublicNumbersRow GetUnboundDataRow()
			{
				// The new data set belongs only to this call, so the returned row is detached and
				// not part of any bound data set.
				DataSetPortManager dataSet = new
						DataSetPortManager();
				return(CreateDataRow(dataSet.PortPublicNumbers));
			}

			/// <summary>
			/// Creates a dataRow from the member's content, specified by
			/// argument "dataSet", and adds the dtarow to the dataset.
			/// </summary>
			/// <returns>
			/// The added datarow.
			/// </returns>
			public virtual DataSetPortManager.PortPublicNumbersRow AddToDataSet(ref
				DataSetPortManager dataSet)
			{
				DataSetPortManager.PortPublicNumbersRow dataRow;

				// AddPortPublicNumbersRow puts the row in state Added; table constraints are
				// checked at this step and may throw.
				dataRow = CreateDataRow(dataSet.PortPublicNumbers);
				dataSet.PortPublicNumbers.AddPortPublicNumbersRow(dataRow);
				return(dataRow);
			}

			/// <summary>
			/// Deletes the bound datarow.
			/// </summary>
			public virtual void Delete()
			{
				DataSetPortManager.PortPublicNumbersRow dataRow;

				// GetBoundDataRow with its default applies the entry's values before the row is
				// marked deleted, and throws if the row is detached.
				dataRow = GetBoundDataRow();
				dataRow.Delete();
			}

			/// <summary>
			/// Sets the value of the (foreign) key "PortID"
			/// as specified by argument "valuePortID".
			/// </summary>
			/// <param name="valuePortID">
			/// The value to set.
			/// </param>
			public virtual void SetForeignKey(int valuePortID)
			{
				// Only the entry is changed; a bound row receives the key on the next
				// GetBoundDataRow or AddToDataSet.
				m_PortID = valuePortID;
			}
			#endregion
		}
	}
}
