/*
 * Runs a process-wide push notification hub for WebSocket clients. One singleton keeps a
 * concurrent map of subscriptions and a queue of notify actions. The static Notify* methods wrap a
 * change in an action and queue it; worker threads started by Start drain the queue and call each
 * action's ProcessAction, which finds its targets through the GetSubscriptionListBy* methods. Each
 * PushNotificationSubscription is a per-session WCF object: its first inbound frame checks the
 * access token from the URL, registers it with the hub and answers with a success event. A failed
 * send or a close removes the subscription and closes its socket.
 */
using IpPbx.Web.Controller;
using IpPbx.Web.Controller.Info;
using IpPbx.Web.Model.Events;
using IpPbxSrvRCW;
using Newtonsoft.Json;
using SWConfigDataSharedLib.Config;
using SPerformanceCounterManager = LanvaNex.Config.SPerformanceCounterManager;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.Security;
using RenviLix.WebSockets.NotifyActions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Net.WebSockets;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using System.Threading;
using System.Web;

namespace RenviLix.WebSockets
{
    public class PushNotificationEndpoint
    {
        /// <summary>
        /// Created at type initialisation. Every static entry point goes through this one instance
        /// and its queue, map and counters.
        /// </summary>
        private static PushNotificationEndpoint singleton = new PushNotificationEndpoint();

        /// <summary>
        /// Keyed by each subscription's Guid Id. It holds only subscriptions that passed
        /// authentication in Receive.
        /// </summary>
        private ConcurrentDictionary<Guid, PushNotificationSubscription> subscriptionList = new ConcurrentDictionary<Guid, PushNotificationSubscription>();
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.PushNotificationService, typeof(PushNotificationEndpoint));
        /// <summary>
        /// Shared by all workers. AddNotifyAction and Stop call Set, and because this is an
        /// AutoResetEvent, each Set releases at most one waiting worker.
        /// </summary>
        protected AutoResetEvent m_WaitEvent = null;
        private List<Thread> m_WorkerThreads;
        /// <summary>
        /// Set by Stop. Workers test it only at the end of each loop pass, after draining the
        /// queue.
        /// </summary>
        private bool m_Stop = false;
        /// <summary>
        /// Whichever worker dequeues an action processes it. With more than one worker, two actions
        /// can run at the same time and finish out of order.
        /// </summary>
        private ConcurrentQueue<PushbackNotifyAction> pushbackNotifyQueue = new ConcurrentQueue<PushbackNotifyAction>();

        /// <summary>
        /// Performance counters from the shared manager. Every use below checks for null, so the
        /// hub also runs without them.
        /// </summary>
        private PerformanceCounter subscriptionCount;
        private PerformanceCounter pendingNotifiesCount;
        internal PerformanceCounter notifiesPerSecondCount;
        internal PerformanceCounter averageQueueDurationCount;
        internal PerformanceCounter averageQueueDurationBase;
        private PushNotificationEndpoint()
        {
            m_Stop = false;
            m_WaitEvent = new AutoResetEvent(false);
            m_WorkerThreads = new List<Thread>();
            
            subscriptionCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.WebSocketClients);
            pendingNotifiesCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.Pending_PushNotifications);
            notifiesPerSecondCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.PushNotifications_persec);
            averageQueueDurationCount = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.Average_Notification_Queue_Duraction_ms);
            averageQueueDurationBase = SPerformanceCounterManager.CreatePerformanceCounter(SPerformanceCounterManager.CounterName.Average_Notification_Queue_Duraction_ms_base);
        }

        /// <summary>
        /// The worker count is ProcessorCount / 4 with a minimum of 1, replaced by the
        /// UserNotificationThreads setting when that is positive. Example: 8 processors give 2
        /// workers, 2 processors give 0 and then 1, and a setting of 6 gives 6. Each call adds that
        /// many new threads to m_WorkerThreads.
        /// </summary>
        private void _Start()
        {
            m_Stop = false;
            int threadsCount = Environment.ProcessorCount / 4;
            if (threadsCount <= 0)
                threadsCount = 1;
            
            if (Properties.Settings.Default.UserNotificationThreads > 0)
            {
                threadsCount = Properties.Settings.Default.UserNotificationThreads;
            }
            for (int i = 0; i < threadsCount; i++)
            {
                // New threads are foreground by default, so they keep the process alive until Stop
                // lets them leave their loop.
                Thread t = new Thread(worker);
                t.Name = "WCFPhoneNotifyManager.Worker" + i.ToString();
                t.Start();
                m_WorkerThreads.Add(t);
            }

            if (pendingNotifiesCount != null)
                pendingNotifiesCount.RawValue = 0;
            ClassTrace.Trace("Start", "Started with {0} threads. (ProcessorCount {1}, Configured UserNotificationThreads: {2})", threadsCount, Environment.ProcessorCount, Properties.Settings.Default.UserNotificationThreads);
        }

        public static void Start()
        {
            ClassTrace.Trace("Start", "Starting...");
            singleton._Start();
        } // Start

        /// <summary>
        /// Only signals: it sets m_Stop and wakes one worker, and does not wait for the threads to
        /// end. The other workers wake from the Set that each exiting worker makes, or from their
        /// 100 s wait timeout. They then see m_Stop once the queue is empty.
        /// </summary>
        public static void Stop()
        {
            ClassTrace.Trace("Stop", "Stopping");
            if (singleton != null)
            {
                singleton.m_Stop = true;
                if (singleton.m_WaitEvent != null)
                {
                    singleton.m_WaitEvent.Set();
                }
            }
            ClassTrace.Trace("Stop", "Stop");
        }

        /// <summary>
        /// Queues the action first and then signals, so a worker woken by Set finds the action
        /// already there. Null actions are ignored. This runs on the caller's thread, reached from
        /// the Notify* methods.
        /// </summary>
        private void AddNotifyAction(PushbackNotifyAction action)
        {
            if (action != null)
            {
                pushbackNotifyQueue.Enqueue(action);
                if (pendingNotifiesCount != null)
                {
                    pendingNotifiesCount.Increment();
                }
                ClassTrace.TraceInfo("AddNotifyAction", "({0}) done", action);
                m_WaitEvent.Set();
            }
        }

        /// <summary>
        /// When the queue looks empty, the worker waits for a signal or for up to 100 000 ms. It
        /// then drains every action it can dequeue before it checks m_Stop again, so a stop takes
        /// effect only once the queue is empty.
        /// </summary>
        private void worker()
        {
            do 
            { 
                try
                {
                    PushbackNotifyAction action = null;
                    if(!pushbackNotifyQueue.TryPeek(out action))
                    {
                        m_WaitEvent.Reset();
                        m_WaitEvent.WaitOne(100000, false);
                    }
                    // The average-duration counters are reset on each pass, so they cover only the
                    // actions handled since a worker last woke.
                    if(averageQueueDurationCount != null)
                    {
                        averageQueueDurationCount.RawValue = 0;
                    }
                    if(averageQueueDurationBase != null)
                    {
                        averageQueueDurationBase.RawValue = 0;
                    }
                    while(pushbackNotifyQueue.TryDequeue(out action))
                    {
                        try
                        {
                            // enqueueTime is stopped after ProcessAction, so the logged and
                            // counted queue duration includes the action's own processing time,
                            // not only its wait in the queue.
                            action.ProcessAction(this);
                            action.enqueueTime.Stop();
                            if(pendingNotifiesCount != null)
                            {
                                ClassTrace.TraceInfo("worker", "Action done: {0}, Pending actions: {1}, Queue Duration: {2}", action, pendingNotifiesCount.RawValue, action.enqueueTime.ElapsedMilliseconds);
                            }
                            else
                            {
                                ClassTrace.TraceInfo("worker", "Action done: {0}, Pending actions: {1}, Queue Duration: {2}", action, "unknown", action.enqueueTime.ElapsedMilliseconds);
                            }
                            if(averageQueueDurationCount != null)
                            {
                                averageQueueDurationCount.IncrementBy(action.enqueueTime.ElapsedMilliseconds);
                            }
                            if(averageQueueDurationBase != null)
                            {
                                averageQueueDurationBase.Increment();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failing action is logged and dropped. It is not re-queued, and the
                            // loop moves on to the next action.
                            ClassTrace.TraceError("worker", "Dequeue and process failed: {0}", ex.Message);
                            ClassTrace.TraceException(ex);
                        }

                        // Decremented whether the action succeeded or threw, so the pending count
                        // stays in step with the queue.
                        if(pendingNotifiesCount != null)
                        {
                            pendingNotifiesCount.Decrement();
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors outside a single action are logged and the outer loop goes on, so an
                    // exception does not end the worker thread.
                    ClassTrace.TraceError("worker", "Error in Queue management: {0}", ex.Message);
                    if (ClassTrace.TraceSwitch.TraceVerbose)
                    {
                        ClassTrace.TraceException(ex);
                    }
                }
            } while (!m_Stop);
            // Passes the stop signal on. One Set of an AutoResetEvent wakes one worker, so each
            // exiting worker sets it again to wake the next.
            m_WaitEvent.Set();
            ClassTrace.TraceInfo("worker", "stopped");
        }

        /// <summary>
        /// TryAdd returns false for an Id already present, so the client count rises only on a real
        /// insert.
        /// </summary>
        internal static void AddSubscription(PushNotificationSubscription subscription)
        {
            if (singleton != null)
            {
                if (singleton.subscriptionList.TryAdd(subscription.Id, subscription))
                {
                    singleton.subscriptionCount?.Increment();
                }
            }
        }

        /// <summary>
        /// The count drops only when this call actually removed the entry. Repeated calls from
        /// Channel_Closed, a Close frame or a failed send therefore lower it once. The connection
        /// is closed on every call.
        /// </summary>
        internal static void DeleteSubscription(PushNotificationSubscription subscription)
        {
            if (singleton != null)
            {
                PushNotificationSubscription s;
                if (singleton.subscriptionList.TryRemove(subscription.Id, out s))
                    singleton.subscriptionCount?.Decrement();

                subscription.CloseConnection("Unsubscribe");
            }
        }
        /// <summary>
        /// Returns a snapshot list of subscriptions whose LocationId matches, or an empty list if
        /// none match. ToList copies the matches, and enumerating a ConcurrentDictionary takes no
        /// lock, so adds and removes can run alongside.
        /// </summary>
        internal List<PushNotificationSubscription> GetSubscriptionListByLocation(int locationId)
        {
            if (singleton != null)
            {
                return singleton.subscriptionList.Where(x => x.Value.LocationId == locationId).Select(x => x.Value).ToList();
            }
            return (new List<PushNotificationSubscription>(0));
        }
        /// <summary>
        /// The same filter on FeatureProfileId. Both profile ids stay 0 until LoadProfileIds runs
        /// after registration.
        /// </summary>
        internal List<PushNotificationSubscription> GetSubscriptionListByFeatureProfile(int featureProfileId)
        {
            if (singleton != null)
            {
                return singleton.subscriptionList.Where(x => x.Value.FeatureProfileId == featureProfileId).Select(x => x.Value).ToList();
            }
            return new List<PushNotificationSubscription>();
        }
        /// <summary>
        /// Matches on UserId from the principal. Subscriptions enter the map only after a principal
        /// is set, so none in it report the null-principal value 0.
        /// </summary>
        internal List<PushNotificationSubscription> GetSubscriptionListByUser(int userId)
        {
            if (singleton != null)
            {
                return singleton.subscriptionList.Where(x => x.Value.UserId == userId).Select(x => x.Value).ToList();
            }
            return (new List<PushNotificationSubscription>(0));
        }

        /// <summary>
        /// Each Notify* method wraps its argument in an action and queues it. The action's
        /// constructor runs here on the caller's thread, and its ProcessAction runs later on a
        /// worker.
        /// </summary>
        internal static void NotifyLocationChanged(TLocation locationConfig)
        {
            if (singleton != null)
            {
                singleton.AddNotifyAction(new LocationNotifyAction(locationConfig));
            }
        }

        internal static void NotifyUserLocationChanged(int userId)
        {
            if (singleton != null)
            {
                singleton.AddNotifyAction(new UserLocationNotifyAction(userId));
            }
        }
        internal static void NotifyFeatureProfileChanged(int featureProfileId)
        {
            if (singleton != null)
            {
                singleton.AddNotifyAction(new FeatureProfileNotifyAction(featureProfileId));
            }
        }

        internal static void NotifyUserFeatureProfileChanged(int userId)
        {
            if (singleton != null)
            {
                singleton.AddNotifyAction(new UserFeatureProfileNotifyAction(userId));
            }
        }

        /// <summary>
        /// The forwarding configuration object is handed to the action as given.
        /// </summary>
        internal static void NotifyForwardingConfigChanged(TForwardingConfig forwardingConfig)
        {
            if(singleton != null)
            {
                singleton.AddNotifyAction(new ForwardingConfigurationNotifyAction(forwardingConfig));
            }
        }

        internal static void NotifyFunctionalPermissionListChanged(int userId)
        {
            if(singleton != null)
            {
                singleton.AddNotifyAction(new PermissionsNotifyAction(userId));
            }
        }

        /// <summary>
        /// Passes only the user id to the action.
        /// </summary>
        internal static void NotifyUserPresenceConfigurationChanged(int userId)
        {
            if(singleton != null)
            {
                singleton.AddNotifyAction(new PresenceConfigurationNotifyAction(userId));
            }
        }

        /// <summary>
        /// Passes the given configuration along with the user id.
        /// </summary>
        internal static void NotifyUserPresenceConfigurationChanged(int userId, IpPbx.Web.Model.PresenceConfiguration config)
        {
            if(singleton != null)
            {
                singleton.AddNotifyAction(new PresenceConfigurationNotifyAction(userId, config));
            }
        }

        internal static void NotifyCtiConfigurationChanged(int userId)
        {
            if (singleton != null)
            {
                singleton.AddNotifyAction(new CtiConfigurationNotifyAction(userId));
            }
        }

        /// <summary>
        /// Sends the configuration object supplied by the caller.
        /// </summary>
        internal static void NotifyCallConfiguration(int userId, IpPbx.Web.Model.CallConfiguration callConfiguration)
        {
            if(singleton != null)
            {
                singleton.AddNotifyAction(new CallConfigurationNotifyAction(userId, callConfiguration));
            }
        }
        
        /// <summary>
        /// Uses the loading constructor, so the call configuration is read from the data adapter
        /// here on the caller's thread, before the action is queued.
        /// </summary>
        internal static void NotifyCallConfiguration(int userId)
        {
            if(singleton != null)
            {
                singleton.AddNotifyAction(new CallConfigurationNotifyAction(userId));
            }
        }

        internal static void NotifyGroups(int userId)
        {
            if(singleton != null)
            {
                singleton.AddNotifyAction(new GroupListNotifyAction(userId));
            }
        }

        internal static void NotifyNumbers(int userId)
        {
            if(singleton != null)
            {
                singleton.AddNotifyAction(new NumberNotifyAction(userId));
            }
        }
    }

    /// <summary>
    /// PerSession gives each WCF session its own instance, so one object stands for one WebSocket
    /// connection. ConcurrencyMode.Multiple lets calls into the same instance overlap, which is why
    /// first-frame setup is guarded by syncLock.
    /// </summary>
    [ServiceBehavior(IncludeExceptionDetailInFaults = false, ConcurrencyMode = ConcurrencyMode.Multiple,
        InstanceContextMode = InstanceContextMode.PerSession, MaxItemsInObjectGraph = Int32.MaxValue)]
    public class PushNotificationSubscription : IPushNotification
    {
        /// <summary>
        /// Sent as its ToString() text in the Event field of each pushed message.
        /// </summary>
        internal enum EventName
        {
            SubscriptionSucceeded,
            ChangeNotification
        }
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.PushNotificationService, typeof(PushNotificationSubscription));

        /// <summary>
        /// Serialises the first-frame authentication, so two concurrent Receive calls cannot both
        /// register the subscription.
        /// </summary>
        private System.Threading.ReaderWriterLockSlim syncLock;
        /// <summary>
        /// Set by the first Receive call. Until then CloseConnection does nothing, and a Close
        /// frame is not handled as one.
        /// </summary>
        private WebSocketContext context;
        private IPushNotificationCallback callback;
        private SPrincipal principal;
        /// <summary>
        /// Generated in the constructor and used as this subscription's key in the endpoint's map.
        /// </summary>
        internal Guid Id { get; private set; }

        /// <summary>
        /// Filled by LoadProfileIds after authentication and read by the endpoint's location and
        /// feature-profile lookups.
        /// </summary>
        internal int LocationId { get; set; }
        internal int FeatureProfileId { get; set; }
        /// <summary>
        /// Returns 0 while no principal is set, that is, before authentication succeeds.
        /// </summary>
        internal int UserId
        {
            get
            {
                if (principal == null)
                    return 0;
                else
                    return principal.GetIpPbxUserID();
            }
        }

        /// <summary>
        /// Must run inside a WCF operation. It reads OperationContext.Current to take the callback
        /// channel used for every send and to hook the channel's Closed event.
        /// </summary>
        public PushNotificationSubscription()
        {
            Id = Guid.NewGuid();
            this.principal = null;
            syncLock = new ReaderWriterLockSlim();
            ClassTrace.Trace("PushNotificationSubscription", "()");
            callback = OperationContext.Current.GetCallbackChannel<IPushNotificationCallback>();
            OperationContext.Current.Channel.Closed += Channel_Closed;
        }

        /// <summary>
        /// Removes and closes the subscription when the session's channel closes.
        /// </summary>
        private void Channel_Closed(object sender, EventArgs e)
        {
            ClassTrace.Trace("Channel_Closed", "Close received");
            PushNotificationEndpoint.DeleteSubscription(this);
        }

        /// <summary>
        /// Chooses the close call by socket state. Connecting or Open starts a full close
        /// handshake, and CloseReceived answers the client's close with CloseOutputAsync. None,
        /// CloseSent, Closed and Aborted need nothing. The returned tasks are not awaited, so only
        /// exceptions thrown synchronously reach the catch.
        /// </summary>
        public void CloseConnection(string reason)
        {
            try
            {
                if (context == null) return;
                if (context.WebSocket == null) return;

                switch (context.WebSocket.State)
                {
                    case WebSocketState.Connecting:
                    case WebSocketState.Open:
                        context.WebSocket.CloseAsync(WebSocketCloseStatus.NormalClosure, reason, CancellationToken.None);
                        break;
                    case WebSocketState.CloseReceived:
                        context.WebSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, reason, CancellationToken.None);
                        break;
                    default:
                        break;//nothing todo
                }
            }catch(Exception e)
            {
                ClassTrace.TraceError("CloseConnection", "UserId: {0}, Reason: {1} failed with {2}", UserId, reason, e.Message);
                ClassTrace.TraceException(e);
            }
        }

        /// <summary>
        /// Handles every inbound frame. A Close frame after setup removes the subscription. The
        /// first other frame authenticates and registers the session. Later frames, once a
        /// principal is set, do nothing further.
        /// </summary>
        public void Receive(Message message)
        {
            if (message == null)
                throw new ArgumentNullException("message");

            // The WebSocket property attached by WCF gives the frame type and, on first use, the
            // WebSocketContext.
            WebSocketMessageProperty prop = (WebSocketMessageProperty)message.Properties["WebSocketMessageProperty"];
            ClassTrace.Trace("Receive", "MessageType: {0}", prop.MessageType.ToString());

            if (context != null && prop.MessageType == WebSocketMessageType.Close)
            {
                ClassTrace.Trace("Receive", "Close received");
                PushNotificationEndpoint.DeleteSubscription(this);
                return;
            }
            // Double-checked. The unlocked test skips the lock for sessions already authenticated,
            // and the test inside the write lock lets only one of several concurrent first frames
            // do the setup.
            if (principal == null)
            {
                syncLock.EnterWriteLock();
                try
                {
                    if (principal == null)
                    {
                        context = prop.WebSocketContext;
                        // The token comes from the accessToken query parameter of the upgrade
                        // request, and NameValueCollection returns null when that parameter is
                        // missing. The body is decoded, but only the query supplies the token.
                        NameValueCollection qs = HttpUtility.ParseQueryString(context.RequestUri.Query);
                        string body = string.Empty;
                        string token = string.Empty;
                        if (!message.IsEmpty)
                        {
                            var bytes = message.GetBody<byte[]>();
                            body = Encoding.UTF8.GetString(bytes);
                        }
                        token = qs["accessToken"];

                        // On failure the socket is closed with the exception message as the
                        // reason, and principal stays null, so the subscription is never added to
                        // the map.
                        try
                        {
                            principal = SLoginManager.VerifyJasonWebTokenAndGetPrincipal(token);
                        }
                        catch (Exception ex)
                        {
                            ClassTrace.TraceWarning("Receive", "Authentication failed: {0}", ex.Message);
                            ClassTrace.TraceException(ex);
                            CloseConnection(ex.Message);
                            return;
                        }

                        //Route notifies to this session
                        PushNotificationEndpoint.AddSubscription(this);
                        
                        // Runs after registration, so for a moment the subscription is in the map
                        // with LocationId and FeatureProfileId still 0. In that window it misses
                        // location or feature-profile notifications for its real ids.
                        LoadProfileIds();
                        SubscriptionResult data = new SubscriptionResult();
                        data.Message = "Subscription succeeded";
                        data.UserId = principal.GetIpPbxUserID();
                        data.Succeeded = true;
                        // Confirms to the client with a SubscriptionSucceeded event carrying the
                        // user id.
                        SendCallbackMessage(EventName.SubscriptionSucceeded, data);
                    }
                }
                finally
                {
                    syncLock.ExitWriteLock();
                }
            }
        }

        /// <summary>
        /// Reads the user's location and feature profile ids once; nothing in this class refreshes
        /// them afterwards.
        /// </summary>
        private void LoadProfileIds()
        {
            UserProfileInfo info = new MobileClientDataAdapter().GetUserProfileInfo(principal.GetIpPbxUserID());
            this.LocationId = info.LocationId;
            this.FeatureProfileId = info.FeatureId;
        }
        /// <summary>
        /// Uses the runtime type name of data as the Type field, for example CallConfiguration for
        /// the call configuration action. Data must not be null, since GetType would throw.
        /// </summary>
        internal void SendCallbackMessage(EventName eventName, object data)
        {
            SendCallbackMessage(eventName, data.GetType().Name, data);
        }
        /// <summary>
        /// Serialises data to a JSON string first and puts that string in the Data field. The outer
        /// JSON therefore carries the payload as an escaped string that the client must parse a
        /// second time. The result is sent as one UTF-8 text frame.
        /// </summary>
        internal void SendCallbackMessage(EventName eventName, string typeName, object data)
        {
            var dataJSon = Newtonsoft.Json.JsonConvert.SerializeObject(data);
            var notifyJSon = Newtonsoft.Json.JsonConvert.SerializeObject(new PushNotification()
            {
                Type = typeName,
                Event = eventName.ToString(),
                Data = dataJSon
            });
            var notifyMsg = ByteStreamMessage.CreateMessage(new ArraySegment<byte>(Encoding.UTF8.GetBytes(notifyJSon)));
            notifyMsg.Properties["WebSocketMessageProperty"] =
                new WebSocketMessageProperty() { MessageType = WebSocketMessageType.Text };
            // Any send failure removes the subscription through DeleteSubscription, which also
            // tries to close the socket. Aborted or disposed channels are traced at verbose level
            // only; other errors are traced as a warning, with the stack when info tracing is on.
            try
            {
                callback.Send(notifyMsg);
            }
            catch (CommunicationObjectAbortedException)
            {
                ClassTrace.TraceVerbose("PushNotificationSubscription", "Notify on Subscription failed Subscription will be removed");
                PushNotificationEndpoint.DeleteSubscription(this);
            }
            catch (ObjectDisposedException)
            {
                ClassTrace.TraceVerbose("PushNotificationSubscription", "Notify on Subscription failed Subscription will be removed");
                PushNotificationEndpoint.DeleteSubscription(this);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceWarning("PhonebookReloadNotifyAction", "Notify on Subscription failed Subscription will be removed");
                ClassTrace.TraceVerbose("PushNotificationSubscription", "Notify on Subscription failed Subscription will be removed");
                PushNotificationEndpoint.DeleteSubscription(this);
                if (ClassTrace.TraceSwitch.TraceInfo)
                {
                    ClassTrace.TraceException(ex);
                }
            }
        }
    }
}
