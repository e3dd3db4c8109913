using System;
using System.ServiceModel;
using System.Threading;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using SWConfigDataSharedLib.Tracing;
using RenviLix.Server.SyncManager;
using RenviLix.WCFPresMgrCDSFacade;

namespace RenviLix.Server.PresMgrManager
{
    /// <summary>
    /// The PresMgrAPIManager is a singleton that hands the presence states the configuration store
    /// receives (rich presence, number and device states, busy line, detected away) to the presence
    /// manager through its IWCFCDSFacade, and asks it to send users and trunks again. The actions
    /// are queued and sent one after the other by a worker thread, so the callers (the facades) do
    /// not wait for the presence manager. While the presence manager is down (SetPresMgrDown)
    /// queued states are dropped: it reads the configuration again when it comes up.
    /// </summary>
    public class PresMgrAPIManager
    {
        /// <summary>
        /// One call to the presence manager.
        /// </summary>
        internal abstract class PresMgrAction
        {
            public abstract void ProcessAction(WCFCDSFacadeClient client);
        }

        /// <summary>
        /// The user's persistent rich presence (away, do not disturb, texts and their expiration).
        /// </summary>
        internal class SetPersistentRichPresenceInformationAction : PresMgrAction
        {
            public SetPersistentRichPresenceInformationAction(int iUserID, bool bIsAway, bool bDoNotDisturb, string sAwayText,
                DateTime dAwayExpirationDate, string sAppointmentText, DateTime dAppointmentExpirationDate)
            {
                m_iUserID = iUserID;
                m_bIsAway = bIsAway;
                m_bDoNotDisturb = bDoNotDisturb;
                m_sAwayText = sAwayText;
                m_dAwayExpirationDate = dAwayExpirationDate;
                m_sAppointmentText = sAppointmentText;
                m_dAppointmentExpirationDate = dAppointmentExpirationDate;
            }

            public override void ProcessAction(WCFCDSFacadeClient client)
            {
                ClassTrace.TraceInfo("SetPersistentRichPresenceInformationAction", "({0}, away: {1}, dnd: {2})", m_iUserID, m_bIsAway, m_bDoNotDisturb);
                client.SetRichStatus(m_iUserID, m_bIsAway, m_bDoNotDisturb, m_sAwayText, m_dAwayExpirationDate, m_sAppointmentText, m_dAppointmentExpirationDate);
            }

            private int m_iUserID;
            private bool m_bIsAway;
            private bool m_bDoNotDisturb;
            private string m_sAwayText;
            private DateTime m_dAwayExpirationDate;
            private string m_sAppointmentText;
            private DateTime m_dAppointmentExpirationDate;
        }

        /// <summary>
        /// The availability of the numbers a device of the user reports.
        /// </summary>
        internal class SetNumberState : PresMgrAction
        {
            public SetNumberState(int iUserID, string sDeviceSessionID, TNumberStatus[] aNumbers, bool bResetExistingStatus)
            {
                m_iUserID = iUserID;
                m_sDeviceSessionID = sDeviceSessionID;
                m_aNumbers = aNumbers;
                m_bResetExistingStatus = bResetExistingStatus;
            }

            public override void ProcessAction(WCFCDSFacadeClient client)
            {
                ClassTrace.TraceInfo("SetNumberState", "({0}, {1}, {2} numbers, reset: {3})", m_iUserID, m_sDeviceSessionID,
                    m_aNumbers == null ? 0 : m_aNumbers.Length, m_bResetExistingStatus);
                // The states carry no life time of their own; they last until the device reports again.
                client.SetNumberAvailableStatus(m_iUserID, m_sDeviceSessionID, m_aNumbers, m_bResetExistingStatus, 0);
            }

            private int m_iUserID;
            private string m_sDeviceSessionID;
            private TNumberStatus[] m_aNumbers;
            private bool m_bResetExistingStatus;
        }

        /// <summary>
        /// Whether a device of the user shows the busy line.
        /// </summary>
        internal class SetBusyLineInfo : PresMgrAction
        {
            public SetBusyLineInfo(int iUserID, string sDeviceSessionID, bool bValue)
            {
                m_iUserID = iUserID;
                m_sDeviceSessionID = sDeviceSessionID;
                m_bValue = bValue;
            }

            public override void ProcessAction(WCFCDSFacadeClient client)
            {
                ClassTrace.TraceInfo("SetBusyLineInfo", "({0}, {1}, {2})", m_iUserID, m_sDeviceSessionID, m_bValue);
                client.SetBusyLineInfo(m_iUserID, m_sDeviceSessionID, m_bValue);
            }

            private int m_iUserID;
            private string m_sDeviceSessionID;
            private bool m_bValue;
        }

        /// <summary>
        /// Whether a device (session) of the user is available.
        /// </summary>
        internal class SetDeviceStateAvailable : PresMgrAction
        {
            public SetDeviceStateAvailable(int iUserID, string sSessionID, bool bAvailable)
            {
                m_iUserID = iUserID;
                m_sSessionID = sSessionID;
                m_bAvailable = bAvailable;
            }

            public override void ProcessAction(WCFCDSFacadeClient client)
            {
                ClassTrace.TraceInfo("SetDeviceStateAvailable", "({0}, {1}, {2})", m_iUserID, m_sSessionID, m_bAvailable);
                client.SetDeviceStateAvailable(m_iUserID, m_sSessionID, m_bAvailable);
            }

            private int m_iUserID;
            private string m_sSessionID;
            private bool m_bAvailable;
        }

        /// <summary>
        /// A device of the user detected that the user is away (or back).
        /// </summary>
        internal class SetDetectedDeviceAwayStatusAction : PresMgrAction
        {
            public SetDetectedDeviceAwayStatusAction(int iUserID, string sDeviceSessionID, bool bIsAway)
            {
                m_iUserID = iUserID;
                m_sDeviceSessionID = sDeviceSessionID;
                m_bIsAway = bIsAway;
            }

            public override void ProcessAction(WCFCDSFacadeClient client)
            {
                ClassTrace.TraceInfo("SetDetectedDeviceAwayStatusAction", "({0}, {1}, {2})", m_iUserID, m_sDeviceSessionID, m_bIsAway);
                client.SetDetectedAwayStatus(m_iUserID, m_sDeviceSessionID, m_bIsAway);
            }

            private int m_iUserID;
            private string m_sDeviceSessionID;
            private bool m_bIsAway;
        }

        /// <summary>
        /// Asks the presence manager to send its user devices and the user and trunk states again.
        /// </summary>
        internal class ReloadUserAndTrunksAction : PresMgrAction
        {
            public override void ProcessAction(WCFCDSFacadeClient client)
            {
                ClassTrace.TraceInfo("ReloadUserAndTrunksAction", "()");
                client.ReloadUserAndTrunks();
            }
        }

        #region Public Methods

        /// <summary>
        /// Starts the worker thread that sends the queued actions.
        /// </summary>
        static public void Start()
        {
            ClassTrace.TraceInfo("Start", "()");
            lock (ms_cSync)
            {
                if (m_WorkerThread != null && m_WorkerThread.IsAlive)
                    return;
                m_Stop = false;
                m_WorkerThread = new Thread(new ThreadStart(worker));
                m_WorkerThread.Name = "PresMgrAPIManager.Worker";
                m_WorkerThread.IsBackground = true;
                m_WorkerThread.Start();
            }
        }

        /// <summary>
        /// Stops the worker after the action it is sending; actions still queued are not sent.
        /// </summary>
        static public void Stop()
        {
            ClassTrace.TraceInfo("Stop", "()");
            m_Stop = true;
            m_WaitEvent.Set();
        }

        /// <summary>
        /// Asks the presence manager to send the user and trunk information again (done by the worker).
        /// </summary>
        static public void ReloadUserAndTrunks()
        {
            ClassTrace.TraceInfo("ReloadUserAndTrunks", "()");
            AddAction(new ReloadUserAndTrunksAction());
        }

        /// <summary>
        /// Marks the presence manager as down (nothing is sent, queued actions are dropped) or as
        /// running again.
        /// </summary>
        static public void SetPresMgrDown(bool bDown)
        {
            if (m_bPresMgrDown != bDown)
                ClassTrace.TraceInfo("SetPresMgrDown", "({0})", bDown);
            m_bPresMgrDown = bDown;
        }

        /// <summary>
        /// True while the presence manager is marked down.
        /// </summary>
        static public bool IsPresMgrDown
        {
            get { return m_bPresMgrDown; }
        }

        /// <summary>
        /// Adds an action to the FIFO and wakes the worker. Actions given while the presence
        /// manager is down are dropped.
        /// </summary>
        static internal void AddAction(PresMgrAction action)
        {
            if (action == null)
                return;
            if (m_bPresMgrDown)
            {
                ClassTrace.TraceVerbose("AddAction", "presence manager is down, {0} dropped", action.GetType().Name);
                return;
            }
            m_Queue.Enqueue(action);
            m_WaitEvent.Set();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sends the queued actions one after the other until the manager is stopped. Each action
        /// gets its own connection; a failed action is traced and the next one is sent.
        /// </summary>
        private static void worker()
        {
            ClassTrace.TraceInfo("worker", "starting");

            do
            {
                try
                {
                    if (m_Queue.Count == 0 && !m_Stop)
                    {
                        // The timed wait lets the loop see m_Stop even without a Set.
                        m_WaitEvent.WaitOne(100000, false);
                    }

                    while (m_Queue.Count > 0 && !m_Stop)
                    {
                        PresMgrAction oAction = (PresMgrAction)m_Queue.Dequeue();
                        if (m_bPresMgrDown)
                        {
                            ClassTrace.TraceVerbose("worker", "presence manager is down, {0} dropped", oAction.GetType().Name);
                            continue;
                        }
                        Send(oAction);
                    }
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceError("worker", "Error in Queue management: {0}", ex.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(ex);
                }
            } while (!m_Stop);

            ClassTrace.TraceInfo("worker", "stopped");
        }

        private static void Send(PresMgrAction oAction)
        {
            WCFCDSFacadeClient client = null;
            try
            {
                client = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
                oAction.ProcessAction(client);
                client.Close();
            }
            catch (EndpointNotFoundException e)
            {
                // The presence manager is not running (yet): nothing to tell it.
                ClassTrace.TraceWarning("Send", "{0} failed with: {1}", oAction.GetType().Name, e.Message);
                if (client != null) client.Abort();
            }
            catch (Exception e)
            {
                ClassTrace.TraceError("Send", "{0} failed with: {1}", oAction.GetType().Name, e.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(e);
                if (client != null) client.Abort();
            }
        }

        #endregion

        #region Private Declarations

        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.PresenceManager, typeof(PresMgrAPIManager));

        private static readonly object ms_cSync = new object();
        private static readonly System.Collections.Queue m_Queue = System.Collections.Queue.Synchronized(new System.Collections.Queue(100));
        // Needed for reliable coordination with the waiting timeout of the worker
        private static readonly AutoResetEvent m_WaitEvent = new AutoResetEvent(false);
        private static Thread m_WorkerThread;
        private static volatile bool m_Stop;
        private static volatile bool m_bPresMgrDown;

        #endregion
    }
}
