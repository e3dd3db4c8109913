using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IpPbxCDSSharedLib;
using SWConfigDataSharedLib.Tracing;
using SWTraceModule;

namespace IpPbxPresMgr.SyncManagement
{
	/// <summary>
	/// Queue of messages. Even actions can be queued for retries.
	/// </summary>
	internal class RetryQueue
	{
		private object m_SyncObj = new object();
		private System.Collections.Generic.SortedList<DateTime, RetryAction> m_List;
		private System.Timers.Timer m_RetryTimer;
		internal delegate void Retry(object sender, RetryEventArgs args);
		internal event Retry OnRetry;

		internal RetryQueue()
		{
			m_List = new System.Collections.Generic.SortedList<DateTime, RetryAction>(100);
			m_RetryTimer = new System.Timers.Timer();
			m_RetryTimer.AutoReset = false;
			m_RetryTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_RetryTimer_Elapsed);
		}

		void m_RetryTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
		{
			lock (m_SyncObj)
			{
				List<RetryAction> lstActions = new List<RetryAction>();
				RetryAction cAction = Dequeue();
				while (cAction != null)
				{
					lstActions.Add(cAction);
					cAction = Dequeue();
				}
				SyncMessageManager.ClassTrace.TraceInfo("RetryTimer", "Timer elapsed: {0} Action for retry", lstActions.Count);

				Retry handler = OnRetry;
				if (handler != null)
				{
					handler(this, new RetryQueue.RetryEventArgs(lstActions.ToArray()));
				}

				m_RetryTimer.Interval = GetMillisecondsTillNextRetry();
				m_RetryTimer.Start();
			}
		}

		internal class RetryEventArgs : EventArgs
		{
			internal RetryAction[] m_aActions;

			public RetryEventArgs(RetryAction[] aActions)
			{
				m_aActions = aActions;
			}
		}

		internal void Enqueue(RetryAction action)
		{
			lock (m_SyncObj)
			{
				// SortedList keys must be unique, so a colliding due time is pushed back by 10 ms
				// steps until it is free.
				while (m_List.ContainsKey(action.dRetryDateTime))
				{
					action.DelayRetry();
				}

				m_List.Add(action.dRetryDateTime, action);
				m_RetryTimer.Interval = GetMillisecondsTillNextRetry();
				m_RetryTimer.Start();
				SyncMessageManager.ClassTrace.TraceInfo("Enqueue", "EnqueueRetry: {0}", action);
			}
		}

		private RetryAction Dequeue()
		{
			lock (m_SyncObj)
			{
				RetryAction cAction = null;

				if (m_List.Count > 0)
				{
					// Only the earliest entry is checked, because the list is sorted by due time.
					if (m_List.First().Value.dRetryDateTime < DateTime.Now)
					{
						cAction = m_List.ElementAt(0).Value;
						m_List.RemoveAt(0);
					}
				}

				return cAction;
			}
		}

		private double GetMillisecondsTillNextRetry()
		{
			lock (m_SyncObj)
			{
				if (m_List.Count > 0)
				{
					TimeSpan span;
					if (DateTime.Now < m_List.First().Value.dRetryDateTime)
					{
						span = m_List.First().Value.dRetryDateTime - DateTime.Now;
					}
					else
					{
						// When the earliest action is already overdue, the timer fires again after
						// 1 second.
						span = new TimeSpan(0, 0, 0, 1);
					}
					return span.TotalMilliseconds;
				}
				else
				{
					// With nothing queued, the timer is set to about 24.8 days, which is
					// int.MaxValue milliseconds.
					return int.MaxValue;
				}
			}
		}
	}

	internal class RetryAction
	{
		private SyncMessageAction m_cAction;
		private DateTime m_RetryDateTime;

		public RetryAction(SyncMessageAction cAction, int iRetryInSeconds)
		{
			m_cAction = cAction;
			m_RetryDateTime = DateTime.Now.AddSeconds(iRetryInSeconds);
			SyncMessageManager.ClassTrace.TraceInfo("RetryAction", "Scheduled for {0}", m_RetryDateTime);
		}

		internal DateTime dRetryDateTime
		{
			get { return m_RetryDateTime; }
		}

		internal SyncMessageAction cAction
		{
			get { return m_cAction; }
		}

		internal void DelayRetry(double Seconds)
		{
			m_RetryDateTime = m_RetryDateTime.AddSeconds(Seconds);
		}
		internal void DelayRetry()
		{
			DelayRetry(0.01);
		}
	}
}
