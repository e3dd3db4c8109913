/*
 * In-memory queue of calls waiting under one queue ID, together with the timeout and announcement
 * settings that belong to it. Calls keep arrival order unless inserted at the head, and a call's
 * position and waiting time come from its place in the list and its entry time stamp. Calls that
 * waited longer than the queue timeout plus a fixed grace period are first collected by
 * CheckDeadCalls and then removed by RemoveAllDeadCalls, in two steps so the list never changes
 * while it is enumerated. SQueuePool creates these objects and calls them while holding its own
 * lock.
 */
using System;
using System.Collections.Generic;
using QueueManager;

namespace QueuePerformer
{
    /// <summary>
    /// One waiting call: its ID and the local time it entered the queue, which GetTimeInSec and
    /// CheckDeadCalls measure against DateTime.Now.
    /// </summary>
    public struct CallStruct
    {
        public uint uiCallID;               //CallID of the call
        public DateTime dtTime;             //Time when call entered the queue
        public bool ToDelete;

        /// <summary>
        /// The entry time is stamped here, so a call's waiting time starts when AddCall builds it.
        /// </summary>
        public CallStruct(uint callID)      //Consturctor
        {
            dtTime = DateTime.Now;          //Current time
            uiCallID = callID;              //CallID
            ToDelete = false;               //Call is not marked for deletion
        }
    }

    class SQueue
    {
        #region Private members
        /// <summary>
        /// Grace period in seconds added to uiQueueTimeout before a call counts as dead.
        /// </summary>
        private const int PlusTimeout = 60;
        /// <summary>
        /// Static, so the Function value set by one method is shared by every SQueue instance.
        /// </summary>
        private static readonly STraceInfo moduleInfo = new STraceInfo(TraceModules.QueueMgr, "SQueue");
        public string            strQueueID;                    //Queue ID
        /// <summary>
        /// Index 0 is position 1; list order is the queue order that GetCallPosition reports.
        /// </summary>
        private List<CallStruct> utCallsQueue;                  //List of CallID elements in QueuePool, i.e what calls are actually in the Queue
        /// <summary>
        /// Filled by CheckDeadCalls and emptied by RemoveAllDeadCalls.
        /// </summary>
        private List<uint>       utDeadCalls;                   //List that may contain some dead calls
        private string           szDestination;                 //Destination for the Queue
        /// <summary>
        /// Zero until SetAttributes runs, and AddCall rejects every call while it is zero.
        /// </summary>
        private uint             uiMaxQueueSize;                //Max queue size              
        private uint             uiQueueTimeout;                //Queue timeout
        private string           szWaitMusic;                   //Pathto wait mudic file
        private string           szSayPositionPre;              //Pathtofile that announces "Your position is <number>"
        private string           szSayPositionPost;             //Pathtofile that contains equals to "<number>"
        private string           szSayRemainingTimePre;         //Pathtofile thatannounces "Remaining time is <number>"
        private string           szSayRemainingTimePost;        //Pathtofile thatcontainsequals to"<number>"
        private uint             uiTimeToNextAnnouncement;      //Time in seconds to next announcement
        private uint             uiAverageCallTime;             //The averagecallduration in Queue
        /// <summary>
        /// Taken only by GetCallPosition and GetTimeInSec; SQueuePool calls every method of this
        /// class while holding its own lock.
        /// </summary>
        private object           cLock = new object();          //Synchronization object
        #endregion

        #region Internal methods
        /// <summary>
        /// Starts empty with all attributes null or zero; SetAttributes must run before AddCall can
        /// accept a call.
        /// </summary>
        internal SQueue(string QueueID) //Constructor
        {
            moduleInfo.Function = "SQueue";

            strQueueID = QueueID;                                   //Storing identifier
            utCallsQueue = new List<CallStruct>();  //Creating list of calls in queue
            utDeadCalls = new List<uint>();         //Create list of dead calls
            szDestination = null;                                   //Initialization
            uiMaxQueueSize = 0;
            uiQueueTimeout = 0;
            szWaitMusic = null;
            szSayPositionPre = null;
            szSayPositionPost = null;
            szSayRemainingTimePre = null;
            szSayRemainingTimePost = null;
            uiTimeToNextAnnouncement = 0;
            uiAverageCallTime = 0;

            STrace.TraceVerbose(moduleInfo, "New Queue are created. QueueID: " + strQueueID);
        }

        //Get the current queue size
        internal uint GetSize()
        {
            return (uint)utCallsQueue.Count;
        }

        //Get max queue size
        internal uint GetMaxSize()
        {
            return uiMaxQueueSize;
        }

        //Returns queue position by CallID
        internal uint GetCallPosition(uint CallID)
        {
            moduleInfo.Function = "GetCallPosition";
            lock (cLock) //lock the queue
            {
                // Linear scan for the first entry with the ID; positions are 1-based and 0 means
                // the call is not queued. Example: calls 7, 9, 4 and CallID 9 give 2.
                uint uiPosition = 0; //return position
                uint i = 0;

                foreach (CallStruct CallS in utCallsQueue)
                {
                    if (CallS.uiCallID == CallID)
                    {
                        uiPosition = i + 1;
                        return uiPosition;
                    }
                    else
                    {
                        i++;
                    }
                }

                // Reached only when no entry matched, so the traced position is always 0.
                STrace.TraceVerbose(moduleInfo, "Call with CallID: " + CallID + " is in queue on Position: " + uiPosition);

                return uiPosition;
            }
        }

        //Get time in seconds since CallID was added to queue
        internal uint GetTimeInSec(uint CallID)
        {
            lock (cLock) //Lock the queue
            {
                uint uiTimeInSec = 0; //returning value

                foreach (CallStruct CallS in utCallsQueue)
                {
                    if (CallS.uiCallID == CallID)
                    {
                        // Whole seconds since entry; the cast drops the fraction, so 42.8 s gives
                        // 42. A call that is not found also yields 0, the same as one just added.
                        uiTimeInSec = (uint)DateTime.Now.Subtract(CallS.dtTime).TotalSeconds;
                        return uiTimeInSec;
                    }
                }
                return uiTimeInSec;
            }
        }

        //Attributes of the Queue
        internal void SetAttributes(string szDestination,
                                   uint uiMaxQueueSize,
                                   uint uiQueueTimeout,
                                   string szWaitMusic,
                                   string szSayPositionPre,
                                   string szSayPositionPost,
                                   string szSayRemainingTimePre,
                                   string szSayRemainingTimePost,
                                   uint uiTimeToNextAnnouncement,
                                   uint uiAverageCallTime)
        {
            moduleInfo.Function = "SetAttributes";

            // Overwrites all ten settings at once without checking them; calls already queued stay
            // where they are.
            this.szDestination = szDestination;
            this.uiMaxQueueSize = uiMaxQueueSize;
            this.uiQueueTimeout = uiQueueTimeout;
            this.szWaitMusic = szWaitMusic;
            this.szSayPositionPre = szSayPositionPre;
            this.szSayPositionPost = szSayPositionPost;
            this.szSayRemainingTimePre = szSayRemainingTimePre;
            this.szSayRemainingTimePost = szSayRemainingTimePost;
            this.uiTimeToNextAnnouncement = uiTimeToNextAnnouncement;
            this.uiAverageCallTime = uiAverageCallTime;

            STrace.TraceVerbose(moduleInfo, "Attributes have been set for Queue: " + strQueueID);
        }

        //Read attributes of the queue
        internal void GetAttributes(ref string szDestination,
                                   ref uint uiAktQueueSize,
                                   ref uint uiMaxQueueSize,
                                   ref uint uiQueueTimeout,
                                   ref string szWaitMusic,
                                   ref string szSayPositionPre,
                                   ref string szSayPositionPost,
                                   ref string szSayRemainingTimePre,
                                   ref string szSayRemainingTimePost,
                                   ref uint uiTimeToNextAnnouncement,
                                   ref uint uiAverageCallTime)
        {
            moduleInfo.Function = "GetAttributes";

            szDestination = this.szDestination;
            // The current size is read from the call list, not stored with the other attributes.
            uiAktQueueSize = this.GetSize();
            uiMaxQueueSize = this.uiMaxQueueSize;
            uiQueueTimeout = this.uiQueueTimeout;
            szWaitMusic = this.szWaitMusic;
            szSayPositionPre = this.szSayPositionPre;
            szSayPositionPost = this.szSayPositionPost;
            szSayRemainingTimePre = this.szSayRemainingTimePre;
            szSayRemainingTimePost = this.szSayRemainingTimePost;
            uiTimeToNextAnnouncement = this.uiTimeToNextAnnouncement;
            uiAverageCallTime = this.uiAverageCallTime;

            STrace.TraceVerbose(moduleInfo, "Queue" + strQueueID + " return all atributes");
        }

        //Add call to the queue
        internal RESULT AddCall(uint CallID, uint Position)
        {
            moduleInfo.Function = "AddCall";

            // Example: with uiMaxQueueSize 3 and three calls queued, 3 < 3 fails and SizeExceeded
            // is returned; with the default maximum of 0 no call is ever accepted.
            if (this.GetSize() < this.uiMaxQueueSize) //If there is still free space
            {
                CallStruct CS = new CallStruct(CallID); //New CallStruct element is created

                STrace.TraceVerbose(moduleInfo, "New CallStruct created. CallID: " + CallID + ", TimeStamp: " + CS.dtTime);

                // 1 inserts at the head so the call takes position 1; 2 appends it at the tail.
                switch (Position)
                {
                    case 1:
                        this.utCallsQueue.Insert(0, CS); //Add to the head

                        STrace.TraceInfo(moduleInfo, "CallID: " + CS.uiCallID + " added to the HEAD of the Queue " + this.strQueueID);
                        STrace.TraceVerbose(moduleInfo, this.AllCalls());

                        break;
                    
                    case 2:
                        this.utCallsQueue.Add(CS); //Add to the tail

                        STrace.TraceInfo(moduleInfo, "CallID: " + CS.uiCallID + " added to the TAIL of the Queue " + this.strQueueID);
                        STrace.TraceVerbose(moduleInfo, this.AllCalls());
                    
                        break;
                }

                return RESULT.OK;
            }

            STrace.TraceError(moduleInfo, "Queue size EXCEEDED!!!");
            return RESULT.SizeExceeded;
        }

        //Remove the call from the queue
        internal RESULT RemoveCall(uint CallID)
        {
            moduleInfo.Function = "RemoveCall";

            // Removing inside the foreach works only because the method returns right after,
            // before the enumerator moves on.
            foreach (CallStruct CS in utCallsQueue)
            {
                if (CS.uiCallID == CallID)
                {
                    if (CS.uiCallID == CallID)
                    {
                        // IndexOf finds the element by struct value equality, comparing ID, time
                        // stamp and flag.
                        utCallsQueue.RemoveAt(utCallsQueue.IndexOf(CS));

                        STrace.TraceInfo(moduleInfo, "CallID: " + CS.uiCallID + " removed from the Queue " + strQueueID);
                        STrace.TraceVerbose(moduleInfo, AllCalls());
                        return RESULT.OK;
                    }
                }
            }

            STrace.TraceWarning(moduleInfo, "CallID: " + CallID + " never has been added to the Queue " + strQueueID);

            // A call that is not in the queue is not treated as an error, so repeated removals and
            // stale dead-call IDs still get OK.
            return RESULT.OK; //Ok, becouse item doesn't exist anyway
        }

        //Put Dead or outdated calls into RemoveCallQueue list
        internal void CheckDeadCalls()
        {
            moduleInfo.Function = "CheckDeadCalls";

            // One reference time for the whole pass, so every call is judged against the same
            // instant.
            DateTime dtCurrentTime = DateTime.Now; //Current time

            foreach (CallStruct CS in utCallsQueue)
            {
                // Example: with uiQueueTimeout 120 the grace period makes the limit 180 s, so a
                // call counts as dead once more than 180 s have passed since it entered.
                if (dtCurrentTime > CS.dtTime.AddSeconds(uiQueueTimeout + PlusTimeout))
                {
                    // Only the ID is recorded here; changing utCallsQueue inside this foreach
                    // would make the enumerator throw.
                    utDeadCalls.Add(CS.uiCallID);

                    STrace.TraceVerbose(moduleInfo, "CallID: " + CS.uiCallID + " from Queue " + strQueueID + " added to the list of DeadCalls");
                }
            }
        }

        //Remove all dead calls
        internal void RemoveAllDeadCalls()
        {
            // Each removal goes through RemoveCall, so an ID that is already gone only logs a
            // warning.
            foreach (uint CS in utDeadCalls)
            {
                RemoveCall(CS);
            }

            // Cleared afterwards so the next CheckDeadCalls starts from an empty list and no ID is
            // removed twice.
            utDeadCalls.Clear();
        }

        //Check whether the call exists in Queue
        internal bool CheckExisted(uint CallID)
        {
            moduleInfo.Function = "CheckExisted";

            // Linear scan; GetQueueStatus uses this before asking for position and time.
            foreach (CallStruct CS in utCallsQueue)
            {
                if (CS.uiCallID == CallID)
                {
                    return true;
                }
            }

            STrace.TraceVerbose(moduleInfo, "CallID: " + CallID + " IS NOT found in the Queue " + strQueueID);

            return false;
        }
        #endregion

        #region SQueue Private methods
        //Creates a string of all calls in the current queue
        private string AllCalls()
        {
            // Trace text for verbose logs, e.g. queue Q1 holding calls 7 and 9 gives "Calls in
            // queue: Q1 7,  9,  .".
            string strCalls = "Calls in queue: " + strQueueID;

            foreach (CallStruct CS in this.utCallsQueue)
            {
                strCalls = strCalls + " " + CS.uiCallID + ", ";
            }

            strCalls = strCalls + " .";

            return strCalls;
        }
        #endregion
    }
}
