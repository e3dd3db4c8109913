/*
 * Marks failures of the reporting data mart as their own SBaseException subtype. It has no state
 * of its own: the three public constructors forward a message, a cause, or a message resource with
 * arguments, and the protected one serves deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>A failure of the reporting data mart database.</summary>
    [Serializable]
    public partial class SDBDataMartException : SBaseException
    {
        public SDBDataMartException(string message)
            : base(message)
        {
        }

        public SDBDataMartException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SDBDataMartException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        protected SDBDataMartException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
