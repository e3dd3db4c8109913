/*
 * Drives the desktop client's view models one after another, as their windows would: audio
 * settings, then the call list and forwarding against a loopback RestResponder reached through a
 * logged-in RestProxy, then CTI pairing, transfer and the certificate dialog. One Managers object
 * is passed for every manager interface and records what it was told in Log, which is printed and
 * cleared between sections. Dialogs that forwarding opens are answered through the managers.OnShow
 * callback, which is set before the commands that open them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using IpPbx.Client.ViewModel.Enums;
using IpPbx.Client.ViewModel.Interfaces;
using IpPbx.Client.ViewModel.Tests;
using IpPbx.Web.Client;
using IpPbx.Web.Client.Tests;
using IpPbx.Web.Model;
using Version = System.Version;

namespace IpPbx.Client.ViewModel.Example
{
    /// <summary>The desktop client's view models, driven as its windows would, against a loopback REST server.</summary>
    public static class Program
    {
        /// <summary>
        /// CallList only forwards the call manager, REST proxy and notification manager to
        /// CallListViewModel's constructor.
        /// </summary>
        private class CallList : CallListViewModel
        {
            public CallList(ICallMgr c, IRestProxy r, INotificationMgr n) : base(c, r, n) { }
        }

        public static int Main()
        {
            // CTI master mode is on with gathered state NotActive, and there is one device,
            // "dev-1", of type 1.
            var managers = new Managers { RunAsCtiMaster = true, CurrentCtiGatheredState = CtiGatheredState.NotActive,
                DeviceList = new List<Device> { new Device { DeviceID = "dev-1", DeviceName = "Desk phone", DeviceType = 1 } } };
            var audio = new AudioViewModel(managers, managers, false);
            // The first view model makes a Windows Forms control (for the screen's DPI), which puts a context on this
            // thread that only a message loop would run; there is none here, so awaits go to the thread pool.
            SynchronizationContext.SetSynchronizationContext(null);

            // After these two steps, the printed line shows the resulting volume and mode together
            // with the Log entries they caused.
            audio.OnVolumeUp.Execute(null);
            audio.AudioMode = AudioMode.Handsfree;
            Console.WriteLine("Audio: mode {0}, volume {1}%, headset available {2}; manager was told: {3}",
                audio.AudioMode, audio.VolumeInPercent, audio.IsHeadsetAvailable, string.Join(", ", managers.Log));

            using (var server = new RestResponder())
            {
                // Reset and Clear leave only the two calls added below for the call list to load.
                server.Reset();
                server.Calls.Clear();
                // Call 1 is an incoming call from 211 that was not answered two hours ago, and
                // call 2 is a connected outgoing call to 0405678 an hour ago.
                server.Calls.Add(new Call { CallId = 1, Direction = CallDirection.Incoming, State = CallState.NotAnswered, CallingNumber = "211", CalledNumber = "201", StartTime = DateTime.UtcNow.AddHours(-2) });
                server.Calls.Add(new Call { CallId = 2, Direction = CallDirection.Outgoing, State = CallState.Connected, CalledNumber = "0405678", CalledName = "Zoe", StartTime = DateTime.UtcNow.AddHours(-1) });
                // In the stored JSON, unconditional forwarding is disabled, no-reply forwarding
                // goes to 222 after 20 s, and busy calls go to voicemail.
                server.Documents["forwardingconfiguration"] = RestResponder.Json(new ForwardingConfiguration
                {
                    Unconditional = new Forwarding { State = ForwardingState.Disabled, Number = "0301111" },
                    NoReply = new Forwarding { State = ForwardingState.Enabled, Number = "222", Timeout = 20 },
                    Busy = new Forwarding { State = ForwardingState.ToVoiceMail, Number = "voicemail" }
                });
                // LogIn takes the password as a SecureString, so it is copied in one character at
                // a time.
                var password = new SecureString();
                foreach (var c in RestResponder.Password) password.AppendChar(c);
                var proxy = new RestProxy(new Version(1, 0), Platform.IpPbx, ApiType.Client);
                Console.WriteLine("REST login on 127.0.0.1:9100: {0}", proxy.LogIn("127.0.0.1:9100", "bob", password, "", false));

                var calls = new CallList(managers, proxy, managers);
                Console.WriteLine("Call list filter: {0}", string.Join(", ", calls.CallCategories));
                calls.Initialize();
                // Loading finishes in the background, so this polls every 50 ms, at most 100 times
                // (5 s), until both calls are listed. If they never arrive, whatever is there is
                // printed.
                for (var i = 0; i < 100 && calls.CallList.Count < 2; i++) Thread.Sleep(50);
                foreach (var call in calls.CallList)
                    Console.WriteLine("Call {0}: {1,-9} {2,-8} {3}", call.Call.CallId, call.CallCategory, call.Number, call.EmployeeViewModel.Employee.Name);
                calls.OnCloseCommand.Execute(null);
                // Only requests whose path contains "/viewed" are printed, which shows what
                // closing the list sent to the server.
                Console.WriteLine("On close, marked viewed: {0}", string.Join(", ", server.Requests.Where(r => r.Contains("/viewed"))));

                var forwarding = new ForwardingViewModel(managers, proxy, managers);
                forwarding.InitializeForwardingConfiguration();
                Console.WriteLine("Forwarding: busy {0} -> {1}; no reply {2} -> {3} after {4} s; unconditional {5} -> {6}",
                    forwarding.IsForwardingBusyEnabled, forwarding.ForwardToIfBusy, forwarding.IsForwardingNoReplyEnabled, forwarding.ForwardToIfNoReply,
                    forwarding.DelayIfNoReply, forwarding.IsForwardingUnconditionalEnabled, forwarding.ForwardToIfUnconditional);
                // The number dialog: the user types a number and presses OK (enabled only for a valid number).
                managers.OnShow = vm =>
                {
                    // Each typed value prints whether OK can run, and OK then submits the last
                    // value typed.
                    if (vm is ForwardToNumberViewModel number)
                    {
                        foreach (var typed in new[] { "12-34", "+41 44 123 45 67" })
                        {
                            number.Number = typed;
                            Console.WriteLine("  number dialog: '{0}' OK enabled: {1}", typed, number.OnOkCommand.CanExecute(null));
                        }
                        number.OnOkCommand.Execute(null);
                    }
                    else if (vm is ForwardDelayViewModel delay)
                    {
                        // The delays 4, 181 and 30 are tried in turn, and 30 is the one submitted.
                        foreach (var typed in new[] { "4", "181", "30" })
                        {
                            delay.Delay = typed;
                            Console.WriteLine("  delay dialog: '{0}' OK enabled: {1}", typed, delay.OnOkCommand.CanExecute(null));
                        }
                        delay.OnOkCommand.Execute(null);
                    }
                };
                // The context menu carries the screen position (200, 100). The number dialog this
                // opens is answered by OnShow above.
                forwarding.OnForwardToNumberBusyCommand.Execute(new ContextMenu { ScreenPosition = new Point(200, 100) });
                forwarding.OnDelayCommand.Execute(null);
                forwarding.OnToggleForwardUnconditionalCommand.Execute(null);
                // This prints the forwarding document as the server holds it after the three
                // commands.
                Console.WriteLine("Server now holds: {0}", server.Documents["forwardingconfiguration"]);
                proxy.LogOut();
            }

            // Clearing the log leaves only the CTI section's entries to be printed.
            managers.Log.Clear();
            var cti = new CtiViewModel(managers, managers, managers);
            cti.StartPairingCommand.Execute(null);
            managers.IsLoggedInAsCtiMaster = true;
            // Marking the session as CTI master before raising Success mimics a finished pairing.
            managers.RaiseCtiPairingStateChanged(CtiGatheredState.Success);
            Console.WriteLine("CTI: state {0}, CTI on {1}; manager was told: {2}", cti.GatheredState, cti.EnableCti, string.Join(", ", managers.Log));

            managers.Log.Clear();
            var transfer = new TransferToNumberViewModel(managers, managers) { Number = "+49 30 1234" };
            transfer.OnTransferCommand.Execute(null);
            // The first argument is null, and Selection is printed after the dialog has been
            // closed.
            var certificate = new CertificateViewModel(null, managers);
            certificate.CloseCommand.Execute(null);
            Console.WriteLine("Transfer: {0}; certificate dialog closed: {1}", string.Join(", ", managers.Log), certificate.Selection);
            return 0;
        }
    }
}
