/*
 * Converts the rows of the FaxClientLocalConfig table in a typed fax-server DataSet into
 * data-contract messages, and applies edited messages back to a DataSet. TFaxClientLocalConfigEnum
 * builds one TFaxClientLocalConfigEntry per row. Each entry copies the row's columns into public
 * fields and pairs most of them with an _Is_Null flag, because a value-type field cannot hold a
 * database null. An entry is linked to a live row only through m_DataRowId, a key into
 * DataRowStore.Instance, and an entry whose key equals Guid.Empty is handled as new. UpdateDataSet
 * adds new entries as rows, pushes bound entries' values into their stored rows through
 * GetBoundDataRow and ExecuteChanges, and then deletes the rows of bound entries in the deleted
 * list.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.ServiceModel;

namespace RenviLix.Transport.FaxClient
{
  ///<summary>
  ///This class defines the server data transport message enumeration data structure for the data store FaxClientLocalConfig.
  ///</summary>
  [DataContract]
  public class TFaxClientLocalConfigEnum : TEnum
  {
    #region Init data members

    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public TFaxClientLocalConfigEntry[] FaxClientLocalConfigEntries;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public TFaxClientLocalConfigEntry[] FaxClientLocalConfigDeletedEntries;

    #endregion

    #region Constructors

    #region Empty Constructor

    /// Instantiates this message entity with default settings.

    public TFaxClientLocalConfigEnum() : base()
    {
    }

    #endregion

    #region DataSet Constructor

    /// Constructs the message entity using the specified dataset.

    public TFaxClientLocalConfigEnum(
      LanvaNex.Datamanager.DataSetFaxServer dataSet)
      : this(dataSet, true)
    {
    }

    /// Constructs the message entity using the specified dataset.

    public TFaxClientLocalConfigEnum(
      LanvaNex.Datamanager.DataSetFaxServer dataSet,
      bool forUpdate)
    {
      // Builds one entry per row of the typed FaxClientLocalConfig table and passes forUpdate on
      // to every entry. The entries are first collected in objectList and then copied into the
      // typed array that is serialized.
      int cnt = 0;
      // Rows.Count counts every row in the table, whatever its RowState. Init reads current
      // values, and ADO.NET does not allow that on a Deleted row, so the table passed in should
      // hold no deleted rows.
      for (cnt = 0; (cnt < dataSet.FaxClientLocalConfig.Rows.Count); cnt = (cnt + 1))
      {
        // Init sets m_DataRowId to Guid.Empty, so entries built here are not bound to their source
        // row. UpdateDataSet treats them as new rows unless m_DataRowId is set afterwards.
        objectList.Add(new TFaxClientLocalConfigEntry(dataSet.FaxClientLocalConfig[cnt], forUpdate));
      }

      // The array is sized from objectList.Count rather than from the table, so every item in
      // objectList lands in the array. With an empty table and an empty objectList the result is a
      // zero-length array, not null.
      FaxClientLocalConfigEntries = new TFaxClientLocalConfigEntry[objectList.Count];
      // A second pass fills the array in objectList order. When objectList starts empty, array
      // index i therefore holds the entry for table row i.
      for (cnt = 0; (cnt < objectList.Count); cnt = (cnt + 1))
      {
        // The cast assumes objectList holds only TFaxClientLocalConfigEntry objects; an item of
        // any other type throws InvalidCastException here.
        FaxClientLocalConfigEntries[cnt] = ((TFaxClientLocalConfigEntry)(objectList[cnt]));
      }

      // The deleted list starts as an empty array rather than null, so the loops in UpdateDataSet
      // and Delete can read its Length without a null check. Rows are removed through this array
      // only when it is replaced with entries that carry a bound m_DataRowId.
      FaxClientLocalConfigDeletedEntries = new TFaxClientLocalConfigEntry[0];
    }

    #endregion

    #region Data Rows Constructor

    /// Constructs the message entity using the specified DataRows.

    public TFaxClientLocalConfigEnum(DataRow[] rows)
    {
      // Same two-step build as the DataSet constructor, but over any array of rows. This overload
      // takes no forUpdate and uses the one-argument entry constructor, which ends in
      // Init(dataRow, true).
      int cnt = 0;
      // An empty rows array yields an empty entries array; a null rows array throws when
      // rows.Length is read.
      for (cnt = 0; (cnt < rows.Length); cnt = (cnt + 1))
      {
        // Each DataRow is cast to the typed FaxClientLocalConfigRow, so a row from any other table
        // throws InvalidCastException and the message is not constructed.
        objectList.Add(new TFaxClientLocalConfigEntry(((LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow)(rows[cnt]))));
      }

      // Converts the collected entries into the typed array that travels as
      // FaxClientLocalConfigEntries.
      FaxClientLocalConfigEntries = new TFaxClientLocalConfigEntry[objectList.Count];
      for (cnt = 0; (cnt < objectList.Count); cnt = (cnt + 1))
      {
        FaxClientLocalConfigEntries[cnt] = ((TFaxClientLocalConfigEntry)(objectList[cnt]));
      }

      // As in the other constructors, the deleted list starts empty, never null.
      FaxClientLocalConfigDeletedEntries = new TFaxClientLocalConfigEntry[0];
    }

    /// Constructs the message entity using the specified DataRows.

    public TFaxClientLocalConfigEnum(DataRow[] rows, bool forUpdate)
    {
      // Differs from the previous overload only in passing forUpdate to each entry constructor,
      // which hands it on to Init.
      int cnt = 0;
      for (cnt = 0; (cnt < rows.Length); cnt = (cnt + 1))
      {
        // Entries built here also come out unbound, with m_DataRowId equal to Guid.Empty, whatever
        // the value of forUpdate.
        objectList.Add(new TFaxClientLocalConfigEntry(((LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow)(rows[cnt])), forUpdate));
      }

      FaxClientLocalConfigEntries = new TFaxClientLocalConfigEntry[objectList.Count];
      for (cnt = 0; (cnt < objectList.Count); cnt = (cnt + 1))
      {
        FaxClientLocalConfigEntries[cnt] = ((TFaxClientLocalConfigEntry)(objectList[cnt]));
      }

      FaxClientLocalConfigDeletedEntries = new TFaxClientLocalConfigEntry[0];
    }

    #endregion

    #endregion

    #region Methods

    #region UpdateDataSet

    /// Updates the supplied dataset using the instance data members of this message entity.

    public virtual void UpdateDataSet(
      ref LanvaNex.Datamanager.DataSetFaxServer ds)
    {
      // Applies the message in two passes: first every entry in FaxClientLocalConfigEntries, then
      // the deleted list. The ds parameter receives only new rows; bound entries write into
      // whichever dataset holds their row in DataRowStore, and that may or may not be ds.
      int cnt = 0;

      // Process created and updated entries.
      for (cnt = 0; (cnt < FaxClientLocalConfigEntries.Length); cnt = (cnt + 1))
      {
        // An entry whose m_DataRowId equals Guid.Empty has no stored row, so AddToDataSet creates
        // a row from its fields and adds it to ds. AddToDataSet does not set m_DataRowId, so the
        // entry stays unbound and a second UpdateDataSet with the same entry adds a second row.
        // Otherwise GetBoundDataRow() runs only for its side effect: it calls ExecuteChanges, and
        // the returned row is discarded. A detached row throws SDBConcurrencyException and stops
        // the loop, and the entries already processed stay applied.
        if (FaxClientLocalConfigEntries[cnt].m_DataRowId.Equals(Guid.Empty))
        {
          // New row.
          FaxClientLocalConfigEntries[cnt].AddToDataSet(ref ds);
        }
        else
        {
          // Retrieve current row and update dataset directly.
          FaxClientLocalConfigEntries[cnt].GetBoundDataRow();
        }
      }

      // Process deleted entries.
      for (cnt = 0; (cnt < FaxClientLocalConfigDeletedEntries.Length); cnt = (cnt + 1))
      {
        // Deleted entries with m_DataRowId equal to Guid.Empty are skipped because they never had
        // a stored row. For a bound entry, Delete first writes the entry's values to the row
        // through GetBoundDataRow and then deletes it. Deletions run after the update pass, so an
        // entry listed in both arrays ends up deleted.
        if (!FaxClientLocalConfigDeletedEntries[cnt].m_DataRowId.Equals(Guid.Empty))
        {
          // Found a value.
          FaxClientLocalConfigDeletedEntries[cnt].Delete();
        }
      }
    }

    #endregion

    #region Delete

    /// Delete the entities from the dataset.

    public virtual void Delete()
    {
      // Deletes the rows of every entry in both arrays. Unlike UpdateDataSet it does not skip
      // entries whose m_DataRowId equals Guid.Empty, so every entry here is expected to be bound
      // to a row in DataRowStore.
      int cnt = 0;
      // Each entry's Delete goes through GetBoundDataRow(true), so that entry's pending values are
      // written to its row just before the row is deleted.
      for (cnt = 0; (cnt < FaxClientLocalConfigEntries.Length); cnt = (cnt + 1))
        FaxClientLocalConfigEntries[cnt].Delete();

      // An exception from any entry stops the loop, and rows deleted before it stay in the Deleted
      // state.
      for (cnt = 0; (cnt < FaxClientLocalConfigDeletedEntries.Length); cnt = (cnt + 1))
        FaxClientLocalConfigDeletedEntries[cnt].Delete();
    }

    #endregion

    #region SetForeignKey

    /// Sets the supplied foreign key.

    public virtual void SetForeignKey()
    {
      // Visits only the active entries, not the deleted ones. The entry's SetForeignKey has an
      // empty body, so this call changes no field.
      for (int cnt = 0; (cnt < FaxClientLocalConfigEntries.Length); cnt = (cnt + 1))
        FaxClientLocalConfigEntries[cnt].SetForeignKey();
    }

    #endregion

    #endregion

    #region Entry class
    ///<summary>
    ///This class defines a server data transport message data structure for the data store FaxClientLocalConfig.
    ///</summary>
    [DataContract]
    public class TFaxClientLocalConfigEntry
  {
    #region Init data members

    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public Guid m_DataRowId;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_SettingID;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_SettingID_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_UserID;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_UserID_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_RefreshTime;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_RefreshTime_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_StationID;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_StationID_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_InternalNumber;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_InternalNumber_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_Company;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_Company_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_Address;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_Address_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_Department;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_Department_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_Name;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_Name_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_Email;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_Email_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_Phone;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_Phone_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_Fax;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_Fax_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_Priority;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_Priority_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_Cover;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_Cover_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_LetterHeadFirst;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_LetterHeadFirst_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_LetterHeadFollowing;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_LetterHeadFollowing_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_RedialMode;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_RedialMode_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_RedialAttempts;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_RedialAttempts_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_RedialInterval;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_RedialInterval_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_KeepSent;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_KeepSent_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_KeepFailed;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_KeepFailed_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_SucceedConfirmationToEmailMode;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_SucceedConfirmationToEmailMode_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_SucceedConfirmationToEmailAttachmentFormat;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_SucceedConfirmationToEmailAttachmentFormat_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_SucceedConfirmationToPrinterMode;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_SucceedConfirmationToPrinterMode_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_SucceedConfirmationPrinterName;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_SucceedConfirmationPrinterName_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_FailedNotificationToEmailMode;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_FailedNotificationToEmailMode_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_FailedNotificationToEmailAttachmentFormat;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_FailedNotificationToEmailAttachmentFormat_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_FailedNotificationToPrinterMode;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_FailedNotificationToPrinterMode_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_FailedNotificationPrinterName;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_FailedNotificationPrinterName_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ConfirmationCancel;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ConfirmationCancel_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ConfirmationDelete;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ConfirmationDelete_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ConfirmationReactivate;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ConfirmationReactivate_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ActionFailedMsg;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ActionFailedMsg_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ActionFailedSound;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ActionFailedSound_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ArchiveEnabled;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ArchiveEnabled_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_ArchiveInterval;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_ArchiveInterval_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_FailedNotificationToPrinterEnabled;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_FailedNotificationToPrinterEnabled_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_SucceedConfirmationToPrinterEnabled;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_SucceedConfirmationToPrinterEnabled_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_FailedNotificationToEmailEnabled;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_FailedNotificationToEmailEnabled_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_SucceedConfirmationToEmailEnabled;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_SucceedConfirmationToEmailEnabled_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_SucceedConfirmationPrinterGateway;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_SucceedConfirmationPrinterGateway_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_FailedNotificationPrinterGateway;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_FailedNotificationPrinterGateway_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public string m_TextFontFace;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_TextFontFace_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_TextFontSize;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_TextFontSize_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_TextFontItalic;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_TextFontItalic_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_TextFontUnderline;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_TextFontUnderline_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_TextFontWeight;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_TextFontWeight_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_TextMarginTop;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_TextMarginTop_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_TextMarginBottom;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_TextMarginBottom_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_TextMarginLeft;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_TextMarginLeft_Is_Null;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public int m_TextMarginRight;
    /// 	[DataMemberAttribute]
    ///  <summary />
    [DataMember]
    public bool m_TextMarginRight_Is_Null;

    #endregion

    #region Constructors

    #region Empty Constructor

    /// Instantiates this message entity with default settings.

    public TFaxClientLocalConfigEntry() : base()
    {
    }

    #endregion

    #region DataRow Constructors

    /// Constructs the message entity using the specified DataRow.

    public TFaxClientLocalConfigEntry(
      LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow dataRow)
    {
      // Delegates to Init with forUpdate true, the same path the one-argument Init overload takes.
      Init(dataRow, true);
    }

    /// Constructs the message entity using the specified parameters 
    /// and DataRow.

    public TFaxClientLocalConfigEntry(
      LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow dataRow,
      bool forUpdate)
    {
      // forUpdate is handed on unchanged to Init.
      Init(dataRow, forUpdate);
    }

    #endregion

    #region Init methods

    /// Initializes message entity with specified DataRow.

    public virtual void Init(
      LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow dataRow)
    {
      // Keeps the one-argument form equivalent to Init(dataRow, true).
      Init(dataRow, true);
    }

    /// Initializes message entity with specified parameters and DataRow.

    public virtual void Init(
      LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow dataRow,
      bool forUpdate)
    {
      // Init local data members.
      m_DataRowId = Guid.Empty;
      // Because Init resets m_DataRowId, calling it again on a bound entry unbinds that entry.
      // SettingID and UserID are copied without an IsNull check, and their _Is_Null flags are not
      // assigned, so those flags keep their earlier value (false on a new entry). SettingID flows
      // only from row to entry: neither CreateDataRow nor ExecuteChanges writes it back.
      m_SettingID = dataRow.SettingID;
      // UserID is read directly, and the entry carries it back to the row unconditionally in both
      // CreateDataRow and ExecuteChanges.
      m_UserID = dataRow.UserID;
      // The flag is set first and the value second. When RefreshTime is null the flag becomes true
      // and m_RefreshTime is not touched: it stays 0 on a new entry, or keeps the old value when
      // Init is run again, so readers must check the flag. For example, a null RefreshTime gives
      // m_RefreshTime_Is_Null true, and CreateDataRow then calls SetRefreshTimeNull instead of
      // writing 0.
      m_RefreshTime_Is_Null = dataRow.IsRefreshTimeNull();
      if (!dataRow.IsRefreshTimeNull())
        m_RefreshTime = dataRow.RefreshTime;
      // StationID is a string read without an IsNull check, and m_StationID_Is_Null is never
      // assigned, so this field carries no separate null marker.
      m_StationID = dataRow.StationID;
      m_InternalNumber_Is_Null = dataRow.IsInternalNumberNull();
      if (!dataRow.IsInternalNumberNull())
        m_InternalNumber = dataRow.InternalNumber;
      // String columns such as Company follow the same flag-and-value pattern as numbers. When the
      // column is null, m_Company keeps its earlier reference, which is null on a new entry.
      m_Company_Is_Null = dataRow.IsCompanyNull();
      if (!dataRow.IsCompanyNull())
        m_Company = dataRow.Company;
      m_Address_Is_Null = dataRow.IsAddressNull();
      if (!dataRow.IsAddressNull())
        m_Address = dataRow.Address;
      m_Department_Is_Null = dataRow.IsDepartmentNull();
      if (!dataRow.IsDepartmentNull())
        m_Department = dataRow.Department;
      m_Name_Is_Null = dataRow.IsNameNull();
      if (!dataRow.IsNameNull())
        m_Name = dataRow.Name;
      m_Email_Is_Null = dataRow.IsEmailNull();
      if (!dataRow.IsEmailNull())
        m_Email = dataRow.Email;
      m_Phone_Is_Null = dataRow.IsPhoneNull();
      if (!dataRow.IsPhoneNull())
        m_Phone = dataRow.Phone;
      m_Fax_Is_Null = dataRow.IsFaxNull();
      if (!dataRow.IsFaxNull())
        m_Fax = dataRow.Fax;
      m_Priority_Is_Null = dataRow.IsPriorityNull();
      if (!dataRow.IsPriorityNull())
        m_Priority = dataRow.Priority;
      // Boolean columns also carry a flag, so a null Cover is distinct from false. m_Cover_Is_Null
      // true means no value, while both fields false means an explicit false.
      m_Cover_Is_Null = dataRow.IsCoverNull();
      if (!dataRow.IsCoverNull())
        m_Cover = dataRow.Cover;
      m_LetterHeadFirst_Is_Null = dataRow.IsLetterHeadFirstNull();
      if (!dataRow.IsLetterHeadFirstNull())
        m_LetterHeadFirst = dataRow.LetterHeadFirst;
      m_LetterHeadFollowing_Is_Null = dataRow.IsLetterHeadFollowingNull();
      if (!dataRow.IsLetterHeadFollowingNull())
        m_LetterHeadFollowing = dataRow.LetterHeadFollowing;
      m_RedialMode_Is_Null = dataRow.IsRedialModeNull();
      if (!dataRow.IsRedialModeNull())
        m_RedialMode = dataRow.RedialMode;
      m_RedialAttempts_Is_Null = dataRow.IsRedialAttemptsNull();
      if (!dataRow.IsRedialAttemptsNull())
        m_RedialAttempts = dataRow.RedialAttempts;
      m_RedialInterval_Is_Null = dataRow.IsRedialIntervalNull();
      if (!dataRow.IsRedialIntervalNull())
        m_RedialInterval = dataRow.RedialInterval;
      m_KeepSent_Is_Null = dataRow.IsKeepSentNull();
      if (!dataRow.IsKeepSentNull())
        m_KeepSent = dataRow.KeepSent;
      m_KeepFailed_Is_Null = dataRow.IsKeepFailedNull();
      if (!dataRow.IsKeepFailedNull())
        m_KeepFailed = dataRow.KeepFailed;
      // The confirmation mode and attachment-format columns are copied as raw ints with no
      // mapping, so their meaning lies wholly with the code that reads the row.
      m_SucceedConfirmationToEmailMode_Is_Null = dataRow.IsSucceedConfirmationToEmailModeNull();
      if (!dataRow.IsSucceedConfirmationToEmailModeNull())
        m_SucceedConfirmationToEmailMode = dataRow.SucceedConfirmationToEmailMode;
      m_SucceedConfirmationToEmailAttachmentFormat_Is_Null = dataRow.IsSucceedConfirmationToEmailAttachmentFormatNull();
      if (!dataRow.IsSucceedConfirmationToEmailAttachmentFormatNull())
        m_SucceedConfirmationToEmailAttachmentFormat = dataRow.SucceedConfirmationToEmailAttachmentFormat;
      m_SucceedConfirmationToPrinterMode_Is_Null = dataRow.IsSucceedConfirmationToPrinterModeNull();
      if (!dataRow.IsSucceedConfirmationToPrinterModeNull())
        m_SucceedConfirmationToPrinterMode = dataRow.SucceedConfirmationToPrinterMode;
      m_SucceedConfirmationPrinterName_Is_Null = dataRow.IsSucceedConfirmationPrinterNameNull();
      if (!dataRow.IsSucceedConfirmationPrinterNameNull())
        m_SucceedConfirmationPrinterName = dataRow.SucceedConfirmationPrinterName;
      m_FailedNotificationToEmailMode_Is_Null = dataRow.IsFailedNotificationToEmailModeNull();
      if (!dataRow.IsFailedNotificationToEmailModeNull())
        m_FailedNotificationToEmailMode = dataRow.FailedNotificationToEmailMode;
      m_FailedNotificationToEmailAttachmentFormat_Is_Null = dataRow.IsFailedNotificationToEmailAttachmentFormatNull();
      if (!dataRow.IsFailedNotificationToEmailAttachmentFormatNull())
        m_FailedNotificationToEmailAttachmentFormat = dataRow.FailedNotificationToEmailAttachmentFormat;
      m_FailedNotificationToPrinterMode_Is_Null = dataRow.IsFailedNotificationToPrinterModeNull();
      if (!dataRow.IsFailedNotificationToPrinterModeNull())
        m_FailedNotificationToPrinterMode = dataRow.FailedNotificationToPrinterMode;
      m_FailedNotificationPrinterName_Is_Null = dataRow.IsFailedNotificationPrinterNameNull();
      if (!dataRow.IsFailedNotificationPrinterNameNull())
        m_FailedNotificationPrinterName = dataRow.FailedNotificationPrinterName;
      m_ConfirmationCancel_Is_Null = dataRow.IsConfirmationCancelNull();
      if (!dataRow.IsConfirmationCancelNull())
        m_ConfirmationCancel = dataRow.ConfirmationCancel;
      m_ConfirmationDelete_Is_Null = dataRow.IsConfirmationDeleteNull();
      if (!dataRow.IsConfirmationDeleteNull())
        m_ConfirmationDelete = dataRow.ConfirmationDelete;
      m_ConfirmationReactivate_Is_Null = dataRow.IsConfirmationReactivateNull();
      if (!dataRow.IsConfirmationReactivateNull())
        m_ConfirmationReactivate = dataRow.ConfirmationReactivate;
      m_ActionFailedMsg_Is_Null = dataRow.IsActionFailedMsgNull();
      if (!dataRow.IsActionFailedMsgNull())
        m_ActionFailedMsg = dataRow.ActionFailedMsg;
      m_ActionFailedSound_Is_Null = dataRow.IsActionFailedSoundNull();
      if (!dataRow.IsActionFailedSoundNull())
        m_ActionFailedSound = dataRow.ActionFailedSound;
      // ArchiveEnabled and ArchiveInterval have independent null flags, and Init does not relate
      // them; an interval can be present while the enabled column is null, and the reverse.
      m_ArchiveEnabled_Is_Null = dataRow.IsArchiveEnabledNull();
      if (!dataRow.IsArchiveEnabledNull())
        m_ArchiveEnabled = dataRow.ArchiveEnabled;
      m_ArchiveInterval_Is_Null = dataRow.IsArchiveIntervalNull();
      if (!dataRow.IsArchiveIntervalNull())
        m_ArchiveInterval = dataRow.ArchiveInterval;
      // The four *Enabled columns are copied with no IsNull check, and their _Is_Null flags are
      // never assigned, so those flags stay false on a new entry. CreateDataRow and ExecuteChanges
      // likewise handle these four as plain booleans.
      m_FailedNotificationToPrinterEnabled = dataRow.FailedNotificationToPrinterEnabled;
      m_SucceedConfirmationToPrinterEnabled = dataRow.SucceedConfirmationToPrinterEnabled;
      m_FailedNotificationToEmailEnabled = dataRow.FailedNotificationToEmailEnabled;
      m_SucceedConfirmationToEmailEnabled = dataRow.SucceedConfirmationToEmailEnabled;
      // The gateway columns go back to the nullable pattern used for the other strings.
      m_SucceedConfirmationPrinterGateway_Is_Null = dataRow.IsSucceedConfirmationPrinterGatewayNull();
      if (!dataRow.IsSucceedConfirmationPrinterGatewayNull())
        m_SucceedConfirmationPrinterGateway = dataRow.SucceedConfirmationPrinterGateway;
      m_FailedNotificationPrinterGateway_Is_Null = dataRow.IsFailedNotificationPrinterGatewayNull();
      if (!dataRow.IsFailedNotificationPrinterGatewayNull())
        m_FailedNotificationPrinterGateway = dataRow.FailedNotificationPrinterGateway;
      m_TextFontFace_Is_Null = dataRow.IsTextFontFaceNull();
      if (!dataRow.IsTextFontFaceNull())
        m_TextFontFace = dataRow.TextFontFace;
      m_TextFontSize_Is_Null = dataRow.IsTextFontSizeNull();
      if (!dataRow.IsTextFontSizeNull())
        m_TextFontSize = dataRow.TextFontSize;
      m_TextFontItalic_Is_Null = dataRow.IsTextFontItalicNull();
      if (!dataRow.IsTextFontItalicNull())
        m_TextFontItalic = dataRow.TextFontItalic;
      m_TextFontUnderline_Is_Null = dataRow.IsTextFontUnderlineNull();
      if (!dataRow.IsTextFontUnderlineNull())
        m_TextFontUnderline = dataRow.TextFontUnderline;
      m_TextFontWeight_Is_Null = dataRow.IsTextFontWeightNull();
      if (!dataRow.IsTextFontWeightNull())
        m_TextFontWeight = dataRow.TextFontWeight;
      m_TextMarginTop_Is_Null = dataRow.IsTextMarginTopNull();
      if (!dataRow.IsTextMarginTopNull())
        m_TextMarginTop = dataRow.TextMarginTop;
      m_TextMarginBottom_Is_Null = dataRow.IsTextMarginBottomNull();
      if (!dataRow.IsTextMarginBottomNull())
        m_TextMarginBottom = dataRow.TextMarginBottom;
      m_TextMarginLeft_Is_Null = dataRow.IsTextMarginLeftNull();
      if (!dataRow.IsTextMarginLeftNull())
        m_TextMarginLeft = dataRow.TextMarginLeft;
      // Last column. Any column added to the table needs a matching field and flag plus matching
      // steps here, in CreateDataRow and in ExecuteChanges; without them its value is dropped on
      // the way through the message.
      m_TextMarginRight_Is_Null = dataRow.IsTextMarginRightNull();
      if (!dataRow.IsTextMarginRightNull())
        m_TextMarginRight = dataRow.TextMarginRight;
    }

    #endregion

    #endregion

    #region Methods

    #region CreateDataRow

    /// Creates a data row using the supplied dataset.

    public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow CreateDataRow(
      LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigDataTable dataTable)
    {
      // Builds a row from the entry's fields with NewFaxClientLocalConfigRow, which gives the row
      // dataTable's schema but does not add it to the table. AddToDataSet adds the row, and
      // GetUnboundDataRow leaves it detached. SettingID is not assigned, so the new row keeps
      // whatever value its table supplies.
      LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow dataRow = dataTable.NewFaxClientLocalConfigRow();
      // m_UserID_Is_Null is not consulted, so a UserID value is always written, 0 when the field
      // was never set.
      dataRow.UserID = m_UserID;
      // For nullable columns the flag decides. True calls the typed SetXxxNull; false writes the
      // field even when it holds the type's default. For example, a false flag with m_RefreshTime
      // 0 writes 0, while a true flag writes a database null.
      if (m_RefreshTime_Is_Null)
        dataRow.SetRefreshTimeNull();
      else
        dataRow.RefreshTime = m_RefreshTime;
      // StationID is written without any flag check, so whatever m_StationID holds is assigned to
      // the row.
      dataRow.StationID = m_StationID;
      if (m_InternalNumber_Is_Null)
        dataRow.SetInternalNumberNull();
      else
        dataRow.InternalNumber = m_InternalNumber;
      // When m_Company_Is_Null is false the string is written as it is. The flag, not a null
      // string reference, is what marks a database null here.
      if (m_Company_Is_Null)
        dataRow.SetCompanyNull();
      else
        dataRow.Company = m_Company;
      if (m_Address_Is_Null)
        dataRow.SetAddressNull();
      else
        dataRow.Address = m_Address;
      if (m_Department_Is_Null)
        dataRow.SetDepartmentNull();
      else
        dataRow.Department = m_Department;
      if (m_Name_Is_Null)
        dataRow.SetNameNull();
      else
        dataRow.Name = m_Name;
      if (m_Email_Is_Null)
        dataRow.SetEmailNull();
      else
        dataRow.Email = m_Email;
      if (m_Phone_Is_Null)
        dataRow.SetPhoneNull();
      else
        dataRow.Phone = m_Phone;
      if (m_Fax_Is_Null)
        dataRow.SetFaxNull();
      else
        dataRow.Fax = m_Fax;
      if (m_Priority_Is_Null)
        dataRow.SetPriorityNull();
      else
        dataRow.Priority = m_Priority;
      if (m_Cover_Is_Null)
        dataRow.SetCoverNull();
      else
        dataRow.Cover = m_Cover;
      if (m_LetterHeadFirst_Is_Null)
        dataRow.SetLetterHeadFirstNull();
      else
        dataRow.LetterHeadFirst = m_LetterHeadFirst;
      if (m_LetterHeadFollowing_Is_Null)
        dataRow.SetLetterHeadFollowingNull();
      else
        dataRow.LetterHeadFollowing = m_LetterHeadFollowing;
      if (m_RedialMode_Is_Null)
        dataRow.SetRedialModeNull();
      else
        dataRow.RedialMode = m_RedialMode;
      if (m_RedialAttempts_Is_Null)
        dataRow.SetRedialAttemptsNull();
      else
        dataRow.RedialAttempts = m_RedialAttempts;
      if (m_RedialInterval_Is_Null)
        dataRow.SetRedialIntervalNull();
      else
        dataRow.RedialInterval = m_RedialInterval;
      if (m_KeepSent_Is_Null)
        dataRow.SetKeepSentNull();
      else
        dataRow.KeepSent = m_KeepSent;
      if (m_KeepFailed_Is_Null)
        dataRow.SetKeepFailedNull();
      else
        dataRow.KeepFailed = m_KeepFailed;
      if (m_SucceedConfirmationToEmailMode_Is_Null)
        dataRow.SetSucceedConfirmationToEmailModeNull();
      else
        dataRow.SucceedConfirmationToEmailMode = m_SucceedConfirmationToEmailMode;
      if (m_SucceedConfirmationToEmailAttachmentFormat_Is_Null)
        dataRow.SetSucceedConfirmationToEmailAttachmentFormatNull();
      else
        dataRow.SucceedConfirmationToEmailAttachmentFormat = m_SucceedConfirmationToEmailAttachmentFormat;
      if (m_SucceedConfirmationToPrinterMode_Is_Null)
        dataRow.SetSucceedConfirmationToPrinterModeNull();
      else
        dataRow.SucceedConfirmationToPrinterMode = m_SucceedConfirmationToPrinterMode;
      if (m_SucceedConfirmationPrinterName_Is_Null)
        dataRow.SetSucceedConfirmationPrinterNameNull();
      else
        dataRow.SucceedConfirmationPrinterName = m_SucceedConfirmationPrinterName;
      if (m_FailedNotificationToEmailMode_Is_Null)
        dataRow.SetFailedNotificationToEmailModeNull();
      else
        dataRow.FailedNotificationToEmailMode = m_FailedNotificationToEmailMode;
      if (m_FailedNotificationToEmailAttachmentFormat_Is_Null)
        dataRow.SetFailedNotificationToEmailAttachmentFormatNull();
      else
        dataRow.FailedNotificationToEmailAttachmentFormat = m_FailedNotificationToEmailAttachmentFormat;
      if (m_FailedNotificationToPrinterMode_Is_Null)
        dataRow.SetFailedNotificationToPrinterModeNull();
      else
        dataRow.FailedNotificationToPrinterMode = m_FailedNotificationToPrinterMode;
      if (m_FailedNotificationPrinterName_Is_Null)
        dataRow.SetFailedNotificationPrinterNameNull();
      else
        dataRow.FailedNotificationPrinterName = m_FailedNotificationPrinterName;
      if (m_ConfirmationCancel_Is_Null)
        dataRow.SetConfirmationCancelNull();
      else
        dataRow.ConfirmationCancel = m_ConfirmationCancel;
      if (m_ConfirmationDelete_Is_Null)
        dataRow.SetConfirmationDeleteNull();
      else
        dataRow.ConfirmationDelete = m_ConfirmationDelete;
      if (m_ConfirmationReactivate_Is_Null)
        dataRow.SetConfirmationReactivateNull();
      else
        dataRow.ConfirmationReactivate = m_ConfirmationReactivate;
      if (m_ActionFailedMsg_Is_Null)
        dataRow.SetActionFailedMsgNull();
      else
        dataRow.ActionFailedMsg = m_ActionFailedMsg;
      if (m_ActionFailedSound_Is_Null)
        dataRow.SetActionFailedSoundNull();
      else
        dataRow.ActionFailedSound = m_ActionFailedSound;
      if (m_ArchiveEnabled_Is_Null)
        dataRow.SetArchiveEnabledNull();
      else
        dataRow.ArchiveEnabled = m_ArchiveEnabled;
      if (m_ArchiveInterval_Is_Null)
        dataRow.SetArchiveIntervalNull();
      else
        dataRow.ArchiveInterval = m_ArchiveInterval;
      // The four *Enabled booleans are written unconditionally, matching Init, which never sets
      // their flags.
      dataRow.FailedNotificationToPrinterEnabled = m_FailedNotificationToPrinterEnabled;
      dataRow.SucceedConfirmationToPrinterEnabled = m_SucceedConfirmationToPrinterEnabled;
      dataRow.FailedNotificationToEmailEnabled = m_FailedNotificationToEmailEnabled;
      dataRow.SucceedConfirmationToEmailEnabled = m_SucceedConfirmationToEmailEnabled;
      if (m_SucceedConfirmationPrinterGateway_Is_Null)
        dataRow.SetSucceedConfirmationPrinterGatewayNull();
      else
        dataRow.SucceedConfirmationPrinterGateway = m_SucceedConfirmationPrinterGateway;
      if (m_FailedNotificationPrinterGateway_Is_Null)
        dataRow.SetFailedNotificationPrinterGatewayNull();
      else
        dataRow.FailedNotificationPrinterGateway = m_FailedNotificationPrinterGateway;
      if (m_TextFontFace_Is_Null)
        dataRow.SetTextFontFaceNull();
      else
        dataRow.TextFontFace = m_TextFontFace;
      if (m_TextFontSize_Is_Null)
        dataRow.SetTextFontSizeNull();
      else
        dataRow.TextFontSize = m_TextFontSize;
      if (m_TextFontItalic_Is_Null)
        dataRow.SetTextFontItalicNull();
      else
        dataRow.TextFontItalic = m_TextFontItalic;
      if (m_TextFontUnderline_Is_Null)
        dataRow.SetTextFontUnderlineNull();
      else
        dataRow.TextFontUnderline = m_TextFontUnderline;
      if (m_TextFontWeight_Is_Null)
        dataRow.SetTextFontWeightNull();
      else
        dataRow.TextFontWeight = m_TextFontWeight;
      if (m_TextMarginTop_Is_Null)
        dataRow.SetTextMarginTopNull();
      else
        dataRow.TextMarginTop = m_TextMarginTop;
      if (m_TextMarginBottom_Is_Null)
        dataRow.SetTextMarginBottomNull();
      else
        dataRow.TextMarginBottom = m_TextMarginBottom;
      if (m_TextMarginLeft_Is_Null)
        dataRow.SetTextMarginLeftNull();
      else
        dataRow.TextMarginLeft = m_TextMarginLeft;
      if (m_TextMarginRight_Is_Null)
        dataRow.SetTextMarginRightNull();
      else
        dataRow.TextMarginRight = m_TextMarginRight;

      // The returned row stays in the Detached state until a caller adds it to its table.
      return dataRow;
    }

    /// <summary>
    /// Runs ExecuteChanges with SetNull true, so a true null flag on the entry clears the matching
    /// column. GetBoundDataRow uses this overload.
    /// </summary>
    internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow dataRow)
    {
      // Keeps ExecuteChanges(row) identical to ExecuteChanges(row, true).
      ExecuteChanges(ref dataRow, true);
    }

    /// <summary>
    /// Copies the entry's fields onto an existing row, assigning a column only when the row holds
    /// null there or a different value, so matching columns are left alone. For each nullable
    /// column, a false flag writes the value if it differs. A true flag clears the column only when
    /// SetNull is true. For example, with m_Fax_Is_Null true and a fax number in the row, SetNull
    /// true calls SetFaxNull, and SetNull false keeps the number.
    /// </summary>
    internal virtual void ExecuteChanges(ref LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow dataRow, Boolean SetNull)
    {
      LanvaNex.Datamanager.DataSetFaxServer dataSet = ((LanvaNex.Datamanager.DataSetFaxServer)(dataRow.Table.DataSet));
      // Any exception raised while a column is written, for example by a setter rejecting a value,
      // leads to the catch block below, which rolls the row back and rethrows.
      try
      {

        // UserID and StationID are compared and written without regard to their _Is_Null flags, so
        // the entry's values always prevail for these two columns.
        if (!(m_UserID.Equals(dataRow.UserID)))
          dataRow.UserID = m_UserID;
        if (!m_RefreshTime_Is_Null)
        {
          // The IsNull test comes first in the ||, so the typed getter is never called on a null
          // column, and a null column always counts as different. For example, m_RefreshTime 30
          // against a row value of 30 skips the assignment, while 60 or null in the row gets 30.
          if ((dataRow.IsRefreshTimeNull() || !m_RefreshTime.Equals(dataRow.RefreshTime)))
            dataRow.RefreshTime = m_RefreshTime;
        }
        else if (!(dataRow.IsRefreshTimeNull()))
        {
          // Reached only when the entry's flag is set and the row is not null. With SetNull false
          // the row value is kept, so the caller can treat a null field as no change.
          if (SetNull)
            dataRow.SetRefreshTimeNull();
        }
        // string.Equals compares ordinally and is case-sensitive, so a change only in letter case
        // counts as a difference and is written. The call is made on m_StationID, so it must hold
        // a string at this point.
        if (!(m_StationID.Equals(dataRow.StationID)))
          dataRow.StationID = m_StationID;
        if (!m_InternalNumber_Is_Null)
        {
          // Integer columns compare by value, so an equal number is not assigned again.
          if ((dataRow.IsInternalNumberNull() || !m_InternalNumber.Equals(dataRow.InternalNumber)))
            dataRow.InternalNumber = m_InternalNumber;
        }
        else if (!(dataRow.IsInternalNumberNull()))
        {
          if (SetNull)
            dataRow.SetInternalNumberNull();
        }
        if (!m_Company_Is_Null)
        {
          // Nullable strings use the same ordinal comparison, but behind the flag: m_Company is
          // dereferenced only when m_Company_Is_Null is false, and it must be non-null in that
          // case.
          if ((dataRow.IsCompanyNull() || !m_Company.Equals(dataRow.Company)))
            dataRow.Company = m_Company;
        }
        else if (!(dataRow.IsCompanyNull()))
        {
          if (SetNull)
            dataRow.SetCompanyNull();
        }
        if (!m_Address_Is_Null)
        {
          if ((dataRow.IsAddressNull() || !m_Address.Equals(dataRow.Address)))
            dataRow.Address = m_Address;
        }
        else if (!(dataRow.IsAddressNull()))
        {
          if (SetNull)
            dataRow.SetAddressNull();
        }
        if (!m_Department_Is_Null)
        {
          if ((dataRow.IsDepartmentNull() || !m_Department.Equals(dataRow.Department)))
            dataRow.Department = m_Department;
        }
        else if (!(dataRow.IsDepartmentNull()))
        {
          if (SetNull)
            dataRow.SetDepartmentNull();
        }
        if (!m_Name_Is_Null)
        {
          if ((dataRow.IsNameNull() || !m_Name.Equals(dataRow.Name)))
            dataRow.Name = m_Name;
        }
        else if (!(dataRow.IsNameNull()))
        {
          if (SetNull)
            dataRow.SetNameNull();
        }
        if (!m_Email_Is_Null)
        {
          if ((dataRow.IsEmailNull() || !m_Email.Equals(dataRow.Email)))
            dataRow.Email = m_Email;
        }
        else if (!(dataRow.IsEmailNull()))
        {
          if (SetNull)
            dataRow.SetEmailNull();
        }
        if (!m_Phone_Is_Null)
        {
          if ((dataRow.IsPhoneNull() || !m_Phone.Equals(dataRow.Phone)))
            dataRow.Phone = m_Phone;
        }
        else if (!(dataRow.IsPhoneNull()))
        {
          if (SetNull)
            dataRow.SetPhoneNull();
        }
        if (!m_Fax_Is_Null)
        {
          if ((dataRow.IsFaxNull() || !m_Fax.Equals(dataRow.Fax)))
            dataRow.Fax = m_Fax;
        }
        else if (!(dataRow.IsFaxNull()))
        {
          if (SetNull)
            dataRow.SetFaxNull();
        }
        if (!m_Priority_Is_Null)
        {
          if ((dataRow.IsPriorityNull() || !m_Priority.Equals(dataRow.Priority)))
            dataRow.Priority = m_Priority;
        }
        else if (!(dataRow.IsPriorityNull()))
        {
          if (SetNull)
            dataRow.SetPriorityNull();
        }
        if (!m_Cover_Is_Null)
        {
          // For booleans, a null row column is set to the entry's value even when that value is
          // false.
          if ((dataRow.IsCoverNull() || !m_Cover.Equals(dataRow.Cover)))
            dataRow.Cover = m_Cover;
        }
        else if (!(dataRow.IsCoverNull()))
        {
          if (SetNull)
            dataRow.SetCoverNull();
        }
        if (!m_LetterHeadFirst_Is_Null)
        {
          if ((dataRow.IsLetterHeadFirstNull() || !m_LetterHeadFirst.Equals(dataRow.LetterHeadFirst)))
            dataRow.LetterHeadFirst = m_LetterHeadFirst;
        }
        else if (!(dataRow.IsLetterHeadFirstNull()))
        {
          if (SetNull)
            dataRow.SetLetterHeadFirstNull();
        }
        if (!m_LetterHeadFollowing_Is_Null)
        {
          if ((dataRow.IsLetterHeadFollowingNull() || !m_LetterHeadFollowing.Equals(dataRow.LetterHeadFollowing)))
            dataRow.LetterHeadFollowing = m_LetterHeadFollowing;
        }
        else if (!(dataRow.IsLetterHeadFollowingNull()))
        {
          if (SetNull)
            dataRow.SetLetterHeadFollowingNull();
        }
        if (!m_RedialMode_Is_Null)
        {
          if ((dataRow.IsRedialModeNull() || !m_RedialMode.Equals(dataRow.RedialMode)))
            dataRow.RedialMode = m_RedialMode;
        }
        else if (!(dataRow.IsRedialModeNull()))
        {
          if (SetNull)
            dataRow.SetRedialModeNull();
        }
        if (!m_RedialAttempts_Is_Null)
        {
          if ((dataRow.IsRedialAttemptsNull() || !m_RedialAttempts.Equals(dataRow.RedialAttempts)))
            dataRow.RedialAttempts = m_RedialAttempts;
        }
        else if (!(dataRow.IsRedialAttemptsNull()))
        {
          if (SetNull)
            dataRow.SetRedialAttemptsNull();
        }
        if (!m_RedialInterval_Is_Null)
        {
          if ((dataRow.IsRedialIntervalNull() || !m_RedialInterval.Equals(dataRow.RedialInterval)))
            dataRow.RedialInterval = m_RedialInterval;
        }
        else if (!(dataRow.IsRedialIntervalNull()))
        {
          if (SetNull)
            dataRow.SetRedialIntervalNull();
        }
        if (!m_KeepSent_Is_Null)
        {
          if ((dataRow.IsKeepSentNull() || !m_KeepSent.Equals(dataRow.KeepSent)))
            dataRow.KeepSent = m_KeepSent;
        }
        else if (!(dataRow.IsKeepSentNull()))
        {
          if (SetNull)
            dataRow.SetKeepSentNull();
        }
        if (!m_KeepFailed_Is_Null)
        {
          if ((dataRow.IsKeepFailedNull() || !m_KeepFailed.Equals(dataRow.KeepFailed)))
            dataRow.KeepFailed = m_KeepFailed;
        }
        else if (!(dataRow.IsKeepFailedNull()))
        {
          if (SetNull)
            dataRow.SetKeepFailedNull();
        }
        if (!m_SucceedConfirmationToEmailMode_Is_Null)
        {
          if ((dataRow.IsSucceedConfirmationToEmailModeNull() || !m_SucceedConfirmationToEmailMode.Equals(dataRow.SucceedConfirmationToEmailMode)))
            dataRow.SucceedConfirmationToEmailMode = m_SucceedConfirmationToEmailMode;
        }
        else if (!(dataRow.IsSucceedConfirmationToEmailModeNull()))
        {
          if (SetNull)
            dataRow.SetSucceedConfirmationToEmailModeNull();
        }
        if (!m_SucceedConfirmationToEmailAttachmentFormat_Is_Null)
        {
          if ((dataRow.IsSucceedConfirmationToEmailAttachmentFormatNull() || !m_SucceedConfirmationToEmailAttachmentFormat.Equals(dataRow.SucceedConfirmationToEmailAttachmentFormat)))
            dataRow.SucceedConfirmationToEmailAttachmentFormat = m_SucceedConfirmationToEmailAttachmentFormat;
        }
        else if (!(dataRow.IsSucceedConfirmationToEmailAttachmentFormatNull()))
        {
          if (SetNull)
            dataRow.SetSucceedConfirmationToEmailAttachmentFormatNull();
        }
        if (!m_SucceedConfirmationToPrinterMode_Is_Null)
        {
          if ((dataRow.IsSucceedConfirmationToPrinterModeNull() || !m_SucceedConfirmationToPrinterMode.Equals(dataRow.SucceedConfirmationToPrinterMode)))
            dataRow.SucceedConfirmationToPrinterMode = m_SucceedConfirmationToPrinterMode;
        }
        else if (!(dataRow.IsSucceedConfirmationToPrinterModeNull()))
        {
          if (SetNull)
            dataRow.SetSucceedConfirmationToPrinterModeNull();
        }
        if (!m_SucceedConfirmationPrinterName_Is_Null)
        {
          if ((dataRow.IsSucceedConfirmationPrinterNameNull() || !m_SucceedConfirmationPrinterName.Equals(dataRow.SucceedConfirmationPrinterName)))
            dataRow.SucceedConfirmationPrinterName = m_SucceedConfirmationPrinterName;
        }
        else if (!(dataRow.IsSucceedConfirmationPrinterNameNull()))
        {
          if (SetNull)
            dataRow.SetSucceedConfirmationPrinterNameNull();
        }
        if (!m_FailedNotificationToEmailMode_Is_Null)
        {
          if ((dataRow.IsFailedNotificationToEmailModeNull() || !m_FailedNotificationToEmailMode.Equals(dataRow.FailedNotificationToEmailMode)))
            dataRow.FailedNotificationToEmailMode = m_FailedNotificationToEmailMode;
        }
        else if (!(dataRow.IsFailedNotificationToEmailModeNull()))
        {
          if (SetNull)
            dataRow.SetFailedNotificationToEmailModeNull();
        }
        if (!m_FailedNotificationToEmailAttachmentFormat_Is_Null)
        {
          if ((dataRow.IsFailedNotificationToEmailAttachmentFormatNull() || !m_FailedNotificationToEmailAttachmentFormat.Equals(dataRow.FailedNotificationToEmailAttachmentFormat)))
            dataRow.FailedNotificationToEmailAttachmentFormat = m_FailedNotificationToEmailAttachmentFormat;
        }
        else if (!(dataRow.IsFailedNotificationToEmailAttachmentFormatNull()))
        {
          if (SetNull)
            dataRow.SetFailedNotificationToEmailAttachmentFormatNull();
        }
        if (!m_FailedNotificationToPrinterMode_Is_Null)
        {
          if ((dataRow.IsFailedNotificationToPrinterModeNull() || !m_FailedNotificationToPrinterMode.Equals(dataRow.FailedNotificationToPrinterMode)))
            dataRow.FailedNotificationToPrinterMode = m_FailedNotificationToPrinterMode;
        }
        else if (!(dataRow.IsFailedNotificationToPrinterModeNull()))
        {
          if (SetNull)
            dataRow.SetFailedNotificationToPrinterModeNull();
        }
        if (!m_FailedNotificationPrinterName_Is_Null)
        {
          if ((dataRow.IsFailedNotificationPrinterNameNull() || !m_FailedNotificationPrinterName.Equals(dataRow.FailedNotificationPrinterName)))
            dataRow.FailedNotificationPrinterName = m_FailedNotificationPrinterName;
        }
        else if (!(dataRow.IsFailedNotificationPrinterNameNull()))
        {
          if (SetNull)
            dataRow.SetFailedNotificationPrinterNameNull();
        }
        if (!m_ConfirmationCancel_Is_Null)
        {
          if ((dataRow.IsConfirmationCancelNull() || !m_ConfirmationCancel.Equals(dataRow.ConfirmationCancel)))
            dataRow.ConfirmationCancel = m_ConfirmationCancel;
        }
        else if (!(dataRow.IsConfirmationCancelNull()))
        {
          if (SetNull)
            dataRow.SetConfirmationCancelNull();
        }
        if (!m_ConfirmationDelete_Is_Null)
        {
          if ((dataRow.IsConfirmationDeleteNull() || !m_ConfirmationDelete.Equals(dataRow.ConfirmationDelete)))
            dataRow.ConfirmationDelete = m_ConfirmationDelete;
        }
        else if (!(dataRow.IsConfirmationDeleteNull()))
        {
          if (SetNull)
            dataRow.SetConfirmationDeleteNull();
        }
        if (!m_ConfirmationReactivate_Is_Null)
        {
          if ((dataRow.IsConfirmationReactivateNull() || !m_ConfirmationReactivate.Equals(dataRow.ConfirmationReactivate)))
            dataRow.ConfirmationReactivate = m_ConfirmationReactivate;
        }
        else if (!(dataRow.IsConfirmationReactivateNull()))
        {
          if (SetNull)
            dataRow.SetConfirmationReactivateNull();
        }
        if (!m_ActionFailedMsg_Is_Null)
        {
          if ((dataRow.IsActionFailedMsgNull() || !m_ActionFailedMsg.Equals(dataRow.ActionFailedMsg)))
            dataRow.ActionFailedMsg = m_ActionFailedMsg;
        }
        else if (!(dataRow.IsActionFailedMsgNull()))
        {
          if (SetNull)
            dataRow.SetActionFailedMsgNull();
        }
        if (!m_ActionFailedSound_Is_Null)
        {
          if ((dataRow.IsActionFailedSoundNull() || !m_ActionFailedSound.Equals(dataRow.ActionFailedSound)))
            dataRow.ActionFailedSound = m_ActionFailedSound;
        }
        else if (!(dataRow.IsActionFailedSoundNull()))
        {
          if (SetNull)
            dataRow.SetActionFailedSoundNull();
        }
        if (!m_ArchiveEnabled_Is_Null)
        {
          if ((dataRow.IsArchiveEnabledNull() || !m_ArchiveEnabled.Equals(dataRow.ArchiveEnabled)))
            dataRow.ArchiveEnabled = m_ArchiveEnabled;
        }
        else if (!(dataRow.IsArchiveEnabledNull()))
        {
          if (SetNull)
            dataRow.SetArchiveEnabledNull();
        }
        if (!m_ArchiveInterval_Is_Null)
        {
          if ((dataRow.IsArchiveIntervalNull() || !m_ArchiveInterval.Equals(dataRow.ArchiveInterval)))
            dataRow.ArchiveInterval = m_ArchiveInterval;
        }
        else if (!(dataRow.IsArchiveIntervalNull()))
        {
          if (SetNull)
            dataRow.SetArchiveIntervalNull();
        }
        // The *Enabled booleans are compared directly with the row, with no IsNull checks on
        // either side, in line with Init and CreateDataRow.
        if (!(m_FailedNotificationToPrinterEnabled.Equals(dataRow.FailedNotificationToPrinterEnabled)))
          dataRow.FailedNotificationToPrinterEnabled = m_FailedNotificationToPrinterEnabled;
        if (!(m_SucceedConfirmationToPrinterEnabled.Equals(dataRow.SucceedConfirmationToPrinterEnabled)))
          dataRow.SucceedConfirmationToPrinterEnabled = m_SucceedConfirmationToPrinterEnabled;
        if (!(m_FailedNotificationToEmailEnabled.Equals(dataRow.FailedNotificationToEmailEnabled)))
          dataRow.FailedNotificationToEmailEnabled = m_FailedNotificationToEmailEnabled;
        if (!(m_SucceedConfirmationToEmailEnabled.Equals(dataRow.SucceedConfirmationToEmailEnabled)))
          dataRow.SucceedConfirmationToEmailEnabled = m_SucceedConfirmationToEmailEnabled;
        if (!m_SucceedConfirmationPrinterGateway_Is_Null)
        {
          if ((dataRow.IsSucceedConfirmationPrinterGatewayNull() || !m_SucceedConfirmationPrinterGateway.Equals(dataRow.SucceedConfirmationPrinterGateway)))
            dataRow.SucceedConfirmationPrinterGateway = m_SucceedConfirmationPrinterGateway;
        }
        else if (!(dataRow.IsSucceedConfirmationPrinterGatewayNull()))
        {
          if (SetNull)
            dataRow.SetSucceedConfirmationPrinterGatewayNull();
        }
        if (!m_FailedNotificationPrinterGateway_Is_Null)
        {
          if ((dataRow.IsFailedNotificationPrinterGatewayNull() || !m_FailedNotificationPrinterGateway.Equals(dataRow.FailedNotificationPrinterGateway)))
            dataRow.FailedNotificationPrinterGateway = m_FailedNotificationPrinterGateway;
        }
        else if (!(dataRow.IsFailedNotificationPrinterGatewayNull()))
        {
          if (SetNull)
            dataRow.SetFailedNotificationPrinterGatewayNull();
        }
        if (!m_TextFontFace_Is_Null)
        {
          if ((dataRow.IsTextFontFaceNull() || !m_TextFontFace.Equals(dataRow.TextFontFace)))
            dataRow.TextFontFace = m_TextFontFace;
        }
        else if (!(dataRow.IsTextFontFaceNull()))
        {
          if (SetNull)
            dataRow.SetTextFontFaceNull();
        }
        if (!m_TextFontSize_Is_Null)
        {
          if ((dataRow.IsTextFontSizeNull() || !m_TextFontSize.Equals(dataRow.TextFontSize)))
            dataRow.TextFontSize = m_TextFontSize;
        }
        else if (!(dataRow.IsTextFontSizeNull()))
        {
          if (SetNull)
            dataRow.SetTextFontSizeNull();
        }
        if (!m_TextFontItalic_Is_Null)
        {
          if ((dataRow.IsTextFontItalicNull() || !m_TextFontItalic.Equals(dataRow.TextFontItalic)))
            dataRow.TextFontItalic = m_TextFontItalic;
        }
        else if (!(dataRow.IsTextFontItalicNull()))
        {
          if (SetNull)
            dataRow.SetTextFontItalicNull();
        }
        if (!m_TextFontUnderline_Is_Null)
        {
          if ((dataRow.IsTextFontUnderlineNull() || !m_TextFontUnderline.Equals(dataRow.TextFontUnderline)))
            dataRow.TextFontUnderline = m_TextFontUnderline;
        }
        else if (!(dataRow.IsTextFontUnderlineNull()))
        {
          if (SetNull)
            dataRow.SetTextFontUnderlineNull();
        }
        if (!m_TextFontWeight_Is_Null)
        {
          if ((dataRow.IsTextFontWeightNull() || !m_TextFontWeight.Equals(dataRow.TextFontWeight)))
            dataRow.TextFontWeight = m_TextFontWeight;
        }
        else if (!(dataRow.IsTextFontWeightNull()))
        {
          if (SetNull)
            dataRow.SetTextFontWeightNull();
        }
        if (!m_TextMarginTop_Is_Null)
        {
          if ((dataRow.IsTextMarginTopNull() || !m_TextMarginTop.Equals(dataRow.TextMarginTop)))
            dataRow.TextMarginTop = m_TextMarginTop;
        }
        else if (!(dataRow.IsTextMarginTopNull()))
        {
          if (SetNull)
            dataRow.SetTextMarginTopNull();
        }
        if (!m_TextMarginBottom_Is_Null)
        {
          if ((dataRow.IsTextMarginBottomNull() || !m_TextMarginBottom.Equals(dataRow.TextMarginBottom)))
            dataRow.TextMarginBottom = m_TextMarginBottom;
        }
        else if (!(dataRow.IsTextMarginBottomNull()))
        {
          if (SetNull)
            dataRow.SetTextMarginBottomNull();
        }
        if (!m_TextMarginLeft_Is_Null)
        {
          if ((dataRow.IsTextMarginLeftNull() || !m_TextMarginLeft.Equals(dataRow.TextMarginLeft)))
            dataRow.TextMarginLeft = m_TextMarginLeft;
        }
        else if (!(dataRow.IsTextMarginLeftNull()))
        {
          if (SetNull)
            dataRow.SetTextMarginLeftNull();
        }
        if (!m_TextMarginRight_Is_Null)
        {
          if ((dataRow.IsTextMarginRightNull() || !m_TextMarginRight.Equals(dataRow.TextMarginRight)))
            dataRow.TextMarginRight = m_TextMarginRight;
        }
        else if (!(dataRow.IsTextMarginRightNull()))
        {
          if (SetNull)
            dataRow.SetTextMarginRightNull();
        }
      }
      catch (System.Exception)
      {
        // RejectChanges reverts the row to its state at the last AcceptChanges. It discards every
        // pending edit on the row, including edits made before this call, not only those from this
        // pass, and a row added since the last AcceptChanges is taken out of its table.
        if ((dataRow != null))
          dataRow.RejectChanges();
        // throw; rethrows the original exception with its stack trace, so GetBoundDataRow and
        // UpdateDataSet see the setter's failure rather than a wrapped one.
        throw;
      }
    }

    #endregion

    #region GetBoundDataRow

    /// Retrieves bound data row from static data store.

    public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow GetBoundDataRow()
    {
      // With applyChanges true, reading the bound row also writes the entry's pending values into
      // it through ExecuteChanges with SetNull true. UpdateDataSet and Delete depend on this side
      // effect.
      return GetBoundDataRow(true);
    }

    /// <summary>
    /// Pass false to read the stored row without changing it.
    /// </summary>
    public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow GetBoundDataRow(Boolean applyChanges)
    {
      // The key is m_DataRowId, so the entry must already be bound to a stored row; Init resets
      // this key to Guid.Empty.
      LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow dataRow = ((LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow));
      // A Detached row no longer belongs to a table, so the entry does not refer to live data.
      // SDBConcurrencyException is thrown instead of writing to the row.
      if ((dataRow.RowState == DataRowState.Detached))
        throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TFaxClientLocalConfigEntry is no longer valid.", false);
      // A row in the Deleted state is returned without changes. ADO.NET does not allow its current
      // values to be read or written, and ExecuteChanges does both.
      if (((applyChanges == true)
            && (dataRow.RowState != DataRowState.Deleted)))
        this.ExecuteChanges(ref dataRow);
      // The returned row is the live stored row, so later writes by the caller go straight into
      // the dataset that holds it.
      return dataRow;
    }

    /// Retrieves bound dataset.

    public virtual LanvaNex.Datamanager.DataSetFaxServer GetBoundDataSet()
    {
      // Unlike GetBoundDataRow, the row's state is not checked here. A row whose table belongs to
      // no DataSet yields null rather than an exception.
      try
      {
        return ((LanvaNex.Datamanager.DataSetFaxServer)(LanvaNex.Datamanager.DataRowStore.Instance[this.m_DataRowId].dataRow.Table.DataSet));
      }
      catch (System.Exception)
      {
        // Any exception from the lookup, the row or its table is replaced by
        // SDBConcurrencyException, so the original exception is not kept.
        throw new SWConfigDataSharedLib.Exceptions.SDBConcurrencyException("TFaxClientLocalConfigEntry is no longer valid.", false);
      }
    }

    #endregion

    #region GetUnboundDataRow

    /// Retrieves an unbound data row from a newly created dataset.

    public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow GetUnboundDataRow()
    {
      // The row is built in a new, empty dataset, which only supplies the table schema, so the row
      // is tied to no stored data.
      LanvaNex.Datamanager.DataSetFaxServer dataSet = new LanvaNex.Datamanager.DataSetFaxServer();
      // The caller gets a Detached row whose values mirror the entry. Writing to it changes no
      // stored row.
      return this.CreateDataRow(dataSet.FaxClientLocalConfig);
    }

    #endregion

    #region AddToDataSet

    /// Adds this message entity to the supplied dataset.

    public virtual LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow AddToDataSet(
      ref LanvaNex.Datamanager.DataSetFaxServer dataSet)
    {
      // CreateDataRow fills a row from the entry's fields. The entry's m_DataRowId is not changed
      // here, so the entry stays unbound after its row is added.
      LanvaNex.Datamanager.DataSetFaxServer.FaxClientLocalConfigRow dataRow = this.CreateDataRow(dataSet.FaxClientLocalConfig);
      // Adding the row puts it in the Added state. If the row breaks a constraint of the table,
      // the add throws and the row is not added.
      dataSet.FaxClientLocalConfig.AddFaxClientLocalConfigRow(dataRow);
      // Returns the row now held by dataSet, so the caller can keep working with it directly.
      return dataRow;
    }

    #endregion

    #region Delete

    /// Delete the entity from the dataset.

    public virtual void Delete()
    {
      // Goes through GetBoundDataRow(true), so the entry's values are written to the row before
      // DataRow.Delete runs. A row still in the Added state is removed from its table instead of
      // being marked deleted.
      this.GetBoundDataRow().Delete();
    }

    #endregion

    #region SetForeignKey

    /// Sets the supplied foreign key.

    public virtual void SetForeignKey()
    {
    }

    #endregion

    #endregion
  }
  #endregion
};

}
