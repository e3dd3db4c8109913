/*
 * Exposes fax-client operations as one WCF service object that serves concurrent calls: caller
 * identity, client version checks, role tests, the caller's fax numbers, per-user local fax
 * settings and standby configuration. Most operations follow the same shape: record the call with
 * SDiagnostics, trace it, do the work, and turn any exception into a FaultException<TException>
 * built by SSoapException, so clients receive a typed fault. Access checks go through
 * CalleNex.AssertCallingPrincipalRole, which refuses by throwing, so a failed check ends in the
 * same fault path. The three local-settings methods share one rule: a user ID of 0 means the
 * caller's own ID, and touching another user's settings needs an admin role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using LanvaNex.Datamanager;
using RenviLix.Transport.FaxClient;
using RenviLix.Security;
using RenviLix.ChangeManagement.Detection;
using RenviLix.Server;

namespace RenviLix.WebServices
{
    /// <summary>
    /// InstanceContextMode.Single with ConcurrencyMode.Multiple means one object handles every
    /// request, possibly on several threads at once, so any field here is shared by all concurrent
    /// callers. IncludeExceptionDetailInFaults sends exception details to clients, and the
    /// MaxItemsInObjectGraph value lifts the serializer's item limit for large replies.
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple,
      InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true,
      MaxItemsInObjectGraph = Int32.MaxValue)]
    public class CFaxClientFacadeImpl : IFaxClientFacade
    {
        /// <summary>
        /// Trace source under the PDAWebService module; it is static, so every concurrent call uses
        /// the same object.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.PDAWebService, typeof(CFaxClientFacadeImpl));
        /// <summary>
        /// Static list of built-in roles, ranging from ordinary IpPbx users through admin, realm
        /// and provisioning roles.
        /// </summary>
        private static BuildInRoles[] ms_AllAccessRoles =
        {
            BuildInRoles.IpPbxUsers,
            BuildInRoles.Admin,
            BuildInRoles.WebAdmin,
            BuildInRoles.RealmAdmin,
            BuildInRoles.RealmReadOnlyAdmin,
            BuildInRoles.IpPbxProvisioningUser,
        };

        #region IFaxClientFacade Members

        /// <summary>
        /// Does no work and records no diagnostics; a normal return only shows that the endpoint
        /// answered.
        /// </summary>
        public void Ping()
        {

        }

        /// <summary>
        /// Returns the version strings supported for the phone-client type; it asserts no role.
        /// </summary>
        public string[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions");
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            try
            {
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.PhoneClient);
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", exc.Message);
                // Wrapping the error in FaultException<TException> keeps it a declared SOAP fault;
                // an unwrapped exception would reach the client as an untyped fault.
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        } // GetSupportedClientVersions()

        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID");
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                // A caller without the IpPbxUsers role makes this throw, so no ID is returned and
                // the client gets a fault.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.IpPbxUsers);
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", exc.Message);
                // Besides the message, the full exception is traced.
                ClassTrace.TraceException(exc, true);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        } //GetCurrentUserID()
        /// <summary>
        /// Get the current users  user id and current login name from PDA Database
        /// </summary>
        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName");
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.IpPbxUsers);
                // The ID and the name come from two separate CalleNex calls. The out parameter is
                // assigned only on success, because any throw leaves through the fault path.
                int nCurrentUserID = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return nCurrentUserID;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", exc.Message);
                ClassTrace.TraceException(exc, true);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        } //GetCurrentUserName()

        /// <summary>
        /// Checks the client version carried in SServerContext.Current against the supported
        /// phone-client versions. A match returns silently. A miss throws SConfigDataException with
        /// the supported list and the sent version as message arguments, which then becomes a
        /// fault.
        /// </summary>
        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion");
            ClassTrace.TraceInfo("CheckVersion", "()");
            try
            {
                // The lookup is by key, so the client's version string must equal a key exactly to
                // pass.
                var clients = WSConfig.GetSupportedClientVersions(WSConfig.ClientType.PhoneClient);
                if (false == clients.ContainsKey(SServerContext.Current.ClientVersion))
                    throw new SConfigDataException(SMessageResources.ClientVersionNotSupported, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.PhoneClient), SServerContext.Current.ClientVersion);
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        } // CheckVersion()

        /// <summary>
        /// Returns true if the calling user has has the given role.
        /// </summary>
        /// <param name="role"></param>
        /// <returns></returns>
        public bool HasRole(BuildInRoles role)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "HasRole");
                // The assertion serves as a test here: SSecurityAccessException means the role is
                // missing and becomes false, while any other exception is still reported as a
                // fault.
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            }
            catch (SSecurityAccessException)
            {
                return false;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("HasRole", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        } // HasRole()

        /// <summary>
        /// Returns a list of ipp-bx user names
        /// based on the current user name
        /// </summary>
        /// <returns></returns>
        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames");
                // The result comes straight from CalleNex; only failures are handled here.
                return CalleNex.GetCurrentPossibleIpPbxUserNames();
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        } // GetPossibleIpPbxUserNames()
        /// <summary>
        /// Return the Timeout from the Server
        /// </summary>
        /// <returns></returns>
        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {

                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut");
                // Uses the same SCommon call as the printer-gateway facade, passing this class's
                // trace object.
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        /// <summary>
        /// Returns those of the caller's internal numbers that are flagged as fax numbers, in the
        /// order the data manager fills them.
        /// </summary>
        public string[] GetFaxNumbers()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetFaxNumbers");
                // Sets the function name on the shared trace object, so the single-argument
                // TraceInfo below is labelled with it.
                ClassTrace.Function = "GetFaxNumbers";
                ClassTrace.TraceInfo("invoked");
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.IpPbxUsers);
                int userID = CalleNex.GetCurrentIpPbxUserID();
                // An ID of 0 is treated as having no owning user and is rejected before any
                // database read.
                if (userID == 0)
                {
                    throw new SArgumentException(SMessageResources.FaxClientSettingsFailed_NoOwner);

                }
                DMInternalNumbers dmFaxnumbers = new DMInternalNumbers();
                DataSetInternalNumbers dsFaxnumbers = new DataSetInternalNumbers();
                // Passes no ordering, and SubtableNames.None selects no related tables. The data
                // set is passed by ref and filled with the user's rows.
                dmFaxnumbers.fillDataSetByUserID(ref dsFaxnumbers, new LanvaNex.Factories.OrderBy[] { }, userID, DMInternalNumbers.SubtableNames.None);
                // The capacity is the total row count, an upper bound because non-fax rows are
                // skipped. For example, 5 rows of which 2 are fax numbers give a 2-element array.
                List<string> faxNumbers = new List<string>(dsFaxnumbers.InternalNumbers.Count);
                foreach (DataSetInternalNumbers.InternalNumbersRow row in dsFaxnumbers.InternalNumbers.Rows)
                {
                    if (row.IsFaxNumber)
                    {
                        faxNumbers.Add(row.Number);
                    }
                }
                return faxNumbers.ToArray();
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetFaxNumbers", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }
        /// <summary>
        /// Returns a newly constructed TFaxClientLocalConfigEnum without tracing, diagnostics, role
        /// checks or database access.
        /// </summary>
        public TFaxClientLocalConfigEnum GetLocalSettingsEnum()
        {
            return new TFaxClientLocalConfigEnum();
        }

        /// <summary>
        /// Reads one user's local fax-client settings. A UserID of 0 is replaced by the caller's
        /// own ID. Reading one's own settings needs IpPbxUsers, and reading another user's settings
        /// needs WebAdmin or Admin.
        /// </summary>
        public TFaxClientLocalConfigEnum.TFaxClientLocalConfigEntry GetLocalSettings(int UserID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetLocalSettings");
                ClassTrace.Function = "GetLocalSettings";
                ClassTrace.TraceInfo("invoked");
                if (UserID == 0)
                {
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }
                // This second check catches the case where the caller's own ID is also 0, so the
                // call still has no owner.
                if (UserID == 0)
                {
                    throw new SArgumentException(SMessageResources.FaxClientSettingsFailed_NoOwner);
                }
                // Compares against the caller's ID fetched again, so an input of 0 always takes
                // the own-settings branch.
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // local settings are readable or settable by the user itsself or PDA Admins...
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.IpPbxUsers);
                }
                else
                {
                    // ... or admins of the tenants Or Wepadmins
                    CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.WebAdmin, BuildInRoles.Admin });
                }
                DMFaxServer dmFaxServer = new DMFaxServer();
                DataSetFaxServer dsFaxServer = new DataSetFaxServer();
                dmFaxServer.fillDataSetWithFaxClientSettings(dsFaxServer, UserID);
                // Missing settings are an error here, whereas TryGetLocalSettings returns false in
                // the same case.
                if (dsFaxServer.FaxClientLocalConfig.Count == 0)
                {
                    throw new SArgumentException(SMessageResources.NoFaxClientSettings);
                }
                // Only the first row is used; any further rows for the user are ignored.
                return new TFaxClientLocalConfigEnum.TFaxClientLocalConfigEntry(dsFaxServer.FaxClientLocalConfig[0]);
            }
            catch (SArgumentException argEx)
            {
                // Argument failures, such as no owner or no settings, are traced as warnings
                // instead of errors, but still end as faults.
                ClassTrace.TraceWarning("GetLocalSettings", "Failed with: {0}", argEx.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(argEx));
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetLocalSettings", "Failed with: {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        } // GetLocalSettings()

        /// <summary>
        /// Uses the same ID resolution and role rules as GetLocalSettings. When no settings row
        /// exists, it returns false with entry null instead of throwing.
        /// </summary>
        public bool TryGetLocalSettings(int UserID, out TFaxClientLocalConfigEnum.TFaxClientLocalConfigEntry entry)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "TryGetLocalSettings");
                ClassTrace.Function = "TryGetLocalSettings";
                // Assigned first so that entry has a defined value on every path, as C# requires
                // of out parameters before a normal return.
                entry = null;
                if (UserID == 0)
                {
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }
                if (UserID == 0)
                {
                    throw new SArgumentException(SMessageResources.FaxClientSettingsFailed_NoOwner);
                }
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // local settings are readable or settable by the user itsself or PDA Admins...
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.IpPbxUsers);
                }
                else
                {
                    // ... or admins of the tenants Or WecAdmins
                    CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.WebAdmin, BuildInRoles.Admin });
                }
                // Traces the resolved ID, so an input of 0 appears as the caller's actual ID.
                ClassTrace.TraceInfo("TryGetLocalSettings", "({0})", UserID);
                DMFaxServer dmFaxServer = new DMFaxServer();
                DataSetFaxServer dsFaxServer = new DataSetFaxServer();
                dmFaxServer.fillDataSetWithFaxClientSettings(dsFaxServer, UserID);
                if (dsFaxServer.FaxClientLocalConfig.Count == 0)
                {
                    return false;
                }
                entry = new TFaxClientLocalConfigEnum.TFaxClientLocalConfigEntry(dsFaxServer.FaxClientLocalConfig[0]);
                return true;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetLocalSettings", "Failed with: {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        } // TryGetLocalSettings()

        /// <summary>
        /// Creates or updates a user's local fax-client settings. Changing one's own settings needs
        /// IpPbxUsers. Changing another user's settings needs Admin, a narrower set than the read
        /// methods, which also accept WebAdmin.
        /// </summary>
        public void SetLocalSettings(int UserID, TFaxClientLocalConfigEnum.TFaxClientLocalConfigEntry entry)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "SetLocalSettings");
                ClassTrace.Function = "SetLocalSettings";
                ClassTrace.TraceInfo("invoked");
                if (UserID == 0)
                {
                    UserID = CalleNex.GetCurrentIpPbxUserID();
                }
                if (UserID == 0)
                {
                    throw new SArgumentException(SMessageResources.FaxClientSettingsFailed_NoOwner);
                }
                if (UserID == CalleNex.GetCurrentIpPbxUserID())
                {
                    // local settings are readable or settable by the user itsself or PDA Admins...
                    CalleNex.AssertCallingPrincipalRole(BuildInRoles.IpPbxUsers);
                }
                else
                {
                    // .. or admins of the tenants
                    CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.Admin });
                }
                // Stays null when a new row is added, so change detection runs only when an
                // existing row is edited.
                FaxServerConfigEnumChangeDetector changeDetector = null;
                DMFaxServer dmFaxServer = new DMFaxServer();
                DataSetFaxServer dsFaxServer = new DataSetFaxServer();
                dmFaxServer.fillDataSetWithFaxClientSettings(dsFaxServer, UserID);
                if (dsFaxServer.FaxClientLocalConfig.Count == 0)
                {
                    // With no existing row, entry adds a new row to the data set, and the update
                    // call below writes it.
                    entry.AddToDataSet(ref dsFaxServer);
                }
                else
                {
                    DataSetFaxServer.FaxClientLocalConfigRow configRow = dsFaxServer.FaxClientLocalConfig[0];
                    // The detector is constructed from the row before ExecuteChanges edits that
                    // row in place.
                    changeDetector = new FaxServerConfigEnumChangeDetector(configRow);
                    entry.ExecuteChanges(ref configRow);
                }
                // Both cases share one write path: the new row or the edited row goes back through
                // the same data manager call.
                dmFaxServer.updateDataSetWithFaxClientSettings(dsFaxServer);
                if (null != changeDetector)
                {
                    // Runs only after the update call returns, so a failed write throws first and
                    // no change detection happens.
                    changeDetector.DetectChanges(dsFaxServer);
                }
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("SetLocalSettings", "Failed with: {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        } // SetLocalSettings()

        /// <summary>
        /// Reads the standby configuration from IFBManager and passes three of its values through
        /// the out parameters unchanged.
        /// </summary>
        public void GetIFBConfig(out int iType, out bool bIsActive, out string strMaster, out string strStandby)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetIFBConfig");
                ClassTrace.Function = "GetIFBConfig";
                ClassTrace.TraceInfo("invoked");
                StandbyServerType serverType;
                IFBManager.GetConfig(out serverType, out bIsActive, out strMaster, out strStandby);
                // The out parameter is an int, so the StandbyServerType is returned as its
                // underlying integer value, which clients must map back.
                iType = (int)serverType;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetIFBConfig", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }

        public bool IsIpPbxServerActive()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "IsIpPbxServerActive");
                ClassTrace.Function = "IsIpPbxServerActive";
                ClassTrace.TraceInfo("invoked");
                // Returns IFBManager.bIsActive directly, without calling GetConfig first.
                return IFBManager.bIsActive;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("IsIpPbxServerActive", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }

        }
        #endregion
    } // class CFaxClientFacadeImpl
}
