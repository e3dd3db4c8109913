/*
 * Carries the Reseller rows of a DataSetReportLicensing as serializable TResellerEntry objects and
 * merges edits back into tables. An entry read with forUpdate keeps a Guid key from
 * DataRowStore.Instance to its source row, and an entry without one holds Guid.Empty.
 * UpdateDataSet sends keyless entries to AddToDataSet, which builds a fresh row through
 * CreateDataRow. Keyed entries go to GetBoundDataRow, which runs ExecuteChanges against the stored
 * row. Deleted entries are removed only if they have a key.
 */
namespace RenviLix.Transport.Reporting { 
	using LanvaNex.Datamanager;
	using System.Data;
	using SWConfigDataSharedLib.Exceptions;
	using System.Runtime.Serialization;
	using System;

	[DataContractAttribute()]
	public  class TResellerEnum : TEnum 
	{
		[DataMemberAttribute()]
		public TResellerEntry[] ResellerEntries;
		[DataMemberAttribute()]
		public TResellerEntry[] ResellerDeletedEntries;
		public TResellerEnum()
		{
		}
		public TResellerEnum(LanvaNex.Datamanager.DataSetReportLicensing dataSet)
			:this(dataSet, true)
		{
		}
		/// <summary>
		/// Rows are cast to ResellerRow and collected in the inherited objectList, then copied into
		/// ResellerEntries in table order. ResellerDeletedEntries starts as an empty array, so
		/// nothing is deleted until a caller fills it.
		/// </summary>
		public TResellerEnum(LanvaNex.Datamanager.DataSetReportLicensing dataSet, bool forUpdate)
		{
			
			for( int i=0; i<dataSet.Reseller.Rows.Count; i++)
			{
				// With forUpdate Init binds each entry to its row; otherwise UpdateDataSet later
				// treats it as a new row.
				this.objectList.Add(new TResellerEntry(( (LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow)(dataSet.Reseller.Rows[i])), forUpdate));
			}
			this.ResellerEntries = new TResellerEntry[this.objectList.Count];
			for( int i=0; i<this.objectList.Count; i++)
			{
				this.ResellerEntries[i] = (TResellerEntry)(this.objectList[i]);
			}
			this.ResellerDeletedEntries = new TResellerEntry[0];
		
		}
		/// <summary>
		/// Each entry is bound, as with forUpdate true. Any element that is not a ResellerRow makes
		/// the cast throw InvalidCastException.
		/// </summary>
		public TResellerEnum(System.Data.DataRow[] rows)
		{
			for( int i=0; i<rows.Length; i++)
			{
				this.objectList.Add(new TResellerEntry(((LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow)rows[i])));
			}
			this.ResellerEntries = new TResellerEntry[this.objectList.Count];
			for( int i=0; i<this.objectList.Count; i++)
			{
				this.ResellerEntries[i] = (TResellerEntry)(this.objectList[i]);
			}
			this.ResellerDeletedEntries = new TResellerEntry[0];
		}
		/// <summary>
		/// Same as the data-set constructor, but over an arbitrary row array, for example the
		/// result of a DataTable.Select on the Reseller table.
		/// </summary>
		public TResellerEnum(System.Data.DataRow[] rows, bool forUpdate)
		{
			for( int i=0; i<rows.Length; i++)
			{
				this.objectList.Add(new TResellerEntry(((LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow)rows[i]), forUpdate));
			}
			this.ResellerEntries = new TResellerEntry[this.objectList.Count];
			for( int i=0; i<this.objectList.Count; i++)
			{
				this.ResellerEntries[i] = (TResellerEntry)(this.objectList[i]);
			}
			this.ResellerDeletedEntries = new TResellerEntry[0];
		}
		/// <summary>
		/// The data set ds is used only for inserting new rows. Bound entries change their stored
		/// rows wherever those rows live.
		/// </summary>
		public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetReportLicensing ds)
		{
		
			for ( int i=0; i<this.ResellerEntries.Length; i++)
			{
				if (this.ResellerEntries[i].m_DataRowId.Equals( System.Guid.Empty))
				{
					this.ResellerEntries[i].AddToDataSet(ref ds);
				}
				else
				{
					// Only the side effect matters here: GetBoundDataRow(true) writes changed
					// fields onto the row unless it is already Deleted.
					this.ResellerEntries[i].GetBoundDataRow();
				}
			}
			for ( int i=0; i<this.ResellerDeletedEntries.Length; i++)
			{
				// Entries with Guid.Empty never had a row, so there is nothing to delete for them.
				if (!this.ResellerDeletedEntries[i].m_DataRowId.Equals( System.Guid.Empty))
				{
					this.ResellerDeletedEntries[i].Delete();
				}
			}
		
		}
		/// <summary>
		/// Every entry in both arrays is deleted through its bound row. GetBoundDataRow runs first,
		/// so pending field edits are applied before DataRow.Delete.
		/// </summary>
		public virtual void Delete()
		{
			for ( int i=0; i<this.ResellerEntries.Length; i++)
			{
				this.ResellerEntries[i].Delete();
			}
			for ( int i=0; i<this.ResellerDeletedEntries.Length; i++)
			{
				this.ResellerDeletedEntries[i].Delete();
			}
		}
		/// <summary>
		/// TResellerEntry.SetForeignKey has an empty body, so this loop leaves every entry
		/// unchanged.
		/// </summary>
		public virtual void SetForeignKey()
		{
		
			for ( int i=0; i<this.ResellerEntries.Length; i++)
			{
				this.ResellerEntries[i].SetForeignKey();
			}
		
		}
		[DataContractAttribute()]
		public class TResellerEntry 
		{
			/// <summary>
			/// Key returned by DataRowStore.Instance.Add. GetBoundDataRow and GetBoundDataSet look
			/// the row up by it, and UpdateDataSet treats Guid.Empty as a new entry.
			/// </summary>
			[DataMemberAttribute()]
			public System.Guid m_DataRowId;
			[DataMemberAttribute()]
			public System.Guid m_ResellerID;
			[DataMemberAttribute()]
			public bool m_ResellerID_Is_Null;
			[DataMemberAttribute()]
			public System.String m_Name;
			[DataMemberAttribute()]
			public bool m_Name_Is_Null;
			[DataMemberAttribute()]
			public System.String m_EMail;
			[DataMemberAttribute()]
			public bool m_EMail_Is_Null;
			[DataMemberAttribute()]
			public System.String m_CompanyName;
			[DataMemberAttribute()]
			public bool m_CompanyName_Is_Null;
			[DataMemberAttribute()]
			public System.String m_ContactName;
			[DataMemberAttribute()]
			public bool m_ContactName_Is_Null;
			[DataMemberAttribute()]
			public System.String m_Street;
			[DataMemberAttribute()]
			public bool m_Street_Is_Null;
			[DataMemberAttribute()]
			public System.String m_ZIPCode;
			[DataMemberAttribute()]
			public bool m_ZIPCode_Is_Null;
			[DataMemberAttribute()]
			public System.String m_City;
			[DataMemberAttribute()]
			public bool m_City_Is_Null;
			public TResellerEntry()
			{
			}
			public TResellerEntry(LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow dataRow)
			{
				this.Init(dataRow, true);
			}
			public TResellerEntry(LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow dataRow, bool forUpdate)
			{
				this.Init(dataRow, forUpdate);
			}
			public virtual void Init(LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow dataRow)
			{
				this.Init(dataRow, true);
			}
			/// <summary>
			/// With forUpdate the entry is bound to its row; the copy is the same either way. The _Is_Null
			/// flags are left false.
			/// </summary>
			public virtual void Init(LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow dataRow, bool forUpdate)
			{
				if (forUpdate)
					this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
				else
					this.m_DataRowId = System.Guid.Empty;
				this.m_ResellerID = dataRow.ResellerID;
				this.m_Name = dataRow.Name;
				this.m_EMail = dataRow.EMail;
				this.m_CompanyName = dataRow.CompanyName;
				this.m_ContactName = dataRow.ContactName;
				this.m_Street = dataRow.Street;
				this.m_ZIPCode = dataRow.ZIPCode;
				this.m_City = dataRow.City;
			}
			/// <summary>
			/// All eight fields are copied, including the ResellerID Guid, so a row built here
			/// carries the entry's own key rather than a table default. The row is not added to
			/// dataTable; AddToDataSet does that.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow CreateDataRow(LanvaNex.Datamanager.DataSetReportLicensing.ResellerDataTable dataTable)
			{
				LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow aDataRow = dataTable.NewResellerRow();
				aDataRow.ResellerID = this.m_ResellerID;
				aDataRow.Name = this.m_Name;
				aDataRow.EMail = this.m_EMail;
				aDataRow.CompanyName = this.m_CompanyName;
				aDataRow.ContactName = this.m_ContactName;
				aDataRow.Street = this.m_Street;
				aDataRow.ZIPCode = this.m_ZIPCode;
				aDataRow.City = this.m_City;
				return aDataRow;
			
			}
			internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow dataRow)
			{
				this.ExecuteChanges(ref dataRow, true);
			}
			/// <summary>
			/// Each of the eight columns is compared with Equals and assigned only when it differs.
			/// Example: row Name "Alpha", entry Name "Beta", all else equal; only Name is written.
			/// If any comparison or assignment throws, RejectChanges reverts all pending edits on
			/// the row and the exception is rethrown.
			/// </summary>
			internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow dataRow, bool SetNull)
			{
				LanvaNex.Datamanager.DataSetReportLicensing aDataSet = ((LanvaNex.Datamanager.DataSetReportLicensing)(dataRow.Table.DataSet));
				try
				{
					if (!this.m_ResellerID.Equals(dataRow.ResellerID))
					{
						dataRow.ResellerID = this.m_ResellerID;
					}
					if (!this.m_Name.Equals(dataRow.Name))
					{
						dataRow.Name = this.m_Name;
					}
					if (!this.m_EMail.Equals(dataRow.EMail))
					{
						dataRow.EMail = this.m_EMail;
					}
					if (!this.m_CompanyName.Equals(dataRow.CompanyName))
					{
						dataRow.CompanyName = this.m_CompanyName;
					}
					if (!this.m_ContactName.Equals(dataRow.ContactName))
					{
						dataRow.ContactName = this.m_ContactName;
					}
					if (!this.m_Street.Equals(dataRow.Street))
					{
						dataRow.Street = this.m_Street;
					}
					if (!this.m_ZIPCode.Equals(dataRow.ZIPCode))
					{
						dataRow.ZIPCode = this.m_ZIPCode;
					}
					if (!this.m_City.Equals(dataRow.City))
					{
						dataRow.City = this.m_City;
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
			public virtual LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow GetBoundDataRow()
			{
				return GetBoundDataRow(true);
			}
			/// <summary>
			/// The row is looked up in DataRowStore by m_DataRowId. A Detached row means the entry
			/// is stale and raises SDBConcurrencyException. A Deleted row is returned without
			/// applying changes, since its current values cannot be read. Otherwise, when
			/// applyChanges is true, ExecuteChanges writes the entry's fields onto the row before
			/// it is returned.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow GetBoundDataRow(bool applyChanges)
			{
				LanvaNex.Datamanager.DataRowStore.DataRowEntry anElement = LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId];
				LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow aDataRow = (LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow)(anElement.dataRow);
				if ((aDataRow.RowState == System.Data.DataRowState.Detached))
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TResellerEntry is no longer valid.", false);
				}
				if ((applyChanges && !((aDataRow.RowState == System.Data.DataRowState.Deleted))))
				{
					this.ExecuteChanges(ref aDataRow);
				}
				return aDataRow;
			
			}
			/// <summary>
			/// Any exception from the lookup or the casts is replaced by SDBConcurrencyException.
			/// RowState is not checked here.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetReportLicensing GetBoundDataSet()
			{
				try
				{
					LanvaNex.Datamanager.DataSetReportLicensing aDataSet = ((LanvaNex.Datamanager.DataSetReportLicensing)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
					return aDataSet;
				}
				catch (System.Exception)
				{
					throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TResellerEntry is no longer valid.", false);
				}
			}
			/// <summary>
			/// The row comes from a throwaway data set and is never added to its table, so it is
			/// Detached.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow GetUnboundDataRow()
			{
				LanvaNex.Datamanager.DataSetReportLicensing aDataSet = new LanvaNex.Datamanager.DataSetReportLicensing();
				return this.CreateDataRow(aDataSet.Reseller);
			}
			/// <summary>
			/// After the add, the row's state is Added. m_DataRowId is left as is, so this entry
			/// remains unbound.
			/// </summary>
			public virtual LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow AddToDataSet(ref LanvaNex.Datamanager.DataSetReportLicensing dataSet)
			{
				LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow aDataRow = this.CreateDataRow(dataSet.Reseller);
				dataSet.Reseller.AddResellerRow(aDataRow);
				return aDataRow;
			}
			/// <summary>
			/// A row still in the Added state is removed from its table by DataRow.Delete. Any
			/// other row is marked Deleted until changes are accepted.
			/// </summary>
			public virtual void Delete()
			{
				LanvaNex.Datamanager.DataSetReportLicensing.ResellerRow aDataRow = this.GetBoundDataRow();
				aDataRow.Delete();
			}
			public virtual void SetForeignKey()
			{
			}
		}
	}
}
