/*
 * Sets up a local directory service instance by removing any existing instance, writing an answer
 * file, running the installer silently and then tuning the new instance. DoWork drives this
 * sequence and stops early when the IpPbxCDS service is not installed or the setup is a container
 * installation. Each external tool runs through ExecuteCommand. Its captured standard-error text
 * is the success signal: empty means success, anything else is logged as an error. The port and
 * partition name are shared between the answer file and the post-install configuration.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using IpPbxConfigurationEngine;
using IpPbxConfigUtility;
using SWConfigDataClientLib;
using SWConfigDataSharedLib.Exceptions;

namespace ConfigurationTasks
{
    [ConfigurationTask]
    public class AdLdsConfigurationTask : IpPbxBaseConfigurationTask
    {
        /// <summary>
        /// Partition name passed to ConfigureAdLds; the answer file writes the same value as
        /// NewApplicationPartitionToCreate, so a change here needs the matching change there.
        /// </summary>
        const string DistinguishedName = "O=velvodex";


        /// <summary>
        /// The task needs no parameters, so validation only logs and always reports true.
        /// </summary>
        public override bool ValidateParameter()
        {
            LogMessage(TraceEventType.Information, "start...");

            return true;
        }


        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope", Justification = "CDS objects cannot be reliably disposed :-( But disposing is not that important here.")]
        protected override void DoWork()
        {
            LogMessage(TraceEventType.Information, "starting");

            // The instance is only set up when the IpPbxCDS service is present; otherwise the task
            // ends without touching the machine.
            if (!IpPbxServices.IsInstalled("IpPbxCDS"))
            {
                LogMessage(TraceEventType.Information, "{0} is not installed, skip this task.", "IpPbxCDS");
                return;
            }

            if (IsContainerInstallation)
            {
                LogMessage(TraceEventType.Information, "This is a container installation, skip this task.");
                return;
            }

            // uninstall existing dac because we cannot safely change the port of an existing ADAM instance on the fly
            UninstallAdLdsInstance();

            // create an unattended file
            const string port = "389";
            // The port stays a string because it is written verbatim into the answer file, and
            // ConfigureAdLds parses it back to an int.
            string filename = CreateUnattendedFile(port);
            LogMessage(TraceEventType.Information, "Unattended file path: {0}", filename);

            // On failure the method returns here, so the answer file is not deleted and
            // ConfigureAdLds does not run.
            if (!InstallAdLdsInstance(filename))
            {
                return;
            }
            File.Delete(filename);

            // configure ADAM instance after installation
            ConfigureAdLds(port);

            LogMessage(TraceEventType.Information, "finished");
        }

        /// <summary>
        /// Enables the DirectoryServices-ADAM feature and then its tools feature through dism,
        /// concatenating the error output of both runs; returns true only when neither run threw
        /// and both left standard error empty.
        /// </summary>
        bool InstallAdLdsRole()
        {
            LogMessage(TraceEventType.Information, "Installing AD LDS role...");
            string result = string.Empty;
            string cmd = "dism.exe";
            string args = "/NoRestart /online /enable-feature /featurename:DirectoryServices-ADAM /all";
            string toolsArgs = "/NoRestart /online /enable-feature /featurename:DirectoryServices-ADAM-Tools /all";
            // On a 64-bit OS the Sysnative path lets a 32-bit process reach the native dism
            // instead of the redirected one.
            if (Environment.Is64BitOperatingSystem)
            {
                cmd = Environment.ExpandEnvironmentVariables(@"%windir%\Sysnative\dism.exe");
            }

            try
            {
                LogMessage(TraceEventType.Information, "Start installation process...");
                result = ExecuteCommand(cmd, args);
                result += ExecuteCommand(cmd, toolsArgs);
            }
            catch (Exception ex)
            {
                LogException(TraceEventType.Error, ex, "Installing AD LDS role failed!");
                return false;
            }

            bool success = (result.Length == 0);

            if (!success)
            {
                LogMessage(TraceEventType.Error, result);
            }

            return success;
        }

        /// <summary>
        /// Creates an unattended file.
        /// </summary>
        /// <param name="port">LDAP port number to use</param>
        /// <returns>Path of the created unattended file</returns>
        string CreateUnattendedFile(string port)
        {
            // strings are stored in the ConfigurationTasks project
            string[] lines =
            {
                @"[ADAMInstall]",
                @"InstallType=Unique",
                @"InstanceName=" + ConfigurationTasks.Properties.Resources.GlobalPhonebookService,
                @"InstanceDescription=" + ConfigurationTasks.Properties.Resources.GlobalPhonebookServiceDescription,
                @"LocalLDAPPortToListenOn=" + port,
                @"NewApplicationPartitionToCreate=""O=velvodex""",
                @"DataFilesPath=C:\Program Files\Microsoft ADAM\VelvodexGlobalPhonebook\data",
                @"LogFilesPath=C:\Program Files\Microsoft ADAM\VelvodexGlobalPhonebook\data",
                @"ImportLDIFFiles=""ms-inetorgperson.ldf"" ""ms-user.ldf""",
            };

            // Path.GetTempPath ends with a directory separator, so plain concatenation places the
            // file directly in the temp folder.
            var filename = $"{Path.GetTempPath()}AdLdsUnattended.txt";

            // make sure the old file is deleted
            File.Delete(Path.GetFullPath(filename));

            using (var sw = new StreamWriter(filename))
            {
                foreach (var line in lines)
                {
                    sw.WriteLine(line);
                }
            }

            return Path.GetFullPath(filename);
        }

        /// <summary>
        /// Removes the existing instance quietly and by force, naming it by a literal instance
        /// name; tool errors are only logged, so DoWork always continues to the fresh install.
        /// </summary>
        void UninstallAdLdsInstance()
        {
            string result = string.Empty;
            string cmd = Environment.ExpandEnvironmentVariables(@"%systemroot%\ADAM\ADAMuninstall.exe");
            string args = @"/q /force /i:VelvodexGlobalPhonebook";

            try
            {
                LogMessage(TraceEventType.Information, "Uninstalling Ad LDS role in progress...");
                result = ExecuteCommand(cmd, args);
            }
            catch (Exception ex)
            {
                LogException(TraceEventType.Error, ex, "Uninstalling AD LDS instance failed!");
                return;
            }

            if (result.Length != 0)
            {
                LogMessage(TraceEventType.Error, result);
            }
        }

        /// <summary>
        /// Runs adaminstall with the answer file and then sets the service recovery options; a null
        /// or empty path returns false without running anything. The path is quoted inside /answer
        /// so a temp path with spaces stays one argument.
        /// </summary>
        bool InstallAdLdsInstance(string unattendedFilename)
        {
            if (string.IsNullOrEmpty(unattendedFilename))
            {
                return false;
            }

            string result = string.Empty;
            string cmd = Environment.ExpandEnvironmentVariables(@"%systemroot%\ADAM\adaminstall.exe");
            string args = $"/answer:\"{unattendedFilename}\"";

            try
            {
                LogMessage(TraceEventType.Information, "Installation of Ad LDS instance VelvodexGlobalPhonebook in progress...");

                result = ExecuteCommand(cmd, args);

                // Recovery options are set whenever the installer launch did not throw, even if
                // the installer wrote error text.
                ConfigureRecoveryOptions();
            }
            catch (Exception ex)
            {
                LogException(TraceEventType.Error, ex, "Installing AD LDS instance failed!");
                return false;
            }

            bool success = (result.Length == 0);

            if (!success)
            {
                LogMessage(TraceEventType.Error, result);
            }

            return success;
        }

        /// <summary>
        /// Opens the instance's Windows service, named "ADAM_" plus the same resource value used as
        /// InstanceName in the answer file, and applies default recovery settings through its
        /// native handle; any failure is logged and swallowed.
        /// </summary>
        private void ConfigureRecoveryOptions()
        {
            try
            {
                var sc = new System.ServiceProcess.ServiceController("ADAM_" + Properties.Resources.GlobalPhonebookService);
                NativeMethods.SetDefaultRecoveryOptions(sc.ServiceHandle);
            }
            catch (Exception ex)
            {
                LogException(TraceEventType.Error, ex, "Could not configure ADLDS service recovery options.");
            }
        }

        /// <summary>
        /// Configures AD LDS instance after the installation: sets some additional parameters e.g. increased unique
        /// attribute limits, enable case sensitive mode
        /// </summary>
        void ConfigureAdLds(string port)
        {
            // Parsing happens inside the try, so "389" becomes 389, and any parse or configuration
            // exception is logged without stopping DoWork from logging that it finished.
            ZenmeDor.UpdateDACFx.Setup setup = new ZenmeDor.UpdateDACFx.Setup();
            try
            {
                setup.ConfigureAdLds(int.Parse(port), DistinguishedName);
            }
            catch (Exception ex)
            {
                LogException(TraceEventType.Error, ex, "Configuring of AD LDS instance failed!");
            }
        }

        /// <summary>
        /// Executes cmd with given arguments.
        /// </summary>
        /// <param name="filename">Name of file to execute</param>
        /// <param name="arguments">Arguments to given filename</param>
        string ExecuteCommand(string filename, string arguments)
        {
            // Starts the tool hidden with both streams redirected; standard output is read and
            // discarded, and only the standard-error text is returned to the caller.
            using (Process proc = Process.Start(new ProcessStartInfo
            {
                FileName = filename,
                Arguments = arguments,
                CreateNoWindow = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false
            }))
            {
                // read the standard error to prevent a lock-up in the call proc.WaitForExit()
                proc.StandardOutput.ReadToEnd();
                string result = proc.StandardError.ReadToEnd();
                proc.WaitForExit();
                return result;
            }
        }
    }
}
