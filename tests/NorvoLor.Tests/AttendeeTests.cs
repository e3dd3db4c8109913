/*
 * Connects a CollaborationAttendee whose four host events are recorded by a HostSink, and checks
 * the order in which the events are raised. Connect returns before the events arrive, so the tests
 * wait on the sink's signal until two calls are recorded. Pause and Resume are checked right after
 * their calls return.
 */
using System;
using CollaborationToolPluginInterface;
using Xunit;

namespace NorvoLor.Tests
{
    public class AttendeeTests
    {
        private static CollaborationAttendee NewAttendee(HostSink sink)
        {
            // The Attendee property is cast to the concrete class so that its events can be
            // reached.
            var attendee = (CollaborationAttendee)new CollaborationTool().Attendee;
            attendee.OnConnect += sink.OnConnect;
            attendee.OnDisconnect += sink.OnDisconnect;
            attendee.OnPause += sink.OnPause;
            attendee.OnResume += sink.OnResume;
            return attendee;
        }

        // No browser is started for anything but an absolute http(s) address.
        [Theory]
        [InlineData("meeting/M42")]
        [InlineData("file:///etc/passwd")]
        public void Connect_NonWebInvitation_ConnectsAndDisconnectsWithoutBrowser(string invitation)
        {
            var sink = new HostSink();
            ICollaborationAttendee attendee = NewAttendee(sink);

            Assert.Equal(0, attendee.Connect(invitation));
            // Each wait lasts up to 10 s. The loop ends once two calls have arrived or a wait
            // times out, and the assertion then reports whatever arrived.
            while (sink.Calls.Count < 2 && sink.Raised.WaitOne(10000)) { }
            Assert.Equal(new[] { "OnConnect", "OnDisconnect" }, sink.Calls);
            // The invitation is kept exactly as given, and the attendee is Closed after its
            // disconnect.
            Assert.Equal(invitation, attendee.InvitationString);
            Assert.Equal(SessionStates.Closed, attendee.State);
        }

        [Fact]
        public void Connect_FailingConnectHandler_StillDisconnects()
        {
            var sink = new HostSink();
            var attendee = NewAttendee(sink);
            // This handler is added after the sink's and throws; OnDisconnect must still be
            // raised.
            attendee.OnConnect += () => throw new InvalidOperationException("host failed");

            attendee.Connect("not a url");
            while (sink.Calls.Count < 2 && sink.Raised.WaitOne(10000)) { }
            Assert.Equal(new[] { "OnConnect", "OnDisconnect" }, sink.Calls);
        }

        [Fact]
        public void PauseAndResume_RaiseHostEvents()
        {
            var sink = new HostSink();
            ICollaborationAttendee attendee = NewAttendee(sink);
            attendee.Pause();
            attendee.Resume();
            // No waiting is needed here, because both events are expected as soon as the calls
            // return.
            Assert.Equal(new[] { "OnPause", "OnResume" }, sink.Calls);
        }
    }
}
