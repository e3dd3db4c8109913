/*
 * Converts the port rows of a DataSetPortBundle into serializable TPortEntry objects and writes
 * edits back into the rows. The constructors copy each PortRow into a TPortEntry. An entry built
 * for update registers its row in DataRowStore and keeps the returned Guid so it can find the same
 * row later. UpdateDataSet then handles each entry in one of three ways: entries with no Guid are
 * inserted as new rows, bound entries push their changed fields into their stored row, and bound
 * entries in PortDeletedEntries are deleted. Each entry also carries three child collections built
 * from the row's related rows, and these follow the port row on add, update and delete.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;

namespace RenviLix.Transport.PortBundle
{
 /// <summary>
 /// Holds two arrays exchanged through the data contract: PortEntries for ports to keep or add, and
 /// PortDeletedEntries for ports to remove on the next UpdateDataSet.
 /// </summary>
 [DataContract]
 public class TPortEnum : TEnum
 {
  [ DataMember ]
  public TPortEntry[] PortEntries;
  [ DataMember ]
  public TPortEntry[] PortDeletedEntries;
  /// <summary>
  /// Leaves both arrays null, and UpdateDataSet, Delete and SetForeignKey index them without a null
  /// check, so they must be assigned before any of those calls.
  /// </summary>
  public TPortEnum() : base() {}
  /// <summary>
  /// Defaults forUpdate to true, so every entry is bound to its source row.
  /// </summary>
  public TPortEnum(DataSetPortBundle dataSet) : this(dataSet, true) {}
  /// <summary>
  /// Each Port row becomes one entry, in table order. With forUpdate false, every entry keeps
  /// Guid.Empty and so is inserted as a new row by UpdateDataSet. An empty Port table gives empty
  /// arrays.
  /// </summary>
  public TPortEnum(DataSetPortBundle dataSet, bool forUpdate) : base()
  {
   // Add each entry to the arraylist
   for (int i = 0; i < dataSet.Port.Rows.Count; i++)
   {
    objectList.Add(new TPortEntry(((DataSetPortBundle.PortRow)dataSet.Port.Rows[i]), forUpdate));
   }
   // Copy over entries
   PortEntries = new TPortEntry[objectList.Count];
   for (int i = 0; i < objectList.Count; i++)
   {
    PortEntries[i] = (TPortEntry)(objectList[i]);
   }
   // Starts empty rather than null so that UpdateDataSet and Delete can loop over it.
   PortDeletedEntries = new TPortEntry[0];
  }
  /// <summary>
  /// Without a flag, each entry goes through Init(row), which binds it exactly as forUpdate true
  /// would; every element must be a PortRow or the cast throws.
  /// </summary>
  public TPortEnum(System.Data.DataRow[] rows) : base()
  {
   // Add each entry to the arraylist
   for (int i = 0; i < rows.Length; i++)
   {
    objectList.Add(new TPortEntry(((DataSetPortBundle.PortRow)rows[i])));
   }
   // Copy over entries
   PortEntries = new TPortEntry[objectList.Count];
   for (int i = 0; i < objectList.Count; i++)
   {
    PortEntries[i] = (TPortEntry)(objectList[i]);
   }
   PortDeletedEntries = new TPortEntry[0];
  }
  /// <summary>
  /// Same as the constructor above but passes the caller's forUpdate choice through to every entry.
  /// </summary>
  public TPortEnum(System.Data.DataRow[] rows, bool forUpdate) : base()
  {
   // Add each entry to the arraylist
   for (int i = 0; i < rows.Length; i++)
   {
    objectList.Add(new TPortEntry(((DataSetPortBundle.PortRow)rows[i]), forUpdate));
   }
   // Copy over entries
   PortEntries = new TPortEntry[objectList.Count];
   for (int i = 0; i < objectList.Count; i++)
   {
    PortEntries[i] = (TPortEntry)(objectList[i]);
   }
   PortDeletedEntries = new TPortEntry[0];
  }
  /// <summary>
  /// Example: given one entry with Guid.Empty and one bound entry, the first is appended to ds
  /// together with its children, and the second has its differing fields written into its stored
  /// row. Deleted entries that were never bound are skipped, since they have no row to remove.
  /// </summary>
  public virtual void UpdateDataSet(ref DataSetPortBundle ds)
  {
   // Add Entries
   for (int i = 0; i < PortEntries.Length; i++)
   {
    if (PortEntries[i].m_DataRowId.Equals(Guid.Empty))
    {
     PortEntries[i].AddToDataSet(ref ds);
    }
    else
    {
     // Called for its side effect. GetBoundDataRow(true) runs ExecuteChanges, throws
     // SDBConcurrencyException if the row is detached, and leaves a row already marked Deleted
     // untouched; the returned row is ignored.
     PortEntries[i].GetBoundDataRow();
    }
   }
   // Delete DeletedEntries
   for (int i = 0; i < PortDeletedEntries.Length; i++)
   {
    if (!PortDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
    {
     PortDeletedEntries[i].Delete();
    }
   }
  }
  /// <summary>
  /// Unlike UpdateDataSet, this does not skip unbound entries; each entry's Delete looks up its row
  /// by m_DataRowId, so every entry in both arrays is expected to be bound.
  /// </summary>
  public virtual void Delete()
  {
   // Delete entries
   for (int i = 0; i < PortEntries.Length; i++)
   {
    PortEntries[i].Delete();
   }
   // Delete deleted entries
   for (int i = 0; i < PortDeletedEntries.Length; i++)
   {
    PortDeletedEntries[i].Delete();
   }
  }
  /// <summary>
  /// Only PortEntries receive the new bundle ID. The value is stored in each entry and reaches a
  /// row only when CreateDataRow or ExecuteChanges runs.
  /// </summary>
  public virtual void SetForeignKey(int valuePortBundleID)
  {
   for (int i = 0; i < PortEntries.Length; i++)
   {
    PortEntries[i].SetForeignKey(valuePortBundleID);
   }
  }

  /// <summary>
  /// One port held as a flat, serializable copy of a PortRow plus its three child collections. Most
  /// columns are stored as a value alone; the paired _Is_Null flags are read and written here only
  /// for Description and NonMatchingNumberCallingNumber.
  /// </summary>
  [ DataContract ]
  public class TPortEntry
  {
   /// <summary>
   /// Key into DataRowStore for the row this entry was read from. Guid.Empty marks an entry with no
   /// row, which UpdateDataSet adds rather than updates.
   /// </summary>
   [ DataMember ]
   public Guid m_DataRowId;
   [ DataMember ]
   public TPortNumberRangeEnum m_TPortNumberRangeEnum;
   [ DataMember ]
   public TPortParameterEnum m_TPortParameterEnum;
   [ DataMember ]
   public TPublishedItemEnum m_TPublishedItemEnum;
   /// <summary>
   /// Never written to a row by CreateDataRow or ExecuteChanges. AddToDataSet refreshes it from the
   /// newly added row.
   /// </summary>
   [ DataMember ]
   public int m_PortID ;
   [ DataMember ] 
   public bool m_PortID_Is_Null;
   [ DataMember ]
   public int m_PortBundleID ;
   [ DataMember ] 
   public bool m_PortBundleID_Is_Null;
   [ DataMember ]
   public string m_Name ;
   [ DataMember ] 
   public bool m_Name_Is_Null;
   [ DataMember ]
   public string m_Host ;
   [ DataMember ] 
   public bool m_Host_Is_Null;
   [ DataMember ]
   public int m_MaxIncommingCalls ;
   [ DataMember ] 
   public bool m_MaxIncommingCalls_Is_Null;
   [ DataMember ]
   public int m_MaxOutgoingCalls ;
   [ DataMember ] 
   public bool m_MaxOutgoingCalls_Is_Null;
   [ DataMember ]
   public int m_MaxCalls ;
   [ DataMember ] 
   public bool m_MaxCalls_Is_Null;
   [ DataMember ]
   public bool m_Enabled ;
   [ DataMember ] 
   public bool m_Enabled_Is_Null;
   [ DataMember ]
   public bool m_CodecG711 ;
   [ DataMember ] 
   public bool m_CodecG711_Is_Null;
   [ DataMember ]
   public bool m_CodecG729 ;
   [ DataMember ] 
   public bool m_CodecG729_Is_Null;
   [ DataMember ]
   public bool m_CodecT38 ;
   [ DataMember ] 
   public bool m_CodecT38_Is_Null;
   [ DataMember ]
   public string m_Description ;
   [ DataMember ] 
   public bool m_Description_Is_Null;
   [ DataMember ]
   public string m_NonMatchingNumberCallingNumber ;
   [ DataMember ] 
   public bool m_NonMatchingNumberCallingNumber_Is_Null;
   [ DataMember ]
   public byte m_NonMatchingNumberBehavior ;
   [ DataMember ] 
   public bool m_NonMatchingNumberBehavior_Is_Null;
   [ DataMember ]
   public bool m_CodecG722 ;
   [ DataMember ] 
   public bool m_CodecG722_Is_Null;
   [ DataMember ]
   public int m_SiteConnectionType ;
   [ DataMember ] 
   public bool m_SiteConnectionType_Is_Null;
   [ DataMember ]
   public int m_TransportDataType ;
   [ DataMember ] 
   public bool m_TransportDataType_Is_Null;
   [ DataMember ]
   public int m_SyncDataType ;
   [ DataMember ] 
   public bool m_SyncDataType_Is_Null;
   [ DataMember ]
   public short m_MediaEncryptionType ;
   [ DataMember ] 
   public bool m_MediaEncryptionType_Is_Null;
   [ DataMember ]
   public bool m_CodecTransparent ;
   [ DataMember ] 
   public bool m_CodecTransparent_Is_Null;
   [ DataMember ]
   public bool m_NoSupportOfInitialInvitesWithG711AndT38 ;
   [ DataMember ] 
   public bool m_NoSupportOfInitialInvitesWithG711AndT38_Is_Null;
   [ DataMember ]
   public bool m_SupportsFaxmethod3 ;
   [ DataMember ] 
   public bool m_SupportsFaxmethod3_Is_Null;
   [ DataMember ]
   public bool m_CodecG711_A_law ;
   [ DataMember ] 
   public bool m_CodecG711_A_law_Is_Null;
   [ DataMember ]
   public short m_CodecPreferenceMode ;
   [ DataMember ] 
   public bool m_CodecPreferenceMode_Is_Null;
   /// <summary>
   /// Leaves the three child collections null; ExecuteChanges, AddToDataSet and Delete check for
   /// null and skip them.
   /// </summary>
   public TPortEntry() : base() {}
   /// <summary>
   /// Binds the entry to dataRow, the same as passing forUpdate true.
   /// </summary>
   public TPortEntry(DataSetPortBundle.PortRow dataRow) : base()
   {
    Init(dataRow);
   }
   public TPortEntry(DataSetPortBundle.PortRow dataRow, bool forUpdate) : base()
   {
    Init(dataRow, forUpdate);
   }

   public virtual void Init(DataSetPortBundle.PortRow dataRow)
   {
    Init(dataRow, true);
   }
   /// <summary>
   /// Copies every column of dataRow into the fields and builds the three child collections from
   /// the related rows, passing the same forUpdate flag to each.
   /// </summary>
   public virtual void Init(DataSetPortBundle.PortRow dataRow, bool forUpdate)
   {
    if (forUpdate)
    {
     // Stores the live row so that GetBoundDataRow and GetBoundDataSet can find it later by this
     // Guid.
     m_DataRowId = DataRowStore.Instance.Add(dataRow);
    }
    else
    {
     // An unbound entry has no row to update, so a later UpdateDataSet inserts it as a new row.
     m_DataRowId = Guid.Empty;
    }
    m_PortID = dataRow.PortID;
    m_PortBundleID = dataRow.PortBundleID;
    m_Name = dataRow.Name;
    m_Host = dataRow.Host;
    m_MaxIncommingCalls = dataRow.MaxIncommingCalls;
    m_MaxOutgoingCalls = dataRow.MaxOutgoingCalls;
    m_MaxCalls = dataRow.MaxCalls;
    m_Enabled = dataRow.Enabled;
    m_CodecG711 = dataRow.CodecG711;
    m_CodecG729 = dataRow.CodecG729;
    m_CodecT38 = dataRow.CodecT38;
    // The null test comes before the read because a typed row's property getter throws when the
    // column holds DBNull; in that case the field keeps its default value.
    m_Description_Is_Null = dataRow.IsDescriptionNull();
    if (!dataRow.IsDescriptionNull())
    {
     m_Description = dataRow.Description;
    }
    m_NonMatchingNumberCallingNumber_Is_Null = dataRow.IsNonMatchingNumberCallingNumberNull();
    if (!dataRow.IsNonMatchingNumberCallingNumberNull())
    {
     m_NonMatchingNumberCallingNumber = dataRow.NonMatchingNumberCallingNumber;
    }
    m_NonMatchingNumberBehavior = dataRow.NonMatchingNumberBehavior;
    m_CodecG722 = dataRow.CodecG722;
    m_SiteConnectionType = dataRow.SiteConnectionType;
    m_TransportDataType = dataRow.TransportDataType;
    m_SyncDataType = dataRow.SyncDataType;
    m_MediaEncryptionType = dataRow.MediaEncryptionType;
    m_CodecTransparent = dataRow.CodecTransparent;
    m_NoSupportOfInitialInvitesWithG711AndT38 = dataRow.NoSupportOfInitialInvitesWithG711AndT38;
    m_SupportsFaxmethod3 = dataRow.SupportsFaxmethod3;
    m_CodecG711_A_law = dataRow.CodecG711_A_law;
    m_CodecPreferenceMode = dataRow.CodecPreferenceMode;

    // Initialize member PortNumberRanges
    {
     DataRow[] rows = dataRow.GetPortNumberRangesRows();
     m_TPortNumberRangeEnum = new TPortNumberRangeEnum(rows, forUpdate);
    }
    // Initialize member PortParameters
    {
     DataRow[] rows = dataRow.GetPortParametersRows();
     m_TPortParameterEnum = new TPortParameterEnum(rows, forUpdate);
    }
    // Initialize member PublishedItems
    {
     DataRow[] rows = dataRow.GetPublishedItemsRows();
     m_TPublishedItemEnum = new TPublishedItemEnum(rows, forUpdate);
    }
   }

   /// <summary>
   /// Builds a new row from the fields but does not add it to the table. PortID is not copied, so
   /// the row keeps whatever value the table gives it. Fields whose null flag is set become DBNull
   /// through the Set...Null methods.
   /// </summary>
   public virtual DataSetPortBundle.PortRow CreateDataRow(DataSetPortBundle.PortDataTable  dataTable)
   {
    DataSetPortBundle.PortRow dataRow = dataTable.NewPortRow();

    dataRow.PortBundleID = m_PortBundleID;
    dataRow.Name = m_Name;
    dataRow.Host = m_Host;
    dataRow.MaxIncommingCalls = m_MaxIncommingCalls;
    dataRow.MaxOutgoingCalls = m_MaxOutgoingCalls;
    dataRow.MaxCalls = m_MaxCalls;
    dataRow.Enabled = m_Enabled;
    dataRow.CodecG711 = m_CodecG711;
    dataRow.CodecG729 = m_CodecG729;
    dataRow.CodecT38 = m_CodecT38;
    if (m_Description_Is_Null)
    {
     dataRow.SetDescriptionNull();
    }
    else
    {
     dataRow.Description = m_Description;
    }
    if (m_NonMatchingNumberCallingNumber_Is_Null)
    {
     dataRow.SetNonMatchingNumberCallingNumberNull();
    }
    else
    {
     dataRow.NonMatchingNumberCallingNumber = m_NonMatchingNumberCallingNumber;
    }
    dataRow.NonMatchingNumberBehavior = m_NonMatchingNumberBehavior;
    dataRow.CodecG722 = m_CodecG722;
    dataRow.SiteConnectionType = m_SiteConnectionType;
    dataRow.TransportDataType = m_TransportDataType;
    dataRow.SyncDataType = m_SyncDataType;
    dataRow.MediaEncryptionType = m_MediaEncryptionType;
    dataRow.CodecTransparent = m_CodecTransparent;
    dataRow.NoSupportOfInitialInvitesWithG711AndT38 = m_NoSupportOfInitialInvitesWithG711AndT38;
    dataRow.SupportsFaxmethod3 = m_SupportsFaxmethod3;
    dataRow.CodecG711_A_law = m_CodecG711_A_law;
    dataRow.CodecPreferenceMode = m_CodecPreferenceMode;

    return dataRow;
   }
   internal virtual void ExecuteChanges(ref DataSetPortBundle.PortRow  dataRow)
   {
    ExecuteChanges(ref dataRow , true);
   }
   /// <summary>
   /// Writes into dataRow only the columns whose values differ from this entry, then updates the
   /// child collections in the row's own DataSet. With SetNull false, a null Description or
   /// NonMatchingNumberCallingNumber in the entry leaves a non-null row value as it is; with
   /// SetNull true, which the one-argument overload passes, the row column is cleared.
   /// </summary>
   internal virtual void ExecuteChanges(ref DataSetPortBundle.PortRow  dataRow , bool SetNull)
   {
    // Taken from the row's table so that the child collections update the same DataSet the row
    // belongs to.
    DataSetPortBundle dataSet = (DataSetPortBundle)dataRow.Table.DataSet;

    try
    {
     if (!m_PortBundleID.Equals(dataRow.PortBundleID))
     {
      dataRow.PortBundleID = m_PortBundleID;
     }
     if (!m_Name.Equals(dataRow.Name))
     {
      dataRow.Name = m_Name;
     }
     if (!m_Host.Equals(dataRow.Host))
     {
      dataRow.Host = m_Host;
     }
     if (!m_MaxIncommingCalls.Equals(dataRow.MaxIncommingCalls))
     {
      dataRow.MaxIncommingCalls = m_MaxIncommingCalls;
     }
     if (!m_MaxOutgoingCalls.Equals(dataRow.MaxOutgoingCalls))
     {
      dataRow.MaxOutgoingCalls = m_MaxOutgoingCalls;
     }
     if (!m_MaxCalls.Equals(dataRow.MaxCalls))
     {
      dataRow.MaxCalls = m_MaxCalls;
     }
     if (!m_Enabled.Equals(dataRow.Enabled))
     {
      dataRow.Enabled = m_Enabled;
     }
     if (!m_CodecG711.Equals(dataRow.CodecG711))
     {
      dataRow.CodecG711 = m_CodecG711;
     }
     if (!m_CodecG729.Equals(dataRow.CodecG729))
     {
      dataRow.CodecG729 = m_CodecG729;
     }
     if (!m_CodecT38.Equals(dataRow.CodecT38))
     {
      dataRow.CodecT38 = m_CodecT38;
     }
     if (!m_Description_Is_Null)
     {
      // Also writes when the row column is DBNull. The IsDescriptionNull test short-circuits the
      // comparison, which avoids reading a null column through the typed getter.
      if (dataRow.IsDescriptionNull() || (!m_Description.Equals(dataRow.Description)))
      {
       dataRow.Description = m_Description;
      }
     } else {
      if (!dataRow.IsDescriptionNull())
      {
       if (SetNull)
       {
        dataRow.SetDescriptionNull();
       }
      }
     }
     if (!m_NonMatchingNumberCallingNumber_Is_Null)
     {
      if (dataRow.IsNonMatchingNumberCallingNumberNull() || (!m_NonMatchingNumberCallingNumber.Equals(dataRow.NonMatchingNumberCallingNumber)))
      {
       dataRow.NonMatchingNumberCallingNumber = m_NonMatchingNumberCallingNumber;
      }
     } else {
      if (!dataRow.IsNonMatchingNumberCallingNumberNull())
      {
       if (SetNull)
       {
        dataRow.SetNonMatchingNumberCallingNumberNull();
       }
      }
     }
     if (!m_NonMatchingNumberBehavior.Equals(dataRow.NonMatchingNumberBehavior))
     {
      dataRow.NonMatchingNumberBehavior = m_NonMatchingNumberBehavior;
     }
     if (!m_CodecG722.Equals(dataRow.CodecG722))
     {
      dataRow.CodecG722 = m_CodecG722;
     }
     if (!m_SiteConnectionType.Equals(dataRow.SiteConnectionType))
     {
      dataRow.SiteConnectionType = m_SiteConnectionType;
     }
     if (!m_TransportDataType.Equals(dataRow.TransportDataType))
     {
      dataRow.TransportDataType = m_TransportDataType;
     }
     if (!m_SyncDataType.Equals(dataRow.SyncDataType))
     {
      dataRow.SyncDataType = m_SyncDataType;
     }
     if (!m_MediaEncryptionType.Equals(dataRow.MediaEncryptionType))
     {
      dataRow.MediaEncryptionType = m_MediaEncryptionType;
     }
     if (!m_CodecTransparent.Equals(dataRow.CodecTransparent))
     {
      dataRow.CodecTransparent = m_CodecTransparent;
     }
     if (!m_NoSupportOfInitialInvitesWithG711AndT38.Equals(dataRow.NoSupportOfInitialInvitesWithG711AndT38))
     {
      dataRow.NoSupportOfInitialInvitesWithG711AndT38 = m_NoSupportOfInitialInvitesWithG711AndT38;
     }
     if (!m_SupportsFaxmethod3.Equals(dataRow.SupportsFaxmethod3))
     {
      dataRow.SupportsFaxmethod3 = m_SupportsFaxmethod3;
     }
     if (!m_CodecG711_A_law.Equals(dataRow.CodecG711_A_law))
     {
      dataRow.CodecG711_A_law = m_CodecG711_A_law;
     }
     if (!m_CodecPreferenceMode.Equals(dataRow.CodecPreferenceMode))
     {
      dataRow.CodecPreferenceMode = m_CodecPreferenceMode;
     }

     // Update member PortNumberRanges
     if (this.m_TPortNumberRangeEnum != null)
     {
      // Child collections are updated only after all port columns are written, so a failure in
      // them still reaches the rollback below.
      m_TPortNumberRangeEnum.UpdateDataSet(ref dataSet);
     }
     // Update member PortParameters
     if (this.m_TPortParameterEnum != null)
     {
      m_TPortParameterEnum.UpdateDataSet(ref dataSet);
     }
     // Update member PublishedItems
     if (this.m_TPublishedItemEnum != null)
     {
      m_TPublishedItemEnum.UpdateDataSet(ref dataSet);
     }
    }
    catch(Exception ex)
    {
     // Something went wrong
     // Reject the changes and throw the exception
     if (dataRow != null)
     {
      // Rolls back only this port row to its last accepted values. Rows that the child collections
      // changed before the failure are not rolled back by this call.
      dataRow.RejectChanges();
     }
     // A bare throw rethrows the original exception and keeps its stack trace.
     throw;
    }
   }

   public virtual DataSetPortBundle.PortRow GetBoundDataRow()
   {
    return GetBoundDataRow(true);
   }
   /// <summary>
   /// Looks up the stored row by m_DataRowId. With applyChanges true, it first pushes this entry's
   /// fields into the row through ExecuteChanges.
   /// </summary>
   public virtual DataSetPortBundle.PortRow GetBoundDataRow(bool applyChanges)
   {
    DataSetPortBundle.PortRow  dataRow = (DataSetPortBundle.PortRow )(DataRowStore.Instance[m_DataRowId].dataRow);
    // Check to see if the row has been detached
    if (dataRow.RowState == DataRowState.Detached)
    {
     // A detached row belongs to no table, so changes written to it would never reach the DataSet.
     throw new SDBConcurrencyException("TPortEntry is no longer valid.", false);
    }
    // Execute any pending changes
    // Check to see if its been deleted
    if (applyChanges && dataRow.RowState != DataRowState.Deleted)
    {
     // A Deleted row is returned as it is, because setting a column on a deleted DataRow throws.
     ExecuteChanges(ref dataRow);
    }
    return dataRow;
   }
   public virtual DataSetPortBundle GetBoundDataSet()
   {
    try
    {
     // Any exception raised while looking up the row or reaching its DataSet is replaced by
     // SDBConcurrencyException, and the original exception is discarded.
     return (DataSetPortBundle)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
    }
    catch (Exception e)
    {
     // Data Row doesnt exist
     throw new SDBConcurrencyException("TPortEntry is no longer valid.", false);
    }
   }
   public virtual DataSetPortBundle.PortRow GetUnboundDataRow()
   {
    // A fresh DataSetPortBundle gives the row a PortDataTable to be created from, but the row is
    // never added to it, so it stays Detached.
    DataSetPortBundle ds = new DataSetPortBundle();
    return CreateDataRow(ds.Port);
   }
   /// <summary>
   /// Adds the row first so that its PortID exists, then hands that ID to each child collection as
   /// a foreign key before calling their UpdateDataSet. Example: if the table gives the new row
   /// PortID 7, m_PortID becomes 7 and all three child collections are keyed to 7. m_DataRowId is
   /// not set here, so the entry stays unbound after the add.
   /// </summary>
   public virtual DataSetPortBundle.PortRow AddToDataSet(ref  DataSetPortBundle  dataSet)
   {
    DataSetPortBundle.PortRow dataRow = CreateDataRow(dataSet.Port);

    dataSet.Port.AddPortRow(dataRow);

    m_PortID = dataRow.PortID;
    // Add member PortNumberRanges
    if (m_TPortNumberRangeEnum != null)
    {
     m_TPortNumberRangeEnum.SetForeignKey(dataRow.PortID);
     m_TPortNumberRangeEnum.UpdateDataSet(ref dataSet);
    }
    m_PortID = dataRow.PortID;
    // Add member PortParameters
    if (m_TPortParameterEnum != null)
    {
     m_TPortParameterEnum.SetForeignKey(dataRow.PortID);
     m_TPortParameterEnum.UpdateDataSet(ref dataSet);
    }
    m_PortID = dataRow.PortID;
    // Add member PublishedItems
    if (m_TPublishedItemEnum != null)
    {
     m_TPublishedItemEnum.SetForeignKey(dataRow.PortID);
     m_TPublishedItemEnum.UpdateDataSet(ref dataSet);
    }
    return dataRow;
   }
   public virtual void Delete()
   {
    // Fetching the row first also applies any pending changes and throws if the row is detached.
    // The children are deleted before the port row itself.
    DataSetPortBundle.PortRow dataRow = GetBoundDataRow();

    // Delete member PortNumberRanges
    if (m_TPortNumberRangeEnum != null)
    {
     m_TPortNumberRangeEnum.Delete();
    }
    // Delete member PortParameters
    if (m_TPortParameterEnum != null)
    {
     m_TPortParameterEnum.Delete();
    }
    // Delete member PublishedItems
    if (m_TPublishedItemEnum != null)
    {
     m_TPublishedItemEnum.Delete();
    }
    // Delete the row
    dataRow.Delete();
   }

   /// <summary>
   /// Only stores the bundle ID; the row changes when CreateDataRow or ExecuteChanges next runs.
   /// </summary>
   public virtual void SetForeignKey(
    int valuePortBundleID)
   {
    m_PortBundleID = valuePortBundleID;
   }
  }
 }
}
