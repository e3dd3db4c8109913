using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IdentityModel.Selectors;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.ServiceModel;
using IpPbx.Certificate;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Model.Entities;
using IpPbxCDSSharedServiceLib.CDS;
using IpPbxCDSSharedServiceLib.Services;
using LanvaNex.Config;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ClientUserData;
using SWConfigDataSharedLib.Config;
using SWConfigDataSharedLib.Extensions;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Async;
using RenviLix.ChangeManagement;
using RenviLix.PresMgr;
using RenviLix.Security;
using RenviLix.Security.WCF;
using RenviLix.Server;
using RenviLix.Server.SystemPhones;
using RenviLix.WebServices;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebSockets;
using static IpPbxCDSSharedServiceLib.Services.WCFHosting;
using TransportProtocol = ConfigDataStoreService.TransportProtocol;
using ConnectionManager = IpPbx.Configuration.Controller.Common.ConnectionManager;

namespace ConfigDataStoreService
{
    public enum TransportProtocol
    {
        /// <summary>
        /// HTTP is pinned to 0, so TCP and Both take 1 and 2 by implicit numbering.
        /// </summary>
        HTTP = 0,
        TCP,
        Both
    }

    public class TestAdapter
    {
        static private STraceInfo ClassTrace =
            new STraceInfo( TraceModules.wcfdhcpService, typeof( TestAdapter ) );

        /// <summary>
        /// Created eagerly when the type is initialised; every static member of the class reads or
        /// writes this one instance.
        /// </summary>
        static private TestAdapter _singleton =
            new TestAdapter();

        /// <summary>
        /// These defaults are what the port properties return until a Start call succeeds, because
        /// the fields are overwritten only after _Start returns.
        /// </summary>
        private int _tcpPort = 9094;
        private int _httpPort = 9100;
        private int _httpPublicPort = 9100;
        private int _httpDcfPort = 9100;
        private bool _isRunning;
        public WCFHosting _wcfHosting;

        public TestAdapter()
        {
        }

        /// <summary>
        /// Start the service
        /// </summary>
        public static void Start( X509Certificate2 serviceCertificate, SDBConnection connection, int tcpPort, int httpPort, int httpPublicPort, int httpDcfPort )
        {
            // These assignments come before the running check, so they are repeated on every call,
            // even when the service is already running.
            WCFHosting.ServiceCertificate = serviceCertificate;
            WCFHosting.UserNameValidator = new SWCFUserNameValidator();
            WCFHosting.JasonWebTokenValidator = new JasonWebTokenValidator();
            ConfigDataStore.SetAuthenticationManagers(true);

            // Both timeouts must be set before _Start, because _Start passes tTcpReceiveTimeout
            // into each ServiceBindConfig it builds.
            WCFHosting.tTcpAdminReceiveTimeout = TimeSpan.FromMinutes( 30 );
            WCFHosting.tTcpReceiveTimeout = TimeSpan.FromMinutes( 30 );

            // A second Start while running returns here, so its ports and connection are ignored
            // and the stored ports keep their old values.
            if (_singleton._isRunning) {
                return;
            }
            _singleton._Start(connection, tcpPort, httpPort, httpPublicPort, httpDcfPort);
            // Ports and the running flag are stored only after _Start returns; if _Start throws,
            // IsRunning stays false and the properties keep the previous ports.
            _singleton._tcpPort = tcpPort;
            _singleton._httpPort = httpPort;
            _singleton._httpPublicPort = httpPublicPort;
            _singleton._httpDcfPort = httpDcfPort;
            _singleton._isRunning = true;
        }

        /// <summary>
        /// Publicly visible method to Stop the processing without using the Windows
        /// Service Controller. Will be called from both the Service as well as the Controller.
        /// </summary>
        public static void Stop()
        {
            // _Stop runs whether or not the service is running; if it throws, _isRunning stays
            // true.
            _singleton._Stop();
            _singleton._isRunning = false;
        }

        /// <summary>
        /// returns true if service is running
        /// </summary>
        public static bool IsRunning
        {
            get { return _singleton._isRunning; }
        }

        public static int TcpPort
        {
            get { return _singleton._tcpPort; }
        }

        public static int HttpPort
        {
            get { return _singleton._httpPort; }
        }

        public static int HttpPublicPort
        {
            get { return _singleton._httpPublicPort; }
        }

        /// <summary>
        /// Returns the DCF port passed to the last successful Start, or 9100 before that.
        /// </summary>
        public static int HtppDcfPort
        {
            get { return _singleton._httpDcfPort; }
        }

        /// <summary>
        /// Start Operation: Start all of the service's functions.
        /// </summary>
        private void _Start( SDBConnection connection, int tcpPort, int httpPort, int httpPublicPort, int httpDcfPort )
        {
            // _Stop stops the host but keeps the reference, so a restart stops it again here
            // before the reference is replaced.
            if (_wcfHosting != null) {
                _wcfHosting.Stop();
                _wcfHosting = null;
            }

            ClassTrace.Trace( "Start", "DBconnection: " + connection.ConnectionString( true ) );
            // The ConnectionString(true) form goes to both connection managers and the DB config,
            // while the admin user and static configuration below use ConnectionString(false).
            ConnectionManager.SetConnectionString( connection.ConnectionString( true ) );
            IpPbx.Web.Controller.Common.ConnectionManager.SetConnectionString( connection.ConnectionString( true ) );

            LanvaNex.Config.DBConfig.setDBConnectionString( connection.ConnectionString( true ) );

            // This runs before the WCF host is created, so the URL reservations and certificate
            // bindings are in place when the HTTP endpoints open.
            AddUrlAndSslCertificate( httpPort, httpPublicPort, httpDcfPort );

            var identity = WindowsIdentity.GetCurrent();
            GenericIdentity userIdentity = new GenericIdentity( identity.Name );
            // The account the process runs as is made an admin with the "IpPbxAdministrator"
            // profile; nameIsSid is false, so the account name is stored as a name, not a SID.
            // That method rethrows, so a failure aborts startup before any host exists.
            AddAdminWindowsUser( connection.ConnectionString( false ), userIdentity.Name, false, "IpPbxAdministrator" );

            CheckStaticConfiguration( connection.ConnectionString( false ) );
            SPerformanceCounterManager.Setup();

            // 20 is only the initial capacity; the list grows as the ConfigDataStore calls below
            // add entries.
            var wcfServices = new List<ServiceBindConfig>( 20 );

            //Normal Calls -------------
            ServiceBindConfig rsSetup = new ServiceBindConfig( typeof( CSetupFacadeImpl ), typeof( ISetupFacade ), false, true, false, WCFHosting.tTcpReceiveTimeout );
            ServiceBindConfig rsLogin = new ServiceBindConfig(typeof(CLoginImpl), typeof(ILogin), false, true, false, WCFHosting.tTcpReceiveTimeout);

            ServiceBindConfig rsPmf = new ServiceBindConfig( typeof( WCFPresenceManagerFacadeImpl ),
                                           typeof( IWCFPresenceManagerFacade ),
                                           true, false, false, WCFHosting.tTcpReceiveTimeout );

            // Setup and login are reachable without authentication; the presence manager binding
            // keeps whatever type its constructor set.
            rsSetup.AuthentificationType = AuthentificationType.None;
            rsLogin.AuthentificationType = AuthentificationType.None;

            wcfServices.Add( rsSetup );
            wcfServices.Add( rsLogin );

            wcfServices.Add( rsPmf );

            // The WCF and REST additions both receive this same list, and the REST call also gets
            // all three HTTP ports.
            ConfigDataStore.AddWCFServices(wcfServices, false);
            ConfigDataStore.AddRestServices(wcfServices, false, httpPort, httpPublicPort, httpDcfPort);

            foreach( ServiceBindConfig config in wcfServices ) {
                config.MachineName = "127.0.0.1";
            }

            // The TCP port comes from the caller; 8084 is passed as a fixed value.
            _wcfHosting = new WCFHosting( wcfServices.ToArray(), "ConfigDatastore", tcpPort, 8084 );
            _wcfHosting.Start(false);

            // A push notification failure is only logged, so startup continues; failures in the
            // manager starts after this block propagate to Start.
            try {
                PushNotificationEndpoint.Start();
            }
            catch( Exception ex ) {
                ClassTrace.TraceError( "Starting PushNotificationEndpoint failed!" );
                ClassTrace.TraceException( ex );
            }

            ChangeManager.Start();
            FileUploadManager.Start();
            // BlobManager receives the UseMigratedBlob flag from the loaded settings;
            // BlobHandler's static state is reset after BlobManager has started.
            BlobManager.Start(LoadSettingsSync.GetSettings().UseMigratedBlob);
            BlobHandler.ResetStatic();
            CallEntryManager.Start();
            Provisioning.OnServiceStart();
        }

        /// <summary>
        /// Stop cleanly
        /// </summary>
        private void _Stop()
        {
            // The host is stopped first, then the managers in an order that differs from startup,
            // and the connection strings are cleared last.
            if( _wcfHosting != null ) { _wcfHosting.Stop(); } //Clean up

            BlobManager.Stop();
            FileUploadManager.Stop();
            CallEntryManager.Stop();
            ChangeManager.Stop();
            PushNotificationEndpoint.Stop();

            // Empty strings replace the connection strings set in _Start.
            ConnectionManager.SetConnectionString( "" );
            IpPbx.Web.Controller.Common.ConnectionManager.SetConnectionString( "" );

            LanvaNex.Config.DBConfig.setDBConnectionString("");
        }

        /// <summary>
        /// Removes a URL reservation only if one exists for that name, port and scheme; the tool
        /// output is discarded, and exceptions go to the caller's try block.
        /// </summary>
        static void CleanUp( string baseUrl, int port, bool ssl )
        {
            string _dummy;
            if( HttpConfig.IsUrlRegistered( ssl, baseUrl, port, out _dummy ) ) {
                HttpConfig.UrlDeleteRegisteration( ssl, baseUrl, port, out _dummy );
            }
        }

        /// <summary>
        /// Puts the local FQDN at index 0 of the caller's list, or the localized default name if
        /// the DNS lookup throws, so the list always gains one entry.
        /// </summary>
        private static void CompleteFqdnCollection( List<string> fqdnCollection )
        {
            string localMachineName = string.Empty;
            try {
                localMachineName = Dns.GetHostEntry( Environment.MachineName ).HostName;
            }
            catch( Exception ex ) {
                ClassTrace.TraceError( "AddUrlAndSslCertificate", "Cannot get FQDN of this machine: {0}", ex.Message );
                localMachineName = SResourceManager.Localize( SStringResources.DefaultFqdn );
            }
            fqdnCollection.Insert( 0, localMachineName );
        }

        /// <summary>
        /// Three separate try blocks keep cleanup, URL reservation and certificate binding
        /// independent: a failure in one is logged and the next still runs.
        /// </summary>
        private static void AddUrlAndSslCertificate( int port, int publicPort, int dcfPort )
        {
            var remoteConnectorConfig = new RemoteConnectorDataAdapter().GetRemoteConnectorConfig();
            // When no remote connector configuration is stored, a new default one still supplies
            // an FQDN list.
            if( remoteConnectorConfig == null ) remoteConnectorConfig = new RemoteConnectorConfig();
            var fqdnCollection = remoteConnectorConfig.GetFqdnList();
            CompleteFqdnCollection( fqdnCollection );

            // The account the process runs as is the one granted the URL reservations below.
            NTAccount user = new NTAccount( WindowsIdentity.GetCurrent().Name );

            string name = "ippbx";

            try {
                // Ports 9100 and 9101 are always cleaned, along with the given ports, for both
                // names: HTTPS for port and publicPort, and both schemes for dcfPort. The first
                // exception skips the remaining cleanups in this block.
                CleanUp( name, 9100, true );
                CleanUp( name, 9101, true );
                CleanUp( name, port, true );
                CleanUp( name, publicPort, true );
                CleanUp( name, dcfPort, false );
                CleanUp( name, dcfPort, true );

                CleanUp( "cirrus", 9100, true );
                CleanUp( "cirrus", 9101, true );
                CleanUp( "cirrus", port, true );
                CleanUp( "cirrus", publicPort, true );
                CleanUp( "cirrus", dcfPort, false );
                CleanUp( "cirrus", dcfPort, true );
            }
            catch( Exception ex )
            {
                ClassTrace.TraceError("AddUrlAndSslCertificate", "CleanUp Failes");
                ClassTrace.TraceException(ex);
            }

            try {
                // Reservations are recreated only under "ippbx": port and publicPort with SSL,
                // dcfPort without.
                AddUrlAcl( port, user, name, true );
                AddUrlAcl( publicPort, user, name, true );
                AddUrlAcl( dcfPort, user, name, false );
            }
            catch( Exception ex ) {
                ClassTrace.TraceError( "AddUrlAndSslCertificate", "add urlacl {0} failed", port );
                ClassTrace.TraceException( ex );
            }

            try {
                Guid applicationId;
                string _dummy;
                // Only the certificate bound to port is checked; the decision to keep or replace
                // it also covers publicPort.
                X509Certificate2 sslCertificate = HttpConfig.GetSslCertificate( port, out applicationId, out _dummy );
                sslCertificate = CheckExistingCertificate( fqdnCollection, sslCertificate );

                // A kept certificate is not rebound, so publicPort keeps whatever binding it
                // already had.
                if( sslCertificate != null ) {
                    ClassTrace.Trace( "AddUrlAndSslCertificate", "Cert {0} is already bound to {1}. Valid until {2}. {3}", sslCertificate.Subject, port, sslCertificate.NotAfter, _dummy );
                } else {
                    string _output;
                    // The old binding on port is removed before a new certificate is bound to it.
                    HttpConfig.DeleteSslCertificate( port, out _output );

                    // add a Self-Signed
                    var localIp = Dns.GetHostEntry( Dns.GetHostName() )
                                      .AddressList.FirstOrDefault( ip => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork &&
                                                                        !IPAddress.IsLoopback( ip ) );

                    string localMachineIpAddress = null;
                    if( localIp != null ) {
                        localMachineIpAddress = localIp.ToString();
                    }

                    if( string.IsNullOrEmpty( localMachineIpAddress ) ) {
                        localMachineIpAddress = SResourceManager.Localize( SStringResources.DefaultFqdn );
                    }

                    // 825 days is the same upper limit CheckExistingCertificate accepts for
                    // remaining validity.
                    X509CertGenerator certGenerator = new X509CertGenerator { ValiditySpan = TimeSpan.FromDays( 825 ) };
                    // fqdnCollection, with the local FQDN at index 0, is the same list whose every
                    // entry CheckExistingCertificate later requires among the subject alternative
                    // names.
                    certGenerator.SetDistinguishedNames(
                        localMachineIpAddress, 
                        string.Empty, 
                        string.Empty, 
                        string.Empty, 
                        string.Empty, 
                        string.Empty, 
                        fqdnCollection );
                    // MachineKeySet and PersistKeySet keep the private key in the machine key
                    // store after this object is gone, so the HTTP binding can use it; Exportable
                    // lets the key be exported.
                    X509Certificate2 newlyCreatedSelfSignedCertificate =
                        certGenerator.CreateSelfSignedCert( X509KeyStorageFlags.MachineKeySet |
                                                            X509KeyStorageFlags.Exportable |
                                                            X509KeyStorageFlags.PersistKeySet );

                    ClassTrace.Trace( "AddUrlAndSslCertificate", "New certificate created {0}", newlyCreatedSelfSignedCertificate.Subject );
                    //store it into the store
                    X509Store store = new X509Store( StoreName.My, StoreLocation.LocalMachine );
                    store.Open( OpenFlags.ReadWrite );
                    store.Add( newlyCreatedSelfSignedCertificate );
                    store.Close();

                    ClassTrace.Trace( "AddUrlAndSslCertificate", "New certificate added to store {0}", newlyCreatedSelfSignedCertificate.Subject );
                    // The same new certificate is bound to port and publicPort; dcfPort, which has
                    // no SSL reservation, gets none.
                    SetCertificate( port, newlyCreatedSelfSignedCertificate );
                    SetCertificate( publicPort, newlyCreatedSelfSignedCertificate );
                }
            }
            catch( Exception ex ) {
                ClassTrace.TraceError( "AddUrlAndSslCertificate", "add ssl cert {0} failed", port );
                ClassTrace.TraceException( ex );
            }
        }

        /// <summary>
        /// Returns the certificate to keep, or null when a new self-signed one must be made. A null
        /// input leaves the flag true and returns null. A certificate that fails any check is
        /// dropped if self-signed and kept otherwise. Example: one expiring in six months fails the
        /// 12-month check and is replaced only if it is self-signed.
        /// </summary>
        private static X509Certificate2 CheckExistingCertificate( List<string> fqdnCollection, X509Certificate2 cert )
        {
            bool sslCertificateMatch = true;

            if( cert != null ) {
                // check validity
                if( cert.NotAfter < DateTime.Today.AddMonths( 12 ) ) {
                    sslCertificateMatch = false;
                    ClassTrace.TraceWarning( "AddUrlAndSslCertificate", "certificate " + cert.Subject + " is valid for less than 365 days" );
                }
            }

            if( cert != null ) {
                // check validity
                if( cert.NotAfter > DateTime.Today.AddDays( 825 ) ) {
                    sslCertificateMatch = false;
                    ClassTrace.TraceWarning( "AddUrlAndSslCertificate", "certificate " + cert.Subject + " is valid for more than 825 days" );
                }
            }

            // Every FQDN in the list must appear in the SANs; one missing name, such as a newly
            // added remote connector FQDN, marks the certificate as not matching.
            if( cert != null ) {
                // check SAN
                var subjects = cert.ParseSubjectAlternativeName();
                ClassTrace.Trace( "AddUrlAndSslCertificate", "subject alternative names: " + string.Join( ",", subjects ) );
                foreach( var name in fqdnCollection ) {
                    if( !subjects.Contains( name ) ) {
                        sslCertificateMatch = false;
                        ClassTrace.TraceWarning( "AddUrlAndSslCertificate", "certificate " + cert.Subject + " does not contain subject alternative name " + name );
                    }
                }
            }

            // A null certificate also reaches this point with the flag still true, so the caller
            // receives null and creates a new certificate.
            if( sslCertificateMatch ) {
                return cert;
            }

            // Only self-signed certificates are replaced automatically; any other certificate that
            // fails a check is still returned and left bound.
            if( cert != null && cert.IsSelfSigned() ) {
                ClassTrace.Trace( "AddUrlAndSslCertificate", string.Format( "Existing certificate {0} will be replaced.", cert.SubjectName ) );
                return null;
            }
            // cert cannot be null here, because a null certificate has already returned above.
            ClassTrace.Trace( "AddUrlAndSslCertificate", string.Format( "Existing certificate {0} does ot fulfill all requirements", cert.SubjectName ) );
            return cert;
        }

        /// <summary>
        /// Binds by thumbprint with a fresh GUID as the application id on every call; the tool
        /// output is written to the trace whether or not the binding succeeds.
        /// </summary>
        private static void SetCertificate( int port, X509Certificate2 sslCertificate )
        {
            string _output;
            if( !HttpConfig.SetSslCertificate( port, Guid.NewGuid(), sslCertificate.Thumbprint, out _output ) ) {
                ClassTrace.TraceError( "AddUrlAndSslCertificate", "add ssl cert for {0} failed:", port );
                STrace.WriteBlock( ClassTrace, TraceLevel.Error, _output );
            } else {
                ClassTrace.Trace( "AddUrlAndSslCertificate", "Cert {0} newly bound to {1}. Valid until {2}", sslCertificate.Subject, port, sslCertificate.NotAfter );
                STrace.WriteBlock( ClassTrace, TraceLevel.Error, _output );
            }
        }

        /// <summary>
        /// A false result from UrlRegister is only logged, not thrown; exceptions from HttpConfig
        /// reach the caller's try block.
        /// </summary>
        private static void AddUrlAcl( int port, NTAccount account, string name, bool ssl )
        {
            string _output;
            if( !HttpConfig.UrlRegister( ssl, name, port, out _output, account ) ) {
                ClassTrace.TraceError( "AddUrlAndSslCertificate", "add urlacl for {0} failed:", port );
                STrace.WriteBlock( ClassTrace, TraceLevel.Error, _output );
            } else {
                ClassTrace.Trace( "AddUrlAndSslCertificate", "add urlacl for {0}:", port );
                STrace.WriteBlock( ClassTrace, TraceLevel.Error, _output );
            }
        }
        
        /// <summary>
        /// Removes obsolete user features from the feature list and profiles, then checks the
        /// feature list configuration. It also makes sure a local web access password exists: a
        /// stored value ends the method, otherwise a random 6-digit numeric one is written once,
        /// encrypted.
        /// </summary>
        public void CheckStaticConfiguration( string connectionString )
        {
            ClassTrace.TraceVerbose( "CheckStaticConfigurationCDS", "FeatureList" );
            FeatureProfileDataAdapter featureProfileDataAdapter = new FeatureProfileDataAdapter( connectionString );
            featureProfileDataAdapter.RemoveFeaturesFromListAndProfiles( FeatureListBase.ObsoleteUserFeatureIDs );

            DMFeatureProfiles dmFeatureProfiles = new DMFeatureProfiles();
            dmFeatureProfiles.CheckFeatureListConfiguration( new SDBConnection( connectionString ) );

            DMGlobalConfig gConfig = new DMGlobalConfig();
            SCrypt crypt = new SCrypt();
            byte[] enc_pwd = (byte[])gConfig.ReadGlobalConfigItem( "DCF", "System", "LocalWebAccessPassword" );
            if( enc_pwd != null ) {
                ClassTrace.TraceInfo( "CheckStaticConfigurationCDS", "password for local web access exists" );
                return;
            }
            // Only the fact of generation is traced, never the password itself.
            string password = SRandomPassword.RandomNumericString( 6 );
            ClassTrace.TraceInfo( "CheckStaticConfigurationCDS", "password for local web access generated" );

            gConfig.WriteGlobalConfigItem( "DCF", "System", "LocalWebAccessPassword", crypt.EncryptDES( password ) );
        }

        public void AddAdminWindowsUser( string connectionString, string adminWindowsUserName, bool nameIsSid, string adminProfileName )
        {
            try {
                // Single quotes are doubled because the profile name goes into the DataTable
                // Select filter below; for example, O'Neil becomes O''Neil.
                adminProfileName = adminProfileName.Replace( "'", "''" );
                adminWindowsUserName = adminWindowsUserName.Replace( "'", "''" );

                DMSecurity dmSecurity = new DMSecurity( connectionString );

                var dataSetSecurity = new DataSetSecurity();
                dmSecurity.fillDataSetWithAdminProfiles( ref dataSetSecurity, adminWindowsUserName );

                var adminProfilesRows = dataSetSecurity.AdminProfiles.Select( "Name='" + adminProfileName + "'" );

                DataSetSecurity.AdminProfilesRow superAdminProfile;
                // An existing profile is reused only on exactly one match; zero or several matches
                // lead to a new profile being created.
                if( adminProfilesRows.Length == 1 ) {
                    superAdminProfile = (DataSetSecurity.AdminProfilesRow)adminProfilesRows[ 0 ];
                } else {
                    superAdminProfile = dmSecurity.SetProfile( ref dataSetSecurity, AdminProfileClass.StandardProfile, adminProfileName, "", false, true, "", 6, new List<string>() );
                }

                // If the user was found, the first admin user row is moved to this profile;
                // otherwise a new row is added, with the name in the first or second column
                // depending on nameIsSid.
                if( dataSetSecurity.AdminUsers.Rows.Count > 0 ) {
                    ((DataSetSecurity.AdminUsersRow)dataSetSecurity.AdminUsers.Rows[ 0 ]).AdminProfileID = superAdminProfile.AdminProfileID;
                } else if( nameIsSid ) {
                    dataSetSecurity.AdminUsers.AddAdminUsersRow( null, adminWindowsUserName, superAdminProfile ); //Empty Users Permissions
                } else {
                    dataSetSecurity.AdminUsers.AddAdminUsersRow( adminWindowsUserName, null, superAdminProfile ); //Empty Users Permissions
                }

                // Nothing is stored until this call writes the changed admin rows back.
                dmSecurity.updateAdminRows( dataSetSecurity );
            } catch( Exception ex ) {
                Trace.WriteLine( "Adding AdminWindowsUserFailed" );
                Trace.WriteLine( ex.Message );
                // The exception is rethrown after logging, so _Start fails and the service is not
                // marked as running.
                throw;
            }
        }

        /// <summary>
        /// Workaround to reset the LicenseManager after the unit tests are finished
        /// </summary>
        public static void ResetLicenseManager()
        {
            // LicenseManager.Reset is the only call here; it sits outside the Start and Stop
            // sequence and is never made by them.
            LicenseManager.Reset();
        }
    }
}
