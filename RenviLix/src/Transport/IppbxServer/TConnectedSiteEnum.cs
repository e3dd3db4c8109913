/*
 * Carries the ConnectedSites rows of a DataSetSyncManager across a WCF data contract and writes
 * edits back. Each row becomes a TConnectedSiteEntry that holds copies of its column values. An
 * entry built for update also holds a Guid key into DataRowStore, which later finds the same live
 * row again. UpdateDataSet then adds entries that have no key as new rows and pushes changed
 * values into keyed rows through GetBoundDataRow and ExecuteChanges. It also deletes the keyed
 * rows listed in ConnectedSitesDeletedEntries.
 */
using System;
using System.Data;

using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

using System.ServiceModel;

using LanvaNex;
using LanvaNex.Datamanager;
using RenviLix;

using SWConfigDataSharedLib;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.IppbxServer
{
	[DataContract]
	public class TConnectedSiteEnum : TEnum
	{
		/// <summary>
		/// Current entries, in table row order when built from a data set.
		/// </summary>
		[DataMember]
		public TConnectedSiteEntry[] ConnectedSitesEntries;
		/// <summary>
		/// Entries whose stored rows the receiver deletes. Every constructor here leaves this array
		/// empty, so deletions happen only when a caller fills it in.
		/// </summary>
		[DataMember]
		public TConnectedSiteEntry[] ConnectedSitesDeletedEntries;

		
		/// <summary>
		/// Used for deserialization. Both arrays stay null until they are assigned.
		/// </summary>
		public TConnectedSiteEnum()
		{
		}
		
		/// <summary>
		/// Passes forUpdate as true, so each entry is bound to its row.
		/// </summary>
		public TConnectedSiteEnum(DataSetSyncManager dataSet) : this(dataSet, true)
		{
		}
		
		/// <summary>
		/// Rows are collected in the base-class objectList first and then copied into a typed
		/// array. An empty table gives zero-length arrays.
		/// </summary>
		public TConnectedSiteEnum(DataSetSyncManager dataSet, bool forUpdate)
		{
			
			for (int i = 0; i <  dataSet.ConnectedSites.Rows.Count; i++)
			{
				objectList.Add(new TConnectedSiteEntry(dataSet.ConnectedSites.Rows[i] as DataSetSyncManager.ConnectedSitesRow, forUpdate));
			}
			ConnectedSitesEntries = new TConnectedSiteEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				ConnectedSitesEntries[i] = objectList[i] as TConnectedSiteEntry;
			}
			ConnectedSitesDeletedEntries = new TConnectedSiteEntry[0];
		}
		
		/// <summary>
		/// Each entry is built with forUpdate true, for any chosen subset of rows such as the
		/// result of a Select.
		/// </summary>
		public TConnectedSiteEnum(DataRow[] rows)
		{
			for (int i = 0; i <  rows.Length; i++)
			{
				objectList.Add(new TConnectedSiteEntry(rows[i] as DataSetSyncManager.ConnectedSitesRow));
			}
			ConnectedSitesEntries = new TConnectedSiteEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				ConnectedSitesEntries[i] = objectList[i] as TConnectedSiteEntry;
			}
			ConnectedSitesDeletedEntries = new TConnectedSiteEntry[0];
		}
		
		public TConnectedSiteEnum(DataRow[] rows, bool forUpdate)
		{
			for (int i = 0; i <  rows.Length; i++)
			{
				objectList.Add(new TConnectedSiteEntry(rows[i] as DataSetSyncManager.ConnectedSitesRow, forUpdate));
			}
			ConnectedSitesEntries = new TConnectedSiteEntry[objectList.Count];
			for (int i = 0; i < objectList.Count; i++)
			{
				ConnectedSitesEntries[i] = objectList[i] as TConnectedSiteEntry;
			}
			ConnectedSitesDeletedEntries = new TConnectedSiteEntry[0];
		}
		
		/// <summary>
		/// An entry whose key is Guid.Empty was never bound, so it becomes a new row. A keyed entry
		/// is written back into its stored row. Removed entries without a key have no row to delete
		/// and are skipped.
		/// </summary>
		public virtual void UpdateDataSet(ref DataSetSyncManager ds)
		{
			for (int i = 0; i < ConnectedSitesEntries.Length; i++)
			{
				if(ConnectedSitesEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					ConnectedSitesEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// The returned row is discarded. The call is made only because its default
					// applies ExecuteChanges, which copies the entry's fields into the stored row.
					ConnectedSitesEntries[i].GetBoundDataRow();
				}
			}
			
			for (int i = 0; i < ConnectedSitesDeletedEntries.Length; i++)
			{
				if(!ConnectedSitesDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
				{
					ConnectedSitesDeletedEntries[i].Delete();
				}
			}
		}

		/// <summary>
		/// Deletes the stored row of every entry in both arrays, each through its own Delete.
		/// </summary>
		public virtual void Delete()
		{
			for (int i = 0; i < ConnectedSitesEntries.Length; i++)
			{
				ConnectedSitesEntries[i].Delete();
			}

			for (int i = 0; i < ConnectedSitesDeletedEntries.Length; i++)
			{
				ConnectedSitesDeletedEntries[i].Delete();
			}
		}

		/// <summary>
		/// Forwards to current entries only. Removed entries are not touched.
		/// </summary>
		public virtual void SetForeignKey()
		{
			for (int i = 0; i < ConnectedSitesEntries.Length; i++)
			{
				ConnectedSitesEntries[i].SetForeignKey();
			}
		}
		
		[DataContract]
		public class TConnectedSiteEntry
		{
			/// <summary>
			/// Holds the key returned by DataRowStore.Instance.Add, or Guid.Empty when the entry is
			/// not bound. UpdateDataSet reads Guid.Empty as "add a new row".
			/// </summary>
			[DataMember]
			public Guid m_DataRowId;
			[DataMember]
			public int m_ConnectedIpPbxID;
			[DataMember]
			public bool m_ConnectedIpPbxID_Is_Null;
			[DataMember]
			public string m_SIPRealm;
			[DataMember]
			public bool m_SIPRealm_Is_Null;
			[DataMember]
			public DateTime m_LastConfirmation;
			[DataMember]
			public bool m_LastConfirmation_Is_Null;
			[DataMember]
			public Guid m_SiteGUID;
			[DataMember]
			public bool m_SiteGUID_Is_Null;
			[DataMember]
			public bool m_IsLocalSite;
			[DataMember]
			public bool m_IsLocalSite_Is_Null;
			[DataMember]
			public string m_MasterServer;
			[DataMember]
			public bool m_MasterServer_Is_Null;
			[DataMember]
			public string m_StandbyServer;
			[DataMember]
			public bool m_StandbyServer_Is_Null;

			
			public TConnectedSiteEntry()
			{
			}
			
			public TConnectedSiteEntry(DataSetSyncManager.ConnectedSitesRow dataRow)
			{
				Init(dataRow, true);
			}
			
			public TConnectedSiteEntry(DataSetSyncManager.ConnectedSitesRow dataRow, bool forUpdate)
			{
				Init(dataRow, forUpdate);
			}

			public virtual void Init(DataSetSyncManager.ConnectedSitesRow dataRow)
			{
				Init(dataRow, true);
			}
			
			/// <summary>
			/// With forUpdate the row is put into DataRowStore and the entry keeps its id; without it
			/// the id is Guid.Empty.
			/// </summary>
			public virtual void Init(DataSetSyncManager.ConnectedSitesRow dataRow, bool forUpdate)
			{
				if (forUpdate)
					m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					m_DataRowId = Guid.Empty;
				
				m_ConnectedIpPbxID = dataRow.ConnectedIpPbxID;
				// Typed-row getters throw when the column holds DBNull, so the nullable realm and
				// server columns are read only when set; every other copied column must have a value.
				m_SIPRealm = dataRow.IsSIPRealmNull() ? null : dataRow.SIPRealm;
				m_LastConfirmation = dataRow.LastConfirmation;
				m_SiteGUID = dataRow.SiteGUID;
				m_IsLocalSite = dataRow.IsLocalSite;
				m_MasterServer = dataRow.IsMasterServerNull() ? null : dataRow.MasterServer;
				m_StandbyServer = dataRow.IsStandbyServerNull() ? null : dataRow.StandbyServer;
			}
			
			/// <summary>
			/// Builds a detached row from NewConnectedSitesRow and copies every value field into
			/// it. The row joins the table only when a caller adds it, as AddToDataSet does.
			/// </summary>
			public virtual DataSetSyncManager.ConnectedSitesRow CreateDataRow(DataSetSyncManager.ConnectedSitesDataTable dataTable)
			{
				DataSetSyncManager.ConnectedSitesRow dataRow = dataTable.NewConnectedSitesRow();

				dataRow.ConnectedIpPbxID = m_ConnectedIpPbxID;
				dataRow.SIPRealm = m_SIPRealm;
				dataRow.LastConfirmation = m_LastConfirmation;
				dataRow.SiteGUID = m_SiteGUID;
				dataRow.IsLocalSite = m_IsLocalSite;
				dataRow.MasterServer = m_MasterServer;
				dataRow.StandbyServer = m_StandbyServer;
				
				return dataRow;
			}
			
			internal virtual void ExecuteChanges(ref DataSetSyncManager.ConnectedSitesRow dataRow)
			{
				ExecuteChanges(ref dataRow, true);
			}

			/// <summary>
			/// Each column is assigned only when its value differs, so unchanged columns are not
			/// written. If an assignment throws, RejectChanges reverts every pending change on the
			/// row before the exception is rethrown, not only the changes from this call.
			/// </summary>
			internal virtual void ExecuteChanges(ref DataSetSyncManager.ConnectedSitesRow dataRow, bool SetNull)
			{
				DataSetSyncManager DataSet = dataRow.Table.DataSet as DataSetSyncManager;
				
				try
				{
				
					if (m_ConnectedIpPbxID.Equals(dataRow.ConnectedIpPbxID) == false)
					{
						dataRow.ConnectedIpPbxID = m_ConnectedIpPbxID;
					}
					
					if (m_SIPRealm.Equals(dataRow.SIPRealm) == false)
					{
						dataRow.SIPRealm = m_SIPRealm;
					}
					
					if (m_LastConfirmation.Equals(dataRow.LastConfirmation) == false)
					{
						dataRow.LastConfirmation = m_LastConfirmation;
					}
					
					if (m_SiteGUID.Equals(dataRow.SiteGUID) == false)
					{
						dataRow.SiteGUID = m_SiteGUID;
					}
					
					if (m_IsLocalSite.Equals(dataRow.IsLocalSite) == false)
					{
						dataRow.IsLocalSite = m_IsLocalSite;
					}
					
					if (m_MasterServer.Equals(dataRow.MasterServer) == false)
					{
						dataRow.MasterServer = m_MasterServer;
					}
					
					if (m_StandbyServer.Equals(dataRow.StandbyServer) == false)
					{
						dataRow.StandbyServer = m_StandbyServer;
					}
					
				}
				catch (Exception)
				{
					if (dataRow != null)
					{
						dataRow.RejectChanges();
					}
					throw;
				}
			}


			public virtual DataSetSyncManager.ConnectedSitesRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
			
			public virtual DataSetSyncManager.ConnectedSitesRow GetBoundDataRow(bool applyChanges)
			{
				// A Detached row has been removed from its table, so the entry no longer matches
				// live data. That case is reported as a concurrency exception.
				DataSetSyncManager.ConnectedSitesRow dataRow = DataRowStore.Instance[m_DataRowId].dataRow as DataSetSyncManager.ConnectedSitesRow;

				if (dataRow.RowState == DataRowState.Detached)
				{
					throw new SDBConcurrencyException("TConnectedSiteEntry is no longer valid.", false);
				}
				
				// The current values of a Deleted row cannot be read or written, so changes are
				// applied only to rows that are still live.
				if (applyChanges && dataRow.RowState != DataRowState.Deleted)
				{
					ExecuteChanges(ref dataRow);
				}

				return dataRow;
			}
			
			/// <summary>
			/// Any failure while looking up the key or reaching the row's data set is reported as
			/// the same concurrency exception.
			/// </summary>
			public virtual DataSetSyncManager GetBoundDataSet()
			{
				DataSetSyncManager dataSet = null;
				
				try
				{
					dataSet = DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet as DataSetSyncManager;
				}
				catch (Exception)
				{
					throw new SDBConcurrencyException("TConnectedSiteEntry is no longer valid.", false);
				}
				
				return dataSet;
			}

			/// <summary>
			/// The row is built on a fresh, empty DataSetSyncManager, so it belongs to no caller's
			/// data set.
			/// </summary>
			public virtual DataSetSyncManager.ConnectedSitesRow GetUnboundDataRow()
			{
				DataSetSyncManager dataSet = new DataSetSyncManager();
				
				return CreateDataRow(dataSet.ConnectedSites);
			}
			
			/// <summary>
			/// The new row is not registered in DataRowStore, so the entry's key stays as it was.
			/// </summary>
			public virtual DataSetSyncManager.ConnectedSitesRow AddToDataSet(ref DataSetSyncManager dataSet)
			{
				DataSetSyncManager.ConnectedSitesRow dataRow = CreateDataRow(dataSet.ConnectedSites);
				dataSet.ConnectedSites.AddConnectedSitesRow(dataRow);
				return dataRow;
			}
			
			/// <summary>
			/// Pending changes are applied first, then DataRow.Delete runs. Delete marks the row
			/// Deleted, or removes it outright if it was only Added.
			/// </summary>
			public virtual void Delete()
			{
				GetBoundDataRow().Delete();
			}


			public virtual void SetForeignKey()
			{
			}

		}
	}
}
