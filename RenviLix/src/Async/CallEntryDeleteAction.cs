using System;
using LanvaNex.Datamanager;
using RenviLix.Server.Messages;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection.Partials;

namespace RenviLix.Async
{
    /// <summary>
    /// Deletes one call-log entry for a user, adjusts the cached incoming message counts and
    /// notifies subscribers after the row is removed from the database.
    /// </summary>
    internal class CallEntryDeleteAction : CallEntryAction
    {
        protected int m_IpPbxPhoneCallID;

        public CallEntryDeleteAction(int UserID, int IpPbxPhoneCallID)
            : base(UserID)
        {
            m_IpPbxPhoneCallID = IpPbxPhoneCallID;
        }

        public override void ProcessAction(DMPhoneCalls dm)
        {
            CallEntryManager.ClassTrace.TraceInfo("ProcessAction",
                "CallEntryDeleteAction({0},{1})", m_UserID, m_IpPbxPhoneCallID);

            DataSetPhoneCalls data = new DataSetPhoneCalls();

            // The lookup is keyed on both the call ID and the user, so a user can only delete
            // their own entry.
            dm.fillDataSetPhoneCallsByIpPbxCallID(data, m_IpPbxPhoneCallID, m_UserID);
            // An empty result is treated as already deleted, so nothing is counted down and no
            // notification is sent.
            if (data.UserPhoneCalls.Rows.Count == 0)
            {
                CallEntryManager.ClassTrace.TraceInfo("ProcessAction",
                    "CallEntryDeleteAction: Item not found, probably already deleted");
                return;
            }

            DataSetPhoneCalls.UserPhoneCallsRow row = (DataSetPhoneCalls.UserPhoneCallsRow)data.UserPhoneCalls.Rows[0];

            {
                // The counts are adjusted by hand here rather than recounted. For example, 5 total
                // and 2 new become 4 and 1 when the deleted entry was unviewed.
                NumMessages msg = UserMessageCounts.GetMessageCounts(m_UserID, false);
                if (msg != null)
                {
                    msg.TotalIncoming = msg.TotalIncoming - 1;
                    // Only an entry the user had not viewed still counts as new, so only then does
                    // the new count drop.
                    if (!row.Viewed)
                        msg.NewIncoming = msg.NewIncoming - 1;

                    ChangeManager.NotifyMessageCountChanged(m_UserID, new TMessageCount()
                    {
                        NumMessages = msg,
                        IncomingCallsChanged = true
                    });
                }
            }

            row.Delete();
            dm.updateDataSet(data);

            // Subscribers are notified once the row is deleted and written back, so a subscriber
            // that reads at once no longer sees the entry.
            ChangeManager.NotifyChanged(SubscriptionType.UserPhoneCalls, m_UserID, true, false);

            CallEntryManager.ClassTrace.TraceInfo("ProcessAction",
                "CallEntryDeleteAction() done");
        }

        public override string ToString()
        {
            return String.Format("CallEntryDeleteAction: {0},{1}", m_UserID, m_IpPbxPhoneCallID);
        }
    }
}
