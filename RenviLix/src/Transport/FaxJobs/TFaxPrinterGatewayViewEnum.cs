/*
 * Carries rows of the fax printer gateway view table across WCF as data-contract entries and
 * writes them back into a DataSetFaxServer. The nested entry copies a row's columns into public
 * fields, with a null flag for each nullable column. It rebuilds a row from those fields with
 * CreateDataRow, or pushes them into an existing row with ExecuteChanges. The outer enum builds an
 * entry array from a table or a row array. UpdateDataSet later replays that array: entries whose
 * m_DataRowId is Guid.Empty are added as new rows, the rest are written into rows looked up in the
 * DataRowStore singleton, and rows behind the deleted array are then removed.
 */
namespace RenviLix.Transport.FaxJobs
{
  using System;
  using System.Data;
  using System.Runtime.Serialization;

	/// <summary>
  /// WCF Stub of FaxPrinterGatewayViewEntry Enumeration.
  /// Passed over WCF either by singlecall or by bundle call routines.
  ///
  /// Establishment of a strong coupling to this Enumeration should only
  /// be done by using Bundle  routines instead of singlecalls.
  /// Those encapsulate the explicit type passing, necessary for
  /// binding these to the right overloads.
  /// </summary>
  [DataContract]
  public class TFaxPrinterGatewayViewEnum: TEnum
  {
    /// <summary>
    /// One row's column values as serializable fields; a value field holds data only when its
    /// _Is_Null flag is false.
    /// </summary>
    [DataContract]
    public class TFaxPrinterGatewayViewEntry
    {
      /// <summary>
      /// Key into DataRowStore.Instance for a bound row; Guid.Empty marks an entry with no bound
      /// row, which UpdateDataSet adds as a new row instead of updating.
      /// </summary>
      [DataMember] public Guid m_DataRowId;

      [DataMember] public Int32 m_JobID;
      [DataMember] public bool m_JobID_Is_Null;
      [DataMember] public DateTime m_SendReceiveTime;
      [DataMember] public bool m_SendReceiveTime_Is_Null;
      [DataMember] public Int32 m_DestinationType;
      [DataMember] public bool m_DestinationType_Is_Null;
      [DataMember] public String m_Destination;
      [DataMember] public bool m_Destination_Is_Null;
      [DataMember] public String m_OwnerPrinter;
      [DataMember] public bool m_OwnerPrinter_Is_Null;
      [DataMember] public Int32 m_TotalTries;
      [DataMember] public bool m_TotalTries_Is_Null;
      [DataMember] public Int32 m_RetryLimit;
      [DataMember] public bool m_RetryLimit_Is_Null;
        
      /// <summary>
      /// Leaves every field at its default, so all _Is_Null flags are false and the string fields
      /// are null.
      /// </summary>
      public TFaxPrinterGatewayViewEntry() {}
      public TFaxPrinterGatewayViewEntry(LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow dataRow)
      {
        Init(dataRow, true);
      }

      public TFaxPrinterGatewayViewEntry(LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow dataRow, bool forUpdate)
      {
        Init(dataRow, forUpdate);
      }
 
      public virtual void Init(LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow dataRow)
      {
        Init(dataRow, true);
      }

      /// <summary>
      /// m_DataRowId is set to Guid.Empty whatever forUpdate is, so entries built here are never
      /// bound and UpdateDataSet adds them as new rows. Null flags are read only for
      /// SendReceiveTime, OwnerPrinter and TotalTries; JobID, DestinationType, Destination and
      /// RetryLimit are copied directly and their flags stay false.
      /// </summary>
      public virtual void Init(LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow dataRow, bool forUpdate)
      {
        m_DataRowId = Guid.Empty;
        m_JobID = dataRow.JobID;
        // The typed accessor of a null column throws, so the value is read only after the null
        // test; on null the field keeps its previous content.
        m_SendReceiveTime_Is_Null = dataRow.IsSendReceiveTimeNull();
        if (!dataRow.IsSendReceiveTimeNull())
        {
          m_SendReceiveTime = dataRow.SendReceiveTime;
        }
        m_DestinationType = dataRow.DestinationType;
        m_Destination = dataRow.Destination;
        m_OwnerPrinter_Is_Null = dataRow.IsOwnerPrinterNull();
        if (!dataRow.IsOwnerPrinterNull())
        {
          m_OwnerPrinter = dataRow.OwnerPrinter;
        }
        m_TotalTries_Is_Null = dataRow.IsTotalTriesNull();
        if (!dataRow.IsTotalTriesNull())
        {
          m_TotalTries = dataRow.TotalTries;
        }
        m_RetryLimit = dataRow.RetryLimit;
      }

      /// <summary>
      /// The row is created but not added to dataTable, so it stays Detached until the caller adds
      /// it. JobID is not written and keeps whatever NewFaxPrinterGatewayViewRow gives that column.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow CreateDataRow(LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewDataTable dataTable)
      {
        LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow dataRow = dataTable.NewFaxPrinterGatewayViewRow();
        if (m_SendReceiveTime_Is_Null)
        {
          dataRow.SetSendReceiveTimeNull();
        }
        else
        {
          dataRow.SendReceiveTime = m_SendReceiveTime;
        }
        dataRow.DestinationType = m_DestinationType;
        dataRow.Destination = m_Destination;
        if (m_OwnerPrinter_Is_Null)
        {
          dataRow.SetOwnerPrinterNull();
        }
        else
        {
          dataRow.OwnerPrinter = m_OwnerPrinter;
        }
        if (m_TotalTries_Is_Null)
        {
          dataRow.SetTotalTriesNull();
        }
        else
        {
          dataRow.TotalTries = m_TotalTries;
        }
        dataRow.RetryLimit = m_RetryLimit;
        return dataRow;
      }

      internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow dataRow)
      {
        ExecuteChanges(ref dataRow, true);
      }

      /// <summary>
      /// Assigns a column only when it differs from the entry, so a row that already matches
      /// receives no assignments. A null flag clears a non-null column only when SetNull is true.
      /// For example, with m_TotalTries_Is_Null true and the row holding 3, SetNull true makes the
      /// column null, while SetNull false keeps 3.
      /// </summary>
      internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow dataRow, bool SetNull)
      {
        LanvaNex.Datamanager.DataSetFaxServer dataSet = (LanvaNex.Datamanager.DataSetFaxServer)dataRow.Table.DataSet;
        try
        {
          if (!this.m_SendReceiveTime_Is_Null)
          {
            // The null test comes first because reading a null typed column throws; a null column
            // always counts as different.
            if (dataRow.IsSendReceiveTimeNull() || !this.m_SendReceiveTime.Equals(dataRow.SendReceiveTime))
            {
              dataRow.SendReceiveTime = this.m_SendReceiveTime;
            }
          }
          else
          {
            if (!dataRow.IsSendReceiveTimeNull())
            {
              if (SetNull) { dataRow.SetSendReceiveTimeNull(); }
            }
          }
          if (!this.m_DestinationType.Equals(dataRow.DestinationType))
          {
            dataRow.DestinationType = this.m_DestinationType;
          }
          if (!this.m_Destination.Equals(dataRow.Destination))
          {
            dataRow.Destination = this.m_Destination;
          }
          if (!this.m_OwnerPrinter_Is_Null)
          {
            if (dataRow.IsOwnerPrinterNull() || !this.m_OwnerPrinter.Equals(dataRow.OwnerPrinter))
            {
              dataRow.OwnerPrinter = this.m_OwnerPrinter;
            }
          }
          else
          {
            if (!dataRow.IsOwnerPrinterNull())
            {
              if (SetNull) { dataRow.SetOwnerPrinterNull(); }
            }
          }
          if (!this.m_TotalTries_Is_Null)
          {
            if (dataRow.IsTotalTriesNull() || !this.m_TotalTries.Equals(dataRow.TotalTries))
            {
              dataRow.TotalTries = this.m_TotalTries;
            }
          }
          else
          {
            if (!dataRow.IsTotalTriesNull())
            {
              if (SetNull) { dataRow.SetTotalTriesNull(); }
            }
          }
          if (!this.m_RetryLimit.Equals(dataRow.RetryLimit))
          {
            dataRow.RetryLimit = this.m_RetryLimit;
          }
        }
        catch (Exception)
        {
          // RejectChanges undoes every pending change on the row since its last AcceptChanges, not
          // only this call's, and detaches a row still in Added state. The original exception is
          // then rethrown.
          if (dataRow != null)
          {
            dataRow.RejectChanges();
          }          
          throw;
        }
      }

      public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow GetBoundDataRow()
      {
        return GetBoundDataRow(true);
      }

      /// <summary>
      /// Resolves the stored row for m_DataRowId and, when applyChanges is true, writes the entry's
      /// values into it before returning it.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow GetBoundDataRow(bool applyChanges)
      {

        LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow dataRow = (LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow)
          LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow;

        // A Detached row has left its table since the entry was made, so the entry is refused with
        // a concurrency exception instead of editing an orphan row.
        if (dataRow.RowState == DataRowState.Detached)
        {
          throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TFaxPrinterGatewayViewEntry is no longer valid.", false);
        }

        // Deleted rows are returned untouched because their current values cannot be read, and the
        // comparisons in ExecuteChanges would throw.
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
          // Any exception during the lookup is replaced by the same concurrency exception, and the
          // original exception is not kept.
          return (LanvaNex.Datamanager.DataSetFaxServer) LanvaNex.Datamanager.DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
        }
        catch (Exception)
        {
          throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TFaxPrinterGatewayViewEntry is no longer valid.", false);
        }
      }

      /// <summary>
      /// The row belongs to a fresh, empty DataSetFaxServer and is never added to its table, so it
      /// remains Detached.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow GetUnboundDataRow()
      {
        LanvaNex.Datamanager.DataSetFaxServer dataSet
         = new LanvaNex.Datamanager.DataSetFaxServer();
        return CreateDataRow(dataSet.FaxPrinterGatewayView);
      }




      /// <summary>
      /// The new row is not registered in DataRowStore, so m_DataRowId is unchanged; adding can
      /// throw if the row breaks a constraint of the table.
      /// </summary>
      public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow AddToDataSet(ref LanvaNex.Datamanager.DataSetFaxServer dataSet)
      {
        LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow dataRow = CreateDataRow(dataSet.FaxPrinterGatewayView);
        dataSet.FaxPrinterGatewayView.AddFaxPrinterGatewayViewRow(dataRow);
        return dataRow;
      }

      /// <summary>
      /// GetBoundDataRow() first writes the entry's values into the row, then it is marked deleted;
      /// DataRow.Delete removes a row in Added state from the table outright.
      /// </summary>
      public virtual void Delete()
      {
        GetBoundDataRow().Delete();
      }

      /// <summary>
      /// Has no body; the enum's SetForeignKey calls it for each live entry.
      /// </summary>
      public virtual void SetForeignKey()
      {
      }
    }

    /// <summary>
    /// Live entries in source row order, filled by the data constructors.
    /// </summary>
    [DataMember] public TFaxPrinterGatewayViewEntry[] FaxPrinterGatewayViewEntries;
    /// <summary>
    /// Entries whose rows UpdateDataSet removes; every data constructor here leaves this empty.
    /// </summary>
    [DataMember] public TFaxPrinterGatewayViewEntry[] FaxPrinterGatewayViewDeletedEntries;

    /// <summary>
    /// Both arrays stay null, so they must be assigned before UpdateDataSet, Delete or
    /// SetForeignKey is called.
    /// </summary>
    public TFaxPrinterGatewayViewEnum()
    {
    }

    /// <summary>
    /// Wraps every row in the table, in table order, skipping rows in Deleted state. objectList
    /// comes from TEnum and is not cleared here.
    /// </summary>
    public TFaxPrinterGatewayViewEnum(LanvaNex.Datamanager.DataSetFaxServer dataSet, bool forUpdate)
    {
      Int32 i = 0;
      for (i = 0; i < dataSet.FaxPrinterGatewayView.Rows.Count; i++)
      {
        if (dataSet.FaxPrinterGatewayView.Rows[i].RowState == DataRowState.Deleted) continue;
        objectList.Add(new TFaxPrinterGatewayViewEntry((LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow)dataSet.FaxPrinterGatewayView.Rows[i], forUpdate));
      }
      // Anything already in objectList is copied as well, and the cast throws for any item that is
      // not an entry of this type.
      FaxPrinterGatewayViewEntries = new TFaxPrinterGatewayViewEntry[objectList.Count];
      for (i = 0; i < objectList.Count; i++)
      {
        FaxPrinterGatewayViewEntries[i] = (TFaxPrinterGatewayViewEntry) objectList[i];
      }
      FaxPrinterGatewayViewDeletedEntries = new TFaxPrinterGatewayViewEntry[0];
    }

    public TFaxPrinterGatewayViewEnum(LanvaNex.Datamanager.DataSetFaxServer dataSet) : this(dataSet, true)
    {
    }

    /// <summary>
    /// Deleted rows are not skipped here, unlike the dataset constructor. Each row must be a
    /// FaxPrinterGatewayViewRow or the cast throws; entries go through the one-argument
    /// constructor, which passes forUpdate true.
    /// </summary>
    public TFaxPrinterGatewayViewEnum(DataRow[] rows)
    {
      Int32 i = 0;
      for (i = 0; i < rows.Length; i++)
      {
        objectList.Add(new TFaxPrinterGatewayViewEntry((LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow)rows[i]));
      }
      FaxPrinterGatewayViewEntries = new TFaxPrinterGatewayViewEntry[objectList.Count];
      for (i = 0; i < objectList.Count; i++)
      {
        FaxPrinterGatewayViewEntries[i] = (TFaxPrinterGatewayViewEntry)objectList[i];
      }
      FaxPrinterGatewayViewDeletedEntries = new TFaxPrinterGatewayViewEntry[0];
    }

    /// <summary>
    /// forUpdate is passed on to Init, which does not read it in this class.
    /// </summary>
    public TFaxPrinterGatewayViewEnum(DataRow[] rows, bool forUpdate)
    {
      Int32 i = 0;
      for (i = 0; i < rows.Length; i++)
      {
        objectList.Add(new TFaxPrinterGatewayViewEntry((LanvaNex.Datamanager.DataSetFaxServer.FaxPrinterGatewayViewRow)rows[i], forUpdate));
      }
      FaxPrinterGatewayViewEntries = new TFaxPrinterGatewayViewEntry[objectList.Count];
      for (i = 0; i < objectList.Count; i++)
      {
        FaxPrinterGatewayViewEntries[i] = (TFaxPrinterGatewayViewEntry)objectList[i];
      }
      FaxPrinterGatewayViewDeletedEntries = new TFaxPrinterGatewayViewEntry[0];
    }

    /// <summary>
    /// Existing rows are updated before any deletion. For example, entries with ids Empty and G
    /// plus a deleted entry with id H give one row added to ds, the row stored under G updated, and
    /// the row under H deleted. Bound rows are changed wherever they live, which need not be ds.
    /// </summary>
    public virtual void UpdateDataSet(ref LanvaNex.Datamanager.DataSetFaxServer ds)
    {
      Int32 i = 0;
      for (i = 0; i < FaxPrinterGatewayViewEntries.Length; i++)
      {
        if (FaxPrinterGatewayViewEntries[i].m_DataRowId.Equals(Guid.Empty))
        {
          FaxPrinterGatewayViewEntries[i].AddToDataSet(ref ds);
        }
        else
        {
          FaxPrinterGatewayViewEntries[i].GetBoundDataRow();
        }
      }
      for (i = 0; i < FaxPrinterGatewayViewDeletedEntries.Length; i++)
      {
        // A deleted entry without an id has no stored row; entries built by Init here always carry
        // Guid.Empty, so they are skipped.
        if (!FaxPrinterGatewayViewDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
        {
          FaxPrinterGatewayViewDeletedEntries[i].Delete();
        }
      }
    } // UpdateDataSet

    /// <summary>
    /// Unlike UpdateDataSet, this makes no Guid.Empty check: every entry in both arrays is looked
    /// up through GetBoundDataRow, and a Detached row raises the concurrency exception.
    /// </summary>
    public virtual void Delete()
    {
      Int32 i = 0;
      for (i = 0; i < FaxPrinterGatewayViewEntries.Length; i++)
      {
        FaxPrinterGatewayViewEntries[i].Delete();
      }
      for (i = 0; i < FaxPrinterGatewayViewDeletedEntries.Length; i++)
      {
        FaxPrinterGatewayViewDeletedEntries[i].Delete();
      }
    } // Delete

    public virtual void SetForeignKey()
    {
      // Only live entries are visited; the deleted array is not.
      for (int i = 0; i < FaxPrinterGatewayViewEntries.Length; i++)
      {
        FaxPrinterGatewayViewEntries[i].SetForeignKey();
      }
    } // SetForeignKey
  } // TFaxPrinterGatewayViewEnum: TEnum
} // RenviLix.Transport.FaxJobs
