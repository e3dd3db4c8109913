/*
 * Tests the call list view model against the shared Host fixture. Each list test reads the proxy
 * first, which resets the loopback responder and logs in on first use. It then clears and seeds
 * the server's calls, builds a CallList with one Managers object as both call and notification
 * manager, and polls until the load fills CallList. Assertions read the responder's request log to
 * see which REST calls the view model made: employee searches, and the PUTs that mark calls
 * viewed. The last three tests build CallViewModel and EmployeeViewModel directly to check how
 * category, number and contact lists are derived.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using IpPbx.Client.ViewModel.Interfaces;
using IpPbx.Web.Client;
using IpPbx.Web.Model;
using Xunit;

namespace IpPbx.Client.ViewModel.Tests
{
    /// <summary>
    /// Every class in the "Host" collection gets the same Host instance, and xUnit runs them one
    /// after another, so they never share the responder or display at the same time.
    /// </summary>
    [Collection("Host")]
    public class CallListTests
    {
        private readonly Host host;

        public CallListTests(Host host) => this.host = host;

        /// <summary>The host program's call list window makes its own subclass (the constructor is protected).</summary>
        private class CallList : CallListViewModel
        {
            /// <summary>
            /// The base constructor is protected, so this pass-through is the only way a test can
            /// create the view model.
            /// </summary>
            public CallList(ICallMgr callMgr, IRestProxy restProxy, INotificationMgr notificationMgr) : base(callMgr, restProxy, notificationMgr) { }
        }

        /// <summary>
        /// Every call belongs to user 5. For an incoming call the given number and name fill the
        /// caller side, and for an outgoing call they fill the called side; the user's own side
        /// gets extension 201. The hour sets a UTC start time, which decides the list order. A
        /// non-empty viewedBy makes a call already seen.
        /// </summary>
        private static Call NewCall(int id, CallDirection direction, CallState state, string number, string name, int hour, string viewedBy = "") =>
            new Call { CallId = id, UserId = 5, Direction = direction, State = state, StartTime = new DateTime(2026, 1, 2, hour, 0, 0, DateTimeKind.Utc), ViewedBy = viewedBy,
                CallingNumber = direction == CallDirection.Incoming ? number : "201", CallingName = direction == CallDirection.Incoming ? name : "Bob",
                CalledNumber = direction == CallDirection.Outgoing ? number : "201", CalledName = direction == CallDirection.Outgoing ? name : "Bob" };

        [Fact]
        public void Initialize_LoadsNewestFirst_ResolvesUnnamedNumbers_AndCloseMarksUnviewedCalls()
        {
            // Reading Proxy calls Server.Reset, so the proxy is fetched before the calls are
            // seeded.
            var proxy = host.Proxy;
            var server = host.Server;
            server.Calls.Clear();
            // This call has no name, so the view model has to look up its number on the server.
            server.Calls.Add(NewCall(1, CallDirection.Incoming, CallState.NotAnswered, "211", null, 10));
            // Calls 2 and 3 share a number and a name. Call 2 is already viewed by the logged-in
            // user, so closing must not mark it again.
            server.Calls.Add(NewCall(2, CallDirection.Outgoing, CallState.Connected, "0405678", "Zoe", 11, "bob"));
            server.Calls.Add(NewCall(3, CallDirection.Outgoing, CallState.Connected, "0405678", "Zoe", 9));
            var managers = new Managers();
            var list = new CallList(managers, proxy, managers);

            list.Initialize();
            // Initialize hands back no task, so WaitFor polls up to 200 × 25 ms.
            Host.WaitFor(() => list.CallList.Count == 3);

            // The list is sorted newest first: hours 11, 10 and 9 give ids 2, 1, 3.
            Assert.Equal(new[] { 2, 1, 3 }, list.CallList.Select(c => c.Call.CallId));
            // An incoming call that was not answered is Missed; both outgoing calls are Outgoing
            // whatever their state.
            Assert.Equal(new[] { "Outgoing", "Missed", "Outgoing" }, list.CallList.Select(c => c.CallCategory.ToString()));
            // The name for 211 comes from the responder's employee search, not from the call.
            Assert.Equal("Emil 211", list.CallList[1].EmployeeViewModel.Employee.Name);
            // Calls with the same number reuse one employee view model, which is why EmployeeList
            // holds two entries and not three.
            Assert.Same(list.CallList[0].EmployeeViewModel, list.CallList[2].EmployeeViewModel);
            Assert.Equal(2, list.EmployeeList.Count);
            // Single also proves that the search for 211 ran exactly once.
            Assert.Single(server.Requests, r => r.StartsWith("GET employees") && r.Contains("search=211"));

            list.OnCloseCommand.Execute(null);
            // Only calls that were not yet viewed are marked on close, in list order: 2 is
            // skipped, which leaves 1 and 3.
            Assert.Equal(new[] { "1", "3" }, server.Requests.Select(r => Regex.Match(r, @"^PUT user/5/calls/(\d+)/viewed")).Where(m => m.Success).Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void LeavingASelectedCall_MarksItViewedOnce()
        {
            var proxy = host.Proxy;
            var server = host.Server;
            server.Calls.Clear();
            server.Calls.Add(NewCall(1, CallDirection.Incoming, CallState.NotAnswered, "0301", "Ann", 10));
            server.Calls.Add(NewCall(2, CallDirection.Incoming, CallState.Connected, "0302", "Tom", 11));
            var managers = new Managers();
            var list = new CallList(managers, proxy, managers);
            list.Initialize();
            Host.WaitFor(() => list.CallList.Count == 2);
            // The calls are picked by id because the list order (2 before 1) comes from the start
            // hour.
            CallViewModel missed = list.CallList.Single(c => c.Call.CallId == 1), other = list.CallList.Single(c => c.Call.CallId == 2);

            // Selecting the missed call and then leaving it marks it viewed. The second round of
            // selections must not send another PUT.
            list.SelectedCall = missed;
            list.SelectedCall = other;
            list.SelectedCall = missed;
            list.SelectedCall = other;

            Assert.True(missed.IsViewed);
            // Single fails if the second departure from call 1 sent the PUT again.
            Assert.Single(server.Requests, r => r.StartsWith("PUT user/5/calls/1/viewed"));
        }

        /// <summary>The filter offers each category once; "All calls" is AllCalls (None matches no call).</summary>
        [Fact]
        public void CallCategories_OfferEachFilterOnce()
        {
            var managers = new Managers();
            var list = new CallList(managers, host.Proxy, managers);

            // The constructor alone fills CallCategories, so no server data is needed. None is
            // left out, and AllCalls comes first.
            Assert.Equal("AllCalls Incoming Missed Outgoing Forwarded ForwardedToVoicemail", string.Join(" ", list.CallCategories));
        }

        [Fact]
        public void CallListChanged_AddsNewCalls_RemovesGoneOnes_AndTakesViewedState()
        {
            var proxy = host.Proxy;
            var server = host.Server;
            server.Calls.Clear();
            server.Calls.Add(NewCall(1, CallDirection.Outgoing, CallState.Connected, "300", "Ute", 10));
            server.Calls.Add(NewCall(2, CallDirection.Outgoing, CallState.Connected, "301", "Udo", 11));
            var managers = new Managers();
            var list = new CallList(managers, proxy, managers);
            list.Initialize();
            Host.WaitFor(() => list.CallList.Count == 2);

            // After the load, call 2 is dropped, call 1 is marked viewed on the server, and a new
            // forwarded incoming call 4 is added.
            server.Calls.RemoveAt(1);
            server.Calls[0].ViewedAt = new DateTime(2026, 1, 2, 12, 0, 0);
            server.Calls.Add(NewCall(4, CallDirection.Incoming, CallState.Forwarded, "302", "Ida", 12));
            // The list-changed event makes the view model reload without a returned task.
            managers.RaiseIncomingCallListChanged();
            // Waiting for count 2 alone would pass before the refresh, since the count is already
            // 2. Call 4 has to appear as well.
            Host.WaitFor(() => list.CallList.Any(c => c.Call.CallId == 4) && list.CallList.Count == 2);

            // The expected order shows that the refresh keeps call 1 in place and appends call 4
            // after it. It does not re-sort newest first, although call 4 starts at hour 12.
            Assert.Equal(new[] { 1, 4 }, list.CallList.Select(c => c.Call.CallId));
            // The viewed state set on the server's copy is taken over by the existing entry.
            Assert.True(list.CallList[0].IsViewed);
            Assert.Equal(CallCategory.Forwarded, list.CallList[1].CallCategory);
        }

        /// <summary>
        /// Each row gives the category and the shown number. Incoming calls show the calling number
        /// and outgoing calls the called one. A MissedCall direction with state Incoming falls into
        /// no specific category, so it reports AllCalls.
        /// </summary>
        [Theory]
        [InlineData(CallDirection.Incoming, CallState.NotAnswered, CallCategory.Missed, "0301")]
        [InlineData(CallDirection.Incoming, CallState.ForwardedToVoicemail, CallCategory.ForwardedToVoicemail, "0301")]
        [InlineData(CallDirection.Incoming, CallState.Connected, CallCategory.Incoming, "0301")]
        [InlineData(CallDirection.Outgoing, CallState.NotAnswered, CallCategory.Outgoing, "0402")]
        [InlineData(CallDirection.MissedCall, CallState.Incoming, CallCategory.AllCalls, "0301")]
        public void CallViewModel_TakesCategoryAndNumberFromDirectionAndState(CallDirection direction, CallState state, CallCategory category, string number)
        {
            // Calling and called numbers differ, so the asserted number shows which side was
            // taken.
            var call = new Call { CallId = 9, Direction = direction, State = state, CallingNumber = "0301", CalledNumber = "0402" };

            // No proxy or notification manager is needed, because these properties come from the
            // call alone.
            var model = new CallViewModel(new Managers(), null, null, call);

            Assert.Equal(category, model.CallCategory);
            Assert.Equal(number, model.Number);
        }

        [Fact]
        public void Employee_FromACall_SplitsNumbersFromMailAndCopiesANumber()
        {
            // For an incoming call, CreateEmployee takes the caller's name and number.
            var employee = EmployeeViewModel.CreateEmployee(new Call { Direction = CallDirection.Incoming, CallingNumber = "+49301234", CallingName = "Ida" });
            employee.AllEmployeeNumbers.Add(new EmployeeNumber { NumberType = EmployeeNumberType.Email, Number = "ida@example.test" });
            employee.AllEmployeeNumbers.Add(new EmployeeNumber { NumberType = EmployeeNumberType.Private, Number = "0307777" });
            var model = new EmployeeViewModel(new Managers(), employee);

            Assert.Equal("Ida", employee.Name);
            // E-mail entries are kept out of Numbers. The private number added later comes before
            // the caller's number, which is typed InternalFull.
            Assert.Equal(new[] { "Private 0307777", "InternalFull +49301234" }, model.Numbers.Select(n => n.NumberType + " " + n.Number));
            Assert.Equal("ida@example.test", model.EMails.Single().Number);

            // The copy command puts its parameter on the clipboard. This needs the X display that
            // Host provides.
            model.OnCopyCommand.Execute("0307777");
            Assert.Equal("0307777", System.Windows.Clipboard.GetText());
        }
    }
}
