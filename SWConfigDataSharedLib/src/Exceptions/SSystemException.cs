/*
 * The exception for failures below the product, built from text or a message id with an optional
 * inner exception; a constructor that takes a bool also sets DatabaseError.
 */
using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>A failure of the system below the product (database, operating system, network).</summary>
    [Serializable]
    public partial class SSystemException : SBaseException
    {
        public SSystemException(string message)
            : base(message)
        {
        }

        public SSystemException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// The message is the id's name, then the arguments joined by ", " in invariant culture:
        /// for example, arguments 5 and "x" give "Name: 5, x".
        /// </summary>
        public SSystemException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        /// <param name="databaseError">true when the cause is a database error</param>
        public SSystemException(string message, Exception innerException, bool databaseError)
            : base(message, innerException)
        {
            DatabaseError = databaseError;
        }

        /// <summary>
        /// Stays false when any of the other shown constructors builds the exception.
        /// </summary>
        public bool DatabaseError { get; private set; }

        protected SSystemException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
