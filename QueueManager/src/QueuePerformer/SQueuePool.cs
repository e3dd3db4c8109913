/*
 * Process-wide registry of SQueue objects keyed by queue ID, reached only through the lazily
 * created Instance. Every public operation takes the same static lock; most then confirm the ID
 * with CheckExisted, scan the list again to find the SQueue and delegate the work to it, so no two
 * pool operations touch a queue at once. Results come back as RESULT values, and data goes out
 * through ref parameters that stay untouched when the queue is missing. GetQueueStatus also purges
 * calls that outlived their queue timeout before it reports position and waiting time.
 */
using System;
using System.Collections.Generic;
using QueueManager;

namespace QueuePerformer
{
    public class SQueuePool
    {
        /// <summary>
        /// Static trace context; Function is set on entry to each method so traces name it.
        /// </summary>
        static readonly STraceInfo moduleInfo = new STraceInfo(TraceModules.QueueMgr, "SQueuePool");
        /// <summary>
        /// Queue IDs are unique in this list because CreateQueue refuses a second queue with the
        /// same ID.
        /// </summary>
        private List<SQueue> cSQueueList; //List of Queues in the Pool
        private static SQueuePool instance; //Singleton instance
        /// <summary>
        /// Guards both the creation of the singleton and every operation on cSQueueList.
        /// </summary>
        static readonly object cLock = new object(); //Synchronization object
        
        public static SQueuePool Instance //Singleton class Instance, gets instance
        {
            get 
            {
                // The lock makes the null check and the creation one step, so concurrent first
                // callers all get the same pool.
                lock (cLock) //lock on sycluronization object, make sure that Instance are created only once
                {
                    if (instance == null) //if there is no instance yet
                    {
                        instance = new SQueuePool(); //Create new instance
                    }
                }
                
                // Returned outside the lock; once set, the instance is never replaced.
                return instance;
            }
        }
        /// <summary>
        /// Private so Instance is the only way to obtain a pool.
        /// </summary>
        private SQueuePool()
        {
            moduleInfo.Function = "SQueuePool";

            cSQueueList = new List<SQueue>(); //create na empty list of SQueues          
            STrace.TraceInfo(moduleInfo, "New list of Queues are created");
        }

        //Create Queue in the list of queues
        public RESULT CreateQueue(string QueueID)
        {
            moduleInfo.Function = "CreateQueue";

            lock (cLock)
            {
                // Duplicate IDs are rejected with AlreadyExists; string.Equals makes the match
                // exact and case-sensitive.
                if (this.CheckExisted(QueueID) == true) //If Queue already exist
                {
                    STrace.TraceInfo(moduleInfo, "Queue " + QueueID + " already exist");

                    return RESULT.AlreadyExists;
                }
                else
                {
                    // A new queue has maximum size 0 and accepts no calls until SetQueueAttributes
                    // gives it a maximum.
                    SQueue cSQueue = new SQueue(QueueID); // add new Queue instance to list
                    cSQueueList.Add(cSQueue);
                    STrace.TraceInfo(moduleInfo, "Queue created: " + QueueID);

                    return RESULT.Created;
                }
            }
        } 

        //Set atributes of the Queue
        public RESULT SetQueueAttributes( string QueueID, 
                                          string Destination,
                                          uint MaxQueueSize,
                                          uint QueueTimeout,
                                          string WaitMusic,
                                          string SayPositionPre,
                                          string SayPositionPost,
                                          string SayRemainingTimePre,
                                          string SayRemainingTimePost,
                                          uint TimeToNextAnnouncement,
                                          uint AverageCallTime)
        {
            moduleInfo.Function = "SetQueueAttributes";

            lock (cLock) //Lock the pool
            {
                // CheckExisted and the loop below both scan the list; the lock keeps the queue
                // from vanishing between the two scans.
                if (this.CheckExisted(QueueID) == true) //If QueueID already exist
                {
                    foreach (SQueue CS in cSQueueList) //Set attributes
                    {
                        if (QueueID.Equals(CS.strQueueID))
                        {
                       
                            // Replaces every setting of the queue at once, so a caller changing
                            // one value must pass the others again, for example after reading them
                            // with GetQueueAttributes.
                            CS.SetAttributes(Destination,
                                             MaxQueueSize,
                                             QueueTimeout,
                                             WaitMusic,
                                             SayPositionPre,
                                             SayPositionPost,
                                             SayRemainingTimePre,
                                             SayRemainingTimePost,
                                             TimeToNextAnnouncement,
                                             AverageCallTime);

                            // Verbose trace of the new values, written only after they are stored.
                            STrace.TraceVerbose(moduleInfo, "Setting queue attributes: " + 
                                               "QueueID: " + CS.strQueueID + ", " +
                                               "Destination: " + Destination + ", " +
                                               "MaxQueueSize: " + MaxQueueSize + ", " +
                                               "QueueTimeout: " + QueueTimeout + ", " +
                                               "WaitMusic: " + WaitMusic + ", " +
                                               "SayPositionPre: " + SayPositionPre + ", " +
                                               "SayPositionPost: " + SayPositionPost + ", " +
                                               "SayRemainingTimePre: " + SayRemainingTimePre + ", " +
                                               "SayRemainingTimePost: " + SayRemainingTimePost + ", " +
                                               "TimeToNextAnnouncement: " + TimeToNextAnnouncement + ", " +
                                               "AverageCallTime: " + AverageCallTime);

                            return RESULT.OK; //Ok, Attributes are set
                        }
                    }
                }
            }

            // Reached only when no queue has the ID.
            return RESULT.NotOK;
        }

        //Get attribute values
        public RESULT GetQueueAttributes(string QueueID, //Read atributes of the Queue
                                          ref string Destination,
                                          ref uint AktQueueSize,
                                          ref uint MaxQueueSize,
                                          ref uint QueueTimeout,
                                          ref string WaitMusic,
                                          ref string SayPositionPre,
                                          ref string SayPositionPost,
                                          ref string SayRemainingTimePre,
                                          ref string SayRemainingTimePost,
                                          ref uint TimeToNextAnnouncement,
                                          ref uint AverageCallTime)
        {
            moduleInfo.Function = "GetQueueAttributes";

            lock (cLock) //Lock the pool
            {
                if (this.CheckExisted(QueueID) == true) //If QueueID already exist
                {
                    foreach (SQueue CS in cSQueueList) //Read attributes
                    {
                        if (QueueID.Equals(CS.strQueueID))
                        {
                            // Fills every ref parameter from the queue, AktQueueSize from its
                            // current call count.
                            CS.GetAttributes(ref Destination,
                                             ref AktQueueSize,
                                             ref MaxQueueSize,
                                             ref QueueTimeout,
                                             ref WaitMusic,
                                             ref SayPositionPre,
                                             ref SayPositionPost,
                                             ref SayRemainingTimePre,
                                             ref SayRemainingTimePost,
                                             ref TimeToNextAnnouncement,
                                             ref AverageCallTime);




                            STrace.TraceVerbose(moduleInfo, "Getting queue attributes: " +
                                               "QueueID: " + CS.strQueueID + ", " +
                                               "Destination: " + Destination + ", " +
                                               "AktQueueSize: " + AktQueueSize + ", " +
                                               "MaxQueueSize: " + MaxQueueSize + ", " +
                                               "QueueTimeout: " + QueueTimeout + ", " +
                                               "WaitMusic: " + WaitMusic + ", " +
                                               "SayPositionPre: " + SayPositionPre + ", " +
                                               "SayPositionPost: " + SayPositionPost + ", " +
                                               "SayRemainingTimePre: " + SayRemainingTimePre + ", " +
                                               "SayRemainingTimePost: " + SayRemainingTimePost + ", " +
                                               "TimeToNextAnnouncement: " + TimeToNextAnnouncement + ", " +
                                               "AverageCallTime: " + AverageCallTime);

                            return RESULT.OK; //Ok, Attributes are read
                        }
                    }
                }
            }

            // On NotOK the ref parameters keep the values the caller passed in.
            return RESULT.NotOK;
        }

        //Delete Queue from QueueList
        public RESULT DeleteQueue(string QueueID)
        {
            moduleInfo.Function = "DeleteQueue";
            lock (cLock)
            {
                if (this.CheckExisted(QueueID) == true)
                {
                    foreach (SQueue CS in cSQueueList)
                    {
                        if (QueueID.Equals(CS.strQueueID))
                        {
                            // The list changes inside the foreach, which works only because the
                            // method returns before the enumerator moves on; calls still waiting
                            // in the queue are dropped with it.
                            cSQueueList.RemoveAt(cSQueueList.IndexOf(CS));

                            STrace.TraceInfo(moduleInfo, "Queue with ID: " + QueueID + " deleted");
                            return RESULT.OK; //The queue has been deleted
                        }
                    }
                }
            }

            // An unknown ID is traced as an error here.
            STrace.TraceError(moduleInfo, "Queue with ID: " + QueueID + " deleting failed");
            return RESULT.NotOK; //Error, Queue doesn't exist
        }


        //Get some characteristics of the Queue
        public RESULT GetQueueStatus(string QueueID, uint CallID, ref uint AktQueueSize, ref uint Position, ref uint QueueTime)
        {
            moduleInfo.Function = "GetQueueStatus";
            lock (cLock)
            {
                if (this.CheckExisted(QueueID) == true)
                {
                    // Dead calls are purged in each queue the loop visits, that is every queue up
                    // to and including the requested one in list order; queues after it are left
                    // for a later request.
                    foreach (SQueue CS in cSQueueList)
                    {
                        // CheckDeadCalls only collects IDs and RemoveAllDeadCalls removes them, so
                        // this order matters; reversed, dead calls would linger until the next
                        // status request.
                        CS.CheckDeadCalls();    //Mark all dead calls
                        CS.RemoveAllDeadCalls();//Remove all dead calls if ane exist

                        if (QueueID.Equals(CS.strQueueID))
                        {
                            // Purging happens before this check, so a call that has just timed out
                            // is reported as not found.
                            if (CS.CheckExisted(CallID))
                            {
                                // Example: calls 7, 9 and 4 queued and CallID 9 waiting 30.6 s
                                // give AktQueueSize 3, Position 2 and QueueTime 30.
                                AktQueueSize = CS.GetSize();            //Get Current queue size
                                Position = CS.GetCallPosition(CallID);  //Get Queue position
                                QueueTime = CS.GetTimeInSec(CallID);    //Get time since call entered queue

                                STrace.TraceVerbose(moduleInfo, "QueueID: " + CS.strQueueID + ", " +
                                                   "CallID: " + CallID + ", " +
                                                   "AktQueueSize: " + AktQueueSize + ", " +
                                                   "Position: " + Position + ", " +
                                                   "QueueTime: " + QueueTime + ", " +
                                                   "RESULT: OK!");

                                return RESULT.OK; //Get queue characteristics are read successfully
                            }
                            else
                            {
                                // Queue found but call absent: the size is still reported,
                                // Position and QueueTime are set to 0, and the result is NotOK.
                                AktQueueSize = CS.GetSize();            //Get Current queue size
                                Position = 0;
                                QueueTime = 0;

                                STrace.TraceWarning(moduleInfo, "QueueID: " + CS.strQueueID + ", " +
                                                   "CallID: " + CallID + ", " +
                                                   "AktQueueSize: " + AktQueueSize + ", " +
                                                   "Position: " + Position + ", " +
                                                   "QueueTime: " + QueueTime + ", " +
                                                   "RESULT: FALSE!");
                                return RESULT.NotOK; //CallID not found in Queue
                            }
                        }
                    }
                }
            }
            
            // Reached when the queue ID is unknown; the logged size, position and time are the
            // caller's values, unchanged.
            STrace.TraceError(moduleInfo, "QueueID: " + QueueID + ", " +
                                          "CallID: " + CallID + ", " +
                                          "AktQueueSize: " + AktQueueSize + ", " +
                                          "Position: " + Position + ", " +
                                          "QueueTime: " + QueueTime + "RESULT: FALSE! (Do not exist)" );

            return RESULT.NotOK; //Error reading Queue characteristics
        }

        //Insert call into Queue
        public RESULT AddCallToQueue(string QueueID, uint CallID, uint Position) //Add call to specified Queue
        {
            moduleInfo.Function = "AddCallToQueue";

            lock (cLock)
            {
                if (this.CheckExisted(QueueID) == true) //If QueueID exist
                {
                    foreach (SQueue CS in cSQueueList)
                    {
                        if (QueueID.Equals(CS.strQueueID))
                        {
                            // Position 1 puts the call at the head and 2 at the tail; the queue's
                            // result, OK or SizeExceeded, goes straight back to the caller.
                            RESULT Res = CS.AddCall(CallID,Position); //Add call
                            
                            // Logged at info level whatever Res holds, SizeExceeded included.
                            STrace.TraceInfo(moduleInfo, "To QueueID: " + CS.strQueueID + ", " +
                                             "CallID: " + CallID);
                 
                            return Res;
                        }
                    }
                }
                else //If the queue doesn't exist
                {
                    STrace.TraceError(moduleInfo, "Queue is not exist. Adding to QueueID: " + QueueID + ", " +
                                         "CallID: " + CallID + " FAILED. Queue with such ID doesn't exist.");
                }
            }

            // Reached only when the queue ID is unknown.
            return RESULT.NotOK; //Error inserting call to the Queue
        }

        //Remove the call from the Queue
        public RESULT RemoveCallFromQueue(string QueueID, uint CallID)
        {
            // Traces from this method show the shortened name RmvCallFrmQueue.
            moduleInfo.Function = "RmvCallFrmQueue";

            lock (cLock)
            {
                if (this.CheckExisted(QueueID) == true) //If QueueID exist
                {
                    foreach (SQueue CS in cSQueueList)
                    {
                        if (QueueID.Equals(CS.strQueueID))
                        {
                            // RemoveCall answers OK even for a call that is not queued, so NotOK
                            // from this method means only that the queue ID is unknown.
                            RESULT Res = CS.RemoveCall(CallID); //Remove the Call 
                            STrace.TraceInfo(moduleInfo, "From QueueID: " + CS.strQueueID + ", " +
                                                     "CallID: " + CallID + " removing");
                        
                            return Res;
                        }
                    }
                }
            }
            
            STrace.TraceError(moduleInfo, "From QueueID: " + QueueID + ", " +
                                          "CallID: " + CallID + " removing FAILED");

            return RESULT.NotOK; //Error removing the Call
        }

        //Private methods
        private bool CheckExisted(string QueueID)
        {
            // Called only while a public method holds cLock, so it takes no lock itself;
            // QueueID.Equals throws NullReferenceException for a null ID once the list holds any
            // queue.
            foreach (SQueue CS in cSQueueList)
            {
                if (QueueID.Equals(CS.strQueueID))
                {
                    return true;
                }
            }
            return false;
        }     
    }
}
