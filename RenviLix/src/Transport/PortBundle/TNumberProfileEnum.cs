/*
 * Wraps the rows of a NumberProfiles table in serializable entries and later writes those entries
 * back into a DataSetIppbxServer. Each constructor turns rows into TNumberProfileEntry objects and
 * copies them into NumberProfilesEntries. With forUpdate set, each row is also registered in
 * DataRowStore, so the entry keeps a Guid that leads back to that row. UpdateDataSet then does
 * three things: it adds a new row for each entry whose Guid is empty, it pushes field values into
 * the rows of bound entries, and it deletes the bound rows of entries placed in
 * NumberProfilesDeletedEntries. A bound row that has become detached is reported as
 * SDBConcurrencyException.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.PortBundle
{
	[DataContract]
	public class TNumberProfileEnum : TEnum
	{
		/// <summary>
		/// Current entries. UpdateDataSet, Delete and SetForeignKey read this array, not
		/// objectList, so any change to the set of entries after construction has to be made here.
		/// </summary>
		[ DataMember(IsRequired = false) ]
		public TNumberProfileEntry[] NumberProfilesEntries;

		/// <summary>
		/// Entries whose rows are to be removed. Every constructor starts it empty, and
		/// UpdateDataSet deletes only those entries that carry a non-empty m_DataRowId.
		/// </summary>
		[ DataMember(IsRequired = false) ]
		public TNumberProfileEntry[] NumberProfilesDeletedEntries;
	
	
		/// <summary>
		/// This is the Default Constructor
		/// </summary>
		/// 
		public TNumberProfileEnum()
		{
	
		}
	
		/// <summary>
		/// This is the normal constructor
		/// </summary>
		/// <param name="dataSet"></param>
		/// 
		public TNumberProfileEnum(DataSetIppbxServer dataSet)
			: this(dataSet, true)
		{
	
		}

		/// <summary>
		/// This is the optimized constructor
		/// </summary>
		/// <param name="dataSet"></param>
		/// <param name="forUpdate"></param>
		/// 
		public TNumberProfileEnum(DataSetIppbxServer dataSet, bool forUpdate)
		{
			// Each table row becomes one entry, in table order. With three rows, objectList gains
			// three entries and the array below gets length 3.
			for (int i = 0; i < dataSet.NumberProfiles.Rows.Count; i++)
			{
				this.objectList.Add(new TNumberProfileEntry(((DataSetIppbxServer.NumberProfilesRow)dataSet.NumberProfiles.Rows[i]), forUpdate));
			}
			// The typed array is filled from objectList because the array is the data member the
			// other methods work on.
			this.NumberProfilesEntries = new TNumberProfileEntry[ objectList.Count ];
			for( int i = 0 ; i < objectList.Count ; ++i )
				this.NumberProfilesEntries[ i ] = ( TNumberProfileEntry ) objectList[ i ];
		
			this.NumberProfilesDeletedEntries = new TNumberProfileEntry[ 0 ];

		}
	
		/// <summary>
		/// This is the normal constructor
		/// </summary>
		/// <param name="rows"></param>
		/// 
		public TNumberProfileEnum(DataRow[] rows)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				// A row that is not a NumberProfilesRow fails this cast with InvalidCastException.
				// This overload always binds the row, since the one-argument entry constructor
				// passes true.
				this.objectList.Add(new TNumberProfileEntry((DataSetIppbxServer.NumberProfilesRow)rows[i]));
			}
			this.NumberProfilesEntries = new TNumberProfileEntry[ objectList.Count ];
			for( int i = 0 ; i < objectList.Count ; ++i )
				this.NumberProfilesEntries[ i ] = ( TNumberProfileEntry ) objectList[ i ];
		
			this.NumberProfilesDeletedEntries = new TNumberProfileEntry[ 0 ];
		
		}
	
		/// <summary>
		/// This is the optimized constructor
		/// </summary>
		/// <param name="rows"></param>
		/// <param name="forUpdate"></param>
		/// 
		public TNumberProfileEnum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i < rows.Length; i++)
			{
				this.objectList.Add(new TNumberProfileEntry((DataSetIppbxServer.NumberProfilesRow)rows[i], forUpdate));
			}
			this.NumberProfilesEntries = new TNumberProfileEntry[ objectList.Count ];
			for( int i = 0 ; i < objectList.Count ; ++i )
				this.NumberProfilesEntries[ i ] = ( TNumberProfileEntry ) objectList[ i ];
		
			this.NumberProfilesDeletedEntries = new TNumberProfileEntry[ 0 ];
		
		}

		/// <summary>
		/// Adds new entries, applies changes of bound entries and deletes removed entries
		/// </summary>
		/// <param name="ds"></param>
		///
		public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
		{
			// For entries A (bound) and B (empty Guid), A's values are written into its stored row
			// by GetBoundDataRow, whose return value is ignored here, and B becomes a new row in
			// ds.
			for (int i = 0; i < this.NumberProfilesEntries.Length; i++)
			{
				if (this.NumberProfilesEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					// The added row is not registered in DataRowStore and m_DataRowId is left
					// empty, so the entry is still unbound afterwards.
					this.NumberProfilesEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					this.NumberProfilesEntries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < this.NumberProfilesDeletedEntries.Length; i++)
			{
				// An entry with an empty Guid has no stored row to remove, so it is skipped.
				if (!this.NumberProfilesDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.NumberProfilesDeletedEntries[i].Delete();
				}
			}
		}
		

		/// <summary>
		/// Deletes the bound row of every entry in both arrays, without the Guid check that
		/// UpdateDataSet makes. Each entry's Delete first applies its field values through
		/// GetBoundDataRow.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < this.NumberProfilesEntries.Length; i++)
			{
				this.NumberProfilesEntries[i].Delete();
			}
			for (int i = 0; i < this.NumberProfilesDeletedEntries.Length; i++)
			{
				this.NumberProfilesDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Only current entries are visited, and the entry method shown has an empty body.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < this.NumberProfilesEntries.Length; i++)
			{
				this.NumberProfilesEntries[i].SetForeignKey();
			}
		}


		[DataContract]
		public class TNumberProfileEntry
		{
			/// <summary>
			/// Generic ID that refers to the actual datarow
			/// </summary>
			/// 
			[DataMember(IsRequired = false)]
			public Guid m_DataRowId;
			[DataMember(IsRequired = false)]
			public int		m_NumberProfileID;
			[DataMember(IsRequired = false)]
			public bool m_NumberProfileID_Is_Null;
			[DataMember(IsRequired = false)]
			public string		m_ProfileID;			[DataMember(IsRequired = false)]
			public bool m_ProfileID_Is_Null;
			[DataMember(IsRequired = false)]
			public string		m_ProfileName;			[DataMember(IsRequired = false)]
			public bool m_ProfileName_Is_Null;
			[DataMember(IsRequired = false)]
			public int		m_FileID;			[DataMember(IsRequired = false)]
			public bool m_FileID_Is_Null;
			[DataMember(IsRequired = false)]
			public string		m_Node;			[DataMember(IsRequired = false)]
			public bool m_Node_Is_Null;


			/// <summary>
			/// This is the Default Constructor
			/// </summary>
			/// 
			public TNumberProfileEntry()
			{

			}

			/// <summary>
			/// This is the normal constructor
			/// </summary>
			/// <param name="dataRow"></param>
			/// 
			public TNumberProfileEntry(DataSetIppbxServer.NumberProfilesRow dataRow)
			{
				this.Init(dataRow, true);
			}

			/// <summary>
			/// This is the optimized constructor
			/// </summary>
			/// <param name="dataRow"></param>
			/// <param name="forUpdate"></param>
			/// 
			public TNumberProfileEntry(DataSetIppbxServer.NumberProfilesRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}

			/// <param name="dataRow"></param>
			/// 
			public virtual void Init(DataSetIppbxServer.NumberProfilesRow dataRow)
			{
				this.Init(dataRow, true);
			}

			/// <param name="dataRow"></param>
			/// <param name="forUpdate"></param>
			/// 
			public virtual void Init(DataSetIppbxServer.NumberProfilesRow dataRow, bool forUpdate)
			{
				// With forUpdate the row is registered in DataRowStore, so the entry is bound to it.
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = Guid.Empty;
				// NumberProfileID is read here, but neither CreateDataRow nor ExecuteChanges
				// writes it, so changing m_NumberProfileID never reaches a row.
				this.m_NumberProfileID = dataRow.NumberProfileID;
				this.m_ProfileID = dataRow.ProfileID;
				this.m_ProfileName = dataRow.ProfileName;
				this.m_FileID = dataRow.FileID;
				this.m_Node = dataRow.Node;
			}

			/// <param name="dataTable"></param>
			///
			public virtual DataSetIppbxServer.NumberProfilesRow CreateDataRow(DataSetIppbxServer.NumberProfilesDataTable dataTable)
			{
				// The new row is not yet in the table. AddToDataSet adds it, while
				// GetUnboundDataRow does not.
				DataSetIppbxServer.NumberProfilesRow dr = dataTable.NewNumberProfilesRow();
				dr.ProfileID = this.m_ProfileID;
				dr.ProfileName = this.m_ProfileName;
				dr.FileID = this.m_FileID;
				dr.Node = this.m_Node;
				return dr;
			}

			/// <param name="dataRow"></param>
			/// 
			internal virtual void ExecuteChanges(ref DataSetIppbxServer.NumberProfilesRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}

			/// <param name="dataRow"></param>
			/// <param name="SetNull"></param>
			/// 
			internal virtual void ExecuteChanges(ref DataSetIppbxServer.NumberProfilesRow dataRow, bool SetNull)
			{
				DataSetIppbxServer ds = (DataSetIppbxServer)dataRow.Table.DataSet;
				try
				{
					// A field is assigned only when it differs, so fields that already match are
					// left untouched. For example, m_FileID 5 against a row FileID of 5 is
					// skipped, while m_Node "A" against a row Node of "B" is written.
					if (!this.m_ProfileID.Equals(dataRow.ProfileID))
					{
						dataRow.ProfileID = this.m_ProfileID;
					}
					if (!this.m_ProfileName.Equals(dataRow.ProfileName))
					{
						dataRow.ProfileName = this.m_ProfileName;
					}
					if (!this.m_FileID.Equals(dataRow.FileID))
					{
						dataRow.FileID = this.m_FileID;
					}
					if (!this.m_Node.Equals(dataRow.Node))
					{
						dataRow.Node = this.m_Node;
					}
				}
				catch (Exception)
				{
					if (dataRow != null)
					{
						// RejectChanges undoes every change on the row since its last
						// AcceptChanges, not only the assignments above, and the exception is then
						// rethrown.
						dataRow.RejectChanges();
					}
					throw;
				}
			}

			public virtual DataSetIppbxServer.NumberProfilesRow GetBoundDataRow()
			{
				return this.GetBoundDataRow(true);
			}

			/// <param name="applyChanges"></param>
			/// 
			public virtual DataSetIppbxServer.NumberProfilesRow GetBoundDataRow(bool applyChanges)
			{
				// A detached row raises SDBConcurrencyException. A deleted row is returned without
				// applying changes, because its fields can no longer be set.
				DataSetIppbxServer.NumberProfilesRow dr = (DataSetIppbxServer.NumberProfilesRow)DataRowStore.Instance[this.m_DataRowId].dataRow;
				if (dr.RowState == DataRowState.Detached)
					throw new SDBConcurrencyException("TNumberProfileEntry is no longer valid.", false);
				if ((applyChanges) && (dr.RowState != DataRowState.Deleted))
				{
					this.ExecuteChanges(ref dr);
				}
				return dr;
			}

			public virtual DataSetIppbxServer GetBoundDataSet()
			{
				try
				{
					// Any failure in the lookup or in reaching the row's data set surfaces as
					// SDBConcurrencyException.
					return (DataSetIppbxServer)DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
				}
				catch (Exception)
				{
					throw new SDBConcurrencyException("TNumberProfileEntry is no longer valid.", false);
				}
			}

			public virtual DataSetIppbxServer.NumberProfilesRow GetUnboundDataRow()
			{
				// A fresh data set supplies a table to create the row from, and the row is
				// returned without being added to it.
				DataSetIppbxServer ds = new DataSetIppbxServer();
				return CreateDataRow(ds.NumberProfiles);
			}

			/// <param name="dataSet"></param>
			/// 
			public virtual DataSetIppbxServer.NumberProfilesRow AddToDataSet(ref DataSetIppbxServer dataSet)
			{
				DataSetIppbxServer.NumberProfilesRow dr = this.CreateDataRow(dataSet.NumberProfiles);
				dataSet.NumberProfiles.AddNumberProfilesRow(dr);
				return dr;
			}

			public virtual void Delete()
			{
				// GetBoundDataRow(true) writes the entry's fields into the row before the row is
				// marked deleted.
				this.GetBoundDataRow().Delete();
			}

			public virtual void SetForeignKey()
			{
			}
		}
	}
}
