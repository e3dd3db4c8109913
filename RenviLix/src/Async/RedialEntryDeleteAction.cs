/*
 * Removes one redial item of a user, lowers the user's cached outgoing count by one, and announces
 * both the count change and a redial-list change. The items are loaded and saved through a DMUser
 * it creates itself, not through the DMPhoneCalls passed in. If the ID is not among the loaded
 * items, nothing is written and no notification is sent.
 */
using System;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;
using RenviLix.Server.Messages;
using RenviLix.ChangeManagement.Detection.Partials;

namespace RenviLix.Async
{
    internal class RedialEntryDeleteAction : CallEntryAction
    {
        protected int m_RedialItemID;

        public RedialEntryDeleteAction(int UserID, int RedialEntryID)
            : base(UserID)
        {
            m_RedialItemID = RedialEntryID;
        }

        public override void Dispose()
        {
            // Nothing to do
        }

        public override void ProcessAction(DMPhoneCalls dm)
        {
            CallEntryManager.ClassTrace.TraceInfo("ProcessAction",
                "RedialEntryDeleteAction({0},{1})", m_UserID, m_RedialItemID);

            DMUser dmUser = new DMUser();

            DataSetUser data = new DataSetUser();

            dmUser.fillDataSetWithRedialItems(ref data, m_UserID);

            // FindById looks the item up by the table's key. A null result means the ID is not
            // among this user's redial items.
            DataSetUser.RedialItemsRow row = data.RedialItems.FindById(m_RedialItemID);

            if (row != null)
            {
                row.Delete();

                dmUser.updateDataSetWithRedialItems(ref data);

                // Now we have delete an entry, so notify this change to
                // all interested parties.

                NumMessages msg = UserMessageCounts.GetMessageCounts(m_UserID, false);
                // Without cached counts there is nothing to adjust, but the list change below is
                // still announced. Example: an Outgoing of 4 becomes 3.
                if (msg != null)
                {
                    msg.Outgoing = msg.Outgoing - 1;

                    ChangeManager.NotifyMessageCountChanged(m_UserID, new TMessageCount()
                    {
                        NumMessages = msg,
                        OutgoingCallsChanged = true
                    });
                }

                ChangeManager.NotifyChanged(SubscriptionType.RedialItems, m_UserID, true, false);

                CallEntryManager.ClassTrace.TraceInfo("ProcessAction", "RedialEntryDeleteAction done");
            }
        }

        public override string ToString()
        {
            return String.Format("RedialEntryDeleteAction: {0},{1}", m_UserID, m_RedialItemID);
        }
    }
}
