/*
 * Subtype of SBaseException for database failures, with no added members. The public constructors
 * pass their message, inner exception, or message resource and arguments to the base unchanged,
 * and the protected one is the serialization constructor.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>A database failure.</summary>
    [Serializable]
    public partial class SDatabaseException : SBaseException
    {
        public SDatabaseException(string message)
            : base(message)
        {
        }

        public SDatabaseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SDatabaseException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        protected SDatabaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
