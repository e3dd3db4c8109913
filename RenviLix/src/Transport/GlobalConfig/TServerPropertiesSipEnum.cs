/*
 * Moves rows of the ServerPropertiesSIP table in DataSetGlobalConfig to and from serializable
 * TServerPropertiesSipEntry objects. The constructors wrap rows into the inherited objectList,
 * copy them into ServerPropertiesSipEntries and start with an empty deleted array. UpdateDataSet
 * then inserts entries whose m_DataRowId is empty, patches rows found through DataRowStore with
 * GetBoundDataRow and ExecuteChanges, and deletes the rows of deleted entries. DefaultSIPRealm,
 * StunServer and StunServerPort each carry a DBNull flag beside their value, while SIPAuthMode is
 * read, created and compared as a plain value.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using RenviLix.Transport.GlobalConfig;
using LanvaNex.Datamanager;

namespace RenviLix.Transport.GlobalConfig
{
	[DataContract]
	public class TServerPropertiesSipEnum : TEnum
	{
		/// <summary>
		/// Left null by the parameterless constructor; UpdateDataSet, Delete and SetForeignKey read
		/// its Length, so it must be assigned first.
		/// </summary>
		[DataMember]
		public TServerPropertiesSipEntry[] ServerPropertiesSipEntries;

		/// <summary>
		/// The row-based constructors start this empty; entries placed here later have their bound
		/// rows deleted by UpdateDataSet when their id is not empty.
		/// </summary>
		[DataMember]
		public TServerPropertiesSipEntry[] ServerPropertiesSipDeletedEntries;

		public TServerPropertiesSipEnum()
		{}
		
		public TServerPropertiesSipEnum( DataSetGlobalConfig dataSet )
			:this(dataSet, true)
		{}

		public TServerPropertiesSipEnum( DataSetGlobalConfig dataSet, bool forUpdate )
		{
			
			// Wraps each row in table order with no RowState check, so a table of 3 rows yields 3
			// entries.
			for (int i = 0; i < dataSet.ServerPropertiesSIP.Rows.Count; i++)
				this.objectList.Add( new TServerPropertiesSipEntry((DataSetGlobalConfig.ServerPropertiesSIPRow)(dataSet.ServerPropertiesSIP.Rows[i]), forUpdate) );

			this.ServerPropertiesSipEntries = new TServerPropertiesSipEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
				this.ServerPropertiesSipEntries[i] = ((TServerPropertiesSipEntry)(this.objectList[i]));
			this.ServerPropertiesSipDeletedEntries = new TServerPropertiesSipEntry[0];
		}

		/// <summary>
		/// Wraps each given row through the one-argument entry constructor, which passes forUpdate
		/// true; each element must be a ServerPropertiesSIPRow or the cast throws
		/// InvalidCastException.
		/// </summary>
		public TServerPropertiesSipEnum(DataRow[] rows)
		{

			for (int i = 0; i < rows.Length; i++)
				this.objectList.Add( new TServerPropertiesSipEntry((DataSetGlobalConfig.ServerPropertiesSIPRow)(rows[i])) );

			this.ServerPropertiesSipEntries = new TServerPropertiesSipEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
				this.ServerPropertiesSipEntries[i] = ((TServerPropertiesSipEntry)(this.objectList[i]));
			this.ServerPropertiesSipDeletedEntries = new TServerPropertiesSipEntry[0];
		}

		public TServerPropertiesSipEnum(DataRow[] rows, bool forUpdate)
		{

			for (int i = 0; i < rows.Length; i++)
				this.objectList.Add( new TServerPropertiesSipEntry((DataSetGlobalConfig.ServerPropertiesSIPRow)(rows[i]), forUpdate) );

			this.ServerPropertiesSipEntries = new TServerPropertiesSipEntry[this.objectList.Count];
			for (int i = 0; i < this.objectList.Count; i++)
				this.ServerPropertiesSipEntries[i] = ((TServerPropertiesSipEntry)(this.objectList[i]));
			this.ServerPropertiesSipDeletedEntries = new TServerPropertiesSipEntry[0];
		}

		/// <summary>
		/// Entries with an empty m_DataRowId are added to ds as new rows; all others resolve their
		/// own row through DataRowStore and are patched in place. Deletions run only after all
		/// updates.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetGlobalConfig ds)
		{
			for (int i = 0; i < this.ServerPropertiesSipEntries.Length; i++)
			{
				if (this.ServerPropertiesSipEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.ServerPropertiesSipEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					this.ServerPropertiesSipEntries[i].GetBoundDataRow();
				}
			}
			for (int i = 0; i < this.ServerPropertiesSipDeletedEntries.Length; i++)
			{
				// An empty id means the entry never had a row, so there is nothing to delete.
				if (!this.ServerPropertiesSipDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					this.ServerPropertiesSipDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Every entry in both arrays must resolve to a row that is not detached; an
		/// SDBConcurrencyException stops the loop with the earlier rows already deleted.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < this.ServerPropertiesSipEntries.Length; i++)
			{
				this.ServerPropertiesSipEntries[i].Delete();
			}
			for (int i = 0; i < this.ServerPropertiesSipDeletedEntries.Length; i++)
			{
				this.ServerPropertiesSipDeletedEntries[i].Delete();
			}
		}

		public virtual void SetForeignKey()
		{
			for (int i = 0; i < this.ServerPropertiesSipEntries.Length; i++)
			{
				this.ServerPropertiesSipEntries[i].SetForeignKey();
			}
		}

		[DataContract]
		public class TServerPropertiesSipEntry
		{
			[DataMember] 
			public Guid m_DataRowId;

			[DataMember] 
			public String m_DefaultSIPRealm;

			[DataMember]
			public Boolean m_DefaultSIPRealm_Is_Null ;

			[DataMember] 
			public String m_StunServer;

			[DataMember]
			public Boolean m_StunServer_Is_Null ;

			/// <summary>
			/// Int16, so only -32768..32767 fits; the value is read and written only when
			/// m_StunServerPort_Is_Null is false.
			/// </summary>
			[DataMember] 
			public Int16 m_StunServerPort;

			[DataMember]
			public Boolean m_StunServerPort_Is_Null ;

			/// <summary>
			/// Byte, 0..255, handled as non-nullable: Init reads it, and CreateDataRow and
			/// ExecuteChanges write it with no null test.
			/// </summary>
			[DataMember] 
			public Byte m_SIPAuthMode;

			[DataMember]
			public Boolean m_SIPAuthMode_Is_Null ;

			[DataMember] 
			public int m_EntryID;

			[DataMember]
			public Boolean m_EntryID_Is_Null ;

			public TServerPropertiesSipEntry()
			{}
		
			public TServerPropertiesSipEntry( DataSetGlobalConfig.ServerPropertiesSIPRow dataRow )
			{
				Init(dataRow, true);
			}

			public TServerPropertiesSipEntry( DataSetGlobalConfig.ServerPropertiesSIPRow dataRow, bool forUpdate )
			{
				this.Init(dataRow, forUpdate);
			}

			public virtual void Init( DataSetGlobalConfig.ServerPropertiesSIPRow dataRow)
			{
				Init(dataRow, true);
			}

			/// <summary>
			/// Resets m_DataRowId to Guid.Empty, then copies the three nullable columns as flag
			/// plus value, reading each value only after its null test because the typed getters
			/// throw StrongTypingException on DBNull.
			/// </summary>
			public virtual void Init( DataSetGlobalConfig.ServerPropertiesSIPRow dataRow, bool forUpdate)
			{	
				this.m_DataRowId = System.Guid.Empty;
				
				this.m_DefaultSIPRealm_Is_Null = dataRow.IsDefaultSIPRealmNull();
				if ( !dataRow.IsDefaultSIPRealmNull() )
				{
					this.m_DefaultSIPRealm = dataRow.DefaultSIPRealm;
				}
				
				this.m_StunServer_Is_Null = dataRow.IsStunServerNull();
				if ( !dataRow.IsStunServerNull() )
				{
					this.m_StunServer = dataRow.StunServer;
				}
				
				this.m_StunServerPort_Is_Null = dataRow.IsStunServerPortNull();
				if ( !dataRow.IsStunServerPortNull() )
				{
					this.m_StunServerPort = dataRow.StunServerPort;
				}
				
				// SIPAuthMode and EntryID are read directly, so a DBNull in either column throws
				// StrongTypingException here.
				this.m_SIPAuthMode = dataRow.SIPAuthMode;
				this.m_EntryID = dataRow.EntryID;
			}

			///<summary>
			///Create a new data row.
			///</summary>
			public virtual DataSetGlobalConfig.ServerPropertiesSIPRow CreateDataRow( DataSetGlobalConfig.ServerPropertiesSIPDataTable dataTable )
			{
				// Returns a detached row filled from the entry; EntryID is left to the table, and
				// adding the row is left to AddToDataSet or the caller.
				DataSetGlobalConfig.ServerPropertiesSIPRow dataRow = dataTable.NewServerPropertiesSIPRow();
				if ( m_DefaultSIPRealm_Is_Null )
				{
					dataRow.SetDefaultSIPRealmNull();
				}
				else
				{
					dataRow.DefaultSIPRealm = this.m_DefaultSIPRealm;
				}
				if ( m_StunServer_Is_Null )
				{
					dataRow.SetStunServerNull();
				}
				else
				{
					dataRow.StunServer = this.m_StunServer;
				}
				if ( m_StunServerPort_Is_Null )
				{
					dataRow.SetStunServerPortNull();
				}
				else
				{
					dataRow.StunServerPort = this.m_StunServerPort;
				}
				// Assigned unconditionally, since this column has no null-flag path.
				dataRow.SIPAuthMode = this.m_SIPAuthMode;
				return dataRow;
			}
			
			
			///<summary>
			///Copy the data from the entry an update the associated datarow.
			///</summary>
			internal virtual void ExecuteChanges( ref DataSetGlobalConfig.ServerPropertiesSIPRow dataRow )
			{
				// This overload always clears the columns that the entry marks null.
				ExecuteChanges(ref dataRow, true);
			}

			///<summary>
			///Copy the data from the entry an update the associated datarow.
			///</summary>
			internal virtual void ExecuteChanges( ref DataSetGlobalConfig.ServerPropertiesSIPRow dataRow, bool SetNull)
			{
				DataSetGlobalConfig ds = (DataSetGlobalConfig) dataRow.Table.DataSet;
				try
				{
					// The nullable columns follow one rule: write a non-null entry value only when
					// the row is null or differs, and clear the row's value only when SetNull is
					// true. For example, entry StunServerPort 10 against row 20 writes 10, while a
					// null entry against row 20 with SetNull false keeps 20.
					if ( !m_DefaultSIPRealm_Is_Null )
					{
						if ( dataRow.IsDefaultSIPRealmNull() || !this.m_DefaultSIPRealm.Equals(dataRow.DefaultSIPRealm) )
						{
							dataRow.DefaultSIPRealm = this.m_DefaultSIPRealm;
						}
					}
					else if ( !dataRow.IsDefaultSIPRealmNull() )
					{
						if (SetNull)
							dataRow.SetDefaultSIPRealmNull();
					}
					if ( !m_StunServer_Is_Null )
					{
						if ( dataRow.IsStunServerNull() || !this.m_StunServer.Equals(dataRow.StunServer) )
						{
							dataRow.StunServer = this.m_StunServer;
						}
					}
					else if ( !dataRow.IsStunServerNull() )
					{
						if (SetNull)
							dataRow.SetStunServerNull();
					}
					if ( !m_StunServerPort_Is_Null )
					{
						if ( dataRow.IsStunServerPortNull() || !this.m_StunServerPort.Equals(dataRow.StunServerPort) )
						{
							dataRow.StunServerPort = this.m_StunServerPort;
						}
					}
					else if ( !dataRow.IsStunServerPortNull() )
					{
						if ( SetNull )
							dataRow.SetStunServerPortNull();
					}
					// SIPAuthMode has no null branch: it is written whenever the byte differs,
					// whatever SetNull is.
					if ( !this.m_SIPAuthMode.Equals(dataRow.SIPAuthMode) )
					{
						dataRow.SIPAuthMode = this.m_SIPAuthMode;
					}
				}
				catch( Exception )
				{
					// Reverts the row to its last accepted values, including changes made before
					// this call, then rethrows the original exception.
					if ( dataRow != null ) 
						dataRow.RejectChanges();
					throw;
				}
			}

			public virtual DataSetGlobalConfig.ServerPropertiesSIPRow GetBoundDataRow()
			{
				return GetBoundDataRow( true );
			}

			public virtual DataSetGlobalConfig.ServerPropertiesSIPRow GetBoundDataRow( bool applyChanges )
			{
				// Looks up the row in DataRowStore by m_DataRowId; a detached result means the row
				// has left its table and is reported as a concurrency failure.
				DataSetGlobalConfig.ServerPropertiesSIPRow dataRow = (DataSetGlobalConfig.ServerPropertiesSIPRow) DataRowStore.Instance[this.m_DataRowId].dataRow;				
				
				if ( dataRow.RowState == DataRowState.Detached )
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TServerPropertiesSipEntry is no longer valid.", false);
				}
				// A Deleted row's current values cannot be read, so a deleted row is returned
				// without applying the entry.
				if ( applyChanges && dataRow.RowState != DataRowState.Deleted ) 
				{
					this.ExecuteChanges(ref dataRow);
				}
				return dataRow;
			}
			
			public virtual DataSetGlobalConfig GetBoundDataSet()
			{
				try
				{
					// Any failure in the lookup or in the Table.DataSet chain is reported as
					// SDBConcurrencyException.
					return (DataSetGlobalConfig) ( DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet );
				}
				catch(Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TServerPropertiesSipEntry is no longer valid.", false);
				}
			}
	
			public virtual DataSetGlobalConfig.ServerPropertiesSIPRow GetUnboundDataRow()
			{
				// A fresh DataSetGlobalConfig gives CreateDataRow a table to build from, and the
				// resulting row stays detached.
				DataSetGlobalConfig ds = new DataSetGlobalConfig();
				return this.CreateDataRow( ds.ServerPropertiesSIP );
			}
			
			public virtual DataSetGlobalConfig.ServerPropertiesSIPRow AddToDataSet( ref DataSetGlobalConfig dataSet)
			{
				// The row is added in the Added state; the dataSet reference itself is not
				// reassigned.
				DataSetGlobalConfig.ServerPropertiesSIPRow dataRow = this.CreateDataRow( dataSet.ServerPropertiesSIP );
				dataSet.ServerPropertiesSIP.AddServerPropertiesSIPRow(dataRow);
				return dataRow;
			}

			public virtual void Delete()
			{
				// Applies the entry's values through GetBoundDataRow(), then marks the row
				// deleted.
				this.GetBoundDataRow().Delete();
			}

			public virtual void SetForeignKey()
			{
			}
		}
	}
	
}
