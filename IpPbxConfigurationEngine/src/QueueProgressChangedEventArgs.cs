using System.ComponentModel;

namespace IpPbxConfigurationEngine
{
    /// <summary>
    /// Gives extended event data for the ProgressChanged event
    /// </summary>
    public class QueueProgressChangedEventArgs : ProgressChangedEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QueueProgressChangedEventArgs"/> class.
        /// </summary>
        /// <param name="task">The task.</param>
        /// <param name="progressPercentage">The progress percentage.</param>
        /// <param name="userState">State of the user.</param>
        /// <param name="taskExecuted">Was the task executed?</param>
        public QueueProgressChangedEventArgs(IConfigurationTask task, int progressPercentage, object userState, bool taskExecuted)
                : base(progressPercentage, userState)
        {
            // progressPercentage is index * 100 / queue count, so the last task reports 100.
            // TaskExecuted is false when a task was skipped by a jump or by CanExecute, or was
            // disabled during validation, where true means only validated.
            this.Task = task;
            this.TaskExecuted = taskExecuted;
        }

        private IConfigurationTask task;
        /// <summary>
        /// The task that fired the event
        /// </summary>
        public IConfigurationTask Task
        {
            get { return task; }
            set { task = value; }
        }

        /// <summary>
        /// true if the task was executed.
        /// </summary>
        private bool taskExecuted;
        public bool TaskExecuted
        {
            get { return taskExecuted; }
            set { taskExecuted = value; }
        }


    }
}
