using System;
using System.Runtime.Serialization;

namespace IpPbx.Client.PlugIns.ContactStore.HttpServer
{
	/// <summary>
	/// HttpServer specific ContactStore exception.
	/// </summary>
    public class ContactStoreHttpServerException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ContactStoreHttpServerException"/> class.
        /// </summary>
        public ContactStoreHttpServerException() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContactStoreHttpServerException"/> class.
        /// </summary>
        /// <param name="msg">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public ContactStoreHttpServerException(string msg, Exception innerException)
            : base(msg, innerException) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContactStoreHttpServerException"/> class.
        /// </summary>
        /// <param name="msg">The message.</param>
        public ContactStoreHttpServerException(string msg)
            : base(msg) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="System.Exception"/> class with serialized data.
        /// </summary>
        /// <param name="serializationInfo">The data that is required to serialize or deserialize an object.</param>
        /// <param name="context">Describes the source and destination of a given serialized stream, and provides an additional caller-defined context.</param>
        protected ContactStoreHttpServerException(SerializationInfo serializationInfo, StreamingContext context)
            : base(serializationInfo, context) { }
    }
}
