/*
 * File access failures get this SBaseException subtype. It only forwards a message, a message with
 * its inner exception, or a message resource with arguments to the base, plus the protected
 * constructor used when deserializing.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>A file access failure.</summary>
    [Serializable]
    public partial class SFileException : SBaseException
    {
        public SFileException(string message)
            : base(message)
        {
        }

        public SFileException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SFileException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        protected SFileException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
