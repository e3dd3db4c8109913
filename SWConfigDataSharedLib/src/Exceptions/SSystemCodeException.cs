/*
 * Exception type for states the code must never reach, derived from SBaseException with no fields
 * of its own. A message, a message with its cause, or a message resource with arguments goes
 * straight to the base, and the protected constructor rebuilds serialized instances.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>An internal error of the product's code (a state that must not occur).</summary>
    [Serializable]
    public partial class SSystemCodeException : SBaseException
    {
        public SSystemCodeException(string message)
            : base(message)
        {
        }

        public SSystemCodeException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SSystemCodeException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        protected SSystemCodeException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
