// Stands in for the telephony server's subscription object (the COM class behind ISubscription in
// the server's type library): it records what the presence manager sends to the watcher, so a host
// or a test can read the states back.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace IpPbxPresMgrSubs
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    public class StandInSubscription : ISubscription
    {
        private readonly object m_Sync = new object();
        private readonly List<int> m_Notified = new List<int>();
        private long m_lPresMgrReferenceID = long.MinValue;

        /// <summary>The states sent by Notify/NotifyStatusValue, oldest first.</summary>
        public int[] Notified
        {
            get { lock (m_Sync) { return m_Notified.ToArray(); } }
        }

        /// <summary>The last state sent, or null when none was sent.</summary>
        public int? LastStatus
        {
            get { lock (m_Sync) { return m_Notified.Count == 0 ? (int?)null : m_Notified[m_Notified.Count - 1]; } }
        }

        /// <summary>Set when the presence manager ended the subscription.</summary>
        public bool UnSubscribed { get; private set; }

        /// <summary>The reason given when the presence manager ended the subscription (-1: none given).</summary>
        public int UnSubscribeReason { get; private set; } = -1;

        /// <summary>Raised after each notification with the state sent.</summary>
        public event Action<int> StatusNotified;

        public void Notify(int status)
        {
            NotifyStatusValue(status);
        }

        public void NotifyStatusValue(int status)
        {
            lock (m_Sync)
            {
                m_Notified.Add(status);
            }
            Action<int> handler = StatusNotified;
            if (handler != null)
            {
                handler(status);
            }
        }

        public long GetPresMgrReferenceID()
        {
            return m_lPresMgrReferenceID;
        }

        public void SetPresMgrReferenceID(long lPresMgrReferenceID)
        {
            m_lPresMgrReferenceID = lPresMgrReferenceID;
        }

        public void TraceString(string strModule, string strText)
        {
            System.Diagnostics.Trace.WriteLine(strText, strModule);
        }

        public void UnSubscribeByNotifier()
        {
            UnSubscribed = true;
        }

        public void UnSubscribeByNotifierWithReason(int reason)
        {
            UnSubscribeReason = reason;
            UnSubscribed = true;
        }
    }
}
