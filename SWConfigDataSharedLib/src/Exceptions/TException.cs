using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>Fault detail of the WCF services: what a client learns about a server exception.</summary>
    [DataContract]
    public partial class TException
    {
        /// <summary>Full name of the exception's type.</summary>
        [DataMember]
        public string ExceptionType { get; set; }

        [DataMember]
        public string Message { get; set; }

        /// <summary>Name of the message id, when the exception has one.</summary>
        [DataMember]
        public string MessageResource { get; set; }

        /// <summary>The message id's arguments as text.</summary>
        [DataMember]
        public string[] Arguments { get; set; }

        /// <summary>The error kind of a database or access exception.</summary>
        [DataMember]
        public string ErrorCode { get; set; }

        public static TException FromException(Exception ex)
        {
            TException result = new TException();
            if (ex == null)
            {
                return result;
            }
            result.ExceptionType = ex.GetType().FullName;
            result.Message = ex.Message;
            SBaseException sEx = ex as SBaseException;
            if (sEx != null && sEx.MessageResource.HasValue)
            {
                result.MessageResource = sEx.MessageResource.Value.ToString();
                result.Arguments = Array.ConvertAll(sEx.Arguments ?? new object[0], a => a == null ? null : a.ToString());
            }
            SSecurityAccessException accessEx = ex as SSecurityAccessException;
            if (accessEx != null)
            {
                result.ErrorCode = accessEx.ErrorCode.ToString();
            }
            UserDbException dbEx = ex as UserDbException;
            if (dbEx != null)
            {
                result.ErrorCode = dbEx.ErrorCode.ToString();
            }
            return result;
        }

        public override string ToString()
        {
            return ExceptionType + ": " + Message;
        }
    }
}
