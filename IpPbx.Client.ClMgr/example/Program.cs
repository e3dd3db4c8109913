// README example of IpPbx.Client.ClMgr: the desktop client's part, against the stand-in line manager (stubs/IpPbx.CLMgrLib).
using System;
using IpPbx.CLMgrLib.StandIn;
using IpPbx.Client.ClMgr.Audio;
using IpPbx.Client.ClMgr.Calls;
using IpPbx.Client.ClMgr.Config;
using IpPbx.Client.ClMgr.Cti;
using IpPbx.Client.ClMgr.Login;
using IpPbx.Client.ClMgr.Notification;
using IpPbx.Client.ClMgr.Presence;
using IpPbx.Client.ViewModel.Interfaces;
using IpPbx.Client.ViewModel.Model;

public static class Program
{
    public static int Main(string[] args)
    {
        // The line manager: the PBX server it reaches and two users.
        StandInLineMgrServer lineMgr = StandInLineMgrServer.Restart();
        // The server name comes from the first command-line argument when one is given; otherwise
        // it is "localhost". Any further arguments are ignored.
        lineMgr.ServerName = args.Length > 0 ? args[0] : "localhost";
        lineMgr.AddUser("anna", "secret", "201", Environment.UserName);
        lineMgr.AddUser("ben", "pw", "202");

        var login = new LoginControl();
        // The four stored settings are discarded: the later register calls get the user, password
        // and server explicitly.
        login.ReadSettings(out _, out _, out _, out _);
        // Both handlers are attached before any register call, so login and logout events raised
        // by the calls below are printed.
        login.LoggedIn += (s, e) => Console.WriteLine("login: LoggedIn event");
        login.LoggedOut += (s, e) => Console.WriteLine("login: LoggedOut event");
        // .Result blocks the calling thread until the task completes; a faulted task rethrows
        // here, wrapped in an AggregateException.
        Tuple<bool, string> wrong = login.RegisterByUsername("anna", "guess", lineMgr.ServerName, "").Result;
        Console.WriteLine($"login anna/guess: {wrong.Item1} '{wrong.Item2}'");
        Tuple<bool, string> trusted = login.RegisterByTrusted(lineMgr.ServerName, "").Result;
        Console.WriteLine($"trusted login as {Environment.UserName}: {trusted.Item1}, user {login.GetCurrentUser()} on {login.GetCurrentServer()}, {lineMgr.Lines.Count} lines");

        var presence = new PresenceControl();
        presence.AttachToLineMgrEvents();
        presence.GetInitialIpPbxPresence();
        // The handler is attached only after GetInitialIpPbxPresence returns, so a busy change
        // raised during that call is not printed.
        presence.IpPbxBusyStateChanged += (s, e) => Console.WriteLine($"presence: busy={e.IsBusy}, state {presence.CurrentUserState}");
        Console.WriteLine($"presence: {presence.CurrentUserState}");

        var calls = new CallControl();
        calls.AttachToLineMgrEvents();
        // This is written by the NewCallCreated handler, and toBen, fromCarl and the HookOn and
        // ForwardToVoicemail calls read it. If an operation raises no such event, they act on the
        // previous call, or on null before any call.
        IControlCall last = null;
        calls.NewCallCreated += (s, e) =>
        {
            last = e.ControlCall;
            Console.WriteLine($"call: new {e.VoiceCallType} call {e.ControlCall.Number} '{e.ControlCall.Name}' ({e.ControlCall.State})");
            // Each new call gets its own state handler. The sender is cast to IControlCall, so a
            // sender of another type throws InvalidCastException.
            e.ControlCall.CallStateChanged += (c, st) => Console.WriteLine($"call: {((IControlCall)c).Number} -> {st.State}");
        };
        Console.WriteLine("convert '030 987 654': " + calls.ConvertNumber("030 987 654"));
        Console.WriteLine("convert '202': " + calls.ConvertNumber("202"));
        Console.WriteLine("national '+4930987654' with prefix: " + calls.ConvertNumberNationalFormat("+4930987654", true));

        calls.Dial("202", "uri-1");
        IControlCall toBen = last;
        lineMgr.RemoteAnswers(0);
        toBen.SendDtmf("12#");
        Console.WriteLine($"dtmf sent on line 0: {lineMgr.Lines[0].DtmfSent}");
        toBen.Hold();
        lineMgr.IncomingCall("0301111", "Carl");
        IControlCall fromCarl = last;
        fromCarl.HookOff();
        Console.WriteLine("conference: " + calls.Conference());
        // This acts on whichever call the handler stored most recently, not necessarily the one
        // from Carl.
        last.HookOn();

        // The returned line index is kept to read that line's HandedTo after the forward.
        int line = lineMgr.IncomingCall("0302222", "Dora");
        last.ForwardToVoicemail();
        Console.WriteLine($"forwarded to: {lineMgr.Lines[line].HandedTo}; redial list: {string.Join(",", lineMgr.RedialList)}; call list: {string.Join(",", lineMgr.CallList)}");

        var audio = new AudioControl();
        // The handler is attached before InitializeConfiguration, so mode changes made while
        // initializing are printed too.
        audio.AudioModeChanged += (s, e) => Console.WriteLine($"audio: {e.AudioModeWithVolume.AudioMode} {e.AudioModeWithVolume.VolumeInPercent}%");
        audio.InitializeConfiguration();
        AudioModeWithVolume mode = audio.GetAudioModeWithVolume();
        Console.WriteLine($"audio: now {mode.AudioMode} {mode.VolumeInPercent}%");
        audio.SetRequiredAudioMode(AudioMode.Handsfree);
        lineMgr.UseDefaultAudioMode();
        audio.SetCurrentAudioMode(AudioMode.Handsfree);
        audio.SetVolume(80, AudioMode.Handsfree);

        var cti = new CtiControl();
        cti.CtiPairingStateChanged += (s, e) => Console.WriteLine("cti: " + e.CtiPairingState);
        CtiSettings settings = cti.GetCtiSettings();
        settings.ControlledNumber = "203";
        cti.SetCtiSettings(settings);
        cti.StartCtiPairing();
        lineMgr.CtiDeviceAccepts();

        var notifications = new NotificationControl();
        notifications.InitializeConfiguration();
        // The handler is attached after initialization, so only the two changes below can reach
        // it.
        notifications.UserConfigurationChanged += (s, e) => Console.WriteLine($"config: forwarding changed {e.IsForwardingEnabledChanged}, new voicemails {e.NewVoicemailsCount}");
        lineMgr.Config.DefaultFwd = 1;
        lineMgr.Config.NumberOfNewVoicemails = 2;

        var config = new ConfigMgr();
        config.SetVoicemailButtonAction(VoicemailButtonAction.CheckVoiceMail);
        Console.WriteLine("voicemail button: " + config.GetVoicemailButtonAction());

        lineMgr.Config.DialHotKey = 0x44;
        // The bitwise OR gives 6, a mask with two modifier flags set; the line below prints how
        // the login control reads them back.
        lineMgr.Config.DialHotKeyModifiers = 2 | 4;
        var hotKey = login.GetHotKeySettings();
        Console.WriteLine($"hot key: 0x{hotKey.Key:X} shift={hotKey.KeyModifierShift} ctrl={hotKey.KeyModifierCtrl} alt={hotKey.KeyModifierAlt}, new voicemails {login.GetNewVoicemailsCount()}");
        login.Logout();
        Console.WriteLine($"logged out: line manager logged in = {login.CheckLineMgrLoggedIn()}");
        // Main returns 0 on every path that finishes; failures show only as exceptions.
        return 0;
    }
}
