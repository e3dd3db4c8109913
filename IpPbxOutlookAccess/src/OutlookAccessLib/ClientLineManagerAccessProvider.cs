/*
 * Wraps a COM line manager object so that it can be used from any thread. The constructor creates
 * the object, stores it in the COM Global Interface Table and subscribes this instance to its
 * event connection point, then drops its own direct reference. Each later request to the line
 * manager goes through ClmAction, which fetches a fresh pointer by the table cookie, runs the
 * work, traces any exception and releases the pointer. Line manager callbacks arrive in
 * PubOnLineMgrNotification and are forwarded as OnClientLineManagerNotification events. Dispose
 * unsubscribes first and then revokes the table entry.
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using IpPbx.CLMgrLib;
using SWConfigDataSharedLib.Tracing;
using IpPbx.Client.Helpers;
using IpPbx.Client.Interfaces;

namespace OutlookAccessLib
{
    public class ClientLineManagerAccessProvider : IDisposable, IClientLineMgrEventsPub, IClientLineManagerAccessProvider
    {
        static STraceInfo log = new STraceInfo(new TraceSwitch("Outlook", "Outlook", "2"), typeof(ClientLineManagerAccessProvider), true);

        // Use this to instantiate the Client Line Manager object
        private const string CLSID_ClientLineMgr = "f8e552f8-4c00-11d3-80bc-00105a653379";

        private bool disposed = false;
        /// <summary>
        /// Global Interface Table cookie that GetCLM uses to fetch the interface; 0 means the
        /// object is not registered or has already been revoked.
        /// </summary>
        private uint clientLineManagerCookie = 0;
        /// <summary>
        /// Connection point cookie returned by Advise; 0 means there is no subscription, which is
        /// what EventsOff reports.
        /// </summary>
        private int eventsCookie = 0;

        public bool EventsOff { get { return eventsCookie == 0; } }

        /// <summary>
        /// Starts with a no-op handler, so raising the event needs no null check when there are no
        /// subscribers.
        /// </summary>
        public event EventHandler<LineManagerEventArgs> OnClientLineManagerNotification = (c, e) => { };

        public ClientLineManagerAccessProvider()
        {
            // We need a non-thread-specific object
            // so we use the ole32 flavor instead of the CoType flavor.
            IClientLineMgrPub clm = (IClientLineMgrPub)ComHelper.CreateInstance(new Guid(CLSID_ClientLineMgr));

            try
            {
                // Store it in the Global Interface Table.
                clientLineManagerCookie = GlobalInterfaceTableHelper.RegisterInterface(clm, typeof(IClientLineMgrPub).GUID);
                // Subscribes with the direct pointer before it is released below; the table
                // registration holds its own reference to the object.
                SwitchEvents(clm, true);
            }
            finally
            {
                // Only the local reference is released here; every later access goes through the
                // table cookie.
                if (clm != null) ComHelper.ReleaseComObject(clm);
            }
        }

        public int NumberOfLines
        {
            get
            {
                int numOfLines = 0;
                try
                {
                    // ClmAction already traces failures of the call itself, so this catch covers
                    // failures outside its try, such as fetching the interface, and leaves the
                    // count at 0.
                    ClmAction(clm => clm.PubGetNumberOfLines(out numOfLines));
                }
                catch (Exception e)
                {
                    log.TraceException(e, true);
                    // If we can't get to the CLM we simply return 0 lines
                }
                return numOfLines;
            }
        }

        /// <summary>
        /// Returns string.Empty when the table yields no interface.
        /// </summary>
        public string ConvertNumber(PubCLMgrNumberStyle numberStyle, string number)
        {
            string conv = string.Empty;
            ClmAction(clm => clm.PubConvertNumber((uint)numberStyle, number, out conv));
            return conv;
        }

        /// <summary>
        /// Returns null when the line object is missing or any read fails, because result is
        /// assigned only after all reads and both conversions have completed.
        /// </summary>
        public LineStateUpdate GetLineStateUpdate(int iLine)
        {
            LineStateUpdate result = null;
            try
            {
                ClmAction(clm =>
                {
                    clm.PubGetLine(iLine, out IClientLinePub iLineObj);
                    if (iLineObj != null)
                    {
                        try
                        {
                            iLineObj.PubGetState(out int state);
                            iLineObj.PubGetDetails(out PubCLMgrLineDetails details);
                            var update = new LineStateUpdate
                            {
                                State = (PubCLMgrLineState)state,
                                IsOutgoing = details.m_bIsOutgoing != 0,
                                IsInternal = details.m_bIsInternalCall != 0,
                                PeerName = details.m_sPeerName,
                                OriginalPeerNumber = details.m_sPeerNumber
                            };
                            // Conversion styles 1 and 2 fill PlainPeerNumber and
                            // CanonicalPeerNumber respectively.
                            clm.PubConvertNumber((uint)1, details.m_sPeerNumber, out string convNumber);
                            update.PlainPeerNumber = convNumber;
                            clm.PubConvertNumber((uint)2, details.m_sPeerNumber, out convNumber);
                            update.CanonicalPeerNumber = convNumber;
                            result = update;
                        }
                        finally
                        {
                            // The line object is released even when a read or conversion throws.
                            ComHelper.ReleaseComObject(iLineObj);
                        }
                    }
                });
            }
            catch (Exception e)
            {
                log.TraceException(e, true);
            }
            return result;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // This must run before the revoke below, because ClmAction needs the cookie to get the
            // interface for Unadvise. The disposed flag turns repeated calls into no-ops.
            ClmAction(clm => SwitchEvents(clm, false));
            if (clientLineManagerCookie != 0)
            {
                GlobalInterfaceTableHelper.RevokeInterface(clientLineManagerCookie);
                clientLineManagerCookie = 0;
            }
            disposed = true;
        }

        ~ClientLineManagerAccessProvider()
        {
            // Do not re-create Dispose clean-up code here. 
            // Change placed in Dispose(). 
            Dispose(false);
        }

        /// <summary>
        /// Called by the line manager through the connection point; subscriber exceptions are
        /// traced here instead of being passed back to the COM caller.
        /// </summary>
        public void PubOnLineMgrNotification(int msg, int param)
        {
            try
            {
                OnClientLineManagerNotification(this, new LineManagerEventArgs(msg, param));
            }
            catch (Exception e)
            {
                log.TraceException(e, true);
            }
        }

        private static void ReleaseNonNullComObj(Object o)
        {
            if (o != null)
                ComHelper.ReleaseComObject(o);
        }

        private IClientLineMgrPub GetCLM()
        {
            return GlobalInterfaceTableHelper.GetInterface<IClientLineMgrPub>(clientLineManagerCookie);
        }

        private void SwitchEvents(IClientLineMgrPub clm, bool isOn)
        {
            // Get IConnectionPointContainer interface
            System.Runtime.InteropServices.ComTypes.IConnectionPointContainer icpc = null;
            System.Runtime.InteropServices.ComTypes.IConnectionPoint icp = null;
            try
            {
                icpc = clm as System.Runtime.InteropServices.ComTypes.IConnectionPointContainer;
                if (icpc != null)
                {
                    Guid eventsGuid = typeof(IClientLineMgrEventsPub).GUID;
                    icpc.FindConnectionPoint(ref eventsGuid, out icp);
                }

                if (isOn)
                {
                    // Advises only when not yet subscribed, so repeated calls never add a second
                    // subscription; with no connection point it returns and stays unsubscribed.
                    if (eventsCookie == 0)
                    {
                        if (icp == null) return;
                        icp.Advise(this, out eventsCookie);
                    }
                }
                else if (eventsCookie != 0)
                {
                    if (icp != null)
                        icp.Unadvise(eventsCookie);
                    // The cookie is cleared even when no connection point was found, so the
                    // instance then reads as unsubscribed.
                    eventsCookie = 0;
                }
            }
            finally
            {
                ReleaseNonNullComObj(icp);
                // The cast can return the same reference as clm, which belongs to the caller;
                // releasing it here would release the caller's reference.
                if (!ReferenceEquals(icpc, clm))
                    ReleaseNonNullComObj(icpc);
            }
        }

        /// <summary>
        /// Skips the action entirely when no interface comes back, traces exceptions from the
        /// action without rethrowing them, and releases the fetched pointer in a finally.
        /// </summary>
        private void ClmAction(Action<IClientLineMgrPub> doThisWithCLM)
        {
            IClientLineMgrPub clm = GetCLM();
            if (clm != null)
            {
                try
                {
                    try
                    {
                        doThisWithCLM(clm);
                    }
                    catch (Exception e)
                    {
                        log.TraceException(e, true);
                        // No particular action if we can't get to the CLM
                    }
                }
                finally
                {
                    ComHelper.ReleaseComObject(clm);
                }
            }
        }
    }
}
