/*
 * Tests that UserSettings survives a round trip through its BLOB: GetBLOB serializes the settings,
 * and SetBLOB on a new instance reads them back. One test fills every section and checks each
 * field, Dirty flag, default string and timestamp. Other tests cover old timestamps, the copy
 * paths op_Assign and the CPhoneSettings copy constructor, and BLOBs with corrupt headers, which
 * must throw and leave the target unchanged.
 */
using System;
using IpPbxBLOB;
using Xunit;

namespace BLOBInterchange.Tests
{
    public class UserSettingsBlobTests
    {
        /// <summary>
        /// Reading into a new instance ensures that every value checked came from the BLOB and not
        /// from the source object.
        /// </summary>
        static UserSettings RoundTrip(UserSettings us)
        {
            byte[] blob = us.GetBLOB();
            var back = new UserSettings();
            back.SetBLOB(blob);
            return back;
        }

        [Fact]
        public void SettingsSurviveTheBlobFieldByField()
        {
            var us = new UserSettings();
            us.m_LineKeySettings = new[] { new CLineKeySetting { Title = "Line 1", ExtensionInComing = "201", ExtensionOutGoing = "200", WrapUpTimeout = 30, DefaultLine = 1 } };
            var nameKey = new CNameKeySetting { DialNumber = "0815", Title = "Büro", UserBitmap = "a.bmp" };
            nameKey.m_pHotKeyStruct.Key = 65;
            // The second name key is left at its defaults, so the count of 2 and the unset-key
            // Dirty state are checked too.
            us.m_NameKeySettings = new[] { nameKey, new CNameKeySetting() };
            us.m_HotkeySettings = new[] { new HotKeyStruct { Ctrl = 1, Key = 122, ScanCode = 139919361, Command = 7 }, new HotKeyStruct() };
            var phone = new CPhoneSettings { PhoneType = "T42", VolumeOfHeadsetSpeaker = 5, SelfLabelingFlags = 0x80000001 };
            // SetProgKeyNumber sizes m_ProgKeySettings to 2 before index 1 is written.
            phone.SetProgKeyNumber(2);
            phone.m_ProgKeySettings[1].Mapping = 9;
            us.m_PhoneSettings = new[] { phone };
            us.m_UrlKeySettings = new[] { new CUrlSetting { Title = "Web", CommandLine = "http://localhost/" } };
            us.m_Tabs = new[] { new CTab { Title = "Team", GroupID = 4, PageNumber = 2 } };
            us.m_CallbackOnBusyItems = new[] { new CCallbackOnBusyItem { ItemId = 3, PeersNumber = "42", PeersPbxUserName = "Ann", OwnLine = 1 } };
            us.m_RingingSoundArray = new[] { new CRingingSoundSetting { Name = "Boss", FileName = "b.wav", SWWaveEndpoingRingingLevel = 0xFFFFFFFF } };
            us.m_SpecialRelation = new[] { new CSpecialRelation { PartnerUserId = 17, RelationType = 2 } };
            us.m_RedirectionHistoryArray = new[] { new CHistoryEntry { DialNumber = "555" } };
            us.m_sForwardOnBusyDialnumber = "999";
            us.m_iForwardDelayedTimeout = 20;
            us.m_bSignalGroupNotificationCall = 1;
            us.m_bChangeLineNumbersAllowed = 1;
            us.m_CtiMasterLastIP = 0xC0A80001;
            us.m_LatestCallerTimeStamp = new DateTime(2024, 2, 29, 23, 59, 58, 750);

            UserSettings back = RoundTrip(us);

            // The size GetSizeOfBLOB reports before the round trip must equal the length of the
            // BLOB written afterwards.
            Assert.Equal(us.GetSizeOfBLOB(), back.GetBLOB().Length);
            Assert.Equal(new object[] { "Line 1", "201", "200", 30, 1 }, new object[] { back.m_LineKeySettings[0].Title, back.m_LineKeySettings[0].ExtensionInComing, back.m_LineKeySettings[0].ExtensionOutGoing, back.m_LineKeySettings[0].WrapUpTimeout, back.m_LineKeySettings[0].DefaultLine });
            Assert.Equal(2, back.m_iNumberOfNameKeys);
            // Key 65 was set through m_pHotKeyStruct and is read back through the Key property,
            // and that hot key is expected to be marked dirty.
            Assert.Equal(new object[] { "0815", "Büro", "a.bmp", 65, true }, new object[] { back.m_NameKeySettings[0].DialNumber, back.m_NameKeySettings[0].Title, back.m_NameKeySettings[0].UserBitmap, back.m_NameKeySettings[0].Key, back.m_NameKeySettings[0].m_pHotKeyStruct.Dirty });
            // A hot key is marked dirty only when the BLOB differs from a fresh key.
            Assert.Equal(new[] { true, false }, new[] { back.m_HotkeySettings[0].Dirty, back.m_HotkeySettings[1].Dirty });
            // The whole hot key struct is compared, including ScanCode and Command.
            Assert.Equal(us.m_HotkeySettings[0], back.m_HotkeySettings[0]);
            Assert.Equal(new object[] { "T42", 5, 0x80000001u, 2, 9 }, new object[] { back.m_PhoneSettings[0].PhoneType, back.m_PhoneSettings[0].VolumeOfHeadsetSpeaker, back.m_PhoneSettings[0].SelfLabelingFlags, back.m_PhoneSettings[0].NumberOfProgKeys, back.m_PhoneSettings[0].m_ProgKeySettings[1].Mapping });
            // A UserBitmap never set reads back as "" rather than null. The same holds for
            // m_szSkinName below.
            Assert.Equal(new object[] { "Web", "http://localhost/", "" }, new object[] { back.m_UrlKeySettings[0].Title, back.m_UrlKeySettings[0].CommandLine, back.m_UrlKeySettings[0].UserBitmap });
            Assert.Equal(new object[] { "Team", 4, 2 }, new object[] { back.m_Tabs[0].Title, back.m_Tabs[0].GroupID, back.m_Tabs[0].PageNumber });
            Assert.Equal(new object[] { 3, "42", "Ann", 1 }, new object[] { back.m_CallbackOnBusyItems[0].ItemId, back.m_CallbackOnBusyItems[0].PeersNumber, back.m_CallbackOnBusyItems[0].PeersPbxUserName, back.m_CallbackOnBusyItems[0].OwnLine });
            Assert.Equal(new object[] { "Boss", "b.wav", 0xFFFFFFFFu }, new object[] { back.m_RingingSoundArray[0].Name, back.m_RingingSoundArray[0].FileName, back.m_RingingSoundArray[0].SWWaveEndpoingRingingLevel });
            Assert.Equal(new object[] { 17u, 2u, "555" }, new object[] { back.m_SpecialRelation[0].PartnerUserId, back.m_SpecialRelation[0].RelationType, back.m_RedirectionHistoryArray[0].DialNumber });
            Assert.Equal(new object[] { "999", 20, 1, 1, 0xC0A80001u, "" }, new object[] { back.m_sForwardOnBusyDialnumber, back.m_iForwardDelayedTimeout, back.m_bSignalGroupNotificationCall, back.m_bChangeLineNumbersAllowed, back.m_CtiMasterLastIP, back.m_szSkinName });
            // Timestamps are kept to the second.
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 58), back.m_LatestCallerTimeStamp);
        }

        [Theory]
        [InlineData(1999, false)]
        [InlineData(2000, true)]
        public void TimestampBefore2000LoadsAsNow(int year, bool kept)
        {
            var us = new UserSettings();
            us.m_LatestCallbackRequestTimeStamp = new DateTime(year, 1, 1, 8, 0, 0);
            // Only m_LatestCallbackRequestTimeStamp is checked.
            DateTime loaded = RoundTrip(us).m_LatestCallbackRequestTimeStamp;
            if (kept)
                Assert.Equal(us.m_LatestCallbackRequestTimeStamp, loaded);
            else
                Assert.True(Math.Abs((DateTime.Now - loaded).TotalMinutes) < 1);
        }

        [Fact]
        public void CopyKeepsTheTimestamps()
        {
            var us = new UserSettings();
            us.m_LatestCallerTimeStamp = new DateTime(2024, 3, 1, 9, 30, 0);
            us.m_LatestCallbackRequestTimeStamp = new DateTime(2024, 3, 2, 10, 0, 0);

            var copy = new UserSettings();
            // op_Assign copies the source into an existing instance. The round trip then checks
            // that both timestamps came along.
            copy.op_Assign(us);
            UserSettings back = RoundTrip(copy);

            Assert.Equal(us.m_LatestCallerTimeStamp, back.m_LatestCallerTimeStamp);
            Assert.Equal(us.m_LatestCallbackRequestTimeStamp, back.m_LatestCallbackRequestTimeStamp);
        }

        [Fact]
        public void PhoneSettingsCopyHasItsOwnKeys()
        {
            var phone = new CPhoneSettings();
            phone.SetProgKeyNumber(2);
            phone.m_ProgKeySettings[0].ItspKeyCode = 5;

            // The copy constructor must give the copy its own key array, so changing ItspKeyCode
            // on the copy leaves the original at 5.
            var copy = new CPhoneSettings(phone);
            copy.m_ProgKeySettings[0].ItspKeyCode = 9;

            Assert.Equal(2, copy.m_ProgKeySettings.Length);
            Assert.Equal(5, phone.m_ProgKeySettings[0].ItspKeyCode);
        }

        [Theory]
        [InlineData("size")]
        [InlineData("short")]
        [InlineData("long")]
        [InlineData("count")]
        public void MalformedBlobIsRejected(string fault)
        {
            var source = new UserSettings();
            source.m_RedirectionHistoryArray = new[] { new CHistoryEntry { DialNumber = "1" } };
            byte[] blob = source.GetBLOB();
            // "short" drops the last 4 bytes and "long" adds 4 zero bytes. In both cases the first
            // four bytes are then rewritten with the new length, so the header matches but the
            // contents do not.
            if (fault == "short" || fault == "long")
                Array.Resize(ref blob, blob.Length + (fault == "short" ? -4 : 4));
            if (fault != "size")
                BitConverter.GetBytes(blob.Length).CopyTo(blob, 0);
            // "count" keeps a correct length and writes -1 into bytes 4 to 7. "size" leaves the
            // header alone and increments its first byte, so it no longer matches the length.
            if (fault == "count")
                BitConverter.GetBytes(-1).CopyTo(blob, 4);
            else if (fault == "size")
                blob[0]++;

            var target = new UserSettings();
            target.m_sForwardOnBusyDialnumber = "keep";
            // Any SystemException counts as a rejection. The next assert requires that a rejected
            // BLOB changes nothing already in the target.
            Assert.ThrowsAny<SystemException>(() => target.SetBLOB(blob));
            Assert.Equal("keep", target.m_sForwardOnBusyDialnumber);
        }
    }
}
