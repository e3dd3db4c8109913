/*
 * Converts a forwarding configuration record, supplied by the caller, into the client-facing
 * ForwardingConfiguration model and pushes it to the subscriptions of the record's user. The
 * conversion happens at processing time and only if the user has at least one subscription.
 * Unconditional, no-reply and busy forwarding are each mapped the same way. A flag decides whether
 * forwarding is disabled; otherwise the target number decides between voicemail and number.
 */
using IpPbx.Web.Model;
using RenviLix.ChangeManagement;

namespace RenviLix.WebSockets.NotifyActions
{
    class ForwardingConfigurationNotifyAction : PushbackNotifyAction
    {
        private TForwardingConfig forwardingConfig;

        public ForwardingConfigurationNotifyAction(TForwardingConfig forwardingConfig)
        {
            this.forwardingConfig = forwardingConfig;
        }

        internal override void ProcessAction(PushNotificationEndpoint endpoint)
        {
            var subscriptionList = endpoint.GetSubscriptionListByUser(forwardingConfig.UserID);
            // Skips building the model when the lookup returns null or an empty list, so a user
            // with no subscribers costs no conversion work.
            if (subscriptionList != null && subscriptionList.Count > 0)
            {
                ForwardingConfiguration forwardingConfiguration = new ForwardingConfiguration();
                forwardingConfiguration.IsParallelCallsEnabled = forwardingConfig.EnableParallelCalls;
                forwardingConfiguration.AnnouncementFilename = forwardingConfig.VoiceMailFile;
                forwardingConfiguration.MaxRecordLengthForVoiceMail = forwardingConfig.MaxVoiceMailRecLen;
                // Parallel numbers are not carried over from the record and are sent as null.
                forwardingConfiguration.ParallelNumbers = null;

                forwardingConfiguration.Unconditional = new Forwarding();
                forwardingConfiguration.Unconditional.Number = forwardingConfig.DefaultFwdNum;
                // Unconditional and busy forwarding carry no timeout, so it is fixed at 0; only
                // NoReply copies one from the record.
                forwardingConfiguration.Unconditional.Timeout = 0;
                // A null or zero DefaultFwd means disabled whatever the number holds. With
                // DefaultFwd = 1 and DefaultFwdNum "VoiceMail", the state is VoiceMail, because
                // the comparison ignores case. With DefaultFwd = 1 and "1234", the state is
                // Number.
                if (!forwardingConfig.DefaultFwd.HasValue || forwardingConfig.DefaultFwd.Value == 0)
                {
                    forwardingConfiguration.Unconditional.State = ForwardingState.Disabled;
                }
                else if ("voicemail".Equals(forwardingConfig.DefaultFwdNum, System.StringComparison.OrdinalIgnoreCase))
                {
                    forwardingConfiguration.Unconditional.State = ForwardingState.VoiceMail;
                }
                else
                {
                    forwardingConfiguration.Unconditional.State = ForwardingState.Number;
                }

                forwardingConfiguration.NoReply = new Forwarding();
                forwardingConfiguration.NoReply.Number = forwardingConfig.FwdOnNoAnswerNumber;
                forwardingConfiguration.NoReply.Timeout = forwardingConfig.FwdOnNoAnswerTimeout;
                // Same rule as for unconditional forwarding, applied to the no-answer flag and
                // number.
                if (!forwardingConfig.FwdOnNoAnswer.HasValue || forwardingConfig.FwdOnNoAnswer.Value == 0)
                {
                    forwardingConfiguration.NoReply.State = ForwardingState.Disabled;
                }
                else if ("voicemail".Equals(forwardingConfig.FwdOnNoAnswerNumber, System.StringComparison.OrdinalIgnoreCase))
                {
                    forwardingConfiguration.NoReply.State = ForwardingState.VoiceMail;
                }
                else
                {
                    forwardingConfiguration.NoReply.State = ForwardingState.Number;
                }

                forwardingConfiguration.Busy = new Forwarding();
                forwardingConfiguration.Busy.Number = forwardingConfig.FwdOnBusyNumber;
                forwardingConfiguration.Busy.Timeout = 0;
                // Same rule again, for the busy flag and number.
                if (!forwardingConfig.FwdOnBusy.HasValue || forwardingConfig.FwdOnBusy.Value == 0)
                {
                    forwardingConfiguration.Busy.State = ForwardingState.Disabled;
                }
                else if ("voicemail".Equals(forwardingConfig.FwdOnBusyNumber, System.StringComparison.OrdinalIgnoreCase))
                {
                    forwardingConfiguration.Busy.State = ForwardingState.VoiceMail;
                }
                else
                {
                    forwardingConfiguration.Busy.State = ForwardingState.Number;
                }

                // One model instance is built and the same object is sent to every subscription of
                // the user.
                foreach (PushNotificationSubscription subscription in subscriptionList)
                {
                    subscription.SendCallbackMessage(PushNotificationSubscription.EventName.ChangeNotification, forwardingConfiguration);
                }
            }
        }
        /// <summary>
        /// Identifies the action in logs or text by the user ID only.
        /// </summary>
        public override string ToString()
        {
            return $"ForwardingConfig: {forwardingConfig.UserID}";
        }
    }
}
