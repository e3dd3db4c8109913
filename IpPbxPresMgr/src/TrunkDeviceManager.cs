using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxCDSSharedServiceLib.CDS;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;

using SWConfigDataSharedLib.Tracing;

using IpPbxPresMgr.SyncManagement;

namespace IpPbxPresMgr
{
    namespace PresentityManagement
    {
        /// <summary>
        /// Process-wide registry with two independent maps behind a private singleton. Configured
        /// trunks from CDS are keyed by port ID. Logged-in trunk devices are keyed by
        /// "portId#sessionId". All access goes through the static methods.
        /// </summary>
        internal class TrunkDeviceManager
        {
            private TrunkDeviceManager()
            {
                m_dLastReadTrunkDeviceList = DateTime.MinValue; // initialize to something guaranteeing a read-out.
                m_RegistredTrunkDevices = new Dictionary<string, TTrunkDevice>();
                m_ConfiguredTrunkDevices = new Dictionary<int, TPresenceConfiguration.TTrunk>();
            }

            static TrunkDeviceManager ms_Singleton = new TrunkDeviceManager();
            private Dictionary<int, TPresenceConfiguration.TTrunk> m_ConfiguredTrunkDevices;  // key is port ID
            private Dictionary<string, TTrunkDevice> m_RegistredTrunkDevices;    // key is session ID

            private DateTime m_dLastReadTrunkDeviceList;
            static STraceInfo ClassTrace = new STraceInfo(TraceModules.trmPresenceManager, typeof(TrunkDeviceManager));

            /// <summary>
            /// There are two locks, so reloading the configuration and logins/logouts do not block
            /// each other. RegisterTrunkDevice takes ms_SyncConf while holding ms_SyncReg, through
            /// GetTrunkByID and IsPresenceActiveOnTrunk. Code holding ms_SyncConf must therefore
            /// never take ms_SyncReg.
            /// </summary>
            static private Object ms_SyncConf = new Object();          
            static private Object ms_SyncReg = new Object();          

            /// <summary>
            /// Makes the configured set equal to lTrunks: unknown IDs are added, known IDs get the
            /// new object, and IDs missing from lTrunks are dropped. Registered devices are left
            /// alone. Example: configured {1,2,3}, input {2,3,4} gives New 1, Removed 1, Same 2,
            /// Count 3. A port ID repeated within lTrunks is counted as same, and the last entry
            /// wins.
            /// </summary>
            public static void InitFromCDS(List<TPresenceConfiguration.TTrunk> lTrunks)
            {            
                lock (ms_SyncConf)
                {
                    int iNew = 0, iDelete = 0, iSame = 0;
                    // The keys are snapshotted before any adds, so trunks added in this call never
                    // appear in the removal list.
                    List<int> lConfiguredTrunkToBeRemove = new List<int>(ms_Singleton.m_ConfiguredTrunkDevices.Keys);
                    foreach (TPresenceConfiguration.TTrunk trunk in lTrunks)
                    {
                        if (false == ms_Singleton.m_ConfiguredTrunkDevices.ContainsKey(trunk.iPortID))
                        {
                            ms_Singleton.m_ConfiguredTrunkDevices.Add(trunk.iPortID, trunk);
                            iNew++;
                        }
                        else  // we trunk with same ID->update config data for this trunk.
                        {
                            iSame++;
                            lConfiguredTrunkToBeRemove.Remove(trunk.iPortID);
                            ms_Singleton.m_ConfiguredTrunkDevices[trunk.iPortID] = trunk;
                        }
                    }

                    foreach (int id in lConfiguredTrunkToBeRemove)
                    {
                        ms_Singleton.m_ConfiguredTrunkDevices.Remove(id);
                        iDelete++;
                    }

                    ClassTrace.TraceInfo("InitFromCDS", "{0} Trunks loaded from CDS (New {1}, Removed {2}, Unchanged or Modified {3}", 
                        ms_Singleton.m_ConfiguredTrunkDevices.Count, iNew, iDelete, iSame);
                }
            }

            /// <summary>
            /// Same port with a different session, or same session on a different port, gives a
            /// distinct key. Example: port 12, session "abc" becomes "12#abc".
            /// </summary>
            public static bool RegisterTrunkDevice(string strDeviceSessionID, int iPortID, string sIpAddress, string sVersion, DateTime dLoginDateUTC)
            {
                ClassTrace.TraceInfo("RegisterTrunkDevice", "({0})", iPortID);

                lock (ms_SyncReg)
                {
                    String sLoginPort = String.Format("{0}#{1}", iPortID, strDeviceSessionID);
                    if (ms_Singleton.m_RegistredTrunkDevices.ContainsKey(sLoginPort))
                    {
                        ClassTrace.TraceWarning("RegisterTrunkDevice", "DeviceInfoID already registered.");
                        return false;
                    }
                    TTrunkDevice trunkDev = new TTrunkDevice();
                    trunkDev.m_iTrunkID = iPortID;
                    trunkDev.m_dLoginTime = dLoginDateUTC;
                    trunkDev.m_sIPAddress = sIpAddress;
                    trunkDev.m_sVersion = sVersion;
                    ms_Singleton.m_RegistredTrunkDevices.Add(sLoginPort, trunkDev);

                    // Recording the read time and sending the full status only happen for ports
                    // present in the CDS configuration.
                    if (null == GetTrunkByID(iPortID)) // it's not a configured trunk
                    {
                        ClassTrace.TraceWarning("RegisterTrunkDevice", "Trunk with ID {0} is not SiteLink Trunk.", iPortID);
                        return false;
                    }
                    ms_Singleton.m_dLastReadTrunkDeviceList = DateTime.UtcNow;
                    SyncMessageManager.RemovePortFromUglyList(iPortID);// if iPortID was in send failed queue, remove it there, we are there now
                    if (true == IsPresenceActiveOnTrunk(iPortID))
                    {
                        ClassTrace.TraceInfo("RegisterTrunkDevice", "Presence is enabled on this trunk. Sending all status information via this trunk.");
                        // This runs while ms_SyncReg is held, so the enqueue must not call back
                        // into registration methods on another thread that waits for it.
                        PresenceManager.GetPresentitiyManager().EnqueueSendAllStatusInformationActions(iPortID);
                    }

                    ClassTrace.TraceInfo("RegisterTrunkDevice", "Added, SubscribeAction Enqueued.");
                    return true;
                }
            }

            /// <summary>
            /// Only logins are dropped. The configured trunks from CDS stay as they are.
            /// </summary>
            public static void UnRegisterAllTrunkDevices()
            {
                lock (ms_SyncReg)
                {
                    ms_Singleton.m_RegistredTrunkDevices.Clear();
                    ms_Singleton.m_dLastReadTrunkDeviceList = DateTime.UtcNow;
                }
            }

            /// <summary>
            /// Uses the same "portId#sessionId" key as RegisterTrunkDevice. Returns null when not
            /// registered, otherwise the stored instance itself.
            /// </summary>
            public static TTrunkDevice GetTrunkDevice(string strDeviceSessionID, int iTrunkID)
            {
                String strDeviceInfoID = String.Format("{0}#{1}", iTrunkID, strDeviceSessionID);

                lock (ms_SyncReg)
                {
                    if (ms_Singleton.m_RegistredTrunkDevices.ContainsKey(strDeviceInfoID))
                        return ms_Singleton.m_RegistredTrunkDevices[strDeviceInfoID];

                    else
                        return null;
                }
            }

            /// <summary>
            /// Returns false when the key is not registered. The read timestamp is updated in
            /// either case.
            /// </summary>
            public static bool UnregisterTrunkDevice(string strDeviceSessionID, int iPortID)
            {
                String strDeviceInfoID = String.Format("{0}#{1}", iPortID, strDeviceSessionID);
                lock (ms_SyncReg)
                {
                    ms_Singleton.m_dLastReadTrunkDeviceList = DateTime.UtcNow;
                    return ms_Singleton.m_RegistredTrunkDevices.Remove(strDeviceInfoID);
                }
            }

            public static TPresenceConfiguration.TTrunk GetTrunkByID(int iPortID)
            {
                lock (ms_SyncConf)
                {
                    if (ms_Singleton.m_ConfiguredTrunkDevices.ContainsKey(iPortID))
                    {
                        return ms_Singleton.m_ConfiguredTrunkDevices[iPortID];
                    }

                    return null;
                }
            }

            /// <summary>
            /// Case-insensitive linear scan via ToLower. If names repeat, the first one in
            /// dictionary order is returned. A null sTrunkName, or a trunk with a null sName,
            /// throws NullReferenceException.
            /// </summary>
            public static TPresenceConfiguration.TTrunk GetTrunkByName(String sTrunkName)
            {
                lock (ms_SyncConf)
                {
                    foreach (TPresenceConfiguration.TTrunk trunk in ms_Singleton.m_ConfiguredTrunkDevices.Values)
                    {
                        if (trunk.sName.ToLower().Equals(sTrunkName.ToLower()))
                            return trunk;
                    }
                    return null;
                }
            }

            /// <summary>
            /// Ports that are not configured report false.
            /// </summary>
            public static bool IsPresenceActiveOnTrunk(int iPortID)
            {
                lock (ms_SyncConf)
                {
                    if (ms_Singleton.m_ConfiguredTrunkDevices.ContainsKey(iPortID))
                    {
                        return ms_Singleton.m_ConfiguredTrunkDevices[iPortID].bUseForPresenceData;
                    }
                    return false;
                }
            }

            public static bool IsBitmapActiveOnTrunk(int iPortID)
            {
                lock (ms_SyncConf)
                {
                    if (ms_Singleton.m_ConfiguredTrunkDevices.ContainsKey(iPortID))
                    {
                        return ms_Singleton.m_ConfiguredTrunkDevices[iPortID].bUseForPresenceData;
                    }
                    return false;
                }
            }

            /// <summary>
            /// trunk was restarted, send out all user information on all AddTrunkDevice actions; to inform remote SAs that they should 
            /// subscribe to statis info on this trunk again
            /// </summary>
            public static void ResendTrunkStates()
            {
                ClassTrace.TraceInfo("ResendTrunkStates", "()");
                lock (ms_SyncReg)
                {
                    foreach (KeyValuePair<string, TTrunkDevice> trunk in ms_Singleton.m_RegistredTrunkDevices)
                    {
                        // TTrunkDevice keeps only the port, so the session ID is recovered from
                        // the registration key.
                        if (trunk.Key.Contains('#'))
                        {
                            String strSessionID = trunk.Key.Split('#')[1];
                            ClassTrace.TraceVerbose("ResendTrunkStates", "SessionID ({0}) / PortID ({1})", strSessionID, trunk.Value.m_iTrunkID);
                            SyncMessageManager.AddAction(new AddTrunkDeviceToCDSAction(strSessionID, trunk.Value));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// a notify trigger that determines the time to send notify to subscribing devices (RFC3842). This needs a bit of explanation:
        /// whenever a new user status arrives, the corresponding status in all subscribers has to be updated. Now it could be the case
        /// that a device is subscribed with an appropriate expiration time in the future. Until the expiration time the device is assumed
        /// to know the user state and no sipping notify message is sent to update the user state. If the state changes later on the 
        /// only way for the phone to get informed would be the expiration of the subscription - an event that rather be scheduled in the
        /// future. Thus sending every state change to the subscribing device immediately is no good. A NotifyTrigger instead is created.
        /// The trigger is expiring at the expiration time given to the device. This makes sure that user state will be sent to subscribers
        /// no later than needed.
        /// </summary>
        internal class NotifyTimer
        {
            /// <summary>
            /// Mirrors whether m_NotifyTimer is started. The timer is started and stopped only
            /// through StartNotifyTimer and StopNotifyTimer, which keep this flag in step.
            /// </summary>
            private bool m_bIsNotifyTimerRunning;
            private int m_SiteId;    // for trace purpose only

            private System.Timers.Timer m_NotifyTimer;

            private List<NotifyTrigger> m_lNotifyTriggers;

            static STraceInfo ClassTrace = new STraceInfo(TraceModules.trmPresenceManager, typeof(NotifyTimer));

            public NotifyTimer(int siteId)
            {
                m_lNotifyTriggers = new List<NotifyTrigger>();

                // timer for notify triggers
                m_SiteId = siteId;
                m_NotifyTimer = new System.Timers.Timer();
                m_NotifyTimer.Interval = 10.0;
                // One-shot timer: each elapse fires once. StartNotifyTimer then re-arms it for the
                // next trigger, replacing the initial 10 ms interval every time.
                m_NotifyTimer.AutoReset = false;
                m_NotifyTimer.Elapsed += new System.Timers.ElapsedEventHandler(m_NotifyTimer_Elapsed);
                m_bIsNotifyTimerRunning = false;
            }

            public void AddTrigger(NotifyTrigger nTrigger)
            {
                // MinValue, MaxValue and past dates are rejected, so a subscription without a
                // finite future expiry gets no trigger. The comparison is with UtcNow, so
                // expiration dates must be UTC.
                if (nTrigger.m_dExpirationDate != DateTime.MinValue && nTrigger.m_dExpirationDate != DateTime.MaxValue && nTrigger.m_dExpirationDate > DateTime.UtcNow)
                {
                    lock (m_lNotifyTriggers)
                    {
                        // Contains uses Equals(NotifyTrigger), meaning the same context and the
                        // same expiry. A trigger for the same user with a different expiry is
                        // still added.
                        if (!m_lNotifyTriggers.Contains(nTrigger))
                        {
                            // don't add triggers for user who are already in the queue
                            // this would lead to sending the notify much to often, because the queue handling is going
                            // to remove already sent triggers for this user from the queue

                            // if the timer is running stop it as we will add the trigger to the queue which has to be resorted
                            // we must also avoid that the NotifyTriggerTimer gets reestablished while we are adding the current trigger
                            StopNotifyTimer();

                            m_lNotifyTriggers.Add(nTrigger);
                            if (ClassTrace.TraceSwitch.TraceInfo)
                            {
                                ClassTrace.TraceInfo("AddTrigger", "{0} ({1}) / {2}", nTrigger.m_cPresentitiyContext.Name, nTrigger.m_cPresentitiyContext.UserID, nTrigger.m_dExpirationDate);
                            }
                            // Sorting by expiry keeps the earliest trigger at index 0. Both
                            // StartNotifyTimer and the elapsed loop depend on that. List.Sort does
                            // not keep the order of equal expiries.
                            m_lNotifyTriggers.Sort();

                            //Trace sorted list of notifytriggers
                            if (ClassTrace.TraceSwitch.TraceVerbose)
                            {
                                StringBuilder strbuild = new StringBuilder();
                                strbuild.Append("Sorted list of NotifyTriggers for Site ");
                                strbuild.Append(m_SiteId.ToString());
                                strbuild.Append(" \n");
                                strbuild.Append("=======================================================================\n");
                                foreach (NotifyTrigger nTriggerr in m_lNotifyTriggers)
                                {
                                    strbuild.Append(nTriggerr.m_cPresentitiyContext.Name);
                                    strbuild.Append(" (");
                                    strbuild.Append(nTriggerr.m_cPresentitiyContext.UserID);
                                    strbuild.Append(") / ");
                                    strbuild.Append(nTriggerr.m_dExpirationDate.ToString());
                                    strbuild.Append("\n");
                                }
                                strbuild.Append("=======================================================================");
                                ClassTrace.TraceVerbose("AddTrigger", strbuild.ToString());
                            }
                        }

                        // start the timer again which now should be set to the next in line trigger
                        StartNotifyTimer();
                    }
                }
                else
                {
                    ClassTrace.TraceError("AddTrigger", "Trigger ignored - Invalid expiration date {0} / user {1} ({2})", nTrigger.m_dExpirationDate, nTrigger.m_cPresentitiyContext.Name, nTrigger.m_cPresentitiyContext.UserID);
                }
            }

            public void RemoveTrigger(NotifyTrigger nTrigger)
            {
                if (ClassTrace.TraceSwitch.TraceInfo)
                {
                    ClassTrace.TraceInfo("RemoveTrigger", "User {0} ({1}) / {2}", nTrigger.m_cPresentitiyContext.Name, nTrigger.m_cPresentitiyContext.UserID, nTrigger.m_dExpirationDate);
                }
                StopNotifyTimer();
                lock (m_lNotifyTriggers)
                {
                    // Removes the first trigger equal by context and expiry. Nothing changes if
                    // there is none.
                    m_lNotifyTriggers.Remove(nTrigger);
                }
            }

            private void m_NotifyTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
            {
                NotifyTimerElapsed(false);
            }

            /// <summary>
            /// forced is true only when StartNotifyTimer finds the head already due and calls this
            /// directly. It only affects tracing.
            /// </summary>
            private void NotifyTimerElapsed(bool forced)
            {
                m_bIsNotifyTimerRunning = false;
                if (m_lNotifyTriggers.Count > 0)
                {
                    int iNotifyTriggerElapsedNum = 0;
                    lock (m_lNotifyTriggers)
                    {
                        // The scan stops at the first future trigger, which is valid only because
                        // the list is kept sorted.
                        for (int i = 0; i < m_lNotifyTriggers.Count; i++)
                        {
                            // if triggerdate <= currentdate -> notification necessary
                            if (m_lNotifyTriggers[i].m_dExpirationDate <= DateTime.UtcNow)
                            {
                                m_lNotifyTriggers[i].m_cPresentitiyContext.EnqueueNotify(false);
                                iNotifyTriggerElapsedNum++;
                                if (ClassTrace.TraceSwitch.TraceInfo)
                                {
                                    ClassTrace.TraceInfo("NotifyTimerElapsed", "Notify enqueued for {0} ({1}) / Forced: {2}", m_lNotifyTriggers[i].m_cPresentitiyContext.Name, m_lNotifyTriggers[i].m_cPresentitiyContext.UserID, forced);
                                }
                            }
                            else
                            {
                                // all further triggers have to be in the future, so we can save the iteration
                                break;
                            }
                        }
                        // Removes as many head entries as were enqueued above. RemoveTrigger takes
                        // the same lock again, which Monitor allows on the same thread.
                        for (int i = 0; i < iNotifyTriggerElapsedNum; i++)
                        {
                            /*
                             * Just to be sure: m_lNotifyTriggers[0] does not have to be the NotifyTrigger 
                             * got us to this point in the iteration above, because AddTrigger() can add a 
                             * NotifyTrigger to the m_lNotifyTriggers-List while this iteration is in progress
                             */
                            if (m_lNotifyTriggers.Count > 0)
                            {
                                RemoveTrigger(m_lNotifyTriggers[0]);
                            }
                        }
                        // Re-arms for the new head. If that head is already due, StartNotifyTimer
                        // calls back into NotifyTimerElapsed on this same thread.
                        StartNotifyTimer();
                    }
                }
                else
                {
                    ClassTrace.TraceError("NotifyTimerElapsed", "NotifyTimer elapsed but no NotifyTrigger could be found -> Timer stopped!");
                }
            }

            private void StartNotifyTimer()
            {
                if (m_lNotifyTriggers.Count > 0)
                {
                    if (!m_bIsNotifyTimerRunning)
                    {
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                        {
                            ClassTrace.TraceVerbose("StartNotifyTimer", "Remaning Trigger in Queue: " + m_lNotifyTriggers.Count.ToString());
                        }

                        TimeSpan temp = new TimeSpan(0);

                        if (m_lNotifyTriggers[0].m_dExpirationDate <= DateTime.UtcNow)
                        {
                            // if the first notify trigger in the queue is has already elapsed, it has to be sent immediately -> call NotifyTimerElapsed
                            this.NotifyTimerElapsed(true);
                            return;
                        }
                        // Example: head due in 30 s gives an interval of 35000 ms. The Math.Min
                        // cap keeps the interval at or below Int32.MaxValue ms (about 24.8 days),
                        // since Timer.Interval rejects larger values.
                        temp = m_lNotifyTriggers[0].m_dExpirationDate - DateTime.UtcNow;

                        // if you tell the timer to start with an interval that is sufficient to serve the corressponding trigger BUT NOT EXACTLY THEN
                        // it will do another round further in the future
                        // so TIME OUT TIME1, NEXT ROUND TIME2 after TIMEROUT TIME1, next ROUND TIME3 after TIMEROUT TIME2 --> WRONG!!!
                        // TIME OUT TIME1, NEXT ROUND TIME2 after TIMEROUT TIME1 --> EXCPECTED!!!
                        // so add some safe margin to the time to next round
                        m_NotifyTimer.Interval = Math.Min(Int32.MaxValue, temp.TotalMilliseconds + 5000);
                        if (ClassTrace.TraceSwitch.TraceVerbose)
                        {
                            ClassTrace.TraceVerbose("StartNotifyTimer", "New Timer Interval " + m_NotifyTimer.Interval.ToString() + "ms");
                        }
                        m_NotifyTimer.Start();
                        m_bIsNotifyTimerRunning = true;
                    }
                    else
                    {
                        ClassTrace.TraceInfo("StartNotifyTimer", "NotifyTimer is already running -> This can happen, thats life!");
                    }
                }
                else
                {
                    ClassTrace.TraceInfo("StartNotifyTimer", "NotifyTrigger list is empty -> Timer not needed anymore!");
                }

            }

            /// <summary>
            /// Does nothing unless the flag says the timer was started.
            /// </summary>
            public void StopNotifyTimer()
            {
                if (m_bIsNotifyTimerRunning)
                {
                    m_NotifyTimer.Stop();
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        ClassTrace.TraceVerbose("StopNotifyTimer", "NotifyTimer stopped successfully");
                    }
                    m_bIsNotifyTimerRunning = false;
                }
            }

            public void Clear()
            {
                StopNotifyTimer();
                lock (m_lNotifyTriggers)
                {
                    m_lNotifyTriggers.Clear();
                }
            }
        }

        /// <summary>
        /// Ordering uses the expiry only, while equality uses context plus expiry. CompareTo throws
        /// ArgumentException for null or any other type.
        /// </summary>
        class NotifyTrigger : IComparable, System.IEquatable<NotifyTrigger>
        {
            public System.DateTime m_dExpirationDate;
            public PresentitiyContext m_cPresentitiyContext;

            public NotifyTrigger(System.DateTime dExpirationDate, PresentitiyContext cPresentitiyContext)
            {
                this.m_dExpirationDate = dExpirationDate;
                this.m_cPresentitiyContext = cPresentitiyContext;
            }

            public int CompareTo(object obj)
            {
                if (obj is NotifyTrigger)
                {
                    NotifyTrigger c = (NotifyTrigger)obj;
                    return this.m_dExpirationDate.CompareTo(c.m_dExpirationDate);
                }

                throw new ArgumentException("Object is not a NotifyTrigger");
            }

            /// <summary>
            /// other must not be null. The contexts are compared with PresentitiyContext.Equals.
            /// </summary>
            public bool Equals(NotifyTrigger other)
            {
                // a trigger is said to be equal to another trigger if and only if:
                // the m_cPresentitiyContext point to the same reference
                // and
                // the m_dExpirationDate are equal
                if ((this.m_cPresentitiyContext.Equals(other.m_cPresentitiyContext)) && (this.m_dExpirationDate.Equals(other.m_dExpirationDate)))
                    return true;

                return false;
            }
        }

        //
        // we want to keep an XML representation of the presentity object and we can do that using
        // a special XML Serializer class. This class helps by helping with the creation of the
        // special XML attributed added to attributes ( <ElementName> -- </ElementName>)
        // so for instance setting properties helps string the string value out of the XML document
        // and places it into the PD-id of the object.
        //
        // The members of the class for instance are bound to elements of the XML document by creating.

        [System.Xml.Serialization.XmlRoot("ElementName=PD,Namespace=PD")]
        public class PresenceDoc
        {
            [System.Xml.Serialization.XmlElement()]
            public String SipRealm;
            [System.Xml.Serialization.XmlElement()]
            public Int32 UserID;
            [System.Xml.Serialization.XmlElement()]
            public String UserName;
            [System.Xml.Serialization.XmlElement("ElementName=DD")]
            public String DummyData;

            public PresenceDoc()
            {
            }

            //
            // create a PresenceDoc object with the state values provided in input
            //
            internal static PresenceDoc Create(String Realm, Int32 UserID, String Name)
            {
                PresenceDoc State = new PresenceDoc();

                State.SipRealm = Realm;
                State.UserID = UserID;
                State.UserName = Name;

                // Example: Name "ab" gives the line "ab,ab,ab,ab,ab". The loop below appends it 20
                // times, each followed by Environment.NewLine.
                String Entry = String.Format("{0},{0},{0},{0},{0}", Name);
                // 500 is only the initial capacity. The builder grows for longer names.
                StringBuilder Data = new StringBuilder(500);

                for (int i = 0; i < 20; i++)
                {
                    Data.AppendLine(Entry);
                }
                State.DummyData = Data.ToString();

                return State;
            }
            //
            // the following method serializes the state to XML 
            // returning a string of XML representing the state as a result
            //
            internal String Serialize()
            {
                StringBuilder Xml = new StringBuilder(1000);
                // An XmlWriter over a StringBuilder declares utf-16 in the XML declaration. Close
                // flushes buffered output; reading Xml before that could return incomplete text.
                System.Xml.XmlWriter Writer = System.Xml.XmlWriter.Create(Xml);
                ms_Serializer.Serialize(Writer, this);
                Writer.Close();
                return Xml.ToString();
            }

            /// <summary>
            /// Built once per type, because constructing an XmlSerializer generates serialization
            /// code, which is costly to repeat on every call.
            /// </summary>
            static System.Xml.Serialization.XmlSerializer ms_Serializer = new System.Xml.Serialization.XmlSerializer(typeof(PresenceDoc));
        }
    }
}
