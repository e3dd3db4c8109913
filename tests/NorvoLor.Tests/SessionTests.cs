/*
 * These tests run a CollaborationSession's login against a local LoginServer and check what a host
 * sees: the OnOpen and OnClose events, the session state and the invitation. StartLogin sets the
 * configuration, initializes the tool and hooks the sink to both events. It then gives the session
 * a Communicator whose callback is the session's private ProcessCallback and sends the token
 * request. The reply is handled on another thread, so each test waits for the sink's signal before
 * it asserts.
 */
using System;
using System.Reflection;
using CollaborationToolPluginInterface;
using Coligo;
using Xunit;

namespace NorvoLor.Tests
{
    public class SessionTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so TestHome.Use runs before every test.
        /// </summary>
        public SessionTests() => TestHome.Use();

        // Open() itself first reads the Windows credential store (fails under Mono); from there on the
        // session joins the communicator exactly as StartVelvodexMeeting does.
        private static ICollaborationSession StartLogin(HostSink sink, string loginUrl)
        {
            ConfigMgr.Configuration.LoginUrl = loginUrl;
            // The invitation is built from this base: with meeting ID M42 the session's
            // InvitationString is this URL followed by "meeting/M42".
            ConfigMgr.Configuration.MeetingUrl = "http://127.0.0.1:1/";
            ConfigMgr.Configuration.DeviceId = "device-1";
            ICollaborationTool tool = new CollaborationTool();
            tool.Initialize(null, null);
            var session = (CollaborationSession)tool.Session;
            session.OnOpen += sink.OnOpen;
            session.OnClose += sink.OnClose;
            var comm = new Communicator(ConfigMgr.Configuration.LoginUrl);
            // Delegate.CreateDelegate finds ProcessCallback by name, so renaming that private
            // method makes this throw ArgumentException at run time rather than fail to compile.
            comm.SetCallback((Action<Communicator.CallbackResult, Tuple<string, string>, string>)Delegate.CreateDelegate(
                typeof(Action<Communicator.CallbackResult, Tuple<string, string>, string>), session, "ProcessCallback"));
            // Placing the communicator in the private wsComm field lets later session calls, such
            // as InvitationAccepted, go through it.
            typeof(CollaborationSession).GetField("wsComm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(session, comm);
            // The request only starts the login; the result reaches the session through
            // ProcessCallback, so StartLogin returns before the session opens or closes.
            comm.GetTokenAndMeetingId(Tuple.Create("alice", "secret"), ConfigMgr.Configuration.DeviceId);
            return session;
        }

        [Fact]
        public void Login_Accepted_OpensMeetingAndAcceptedInvitationCloses()
        {
            var sink = new HostSink();
            using (var server = new LoginServer("{\"status\":\"ok\",\"token\":\"T1\",\"meetingId\":\"M42\"}"))
            {
                var session = StartLogin(sink, server.Url);
                // The ten-second bound fails the test when no event comes, instead of hanging the
                // run.
                Assert.True(sink.Raised.WaitOne(10000));
                Assert.Equal(new[] { "OnOpen" }, sink.Calls);
                Assert.Equal(SessionStates.Open, session.State);
                Assert.Contains("\"username\":\"alice\"", server.Received);
                Assert.Contains("\"deviceId\":\"device-1\"", server.Received);
                Assert.Equal("http://127.0.0.1:1/meeting/M42", session.InvitationString);
                Assert.Equal("Please connect to the following URL: http://127.0.0.1:1/meeting/M42", session.InvitationText);

                // Accepting the invitation closes the session, so OnClose follows the earlier
                // OnOpen.
                session.InvitationAccepted(0);
                Assert.Equal(SessionStates.Closed, session.State);
                Assert.Equal(new[] { "OnOpen", "OnClose" }, sink.Calls);
            }
        }

        [Fact]
        public void Login_ServerError_ClosesSession()
        {
            var sink = new HostSink();
            using (var server = new LoginServer("{\"status\":\"error\",\"message\":\"service down\"}"))
            {
                var session = StartLogin(sink, server.Url);
                Assert.True(sink.Raised.WaitOne(10000));
                // A reply with status "error" raises only OnClose; OnOpen never fires.
                Assert.Equal(new[] { "OnClose" }, sink.Calls);
                Assert.Equal(SessionStates.Closed, session.State);
            }
        }
    }
}
