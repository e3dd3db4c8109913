/*
 * Security failure type over SBaseException, separate from SSecurityAccessException and carrying
 * no reason code. Its constructors forward a message, a message with its cause, or a message
 * resource with arguments, and the protected one supports deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>A security failure (authentication, token, principal).</summary>
    [Serializable]
    public partial class SSecurityException : SBaseException
    {
        public SSecurityException(string message)
            : base(message)
        {
        }

        public SSecurityException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SSecurityException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        protected SSecurityException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
