using System;
using System.Net;

namespace IpPbx.Client.PlugIns.Tools
{
    /// <summary>
    /// An exception raised while a request was handled, with the response that is still open.
    /// </summary>
    public class ExceptionEventArgs : EventArgs
    {
        public ExceptionEventArgs(Exception exception, HttpListenerResponse response)
        {
            Exception = exception;
            Response = response;
        }

        public Exception Exception { get; private set; }

        public HttpListenerResponse Response { get; private set; }
    }
}
