/*
 * Configuration error type over SBaseException with one extra flag, DatabaseError, which only the
 * constructor taking a bool sets. Every other constructor forwards to the base and leaves the flag
 * false, so a catch block can recognise a database cause only when the thrower used that
 * constructor.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>An error in the configuration (settings, database set-up).</summary>
    [Serializable]
    public partial class SConfigException : SBaseException
    {
        public SConfigException(string message)
            : base(message)
        {
        }

        public SConfigException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SConfigException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        /// <param name="databaseError">true when the cause is a database error</param>
        public SConfigException(string message, bool databaseError)
            : base(message)
        {
            DatabaseError = databaseError;
        }

        public bool DatabaseError { get; private set; }

        protected SConfigException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
