/*
 * Carries the LocationPAP rows of a DataSetPortManager as serializable TLocationPAPEntry objects
 * and writes them back. The constructors copy each row into an entry. With forUpdate they also
 * register the row in DataRowStore.Instance, so the entry holds a Guid key to it. UpdateDataSet
 * then routes each entry by that key: Guid.Empty adds a new row through CreateDataRow, and any
 * other key fetches the stored row through GetBoundDataRow, which copies changed fields onto it.
 */
namespace RenviLix.Transport.PortManager { 
	using LanvaNex.Datamanager;
	using System.Data;
	using System.Runtime.Serialization;
	using SWConfigDataSharedLib.Exceptions;
	using System;

	[DataContractAttribute()]
	public  class TLocationPAPEnum : TEnum 
	{
		[DataMemberAttribute()]
		public TLocationPAPEntry[] LocationPAPEntries;
		[DataMemberAttribute()]
		public TLocationPAPEntry[] LocationPAPDeletedEntries;
		public TLocationPAPEnum()
		{
		}
		public TLocationPAPEnum(LanvaNex.Datamanager.DataSetPortManager dataSet)
			:this(dataSet, true)
		{
		}
		/// <summary>
		/// Each row of dataSet.LocationPAP is cast to LocationPAPRow and collected in the inherited
		/// objectList. The list is then copied into LocationPAPEntries in table order, so an empty
		/// table gives an empty array. The deleted array starts empty, so UpdateDataSet deletes
		/// nothing until a caller fills it.
		/// </summary>
		public TLocationPAPEnum(LanvaNex.Datamanager.DataSetPortManager dataSet, bool forUpdate)
		{
			
			for( int i=0; i<dataSet.LocationPAP.Rows.Count; i++)
			{
				// With forUpdate each entry is bound to its row; otherwise UpdateDataSet adds it as a
				// new row.
				this.objectList.Add(new TLocationPAPEntry(( (LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow)(dataSet.LocationPAP.Rows[i])), forUpdate));
			}
			this.LocationPAPEntries = new TLocationPAPEntry[objectList.Count];
			for( int i=0; i<this.objectList.Count; i++)
			{
				this.LocationPAPEntries[i] = (TLocationPAPEntry)(this.objectList[i]);
			}
			this.LocationPAPDeletedEntries = new TLocationPAPEntry[0];
		
		}
		/// <summary>
		/// Binds every entry, the same as passing forUpdate true. Each element must be a
		/// LocationPAPRow, or the cast throws InvalidCastException.
		/// </summary>
		public TLocationPAPEnum(System.Data.DataRow[] rows)
		{
			for( int i=0; i<rows.Length; i++)
			{
				this.objectList.Add(new TLocationPAPEntry(((LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow)rows[i])));
			}
			this.LocationPAPEntries = new TLocationPAPEntry[objectList.Count];
			for( int i=0; i<this.objectList.Count; i++)
			{
				this.LocationPAPEntries[i] = (TLocationPAPEntry)(this.objectList[i]);
			}
			this.LocationPAPDeletedEntries = new TLocationPAPEntry[0];
		}
		public TLocationPAPEnum(System.Data.DataRow[] rows, bool forUpdate)
		{
			for( int i=0; i<rows.Length; i++)
			{
				this.objectList.Add(new TLocationPAPEntry(((LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow)rows[i]), forUpdate));
			}
			this.LocationPAPEntries = new TLocationPAPEntry[objectList.Count];
			for( int i=0; i<this.objectList.Count; i++)
			{
				this.LocationPAPEntries[i] = (TLocationPAPEntry)(this.objectList[i]);
			}
			this.LocationPAPDeletedEntries = new TLocationPAPEntry[0];
		}
		/// <summary>
		/// Example: entries A (bound) and B (Guid.Empty), with deleted entries C (bound) and D
		/// (Guid.Empty). B is added to ds, A's stored row is updated, C's row is deleted, and D is
		/// skipped because it never had a row. Bound rows are reached through DataRowStore, not
		/// through ds.
		/// </summary>
		public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetPortManager ds)
		{
		
			for ( int i=0; i<this.LocationPAPEntries.Length; i++)
			{
				if (this.LocationPAPEntries[i].m_DataRowId.Equals( System.Guid.Empty))
				{
					this.LocationPAPEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// Called for its side effect of running ExecuteChanges on the row; the
					// returned row is discarded.
					this.LocationPAPEntries[i].GetBoundDataRow();
				}
			}
			for ( int i=0; i<this.LocationPAPDeletedEntries.Length; i++)
			{
				if (!this.LocationPAPDeletedEntries[i].m_DataRowId.Equals( System.Guid.Empty))
				{
					this.LocationPAPDeletedEntries[i].Delete();
				}
			}
		
		}
		/// <summary>
		/// Each Delete goes through GetBoundDataRow, so pending field changes are applied before
		/// the row is marked deleted.
		/// </summary>
		public virtual void Delete()
		{
			for ( int i=0; i<this.LocationPAPEntries.Length; i++)
			{
				this.LocationPAPEntries[i].Delete();
			}
			for ( int i=0; i<this.LocationPAPDeletedEntries.Length; i++)
			{
				this.LocationPAPDeletedEntries[i].Delete();
			}
		}
		/// <summary>
		/// Only LocationPAPEntries are updated. The value reaches a table only through
		/// CreateDataRow, that is, for entries that UpdateDataSet adds as new rows.
		/// </summary>
		public virtual void SetForeignKey(int valuePortBundleID)
		{
		
			for ( int i=0; i<this.LocationPAPEntries.Length; i++)
			{
				this.LocationPAPEntries[i].SetForeignKey(valuePortBundleID);
			}
		
		}
		[DataContractAttribute()]
		public class TLocationPAPEntry 
		{
			/// <summary>
			/// Key into DataRowStore.Instance. Guid.Empty marks an unbound entry, which
			/// UpdateDataSet inserts rather than updates.
			/// </summary>
			[DataMemberAttribute()]
			public System.Guid m_DataRowId;
			[DataMemberAttribute()]
			public int m_PublicAccessPrefixID;
			[DataMemberAttribute()]
			public bool m_PublicAccessPrefixID_Is_Null;
			[DataMemberAttribute()]
			public System.String m_Prefix;
			[DataMemberAttribute()]
			public bool m_Prefix_Is_Null;
			[DataMemberAttribute()]
			public int m_LocationID;
			[DataMemberAttribute()]
			public bool m_LocationID_Is_Null;
			[DataMemberAttribute()]
			public int m_PortBundleID;
			[DataMemberAttribute()]
			public bool m_PortBundleID_Is_Null;
			public TLocationPAPEntry()
			{
			}
			public TLocationPAPEntry(LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow dataRow)
			{
				this.Init(dataRow, true);
			}
			public TLocationPAPEntry(LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}
			public virtual void Init(LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow dataRow)
			{
				this.Init(dataRow, true);
			}
			/// <summary>
			/// With forUpdate the entry is bound to its row. PublicAccessPrefixID and PortBundleID are copied from the row
			/// even though CreateDataRow and ExecuteChanges never write them back.
			/// </summary>
			public virtual void Init(LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow dataRow, bool forUpdate)
			{
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = System.Guid.Empty;
				this.m_PublicAccessPrefixID = dataRow.PublicAccessPrefixID;
				this.m_Prefix = dataRow.Prefix;
				this.m_LocationID = dataRow.LocationID;
				this.m_PortBundleID = dataRow.PortBundleID;
			}
			public virtual LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow CreateDataRow(LanvaNex.Datamanager.DataSetPortManager.LocationPAPDataTable dataTable)
			{
				// Prefix, LocationID and PortBundleID are copied. PublicAccessPrefixID keeps
				// whatever default NewLocationPAPRow gives the row.
				LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow aDataRow = dataTable.NewLocationPAPRow();
				aDataRow.Prefix = this.m_Prefix;
				aDataRow.LocationID = this.m_LocationID;
				aDataRow.PortBundleID = this.m_PortBundleID;
				return aDataRow;
			
			}
			internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}
			/// <summary>
			/// Only Prefix and LocationID are compared, and only differing values are assigned. If
			/// anything throws, RejectChanges reverts every pending edit on the row, not just this
			/// call's, and the exception is rethrown.
			/// </summary>
			internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow dataRow, bool SetNull)
			{
				LanvaNex.Datamanager.DataSetPortManager aDataSet = ((LanvaNex.Datamanager.DataSetPortManager)(dataRow.Table.DataSet));
				try
				{
					if (!this.m_Prefix.Equals(dataRow.Prefix))
					{
						dataRow.Prefix = this.m_Prefix;
					}
					if (!this.m_LocationID.Equals(dataRow.LocationID))
					{
						dataRow.LocationID = this.m_LocationID;
					}
				}
				catch (System.Exception)
				{
					if ((dataRow != null))
					{
						dataRow.RejectChanges();
					}
					throw ;
				}
			
			}
			public virtual LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
			/// <summary>
			/// A Detached row raises SDBConcurrencyException. A Deleted row is returned untouched,
			/// since reading its current values would throw. Otherwise, with applyChanges, the
			/// entry's fields are written onto the row first.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow GetBoundDataRow(bool applyChanges)
			{
				LanvaNex.Datamanager.DataRowStore.DataRowEntry anElement = LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId];
				LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow aDataRow = (LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow)(anElement.dataRow);
				if ((aDataRow.RowState == System.Data.DataRowState.Detached))
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TLocationPAPEntry is no longer valid.", false);
				}
				if ((applyChanges && !((aDataRow.RowState == System.Data.DataRowState.Deleted))))
				{
					this.ExecuteChanges(ref aDataRow);
				}
				return aDataRow;
			
			}
			/// <summary>
			/// Any failure in the lookup chain becomes SDBConcurrencyException, and no RowState
			/// check is made.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetPortManager GetBoundDataSet()
			{
				try
				{
					LanvaNex.Datamanager.DataSetPortManager aDataSet = ((LanvaNex.Datamanager.DataSetPortManager)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
					return aDataSet;
				}
				catch (System.Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TLocationPAPEntry is no longer valid.", false);
				}
			}
			/// <summary>
			/// The row is never added to the new, empty data set, so it comes back Detached.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow GetUnboundDataRow()
			{
				LanvaNex.Datamanager.DataSetPortManager aDataSet = new LanvaNex.Datamanager.DataSetPortManager();
				return this.CreateDataRow(aDataSet.LocationPAP);
			}
			/// <summary>
			/// The new row has state Added, but m_DataRowId is not changed, so the entry stays
			/// unbound.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow AddToDataSet(ref LanvaNex.Datamanager.DataSetPortManager dataSet)
			{
				LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow aDataRow = this.CreateDataRow(dataSet.LocationPAP);
				dataSet.LocationPAP.AddLocationPAPRow(aDataRow);
				return aDataRow;
			}
			public virtual void Delete()
			{
				LanvaNex.Datamanager.DataSetPortManager.LocationPAPRow aDataRow = this.GetBoundDataRow();
				aDataRow.Delete();
			}
			public virtual void SetForeignKey(int valuePortBundleID)
			{
				this.m_PortBundleID = valuePortBundleID;
			}
		}
	}
}
