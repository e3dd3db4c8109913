/*
 * Deletes every callback request the data manager loads for one user ID. It then notifies each
 * distinct user appearing in UserID or CalledUserID on those rows. The deletions go out in a
 * single update before any notification. When no rows load, the update has nothing to write and
 * the notify loop does not run.
 */
using System;
using System.Collections.Generic;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Async
{
    internal class CallEntryDeleteCallBackRequestListAction : CallEntryAction
    {
        public CallEntryDeleteCallBackRequestListAction(int UserID) : base(UserID)
        {
        }

        public override void ProcessAction(DMPhoneCalls dm)
        {
            CallEntryManager.ClassTrace.TraceInfo("ProcessAction",
                "CallEntryDeleteCallBackRequestListAction({0})", m_UserID);

            DataSetPhoneCalls data = new DataSetPhoneCalls();

            dm.fillDataSetCallbackRequestsByUserID(data, m_UserID);

            List<int> notifyListUser = new List<int>();

            foreach (DataSetPhoneCalls.UserPhoneCallbackRequestsRow row in data.UserPhoneCallbackRequests.Rows)
            {
                if (!notifyListUser.Contains(row.CalledUserID))
                {
                    notifyListUser.Add(row.CalledUserID);
                }
                if (!notifyListUser.Contains(row.UserID))
                {
                    notifyListUser.Add(row.UserID);
                }

                // Delete only marks these loaded rows as deleted and leaves them in the table, so
                // the loop over Rows can continue. The update then removes them in the database.
                row.Delete();
            }

            dm.updateDataSet(data);

            foreach (int userID in notifyListUser)
            {
                ChangeManager.NotifyChanged(SubscriptionType.UserPhoneCallbackRequests, userID, true, false);
            }

            CallEntryManager.ClassTrace.TraceInfo("ProcessAction",
                "CallEntryDeleteCallBackRequestListAction() done");
        }

        public override string ToString()
        {
            return String.Format("CallEntryDeleteCallBackRequestListAction: {0}", m_UserID);
        }
    }
}
