/*
 * Separate SBaseException subtype so that installation, registry or service problems can be caught
 * on their own. It keeps no state: each public constructor forwards its message, cause, or message
 * resource with arguments, and the protected one restores serialized instances.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>A missing or wrong environment (installation, registry, service).</summary>
    [Serializable]
    public partial class SEnvironmentException : SBaseException
    {
        public SEnvironmentException(string message)
            : base(message)
        {
        }

        public SEnvironmentException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SEnvironmentException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        protected SEnvironmentException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
