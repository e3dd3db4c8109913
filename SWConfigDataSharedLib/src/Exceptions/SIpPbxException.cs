/*
 * Subtype of SBaseException for failures the telephony server reports. Nothing is added to the
 * base, so its constructors pass through a message, a message with its cause, or a message
 * resource with arguments, and the protected one handles deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>A failure reported by the telephony server.</summary>
    [Serializable]
    public partial class SIpPbxException : SBaseException
    {
        public SIpPbxException(string message)
            : base(message)
        {
        }

        public SIpPbxException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SIpPbxException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        protected SIpPbxException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
