/*
 * Wraps the rows of the CurrentUserDevices table of DataSetIppbxServer in serializable entries and
 * writes entries back into a data set. Constructors called with forUpdate true, including those
 * without the flag, register each source row with DataRowStore.Instance and keep the returned id
 * in m_DataRowId, so each entry stays tied to its row. UpdateDataSet writes changed fields back
 * onto those stored rows, appends entries without an id as new rows, and marks bound entries in
 * CurrentUserDevicesDeletedEntries deleted. Rows are resolved through the store, so updates reach
 * the data set the source row lives in, whichever ds is passed.
 */
using System;
using LanvaNex;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using System.Runtime.Serialization;

namespace RenviLix.Transport.IppbxServer
{
  /// <summary>
  /// Transfer object for the user device table, carrying one typed array of current entries and one
  /// of entries to delete through DataContract serialization.
  /// </summary>
  [DataContract]
  public class TCurrentUserDeviceEnum : TEnum
  {
    /// <summary>
    /// Entries to add or update, in source row order when built from a table or row array.
    /// </summary>
    [DataMember]
    public TCurrentUserDeviceEntry[] CurrentUserDevicesEntries;

    /// <summary>
    /// Entries to delete; the row-based constructors leave it as an empty array, so UpdateDataSet
    /// and Delete have nothing to delete until a caller fills it.
    /// </summary>
    [DataMember]
    public TCurrentUserDeviceEntry[] CurrentUserDevicesDeletedEntries;

    /// <summary>
    /// Both arrays stay null until assigned, and every method of this class reads their Length.
    /// </summary>
    public TCurrentUserDeviceEnum() : base()
    {

    }

    /// <summary>
    /// Reads the whole CurrentUserDevices table and binds every entry to its row.
    /// </summary>
    public TCurrentUserDeviceEnum(DataSetIppbxServer dataSet)
      : this(dataSet, true)
    {
    }

    /// <summary>
    /// Row i becomes entry i. With forUpdate true each entry is registered in DataRowStore, so
    /// later UpdateDataSet calls edit these same rows; with false the entries are detached copies
    /// that UpdateDataSet adds as new rows.
    /// </summary>
    public TCurrentUserDeviceEnum(DataSetIppbxServer dataSet, bool forUpdate) : base()
    {
      for (int i = 0; i < dataSet.CurrentUserDevices.Rows.Count; i++)
      {
        objectList.Add(new TCurrentUserDeviceEntry(dataSet.CurrentUserDevices.Rows[i] as DataSetIppbxServer.CurrentUserDevicesRow, forUpdate));
      }

      CurrentUserDevicesEntries = new TCurrentUserDeviceEntry[objectList.Count];
      for (int i = 0; i < objectList.Count; i++)
      {
        CurrentUserDevicesEntries[i] = (TCurrentUserDeviceEntry)objectList[i];
      }
      // don't use this constructor to delete
      CurrentUserDevicesDeletedEntries = new TCurrentUserDeviceEntry[0];
    }

    /// <summary>
    /// Uses the one-argument entry constructor, which binds each entry as forUpdate true does.
    /// </summary>
    public TCurrentUserDeviceEnum(System.Data.DataRow[] rows) : base()
    {
      for (int i = 0; i < rows.Length; i++)
      {
        // A row that is not a CurrentUserDevicesRow becomes null through the as cast, and Init
        // then fails when it registers or reads it.
        objectList.Add(new TCurrentUserDeviceEntry((rows[i] as DataSetIppbxServer.CurrentUserDevicesRow)));
      }

      CurrentUserDevicesEntries = new TCurrentUserDeviceEntry[objectList.Count];
      for (int i = 0; i < objectList.Count; i++)
      {
        CurrentUserDevicesEntries[i] = (TCurrentUserDeviceEntry)objectList[i];
      }
      // don't use this constructor to delete
      CurrentUserDevicesDeletedEntries = new TCurrentUserDeviceEntry[0];
    }

    /// <summary>
    /// Lets the caller choose between bound entries and detached copies for a chosen set of rows.
    /// </summary>
    public TCurrentUserDeviceEnum(System.Data.DataRow[] rows, bool forUpdate) : base()
    {
      for (int i = 0; i < rows.Length; i++)
      {
        objectList.Add(new TCurrentUserDeviceEntry((rows[i] as DataSetIppbxServer.CurrentUserDevicesRow), forUpdate));
      }

      CurrentUserDevicesEntries = new TCurrentUserDeviceEntry[objectList.Count];
      for (int i = 0; i < objectList.Count; i++)
      {
        CurrentUserDevicesEntries[i] = (TCurrentUserDeviceEntry)objectList[i];
      }
      // don't use this constructor to delete
      CurrentUserDevicesDeletedEntries = new TCurrentUserDeviceEntry[0];
    }

    /// <summary>
    /// Example: after building with forUpdate true over a table of 3 rows and changing m_Server on
    /// entry 1, this call leaves rows 0 and 2 untouched and assigns only Server on row 1. Entries
    /// without an id are appended to ds; deletions run after all adds and updates.
    /// </summary>
    public virtual void UpdateDataSet(ref DataSetIppbxServer ds)
    {
      // check if we have an entry to add
      for (int i = 0; i < CurrentUserDevicesEntries.Length; i++)
      {
        // An empty id means no registered row. After AddToDataSet the id is still empty, so
        // running UpdateDataSet again adds such an entry a second time.
        if (CurrentUserDevicesEntries[i].m_DataRowId.Equals(Guid.Empty))
        {
          // it's a new entry
          CurrentUserDevicesEntries[i].AddToDataSet(ref ds);
        }
        else
        {
          // changes to the entry are immediately applied
          CurrentUserDevicesEntries[i].GetBoundDataRow();
        }
      }

      // check if we have an entry to delete
      for (int i = 0; i < CurrentUserDevicesDeletedEntries.Length; i++)
      {
        // only entries with a dataRowId are bound and can be physically deleted.
        if (!CurrentUserDevicesDeletedEntries[i].m_DataRowId.Equals(Guid.Empty))
        {
          // Delete first applies the entry's values through GetBoundDataRow and then marks the row
          // deleted; a Detached row raises SDBConcurrencyException.
          CurrentUserDevicesDeletedEntries[i].Delete();
        }
      }
    }

    /// <summary>
    /// Deletes every entry in both arrays without checking for Guid.Empty, so each one must resolve
    /// to a row in DataRowStore that is not Detached. Rows deleted before a failure stay deleted.
    /// </summary>
    public virtual void Delete()
    {
      for (int i = 0; i < CurrentUserDevicesEntries.Length; i++)
      {
        CurrentUserDevicesEntries[i].Delete();
      }

      for (int i = 0; i < CurrentUserDevicesDeletedEntries.Length; i++)
      {
        CurrentUserDevicesDeletedEntries[i].Delete();
      }
    }

    /// <summary>
    /// Calls SetForeignKey on the current entries only; the entry method has an empty body.
    /// </summary>
    public virtual void SetForeignKey()
    {
      for (int i = 0; i < CurrentUserDevicesEntries.Length; i++)
      {
        CurrentUserDevicesEntries[i].SetForeignKey();
      }
    }

    /// <summary>
    /// One CurrentUserDevices row as serializable fields, with an _Is_Null flag beside each column.
    /// m_DataRowId ties the entry to a live row in DataRowStore.Instance; Guid.Empty marks an entry
    /// that still has to be added.
    /// </summary>
    [DataContract]
    public class TCurrentUserDeviceEntry
    {
      /// <summary>
      /// Id returned by DataRowStore.Instance.Add in Init and later used to look the row up again;
      /// Guid.Empty means unbound.
      /// </summary>
      [DataMember]
      public Guid m_DataRowId = Guid.Empty;


      /// <name>EntryID</name>
      /// <type>System.Guid</type>
      /// <length>16</length>
      /// <autoincrement>false</autoincrement>
      /// <primarykey>true</primarykey>
      [DataMember]
      public System.Guid m_EntryID;

      /// <summary>
      /// Indicates whether 'EntryID' was DBNull.
      /// </summary>
      [DataMember]
      public bool m_EntryID_Is_Null;

      /// <name>UserID</name>
      /// <type>System.Int32</type>
      /// <length>4</length>
      /// <autoincrement>false</autoincrement>
      [DataMember]
      public System.Int32 m_UserID;

      /// <summary>
      /// Indicates whether 'UserID' was DBNull.
      /// </summary>
      [DataMember]
      public bool m_UserID_Is_Null;

      /// <name>Version</name>
      /// <type>System.String</type>
      /// <length>20</length>
      /// <autoincrement>false</autoincrement>
      [DataMember]
      public System.String m_Version;

      /// <summary>
      /// Indicates whether 'Version' was DBNull.
      /// </summary>
      [DataMember]
      public bool m_Version_Is_Null;

      /// <name>IPAddress</name>
      /// <type>System.String</type>
      /// <length>32</length>
      /// <autoincrement>false</autoincrement>
      [DataMember]
      public System.String m_IPAddress;

      /// <summary>
      /// Indicates whether 'IPAddress' was DBNull.
      /// </summary>
      [DataMember]
      public bool m_IPAddress_Is_Null;

      /// <name>MACAddress</name>
      /// <type>System.String</type>
      /// <length>1000</length>
      /// <autoincrement>false</autoincrement>
      [DataMember]
      public System.String m_MACAddress;

      /// <summary>
      /// Indicates whether 'MACAddress' was DBNull.
      /// </summary>
      [DataMember]
      public bool m_MACAddress_Is_Null;

      /// <name>LoginTime</name>
      /// <type>System.DateTime</type>
      /// <length>8</length>
      /// <autoincrement>false</autoincrement>
      [DataMember]
      public System.DateTime m_LoginTime;

      /// <summary>
      /// Indicates whether 'LoginTime' was DBNull.
      /// </summary>
      [DataMember]
      public bool m_LoginTime_Is_Null;

      /// <name>DeviceType</name>
      /// <type>System.Int32</type>
      /// <length>4</length>
      /// <autoincrement>false</autoincrement>
      [DataMember]
      public System.Int32 m_DeviceType;

      /// <summary>
      /// Indicates whether 'DeviceType' was DBNull.
      /// </summary>
      [DataMember]
      public bool m_DeviceType_Is_Null;

      /// <name>CTIMaster</name>
      /// <type>System.Boolean</type>
      /// <length>1</length>
      /// <autoincrement>false</autoincrement>
      [DataMember]
      public System.Boolean m_CTIMaster;

      /// <summary>
      /// Indicates whether 'CTIMaster' was DBNull.
      /// </summary>
      [DataMember]
      public bool m_CTIMaster_Is_Null;

      /// <name>Server</name>
      /// <type>System.String</type>
      /// <length>200</length>
      /// <autoincrement>false</autoincrement>
      [DataMember]
      public System.String m_Server;

      /// <summary>
      /// Indicates whether 'Server' was DBNull.
      /// </summary>
      [DataMember]
      public bool m_Server_Is_Null;

      /// <name>LastSignOfLife</name>
      /// <type>System.DateTime</type>
      /// <length>8</length>
      /// <autoincrement>false</autoincrement>
      [DataMember]
      public System.DateTime m_LastSignOfLife;

      /// <summary>
      /// Indicates whether 'LastSignOfLife' was DBNull.
      /// </summary>
      [DataMember]
      public bool m_LastSignOfLife_Is_Null;

      /// <summary>
      /// Fields keep their defaults and the id stays empty, so UpdateDataSet treats the entry as
      /// new.
      /// </summary>
      public TCurrentUserDeviceEntry()
      {

      }

      public TCurrentUserDeviceEntry(DataSetIppbxServer.CurrentUserDevicesRow dataRow)
      {
        Init(dataRow, true);
      }

      public TCurrentUserDeviceEntry(DataSetIppbxServer.CurrentUserDevicesRow dataRow, bool forUpdate)
      {
        Init(dataRow, forUpdate);
      }

      public virtual void Init(DataSetIppbxServer.CurrentUserDevicesRow dataRow)
      {
        Init(dataRow, true);
      }

      /// <summary>
      /// Binding happens before the values are copied. Both paths copy the same ten columns; only
      /// m_DataRowId differs.
      /// </summary>
      public virtual void Init(DataSetIppbxServer.CurrentUserDevicesRow dataRow, bool forUpdate)
      {
        // remember the current DataRow
        if (forUpdate)
        {
          // Registers dataRow and keeps the returned id, so GetBoundDataRow can later hand back
          // this same row instance and changes are applied to it in place rather than to a copy.
          m_DataRowId = DataRowStore.Instance.Add(dataRow);
        }
        else
        {
          m_DataRowId = Guid.Empty;
        }

        m_EntryID = (System.Guid)dataRow.EntryID;
        m_UserID = (System.Int32)dataRow.UserID;
        m_Version = (System.String)dataRow.Version;
        m_IPAddress = (System.String)dataRow.IPAddress;
        m_MACAddress = (System.String)dataRow.MACAddress;
        m_LoginTime = (System.DateTime)dataRow.LoginTime;
        m_DeviceType = (System.Int32)dataRow.DeviceType;
        m_CTIMaster = (System.Boolean)dataRow.CTIMaster;
        m_Server = (System.String)dataRow.Server;
        m_LastSignOfLife = (System.DateTime)dataRow.LastSignOfLife;
      }

      /// <summary>
      /// Creates a row with the table's schema without adding it to the table, filling every column
      /// from the fields, including the key EntryID.
      /// </summary>
      public virtual DataSetIppbxServer.CurrentUserDevicesRow CreateDataRow(DataSetIppbxServer.CurrentUserDevicesDataTable dataTable)
      {
        DataSetIppbxServer.CurrentUserDevicesRow dataRow;
        dataRow = dataTable.NewCurrentUserDevicesRow();
        dataRow.EntryID = m_EntryID;
        dataRow.UserID = m_UserID;
        dataRow.Version = m_Version;
        dataRow.IPAddress = m_IPAddress;
        dataRow.MACAddress = m_MACAddress;
        dataRow.LoginTime = m_LoginTime;
        dataRow.DeviceType = m_DeviceType;
        dataRow.CTIMaster = m_CTIMaster;
        dataRow.Server = m_Server;
        dataRow.LastSignOfLife = m_LastSignOfLife;
        return dataRow;
      }

      internal virtual void ExecuteChanges(ref DataSetIppbxServer.CurrentUserDevicesRow dataRow)
      {
        ExecuteChanges(ref dataRow, true);
      }

      /// <summary>
      /// Copies field values onto dataRow, assigning a column only when its value differs, so a row
      /// whose values all match is not touched.
      /// </summary>
      internal virtual void ExecuteChanges(ref DataSetIppbxServer.CurrentUserDevicesRow dataRow, bool SetNull)
      {
        DataSetIppbxServer dataSet = dataRow.Table.DataSet as DataSetIppbxServer;

        try
        {
          if (!this.m_EntryID.Equals(dataRow.EntryID))
          {
            dataRow.EntryID = this.m_EntryID;
          }

          if (!this.m_UserID.Equals(dataRow.UserID))
          {
            dataRow.UserID = this.m_UserID;
          }

          // A null m_Version makes Equals throw a NullReferenceException, which goes to the catch
          // path; every string field follows the same rule.
          if (!this.m_Version.Equals(dataRow.Version))
          {
            dataRow.Version = this.m_Version;
          }

          if (!this.m_IPAddress.Equals(dataRow.IPAddress))
          {
            dataRow.IPAddress = this.m_IPAddress;
          }

          if (!this.m_MACAddress.Equals(dataRow.MACAddress))
          {
            dataRow.MACAddress = this.m_MACAddress;
          }

          if (!this.m_LoginTime.Equals(dataRow.LoginTime))
          {
            dataRow.LoginTime = this.m_LoginTime;
          }

          if (!this.m_DeviceType.Equals(dataRow.DeviceType))
          {
            dataRow.DeviceType = this.m_DeviceType;
          }

          if (!this.m_CTIMaster.Equals(dataRow.CTIMaster))
          {
            dataRow.CTIMaster = this.m_CTIMaster;
          }

          if (!this.m_Server.Equals(dataRow.Server))
          {
            dataRow.Server = this.m_Server;
          }

          if (!this.m_LastSignOfLife.Equals(dataRow.LastSignOfLife))
          {
            dataRow.LastSignOfLife = this.m_LastSignOfLife;
          }
        }
        catch (Exception)
        {
          // RejectChanges undoes the columns assigned earlier in this call by returning the row to
          // its last accepted values, and removes a row that is still in Added state; the
          // exception is then rethrown unchanged.
          if (dataRow != null)
          {
            dataRow.RejectChanges();
          }
          throw;
        }
      }

      public virtual DataSetIppbxServer.CurrentUserDevicesRow GetBoundDataRow()
      {
        return GetBoundDataRow(true);
      }

      /// <summary>
      /// The id must come from Init with forUpdate true. A Detached row has been removed from its
      /// table since binding, which is reported as a concurrency error. Deleted rows are returned
      /// without writing values, since a deleted row's fields cannot be set.
      /// </summary>
      public virtual DataSetIppbxServer.CurrentUserDevicesRow GetBoundDataRow(bool applyChanges)
      {
        DataSetIppbxServer.CurrentUserDevicesRow dataRow = (DataSetIppbxServer.CurrentUserDevicesRow)DataRowStore.Instance[m_DataRowId].dataRow;

        // check if the bound row is still valid
        if (dataRow.RowState == System.Data.DataRowState.Detached)
        {
          throw new SDBConcurrencyException("TCurrentUserDeviceEntry is no longer valid.", false);
        }

        // apply changes, if desired
        if (applyChanges)
        {
          // A Deleted row throws on field assignment, so changes are skipped for it.
          if (dataRow.RowState != System.Data.DataRowState.Deleted)
          {
            ExecuteChanges(ref dataRow);
          }
        }

        return dataRow;
      }

      /// <summary>
      /// Turns any failure to reach the bound row's data set into SDBConcurrencyException; the
      /// row's state is not checked here.
      /// </summary>
      public virtual DataSetIppbxServer GetBoundDataSet()
      {
        DataSetIppbxServer returnValue;
        try
        {
          returnValue = (DataSetIppbxServer)DataRowStore.Instance[m_DataRowId].dataRow.Table.DataSet;
        }
        catch (Exception)
        {
          throw new SDBConcurrencyException("TCurrentUserDeviceEntry is no longer valid.", false);
        }

        return returnValue;
      }

      /// <summary>
      /// Returns a row that belongs to a new empty data set and is not added to its table, so no
      /// shared data set or DataRowStore entry changes.
      /// </summary>
      public virtual DataSetIppbxServer.CurrentUserDevicesRow GetUnboundDataRow()
      {
        DataSetIppbxServer dataSet = new DataSetIppbxServer();
        DataSetIppbxServer.CurrentUserDevicesRow dataRow = CreateDataRow(dataSet.CurrentUserDevices);
        return dataRow;
      }

      /// <summary>
      /// The new row enters dataSet in Added state, but m_DataRowId is not updated, so the entry
      /// itself stays unbound.
      /// </summary>
      public virtual DataSetIppbxServer.CurrentUserDevicesRow AddToDataSet(ref DataSetIppbxServer dataSet)
      {
        DataSetIppbxServer.CurrentUserDevicesRow dataRow = CreateDataRow(dataSet.CurrentUserDevices);
        dataSet.CurrentUserDevices.AddCurrentUserDevicesRow(dataRow);
        return dataRow;
      }

      /// <summary>
      /// Applies the entry's values and then marks the bound row deleted; an Added row is removed
      /// from its table immediately.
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
