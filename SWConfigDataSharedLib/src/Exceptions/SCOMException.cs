/*
 * Carries COM server failures as their own SBaseException subtype so callers can catch them apart
 * from other failures. Its constructors forward a message, an inner exception, or a message
 * resource with arguments unchanged, and it keeps the protected serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>A failure of a COM server.</summary>
    [Serializable]
    public partial class SCOMException : SBaseException
    {
        public SCOMException(string message)
            : base(message)
        {
        }

        public SCOMException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SCOMException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        protected SCOMException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
