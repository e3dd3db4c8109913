/*
 * Lets configuration-data errors be caught apart from other SBaseException failures. It holds no
 * fields, so the text, the inner exception, or the message resource with arguments each go
 * straight to the base, and the protected constructor restores an instance after serialization.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>An error in the configuration data (also: unsupported client versions).</summary>
    [Serializable]
    public partial class SConfigDataException : SBaseException
    {
        public SConfigDataException(string message)
            : base(message)
        {
        }

        public SConfigDataException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SConfigDataException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        protected SConfigDataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
