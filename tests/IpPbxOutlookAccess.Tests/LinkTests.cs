using System;
using System.IO;
using System.Linq;
using IpPbx.CLMgrLib.StandIn;
using IpPbx.Client.Interfaces;
using IpPbx.Client.Plugin.Outlook;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using Microsoft.Win32;
using Xunit;

namespace OutlookAccessLib.Tests
{
    public class LinkTests
    {
        /// <summary>
        /// The standard COM failure HRESULT; unchecked lets the hex literal above int.MaxValue be
        /// stored as a negative int.
        /// </summary>
        const int E_FAIL = unchecked((int)0x80004005);

        static object LastShown(Host h) => h.Outlook.Shown.Last().Value;

        [Fact]
        public void Loader_ForwardsToTheCoreOnlyWhileInitialized()
        {
            // Not started: the loader must call Initialize itself before the core answers
            // anything.
            using (var h = new Host())
            {
                IClientAddInLoader loader = new ClientAddInLoader();
                // Before Initialize and again after UnInitialize every call returns E_FAIL, so the
                // loader forwards to the core only in between; the last assertion checks this
                // through the resolver interface.
                Assert.Equal(E_FAIL, loader.GetName(out _));
                Assert.Equal(0, loader.Initialize(0));
                Assert.Equal(0, loader.GetName(out string name));
                Assert.Equal("Outlook", name);
                Assert.Equal(0, loader.GetVersion(out string version));
                // The reported version is the version of the DialerCore assembly, not that of the
                // loader's caller.
                Assert.Equal(typeof(DialerCore).Assembly.GetName().Version.ToString(), version);
                Assert.Equal(0, loader.UnInitialize(0));
                Assert.Equal(E_FAIL, ((IClientResolverAddIn)loader).ResolveNumber("123", out _));
            }
        }

        /// <summary>
        /// Count goes up on Lock and down on Unlock, so zero after Dispose means each lock the
        /// loader took was released again.
        /// </summary>
        class CountingLock : IQuitLock
        {
            public int Count;
            public int Lock() => ++Count;
            public int Unlock() => --Count;
        }

        [Fact]
        public void Loader_ReleasesItsServerLockOnDispose()
        {
            var quitLock = new CountingLock();
            // Created and disposed without Initialize; the lock must still be balanced.
            new ClientAddInLoader(quitLock).Dispose();
            Assert.Equal(0, quitLock.Count);
        }

        /// <summary>
        /// A known number gives 0 and the contact's name, an unknown number gives 1 with an empty
        /// name, and an empty number gives an error code, also with an empty name.
        /// </summary>
        [Theory]
        [InlineData("+49 30 1234-56", 0, "Smith, Ann")]
        [InlineData("+49 40 5555", 1, "")]
        [InlineData("", unchecked((int)0x80070057), "")]
        public void ResolveNumber_NamesTheContactOfTheNumber(string number, int result, string expected)
        {
            using (var h = new Host().Start())
            {
                Assert.Equal(result, h.Core.ResolveNumber(number, out string name));
                Assert.Equal(expected, name);
            }
        }

        [Theory]
        [InlineData(-30, 30, 2, 30, 0)]   // busy now, free after the meeting
        [InlineData(60, 90, 0, 60, 2)]    // free now, busy from the meeting on
        public void FreeBusy_GivesTheStateNowAndTheNextOne(int startMin, int endMin, int state, int tillMin, int next)
        {
            using (var h = new Host().Start())
            {
                DateTime now = DateTime.Now;
                // Seconds are cut off so the appointment starts and ends on whole minutes; for
                // example, the first row puts a meeting from now-30 to now+30 minutes, so the
                // state is busy (2) until now+30 and free (0) after it.
                now = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);
                h.Bob.AddAppointment("Meeting", now.AddMinutes(startMin), now.AddMinutes(endMin), OlBusyStatus.olBusy);

                // The lookup is by the display name of h.Bob, in whose calendar the appointment
                // was added.
                Assert.Equal(0, h.Core.FreeBusy("Bob Mueller", out int current, out double till, out int nextState, out _));
                Assert.Equal(state, current);
                // till is an OLE Automation date, read back with FromOADate; the 1.5 minute
                // tolerance covers the time passing between setting up and asking.
                Assert.Equal(now.AddMinutes(tillMin), DateTime.FromOADate(till), TimeSpan.FromMinutes(1.5));
                Assert.Equal(next, nextState);
                Assert.Equal(E_FAIL, h.Core.FreeBusy("Nobody Known", out _, out _, out _, out _));
            }
        }

        [Fact]
        public void HasAppointment_TakesTheRunningAppointmentThatEndsFirst()
        {
            using (var h = new Host().Start())
            {
                // With no appointment in the user's own calendar the call returns 1.
                Assert.Equal(1, h.Core.HasAppointment("me", out _, out _, out _, out _));
                // Both items overlap now: the first ends in 60 minutes, the second in 20, so the
                // second must be reported along with its private flag and its busy status as the
                // type; dynamic gives late-bound access to the created items.
                dynamic longer = h.Outlook.CreateItem(OlItemType.olAppointmentItem);
                longer.Subject = "Workshop"; longer.Start = DateTime.Now.AddMinutes(-10); longer.End = DateTime.Now.AddMinutes(60); longer.Save();
                dynamic shorter = h.Outlook.CreateItem(OlItemType.olAppointmentItem);
                shorter.Subject = "Doctor"; shorter.Start = DateTime.Now.AddMinutes(-5); shorter.End = DateTime.Now.AddMinutes(20);
                shorter.BusyStatus = OlBusyStatus.olOutOfOffice; shorter.Sensitivity = OlSensitivity.olPrivate; shorter.Save();

                Assert.Equal(0, h.Core.HasAppointment("me", out double end, out bool isPrivate, out int type, out string subject));
                Assert.Equal("Doctor", subject);
                Assert.True(isPrivate);
                Assert.Equal((int)OlBusyStatus.olOutOfOffice, type);
                // end is an OLE Automation date as well and must match the shorter appointment's
                // end within a second.
                Assert.Equal((DateTime)shorter.End, DateTime.FromOADate(end), TimeSpan.FromSeconds(1));
            }
        }

        [Fact]
        public void OpenCalendar_ShowsTheCalendarOfTheRecipient_AndTheClientCountsAsRunning()
        {
            using (var h = new Host().Start())
            {
                // The short alias resolves to h.Bob, so his calendar folder is displayed; an
                // unknown name gives 1 and a blank one gives E_FAIL.
                Assert.Equal(0, h.Core.OpenCalendar("bobm"));
                Assert.Same(h.Bob.Calendar, LastShown(h));
                Assert.Equal(1, h.Core.OpenCalendar("Nobody Known"));
                Assert.Equal(E_FAIL, h.Core.OpenCalendar(" "));
                // After the core has reached Outlook, IsOfficeRunning reports it as running.
                Assert.Equal(0, h.Core.IsOfficeRunning(out bool running));
                Assert.True(running);
            }
        }

        /// <summary>
        /// Each search must resolve; only the directory user found by a spelling variant of its
        /// name is reported as an Exchange recipient.
        /// </summary>
        [Theory]
        [InlineData("Bob Müller", "Bob Mueller", "bob@example.org", true)]   // spelling variant, directory user
        [InlineData("ann@example.org", "Smith, Ann", "ann@example.org", false)] // contact's address: its FileAs
        [InlineData("+49 30 1234-56", "Smith, Ann", "ann@example.org", false)]  // a number: from the contact cache
        public void ResolveRecipient_FindsNameAndAddress(string search, string name, string mail, bool exchange)
        {
            using (var h = new Host().Start())
            {
                Assert.Equal(0, h.Core.ResolveRecipient(search, out string rName, out string rMail, out bool resolved, out bool isExchange, false));
                Assert.True(resolved);
                Assert.Equal(name, rName);
                Assert.Equal(mail, rMail);
                Assert.Equal(exchange, isExchange);
            }
        }

        /// <summary>
        /// One case per item kind; each call must display its item with the given recipient and
        /// subject filled in.
        /// </summary>
        [Theory]
        [InlineData("meeting")]
        [InlineData("task")]
        [InlineData("mail")]
        public void CreateItem_ShowsTheFilledItem(string kind)
        {
            using (var h = new Host().Start())
            {
                if (kind == "meeting")
                {
                    Assert.Equal(0, h.Core.CreateMeetingRequest("bob@example.org", "Call back", "Body"));
                    var meeting = (AppointmentItem)LastShown(h);
                    Assert.Equal(OlMeetingStatus.olMeeting, meeting.MeetingStatus);
                    Assert.True(meeting.Recipients[1].Resolved);
                    Assert.Equal("Call back", meeting.Subject);
                }
                else if (kind == "task")
                {
                    Assert.Equal(0, h.Core.CreateTaskRequest("Bob Mueller", "Offer", "Body"));
                    var task = (TaskItem)LastShown(h);
                    Assert.Equal("Bob Mueller", task.Owner);
                    Assert.Equal(1, task.Recipients.Count);
                }
                else
                {
                    Assert.Equal(0, h.Core.CreateEMail("ann@example.org", "Hello", "Body"));
                    var mail = (MailItem)LastShown(h);
                    Assert.Equal("ann@example.org", mail.To);
                    Assert.Equal("Hello", mail.Subject);
                }
                // Neither the calendar nor the tasks folder holds a new item afterwards, so the
                // created items are only displayed, not stored.
                Assert.Equal(0, h.Folder(OlDefaultFolders.olFolderCalendar).StandInItems.Count + h.Folder(OlDefaultFolders.olFolderTasks).StandInItems.Count);
            }
        }

        [Fact]
        public void ShowContact_ShowsAKnownContactAndCreatesAnUnknownOne()
        {
            using (var h = new Host().Start())
            {
                // A known number displays the existing contact object h.Ann itself.
                Assert.Equal(0, h.Core.ShowContact("+49 30 1234-56", "", false, true));
                Assert.Same(h.Ann, LastShown(h));

                // The Shown count is kept to prove that an unknown number with creation turned off
                // displays nothing and returns 1.
                int shown = h.Outlook.Shown.Count;
                Assert.Equal(1, h.Core.ShowContact("0401234", "New Caller", false, true));
                Assert.Equal(shown, h.Outlook.Shown.Count);

                // With creation turned on the unknown number yields a new contact in the contacts
                // folder; the leading 0 of "0401234" becomes +49, giving "+49401234".
                Assert.Equal(0, h.Core.ShowContact("0401234", "New Caller", true, true));
                var created = (ContactItem)LastShown(h);
                Assert.Equal("New Caller", created.FullName);
                Assert.Equal("+49401234", created.BusinessTelephoneNumber);
                Assert.Contains(created, h.Folder(OlDefaultFolders.olFolderContacts).StandInItems.List);
            }
        }

        [Fact]
        public void ShowContact_ShowsTheContactOfAKnownNameWithAnUnknownNumber()
        {
            using (var h = new Host().Start())
            {
                // The name matches h.Ann, so that contact is displayed and no contact is added,
                // although creation is turned on and the number is unknown.
                int contacts = h.Folder(OlDefaultFolders.olFolderContacts).StandInItems.Count;
                Assert.Equal(0, h.Core.ShowContact("0407777", "Smith, Ann", true, true));
                Assert.Same(h.Ann, LastShown(h));
                Assert.Equal(contacts, h.Folder(OlDefaultFolders.olFolderContacts).StandInItems.Count);
            }
        }

        /// <summary>
        /// A name fragment and a digit string both find a contact; "99920" is found in "+49 30
        /// 999-20" only once spaces and dashes are ignored, as the digits 493099920 contain it.
        /// </summary>
        [Theory]
        [InlineData("smi", "Smith, Ann", "+49 30 1234-56")]
        [InlineData("99920", "Bob Mueller", "+49 30 999-20")]
        public void FulltextSearchInContacts_FillsTheCallersCollection(string text, string name, string number)
        {
            using (var h = new Host().Start())
            {
                var results = new StandInSearchResultCollection();
                Assert.Equal(0, h.Core.FulltextSearchInContacts(text, true, results));
                Assert.Contains(results.Items, r => r.Name == name && r.Number == number);
                // A plain object in place of the result collection gives E_FAIL.
                Assert.Equal(E_FAIL, h.Core.FulltextSearchInContacts(text, true, new object()));
            }
        }

        [Fact]
        public void CreateJournalEntry_SavesAPhoneCallInTheJournal()
        {
            using (var h = new Host().Start())
            {
                // A fixed start on whole minutes, passed as an OLE Automation date, so it can be
                // compared exactly after the round trip.
                DateTime start = new DateTime(2026, 3, 4, 10, 15, 0);
                // The arguments become subject, body, duration 7 and billing information "0.12" of
                // a single saved phone call entry in the journal folder.
                Assert.Equal(0, h.Core.CreateJournalEntry("Call", "Talked", 7, "0.12", start.ToOADate(), false));
                var entry = (JournalItem)h.Folder(OlDefaultFolders.olFolderJournal).StandInItems.List.Single();
                Assert.Equal("Phone Call", entry.Type);
                Assert.Equal(7, entry.Duration);
                Assert.Equal("0.12", entry.BillingInformation);
                Assert.Equal(start, entry.Start);
                Assert.True(entry.Saved);
            }
        }

        [Fact]
        public void ContactDataPlugin_SearchesReadsAndShowsCachedContacts()
        {
            using (var h = new Host().Start())
            {
                // "Mue" matches exactly one cached entry; its ContactID is the key used by the
                // ID-based calls that follow.
                Assert.Equal(0, h.Core.SearchContacts("Mue", out object found));
                var bob = ((ContactDataEntryCollectionWrapper)found).ContactDataList.Single();
                Assert.Equal("Bob Mueller", bob.DisplayName);

                Assert.Equal(0, h.Core.GetContactByID(bob.ContactID, out object byId));
                Assert.Equal("Bob Mueller", ((IContactDataEntry)byId).DisplayName);
                // An unknown ID gives 1, not an error code.
                Assert.Equal(1, h.Core.GetContactByID("unknown", out _));

                Assert.Equal(0, h.Core.ResolveRecipientById(bob.ContactID, out string name, out string mail, out bool resolved, out bool realUser));
                Assert.True(resolved && realUser);
                Assert.Equal("Bob Mueller", name);

                Assert.Equal(0, h.Core.ShowContactEx(bob.ContactID));
                Assert.Same(h.Bob, LastShown(h));
                // Nothing is scheduled for this contact, so its free/busy state is 0 (free).
                Assert.Equal(0, h.Core.GetFreeBusyInfo(bob.ContactID, out int state, out _, out _, out _));
                Assert.Equal(0, state);
            }
        }

        [Fact]
        public void IncomingCall_ShowsTheCallersContactAndJournalsTheCall()
        {
            // The option delegate turns on journaling of external incoming calls before the core
            // starts; the first assertion proves the core sees it.
            using (var h = new Host(o => o.JournalExternalIncomingCall = true).Start())
            {
                Assert.True(h.Core.Config.JournalExternalIncomingCall);
                // Line states used here: 3 ringing displays the caller's contact, and 8 active
                // followed by 12 terminated writes the journal entry.
                h.LineManager.SetLine(1, 3 /* ringing */, "+49 30 1234-56", "", false, false);
                Assert.Same(h.Ann, LastShown(h));
                h.LineManager.SetLine(1, 8 /* active */, "+49 30 1234-56", "", false, false);
                h.LineManager.SetLine(1, 12 /* terminated */, "+49 30 1234-56", "", false, false);

                var entry = (StandInJournalItem)h.Folder(OlDefaultFolders.olFolderJournal).StandInItems.List.Single();
                // Links is one-based, so Links[1] is the first link and must point to the caller's
                // contact.
                Assert.Same(h.Ann, entry.Links[1].Item);
                Assert.Equal(1, entry.Duration);
                Assert.Equal("Incoming call", entry.Subject);
                // The body holds the caller number without spaces and dashes: "+49 30 1234-56"
                // becomes "+4930123456".
                Assert.Equal("Incoming call from '+4930123456'", entry.Body);
            }
        }

        [Fact]
        public void ContactCache_IsSavedAndServesNumbersBeforeTheClientIsReachable()
        {
            using (var h = new Host().Start())
            {
                // The cache file may lie anywhere below Host.DataHome; it is written
                // asynchronously, so the test waits until it contains the contact's name.
                string file = Directory.GetFiles(Host.DataHome, "IpPbxOutlookAccess.Cache.xml", SearchOption.AllDirectories).Single();
                Host.WaitFor(() => File.ReadAllText(file).Contains("Smith, Ann"));
                // Disposing the core and revoking the active Outlook object leaves a new core
                // without Outlook, so it can only answer from the saved cache.
                h.Core.Dispose();
                IpPbx.Client.Helpers.ComHelper.RevokeActiveObject("Outlook.Application");

                h.Core = new DialerCore();
                // The number is spelt with other spacing than the contact's, so the cache lookup
                // must also ignore separators.
                Host.WaitFor(() => h.Core.ResolveNumber("+49301234 56", out string name) == 0 && name == "Smith, Ann");
            }
        }

        [Fact]
        public void ContactAddedInTheClient_IsFoundWithoutANewPass()
        {
            using (var h = new Host().Start())
            {
                // The contact is added to the session after start, without a new pass over the
                // folders, and must be found by its number with spaces removed within the wait
                // limit of 5.
                h.Outlook.StandInSession.AddContact(c => { c.FileAs = "Late, Lisa"; c.MobileTelephoneNumber = "+49 171 2222"; });
                Host.WaitFor(() => h.Core.ResolveNumber("+491712222", out string name) == 0 && name == "Late, Lisa", 5);
            }
        }

        [Fact]
        public void OptionsChangedInTheRegistry_AreReloaded()
        {
            using (var h = new Host().Start())
            {
                Assert.True(h.Core.Config.IdentifyExternalCall);
                // Writes DWORD 0 for IdentifyExternalCall under the add-in options key in the
                // provider's hive; the running core must notice this within the wait limit of 10
                // without being restarted.
                using (RegistryKey hive = RegistryKey.OpenBaseKey(AddinOptionsProvider.RegHive, RegistryView.Default))
                using (RegistryKey key = hive.CreateSubKey(AddinOptionsProvider.GetRegKeyPathAddInOptions()))
                    key.SetValue("IdentifyExternalCall", 0, RegistryValueKind.DWord);
                Host.WaitFor(() => !h.Core.Config.IdentifyExternalCall, 10);
            }
        }

        [Fact]
        public void CompanyMainNumber_HasItsDescription()
        {
            using (var h = new Host())
            {
                // Built directly from h.Ann without starting the Host; the company main number is
                // listed with a description that ends in "(Outlook)".
                var wrapper = new ContactWrapper(h.Ann, "store");
                Assert.Contains(wrapper.Numbers, n => n.Number == "+49 30 1234-0" && n.Description == "CompanyMainTelephone (Outlook)");
            }
        }
    }
}
