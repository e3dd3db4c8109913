/*
 * Deletes the callback requests tied to one PBX call ID and tells each user named on a removed row
 * that their callback list changed. With a user ID of zero, every request the data manager loads
 * for the call is removed; otherwise only rows whose UserID or CalledUserID equals that user.
 * Affected user IDs are gathered while deleting, all deletions are written in one update, and
 * notifications are sent only after that update.
 */
using System;
using System.Collections.Generic;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;

namespace RenviLix.Async
{
    internal class CallEntryDeleteCallBackAction : CallEntryAction
    {
        protected int m_IpPbxPhoneCallID;

        /// <summary>
        /// A user ID of zero turns off the user filter in ProcessAction, so the call's requests are
        /// removed for everyone.
        /// </summary>
        public CallEntryDeleteCallBackAction(int IpPbxPhoneCallID)
            : base(0)
        {
            m_IpPbxPhoneCallID = IpPbxPhoneCallID;
        }

        public CallEntryDeleteCallBackAction(int UserID, int IpPbxPhoneCallID)
            : base(UserID)
        {
            m_IpPbxPhoneCallID = IpPbxPhoneCallID;
        }

        public override void ProcessAction(DMPhoneCalls dm)
        {
            CallEntryManager.ClassTrace.TraceInfo("ProcessAction",
                "CallEntryDeleteCallBackAction({0})", m_IpPbxPhoneCallID);

            DataSetPhoneCalls data = new DataSetPhoneCalls();

            dm.fillDataSetCallbackRequestsIpPbxCallID(data, m_IpPbxPhoneCallID, true);

            List<int> notifyListUser = new List<int>();

            foreach (DataSetPhoneCalls.UserPhoneCallbackRequestsRow row in data.UserPhoneCallbackRequests.Rows)
            {
                // Example: with m_UserID 5, a row with UserID 5 or CalledUserID 5 is deleted,
                // while a row between users 8 and 9 is kept and not notified.
                if ((0 == m_UserID) || (m_UserID == row.UserID) || (m_UserID == row.CalledUserID))
                {
                    if (!notifyListUser.Contains(row.CalledUserID))
                    {
                        notifyListUser.Add(row.CalledUserID);
                    }
                    if (!notifyListUser.Contains(row.UserID))
                    {
                        notifyListUser.Add(row.UserID);
                    }

                    row.Delete();
                }
            }

            dm.updateDataSet(data);

            // Each user is notified once, even when several deleted rows named them, because the
            // list is kept free of duplicates.
            foreach (int userID in notifyListUser)
            {
                ChangeManager.NotifyChanged(SubscriptionType.UserPhoneCallbackRequests, userID, true, false);
            }

            CallEntryManager.ClassTrace.TraceInfo("ProcessAction",
                "CallEntryDeleteCallBackAction() done");
        }

        public override string ToString()
        {
            return String.Format("CallEntryDeleteAction: {0},{1}", m_UserID, m_IpPbxPhoneCallID);
        }
    }
}
