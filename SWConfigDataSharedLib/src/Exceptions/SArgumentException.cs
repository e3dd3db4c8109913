/*
 * Thin exception type over SBaseException that adds no state. Each public constructor hands a
 * text, a text with its inner cause, or a message resource with its arguments straight to the
 * base, and the protected constructor rebuilds a serialized instance.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>An invalid argument from a caller.</summary>
    [Serializable]
    public partial class SArgumentException : SBaseException
    {
        public SArgumentException(string message)
            : base(message)
        {
        }

        public SArgumentException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SArgumentException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        protected SArgumentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
