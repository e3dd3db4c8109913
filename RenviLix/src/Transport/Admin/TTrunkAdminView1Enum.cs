using System;
using System.Data;
using System.Runtime.Serialization;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;
namespace RenviLix.Transport.Admin
{
	/// <summary>
	/// Defines the TTrunkAdminView1Enum class.
	/// </summary>
	[DataContract]
	public class TTrunkAdminView1Enum : TEnum
	{
		[DataMember()]
		public TTrunkAdminView1Entry[] TrunkAdminView1Entries;
		[DataMember()]
		public TTrunkAdminView1Entry[] TrunkAdminView1DeletedEntries;
	
		/// <summary>
		/// Initializes an instance of the <see cref="TTrunkAdminView1Enum"/> class.
		/// </summary>
		public TTrunkAdminView1Enum ()
		{
		}

		/// <summary>
		/// Initializes an instance of the <see cref="TTrunkAdminView1Enum"/> class.
		/// </summary>
		/// <param name="dataSet">Source <see cref="DataSetAdmin"/> instance.</param>
		public TTrunkAdminView1Enum (DataSetAdmin dataSet) : 
				this(dataSet, true)
		{
		}

		/// <summary>
		/// Initializes a instance of the <see cref="TTrunkAdminView1Enum"/> class.
		/// </summary>
		/// <param name="dataSet">Source <see cref="DataSetAdmin"/> instance.</param>
		/// <param name="forUpdate">Indicates if object will be initialized for update (create/edit) or delete.</param>
		public TTrunkAdminView1Enum (DataSetAdmin dataSet, bool forUpdate)
		{
			// TrunkAdminView1
			for (int i = 0; i < dataSet.TrunkAdminView1.Rows.Count; i++) 
			{
				// The entries are collected in the inherited objectList first and then copied into
				// the typed array. Only the typed array is a data member sent to callers.
				this.objectList.Add(new TTrunkAdminView1Entry(dataSet.TrunkAdminView1[i], forUpdate));
			}

			this.TrunkAdminView1Entries = new TTrunkAdminView1Entry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.TrunkAdminView1Entries[i] = (TTrunkAdminView1Entry)this.objectList[i];
			}
			// The deleted list starts out empty rather than null. UpdateDataSet and Delete loop
			// over it, and a null array there would throw.
			this.TrunkAdminView1DeletedEntries = new TTrunkAdminView1Entry[0];
		}

		/// <summary>
		/// Initializes an instance of the <see cref="TTrunkAdminView1Enum"/> class.
		/// </summary>
		/// <param name="rows">Array of source <see cref="DataRow"/> instances.</param>
		public TTrunkAdminView1Enum (DataRow[] rows)
		{
			// TrunkAdminView1
			for (int i = 0; i < rows.Length; i++) 
			{
				// Each row is cast to the typed row. A row from any other table fails here with an
				// InvalidCastException.
				this.objectList.Add(new TTrunkAdminView1Entry((DataSetAdmin.TrunkAdminView1Row) rows[i]));
			}
			this.TrunkAdminView1Entries = new TTrunkAdminView1Entry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.TrunkAdminView1Entries[i] = (TTrunkAdminView1Entry)this.objectList[i];
			}
			this.TrunkAdminView1DeletedEntries = new TTrunkAdminView1Entry[0];
		}

		/// <summary>
		/// Initializes an instance of the <see cref="TTrunkAdminView1Enum"/> class.
		/// </summary>
		/// <param name="rows">Array of source <see cref="DataRow"/> instances.</param>
		/// <param name="forUpdate">Indicates if object will be initialized for update (create/edit) or delete.</param>
		public TTrunkAdminView1Enum (DataRow[] rows, bool forUpdate)
		{
			// TrunkAdminView1
			for (int i = 0; i < rows.Length; i++) 
			{
				this.objectList.Add(new TTrunkAdminView1Entry((DataSetAdmin.TrunkAdminView1Row) rows[i], forUpdate));
			}
			this.TrunkAdminView1Entries = new TTrunkAdminView1Entry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
			{
				this.TrunkAdminView1Entries[i] = (TTrunkAdminView1Entry)this.objectList[i];
			}
			this.TrunkAdminView1DeletedEntries = new TTrunkAdminView1Entry[0];
		}

		/// <summary>
		/// This method shall be called to update DataSet with the changes made in the
		/// object.
		/// </summary>
		/// <param name="ds">DataSet to be updated.</param>
		public virtual void UpdateDataSet(ref DataSetAdmin ds)
		{
			for (int i = 0; i < this.TrunkAdminView1Entries.Length; i++) 
			{
				// Entries with an empty row id have never been bound, so a new row is created for
				// them. Bound entries are brought up to date through GetBoundDataRow, which
				// applies their field changes to the stored row.
				if (this.TrunkAdminView1Entries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					this.TrunkAdminView1Entries[i].AddToDataSet(ref ds);
				}
				else
				{
					this.TrunkAdminView1Entries[i].GetBoundDataRow();
				}
			}
			// A deleted entry that was never bound has no stored row to remove, so it is skipped.
			for (int i = 0; i < this.TrunkAdminView1DeletedEntries.Length; i++) 
			{
				if (!this.TrunkAdminView1DeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
				{
					this.TrunkAdminView1DeletedEntries[i].Delete();
				}
			}
		}
		/// <summary>
		/// This method shall be called to delete data.
		/// </summary>
		public virtual void Delete()
		{
			// Both arrays are deleted without any row id check. Each entry therefore has to be
			// bound, or GetBoundDataRow cannot find its row.
			for (int i = 0; i < this.TrunkAdminView1Entries.Length; i++) 
			{
				this.TrunkAdminView1Entries[i].Delete();
			}
			for (int i = 0; i < this.TrunkAdminView1DeletedEntries.Length; i++) 
			{
				this.TrunkAdminView1DeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Foreign keys are set for the current entries only. Deleted entries are skipped.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < this.TrunkAdminView1Entries.Length; i++) 
			{
				this.TrunkAdminView1Entries[i].SetForeignKey();
			}
		}

		/// <summary>
		/// Defines the TTrunkAdminView1Entry class.
		/// </summary>
		[DataContract]
		public class TTrunkAdminView1Entry
		{
			/// <summary>
			/// m_DataRowId is the key of the entry's row in DataRowStore. Guid.Empty means the
			/// entry has no row yet.
			/// </summary>
			[DataMember()]
			public System.Guid m_DataRowId;
			[DataMember()]
			public System.Int32 m_PortID;
			/// <summary>
			/// Each _Is_Null flag says whether the value field next to it stands for a database
			/// null. When the flag is true, the value field carries no meaning.
			/// </summary>
			[DataMember()]
			public bool m_PortID_Is_Null;

			[DataMember()]
			public System.Int32 m_PortBundleID;
			[DataMember()]
			public bool m_PortBundleID_Is_Null;

			[DataMember()]
			public System.String m_Name;
			[DataMember()]
			public bool m_Name_Is_Null;

			[DataMember()]
			public System.String m_Host;
			[DataMember()]
			public bool m_Host_Is_Null;

			[DataMember()]
			public System.Byte m_NonMatchingNumberBehavior;
			[DataMember()]
			public bool m_NonMatchingNumberBehavior_Is_Null;

			[DataMember()]
			public System.String m_NonMatchingNumberCallingNumber;
			[DataMember()]
			public bool m_NonMatchingNumberCallingNumber_Is_Null;

			[DataMember()]
			public System.Int32 m_MaxIncommingCalls;
			[DataMember()]
			public bool m_MaxIncommingCalls_Is_Null;

			[DataMember()]
			public System.Int32 m_MaxOutgoingCalls;
			[DataMember()]
			public bool m_MaxOutgoingCalls_Is_Null;

			[DataMember()]
			public System.Int32 m_MaxCalls;
			[DataMember()]
			public bool m_MaxCalls_Is_Null;

			[DataMember()]
			public System.Boolean m_Enabled;
			[DataMember()]
			public bool m_Enabled_Is_Null;

			[DataMember()]
			public System.String m_Description;
			[DataMember()]
			public bool m_Description_Is_Null;

			[DataMember()]
			public System.Boolean m_CodecG711;
			[DataMember()]
			public bool m_CodecG711_Is_Null;

			[DataMember()]
			public System.Boolean m_CodecG729;
			[DataMember()]
			public bool m_CodecG729_Is_Null;

			[DataMember()]
			public System.Boolean m_CodecT38;
			[DataMember()]
			public bool m_CodecT38_Is_Null;

			[DataMember()]
			public System.String m_PortBundleName;
			[DataMember()]
			public bool m_PortBundleName_Is_Null;

			[DataMember()]
			public System.Int16 m_PortBundleType;
			[DataMember()]
			public bool m_PortBundleType_Is_Null;

			[DataMember()]
			public System.DateTime m_LoginTime;
			[DataMember()]
			public bool m_LoginTime_Is_Null;

			[DataMember()]
			public System.String m_RemoteServer;
			[DataMember()]
			public bool m_RemoteServer_Is_Null;

			[DataMember()]
			public System.Int32 m_LocationID;
			[DataMember()]
			public bool m_LocationID_Is_Null;

			[DataMember()]
			public System.Int32 m_AccessProfileID;
			[DataMember()]
			public bool m_AccessProfileID_Is_Null;

			[DataMember()]
			public System.Int32 m_SiteConnectionType;
			[DataMember()]
			public bool m_SiteConnectionType_Is_Null;

			[DataMember()]
			public System.Int32 m_SyncDataType;
			[DataMember()]
			public bool m_SyncDataType_Is_Null;

			[DataMember()]
			public System.Int32 m_TransportDataType;
			[DataMember()]
			public bool m_TransportDataType_Is_Null;

		
		/// <summary>
		/// Parameterless constructor for the serializer. Every field stays at its default and the
		/// row id is Guid.Empty.
		/// </summary>
		public TTrunkAdminView1Entry()
		{
		}
			/// <summary>
			/// Initializes an instance of the <see cref="TTrunkAdminView1Entry"/> class.
			/// </summary>
			/// <param name="dataRow">Source data row <see cref="DataSetAdmin.TrunkAdminView1Row"/>.</param>
			public TTrunkAdminView1Entry(DataSetAdmin.TrunkAdminView1Row dataRow)
			{
				Init(dataRow, true);
			}
			/// <summary>
			/// Initializes an instance of the <see cref="TTrunkAdminView1Entry"/> class.
			/// </summary>
			/// <param name="dataRow">Source data row <see cref="DataSetAdmin.TrunkAdminView1Row"/>.</param>
			/// <param name="forUpdate">Indicates if object will be initialized for update (create/edit) or delete.</param>
			public TTrunkAdminView1Entry(DataSetAdmin.TrunkAdminView1Row dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}
			/// <summary>
			/// Initializes an instance of the <see cref="TTrunkAdminView1Entry"/> class from
			/// a <see cref="DataSetAdmin.TrunkAdminView1Row"/> instance.
			/// </summary>
			/// <param name="dataRow">Source data row <see cref="DataSetAdmin.TrunkAdminView1Row"/>.</param>
			public virtual void Init(DataSetAdmin.TrunkAdminView1Row dataRow)
			{
				Init(dataRow, true);
			}
			/// <summary>
			/// Initializes an instance of the <see cref="TTrunkAdminView1Entry"/> class from
			/// a <see cref="DataSetAdmin.TrunkAdminView1Row"/> instance.
			/// </summary>
			/// <param name="dataRow">Source data row <see cref="DataSetAdmin.TrunkAdminView1Row"/>.</param>
			/// <param name="forUpdate">Indicates if object will be initialized for update (create/edit) or delete.</param>
			public virtual void Init(DataSetAdmin.TrunkAdminView1Row dataRow, bool forUpdate)
			{
				//Identify Data ROW
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = System.Guid.Empty;

				/*Copy DataRow to Data Object*/
				this.m_PortID = dataRow.PortID;
	
				this.m_PortBundleID = dataRow.PortBundleID;
	
				this.m_Name = dataRow.Name;
	
				this.m_Host = dataRow.Host;
	
				this.m_NonMatchingNumberBehavior = dataRow.NonMatchingNumberBehavior;
				// The null flag is recorded before the value is read, because the typed getter of
				// a DBNull column throws.
				this.m_NonMatchingNumberCallingNumber_Is_Null = dataRow.IsNonMatchingNumberCallingNumberNull();
				if (!dataRow.IsNonMatchingNumberCallingNumberNull())
				{
					this.m_NonMatchingNumberCallingNumber = dataRow.NonMatchingNumberCallingNumber;
				}
	
				this.m_MaxIncommingCalls = dataRow.MaxIncommingCalls;
	
				this.m_MaxOutgoingCalls = dataRow.MaxOutgoingCalls;
	
				this.m_MaxCalls = dataRow.MaxCalls;
	
				this.m_Enabled = dataRow.Enabled;
				this.m_Description_Is_Null = dataRow.IsDescriptionNull();
				if (!dataRow.IsDescriptionNull())
				{
					this.m_Description = dataRow.Description;
				}
	
				this.m_CodecG711 = dataRow.CodecG711;
	
				this.m_CodecG729 = dataRow.CodecG729;
	
				this.m_CodecT38 = dataRow.CodecT38;
	
				this.m_PortBundleName = dataRow.PortBundleName;
	
				this.m_PortBundleType = dataRow.PortBundleType;
				this.m_LoginTime_Is_Null = dataRow.IsLoginTimeNull();
				if (!dataRow.IsLoginTimeNull())
				{
					this.m_LoginTime = dataRow.LoginTime;
				}
				this.m_RemoteServer_Is_Null = dataRow.IsRemoteServerNull();
				if (!dataRow.IsRemoteServerNull())
				{
					this.m_RemoteServer = dataRow.RemoteServer;
				}
	
				this.m_LocationID = dataRow.LocationID;
	
				this.m_AccessProfileID = dataRow.AccessProfileID;
	
				this.m_SiteConnectionType = dataRow.SiteConnectionType;
	
				this.m_SyncDataType = dataRow.SyncDataType;
	
				this.m_TransportDataType = dataRow.TransportDataType;
	
			}

			/// <summary>
			/// Creates and initializes a new <see cref="DataSetAdmin.TrunkAdminView1Row"/> instance 
			/// with the same values as the current object.
			/// </summary>
			/// <param name="dataTable">Where new row will be created.</param>
			/// <returns>Created row.</returns>
			public virtual DataSetAdmin.TrunkAdminView1Row CreateDataRow(DataSetAdmin.TrunkAdminView1DataTable dataTable)
			{
				// NewTrunkAdminView1Row gives a detached row that fits the table's schema. Adding
				// it to the table is left to the caller, as AddToDataSet does.
				DataSetAdmin.TrunkAdminView1Row dataRow = dataTable.NewTrunkAdminView1Row();
		
				/*Copy Data Object to DataRow*/
				dataRow.PortBundleID = this.m_PortBundleID;

				dataRow.Name = this.m_Name;

				dataRow.Host = this.m_Host;

				dataRow.NonMatchingNumberBehavior = this.m_NonMatchingNumberBehavior;
				// The _Is_Null flag takes precedence over the value field. A value field left at
				// its default would otherwise be stored as a real value and not as DBNull.
				if (this.m_NonMatchingNumberCallingNumber_Is_Null)
				{
					dataRow.SetNonMatchingNumberCallingNumberNull();
				}
				else
				{
					dataRow.NonMatchingNumberCallingNumber = this.m_NonMatchingNumberCallingNumber;
				}
				dataRow.MaxIncommingCalls = this.m_MaxIncommingCalls;

				dataRow.MaxOutgoingCalls = this.m_MaxOutgoingCalls;

				dataRow.MaxCalls = this.m_MaxCalls;

				dataRow.Enabled = this.m_Enabled;
				if (this.m_Description_Is_Null)
				{
					dataRow.SetDescriptionNull();
				}
				else
				{
					dataRow.Description = this.m_Description;
				}
				dataRow.CodecG711 = this.m_CodecG711;

				dataRow.CodecG729 = this.m_CodecG729;

				dataRow.CodecT38 = this.m_CodecT38;

				dataRow.PortBundleName = this.m_PortBundleName;

				dataRow.PortBundleType = this.m_PortBundleType;
				if (this.m_LoginTime_Is_Null)
				{
					dataRow.SetLoginTimeNull();
				}
				else
				{
					dataRow.LoginTime = this.m_LoginTime;
				}
				dataRow.LocationID = this.m_LocationID;

				dataRow.AccessProfileID = this.m_AccessProfileID;

				dataRow.SiteConnectionType = this.m_SiteConnectionType;

				dataRow.SyncDataType = this.m_SyncDataType;

				dataRow.TransportDataType = this.m_TransportDataType;

				return dataRow;
			}
			/// <summary>
			/// This method shall be called to transfer the changes made in the object
			/// to the instance of <see cref="DataSetAdmin.TrunkAdminView1Row"/>.
			/// </summary>
			/// <param name="dataRow">Instance of <see cref="DataSetAdmin.TrunkAdminView1Row"/> to be changed.</param>
		internal virtual void ExecuteChanges(ref DataSetAdmin.TrunkAdminView1Row dataRow)
		{
			ExecuteChanges(ref dataRow, true);
		}
			/// <summary>
			/// This method shall be called to transfer the changes made in the object
			/// to the instance of <see cref="DataSetAdmin.TrunkAdminView1Row"/>.
			/// </summary>
			/// <param name="dataRow">Instance of <see cref="DataSetAdmin.TrunkAdminView1Row"/> to be changed.</param>
			/// <param name="SetNull">If <b>true</b>, then DataRow columns (nullable fields)
			/// are assigned to DBNull value when updating datarow; if <b>false</b>, that is
			/// not done.</param>
		internal virtual void ExecuteChanges(ref DataSetAdmin.TrunkAdminView1Row dataRow, bool SetNull)
		{
			// The typed DataSet that owns the row is taken at the start, before any field is
			// touched.
			DataSetAdmin ds = (DataSetAdmin) dataRow.Table.DataSet;
			
			// Any failure part way through the field copies rolls the row back to its last
			// accepted values. The exception is then thrown again, so the caller never sees a
			// half-updated row.
			try
			{
			
				// Each column is written only when its value differs from the row's value. Columns
				// that did not change keep their original value and do not show as modified.
				if (!this.m_PortBundleID.Equals(dataRow.PortBundleID))
				{
					dataRow.PortBundleID = this.m_PortBundleID;
				}
		
				if (!this.m_Name.Equals(dataRow.Name))
				{
					dataRow.Name = this.m_Name;
				}
		
				if (!this.m_Host.Equals(dataRow.Host))
				{
					dataRow.Host = this.m_Host;
				}
		
				if (!this.m_NonMatchingNumberBehavior.Equals(dataRow.NonMatchingNumberBehavior))
				{
					dataRow.NonMatchingNumberBehavior = this.m_NonMatchingNumberBehavior;
				}
				// In nullable columns, a value that is not null is written when the row is null or
				// holds a different value. A null is written only when SetNull is true. With
				// SetNull false, a null field leaves the row's current value in place.
				if (!this.m_NonMatchingNumberCallingNumber_Is_Null)
				{
					if (dataRow.IsNonMatchingNumberCallingNumberNull() || 
							!this.m_NonMatchingNumberCallingNumber.Equals(dataRow.NonMatchingNumberCallingNumber))
					{
						dataRow.NonMatchingNumberCallingNumber = this.m_NonMatchingNumberCallingNumber;
					}
				}
				else if (!dataRow.IsNonMatchingNumberCallingNumberNull())
				{
					// With SetNull false, an entry that lacks this value cannot clear what the row
					// already holds.
					if (SetNull)
					{
						dataRow.SetNonMatchingNumberCallingNumberNull();
					}
				}
				if (!this.m_MaxIncommingCalls.Equals(dataRow.MaxIncommingCalls))
				{
					dataRow.MaxIncommingCalls = this.m_MaxIncommingCalls;
				}
		
				if (!this.m_MaxOutgoingCalls.Equals(dataRow.MaxOutgoingCalls))
				{
					dataRow.MaxOutgoingCalls = this.m_MaxOutgoingCalls;
				}
		
				if (!this.m_MaxCalls.Equals(dataRow.MaxCalls))
				{
					dataRow.MaxCalls = this.m_MaxCalls;
				}
		
				if (!this.m_Enabled.Equals(dataRow.Enabled))
				{
					dataRow.Enabled = this.m_Enabled;
				}
				if (!this.m_Description_Is_Null)
				{
					if (dataRow.IsDescriptionNull() || 
							!this.m_Description.Equals(dataRow.Description))
					{
						dataRow.Description = this.m_Description;
					}
				}
				else if (!dataRow.IsDescriptionNull())
				{
					if (SetNull)
					{
						dataRow.SetDescriptionNull();
					}
				}
				if (!this.m_CodecG711.Equals(dataRow.CodecG711))
				{
					dataRow.CodecG711 = this.m_CodecG711;
				}
		
				if (!this.m_CodecG729.Equals(dataRow.CodecG729))
				{
					dataRow.CodecG729 = this.m_CodecG729;
				}
		
				if (!this.m_CodecT38.Equals(dataRow.CodecT38))
				{
					dataRow.CodecT38 = this.m_CodecT38;
				}
		
				if (!this.m_PortBundleName.Equals(dataRow.PortBundleName))
				{
					dataRow.PortBundleName = this.m_PortBundleName;
				}
		
				if (!this.m_PortBundleType.Equals(dataRow.PortBundleType))
				{
					dataRow.PortBundleType = this.m_PortBundleType;
				}
				if (!this.m_LoginTime_Is_Null)
				{
					if (dataRow.IsLoginTimeNull() || 
							!this.m_LoginTime.Equals(dataRow.LoginTime))
					{
						dataRow.LoginTime = this.m_LoginTime;
					}
				}
				else if (!dataRow.IsLoginTimeNull())
				{
					if (SetNull)
					{
						dataRow.SetLoginTimeNull();
					}
				}
				if (!this.m_LocationID.Equals(dataRow.LocationID))
				{
					dataRow.LocationID = this.m_LocationID;
				}
		
				if (!this.m_AccessProfileID.Equals(dataRow.AccessProfileID))
				{
					dataRow.AccessProfileID = this.m_AccessProfileID;
				}
		
				if (!this.m_SiteConnectionType.Equals(dataRow.SiteConnectionType))
				{
					dataRow.SiteConnectionType = this.m_SiteConnectionType;
				}
		
				if (!this.m_SyncDataType.Equals(dataRow.SyncDataType))
				{
					dataRow.SyncDataType = this.m_SyncDataType;
				}
		
				if (!this.m_TransportDataType.Equals(dataRow.TransportDataType))
				{
					dataRow.TransportDataType = this.m_TransportDataType;
				}
		
			}
			catch(Exception)
			{ 
				if (dataRow != null)
					dataRow.RejectChanges();  
				throw;
			}
		}

			/// <summary>
			/// Returns the DataRow with the corresponding
			/// data to this object.
			/// </summary>
			/// <returns>Instance of <see cref="DataSetAdmin.TrunkAdminView1Row"/>.</returns>
		public virtual DataSetAdmin.TrunkAdminView1Row GetBoundDataRow()
		{
			return GetBoundDataRow(true);
		}
			/// <summary>
			/// Returns the DataRow with the corresponding
			/// data to this object.
			/// </summary>
			/// <param name="applyChanges">If true, applies changes to DataRow, else do not.</param>
			/// <returns>Instance of <see cref="DataSetAdmin.TrunkAdminView1Row"/>.</returns>
		public virtual DataSetAdmin.TrunkAdminView1Row GetBoundDataRow(bool applyChanges)
		{
			// The row is looked up by m_DataRowId in the shared DataRowStore, so this entry only
			// reaches a live row while the store still holds an entry under that key.
			DataSetAdmin.TrunkAdminView1Row dataRow = (DataSetAdmin.TrunkAdminView1Row) 
					DataRowStore.Instance[this.m_DataRowId].dataRow;
			// A detached row has been taken out of its table since the entry was bound. Reporting
			// it as a concurrency conflict keeps an edit from landing on a row that the DataSet no
			// longer tracks.
			if (dataRow.RowState == System.Data.DataRowState.Detached)
			{
				throw new SDBConcurrencyException("TTrunkAdminView1Entry is no longer valid.", false);
			}
			// A row already marked Deleted is returned as it is. Writing the fields into a deleted
			// row would fail, so the changes are not applied to it.
			if(applyChanges && dataRow.RowState != System.Data.DataRowState.Deleted )
			{
				ExecuteChanges(ref dataRow);
			}
			return dataRow;
		}

			/// <summary>
			/// Returns the DataSet associated to this object.
			/// </summary>
			/// <returns>Instance of <see cref="DataSetAdmin"/>.</returns>
		public virtual DataSetAdmin GetBoundDataSet()
		{			
			DataSetAdmin boundDataSet;

			try
			{
				// Any failure while resolving the store entry, its row or its table is reported as
				// a concurrency conflict, not as the original exception.
				boundDataSet = (DataSetAdmin) 
						DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
			}
			catch(Exception)
			{
				throw new SDBConcurrencyException("TTrunkAdminView1Entry is no longer valid.", false);
			}

			return boundDataSet;
		}
			/// <summary>
			/// Returns an unbounded DataRow with the corresponding
			/// data to this object.
			/// </summary>
			/// <returns>Instance of <see cref="DataSetAdmin.TrunkAdminView1Row"/>.</returns>
		public virtual DataSetAdmin.TrunkAdminView1Row GetUnboundDataRow()
		{
			DataSetAdmin dataSet;

			// A new, empty DataSetAdmin is built so that the row has a table to belong to.
			// NewTrunkAdminView1Row only creates the row and does not add it, so it stays
			// detached.
			dataSet = new DataSetAdmin();
			DataSetAdmin.TrunkAdminView1Row dataRow = (DataSetAdmin.TrunkAdminView1Row) 
					this.CreateDataRow(dataSet.TrunkAdminView1);
			return dataRow;
		}

		/// <summary>
		/// Add row to table in DataSet.
		/// </summary>
		public virtual DataSetAdmin.TrunkAdminView1Row AddToDataSet(ref DataSetAdmin dataSet)
		{
			DataSetAdmin.TrunkAdminView1Row dataRow = (DataSetAdmin.TrunkAdminView1Row) 
					this.CreateDataRow(dataSet.TrunkAdminView1);
			// Adding the row to the table gives it the Added state in the caller's DataSet.
			dataSet.TrunkAdminView1.AddTrunkAdminView1Row(dataRow);
			return dataRow;
		}
		/// <summary>
		/// This method shall be called to delete a data row.
		/// </summary>
		public virtual void Delete()
		{
			// Instruct the data row to delete itself
			this.GetBoundDataRow().Delete();
		}

		#region Foreign keys
			public virtual void SetForeignKey() {
			}
			#endregion
		}
	}
}
