using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.XPath;

namespace IpPbxConfigurationEngine
{
    /// <summary>
    /// This is the base class for all configuration tasks.
    /// </summary>
    public abstract class BaseConfigurationTask : IConfigurationTask
    {
        /// <summary>
        /// Keys compare case-insensitively under the invariant culture, so "Port" and "port" name
        /// one entry and a later XML value replaces an earlier one.
        /// </summary>
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.Create(CultureInfo.InvariantCulture, true));
        bool disposed = false;
        BackgroundWorker backgroundWorker = null;
        bool enabled = true;
        string taskName;
        /// <summary>
        /// Held weakly so the task does not keep the engine alive. Engine must be assigned before
        /// it is read or anything is logged, and the getter returns null once the engine is
        /// collected or the task is disposed.
        /// </summary>
        WeakReference engine;
        ITaskConditionEvaluator conditionEvaluator;
        const string Uri = "http://www.oblero.de/schemas/2008/IpPbxConfiguration";

        /// <summary>
        /// Gets the parameters collection.
        /// </summary>
        /// <value>The parameters.</value>
        public IDictionary<string, object> Parameters
        {
            get
            {
                return parameters;
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get 
            {
                if (string.IsNullOrEmpty(taskName))
                {
                    // An empty or null name falls back to the full type name, and that value is
                    // cached.
                    this.taskName = this.GetType().FullName;
                }
                return taskName; 
            }
            set { taskName = value; }
        }

        /// <summary>
        /// Gets or sets the engine.
        /// </summary>
        /// <value>The engine.</value>
        public IConfigurationEngine Engine 
        {
            get
            {
                return engine.Target as IConfigurationEngine;
            }
            set
            {
                engine = new WeakReference(value);
            }
        }

        /// <summary>
        /// Gets or sets the user state.
        /// </summary>
        /// <value>The user state.</value>
        protected object UserState
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the name of the next task.
        /// </summary>
        /// <value>The name of the next task.</value>
        public string NextTask 
        { 
            get; 
            set; 
        }

        /// <summary>
        /// Gets or sets the name of the next task that will be executed if this task was skipped because of failing conditions.
        /// </summary>
        /// <value>The name of the next task when skipped.</value>
        public string NextTaskWhenSkipped { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the task will be performed or skipped.
        /// </summary>
        /// <value><c>true</c> if the task will be performed; <c>false</c> if the task is skipped.</value>
        public bool Enabled
        {
            get { return enabled; }
            set { enabled = value; }
        }
        
        /// <summary>
        /// Called when the task finished.
        /// </summary>
        public event EventHandler<ConfigurationTaskCompletedEventArgs> TaskFinished;

        /// <summary>
        /// Called when the task progresses.
        /// </summary>
        public event EventHandler<ProgressChangedEventArgs> TaskProgressChanged;

        /// <summary>
        /// Run this task synchronous.
        /// </summary>
        /// <param name="userStateValue">The user state value.</param>
        public void Run(object userStateValue)
        {
            // UserState is handed to every progress and completion event of this run.
            this.UserState = userStateValue;
            // Exceptions from DoWork reach the caller here, and TaskFinished is not raised on this
            // path.
            this.DoWork();
        }

        /// <summary>
        /// Run this task synchronous.
        /// </summary>
        public void Run()
        {
            this.Run(null);
        }

        /// <summary>
        /// Run the task asynchron.
        /// </summary>
        public void RunAsync()
        {
            this.RunAsync(null);
        }

        /// <summary>
        /// Run the task asynchron.
        /// </summary>
        public void RunAsync(object userStateValue)
        {
            this.UserState = userStateValue;
            this.backgroundWorker = new BackgroundWorker();
            // Both handlers are attached before RunWorkerAsync so the completion cannot be missed.
            // Exceptions from DoWork are caught by the worker and arrive as e.Error.
            this.backgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            this.backgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
            // The argument becomes e.Argument, which the DoWork handler ignores; DoWork reads
            // UserState instead.
            this.backgroundWorker.RunWorkerAsync(userStateValue);    
        }

        /// <summary>
        /// Called to do the real work.
        /// </summary>
        protected abstract void DoWork();

        /// <summary>
        /// Perform all steps to be done after loading.
        /// </summary>
        public abstract void OnLoad();

        /// <summary>
        /// Validates the parameter.
        /// </summary>
        /// <returns>True if task could succeed</returns>
        public abstract bool ValidateParameter();

        #region IDisposable Members

        /// <summary>
        /// Free all resources
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Determines whether this instance can execute.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can execute; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool CanExecute()
        {
            // Enabled is checked first, so a disabled task never evaluates its conditions.
            if (!this.Enabled)
            {
                return false;
            }

            if (this.ConditionEvaluator != null)
            {
                return this.ConditionEvaluator.Evaluate();
            }

            return true;
        }

        /// <summary>
        /// Gets the name of the method.
        /// </summary>
        /// <param name="skipFrames">The skip frames.</param>
        /// <returns>The full name of the calling method.</returns>
        protected static string GetMethodName(int skipFrames)
        {
            StackTrace stackTrace = new StackTrace(true);
            int skipStackframes = skipFrames;
            if (skipStackframes < int.MaxValue)
            {
                skipStackframes++;
            }

            // The increment skips this method's own frame. With skipFrames 1 from LogMessage,
            // frame 0 is GetMethodName, frame 1 is LogMessage and frame 2 is its caller, whose
            // name is returned. The check avoids overflow at int.MaxValue.
            StackFrame stackFrame = stackTrace.GetFrame(skipStackframes);

            StringBuilder builder = new StringBuilder();
            System.Reflection.MethodBase method = stackFrame.GetMethod();
            builder.Append(method.ReflectedType.FullName);
            builder.Append(".");
            builder.Append(method.Name);

            return builder.ToString();
        }

        /// <summary>
        /// Logs the message.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="message">The message.</param>
        protected void LogMessage(TraceEventType eventType, string message)
        {
            // Passing 1 records the method that called LogMessage, not LogMessage itself.
            Engine.LogTaskMessage(this, GetMethodName(1), eventType, message);
        }

        /// <summary>
        /// Logs the message.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="message">The message format.</param>
        /// <param name="arguments">The arguments.</param>
        protected void LogMessage(TraceEventType eventType, string message, params object[] arguments)
        {
            // Formatting uses the invariant culture, so literal braces in message must be doubled.
            string extendedMessage = string.Format(CultureInfo.InvariantCulture, message, arguments);
            Engine.LogTaskMessage(this, GetMethodName(1), eventType, extendedMessage);
        }

        /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="message">The message.</param>
        protected void LogException(TraceEventType eventType, Exception exception, string message)
        {
            Engine.LogTaskException(this, GetMethodName(1), eventType, exception, message);
        }
      
       /// <summary>
        /// Logs the exception.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="exception">The exception to log.</param>
        /// <param name="message">The message format.</param>
        /// <param name="arguments">The arguments.</param>
        protected void LogException(TraceEventType eventType, Exception exception, string message, params object[] arguments)
        {
            string extendedMessage = string.Format(CultureInfo.InvariantCulture, message, arguments);   
            Engine.LogTaskException(this, GetMethodName(1), eventType, exception, extendedMessage);
        }

        /// <summary>
        /// Called to populate the Parameter collection from the xml configuration element.
        /// </summary>
        /// <param name="configurationElement">The configuration element.</param>
        public virtual void PopulateParameterCollection(IXPathNavigable configurationElement)
        {
            if (configurationElement == null)
            {
                throw new ArgumentNullException("configurationElement");
            }

            /* only load the parameters now;
             * the task conditions are loaded in LoadConditionEvaluator 
             */

            XmlNamespaceManager nsMgr = new XmlNamespaceManager(new NameTable());
            // Only Parameter elements that are direct children in this namespace are read;
            // unqualified ones are ignored.
            nsMgr.AddNamespace("def", Uri);
            string xpathExpress = string.Format("{0}:{1}", "def", "Parameter");
            XPathNavigator navigator = configurationElement.CreateNavigator();
            XPathNodeIterator parameterList = navigator.Select(xpathExpress, nsMgr);
            foreach (XPathNavigator parameterNode in parameterList)
            {
                // DefaultNamespace is the empty string, so the unqualified Name attribute is read;
                // an element without it yields the empty key.
                string name = parameterNode.GetAttribute("Name", nsMgr.DefaultNamespace);
                // Value is the concatenated text of the element and is always stored as a string.
                string value = parameterNode.Value;
                if (this.Parameters.ContainsKey(name))
                {
                    // Existing parameter
                    this.Parameters[name] = value;
                }
                else
                {
                    // New parameter
                    this.Parameters.Add(name, value);
                }
            }
        }

        /// <summary>
        /// Loads the condition evaluator using the specified configuration node.
        /// </summary>
        /// <param name="configurationElement">The configuration element.</param>
        public void LoadConditionEvaluator(IXPathNavigable configurationElement)
        {
            if (configurationElement == null)
            {
                throw new ArgumentNullException("configurationElement");
            }

            XmlNamespaceManager nsMgr = new XmlNamespaceManager(new NameTable());
            nsMgr.AddNamespace("def", Uri);
            string xpathExpress = string.Format("{0}:{1}", "def", "Conditions");
            XPathNavigator conditionNode = configurationElement.CreateNavigator().SelectSingleNode(xpathExpress, nsMgr);

            if (conditionNode != null)
            {
                string conditionEvaluatorTypeName = conditionNode.GetAttribute("Type", string.Empty);
                try
                {
                    // Type.GetType returns null instead of throwing when the name is not found;
                    // that case is logged and rethrown as TypeLoadException. An assembly that
                    // cannot be loaded surfaces as FileNotFoundException instead.
                    Type evaluatorType = Type.GetType(conditionEvaluatorTypeName);
                    if (evaluatorType != null)
                    {
                        // The cast throws InvalidCastException if the type does not implement
                        // ITaskConditionEvaluator, and only FileNotFoundException is caught below,
                        // so that error reaches the caller.
                        this.ConditionEvaluator = (ITaskConditionEvaluator)Activator.CreateInstance(evaluatorType);
                        // The evaluator receives the engine before LoadConditions runs, and it
                        // receives the whole task element, not just the Conditions node.
                        this.ConditionEvaluator.Engine = this.Engine;
                        this.ConditionEvaluator.LoadConditions(configurationElement);
                    }
                    else
                    {
                        LogMessage(TraceEventType.Error,
                            "Type not found {0}", conditionEvaluatorTypeName);

                        throw new TypeLoadException("Type " + conditionEvaluatorTypeName + " not found");
                    }
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    // Only a warning is logged and ConditionEvaluator stays unchanged; if it was
                    // null, CanExecute treats the task as unconditional.
                    LogMessage(TraceEventType.Warning, "Could not load type '{0}':{1}", conditionEvaluatorTypeName, ex.ToString());
                }
            }
        }

        /// <summary>
        /// Reports the progress.
        /// </summary>
        /// <param name="percentProgress">The percent progress.</param>
        protected void ReportProgress(int percentProgress)
        {
            // Copying the delegate first keeps a handler removed on another thread from causing a
            // null call between the check and the invocation.
            EventHandler<ProgressChangedEventArgs> progress = this.TaskProgressChanged;
            if (progress != null)
            {
                // Raised directly on the thread that calls ReportProgress; after RunAsync this is
                // the worker thread, not the caller's context.
                progress(this, new ProgressChangedEventArgs(percentProgress, this.UserState));
            }
        }

        /// <summary>
        /// The background worker completed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs"/> instance containing the event data.</param>
        void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            EventHandler<ConfigurationTaskCompletedEventArgs> taskFinished = this.TaskFinished;
            if (taskFinished != null)
            {
                // The shown DoWork handler never sets e.Result, so result stays null.
                object result = null;
                if (e.Error == null)
                {
                    // e.Result may raise the Exception again, 
                    // therefore we only assign result, if there was no error
                    result = e.Result;
                }

                taskFinished(this, new ConfigurationTaskCompletedEventArgs(e.Error, e.Cancelled, this.UserState, result));
            }
        }

        /// <summary>
        /// The background worker do work.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs"/> instance containing the event data.</param>
        void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            this.DoWork();
        }

        /// <summary>
        /// Free all resources.
        /// </summary>
        /// <param name="disposing"><c>true</c> to release managed resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing; the flag is set regardless of disposing.
            if (!this.disposed)
            {
                if (disposing)
                {
                    if (this.backgroundWorker != null)
                    {
                        this.backgroundWorker.Dispose();
                    }

                    // This stores a WeakReference to null, so Engine returns null afterwards and
                    // any later logging call fails.
                    this.Engine = null;
                }
            }

            this.disposed = true;
        }

        protected bool IsParameterPresent(string parameterName)
        {
            return this.IsParameterPresent(parameterName, false);
        }
        protected bool IsParameterPresent(string parameterName, bool noLogging)
        {
            if (!this.Parameters.ContainsKey(parameterName))
            {
                if (!noLogging)
                {
                    this.LogMessage(TraceEventType.Error, "Parameter '{0}' is missing", parameterName);
                }
                return false;
            }
            return true;
        }
        
        protected bool IsParameterNumeric(string parameterName)
        {
            return IsParameterNumeric(parameterName, int.MinValue, int.MaxValue, false);
        }

        protected bool IsParameterNumeric(string parameterName, bool noLogging)
        {
            return IsParameterNumeric(parameterName, int.MinValue, int.MaxValue, noLogging);
        }

        protected bool IsParameterNumeric(string parameterName, int minValue, int maxValue)
        {
            return IsParameterNumeric(parameterName, minValue, maxValue, false);
        }

        protected bool IsParameterNumeric(string parameterName, int minValue, int maxValue, bool noLogging)
        {
            if (!IsParameterPresent(parameterName, noLogging))
            {
                return false;
            }
            string value = (string)this.Parameters[parameterName];
            int numericValue = 0;
            // TryParse uses the current culture and integer style: a sign and surrounding
            // whitespace are accepted, "1,000" is not, and values beyond the Int32 range are
            // reported as not numeric.
            if (!int.TryParse(value, out numericValue))
            {
                if (!noLogging)
                {
                    this.LogMessage(TraceEventType.Error,
                        "Parameter '{0}', value {1} is not numeric.", parameterName, value);
                }
                return false;
            }
            // Both bounds are inclusive; with 1 and 65535, "0" fails and "65535" passes.
            if (numericValue < minValue || numericValue > maxValue)
            {
                if (!noLogging)
                {
                    this.LogMessage(TraceEventType.Error,
                        "Parameter '{0}', value {1} is not in the allowed range [{2}..{3}].", parameterName, value, minValue, maxValue);
                }
                return false;
            }

            return true;
        }

       public bool IsParameterNonEmptyString(string parameterName)
        {
            return IsParameterNonEmptyString(parameterName, false);
        }

        public bool IsParameterNonEmptyString(string parameterName, bool noLogging)
        {
            if (!this.Parameters.ContainsKey(parameterName))
            {
                if (!noLogging)
                {
                    this.LogMessage(TraceEventType.Error, "Parameter '{0}' is missing", parameterName);
                }
                return false;
            }
            // Non-string values such as converted bools or lists count as empty here.
            string value = this.Parameters[parameterName] as string;
            // Only the emptiness flag is written, never the value itself, so secrets do not reach
            // the log.
            if (!noLogging)
            {
                // Log at most obfuscated
                this.LogMessage(TraceEventType.Verbose,
                   string.Format("Parameter '{0}' null/empty {1} ", parameterName, string.IsNullOrEmpty(value)));
            }
            return !string.IsNullOrEmpty(value);
        }

        protected bool IsParameterBoolean(string parameterName)
        {
            return IsParameterBoolean(parameterName, false);
        }

        protected bool IsParameterBoolean(string parameterName, bool noLogging)
        {
            if (!IsParameterPresent(parameterName, noLogging))
            {
                return false;
            }

            if (this.Parameters[parameterName] is bool)
            {
                return true;
            }

            // Values read from XML are strings here. Matching ignores case but not surrounding
            // whitespace, so " yes" is rejected.
            string value = (string)this.Parameters[parameterName];
            switch (value.ToUpperInvariant())
            {
                case "TRUE":
                    // The string is replaced in place by a bool, so later readers must cast to
                    // bool, and a repeated check returns true at the type test above.
                    this.Parameters[parameterName] = true;
                    break;
                case "FALSE":
                    this.Parameters[parameterName] = false;
                    break;
                case "1":
                    this.Parameters[parameterName] = true;
                    break;
                case "0":
                    this.Parameters[parameterName] = false;
                    break;
                case "YES":
                    this.Parameters[parameterName] = true;
                    break;
                case "NO":
                    this.Parameters[parameterName] = false;
                    break;
                default:
                    if (!noLogging)
                    {
                        this.LogMessage(TraceEventType.Error,
                            "Parameter '{0}', value {1} is not a boolean value. Use 'true', 'false', '1', '0', 'yes' or 'no'.",
                            parameterName, value);
                    }
                    return false;
            }
            return true;

        }

        /// <summary>
        /// Dumps the parameters to log.
        /// </summary>
        protected void DumpParameters()
        {
            foreach (KeyValuePair<string, object> entry in this.Parameters)
            {
                // Bools here come from IsParameterBoolean and contain no secret.
                if (entry.Value is bool)
                {
                    LogMessage(TraceEventType.Information, "{0}: {1}",
                        entry.Key, (bool)entry.Value);
                }
                else if (entry.Value.GetType() == typeof(List<string>))
                {
                    LogMessage(TraceEventType.Information, "{0}: ",
                        entry.Key);
                    var parameterList = (List<string>)entry.Value;
                    foreach (var item in parameterList)
                    {
                        var withoutPassword = ConfigurationEngine.IdentifyAndObfuscatePasswordString(entry.Key, item);
                        LogMessage(TraceEventType.Information, " item {0}", withoutPassword);
                    }
                }
                else
                {
                    // Values that are neither bool, list nor string are passed as null.
                    var valueToTrace = ConfigurationEngine.IdentifyAndObfuscatePasswordString(entry.Key, entry.Value as string);
                    LogMessage(TraceEventType.Information, "{0}: {1}",
                               entry.Key, valueToTrace);
                }
            }
        }

        public ITaskConditionEvaluator ConditionEvaluator
        {
            get
            {
                return this.conditionEvaluator;
            }
            set
            {
                this.conditionEvaluator = value;
            }
        }
    }
}
