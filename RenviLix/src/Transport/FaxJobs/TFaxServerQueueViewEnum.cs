/*
 * Carries rows of the fax server queue view across WCF as data-contract entries and applies them
 * back to a DataSetFaxServer. Each nested entry copies one row into public fields with a null flag
 * per column. It either registers its source row in the DataRowStore singleton and keeps the
 * returned id, or leaves the id as Guid.Empty. The outer enum collects entries from a table or a
 * row array. UpdateDataSet adds id-less entries as new rows, writes the others into their stored
 * rows through GetBoundDataRow and ExecuteChanges, and then deletes the rows behind the
 * deleted-entries array.
 */
namespace RenviLix.Transport.FaxJobs
{
  using System;
  using System.Data;
  using System.Runtime.Serialization;

	/// <summary>
  /// WCF Stub of FaxServerQueueViewEntry Enumeration.
  /// Passed over WCF either by singlecall or by bundle call routines.
  ///
  /// Establishment of a strong coupling to this Enumeration should only
  /// be done by using Bundle  routines instead of singlecalls.
  /// Those encapsulate the explicit type passing, necessary for
  /// binding these to the right overloads.
  /// </summary>
  [DataContract]
  public class TFaxServerQueueViewEnum: TEnum
  {
    /// <summary>
    /// Holds one queue row; a value field holds data only when its _Is_Null flag is false.
    /// </summary>
    [DataContract]
    public class TFaxServerQueueViewEntry
    {
      /// <summary>
      /// Id returned by DataRowStore.Add when the entry was made for update; Guid.Empty means
      /// unbound, and UpdateDataSet then inserts the entry rather than updating it.
      /// </summary>
      [DataMember] public Guid m_DataRowId;

      [DataMember] public Int32 m_JobID;
      [DataMember] public bool m_JobID_Is_Null;
      [DataMember] public Int32 m_Status;
      [DataMember] public bool m_Status_Is_Null;
      [DataMember] public DateTime m_ScheduledTime;
      [DataMember] public bool m_ScheduledTime_Is_Null;
      [DataMember] public String m_CallingNumber;
      [DataMember] public bool m_CallingNumber_Is_Null;
      [DataMember] public String m_CalledNumber;
      [DataMember] public bool m_CalledNumber_Is_Null;
      [DataMember] public bool m_IsLocked;
      [DataMember] public bool m_IsLocked_Is_Null;
        
      public TFaxServerQueueViewEntry() {}
      public TFaxServerQueueViewEntry(LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow dataRow)
      {
        Init(dataRow, true);
      }

      public TFaxServerQueueViewEntry(LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow dataRow, bool forUpdate)
      {
        Init(dataRow, forUpdate);
      }
 
      public virtual void Init(LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow dataRow)
      {
        Init(dataRow, true);
      }

      /// <summary>
      /// With forUpdate the entry is bound to its row through DataRowStore; without it
      /// m_DataRowId is Guid.Empty, so the entry counts as new. Only ScheduledTime,
      /// CallingNumber and CalledNumber are checked for null.
      /// </summary>
      public virtual void Init(LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow dataRow, bool forUpdate)
      {
        // The registered row is what GetBoundDataRow, Delete and UpdateDataSet later act on, so a
        // bound entry edits its source row in place.
        if (forUpdate)
          m_DataRowId = LanvaNex.Datamanager.DataRowStore.Instance.Add(dataRow);
        else
          m_DataRowId = Guid.Empty;
        // JobID, Status and IsLocked are copied directly, so their _Is_Null flags stay false.
        m_JobID = dataRow.JobID;
        m_Status = dataRow.Status;
        m_ScheduledTime_Is_Null = dataRow.IsScheduledTimeNull();
        // The typed accessor throws on a null column, so the value is read only after the null
        // test and otherwise keeps its previous content.
        if (!dataRow.IsScheduledTimeNull())
        {
          m_ScheduledTime = dataRow.ScheduledTime;
        }
        m_CallingNumber_Is_Null = dataRow.IsCallingNumberNull();
        if (!dataRow.IsCallingNumberNull())
        {
          m_CallingNumber = dataRow.CallingNumber;
        }
        m_CalledNumber_Is_Null = dataRow.IsCalledNumberNull();
        if (!dataRow.IsCalledNumberNull())
        {
          m_CalledNumber = dataRow.CalledNumber;
        }
        m_IsLocked = dataRow.IsLocked;
      }

      /// <summary>
      /// The new row is not added to dataTable and stays Detached. JobID is not copied, so the row
      /// keeps what NewFaxServerQueueViewRow gives that column.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow CreateDataRow(LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewDataTable dataTable)
      {
        LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow dataRow = dataTable.NewFaxServerQueueViewRow();
        dataRow.Status = m_Status;
        if (m_ScheduledTime_Is_Null)
        {
          dataRow.SetScheduledTimeNull();
        }
        else
        {
          dataRow.ScheduledTime = m_ScheduledTime;
        }
        if (m_CallingNumber_Is_Null)
        {
          dataRow.SetCallingNumberNull();
        }
        else
        {
          dataRow.CallingNumber = m_CallingNumber;
        }
        if (m_CalledNumber_Is_Null)
        {
          dataRow.SetCalledNumberNull();
        }
        else
        {
          dataRow.CalledNumber = m_CalledNumber;
        }
        dataRow.IsLocked = m_IsLocked;
        return dataRow;
      }

      internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow dataRow)
      {
        ExecuteChanges(ref dataRow, true);
      }

      /// <summary>
      /// Writes only columns that differ. For example, with m_IsLocked true and the row false,
      /// IsLocked is assigned. With m_CalledNumber_Is_Null true and the row holding a number, the
      /// column is cleared only when SetNull is true and is otherwise kept.
      /// </summary>
      internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow dataRow, bool SetNull)
      {
        LanvaNex.Datamanager.DataSetFaxServer dataSet = (LanvaNex.Datamanager.DataSetFaxServer)dataRow.Table.DataSet;
        try
        {
          if (!this.m_Status.Equals(dataRow.Status))
          {
            dataRow.Status = this.m_Status;
          }
          if (!this.m_ScheduledTime_Is_Null)
          {
            // A null column always counts as different, and the null test must run before the
            // typed read, which would throw.
            if (dataRow.IsScheduledTimeNull() || !this.m_ScheduledTime.Equals(dataRow.ScheduledTime))
            {
              dataRow.ScheduledTime = this.m_ScheduledTime;
            }
          }
          else
          {
            if (!dataRow.IsScheduledTimeNull())
            {
              if (SetNull) { dataRow.SetScheduledTimeNull(); }
            }
          }
          if (!this.m_CallingNumber_Is_Null)
          {
            if (dataRow.IsCallingNumberNull() || !this.m_CallingNumber.Equals(dataRow.CallingNumber))
            {
              dataRow.CallingNumber = this.m_CallingNumber;
            }
          }
          else
          {
            if (!dataRow.IsCallingNumberNull())
            {
              if (SetNull) { dataRow.SetCallingNumberNull(); }
            }
          }
          if (!this.m_CalledNumber_Is_Null)
          {
            if (dataRow.IsCalledNumberNull() || !this.m_CalledNumber.Equals(dataRow.CalledNumber))
            {
              dataRow.CalledNumber = this.m_CalledNumber;
            }
          }
          else
          {
            if (!dataRow.IsCalledNumberNull())
            {
              if (SetNull) { dataRow.SetCalledNumberNull(); }
            }
          }
          if (!this.m_IsLocked.Equals(dataRow.IsLocked))
          {
            dataRow.IsLocked = this.m_IsLocked;
          }
        }
        catch (Exception)
        {
          // RejectChanges reverts every pending edit on the row, including edits made before this
          // call, and detaches a row still in Added state; the exception is then rethrown.
          if (dataRow != null)
          {
            dataRow.RejectChanges();
          }          
          throw;
        }
      }

      public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow GetBoundDataRow()
      {
        return GetBoundDataRow(true);
      }

      /// <summary>
      /// Needs an entry made with forUpdate true; an entry built with forUpdate false has no
      /// registered row, and UpdateDataSet never calls this for it.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow GetBoundDataRow(bool applyChanges)
      {

        LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow dataRow = (LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow)
          LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow;

        // A Detached row was removed from its table after the entry was made, so a concurrency
        // exception is thrown instead of editing it.
        if (dataRow.RowState == DataRowState.Detached)
        {
          throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TFaxServerQueueViewEntry is no longer valid.", false);
        }

        // Deleted rows are returned as they are, since reading their current values in
        // ExecuteChanges would throw.
        if (applyChanges && dataRow.RowState != DataRowState.Deleted)
        {
          ExecuteChanges(ref dataRow);
        }
        return dataRow;
      }

      public virtual LanvaNex.Datamanager.DataSetFaxServer GetBoundDataSet()
      {
        try
        {
          // Any exception from the lookup becomes the same concurrency exception, and the cause is
          // dropped.
          return (LanvaNex.Datamanager.DataSetFaxServer) LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
        }
        catch (Exception)
        {
          throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TFaxServerQueueViewEntry is no longer valid.", false);
        }
      }

      /// <summary>
      /// The row lives in a throwaway DataSetFaxServer and is never added, so it stays Detached.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow GetUnboundDataRow()
      {
        LanvaNex.Datamanager.DataSetFaxServer dataSet
         = new LanvaNex.Datamanager.DataSetFaxServer();
        return CreateDataRow(dataSet.FaxServerQueueView);
      }




      /// <summary>
      /// The added row is not registered, so m_DataRowId stays Guid.Empty. Running UpdateDataSet
      /// again with the same entry therefore adds a second row.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow AddToDataSet(ref LanvaNex.Datamanager.DataSetFaxServer dataSet)
      {
        LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow dataRow = CreateDataRow(dataSet.FaxServerQueueView);
        dataSet.FaxServerQueueView.AddFaxServerQueueViewRow(dataRow);
        return dataRow;
      }

      /// <summary>
      /// The entry's values are written into the row by GetBoundDataRow() before the row is marked
      /// deleted; a row in Added state is removed outright.
      /// </summary>
      public virtual void Delete()
      {
        GetBoundDataRow().Delete();
      }

      /// <summary>
      /// Has no body; the enum forwards SetForeignKey here for each live entry.
      /// </summary>
      public virtual void SetForeignKey()
      {
      }
    }

    /// <summary>
    /// Live entries in source order, filled by the data constructors.
    /// </summary>
    [DataMember] public TFaxServerQueueViewEntry[] FaxServerQueueViewEntries;
    /// <summary>
    /// Entries whose stored rows UpdateDataSet deletes; the data constructors leave this as an
    /// empty array.
    /// </summary>
    [DataMember] public TFaxServerQueueViewEntry[] FaxServerQueueViewDeletedEntries;

    /// <summary>
    /// Leaves both arrays null, so they must be assigned before UpdateDataSet, Delete or
    /// SetForeignKey is used.
    /// </summary>
    public TFaxServerQueueViewEnum()
    {
    }

    /// <summary>
    /// Takes all rows of the table in order, skipping rows in Deleted state. Entries are appended
    /// to the inherited objectList, which is not cleared first.
    /// </summary>
    public TFaxServerQueueViewEnum(LanvaNex.Datamanager.DataSetFaxServer dataSet, bool forUpdate)
    {
      Int32 i = 0;
      for (i = 0; i < dataSet.FaxServerQueueView.Rows.Count; i++)
      {
        if (dataSet.FaxServerQueueView.Rows[i].RowState == DataRowState.Deleted) continue;
        objectList.Add(new TFaxServerQueueViewEntry((LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow)dataSet.FaxServerQueueView.Rows[i], forUpdate));
      }
      // Any item already in objectList is copied too, and the cast throws for an item of another
      // type.
      FaxServerQueueViewEntries = new TFaxServerQueueViewEntry[objectList.Count];
      for (i = 0; i < objectList.Count; i++)
      {
        FaxServerQueueViewEntries[i] = (TFaxServerQueueViewEntry) objectList[i];
      }
      FaxServerQueueViewDeletedEntries = new TFaxServerQueueViewEntry[0];
    }

    public TFaxServerQueueViewEnum(LanvaNex.Datamanager.DataSetFaxServer dataSet) : this(dataSet, true)
    {
    }

    /// <summary>
    /// Rows are taken as given, Deleted ones included, so a Deleted row makes Init throw when it
    /// reads the values. Each row is cast to FaxServerQueueViewRow and registered, because the
    /// one-argument constructor passes forUpdate true.
    /// </summary>
    public TFaxServerQueueViewEnum(DataRow[] rows)
    {
      Int32 i = 0;
      for (i = 0; i < rows.Length; i++)
      {
        objectList.Add(new TFaxServerQueueViewEntry((LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow)rows[i]));
      }
      FaxServerQueueViewEntries = new TFaxServerQueueViewEntry[objectList.Count];
      for (i = 0; i < objectList.Count; i++)
      {
        FaxServerQueueViewEntries[i] = (TFaxServerQueueViewEntry)objectList[i];
      }
      FaxServerQueueViewDeletedEntries = new TFaxServerQueueViewEntry[0];
    }

    /// <summary>
    /// With forUpdate false no row is registered, so every entry later counts as new in
    /// UpdateDataSet.
    /// </summary>
    public TFaxServerQueueViewEnum(DataRow[] rows, bool forUpdate)
    {
      Int32 i = 0;
      for (i = 0; i < rows.Length; i++)
      {
        objectList.Add(new TFaxServerQueueViewEntry((LanvaNex.Datamanager.DataSetFaxServer.FaxServerQueueViewRow)rows[i], forUpdate));
      }
      FaxServerQueueViewEntries = new TFaxServerQueueViewEntry[objectList.Count];
      for (i = 0; i < objectList.Count; i++)
      {
        FaxServerQueueViewEntries[i] = (TFaxServerQueueViewEntry)objectList[i];
      }
      FaxServerQueueViewDeletedEntries = new TFaxServerQueueViewEntry[0];
    }

    /// <summary>
    /// Updates run before deletions. For example, entries with ids Empty and G plus a deleted entry
    /// with id H add one row to ds, update the row stored under G, and delete the row under H.
    /// Bound rows are edited in their own dataset, which need not be ds.
    /// </summary>
    public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetFaxServer ds)
    {
      Int32 i = 0;
      for (i = 0; i < FaxServerQueueViewEntries.Length; i++)
      {
        if (FaxServerQueueViewEntries[i].m_DataRowId.Equals(Guid.Empty))
        {
          FaxServerQueueViewEntries[i].AddToDataSet(ref ds);
        }
        else
        {
          FaxServerQueueViewEntries[i].GetBoundDataRow();
        }
      }
      for (i = 0; i < FaxServerQueueViewDeletedEntries.Length; i++)
      {
        // A deleted entry without an id has no stored row to delete.
        if (!FaxServerQueueViewDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
        {
          FaxServerQueueViewDeletedEntries[i].Delete();
        }
      }
    } // UpdateDataSet

    /// <summary>
    /// There is no Guid.Empty check here: every entry in both arrays is resolved through
    /// GetBoundDataRow, so an unbound or Detached entry makes the loop stop with an exception.
    /// </summary>
    public virtual void Delete()
    {
      Int32 i = 0;
      for (i = 0; i < FaxServerQueueViewEntries.Length; i++)
      {
        FaxServerQueueViewEntries[i].Delete();
      }
      for (i = 0; i < FaxServerQueueViewDeletedEntries.Length; i++)
      {
        FaxServerQueueViewDeletedEntries[i].Delete();
      }
    } // Delete

    public virtual void SetForeignKey()
    {
      // Only live entries are visited; the deleted array is skipped.
      for (int i = 0; i < FaxServerQueueViewEntries.Length; i++)
      {
        FaxServerQueueViewEntries[i].SetForeignKey();
      }
    } // SetForeignKey
  } // TFaxServerQueueViewEnum: TEnum
} // RenviLix.Transport.FaxJobs
