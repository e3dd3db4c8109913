/*
 * Serves a WCF endpoint through which a caller with the IpPbx super-administrator role can read
 * licensing reports and list containers, and can read or change conference-room and
 * feature-profile figures of one container. Nearly every public method takes the same path: read
 * the client address, trace the call, pass CheckAuthentication (which reports to the shared attack
 * detection and checks the role), then turn the container name into a decrypted database
 * connection with GetSDBConnection and hand it to a data-manager class. Results go back through
 * out parameters. The bool says whether the call succeeded, and errorMessage carries the reason
 * when it did not. The one writing method records its change through WriteChangeLog after the new
 * value is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security;
using System.ServiceModel;
using System.Data.SqlClient;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Config;
using RenviLix.Server;
using RenviLix.Server.Licensing;
using RenviLix.Security;
using RenviLix.WebServices;
using RenviLix.WebServices.Interfaces;
using IpPbx.Configuration.Model.Info;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ChangeLog;
using LanvaNex.Datamanager.Reporting;
using RenviLix.WebServices.WCFUtils;

namespace RenviLix.WebServices
{
    /// <summary>
    /// One instance with multiple concurrency means a single object serves all calls in parallel.
    /// The attackDetection field and the static version cache are therefore shared by every client
    /// and thread. Exception details are not put into faults, so the methods catch everything,
    /// trace it and return a short fixed error text instead.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
    ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = false,
    MaxItemsInObjectGraph = int.MaxValue)]
    public class CSDCProviderFacadeImpl : ISDCProviderFacade
    {
        /// <summary>
        /// Trace source shared by all methods; each method passes its own name so the entries can
        /// be told apart.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.WebServicesWrapper, typeof(CSDCProviderFacadeImpl));

        /// <summary>
        /// Created once with the single service instance, so its state covers requests from all
        /// client addresses. CheckAuthentication and GetVersion report successes and failures to
        /// it.
        /// </summary>
        private AttackDetection attackDetection = new AttackDetection(ClassTrace);

        /// <summary>
        /// Cache for the assembly version. An empty value means it has not been read yet, and
        /// GetVersion fills it on its first call.
        /// </summary>
        private static string version = "";

        /// <summary>
        /// Returns the name of the calling member, which the compiler fills in through
        /// CallerMemberName. Each method thus gets its own name for tracing and attack detection
        /// without a string literal.
        /// </summary>
        private string Name( [System.Runtime.CompilerServices.CallerMemberName] string callerName = "")
        {
            return callerName;
        }

        /// <summary>
        /// Section, subsection and key that together address the maximum conference room setting in
        /// a container's global configuration. Reading and writing both use these, so the two
        /// always hit the same item.
        /// </summary>
        private struct ConfRoomMax
        {
            public static string Sec = "Global";
            public static string SubSec  = "ConferenceRooms";
            public static string Key  = "MaximumNumber";
        }

        /// <summary>
        /// Text written to the change log in place of a missing limit or int.MaxValue.
        /// </summary>
        private static string unlimited = "unlimited";

        // Check if IpPbxUserName and IpPbxPassword are accepated and ADMIN is representative
        private bool CheckAuthentication(string ipAddress, string ipPbxUserName, string ipPbxPassword, ref string errorMessage)
        {
            string methodName = Name();
            bool result = false;
            try
            {
                // The method name and client address go to attack detection before any credential
                // is checked, so malformed requests are counted too. Anything it throws is handled
                // by the catch blocks below and ends as a failed authentication.
                attackDetection.Limitate(methodName, ipAddress);
                SPrincipal principal;
                // The username must be non-blank and at most 80 characters; the password must be
                // non-blank and at most 256. Empty or overlong input fails before any credential
                // lookup.
                if (string.IsNullOrWhiteSpace(ipPbxUserName) || ipPbxUserName.Length > 80) throw new SecurityException($"Invalid argument {nameof(ipPbxUserName)}");
                if (string.IsNullOrWhiteSpace(ipPbxPassword) || ipPbxPassword.Length > 256) throw new SecurityException($"Invalid argument {nameof(ipPbxPassword)}");
                principal = SPrincipal.GetIpPbxPrincipal(ipPbxUserName, ipPbxPassword);
                // Valid credentials are not enough on their own: the principal must also hold the
                // IpPbx super-administrator role, otherwise this text goes back to the caller.
                if (!principal.IsInRole(BuildInRoles.IpPbxSuperAdministrator.ToString())) throw new SecurityException($"User {ipPbxUserName} has not the required administration role.");
                result = true;
            }
            catch (SecurityException exception)
            {
                // Security exceptions come from the checks above, so their text is returned as it
                // is; for example a 300-character password yields "Invalid argument
                // ipPbxPassword".
                ClassTrace.TraceVerbose(methodName, "User {0} can not be authenticated. {1}", ipPbxUserName, exception.Message);
                errorMessage = exception.Message;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceVerbose(methodName, "User {0} can not be authenticated. {1}", ipPbxUserName, exception.Message);
                // Any other failure, such as an error during the principal lookup, is reported
                // with one generic text, so the caller cannot tell an unknown user from a wrong
                // password.
                errorMessage = $"User {ipPbxUserName} can not be authenticated. The user is unknown or the password is invalid";
            }
            // Exactly one of the two attack-detection callbacks runs per call. Here success passes
            // true as the second argument, while GetVersion passes false.
            if (result)
            {
                attackDetection.OnAuthenticationSucceeded(ipAddress, true);
            }
            else
            {
                attackDetection.OnAuthenticationFailed(ipAddress);
            }
            return result;
        }

        private SDBConnection GetSDBConnection(string containerName)
        {
            // A name that is blank or longer than 15 characters gives null at once; for example a
            // 16-character name never reaches the database. Callers turn null into "Active
            // container ... not found".
            if (string.IsNullOrWhiteSpace(containerName) || containerName.Length > 15) return null;
            DMReportLicensing dmLicensingReport = new DMReportLicensing();
            DataSetReportLicensing dataSetReportLicensing = new DataSetReportLicensing();
            dmLicensingReport.fillDataSetWithClientsByClientName(dataSetReportLicensing, containerName);
            // if no client (container) found, try again with upper case name.
            // The name may be entered not case sensitive
            if (dataSetReportLicensing.Client.Count == 0)
            {
                dmLicensingReport.fillDataSetWithClientsByClientName(dataSetReportLicensing, containerName.ToUpper());
            }
            // Among all rows found, the non-deactivated row with the latest LastClientCheck wins.
            // For example, rows checked at 10:00 and 11:00 give the 11:00 row, and a deactivated
            // row is skipped even if it is newer. On a tie the first row is kept, since only a
            // strictly later check replaces it.
            DataSetReportLicensing.ClientRow lastClient = null;
            foreach (DataSetReportLicensing.ClientRow clientRow in dataSetReportLicensing.Client.Rows)
            {
                // skip terminated customers
                if (clientRow.Status == (int)HSWClient.StatusValue.Deactivated) continue;
                // get client with youngest LastClientCheck
                if (lastClient == null || clientRow.LastClientCheck > lastClient.LastClientCheck) lastClient = clientRow;
            }
            // Null when no row matched or every matching row is deactivated.
            if (lastClient == null) return null;
            // The stored client connection is encrypted and is decrypted with the key held by
            // CServerRegistrationFacadeImpl, so both classes depend on the same key.
            return SDBConnection.FromCryptedString(CServerRegistrationFacadeImpl.key, lastClient.ClientConnection);
        }

        private void WriteChangeLog(SDBConnection sdbConnection, string containerName,
                                    KindOfChange eKindOfChange, string ownerName,
                                    string itemName, string attributeName,
                                    string oldValue, string newValue)
        {
            // Values are compared as strings, so writing the same limit again (for example "10"
            // over "10") adds no entry and opens no connection.
            if (oldValue == newValue) return;
            string connectionString = sdbConnection.ConnectionString(/* for modifications */ false);
            // The first entry goes into the container's own database, with the owner marked as
            // coming through this facade. The using block closes the connection once the entry is
            // written.
            using (SqlConnection dbconn = new SqlConnection(connectionString))
            {
                dbconn.Open();
                DMChangeLog dmChangeLog = new DMChangeLog(string.Format("{0} (SDC Provider Facade)", ownerName), dbconn);
                dmChangeLog.AddLogEntry(eKindOfChange, string.Empty, itemName, attributeName, oldValue, newValue);
                dmChangeLog.WriteLogEntries();
            }
            // The second entry uses the constructor without a connection. It puts the upper-cased
            // container name in the field left empty in the first entry, so this entry still names
            // the container it belongs to.
            DMChangeLog changeLog = new DMChangeLog(ownerName);
            changeLog.AddLogEntry(eKindOfChange, $"Container {containerName.ToUpper()}", itemName, attributeName, oldValue, newValue);
            changeLog.WriteLogEntries();
        }

        /// <summary>
        /// This method returns the version of the WSDC.
        /// </summary>
        /// <returns>Current version of the WSDC.</returns>
        public string GetVersion()
        {
            string methodName = Name();
            try
            {
                string ipAddress = WCFUtils.SDiagnostics.ClientIpAddress();
                // The first call reads the version of the assembly that contains this class and
                // keeps it in the static field; later calls return the cached text.
                if (version.Length == 0)
                {
                    Assembly ass = Assembly.GetAssembly((typeof(CSDCProviderFacadeImpl)));
                    version = ass.GetName().Version.ToString();
                }
                // Tracing happens before attack detection, so a call that attack detection rejects
                // still appears in the trace.
                ClassTrace.TraceInfo(methodName, "() = {0} called by {1}", version, ipAddress);
                // No credentials are needed here, yet the call still passes through attack
                // detection. It is reported as a success with false as the second argument, rather
                // than true as in CheckAuthentication.
                attackDetection.Limitate(methodName, ipAddress);
                attackDetection.OnAuthenticationSucceeded(ipAddress, false);
                return version;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError(methodName, "Failed with {0}", exception.Message);
                ClassTrace.TraceException(exception, true);
            }
            // Any exception, including one raised by attack detection, yields an empty string
            // instead of a fault.
            return string.Empty;
        }

        /// <summary>
        /// This method returns the snapshot report for a given day.
        /// </summary>
        /// <param name="ipPbxUserName">IpPbxUserName.</param>
        /// <param name="ipPbxPassword">IpPbxPassword.</param>
        /// <param name="year">The year of the snapshot.</param>
        /// <param name="month">The month of the snapshot.</param>
        /// <param name="day">The day of the snapshot.</param>
        /// <param name="xmlReport">The snapshot report in XML format. Only if return true.</param>
        /// <param name="errorMessage">Error description if return false.</param>
        /// <returns>True if all parameters valid and report collected.</returns>
        public bool GetSnapshotReport(string ipPbxUserName, string ipPbxPassword, int year, int month, int day,
            out string xmlReport, out string errorMessage)
        {
            string methodName = Name();
            // Both out parameters get defined values first, so every return path below hands back
            // something usable.
            xmlReport = string.Empty;
            errorMessage = string.Empty;
            try
            {
                string ipAddress = WCFUtils.SDiagnostics.ClientIpAddress();
                ClassTrace.TraceInfo(methodName, "(year: {0}, month: {1}, day: {2}) called by {3}", year, month, day, ipAddress);
                // Credentials are checked before the date, so a call with a bad date still counts
                // as an authentication attempt.
                if (!CheckAuthentication(ipAddress, ipPbxUserName, ipPbxPassword, ref errorMessage)) return false;
                DateTime snapshotDate;
                try
                {
                    // DateTime validates the parts, so month 13 or 30 February throws
                    // ArgumentOutOfRangeException. That is reported as an invalid date rather than
                    // the generic server error.
                    snapshotDate = new DateTime(year, month, day);
                }
                catch (ArgumentOutOfRangeException)
                {
                    errorMessage = "Date of snapshot is invalid";
                    return false;
                }
                DMReportLicensing dmLicensingReport = new DMReportLicensing();
                DataSetReportLicensing dataSetReportLicensing = new DataSetReportLicensing();
                // The report receives the serial numbers from both LicenseManager and
                // RegistrationManager, the chosen date, a data-manager and a new, empty data set.
                SnapshotReport snapshotReport = new SnapshotReport(LicenseManager.ServerSerialNumber,
                                                                   snapshotDate,
                                                                   dmLicensingReport,
                                                                   dataSetReportLicensing,
                                                                   RegistrationManager.ServerSerialNumber);
                xmlReport = snapshotReport.Serialize();
                STrace.WriteBlock(ClassTrace, System.Diagnostics.TraceLevel.Verbose, xmlReport);
                // An empty serialization counts as failure, even though no error message is set in
                // that case.
                return xmlReport.Length > 0;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError(methodName, "Failed with {0}", exception.Message);
                ClassTrace.TraceException(exception, true);
                // Clients get only this fixed text; the exception details go to the trace above.
                errorMessage = "Failed on server site";
            }
            return false;
        }

        /// <summary>
        /// This method returns if a container (server, tenant) is known.
        /// </summary>
        /// <param name="ipPbxUserName">IpPbxUserName.</param>
        /// <param name="ipPbxPassword">IpPbxPassword.</param>
        /// <param name="containerName">Unique container name</param>
        /// <param name="containerKnown">True if containerName is known.</param>
        /// <param name="errorMessage">Error description if return false.</param>
        /// <returns>True if all parameters valid.</returns>
        public bool IsContainerKnown(string ipPbxUserName, string ipPbxPassword, string containerName,
            out bool containerKnown, out string errorMessage)
        {
            string methodName = Name();
            errorMessage = string.Empty;
            containerKnown = false;

            try
            {
                string ipAddress = WCFUtils.SDiagnostics.ClientIpAddress();
                ClassTrace.TraceInfo(methodName, "called by {0} (containerName: {1})", ipAddress, containerName);
                if (!CheckAuthentication(ipAddress, ipPbxUserName, ipPbxPassword, ref errorMessage)) return false;

                DMReportLicensing dmLicensingReport = new DMReportLicensing();
                // Unlike the container methods below, the name goes straight to
                // TryGetActiveClientByName, without the length check or upper-case retry of
                // GetSDBConnection. A true return only means the query ran; containerKnown holds
                // the answer.
                containerKnown = dmLicensingReport.TryGetActiveClientByName(containerName);
                return true;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError(methodName, "Failed with {0}", exception.Message);
                ClassTrace.TraceException(exception, true);
                errorMessage = "Failed on server site";
            }
            return false;
        }

        /// <summary>
        /// This method returns all active container names (server, tenant).
        /// </summary>
        /// <param name="ipPbxUserName">IpPbxUserName.</param>
        /// <param name="ipPbxPassword">IpPbxPassword.</param>
        /// <param name="containerNames">Returns the unique container names.</param>
        /// <param name="errorMessage">Error description if return false.</param>
        /// <returns>True if all parameters valid.</returns>
        public bool GetActiveContainerNames(string ipPbxUserName, string ipPbxPassword,
            out string[] containerNames, out string errorMessage)
        {
            string methodName = Name();
            // Starts as an empty array, so a failed call returns an empty array rather than null.
            containerNames = new string[0];
            errorMessage = string.Empty;

            try
            {
                string ipAddress = WCFUtils.SDiagnostics.ClientIpAddress();
                ClassTrace.TraceInfo(methodName, "() called by {0}", ipAddress);
                if (!CheckAuthentication(ipAddress, ipPbxUserName, ipPbxPassword, ref errorMessage)) return false;

                // The set drops duplicates, since several client rows can share one server name.
                // ToArray then returns the names in no guaranteed order.
                HashSet<string> containerNameSet = new HashSet<string>();
                DMReportLicensing dmLicensingReport = new DMReportLicensing();
                DataSetReportLicensing dataSetReportLicensing = new DataSetReportLicensing();
                // All reseller data is loaded, and only its Client rows are read below.
                dmLicensingReport.fillDataSetWithAllResellers(dataSetReportLicensing);
                foreach(DataSetReportLicensing.ClientRow r in dataSetReportLicensing.Client.Rows)
                {
                    // not (not deactivated)
                    if (r.IsDeactivationDateNull() || r.DeactivationDate > DateTime.Now || r.Status != (int)HSWClient.StatusValue.Deactivated)
                    {
                        if (!containerNameSet.Contains(r.Server)) containerNameSet.Add(r.Server);
                    }
                }
                containerNames = containerNameSet.ToArray();
                return true;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError(methodName, "Failed with {0}", exception.Message);
                ClassTrace.TraceException(exception, true);
                errorMessage = "Failed on server site";
            }

            return false;
        }

        /// <summary>
        /// This method returns the configuration summary of a container (server, tenant).
        /// </summary>
        /// <param name="ipPbxUserName">IpPbxUserName.</param>
        /// <param name="ipPbxPassword">IpPbxPassword.</param>
        /// <param name="containerName">Unique container name</param>
        /// <param name="xmlSummary">The configuration summary in XML.</param>
        /// <param name="errorMessage">Error description if return false.</param>
        /// <returns>True if all parameters valid and configuration summary collected.</returns>
        public bool GetContainerSummary(string ipPbxUserName, string ipPbxPassword, string containerName,
            out string xmlSummary, out string errorMessage)
        {
            string methodName = Name();
            xmlSummary = string.Empty;
            errorMessage = string.Empty;

            try
            {
                string ipAddress = WCFUtils.SDiagnostics.ClientIpAddress();
                ClassTrace.TraceInfo(methodName, "called by {0} (containerName: {1})", ipAddress, containerName);
                if (!CheckAuthentication(ipAddress, ipPbxUserName, ipPbxPassword, ref errorMessage)) return false;

                SDBConnection sdbConnection = GetSDBConnection(containerName);
                if (sdbConnection == null)
                {
                    errorMessage = $"Active container with name {containerName} not found.";
                    return false;
                }
                // The summary is read through the container's own connection, and the container
                // name is passed again to build it before it is serialized to XML.
                DMConfigurationSummary dmConfigurationSummary = new DMConfigurationSummary(sdbConnection);
                xmlSummary = dmConfigurationSummary.GetConfigurationSummary(containerName).Serialize();
                return true;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError("GetContainerSummary", "Failed with {0}", exception.Message);
                ClassTrace.TraceException(exception, true);
                errorMessage = "Failed on server site";
            }

            return false;
        }

        /// <summary>
        /// This method returns the maximum number of conference rooms in a container (server, tenant).
        /// </summary>
        /// <param name="ipPbxUserName">IpPbxUserName.</param>
        /// <param name="ipPbxPassword">IpPbxPassword.</param>
        /// <param name="containerName">Unique container name</param>
        /// <param name="maxConferenceRooms">The maximum number of conference rooms.</param>
        /// <param name="errorMessage">Error description if return false.</param>
        /// <returns>True if all parameters valid.</returns>
        public bool GetMaxConferenceRooms(string ipPbxUserName, string ipPbxPassword, string containerName,
            out int maxConferenceRooms, out string errorMessage)
        {
            string methodName = Name();
            errorMessage = string.Empty;
            // -1 is returned on every failure path; a successful call yields a stored value or
            // int.MaxValue.
            maxConferenceRooms = -1;

            try
            {
                string ipAddress = WCFUtils.SDiagnostics.ClientIpAddress();
                ClassTrace.TraceInfo(methodName, "called by {0} (containerName: {1})", ipAddress, containerName);
                if (!CheckAuthentication(ipAddress, ipPbxUserName, ipPbxPassword, ref errorMessage)) return false;

                SDBConnection sdbConnection = GetSDBConnection(containerName);
                if (sdbConnection == null)
                {
                    errorMessage = $"Active container with name {containerName} not found.";
                    return false;
                }
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig(sdbConnection.ConnectionString(false));
                // int.MaxValue is passed as the fourth argument, the same value that
                // SetMaxConferenceRooms logs as "unlimited". The cast unboxes the returned object,
                // so a stored value that is not a boxed int throws and ends in the generic error.
                maxConferenceRooms = (int) dmGlobalConfig.ReadGlobalConfigItem(ConfRoomMax.Sec, ConfRoomMax.SubSec,
                    ConfRoomMax.Key, int.MaxValue, false);
                return true;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError(methodName, "Failed with {0}", exception.Message);
                ClassTrace.TraceException(exception, true);
                errorMessage = "Failed on server site";
            }

            return false;
        }

        /// <summary>
        /// This method sets the maximum number of conference rooms in a container (server, tenant).
        /// </summary>
        /// <param name="ipPbxUserName">IpPbxUserName.</param>
        /// <param name="ipPbxPassword">IpPbxPassword.</param>
        /// <param name="containerName">Unique container name</param>
        /// <param name="maxConferenceRooms">The maximum number of conference rooms.</param>
        /// <param name="errorMessage">Error description if return false.</param>
        /// <returns>True if all parameters valid.</returns>
        public bool SetMaxConferenceRooms(string ipPbxUserName, string ipPbxPassword, string containerName,
            int maxConferenceRooms, out string errorMessage)
        {
            string methodName = Name();
            errorMessage = string.Empty;

            try
            {
                string ipAddress = WCFUtils.SDiagnostics.ClientIpAddress();
                ClassTrace.TraceInfo(methodName, "called by {0} (containerName: {1})", ipAddress, containerName);
                if (!CheckAuthentication(ipAddress, ipPbxUserName, ipPbxPassword, ref errorMessage)) return false;
                // Zero and negative limits are rejected after authentication but before the
                // container is looked up.
                if (maxConferenceRooms <= 0)
                {
                    errorMessage = "Invalid maximum value of Conference Rooms. The value must be a positive number.";
                    return false;
                }

                SDBConnection sdbConnection = GetSDBConnection(containerName);
                if (sdbConnection == null)
                {
                    errorMessage = $"Active container with name {containerName} not found.";
                    return false;
                }
                // int.MaxValue skips the count. Any smaller limit must not be below the rooms
                // already configured: with 5 rooms, a limit of 3 is refused and 5 or more is
                // accepted.
                if (maxConferenceRooms < int.MaxValue)
                {
                    DMAdmin dmAdmin = new DMAdmin(sdbConnection.ConnectionString(false));
                    int conferenceRoomCount = dmAdmin.GetNumberOfConferenceRooms();
                    if (maxConferenceRooms < conferenceRoomCount)
                    {
                        errorMessage = $"Currently are {conferenceRoomCount} conference rooms configured. The maximum value must be equal or greater then the current number of conference rooms.";
                        return false;
                    }
                }
                DMGlobalConfig dmGlobalConfig = new DMGlobalConfig(sdbConnection.ConnectionString(false));
                // Here null is passed as the fourth argument, so a missing setting can be told
                // apart from a stored value when building the log text.
                object maxConferenceRoomsOld = dmGlobalConfig.ReadGlobalConfigItem(ConfRoomMax.Sec, ConfRoomMax.SubSec,
                    ConfRoomMax.Key, null, false);
                // The new value is stored before the change log is written. If logging throws, the
                // value stays written but the caller still gets the generic failure.
                dmGlobalConfig.WriteGlobalConfigItem(ConfRoomMax.Sec, ConfRoomMax.SubSec,
                    ConfRoomMax.Key, maxConferenceRooms);
                // Both values become text for the log, with null or int.MaxValue shown as
                // "unlimited". For example, a first limit of 10 on a container without the setting
                // logs "unlimited" to "10", with the calling username as owner.
                string oldValue = maxConferenceRoomsOld == null || Convert.ToInt32(maxConferenceRoomsOld) == int.MaxValue ? unlimited : maxConferenceRoomsOld.ToString();
                string newValue = Convert.ToInt32(maxConferenceRooms) == int.MaxValue ? unlimited : maxConferenceRooms.ToString();
                WriteChangeLog(sdbConnection, containerName, KindOfChange.Modification, ipPbxUserName, "Conference Room Limit", "Maximum Number", oldValue, newValue);
                return true;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError(methodName, "Failed with {0}", exception.Message);
                ClassTrace.TraceException(exception, true);
                errorMessage = "Failed on server site";
            }

            return false;
        }

        /// <summary>
        /// This method returns the number of configured conference rooms in a container (server, tenant).
        /// </summary>
        /// <param name="ipPbxUserName">IpPbxUserName.</param>
        /// <param name="ipPbxPassword">IpPbxPassword.</param>
        /// <param name="containerName">Unique container name</param>
        /// <param name="currentConferenceRoomCount">The number of configured conference rooms.</param>
        /// <param name="errorMessage">Error description if return false.</param>
        /// <returns>True if all parameters valid.</returns>
        public bool GetCurrentConferenceRoomCount(string ipPbxUserName, string ipPbxPassword, string containerName,
            out int currentConferenceRoomCount, out string errorMessage)
        {
            string methodName = Name();
            errorMessage = string.Empty;
            currentConferenceRoomCount = -1;

            try
            {
                string ipAddress = WCFUtils.SDiagnostics.ClientIpAddress();
                ClassTrace.TraceInfo(methodName, "called by {0} (containerName: {1})", ipAddress, containerName);
                if (!CheckAuthentication(ipAddress, ipPbxUserName, ipPbxPassword, ref errorMessage)) return false;

                SDBConnection sdbConnection = GetSDBConnection(containerName);
                if (sdbConnection == null)
                {
                    errorMessage = $"Active container with name {containerName} not found.";
                    return false;
                }
                DMAdmin dmAdmin = new DMAdmin(sdbConnection.ConnectionString(false));
                // Uses the same DMAdmin call that SetMaxConferenceRooms uses for its lower bound,
                // so both see the same count.
                currentConferenceRoomCount = dmAdmin.GetNumberOfConferenceRooms();
                return true;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError(methodName, "Failed with {0}", exception.Message);
                ClassTrace.TraceException(exception, true);
                errorMessage = "Failed on server site";
            }

            return false;
        }

        /// <summary>
        /// This method returns the maximum number of users with a given feature profile in a container (server, tenant).
        /// </summary>
        /// <param name="ipPbxUserName">IpPbxUserName.</param>
        /// <param name="ipPbxPassword">IpPbxPassword.</param>
        /// <param name="containerName">Unique container name</param>
        /// <param name="profileName">Name of the feature profile</param>
        /// <param name="maxUsersWithProfile">The maximum number of users with the given feature profile.</param>
        /// <param name="errorMessage">Error description if return false.</param>
        /// <returns>True if all parameters valid.</returns>
        public bool GetMaxUserWithFeatureProfile(string ipPbxUserName, string ipPbxPassword, string containerName,
            string profileName, out int maxUsersWithProfile, out string errorMessage)
        {
            string methodName = Name();
            errorMessage = string.Empty;
            maxUsersWithProfile = -1;

            try
            {
                string ipAddress = WCFUtils.SDiagnostics.ClientIpAddress();
                ClassTrace.TraceInfo(methodName, "called by {0} (containerName: {1})", ipAddress, containerName);
                if (!CheckAuthentication(ipAddress, ipPbxUserName, ipPbxPassword, ref errorMessage)) return false;

                SDBConnection sdbConnection = GetSDBConnection(containerName);
                if (sdbConnection == null)
                {
                    errorMessage = $"Active container with name {containerName} not found.";
                    return false;
                }
                DMFeatureProfiles dmFeatureProfiles = new DMFeatureProfiles(sdbConnection);
                DataSetFeatureProfile dataSetFeatureProfile = new DataSetFeatureProfile();
                // Looks the profile up by name in the container's database without sub-tables; no
                // row means the name is unknown there.
                dmFeatureProfiles.fillDataSetByFeatureProfileName(ref dataSetFeatureProfile, profileName, DMFeatureProfiles.SubtableNames.None);
                if (dataSetFeatureProfile.FeatureProfile.Count() < 1)
                {
                    errorMessage = $"Feature profile with name {profileName} not found.";
                    return false;
                }
                // The limit comes from the license broker's totals keyed by the first row's
                // GlobalId, not from the container's database. If the broker has no entry, the
                // result stays int.MaxValue and the call still succeeds.
                maxUsersWithProfile = int.MaxValue;
                int count;
                if (CloudLicenseBroker.Get().TotalFeatureProfileCounts.TryGetValue(
                    dataSetFeatureProfile.FeatureProfile.First().GlobalId, out count))
                {
                    maxUsersWithProfile = count;
                }
                return true;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError(methodName, "Failed with {0}", exception.Message);
                ClassTrace.TraceException(exception, true);
                errorMessage = "Failed on server site";
            }

            return false;
        }

        /// <summary>
        /// Not available; always returns false.
        /// </summary>
        /// <param name="ipPbxUserName">IpPbxUserName.</param>
        /// <param name="ipPbxPassword">IpPbxPassword.</param>
        /// <param name="containerName">Unique container name</param>
        /// <param name="profileName">Name of the feature profile</param>
        /// <param name="maxUsersWithProfile">The maximum number of users with the given feature profile.</param>
        /// <param name="errorMessage">Error description if return false.</param>
        /// <returns>Always false.</returns>
        public bool SetMaxUserWithFeatureProfile(string ipPbxUserName, string ipPbxPassword, string containerName,
            string profileName, int maxUsersWithProfile, out string errorMessage)
        {
            // Returns at once, without reading the client address, checking credentials or
            // reporting to attack detection.
            errorMessage = "Method not available.";
            return false;
        }

        /// <summary>
        /// This method returns the current number of users with a given feature profile in a container (server, tenant).
        /// </summary>
        /// <param name="ipPbxUserName">IpPbxUserName.</param>
        /// <param name="ipPbxPassword">IpPbxPassword.</param>
        /// <param name="containerName">Unique container name</param>
        /// <param name="profileName">Name of the feature profile</param>
        /// <param name="currentUserCountInProfile">The current number of users with the given feature profile.</param>
        /// <param name="errorMessage">Error description if return false.</param>
        /// <returns>True if all parameters valid.</returns>
        public bool GetCurrentUserCountForFeatureProfile(string ipPbxUserName, string ipPbxPassword, string containerName,
            string profileName, out int currentUserCountInProfile, out string errorMessage)
        {
            string methodName = Name();
            errorMessage = string.Empty;
            currentUserCountInProfile = -1;

            try
            {
                string ipAddress = WCFUtils.SDiagnostics.ClientIpAddress();
                ClassTrace.TraceInfo(methodName, "called by {0} (containerName: {1})", ipAddress, containerName);
                if (!CheckAuthentication(ipAddress, ipPbxUserName, ipPbxPassword, ref errorMessage)) return false;

                SDBConnection sdbConnection = GetSDBConnection(containerName);
                if (sdbConnection == null)
                {
                    errorMessage = $"Active container with name {containerName} not found.";
                    return false;
                }
                DMFeatureProfiles dmFeatureProfiles = new DMFeatureProfiles(sdbConnection);
                DataSetFeatureProfile dataSetFeatureProfile = new DataSetFeatureProfile();
                dmFeatureProfiles.fillDataSetByFeatureProfileName(ref dataSetFeatureProfile, profileName, DMFeatureProfiles.SubtableNames.None);
                if (dataSetFeatureProfile.FeatureProfile.Count() < 1)
                {
                    errorMessage = $"Feature profile with name {profileName} not found.";
                    return false;
                }
                // Only the first matching row's numeric id is used. Usage is requested for a
                // one-element array, and the first result becomes the count.
                int featureProfileId = dataSetFeatureProfile.FeatureProfile[0].FeatureProfileID;
                int [] featureUsages = dmFeatureProfiles.GetFeatureUsage(new int[] { featureProfileId });
                // An empty usage result is reported as an unknown profile id, separate from the
                // unknown-name case above.
                if (featureUsages.Length < 1)
                {
                    errorMessage = $"Feature profile with ID {featureProfileId} not found.";
                    return false;
                }
                currentUserCountInProfile = featureUsages[0];
                return true;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError(methodName, "Failed with {0}", exception.Message);
                ClassTrace.TraceException(exception, true);
                errorMessage = "Failed on server site";
            }

            return false;
        }

        /// <summary>
        /// This method returns the configured feature profiles in a container (server, tenant).
        /// </summary>
        /// <param name="ipPbxUserName">IpPbxUserName.</param>
        /// <param name="ipPbxPassword">IpPbxPassword.</param>
        /// <param name="containerName">Unique container name</param>
        /// <param name="featureProfileNames">Returns the names of the feature profiles.</param>
        /// <param name="errorMessage">Error description if return false.</param>
        /// <returns>True if all parameters valid.</returns>
        public bool GetFeatureProfileNames(string ipPbxUserName, string ipPbxPassword, string containerName,
            out string[] featureProfileNames, out string errorMessage)
        {
            // Uses STrace.GetCurrentMethodName instead of Name(); the result again serves as the
            // method name for tracing and attack detection.
            string methodName = STrace.GetCurrentMethodName();
            errorMessage = string.Empty;
            featureProfileNames = new string[0];

            try
            {
                string ipAddress = WCFUtils.SDiagnostics.ClientIpAddress();
                ClassTrace.TraceInfo(methodName, "called by {0} (containerName: {1})", ipAddress, containerName);
                if (!CheckAuthentication(ipAddress, ipPbxUserName, ipPbxPassword, ref errorMessage)) return false;

                SDBConnection sdbConnection = GetSDBConnection(containerName);
                if (sdbConnection == null)
                {
                    errorMessage = $"Active container with name {containerName} not found.";
                    return false;
                }
                DMFeatureProfiles dmFeatureProfiles = new DMFeatureProfiles(sdbConnection);
                DataSetFeatureProfile dataSetFeatureProfile = new DataSetFeatureProfile();
                // Loads all profiles without sub-tables and keeps their names in row order. A
                // container without profiles gives an empty array and still returns true.
                dmFeatureProfiles.fillDataSetAll(ref dataSetFeatureProfile, DMFeatureProfiles.SubtableNames.None);
                List<string> names = new List<string>();
                foreach (DataSetFeatureProfile.FeatureProfileRow r in dataSetFeatureProfile.FeatureProfile.Rows)
                {
                    names.Add(r.Name);
                }
                featureProfileNames = names.ToArray();
                return true;
            }
            catch (Exception exception)
            {
                ClassTrace.TraceError(methodName, "Failed with {0}", exception.Message);
                ClassTrace.TraceException(exception, true);
                errorMessage = "Failed on server site";
            }

            return false;
        }
    }
}
