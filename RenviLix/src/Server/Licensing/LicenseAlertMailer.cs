/*
 * Mails the reseller attached to this server that the license server has been out of reach for a
 * number of days, and says whether the license still has days left or has already expired. The
 * text includes the server's serial number and instance id from LicenseManager, and is sent
 * through MailManager using the PBX mail settings. A missing reseller or a blank address only logs
 * a warning. A failed send is traced and never reaches the caller.
 */
using System.Text;
using IpPbx.Cloud.RegistrationApi.Model;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Server.Licensing
{
    /// <summary>
    /// Tells the partner (reseller) who looks after this server that it has not reached its license
    /// server for some days, by mail through the PBX's mail settings.
    /// </summary>
    internal static class LicenseAlertMailer
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.LICENSING, typeof(LicenseAlertMailer));

        internal static void SendLicenseServerConnectionAlertToPartner(TenantPbxInstanceResellerInfo resellerInfo,
            int daysSinceLicenseServerHasBeenUnreachable, int daysUntilLicenseExpireDate)
        {
            // Whitespace-only addresses count as missing, so no send is tried without a usable
            // recipient.
            if (resellerInfo == null || string.IsNullOrWhiteSpace(resellerInfo.EMail))
            {
                ClassTrace.TraceWarning("SendLicenseServerConnectionAlertToPartner", "No partner mail address");
                return;
            }

            var body = new StringBuilder();
            body.AppendLine("Dear " + resellerInfo.Name + ",");
            body.AppendLine();
            body.AppendLine(string.Format("the VelvodexWare server with the serial number '{0}' (instance '{1}') has not reached its license server for {2} days.",
                LicenseManager.ServerSerialNumber, LicenseManager.InstanceId, daysSinceLicenseServerHasBeenUnreachable));
            // Any positive remaining-days value gives the warning text. For example, 3 reads
            // "within the next 3 days", while 0 or a negative value gives the expired text.
            body.AppendLine(daysUntilLicenseExpireDate > 0
                ? string.Format("It will become inoperative if the license server cannot be reached within the next {0} days.", daysUntilLicenseExpireDate)
                : "Its license has expired and its functionality is disabled.");

            // Sending is wrapped so that a mail failure is only traced, and the licensing code
            // that calls this keeps running.
            try
            {
                // The last argument is passed as false, together with a plain-text body built line
                // by line above.
                MailManager.SendIpPbxMail(resellerInfo.EMail, "VelvodexWare license server unreachable", body.ToString(), false);
                ClassTrace.TraceInfo("SendLicenseServerConnectionAlertToPartner", "Sent to {0}", resellerInfo.EMail);
            }
            catch (System.Exception ex)
            {
                ClassTrace.TraceError("SendLicenseServerConnectionAlertToPartner", "Failed with {0}", ex.Message);
            }
        }
    }
}
