using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace SWConfigDataSharedLib.Exceptions
{
    /// <summary>
    /// Base of the product's exceptions. An exception built from a message id carries the id and
    /// its arguments; its text is the id's name followed by the arguments (no texts are shipped).
    /// </summary>
    [Serializable]
    public partial class SBaseException : Exception
    {
        public SBaseException()
        {
        }

        public SBaseException(string message)
            : base(message)
        {
        }

        public SBaseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public SBaseException(SMessageResources messageResource, params object[] args)
            : base(SMessageText.Format(messageResource, args))
        {
            MessageResource = messageResource;
            Arguments = args ?? new object[0];
        }

        public SBaseException(SMessageResources messageResource, Exception innerException, params object[] args)
            : base(SMessageText.Format(messageResource, args), innerException)
        {
            MessageResource = messageResource;
            Arguments = args ?? new object[0];
        }

        protected SBaseException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>The message id, when the exception was built from one.</summary>
        public SMessageResources? MessageResource { get; protected set; }

        /// <summary>The arguments of the message id.</summary>
        public object[] Arguments { get; protected set; }

        /// <summary>The message with the messages of the inner exceptions.</summary>
        public string MessageSummary
        {
            get
            {
                string summary = Message;
                for (Exception inner = InnerException; inner != null; inner = inner.InnerException)
                {
                    summary += " " + inner.Message;
                }
                return summary;
            }
        }

        /// <summary>The fault detail that carries this exception to a WCF client.</summary>
        public virtual TException CreateTException()
        {
            return TException.FromException(this);
        }
    }

    /// <summary>Text of a message id: its name, then the arguments.</summary>
    public static class SMessageText
    {
        public static string Format(SMessageResources messageResource, object[] args)
        {
            string text = messageResource.ToString();
            if (args != null && args.Length > 0)
            {
                text += ": " + string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a, CultureInfo.InvariantCulture)));
            }
            return text;
        }
    }
}
