/*
 * Moves rows of the ConnectedSites table of a DataSetSyncManager into serializable data-contract
 * objects and back again. The enum class wraps each row in a TConnectedSiteEntry, collects the
 * entries in the inherited objectList and copies them into ConnectedSitesEntries. It also starts
 * an empty deleted-entries array. UpdateDataSet walks both arrays. Entries with no stored row id
 * become new rows through AddToDataSet. Entries with an id are looked up in DataRowStore and get
 * their fields written back by ExecuteChanges. Deleted entries with an id have their rows deleted.
 * Delete and SetForeignKey pass straight through to the entries.
 */
using LanvaNex;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;
using System;
using System.Runtime.Serialization;
using System.Data;


namespace RenviLix.Transport.Admin
{
    [DataContract()]
		public class TConnectedSiteEnum : TEnum
		{
			 /// <summary>
			 /// Live entries carried by the data contract; UpdateDataSet either adds or updates
			 /// each one depending on its row id.
			 /// </summary>
			 [DataMember()]
			public TConnectedSiteEntry[] ConnectedSitesEntries;
			 /// <summary>
			 /// Entries whose rows are to be removed. The constructors here set this to an empty
			 /// array, so only entries placed in it later are deleted.
			 /// </summary>
			 [DataMember()]
			public TConnectedSiteEntry[] ConnectedSitesDeletedEntries;


        /// <summary>
        /// Leaves both arrays null. UpdateDataSet, Delete and SetForeignKey read their Length, so
        /// the arrays must be assigned before those calls.
        /// </summary>
        public TConnectedSiteEnum()
			{}

			/// <summary>
			/// Defaults forUpdate to true.
			/// </summary>
			public TConnectedSiteEnum(DataSetSyncManager dataSet)
			: this(dataSet, true)
			{}

			/// <summary>
			/// Wraps every row of dataSet.ConnectedSites in table order, then copies objectList
			/// into the typed array. With 3 rows, ConnectedSitesEntries ends with 3 entries and
			/// ConnectedSitesDeletedEntries with 0.
			/// </summary>
			public TConnectedSiteEnum(DataSetSyncManager dataSet, bool forUpdate)
			{
				int i = 0;

				i = 0;
				while(i < dataSet.ConnectedSites.Rows.Count)
				{
					this.objectList.Add(new TConnectedSiteEntry((DataSetSyncManager.ConnectedSitesRow)dataSet.ConnectedSites.Rows[i], forUpdate));
					i += 1;
				}

				// The array is sized from objectList.Count, so it mirrors objectList as it stands
				// after the loop above.
				ConnectedSitesEntries = new TConnectedSiteEntry[objectList.Count]; 
				i = 0;
				while(i < objectList.Count)
				{
					ConnectedSitesEntries[i] = (TConnectedSiteEntry)objectList[i];
					i += 1;
				}

				ConnectedSitesDeletedEntries = new TConnectedSiteEntry[0];
			}

			/// <summary>
			/// Works like the DataSet constructor but over a caller-supplied array. Each element
			/// must be a ConnectedSitesRow, or the cast throws InvalidCastException. The
			/// one-argument entry constructor uses forUpdate true.
			/// </summary>
			public TConnectedSiteEnum(DataRow[] rows)
			{
				int i = 0;

				i = 0;
				while(i < rows.Length)
				{
					this.objectList.Add(new TConnectedSiteEntry((DataSetSyncManager.ConnectedSitesRow)rows[i]));
					i += 1;
				}

				ConnectedSitesEntries = new TConnectedSiteEntry[objectList.Count]; 
				i = 0;
				while(i < objectList.Count)
				{
					ConnectedSitesEntries[i] = (TConnectedSiteEntry)objectList[i];
					i += 1;
				}

				ConnectedSitesDeletedEntries = new TConnectedSiteEntry[0];
			}

			/// <summary>
			/// Row-array variant that hands forUpdate on to each entry.
			/// </summary>
			public TConnectedSiteEnum(DataRow[] rows, bool forUpdate)
			{
				int i = 0;

				i = 0;
				while(i < rows.Length)
				{
					this.objectList.Add(new TConnectedSiteEntry((DataSetSyncManager.ConnectedSitesRow)rows[i], forUpdate));
					i += 1;
				}

				ConnectedSitesEntries = new TConnectedSiteEntry[objectList.Count]; 
				i = 0;
				while(i < objectList.Count)
				{
					ConnectedSitesEntries[i] = (TConnectedSiteEntry)objectList[i];
					i += 1;
				}

				ConnectedSitesDeletedEntries = new TConnectedSiteEntry[0];
			}


			/// <summary>
			/// A Guid.Empty row id marks an entry with no stored row, so it is appended to ds as a
			/// new row. Otherwise GetBoundDataRow fetches the stored row and applies the entry's
			/// values to it. Entries built by this file's constructors always get Guid.Empty from
			/// Init, so they take the add path.
			/// </summary>
			public virtual void UpdateDataSet(ref DataSetSyncManager ds)
			{
				int i = 0;

				for(i = 0; i < ConnectedSitesEntries.Length; i += 1)
				{
					if(ConnectedSitesEntries[i].m_DataRowId.Equals(Guid.Empty))
						ConnectedSitesEntries[i].AddToDataSet(ref ds);
					else
						ConnectedSitesEntries[i].GetBoundDataRow();
				}

				// A deleted entry with Guid.Empty never had a stored row, so there is nothing to
				// delete and it is skipped.
				for(i = 0; i < ConnectedSitesDeletedEntries.Length; i += 1)
				{
					if(!ConnectedSitesDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
						ConnectedSitesDeletedEntries[i].Delete();
				}
			}

			/// <summary>
			/// Unlike UpdateDataSet, this deletes every entry in both arrays without checking the
			/// row id. Each deletion first looks up the stored row.
			/// </summary>
			public virtual void Delete()
			{
				int i = 0;

				for(i = 0; i < ConnectedSitesEntries.Length; i += 1)
					ConnectedSitesEntries[i].Delete();

				for(i = 0; i < ConnectedSitesDeletedEntries.Length; i += 1)
					ConnectedSitesDeletedEntries[i].Delete();
			}

    /// <summary>
    /// Forwards to each live entry; deleted entries are not visited.
    /// </summary>
    public virtual void SetForeignKey()
    {
        for (int i = 0; i < this.ConnectedSitesEntries.Length; i += 1)
        {
            this.ConnectedSitesEntries[i].SetForeignKey();
        }
       
    }
    /// <summary>
    /// One ConnectedSites row held as plain fields. m_DataRowId is the key into DataRowStore, and
    /// Guid.Empty means no row is bound.
    /// </summary>
    [DataContract()]
        public class TConnectedSiteEntry
        {
            [DataMember()]
            public Guid m_DataRowId;
            [DataMember()]
            public int m_ConnectedIpPbxID;
            [DataMember()]
            public bool m_ConnectedIpPbxID_Is_Null;
            [DataMember()]
            public String m_SIPRealm;
            [DataMember()]
            public bool m_SIPRealm_Is_Null;
            [DataMember()]
            public DateTime m_LastConfirmation;
            [DataMember()]
            public bool m_LastConfirmation_Is_Null;
            [DataMember()]
            public Guid m_SiteGUID;
            [DataMember()]
            public bool m_SiteGUID_Is_Null;
            [DataMember()]
            public bool m_IsLocalSite;
            [DataMember()]
            public bool m_IsLocalSite_Is_Null;
            [DataMember()]
            public String m_MasterServer;
            [DataMember()]
            public bool m_MasterServer_Is_Null;
            [DataMember()]
            public String m_StandbyServer;
            [DataMember()]
            public bool m_StandbyServer_Is_Null;


            public TConnectedSiteEntry()
            { }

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
            /// Sets the id to Guid.Empty whatever forUpdate is, so the entry is not bound to
            /// dataRow. Only SIPRealm, MasterServer and StandbyServer get their null flags filled
            /// here. Each of those fields is left null when its column holds DBNull.
            /// </summary>
            public virtual void Init(DataSetSyncManager.ConnectedSitesRow dataRow, bool forUpdate)
            {
                m_DataRowId = Guid.Empty;

                m_ConnectedIpPbxID = dataRow.ConnectedIpPbxID;
                m_SIPRealm_Is_Null = dataRow.IsNull("SIPRealm");
                this.m_SIPRealm = m_SIPRealm_Is_Null ? null : dataRow.SIPRealm;
                m_LastConfirmation = dataRow.LastConfirmation;
                m_SiteGUID = dataRow.SiteGUID;
                m_IsLocalSite = dataRow.IsLocalSite;
                m_MasterServer_Is_Null = dataRow.IsNull("MasterServer");
                this.m_MasterServer = m_MasterServer_Is_Null ? null : dataRow.MasterServer;
                m_StandbyServer_Is_Null = dataRow.IsNull("StandbyServer");
                this.m_StandbyServer = m_StandbyServer_Is_Null ? null : dataRow.StandbyServer;
            }

            /// <summary>
            /// Builds a row in dataTable from the fields but does not add it to the table; the
            /// caller must add it, as AddToDataSet does.
            /// </summary>
            public virtual DataSetSyncManager.ConnectedSitesRow CreateDataRow(DataSetSyncManager.ConnectedSitesDataTable dataTable)
            {
                DataSetSyncManager.ConnectedSitesRow dataRow = (DataSetSyncManager.ConnectedSitesRow)dataTable.NewConnectedSitesRow();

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
            /// Writes each field into dataRow only when it differs from the row's value. If every
            /// value matches, no setter runs and the row keeps its current RowState.
            /// </summary>
            internal virtual void ExecuteChanges(ref DataSetSyncManager.ConnectedSitesRow dataRow, bool SetNull)
            {
                DataSetSyncManager dataSet = (DataSetSyncManager)dataRow.Table.DataSet;

                try
                {

                    if (!m_ConnectedIpPbxID.Equals(dataRow.ConnectedIpPbxID))
                        dataRow.ConnectedIpPbxID = m_ConnectedIpPbxID;

                    if (!m_SIPRealm.Equals(dataRow.SIPRealm))
                        dataRow.SIPRealm = m_SIPRealm;

                    if (!m_LastConfirmation.Equals(dataRow.LastConfirmation))
                        dataRow.LastConfirmation = m_LastConfirmation;

                    if (!m_SiteGUID.Equals(dataRow.SiteGUID))
                        dataRow.SiteGUID = m_SiteGUID;

                    if (!m_IsLocalSite.Equals(dataRow.IsLocalSite))
                        dataRow.IsLocalSite = m_IsLocalSite;


                    if (!m_MasterServer.Equals(dataRow.MasterServer))
                        dataRow.MasterServer = m_MasterServer;


                    if (!m_StandbyServer.Equals(dataRow.StandbyServer))
                        dataRow.StandbyServer = m_StandbyServer;

                }
                catch (Exception)
                {
                    // RejectChanges rolls the row back to its values as of the last AcceptChanges,
                    // which also discards any earlier unaccepted edits. The exception is then
                    // rethrown.
                    if (dataRow != null) dataRow.RejectChanges();
                    throw;
                }

            }


            public virtual DataSetSyncManager.ConnectedSitesRow GetBoundDataRow()
            {
                return GetBoundDataRow(true);
            }

            /// <summary>
            /// Looks up the row in DataRowStore by m_DataRowId. A detached row raises
            /// SDBConcurrencyException. A row already marked Deleted is returned without applying
            /// changes, because a deleted row's values can no longer be written.
            /// </summary>
            public virtual DataSetSyncManager.ConnectedSitesRow GetBoundDataRow(bool applyChanges)
            {
                DataSetSyncManager.ConnectedSitesRow dataRow = (DataSetSyncManager.ConnectedSitesRow)DataRowStore.Instance[m_DataRowId].dataRow;

                if (dataRow.RowState == DataRowState.Detached)
                    throw new SDBConcurrencyException("TConnectedSiteEntry is no longer valid.", false);

                if (applyChanges && dataRow.RowState != DataRowState.Deleted)
                    this.ExecuteChanges(ref dataRow);

                return dataRow;
            }

            /// <summary>
            /// Any exception raised during the lookup reaches the caller as
            /// SDBConcurrencyException.
            /// </summary>
            public virtual DataSetSyncManager GetBoundDataSet()
            {
                try
                {
                    return (DataSetSyncManager)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
                }
                catch (Exception)
                {
                    throw new SDBConcurrencyException("TConnectedSiteEntry is no longer valid.", false);
                }
            }


            /// <summary>
            /// Builds a row from a new, throwaway DataSetSyncManager. The row is never added to its
            /// table, so it stays Detached.
            /// </summary>
            public virtual DataSetSyncManager.ConnectedSitesRow GetUnboundDataRow()
            {
                DataSetSyncManager dataSet = new DataSetSyncManager();

                return this.CreateDataRow(dataSet.ConnectedSites);
            }

            /// <summary>
            /// Leaves m_DataRowId unchanged, so the entry stays unbound after its row is added.
            /// </summary>
            public virtual DataSetSyncManager.ConnectedSitesRow AddToDataSet(ref DataSetSyncManager dataSet)
            {
                DataSetSyncManager.ConnectedSitesRow dataRow = this.CreateDataRow(dataSet.ConnectedSites);

                dataSet.ConnectedSites.AddConnectedSitesRow(dataRow);

                return dataRow;
            }

            /// <summary>
            /// GetBoundDataRow writes the entry's values into the row before the row is marked
            /// deleted.
            /// </summary>
            public virtual void Delete()
            {
                DataSetSyncManager.ConnectedSitesRow dataRow = this.GetBoundDataRow();
                dataRow.Delete();
            }

            /// <summary>
            /// Has no body; the enum's SetForeignKey calls it on each entry.
            /// </summary>
            public virtual void SetForeignKey()
            {
            }
        }

    }
}
