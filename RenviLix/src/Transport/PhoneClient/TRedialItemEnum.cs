/*
 * Carries the rows of a DataSetUser's RedialItems table across a data contract and writes them
 * back. The outer class holds an array of current entries and an array of entries to delete. Each
 * entry copies a row's columns into public fields, with a null flag beside each nullable column.
 * An entry built for update registers its row in DataRowStore and keeps the returned Guid, and
 * GetBoundDataRow later finds the row by that Guid so ExecuteChanges can copy the fields back.
 * UpdateDataSet picks the path for each entry: entries without a Guid become new rows, bound
 * entries are written into their rows, and bound entries in the deleted list have their rows
 * deleted.
 */
using System;
using System.Runtime.Serialization;
using SWConfigDataSharedLib.Exceptions;
using LanvaNex.Datamanager;
namespace RenviLix.Transport.PhoneClient
{
	# region Transport type for RedialItem

	 [DataContract]
   public class TRedialItemEnum : TEnum
   {

    [DataMember]
    public TRedialItemEntry[] RedialItemsEntries;

    [DataMember]
    public TRedialItemEntry[] RedialItemsDeletedEntries;

    /// <summary>
    /// Leaves both arrays unset; callers must assign them before UpdateDataSet, Delete or
    /// SetForeignKey, which read their Length.
    /// </summary>
    public TRedialItemEnum()
    {

    }

    /// <summary>
    /// forUpdate defaults to true, so each entry is bound to its row.
    /// </summary>
    public TRedialItemEnum(DataSetUser dataSet) : this(dataSet, true) {}
    /// <summary>
    /// Entries keep the table's row order; objectList, inherited from TEnum, is filled first and
    /// then copied into the typed array, so three rows give a three-entry RedialItemsEntries.
    /// </summary>
    public TRedialItemEnum(DataSetUser dataSet, bool forUpdate)
    {

      for (int i=0; i<dataSet.RedialItems.Rows.Count; i++)
        objectList.Add(new TRedialItemEntry(dataSet.RedialItems[i], forUpdate));

      this.RedialItemsEntries = new TRedialItemEntry[objectList.Count];
      for (int i=0; i<objectList.Count; i++)
     		this.RedialItemsEntries[i] = (TRedialItemEntry) objectList[i];

      // An empty array rather than null lets the deletion loops in UpdateDataSet and Delete run
      // zero times.
      this.RedialItemsDeletedEntries = new TRedialItemEntry[0];
    }

    /// <summary>
    /// Every element must be a RedialItemsRow or the cast throws InvalidCastException; entries are
    /// bound for update through the one-argument entry constructor.
    /// </summary>
    public TRedialItemEnum(System.Data.DataRow[] rows)
    {

      for (int i=0; i<rows.Length; i++)
        objectList.Add(new TRedialItemEntry((DataSetUser.RedialItemsRow)rows[i]));

      this.RedialItemsEntries = new TRedialItemEntry[objectList.Count];
      for (int i=0; i<objectList.Count; i++)
     		this.RedialItemsEntries[i] = (TRedialItemEntry) objectList[i];

      this.RedialItemsDeletedEntries = new TRedialItemEntry[0];
    }

    /// <summary>
    /// Same as the overload above, but forUpdate false leaves each entry with Guid.Empty, so
    /// UpdateDataSet would insert it as a new row.
    /// </summary>
    public TRedialItemEnum(System.Data.DataRow[] rows, bool forUpdate)
    {

      for (int i=0; i<rows.Length; i++)
        objectList.Add(new TRedialItemEntry((DataSetUser.RedialItemsRow)rows[i], forUpdate));

      this.RedialItemsEntries = new TRedialItemEntry[objectList.Count];
      for (int i=0; i<objectList.Count; i++)
     		this.RedialItemsEntries[i] = (TRedialItemEntry) objectList[i];

      this.RedialItemsDeletedEntries = new TRedialItemEntry[0];
    }

    /// <summary>
    /// New rows are appended to ds, while bound entries write into whatever row DataRowStore holds
    /// for their Guid.
    /// </summary>
    public virtual void UpdateDataSet(ref DataSetUser ds)
    {
      for (int i=0; i<RedialItemsEntries.Length; i++)
      {
        // An empty m_DataRowId marks an entry that has no row yet and must be inserted; Init
        // binds an entry built from a row for update, so that one takes the other branch.
        if (RedialItemsEntries[i].m_DataRowId.Equals(Guid.Empty))
          RedialItemsEntries[i].AddToDataSet(ref ds);
        else
          RedialItemsEntries[i].GetBoundDataRow();
      }

      for (int i=0; i<RedialItemsDeletedEntries.Length; i++)
      {
        // An entry with no Guid never had a row, so there is nothing to delete.
        if (!RedialItemsDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
          RedialItemsDeletedEntries[i].Delete();
      }
    }

    /// <summary>
    /// Unlike UpdateDataSet there is no Guid.Empty check; each entry's Delete goes through
    /// GetBoundDataRow, which writes the entry's fields into the row before deleting it.
    /// </summary>
    public virtual void Delete()
    {
      for (int i=0; i<RedialItemsEntries.Length; i++)
      {
        RedialItemsEntries[i].Delete();
      }

      for (int i=0; i<RedialItemsDeletedEntries.Length; i++)
      {
        RedialItemsDeletedEntries[i].Delete();
      }
    }
   
   	/// <summary>
   	/// Forwards to each current entry; deleted entries are skipped, and the entry method here has
   	/// an empty body.
   	/// </summary>
   	public virtual void SetForeignKey()
		{
			for (int i=0; i<RedialItemsEntries.Length; i++)
			{
				RedialItemsEntries[i].SetForeignKey();
			}
		}

    [DataContract]
    public class TRedialItemEntry
    {
      /// <summary>
      /// Key into DataRowStore for the row this entry was read from; Guid.Empty means the entry is
      /// not bound to a row.
      /// </summary>
      [DataMember]
  	  public Guid						m_DataRowId;
      [DataMember]
      public Int32 m_Id;
      [DataMember]
      public bool m_Id_Is_Null;
      [DataMember]
      public Int32 m_UserID;
      [DataMember]
      public bool m_UserID_Is_Null;
      [DataMember]
      public String m_Number;
      [DataMember]
      public bool m_Number_Is_Null;
      [DataMember]
      public DateTime m_DateTime;
      [DataMember]
      public bool m_DateTime_Is_Null;
      [DataMember]
      public String m_Name;
      [DataMember]
      public bool m_Name_Is_Null;
      [DataMember]
      public DateTime m_EndTime;
      [DataMember]
      public bool m_EndTime_Is_Null;
      [DataMember]
      public DateTime m_StartTime;
      [DataMember]
      public bool m_StartTime_Is_Null;

      public TRedialItemEntry()
      {
      }

      public TRedialItemEntry(DataSetUser.RedialItemsRow dataRow)
      {
        Init(dataRow, true);
      }
      public TRedialItemEntry(DataSetUser.RedialItemsRow dataRow, bool forUpdate)
      {
        Init(dataRow, forUpdate);
      }
        
      public virtual void Init(DataSetUser.RedialItemsRow dataRow)
      {
		  Init(dataRow, true);
      }

      /// <summary>
      /// Id, UserID and DateTime are copied without a null check; for the other four columns a null
      /// sets the flag and leaves the value field as it was, for example Name null gives
      /// m_Name_Is_Null true with m_Name still null.
      /// </summary>
      public virtual void Init(DataSetUser.RedialItemsRow dataRow, bool forUpdate)
      {
        if (forUpdate)
          m_DataRowId = DataRowStore.Instance.Add(dataRow);
        else
          m_DataRowId = Guid.Empty;
        m_Id = dataRow.Id;
        m_UserID = dataRow.UserID;
        m_Number_Is_Null = dataRow.IsNumberNull();
        if (!dataRow.IsNumberNull())
          m_Number = dataRow.Number;
        m_DateTime = dataRow.DateTime;
        m_Name_Is_Null = dataRow.IsNameNull();
        if (!dataRow.IsNameNull())
          m_Name = dataRow.Name;
        m_EndTime_Is_Null = dataRow.IsEndTimeNull();
        if (!dataRow.IsEndTimeNull())
          m_EndTime = dataRow.EndTime;
        m_StartTime_Is_Null = dataRow.IsStartTimeNull();
        if (!dataRow.IsStartTimeNull())
          m_StartTime = dataRow.StartTime;
      }

      /// <summary>
      /// The row is created from the table but not added to it; AddToDataSet does that. m_Id is not
      /// copied, so Id keeps whatever the table supplies.
      /// </summary>
      public virtual DataSetUser.RedialItemsRow CreateDataRow(DataSetUser.RedialItemsDataTable dataTable)
      {
        DataSetUser.RedialItemsRow newRedialItemsRow;
        newRedialItemsRow = dataTable.NewRedialItemsRow();
        newRedialItemsRow.UserID = m_UserID;
        if (m_Number_Is_Null)
          newRedialItemsRow.SetNumberNull();
        else
          newRedialItemsRow.Number = m_Number;
        newRedialItemsRow.DateTime = m_DateTime;
        if (m_Name_Is_Null)
          newRedialItemsRow.SetNameNull();
        else
          newRedialItemsRow.Name = m_Name;
        if (m_EndTime_Is_Null)
          newRedialItemsRow.SetEndTimeNull();
        else
          newRedialItemsRow.EndTime = m_EndTime;
        if (m_StartTime_Is_Null)
          newRedialItemsRow.SetStartTimeNull();
        else
          newRedialItemsRow.StartTime = m_StartTime;
	
      return newRedialItemsRow;
      }

      internal virtual void ExecuteChanges(ref DataSetUser.RedialItemsRow dataRow)
      {
		ExecuteChanges(ref dataRow, true);
      }

      /// <summary>
      /// Only columns whose values differ are assigned. When SetNull is false, a null flag in the
      /// entry leaves the row's value alone, so a row holding Name "A" keeps "A" even though
      /// m_Name_Is_Null is true.
      /// </summary>
      internal virtual void ExecuteChanges(ref DataSetUser.RedialItemsRow dataRow, bool SetNull)
      {
    		  DataSetUser dataSet = (DataSetUser) dataRow.Table.DataSet;

          try
          {
            if (!m_UserID.Equals(dataRow.UserID))
              dataRow.UserID = m_UserID;

            if (!m_Number_Is_Null)
            {
              if (dataRow.IsNumberNull() || !m_Number.Equals(dataRow.Number))
                dataRow.Number = m_Number;
            }
            else if (!dataRow.IsNumberNull())
            {
              if(SetNull)
                dataRow.SetNumberNull();
            }
            if (!m_DateTime.Equals(dataRow.DateTime))
              dataRow.DateTime = m_DateTime;

            if (!m_Name_Is_Null)
            {
              if (dataRow.IsNameNull() || !m_Name.Equals(dataRow.Name))
                dataRow.Name = m_Name;
            }
            else if (!dataRow.IsNameNull())
            {
              if(SetNull)
                dataRow.SetNameNull();
            }
            if (!m_EndTime_Is_Null)
            {
              if (dataRow.IsEndTimeNull() || !m_EndTime.Equals(dataRow.EndTime))
                dataRow.EndTime = m_EndTime;
            }
            else if (!dataRow.IsEndTimeNull())
            {
              if(SetNull)
                dataRow.SetEndTimeNull();
            }
            if (!m_StartTime_Is_Null)
            {
              if (dataRow.IsStartTimeNull() || !m_StartTime.Equals(dataRow.StartTime))
                dataRow.StartTime = m_StartTime;
            }
            else if (!dataRow.IsStartTimeNull())
            {
              if(SetNull)
                dataRow.SetStartTimeNull();
            }
          }
          catch (Exception) 
          {
			      // Undoes the changes made to the row so far, then rethrows the original
			      // exception.
			      if (dataRow != null) dataRow.RejectChanges();
            throw;
          }
      }

      public virtual DataSetUser.RedialItemsRow GetBoundDataRow()
      {
		    return GetBoundDataRow(true);
      }

      /// <summary>
      /// A detached row is reported as a concurrency failure. A deleted row is returned without
      /// writing, and applyChanges false returns the row as stored.
      /// </summary>
      public virtual DataSetUser.RedialItemsRow GetBoundDataRow(bool applyChanges)
      {
    		DataSetUser.RedialItemsRow dataRow = (DataSetUser.RedialItemsRow) DataRowStore.Instance[m_DataRowId].dataRow;

          if (dataRow.RowState==System.Data.DataRowState.Detached)
          {
            throw new SDBConcurrencyException("TRedialItemEntry is no longer valid.", false);
          }

          if (applyChanges && dataRow.RowState != System.Data.DataRowState.Deleted)
            ExecuteChanges(ref dataRow);

	        return dataRow;
      }

      public virtual DataSetUser GetBoundDataSet()
      {
		    try
		    {
          // Any exception in the lookup chain is replaced by SDBConcurrencyException.
          return (DataSetUser) DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
		    }
		    catch(Exception) 
		    {
    			throw new SDBConcurrencyException("TRedialItemEntry is no longer valid.", false);
		    }
      }

      public virtual DataSetUser.RedialItemsRow GetUnboundDataRow()
      {
		    // create a new empty dataset
		    DataSetUser dataSet = new DataSetUser();
		    // The row belongs to a fresh dataset's table but is never added to it, so it stays
		    // detached.
		    return CreateDataRow(dataSet.RedialItems);
      }

      public virtual DataSetUser.RedialItemsRow AddToDataSet(ref DataSetUser dataSet)
      {
        	DataSetUser.RedialItemsRow newRow = CreateDataRow(dataSet.RedialItems);
        	dataSet.RedialItems.AddRedialItemsRow(newRow);
        	return newRow;
      }

      public virtual void Delete()
      {
        // GetBoundDataRow applies the entry's fields first, and then the row is marked deleted.
        GetBoundDataRow().Delete();
      }
      
   		/// <summary>
   		/// Empty here; TRedialItemEnum.SetForeignKey calls it for each current entry.
   		/// </summary>
   		public virtual void SetForeignKey()
   		{
   		}
    }
  }
  # endregion
}
