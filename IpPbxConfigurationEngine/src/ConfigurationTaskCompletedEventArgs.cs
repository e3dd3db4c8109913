using System;
using System.ComponentModel;

namespace IpPbxConfigurationEngine
{
    /// <summary>
    /// Provide event args for configuration task completed.
    /// </summary>
    public class ConfigurationTaskCompletedEventArgs : AsyncCompletedEventArgs
    {
        /// <summary>
        /// Unlike the base-class pattern, reading Result never rethrows the stored error.
        /// </summary>
        object result;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationTaskCompletedEventArgs"/> class.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <param name="canceled">if set to <c>true</c> [canceled].</param>
        /// <param name="userState">State of the user.</param>
        /// <param name="result">The result.</param>
        public ConfigurationTaskCompletedEventArgs(Exception error, bool canceled, object userState, object result)
            : base(error, canceled, userState)
        {
            this.result = result;
        }

        /// <summary>
        /// Gets the result.
        /// </summary>
        /// <value>The result.</value>
        public object Result
        {
            get
            {
                // Null when the task failed, because the completion handler only reads the
                // worker's result when there was no error.
                return this.result;
            }
        }
    }
}
