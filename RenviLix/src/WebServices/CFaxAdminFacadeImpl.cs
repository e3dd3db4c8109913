/*
 * Exposes the fax administration service contract over WCF, and every operation follows the same
 * pattern. Each operation records the call with SDiagnostics and ClassTrace, checks the caller's
 * role through Security.CalleNex where needed, and hands the work to WSConfig, CalleNex or
 * FaxServerManager. Any exception is traced and rethrown as FaultException<TException> built by
 * SSoapException.CreateTException, so clients only ever see that one fault type. The class keeps
 * no per-call state in fields. Its only shared state is the static ClassTrace and the role array,
 * both set once at type load.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;

using IpPbxCDSSharedServiceLib.Services.WCFUtils;

using LanvaNex.Datamanager;

using RenviLix.Server;
using RenviLix.Transport;

using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
namespace RenviLix.WebServices
{
    /// <summary>
    /// A single service instance serves every client, and calls may run on it at the same time.
    /// Anything stored in a field is therefore shared across threads, and the methods keep their
    /// working values in locals. MaxItemsInObjectGraph is raised to int.MaxValue so that large
    /// replies are not cut off by the serializer's item limit.
    /// </summary>
    [ServiceBehavior( IncludeExceptionDetailInFaults = true
                    , ConcurrencyMode = ConcurrencyMode.Multiple
                    , InstanceContextMode = InstanceContextMode.Single
                    , MaxItemsInObjectGraph = int.MaxValue
     )]
    public class CFaxAdminFacadeImpl : IFaxAdminFacade
    {
        /// <summary>
        /// For Tracing I.E. called before every method
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.FaxServerModule, typeof(CFaxAdminFacadeImpl));

        public BuildInRoles[] accessRoles = {BuildInRoles.FaxAdmin, BuildInRoles.OmniFaxAdmin};

        /// <summary>
        /// Has no tracing, role check or try block, so a call succeeds whenever the endpoint can be
        /// reached and the channel accepts it.
        /// </summary>
        public void Ping() { }

        public string[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions", false); // Will not throw
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            // The version list is built for WSConfig.ClientType.PhoneClient. A failure in WSConfig
            // reaches the client as a TException fault rather than as a raw exception.
            try
            {
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.PhoneClient);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID", false); // Will not throw
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                // Only callers holding ServerLogin may read their ID. When the role is missing,
                // AssertCallingPrincipalRole throws, and the catch below turns that into a fault
                // with a full stack trace in the log.
                Security.CalleNex.AssertCallingPrincipalRole(BuildInRoles.ServerLogin);
                return Security.CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetCurrentUserName(out string UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName", false); // Will not throw
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try
            {
                Security.CalleNex.AssertCallingPrincipalRole(BuildInRoles.ServerLogin);
                int iResult = Security.CalleNex.GetCurrentIpPbxUserID();
                // UserName is only assigned after both the role check and the ID lookup succeed.
                // On any failure the method throws instead of returning, so the caller never
                // receives a half-filled result.
                UserName = Security.CalleNex.GetCurrentIpPbxUserName();
                return iResult;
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
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion", false); // Will not throw
            ClassTrace.TraceInfo("CheckVersion", "()");
            try
            {
                var dic = WSConfig.GetSupportedClientVersions(WSConfig.ClientType.PhoneClient);
                // Looks up the calling client's version, taken from SServerContext.Current, as a
                // key among the supported PhoneClient versions. If it is absent, the
                // SConfigDataException carries the readable list of supported versions and the
                // client's own version. The catch below turns that exception into the fault that
                // the client receives.
                if (!dic.ContainsKey(SServerContext.Current.ClientVersion))
                {
                    throw new SConfigDataException(SMessageResources.NMP_ConfigDataAdminClientNotSupported,
                                                  new object[] { WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.PhoneClient),
                                                                 SServerContext.Current.ClientVersion
                                                  }
                                                   );
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public bool HasRole(BuildInRoles role)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "HasRole", false); // Will not throw
                // A missing role shows up as SSecurityAccessException, which is answered with
                // false instead of a fault. Any other error, such as a failed lookup, still
                // becomes a fault, so false always means the role is absent and never that the
                // check failed.
                Security.CalleNex.AssertCallingPrincipalRole(role);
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
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames", false); // Will not throw
                return Security.CalleNex.GetCurrentPossibleIpPbxUserNames();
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
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut", false); // Will not throw
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void ControlFaxChannel(int ChannelID, uint Action, string Reason)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "ControlFaxChannel", false); // Will not throw

                ClassTrace.TraceInfo("ControlFaxChannel", "({0},{1},{2}", ChannelID, Action, Reason);

                // The role is checked before FaxServerManager is called, so a caller without
                // OmniFaxAdmin never reaches the channel control.
                Security.CalleNex.AssertCallingPrincipalRole(BuildInRoles.OmniFaxAdmin);
                FaxServerManager.ControlFaxChannel(ChannelID, Action, Reason);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("ControlFaxChannel", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
        public void NotifyFaxServerSettings(int iFaxServerID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "NotifyFaxServerSettings", false); // Will not throw
                ClassTrace.TraceInfo("NotifyFaxServerSettings", "({0})", iFaxServerID);

                // Queues a ChangeSettings notification for the given fax server ID with
                // FaxServerManager and then returns. The change itself is carried out wherever
                // that queue is read.
                FaxServerManager.AddFaxServerNotify(new DMFaxServer.FaxServerNotify(DMFaxServer.FaxServerNotify.ActionTypeID.ChangeSettings, iFaxServerID));
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("NotifyFaxServerSettings", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }
    }
}
