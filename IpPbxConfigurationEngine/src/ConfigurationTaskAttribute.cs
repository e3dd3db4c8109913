using System;

namespace IpPbxConfigurationEngine
{
    /// <summary>
    /// This attribute tags classes which are identified as task implementations.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ConfigurationTaskAttribute : Attribute
    {
        #region public properties

        /// <summary>
        /// Gets or sets the name of the task.
        /// </summary>
        /// <value>The name of the task.</value>
        public string TaskName
        {
            // A null or empty name registers the class under its full type name. Because Inherited
            // is false, subclasses need their own attribute.
            get { return this.taskName; }
            set { this.taskName = value; }
        }
        #endregion

        #region private member

        private string taskName;

        #endregion
    }
}
