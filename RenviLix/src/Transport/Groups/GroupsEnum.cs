using System;
using System.Data;
using System.Data.SqlTypes;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;


namespace RenviLix.Transport.Groups
{
     /// <summary>
    /// This is a transport class for the dataset type <b>PublicNumbersWithOwnersViewEnum</b>.
    ///
    /// <p>
    /// The dataset is defined as: 
    /// <table>
    /// <tr><td>Column name</td><td>Data type</td><td>Allow null</td><td>Prim.Key</td><td>Foreign Key</td><td>Unique</td><td>Max.len.</td><td>Description</td></tr>
    /// <tr><td><b>PublicNumber</b></td><td>String</td><td>No</td><td></td><td></td><td></td><td>32</td><td></td></tr>
    /// <tr><td><b>PublicNumberID</b></td><td>Int32</td><td>No</td><td></td><td></td><td></td><td></td><td></td></tr>
    /// <tr><td><b>PublicHide</b></td><td>Boolean</td><td>No</td><td></td><td></td><td></td><td></td><td></td></tr>
    /// <tr><td><b>InternalNumber</b></td><td>String</td><td>Yes</td><td></td><td></td><td></td><td>32</td><td></td></tr>
    /// <tr><td><b>InternalNumberID</b></td><td>Int32</td><td>Yes</td><td></td><td></td><td></td><td></td><td></td></tr>
    /// <tr><td><b>InternalHide</b></td><td>Boolean</td><td>No</td><td></td><td></td><td></td><td></td><td></td></tr>
    /// <tr><td><b>OwnerID</b></td><td>Int32</td><td>No</td><td></td><td></td><td></td><td></td><td></td></tr>
    /// <tr><td><b>OwnerName</b></td><td>String</td><td>Yes</td><td></td><td></td><td></td><td>49</td><td></td></tr>
    /// <tr><td><b>IsGroup</b></td><td>Boolean</td><td>Yes</td><td></td><td></td><td></td><td></td><td></td></tr>
    /// </table>
    /// </p>
    ///
    /// <p>
    /// Primary keys: None<br />
    /// </p>
    ///
    /// <p>
    /// Foreign keys:<br />
    /// </p>
    ///
    /// <p>
    /// Unique value constraints: None
    /// </p>
    ///
    /// <p>
    /// FK and U constraints in DataSetUser<br />
    /// 
    /// </p>
    /// 
    /// </summary>
    [DataContract]
    public class TPublicNumbersWithOwnersViewEnum:TEnum
    {

    /// <summary>
    /// Entry objects for the dataset.
    /// </summary>
	[DataMember]
	public TPublicNumbersWithOwnersViewEnum.TPublicNumbersWithOwnersViewEntry[] PublicNumbersWithOwnersViewEntries;

    /// <summary>
    /// For update purposes, this array stores the Deleted Entry objects.
    /// </summary>
	[DataMember]
	public TPublicNumbersWithOwnersViewEnum.TPublicNumbersWithOwnersViewEntry[] PublicNumbersWithOwnersViewDeletedEntries;



	/// <summary>
	/// Initializes a new instance of TPublicNumbersWithOwnersViewEnum.
	/// </summary>
	public TPublicNumbersWithOwnersViewEnum() : base()
	{
	}

	/// <summary>
	/// Initializes a new instance of TPublicNumbersWithOwnersViewEnum.
	/// </summary>
	/// <param name="dataSet">Specify the source dataset.</param>
	public TPublicNumbersWithOwnersViewEnum(DataSetUser dataSet) : this(dataSet, true)
	{
	}

	/// <summary>
	/// Initializes a new instance of TPublicNumbersWithOwnersViewEnum.
	/// </summary>
	/// <param name="dataSet">Specify the source dataset.</param>
	/// <param name="forUpdate">Specifies if the object is to be used for update.</param>
	public TPublicNumbersWithOwnersViewEnum(DataSetUser dataSet, bool forUpdate)
	{
	int i;

		// Rows are cast with "as", so a row of another type becomes null and the entry constructor
		// fails on it.
		for (i=0; i<dataSet.PublicNumbersWithOwnersView.Rows.Count; i++)
		{
			this.objectList.Add(new TPublicNumbersWithOwnersViewEnum.TPublicNumbersWithOwnersViewEntry(dataSet.PublicNumbersWithOwnersView.Rows[i] as LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow, forUpdate));
		}
		// objectList from TEnum is copied into a typed array, because the array is what is
		// serialized as a DataMember. Table order is kept, and an empty table gives an empty
		// array.
		this.PublicNumbersWithOwnersViewEntries = new TPublicNumbersWithOwnersViewEntry[this.objectList.Count];
		for (i=0; i<this.objectList.Count; i++)
		{
			PublicNumbersWithOwnersViewEntries[i] = this.objectList[i] as TPublicNumbersWithOwnersViewEnum.TPublicNumbersWithOwnersViewEntry;
		}
		// The deleted-entries array starts empty rather than null, so UpdateDataSet and Delete can
		// loop over it without a null check.
		this.PublicNumbersWithOwnersViewDeletedEntries = new TPublicNumbersWithOwnersViewEnum.TPublicNumbersWithOwnersViewEntry[0];

	}

	/// <summary>
	/// Initializes a new instance of TPublicNumbersWithOwnersViewEnum.
	/// </summary>
	/// <param name="rows">Specify the source DataRows as an array.</param>
	public TPublicNumbersWithOwnersViewEnum(DataRow[] rows): this(rows, true)
	{
	}

	/// <summary>
	/// Initializes a new instance of TPublicNumbersWithOwnersViewEnum.
	/// </summary>
	/// <param name="rows">Specify the source DataRows as an array.</param>
	/// <param name="forUpdate">Specifies if the object is to be used for update.</param>
	public TPublicNumbersWithOwnersViewEnum(DataRow[] rows, bool forUpdate)
	{
	int i;

		// Each element must be a PublicNumbersWithOwnersViewRow, because "as" yields null for any
		// other DataRow.
		for (i=0; i<rows.Length; i++)
		{
			this.objectList.Add(new TPublicNumbersWithOwnersViewEnum.TPublicNumbersWithOwnersViewEntry(rows[i] as LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow, forUpdate));
		}
		this.PublicNumbersWithOwnersViewEntries = new TPublicNumbersWithOwnersViewEnum.TPublicNumbersWithOwnersViewEntry[this.objectList.Count];
		for (i=0; i<this.objectList.Count; i++)
		{
			PublicNumbersWithOwnersViewEntries[i] = this.objectList[i] as TPublicNumbersWithOwnersViewEnum.TPublicNumbersWithOwnersViewEntry;
		}
		this.PublicNumbersWithOwnersViewDeletedEntries = new TPublicNumbersWithOwnersViewEnum.TPublicNumbersWithOwnersViewEntry[0];

	}

		


	/// <summary>
	/// Use this method to update data. 
	/// </summary>
	/// <remarks>
	/// <para>
	/// If an entry has been created after loading the data set, it is automatically added to the supplied dataset. Entries, that are to be deleted 
	/// but not in the database, are automatically removed from the supplied dataset.
	///</para>
	/// </remarks>
	/// <param name="ds">Specifies the dataset to be updated. Should be the same dataset that was used during construction.</param>
	public virtual void UpdateDataSet(ref DataSetUser ds)
	{
	int i;

		for (i=0; i<this.PublicNumbersWithOwnersViewEntries.Length; i++)
		{
		    // An empty Guid marks an entry that is not bound to any row in DataRowStore, so a new
		    // row is created from it. Any other id means a bound row, and fetching it with
		    // GetBoundDataRow() copies the entry's values into that row.
		    if(this.PublicNumbersWithOwnersViewEntries[i].m_DataRowId.Equals(System.Guid.Empty))
		    {
			this.PublicNumbersWithOwnersViewEntries[i].AddToDataSet(ref ds);
		    }
		    else
		    {
			this.PublicNumbersWithOwnersViewEntries[i].GetBoundDataRow();
		    }
		}

		for (i=0; i<this.PublicNumbersWithOwnersViewDeletedEntries.Length; i++)
		{
		    // Deleted entries with an empty id were never bound to a row, so there is nothing to
		    // delete and they are skipped.
		    if(!this.PublicNumbersWithOwnersViewDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
		    {
			this.PublicNumbersWithOwnersViewDeletedEntries[i].Delete();
		    }
		}

	}

	/// <summary>
	/// This method will delete the data rows corresponding to active entries as well as the entries that were previously deleted.
	/// </summary>
	public virtual void Delete()
	{
	int i;

		// Unlike UpdateDataSet, this deletes every active entry without checking for an empty id.
		// Each entry must therefore be bound, or its row lookup has nothing to return.
		for (i=0; i<this.PublicNumbersWithOwnersViewEntries.Length; i++)
		{
			this.PublicNumbersWithOwnersViewEntries[i].Delete();

		}

		for (i=0; i<this.PublicNumbersWithOwnersViewDeletedEntries.Length; i++)
		{
			this.PublicNumbersWithOwnersViewDeletedEntries[i].Delete();

		}

	}

    /// <summary>
    /// This method is used to solve problems with, foreign key constraints.
    /// First setForeignKey(); and then UpdateDataSet(ds) should be executed.
    /// </summary>
    public virtual void SetForeignKey()
    {
    int i;

	    // The loop has no braces, so its body is the single SetForeignKey call below. Deleted
	    // entries are not visited.
	    for (i=0; i<this.PublicNumbersWithOwnersViewEntries.Length; i++)

	    this.PublicNumbersWithOwnersViewEntries[i].SetForeignKey();

    }


	/// <summary>
	/// This is a transport class for the dataset PublicNumbersWithOwnersView.
	/// </summary>
#region document

	/// <summary>
	/// This is a transport class for the dataset <b>PublicNumbersWithOwnersView</b>.
	///
	/// </summary>
#endregion
	[DataContract]
	public class TPublicNumbersWithOwnersViewEntry
	{
		///<summary>
		/// Internal value that keeps track of Data Row.
		///</summary>
		[DataMember]
		public Guid m_DataRowId;

		[DataMember]
		public string m_PublicNumber;
	        [DataMember]
		public bool m_PublicNumber_Is_Null;

		[DataMember]
		public int m_PublicNumberID;
	        [DataMember]
		public bool m_PublicNumberID_Is_Null;

		[DataMember]
		public bool m_PublicHide;
	        [DataMember]
		public bool m_PublicHide_Is_Null;

		[DataMember]
		public string m_InternalNumber;
	        [DataMember]
		public bool m_InternalNumber_Is_Null;

		[DataMember]
		public int m_InternalNumberID;
	        [DataMember]
		public bool m_InternalNumberID_Is_Null;

		[DataMember]
		public bool m_InternalHide;
	        [DataMember]
		public bool m_InternalHide_Is_Null;

		[DataMember]
		public int m_OwnerID;
	        [DataMember]
		public bool m_OwnerID_Is_Null;

		[DataMember]
		public string m_OwnerName;
	        [DataMember]
		public bool m_OwnerName_Is_Null;

		[DataMember]
		public bool m_IsGroup;
	        [DataMember]
		public bool m_IsGroup_Is_Null;




		/// <summary>
		/// Initializes a new instance of TPublicNumbersWithOwnersViewEntry.
		///
		/// </summary>
		public TPublicNumbersWithOwnersViewEntry()
		{
		}

		/// <summary>
		/// Initializes a new instance of TPublicNumbersWithOwnersViewEntry.
		/// <para>
		/// The values are initialized from the supplied DataRow. forUpdate is set to true.
		/// </para>
		/// </summary>
		/// <param name="dataRow">Specifies the DataRow to be copied from.</param>
		public TPublicNumbersWithOwnersViewEntry(LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow dataRow)
		{
			this.Init(dataRow, true);
		}

		/// <summary>
		/// Initializes a new instance of TPublicNumbersWithOwnersViewEntry.
		/// <para>
		/// The values are initialized from the supplied DataRow.
		/// </para>
		/// </summary>
		/// <param name="dataRow">Specifies the DataRow to be copied from.</param>
		/// <param name="forUpdate">Specifies that any changes to the object instance should be added to the 
		/// supplied dataset.</param>
		public TPublicNumbersWithOwnersViewEntry(LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow dataRow, bool forUpdate)
		{
			this.Init(dataRow, forUpdate);
		}

		/// <summary>
		/// This method is used to initialize the object's variables.
		/// </summary>
		/// <param name="dataRow">Specify the source DataRow.</param>
		public virtual void Init(LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow dataRow)
		{
			this.Init(dataRow, true);
		}

		/// <summary>
		/// This method is used to initialize the object's variables. With forUpdate the row is registered in DataRowStore, else the Identifier is set to an empty Guid.
		/// </summary>
		/// <param name="dataRow">Specify the source DataRow.</param>
		/// <param name="forUpdate">Specifies that any changes to the object instance should be added to the 
		/// supplied dataset.</param>
		public virtual void Init(LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow dataRow, bool forUpdate)
		{
			// With forUpdate the row is registered in DataRowStore and the entry bound to it;
			// else m_DataRowId is empty, and UpdateDataSet takes the entry down the
			// AddToDataSet path.
			if (forUpdate)
				this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
			else
				this.m_DataRowId = System.Guid.Empty;

			this.m_PublicNumber = dataRow.PublicNumber;

			this.m_PublicNumberID = dataRow.PublicNumberID;

			this.m_PublicHide = dataRow.PublicHide;

			this.m_InternalNumber_Is_Null = dataRow.IsInternalNumberNull();

                     if(!dataRow.IsInternalNumberNull())

			this.m_InternalNumber = dataRow.InternalNumber;

			this.m_InternalNumberID_Is_Null = dataRow.IsInternalNumberIDNull();

                     if(!dataRow.IsInternalNumberIDNull())

			this.m_InternalNumberID = dataRow.InternalNumberID;

			this.m_InternalHide_Is_Null = dataRow.IsInternalHideNull();

                     if(!dataRow.IsInternalHideNull())

			this.m_InternalHide = dataRow.InternalHide;

			this.m_OwnerID_Is_Null = dataRow.IsOwnerIDNull();

                     if(!dataRow.IsOwnerIDNull())

			this.m_OwnerID = dataRow.OwnerID;

			// The null flag is recorded first, and the value is read only when the column is not
			// null, because reading a null typed column throws. When it is null, m_OwnerName keeps
			// its default of null.
			this.m_OwnerName_Is_Null = dataRow.IsOwnerNameNull();

                     if(!dataRow.IsOwnerNameNull())

			this.m_OwnerName = dataRow.OwnerName;

			// IsGroup's null state is captured in the same way.
			this.m_IsGroup_Is_Null = dataRow.IsIsGroupNull();

                     if(!dataRow.IsIsGroupNull())

			this.m_IsGroup = dataRow.IsGroup;
		}

		/// <summary>
		/// This method will create a new <b>PublicNumbersWithOwnersViewRow</b> 
		///  in the specified data table. Use the property in the DataSetUser class to locate correct data table.
		/// </summary>
		/// <param name="dataTable">Specifies the DataTable that this row should be added to.</param>
		/// <returns>The newly created LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow object.</returns>
		public virtual LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow CreateDataRow(LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewDataTable dataTable)
		{
		LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow newPublicNumbersWithOwnersViewRow = dataTable.NewPublicNumbersWithOwnersViewRow();

			// Only these five columns are set on a new row. The ID columns, OwnerID and IsGroup
			// keep the table's defaults.
			newPublicNumbersWithOwnersViewRow.PublicNumber = this.m_PublicNumber;

			newPublicNumbersWithOwnersViewRow.PublicHide = this.m_PublicHide;

			newPublicNumbersWithOwnersViewRow.InternalNumber = this.m_InternalNumber;

			newPublicNumbersWithOwnersViewRow.InternalHide = this.m_InternalHide;

			newPublicNumbersWithOwnersViewRow.OwnerName = this.m_OwnerName;

		return newPublicNumbersWithOwnersViewRow;
		}
		
		/// <summary>
		/// This method will apply changes to a data row.
		/// </summary>
		/// <param name="dataRow">Specifies the DataRow to apply changes to.</param>
		internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow dataRow)
		{
			this.ExecuteChanges(ref dataRow, true);
		}

		/// <summary>
		/// This method will apply changes to a data row. On failure the changes to the row are rejected.
		/// </summary>
		/// <param name="dataRow">Specifies the DataRow to apply changes to.</param>
		/// <param name="SetNull">This parameter specifies if referenced ForeignKeys that aren't found should be set to null.</param>
		internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow dataRow, bool SetNull)
		{
		// The dataset is cast but not used further here.
		LanvaNex.Datamanager.DataSetUser dataSet = (LanvaNex.Datamanager.DataSetUser)dataRow.Table.DataSet;

			try
			{
			    // A field is written only when it differs, so a column whose value is unchanged
			    // does not get a new proposed value. Only PublicNumber, PublicHide,
			    // InternalNumber, InternalHide and OwnerName are copied back. The id columns,
			    // OwnerID and IsGroup are never written.
			    if(!this.m_PublicNumber.Equals(dataRow.PublicNumber))

				dataRow.PublicNumber = this.m_PublicNumber;

			    if(!this.m_PublicHide.Equals(dataRow.PublicHide))

				dataRow.PublicHide = this.m_PublicHide;

			    if(!this.m_InternalNumber.Equals(dataRow.InternalNumber))

				dataRow.InternalNumber = this.m_InternalNumber;

			    if(!this.m_InternalHide.Equals(dataRow.InternalHide))

				dataRow.InternalHide = this.m_InternalHide;

			    if(!this.m_OwnerName.Equals(dataRow.OwnerName))

				dataRow.OwnerName = this.m_OwnerName;

			}
			catch (Exception)
			{
				// RejectChanges rolls back every field changed since the last AcceptChanges, not
				// only the fields set in this call. The original exception is then rethrown so the
				// caller still sees the failure.
				if (dataRow != null)
				   dataRow.RejectChanges();

				throw;
			}
		}
	
		/// <summary>
		/// This method will lookup the corresponding <b>LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow</b> in the DataRowStore with the
		/// stored Identifier.
		/// </summary>
		/// <returns>The bound data row associated with the entry.</returns>
		public virtual LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow GetBoundDataRow()
		{
			return this.GetBoundDataRow(true);
		}

		/// <summary>
		/// This method will lookup the corresponding <b>LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow</b> in the DataRowStore with the
		/// stored Identifier.
		/// </summary>
		/// <param name="applyChanges">Specifies if updates in the TPublicNumbersWithOwnersViewEntry object should be applied to the data row.</param>
		/// <returns>The bound data row associated with the object instance.</returns>
		public virtual LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow GetBoundDataRow(bool applyChanges)
		{
		// DataRowStore maps m_DataRowId back to the row that was registered in Init.
		LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow dataRow = (LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow) DataRowStore.Instance[this.m_DataRowId].dataRow;

			// A Detached row has been removed from its table or was never added, so the entry can
			// no longer be applied. This is reported as a concurrency failure rather than writing
			// into an orphan row.
			if (dataRow.RowState == DataRowState.Detached)
			{
				throw new SDBConcurrencyException("TPublicNumbersWithOwnersViewEntry is no longer valid.", false);
			}
			else if (applyChanges && dataRow.RowState != DataRowState.Deleted)
			{
				this.ExecuteChanges(ref dataRow);
			}
			return dataRow;
		}

		/// <summary>
		/// This method will return the <B>DataSet</B> that the entry is bound to.
		/// </summary>
		/// <returns>The bound data set associated with the entry.</returns>
		public virtual DataSetUser GetBoundDataSet()
		{
			try
			{
				// Any failure in the lookup chain, such as an unknown id or a row without a table,
				// is turned into the same concurrency exception that GetBoundDataRow uses.
				return (DataSetUser) DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
			}
			catch(Exception)
			{
				throw new SDBConcurrencyException("TPublicNumbersWithOwnersViewEntry is no longer valid.", false);
			}
		}

		/// <summary>
		/// This method will return a data row created in a new dataset, not added to its table.
		/// </summary>
		/// <returns>New data row instance.</returns>
		public virtual LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow GetUnboundDataRow()
		{
		    // The throwaway dataset gives the row a table schema. The row stays Detached and is
		    // not added to that dataset.
		    return this.CreateDataRow((new DataSetUser()).PublicNumbersWithOwnersView);
		}

		/// <summary>
		/// This method will add the data row holding the information contained in the entry object to a dataset.
		/// </summary>
		/// <param name="dataSet">Specifies the dataset to add the data row to.</param>
		/// <returns>New data row instance.</returns>
		public virtual LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow AddToDataSet(ref DataSetUser dataSet)
		{
			LanvaNex.Datamanager.DataSetUser.PublicNumbersWithOwnersViewRow newPublicNumbersWithOwnersViewRow = this.CreateDataRow(dataSet.PublicNumbersWithOwnersView);
			// Adding the row can throw on table constraints. The entry's m_DataRowId is not
			// updated, so the entry stays unbound after this call.
			dataSet.PublicNumbersWithOwnersView.AddPublicNumbersWithOwnersViewRow(newPublicNumbersWithOwnersViewRow);
			return newPublicNumbersWithOwnersViewRow;
		}
   
		/// <summary>
		/// This method will delete the data row corresponding to the object's Identifier
		/// </summary>
		public virtual void Delete()
		{
			// GetBoundDataRow() first applies the entry's pending values and then the row is
			// deleted. A row that was Added and never accepted is removed from its table outright.
			this.GetBoundDataRow().Delete();
		}

		/// <summary>
		/// This method does nothing for this entry type.
		/// </summary>
		public virtual void SetForeignKey()
		{
		}
	}
    }

     /// <summary>
    /// This is a transport class for the dataset type <b>SignalRelationEnum</b>.
    ///
    /// <p>
    /// The dataset is defined as: 
    /// <table>
    /// <tr><td>Column name</td><td>Data type</td><td>Allow null</td><td>Prim.Key</td><td>Foreign Key</td><td>Unique</td><td>Max.len.</td><td>Description</td></tr>
    /// <tr><td><b>SigRelID</b></td><td>Int32</td><td>No</td><td>Yes</td><td></td><td></td><td></td><td></td></tr>
    /// <tr><td><b>UserId</b></td><td>Int32</td><td>Yes</td><td></td><td>[DataSetUser.Users] -FK (U)[UI_SignalRelations_UserId]</td><td></td><td></td><td></td></tr>
    /// <tr><td><b>GroupId</b></td><td>Int32</td><td>Yes</td><td></td><td>[DataSetUser.Groups] -FK (U)[UI_SignalRelations_GroupId]</td><td></td><td></td><td></td></tr>
    /// <tr><td><b>Type</b></td><td>Int32</td><td>No</td><td></td><td>[DataSetGroups.SignalTypes] -FK [UI_SignalRelations_SigType]</td><td></td><td></td><td></td></tr>
    /// <tr><td><b>SignalToUserId</b></td><td>Int32</td><td>Yes</td><td></td><td>[DataSetUser.Users] -FK (U)[UI_SignalRelations_UserIdentity]</td><td></td><td></td><td></td></tr>
    /// <tr><td><b>SignalToGroupId</b></td><td>Int32</td><td>Yes</td><td></td><td>[DataSetUser.Groups] -FK (U)[UI_SignalRelations_GroupIdentity]</td><td></td><td></td><td></td></tr>
    /// <tr><td><b>SignalToSiteId</b></td><td>Int32</td><td>No</td><td></td><td>[DataSetSwitch.Sites] -FK [UI_SignalRelations_SiteId]</td><td></td><td></td><td></td></tr>
    /// <tr><td><b>SiteId</b></td><td>Int32</td><td>No</td><td></td><td>[DataSetSwitch.Sites] -FK (U)[UI_SignalRelations_SiteIdentity]</td><td></td><td></td><td></td></tr>
    /// </table>
    /// </p>
    ///
    /// <p>
    /// Primary keys: SigRelID<br />
    /// </p>
    ///
    /// <p>
    /// Foreign keys:
    /// <ul>
    /// <li>SignalRelations( UserId, SiteId ) references Users(UserId, SiteId)</li>
    /// <li>SignalRelations( GroupId, SiteId ) references Groups(GroupId, SiteId)</li>
    /// <li>SignalRelations( Type ) references SignalTypes(Type)</li>
    /// <li>SignalRelations( SignalToUserId, SiteId ) references Users(UserId, SiteId)</li>
    /// <li>SignalRelations( SignalToGroupId, SiteId ) references Groups(GroupId, SiteId)</li>
    /// <li>SignalRelations( SignalToSiteId ) references Sites(SiteId)</li>
    /// <li>SignalRelations( SiteId ) references Sites(SiteId)</li>
    /// </ul>
    /// </p>
    ///
    /// <p>
    /// Unique value constraints: None
    /// </p>
    ///
    /// <p>
    /// FK and U constraints in DataSet, DataSetGroups, DataSetUser<br />
    /// </p>
    /// </summary>
    [DataContract]
    public class TSignalRelationEnum:TEnum
    {

    /// <summary>
    /// Entry objects for the dataset.
    /// </summary>
	[DataMember]
	public TSignalRelationEnum.TSignalRelationEntry[] SignalRelationsEntries;

    /// <summary>
    /// For update purposes, this array stores the Deleted Entry objects.
    /// </summary>
	[DataMember]
	public TSignalRelationEnum.TSignalRelationEntry[] SignalRelationsDeletedEntries;



	/// <summary>
	/// Initializes a new instance of TSignalRelationEnum.
	/// </summary>
	public TSignalRelationEnum() : base()
	{
	}

	/// <summary>
	/// Initializes a new instance of TSignalRelationEnum.
	/// </summary>
	/// <param name="dataSet">Specify the source dataset.</param>
	public TSignalRelationEnum(DataSetGroups dataSet) : this(dataSet, true)
	{
	}

	/// <summary>
	/// Initializes a new instance of TSignalRelationEnum.
	/// </summary>
	/// <param name="dataSet">Specify the source dataset.</param>
	/// <param name="forUpdate">Specifies if the object is to be used for update. Identifiers are created and fields are made ready for updates.</param>
	public TSignalRelationEnum(DataSetGroups dataSet, bool forUpdate)
	{
	int i;

		for (i=0; i<dataSet.SignalRelations.Rows.Count; i++)
		{
			this.objectList.Add(new TSignalRelationEnum.TSignalRelationEntry(dataSet.SignalRelations.Rows[i] as LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow, forUpdate));
		}
		// objectList from TEnum is copied into a typed array, because the array is what is
		// serialized as a DataMember. Table order is kept, and an empty table gives an empty
		// array.
		this.SignalRelationsEntries = new TSignalRelationEntry[this.objectList.Count];
		for (i=0; i<this.objectList.Count; i++)
		{
			SignalRelationsEntries[i] = this.objectList[i] as TSignalRelationEnum.TSignalRelationEntry;
		}
		// The deleted-entries array starts empty rather than null, so UpdateDataSet and Delete can
		// loop over it without a null check.
		this.SignalRelationsDeletedEntries = new TSignalRelationEnum.TSignalRelationEntry[0];

	}

	/// <summary>
	/// Initializes a new instance of TSignalRelationEnum.
	/// </summary>
	/// <param name="rows">Specify the source DataRows as an array.</param>
	public TSignalRelationEnum(DataRow[] rows): this(rows, true)
	{
	}

	/// <summary>
	/// Initializes a new instance of TSignalRelationEnum.
	/// </summary>
	/// <param name="rows">Specify the source DataRows as an array.</param>
	/// <param name="forUpdate">Specifies if the object is to be used for update. Identifiers are created and fields are made ready for updates.</param>
	public TSignalRelationEnum(DataRow[] rows, bool forUpdate)
	{
	int i;

		// Each element must be a SignalRelationsRow, because "as" yields null for any other
		// DataRow.
		for (i=0; i<rows.Length; i++)
		{
			this.objectList.Add(new TSignalRelationEnum.TSignalRelationEntry(rows[i] as LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow, forUpdate));
		}
		this.SignalRelationsEntries = new TSignalRelationEntry[this.objectList.Count];
		for (i=0; i<this.objectList.Count; i++)
		{
			SignalRelationsEntries[i] = this.objectList[i] as TSignalRelationEnum.TSignalRelationEntry;
		}
		this.SignalRelationsDeletedEntries = new TSignalRelationEnum.TSignalRelationEntry[0];

	}

		


	/// <summary>
	/// Use this method to update data. 
	/// </summary>
	/// <remarks>
	/// <para>
	/// All entries are automatically updated when TSignalRelationEnum is created with option forUpdate = true.
	/// </para>
	///
	/// <para>
	/// If an entry has been created after loading the data set, it is automatically added to the supplied dataset. Entries, that are to be deleted 
	/// but not in the database, are automatically removed from the supplied dataset.
	///</para>
	/// </remarks>
	/// <param name="ds">Specifies the dataset to be updated. Should be the same dataset that was used during construction.</param>
	public virtual void UpdateDataSet(ref DataSetGroups ds)
	{
	int i;

		for (i=0; i<this.SignalRelationsEntries.Length; i++)
		{
		    // An empty Guid marks an entry that has no bound row, so a new row is added to ds. A
		    // bound entry instead has its changed values written into its existing row by
		    // GetBoundDataRow(), which applies changes by default.
		    if(this.SignalRelationsEntries[i].m_DataRowId.Equals(System.Guid.Empty))
		    {
			this.SignalRelationsEntries[i].AddToDataSet(ref ds);
		    }
		    else
		    {
			this.SignalRelationsEntries[i].GetBoundDataRow();
		    }
		}

		for (i=0; i<this.SignalRelationsDeletedEntries.Length; i++)
		{
		    // Deleted entries with an empty id were never bound to a row, so there is nothing to
		    // delete and they are skipped.
		    if(!this.SignalRelationsDeletedEntries[i].m_DataRowId.Equals(System.Guid.Empty))
		    {
			this.SignalRelationsDeletedEntries[i].Delete();
		    }
		}

	}

	/// <summary>
	/// This method will delete the data rows corresponding to active entries as well as the entries that were previously deleted.
	/// </summary>
	public virtual void Delete()
	{
	int i;

		// Unlike UpdateDataSet, this deletes every active entry without checking for an empty id.
		// Each entry must therefore be bound, or its row lookup has nothing to return.
		for (i=0; i<this.SignalRelationsEntries.Length; i++)
		{
			this.SignalRelationsEntries[i].Delete();

		}

		for (i=0; i<this.SignalRelationsDeletedEntries.Length; i++)
		{
			this.SignalRelationsDeletedEntries[i].Delete();

		}

	}

    /// <summary>
    /// This method is used to solve problems with, foreign key constraints.
    /// First setForeignKey(); and then UpdateDataSet(ds) should be executed.
    /// </summary>
    public virtual void SetForeignKey()
    {
    int i;

	    // The loop has no braces, so its body is the single SetForeignKey call below. Deleted
	    // entries are not visited.
	    for (i=0; i<this.SignalRelationsEntries.Length; i++)

	    this.SignalRelationsEntries[i].SetForeignKey();

    }


	/// <summary>
	/// This is a transport class for the dataset SignalRelations.
	/// </summary>
#region document

	/// <summary>
	/// This is a transport class for the dataset <b>SignalRelations</b>.
	///
	/// </summary>
#endregion
	[DataContract]
	public class TSignalRelationEntry
	{
		///<summary>
		/// Internal value that keeps track of Data Row.
		///</summary>
		[DataMember]
		public Guid m_DataRowId;

		[DataMember]
		public int m_SigRelID;
	        [DataMember]
		public bool m_SigRelID_Is_Null;

		[DataMember]
		public int m_UserId;
	        [DataMember]
		public bool m_UserId_Is_Null;

		[DataMember]
		public int m_GroupId;
	        [DataMember]
		public bool m_GroupId_Is_Null;

		[DataMember]
		public int m_Type;
	        [DataMember]
		public bool m_Type_Is_Null;

		[DataMember]
		public int m_SignalToUserId;
	        [DataMember]
		public bool m_SignalToUserId_Is_Null;

		[DataMember]
		public int m_SignalToGroupId;
	        [DataMember]
		public bool m_SignalToGroupId_Is_Null;

		[DataMember]
		public int m_SignalToSiteId;
	        [DataMember]
		public bool m_SignalToSiteId_Is_Null;

		[DataMember]
		public int m_SiteId;
	        [DataMember]
		public bool m_SiteId_Is_Null;




		/// <summary>
		/// Initializes a new instance of TSignalRelationEntry.
		///
		/// </summary>
		public TSignalRelationEntry()
		{
		}

		/// <summary>
		/// Initializes a new instance of TSignalRelationEntry.
		/// <para>
		/// The values are initialized from the supplied DataRow. forUpdate is set to true,
		/// meaning that any changes will be added to the supplied dataset.
		/// </para>
		/// </summary>
		/// <param name="dataRow">Specifies the DataRow to be copied from.</param>
		public TSignalRelationEntry(LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow dataRow)
		{
			this.Init(dataRow, true);
		}

		/// <summary>
		/// Initializes a new instance of TSignalRelationEntry.
		/// <para>
		/// The values are initialized from the supplied DataRow.
		/// </para>
		/// </summary>
		/// <param name="dataRow">Specifies the DataRow to be copied from.</param>
		/// <param name="forUpdate">Specifies that any changes to the object instance should be added to the 
		/// supplied dataset.</param>
		public TSignalRelationEntry(LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow dataRow, bool forUpdate)
		{
			this.Init(dataRow, forUpdate);
		}

		/// <summary>
		/// This method is used to initialize the object's variables including a new Identifier.
		/// </summary>
		/// <param name="dataRow">Specify the source DataRow.</param>
		public virtual void Init(LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow dataRow)
		{
			this.Init(dataRow, true);
		}

		/// <summary>
		/// This method is used to initialize the object's variables. When forUpdate is true the row is registered in the DataRowStore
		/// and its Identifier is kept, otherwise the Identifier is set to an empty Guid.
		/// </summary>
		/// <param name="dataRow">Specify the source DataRow.</param>
		/// <param name="forUpdate">Specifies that any changes to the object instance should be added to the 
		/// supplied dataset.</param>
		public virtual void Init(LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow dataRow, bool forUpdate)
		{
		    // Only with forUpdate does the entry register its row in DataRowStore and hold a
		    // non-empty m_DataRowId. With an empty id, UpdateDataSet treats the entry as new and
		    // adds a fresh row rather than changing the source row.
		    if (forUpdate)
		    {
			this.m_DataRowId = DataRowStore.Instance.Add(dataRow);
		    }
		    else
		    {
			this.m_DataRowId = System.Guid.Empty;
		    }

			// SigRelID is copied in but never written to a new or existing row. The key therefore
			// comes from the table itself when a row is added.
			this.m_SigRelID = dataRow.SigRelID;

			this.m_UserId_Is_Null = dataRow.IsUserIdNull();

                     if(!dataRow.IsUserIdNull())

			this.m_UserId = dataRow.UserId;

			// The null flag is recorded first, and the value is read only when the column is not
			// null, because reading a null typed column throws. When it is null, m_GroupId keeps
			// its default of 0.
			this.m_GroupId_Is_Null = dataRow.IsGroupIdNull();

                     if(!dataRow.IsGroupIdNull())

			this.m_GroupId = dataRow.GroupId;

			this.m_Type = dataRow.Type;

			// The null flag is recorded first, and the value is read only when the column is not
			// null, because reading a null typed column throws.
			this.m_SignalToUserId_Is_Null = dataRow.IsSignalToUserIdNull();

                     if(!dataRow.IsSignalToUserIdNull())

			this.m_SignalToUserId = dataRow.SignalToUserId;

			// The null flag is recorded first, and the value is read only when the column is not
			// null, because reading a null typed column throws.
			this.m_SignalToGroupId_Is_Null = dataRow.IsSignalToGroupIdNull();

                     if(!dataRow.IsSignalToGroupIdNull())

			this.m_SignalToGroupId = dataRow.SignalToGroupId;

			this.m_SignalToSiteId = dataRow.SignalToSiteId;

			this.m_SiteId = dataRow.SiteId;
		}

		/// <summary>
		/// This method will create a new <b>SignalRelationsRow</b> 
		///  in the specified data table. Use the property in the DataSetGroups class to locate correct data table.
		/// </summary>
		/// <param name="dataTable">Specifies the DataTable that this row should be added to.</param>
		/// <returns>The newly created LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow object.</returns>
		public virtual LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow CreateDataRow(LanvaNex.Datamanager.DataSetGroups.SignalRelationsDataTable dataTable)
		{
		LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow newSignalRelationsRow = dataTable.NewSignalRelationsRow();

			// Each nullable column is set from the entry's null flag, so a value of 0 left behind
			// by Init is never stored in place of a null.
			if (this.m_UserId_Is_Null)
			    newSignalRelationsRow.SetUserIdNull();
			else
			    newSignalRelationsRow.UserId = this.m_UserId;

			if (this.m_GroupId_Is_Null)
			    newSignalRelationsRow.SetGroupIdNull();
			else
			    newSignalRelationsRow.GroupId = this.m_GroupId;

			newSignalRelationsRow.Type = this.m_Type;

			if (this.m_SignalToUserId_Is_Null)
			    newSignalRelationsRow.SetSignalToUserIdNull();
			else
			    newSignalRelationsRow.SignalToUserId = this.m_SignalToUserId;

			if (this.m_SignalToGroupId_Is_Null)
			    newSignalRelationsRow.SetSignalToGroupIdNull();
			else
			    newSignalRelationsRow.SignalToGroupId = this.m_SignalToGroupId;

			newSignalRelationsRow.SignalToSiteId = this.m_SignalToSiteId;

			newSignalRelationsRow.SiteId = this.m_SiteId;

		return newSignalRelationsRow;
		}
		
		/// <summary>
		/// This method will apply changes to a data row. Columns flagged as null are set to null.
		/// </summary>
		/// <param name="dataRow">Specifies the DataRow to apply changes to.</param>
		internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow dataRow)
		{
			this.ExecuteChanges(ref dataRow, true);
		}

		/// <summary>
		/// This method will apply changes to a data row. On failure the changes to the row are rejected.
		/// </summary>
		/// <param name="dataRow">Specifies the DataRow to apply changes to.</param>
		/// <param name="SetNull">This parameter specifies if columns flagged as null in the entry should be set to null in the row.</param>
		internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow dataRow, bool SetNull)
		{
		// The dataset is cast but not used further here.
		LanvaNex.Datamanager.DataSetGroups dataSet = (LanvaNex.Datamanager.DataSetGroups)dataRow.Table.DataSet;

			try
			{
			  // A null flag in the entry clears the column only when SetNull is true. With SetNull
			  // false, an existing value in the row is left in place.
			  if(this.m_UserId_Is_Null)
			  {
			    if(!dataRow.IsUserIdNull())
			    {
			      if(SetNull)
				dataRow.SetUserIdNull();
			    }
			  }
			  else
			  {
			    // A null column is always overwritten, because comparing against the UserId
			    // property of a null column would throw.
			    if(dataRow.IsUserIdNull() || !this.m_UserId.Equals(dataRow.UserId))
				dataRow.UserId = this.m_UserId;
			    }

			  if(this.m_GroupId_Is_Null)
			  {
			    if(!dataRow.IsGroupIdNull())
			    {
			      if(SetNull)
				dataRow.SetGroupIdNull();
			    }
			  }
			  else
			  {
			    // A null column is always overwritten, because comparing against the GroupId
			    // property of a null column would throw.
			    if(dataRow.IsGroupIdNull() || !this.m_GroupId.Equals(dataRow.GroupId))
				dataRow.GroupId = this.m_GroupId;
			    }

			    // Type, SignalToSiteId and SiteId do not allow null, so they are compared and
			    // assigned directly with no null flag.
			    if(!this.m_Type.Equals(dataRow.Type))

				dataRow.Type = this.m_Type;

			  if(this.m_SignalToUserId_Is_Null)
			  {
			    if(!dataRow.IsSignalToUserIdNull())
			    {
			      if(SetNull)
				dataRow.SetSignalToUserIdNull();
			    }
			  }
			  else
			  {
			    // A null column is always overwritten, because comparing against the
			    // SignalToUserId property of a null column would throw.
			    if(dataRow.IsSignalToUserIdNull() || !this.m_SignalToUserId.Equals(dataRow.SignalToUserId))
				dataRow.SignalToUserId = this.m_SignalToUserId;
			    }

			  if(this.m_SignalToGroupId_Is_Null)
			  {
			    if(!dataRow.IsSignalToGroupIdNull())
			    {
			      if(SetNull)
				dataRow.SetSignalToGroupIdNull();
			    }
			  }
			  else
			  {
			    // A null column is always overwritten, because comparing against the
			    // SignalToGroupId property of a null column would throw.
			    if(dataRow.IsSignalToGroupIdNull() || !this.m_SignalToGroupId.Equals(dataRow.SignalToGroupId))
				dataRow.SignalToGroupId = this.m_SignalToGroupId;
			    }

			    if(!this.m_SignalToSiteId.Equals(dataRow.SignalToSiteId))

				dataRow.SignalToSiteId = this.m_SignalToSiteId;

			    if(!this.m_SiteId.Equals(dataRow.SiteId))

				dataRow.SiteId = this.m_SiteId;

			}
			catch (Exception)
			{
				// RejectChanges rolls back every field changed since the last AcceptChanges, not
				// only the fields set in this call. The original exception is then rethrown so the
				// caller still sees the failure.
				if (dataRow != null)
				   dataRow.RejectChanges();

				throw;
			}
		}
	
		/// <summary>
		/// This method will lookup the corresponding <b>LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow</b> in the DataRowStore with the
		/// stored Identifier.
		/// </summary>
		/// <returns>The bound data row associated with the entry.</returns>
		public virtual LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow GetBoundDataRow()
		{
			return this.GetBoundDataRow(true);
		}

		/// <summary>
		/// This method will lookup the corresponding <b>LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow</b> in the DataRowStore with the
		/// stored Identifier.
		/// </summary>
		/// <param name="applyChanges">Specifies if updates in the TSignalRelationEntry object should be applied to the data row.</param>
		/// <returns>The bound data row associated with the object instance.</returns>
		public virtual LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow GetBoundDataRow(bool applyChanges)
		{
		// DataRowStore maps m_DataRowId back to the row that was registered in Init.
		LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow dataRow = (LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow) DataRowStore.Instance[this.m_DataRowId].dataRow;

			// A Detached row has been removed from its table or was never added, so the entry can
			// no longer be applied. This is reported as a concurrency failure rather than writing
			// into an orphan row.
			if (dataRow.RowState == DataRowState.Detached)
			{
				throw new SDBConcurrencyException("TSignalRelationEntry is no longer valid.", false);
			}
			else if (applyChanges && dataRow.RowState != DataRowState.Deleted)
			{
				this.ExecuteChanges(ref dataRow);
			}
			return dataRow;
		}

		/// <summary>
		/// This method will return the <B>DataSet</B> that the entry is bound to.
		/// </summary>
		/// <returns>The bound data set associated with the entry.</returns>
		public virtual DataSetGroups GetBoundDataSet()
		{
			try
			{
				// Any failure in the lookup chain, such as an unknown id or a row without a table,
				// is turned into the same concurrency exception that GetBoundDataRow uses.
				return (DataSetGroups) DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet;
			}
			catch(Exception)
			{
				throw new SDBConcurrencyException("TSignalRelationEntry is no longer valid.", false);
			}
		}

		/// <summary>
		/// This method will return a data row created in a new dataset, not added to its table.
		/// </summary>
		/// <returns>New data row instance.</returns>
		public virtual LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow GetUnboundDataRow()
		{
		    // The throwaway dataset gives the row a table schema. The row stays Detached and is
		    // not added to that dataset.
		    return this.CreateDataRow((new DataSetGroups()).SignalRelations);
		}

		/// <summary>
		/// This method will add the data row holding the information contained in the entry object to a dataset.
		/// </summary>
		/// <param name="dataSet">Specifies the dataset to add the data row to.</param>
		/// <returns>New data row instance.</returns>
		public virtual LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow AddToDataSet(ref DataSetGroups dataSet)
		{
			LanvaNex.Datamanager.DataSetGroups.SignalRelationsRow newSignalRelationsRow = this.CreateDataRow(dataSet.SignalRelations);
			// Adding the row can throw on table constraints. The entry's m_DataRowId is not
			// updated, so the entry stays unbound after this call.
			dataSet.SignalRelations.AddSignalRelationsRow(newSignalRelationsRow);
			return newSignalRelationsRow;
		}
   
		/// <summary>
		/// This method will delete the data row corresponding to the object's Identifier
		/// </summary>
		public virtual void Delete()
		{
			// GetBoundDataRow() first applies the entry's pending values and then the row is
			// deleted. A row that was Added and never accepted is removed from its table outright.
			this.GetBoundDataRow().Delete();
		}

		/// <summary>
		/// This method does nothing for this entry type.
		/// </summary>
		public virtual void SetForeignKey()
		{
		}
	}
    }
}
