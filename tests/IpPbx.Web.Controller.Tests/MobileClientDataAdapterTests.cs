/*
 * Tests MobileClientDataAdapter against Effort's in-memory database instead of a real server. Each
 * test builds a Rows set, passes it to InMemoryDatabase.New for a fresh connection string and
 * builds the adapter on that string, so every test reads and writes only its own data. User()
 * seeds one user with a location and a three-entry feature profile, and tests chain Add to extend
 * it. Most tests store data through a Put or Delete method and read it back through the matching
 * Get, so they check what was actually persisted rather than what was returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.Web.Controller.Entities;
using IpPbx.Web.Model;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using Xunit;
using Feature = IpPbx.Web.Model.Feature;

namespace IpPbx.Web.Controller.Tests
{
    public class MobileClientDataAdapterTests
    {
        /// <summary>User 7 "Anna" at location 1 with feature profile 3 (CTI, fax, basic functionality).</summary>
        static Rows User()
        {
            // Add appends to any rows already given for a table, so later Add calls (for example a
            // second Users row or a fourth FeatureProfileEntry) extend this seed instead of
            // replacing it. A column that a row object lacks is loaded as null, or as the default
            // of its value type.
            return new Rows()
                .Add("Users", new { UserID = 7, Name = "Anna", LocationID = 1, FeatureProfileID = 3, ProfileID = 5 })
                .Add("Locations", new { LocationID = 1, CountryCode = "41", AreaCode = "71", DefaultPublicAccessPrefix = "0", LongDistCallPrefix = "0", InternationalCallPrefix = "00" })
                .Add("FeatureProfile", new { FeatureProfileID = 3, DisplayName = "Standard" })
                .Add("FeatureProfileEntry",
                    new { EntryID = 1, FeatureProfileID = 3, FeatureID = FeatureListBase.SClFeatureVelvodexCTI },
                    new { EntryID = 2, FeatureProfileID = 3, FeatureID = FeatureListBase.SClFeatureVelvodexFax },
                    new { EntryID = 3, FeatureProfileID = 3, FeatureID = FeatureListBase.SClFeatureBasicFunctionality });
        }

        [Fact]
        public void GetUserKeepsOnlyLicensedFeatures()
        {
            var adapter = new MobileClientDataAdapter(InMemoryDatabase.New(User()));
            // CTI is left out on purpose: the profile lists CTI, fax and basic functionality, but
            // only fax and basic functionality are licensed.
            var licensed = new List<Guid> { FeatureListBase.SClFeatureVelvodexFax, FeatureListBase.SClFeatureBasicFunctionality };

            User user = adapter.GetUser(1, 7, licensed, new List<Permission>());

            Assert.Equal("Anna", user.Name);
            Assert.Equal("71", user.Location.AreaCode);
            // The enabled features are expected to be the profile entries that are also licensed,
            // in entry order: {CTI, Fax, Basic} ∩ {Fax, Basic} = {Fax, Basic}.
            Assert.Equal(new[] { Feature.VelvodexFax, Feature.BasicFunctionality }, user.FeatureProfile.EnabledFeatures);
            // CallRightsId is expected to come from the ProfileID column (5) of user 7's Users
            // row.
            Assert.Equal(5, adapter.GetUserProfileInfo(7).CallRightsId);
        }

        [Fact]
        public void UnknownUserGivesNull()
        {
            var adapter = new MobileClientDataAdapter(InMemoryDatabase.New(User()));

            // User 8 has no row, and each lookup is expected to return null for it rather than
            // throw.
            Assert.Null(adapter.GetUser(1, 8, new List<Guid>(), new List<Permission>()));
            Assert.Null(adapter.GetTenant(1, 8));
            Assert.Null(adapter.GetFeatureProfile(8));
            Assert.Null(adapter.GetPresenceConfiguration(8));
        }

        [Fact]
        public void FeatureProfilesAndLists()
        {
            // FeatureList holds only the fax row, so GetFeatureInfoList is expected to return
            // exactly that one entry.
            Rows rows = User().Add("FeatureList", new { FeatureID = FeatureListBase.SClFeatureVelvodexFax, Name = "Fax", Description = "Fax client" });
            var adapter = new MobileClientDataAdapter(InMemoryDatabase.New(rows));

            // With a licensed list of only CTI, the profile keeps just CTI. Without a list (the
            // next assert), all three entries are counted.
            FeatureProfile profile = adapter.GetFeatureProfile(7, new List<Guid> { FeatureListBase.SClFeatureVelvodexCTI });
            Assert.Equal("Standard", profile.Name);
            Assert.Equal(new[] { Feature.VelvodexCTI }, profile.EnabledFeatures);
            Assert.Equal(3, adapter.GetFeatureProfile(7).EnabledFeatures.Count);
            FeatureInfo info = adapter.GetFeatureInfoList().Single();
            Assert.Equal(Feature.VelvodexFax, info.FeatureID);
            Assert.Equal("Fax client", info.Description);
        }

        [Fact]
        public void UnmappedFeatureIdIsReported()
        {
            // This fourth entry has a random Guid, so it matches none of the known FeatureListBase
            // IDs.
            Rows rows = User().Add("FeatureProfileEntry", new { EntryID = 4, FeatureProfileID = 3, FeatureID = Guid.NewGuid() });
            var adapter = new MobileClientDataAdapter(InMemoryDatabase.New(rows));
            int profileId;

            // Without a licensed list, the unknown ID is expected to raise SSystemCodeException
            // instead of being skipped.
            Assert.Throws<SSystemCodeException>(() => adapter.GetUserFeatureList(7, out profileId));
            // The licensed list drops what it does not know.
            var all = new List<Guid> { FeatureListBase.SClFeatureVelvodexCTI, FeatureListBase.SClFeatureVelvodexFax, FeatureListBase.SClFeatureBasicFunctionality };
            // With a licensed list, the unknown fourth entry is dropped, leaving 3. profileId is
            // expected to be set to FeatureProfileID 3 from the profile.
            Assert.Equal(3, adapter.GetUserFeatureList(7, out profileId, all).Count);
            Assert.Equal(3, profileId);
        }

        [Fact]
        public void ForwardingPutThenGet()
        {
            // The casts give the anonymous properties nullable types (short?, bool?). FwdOnBusy 1
            // is expected to read back as ForwardingState.Enabled.
            Rows rows = User()
                .Add("ClientForwardingView", new { UserID = 7, DefaultFwd = (short?)0, FwdOnBusy = (short?)1, FwdOnBusyNumber = "200", EnableParallelCalls = (bool?)true })
                .Add("ParallelCalls", new { EntryID = 1, UserID = 7, Number = "301" }, new { EntryID = 2, UserID = 7, Number = "302" });
            var adapter = new MobileClientDataAdapter(InMemoryDatabase.New(rows));
            ForwardingConfiguration config = adapter.GetForwardingConfiguration(7);
            Assert.Equal(ForwardingState.Enabled, config.Busy.State);

            config.Unconditional = new Forwarding { State = ForwardingState.ToVoiceMail };
            config.NoReply = new Forwarding { State = ForwardingState.Enabled, Number = "100", Timeout = 20 };
            config.Busy = new Forwarding { State = ForwardingState.Disabled };
            config.ParallelNumbers = new List<string> { "302", "303" };
            // All three forwardings and the parallel list are replaced in one Put. The Get below
            // reads them back from storage.
            Assert.True(adapter.PutForwardingConfiguration(7, config));

            config = adapter.GetForwardingConfiguration(7);
            Assert.Equal(ForwardingState.ToVoiceMail, config.Unconditional.State);
            Assert.Equal(ForwardingState.Enabled, config.NoReply.State);
            Assert.Equal(20, config.NoReply.Timeout);
            Assert.Equal(ForwardingState.Disabled, config.Busy.State);
            // Only the set of parallel numbers is checked, so the list is sorted before comparing.
            Assert.Equal(new[] { "302", "303" }, config.ParallelNumbers.OrderBy(x => x));

            // This goes through the entity-level API, which uses raw column values (FwdOnBusy = 1)
            // instead of ForwardingState.
            ForwardingEntity entity = adapter.GetForwardingEntity(7);
            entity.FwdOnBusy = 1;
            entity.FwdOnBusyNumber = "555";
            entity.ParallelCalls = new List<ParallelCallEntity> { new ParallelCallEntity { Number = "400" } };
            adapter.PutForwardingEntity(7, entity);
            config = adapter.GetForwardingConfiguration(7);
            Assert.Equal("555", config.Busy.Number);
            // Only "400" is expected afterwards, so putting the entity replaces the stored
            // parallel calls rather than adding to "302" and "303".
            Assert.Equal(new[] { "400" }, config.ParallelNumbers);
        }

        [Fact]
        public void NumbersAndGroups()
        {
            // Bob (user 8) owns number 900 jointly with group 9, and Anna (user 7) is a member of
            // group 9. Columns not given here take defaults.
            Rows rows = User()
                .Add("Users", new { UserID = 8, Name = "Bob" })
                .Add("Groups", new { GroupID = 9, Name = "Sales" })
                .Add("Membership", new { UserID = 7, GroupID = 9 })
                .Add("InternalNumbers",
                    new { InternalNumberID = 1, UserID = (int?)7, Number = "100" },
                    new { InternalNumberID = 2, UserID = (int?)8, GroupID = (int?)9, Number = "900" },
                    new { InternalNumberID = 3, UserID = (int?)7, Number = "101", IsFaxNumber = true })
                .Add("PublicNumbers", new { PublicNumberID = 1, InternalNumberID = 1, Number = "+41711234100" });
            var adapter = new MobileClientDataAdapter(InMemoryDatabase.New(rows));

            // The numbers are keyed by their internal number. Each key must be unique, or
            // ToDictionary throws.
            var numbers = adapter.GetNumbers(7).ToDictionary(x => x.InternalNumber);

            // Expected mapping: Anna's own number is Default; 900 is reached through group
            // membership, so it is Member with the group name as Owner; IsFaxNumber = true makes
            // 101 FaxReceipt.
            Assert.Equal(NumberType.Default, numbers["100"].Type);
            Assert.Equal(new[] { "+41711234100" }, numbers["100"].PublicNumbers);
            Assert.Equal(NumberType.Member, numbers["900"].Type);
            Assert.Equal("Sales", numbers["900"].Owner);
            Assert.Equal(NumberType.FaxReceipt, numbers["101"].Type);
            Assert.Equal("Sales", adapter.GetGroups(7).Single().Name);
            // The argument is InternalNumberID 2, the row for number 900, whose UserID is 8.
            Assert.Equal(new[] { 8 }, adapter.GetUsersWithInternal(2));
            // The surrounding spaces are expected not to stop " 900 " from matching the stored
            // "900".
            Assert.True(adapter.IsInternal(" 900 "));
        }

        [Fact]
        public void RemoteInquiryPinIsStoredEncrypted()
        {
            Rows rows = User()
                .Add("ClientRemoteInquiryConfigurationView", new { UserID = 7, Enabled = (bool?)false })
                .Add("ClientRemoteInquiryCredentialsView", new { UserID = 7, UserName = "anna" });
            var adapter = new MobileClientDataAdapter(InMemoryDatabase.New(rows));

            // The Enabled = false row is overwritten, so a Put is expected to succeed when a view
            // row already exists.
            Assert.True(adapter.PutRemoteInquiryConfiguration(7, new RemoteInquiryConfiguration { Enabled = true, UsePIN = true, PIN = "4711" }));
            Assert.True(adapter.PutRemoteInquiryCredentials(7, new RemoteInquiryCredentials { UserName = "anna", Password = "secret", ServerName = "mail" }));

            Assert.Equal("4711", adapter.GetRemoteInquiryConfiguration(7).PIN);
            Assert.Equal("secret", adapter.GetRemoteInquiryCredentials(7).Password);
            // The stored password bytes must differ from the plain UTF-8 bytes, while the Get
            // above still returns "secret".
            byte[] stored = adapter.GetRemoteInquiryCredentialsEntity(7).Password;
            Assert.NotEqual(System.Text.Encoding.UTF8.GetBytes("secret"), stored);

            // Turning UsePIN off with a null PIN is expected to leave no PIN behind.
            adapter.PutRemoteInquiryConfiguration(7, new RemoteInquiryConfiguration { Enabled = true, UsePIN = false, PIN = null });
            Assert.Null(adapter.GetRemoteInquiryConfiguration(7).PIN);
        }

        [Fact]
        public void FavoritesPutGetDelete()
        {
            var adapter = new MobileClientDataAdapter(InMemoryDatabase.New(User()));
            var favorites = new List<Favorite>
            {
                new Favorite { Index = 0, Number = "100", Label = "Bob" },
                new Favorite { Index = 1, Number = "200", Label = "Eve", IsDirectCallEnabled = true },
            };

            // Favorites are stored per list name. The same user's default list stays empty
            // (checked below).
            Assert.True(adapter.PutFavorites(7, favorites, MobileClientDataAdapter.FavoriteListName.mobile));
            var stored = adapter.GetFavorites(7, null, MobileClientDataAdapter.FavoriteListName.mobile);
            Assert.Equal(new[] { "Bob", "Eve" }, stored.OrderBy(x => x.Index).Select(x => x.Label));
            Assert.Empty(adapter.GetFavorites(7, null, MobileClientDataAdapter.FavoriteListName.@default));

            // These favorites were stored without an Employee, so none comes back.
            Assert.Null(stored.First().Employee);

            // FavoriteId is assigned when the favorites are stored and is then used to address a
            // single favorite.
            int eve = stored.Single(x => x.Label == "Eve").FavoriteId;
            var employee = new Employee { EmployeeId = 12, SiteId = 1 };
            // This Put replaces Eve's number and attaches employee 12. The read below passes "1"
            // as the second argument, the same value as the employee's SiteId.
            Assert.True(adapter.PutFavorite(7, eve, new Favorite { Number = "201", Label = "Eve", Employee = employee }, MobileClientDataAdapter.FavoriteListName.mobile));
            Assert.Equal(12, adapter.GetFavorites(7, "1", MobileClientDataAdapter.FavoriteListName.mobile).Single().Employee.EmployeeId);

            Assert.True(adapter.DeleteFavorite(7, eve, MobileClientDataAdapter.FavoriteListName.mobile));
            Assert.Null(adapter.GetFavorite(7, eve, MobileClientDataAdapter.FavoriteListName.mobile));
            // A second delete of the same ID is expected to throw UserDbException rather than
            // return false.
            Assert.Throws<UserDbException>(() => adapter.DeleteFavorite(7, eve, MobileClientDataAdapter.FavoriteListName.mobile));
        }

        [Fact]
        public void InvalidFavoriteIsAValidationError()
        {
            var adapter = new MobileClientDataAdapter(InMemoryDatabase.New(User()));
            // A favorite without a Label is expected to fail validation for the whole Put.
            var favorites = new List<Favorite> { new Favorite { Index = 0, Number = "100", Label = null } };

            var e = Assert.Throws<UserDbException>(() => adapter.PutFavorites(7, favorites, MobileClientDataAdapter.FavoriteListName.mobile));
            Assert.Equal(UserDbException.Err.ValidationError, e.ErrorCode);
        }

        [Fact]
        public void PresencePutThenGet()
        {
            var adapter = new MobileClientDataAdapter(InMemoryDatabase.New(User()));
            var presence = new PresenceConfiguration { IsAway = true, AwayText = "lunch", LoginDeviceType = LoginDeviceType.WinRt };

            Assert.True(adapter.PutPresenceConfiguration(7, presence));
            // User 8 does not exist, so the Put is expected to return false rather than throw.
            Assert.False(adapter.PutPresenceConfiguration(8, presence));

            PresenceConfiguration stored = adapter.GetPresenceConfiguration(7);
            Assert.True(stored.IsAway);
            Assert.Equal("lunch", stored.AwayText);
        }
    

        [Fact]
        public void FaxCtiAndChatPutThenGet()
        {
            // Number 100 is seeded for Anna, and the CTI configuration below controls it.
            Rows rows = User().Add("InternalNumbers", new { InternalNumberID = 1, UserID = (int?)7, Number = "100" });
            var adapter = new MobileClientDataAdapter(InMemoryDatabase.New(rows));

            Assert.True(adapter.PutFaxConfiguration(7, new FaxConfiguration { FaxStationId = "+41 71 100" }));
            Assert.True(adapter.PutCtiConfiguration(7, new CtiConfiguration { ControlledNumber = "100", UseAsSystemPhone = true }));
            Assert.True(adapter.PutChatConfiguration(7, new ChatConfiguration { ChatUserId = "anna@chat" }));

            Assert.Equal("+41 71 100", adapter.GetFaxConfiguration(7).FaxStationId);
            Assert.Equal("100", adapter.GetCtiConfiguration(7).ControlledNumber);
            // GetUse3pccAllowed is expected to be false for this user even though UseAsSystemPhone
            // was set to true.
            Assert.False(adapter.GetUse3pccAllowed(7));
            Assert.Equal("anna@chat", adapter.GetChatConfiguration(7).ChatUserId);

            Assert.True(adapter.DeleteChatConfiguration(7));
            // The second delete finds no entry and is expected to report UserIdEntryDoesNotExist.
            var e = Assert.Throws<UserDbException>(() => adapter.DeleteChatConfiguration(7));
            Assert.Equal(UserDbException.Err.UserIdEntryDoesNotExist, e.ErrorCode);
        }

        /// <summary>
        /// The stored row has encryption 0 and intrusion number "500". Only the first case keeps
        /// both unchanged; the second changes the encryption type, and the third asks for intrusion
        /// number "501".
        /// </summary>
        [Theory]
        [InlineData(DefaultMediaEncryptionType.None, "500", true)]
        [InlineData((DefaultMediaEncryptionType)1, "500", false)]
        [InlineData(DefaultMediaEncryptionType.None, "501", false)]
        public void CallConfigurationMayNotChangeEncryptionOrIntrusionNumbers(DefaultMediaEncryptionType encryption, string intrusionNumber, bool allowed)
        {
            Rows rows = User()
                .Add("ClientCallConfigurationView", new { UserID = 7, IsOwnNumberSuppressed = (short?)0, DefaultMediaEncryptionType = (short)0 })
                .Add("ClientUserIntrusionNumberView", new { UserIntrusionNumberID = 1, UserID = 7, UserIntrusionNumber = "500" });
            var adapter = new MobileClientDataAdapter(InMemoryDatabase.New(rows));
            var config = new CallConfiguration
            {
                IsOwnNumberSuppressed = true,
                DefaultMediaEncryptionType = encryption,
                UserIntrusionNumbers = new List<string> { intrusionNumber },
                LineKeyConfiguration = new List<LineKeyConfiguration> { new LineKeyConfiguration { Index = 1, Label = "Line 1", ExtensionOutgoing = "100", ExtensionsIncomming = "100" } },
            };

            if (allowed)
            {
                CallConfiguration stored = adapter.PutCallConfiguration(7, config);
                Assert.True(stored.IsOwnNumberSuppressed);
                Assert.Equal("Line 1", stored.LineKeyConfiguration.Single().Label);
            }
            else
            {
                Assert.Throws<UnauthorizedAccessException>(() => adapter.PutCallConfiguration(7, config));
                // After a rejected Put, the stored IsOwnNumberSuppressed is still 0 (false), so
                // nothing from the rejected call was written.
                Assert.False(adapter.GetCallConfiguration(7).IsOwnNumberSuppressed);
            }
        }
    }
}
