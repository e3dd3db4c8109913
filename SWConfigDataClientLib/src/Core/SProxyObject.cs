// The product's client library (SWConfigDataClientLib), missing from the repository: written from the
// callers in ZenmeDor, ConfigurationTasks, IpPbxConfig and DirectoryHelper. A proxy calls one of the store's contracts (RenviLix's
// RenviLix.WebServices.Interfaces) at the address its LibManager builds.
using System;
using System.ServiceModel;
using SWConfigDataSharedLib.Exceptions;

namespace SWConfigDataClientLib
{
    /// <summary>
    /// Base of every proxy: the connection settings callers choose and the release of the channel.
    /// </summary>
    public class SProxyObject : IDisposable
    {
        /// <summary>
        /// How a proxy signs in, one of the endpoints the store hosts for each contract: Anonymous the
        /// endpoint without security, the Windows forms the Windows endpoint (".wnd"), UsernamePassword a
        /// Windows user name and password (".wupwd"), CDSPasswordAuthentication an IpPbx user name and
        /// password (".upwd"), UsernameToken a token issued by the store (".jwt").
        /// </summary>
        public enum AuthenticationMode
        {
            Anonymous,
            Windows,
            WindowsIntegrated,
            CurrentCredentials,
            UsernamePassword,
            CDSPasswordAuthentication,
            UsernameToken,
        }

        /// <summary>
        /// The transport: net.tcp on the store's TCP port (Tcp, NetTCP and HTTPTCP) or SOAP over https on
        /// its https port.
        /// </summary>
        public enum BaseProtocol
        {
            Tcp,
            NetTCP,
            HTTPTCP,
            Https,
        }

        internal readonly LibManager m_LibManager;

        protected SProxyObject(LibManager libManager)
        {
            m_LibManager = libManager;
        }

        /// <summary>Request timeout of this proxy in milliseconds; 0 takes the LibManager's.</summary>
        public int Timeout { get; set; }

        /// <summary>Closes the proxy's channel; the next call opens a new one.</summary>
        public virtual void FreeForReuse()
        {
        }

        public void Dispose()
        {
            FreeForReuse();
        }

        /// <summary>
        /// The exception a caller sees for a failed call: the store's own exception type (sent as
        /// TException) or, for a transport failure, an SSoapException.
        /// </summary>
        internal static Exception Translate(Exception ex)
        {
            FaultException<TException> fault = ex as FaultException<TException>;
            if (fault != null && fault.Detail != null)
            {
                Type type = string.IsNullOrEmpty(fault.Detail.ExceptionType) ? null : typeof(SBaseException).Assembly.GetType(fault.Detail.ExceptionType);
                if (type != null && typeof(SBaseException).IsAssignableFrom(type) && type.GetConstructor(new[] { typeof(string), typeof(Exception) }) != null)
                {
                    return (Exception)Activator.CreateInstance(type, fault.Detail.Message, fault);
                }
                return new SSoapException(fault.Detail.Message, fault);
            }
            // Mono reports a refused connection as the SocketException itself.
            if (ex is CommunicationException || ex is TimeoutException || ex is System.Net.Sockets.SocketException)
            {
                return new SSoapException(ex.Message, ex);
            }
            return ex;
        }
    }

    /// <summary>A proxy of the contract <typeparamref name="TContract"/>.</summary>
    public class SProxyObject<TContract> : SProxyObject where TContract : class
    {
        private TContract m_Channel;

        protected SProxyObject(LibManager libManager) : base(libManager)
        {
        }

        protected TResult Call<TResult>(Func<TContract, TResult> operation)
        {
            try
            {
                if (m_Channel == null)
                {
                    m_Channel = m_LibManager.CreateChannel<TContract>(Timeout);
                }
                return operation(m_Channel);
            }
            catch (Exception ex)
            {
                if (!(ex is FaultException))
                {
                    // A transport failure leaves the channel faulted: the next call opens a new one.
                    FreeForReuse();
                }
                Exception translated = Translate(ex);
                if (translated == ex)
                {
                    throw;
                }
                throw translated;
            }
        }

        protected void Call(Action<TContract> operation)
        {
            Call<object>(channel => { operation(channel); return null; });
        }

        public override void FreeForReuse()
        {
            ICommunicationObject channel = m_Channel as ICommunicationObject;
            m_Channel = null;
            if (channel == null)
            {
                return;
            }
            try
            {
                if (channel.State == CommunicationState.Faulted)
                {
                    channel.Abort();
                }
                else
                {
                    channel.Close();
                }
            }
            catch (Exception)
            {
                channel.Abort();
            }
        }
    }
}

namespace SWConfigDataClientLib
{
    /// <summary>A proxy of a second contract a proxy calls (a facade made of several contracts).</summary>
    internal sealed class ContractProxy<TContract> : SProxyObject<TContract> where TContract : class
    {
        internal ContractProxy(LibManager libManager) : base(libManager)
        {
        }

        internal new TResult Call<TResult>(Func<TContract, TResult> operation)
        {
            return base.Call(operation);
        }

        internal new void Call(Action<TContract> operation)
        {
            base.Call(operation);
        }
    }
}
