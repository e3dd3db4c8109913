/*
 * Logs a provisioned phone off by moving it from its owning user to the user with shortname
 * "dcfPool". The device id must parse as a MAC address, and the caller must be a MAC-address DCF
 * principal that owns the device. The pool user must also exist and the owner must pass
 * UserHasObleRoPin; only then does Provisioning.MoveDevice run. Every failure, including the
 * faults thrown deliberately along the way, goes through the single catch, which logs it and
 * throws a fresh fault built by SDiagnostics.HandleException.
 */
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Web.Model;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Security;
using RenviLix.Server.SystemPhones;
using RenviLix.WebServices.WCFUtils;
using SwaggerWcf.Attributes;

namespace RenviLix.RestServices
{
    /// <summary>
    /// The implementation of the service for logging off provisioned devices.
    /// </summary>
    [ServiceBehavior(
        IncludeExceptionDetailInFaults = true,
        ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.Single,
        MaxItemsInObjectGraph = 2147483647)]
    [SwaggerWcf("/ippbx/client/v1.0/devicelogoff")]
    // ReSharper disable once InconsistentNaming
    public class DeviceLogoffService : Interfaces.IDeviceLogoffService
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.ProvisioningModule,
                                                                       typeof(DeviceLogoffService));

        [SwaggerWcfTag("DCF Logoff")]
        public void Logoff(string deviceId)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "Logoff device with id: " + deviceId);

                // Parsing both validates deviceId and yields the normalised macAddress used for
                // the device lookup and the move.
                if (!IpPbx.Configuration.Controller.Model.MacAddress.TryParseFromHexString(
                    deviceId, out var macAddress))
                {
                    throw new ArgumentException("Invalid mac address: " + deviceId);
                }

                // Throws a 401 fault when the current principal is not an SDcfPrincipalMacAddress.
                SDcfPrincipalMacAddress dcfPrincipal = GetDcfPrincipal();

                var provisioningDataAdapter = new DcfDataAdapter();
                // A null result means no device is registered under this MAC, which is reported as
                // DEVICE_UNKNOWN.
                UserDcfDevice userPhoneDevice = provisioningDataAdapter.GetUserPhoneDevice(macAddress);
                if (userPhoneDevice == null)
                {
                    throw new UserDbException(
                        UserDbException.Err.DEVICE_UNKNOWN, "Device not found: " + macAddress);
                }

                // Ownership rule: the device's UserID must equal the authenticated principal's
                // IpPbx user id, otherwise the request gets 403.
                if (userPhoneDevice.UserID != dcfPrincipal.GetIpPbxUserID())
                {
                    ClassTrace.TraceWarning(
                        "Logoff", "Authenticated user '{0}' is not owning addresses device '{1}",
                        dcfPrincipal.GetIpPbxUserName(), userPhoneDevice.MacAddress);
                    var invalidMacAddressFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.Forbidden,
                                                                     "Logoff: Authenticated user is not owning addresses device.");
                    throw new WebFaultException<WebApiFault>(invalidMacAddressFault,
                                                             invalidMacAddressFault.HttpStatusCode);
                }

                var userDataAdapter = new UserDataAdapter();
                // A result of 0 means no user has that shortname, so there is no target to move
                // the device to.
                int dcfPoolUserId = userDataAdapter.GetUserIdByShortname("dcfPool");
                if (dcfPoolUserId == 0)
                {
                    ClassTrace.TraceWarning("No dcfPool user found!");
                    var invalidMacAddressFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.NotFound,
                                                                     "Logoff: No dcfPool user found!");
                    throw new WebFaultException<WebApiFault>(invalidMacAddressFault,
                        invalidMacAddressFault.HttpStatusCode);
                }

                // When UserHasObleRoPin returns false for the owner, the logoff is refused with
                // 403 and the device stays with its owner.
                if (userDataAdapter.UserHasObleRoPin(userPhoneDevice.UserID) == false)
                {
                    ClassTrace.TraceWarning("Ignoring logoff as the user has no PIN defined");
                    var logoffNotPossibleFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.Forbidden,
                        "Logoff: No PIN defined for the user!");
                    throw new WebFaultException<WebApiFault>(logoffNotPossibleFault,
                        logoffNotPossibleFault.HttpStatusCode);
                }

                // Reassigns the device from its owner to the pool user; this is the only step that
                // changes data.
                Provisioning.MoveDevice(provisioningDataAdapter,
                                        macAddress,
                                        userPhoneDevice.UserID,
                                        dcfPoolUserId);
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("Logoff", "Failed with {0}", e.Message);
                var webApiFault = SDiagnostics.HandleException(e);
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }
        }

        /// <summary>
        /// The `as` cast turns a missing principal or any other principal type into null, which
        /// becomes a 401 fault.
        /// </summary>
        private static SDcfPrincipalMacAddress GetDcfPrincipal()
        {
            ClassTrace.TraceVerbose("GetDcfPrincipal", "()", string.Empty);
            SDcfPrincipalMacAddress dcfPrincipal = CalleNex.GetCurrentPrincipal() as
                                                              SDcfPrincipalMacAddress;
            if (dcfPrincipal == null)
            {
                var invalidMacAddressFault = SDiagnostics.CreateWebApiFault(HttpStatusCode.Unauthorized, "Not authorized");
                throw new WebFaultException<WebApiFault>(invalidMacAddressFault, invalidMacAddressFault.HttpStatusCode);
            }

            ClassTrace.Trace("GetDcfPrincipal", "Principal: {0}, Type: {1}", dcfPrincipal.Identity.Name,
                             dcfPrincipal.GetType().Name);
            return dcfPrincipal;
        }
    }
}
