/*
 * COM-visible entry point that lets callers subscribe to and unsubscribe from the presence of a
 * local entity, working through the process-wide PresenceManager returned by
 * GetPresentitiyManager. The two subscribe methods that do work take the caller's object as
 * ISubscription and resolve the target's PresentitiyContext. Unless told to ignore it, they check
 * that the subscriber may receive status from the target. They then enqueue the subscription,
 * write the local Subscription ID back into the caller's object and register it with the manager.
 * UnSubscribe later reads that reference ID back to find and remove the subscription, so a
 * subscribe must succeed before its unsubscribe can find anything.
 */
namespace IpPbxPresMgr
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.InteropServices;
    using IpPbxCDSSharedServiceLib.CommonModules;
    using IpPbxPresMgr.Config;
    using IpPbxPresMgr.PresentityManagement;
    using IpPbxPresMgrSubs;
    using SWConfigDataSharedLib.Tracing;

    [ComVisible(true)]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class SiteSubscriptionManagerImpl : ISiteSubscriptionManager
    {
        /// <summary>
        /// One trace source, static and shared by all instances, is used for every info, warning,
        /// error and exception entry written by this class.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.PresenceManager, typeof(SiteSubscriptionManagerImpl));

        #region ISiteSubscriptionManager Member

        /// <summary>
        /// This member and the others marked obsolete throw NotImplementedException directly. They
        /// sit outside any try block, so no trace entry is written and the exception is not
        /// converted to a COMException here.
        /// </summary>
        [Obsolete("Not implemented")]
        public void SubscribeByUserID(int iSubscriberUserID, int iUserID, object cSubscriptionDisp, int iTimeoutInSeconds, bool bIgnoreStatusRelation)
        {
            throw new NotImplementedException();
        }

        [Obsolete("Not implemented")]
        public void SubscribeByNameOrNumber(int iSubscriberUserID, string sNumberOrName, object cSubscriptionDisp, int iTimeoutInSeconds, bool bIgnoreStatusRelation, out int iSubscribedUserID)
        {
            throw new NotImplementedException();
        }

        [Obsolete("Not implemented")]
        public void SubscribeIntersiteSyncData(string sSourceHost, object cSubscriptionDisp, int iTimeoutInSeconds)
        {
            throw new NotImplementedException();
        }

        [Obsolete("Not implemented")]
        public void SubscribeIntersitePresence(Guid gAddressedSiteID, string sAddressedHost, string sSourceHost, object cIntersiteSubscriptionDisp, int iTimeoutInSeconds)
        {
            throw new NotImplementedException();
        }

        [Obsolete("Not implemented")]
        public void ReSubscribe(object cSubscriptionDisp)
        {
            throw new NotImplementedException();
        }

        [Obsolete("Not implemented")]
        public void ReSubscribeIntersite(object cIntersiteSubscriptionDisp)
        {
            throw new NotImplementedException();
        }

        public void UnSubscribe(object cSubscriptionDisp)
        {
            try
            {
                // A non-null object that does not implement ISubscription fails here too. Its
                // ArgumentException reaches the general catch below and becomes an E_FAIL
                // COMException, not E_INVALIDARG.
                if ((cSubscriptionDisp == null) || !(cSubscriptionDisp is ISubscription))
                {
                    throw new ArgumentException("Invalid argument cSubscriptionDisp");
                }

                ISubscription cUnSubscription = (ISubscription)cSubscriptionDisp;
                // From here on only the typed local refers to the caller's object inside this
                // method.
                cSubscriptionDisp = null;

                long lPresMgrReferenceID = cUnSubscription.GetPresMgrReferenceID();
                // long.MinValue means no reference ID is set on the object. In that case nothing
                // is looked up or traced and the call returns normally.
                if (lPresMgrReferenceID != long.MinValue)
                {
                    ClassTrace.TraceInfo("UnSubscribe", "{0:X}", lPresMgrReferenceID);

                    // The reference ID is the local Subscription's ID, which the subscribe methods
                    // stored with SetPresMgrReferenceID.
                    Subscription cSubscription = PresenceManager.GetPresentitiyManager().GetSubscription(lPresMgrReferenceID);
                    if (cSubscription != null)
                    {
                        // A false result is only traced as a warning, so unsubscribing twice does
                        // not make the call fail.
                        if (!PresenceManager.GetPresentitiyManager().RemoveSubscription(cSubscription))
                        {
                            ClassTrace.TraceWarning("UnSubscribe", "Subscription with RefID {0:X} already unsubscribed", lPresMgrReferenceID);
                        }
                    }
                    else
                    {
                        ClassTrace.TraceWarning("UnSubscribe", "Subscription with RefID {0:X} could not be found", lPresMgrReferenceID);
                    }
                }
            }
            catch (COMException)
            {
                // A COMException is rethrown unchanged so its HRESULT reaches the COM caller as it
                // was.
                ClassTrace.TraceError("UnSubscribe", "Failed");
                throw;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("UnSubscribe", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                // Any other exception becomes E_FAIL, with type, message and stack trace in the
                // text. For example, an ArgumentException with message "Invalid argument
                // cSubscriptionDisp" yields "Exception: ArgumentException with Invalid argument
                // cSubscriptionDisp at ...".
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", ex.GetType().Name, ex.Message, ex.StackTrace), Hresult.E_FAIL);
            }
        }

        [Obsolete("Not implemented")]
        public void ReceivePresencePublication(int iUserID, uint uiDeviceID, string sPresencePublicationDocument)
        {
            throw new NotImplementedException();
        }

        public void UnSubscribeAll()
        {
            try
            {
                // Every registered subscription is removed through the manager. Errors are traced
                // and converted the same way as in UnSubscribe.
                PresenceManager.GetPresentitiyManager().RemoveAllSubscriptions();
            }
            catch (COMException)
            {
                ClassTrace.TraceError("Subscribe", "Failed");
                throw;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("Subscribe", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", ex.GetType().Name, ex.Message, ex.StackTrace), Hresult.E_FAIL);
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public void SubscribeByNameOrNumber2(int iSubscriberUserID, string sNumberOrName, [MarshalAs(UnmanagedType.IDispatch)] object cSubscriptionDisp, int iTimeoutInSeconds, bool bIgnoreStatusRelation, bool bSignalAlertingState, out int iSubscribedEntityType, out int iSubscribedSiteID, out int iSubscribedEntityID)
        {
            // This stays null until the argument has been checked and cast. The catch blocks call
            // back into the caller's object only through this variable, so failures before the
            // cast never touch that object.
            ISubscription cSubscription = null;
            // The reason passed to UnSubscribeByNotifierWithReason on failure. It remains Unknown
            // for failures no check assigns, for example an exception thrown by EnqueueSubscribe.
            EUnsubscribeReason eUnsubscribeReason = EUnsubscribeReason.Unknown;

            try
            {
                ClassTrace.TraceInfo("SubscribeByNameOrNumber", "({0},{1},...,{2})", iSubscriberUserID, sNumberOrName, bIgnoreStatusRelation);
                PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
                // The stopped state is checked before the argument, so a stopped manager makes the
                // call fail even with a valid subscription object.
                if (cPresenceManager.Stopped)
                {
                    eUnsubscribeReason = EUnsubscribeReason.Shutdown;
                    throw new SystemException("PresenceManager stopped");
                }

                if ((cSubscriptionDisp == null) || !(cSubscriptionDisp is ISubscription))
                {
                    throw new ArgumentException("Invalid argument cSubscriptionDisp");
                }

                cSubscription = (ISubscription)cSubscriptionDisp;
                cSubscriptionDisp = null;

                // Resolution uses the number or name as given. A null context is reported to the
                // caller's object as PresentityContextNotFound and to the COM caller as
                // E_INVALIDARG.
                PresentitiyContext cPresentityContext = cPresenceManager.GetPresentityContext(sNumberOrName);
                if (cPresentityContext == null)
                {
                    eUnsubscribeReason = EUnsubscribeReason.PresentityContextNotFound;
                    throw new ArgumentException(string.Format("Presentity Context could not be found by number or name: {0}", sNumberOrName));
                }

                ClassTrace.TraceVerbose("SubscribeByNameOrNumber", "Found User: {0}", cPresentityContext.GetEntityID().ToString());

                // The subscriber is always taken as a user on the local site, whatever site or
                // type the target has.
                QualilifiedEntityID cEntityID = new QualilifiedEntityID(PresentitiySiteManager.LocalPresentitySiteManager.iSiteID, iSubscriberUserID, QualilifiedEntityType.User);
                QualilifiedEntityID cSubscribedEntityID = cPresentityContext.GetEntityID();

                // The out values describe the resolved target, which may be on another site or of
                // a non-user entity type.
                iSubscribedEntityType = (int)cSubscribedEntityID.eQualilifiedEntityType;
                iSubscribedSiteID = cSubscribedEntityID.iSiteID;
                iSubscribedEntityID = cSubscribedEntityID.iEntityID;

                // When bIgnoreStatusRelation is true the permission check is skipped. Otherwise
                // the subscriber (A) must be allowed to receive Status signals from the target
                // (B).
                if (!bIgnoreStatusRelation)
                {
                    if (!cPresenceManager.SignalRelationManager.IsUserAAllowedToReceiveStatusFromUserB(cEntityID, cSubscribedEntityID, SignalType.Status))
                    {
                        ClassTrace.TraceInfo("SubscribeByNameOrNumber", "No status signalling from user {0} to user {1} configured", cSubscribedEntityID, cEntityID);
                        eUnsubscribeReason = EUnsubscribeReason.NoRequiredRelationFound;
                        throw new ArgumentException(string.Format("No status signalling from user {0} to user {1} configured", cSubscribedEntityID, cEntityID));
                    }
                }

                // Order matters here. The local Subscription is created first, its ID is written
                // into the caller's object so UnSubscribe can locate it, and only then is it
                // registered with the manager.
                Subscription cLocalSubscription = cPresentityContext.EnqueueSubscribe(cSubscription, iTimeoutInSeconds, cEntityID, bSignalAlertingState);

                long lPresMgrReferenceID = cLocalSubscription.ID;
                cSubscription.SetPresMgrReferenceID(lPresMgrReferenceID);

                cPresenceManager.AddSubscription(cLocalSubscription);

                // pointer to interface is stored in subscription object
                cSubscription = null;
            }
            catch (COMException)
            {
                // On failure after the cast, the caller's object is told with the recorded reason
                // that the subscription ended before the error propagates.
                cSubscription?.UnSubscribeByNotifierWithReason((int)eUnsubscribeReason);
                ClassTrace.TraceError("Subscribe", "Failed");
                throw;
            }
            catch (ArgumentException ex)
            {
                // Argument problems (bad object, unknown target, missing relation) are traced only
                // as warnings, not errors.
                cSubscription?.UnSubscribeByNotifierWithReason((int)eUnsubscribeReason);
                ClassTrace.TraceWarning("Subscribe", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                // Only the message is kept, with E_INVALIDARG. For an unknown name "abc" the COM
                // caller gets "Presentity Context could not be found by number or name: abc".
                throw new COMException(ex.Message, Hresult.E_INVALIDARG);
            }
            catch (Exception ex)
            {
                cSubscription?.UnSubscribeByNotifierWithReason((int)eUnsubscribeReason);
                ClassTrace.TraceError("Subscribe", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", ex.GetType().Name, ex.Message, ex.StackTrace), Hresult.E_FAIL);
            }
        }

        [SuppressMessage("Microsoft.Reliability", "CA2000:Dispose objects before losing scope")]
        public void SubscribeByUserID2(int iSubscriberUserID, int iUserID, object cSubscriptionDisp, int iTimeoutInSeconds, bool bIgnoreStatusRelation, bool bSignalAlertingState)
        {
            // Unlike SubscribeByNameOrNumber2, this path records no unsubscribe reason. It calls
            // UnSubscribeByNotifier on failure and maps argument errors to E_FAIL instead of
            // E_INVALIDARG.
            ISubscription cSubscription = null;

            try
            {
                PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
                if (cPresenceManager.Stopped)
                {
                    throw new SystemException("PresenceManager stopped");
                }

                if ((cSubscriptionDisp == null) || !(cSubscriptionDisp is ISubscription))
                {
                    throw new ArgumentException("Invalid argument cSubscriptionDisp");
                }

                cSubscription = (ISubscription)cSubscriptionDisp;

                // The target is looked up by Guid.Empty together with the user ID.
                PresentitiyContext cPresentityContext = cPresenceManager.GetPresentityContext(Guid.Empty, iUserID);

                // The subscriber is built the same way as in SubscribeByNameOrNumber2, as a user
                // on the local site.
                QualilifiedEntityID cEntityID = new QualilifiedEntityID(PresentitySiteManagerSiteID(), iSubscriberUserID, QualilifiedEntityType.User);

                if (!bIgnoreStatusRelation)
                {
                    EntityID cSubscribedEntityID = cPresentityContext.GetEntityID();
                    if (!cPresenceManager.SignalRelationManager.IsUserAAllowedToReceiveStatusFromUserB(cEntityID, cSubscribedEntityID, SignalType.Status))
                    {
                        ClassTrace.TraceInfo("SubscribeByUserID", "No Status signalling from user {0} to user {1} configured", cSubscribedEntityID, cEntityID);
                        throw new ArgumentException(string.Format("No Status signalling from user {0} to user {1} configured", cSubscribedEntityID, cEntityID));
                    }
                }

                Subscription cLocalSubscription = cPresentityContext.EnqueueSubscribe(cSubscription, iTimeoutInSeconds, cEntityID, bSignalAlertingState);

                long lPresMgrReferenceID = cLocalSubscription.ID;
                // As in SubscribeByNameOrNumber2, the reference ID is written back before
                // registration so UnSubscribe can later find the subscription by it.
                cSubscription.SetPresMgrReferenceID(lPresMgrReferenceID);

                cPresenceManager.AddSubscription(cLocalSubscription);
            }
            catch (COMException)
            {
                cSubscription?.UnSubscribeByNotifier();
                ClassTrace.TraceError("Subscribe", "Failed");
                throw;
            }
            catch (Exception ex)
            {
                cSubscription?.UnSubscribeByNotifier();
                ClassTrace.TraceError("Subscribe", "Failed with {0}", ex.Message);
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    ClassTrace.TraceException(ex, true);
                }
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", ex.GetType().Name, ex.Message, ex.StackTrace), Hresult.E_FAIL);
            }
        }

        #endregion ISiteSubscriptionManager Member

        /// <summary>
        /// Returns the site ID of the local presentity site manager, used to qualify the subscriber
        /// in SubscribeByUserID2.
        /// </summary>
        private static int PresentitySiteManagerSiteID()
        {
            return PresentitiySiteManager.LocalPresentitySiteManager.iSiteID;
        }
    }
}
