/*
 * Checks, facade by facade, that store operations enforce the caller's role. Each theory row names
 * a facade type, a role, an operation and its arguments, and passes them unchanged to
 * FacadeCaller.RefusedThenReachesStore. The facts cover operations that take a user id. They host
 * the facade and sign in user 7 with a single role, then compare a call for id 7 with a call for
 * id 8. The outcome is read from the principal's IsExpired flag, from the calls the presence
 * manager recorded, or from the returned fault. All tests share one xUnit collection, so its tests
 * do not run in parallel with each other.
 */
using System;
using System.Linq;
using LanvaNex.Datamanager;
using RenviLix.WebServices;
using RenviLix.WebServices.Interfaces;
using Xunit;

namespace RenviLix.Tests
{
    /// <summary>
    /// Per group of facades, operations that read or write the store, each called over a channel
    /// as ConfigDataStoreService hosts the facade: a caller without the operation's role is refused; a caller holding
    /// only that role gets down to the data manager (LanvaNex's DM*, or IpPbx.Configuration.Controller's and IpPbx.Web.Controller's adapters), which
    /// ends at the SQL connection here.
    /// </summary>
    [Collection("Facade callers")]
    public class FacadeStoreTests
    {
        /// <summary>
        /// xUnit gathers each row's values after the operation name into the params array, so
        /// GetAdminUsersView gets an empty argument array and the GetClientCertificate row gets two
        /// arguments, 7 and null.
        /// </summary>
        [Theory]
        [InlineData(typeof(CAdminFacadeImpl), BuildInRoles.SecurityAdmin, "GetAdminUsersView")]
        [InlineData(typeof(CAdminFacadeImpl), BuildInRoles.SecurityAdmin, "DeleteAdminUser", 5)]
        [InlineData(typeof(CAdminFacadeImpl), BuildInRoles.GetCertificates, "GetClientCertificate", 7, null)]
        [InlineData(typeof(CAdminFacadeImpl), BuildInRoles.OverallAdministrator, "DeleteClientCertificate")]
        [InlineData(typeof(CAdminFacadeImpl), BuildInRoles.CDSSynchronizeActiveDirectory, "GetFirstAdminUserWebViewEntry")]
        [InlineData(typeof(CGlobalConfigEnumImpl), BuildInRoles.GeneralSettingsRead, "ReadGlobalConfigItem", "Server", "LicenseServer", "Host")]
        [InlineData(typeof(CGlobalConfigEnumImpl), BuildInRoles.GeneralSettingsWrite, "DeleteGlobalConfigItem", "Server", "LicenseServer", "Host")]
        [InlineData(typeof(CRoleEnumImpl), BuildInRoles.RoleAdministrator, "getEnumByID", 3)]
        public void Administration(Type facade, BuildInRoles role, string operation, params object[] arguments)
        {
            FacadeCaller.RefusedThenReachesStore(facade, role, operation, arguments);
        }

        /// <summary>
        /// The string array in the SetEnabledCRMRules row is a single argument following the id 8,
        /// and new object[] { null } in the getEnum row makes the argument list one null value.
        /// </summary>
        [Theory]
        [InlineData(typeof(CPhoneClientFacadeImpl), BuildInRoles.User, "GetPhoneClientView", 7)]
        [InlineData(typeof(CPhoneClientFacadeImpl), BuildInRoles.SystemConfig, "SetEnabledCRMRules", 8, new[] { "crm" })]
        [InlineData(typeof(CUserPhoneBookEnumImpl), BuildInRoles.CDSPhoneClients_User, "getEnum", new object[] { null })]
        [InlineData(typeof(CUserPhoneBookEnumImpl), BuildInRoles.CDSAdmins_PhonebookEditing, "addEditablePhoneBookEntry", "Ann", "200", "200", "desk", false)]
        [InlineData(typeof(CEditablePhonebookEnumImpl), BuildInRoles.DeviceRoleIpPbx, "getEnum", 5)]
        [InlineData(typeof(CEditablePhonebookEnumImpl), BuildInRoles.CoreAdmin, "deleteEditablePhoneBookEntry", 5)]
        public void PhoneClient(Type facade, BuildInRoles role, string operation, params object[] arguments)
        {
            FacadeCaller.RefusedThenReachesStore(facade, role, operation, arguments);
        }

        /// <summary>The phone client user's role suffices for the user's own media encryption type, not for another user's.</summary>
        [Theory]
        [InlineData("GetDefaultMediaEncryptionType")]
        [InlineData("SetDefaultMediaEncryptionType", 1)]
        public void MediaEncryptionTypeOfAnotherUserNeedsMoreThanTheUserRole(string operation, params object[] more)
        {
            using (IHostedFacade phoneClient = FacadeCaller.Host(typeof(CPhoneClientFacadeImpl)))
            {
                // The principal holds only the User role; the first call's arguments are id 7
                // followed by any extras, so for SetDefaultMediaEncryptionType they are { 7, 1 },
                // preceded by the client version.
                var user = FacadeCaller.User("alice", 7, BuildInRoles.User);
                FacadeCaller.SignIn(user);
                // For the caller's own id the role check passes and the call faults only at the
                // store, which AssertReachedStore checks on the returned fault.
                FacadeCaller.AssertReachedStore(FacadeCaller.Fault(() => phoneClient.Invoke(operation, FacadeCaller.ClientVersion, new object[] { 7 }.Concat(more).ToArray())));
                // An unexpired principal shows the own-id call asked for no role beyond User.
                Assert.False(user.IsExpired, operation + " of the user's own id asked for more than User");
                // The call for id 8 must fault, but its fault is not inspected; the expiry checked
                // next is what shows a further role was demanded.
                FacadeCaller.Fault(() => phoneClient.Invoke(operation, FacadeCaller.ClientVersion, new object[] { 8 }.Concat(more).ToArray()));
                // A missing role expires the principal to read its roles again.
                Assert.True(user.IsExpired, operation + " of user 8 asked for no more than User");
            }
        }

        /// <summary>A phone client user may unregister the user's own mobile devices, not another user's.</summary>
        [Fact]
        public void MobileDevicesOfAnotherUserNeedMoreThanTheUserRole()
        {
            // PresenceManagerFacade records the calls that reach the presence manager; Next yields
            // one as "operation id" text.
            using (var presMgr = new PresenceManagerFacade())
            using (IHostedFacade phoneClient = FacadeCaller.Host(typeof(CPhoneClientFacadeImpl)))
            {
                FacadeCaller.SignIn(FacadeCaller.User("alice", 7, BuildInRoles.User));
                // For the caller's own id 7 the call completes and reaches the presence manager
                // with that id.
                phoneClient.Invoke("UnregisterAllMobileDevices", FacadeCaller.ClientVersion, 7);
                Assert.Equal("UnregisterAllMobileDevices 7", presMgr.Next());
                // The call for id 8 must fault, and Calls must then be empty, so the refused call
                // was never forwarded.
                FacadeCaller.Fault(() => phoneClient.Invoke("UnregisterAllMobileDevices", FacadeCaller.ClientVersion, 8));
                Assert.Empty(presMgr.Calls);
            }
        }

        /// <summary>A phone client user's logged-in devices are listed by their ids, their MAC addresses.</summary>
        [Fact]
        public void CurrentUserDevicesAreListedByTheirIds()
        {
            // The device is registered for user 7 under a session key before the facade is hosted,
            // and the finally block removes that same user id and key whether or not the assertion
            // passes.
            RenviLix.Server.Devices.DeviceListManager.AddUserDevice("alice-phone", new IpPbxCDSSharedServiceLib.PresMgr.DataContracts.TUserDevice { m_iUserID = 7, m_sMacAddress = "00:15:5d:0a:0b:0c", m_sVersion = "13.1" });
            try
            {
                using (IHostedFacade phoneClient = FacadeCaller.Host(typeof(CPhoneClientFacadeImpl)))
                {
                    FacadeCaller.SignIn(FacadeCaller.User("alice", 7, BuildInRoles.User));
                    // Only the MAC address comes back for the one device; the version given at
                    // registration is not part of the result.
                    Assert.Equal(new[] { "00:15:5d:0a:0b:0c" }, phoneClient.Invoke("GetCurrentUserDevices", FacadeCaller.ClientVersion));
                }
            }
            finally
            {
                RenviLix.Server.Devices.DeviceListManager.RemoveUserDevice(7, "alice-phone");
            }
        }

        /// <summary>
        /// Every row goes to CIppbxServerFacadeImpl, so only role, operation and arguments vary;
        /// the GetSchemaVersion row passes three null arguments.
        /// </summary>
        [Theory]
        [InlineData(BuildInRoles.UpnpAdmin, "GetPBXPhonebook", "A%", false)]
        [InlineData(BuildInRoles.UpnpAdmin, "GetSchemaVersion", null, null, null)]
        [InlineData(BuildInRoles.UpnpAdmin, "GetAllSipCredentials")]
        [InlineData(BuildInRoles.GuestWithPassword, "SetEmailAddress", 8, "ann@example.com")]
        public void PbxServer(BuildInRoles role, string operation, params object[] arguments)
        {
            FacadeCaller.RefusedThenReachesStore(typeof(CIppbxServerFacadeImpl), role, operation, arguments);
        }

        /// <summary>
        /// The rows pair read and delete operations of the user, group, number, location and
        /// profile facades, each with a different role; AssignUsersToFeatureProfile takes the
        /// profile id and an int array of user ids.
        /// </summary>
        [Theory]
        [InlineData(typeof(CUserEnumImpl), BuildInRoles.Admin, "getEnumByNTAccountName", "S-1-5-21-7")]
        [InlineData(typeof(CUserEnumImpl), BuildInRoles.DeleteUser_Assigned, "deleteUserEntry", 8)]
        [InlineData(typeof(CGroupEnumImpl), BuildInRoles.Operators, "getEnumByGroupIDFilter", "00000000-0000-0000-0000-000000000000", 0, 10, 5)]
        [InlineData(typeof(CInternalNumberEnumImpl), BuildInRoles.Administrator, "getEnumByID", 5)]
        [InlineData(typeof(CInternalNumberEnumImpl), BuildInRoles.WebInterface, "deleteInternalNumberEntry", 5)]
        [InlineData(typeof(CPublicNumberEnumImpl), BuildInRoles.Viewer, "getEnumByID", 6)]
        [InlineData(typeof(CPublicNumberEnumImpl), BuildInRoles.SuperUser, "deletePublicNumberEntry", 6)]
        [InlineData(typeof(CLocationEnumImpl), BuildInRoles.LocationView, "getEnumByID", 3)]
        [InlineData(typeof(CFeatureProfileEnumImpl), BuildInRoles.WebUser, "getEnumByID", 2)]
        [InlineData(typeof(CFeatureProfileEnumImpl), BuildInRoles.WebAdmin, "AssignUsersToFeatureProfile", 2, new[] { 8 })]
        [InlineData(typeof(CAccessProfileEnumImpl), BuildInRoles.CLIENTACCESS_DATACACHE, "getEnumByID", 2)]
        public void UsersGroupsNumbersLocationsAndProfiles(Type facade, BuildInRoles role, string operation, params object[] arguments)
        {
            FacadeCaller.RefusedThenReachesStore(facade, role, operation, arguments);
        }

        /// <summary>
        /// The DeleteDcfFirmwareEntry row passes a FirmwareFileType enum value as its second
        /// argument, and ImportVendorPackageFile takes its GUID as a string.
        /// </summary>
        [Theory]
        [InlineData(typeof(CDcfFacadeImpl), BuildInRoles.RoleDcfClient, "DeleteDcfDeviceByMacAddress", "001565123456")]
        [InlineData(typeof(CDcfFacadeImpl), BuildInRoles.RoleDcfManager, "DeleteDcfFirmwareEntry", "T46", IpPbx.Configuration.Controller.Model.FirmwareFileType.Dcf_Firmware)]
        [InlineData(typeof(CDcfFacadeImpl), BuildInRoles.RoleDcfManager, "ImportVendorPackageFile", "6f1c1c8e-3d1a-4c55-9a43-0b7a4f3e2d11")]
        [InlineData(typeof(CFirmwareEnumImpl), BuildInRoles.Backup, "getEnumByPhoneID", "T46")]
        public void DcfProvisioning(Type facade, BuildInRoles role, string operation, params object[] arguments)
        {
            FacadeCaller.RefusedThenReachesStore(facade, role, operation, arguments);
        }

        /// <summary>
        /// The provisioning URL the phones are sent to is checked against the form the service
        /// provisions at (port 9200 and its path) before it is stored; the vendor plug-ins are
        /// composed (none are installed here).
        /// </summary>
        [Fact]
        public void DcfProvisioningUrlIsCheckedBeforeItIsStored()
        {
            // Unlike the other facts, the user is signed in before the facade is hosted, and the
            // typed HostedFacade<IDcfFacade> calls interface methods directly instead of naming
            // them by string; its port comes from FacadeCaller.NextPort.
            FacadeCaller.SignIn(FacadeCaller.User("alice", 7, BuildInRoles.RoleDcfManager));
            using (var dcf = new HostedFacade<IDcfFacade>(typeof(CDcfFacadeImpl), FacadeCaller.NextPort()))
            {
                // With no plug-ins composed, an empty list is expected, not a fault.
                Assert.Empty(dcf.Call(d => d.GetAllGenericVendorDeviceInfos()));
                // Port 9100 differs from the required 9200, so the URL is rejected before storing,
                // with a fault whose message mentions the port.
                Assert.Contains("port", FacadeCaller.Fault(() => dcf.Call(d => d.SetProvisioningUrl("http://pbx.example.com:9100/ippbx/client/v1.0/deviceprovisioning/"))).Message);
                // The same URL on port 9200 passes the check and faults only at the store.
                FacadeCaller.AssertReachedStore(FacadeCaller.Fault(() => dcf.Call(d => d.SetProvisioningUrl("http://pbx.example.com:9200/ippbx/client/v1.0/deviceprovisioning/"))));
            }
        }

        /// <summary>
        /// All rows target CFilesFacadeImpl; DeleteFile passes its GUID as a string.
        /// </summary>
        [Theory]
        [InlineData(BuildInRoles.SystemService, "GetCompleteFileList")]
        [InlineData(BuildInRoles.SystemService, "DeleteFile", "6f1c1c8e-3d1a-4c55-9a43-0b7a4f3e2d11")]
        [InlineData(BuildInRoles.ManageHisOwnUserFile, "DeleteFileOfUser", 7)]
        public void Files(BuildInRoles role, string operation, params object[] arguments)
        {
            FacadeCaller.RefusedThenReachesStore(typeof(CFilesFacadeImpl), role, operation, arguments);
        }

        /// <summary>The role for one's own files does not suffice to delete another user's files.</summary>
        [Fact]
        public void FilesOfAnotherUserNeedMoreThanTheOwnFileRole()
        {
            // Only the refusal for id 8 is checked here; DeleteFileOfUser for id 7 appears as a
            // row of the Files theory.
            using (IHostedFacade files = FacadeCaller.Host(typeof(CFilesFacadeImpl)))
            {
                var user = FacadeCaller.User("alice", 7, BuildInRoles.ManageHisOwnUserFile);
                FacadeCaller.SignIn(user);
                FacadeCaller.Fault(() => files.Invoke("DeleteFileOfUser", FacadeCaller.ClientVersion, 8));
                // A missing role expires the principal to read its roles again.
                Assert.True(user.IsExpired, "DeleteFileOfUser of user 8 asked for no more than ManageHisOwnUserFile");
            }
        }

        /// <summary>
        /// The port manager row and the two port bundle rows each use a different role, from a
        /// read-only one to Administrator.
        /// </summary>
        [Theory]
        [InlineData(typeof(CPortManagerFacadeImpl), BuildInRoles.SERVER_SERVICE_PORTMANAGER, "GetPortsByPortID", 4)]
        [InlineData(typeof(CPortBundleEnumImpl), BuildInRoles.ReadOnly, "getEnumByID", 4)]
        [InlineData(typeof(CPortBundleEnumImpl), BuildInRoles.Administrator, "DeleteStaticPSK", 4)]
        public void PortsAndPortBundles(Type facade, BuildInRoles role, string operation, params object[] arguments)
        {
            FacadeCaller.RefusedThenReachesStore(facade, role, operation, arguments);
        }

        /// <summary>
        /// The fax rows span the job, server configuration, client and server facades, from
        /// EverybodyRole up to fax server specific roles.
        /// </summary>
        [Theory]
        [InlineData(typeof(CFaxJobEnumImpl), BuildInRoles.EverybodyRole, "getFaxJobStatusEntry", 12)]
        [InlineData(typeof(CFaxJobEnumImpl), BuildInRoles.FaxServer, "deleteOldestFaxJournalEntries", 10)]
        [InlineData(typeof(CFaxServerConfigEnumImpl), BuildInRoles.PrivilegeFaxServerViewOnly, "GetFaxFwdTableView")]
        [InlineData(typeof(CFaxClientFacadeImpl), BuildInRoles.IpPbxUsers, "GetFaxNumbers")]
        [InlineData(typeof(CFaxServerFacadeImpl), BuildInRoles.ProvisioningUtility, "GetInternalFaxNumberOwnerID", "200")]
        public void Fax(Type facade, BuildInRoles role, string operation, params object[] arguments)
        {
            FacadeCaller.RefusedThenReachesStore(facade, role, operation, arguments);
        }

        [Theory]
        [InlineData(BuildInRoles.ReportViewer, "GetCompleteReportList")]
        [InlineData(BuildInRoles.Reporter, "SetResellerEMail", "6f1c1c8e-3d1a-4c55-9a43-0b7a4f3e2d11", "reseller@example.com")]
        public void Reporting(BuildInRoles role, string operation, params object[] arguments)
        {
            // Both reporting operations use CReportingFacadeImpl; SetResellerEMail takes a GUID
            // string and an address.
            FacadeCaller.RefusedThenReachesStore(typeof(CReportingFacadeImpl), role, operation, arguments);
        }
    }
}
