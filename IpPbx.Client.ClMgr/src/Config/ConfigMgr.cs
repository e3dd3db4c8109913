/*
 * Reads and writes the default action of the voicemail button through the LineMgr client
 * configuration, mapping the enum to the integer flag DefaultCheckVoicemail (1 to check voicemail,
 * 0 otherwise). Both accessors use the static client object that the constructor sets and log
 * failures instead of throwing.
 */
using IpPbx.Client.ViewModel.Interfaces;
using NLog;
using System;

namespace IpPbx.Client.ClMgr.Config
{
    /// <summary>
    /// Implementation of IConfigMgr interface to get and save configuration settings to LineMgr.
    /// </summary>
    public class ConfigMgr : IConfigMgr
    {
        private static readonly Logger Trace = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Static, so every ConfigMgr instance shares it, and each new ConfigMgr replaces it with a
        /// fresh client object.
        /// </summary>
        private static CLMgrLib.ClientLineMgrClass clientLineManager;

        /// <summary>
        /// Constructor of ConfigMgr class.
        /// </summary>
        public ConfigMgr()
        {
            Trace.Info(string.Empty);
            clientLineManager = new CLMgrLib.ClientLineMgrClass();
        }

        public VoicemailButtonAction GetVoicemailButtonAction()
        {
            Trace.Info(string.Empty);
            try
            {
                // If ClientConfig does not implement IClientConfig, the as-cast yields null and
                // the next line throws, and the catch then falls through to the default result.
                var clientConfig = clientLineManager.ClientConfig as CLMgrLib.IClientConfig;
                if (clientConfig.DefaultCheckVoicemail == 1)
                {
                    return VoicemailButtonAction.CheckVoiceMail;
                }
            }
            catch (Exception ex)
            {
                Trace.Error(ex, "Voicemail button action could not be read");
            }

            // Reached for any flag value other than 1 and after any read failure, so
            // DialVoicemailNumber is the fallback.
            return VoicemailButtonAction.DialVoicemailNumber;
        }

        public void SetVoicemailButtonAction(VoicemailButtonAction action)
        {
            Trace.Info("New action: {0}", action);
            try
            {
                var clientConfig = clientLineManager.ClientConfig as CLMgrLib.IClientConfig;

                if (action == VoicemailButtonAction.CheckVoiceMail)
                {
                    clientConfig.DefaultCheckVoicemail = 1;
                }
                else
                {
                    // Any action other than CheckVoiceMail, including an undefined enum value,
                    // clears the flag.
                    clientConfig.DefaultCheckVoicemail = 0;
                }
            }
            catch (Exception ex)
            {
                Trace.Error(ex, "Voicemail button action could not be changed");
            }
        }
    }
}
