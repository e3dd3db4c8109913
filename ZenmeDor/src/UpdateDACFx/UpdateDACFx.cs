/*
 * Brings the database schema up to the version of the dacpac stored next to the assembly and
 * migrates data around that step. UpdateSchemaAndData compares the dacpac version with the
 * deployed one and returns early when they match, unless the call is forced. For stored schema
 * versions up to 1000004 that are not being downgraded, it reads SIP credentials from the Users
 * table and drops all stored procedures before deploying. After deploying it writes those
 * credentials back as hashes, records the new version, copies remote connector settings out of
 * global config items, and renames default access profiles and the default location to localized
 * texts. Progress goes into UpdateReport, an ArrayList of typed messages that can be filtered into
 * text.
 */
using System.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Diagnostics.Eventing.Reader;
using System.Globalization;
using System.IO;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;
using ZenmeDor.DatabaseManager;
using ZenmeDor.UpdateDACFx.DefaultFeautureProfilesTableAdapters;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbxCDSSharedServiceLib.Security;


namespace ZenmeDor.UpdateDACFx
{
    /// <summary>
    /// One user's SIP values, read before deployment; the password stays as the stored encrypted
    /// bytes, and an empty array stands for NULL.
    /// </summary>
    internal class SipCredentials
    {
        public string SIPUserID { get; set; }
        public string SIPUserName { get; set; }
        public byte[] SipPassword { get; set; }
        public int UserID { get; set; }
    }

    /// <summary>
    /// All database access builds its connection strings from sdbConnection; report collects the
    /// messages shown to the caller.
    /// </summary>
    internal class UpdateDacFx
    {
        private SDBConnection sdbConnection;
        private UpdateReport report;

        public UpdateDacFx(SDBConnection sdbConnection, UpdateReport report)
        {
            this.sdbConnection = sdbConnection;
            this.report = report;
        }

        /// <summary>
        /// force redeploys even when the stored version equals the dacpac version.
        /// </summary>
        public void UpdateSchemaAndData(STraceInfo logger, bool force)
        {
            // Install/Update SchemaVersion
            try
            {
                DatabaseManager.DatabaseManager databaseManager = new DatabaseManager.DatabaseManager();
                FileInfo assemblyFile = new FileInfo(GetType().Assembly.Location);
                // The dacpac must lie in the same directory as this assembly.
                string dacPacDestination = assemblyFile.DirectoryName + @"\" + "IpPbx.Database.dacpac";

                Version dacPackVersion = Setup.GetVersion(dacPacDestination,out var _);

                Version oldVersion = sdbConnection.GetCurrentDacPackVersion();

                // The repair runs before the version check, so it happens on every call, even when
                // no update follows.
                new DMSyncManager(sdbConnection.ConnectionString(false)).CheckAndRepairMultipleLocalSites();

                // The expected version is written before the comparison, so the config file
                // receives the dacpac version even when nothing is deployed.
                ConfigFile.WriteExpectedDatabaseVersion(dacPackVersion);

                logger.Trace("UpdateSchemaAndData", $"oldVersion = {oldVersion}, newVersion = {dacPackVersion}");

                if (dacPackVersion.Equals(oldVersion) && !force)
                {
                    logger.Trace("UpdateSchemaAndData", "No update required");
                    return;
                }

                var schemaVersion = sdbConnection.SchemaVersion;
                // Lower versions are raised to 1000004, so any older schema also gets the
                // credential extraction; for example, 1000002 becomes 1000004, while 1000005
                // matches no case below.
                if (schemaVersion < 1000004) schemaVersion = 1000004;

                // The capacity is only a size hint; the list grows as needed.
                var sipCredantialsList = new List<SipCredentials>(200);
                // A downgrade is only traced. Deployment still happens, but no old data is read
                // and no procedures are dropped.
                if (oldVersion > dacPackVersion)
                {
                    Trace.WriteLine($"Downgrade database from schema {oldVersion} to {dacPackVersion}");
                }
                else
                {
                    switch (schemaVersion)
                    {
                        case 1000004:
                            GetOldData1000004(sipCredantialsList);
                            DropAllStoredProcedures();
                            break;
                    }
                }

                // cleanup of old versions
                if (dacPackVersion >= new Version(12, 2, 0, 0))
                {
                    DropObsoleteTriggers1150();
                }

                sdbConnection.SetDatabaseOption("QUOTED_IDENTIFIER", true);

                Trace.WriteLine("Update DB schema");
                databaseManager.DeployDacPackage(sdbConnection.ConnectionString(false, true), dacPacDestination, sdbConnection.DBName, null, false);

                // Recorded only after deployment returns, so a failed deployment leaves the old
                // version in place and the next run tries again.
                new PlatformDataAdatper(sdbConnection.ConnectionString(false)).SetSchemaVersion(dacPackVersion);

                // A no-op when no credentials were read before deployment.
                UpdateSipCredentials1000004(sipCredantialsList);

                MigrateRemoteConnectorConfig();

                RepairAccessProfilesCreatedBy11_40();

                report.AddMessage(ReportEntryType.Info, "DB is up to date.");
            }
            catch (Exception ex)
            {
                Setup.TraceException(ex, nameof(UpdateSchemaAndData));
                // Every failure is traced and then rethrown, so "DB is up to date." is reported
                // only after all steps succeed.
                throw ex;
            }
        }

        /// <summary>
        /// Replaces the English default names and descriptions of access profiles with localized
        /// texts; failures are traced, not thrown.
        /// </summary>
        private void RepairAccessProfilesCreatedBy11_40()
        {
            // CultureInfo equality compares cultures, so other English cultures such as en-US
            // still run the renames.
            if (SResourceManager.Culture().Equals(new CultureInfo("en-GB"))) return; // don't perform update if culture is en-GB

            SqlConnection conn = new SqlConnection(sdbConnection.ConnectionString(false));

            var accessProfiles = new List<(string oldName, string oldDescription, string name, string description)>
            {
                ("Deny all calls", "Default profile allowing no calls at all.", SResourceManager.Localize(SStringResources.Denied), SResourceManager.Localize(SStringResources.AccessProfileDeny)),
                ("European destinations", "Default profile allowing calls to all internal and european destinations.", SResourceManager.Localize(SStringResources.Europe), SResourceManager.Localize(SStringResources.AccessProfileToAndWithinEurope)),
                ("Internal destinations", "Default profile allowing calls only to internal destinations.", SResourceManager.Localize(SStringResources.Internal), SResourceManager.Localize(SStringResources.AccessProfileInternal)),
                ("Local destinations", "Default profile allowing calls only to internal and local destinations.", SResourceManager.Localize(SStringResources.Local), SResourceManager.Localize(SStringResources.AccessProfileInternalToLocal)),
                ("National destinations", "Default profile allowing calls to internal and all national destinations.", SResourceManager.Localize(SStringResources.National), SResourceManager.Localize(SStringResources.AccessProfileInternalToNational)),
                ("No call restrictions", "Default profile allowing calls to all destinations.", SResourceManager.Localize(SStringResources.Unrestricted), SResourceManager.Localize(SStringResources.AccessProfileYesAccessAll))
            };

            try
            {
                conn.Open();

                foreach (var profile in accessProfiles)
                {
                    // A row changes only while both its name and its description still hold the
                    // English defaults, so rows edited by users are kept and a second run matches
                    // nothing.
                    using (SqlCommand cmd = new SqlCommand("UPDATE dbo.profiles SET Name = @name , Description = @description WHERE Name = @oldName and Description = @oldDescription", conn))
                    {
                        // A missing localization is written as an empty string instead of NULL.
                        cmd.Parameters.AddWithValue("@name", profile.name ?? string.Empty);
                        cmd.Parameters.AddWithValue("@description", profile.description ?? string.Empty);
                        cmd.Parameters.AddWithValue("@oldName", profile.oldName);
                        cmd.Parameters.AddWithValue("@oldDescription", profile.oldDescription);
                        cmd.ExecuteNonQuery();
                    }
                }

                using (SqlCommand cmd = new SqlCommand("UPDATE dbo.Locations SET Name=@name WHERE Name='DefaultLocation'", conn))
                {
                    cmd.Parameters.AddWithValue("@name", SResourceManager.Localize(SStringResources.Standard) ?? string.Empty);
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed. There is no transaction, so updates run before the failure
                // stay applied.
                Trace.TraceError("Exception thrown with message: " + ex.Message);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Decrypts each stored password, hashes it with the SIP user name and the default SIP
        /// realm, and saves the result through PutSipCredentials.
        /// </summary>
        private void UpdateSipCredentials1000004(List<SipCredentials> sipCredantialsList)
        {
            if (sipCredantialsList == null || sipCredantialsList.Count == 0)
            {
                return;
            }

            var dsr = new DataSetGlobalConfig();
            new DMGlobalConfig(sdbConnection.ConnectionString(false)).fillDataSet(ref dsr);
            // Needs at least one GlobalConfig row; the realm of the first row applies to every
            // user.
            string sipRealm = dsr.GlobalConfig[0].DefaultSIPRealm;

            var userAdapter = new UserDataAdapter(sdbConnection.ConnectionString(false));
            var crypt = new SCrypt();

            foreach (var sipCred in sipCredantialsList)
            {
                string password = String.Empty;
                // A NULL password (empty array) is hashed as an empty string and is never
                // decrypted.
                if (sipCred.SipPassword.Length > 0)
                {
                    password = crypt.DecryptDES(sipCred.SipPassword);
                }

                IpPbx.Configuration.Model.SipCredentials sip = new IpPbx.Configuration.Model.SipCredentials
                {
                    UserID = sipCred.UserID,
                    DeviceConfigType = default(DeviceConfigType),
                    DeviceID = "",
                    SIPUserID = sipCred.SIPUserID,
                    SIPUserName = sipCred.SIPUserName,
                    SipPasswordHash = PasswordHasher.Md5HashPassword(sipCred.SIPUserName, sipRealm, password)
                };

                userAdapter.PutSipCredentials(sip);
            }

            report.AddMessage(ReportEntryType.Info, "Data update for 1000004 Done");
        }

        /// <summary>
        /// Reads only users with a non-empty SIPUserID; NULL passwords and user names become empty
        /// values, and the list passed in is appended to.
        /// </summary>
        private void GetOldData1000004(List<SipCredentials> sipCredantialsList)
        {
            Trace.WriteLine("GetOldData1000004", "()");

            using (SqlConnection conn = new SqlConnection(sdbConnection.ConnectionString(false)))
            {
                conn.Open();
                using (SqlCommand cmd =
                    new SqlCommand(
                        "Select UserID, SIPUserID, SIPPassword, SIPUserName FROM dbo.Users WHERE (SIPUserID is not null and SIPUserID != '')",
                        conn))
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            sipCredantialsList.Add(new SipCredentials
                            {
                                UserID = reader.GetInt32(0),
                                SIPUserID = reader.GetString(1),
                                SipPassword =  reader.IsDBNull(2) ? new byte[0] : (byte[])reader[2],
                                SIPUserName = reader.IsDBNull(3) ? string.Empty : reader.GetString(3)
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the remote connector configuration from global config items only when none exists
        /// yet, so later runs never overwrite it.
        /// </summary>
        private void MigrateRemoteConnectorConfig()
        {
            var rs = new RemoteConnectorDataAdapter(sdbConnection.ConnectionString(false));
            var dms = new DMGlobalConfig(sdbConnection.ConnectionString(false));

            if (rs.GetRemoteConnectorConfig() == null)
            {
                var remoteConfig = new RemoteConnectorConfig();
                // The stored item must be an int because of the cast; any value above 0 enables
                // remote access.
                remoteConfig.Enabled = ((int)dms.ReadGlobalConfigItem("Server", "RemoteConnector", "EnableRemoteAccess", 0)) > 0;
                remoteConfig.AuthenticationEndpoint = new EndPoint { Host = dms.ReadGlobalConfigItem("Server", "Authentication", "Endpoint", "").ToString(), Port = (int)dms.ReadGlobalConfigItem("Server", "Authentication", "Port", 9091) };
                remoteConfig.ConnectorEndpoint = new EndPoint { Host = dms.ReadGlobalConfigItem("Server", "RemoteConnector", "Endpoint", "").ToString(), Port = (int)dms.ReadGlobalConfigItem("Server", "RemoteConnector", "Port", 9091) };
                remoteConfig.AuthenticationFallbackEndpoint = new EndPoint { Host = dms.ReadGlobalConfigItem("Server", "Authentication", "FallbackEndpoint", "").ToString(), Port = (int)dms.ReadGlobalConfigItem("Server", "Authentication", "FallbackPort", 9091) };
                remoteConfig.ConnectorFallbackEndpoint = new EndPoint { Host = dms.ReadGlobalConfigItem("Server", "RemoteConnector", "FallbackEndpoint", "").ToString(), Port = (int)dms.ReadGlobalConfigItem("Server", "RemoteConnector", "FallbackPort", 9091) };
                // An endpoint without a host is dropped as a whole, even if a port was stored;
                // unset ports default to 9091.
                if (string.IsNullOrEmpty(remoteConfig.AuthenticationEndpoint.Host)) remoteConfig.AuthenticationEndpoint = null;
                if (string.IsNullOrEmpty(remoteConfig.ConnectorEndpoint.Host)) remoteConfig.ConnectorEndpoint = null;
                if (string.IsNullOrEmpty(remoteConfig.AuthenticationFallbackEndpoint.Host)) remoteConfig.AuthenticationFallbackEndpoint = null;
                if (string.IsNullOrEmpty(remoteConfig.ConnectorFallbackEndpoint.Host)) remoteConfig.ConnectorFallbackEndpoint = null;


                var authMode = dms.ReadGlobalConfigItem("Server", "Certificates", "Mode", "auto").ToString();
                // Only the exact string "manual" selects Manual; any other value, including
                // "Manual", gives Auto.
                remoteConfig.CertificateMode = authMode == "manual" ? CertificateMode.Manual : CertificateMode.Auto;
                remoteConfig.ClientCertificateThumbprint = dms.ReadGlobalConfigItem("Server", "Certificates", "ClientThumbprint", "").ToString();
                remoteConfig.RootCertificateThumbprint = dms.ReadGlobalConfigItem("Server", "Certificates", "RootThumbprint", "").ToString();
                remoteConfig.ServerCertificateThumbprint = dms.ReadGlobalConfigItem("Server", "Certificates", "ServerThumbprint", "").ToString();

                // The as-cast yields null for a non-byte value, and that counts like an empty key:
                // not system managed.
                var certSecurity = dms.ReadGlobalConfigItem("Server", "RemoteConnector", "CertificateSecurity", new byte[0]) as byte[];
                if (certSecurity == null || certSecurity.Length == 0)
                {
                    remoteConfig.SystemManagedCertificateSecurity = false;
                    remoteConfig.SystemManagedCertificateSecurityKey = null;
                }
                else
                {
                    remoteConfig.SystemManagedCertificateSecurity = true;
                    remoteConfig.SystemManagedCertificateSecurityKey = certSecurity;
                }
                rs.SaveRemoteConnectorConfig(remoteConfig);
            }
        }


        /// <summary>
        /// Collects every procedure name first and drops the procedures afterwards, so the reader
        /// is finished before any DROP runs on the same connection.
        /// </summary>
        public void DropAllStoredProcedures()
        {
            Trace.WriteLine($"{nameof(DropAllStoredProcedures)}...");
            using (SqlConnection conn = new SqlConnection(sdbConnection.ConnectionString(false, false)))
            {
                var spToDelete = new List<string>();
                conn.Open();
                using (SqlCommand cmd = new SqlCommand("select SPECIFIC_NAME " +
                                                       " from information_schema.routines where routine_type = 'PROCEDURE'",
                    conn))
                {
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            spToDelete.Add(reader.GetString(0));
                        }
                    }
                }

                foreach (string sp in spToDelete)
                {
                    // Doubling "]" keeps the name inside brackets; for example, a]b becomes
                    // [dbo].[a]]b]. Every procedure is assumed to be in the dbo schema.
                    string quotedName = "[dbo].[" + sp.Replace("]", "]]") + "]";
                    // The OBJECT_ID guard makes the DROP a no-op when the procedure is already
                    // gone.
                    using (SqlCommand dropCmd = new SqlCommand("IF OBJECT_ID(@name) IS NOT NULL DROP PROCEDURE " + quotedName, conn))
                    {
                        dropCmd.Parameters.AddWithValue("@name", quotedName);
                        dropCmd.ExecuteNonQuery();
                    }
                    Trace.WriteLine($"{nameof(DropAllStoredProcedures)}: " + sp + " dropped");
                }
            }
        }

        /// <summary>
        /// Drops three triggers by fixed name. Each drop is a no-op when its trigger is absent. An
        /// error stops the remaining drops but is only traced, so the update continues.
        /// </summary>
        public void DropObsoleteTriggers1150()
        {
            Trace.WriteLine($"{nameof(DropObsoleteTriggers1150)}...");
            try
            {
                // A plain string, not an interpolated one; "{name}" is filled in by Replace below.
                var pattern = "IF EXISTS(SELECT* FROM sys.triggers WHERE name = '{name}') DROP TRIGGER [dbo].[{name}]";

                using (SqlConnection conn = new SqlConnection(sdbConnection.ConnectionString(false, false)))
                {
                    conn.Open();
                    new SqlCommand(pattern.Replace("{name}", "ixtenex_checkMaxUserOfFeatureProfile_Insert"), conn).ExecuteNonQuery();
                    // Traced as dropped even when the trigger did not exist.
                    Trace.WriteLine($"{nameof(DropObsoleteTriggers1150)} [ixtenex_checkMaxUserOfFeatureProfile_Insert] dropped");

                    new SqlCommand(pattern.Replace("{name}", "ixtenex_checkMaxUserOfFeatureProfile_Update"), conn).ExecuteNonQuery();
                    Trace.WriteLine($"{nameof(DropObsoleteTriggers1150)} [ixtenex_checkMaxUserOfFeatureProfile_Update] dropped");

                    new SqlCommand(pattern.Replace("{name}", "ixtenex_checkMaxUsers"), conn).ExecuteNonQuery();
                    Trace.WriteLine($"{nameof(DropObsoleteTriggers1150)} [ixtenex_checkMaxUsers] dropped");
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine($"{ nameof(DropObsoleteTriggers1150)} failed with: {ex.Message}");
            }
        }
    }

    /// <summary>
    /// An untyped list. Report casts every element to UpdateReportEntry, so anything added without
    /// AddMessage makes Report throw.
    /// </summary>
    public class UpdateReport : System.Collections.ArrayList
    {
        internal class UpdateReportEntry
        {
            public string Message;

            public ReportEntryType ReportEntryType;

            public UpdateReportEntry(ReportEntryType reportEntryType, string message)
            {
                Message = message;
                ReportEntryType = reportEntryType;
            }
        }

        public UpdateReport()
        {
        }

        public void AddMessage(ReportEntryType type, string message)
        {
            Add(new UpdateReportEntry(type, message));
        }

        /// <summary>
        /// An entry is included when its type shares at least one bit with the argument, so a
        /// combined value selects several types at once.
        /// </summary>
        public string Report(ReportEntryType reportEntryType)
        {
            var sb = new System.Text.StringBuilder();

            foreach (UpdateReportEntry reportEntry in this)
            {
                if ((reportEntry.ReportEntryType & reportEntryType) > 0)
                {
                    sb.AppendLine(reportEntry.Message);
                }
            }

            // Each match is followed by a line break; the result is empty when nothing matches.
            return sb.ToString();
        }
    }
}
