/*
 * Registers a daily Windows scheduled task that runs a PowerShell script to remove old call
 * records, using account credentials passed in as task parameters. DoWork skips container and
 * PowerCloud installations. Otherwise it deletes any existing task of the same name before
 * creating it again, so each run replaces the definition. Creation connects to the Task Scheduler,
 * builds the trigger and action, registers the task in the root folder and runs it once right
 * away. Errors in either step are logged and not rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.Principal;
using IpPbxConfigurationEngine;
using TaskScheduler;

namespace ConfigurationTasks
{
    [ConfigurationTask]
    public class DeleteCdrsConfigTask : IpPbxBaseConfigurationTask
    {
        private const string ScheduledTaskName = "DeleteCDRs";
        private const string ScheduledTaskDescription = "The task will delete the CDRs on a daily basis, based on the user configured maximum file age.";
        private const string ScheduledTaskAuthor = "IpPbx";

        /// <summary>
        /// Determines if all parameters needed by the task are available.
        /// </summary>
        /// <returns>true, if all parameters are available, otherwise false.</returns>
        public override bool ValidateParameter()
        {
            LogMessage(TraceEventType.Information, "start");

            bool success = true;

            success &= base.ValidateParameter();

            // Both credential parameters must be present; CreateTask reads them again and refuses
            // to register without them.
            success &= IsParameterPresent(ParameterName.DeleteCdrsUserName);
            success &= IsParameterPresent(ParameterName.DeleteCdrsPassword);

            LogMessage(TraceEventType.Information, "done, result={0}", success);

            return success;
        }

        protected override void DoWork()
        {
            LogMessage(TraceEventType.Information, "starting");

            if (IsContainerInstallation)
            {
                LogMessage(TraceEventType.Information, "Container Installation --> skipping scheduled task creation.");
                return;
            }

            if (IsPowerCloudMode)
            {
                LogMessage(TraceEventType.Information, "PowerCloud Installation --> skipping scheduled task creation.");
                return;
            }

            DeleteTask();
            CreateTask();

            LogMessage(TraceEventType.Information, "finished");
        }

        private void CreateTask()
        {
            try
            {
                var scheduler = (ITaskService)new TaskScheduler.TaskScheduler();
                scheduler.Connect();
                var rootFolder = scheduler.GetFolder(@"\");

                var task = scheduler.NewTask(0);
                task.RegistrationInfo.Description = ScheduledTaskDescription;
                task.RegistrationInfo.Author = ScheduledTaskAuthor;

                var settings = task.Settings;
                // This is an ISO 8601 duration, so the scheduler stops a run after two minutes.
                settings.ExecutionTimeLimit = "PT2M";
                // A run missed while the machine was off starts as soon as possible afterwards.
                settings.StartWhenAvailable = true;
                ((ITaskSettings2)task.Settings).UseUnifiedSchedulingEngine = true;

                // Set trigger => every day at 00:30:00 (MAMS-3967: At 00:30 to make sure, at least one task is running when the user switches the DST <=> STD in November --> Abort mechanism is implemented)
                var timeTrigger = (IDailyTrigger)task.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY);
                timeTrigger.Id = "DailyTrigger";
                // The start boundary is today's local date followed by T00:30:00, with no time
                // zone; DaysInterval 1 repeats the run every day.
                timeTrigger.StartBoundary = DateTime.Now.ToString("yyyy-MM-dd") + "T00:30:00";
                timeTrigger.DaysInterval = 1;

                // Set the task action for starting the powershell for reading out the CDRs path and deleting the old CDRs
                var action = (IExecAction)task.Actions.Create(_TASK_ACTION_TYPE.TASK_ACTION_EXEC);
                action.Path = "powershell";
                // The script is named relatively, so it resolves against the working directory,
                // which is set to the folder of this assembly.
                action.Arguments = @"-ExecutionPolicy Bypass -file RemoveCdrFiles.ps1 ";
                action.WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                object userName; bool successUser = Parameters.TryGetValue(ParameterName.DeleteCdrsUserName, out userName);
                object password; bool successPwd = Parameters.TryGetValue(ParameterName.DeleteCdrsPassword, out password);

                if (!(successUser && successPwd))
                {
                    // This exception is thrown inside the try, so it ends in the catch below as a
                    // logged error and no task is registered.
                    throw new InvalidOperationException("Not able to retrieve account credentials for the DeleteCrds scheduled task!");
                }

                LogMessage(TraceEventType.Information, "Now trying to register the new task.");

                // Windows Vista or higher only
                var registeredTask = rootFolder.RegisterTaskDefinition(
                    ScheduledTaskName,
                    task,
                    (int)_TASK_CREATION.TASK_CREATE_OR_UPDATE,
                    userName,
                    password,
                    _TASK_LOGON_TYPE.TASK_LOGON_S4U,
                    null);

                LogMessage(TraceEventType.Information, "Now trying to run the new task.");
                // Runs the task once immediately instead of waiting for the first 00:30 trigger.
                registeredTask.Run(null);

                LogMessage(TraceEventType.Information, "Created and run scheduled task '{0}' on user '{1}'.", ScheduledTaskName, userName);
            }
            catch (Exception ex)
            {
                LogMessage(TraceEventType.Error, "Could not create and run scheduled task '{0}'. Exception: {1}", ScheduledTaskName, ex.Message);
            }
        }

        /// <summary>
        /// FileNotFoundException is treated as the task not existing yet and is ignored; any other
        /// error is logged as a warning, so CreateTask still runs afterwards.
        /// </summary>
        private void DeleteTask()
        {
            try
            {
                var scheduler = (ITaskService)new TaskScheduler.TaskScheduler();
                scheduler.Connect();
                var folder = scheduler.GetFolder(@"\");
                folder.DeleteTask(ScheduledTaskName, 0);
                LogMessage(TraceEventType.Information, "Deleted scheduled task '{0}'.", ScheduledTaskName);
            }
            catch (FileNotFoundException)
            {
                // Ignore
            }
            catch (Exception ex)
            {
                LogMessage(TraceEventType.Warning, "Could not delete scheduled task '{0}'. Exception: {1}", ScheduledTaskName, ex.Message);
            }
        }
    }
}
