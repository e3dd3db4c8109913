using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.XPath;

namespace IpPbxConfigurationEngine
{
    /// <summary>
    /// Interface for implementing tasks in the Task Manager.
    /// </summary>
    public interface IConfigurationTask : IDisposable
    {
        /// <summary>
        /// This event is raised, when the task has finished.
        /// </summary>
        event EventHandler<ConfigurationTaskCompletedEventArgs> TaskFinished;

        /// <summary>
        /// This event israised, when progress of the task has changed
        /// </summary>
        event EventHandler<ProgressChangedEventArgs> TaskProgressChanged;

        /// <summary>
        /// Holds parameters that are defined in the "ConfigurationParameter" element of the task xml
        /// </summary>
        IDictionary<string, object> Parameters { get; }

        /// <summary>
        /// The name of the task
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Running the task might affect other configuration tasks.
        /// The Engine property gives access to the  TaskQueue property of the
        /// ConfigurationEngine. Note: Dependencies between tasks are often implemented
        /// via values stored within the Parameter property of the ConfigurationEngine.
        /// This prevents "static" coupling of tasks.
        /// </summary>
        IConfigurationEngine Engine { get; set; }

        /// <summary>
        /// Gets or sets the next task.
        /// </summary>
        /// <value>The next task.</value>
        string NextTask { get; set; }

        /// <summary>
        /// Gets or sets the next task that needs to be done when this tsak were skipped.
        /// </summary>
        /// <value>The next task when skipped.</value>
        string NextTaskWhenSkipped { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this task is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        bool Enabled { get; set; }

        /// <summary>
        /// Holds information about every condition that needs to be checked before the task has to be executed.
        /// </summary>
        ITaskConditionEvaluator ConditionEvaluator { get; set; }

        /// <summary>
        /// Exectutes the Work method with a userStateValue.
        /// </summary>
        /// <param name="userStateValue"></param>
        void Run(object userStateValue);

        /// <summary>
        /// Runs the Work method asynchronously with a userStateValue.
        /// </summary>
        /// <param name="userStateValue"></param>
        void RunAsync(object userStateValue);

        /// <summary>
        /// Runs the Work method asynchronously.
        /// </summary>
        void RunAsync();

        /// <summary>
        /// Runs the Work method.
        /// </summary>
        void Run();

        /// <summary>
        /// Determines if an instance of a task can executed, that means running the task is alowed
        /// because all conditions for its execution are met.
        /// </summary>
        /// <returns>true, if task is runnable</returns>
        bool CanExecute();

        /// <summary>
        /// Handle loaded-Event
        /// </summary>
        void OnLoad();

        /// <summary>
        /// Validates the parameters of the task.
        /// </summary>
        /// <returns>true, if parameters are valid</returns>
        bool ValidateParameter();

        /// <summary>
        /// Populates the parameter collection.
        /// </summary>
        /// <param name="configurationElement">The configuration element.</param>
        void PopulateParameterCollection(IXPathNavigable configurationElement);

        /// <summary>
        /// Init object property for handling conditions
        /// </summary>
        /// <param name="configurationElement"></param>
        void LoadConditionEvaluator(IXPathNavigable configurationElement);
    }
}
