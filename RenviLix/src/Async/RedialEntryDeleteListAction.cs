/*
 * Clears a user's whole redial list. It loads the items through a DMUser, marks each one deleted
 * and writes them in one update. It then sets the cached outgoing count to zero and announces the
 * count and list changes. Unlike the single-item delete, it sends both notifications even when the
 * list was already empty.
 */
using System;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;
using RenviLix.Server.Messages;
using RenviLix.ChangeManagement.Detection.Partials;

namespace RenviLix.Async
{
    internal class RedialEntryDeleteListAction : CallEntryAction
    {
        public RedialEntryDeleteListAction(int UserID) : base(UserID)
        {
        }

        public override void Dispose()
        {
            // Nothing to do
        }

        public override void ProcessAction(DMPhoneCalls dm)
        {
            CallEntryManager.ClassTrace.TraceInfo("ProcessAction",
                "RedialEntryDeleteListAction({0})", m_UserID);

            DMUser dmUser = new DMUser();

            DataSetUser data = new DataSetUser();

            dmUser.fillDataSetWithRedialItems(ref data, m_UserID);

            // Deleted rows stay in the table, marked, so enumerating while deleting does not
            // disturb the loop.
            foreach (DataSetUser.RedialItemsRow row in data.RedialItems)
            {
                row.Delete();
            }

            dmUser.updateDataSetWithRedialItems(ref data);

            // Now we have delete an entry, so notify this change to
            // all interested parties.

            NumMessages msg = UserMessageCounts.GetMessageCounts(m_UserID, false);
            if (msg != null)
            {
                // The count is set, not decremented, because the whole list is gone: a count of 4
                // becomes 0.
                msg.Outgoing = 0;

                ChangeManager.NotifyMessageCountChanged(m_UserID, new TMessageCount()
                {
                    NumMessages = msg,
                    OutgoingCallsChanged = true
                });
            }

            ChangeManager.NotifyChanged(SubscriptionType.RedialItems, m_UserID, true, false);

            CallEntryManager.ClassTrace.TraceInfo("ProcessAction", "RedialEntryDeleteListAction done");
        }

        public override string ToString()
        {
            return String.Format("RedialEntryDeleteListAction: {0}", m_UserID);
        }
    }
}
