/*
 * Exercises the client controls for login, calls, CTI, audio, presence, notifications and
 * configuration against StandInLineMgrServer. Each test drives the line manager from the server
 * side with calls such as IncomingCall, RemoteAnswers or ServerDown. Login registers anna with
 * number 201 and ben with 202, and unless given null it also logs in, so most tests start as anna.
 * Calls attaches a CallControl to the line manager's events and appends each new call to created,
 * so an index in created follows creation order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IpPbx.CLMgrLib.StandIn;
using IpPbx.Client.ClMgr.Audio;
using IpPbx.Client.ClMgr.Calls;
using IpPbx.Client.ClMgr.Config;
using IpPbx.Client.ClMgr.Cti;
using IpPbx.Client.ClMgr.Login;
using IpPbx.Client.ClMgr.Notification;
using IpPbx.Client.ClMgr.Presence;
using IpPbx.Client.ViewModel.Enums;
using IpPbx.Client.ViewModel.Interfaces;
using IpPbx.Web.Model;
using Xunit;

// The line manager is one per process, as the COM server is one per desktop.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClMgr.Tests
{
    public class ClMgrTests
    {
        /// <summary>
        /// xUnit creates a new class instance for every test, so Restart runs before each test and
        /// no users, lines or calls carry over.
        /// </summary>
        readonly StandInLineMgrServer lineMgr = StandInLineMgrServer.Restart();
        readonly List<IControlCall> created = new List<IControlCall>();

        LoginControl Login(string user = "anna", string password = "secret")
        {
            lineMgr.AddUser("anna", "secret", "201");
            lineMgr.AddUser("ben", "pw", "202");
            var login = new LoginControl();
            // The four out values of ReadSettings are not needed here.
            login.ReadSettings(out _, out _, out _, out _);
            // Result blocks until the task finishes. Item1 is the success flag.
            if (user != null) Assert.True(login.RegisterByUsername(user, password, "localhost", "").Result.Item1);
            return login;
        }

        CallControl Calls()
        {
            var calls = new CallControl();
            calls.AttachToLineMgrEvents();
            calls.NewCallCreated += (s, e) => created.Add(e.ControlCall);
            return calls;
        }

        [Theory]
        [InlineData("anna", "secret", "localhost", true, "")]
        [InlineData("anna", "guess", "localhost", false, "Wrong user name or password")]
        [InlineData("anna", "secret", "pbx2", false, "Server not reachable: pbx2")]
        public void RegisterByUsername_LogsInOrReportsTheLineManagersError(string user, string pw, string server, bool ok, string text)
        {
            // With null, the users are registered but the login itself is left to the test row.
            LoginControl login = Login(null);
            int loggedIn = 0;
            login.LoggedIn += (s, e) => loggedIn++;
            Tuple<bool, string> result = login.RegisterByUsername(user, pw, server, "").Result;
            // A wrong password and an unknown server each give false with the line manager's
            // message and raise no LoggedIn event.
            Assert.Equal(Tuple.Create(ok, text), result);
            Assert.Equal(ok ? 1 : 0, loggedIn);
            Assert.Equal(ok, login.CheckLineMgrLoggedIn());
            // A successful login gives three lines on the line manager. A failed one gives none.
            Assert.Equal(ok ? 3 : 0, lineMgr.Lines.Count);
        }

        [Theory]
        [InlineData(1, "anna")]
        [InlineData(2, "anna")]
        [InlineData(0, null)]
        public void RegisterByTrusted_TakesTheUserOfTheWindowsAccount(int assigned, string expected)
        {
            LoginControl login = Login(null);
            // The first assigned users are linked to the current Windows account. With 2, both
            // anna and ben match and the test expects anna, the first. With 0, nobody matches, the
            // login fails and the user name is empty.
            lineMgr.Users.Take(assigned).ToList().ForEach(u => u.WindowsAccount = lineMgr.WindowsAccount);
            Tuple<bool, string> result = login.RegisterByTrusted("localhost", "").Result;
            Assert.Equal(expected != null, result.Item1);
            Assert.Equal(expected ?? string.Empty, login.GetCurrentUser());
            Assert.Equal(expected ?? string.Empty, login.GetIpPbxUsernameForWindowsLogin());
        }

        [Theory]
        [InlineData(false, false)]
        [InlineData(true, true)]
        public void Logout_ReleasesTheUserUnlessAnotherClientLoggedIn(bool otherClient, bool stillLoggedIn)
        {
            // In the otherClient row the test does not log in itself. Another client logs in as
            // anna and TakeOverPreviousLogin adopts that session.
            LoginControl login = Login(otherClient ? null : "anna");
            if (otherClient)
            {
                lineMgr.LoginFromOtherClient("anna");
                login.TakeOverPreviousLogin();
            }
            int loggedOut = 0;
            login.LoggedOut += (s, e) => loggedOut++;
            login.Logout();
            Assert.Equal(1, loggedOut);
            // LoggedOut is raised once in both rows, but the line manager stays logged in when the
            // session came from another client.
            Assert.Equal(stillLoggedIn, login.CheckLineMgrLoggedIn());
        }

        [Fact]
        public void LoginState_FollowsServerDownAndUp()
        {
            LoginControl login = Login();
            var events = new List<string>();
            login.LoggedIn += (s, e) => events.Add("in");
            login.LoggedOut += (s, e) => events.Add("out");
            lineMgr.ServerDown();
            Assert.True(login.IsIpPbxServerDown());
            lineMgr.ServerUp();
            Assert.False(login.IsIpPbxServerDown());
            // Server down raises LoggedOut and server up raises LoggedIn, in that order.
            Assert.Equal(new[] { "out", "in" }, events);
        }

        [Fact]
        public void Dial_CreatesAnOutgoingCallWithTheUriIdAndTheInternalNumber()
        {
            Login();
            CallControl calls = Calls();
            Assert.True(calls.Dial("202", "uri-1"));
            IControlCall call = created.Single();
            // Dialing the internal number 202 resolves the name ben, keeps the uri id, and stays
            // Alerting until the far end answers.
            Assert.Equal(("202", "ben", "uri-1", VoiceCallState.Alerting), (call.Number, call.Name, call.UriId, call.State));
            // Answers on line index 0. The call turns Talking and gets a connection start time.
            lineMgr.RemoteAnswers(0);
            Assert.Equal(VoiceCallState.Talking, call.State);
            Assert.NotNull(call.ConnectionStartTime);
            // A null number returns false.
            Assert.False(calls.Dial(null, "uri-2"));
        }

        [Fact]
        public void Dial_RemoteInquiryNumberConnectsTheVoicemail()
        {
            Login();
            CallControl calls = Calls();
            Assert.True(calls.Dial("*##10", null));
            // The call is Talking at once, with no RemoteAnswers needed.
            Assert.Equal(("Voicemail", VoiceCallState.Talking), (created.Single().Name, created.Single().State));
        }

        [Fact]
        public void Conference_JoinsTheCallsOrFailsWithOne()
        {
            Login();
            CallControl calls = Calls();
            calls.Dial("202", null);
            lineMgr.RemoteAnswers(0);
            // With only one call there is nothing to join, so Conference returns false.
            Assert.False(calls.Conference());
            lineMgr.IncomingCall("0301111", "Carl");
            // Activating the second call is what the conference needs before joining.
            created[1].Activate();
            Assert.True(calls.Conference());
            Assert.Equal(VoiceCallState.PrimaryCallOnHold, created[0].State);
            Assert.Equal(VoiceCallState.CallEnded, created[1].State);
            // After the join the first call stays as PrimaryCallOnHold, and the second ends with
            // the JoinedConference reason.
            Assert.Equal(DisconnectReason.JoinedConference, created[1].DisconnectReason);
        }

        /// <summary>
        /// The internal 202 comes back in full international form. A string of blanks comes back
        /// empty.
        /// </summary>
        [Theory]
        [InlineData("202", "+49301234202")]
        [InlineData("  ", "")]
        public void ConvertNumber_GivesTheCanonicalNumberWithoutBlanksAndBrackets(string number, string expected)
        {
            Login();
            Assert.Equal(expected, Calls().ConvertNumber(number));
        }

        /// <summary>
        /// Worked rows: +4930987654 becomes 004930987654, and with the flag set one more 0 goes in
        /// front, giving 0004930987654. The national 030987654 comes back unchanged even with the
        /// flag.
        /// </summary>
        [Theory]
        [InlineData("+4930987654", true, "0004930987654")]
        [InlineData("+4930987654", false, "004930987654")]
        [InlineData("030987654", true, "030987654")]
        public void ConvertNumberNationalFormat_PutsTheAccessPrefixInFrontOnRequest(string number, bool plap, string expected)
        {
            Login();
            Assert.Equal(expected, Calls().ConvertNumberNationalFormat(number, plap));
        }

        [Fact]
        public void CallControl_HoldActivateDtmfAndHookOn()
        {
            Login();
            Calls().Dial("202", null);
            lineMgr.RemoteAnswers(0);
            IControlCall call = created.Single();
            var removed = 0;
            call.CallRemoved += (s, e) => removed++;
            Assert.True(call.SendDtmf("12#"));
            Assert.Equal("12#", lineMgr.Lines[0].DtmfSent.ToString());
            Assert.True(call.Hold());
            Assert.Equal(VoiceCallState.Holding, call.State);
            // Holding a call that is already held returns false.
            Assert.False(call.Hold());
            Assert.True(call.Activate());
            Assert.Equal(VoiceCallState.Talking, call.State);
            Assert.True(call.HookOn());
            // Hanging up puts the dialed number in the redial list and raises CallRemoved once.
            Assert.Equal(("202", 1), (lineMgr.RedialList.Single(), removed));
        }

        [Fact]
        public void CallControl_IncomingCallIsAnsweredByHookOffOrForwarded()
        {
            Login();
            Calls();
            lineMgr.IncomingCall("0301111", "Carl");
            lineMgr.IncomingCall("0302222", "Dora");
            // The incoming national number 0301111 is reported in international form as +49301111.
            Assert.Equal(("+49301111", VoiceCallState.Ringing), (created[0].Number, created[0].State));
            Assert.True(created[0].HookOff());
            Assert.Equal(VoiceCallState.Talking, created[0].State);
            Assert.True(created[1].ForwardToVoicemail());
            Assert.Equal(("voicemail", DisconnectReason.CallDiverted), (lineMgr.Lines[1].HandedTo, created[1].DisconnectReason));
            // The first call is already talking, so forwarding it returns false.
            Assert.False(created[0].ForwardToNumber("203"));
        }

        [Fact]
        public void CallControl_TransferConnectsTheHeldCallWithTheOther()
        {
            Login();
            Calls();
            lineMgr.IncomingCall("0301111", "Carl");
            created[0].HookOff();
            created[0].Hold();
            lineMgr.IncomingCall("0302222", "Dora");
            created[1].HookOff();
            Assert.True(created[0].TransferToCall(created[1]));
            // The transfer hands each line to the other call's number, and both calls end as
            // Transferred.
            Assert.Equal(("0302222", "0301111"), (lineMgr.Lines[0].HandedTo, lineMgr.Lines[1].HandedTo));
            Assert.All(created, c => Assert.Equal(DisconnectReason.Transferred, c.DisconnectReason));
        }

        [Fact]
        public void InternalCall_KeepsItsNumberWhenTheDetailsChange()
        {
            Login();
            Calls();
            lineMgr.IncomingCall("202", "ben");
            created[0].HookOff();
            lineMgr.Notify(StandInMessage.LineDetailsChanged, 0);
            Assert.Equal("202", created[0].Number);
        }

        [Fact]
        public void Cti_PairingStatesAndMergedDeviceList()
        {
            Login();
            var cti = new CtiControl();
            var states = new List<CtiPairingState>();
            cti.CtiPairingStateChanged += (s, e) => states.Add(e.CtiPairingState);
            var settings = cti.GetCtiSettings();
            settings.ControlledNumber = "203";
            cti.SetCtiSettings(settings);
            cti.StartCtiPairing();
            lineMgr.CtiDeviceAccepts();
            // After the device accepts, pairing passes through these three states in order.
            Assert.Equal(new[] { CtiPairingState.CtiSessMasterWaiting4Ind, CtiPairingState.CtiSessMasterPairing, CtiPairingState.CtiSessMasterPaired }, states.ToArray());
            cti.StartCstaSession();
            lineMgr.AddCstaDevice("desk", "a;x-ippbx-ext=1");
            lineMgr.AddCstaDevice("desk", "a;x-ippbx-ext=2");
            lineMgr.AddCstaDevice("lab", "b");
            // Entries that differ only in the x-ippbx-ext parameter merge into one device a. The
            // list starts with an entry whose ID is empty.
            Assert.Equal(new[] { "", "a", "b" }, cti.DeviceList.Select(d => d.DeviceID));
            cti.StartCstaMonitor("b");
            Assert.Equal(CtiPairingState.CtiSessMasterPaired, cti.GetCtiPairingState());
            Assert.True(cti.IsCstaMonitorStarted);
        }

        [Fact]
        public void Audio_ModeChangesAndVolumeRange()
        {
            Login();
            var audio = new AudioControl();
            var events = new List<string>();
            audio.AudioModeChanged += (s, e) => events.Add(e.AudioModeWithVolume.AudioMode + " " + e.AudioModeWithVolume.VolumeInPercent);
            audio.InitializeConfiguration();
            audio.SetRequiredAudioMode(AudioMode.Handsfree);
            Assert.Equal(AudioMode.Handsfree, audio.GetDefaultAudioModeWithVolume().AudioMode);
            audio.SetCurrentAudioMode(AudioMode.Handset);
            audio.SetVolume(80, AudioMode.Handset);
            // 120 is out of range and ignored: it raises no event and the volume stays 80. The two
            // events come from switching to Handset at 0 and from setting 80.
            audio.SetVolume(120, AudioMode.Handset);
            Assert.Equal(new[] { "Handset 0", "Handset 80" }, events);
            Assert.Equal(80, audio.GetVolume(AudioMode.Handset));
            // Switching to Headset throws COMException.
            Assert.Throws<System.Runtime.InteropServices.COMException>(() => audio.SetCurrentAudioMode(AudioMode.Headset));
        }

        [Theory]
        [InlineData(PresenceStatus.Busy, PresenceStatus.Busy)]
        [InlineData(PresenceStatus.Away, PresenceStatus.Away)]
        [InlineData(PresenceStatus.Offline, PresenceStatus.Available)]
        public void Presence_FollowsTheOwnNameKeyState(PresenceStatus set, PresenceStatus expected)
        {
            Login();
            var presence = new PresenceControl();
            presence.AttachToLineMgrEvents();
            presence.GetInitialIpPbxPresence();
            var busy = new List<bool>();
            int manual = 0;
            presence.IpPbxBusyStateChanged += (s, e) => busy.Add(e.IsBusy);
            presence.ManualIpPbxStateChanged += (s, e) => manual++;
            presence.CurrentUserState = set;
            Assert.Equal((expected, 1), (presence.CurrentUserState, manual));
            Calls().Dial("202", null);
            // Dialing turns the state to Speaking, and the last busy event reports true.
            Assert.Equal(PresenceStatus.Speaking, presence.CurrentUserState);
            Assert.True(busy.Last());
        }

        [Fact]
        public void Notifications_ReportConfigurationAndCallListChanges()
        {
            Login();
            var notes = new NotificationControl();
            notes.InitializeConfiguration();
            var events = new List<string>();
            notes.UserConfigurationChanged += (s, e) => events.Add($"{e.IsForwardingEnabledChanged} {e.NewVoicemailsCount}");
            notes.RedialListChanged += (s, e) => events.Add("redial");
            notes.IncomingCallListChanged += (s, e) => events.Add("calls");
            lineMgr.Config.DefaultFwd = 1;
            lineMgr.Config.NumberOfNewVoicemails = 2;
            Calls().Dial("202", null);
            created[0].HookOn();
            lineMgr.IncomingCall("0301111", "Carl");
            lineMgr.RemoteHangsUp(0);
            // The forwarding change gives True with an empty voicemail count, and the voicemail
            // change gives False and 2. Hanging up the dialed call gives redial, and the far end
            // hanging up the incoming call gives calls.
            Assert.Equal(new[] { "True ", "False 2", "redial", "calls" }, events);
        }

        [Fact]
        public void ConfigMgr_StoresTheVoicemailButtonAction()
        {
            Login();
            var config = new ConfigMgr();
            config.SetVoicemailButtonAction(VoicemailButtonAction.CheckVoiceMail);
            // CheckVoiceMail is stored in the line manager's configuration as
            // DefaultCheckVoicemail set to 1.
            Assert.Equal((VoicemailButtonAction.CheckVoiceMail, 1), (config.GetVoicemailButtonAction(), lineMgr.Config.DefaultCheckVoicemail));
            config.SetVoicemailButtonAction(VoicemailButtonAction.DialVoicemailNumber);
            Assert.Equal(VoicemailButtonAction.DialVoicemailNumber, config.GetVoicemailButtonAction());
        }
    }
}
