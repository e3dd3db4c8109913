using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace IpPbxConfigurationEngine
{
    /// <summary>
    /// Instantiates and run tasks
    /// </summary>
    public interface IConfigurationEngine : IDisposable
    {
        /// <summary>
        /// Occurs when progress changes in running the task queue.
        /// </summary>
        event EventHandler<QueueProgressChangedEventArgs> TaskQueueProgressChanged;

        /// <summary>
        /// Occurs when all tasks in the task queue were executed.
        /// </summary>
        event EventHandler<QueueTaskCompletedEventArgs> TaskQueueFinished;

        /// <summary>
        /// Occurs when something has been logged
        /// </summary>
        event EventHandler<LogMessageEventArgs> MessageLogged;

        /// <summary>
        /// Returns the names of the managed tasks
        /// </summary>
        IEnumerable<string> TaskNames { get; }

        /// <summary>
        /// Gets the task configuration file.
        /// </summary>
        string TaskConfigurationFile { get; }

        /// <summary>
        /// Gets the task queue.
        /// </summary>
        Queue<IConfigurationTask> TaskQueue { get; }

        /// <summary>
        /// Gets a reference to a shared dictionary of parameters that can be used
        /// by all the tasks run by this task manager.
        /// </summary>
        IDictionary<String, object> Parameters { get; }

        /// <summary>
        /// Gets a reference to a shared dictionary of command line parameters that can be used
        /// by all the tasks run by this task manager.
        /// </summary>
        IDictionary<String, object> CommandLineParameters { get; }

        /// <summary>
        /// Creates an instance of task defined in the task configuration assembly.
        /// </summary>
        /// <param name="taskName">Name of the task. Everyone of the names that TaskNames retuns can be used.</param>
        /// <returns>An instance of an object that implements the IConfigurationTask interface</returns>
        IConfigurationTask CreateTask(string taskName);

        /// <summary>
        /// Runs the task queue.
        /// </summary>
        void RunQueue();

        /// <summary>
        /// Runs the task queue.
        /// </summary>
        void RunQueue(object userStateValue);

        /// <summary>
        /// Runs the task queue (asynchronously.
        /// </summary>
        void RunQueueAsync();

        /// <summary>
        /// Runs the task queue (asynchronously.
        /// </summary>
        void RunQueueAsync(object userStateValue);

        /// <summary>
        /// Writes a log message on behalf of a task.
        /// </summary>
        /// <param name="task">The task that initiated logging</param>
        /// <param name="taskMethodName">The method name of the task that causes logging</param>
        /// <param name="eventType">Event type</param>
        /// <param name="message">The message to be logged</param>
        void LogTaskMessage(IConfigurationTask task, string taskMethodName, TraceEventType eventType, string message);

        /// <summary>
        /// Writes a log message on behalf of a task.
        /// </summary>
        /// <param name="task">The task that initiated logging</param>
        /// <param name="taskMethodName">The method name of the task that causes logging</param>
        /// <param name="eventType">Event type</param>
        /// <param name="message">The message to be logged</param>
        /// <param name="arguments">Arguments to be included in the message</param>
        void LogTaskMessage(IConfigurationTask task, string taskMethodName, TraceEventType eventType, string message, params object[] arguments);

        /// <summary>
        /// Writes a log message on behalf of a task.
        /// </summary>
        /// <param name="task">The task that initate logging</param>
        /// <param name="taskMethodName">The method name of the task that causes logging</param>
        /// <param name="eventType">Event type</param>
        /// <param name="exception">The exception to be logged</param>
        /// <param name="message">The message to be logged</param>
        void LogTaskException(IConfigurationTask task, string taskMethodName, TraceEventType eventType, Exception exception, string message);

        /// <summary>
        /// Writes a log message on behalf of a task.
        /// </summary>
        /// <param name="task">The task that initiated logging</param>
        /// <param name="taskMethodName">The method name of the task that causes logging</param>
        /// <param name="eventType">Event type</param>
        /// <param name="exception">The exception to be logged</param>
        /// <param name="message">The message to be logged</param>
        /// /// <param name="arguments">Arguments to be included in the message</param>
        void LogTaskException(IConfigurationTask task, string taskMethodName, TraceEventType eventType, Exception exception, string message, params object[] arguments);

        /// <summary>
        /// Loads the specified configuration file. The Task configuration manager
        /// uses the contents of this file to retrieve the type and parameters
        /// for its tasks.
        /// </summary>
        /// <param name="configurationFile">Name of the configuration file</param>
        /// <param name="queueTasks">
        /// false if only the global parameters and the list of the available tasks will be loaded.
        /// true for loading and queueing of tasks
        /// </param>
        void LoadTaskConfiguration(string configurationFile, bool queueTasks);

        /// <summary>
        /// Retrieves an object that implements the configuration task aplicable to the given task name.
        /// </summary>
        /// <param name="taskName">Name of the task to retrieve.</param>
        /// <returns>An object that implements the configuration task aplicable to the given task name.</returns>
        IConfigurationTask GetTask(string taskName);

        /// <summary>
        /// Checks the validity of the queued tasks.
        /// </summary>
        /// <returns>true for valid task configurations, false otherwise</returns>
        bool ValidateQueuedTaskParameter();
    }
}
