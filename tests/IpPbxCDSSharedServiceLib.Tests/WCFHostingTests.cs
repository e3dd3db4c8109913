/*
 * Hosts small echo services through WCFHosting on free local ports and calls them as a client
 * would. ContextEcho answers with the fields the message inspector placed into SServerContext, so
 * a reply shows which SOAP headers the host read. RestEcho checks the web endpoint. One test mixes
 * an endpoint that may fail to open with endpoints that must open; the other sends custom headers
 * and checks that the port stops answering after Stop.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using IpPbxCDSSharedServiceLib.Services;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using IpPbxCDSSharedServiceLib.Services.WCFUtils.Header;
using SWConfigDataSharedLib.WCFUtils;
using Xunit;

namespace IpPbxCDSSharedServiceLib.Tests
{
    [ServiceContract]
    public interface IContextEcho
    {
        [OperationContract]
        string Echo(string text);
    }

    public class ContextEcho : IContextEcho
    {
        // answers with what the message inspector put into the call's context
        public string Echo(string text)
        {
            SServerContext context = SServerContext.Current;
            // Fields with no value format as empty, so a call without headers yields the text
            // followed by four bars.
            return string.Format("{0}|{1}|{2}|{3}|{4}", text, context.ClientVersion, context.SelectedIpPbxUserName, context.AccessToken, context.CallbackAddress);
        }
    }

    [ServiceContract]
    public interface IRestEcho
    {
        [OperationContract, WebGet(UriTemplate = "echo/{text}")]
        string Echo(string text);
    }

    public class RestEcho : IRestEcho
    {
        public string Echo(string text) { return "rest:" + text; }
    }

    public class OtherEcho : IContextEcho
    {
        public string Echo(string text) { return "other:" + text; }
    }

    public class WCFHostingTests
    {
        [Fact]
        public void EndpointsThePlatformCannotOpenAreSkippedAndTheOthersOpen()
        {
            // as ConfigDataStoreService hosts them: one net.tcp port for every facade, Windows message security first (Mono's WCF
            // lacks it and throws NotImplementedException on open), then endpoints without security and a REST service
            int port = FreePort(), httpPort = FreePort();
            var windows = new WCFHosting.ServiceBindConfig(typeof(OtherEcho), typeof(IContextEcho), false, true, false, TimeSpan.FromSeconds(10))
                { AuthentificationType = WCFHosting.AuthentificationType.Windows, MachineName = "localhost" };
            var plain = new WCFHosting.ServiceBindConfig(typeof(ContextEcho), typeof(IContextEcho), false, true, false, TimeSpan.FromSeconds(10)) { MachineName = "localhost" };
            var second = new WCFHosting.ServiceBindConfig(typeof(OtherEcho), typeof(IContextEcho), false, true, false, TimeSpan.FromSeconds(10)) { MachineName = "localhost" };
            var rest = new WCFHosting.ServiceBindConfig(typeof(RestEcho), typeof(IRestEcho), WCFHosting.AuthentificationType.None, httpPort, false, "echo") { MachineName = "localhost" };
            // The base name Test becomes the first path segment of each net.tcp address, followed
            // by the implementation's class name, as the client addresses below show.
            var hosting = new WCFHosting(new[] { windows, plain, second, rest }, "Test", port, FreePort());
            hosting.Start(false);
            try
            {
                var factory = new ChannelFactory<IContextEcho>(new NetTcpBinding(SecurityMode.None),
                    new EndpointAddress(string.Format("net.tcp://localhost:{0}/Test/ContextEcho", port)));
                // The reply comes from ContextEcho with empty context fields, so the plain
                // endpoint opened even though the Windows one is listed before it.
                Assert.Equal("a||||", factory.CreateChannel().Echo("a"));
                factory.Close();
                // IsOpened is kept on each configuration object, so every endpoint reports its own
                // outcome.
                Assert.True(plain.IsOpened);
                Assert.True(rest.IsOpened);
                using (var web = new WebClient())
                {
                    // The path is the fixed prefix, then the service name echo given to the REST
                    // configuration, then the contract's echo/{text} template.
                    string answer = web.DownloadString(string.Format("http://localhost:{0}/ippbx/client/v1.0/echo/echo/b", httpPort));
                    // Contains is used rather than Equal, since the reply carries the string
                    // serialized in the response body.
                    Assert.Contains("rest:b", answer);
                }
            }
            finally
            {
                hosting.Stop();
            }
        }

        [Fact]
        public void TcpEndpointWithoutSecurityAnswersAndReadsTheSoapHeaders()
        {
            int port = FreePort();
            var config = new WCFHosting.ServiceBindConfig(typeof(ContextEcho), typeof(IContextEcho), false, true, false, TimeSpan.FromSeconds(10));
            config.MachineName = "localhost";
            var hosting = new WCFHosting(new[] { config }, "Test", port, FreePort());
            hosting.Start(false);
            try
            {
                var factory = new ChannelFactory<IContextEcho>(new NetTcpBinding(SecurityMode.None),
                    new EndpointAddress(string.Format("net.tcp://localhost:{0}/Test/ContextEcho", port)));
                IContextEcho client = factory.CreateChannel();
                string plain = client.Echo("a");
                string withHeaders;
                // Headers added inside this scope go only with the call made within it, which is
                // why the first call shows none.
                using (new OperationContextScope((IContextChannel)client))
                {
                    OperationContext.Current.OutgoingMessageHeaders.Add(new SCustomHeader(new SCustomHeaderData { ClientVersion = "7.1", SelectedIpPbxUserName = "alice", AccessToken = "tok" }));
                    // The callback address travels in a second, separate header and is read into
                    // the same context.
                    OperationContext.Current.OutgoingMessageHeaders.Add(new InterSiteCustomHeader(new InterSiteCustomHeaderData { CallbackAddress = IPAddress.Loopback }));
                    withHeaders = client.Echo("b");
                }
                factory.Close();

                Assert.Equal("a||||", plain);
                Assert.Equal("b|7.1|alice|tok|127.0.0.1", withHeaders);
            }
            finally
            {
                hosting.Stop();
            }
            // stopped: the port no longer answers (EndpointNotFoundException on .NET, SocketException on Mono)
            Exception refused = Record.Exception(() => new ChannelFactory<IContextEcho>(new NetTcpBinding(SecurityMode.None),
                new EndpointAddress(string.Format("net.tcp://localhost:{0}/Test/ContextEcho", port))).CreateChannel().Echo("c"));
            // If the call succeeded, refused is null and this check fails.
            Assert.True(refused is CommunicationException || refused is SocketException, refused?.ToString());
        }

        private static int FreePort()
        {
            // Port 0 makes the system pick a free port, which is read and then released again for
            // the host to bind.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
