/*
 * Defines the units of work that the call-entry worker thread runs one after another against a
 * DMPhoneCalls data manager. These cover adding journal entries, adding callback requests,
 * changing entry or callback-request state, marking entries viewed and deleting a user's journal.
 * Each subclass captures its arguments at construction and does all its database work in
 * ProcessAction, usually by loading rows into a DataSetPhoneCalls, editing them, writing them back
 * with updateDataSet and then raising ChangeManager notifications. Add actions are special:
 * besides being queued, each one is registered in a static per-user map. The first one processed
 * for a user drains and writes the whole batch, and the rest find themselves marked done and
 * return at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;
using MessagesNS = RenviLix.Server.Messages;
using RenviLix.ChangeManagement.Detection.Partials;
using IpPbx.Web.Model;

namespace RenviLix.Async
{
    /// <summary>
    /// Base class for a call entry action
    /// </summary>
    internal abstract class CallEntryAction : IDisposable
    {
        /// <summary>
        /// 
        /// </summary>
        protected int m_UserID;

        /// <summary>
        /// Process the action.
        /// </summary>
        /// <param name="dm">the data base manager</param>
        public abstract void ProcessAction( DMPhoneCalls dm );

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="UserID"></param>
        public CallEntryAction( int UserID )
        {
            // Every subclass reads m_UserID in ProcessAction to scope its database reads and to
            // choose which user gets notifications. One SetUserPhoneCallbackRequestState
            // constructor passes 0 here to mean no user restriction.
            m_UserID = UserID;
        }

		/// <summary>
		/// Does nothing here; subclasses holding strings or lists override it to drop those
		/// references.
		/// </summary>
		public virtual void Dispose() {}
    }

    /// <summary>
    /// Action to add a new phone call 
    /// </summary>
    internal class CallEntryAddAction : CallEntryAction
    {
        /// <summary></summary>
        protected int m_IpPbxPhoneCallID;
        /// <summary></summary>
        protected string m_CalledNumber;
        /// <summary></summary>
        protected string m_CalledName;
        /// <summary></summary>
        protected string m_CallingNumber;
        /// <summary></summary>
        protected string m_CallingName;
        /// <summary></summary>
        protected DateTime m_DateTime;
        /// <summary></summary>
        protected string _connectedName;
        /// <summary></summary>
        protected string _connectedNumber;
        /// <summary></summary>
        protected DateTime _endDate;
        /// <summary></summary>
        protected SPCState m_State;

        /// <summary>
        /// Number of registered add actions this instance drained for its user in ProcessAction. It
        /// stays 0 when the instance returns early because another action already processed it. The
        /// worker subtracts this value from the pending-actions counter.
        /// </summary>
        internal int DoneCount = 0;
        /// <summary>
        /// Set under actionLock by whichever action drains the user's map, so each registered
        /// action is written by only one ProcessAction call.
        /// </summary>
        private bool done = false;
        /// <summary>
        /// Pending add actions per user ID, keyed by IpPbxPhoneCallID and kept in ascending call-ID
        /// order by SortedList. A second registration with the same user and call ID replaces the
        /// first.
        /// </summary>
        private static Dictionary<int, SortedList<int, CallEntryAddAction>> actionMap = new Dictionary<int, SortedList<int, CallEntryAddAction>>();
        /// <summary>
        /// Guards actionMap and the done flags; only write locks are taken, because both
        /// registration and draining modify the map.
        /// </summary>
        private static ReaderWriterLockSlim actionLock = new ReaderWriterLockSlim();
        /// <summary>
        /// Create instance, setting all parameters.
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="IpPbxPhoneCallID"></param>
        /// <param name="CalledNumber"></param>
        /// <param name="CalledName"></param>
        /// <param name="CallingNumber"></param>
        /// <param name="CallingName"></param>
        /// <param name="DateTime"></param>
        /// <param name="ConnectedName"></param>
        /// <param name="ConnectedNumber"></param>
        /// <param name="EndDate"></param>
        /// <param name="State"></param>
        public CallEntryAddAction( int UserID, int IpPbxPhoneCallID, string CalledNumber, string CalledName, string CallingNumber, string CallingName, DateTime DateTime, string ConnectedName, string ConnectedNumber, DateTime EndDate, SPCState State ) : base( UserID )
        {
            m_IpPbxPhoneCallID = IpPbxPhoneCallID;
            m_CalledNumber = CalledNumber;
            m_CalledName = CalledName;
            m_CallingNumber = CallingNumber;
            m_CallingName = CallingName;
            m_DateTime = DateTime;
            _connectedName = ConnectedName;
            _connectedNumber = ConnectedNumber;
            _endDate = EndDate;
            m_State = State;
        }

        /// <summary>
        /// 
        /// </summary>
		public override void Dispose()
        {
            // Only the string references are cleared; IDs, dates and state stay readable, for
            // example by ToString.
            m_CalledNumber = null;
            m_CalledName = null;
            m_CallingNumber = null;
            m_CallingName = null;
            _connectedName = null;
            _connectedNumber = null;
        }

        /// <summary>
        /// CallEntryManager.AddAction calls this before it queues the action. So by the time the
        /// worker dequeues any add action for this user, every earlier registered one is already in
        /// the map for it to drain.
        /// </summary>
        internal static void RegisterCallEntryAddAction(CallEntryAddAction action)
        {
            actionLock.EnterWriteLock();
            try
            {
                // Creates the user's list on first use. Lists are emptied by ProcessAction but
                // never removed, so a user keeps an empty list between batches.
                if (!actionMap.ContainsKey(action.m_UserID))
                {
                    actionMap[action.m_UserID] = new SortedList<int, CallEntryAddAction>();
                }
                actionMap[action.m_UserID][action.m_IpPbxPhoneCallID] = action;
            }
            finally
            {
                actionLock.ExitWriteLock();
            }

        }

        /// <summary>
        /// Adds the phone call-
        /// </summary>
        /// <param name="dm"></param>
        public override void ProcessAction( DMPhoneCalls dm )
        {
            // An earlier ProcessAction call marked this action done when it drained the map, and
            // returning here keeps the entry from being written twice. An action replaced in the
            // map by a later one with the same call ID is never marked; when dequeued, it drains
            // whatever the user's list then holds.
            if(done){
                return;
            }
            List<CallEntryAddAction> callEntryAddActionList = new List<CallEntryAddAction>();
            // Read before taking the lock so the database call does not hold actionLock. The same
            // limit trims the batch below and is passed on to every AddPhoneCall.
            int m_MaxPhoneCallListLength = dm.GetMaxPhoneCallListLength(m_UserID);
            actionLock.EnterWriteLock();
            try
            {
                if (actionMap.ContainsKey(m_UserID))
                {
                    // Counts every registered action for the user, including those about to be
                    // trimmed, since all of them leave the map.
                    DoneCount = actionMap[m_UserID].Count;
                    CallEntryManager.ClassTrace.TraceInfo("ProcessAction", $"CallEntryAddAction({m_UserID}...) found {DoneCount} action");
                    
                    // Example: call IDs 10 to 14 are queued with a limit of 3. Reversing, taking 3
                    // and reversing again keeps 12, 13 and 14 in ascending order, so the highest
                    // call IDs survive and 10 and 11 are dropped. A limit of 0 or less keeps none.
                    if (DoneCount > m_MaxPhoneCallListLength)
                    {
                        callEntryAddActionList = actionMap[m_UserID].Values.Reverse().Take(m_MaxPhoneCallListLength).Reverse().ToList<CallEntryAddAction>();
                    }
                    else
                    {
                        callEntryAddActionList = actionMap[m_UserID].Values.ToList<CallEntryAddAction>();
                    }

                    // All drained actions, the trimmed ones included, are flagged so their own
                    // queue entries return at once.
                    foreach (var add in actionMap[m_UserID].Values)
                    {
                        add.done = true;
                    }
                    // Clearing inside the write lock means a registration arriving later starts a
                    // new batch, which its own queued action will process.
                    actionMap[m_UserID].Clear();
                }
            }
            finally
            {
                actionLock.ExitWriteLock();
            }
            CallEntryManager.ClassTrace.TraceInfo("ProcessAction", $"CallEntryAddAction({m_UserID}...) processing {callEntryAddActionList.Count} actions");
            // Receives the journal size reported by the latest AddPhoneCall; it only holds a value
            // after the loop has run at least once.
            int m_UserPhoneCallCount;
            CallEntryManager.ClassTrace.TraceInfo("ProcessAction", $"CallEntryAddAction - MaxPhoneCallListLength = {m_MaxPhoneCallListLength}");

            // Entries are written outside the lock in ascending call-ID order, with one database
            // call and one set of notifications per entry.
            foreach (var action in callEntryAddActionList)
            {
                
                CallEntryManager.ClassTrace.TraceInfo("ProcessAction", $"CallEntryAddAction({action.m_UserID},{action.m_IpPbxPhoneCallID},{action.m_State})");
                dm.AddPhoneCall(action.m_IpPbxPhoneCallID, 
                                action.m_UserID, 
                                action.m_CallingName, 
                                action.m_CallingNumber, 
                                action.m_State, 
                                action.m_DateTime, 
                                action.m_CalledNumber, 
                                action.m_CalledName,
                                action._connectedNumber,
                                action._connectedName,
                                action._endDate,
                                m_MaxPhoneCallListLength,
                                out m_UserPhoneCallCount, out int m_NewPhoneCallCount);
                //NotifyMessageCountChanged
                MessagesNS.NumMessages numMessages = MessagesNS.UserMessageCounts.GetMessageCounts(action.m_UserID, false);
                // GetMessageCounts is called with false here. When it returns null the counters
                // are not touched and only the phone-call list notification below is sent.
                if (numMessages != null)
                {
                    // The counts come from the database call: the number of new (not viewed) entries
                    // becomes NewIncoming and the number of journal entries becomes TotalIncoming.
                    numMessages.NewIncoming = m_NewPhoneCallCount;
                    numMessages.TotalIncoming = m_UserPhoneCallCount;
                    ChangeManager.NotifyMessageCountChanged(action.m_UserID, new TMessageCount() { NumMessages = numMessages, IncomingCallsChanged = true });
                }
                ChangeManager.NotifyChanged(SubscriptionType.UserPhoneCalls, m_UserID, false, true); // useless to send notification to scc, it will just get the new added phone call by webservice method call.
            }
            
        }

        /// <summary>
        /// Overrides ToString()
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Also used by the worker's error trace when ProcessAction throws.
            return string.Format( "CallEntryAddAction: {0},{1},{2}", m_UserID, m_IpPbxPhoneCallID, m_State );
        }
    }

    /// <summary>
    /// Adds a callback request
    /// </summary>
    internal class CallEntryAddCallbackRequestAction : CallEntryAction
    {
        /// <summary></summary>
        protected int ipPbxPhoneCallID;
        /// <summary></summary>
        protected SPCState state;
        /// <summary></summary>
        protected string calledNumber;
        /// <summary></summary>
        protected string calledName;
        /// <summary></summary>
        protected int calledUserID;
        /// <summary></summary>
        protected DateTime dateTime;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ipPbxPhoneCallID"></param>
        /// <param name="userID"></param>
        /// <param name="state"></param>
        /// <param name="calledNumber"></param>
        /// <param name="calledName"></param>
        /// <param name="calledUserID"></param>
        /// <param name="dateTime"></param>
        public CallEntryAddCallbackRequestAction( int ipPbxPhoneCallID, int userID, SPCState state, string calledNumber, string calledName, int calledUserID, DateTime dateTime ) : base( userID )
        {
            this.ipPbxPhoneCallID = ipPbxPhoneCallID;
            this.state = state;
            this.calledNumber = calledNumber;
            this.calledName = calledName;
            this.calledUserID = calledUserID;
            this.dateTime = dateTime;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dm"></param>
        public override void ProcessAction( DMPhoneCalls dm )
        {
            CallEntryManager.ClassTrace.TraceInfo( "ProcessAction", "CallEntryAddCallbackRequestAction({0},{1},{2})", new object[] { m_UserID, ipPbxPhoneCallID, state.ToString() } );
            // The fresh dataset holds only the new row passed to updateDataSet.
            DataSetPhoneCalls ds = new DataSetPhoneCalls();
            // The state enum is stored as a short column value.
            ds.UserPhoneCallbackRequests.AddUserPhoneCallbackRequestsRow( ipPbxPhoneCallID, m_UserID, (short) state, calledNumber, calledName, calledUserID, dateTime );
            dm.updateDataSet( ds );
            // Both the requesting user and calledUserID receive the notification; if they are the
            // same ID it is sent twice.
            ChangeManager.NotifyChanged( SubscriptionType.UserPhoneCallbackRequests, m_UserID, false, true );
            ChangeManager.NotifyChanged( SubscriptionType.UserPhoneCallbackRequests, calledUserID, false, true );
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format( "CallEntryAddCallbackRequestAction: {0},{1},{2}", m_UserID, ipPbxPhoneCallID, state.ToString() );
        }
    }

    /// <summary>
    /// Action to set the state of a call entry.
    /// </summary>
    internal class CallEntrySetStateAction : CallEntryAction
    {
        /// <summary>
        /// 
        /// </summary>
        protected int ipPbxPhoneCallID;
        /// <summary>
        /// 
        /// </summary>
        protected SPCState state;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ipPbxPhoneCallID"></param>
        /// <param name="userID"></param>
        /// <param name="state"></param>
        public CallEntrySetStateAction( int ipPbxPhoneCallID, int userID, SPCState state ) : base( userID )
        {
            this.ipPbxPhoneCallID = ipPbxPhoneCallID;
            this.state = state;
        }

        #region CallEntryAction Members        
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="dm"></param>
        public override void ProcessAction( DMPhoneCalls dm )
        {
            CallEntryManager.ClassTrace.TraceInfo( "ProcessAction", "CallEntrySetStateAction({0},{1},{2})", new object[] { m_UserID, ipPbxPhoneCallID, state.ToString() } );
            DataSetPhoneCalls ds = new DataSetPhoneCalls();
            // Rows are looked up by call ID and user together.
            dm.fillDataSetPhoneCallsByIpPbxCallID( ds, ipPbxPhoneCallID, m_UserID );
            // Only an exact single match is changed; no row or several rows leave the database
            // untouched. This action sends no change notification in any case.
            if ( ds.UserPhoneCalls.Rows.Count == 1 )
            {
                ((DataSetPhoneCalls.UserPhoneCallsRow) ds.UserPhoneCalls.Rows[0]).State = (short) state;
                dm.updateDataSet( ds );
            }
        }

		#endregion

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format( "CallEntrySetStateAction: {0},{1},{2}", m_UserID, ipPbxPhoneCallID, state.ToString() );
        }
    }

    /// <summary>
    /// Action to set the state of a callback request
    /// </summary>
    internal class SetUserPhoneCallbackRequestState : CallEntryAction
    {
        /// <summary>
        /// 
        /// </summary>
        protected int ipPbxPhoneCallID;
        /// <summary>
        /// 
        /// </summary>
        protected SPCBState state;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="ipPbxPhoneCallID"></param>
        /// <param name="state"></param>
        public SetUserPhoneCallbackRequestState( int ipPbxPhoneCallID, SPCBState state ) : base( 0 )
        {
            // With the base user ID 0, the check in ProcessAction lets this instance change any
            // callback request regardless of owner.
            this.ipPbxPhoneCallID = ipPbxPhoneCallID;
            this.state = state;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="ipPbxPhoneCallID"></param>
        /// <param name="state"></param>
        public SetUserPhoneCallbackRequestState( int userID, int ipPbxPhoneCallID, SPCBState state ) : base( userID )
        {
            this.ipPbxPhoneCallID = ipPbxPhoneCallID;
            this.state = state;
        }

        #region CallEntryAction Members        

        /// <summary>
        /// 
        /// </summary>
        /// <param name="dm"></param>
        public override void ProcessAction( DMPhoneCalls dm )
        {
            CallEntryManager.ClassTrace.TraceInfo( "ProcessAction", "SetUserPhoneCallbackRequestState({0},{1})", new object[] { ipPbxPhoneCallID, state.ToString() } );
            DataSetPhoneCalls ds = new DataSetPhoneCalls();
            // Looks the request up by call ID alone; ownership is checked afterwards against
            // m_UserID.
            dm.fillDataSetCallbackRequestsIpPbxCallID( ds, ipPbxPhoneCallID, false );
            if ( ds.UserPhoneCallbackRequests.Rows.Count == 1 )
            {
                DataSetPhoneCalls.UserPhoneCallbackRequestsRow row = (DataSetPhoneCalls.UserPhoneCallbackRequestsRow)ds.UserPhoneCallbackRequests.Rows[0];
                // Example: a request from user 7 to user 9 is changed by an action for 7, 9 or 0,
                // but not for 12. Even for 12 the dataset is still written and both users are
                // notified.
                if ( row.UserID == m_UserID || row.CalledUserID == m_UserID || m_UserID == 0 )
                {
                    row.State = (short) state;
                }
                dm.updateDataSet( ds );
                ChangeManager.NotifyChanged( SubscriptionType.UserPhoneCallbackRequests, row.UserID, false, false );
                ChangeManager.NotifyChanged( SubscriptionType.UserPhoneCallbackRequests, row.CalledUserID, false, false );
            }
        }

		#endregion

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format( "CallEntrySetStateAction: {0},{1},{2}", m_UserID, ipPbxPhoneCallID, state.ToString() );
        }
    }

    /// <summary>
    /// Action to set the Viewd All for a user
    /// </summary>
    internal class CallEntryListSetViewdAction : CallEntryAction
    {
        /// <summary></summary>
        protected DateTime m_OlderThanDateTime;
        /// <summary></summary>
        protected bool m_Value;

        /// <summary>
        /// Create an instance setting all parameters
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="OlderThanDateTime"></param>
        /// <param name="Value"></param>
        public CallEntryListSetViewdAction( int UserID, DateTime OlderThanDateTime, bool Value ) : base( UserID )
        {
            m_OlderThanDateTime = OlderThanDateTime;
            m_Value = Value;
        }

        /// <summary>
        /// Sets all phone calls older than the given date-time new or old...
        /// </summary>
        /// <param name="dm"></param>
        public override void ProcessAction( DMPhoneCalls dm )
        {
            CallEntryManager.ClassTrace.TraceInfo( "ProcessAction", "CallEntryListSetViewdAction({0},{1},{2}", new object[] { m_UserID, m_OlderThanDateTime, m_Value } );
            // The bulk update is done by the data manager, which receives the cut-off date and the
            // viewed value as given.
            dm.SetUserPhoneCallsViewed( m_UserID, m_OlderThanDateTime, m_Value );
            // Unlike the other actions, this passes true and forwards the returned counts
            // unchanged instead of setting counters itself.
            MessagesNS.NumMessages numMessages = MessagesNS.UserMessageCounts.GetMessageCounts(m_UserID, true);
            if (numMessages != null)
            {
                ChangeManager.NotifyMessageCountChanged(m_UserID, new TMessageCount() { NumMessages = numMessages, IncomingCallsChanged = true });
            }
            ChangeManager.NotifyChanged( SubscriptionType.UserPhoneCalls, m_UserID, false, false );
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format( "CallEntryListSetViewdAction: {0},{1},{2}", m_UserID, m_OlderThanDateTime, m_Value );
        }
    }

    /// <summary>
    /// Action to set the viewed status of a list of call IDs
    /// </summary>
    internal class CallEntryListSetViewdbyCallIDListAction : CallEntryAction
    {
        /// <summary></summary>
        protected bool m_Value;
        /// <summary></summary>
        protected List<int> m_lCallIDs;

        /// <summary>
        /// Create an instance setting all parameters
        /// </summary>
        /// <param name="UserID"></param>
        /// <param name="aCallIDs"></param>
        /// <param name="Value"></param>
        public CallEntryListSetViewdbyCallIDListAction(int UserID, int[] aCallIDs, bool Value ) : base( UserID )
        {
            m_Value = Value;
            // Copies the array so later changes by the caller don't reach the action; a null array
            // throws here.
            m_lCallIDs = new List<int>( aCallIDs );
        }

        /// <summary>
        /// 
        /// </summary>
        public override void Dispose()
        {
            // After Dispose the list is null, so ProcessAction must run before it.
            m_lCallIDs.Clear();
            m_lCallIDs = null;
        }

        /// <summary>
        /// Sets the listed phone calls new or old...
        /// </summary>
        /// <param name="dm"></param>
        public override void ProcessAction( DMPhoneCalls dm )
        {
            CallEntryManager.ClassTrace.TraceInfo( "ProcessAction", "CallEntryListSetViewdbyCallIDListAction({0},{1}", new object[] { m_UserID, m_Value } );

            int iCount = 0;
            DataSetPhoneCalls ds = new DataSetPhoneCalls();
            // All of the user's calls are loaded and matched against the ID list, so IDs that
            // belong to other users or no longer exist are ignored.
            dm.fillDataSetPhoneCallsByUserID( ds, m_UserID );
            foreach ( DataSetPhoneCalls.UserPhoneCallsRow row in ds.UserPhoneCalls )
            {
                // Only rows whose Viewed actually differs are changed and counted, which keeps
                // iCount equal to the real change.
                if ( m_lCallIDs.Contains( row.IpPbxPhoneCallID ) && row.Viewed != m_Value )
                {
                    row.Viewed = m_Value;
                    ++iCount;
                }
            }
            // When nothing changed, no write and no notification happen.
            if ( iCount > 0)
            {
                dm.updateDataSet( ds );

                // Example: IDs {1, 2, 3}, where 1 and 2 are unviewed and 3 is viewed. Marking them
                // viewed gives iCount 2, so NewIncoming drops by 2. Marking them unviewed instead
                // changes only 3 and raises it by 1.
                MessagesNS.NumMessages numMessages = MessagesNS.UserMessageCounts.GetMessageCounts(m_UserID, false);
                if (numMessages != null) {
                    // Applies the change to the cached counters instead of reloading; viewed-marking
                    // lowers the count and unviewed-marking raises it.
                    numMessages.NewIncoming += m_Value ? -iCount : iCount;
                    ChangeManager.NotifyMessageCountChanged(m_UserID, new TMessageCount() { NumMessages = numMessages, IncomingCallsChanged = true });
                }

                ChangeManager.NotifyChanged( SubscriptionType.UserPhoneCalls, m_UserID, false, false );
            }
        }

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return string.Format( "CallEntryListSetViewdbyCallIDListAction: {0},{1}", m_UserID, m_Value );
        }
    }

    /// <summary>
    /// Action to delete all phone calls of a user.
    /// </summary>
    internal class CallEntryDeleteListAction : CallEntryAction
    {
        /// <summary>
        /// Create an instance setting all parameters
        /// </summary>
        /// <param name="UserID"></param>
        public CallEntryDeleteListAction( int UserID ) : base( UserID )
        {
        }

        /// <summary>
        /// Deletes all phone calls of a user.
        /// </summary>
        /// <param name="dm"></param>
        public override void ProcessAction( DMPhoneCalls dm )
        {
            CallEntryManager.ClassTrace.TraceInfo( "ProcessAction", "CallEntryDeleteListAction({0})", new object[] { m_UserID } );
            DataSetPhoneCalls ds = new DataSetPhoneCalls();
            // Delete on these loaded rows only marks them deleted, so enumerating Rows while
            // deleting is allowed and updateDataSet receives the deletions.
            dm.fillDataSetPhoneCallsByUserID( ds, m_UserID );
            // Counted before deleting, for the per-row notifications below.
            int iCount = ds.UserPhoneCalls.Rows.Count;
            foreach ( DataSetPhoneCalls.UserPhoneCallsRow row in ds.UserPhoneCalls.Rows )
            {
                row.Delete();
            }
            dm.updateDataSet( ds );
            // One notification is sent for each deleted row once the rows are gone from the
            // database; nothing is sent when the user has no calls.
            for ( int i = 0; i < iCount; i++ )
            {
                ChangeManager.NotifyChanged( SubscriptionType.UserPhoneCalls, m_UserID, true, false );
            }

            // The counters are set to zero directly to match the emptied journal, not reloaded.
            MessagesNS.NumMessages numMessages = MessagesNS.UserMessageCounts.GetMessageCounts(m_UserID, false);
            if (numMessages != null) {
                numMessages.NewIncoming = 0;
                numMessages.TotalIncoming = 0;
                ChangeManager.NotifyMessageCountChanged(m_UserID, new TMessageCount() { NumMessages = numMessages, IncomingCallsChanged = true});
            }

            CallEntryManager.ClassTrace.TraceInfo( "ProcessAction", "CallEntryDeleteListAction() done" );
        }

		public override string ToString()
		{
			return string.Format( "CallEntryDeleteListAction: {0}", m_UserID );
		}
	}
}
