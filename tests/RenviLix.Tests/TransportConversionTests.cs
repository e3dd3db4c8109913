/*
 * Builds typed DataSets by hand, turns their rows into transport enums and sends each enum through
 * OverTheWire, a DataContractSerializer round trip. After a trip a test either checks what the
 * client would see (entry values and _Is_Null flags) or calls UpdateDataSet to write the entries
 * back, then checks row values and row states. Each seeded data set gets AcceptChanges before
 * conversion, so any later Modified, Deleted or Added state comes from UpdateDataSet alone. The
 * closing theory repeats the read-and-write-back check by reflection for many enum types, finding
 * the data set, table and row type from each enum's own signatures.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using RenviLix.Transport.Groups;
using RenviLix.Transport.Locations;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// Transport conversion: a Transport enum made from the rows a data manager filled, sent to the client and back
    /// (as the WCF contracts serialize it), and written into the rows again, parent and child rows of
    /// the relation Locations - PublicAccessPrefix alike.
    /// </summary>
    public class TransportConversionTests
    {
        /// <summary>
        /// Writes the value to a memory stream with a DataContractSerializer for T and reads a new
        /// object graph back, so the result shares no object with the argument and keeps only what
        /// the data contract carries.
        /// </summary>
        static T OverTheWire<T>(T value)
        {
            var serializer = new DataContractSerializer(typeof(T));
            using (var stream = new MemoryStream())
            {
                serializer.WriteObject(stream, value);
                // The stream must be rewound after writing, or ReadObject would start at its end
                // and find nothing to read.
                stream.Position = 0;
                return (T)serializer.ReadObject(stream);
            }
        }

        [Fact]
        public void LocationsWithTheirPrefixesGoToTheClientAndBack()
        {
            var ds = new DataSetLocations();
            Rows.Location(ds, 7, "Berlin", "30");
            // Both prefix rows are held as references, so the test can later check the very same
            // row objects after UpdateDataSet has worked on them.
            DataSetLocations.PublicAccessPrefixRow kept = Rows.Prefix(ds, 71, "0", 7);
            DataSetLocations.PublicAccessPrefixRow removed = Rows.Prefix(ds, 72, "9", 7);
            // Marks every seeded row Unchanged; without this the later RowState checks could not
            // tell UpdateDataSet's changes from the seeding.
            ds.AcceptChanges();

            TLocationEnum sent = OverTheWire(new TLocationEnum(ds));
            TLocationEnum.TLocationEntry berlin = Assert.Single(sent.LocationsEntries);
            Assert.Equal("Berlin", berlin.m_Name);
            // The prefixes travel nested inside their location's entry, in the order "0" then "9",
            // which the edits below rely on by index.
            Assert.Equal(new[] { "0", "9" }, berlin.m_TPublicAccessPrefixEnum.PublicAccessPrefixEntries.Select(p => p.m_Prefix));

            // The client renames the location, changes one prefix, removes the other and adds a
            // location with a prefix of its own.
            berlin.m_Name = "Berlin Mitte";
            TPublicAccessPrefixEnum prefixes = berlin.m_TPublicAccessPrefixEnum;
            prefixes.PublicAccessPrefixEntries[0].m_Prefix = "8";
            // Deletion is sent as the entry moved into DeletedEntries; this line must read index 1
            // before the next line replaces the array with only index 0.
            prefixes.PublicAccessPrefixDeletedEntries = new[] { prefixes.PublicAccessPrefixEntries[1] };
            prefixes.PublicAccessPrefixEntries = new[] { prefixes.PublicAccessPrefixEntries[0] };
            // A new location has no id; each _Is_Null flag set to true stands for a column the row
            // should get as null.
            var potsdam = new TLocationEnum.TLocationEntry
            {
                m_Name = "Potsdam", m_CountryCode = "49", m_AreaCode = "331", m_LongDistCallPrefix = "0",
                m_InternationalCallPrefix = "00", m_DefaultPublicAccessPrefix = "0", m_SystemTimeZoneID = "W. Europe Standard Time",
                m_BeginDayLightSavingTime_Is_Null = true, m_EndDayLightSavingTime_Is_Null = true, m_DayLightSavingTimeDelta_Is_Null = true,
                m_InternalNumberIDForUndeliverableCalls_Is_Null = true, m_Description_Is_Null = true, m_MaxInterlocationCalls_Is_Null = true,
                m_ExternalNumberIDForUndeliverableCalls_Is_Null = true,
                m_TPublicAccessPrefixEnum = new TPublicAccessPrefixEnum
                {
                    PublicAccessPrefixEntries = new[] { new TPublicAccessPrefixEnum.TPublicAccessPrefixEntry { m_Prefix = "5" } },
                    PublicAccessPrefixDeletedEntries = new TPublicAccessPrefixEnum.TPublicAccessPrefixEntry[0]
                }
            };
            // Berlin keeps its place, and Potsdam is appended as the one entry with no row behind
            // it.
            sent.LocationsEntries = new[] { berlin, potsdam };

            // The second trip stands for the client sending the edited enum back to the server.
            TLocationEnum received = OverTheWire(sent);
            // The data set is passed by ref, as UpdateDataSet's signature asks, and the same rows
            // are then inspected.
            received.UpdateDataSet(ref ds);

            DataSetLocations.LocationsRow berlinRow = ds.Locations.FindByLocationID(7);
            Assert.Equal("Berlin Mitte", berlinRow.Name);
            // Modified rather than Unchanged proves the rename was written into the existing row
            // instead of a new one.
            Assert.Equal(DataRowState.Modified, berlinRow.RowState);
            // The kept prefix row object itself now holds "8", changed in place.
            Assert.Equal("8", kept.Prefix);
            // The removed row was Unchanged before deletion, so ADO.NET marks it Deleted instead
            // of dropping it, leaving the removal for the adapter to send.
            Assert.Equal(DataRowState.Deleted, removed.RowState);
            // Only "8" is listed as Berlin's child; the deleted prefix row is no longer among
            // them.
            Assert.Equal(new[] { "8" }, berlinRow.GetPublicAccessPrefixRows().Select(p => p.Prefix));

            // Potsdam has no id to look up, so it is found as the single Added row.
            DataSetLocations.LocationsRow potsdamRow = ds.Locations.Single(l => l.RowState == DataRowState.Added);
            Assert.Equal("Potsdam", potsdamRow.Name);
            // The new prefix is a child of the new location, so UpdateDataSet linked it to
            // Potsdam's row.
            Assert.Equal(new[] { "5" }, potsdamRow.GetPublicAccessPrefixRows().Select(p => p.Prefix));
        }

        [Fact]
        public void APublicNumberWithoutAnInternalNumberGoesToTheClient()
        {
            // The view's left joins leave every internal number and owner column null for a
            // public number that no internal number uses.
            var ds = new DataSetUser();
            // Only the public number columns are set; every other column of the row stays DBNull.
            DataSetUser.PublicNumbersWithOwnersViewRow row = ds.PublicNumbersWithOwnersView.NewPublicNumbersWithOwnersViewRow();
            row.PublicNumber = "+49301234";
            row.PublicNumberID = 3;
            row.PublicHide = false;
            row.IsGroup = false;
            ds.PublicNumbersWithOwnersView.AddPublicNumbersWithOwnersViewRow(row);
            ds.AcceptChanges();

            // The enum is built from the view's rows and sent over the wire, which must succeed
            // despite the null columns.
            TPublicNumbersWithOwnersViewEnum.TPublicNumbersWithOwnersViewEntry free =
                Assert.Single(OverTheWire(new TPublicNumbersWithOwnersViewEnum(ds)).PublicNumbersWithOwnersViewEntries);
            Assert.Equal("+49301234", free.m_PublicNumber);
            // Null columns reach the client as _Is_Null flags set to true.
            Assert.True(free.m_InternalNumber_Is_Null);
            Assert.True(free.m_OwnerName_Is_Null);
            // The Users namespace's enum of the same view is only built from the same rows here,
            // without a trip, and must carry the number too.
            Assert.Equal("+49301234", Assert.Single(new RenviLix.Transport.Users.TPublicNumbersWithOwnersViewEnum(ds).PublicNumbersWithOwnersViewEntries).m_PublicNumber);
        }

        [Fact]
        public void AConnectedSiteWithoutRealmOrStandbyServerGoesToTheClient()
        {
            var ds = new DataSetSyncManager();
            // StandbyServer and SIPRealm are never set, so they stay DBNull.
            DataSetSyncManager.ConnectedSitesRow site = ds.ConnectedSites.NewConnectedSitesRow();
            site.SiteGUID = Guid.NewGuid();
            site.MasterServer = "pbx.example.org";
            site.LastConfirmation = new DateTime(2026, 1, 1);
            site.IsLocalSite = false;
            ds.ConnectedSites.AddConnectedSitesRow(site);
            ds.AcceptChanges();

            RenviLix.Transport.Admin.TConnectedSiteEnum.TConnectedSiteEntry sent =
                Assert.Single(OverTheWire(new RenviLix.Transport.Admin.TConnectedSiteEnum(ds)).ConnectedSitesEntries);
            Assert.Equal("pbx.example.org", sent.m_MasterServer);
            // The Admin enum reports the missing standby server through its flag.
            Assert.True(sent.m_StandbyServer_Is_Null);
            // The IppbxServer enum of the same rows gives a null m_SIPRealm rather than failing on
            // the DBNull.
            Assert.Null(Assert.Single(new RenviLix.Transport.IppbxServer.TConnectedSiteEnum(ds).ConnectedSitesEntries).m_SIPRealm);
        }

        [Fact]
        public void ANewGroupKeepsTheInternalNumbersTheClientGaveIt()
        {
            // The client has no group id yet, so its number entry says the group is null.
            var group = new TGroupEnum.TGroupEntry
            {
                m_Name = "Support", m_Comment_Is_Null = true, m_InternalName_Is_Null = true, m_IsEveryoneGroup_Is_Null = true,
                m_TInternalNumberEnum = new TInternalNumberEnum
                {
                    InternalNumbersEntries = new[] { new TInternalNumberEnum.TInternalNumberEntry { m_Number = "200", m_GroupID_Is_Null = true } },
                    InternalNumbersDeletedEntries = new TInternalNumberEnum.TInternalNumberEntry[0]
                }
            };
            // Both arrays of the group enum are filled before the trip, the deleted list empty.
            TGroupEnum received = OverTheWire(new TGroupEnum { GroupsEntries = new[] { group }, GroupsDeletedEntries = new TGroupEnum.TGroupEntry[0] });

            // An empty data set, so the group and its number are both added as new rows.
            var ds = new DataSetGroups();
            received.UpdateDataSet(ref ds);

            DataSetGroups.InternalNumbersRow number = Assert.Single(ds.InternalNumbers);
            Assert.Equal("200", number.Number);
            // The number's null-group flag from the client must not leave GroupID null in the row.
            Assert.False(number.IsGroupIDNull());
            // The number points at whatever id the new Groups row received.
            Assert.Equal(Assert.Single(ds.Groups).GroupID, number.GroupID);
        }

        [Fact]
        public void ANewObleRoPinEntryIsStoredForItsUser()
        {
            var sent = new RenviLix.Transport.PhoneClient.TUserObleRoPINMACListEnum
            {
                UserObleRoPINMACListEntries = new[] { new RenviLix.Transport.PhoneClient.TUserObleRoPINMACListEnum.TUserObleRoPINMACListEntry { m_UserID = 12, m_ObleRoPin = "4711", m_AutoLoginPhone_Is_Null = true } },
                UserObleRoPINMACListDeletedEntries = new RenviLix.Transport.PhoneClient.TUserObleRoPINMACListEnum.TUserObleRoPINMACListEntry[0]
            };
            var ds = new DataSetPhoneClient();
            // The enum goes over the wire once and writes a new row into the empty data set.
            OverTheWire(sent).UpdateDataSet(ref ds);

            Assert.Equal(12, Assert.Single(ds.UserObleRoPINMACList).UserID);
        }

        /// <summary>
        /// An enum a read operation builds from its rows (forUpdate by default), sent to the client and
        /// back: each entry writes into the row it came from, and Delete removes that row.
        /// </summary>
        [Theory]
        [InlineData(typeof(RenviLix.Transport.Admin.TGroupAdminView1Enum))]
        [InlineData(typeof(RenviLix.Transport.Admin.TNumberMappingAdminViewEnum))]
        [InlineData(typeof(RenviLix.Transport.Admin.TNumberRangeAdminViewEnum))]
        [InlineData(typeof(RenviLix.Transport.Admin.TPhoneControllerAddressRangeEnum))]
        [InlineData(typeof(RenviLix.Transport.Admin.TPhoneControllerEnum))]
        [InlineData(typeof(RenviLix.Transport.Admin.TRoutingTableAdminView1Enum))]
        [InlineData(typeof(RenviLix.Transport.Admin.TSIDNTAccountEnum))]
        [InlineData(typeof(RenviLix.Transport.Admin.TSignalRelationEnum))]
        [InlineData(typeof(RenviLix.Transport.Admin.TSignalRelationViewEnum))]
        [InlineData(typeof(RenviLix.Transport.Admin.TTrunkAdminView1Enum))]
        [InlineData(typeof(RenviLix.Transport.Admin.TUsedSubstitutionNumberEnum))]
        [InlineData(typeof(RenviLix.Transport.Admin.TUserAdminView1Enum))]
        [InlineData(typeof(RenviLix.Transport.FaxJobs.TFaxAdminJobQueueViewEnum))]
        [InlineData(typeof(RenviLix.Transport.FaxJobs.TFaxClientArchiveViewEnum))]
        [InlineData(typeof(RenviLix.Transport.FaxJobs.TFaxClientInboxViewEnum))]
        [InlineData(typeof(RenviLix.Transport.FaxJobs.TFaxClientOutboxViewEnum))]
        [InlineData(typeof(RenviLix.Transport.FaxJobs.TFaxJobStatusEnum))]
        [InlineData(typeof(RenviLix.Transport.FaxJobs.TFaxServerQueueViewEnum))]
        [InlineData(typeof(RenviLix.Transport.FaxServer.TFaxForwardingEnum))]
        [InlineData(typeof(RenviLix.Transport.FaxServerConfig.TFaxChannelStatusEnum))]
        [InlineData(typeof(RenviLix.Transport.Files.TFileListEnum))]
        [InlineData(typeof(TPublicNumbersWithOwnersViewEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TConnectedSiteEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TEnabledCRMRuleEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TInternalNumberEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TLcrRateEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TLocationEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TMatchingRoutedNumberEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TNamesByNumberEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TNumberMappingEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TNumberOwnerListEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TNumberProfileEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TPortBundleLineOutNumReplEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TPortBundleParameterEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TPortEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TPortPublicNumberEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TPortSelectionEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TProviderProfileEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TRedialItemEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TSyncPortsViewEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TUserEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TUserNTAccountEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TPortNumberRangeEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TPortParameterEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TParallelCallEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TMobileIdentificationNumberEnum))]
        [InlineData(typeof(RenviLix.Transport.IppbxServer.TPublicAccessPrefixEnum))]
        [InlineData(typeof(RenviLix.Transport.Admin.TLcrRateEnum))]
        [InlineData(typeof(RenviLix.Transport.PhoneClient.TUserEnum))]
        [InlineData(typeof(RenviLix.Transport.PhoneClient.TPhoneClientViewEnum))]
        [InlineData(typeof(RenviLix.Transport.PhoneClient.TRedialItemEnum))]
        [InlineData(typeof(RenviLix.Transport.PhoneClient.TUserObleRoPINMACListEnum))]
        [InlineData(typeof(RenviLix.Transport.PhoneClient.TUserPhoneCallbackRequestEnum))]
        [InlineData(typeof(RenviLix.Transport.PhoneClient.TUserNumberMappingViewEnum))]
        [InlineData(typeof(RenviLix.Transport.PhoneClient.TUserPhoneCallListEnum))]
        [InlineData(typeof(RenviLix.Transport.PortBundle.TNumberProfileEnum))]
        [InlineData(typeof(RenviLix.Transport.PortManager.TLocationPAPEnum))]
        [InlineData(typeof(RenviLix.Transport.PortManager.TPortBundleLineOutNumReplEnum))]
        [InlineData(typeof(RenviLix.Transport.PortManager.TPortBundleParameterEnum))]
        [InlineData(typeof(RenviLix.Transport.PortManager.TPortEnum))]
        [InlineData(typeof(RenviLix.Transport.PortManager.TPortPublicNumberEnum))]
        [InlineData(typeof(RenviLix.Transport.PortManager.TProviderProfileEnum))]
        [InlineData(typeof(RenviLix.Transport.PortManager.TPortNumberRangeEnum))]
        [InlineData(typeof(RenviLix.Transport.PortManager.TPortParameterEnum))]
        [InlineData(typeof(RenviLix.Transport.Reporting.TReportDocEnum))]
        [InlineData(typeof(RenviLix.Transport.Reporting.TReportListEnum))]
        [InlineData(typeof(RenviLix.Transport.Reporting.TResellerEnum))]
        [InlineData(typeof(RenviLix.Transport.PhoneClient.TNarrowUserListEnum))]
        [InlineData(typeof(RenviLix.Transport.UserPhoneBook.TPBXPhoneBookEnum))]
        [InlineData(typeof(RenviLix.Transport.Users.TRedialItemEnum))]
        [InlineData(typeof(RenviLix.Transport.Users.TUserPhoneCallListEnum))]
        [InlineData(typeof(RenviLix.Transport.Users.TUserPhoneCallbackRequestEnum))]
        [InlineData(typeof(RenviLix.Transport.Users.TInternalNumbersWithOwnersViewEnum))]
        [InlineData(typeof(RenviLix.Transport.Users.TPublicNumbersWithOwnersViewEnum))]
        public void AnEnumReadForUpdateGoesBackIntoItsOwnRows(Type enumType)
        {
            // UpdateDataSet's first parameter is a ref to a typed data set; GetElementType on the
            // by-ref type gives the data set class to create.
            MethodInfo update = enumType.GetMethod("UpdateDataSet");
            var ds = (DataSet)Activator.CreateInstance(update.GetParameters()[0].ParameterType.GetElementType());
            // With constraints off, the one row may stand without the parent rows its foreign keys
            // would demand.
            ds.EnforceConstraints = false;
            // The entries array is the first array field whose name lacks "Deleted"; its element
            // type is the entry class.
            Type entryType = enumType.GetFields().First(f => f.FieldType.IsArray && !f.Name.Contains("Deleted")).FieldType.GetElementType();
            // GetBoundDataRow's return type names the typed row class the entries bind to.
            Type rowType = entryType.GetMethod("GetBoundDataRow", Type.EmptyTypes).ReturnType;
            // The table whose NewRow yields that row class; Single fails if no table or more than
            // one matches.
            DataTable table = ds.Tables.Cast<DataTable>().Single(t => t.NewRow().GetType() == rowType);
            DataRow row = table.NewRow();
            foreach (DataColumn column in table.Columns)
            {
                // Every column gets a non-null value chosen by its type, so no column is left
                // DBNull: strings "1", a fixed date, a new Guid, a one-byte array, true, and 1
                // converted for numeric types, for example an int column gets 1 and a decimal
                // column 1m.
                Type type = column.DataType;
                row[column] = type == typeof(string) ? "1" : type == typeof(DateTime) ? new DateTime(2026, 1, 1) : type == typeof(Guid) ? Guid.NewGuid()
                    : type == typeof(byte[]) ? new byte[] { 1 } : type == typeof(bool) ? true : Convert.ChangeType(1, type);
            }
            table.Rows.Add(row);
            // Makes the filled row Unchanged, the state a read operation leaves it in.
            ds.AcceptChanges();

            // OverTheWire is private and generic, so it is closed over the enum type by
            // reflection; the enum is created through its constructor taking the data set.
            object received = typeof(TransportConversionTests).GetMethod("OverTheWire", BindingFlags.NonPublic | BindingFlags.Static)
                .MakeGenericMethod(enumType).Invoke(null, new[] { Activator.CreateInstance(enumType, ds) });
            // The data set goes in an object array for the by-ref parameter; whatever it is set to
            // afterwards is not read, since the rows are checked through the table.
            update.Invoke(received, new object[] { ds });
            // One row, and the same object: the entry wrote into the row it came from instead of
            // adding another.
            Assert.Same(row, Assert.Single(table.Rows.Cast<DataRow>()));

            // Delete takes no arguments and works on the entries' bound rows.
            enumType.GetMethod("Delete").Invoke(received, null);
            // The row was Unchanged, so removing it leaves it marked Deleted rather than detached.
            Assert.Equal(DataRowState.Deleted, row.RowState);
        }
    }
}
