/*
 * Handles a REST logon that reassigns a phone device, given by its MAC address in hex, to the
 * calling user. Logon validates the id, requires the current principal to be an
 * SDcfPrincipalInternal, looks up the device and its current owner through a DcfDataAdapter, and
 * passes both user ids to Provisioning.MoveDevice. Every exception raised inside Logon is traced
 * and turned by SDiagnostics.HandleException into a WebFaultException.
 */
using IpPbx.Configuration.Controller.Adapter;
using IpPbx.Configuration.Controller.Model;
using IpPbx.Configuration.Model.Entities;
using IpPbx.Web.Model;
using SWConfigDataSharedLib.Tracing;
using RenviLix.RestServices.Interfaces;
using RenviLix.Security;
using RenviLix.Server.SystemPhones;
using RenviLix.WebServices.WCFUtils;
using System;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using SwaggerWcf.Attributes;

namespace RenviLix.RestServices
{

    /// <summary>
    /// A single instance serves all calls concurrently, so the class keeps no per-call state; only
    /// the static trace field is shared.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = true,
                     ConcurrencyMode = ConcurrencyMode.Multiple,
                     InstanceContextMode = InstanceContextMode.Single,
                     MaxItemsInObjectGraph = Int32.MaxValue)]
    [SwaggerWcf("/ippbx/client/v1.0/devicelogon")]
    public class DeviceLoginService : IDeviceLogonService
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.TraceWebService, typeof(DeviceLoginService));

        public DeviceLoginService() { }

        [SwaggerWcfTag("DCF Login", false)]
        public void Logon(string deviceId)
        {
            try
            {
                SDiagnostics.OnWebMethodInvoked(ClassTrace, "Logon device with id: " + deviceId);

                string hexMacAddress;
                // The normalized hexMacAddress, not the raw deviceId, is used for the lookup and
                // the move below.
                if (!MacAddress.TryParseFromHexString(deviceId, out hexMacAddress))
                    throw new ArgumentException("Invalid mac address: " + deviceId);

                // The principal is checked before the adapter is created, so a caller without a
                // DCF principal fails before any device lookup.
                SDcfPrincipalInternal principal = GetDcfPrincipal();
                DcfDataAdapter adapter = new DcfDataAdapter();
                UserDcfDevice device = adapter.GetUserPhoneDevice(hexMacAddress);
                // A missing device becomes a DoesNotExist UserDbException, which the catch below
                // converts like any other error.
                if (device == null)
                    throw new SWConfigDataSharedLib.Exceptions.UserDbException(SWConfigDataSharedLib.Exceptions.UserDbException.Err.DoesNotExist, "Device not found: " + hexMacAddress);

                int userId = principal.GetIpPbxUserID();

                // Moves the device from its current owner (device.UserID) to the authenticated
                // caller.
                Provisioning.MoveDevice(adapter, hexMacAddress, device.UserID, userId);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("Logon", "Failed with {0}", ex.Message);
                // This catch also receives the Unauthorized fault thrown by GetDcfPrincipal, so
                // the final status code is whatever HandleException derives from it.
                WebApiFault webApiFault = SDiagnostics.HandleException(ex);
                throw new WebFaultException<WebApiFault>(webApiFault, webApiFault.HttpStatusCode);
            }

        }

        private static SDcfPrincipalInternal GetDcfPrincipal()
        {
            ClassTrace.TraceVerbose("GetDcfPrincipal", "()", String.Empty);
            // The as-cast gives null both when no principal is set and when it has another type,
            // and both cases are rejected as Unauthorized.
            SDcfPrincipalInternal internalDcf = CalleNex.GetCurrentPrincipal() as SDcfPrincipalInternal;
            if (internalDcf == null)
            {
                WebApiFault httpException = SDiagnostics.CreateWebApiFault(HttpStatusCode.Unauthorized, "Not authorized");
                throw new WebFaultException<WebApiFault>(httpException, httpException.HttpStatusCode);
            }
            ClassTrace.Trace("GetDcfPrincipal", "Principal: {0}, Type: {1}", internalDcf.Identity.Name, internalDcf.GetType().Name);
            return internalDcf;
        }


    }
}
