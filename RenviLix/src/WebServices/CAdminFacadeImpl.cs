/*
 * Runs the administration web service as one shared instance that accepts calls concurrently, so
 * every request goes through the same object and the same static fields. Almost every operation
 * follows one pattern: it records the call with SDiagnostics, asserts that the caller holds a role
 * through CalleNex, reads data through a data manager or adapter, and wraps any exception as a
 * FaultException<TException> built by SSoapException.CreateTException. The admin view methods fill
 * a DataSetAdmin from the database and then overwrite login times with live values from
 * DeviceListManager before wrapping the dataset in a transport enumerator. ServerControlCallback
 * is static state that ForceLogoffDevice uses and clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Description;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Model.Info;
using LanvaNex.Datamanager;
using LanvaNex.SystemData;
using RenviLix.ChangeManagement.Interfaces;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Server.Devices;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using IpPbx.Configuration.Model;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
namespace RenviLix.WebServices
{
    [ServiceBehavior(
        IncludeExceptionDetailInFaults = true,
        ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.Single,
        MaxItemsInObjectGraph = int.MaxValue)]
    public partial class CAdminFacadeImpl : IAdminFacade
    {
        public static System.Security.Cryptography.X509Certificates.X509Certificate2 m_SslCertificateForPort9100;
        public static System.Security.Cryptography.X509Certificates.X509Certificate2 m_SslCertificateForPort9101;
        private static IpPbx.Configuration.Model.Info.FisConnectionInfo _fisConnectionInfo;
        #region private vars

        /// <summary>
        /// Static, so one value serves every caller of the single service instance.
        /// ForceLogoffDevice calls OnLogoffDevice through it and sets it back to null when the
        /// channel throws CommunicationObjectAbortedException, so null means there is no server
        /// subscription and the logoff returns false.
        /// </summary>
        internal static ICDSFacadeCallback ServerControlCallback { get; set; }

        #endregion private vars

        /// <summary>
        /// The body is empty and there is no role check or diagnostics call, so a normal return
        /// only shows that the request reached the service.
        /// </summary>
        public void Ping()
        {
        }

        public string[] GetSupportedClientVersions()
        {
            // OnCallReceived runs outside the try block, so an exception from it reaches the
            // caller unwrapped instead of as a FaultException. The same order is used in
            // GetCurrentUserID, GetCurrentUserName and CheckVersion.
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions", false);
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            try
            {
                // No role is asserted here, so any caller can read the list of admin client
                // versions that the server accepts.
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetCurrentUserID()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID", false);
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                // The role check runs before the ID is read. A caller without
                // Employee_Administrator gets a fault, and the full exception is traced first.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Employee_Administrator);
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// The user ID is the return value and the name comes back through the out parameter. If
        /// the role check throws, UserName is never assigned, which the compiler accepts because
        /// the catch block always throws.
        /// </summary>
        public int GetCurrentUserName(out string UserName)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName", false);
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Employee_Supervisor_Administrator);
                int userID = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();

                return userID;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void CheckVersion()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion", false);
            ClassTrace.TraceInfo("CheckVersion", "()");
            try
            {
                // The client's version string is looked up as a key in the supported-version
                // dictionary for the admin client type. There is no return value: success is a
                // normal return, and a missing key raises SConfigDataException with the supported
                // list and the rejected version, which the catch block then wraps like any other
                // error.
                var supportedVersions = WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient);
                if (!supportedVersions.ContainsKey(SServerContext.Current.ClientVersion))
                    throw new SConfigDataException(
                        SMessageResources.UnsupportedClientVersion,
                        WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient),
                        SServerContext.Current.ClientVersion);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Turns the role assertion into a boolean. Only SSecurityAccessException is mapped to
        /// false, and any other failure, such as a database error during the check, still reaches
        /// the caller as a fault. For example, a caller missing the requested role gets false and
        /// no fault.
        /// </summary>
        public bool HasRole(BuildInRoles role)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "HasRole", false);
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch (SSecurityAccessException)
            {
                return false;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames", false);
                // No role is asserted, and the names come straight from CalleNex for whoever is
                // making this call.
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut", false);
                // The timeout is computed by SCommon, and ClassTrace is passed in so its tracing
                // goes to this class's trace source.
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public DateTime GetServerDateTimeNow()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetServerDateTimeNow", false);
                // DateTime.Now is the server's local time with DateTimeKind.Local, not UTC, so
                // clients in another time zone have to allow for the offset.
                return DateTime.Now;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetServerDateTimeNow", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public Guid GetUniqueServerID()
        {
            try
            {
                Guid guid = Guid.Empty;
                // Reads the client ID from the licensing subsection and passes Guid.Empty as the
                // default. The direct (Guid) cast throws InvalidCastException if the stored value
                // is any other type, and that surfaces as a fault. No role is asserted before the
                // read.
                guid = (Guid)new DMGlobalConfig().ReadGlobalConfigItem(
                    DMGlobalConfig.ServerSection,
                    DMGlobalConfig.LicensingSubSection,
                    DMGlobalConfig.ClientIDKey,
                    Guid.Empty,
                    false);
                ClassTrace.TraceInfo("GetUniqueServerID", "UniqueServerId: '{0}'", guid);
                return guid;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUniqueServerID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public UserApiRoles GetRoles(int userId)
        {
            try
            {
                // Assembles a UserApiRoles for any given user ID, not just the caller. The
                // username, the profile's admin profile name and the role list each come from
                // separate queries.
                CalleNex.AssertCallingPrincipalRole(this.accessRoles);
                var userDataAdapter = new UserDataAdapter();
                var username = userDataAdapter.GetUserName(userId);
                var profile = userDataAdapter.GetUserProfileInfo(userId);
                var adminProfile = userDataAdapter.GetAdministratorProfileName(profile.AdminProfileId);
                var roles = GetApiRoles(username);
                // IsAdmin is true only when the parsed role list contains Employee_Administrator.
                // No other role sets it.
                var isAdmin = roles.Contains(BuildInRoles.Employee_Administrator);

                var userApiRoles = new UserApiRoles
                {
                    ApiRoles = roles, AdministrativeProfile = adminProfile, IsAdmin = isAdmin, UserId = userId
                };
                return userApiRoles;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetRoles", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Loads the user's role rows into a DataSetSecurity, collects the role names, removes
        /// duplicates ignoring case, and parses each name into BuildInRoles ignoring case. Names
        /// that match no enum member are dropped silently. For example, the rows "Employee",
        /// "EMPLOYEE" and "CustomRole" give a single entry, BuildInRoles.Employee.
        /// </summary>
        private static List<BuildInRoles> GetApiRoles(string username)
        {
            var dMSecurity = new DMSecurity();
            var dataSetSecurity = new DataSetSecurity();
            dMSecurity.fillDataSetWithUserAndRoles(ref dataSetSecurity, username, false, false);

            var roleNames = new List<string>();
            foreach (var role in dataSetSecurity.IppbxUserWithRoles)
            {
                roleNames.Add(role.RoleName);
            }

            // Removing duplicates before parsing matters because the parse ignores case: without
            // it, names that differ only in case would add the same enum value twice.
            roleNames = roleNames.Distinct(StringComparer.InvariantCultureIgnoreCase).ToList();
            var buildInRoles = new List<BuildInRoles>();
            foreach (string role in roleNames)
            {
                if (Enum.TryParse(role, true, out BuildInRoles myRole))
                {
                    buildInRoles.Add(myRole);
                }
            }

            return buildInRoles;
        }

        /// <summary>
        /// <see cref="IAdminFacade.GetUserAdminView1"/>
        /// </summary>
        public Transport.Admin.TUserAdminView1Enum GetUserAdminView1(int UserID, int GroupID, bool ShowUserFileSize, out TUserDeviceSmall[] aUserDevices)
        {
            // Passes 0 as the location, so the result is whatever fillDataSetWithUserView1 returns
            // for location 0. GetUserAdminView2 passes the caller's location instead.
            return GetUserAdminView(UserID, GroupID, 0, ShowUserFileSize, out aUserDevices);
        }

        /// <summary>
        /// <see cref="IAdminFacade.GetUserAdminView2"/>
        /// </summary>
        public Transport.Admin.TUserAdminView1Enum GetUserAdminView2(int UserID, int GroupID, int LocationID, bool ShowUserFileSize, out TUserDeviceSmall[] aUserDevices)
        {
            return GetUserAdminView(UserID, GroupID, LocationID, ShowUserFileSize, out aUserDevices);
        }

        /// <summary>
        /// Shared by both public view methods. It fills the user view from the database, then
        /// rewrites each row's NT account names, login time and device column from runtime state.
        /// The device entries for all returned users are collected into one flat array, returned
        /// through aUserDevices.
        /// </summary>
        private Transport.Admin.TUserAdminView1Enum GetUserAdminView(int UserID, int GroupID, int LocationID, bool ShowUserFileSize, out TUserDeviceSmall[] aUserDevices)
        {
            try
            {
                // Both entry points record the call and trace errors under the name
                // GetUserAdminView1, even when GetUserAdminView2 was called.
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetUserAdminView1", false);
                ClassTrace.TraceInfo("GetUserAdminView", "(userID {0}, GroupID {1}, LocationID {2}, ShowUserFileSize {3})", UserID, GroupID, LocationID, ShowUserFileSize);

                DMAdmin adminDataManager = new DMAdmin();
                CalleNex.AssertCallingPrincipalRole(this.accessRoles);
                DataSetAdmin dataset = new DataSetAdmin();
                adminDataManager.fillDataSetWithUserView1(ref dataset, UserID, GroupID, LocationID, ShowUserFileSize);

                // The capacity of two devices per row is only an initial size. For example, 3 rows
                // reserve room for 6 entries, and the list grows if users have more devices.
                List<TUserDeviceSmall> deviceStates = new List<TUserDeviceSmall>(dataset.UserAdminView1.Rows.Count * 2);
                foreach (DataSetAdmin.UserAdminView1Row row in dataset.UserAdminView1)
                {
                    // The account names stored in the row are replaced with the result of
                    // NTAccountManager.GetNames for the Destination zone before the row is
                    // returned.
                    row.NTAccounts = NTAccountManager.GetNames(row.NTAccounts, NTAccountZone.Destination);

                    // The database value is overwritten with the latest login time known to
                    // DeviceListManager. If no login is known, the column is set to null rather
                    // than keeping a stale stored value.
                    var lastLoginTime = DeviceListManager.GetLatestUserLoginTime(row.UserID);
                    if (lastLoginTime.IsNull)
                    {
                        row.SetLoginTimeNull();
                    }
                    else
                    {
                        row.LoginTime = lastLoginTime.Value;
                    }

                    // The Devices column is emptied, and the device data travels in aUserDevices
                    // instead, gathered from the live device list for this user.
                    row.Devices = string.Empty;
                    deviceStates.AddRange(DeviceListManager.GetUserSmallDeviceList(row.UserID));
                }

                // aUserDevices is assigned only on this success path. On failure the catch block
                // throws, so the out value is never seen.
                aUserDevices = deviceStates.ToArray();
                return new Transport.Admin.TUserAdminView1Enum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserAdminView1", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TUserDevice[] GetCurrentUserDevices(int iUserID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserDevices", false);
                CalleNex.AssertCallingPrincipalRole(this.accessRoles);
                // Returns the live device list held by DeviceListManager, not data from the
                // database. The error trace below uses the label GetUserAdminView1, so failures
                // here appear under that name in the log.
                return DeviceListManager.GetUserDevices(iUserID);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetUserAdminView1", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public Transport.Admin.TGroupAdminView1Enum GetGroupAdminView1(int GroupID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetGroupAdminView1", false);
                DMAdmin adminDataManager = new DMAdmin();
                // DMAdmin is created before the role check, but no data is read until the check
                // passes.
                CalleNex.AssertCallingPrincipalRole(this.accessRoles);
                DataSetAdmin dataset = new DataSetAdmin();
                adminDataManager.fillDataSetWithGroupView1(ref dataset, GroupID);

                return new Transport.Admin.TGroupAdminView1Enum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetGroupAdminView1", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public ICollection<int> GetGroupMembers(int groupId)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetGroupMembers", false);
                CalleNex.AssertCallingPrincipalRole(this.accessRoles);
                DMGroup manager = new DMGroup();
                DataSetGroups myDataset = new DataSetGroups();
                // Loads only the membership subtable, with an empty OrderBy array, so the member
                // order is whatever the data manager returns. A group with no membership rows
                // gives an empty list.
                manager.fillDataSetByID(ref myDataset, new LanvaNex.Factories.OrderBy[] { }, groupId, DMGroup.SubtableNames.membership);

                // Only the UserID column is projected. ToList builds the list before the method
                // returns, so the dataset does not have to stay alive for the caller.
                return myDataset.Membership.Select(x => x.UserID).ToList();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetGroupMembers", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public Transport.Admin.TTrunkGroupAdminView1Enum GetTrunkGroupAdminView1(int PortBundleID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetTrunkGroupAdminView1", false);
                DMAdmin adminDataManager = new DMAdmin();
                CalleNex.AssertCallingPrincipalRole(
                    BuildInRoles.Administrator_SuperUser, 
                    BuildInRoles.TGs_ViewOnly, 
                    BuildInRoles.Trunks_ViewOnly);
                DataSetAdmin dataset = new DataSetAdmin();
                adminDataManager.fillDataSetWithTrunkGroupView1(ref dataset, PortBundleID);

                return new Transport.Admin.TTrunkGroupAdminView1Enum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetTrunkGroupAdminView1", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public Transport.Admin.TTrunkAdminView1Enum GetTrunkAdminView1(int PortID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetTrunkAdminView1", false);
                DMAdmin adminDataManager = new DMAdmin();
                CalleNex.AssertCallingPrincipalRole(
                    BuildInRoles.Administrator_SuperUser, 
                    BuildInRoles.Administrator_SuperUser_VoiceOnly, 
                    BuildInRoles.Trunks_Administrator_Full, 
                    BuildInRoles.Trunks_Administrator_Chg, 
                    BuildInRoles.Trunks_ViewOnly);
                DataSetAdmin dataset = new DataSetAdmin();
                adminDataManager.fillDataSetWithTrunkView1(ref dataset, PortID);

                // Like the user view, each trunk row's stored login time is replaced by the live
                // value from DeviceListManager.GetTrunkLoginTime, and null is written when the
                // trunk has no known login.
                foreach (DataSetAdmin.TrunkAdminView1Row port in dataset.TrunkAdminView1)
                {
                    var lastLoginTime = DeviceListManager.GetTrunkLoginTime(port.PortID);
                    if (lastLoginTime.IsNull)
                    {
                        port.SetLoginTimeNull();
                    }
                    else
                    {
                        port.LoginTime = lastLoginTime.Value;
                    }
                }

                return new Transport.Admin.TTrunkAdminView1Enum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetTrunkAdminView1", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public Transport.Admin.TTrunkAdminView1Enum GetTrunkAdminView1ByMatchingPublicNumber(string PublicNumber)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetTrunkAdminView1ByMatchingPublicNumber", false);
                DMAdmin adminDataManager = new DMAdmin();
                CalleNex.AssertCallingPrincipalRole(
                    BuildInRoles.Administrator_SuperUser, 
                    BuildInRoles.Administrator_SuperUser_VoiceOnly, 
                    BuildInRoles.Trunks_ViewOnly, 
                    BuildInRoles.Trunks_Administrator_Chg, 
                    BuildInRoles.Trunks_Administrator_Full);
                DataSetAdmin dataset = new DataSetAdmin();
                // Same overlay as GetTrunkAdminView1, but the rows are selected through the
                // fillDataSetWithTrunkView1 overload that takes a public number. The two loops are
                // identical and have to be changed together.
                adminDataManager.fillDataSetWithTrunkView1(ref dataset, PublicNumber);

                foreach (DataSetAdmin.TrunkAdminView1Row port in dataset.TrunkAdminView1)
                {
                    var lastLoginTime = DeviceListManager.GetTrunkLoginTime(port.PortID);
                    if (lastLoginTime.IsNull)
                    {
                        port.SetLoginTimeNull();
                    }
                    else
                    {
                        port.LoginTime = lastLoginTime.Value;
                    }
                }

                return new Transport.Admin.TTrunkAdminView1Enum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetTrunkAdminView1ByMatchingPublicNumber", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public Transport.Admin.TSignalRelationViewEnum GetSignalRelationView(int UserID, int GroupID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetSignalRelationView", false);
                DMAdmin adminDataManager = new DMAdmin();
                CalleNex.AssertCallingPrincipalRole(
                    BuildInRoles.Employee, 
                    BuildInRoles.Employee_Supervisor);
                DataSetAdmin dataset = new DataSetAdmin();
                // The data manager takes GroupID before UserID, the reverse of this method's
                // parameter order. The arguments are swapped on purpose to match it.
                adminDataManager.fillDataSetWithSignalRelationsView(ref dataset, GroupID, UserID);

                return new Transport.Admin.TSignalRelationViewEnum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSignalRelationView", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public Transport.Admin.TNumberRangeAdminViewEnum GetPortNumberRangesAdminView1(int PortID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetPortNumberRangesAdminView1", false);
                DMAdmin manager = new DMAdmin();
                CalleNex.AssertCallingPrincipalRole(
                    BuildInRoles.Administrator_SuperUser, 
                    BuildInRoles.Employee_Supervisor, 
                    BuildInRoles.Employee_Supervisor);
                DataSetAdmin dataset = new DataSetAdmin();
                manager.fillDataSetWithNumberRanges1(ref dataset, PortID);
                return new Transport.Admin.TNumberRangeAdminViewEnum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetPortNumberRangesAdminView1", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public Transport.Admin.TNumberMappingAdminViewEnum GetNumberMappingsAdminView1()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetNumberMappingsAdminView1", false);
                DMAdmin manager = new DMAdmin();
                CalleNex.AssertCallingPrincipalRole(
                    BuildInRoles.TGs_Administrator_Chg, 
                    BuildInRoles.TGs_Administrator);
                DataSetAdmin dataset = new DataSetAdmin();
                // The dataset is filled without any ID, so the view covers every number mapping
                // the data manager returns.
                manager.fillDataSetWithWithNumberMappingAdminView(ref dataset);
                return new Transport.Admin.TNumberMappingAdminViewEnum(dataset);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetNumberMappingsAdminView1", "Failed with {0}", ex.Message);
                // Unlike its neighbours, this method also writes the stack trace when verbose
                // tracing is on, before the exception is wrapped.
                ClassTrace.TraceExceptionStackTraceOnVerbose(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string[] GetDependantPublicNumbersByPort(int PortID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetDependantPublicNumbersByPort", false);
                DMAdmin manager = new DMAdmin();
                CalleNex.AssertCallingPrincipalRole(
                    BuildInRoles.TGs_Administrator_Chg, 
                    BuildInRoles.TGs_Administrator);

                // Returns every public number that depends on the given port, copied into an array
                // for the caller.
                return manager.GetDependantPublicNumbers(PortID).ToArray();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetDependantPublicNumbersByPort", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public string[] GetDirectlyDependantPublicNumbersByPortRange(int PortNumberRangeID)
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetDirectlyDependantPublicNumbersByPortRange", false);
                DMAdmin manager = new DMAdmin();
                CalleNex.AssertCallingPrincipalRole(
                    BuildInRoles.TGs_Administrator_Chg,
                    BuildInRoles.TGs_Administrator);

                // Filters by a single port number range instead of a whole port and returns only
                // the directly dependent public numbers, as an array.
                return manager.GetDirectlyDependantPublicNumbersByPortNumberRange(PortNumberRangeID).ToArray();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetDirectlyDependantPublicNumbersByPortRange", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
    }
}
