using System.Xml.XPath;

namespace IpPbxConfigurationEngine
{
    /// <summary>
    /// This is the interface that must be implemented to objects that holds information
    /// a about to be run configuration task.
    /// </summary>
    public interface ITaskConditionEvaluator
    {
        /// <summary>
        /// Gets or sets the engine.
        /// </summary>
        /// <value>The engine.</value>
        IConfigurationEngine Engine { get; set; }

        /// <summary>
        /// Evaluates the conditions.
        /// </summary>
        /// <returns>true, when the task can be run</returns>
        bool Evaluate();

        /// <summary>
        /// Load conditions.
        /// </summary>
        /// <param name="configurationElement"></param>
        void LoadConditions(IXPathNavigable configurationElement);
    }
}
