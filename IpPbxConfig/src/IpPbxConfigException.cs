using System;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace IpPbxConfig
{
    /// <summary>
    /// Serializable exception.
    /// </summary>
    [Serializable]
    public class IpPbxConfigException : Exception
    {
        #region Private Members

        /// <summary>
        /// Stores the exit code.
        /// </summary>
        private ExitCode exitCode = ExitCode.Exception;

        #endregion

        #region Constructors

        /// <summary>
        /// Instantiates a default instance of exception.
        /// </summary>
        public IpPbxConfigException() : base() {}
        
        /// <summary>
        /// Instantiates a default instance of exception.
        /// </summary>
        /// <param name="exitCode">Exit code.</param>
        public IpPbxConfigException(ExitCode exitCode) : base()
        {
            // Only the constructors that take an exit code change it. All the others keep the
            // ExitCode.Exception default.
            this.exitCode = exitCode;
        }

        /// <summary>
        /// Instantiates an instance of exception.
        /// </summary>
        /// <param name="exitCode">Exit code.</param>
        /// <param name="message">Message.</param>
        public IpPbxConfigException(ExitCode exitCode, String message) : base(message)
        {
            this.exitCode = exitCode;
        }

        /// <summary>
        /// Instantiates an instance of exception.
        /// </summary>
        /// <param name="message">Message.</param>
        public IpPbxConfigException(String message) : base(message) {}

        /// <summary>
        /// Intantiates an instance of exception.
        /// </summary>
        /// <param name="message">Message.</param>
        /// <param name="innerException">Inner exception.</param>
        public IpPbxConfigException(String message, Exception innerException) : base(message, innerException) {}
        #endregion

        #region Protected Constructors

        /// <summary>
        /// Protected constructor for exception deserialization.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Stream context.</param>
        protected IpPbxConfigException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.exitCode = (ExitCode)info.GetValue("ExitCode", typeof(ExitCode));
        }
        #endregion

        #region Properties

        /// <summary>
        /// Exit Code
        /// </summary>
        public ExitCode ExitCode
        {
            // The value can still be changed after construction, for example before the exception
            // is rethrown.
            get { return this.exitCode; }
            set { this.exitCode = value; }
        }
        #endregion

        #region Protected Methods
        
        /// <summary>
        /// Serializes exception information.
        /// </summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Stream context.</param>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The base data is written first so the standard exception fields are serialized as
            // usual.
            base.GetObjectData(info, context);

            // The exit code is stored under the name "ExitCode" with its enum type, so the entry
            // carries the type along with the value.
            info.AddValue("ExitCode", this.exitCode, typeof(ExitCode));
        }
        #endregion
    }
}
