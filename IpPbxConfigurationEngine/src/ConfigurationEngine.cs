using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Diagnostics;
using System.ComponentModel;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace IpPbxConfigurationEngine
{
    /// <summary>
    /// Loads tasks from an XML configuration file and executes them.
    /// </summary>
    public class ConfigurationEngine : IConfigurationEngine
    {
        #region events

        /// <summary>
        /// Occurs when progress changes in running the task queue.
        /// </summary>
        public event EventHandler<QueueProgressChangedEventArgs> TaskQueueProgressChanged;

        /// <summary>
        /// Occurs when all tasks in the task queue were executed.
        /// </summary>
        public event EventHandler<QueueTaskCompletedEventArgs> TaskQueueFinished;

        /// <summary>
        /// Occurs when something needs to be logged.
        /// </summary>
        public event EventHandler<LogMessageEventArgs> MessageLogged;

        #endregion

        #region public properties

        /// <summary>
        /// Gets the names of the available tasks.
        /// </summary>
        /// <value>IEnumerable<string> containing all names of avaialable tasks</value>
        public IEnumerable<string> TaskNames
        {
            // Empty until RetrieveTaskTypesFromConfiguration or the assembly scan in CreateTask
            // has registered types. Keys are case-sensitive task Ids or type names.
            get { return taskTypes.Keys.AsEnumerable(); }
        }

        /// <summary>
        /// Gets the file name of the configuration to use.
        /// </summary>
        public string TaskConfigurationFile
        {
            get { return taskConfigurationFile; }
        }

        /// <summary>
        /// Gets the queue of tasks to run
        /// </summary>
        /// <value>The task queue.</value>
        public Queue<IConfigurationTask> TaskQueue
        {
            get { return taskQueue; }
        }

        /// <summary>
        /// Gets or sets the object that is passed to the tasks to store user data
        /// </summary>
        protected object UserState
        {
            // Set by each RunQueue or RunQueueAsync call and passed to every task's Run and to
            // each progress event.
            get;
            set;
        }

        /// <summary>
        /// Gets a reference to a shared dictionary of parameters that can be used
        /// by all the tasks run by this task manager.
        /// </summary>
        public IDictionary<String, object> Parameters
        {
            get { return parameters; }
        }

        /// <summary>
        /// Gets a reference to a shared dictionary of parameters that has been passed
        /// as parameters on the command line.
        /// </summary>
        public IDictionary<String, object> CommandLineParameters
        {
            get { return commandLineParameters; }
        }

        #endregion

        #region member variables

        /// <summary>
        /// Parameters are defined in the "GlobalParameter" element of our configuration file.
        /// They are stored in this responsitory of Named-Value pairs and are made available
        /// to all tasks that are queued.
        /// </summary>
        private readonly Dictionary<String, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// Filled by callers through CommandLineParameters. CreateTask copies these values over a
        /// task's own values, but only when a configuration document is loaded.
        /// </summary>
        private readonly Dictionary<String, object> commandLineParameters = new Dictionary<string, object>();
        private readonly Queue<IConfigurationTask> taskQueue = new Queue<IConfigurationTask>();

        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfigurationEngine"/> class.
        /// </summary>
        public ConfigurationEngine()
        {
        }

        #endregion

        #region public methods

        /// <summary>
        /// Disposes the <see cref="ConfigurationEngine"/> object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Instantiates a configuration task given by its name.
        /// </summary>
        /// <param name="taskName">Name of the task to instantiate. Must be defines in the "Task" element of the configuration file</param>
        /// <returns>An instance of a task configured with the required parameters</returns>
        public IConfigurationTask CreateTask(string taskName)
        {
            // The assembly scan runs only while no type is registered. Once the configuration file
            // has registered any task type, types known only by their ConfigurationTask attribute
            // are not found here.
            if (taskTypes.Count == 0)
            {
                RetrieveLoadedTaskTypes();
            }

            if (TaskNames.Contains(taskName))
            {
                // The registered type must derive from BaseConfigurationTask and have a public
                // parameterless constructor, otherwise Activator or this cast throws.
                var task = (BaseConfigurationTask)Activator.CreateInstance(taskTypes[taskName]);
                task.Engine = this;
                task.Name = taskName;
                // The order sets precedence: global parameters first, then the task's own Task
                // element, then command line values. These are assigned by indexer and so replace
                // any earlier value with the same key.
                foreach (var keyValuePair in Parameters)
                {
                    task.Parameters.Add(keyValuePair);
                }

                // Without a loaded document the task gets only the global parameters. No Task
                // element values or command line values are applied, and LoadConditionEvaluator is
                // not called.
                if (this.taskConfigurationDocument != null)
                {
                    var namespaceManager = new XmlNamespaceManager(new NameTable());
                    namespaceManager.AddNamespace("def", "http://www.oblero.de/schemas/2008/IpPbxConfiguration");

                    var xpath = string.Format(CultureInfo.InvariantCulture, "/def:IpPbxConfiguration/def:Task[@Id=\"{0}\"]", taskName);
                    // Null when no Task element has this Id, as for a type found only by the
                    // assembly scan; such a task gets no Task element values and no conditions.
                    // With duplicate Ids the first element is used for every instance.
                    var node = this.taskConfigurationDocument.SelectSingleNode(xpath, namespaceManager);

                    if (node != null)
                        task.PopulateParameterCollection(node);

                    foreach (var pair in CommandLineParameters)
                    {
                        task.Parameters[pair.Key] = pair.Value;
                    }

                    if (node != null)
                        task.LoadConditionEvaluator(node);
                }

                return task;
            }

            return null;
        }

        /// <summary>
        /// Runs the queued tasks sequentially.
        /// </summary>
        /// <param name="userStateValue">An state value that is passed to all tasks</param>
        public void RunQueue(object userStateValue)
        {
            // TaskQueueFinished is raised below only when DoWork returns. An exception from a task
            // propagates to the caller and no finished event is raised.
            this.UserState = userStateValue;
            var result = DoWork();

            if (result)
            {
                EventHandler<QueueTaskCompletedEventArgs> handler = TaskQueueFinished;
                if (handler != null)
                {
                    // LastTask is the last queued task, which need not have run if a NextTask jump
                    // skipped it. Result is null on this path.
                    handler(this, new QueueTaskCompletedEventArgs(TaskQueue.LastOrDefault(), null, false, userStateValue, null));
                }
            }
        }

        /// <summary>
        /// Runs the queued tasks sequentially.
        /// </summary>
        public void RunQueue()
        {
            RunQueue(null);
        }

        /// <summary>
        /// Runs the queued tasks asynchronously.
        /// </summary>
        public void RunQueueAsync()
        {
            RunQueueAsync(null);
        }

        /// <summary>
        /// Runs the queued tasks asynchronously.
        /// </summary>
        public void RunQueueAsync(object userStateValue)
        {
            this.UserState = userStateValue;
            // The worker's DoWork calls event handlers directly, so progress and log events fire
            // on a thread-pool thread. Only TaskQueueFinished comes through RunWorkerCompleted,
            // which BackgroundWorker raises on the synchronization context current at
            // RunWorkerAsync.
            this.backgroundWorker = new BackgroundWorker();
            this.backgroundWorker.DoWork += BackgroundWorker_DoWork;
            this.backgroundWorker.RunWorkerCompleted += BackgroundWorker_RunWorkerCompleted;

            // BackgroundWorker_DoWork does not read this argument; tasks get UserState, set above.
            this.backgroundWorker.RunWorkerAsync(userStateValue);
        }

        /// <summary>
        /// Loads the tasks for the configuration engine from the given xml file.
        /// </summary>
        /// <param name="configurationFile">Name of the configuration file</param>
        /// <param name="queueTasks">Should the tasks in the specified configuration file be queued for execution after reading it?</param>
        public void LoadTaskConfiguration(string configurationFile, bool queueTasks)
        {
            LogMessage(TraceEventType.Verbose, "Loading {0}", configurationFile);

            try
            {
                var readerSettings = new XmlReaderSettings();
#pragma warning disable 612
                // Schema checking is done.
                readerSettings.DtdProcessing = DtdProcessing.Parse;
#pragma warning restore 612
                // With no resolver, a DTD inside the file is parsed, but nothing it references
                // outside the file is fetched.
                readerSettings.XmlResolver = null;
                readerSettings.ValidationType = ValidationType.Schema;
                // The handler rethrows, so any reported validation event, warnings included,
                // aborts the load. That exception is not an IOException and passes the catch
                // below.
                readerSettings.ValidationEventHandler += OnConfigFileValidationError;

                // Schemas come from the directory of this assembly, not from the working
                // directory. Every .xsd file there is added, and each must have an xs:schema root,
                // or schemaNode is null.
                var assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                var namespaceMgr = new XmlNamespaceManager(new NameTable());
                namespaceMgr.AddNamespace("xs", "http://www.w3.org/2001/XMLSchema");

                foreach (var file in Directory.GetFiles(assemblyPath, "*.xsd"))
                {
                    var xmlDoc = new XPathDocument(file);
                    var nav = xmlDoc.CreateNavigator();

                    var schemaNode = nav.SelectSingleNode("xs:schema", namespaceMgr);
                    var schemaNamespaceName = schemaNode.GetAttribute("targetNamespace", string.Empty);

                    readerSettings.Schemas.Add(schemaNamespaceName, file);
                }

                // A missing file raises FileNotFoundException, which is an IOException and is
                // handled below. XML and schema errors propagate without that handling.
                using (var reader = XmlReader.Create(configurationFile, readerSettings))
                {
                    taskConfigurationDocument = new XmlDocument();
                    taskConfigurationDocument.Load(reader);

                    // Set only after Load succeeds; the later steps return early while it is
                    // empty.
                    taskConfigurationFile = configurationFile;
                }

                // Global parameters must be loaded before any task is created, because CreateTask
                // copies Parameters into each task at that moment. A repeated name throws,
                // including a name left from an earlier load on this engine.
                LoadGlobalParameter();
                // Task types from the file must be registered before queueing, because the queue
                // takes only Ids found in TaskNames.
                RetrieveTaskTypesFromConfiguration();

                if (queueTasks)
                {
                    PopulateTaskQueueFromConfiguration();
                }
            }
            catch (IOException ioe)
            {
                // Only I/O failures are logged here. The exception is then rethrown unchanged.
                LogMessage(TraceEventType.Error, "Error loading configuration file: {0}", ioe.ToString());
                if (ioe.InnerException != null)
                {
                    LogMessage(TraceEventType.Error, ioe.InnerException.ToString());
                }
                throw;
            }
        }

        #endregion

        #region static methods

        /// <summary>
        /// This method checks, if a parameter is identified as a password. In this case, the return value is an obfuscated
        /// version of the given value. Other parameters will remain unchanged.
        /// </summary>
        /// <param name="valueToCheck">The value to check. Must contain the string "Password" if this value is identified as a password</param>
        /// <param name="valueToObfuscate">The value to obfuscate.</param>
        /// <returns>Either value in clear text or an obfuscated version, if the password matches the criteria.</returns>
        internal static String IdentifyAndObfuscatePasswordString(string valueToCheck, string valueToObfuscate)
        {
            // Case-insensitive substring match on the name; the masked value keeps its length.
            // Example: "DbPassword" with "secret" gives "******", while "UserName" with "admin"
            // gives "admin".
            if (!valueToCheck.ToUpperInvariant().Contains("PASSWORD"))
            {
                return valueToObfuscate;
            }

            return new string('*', valueToObfuscate.Length);
        }

        private static string GetMethodName(int skipFrames)
        {
            // Frame 0 is this method, so skipFrames + 1 skips it as well. Example: LogMessage
            // calls GetMethodName(1) and gets the name of the method that called LogMessage. JIT
            // inlining can shift these frames.
            return new StackTrace(true).GetFrame(skipFrames + 1).GetMethod().Name;
        }

        #endregion

        #region protected methods

        /// <summary>
        /// releases managed resources
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing. Queued tasks, though IDisposable, are not disposed here.
            if (disposed)
                return;

            if (disposing)
            {
                if (this.backgroundWorker != null)
                    this.backgroundWorker.Dispose();
            }
            disposed = true;
        }

        #endregion

        #region private event handlers

        private void OnConfigFileValidationError(object sender, ValidationEventArgs e)
        {
            LogMessage(TraceEventType.Error, "configuration file validation error: {0},{1},{2}", e.Message, e.Exception, e.Severity);
            // Throwing out of the handler stops XmlDocument.Load at the first reported event.
            throw e.Exception;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Reads the parameters of the "GlobalParameter" element into the shared parameter dictionary.
        /// </summary>
        private void LoadGlobalParameter()
        {
            LogMessage(TraceEventType.Information, "Start...");

            var namespaceMgr = new XmlNamespaceManager(new NameTable());
            namespaceMgr.AddNamespace("def", "http://www.oblero.de/schemas/2008/IpPbxConfiguration");
            var xpath = "/def:IpPbxConfiguration/def:GlobalParameter/def:Parameter";

            // Matches only Parameter children of GlobalParameter in the configuration namespace.
            // An absent GlobalParameter element yields zero nodes.
            var parameterNodes = taskConfigurationDocument.SelectNodes(xpath, namespaceMgr);
            LogMessage(TraceEventType.Information, "Found {0} global parameter.", parameterNodes.Count);

            foreach (XmlNode parameterNode in parameterNodes)
            {
                // A Parameter without a Name attribute throws NullReferenceException. Values are
                // stored as strings taken from the element text.
                var name = parameterNode.Attributes["Name"].Value;
                var value = parameterNode.InnerText;

                // Add throws ArgumentException on a duplicate name; keys compare case-sensitively.
                // Password-like values are masked only in the log.
                Parameters.Add(name, value);
                LogMessage(TraceEventType.Information, "Globalparameter: {0} = {1}", name, IdentifyAndObfuscatePasswordString(name, value));
            }

            LogMessage(TraceEventType.Information, "Done.");
        }

        private void RetrieveLoadedTaskTypes()
        {
            // The executing assembly is scanned first, so its tasks win name clashes.
            // GetAssemblies lists it again, and ContainsKey skips those repeats.
            FindTaskTypes(Assembly.GetExecutingAssembly());

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                FindTaskTypes(assembly);
            }
        }

        private void FindTaskTypes(Assembly assembly)
        {
            try
            {
                // GetTypes throws before returning anything if a type cannot be loaded, so that
                // whole assembly contributes no task types.
                foreach (var type in assembly.GetTypes())
                {
                    // With inherit set to false, a subclass of a tagged class is registered only
                    // if it carries the attribute itself.
                    object[] attributes = type.GetCustomAttributes(typeof(ConfigurationTaskAttribute), false);
                    if (attributes.Length > 0)
                    {
                        string name = ((ConfigurationTaskAttribute)attributes[0]).TaskName;
                        if (string.IsNullOrEmpty(name))
                        {
                            name = type.FullName;
                        }

                        // The first registration wins. A later type with the same name is ignored
                        // without a log entry.
                        if (!taskTypes.ContainsKey(name))
                        {
                            taskTypes.Add(name, type);
                        }
                    }
                }
            }
            catch (ReflectionTypeLoadException)
            {
            }
        }

        private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EventHandler<QueueTaskCompletedEventArgs> handler = TaskQueueFinished;
            if (handler != null)
            {
                object result = null;
                // Reading e.Result when Error is set throws TargetInvocationException, so it is
                // read only on success.
                if (e.Error == null)
                {
                    result = e.Result;
                }

                // Unlike RunQueue, this path raises TaskQueueFinished after a failure too, with
                // the error set and LastTask as the task that was running.
                handler(this, new QueueTaskCompletedEventArgs(
                        this.currentTask,
                        e.Error,
                        e.Cancelled,
                        this.UserState,
                        result));
            }
        }

        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // The return value is discarded and e.Result is never set, so Result in
            // TaskQueueFinished stays null.
            DoWork();
        }

        private void RetrieveTaskTypesFromConfiguration()
        {
            // There is nothing to read until a configuration has loaded.
            if (string.IsNullOrEmpty(taskConfigurationFile))
                return;

            var namespaceMgr = new XmlNamespaceManager(new NameTable());
            namespaceMgr.AddNamespace("def", "http://www.oblero.de/schemas/2008/IpPbxConfiguration");
            var xpath = "/def:IpPbxConfiguration/def:Task";

            var taskNodes = taskConfigurationDocument.SelectNodes(xpath, namespaceMgr);


            // read all task-to-type-bindings that are defined in the configuration xml
            foreach (XmlNode node in taskNodes)
            {
                // Id and Type attributes are required; a missing one throws
                // NullReferenceException.
                var id = node.Attributes["Id"].Value;
                var typeName = node.Attributes["Type"].Value;

                try
                {
                    // A type name without an assembly part is looked up only in the executing
                    // assembly and mscorlib. A null result aborts the whole load with
                    // TypeLoadException.
                    var type = Type.GetType(typeName);
                    if (type != null)
                    {
                        var attributes = type.GetCustomAttributes(typeof(ConfigurationTaskAttribute), false);

                        // A type without the attribute is ignored silently, and a repeated Id
                        // keeps the first type.
                        if (attributes.Length > 0 && !taskTypes.ContainsKey(id))
                        {
                            taskTypes.Add(id, type);
                        }
                    }
                    else
                    {
                        LogMessage(TraceEventType.Error, "Type not found {0}", typeName);
                        throw new TypeLoadException("Type " + typeName + " not found");
                    }
                }
                catch (FileNotFoundException fnf)
                {
                    // A FileNotFoundException is tolerated. The Id stays unregistered, so its Task
                    // element is later left out of the queue.
                    LogMessage(TraceEventType.Warning, "Could not load type '{0}':{1}", typeName, fnf.ToString());
                }
            }
        }

        /// <summary>
        /// Add all tasks that were defined in the task configuration file to the task queue.
        /// </summary>
        private void PopulateTaskQueueFromConfiguration()
        {
            if (string.IsNullOrEmpty(taskConfigurationFile))
                return;

            var namespaceMgr = new XmlNamespaceManager(new NameTable());
            namespaceMgr.AddNamespace("def", "http://www.oblero.de/schemas/2008/IpPbxConfiguration");
            var xpath = "/def:IpPbxConfiguration/def:Task";

            var taskNodes = taskConfigurationDocument.SelectNodes(xpath, namespaceMgr);

            // Queue order is the document order of the Task elements. DoWork only moves forward,
            // so NextTask can jump only to a later task.
            foreach (XmlNode taskNode in taskNodes)
            {
                var id = taskNode.Attributes["Id"].Value;
                // Task elements whose Id has no registered type are skipped without a log entry.
                if (TaskNames.Contains(id))
                {
                    var task = CreateTask(id);

                    var nextTaskAttribute = taskNode.Attributes["NextTask"];
                    if (nextTaskAttribute != null)
                    {
                        var value = nextTaskAttribute.Value;
                        // An empty attribute counts as absent and leaves the task's own value.
                        if (!string.IsNullOrEmpty(value))
                        {
                            task.NextTask = value;
                        }
                    }

                    var nextTaskWhenSkippedAttribute = taskNode.Attributes["NextTaskWhenSkipped"];
                    if (nextTaskWhenSkippedAttribute != null)
                    {
                        var value = nextTaskWhenSkippedAttribute.Value;
                        if (!string.IsNullOrEmpty(value))
                        {
                            task.NextTaskWhenSkipped = value;
                        }
                    }

                    // Accepts true or false in any case, else an integer where only 1 enables;
                    // anything else disables with warnings. Example: "True" and "1" enable, "2"
                    // and "yes" disable. A number outside Int32 range throws OverflowException,
                    // which is not caught. Without the attribute the task keeps its own default.
                    var enabledAttribute = taskNode.Attributes["Enabled"];
                    if (enabledAttribute != null)
                    {
                        bool? isEnabled = null;
                        try
                        {
                            isEnabled = bool.Parse(enabledAttribute.Value);
                        }
                        catch (FormatException)
                        {
                            LogMessage(TraceEventType.Warning, $"Enabled attribute of task {task.Name} is not of type boolean.");
                        }

                        if (!isEnabled.HasValue)
                        {
                            try
                            {
                                isEnabled = int.Parse(enabledAttribute.Value, CultureInfo.InvariantCulture) == 1;
                            }
                            catch (FormatException)
                            {
                                LogMessage(TraceEventType.Warning, $"Enabled attribute of task {task.Name} is not of type integer.");
                            }
                        }

                        task.Enabled = isEnabled.HasValue ? isEnabled.Value : false;
                    }

                    // OnLoad runs after NextTask, NextTaskWhenSkipped and Enabled are set, and
                    // before enqueueing.
                    task.OnLoad();
                    taskQueue.Enqueue(task);
                }
            }
        }
        #endregion

        #region logging functions

        /// <summary>
        /// Chosen when no arguments are given, so braces in message are kept literally.
        /// </summary>
        private void LogMessage(TraceEventType eventType, string message)
        {
            LogMessage(ConfigurationEngine.GetMethodName(1), eventType, message, null);
        }

        /// <summary>
        /// With arguments the message is a format string. Literal braces must be doubled, or
        /// string.Format throws FormatException.
        /// </summary>
        private void LogMessage(TraceEventType eventType, string message, params object[] arguments)
        {
            LogMessage(ConfigurationEngine.GetMethodName(1), eventType, message, arguments);
        }

        /// <summary>
        /// Callers compute methodName before this check, so the stack walk runs even without
        /// subscribers.
        /// </summary>
        private void LogMessage(string methodName, TraceEventType eventType, string message, object[] arguments)
        {
            if (MessageLogged != null)
            {
                LogMessageEventArgs args = new LogMessageEventArgs();
                args.TraceEventType = eventType;
                args.MethodName = methodName;
                if (arguments != null)
                {
                    args.Message = string.Format(CultureInfo.InvariantCulture, message, arguments);
                }
                else
                {
                    args.Message = message;
                }
                MessageLogged(this, args);
            }

        }

        /// <summary>
        /// MethodName is empty for these entries; only ex.Message and the exception itself are
        /// passed on.
        /// </summary>
        private void LogMessage(TraceEventType eventType, Exception ex)
        {
            if (MessageLogged != null)
            {
                LogMessageEventArgs args = new LogMessageEventArgs();
                args.TraceEventType = eventType;
                args.MethodName = string.Empty;
                args.Message = ex.Message;
                args.Exception = ex;

                MessageLogged(this, args);
            }
        }

        public void LogTaskMessage(IConfigurationTask task, string taskMethodName, TraceEventType eventType, string message)
        {
            // The null becomes the arguments array itself, so the message is used unformatted.
            LogTaskMessage(task, taskMethodName, eventType, message, null);
        }

        public void LogTaskMessage(IConfigurationTask task, string taskMethodName, TraceEventType eventType, string message, params object[] arguments)
        {
            if (MessageLogged != null)
            {
                LogMessageEventArgs args = new LogMessageEventArgs();
                args.TraceEventType = eventType;
                // GetMethodName(0) names the caller of GetMethodName, which is this method.
                // MethodName is therefore "LogTaskMessage", and the task's method appears as a
                // prefix in Message instead.
                args.MethodName = ConfigurationEngine.GetMethodName(0);
                if (arguments != null)
                {
                    args.Message = string.Format(CultureInfo.InvariantCulture, message, arguments);
                }
                else
                {
                    args.Message = message;
                }
                // Example: taskMethodName "Run" with message "done" gives "Run: done".
                args.Message = string.Format(CultureInfo.InvariantCulture, "{0}: {1}", taskMethodName, args.Message);
                MessageLogged(this, args);
            }

        }

        public void LogTaskException(IConfigurationTask task, string taskMethodName, TraceEventType eventType, Exception exception, string message)
        {
            LogTaskException(task, taskMethodName, eventType, exception, message, null);
        }

        public void LogTaskException(IConfigurationTask task, string taskMethodName, TraceEventType eventType, Exception exception, string message, params object[] arguments)
        {
            if (MessageLogged != null)
            {
                LogMessageEventArgs args = new LogMessageEventArgs();
                args.TraceEventType = eventType;
                // As in LogTaskMessage, MethodName holds this method's own name.
                args.MethodName = ConfigurationEngine.GetMethodName(0);
                if (arguments != null)
                {
                    args.Message = string.Format(CultureInfo.InvariantCulture, message, arguments);
                }
                else
                {
                    args.Message = message;
                }
                args.Message = string.Format(CultureInfo.InvariantCulture, "{0}: {1}", taskMethodName, args.Message);

                args.Exception = exception;

                MessageLogged(this, args);
            }

        }

        #endregion

        #region internal methods

        /// <summary>
        /// Iterates without dequeuing, so the queue can be run again; each run starts at the first
        /// task, whatever jump target the previous run left.
        /// </summary>
        internal bool DoWork()
        {
            LogMessage(TraceEventType.Information, "Start running tasks...");
            nextTaskToExecute = null;
            int i = 1;

            foreach (var task in this.TaskQueue)
            {
                // While a target name is set, each task with another name is reported as skipped;
                // names compare ordinally and case-sensitively. If the target is earlier in the
                // queue or absent, all remaining tasks are skipped and the run still returns true.
                if (!string.IsNullOrEmpty(nextTaskToExecute) && string.Compare(task.Name, nextTaskToExecute, StringComparison.Ordinal) != 0)
                {
                    // Integer percentage of tasks passed, skipped ones included. Example: 3 tasks
                    // give 33, 66, 100. An empty queue never reaches this division.
                    ReportProgress(task, i++ * 100 / TaskQueue.Count, UserState, true);
                    continue;
                }

                currentTask = task;
                try
                {
                    bool isSkipped = false;
                    LogMessage(TraceEventType.Verbose, "Run queued task: {0}", task.Name);

                    // When CanExecute is false, the task is skipped without parameter validation
                    // and the run follows NextTaskWhenSkipped.
                    if (task.CanExecute())
                    {
                        if (task.ValidateParameter() == false)
                        {
                            // Thrown into the catch below, which logs and rethrows, so a failed
                            // validation stops the whole queue.
                            throw new ArgumentException(
                                    string.Format(CultureInfo.InvariantCulture, "Task {0} parameter validation failed. Abort", task.Name));
                        }

                        LogMessage(TraceEventType.Verbose, "Task is runnable. Run it.");
                        task.Run(UserState);
                        LogMessage(TraceEventType.Verbose, "Task completed.");
                        // A null or empty NextTask clears the target, so the next task in order
                        // runs.
                        nextTaskToExecute = task.NextTask;
                    }
                    else
                    {
                        isSkipped = true;
                        nextTaskToExecute = task.NextTaskWhenSkipped;
                    }

                    ReportProgress(task, i++ * 100 / TaskQueue.Count, UserState, isSkipped);
                }
                catch (Exception ex)
                {
                    // currentTask was set before the try, so it names the task that failed.
                    if (!string.IsNullOrEmpty(this.currentTask.Name))
                    {
                        LogMessage(TraceEventType.Error, "Exception in Task '{0}'", this.currentTask.Name);
                    }
                    LogMessage(TraceEventType.Error, ex);

                    // Propagates to RunQueue's caller, or to RunWorkerCompleted as e.Error when
                    // the queue runs in the background.
                    throw;
                }
            }

            LogMessage(TraceEventType.Information, "Finished running tasks.");
            return true;
        }

        /// <summary>
        /// Runs on whatever thread runs the queue; with RunQueueAsync that is the worker thread.
        /// </summary>
        protected void ReportProgress(IConfigurationTask task, int percentProgress, object userStateValue, bool taskSkipped)
        {
            LogMessage(TraceEventType.Verbose, "TaskQueue progress {0}", percentProgress);

            EventHandler<QueueProgressChangedEventArgs> handler = TaskQueueProgressChanged;
            if (handler != null)
            {
                handler(this, new QueueProgressChangedEventArgs(
                        task,
                        percentProgress,
                        userStateValue,
                        !taskSkipped));
            }
        }

        #endregion

        #region IConfigurationEngine Members


        /// <summary>
        /// This function allows to retrieve a queued instance of a task by it's name.
        /// Note: Only tasks listed by the TaskNames property are looked up. The first
        /// task in the task queue with the given name is returned.
        /// </summary>
        public IConfigurationTask GetTask(string taskName)
        {
            // A registered name that was never queued also yields null. Otherwise the first queued
            // task with that exact name is returned.
            if (!this.TaskNames.Contains(taskName))
            {
                return null;
            }

            var task = TaskQueue.FirstOrDefault<IConfigurationTask>(delegate(IConfigurationTask queuedTask)
            {
                return (queuedTask.Name == taskName);
            });
            return task;
        }

        #endregion

        #region Methods for checking if configuration is valid

        /// <summary>
        /// This method checks, if all tasks are valid according to their task configuration.
        /// That means that their paramters fulfill their users requirements.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031", Justification = "Caller does not expect any exceptions")]
        public bool ValidateQueuedTaskParameter()
        {
            // Unlike DoWork, this checks Enabled instead of CanExecute, ignores NextTask jumps and
            // continues past failures and exceptions. It reports progress through the same event.
            bool isValid = true;
            int i = 1;

            foreach (var task in this.TaskQueue)
            {
                this.currentTask = task;
                try
                {
                    bool isSkipped = false;
                    LogMessage(TraceEventType.Verbose, "Validate queued task: {0}", task.Name);
                    if (task.Enabled)
                    {
                        if (task.ValidateParameter() == false)
                        {
                            string message = string.Format(CultureInfo.InvariantCulture, "Task {0} parameter validation failed.", task.Name);
                            LogMessage(TraceEventType.Information, message);
                            isValid = false;
                        }
                    }
                    else
                    {
                        isSkipped = true;
                        LogMessage(TraceEventType.Verbose, "Task '{0}' not enabled, skip validation.", task.Name);
                    }

                    ReportProgress(task, i++ * 100 / TaskQueue.Count, UserState, isSkipped);
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and make the result false, but they are never
                    // rethrown.
                    LogMessage(TraceEventType.Error, "Error validating task '{0}' parameter:{1}", task.Name, ex.ToString());
                    if (ex.InnerException != null)
                    {
                        LogMessage(TraceEventType.Error, ex.InnerException.ToString());
                    }
                    isValid = false;
                }
            }

            return isValid;
        }

        private bool disposed;
        private string taskConfigurationFile;
        private XmlDocument taskConfigurationDocument;
        private readonly Dictionary<String, Type> taskTypes = new Dictionary<String, Type>();
        private BackgroundWorker backgroundWorker;
        private IConfigurationTask currentTask;
        private string nextTaskToExecute;

        #endregion
    }
}
