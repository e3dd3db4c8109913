using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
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
            return string.Format("{0}|{1}|{2}|{3}|{4}", text, context.ClientVersion, context.SelectedIpPbxUserName, context.AccessToken, context.CallbackAddress);
        }
    }

    public class WCFHostingTests
    {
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
                using (new OperationContextScope((IContextChannel)client))
                {
                    OperationContext.Current.OutgoingMessageHeaders.Add(new SCustomHeader(new SCustomHeaderData { ClientVersion = "7.1", SelectedIpPbxUserName = "alice", AccessToken = "tok" }));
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
            Assert.True(refused is CommunicationException || refused is SocketException, refused?.ToString());
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
