/*
 * Configures a local server installation from the command line. Run parses the arguments, rejects
 * invalid /backup and /restore combinations and missing elevation, then takes one of three paths:
 * validate a task configuration file, execute one through ConfigurationEngine, or perform
 * interactive actions. The interactive actions run in a fixed order: stop services, write security
 * settings, write database connections, view and test, back up or restore, grant accounts and
 * reset licensing IDs through a local NetTCP LibManager, then start or restart services. The
 * static consoleVerboseOutput flag set in Run decides how much engine output reaches the console,
 * and Host points every service and setup connection at the loopback address. Results leave as
 * ExitCode values, except where a declined prompt calls Environment.Exit with UserCancel directly.
 */
#region Using

using System;
using System.Configuration;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Net.Sockets;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text;
using System.IO;
using Microsoft.Win32;
using IpPbxConfigurationEngine;
using IpPbxConfigUtility;
using RJH.CommandLineHelper;
using SWConfigDataClientLib;
using SWConfigDataClientLib.Data;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using ZenmeDor.DatabaseManager;
using ZenmeDor.UpdateDACFx;
using SetupDACFx = ZenmeDor.UpdateDACFx.Setup;
using SWConfigDataClientLib.Proxies.GlobalConfig;
using SWConfigDataClientLib.Proxies.Users;
using IpPbxConfig.Properties;

#endregion

namespace IpPbxConfig
{
    /// <summary>
    /// Holds only static members: the entry point, the steps Run calls in order, and the console
    /// and registry helpers they share.
    /// </summary>
    class Program
    {
        #region CancelKeyHandler

        /// <summary>
        /// Registered in Run only after the help, validation and elevation checks, so Ctrl+C during
        /// those early steps is not handled here. Once registered, it ends the process at once with
        /// UserCancel, and this handler does not undo any step that was already in progress.
        /// </summary>
        protected static void CancelKeyHandler(object sender, ConsoleCancelEventArgs args)
        {
            Console.WriteLine(Environment.NewLine + "Application canceled by user");
            Environment.Exit((int)ExitCode.UserCancel);
        }

        #endregion

        #region Trace

        /// <summary>
        /// TraceSwitch named "IpPbxCfgEg" with a default level of Verbose; the application
        /// configuration file can override this level through its switch settings.
        /// </summary>
        private static TraceSwitch traceSwitchEngine = new TraceSwitch("IpPbxCfgEg", "IpPbxConfigEngine", "Verbose");
        /// <summary>
        /// Trace target for engine messages, used only by Engine_OnMessageLogged, which forwards
        /// each ConfigurationEngine message here at a mapped level.
        /// </summary>
        private static STraceInfo traceObjectEngine = new STraceInfo(traceSwitchEngine, typeof(ConfigurationEngine), true);

        /// <summary>
        /// Loopback address used by SetupDACFx, Setup and LibManager, so every configuration change
        /// is made against services on this machine.
        /// </summary>
        private const string Host = "127.0.0.1";
        /// <summary>
        /// Set from the debug option in Run before any ConfigurationEngine exists. Both message
        /// handlers read it: when false, only messages at Warning or more severe reach the console.
        /// </summary>
        private static bool consoleVerboseOutput;

        #endregion

        #region Main

        /// <summary>
        /// The int that Run returns becomes the process exit code, so callers and scripts can tell
        /// the ExitCode values apart.
        /// </summary>
        public static int Main()
        {
            return Run();
        }

        /// <summary>
        /// Builds the parameters, checks them, and runs the chosen actions. IpPbxConfigException is
        /// mapped to its own ExitCode and any other exception to ExitCode.Exception, with an extra
        /// hint when IsAccessDeniedException matches.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Main executable has to handle System.Exception instead of crashing the app")]
        static int Run()
        {
            // Sets the console title to the assembly name followed by "v" and the full assembly
            // version.
            Console.Title = string.Format(CultureInfo.InvariantCulture, "{0} v{1}", Assembly.GetExecutingAssembly().GetName().Name, Assembly.GetExecutingAssembly().GetName().Version.ToString());

            CommandLineParameters cmdLine = new CommandLineParameters();
            // The parser reads the whole raw Environment.CommandLine and fills cmdLine's
            // properties from it.
            Parser parser = new Parser(Environment.CommandLine, cmdLine);
            parser.Parse();

            // Combination checks run before the elevation check, so an invalid combination returns
            // InvalidParameter even to a non-administrator.
            if (!AreParameterValid(cmdLine))
                return (int)(ExitCode.InvalidParameter);

            // Returns MissingAdminRights before any change is made when the parser reports that
            // the selected options need elevation the process does not have.
            if (parser.IsElevationMissing())
            {
                Console.WriteLine("Access Denied. Administrator permissions are needed to use the selected options.");
                Console.WriteLine("Use an administrator command prompt to complete these tasks.");
                return (int)ExitCode.MissingAdminRights;
            }

            Console.CancelKeyPress += new ConsoleCancelEventHandler(CancelKeyHandler);

            // check for wrong process arguments
            if (cmdLine.ShowHelp || Environment.GetCommandLineArgs().Length < 2 || parser.OnlyAdditionalParameters)
            {
                // GetCommandLineArgs includes the executable as its first element, so a length
                // below 2 means no arguments at all. Showing help in that case counts as success.
                CommandLineParameters.PrintHelp(parser);
                return (int)(ExitCode.Success);
            }

            try
            {
                // Must happen before any engine is created, because the engine handlers read this
                // flag each time a message is logged.
                consoleVerboseOutput = cmdLine.DebugOutput;
                IpPbxServiceControllerExtensions.GenerateConsoleOutput = true;

                // Validation wins over execution when both files are given. Both paths return
                // here, so none of the interactive steps below run with them.
                if (!string.IsNullOrEmpty(cmdLine.ValidateConfigurationFile))
                {
                    return (int)ValidateConfigurationFile(cmdLine.ValidateConfigurationFile);
                }

                if (!string.IsNullOrEmpty(cmdLine.ConfigurationFile))
                {
                    // UnattendedArguments holds the key=value pairs that
                    // ReadConfigurationAndExecute splits and hands to the engine.
                    return (int)ReadConfigurationAndExecute(cmdLine.ConfigurationFile, cmdLine.UnattendedArguments);
                }

                // -------------------------------------------------------------
                // handle interactive command line parameters
                // -------------------------------------------------------------

                IpPbxServices ippbxServices = new IpPbxServices();

                // Stop services before first change command
                StopServices(ippbxServices, cmdLine);

                // create protection level registry entries
                if (cmdLine.ConfigureSecurity)
                {
                    // The stored administrator group SID is refreshed first, before the DCOM and
                    // firewall settings and the scheduled task reinstall that follow.
                    UpdateRegKeyAdminGroupSID();

                    // create Firewall entries
                    ConfigServiceSecurity();
                    // Its boolean result is ignored; when the component is not installed locally,
                    // the security step just goes on without the task reinstall.
                    ReinstallScheduledTask();
                }

                // AreParameterValid already rejects these configuration flags together with
                // /backup or /restore, so the inner check only keeps database writes out of backup
                // and restore runs.
                if (cmdLine.ConfigureIpPbxDB || cmdLine.ConfigureReportDB || cmdLine.ConfigureSecurity)
                {
                    if (!cmdLine.BackupDatabase && !cmdLine.RestoreDatabase)
                    {
                        using (ServiceController ippbxServiceController = new ServiceController("IpPbxSrv"))
                        {
                            // GetAccount gives the NTAccount the IpPbxSrv service runs under.
                            // ConfigureDatabaseConnectionsAndSecurity grants this account the
                            // server profile when /security is set.
                            var ippbxServiceAccount = ippbxServiceController.GetAccount();

                            ConfigureDatabaseConnectionsAndSecurity(cmdLine, ippbxServiceAccount);
                        }

                        // These two services are stopped after the new connections are written, in
                        // addition to whatever StopServices stopped earlier.
                        IpPbxServices.StopCDS();
                        IpPbxServices.StopReporting();
                    }
                }

                // Runs after any connection writes, so viewing and testing show the configuration
                // just written, not the earlier one.
                ViewAndTestConfiguration(cmdLine);

                // Validation makes /backup and /restore mutually exclusive, so at most one of
                // these two blocks runs.
                if (cmdLine.BackupDatabase)
                {
                    BackupDatabase(cmdLine);
                }
                if (cmdLine.RestoreDatabase)
                {
                    RestoreDatabase(cmdLine);
                }

                if (cmdLine.ResetLicenseID || cmdLine.ConfigureSecurity)
                {
                    // CDS is started before the LibManager calls below, which connect to Host over
                    // NetTCP.
                    IpPbxServices.StartCDS();

                    // LibManager connects to the loopback host over NetTCP using the current
                    // Windows credentials, so the calls below run with the rights of the user who
                    // started this tool.
                    LibManager libManager = new LibManager();
                    libManager.WSBaseUrl = Host;
                    libManager.AuthenticationMode = SProxyObject.AuthenticationMode.CurrentCredentials;
                    libManager.BaseProtocol = SProxyObject.BaseProtocol.NetTCP;

                    if (cmdLine.ConfigureSecurity)
                    {
                        // grant the server service account access to the system users
                        using (ServiceController ippbxServiceController = new ServiceController("IpPbxSrv"))
                        {
                            // The service account gets linked to the internal users named in
                            // AddAccountToIpPbxUsers; the returned change flag is not used.
                            AddAccountToIpPbxUsers(ippbxServiceController.GetAccount(), libManager);
                        }
                    }

                    if (cmdLine.ResetLicenseID)
                    {
                        // Clears the stored licensing identity values. The returned change flag is
                        // not used either.
                        ResetClientAndResellerID(libManager);
                    }
                }

                // An explicit start request runs here, before the restart prompt, and uses the
                // same IpPbxServices instance that StopServices used.
                if (cmdLine.ServiceStart)
                {
                    ippbxServices.Start();
                }

                // ask to restart
                if (ippbxServices.ServicesHadBeenStopped)
                {
                    // ServicesHadBeenStopped is read from the instance StopServices acted on. /y
                    // restarts without asking; otherwise the prompt decides, and end of input
                    // counts as No.
                    bool restart = false;

                    if (cmdLine.AssumeYes)
                    {
                        restart = true;
                    }
                    else if (AskYesNo("Restart the services"))
                    {
                        restart = true;
                    }
                    // The restart happens only after every requested change above has finished; an
                    // exception earlier in the try block skips it.
                    if (restart)
                        ippbxServices.Restart();
                }
            }
            catch (IpPbxConfigException eEx)
            {
                // IpPbxConfigException carries its own ExitCode, which is returned unchanged. /ex
                // switches the output from the message alone to the full ToString, which includes
                // inner exceptions and the stack trace.
                Console.WriteLine();
                if (eEx.ExitCode == ExitCode.MissingAdminRights)
                    Console.WriteLine("Access denied. Please check your account's permissions.");
                Console.WriteLine("{0}", cmdLine.ExtendedExceptions ? eEx.ToString() : eEx.Message);
                return (int)(eEx.ExitCode);
            }
            catch (Exception eEx)
            {
                Console.WriteLine();
                // Any other exception returns ExitCode.Exception. The access hint is printed only
                // when IsAccessDeniedException matches the direct inner exception.
                if (IsAccessDeniedException(eEx))
                    Console.WriteLine("Access denied. Please check your account's permissions.");
                Console.WriteLine("{0}", cmdLine.ExtendedExceptions ? eEx.ToString() : eEx.Message);
                return (int)(ExitCode.Exception);
            }

            // Reached only when every selected step ran without throwing and no prompt ended the
            // process.
            return (int)(ExitCode.Success);
        }

        /// <summary>
        /// checks for allowed parameter combinations
        /// </summary>
        /// <param name="cmdLine"></param>
        /// <returns></returns>
        static bool AreParameterValid(CommandLineParameters cmdLine)
        {
            // Both checks always run, so a command that breaks both rules prints both messages
            // before false is returned.
            bool bRet = true;

            // only certain parameters are allowed together with /backup
            if (cmdLine.BackupDatabase)
            {
                // Any listed flag or non-empty string value makes /backup invalid. BackupFile is
                // not in the list, so "/backup /file x.dat" passes while "/backup /y" fails.
                if (
                    cmdLine.ConfigureIpPbxDB ||
                    cmdLine.ConfigureReportDB ||
                    cmdLine.ConfigureSecurity ||
                    cmdLine.ViewConfiguration ||
                    cmdLine.RestoreDatabase ||
                    cmdLine.ResetLicenseID ||
                    cmdLine.TestIpPbxDB ||
                    cmdLine.TestReportDB ||
                    cmdLine.ServiceStop ||
                    cmdLine.AssumeYes ||
                    !string.IsNullOrEmpty(cmdLine.ConfigurationFile) ||
                    !string.IsNullOrEmpty(cmdLine.ValidateConfigurationFile) ||
                    !string.IsNullOrEmpty(cmdLine.UnattendedArguments) ||
                    !string.IsNullOrEmpty(cmdLine.UserIpPbx) ||
                    !string.IsNullOrEmpty(cmdLine.UserReport) ||
                    !string.IsNullOrEmpty(cmdLine.PasswordIpPbx) ||
                    !string.IsNullOrEmpty(cmdLine.PasswordReport) ||
                    !string.IsNullOrEmpty(cmdLine.InstanceIpPbx) ||
                    !string.IsNullOrEmpty(cmdLine.InstanceIpPbx))
                {
                    Console.WriteLine("Invalid parameter combination. /backup only allows /file, /ex and /verbose");
                    bRet = false;
                }
            }

            // only certain parameters are allowed together with /restore
            if (cmdLine.RestoreDatabase)
            {
                // /restore additionally needs a non-empty BackupFile. ServiceStop and AssumeYes
                // are not in this list, so "/restore /file x.dat /stop /y" passes while "/restore
                // /y" fails for the missing file.
                if (
                    string.IsNullOrEmpty(cmdLine.BackupFile) ||
                    cmdLine.ConfigureIpPbxDB ||
                    cmdLine.ConfigureReportDB ||
                    cmdLine.ConfigureSecurity ||
                    cmdLine.ViewConfiguration ||
                    cmdLine.BackupDatabase ||
                    cmdLine.ResetLicenseID ||
                    cmdLine.TestIpPbxDB ||
                    cmdLine.TestReportDB ||
                    !string.IsNullOrEmpty(cmdLine.ConfigurationFile) ||
                    !string.IsNullOrEmpty(cmdLine.ValidateConfigurationFile) ||
                    !string.IsNullOrEmpty(cmdLine.UnattendedArguments) ||
                    !string.IsNullOrEmpty(cmdLine.UserIpPbx) ||
                    !string.IsNullOrEmpty(cmdLine.UserReport) ||
                    !string.IsNullOrEmpty(cmdLine.PasswordIpPbx) ||
                    !string.IsNullOrEmpty(cmdLine.PasswordReport) ||
                    !string.IsNullOrEmpty(cmdLine.InstanceIpPbx) ||
                    !string.IsNullOrEmpty(cmdLine.InstanceIpPbx))
                {
                    Console.WriteLine("Invalid parameter combination. /restore requires /file and only allows /start, /stop, /y, /ex and /verbose");
                    bRet = false;
                }
            }

            return bRet;
        }

        /// <summary>
        /// Starts from InvalidConfigurationFile and turns to Success only when the engine reports
        /// that every queued task's parameters are valid. IpPbxConfigException becomes
        /// ExitCode.Exception; other exceptions reach Run's generic catch.
        /// </summary>
        static ExitCode ValidateConfigurationFile(string configurationFile)
        {
            Console.WriteLine("Validate '{0}'", configurationFile);
            var exitCode = ExitCode.InvalidConfigurationFile;

            try
            {
                ConfigurationEngine engine = new ConfigurationEngine();

                // TraceEventType gives lower numbers to more severe events, so "<= Warning" lets
                // Critical, Error and Warning through, while Information and Verbose need the
                // debug flag.
                engine.MessageLogged += (sender, args) =>
                    {
                        if (consoleVerboseOutput || args.TraceEventType <= TraceEventType.Warning)
                        {
                            var eventType = args.TraceEventType.ToString();
                            // Shortens the event type name to four characters for a short prefix:
                            // "Warning" becomes "Warn", "Information" becomes "Info", "Error"
                            // becomes "Erro".
                            if (eventType.Length > 4)
                                eventType = eventType.Substring(0, 4);
                            Console.WriteLine("{0} {1}", eventType, args.Message);
                        }
                    };

                // OEM and Culture are added before loading, so the file's tasks can refer to them.
                // Either reader throws IpPbxConfigException when its setting is missing or empty,
                // which the catch below turns into ExitCode.Exception.
                string oem = ReadOEMName();
                engine.Parameters.Add(
                    "OEM",
                    oem
                    );

                string culture = IpPbxConfig.Program.ReadCulture();
                engine.Parameters.Add(
                    "Culture",
                    culture
                    );

                // Loading queues the tasks without running them; ValidateQueuedTaskParameter then
                // checks the queued parameters only.
                engine.LoadTaskConfiguration(configurationFile, true);
                if (engine.ValidateQueuedTaskParameter())
                    exitCode = ExitCode.Success;
            }
            catch (IpPbxConfigException ippbxConfigException)
            {
                Console.WriteLine(ippbxConfigException.ToString());
                exitCode = ExitCode.Exception;
            }

            return exitCode;
        }

        /// <summary>
        /// Runs a task configuration file through ConfigurationEngine and records the result in the
        /// Windows event log. Every exception is caught, so the return value is always Success or
        /// Exception, and the trace file path is printed in both cases.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification="Need to log result into eventlog")]
        static ExitCode ReadConfigurationAndExecute(string configurationFile, string arguments)
        {
            Console.WriteLine("Execute '{0}'", configurationFile);
            var exitCode = ExitCode.Success;

            try
            {
                // The event source is created on first use under the log name from the settings.
                // Creating a source needs administrative rights, and a failure here lands in the
                // generic catch below.
                if (!EventLog.SourceExists("IpPbxConfig"))
                {
                    EventLog.CreateEventSource("IpPbxConfig", IpPbxConfig.Properties.Settings.Default.EventlogName);
                }

                ConfigurationEngine engine = new ConfigurationEngine();
                // Prints one dot per queue progress step, so a long run shows that it is still
                // working.
                engine.TaskQueueProgressChanged += (sender, args) =>
                    {
                        Console.Write(".");
                    };
                // Unlike the validation path, messages here also go to the trace file through
                // traceObjectEngine.
                engine.MessageLogged += new EventHandler<LogMessageEventArgs>(Engine_OnMessageLogged);


                string oem = ReadOEMName();
                engine.Parameters.Add(
                    "OEM",
                    oem
                    );

                string culture = IpPbxConfig.Program.ReadCulture();
                engine.Parameters.Add(
                    "Culture",
                    culture
                    );

                // ProductName is added only on this execution path; ValidateConfigurationFile
                // passes just OEM and Culture.
                string productName = ReadProductName();
                engine.Parameters.Add(
                    "ProductName",
                    productName
                    );

                if (!string.IsNullOrEmpty(arguments))
                {
                    // Pairs may be separated by ';' or ','. For "a=1; b = 2,c=3" the engine
                    // receives a="1", b="2" and c="3", because keys and values are trimmed.
                    var splittedArguments = arguments.Split(new[] {';', ','},
                                                            StringSplitOptions.RemoveEmptyEntries);

                    foreach (var argument in splittedArguments)
                    {
                        var current = argument.Split(new[] {'='},
                                                     StringSplitOptions.RemoveEmptyEntries);
                        // RemoveEmptyEntries drops empty parts, so "x=" and "=1" each give one
                        // part and "x=1=2" gives three. All of these throw; a value cannot contain
                        // '='.
                        if (current.Length != 2)
                            throw new IpPbxConfigException(string.Format("Invalid config file argument: {0}",
                                                                         argument));

                        var key = current[0].Trim();
                        var value = current[1].Trim();
                        // The indexer overwrites existing keys, so a key that appears twice keeps
                        // its last value.
                        engine.CommandLineParameters[key] = value;
                    }
                }

                engine.LoadTaskConfiguration(configurationFile, true);
                // RunQueue runs only after all parameters and command line values are set, because
                // the loaded tasks read them while running.
                engine.RunQueue();

                // The success text comes from the settings, with {0} replaced by the configuration
                // file path.
                var message = string.Format(CultureInfo.InvariantCulture,
                                            Settings.Default.EventlogSuccessMessage,
                                            configurationFile);

                EventLog.WriteEntry("IpPbxConfig", message, EventLogEntryType.Information);
            }
            catch (IpPbxConfigException eEx)
            {
                // Both catch blocks give the same result. The console shows only the message,
                // while the full exception details depend on the engine handler and the trace
                // configuration.
                Console.WriteLine("IpPbxConfig failed, Exception: {0}", eEx.Message);
                exitCode = ExitCode.Exception;
            }
            catch (Exception eEx)
            {
                Console.WriteLine("IpPbxConfig failed, Exception: {0}", eEx.Message);
                exitCode = ExitCode.Exception;
            }

            // Only the first trace listener is checked here, and only when it is an
            // STraceListener; GetCurrentLogFile scans the whole list instead.
            if (Trace.Listeners.Count > 0 && Trace.Listeners[0] is STraceListener)
            {
                Console.WriteLine("\r\nTrace file: {0}", ((STraceListener)Trace.Listeners[0]).CurrentFile);
            }

            // The literal 0 converts to the ExitCode type, so any result other than the enum's
            // zero value is logged as an error, with {0} set to the configuration file and {1} to
            // the current trace file path.
            if (exitCode != 0)
            {
                var message = string.Format(CultureInfo.InvariantCulture,
                                            Settings.Default.EventlogFailureMessage,
                                            configurationFile, GetCurrentLogFile());

                EventLog.WriteEntry("IpPbxConfig", message, EventLogEntryType.Error);
            }

            return exitCode;
        }

        /// <summary>
        /// Returns the CurrentFile of the first STraceListener in Trace.Listeners. When there is
        /// none, or an exception occurs, it returns an empty string, so the failure message
        /// formatting always gets a non-null value.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Must not fail, but always return a string.")]
        private static string GetCurrentLogFile()
        {
            try
            {
                foreach (var listener in Trace.Listeners)
                {
                    var rollingFileListener = listener as STraceListener;
                    if (rollingFileListener != null)
                    {
                        return rollingFileListener.CurrentFile;
                    }
                }
            }
            catch (Exception)
            {
                // don't want to crash here!
            }
            return string.Empty;
        }

        /// <summary>
        /// Reads OEMName from the applicationSettings section of this executable's configuration
        /// file. A missing section, a missing setting and an empty value each throw
        /// IpPbxConfigException naming the file path.
        /// </summary>
        static string ReadOEMName()
        {
            string oem = string.Empty;
            var outputConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var section = (ClientSettingsSection)outputConfig.GetSection("applicationSettings/SWConfigDataSharedLib.Properties.Settings");

            if (section == null)
            {
                throw new IpPbxConfigException("Configuration section in config file '" + outputConfig.FilePath + "' not found.");
            }

            var setting = section.Settings.Get("OEMName");

            if (setting == null)
            {
                throw new IpPbxConfigException("Value 'OEMName' in config file '" + outputConfig.FilePath + "' not found.");
            }

            // ValueXml is the setting's value element, and InnerText is its raw text; no type
            // conversion is applied.
            var value = setting.Value.ValueXml.InnerText;

            if (string.IsNullOrEmpty(value))
            {
                throw new IpPbxConfigException("The value 'OEMName' in config file '" + outputConfig.FilePath + "' is empty.");
            }

            return value;
        }

        /// <summary>
        /// Same lookup as ReadOEMName with the ProductName key; used only by
        /// ReadConfigurationAndExecute.
        /// </summary>
        static string ReadProductName()
        {
            string productName = string.Empty;
            var outputConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var section = (ClientSettingsSection)outputConfig.GetSection("applicationSettings/SWConfigDataSharedLib.Properties.Settings");

            if (section == null)
            {
                throw new IpPbxConfigException("Configuration section in config file '" + outputConfig.FilePath + "' not found.");
            }

            var setting = section.Settings.Get("ProductName");

            if (setting == null)
            {
                throw new IpPbxConfigException("Value 'ProductName' in config file '" + outputConfig.FilePath + "' not found.");
            }

            var value = setting.Value.ValueXml.InnerText;

            if (string.IsNullOrEmpty(value))
            {
                throw new IpPbxConfigException("The value 'ProductName' in config file '" + outputConfig.FilePath + "' is empty.");
            }

            return value;
        }

        /// <summary>
        /// Same lookup with the Culture key. The text is passed to the engine as is, without any
        /// check that it names a real culture.
        /// </summary>
        static string ReadCulture()
        {
            string culture = string.Empty;
            var outputConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var section = (ClientSettingsSection)outputConfig.GetSection("applicationSettings/SWConfigDataSharedLib.Properties.Settings");

            if (section == null)
            {
                throw new IpPbxConfigException("Configuration section in config file '" + outputConfig.FilePath + "' not found.");
            }

            var setting = section.Settings.Get("Culture");
            if (setting == null)
            {
                throw new IpPbxConfigException("Value 'Culture' in config file '" + outputConfig.FilePath + "' not found.");
            }

            var value = setting.Value.ValueXml.InnerText;
            if (string.IsNullOrEmpty(value))
            {
                throw new IpPbxConfigException("The value 'Culture' in config file '" + outputConfig.FilePath + "' is empty.");
            }

            return value;
        }

        /// <summary>
        /// Writes each engine message to traceObjectEngine at the matching trace level, echoes it
        /// to the console under the same severity rule as the validation handler, and traces an
        /// attached exception at that level. Critical maps to TraceLevel.Error.
        /// </summary>
        static void Engine_OnMessageLogged(object sender, LogMessageEventArgs e)
        {
            if (traceObjectEngine != null)
            {
                // Event types without a case, such as Start or Stop, keep the Info level and are
                // not written to the trace file; they are numerically above Warning, so the
                // console shows them only in verbose mode.
                TraceLevel level = TraceLevel.Info;

                switch (e.TraceEventType)
                {
                    case TraceEventType.Critical:
                        level = TraceLevel.Error;
                        traceObjectEngine.TraceError(
                            e.MethodName,
                            "{0}",
                            new object[] { e.Message }
                            );
                        break;

                    case TraceEventType.Error:
                        traceObjectEngine.TraceError(
                            e.MethodName,
                            "{0}",
                            new object[] { e.Message }
                            );
                        level = TraceLevel.Error;
                        break;

                    case TraceEventType.Information:
                        traceObjectEngine.TraceInfo(
                            e.MethodName,
                            "{0}",
                            new object[] { e.Message }
                            );
                        level = TraceLevel.Info;
                        break;

                    case TraceEventType.Verbose:
                        traceObjectEngine.TraceVerbose(
                            e.MethodName,
                            "{0}",
                            new object[] { e.Message }
                            );
                        level = TraceLevel.Verbose;
                        break;

                    case TraceEventType.Warning:
                        level = TraceLevel.Warning;
                        traceObjectEngine.TraceWarning(
                            e.MethodName,
                            "{0}",
                            new object[] { e.Message }
                            );
                        break;
                }

                // The prefix comes from the TraceLevel name, not from the event type: "Error"
                // becomes "Erro", "Warning" becomes "Warn", "Verbose" becomes "Verb", and "Info"
                // stays the same.
                var eventType = level.ToString();
                if (eventType.Length > 4)
                    eventType = eventType.Substring(0, 4);
                if (consoleVerboseOutput || e.TraceEventType <= TraceEventType.Warning)
                {
                    Console.WriteLine("{0} {1}", eventType, e.Message);
                }
                // The exception is traced even when the message itself was not printed to the
                // console.
                if (e.Exception != null)
                {
                    traceObjectEngine.TraceException(level, e.Exception, true);
                }
            }
        }

        /// <summary>
        /// Writes the requested database connections and, for /security, grants database profiles.
        /// The current user and, when it runs as LocalSystem, the local Administrator get the admin
        /// profile; the service account gets the server profile.
        /// </summary>
        static void ConfigureDatabaseConnectionsAndSecurity(CommandLineParameters cmdLine, NTAccount serviceAccount)
        {
            if (cmdLine.ConfigureIpPbxDB)
            {
                SetDB(cmdLine.InstanceIpPbx, cmdLine.DatabaseIpPbx, cmdLine.UserIpPbx, cmdLine.PasswordIpPbx, SDBConnection.ConnectionType.IpPbx);
            }

            using (ServiceController ippbxServiceController = new ServiceController("IpPbxReport"))
            {
                // The report database is set only when the report service is installed and
                // enabled. Otherwise /report options are skipped without any message.
                if (ippbxServiceController.IsInstalled() && cmdLine.ConfigureReportDB && ippbxServiceController.IsEnabled())
                {
                    SetDB(cmdLine.InstanceReport, cmdLine.DatabaseReport, cmdLine.UserReport, cmdLine.PasswordReport, SDBConnection.ConnectionType.Report);
                }
            }

            // If /security option selected, adding account for reported user
            if (cmdLine.ConfigureSecurity)
            {
                SetupDACFx setup;
                GenericIdentity identity;

                // SetupDACFx connects to the loopback host; every grant below goes through this
                // one instance.
                setup = new SetupDACFx(Host);

                //  Addig current executing user
                identity = new GenericIdentity(WindowsIdentity.GetCurrent().Name);

                setup.GrantAdminAccessToWindowsUser(identity, SetupDACFx.DefaultAdminProfile);
                Console.WriteLine("Account '{0}' add to the IpPbx Administrator profile.", identity.Name);

                // if executing user is LocalSystem decide to add Administrator user
                if (WindowsIdentity.GetCurrent().IsSystem)
                {
                    // LocalSystem is not an interactive user, so the machine's local Administrator
                    // account, named "MACHINE\Administrator" in the form used here, gets admin
                    // access too.
                    identity = new GenericIdentity(Environment.MachineName + "\\Administrator");
                    setup.GrantAdminAccessToWindowsUser(identity, SetupDACFx.DefaultAdminProfile);
                    Console.WriteLine("Account '{0}' add to the IpPbx Administrator profile.", identity.Name);
                }

                //  Adding IpPbxSrv Account
                identity = new GenericIdentity(serviceAccount.Value);
                // serviceAccount comes from the IpPbxSrv service in Run and gets the server
                // profile rather than the admin profile.
                setup.GrantAdminAccessToWindowsUser(identity, SetupDACFx.IpPbxSrvProfile);
                Console.WriteLine("Account '{0}' add to the IpPbx Server profile.", identity.Name);
            }
        }

        /// <summary>
        /// Runs view, then IpPbx test, then report test. A failed connection test prints its
        /// message and goes on, while a failure to read the registry configuration throws to Run.
        /// </summary>
        static void ViewAndTestConfiguration(CommandLineParameters cmdLine)
        {
            // view config if requested
            if (cmdLine.ViewConfiguration)
            {
                ViewDbConfiguration();
            }

            if (cmdLine.TestIpPbxDB)
            {
                TestDB(SDBConnection.ConnectionType.IpPbx);
            }

            if (cmdLine.TestReportDB)
            {
                TestDB(SDBConnection.ConnectionType.Report);
            }
        }

        static void StopServices(IpPbxServices ippbxServices, CommandLineParameters cmdLine)
        {
            // Returns without prompting when nothing is running, so later steps proceed with the
            // services as they are.
            if (!ippbxServices.AreServicesRunning())
                return;

            // A backup never stops services, even when some are running.
            if (cmdLine.BackupDatabase)
            {
                return;
            }
            // Nothing selected that requires stopped services
            if (!cmdLine.ConfigureIpPbxDB && !cmdLine.ConfigureReportDB && !cmdLine.ConfigureSecurity && !cmdLine.RestoreDatabase && !cmdLine.ServiceStop)
            {
                return;
            }

            // stop all services when needed
            if (!cmdLine.AssumeYes)
            {
                // The prompt includes the text WillStop returns. Declining exits the process at
                // once with UserCancel, before any change is made.
                if (!AskYesNo("Stop the services " + ippbxServices.WillStop()))
                {
                    Console.WriteLine("Operation canceled by user");
                    Environment.Exit((int)ExitCode.UserCancel);
                }
            }
            // The argument is the negation of ServiceStop, so it is false exactly when the user
            // asked to stop the services explicitly.
            ippbxServices.Stop(!cmdLine.ServiceStop);
        }

        #region Backup Database

        /// <summary>
        /// A rooted path is returned unchanged. A relative name such as "my.dat" is joined to the
        /// folder of an installer component found by its GUID, with no component state check; the
        /// component must have a location whose folder exists, or DirectoryNotFoundException is
        /// thrown.
        /// </summary>
        static string GetAbsoluteBackupFile(string backupFile)
        {
            if (Path.IsPathRooted(backupFile))
            {
                return backupFile;
            }

            // Relative names are placed beside the installed backup component
            FileInfo backupComponent = GetMsiComponent(new Guid("{1C5F914E-03C0-4730-8540-95FF9A1D5474}"), false);
            if (backupComponent == null)
            {
                throw new DirectoryNotFoundException("Default IpPbx backup directory not found.");
            }

            if (!backupComponent.Directory.Exists)
            {
                throw new DirectoryNotFoundException("Default IpPbx backup directory \"" + backupComponent.Directory.FullName + "\" not found.");
            }

            return Path.Combine(backupComponent.Directory.FullName, backupFile);
        }

        static void BackupDatabase(CommandLineParameters cmdLine)
        {
            // Generate backup_file_name if not set
            string backupFileName = cmdLine.BackupFile;
            // The default name uses local time down to the second, so two backups started within
            // the same second get the same name, and the second one fails on the existence check
            // below.
            if (string.IsNullOrEmpty(backupFileName))
            {
                backupFileName = "IpPbxBackup-" + System.DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss") + ".dat";
            }

            // Handle path name 
            backupFileName = GetAbsoluteBackupFile(backupFileName);

            // Existing files are never overwritten; the IOException reaches Run's generic catch
            // and returns ExitCode.Exception.
            if (File.Exists(backupFileName))
            {
                throw new System.IO.IOException("The backup file \"" + backupFileName + "\" already exists.", unchecked((int)0x80070050));
            }

            SDBConnection database = null;

            // The command line decides only when both instance and database are given. If just one
            // is set, it is ignored and the registry configuration is used.
            if (!string.IsNullOrEmpty(cmdLine.InstanceIpPbx) && !string.IsNullOrEmpty(cmdLine.DatabaseIpPbx))
            {
                // Using database name from command line
                database = new SDBConnection(cmdLine.InstanceIpPbx, cmdLine.DatabaseIpPbx);
            }
            else
            {
                // Using IpPbx configurated database
                database = Setup.GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType.IpPbx);
            }

            // Exist is checked before the access test, so a wrong instance or database name fails
            // here with ArgumentException.
            if (!database.Exist)
            {
                throw new ArgumentException("IpPbx Database connection not found.");
            }

            // When the configured account lacks admin access, the connection switches to Windows
            // authentication, so the backup then runs with the rights of the account running this
            // tool.
            if (!database.HasAdminAccess())
            {
                // Using integrated security
                database.IntegratedSecurity = true;
            }

            DatabaseManager databaseTask = new DatabaseManager();

            Console.WriteLine("Backup database \"{0}\" (SQL Server Instance \"{1}\")", database.DBName, database.DBInstance);
            Console.WriteLine("       to file \"{0}\" ...", backupFileName);

            // The backup uses the connection string, database name and absolute file path built
            // above; the file is written wherever the server process writes it.
            databaseTask.backupDataBase(database.ConnectionString(false, true), database.DBName, backupFileName);

            Console.WriteLine("Backup finished.");
        }


        #endregion

        #region Restore Database

        /// <summary>
        /// Restores over the configured or named IpPbx database. It asks for confirmation unless /y
        /// is set, and the backup file must already exist at the absolute path
        /// GetAbsoluteBackupFile builds.
        /// </summary>
        static void RestoreDatabase(CommandLineParameters cmdLine)
        {
            // AreParameterValid already requires /file with /restore; this check repeats it for
            // direct calls.
            if (string.IsNullOrEmpty(cmdLine.BackupFile))
            {
                throw new ArgumentException("Backup filename not specified.");
            }

            if (!cmdLine.AssumeYes)
            {
                // Declining ends the process with UserCancel. The services stopped earlier by
                // StopServices are not restarted in that case.
                if (!AskYesNo("Restore IpPbx database from file"))
                {
                    Console.WriteLine("Restore canceled by user");
                    Environment.Exit((int)ExitCode.UserCancel);
                }
            }

            // Handle path name 
            var backupFileName = GetAbsoluteBackupFile(cmdLine.BackupFile);

            // Relative names are looked up in the component folder, so a file in the current
            // directory must be passed as a full path.
            if (!File.Exists(backupFileName))
            {
                throw new System.IO.FileNotFoundException("Backup file \"" + backupFileName + "\" not found.");
            }

            SDBConnection database = null;
            string databaseName;

            // With both names on the command line, the connection targets the instance's "master"
            // database, and the target name is passed to the restore as a separate argument.
            if (!string.IsNullOrEmpty(cmdLine.InstanceIpPbx) && !string.IsNullOrEmpty(cmdLine.DatabaseIpPbx))
            {
                // Using database name from command line
                database = new SDBConnection(cmdLine.InstanceIpPbx, "master");
                databaseName = cmdLine.DatabaseIpPbx;
            }
            else
            {
                // Using IpPbx configurated database
                database = Setup.GetCurrentDatabaseConfigurationFromRegistry(SDBConnection.ConnectionType.IpPbx);
                // The name is saved before the connection object is rebuilt from the registry
                // connection's string, so restoreDataBase still gets the configured database name.
                databaseName = database.DBName;
                database = new SDBConnection(database.ConnectionString(false, true));
            }

            // Here Exist is checked against the rebuilt connection, and the message refers to the
            // instance rather than the database.
            if (!database.Exist)
            {
                throw new ArgumentException("IpPbx Database instance not found.");
            }

            // Same fallback as the backup: without admin access under the configured account,
            // Windows authentication is used instead.
            if (!database.HasAdminAccess())
            {
                // Using integrated security
                database.IntegratedSecurity = true;
            }

            DatabaseManager databaseTask = new DatabaseManager();

            Console.WriteLine("Restore database \"{0}\" (SQL Server Instance \"{1}\")", databaseName, database.DBInstance);
            Console.WriteLine("        from file \"{0}\" ...", backupFileName);

            databaseTask.restoreDataBase(database.ConnectionString(false, true), databaseName, backupFileName);

            Console.WriteLine("Restore finished.");
        }

        #endregion

        #region View and Test database configuration

        /***************************************************
         *  Check the current DataBase Connection
         **************************************************/

        static void TestDB(SDBConnection.ConnectionType connectionType)
        {
            // Reads the stored configuration for the given type and prints any failure message
            // instead of throwing. Registry read errors still propagate to Run.
            var errorMessage = TestDB(
                Setup.GetCurrentDatabaseConfigurationFromRegistry(connectionType),
                connectionType,
                true);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                Console.Write(errorMessage + Environment.NewLine);
            }
        }

        /// <summary>
        /// Returns null when the connection works and the database schema matches connectionType;
        /// otherwise it returns a message. SetDB passes false for displayInfo, so only the message
        /// comes back and nothing is printed.
        /// </summary>
        static string TestDB(SDBConnection databaseConnection, SDBConnection.ConnectionType connectionType, bool displayInfo)
        {
            var connectionTypeName = ConnectionTypeToString(connectionType);

            if (displayInfo )
            {
                Console.WriteLine("Connecting {0} '{1}'...", connectionTypeName, databaseConnection.DBName);
            }

            // TestConnection is called with false as its first argument, and its failure text
            // becomes the second line of the returned message.
            string errormsg;
            if (!databaseConnection.TestConnection(false, out errormsg))
            {
                // The first failure returns at once, so the schema check below runs only on a
                // reachable database.
                return string.Format(CultureInfo.InvariantCulture, "Can not connect {0}.\n{1}", connectionTypeName, errormsg);
            }

            // Check DB Schema
            if (databaseConnection.GetDatabaseType() != connectionType)
            {
                return string.Format(CultureInfo.InvariantCulture, "The database '{0}' is not a valid {1}.", databaseConnection.DBName, connectionTypeName);
            }
            // Reached only when both checks pass; with displayInfo false, success is silent.
            if (displayInfo)
                Console.WriteLine("The {0} connection is valid.", connectionTypeName);

            return null;
        }

        /// <summary>
        /// Only the IpPbx and Report types have names. Any other value throws ArgumentException,
        /// which also stops TestDB, SetDB and ViewDbConfiguration for that type.
        /// </summary>
        static string ConnectionTypeToString(SDBConnection.ConnectionType connectionType)
        {
            switch (connectionType)
            {
                case SDBConnection.ConnectionType.IpPbx:
                    return "IpPbx database";

                case SDBConnection.ConnectionType.Report:
                    return "Report database";
            }

            throw new ArgumentException("Unknown database type.");
        }

        /***************************************************
         * View current database configuration
         **************************************************/

        static void ViewDbConfiguration()
        {
            SDBConnection.ConnectionType connectionType;
            SDBConnection databaseConnection;
            string type;
            string password;

            connectionType = SDBConnection.ConnectionType.IpPbx;
            // The IpPbx connection is always shown first. An exception while reading it propagates
            // and suppresses the report section.
            databaseConnection = Setup.GetCurrentDatabaseConfigurationFromRegistry(connectionType);
            type = ConnectionTypeToString(connectionType) + " connection";
            // The password is never printed: a null or empty password shows "<empty>", and any
            // other value shows four asterisks.
            password = string.IsNullOrEmpty(databaseConnection.Password) ? "<empty>" : "****";

            Console.WriteLine();
            Console.WriteLine(type);
            // The underline matches the heading length: "IpPbx database connection" has 25
            // characters, so 25 dashes are printed.
            Console.WriteLine(new string('-', type.Length));

            Console.WriteLine("SQL Server Instance : {0}", databaseConnection.DBInstance);
            Console.WriteLine("Database Name       : {0}", databaseConnection.DBName);
            Console.WriteLine("User name           : {0}", databaseConnection.UserName);
            Console.WriteLine("Password            : {0}", password);

            Console.WriteLine();

            // Check if report is enabled
            using (ServiceController ippbxServiceController = new ServiceController("IpPbxReport"))
            {
                // The report section appears only when the report service is installed and
                // enabled, the same rule ConfigureDatabaseConnectionsAndSecurity uses before
                // writing it.
                if (!ippbxServiceController.IsInstalled())
                {
                    // not available
                    return;
                }

                if (ippbxServiceController.IsEnabled())
                {
                    connectionType = SDBConnection.ConnectionType.Report;
                    databaseConnection = Setup.GetCurrentDatabaseConfigurationFromRegistry(connectionType);
                    type = ConnectionTypeToString(connectionType) + " connection";
                    password = string.IsNullOrEmpty(databaseConnection.Password) ? "<empty>" : "****";

                    Console.WriteLine();
                    Console.WriteLine(type);
                    Console.WriteLine(new string('-', type.Length));

                    Console.WriteLine("SQL Server Instance : {0}", databaseConnection.DBInstance);
                    Console.WriteLine("Database            : {0}", databaseConnection.DBName);
                    Console.WriteLine("User name           : {0}", databaseConnection.UserName);
                    Console.WriteLine("Password            : {0}", password);

                    Console.WriteLine();
                }
            }
        }

        #endregion

        #region Set Database

        /***************************************************
        * Set user and connection string
        **************************************************/

        static void SetDB(string instance, string database, string user, string password, SDBConnection.ConnectionType connectionType)
        {
            // Merges the given values into the stored connection for connectionType, requires all
            // four values, tests the connection, writes it through Setup, and leaves maintenance
            // mode when the instance or database changed.
            SDBConnection databaseConnection;
            string type;
            var migrateDatabase = false;
            string validationResult;
            SDBConnection databaseAdminConnection;
            Setup setup;

            // try to load DB information from registry or create a new one if this data is empty
            try
            {
                // When the registry has no configuration, the catch below builds a connection from
                // the arguments with SQL authentication and tests it at once. In that case an
                // empty argument fails in the test rather than at the "Define the ..." checks.
                databaseConnection = Setup.GetCurrentDatabaseConfigurationFromRegistry(connectionType);
                type = ConnectionTypeToString(connectionType);
            }
            catch (SConfigException)
            {
                // Use "empty" database connection if no configuration was found in registry
                Console.WriteLine("No configured database connection found. Creating a new connection.");

                // init object
                databaseConnection = new SDBConnection(instance, database);
                databaseConnection.IntegratedSecurity = false;
                databaseConnection.UserName = user;
                databaseConnection.Password = password;

                // Test/Load database connection
                validationResult = TestDB(databaseConnection, connectionType, false);
                if (!string.IsNullOrEmpty(validationResult))
                {
                    throw new IpPbxConfigException(validationResult);
                }

                type = ConnectionTypeToString(connectionType);
            }

            // Set new connection_string
            if (!String.IsNullOrEmpty(instance))
            {
                // Names are compared without case. Stored "SQL1" with argument "sql1" is no
                // migration, while argument "SQL2" marks one; on the new-connection path the
                // values match, so no migration is marked.
                if (String.Compare(instance, databaseConnection.DBInstance, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    migrateDatabase = true;
                }
                databaseConnection.DBInstance = instance;
            }

            if (!String.IsNullOrEmpty(database))
            {
                if (String.Compare(database, databaseConnection.DBName, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    migrateDatabase = true;
                }
                databaseConnection.DBName = database;
            }

            // An empty user or password argument keeps the stored value, so only the changed parts
            // need to be passed.
            if (!String.IsNullOrEmpty(user))
            {
                databaseConnection.UserName = user;
            }

            if (!String.IsNullOrEmpty(password))
            {
                databaseConnection.Password = password;
            }

            // Check for valid parameters
            if (string.IsNullOrEmpty(databaseConnection.DBInstance))
            {
                throw new IpPbxConfigException(string.Format(
                    CultureInfo.InvariantCulture,
                    "Define the {0} SQL Server Instance.", type));
            }

            if (string.IsNullOrEmpty(databaseConnection.DBName))
            {
                throw new IpPbxConfigException(string.Format(
                    CultureInfo.InvariantCulture,
                    "Define the {0} name.", type));
            }

            if (string.IsNullOrEmpty(databaseConnection.UserName))
            {
                throw new IpPbxConfigException(string.Format(
                    CultureInfo.InvariantCulture,
                    "Define the {0} user name.", type));
            }

            if (string.IsNullOrEmpty(databaseConnection.Password))
            {
                throw new IpPbxConfigException(string.Format(
                    CultureInfo.InvariantCulture,
                    "Define the {0} password.", type));
            }

            // Test/Load database connection
            validationResult = TestDB(databaseConnection, connectionType, false);

            // Any failure here throws before anything is written, so a connection that is
            // unreachable or has the wrong schema is never stored.
            if (!string.IsNullOrEmpty(validationResult))
            {
                throw new IpPbxConfigException(validationResult);
            }

            // Check for sufficient user rights
            if (!databaseConnection.HasProductionAccess())
            {
                StringBuilder message = new StringBuilder();

                message.AppendFormat(
                    CultureInfo.InvariantCulture,
                    "The user '{0}' is not member of the database roles\n",
                    databaseConnection.UserName);

                message.AppendLine("'db_datareader', 'db_datawriter' and 'IpPbxUser'. ");
                message.AppendLine("In case of insufficient rights of the configured user ");
                message.AppendLine("the service will have no access to the relating ");
                message.AppendLine("database. Then an access denied message will be shown. ");
                message.AppendLine("Do you want to continue");

                if (!AskYesNo(message.ToString()))
                {
                    Environment.Exit((int)ExitCode.UserCancel);
                }
            }

            // OEMAdmin (DBO of current database) account
            databaseAdminConnection = new SDBConnection(databaseConnection.ConnectionString(false, false));
            // The admin connection is a copy of the user connection's string switched to Windows
            // authentication, so setup work runs under the account running this tool.
            databaseAdminConnection.IntegratedSecurity = true;

            // Create setup object for writing 
            setup = new Setup(Host, (ushort)SWConfigDataClientLib.LibManager.DefaultTCPPort, databaseConnection, databaseAdminConnection);

            // Write new connection_string

            Console.WriteLine("Writing {0} configuration.", type);
            // WriteConnectionString is called with false as its last argument and stores the
            // merged connection for this type.
            setup.WriteConnectionString(databaseConnection, connectionType, false);

            // Remove access to production database if migration
            if (migrateDatabase)
            {
                // Runs only when the instance or database name changed in this call.
                Console.WriteLine("Deactivating database maintenance mode.");
                setup.RemoveMaintenanceAccess();
            }
        }
        #endregion

        /// <summary>
        /// Opens HKLM\SOFTWARE\{OEMName}\{product}\CurrentVersion\Options for writing, with OEMName
        /// read from the configuration file as in ReadOEMName. For product "General" that is
        /// SOFTWARE\{OEMName}\General\CurrentVersion\Options; a key that cannot be opened throws
        /// IpPbxConfigException.
        /// </summary>
        static RegistryKey OpenOemRegistryKey(string product)
        {
            string sOEM = string.Empty;

            // Load OEM from config file 
            var outputConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            var section = (ClientSettingsSection)outputConfig.GetSection("applicationSettings/SWConfigDataSharedLib.Properties.Settings");

            if (section == null)
            {
                throw new IpPbxConfigException("Configuration section in config file '" + outputConfig.FilePath + "' not found.");
            }

            var setting = section.Settings.Get("OEMName");
            if (setting == null)
            {
                throw new IpPbxConfigException("Value 'OEMName' in config file '" + outputConfig.FilePath + "' not found.");
            }

            var oemNameValue = setting.Value.ValueXml.InnerText;
            if (string.IsNullOrEmpty(oemNameValue))
            {
                throw new IpPbxConfigException("The value 'OEMName' in config file '" + outputConfig.FilePath + "' is empty.");
            }
            sOEM = oemNameValue;

            // open the product's options registry location

            var registryKeyName = string.Format(
                CultureInfo.InvariantCulture, @"SOFTWARE\{0}\{1}\CurrentVersion\Options", sOEM, product);

            RegistryKey rk = Registry.LocalMachine.OpenSubKey(registryKeyName, true);
            if (rk == null)
            {
                throw new IpPbxConfigException("Can not open registry key HKLM\\" + registryKeyName);
            }

            return rk;
        }

        #region Security registry infos

        /*****************************************
         * Write Authorization Group Data
         ****************************************/
        static void UpdateRegKeyAdminGroupSID()
        {
            // The key is opened writable because the SID value may be rewritten below.
            RegistryKey rk = OpenOemRegistryKey("General");
            string groupName = (string)rk.GetValue("AdminGroupName");
            string groupSID = (string)rk.GetValue("AdminGroupSID");

            if (string.IsNullOrEmpty(groupName))
            {
                throw new IpPbxConfigException("Can not read registry value 'AdminGroupName'");
            }

            // Translate looks the group name up in Windows and throws when the name cannot be
            // mapped to an account.
            NTAccount sidAccount = new NTAccount(groupName);
            var sid = (SecurityIdentifier)sidAccount.Translate(typeof(SecurityIdentifier));

            // A missing AdminGroupSID value reads as null and never compares equal, so it gets
            // written; an equal value in different case is left alone.
            if (String.Compare(groupSID, sid.ToString(), StringComparison.OrdinalIgnoreCase) != 0)
            {
                rk.SetValue("AdminGroupSID", sid.ToString(), RegistryValueKind.String);

                Console.WriteLine("Security Identifier updated (Group:'{0}', SID:'{1}')", groupName, sid.ToString());
            }
        }

        /// <summary>
        /// Adds the specified account to each relevant user of the database.
        /// </summary>
        /// <param name="windowsAccount">The account.</param>
        /// <param name="libManager">The lib manager.</param>
        /// <returns>true if changes where made to the database</returns>
        static bool AddAccountToIpPbxUsers(NTAccount windowsAccount, LibManager libManager)
        {
            // Only these four internal user names are searched. Users already linked to the
            // account's SID are skipped, so repeated runs change nothing and return false.
            bool bRet = false;
            string[] users = { "Conf", "Fax", "MEMU", "3pcc" };

            // convert NtAccount to SID
            SecurityIdentifier sid = (SecurityIdentifier)windowsAccount.Translate(typeof(SecurityIdentifier));

            // Prepare object for Database Storage
            UserNTAccountEntry entry = new UserNTAccountEntry();
            // The SID string is upper-cased with the invariant culture, and stored values are
            // upper-cased the same way before comparing, so case differences do not create
            // duplicate links.
            entry.NTAccount = sid.ToString().ToUpper(CultureInfo.InvariantCulture);

            foreach (string user in users)
            {
                // Each name gets a fresh enumerator, which is released with FreeForReuse after its
                // matches are processed.
                UserEnum userEnum = libManager.GetUserEnum();
                userEnum.ExecuteInternalNameFilter(user, new OrderByList());

                while (userEnum.MoveNext())
                {
                    // Getting user entry
                    UserEntry userEntry = userEnum.GetCurrentObject();

                    // Check if the entry is already present
                    bool alreadyLinked = false;
                    // alreadyLinked becomes true when the SID is already linked, and in that case
                    // the user is skipped.
                    foreach (UserNTAccountEntry account in userEntry.UserNTAccountEntryCollection)
                    {
                        // The existing links of each user are scanned; one match is enough to skip
                        // that user.
                        if (account.NTAccount.ToUpper(CultureInfo.InvariantCulture) == entry.NTAccount)
                        {
                            alreadyLinked = true;
                            break;
                        }
                    }

                    if (!alreadyLinked)
                    {
                        // The same entry object is added to each user that lacks the link, and
                        // each user is saved at once with Update(true).
                        userEntry.UserNTAccountEntryCollection.Add(entry);

                        // Updating userEntry into DataBase
                        userEntry.Update(true);
                        // Printed only for users that were changed, so the console output lists
                        // the new links.
                        Console.WriteLine("Account '{0}' grant access to IpPbx user '{1}'", windowsAccount.ToString(), userEntry.Name);
                        bRet = true;
                    }
                }
                userEnum.FreeForReuse();
            }

            return bRet;
        }

        /// <summary>
        /// Resets the client_id and reseller_id in DB.
        /// </summary>
        /// <param name="libManager">The lib manager.</param>
        /// <returns></returns>
        static bool ResetClientAndResellerID(LibManager libManager)
        {
            // Reads ClientID and ResellerID from the Server/Licensing global configuration and
            // writes Guid.Empty back for each one that differs from it. Returns true when at least
            // one value was written.
            bool bRet = false;
            string[] InstallationIDs = { "ClientID", "ResellerID" };

            GlobalConfigItems items = libManager.GetGlobalConfigItems();
            foreach (string InstallationID in InstallationIDs)
            {
                // Guid.Empty is also the default for the read, so a missing item counts as already
                // reset and is not written.
                if (!items.ReadGlobalConfigGuidItem("Server", "Licensing", InstallationID, Guid.Empty).Equals(Guid.Empty))
                {
                    items.WriteGlobalConfigItem("Server", "Licensing", InstallationID, Guid.Empty);
                    Console.WriteLine("Local computer identity '{0}' set back", InstallationID);
                    bRet = true;
                }
            }

            // The items object is released after both identifiers were processed.
            items.FreeForReuse();
            return bRet;
        }

        /*****************************************
         * Enable COM Security                    
         ****************************************/
        static void ConfigServiceSecurity()
        {
            // Reads the administrator group name from the same "General" options key that
            // UpdateRegKeyAdminGroupSID uses; a missing or empty name throws before any DCOM or
            // firewall change.
            RegistryKey configSecurity = OpenOemRegistryKey("General");
            string sGroupName = (string)configSecurity.GetValue("AdminGroupName");

            if (string.IsNullOrEmpty(sGroupName))
            {
                throw new IpPbxConfigException("Can not read registry value 'AdminGroupName'");
            }

            NTAccount AdminGroup = new NTAccount(sGroupName);

            Utilities util = new Utilities();
            // Change DCOM security
            util.CheckAndSetMachineWideDCOMLimits();

            // AppID IpPbxSrv, HwDSrv, QueueManager and IpPbxMEM are specific for each OEM
            // AppID IpPbxCDS is equal for each OEM
            using (ServiceController ippbxServiceController = new ServiceController("IpPbxSrv"))
            {
                // Permissions for the HwDSrv and QueueManager applications are set only when both
                // IpPbxSrv and that service are installed, and they are granted to the IpPbxSrv
                // account, not to each service's own account.
                if (ippbxServiceController.IsInstalled())
                {
                    using (ServiceController hwdServiceController = new ServiceController("HwDSrv"))
                    {
                        if (hwdServiceController.IsInstalled())
                        {
                            util.SetApplicationDCOMPermissions(Resources.AppIDHwdSrv, ippbxServiceController.GetAccount(), false, true, false);
                        }
                    }
                    using (ServiceController queueServiceController = new ServiceController("QueueManager"))
                    {
                        if (queueServiceController.IsInstalled())
                        {
                            util.SetApplicationDCOMPermissions(Resources.AppIDQueueMgr, ippbxServiceController.GetAccount(), false, true, false);
                        }
                    }
                    // The IpPbxSrv application gets the admin group here and, in the next block,
                    // the CDS account too when CDS is installed; both calls use the same
                    // application ID.
                    util.SetApplicationDCOMPermissions(Resources.AppIDIpPbxSrv, AdminGroup, false, true, false);
                }
            }

            using (ServiceController ippbxServiceControllerCDS = new ServiceController("IpPbxCDS"))
            {
                if (ippbxServiceControllerCDS.IsInstalled())
                {
                    util.SetApplicationDCOMPermissions(Resources.AppIDIpPbxSrv, ippbxServiceControllerCDS.GetAccount(), false, true, false);
                }
            }

            using (ServiceController ippbxServiceControllerMEM = new ServiceController("IpPbxMEM"))
            {
                if (ippbxServiceControllerMEM.IsInstalled())
                {
                    // Only the MEM application gets true for all three flags; every other call
                    // passes false, true, false.
                    util.SetApplicationDCOMPermissions(Resources.AppIDMemLineMgr, ippbxServiceControllerMEM.GetAccount(), true, true, true);
                }
            }

            // Firewall -> enable  global switch
            util.FirewallRuleGroup = Resources.FireWallRuleGroup;
            // The rule group and service list must be set before either AddFirewallExceptions
            // call.
            util.FirewallRelevantServices = Resources.FirewallRelevantServices;

            // The newer firewall method is tried first. On a system that is neither Vista-or-newer
            // nor XP-or-newer, no firewall exception is added.
            if (util.IsWindowsVistaOrNewer())
            {
                util.AddFirewallExceptionsVista();
            }
            else if (util.IsWindowsXPOrNewer())
            {
                util.AddFirewallExceptionsXP();
            }
        }

        /// <summary>
        /// Returns the component's file when Windows Installer reports a location. With
        /// checkComponentState true, it also needs the Local install state and an existing file; a
        /// missing location, a failed check or an IOException returns null.
        /// </summary>
        static FileInfo GetMsiComponent(Guid componentGuid, bool checkComponentState)
        {
            // Guid.ToString gives the hyphenated form without braces, so braces are added and the
            // letters upper-cased to build the "{XXXXXXXX-XXXX-...}" form passed to the locate
            // call.
            var componentPathResult = NativeMethods.MsiLocateComponent("{" + componentGuid.ToString().ToUpper(CultureInfo.InvariantCulture) + "}");
            if (string.IsNullOrEmpty(componentPathResult.Location))
            {
                return null;
            }

            try
            {
                FileInfo componentFile = new FileInfo(componentPathResult.Location);
                if (checkComponentState)
                {
                    if (componentPathResult.State != NativeMethods.InstallState.Local || !componentFile.Exists)
                    {
                        return null;
                    }
                }
                return componentFile;
            }
            catch (IOException)
            {
            }

            return null;
        }

        static bool ReinstallScheduledTask()
        {
            // The component must be installed locally and its file must exist; otherwise false is
            // returned and no task is reinstalled.
            var configFileInfo = GetMsiComponent(
                new Guid("{80AB13BA-C68D-45D1-984A-768A8F51A5A6}"),
                true);

            if (configFileInfo == null)
            {
                return false;
            }

            Console.WriteLine("Reinstall scheduled task ({0} /installTask)", configFileInfo.Name);

            // The process is started with "/installTask" and not awaited, so true means it was
            // started, not that the task was installed.
            Process.Start(
                new ProcessStartInfo(configFileInfo.FullName)
                {
                    Arguments = "/installTask",
                    CreateNoWindow = true,
                    UseShellExecute = true
                });

            return true;
        }

        /// <summary>
        /// Sets the DCOM Security 
        /// </summary>
        /// <param name="applicationID"></param>
        /// <param name="account"></param>
        static void SetDcomSecurity(string applicationID, NTAccount account,
            bool localLaunchPermission, bool localActivationPermission, bool localAccessPermission)
        {
            // At least one permission flag is required, because otherwise there would be nothing
            // to write.
            if (!localLaunchPermission && !localActivationPermission && !localAccessPermission)
                throw new ArgumentException("No COM permission selected");

            Console.WriteLine("Grant account '{0}' permission to the application with GUID {1}",
                account.ToString(), applicationID);

            // Creating empty security descriptors
            var descriptor = new CommonSecurityDescriptor(true, false,
                "O:BAG:BAD:"+"(A;;CCDCSW;;;BA)"); // Launch and activation Administrator
            // Both descriptors start from SDDL with Builtin Administrators as owner and group and
            // one allow ACE for them, so each written value replaces the old one completely rather
            // than adding to it.
            var accessDescriptor = new CommonSecurityDescriptor(true, false,
                "O:BAG:BAD:"+"(A;;CCDC;;;BA)"); // only Access Administrator

            // Create ACE for selected group
            var sid = (SecurityIdentifier)account.Translate(typeof(SecurityIdentifier));
            // The launch mask combines activation bits by flag: launch plus activation gives
            // 0x1|0x2|0x8 = 11, activation alone 0x1|0x8 = 9, launch alone 0x1|0x2 = 3. The 0x1
            // default is always replaced, because one of the two flags is set in this branch.
            if (localLaunchPermission || localActivationPermission)
            {
                int accessMask = 0x1; // local activation (only)
                if (localLaunchPermission && localActivationPermission)
                {
                    accessMask = 0x1 | 0x2 | 0x8; // local activation, local launch and remote activation
                }
                else if (localActivationPermission)
                {
                    accessMask = 0x1 | 0x8; // local activation and remote activation
                }
                else if (localLaunchPermission)
                {
                    accessMask = 0x1 | 0x2; // local launch and local activation
                }
                descriptor.DiscretionaryAcl.AddAccess(AccessControlType.Allow, sid, accessMask, InheritanceFlags.None, PropagationFlags.None);
            }
            if (localAccessPermission)
            {
                int accessMask = 0x1 | 0x2; // local launch and local activation
                accessDescriptor.DiscretionaryAcl.AddAccess(AccessControlType.Allow, sid, accessMask, InheritanceFlags.None, PropagationFlags.None);
            }

            // Write into Registry
            var registryKey = Registry.ClassesRoot.OpenSubKey("AppID\\" + applicationID, true);
            // The AppID key must already exist under HKEY_CLASSES_ROOT; it is opened writable and
            // never created here.
            if (registryKey == null)
            {
                throw new IpPbxConfigException(string.Format(CultureInfo.InvariantCulture, "Can not read registry value AppID\\{0}", applicationID));
            }

            try
            {
                if (localLaunchPermission || localActivationPermission)
                {
                    // GetBinaryForm writes the descriptor in binary form into a buffer of exactly
                    // BinaryLength bytes, which is the format stored as the registry value.
                    var val = new byte[descriptor.BinaryLength];
                    descriptor.GetBinaryForm(val, 0);

                    registryKey.SetValue("LaunchPermission", val);
                }
                if (localAccessPermission)
                {
                    var val = new byte[accessDescriptor.BinaryLength];
                    accessDescriptor.GetBinaryForm(val, 0);

                    registryKey.SetValue("AccessPermission", val);
                }
            }
            finally
            {
                // The key is closed whether or not a write throws.
                registryKey.Close();
            }
        }
        #endregion Security registry infos

        #region IO

        /// <summary>
        /// Only the direct inner exception is examined. It must be a SocketException with native
        /// error code 10061; a top-level SocketException, or one nested deeper, returns false.
        /// </summary>
        static bool IsAccessDeniedException(Exception ex)
        {
            if (ex.InnerException == null)
                return false;
            if (!(ex.InnerException is SocketException))
                return false;
            return ((SocketException)ex.InnerException).NativeErrorCode == 10061;
        }

        /// <summary>
        /// Repeats the prompt until the first character of a line is Y, y, N or n, so "yes" and
        /// "Yep" count as yes, while an empty line or "maybe" asks again.
        /// </summary>
        static bool AskYesNo(string question)
        {
            char answer = ' ';
            while (answer != 'Y' && answer != 'y' && answer != 'N' && answer != 'n')
            {
                Console.Write("{0} [Yes/No] ? ", question);

                // ReadLine returns null at end of input, for example with redirected stdin. That
                // is treated as No; use /y in unattended runs.
                var sLine = Console.ReadLine();
                // The null case sets 'N', which ends the loop at once instead of prompting
                // forever.
                if (sLine == null)
                {
                    answer = 'N';
                }
                else if (sLine.Length > 0)
                {
                    answer = sLine[0];
                }
            }

            // Only a Y or y answer returns true; every way out of the loop through N, n or end of
            // input returns false.
            return (answer == 'Y' || answer == 'y');
        }

        #endregion IO

        #endregion
    }
}
