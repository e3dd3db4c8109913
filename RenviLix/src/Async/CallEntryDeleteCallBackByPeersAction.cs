/*
 * Deletes the callback requests linking two users, in two passes. The first query, run for both
 * user IDs, is used only to learn which PBX call IDs those requests belong to. The table is then
 * cleared and refilled with every request of those calls, and all of them are deleted in one
 * update. Each distinct user found in UserID or CalledUserID on a deleted row is then notified
 * once, in ascending ID order.
 */
using System;
using System.Collections.Generic;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Async
{
    internal class CallEntryDeleteCallBackByPeersAction : CallEntryAction
    {
        protected int userID1 = 0;
        protected int userID2 = 0;

        public CallEntryDeleteCallBackByPeersAction(int userID1, int userID2)
            : base(0)
        {
            this.userID1 = userID1;
            this.userID2 = userID2;
        }

        public override void ProcessAction(DMPhoneCalls dm)
        {
            CallEntryManager.ClassTrace.TraceInfo("ProcessAction",
                "CallEntryDeleteCallBackByPeersAction({0},{1})", userID1, userID2);

            DataSetPhoneCalls data = new DataSetPhoneCalls();
            dm.fillDataSetCallbackRequestsByAnyUserID(data, userID1, userID2);

            // When nothing is found, nothing is written and no one is notified.
            if (data.UserPhoneCallbackRequests.Count == 0)
            {
                CallEntryManager.ClassTrace.TraceInfo("ProcessAction", "CallEntryDeleteCallBackAction() done, nothing to delete");
                return;
            }

            // Collects the distinct call IDs. For rows with call IDs 12, 12 and 30 the list
            // becomes 12 and 30, so each call is refilled once.
            List<int> ipPbxCallIds = new List<int>();
            foreach (DataSetPhoneCalls.UserPhoneCallbackRequestsRow row in data.UserPhoneCallbackRequests.Rows)
            {
                if (!ipPbxCallIds.Contains(row.IpPbxPhoneCallID))
                {
                    ipPbxCallIds.Add(row.IpPbxPhoneCallID);
                }
            }

            // Clear removes the first query's rows outright instead of marking them deleted. The
            // later update therefore writes deletions only for rows reloaded per call ID.
            data.Clear();
            foreach (int ipPbxCallId in ipPbxCallIds)
            {
                dm.fillDataSetCallbackRequestsIpPbxCallID(data, ipPbxCallId, false);
            }

            // The sorted set keeps user IDs unique and hands them out in ascending order for
            // notification.
            SortedSet<int> notifyListUserId = new SortedSet<int>();

            foreach (DataSetPhoneCalls.UserPhoneCallbackRequestsRow row in data.UserPhoneCallbackRequests.Rows)
            {
                if (!notifyListUserId.Contains(row.CalledUserID))
                {
                    notifyListUserId.Add(row.CalledUserID);
                }
                if (!notifyListUserId.Contains(row.UserID))
                {
                    notifyListUserId.Add(row.UserID);
                }

                row.Delete();
            }

            dm.updateDataSet(data);

            foreach (int userID in notifyListUserId)
            {
                ChangeManager.NotifyChanged(SubscriptionType.UserPhoneCallbackRequests, userID, true, false);
            }

            CallEntryManager.ClassTrace.TraceInfo("ProcessAction",
                "CallEntryDeleteCallBackAction() done");
        }

        public override string ToString()
        {
            return String.Format("CallEntryDeleteCallBackByPeersAction: {0},{1}", userID1, userID2);
        }
    }
}
