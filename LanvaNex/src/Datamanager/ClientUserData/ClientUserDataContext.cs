/*
 * Maps the client-profile list tables and four stored procedures of the IpPbx database onto LINQ
 * to SQL. Table properties give query and change-tracking access to the entity classes. The
 * procedure methods pass their own MethodInfo to ExecuteMethodCall, which reads their Function and
 * Parameter attributes to build the call. The two result classes are then filled by matching their
 * Column properties to the returned columns. A DataContext is not thread-safe, so one instance
 * serves one unit of work.
 */
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Reflection;
using LanvaNex.Datamanager.ClientUserData;

namespace LanvaNex.Datamanager
{
    /// <summary>
    /// LINQ to SQL context of the client profile lists (the .dbml is lost): the tables of
    /// ClientUserDataEntities.cs and the stored procedures the data managers call.
    /// </summary>
    [Database(Name = "IpPbx")]
    public partial class ClientUserDataContext : DataContext
    {
        /// <summary>
        /// One AttributeMappingSource is shared by every context instance, so the model read from
        /// the attributes is built once and reused rather than per context.
        /// </summary>
        private static readonly MappingSource mappingSource = new AttributeMappingSource();

        /// <summary>
        /// This overload runs over an existing connection object; the next takes a connection
        /// string or database file name. Both use the shared mapping.
        /// </summary>
        public ClientUserDataContext(IDbConnection connection) : base(connection, mappingSource) { }

        public ClientUserDataContext(string connection) : base(connection, mappingSource) { }

        /// <summary>
        /// Each property returns the table of its entity type. Queries on it run only when
        /// enumerated, and inserts or deletes take effect at SubmitChanges.
        /// </summary>
        public Table<NameKeyList> NameKeyLists { get { return GetTable<NameKeyList>(); } }
        public Table<NameKeyListEntry> NameKeyListEntries { get { return GetTable<NameKeyListEntry>(); } }
        public Table<LineKeyList> LineKeyLists { get { return GetTable<LineKeyList>(); } }
        public Table<LineKeyListEntry> LineKeyListEntries { get { return GetTable<LineKeyListEntry>(); } }
        public Table<HotKeyList> HotKeyLists { get { return GetTable<HotKeyList>(); } }
        public Table<HotKeyListEntry> HotKeyListEntries { get { return GetTable<HotKeyListEntry>(); } }
        public Table<UrlKeyList> UrlKeyLists { get { return GetTable<UrlKeyList>(); } }
        public Table<UrlKeyListEntry> UrlKeyListEntries { get { return GetTable<UrlKeyListEntry>(); } }
        public Table<PhoneSetting> PhoneSettings { get { return GetTable<PhoneSetting>(); } }
        public Table<PhoneSettingProgKey> PhoneSettingProgKeys { get { return GetTable<PhoneSettingProgKey>(); } }
        public Table<NumberHistoryList> NumberHistoryLists { get { return GetTable<NumberHistoryList>(); } }
        public Table<NumberHistoryListEntry> NumberHistoryListEntries { get { return GetTable<NumberHistoryListEntry>(); } }
        public Table<RingingSoundSettingList> RingingSoundSettingLists { get { return GetTable<RingingSoundSettingList>(); } }
        public Table<RingingSoundSetting> RingingSoundSettings { get { return GetTable<RingingSoundSetting>(); } }
        public Table<SpecialRelationList> SpecialRelationLists { get { return GetTable<SpecialRelationList>(); } }
        public Table<SpecialRelation> SpecialRelations { get { return GetTable<SpecialRelation>(); } }
        public Table<TabList> TabLists { get { return GetTable<TabList>(); } }
        public Table<Tab> Tabs { get { return GetTable<Tab>(); } }
        public Table<CallbackOnBusyList> CallbackOnBusyLists { get { return GetTable<CallbackOnBusyList>(); } }
        public Table<CallbackOnBusyItem> CallbackOnBusyItems { get { return GetTable<CallbackOnBusyItem>(); } }
        public Table<ClientUserDataList> ClientUserDataLists { get { return GetTable<ClientUserDataList>(); } }
        public Table<ClientUserDataListEntry> ClientUserDataListEntries { get { return GetTable<ClientUserDataListEntry>(); } }
        public Table<ClientUserDataKey> ClientUserDataKeys { get { return GetTable<ClientUserDataKey>(); } }

        /// <summary>
        /// ExecuteMethodCall takes the procedure name and parameter types from the attributes of
        /// the method it is given. The arguments must therefore follow the parameter list in order,
        /// and a null iLocalSiteID is sent as SQL NULL.
        /// </summary>
        [Function(Name = "dbo.ixtenex_GetNumberList")]
        public ISingleResult<ixtenex_GetNumberListResult> GetNumberList([Parameter(DbType = "Int")] int? iLocalSiteID)
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)MethodBase.GetCurrentMethod(), iLocalSiteID);
            // The returned ISingleResult can be enumerated only once; a caller needing the rows
            // twice must copy them first, for example with ToList().
            return (ISingleResult<ixtenex_GetNumberListResult>)result.ReturnValue;
        }

        [Function(Name = "dbo.ixtenex_GetUserIDListForUpdateNameKeyList")]
        public ISingleResult<ixtenex_GetUserIDListForUpdateNameKeyListResult> GetUserIDListForUpdateNameKeyList()
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)MethodBase.GetCurrentMethod());
            return (ISingleResult<ixtenex_GetUserIDListForUpdateNameKeyListResult>)result.ReturnValue;
        }

        /// <summary>
        /// Methods returning int yield the procedure's RETURN value, not a row count; a procedure
        /// that ends without an explicit RETURN value gives 0.
        /// </summary>
        [Function(Name = "dbo.ixtenex_DeleteNameKeyListEntry")]
        public int DeleteNameKeyListEntry([Parameter(DbType = "Int")] int? NameKeyListEntryID)
        {
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)MethodBase.GetCurrentMethod(), NameKeyListEntryID);
            return (int)result.ReturnValue;
        }

        [Function(Name = "dbo.ixtenex_UpdateNameKeyListEntry")]
        public int UpdateNameKeyListEntry(
            [Parameter(DbType = "Int")] int? NameKeyListEntryID,
            [Parameter(DbType = "NVarChar(MAX)")] string DialNumber,
            [Parameter(DbType = "NVarChar(MAX)")] string Label,
            [Parameter(DbType = "NVarChar(MAX)")] string UserBitmap,
            [Parameter(DbType = "Bit")] bool? DeleteForDial,
            [Parameter(DbType = "Bit")] bool? DialImmediately,
            [Parameter(DbType = "Bit")] bool? DirectCall,
            [Parameter(DbType = "Bit")] bool? HotkeyCtrl,
            [Parameter(DbType = "Bit")] bool? HotkeyShift,
            [Parameter(DbType = "Bit")] bool? HotkeyAlt,
            [Parameter(DbType = "Int")] int? KeyCode,
            [Parameter(DbType = "Int")] int? ScanCode,
            [Parameter(DbType = "Int")] int? Command,
            [Parameter(DbType = "Int")] int? SelectedNumberSource,
            [Parameter(DbType = "Int")] int? SelectedLabelSource,
            [Parameter(DbType = "NVarChar(MAX)")] string PluginID,
            [Parameter(DbType = "NVarChar(MAX)")] string PluginContactID,
            [Parameter(DbType = "NVarChar(MAX)")] string PluginSelectedNumberID,
            [Parameter(DbType = "Int")] int? IpPbxEntityID,
            [Parameter(DbType = "Int")] int? IpPbxEntityType,
            [Parameter(DbType = "Int")] int? IpPbxSiteID,
            [Parameter(DbType = "Int")] int? IpPbxSelectedNumberID,
            [Parameter(DbType = "Int")] int? IpPbxSelectedNumberType)
        {
            // Arguments are matched to procedure parameters by position. Swapping two of the same
            // type, such as DirectCall and HotkeyCtrl, still compiles but sends each value to the
            // other parameter.
            IExecuteResult result = ExecuteMethodCall(this, (MethodInfo)MethodBase.GetCurrentMethod(),
                NameKeyListEntryID, DialNumber, Label, UserBitmap, DeleteForDial, DialImmediately, DirectCall,
                HotkeyCtrl, HotkeyShift, HotkeyAlt, KeyCode, ScanCode, Command, SelectedNumberSource,
                SelectedLabelSource, PluginID, PluginContactID, PluginSelectedNumberID, IpPbxEntityID,
                IpPbxEntityType, IpPbxSiteID, IpPbxSelectedNumberID, IpPbxSelectedNumberType);
            return (int)result.ReturnValue;
        }
    }

    /// <summary>Row of dbo.ixtenex_GetNumberList: a number and the site and user it belongs to.</summary>
    public class ixtenex_GetNumberListResult
    {
        /// <summary>
        /// Properties are filled from result columns of the same name; iSiteID and iUserID are
        /// nullable, so a NULL in the row stays null.
        /// </summary>
        [Column(DbType = "NVarChar(MAX)")]
        public string Number { get; set; }

        [Column(DbType = "Int")]
        public int? iSiteID { get; set; }

        [Column(DbType = "Int")]
        public int? iUserID { get; set; }
    }

    /// <summary>Row of dbo.ixtenex_GetUserIDListForUpdateNameKeyList.</summary>
    public class ixtenex_GetUserIDListForUpdateNameKeyListResult
    {
        /// <summary>
        /// UserID is a non-nullable int, so a NULL UserID in the result set makes building that row
        /// fail.
        /// </summary>
        [Column(DbType = "Int NOT NULL")]
        public int UserID { get; set; }
    }
}
