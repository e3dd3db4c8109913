using System;
using System.ServiceModel;
using SWConfigDataSharedLib.Tracing;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>Turns exceptions into the SOAP faults the services send.</summary>
    [Serializable]
    public partial class SSoapException : SBaseException
    {
        public SSoapException(string message)
            : base(message)
        {
        }

        public SSoapException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>The fault detail for <paramref name="ex"/> (a fault's own detail is passed on).</summary>
        public static TException CreateTException(Exception ex)
        {
            FaultException<TException> fault = ex as FaultException<TException>;
            if (fault != null && fault.Detail != null)
            {
                return fault.Detail;
            }
            SBaseException sEx = ex as SBaseException;
            return sEx != null ? sEx.CreateTException() : TException.FromException(ex);
        }

        /// <summary>Traces <paramref name="ex"/> and returns the fault to throw to the client.</summary>
        public static Exception getException(Exception ex, STraceInfo trace)
        {
            if (trace != null)
            {
                trace.TraceException(ex);
            }
            if (ex is FaultException<TException>)
            {
                return ex;
            }
            return new FaultException<TException>(CreateTException(ex), ex == null ? string.Empty : ex.Message);
        }
    }

    public static class SExceptionExtensions
    {
        /// <summary>The fault detail that carries <paramref name="ex"/> to a WCF client.</summary>
        public static TException CreateTException(this Exception ex)
        {
            return SSoapException.CreateTException(ex);
        }
    }
}
