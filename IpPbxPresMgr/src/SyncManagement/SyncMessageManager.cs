using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using SWConfigDataSharedLib.Tracing;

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

namespace IpPbxPresMgr.SyncManagement
{
	/// <summary>
	/// Background queue of the sync actions (messages to the configuration store and to other
	/// sites). One worker thread runs the actions in order; AddActionWithDelay batches actions for
	/// a short time before the worker is woken. Actions that ask for a retry come back from the
	/// RetryQueue when their time is due. Also keeps the routing ports whose last send failed
	/// ("ugly" ports) and the hosts for which an inter-site warning was written to the event log.
	/// </summary>
	internal static class SyncMessageManager
	{
		internal static readonly STraceInfo ClassTrace = new STraceInfo(TraceModules.PresenceManager, typeof(SyncMessageManager));

		/// <summary>Time (ms) AddActionWithDelay waits before the worker is woken.</summary>
		private const int ms_iEnqueueDelay = 500;

		private static readonly object ms_SyncObj = new object();
		private static readonly Queue<SyncMessageAction> ms_Queue = new Queue<SyncMessageAction>(500);
		private static readonly AutoResetEvent ms_WaitEvent = new AutoResetEvent(false);
		private static readonly RetryQueue ms_RetryQueue = CreateRetryQueue();
		private static readonly System.Timers.Timer ms_EnqueueDelayTimer = CreateDelayTimer();
		private static readonly HashSet<int> ms_UglyPorts = new HashSet<int>();
		private static readonly HashSet<string> ms_IntersitePresenceWarningHosts = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		private static Thread ms_WorkerThread;
		private static volatile bool ms_bStop = true;

		private static RetryQueue CreateRetryQueue()
		{
			RetryQueue queue = new RetryQueue();
			queue.OnRetry += (sender, args) =>
			{
				foreach (RetryAction retry in args.m_aActions)
				{
					AddAction(retry.cAction);
				}
			};
			return queue;
		}

		private static System.Timers.Timer CreateDelayTimer()
		{
			System.Timers.Timer timer = new System.Timers.Timer(ms_iEnqueueDelay);
			timer.AutoReset = false;
			timer.Elapsed += (sender, e) => ms_WaitEvent.Set();
			return timer;
		}

		/// <summary>Number of actions waiting for the worker.</summary>
		internal static int QueueLength
		{
			get { lock (ms_SyncObj) { return ms_Queue.Count; } }
		}

		/// <summary>True while the worker thread runs.</summary>
		internal static bool IsRunning
		{
			get { lock (ms_SyncObj) { return ms_WorkerThread != null && !ms_bStop; } }
		}

		/// <summary>Starts the worker; actions queued before the start run now. A second Start does nothing.</summary>
		public static void Start()
		{
			lock (ms_SyncObj)
			{
				if (ms_WorkerThread != null && ms_WorkerThread.IsAlive && !ms_bStop)
				{
					ClassTrace.TraceWarning("Start", "already running");
					return;
				}
				ms_bStop = false;
				ms_WorkerThread = new Thread(Worker);
				ms_WorkerThread.Name = "SyncMessageManager.Worker";
				ms_WorkerThread.IsBackground = true;
				ms_WorkerThread.Start();
				ClassTrace.TraceInfo("Start", "worker started, {0} actions queued", ms_Queue.Count);
			}
		}

		/// <summary>Stops the worker after the action it runs; queued actions stay for a later Start.</summary>
		public static void Stop()
		{
			Thread worker;
			lock (ms_SyncObj)
			{
				ms_bStop = true;
				worker = ms_WorkerThread;
				ms_WorkerThread = null;
			}
			ms_WaitEvent.Set();
			if (worker != null && worker != Thread.CurrentThread && !worker.Join(5000))
			{
				ClassTrace.TraceWarning("Stop", "worker did not end within 5 s");
			}
			ClassTrace.TraceInfo("Stop", "() done, {0} actions left in queue", QueueLength);
		}

		/// <summary>Queues the action and wakes the worker.</summary>
		public static void AddAction(SyncMessageAction action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}
			lock (ms_SyncObj)
			{
				ms_Queue.Enqueue(action);
			}
			ClassTrace.TraceVerbose("AddAction", "{0}", action);
			ms_WaitEvent.Set();
		}

		/// <summary>
		/// Queues the action without waking the worker; it runs when the batch delay has passed
		/// (or sooner, when an AddAction wakes the worker).
		/// </summary>
		public static void AddActionWithDelay(SyncMessageAction action)
		{
			if (action == null)
			{
				throw new ArgumentNullException("action");
			}
			lock (ms_SyncObj)
			{
				ms_Queue.Enqueue(action);
				if (!ms_EnqueueDelayTimer.Enabled)
				{
					ms_EnqueueDelayTimer.Start();
				}
			}
			ClassTrace.TraceVerbose("AddActionWithDelay", "{0}", action);
		}

		private static void Worker()
		{
			ClassTrace.TraceInfo("Worker", "starting");
			while (!ms_bStop)
			{
				SyncMessageAction action = null;
				lock (ms_SyncObj)
				{
					if (ms_Queue.Count > 0)
					{
						action = ms_Queue.Dequeue();
					}
				}
				if (action == null)
				{
					ms_WaitEvent.WaitOne(100000);
					continue;
				}
				// Actions catch their own faults; one that throws anyway is traced and dropped so
				// the queue keeps running.
				try
				{
					action.ProcessAction(ms_RetryQueue);
				}
				catch (Exception e)
				{
					ClassTrace.TraceError("Worker", "action {0} failed: {1}", action, e.Message);
					if (ClassTrace.TraceSwitch.TraceVerbose)
					{
						ClassTrace.TraceException(e, true);
					}
				}
			}
			ClassTrace.TraceInfo("Worker", "stopped");
		}

		#region Ugly ports (routing ports whose last send failed for want of a connection)

		/// <summary>True for failures that say the peer can't be reached (no listener, refused, timed out).</summary>
		public static bool IsUglyPortException(Exception ex)
		{
			for (Exception e = ex; e != null; e = e.InnerException)
			{
				if (e is System.ServiceModel.EndpointNotFoundException
					|| e is System.ServiceModel.ServerTooBusyException
					|| e is TimeoutException
					|| e is System.Net.Sockets.SocketException)
				{
					return true;
				}
			}
			return false;
		}

		public static void AddUglyPort(int iPortID)
		{
			lock (ms_UglyPorts)
			{
				if (ms_UglyPorts.Add(iPortID))
				{
					ClassTrace.TraceWarning("AddUglyPort", "Routing port {0} marked as not reachable", iPortID);
				}
			}
		}

		public static bool IsPortUgly(int iPortID)
		{
			lock (ms_UglyPorts)
			{
				return ms_UglyPorts.Contains(iPortID);
			}
		}

		public static void RemovePortFromUglyList(int iPortID)
		{
			lock (ms_UglyPorts)
			{
				if (ms_UglyPorts.Remove(iPortID))
				{
					ClassTrace.TraceInfo("RemovePortFromUglyList", "Routing port {0} reachable again", iPortID);
				}
			}
		}

		#endregion

		#region Hosts with an inter-site presence warning in the event log

		public static bool HasIntersitePresenceWarningBeenShown(string host)
		{
			lock (ms_IntersitePresenceWarningHosts)
			{
				return host != null && ms_IntersitePresenceWarningHosts.Contains(host);
			}
		}

		public static void AddHostToIntersitePresenceWarningList(string host)
		{
			lock (ms_IntersitePresenceWarningHosts)
			{
				ms_IntersitePresenceWarningHosts.Add(host);
			}
		}

		public static void RemoveHostFromIntersitePresenceWarningList(string host)
		{
			lock (ms_IntersitePresenceWarningHosts)
			{
				ms_IntersitePresenceWarningHosts.Remove(host);
			}
		}

		#endregion
	}
}
