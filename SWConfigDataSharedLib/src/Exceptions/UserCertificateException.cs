/*
 * Wraps a certificate failure as an SBaseException. The one-argument constructor reuses the inner
 * exception's message and falls back to a fixed text when the inner exception is null; the
 * protected constructor supports deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>Creating or storing a user's certificate failed; the cause is the inner exception.</summary>
    [Serializable]
    public partial class UserCertificateException : SBaseException
    {
        public UserCertificateException(Exception innerException)
            : base(innerException == null ? "User certificate failure" : innerException.Message, innerException)
        {
        }

        public UserCertificateException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected UserCertificateException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
