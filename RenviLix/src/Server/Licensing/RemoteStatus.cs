using System;
using IpPbx.Cloud.RegistrationApi.Model.Licensing;
using IpPbx.Cloud.RegistrationApi.Model.Model.Federation;
using IpPbx.Configuration.Controller;
using IpPbx.Configuration.Controller.Common;
using IpPbx.Configuration.Model.Info;
using LanvaNex.Datamanager;
using RenviLix.Server.PowerCloud;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Server.Licensing
{
    /// <summary>
    /// This server's standing at the license service: the activation password that opens the
    /// stored activation document, the reactivation code, the activation status and the
    /// federation config. The status and the federation config are read once and kept until Reset,
    /// which the license manager and the facades call whenever the activation or the license
    /// changes.
    /// </summary>
    internal static class RemoteStatus
    {
        private static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.LICENSING, typeof(RemoteStatus));
        private static readonly object Lock = new object();

        private const string ActivationPasswordKey = "ActivationPassword";

        private static LicenseActivationStatus _activationStatus;
        private static FederationConfig _federationConfig;

        internal static string GetActivationPassword(STraceInfo trace, bool create)
        {
            return GetActivationPassword(trace, new DMGlobalConfig(), create);
        }

        /// <summary>
        /// The activation password is kept in the global config, protected for this machine. On
        /// other hardware it can no longer be read: then there is none, and with create a new one is
        /// made and stored (a new activation or a reactivation has to follow).
        /// </summary>
        internal static string GetActivationPassword(STraceInfo trace, DMGlobalConfig dmGlobalConfig, bool create)
        {
            lock (Lock)
            {
                string stored = (string)dmGlobalConfig.ReadGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, ActivationPasswordKey, string.Empty, false);
                if (!string.IsNullOrEmpty(stored))
                {
                    try
                    {
                        return stored.Unprotect();
                    }
                    catch (Exception ex)
                    {
                        trace.TraceWarning("GetActivationPassword", "Stored activation password cannot be read on this machine: {0}", ex.Message);
                    }
                }
                if (!create)
                {
                    return null;
                }
                string password = SRandomPassword.GenerateWithoutSpecialCharacters(32);
                dmGlobalConfig.WriteGlobalConfigItem(DMGlobalConfig.ServerSection, DMGlobalConfig.LicensingSubSection, ActivationPasswordKey, password.Protect());
                trace.TraceInfo("GetActivationPassword", "New activation password created");
                return password;
            }
        }

        internal static string GetReactivationCode()
        {
            return new LicenseDataAdapter().GetReactivationCode();
        }

        /// <summary>
        /// null or empty removes the stored code.
        /// </summary>
        internal static void SetReactivationCode(string reactivationCode)
        {
            ClassTrace.TraceInfo("SetReactivationCode", "({0})", string.IsNullOrEmpty(reactivationCode) ? "none" : "code");
            new LicenseDataAdapter().SetReactivationCode(reactivationCode);
        }

        /// <summary>True when one of the PBX server's licences is an evaluation licence.</summary>
        private static bool HasEvaluationLicense()
        {
            try
            {
                IpPbxSrvRCW.TSCl4LicenseInfo[] licenses = null;
                int result = new IpPbxSrvRCW.SClLicense(SWConfigDataSharedLib.Config.Config.IpPbxServerAddress).GetAllLicenses(ref licenses);
                return result == 0 && licenses != null && Array.Exists(licenses, license => license.m_bEvaluation > 0);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceWarning("HasEvaluationLicense", "Failed with {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Activated when the stored activation document opens with this machine's activation
        /// password; an evaluation when the PBX server holds an evaluation licence; licensed
        /// as the license manager last decided.
        /// </summary>
        internal static LicenseActivationStatus ActivationStatus()
        {
            lock (Lock)
            {
                if (_activationStatus == null)
                {
                    ActivationDocument document = null;
                    string password = GetActivationPassword(ClassTrace, false);
                    if (!string.IsNullOrEmpty(password))
                    {
                        document = new LicenseDataAdapter().GetActivationDocument(password, out _);
                    }
                    _activationStatus = new LicenseActivationStatus
                    {
                        IsActivated = document != null,
                        IsEvaluation = document != null && HasEvaluationLicense(),
                        IsLicensed = LicenseManager.Licensed
                    };
                    ClassTrace.TraceInfo("ActivationStatus", "Activated: {0}, Evaluation: {1}, Licensed: {2}",
                        _activationStatus.IsActivated, _activationStatus.IsEvaluation, _activationStatus.IsLicensed);
                }
                return _activationStatus;
            }
        }

        /// <summary>
        /// The federation config as the license service holds it; null while the service cannot be
        /// reached (then it is asked again on the next call).
        /// </summary>
        internal static FederationConfig FederationConfig()
        {
            lock (Lock)
            {
                if (_federationConfig == null)
                {
                    using (var registerApi = new PbxRegisterApi(true))
                    {
                        if (!registerApi.Connected)
                        {
                            ClassTrace.TraceWarning("FederationConfig", "License service not connected");
                            return null;
                        }
                        _federationConfig = registerApi.GetFederationConfig(out string errorMessage);
                        if (_federationConfig == null)
                        {
                            ClassTrace.TraceWarning("FederationConfig", "Failed: {0}", errorMessage);
                        }
                    }
                }
                return _federationConfig;
            }
        }

        internal static void Reset()
        {
            lock (Lock)
            {
                ClassTrace.TraceVerbose("Reset", "()");
                _activationStatus = null;
                _federationConfig = null;
            }
        }
    }
}
