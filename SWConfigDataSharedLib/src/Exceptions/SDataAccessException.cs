/*
 * Data access failure type derived from SBaseException and kept separate so handlers can catch it
 * on its own. Its constructors forward a message, a message with its cause, or a message resource
 * with arguments, and one protected constructor supports deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>A data access failure.</summary>
    [Serializable]
    public partial class SDataAccessException : SBaseException
    {
        public SDataAccessException(string message)
            : base(message)
        {
        }

        public SDataAccessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SDataAccessException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        protected SDataAccessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
