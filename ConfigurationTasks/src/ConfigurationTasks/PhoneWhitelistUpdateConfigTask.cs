/*
 * Can register a daily scheduled task that runs a PowerShell script to update a phone whitelist in
 * a per-OEM data folder, and grants the task's own account modify rights on that folder.
 * ValidateParameter requires a boolean CreateScheduledTask parameter. DoWork always deletes any
 * existing task of the same name first, and recreates it and sets permissions only when that flag
 * is true. The task runs under the Local Service account and is started once right after
 * registration. Each scheduler and permission step logs its own failures and does not rethrow.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using IpPbxConfigurationEngine;
using TaskScheduler;

namespace ConfigurationTasks
{
    [ConfigurationTask]
    public class PhoneWhitelistUpdateConfigTask : IpPbxBaseConfigurationTask
    {
        /// <summary>
        /// This is the key of the parameter that switches task creation on or off, not the flag
        /// itself.
        /// </summary>
        private string createScheduledTask = "CreateScheduledTask";
        private string scheduledTaskName = "PhoneWhitelistUpdate";
        private string scheduledTaskDescription = "This task will update the PhoneWhitelist on a daily basis, with a random start time for each day.";
        private string scheduledTaskAuthor = "IpPbx";

        /// <summary>
        /// Determines if all parameters needed by the task are available.
        /// </summary>
        /// <returns>true, if all parameters are available, otherwise false.</returns>
        public override bool ValidateParameter()
        {
            LogMessage(TraceEventType.Information, "start");

            bool success = true;

            success &= base.ValidateParameter();
            success &= IsParameterPresent(this.createScheduledTask);
            success &= IsParameterBoolean(this.createScheduledTask);

            LogMessage(TraceEventType.Information, "done, result={0}", success);

            return success;
        }

        protected override void DoWork()
        {
            LogMessage(TraceEventType.Information, "starting");

            // ValidateParameter has checked presence and boolean type, so the unboxing cast
            // matches the stored value.
            bool createScheduledTask = (bool)Parameters[this.createScheduledTask];
            LogMessage(TraceEventType.Information, $"{this.createScheduledTask}={createScheduledTask}");

            // Because deletion comes first, a false flag leaves no task of this name registered.
            this.DeleteTask();

            if (createScheduledTask)
            {
                StringBuilder sourcePath = new StringBuilder();
                // Builds a path of the form CommonApplicationData, OEM name and IpPbxServer, with
                // a trailing separator.
                sourcePath.AppendFormat("{0}\\{1}\\{2}\\",
                    System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
                    (string)Parameters[ParameterName.OEM],
                    "IpPbxServer");

                string folderPath = sourcePath.ToString();

                this.CreateTask(folderPath);

                // grant service the access for writing the PhoneWhitelist
                ApplyModifyPermission(folderPath);
            }

            LogMessage(TraceEventType.Information, "finished");
        }

        private void CreateTask(string folderPath)
        {
            try
            {
                var scheduler = (ITaskService)new TaskScheduler.TaskScheduler();
                scheduler.Connect();
                var rootFolder = scheduler.GetFolder(@"\");

                var task = scheduler.NewTask(0);
                task.RegistrationInfo.Description = scheduledTaskDescription;
                task.RegistrationInfo.Author = scheduledTaskAuthor;

                var settings = task.Settings;
                settings.ExecutionTimeLimit = "PT2M";
                settings.StartWhenAvailable = true;
                ((ITaskSettings2)task.Settings).UseUnifiedSchedulingEngine = true;

                // Set trigger: every day at 02:00 with random delay between 0 and 2 hours
                var timeTrigger = (IDailyTrigger)task.Triggers.Create(_TASK_TRIGGER_TYPE2.TASK_TRIGGER_DAILY);
                timeTrigger.Id = "DailyTrigger";
                timeTrigger.StartBoundary = DateTime.Now.ToString("yyyy-MM-dd") + "T02:00:00";
                timeTrigger.DaysInterval = 1;
                // RandomDelay PT2H lets each daily start fall anywhere between 02:00 and 04:00.
                timeTrigger.RandomDelay = "PT2H";

                // Set the task action
                var action = (IExecAction)task.Actions.Create(_TASK_ACTION_TYPE.TASK_ACTION_EXEC);
                action.Path = "powershell";
                // The folder path is the script's argument, while the script file itself resolves
                // against the assembly folder set as the working directory.
                action.Arguments = @"-ExecutionPolicy Bypass -file Update-PhoneWhitelist.ps1 " + folderPath;
                action.WorkingDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                // Translating the well-known Local Service SID gives the account name as the
                // system reports it, instead of a hard-coded name.
                var ntAccountName = (NTAccount)(new SecurityIdentifier(WellKnownSidType.LocalServiceSid, null)).Translate(typeof(NTAccount));

                // Service-account logon needs no password, so null is passed.
                rootFolder.RegisterTaskDefinition(
                    scheduledTaskName,
                    task,
                    (int)_TASK_CREATION.TASK_CREATE_OR_UPDATE,
                    ntAccountName.ToString(),
                    null,
                    _TASK_LOGON_TYPE.TASK_LOGON_SERVICE_ACCOUNT,
                    null);

                // Looks up the registered task again by name and starts it once immediately.
                rootFolder.GetTask(scheduledTaskName).Run(null);
                LogMessage(TraceEventType.Information, "Created and run scheduled task '{0}' on user '{1}'.", scheduledTaskName, ntAccountName.ToString());
            }
            catch (Exception ex)
            {
                LogMessage(TraceEventType.Error, "Could not create and run scheduled task '{0}'. Exception: {1}", scheduledTaskName, ex.Message);
            }
        }

        private void DeleteTask()
        {
            try
            {
                var scheduler = (ITaskService)new TaskScheduler.TaskScheduler();
                scheduler.Connect();
                var folder = scheduler.GetFolder(@"\");
                folder.DeleteTask(this.scheduledTaskName, 0);
                LogMessage(TraceEventType.Information, "Deleted scheduled task '{0}'.", this.scheduledTaskName);
            }
            catch (FileNotFoundException)
            {
                // Ignore
            }
            catch (Exception ex)
            {
                LogMessage(TraceEventType.Warning, "Could not delete scheduled task '{0}'. Exception: {1}", this.scheduledTaskName, ex.Message);
            }
        }

        private void ApplyModifyPermission(string folderPath)
        {
            // The task's account name is derived from scheduledTaskName, so the two change
            // together.
            string accountName = "NT TASK\\" + this.scheduledTaskName;

            try
            {
                var directoryInfo = Directory.GetAccessControl(folderPath);
                var account = new NTAccount(accountName);
                // Modify rights with container and object inheritance cover the folder, its
                // subfolders and its files; AddAccessRule extends the existing rules instead of
                // replacing them.
                directoryInfo.AddAccessRule(
                    new FileSystemAccessRule(account,
                    FileSystemRights.Modify,
                    InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                    PropagationFlags.None,
                    AccessControlType.Allow));

                // The changed ACL takes effect only once it is written back to the folder.
                Directory.SetAccessControl(folderPath, directoryInfo);
                LogMessage(TraceEventType.Information, "Granted account '{0}' permissions to modify the folder '{1}'.", accountName, folderPath);
            }
            catch (Exception ex)
            {
                LogMessage(TraceEventType.Warning, "Could not grant permissions to account '{0}' on folder '{1}'. Exception: {2}", accountName, folderPath, ex.Message);
            }
        }
    }
}
