using System;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>A row changed or deleted by someone else since it was read.</summary>
    [Serializable]
    public partial class SDBConcurrencyException : SBaseException
    {
        public SDBConcurrencyException(string message)
            : base(message)
        {
        }

        public SDBConcurrencyException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SDBConcurrencyException(SMessageResources messageResource, params object[] args)
            : base(messageResource, args)
        {
        }

        /// <summary>Wraps the data adapter's concurrency failure.</summary>
        public SDBConcurrencyException(Exception innerException)
            : base(innerException == null ? string.Empty : innerException.Message, innerException)
        {
        }

        /// <param name="rowDeleted">true when the row no longer exists</param>
        public SDBConcurrencyException(string message, bool rowDeleted)
            : base(message)
        {
            RowDeleted = rowDeleted;
        }

        /// <param name="rowDeleted">true when the row no longer exists</param>
        /// <param name="rowAdded">true when a row with the same key was added</param>
        public SDBConcurrencyException(string message, bool rowDeleted, bool rowAdded)
            : base(message)
        {
            RowDeleted = rowDeleted;
            RowAdded = rowAdded;
        }

        public bool RowDeleted { get; private set; }

        public bool RowAdded { get; private set; }

        protected SDBConcurrencyException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
