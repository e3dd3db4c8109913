/*
 * Exposes the printer-gateway side of the same service pattern, as one WCF object that serves
 * concurrent calls: reachability, supported versions for the server-client type, caller identity,
 * role tests, possible user names and the server request timeout. Each operation records the call
 * with SDiagnostics, traces it, does its work, and rethrows any failure as a
 * FaultException<TException> built by SSoapException. Role checks go through
 * RenviLix.Security.CalleNex, written out in full here, whose assertions refuse by throwing and so
 * end in the fault path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using RenviLix.WebServices.Interfaces;
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using RenviLix.WebServices.WCFUtils;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using LanvaNex.Datamanager;

namespace RenviLix.WebServices
{
    /// <summary>
    /// Implementation of the IFaxPrinterGatewayFacade WCF Service interface.
    /// Singleton wselconfigdata object.
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple,
      InstanceContextMode = InstanceContextMode.Single, IncludeExceptionDetailInFaults = true,
      MaxItemsInObjectGraph = Int32.MaxValue)]
    public class CFaxPrinterGatewayFacadeImpl : IFaxPrinterGatewayFacade
    {
        /// <summary>
        /// Trace source under the PrinterGatewayWebService module; it is static and shared by all
        /// concurrent calls to the single instance.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.PrinterGatewayWebService, typeof(CFaxPrinterGatewayFacadeImpl));
        /// <summary>
        /// Public instance array holding the provisioning-user and realm-admin roles.
        /// </summary>
        public BuildInRoles[] accessRoles =
            { BuildInRoles.IpPbxProvisioningUser,BuildInRoles.RealmAdmin};

        #region IFaxPrinterGatewayFacade Members

        /// <summary>
        /// Does no work and records no diagnostics; a normal return only shows that the endpoint
        /// answered.
        /// </summary>
        public void Ping()
        {

        }

        public string[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions");
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            try
            {
                // Reads the server-client version list, not the phone-client list used by the
                // fax-client facade.
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.ServerClient);
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        } // GetSupportedClientVersions()

        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID");
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                // Requires the IpPbxUsers role before returning the caller's IpPbx user ID; a
                // missing role throws and becomes a fault.
                RenviLix.Security.CalleNex.AssertCallingPrincipalRole(BuildInRoles.IpPbxUsers);
                return RenviLix.Security.CalleNex.GetCurrentIpPbxUserID();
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
                RenviLix.Security.CalleNex.AssertCallingPrincipalRole(BuildInRoles.IpPbxUsers);
                int nCurrentUserID = RenviLix.Security.CalleNex.GetCurrentIpPbxUserID();
                // UserName is assigned only on success; on any throw the method leaves through the
                // fault path.
                UserName = RenviLix.Security.CalleNex.GetCurrentIpPbxUserName();
                return nCurrentUserID;
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", exc.Message);
                ClassTrace.TraceException(exc, true);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        } //GetCurrentUserName()

        public void CheckVersion()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion");
            ClassTrace.TraceInfo("CheckVersion", "()");
            try
            {
                // Rejects a client whose version is not a key in the server-client version map.
                // The fault reports the supported list and the version the client sent.
                var clients = WSConfig.GetSupportedClientVersions(WSConfig.ClientType.ServerClient);
                if (false == clients.ContainsKey(SServerContext.Current.ClientVersion))
                    throw new SConfigDataException(SMessageResources.ClientVersionNotSupported, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.ServerClient), SServerContext.Current.ClientVersion);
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
                // SSecurityAccessException from the assertion means the role is missing and
                // becomes false; any other failure is still reported as a fault.
                RenviLix.Security.CalleNex.AssertCallingPrincipalRole(role);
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
                return RenviLix.Security.CalleNex.GetCurrentPossibleIpPbxUserNames();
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
                // Uses the same SCommon call as the fax-client facade, passing this class's trace
                // object.
                return SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception exc)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", exc.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(exc));
            }
        }
        #endregion
    } // class CFaxPrinterGatewayFacadeImpl
}
