/*
 * Tracks one telephone line's call as reported by the client line manager and reacts to state
 * changes. It looks up the caller in the loaded phone-number lists, shows or creates an Outlook
 * contact, and creates and finishes Outlook journal entries according to the add-in options. The
 * constructor and each OnLineStateChanged call pull a fresh LineStateUpdate through Refresh, which
 * first clears the per-call fields. The new state then selects the alerting, the active/ringing or
 * the inactive handling. The contact and journal COM objects are kept across calls under
 * instanceAccess and are released when the call ends or on Dispose.
 */
namespace OutlookAccessLib
{
    using System;
    using System.Runtime.InteropServices;
    using IpPbx.Client.Interfaces;
    using IpPbx.Client.Helpers;
    using Microsoft.Office.Interop.Outlook;
    using SWConfigDataSharedLib.Tracing;

    public sealed class LineDetails : IDisposable
    {
        /// <summary>
        /// only for trace output
        /// </summary>
        private static readonly STraceInfo Log =
            new STraceInfo(new System.Diagnostics.TraceSwitch("Outlook", "Outlook", "2"), typeof(LineDetails), true);

        /// <summary>
        /// Guards contact and journalItem, the only fields that are read or replaced under this
        /// lock.
        /// </summary>
        private readonly object instanceAccess = new object();
        /// <summary>
        /// Resource keys for the journal texts. When the resource lookup returns null, the key
        /// itself is used as the format string, so the text shows the literal key.
        /// </summary>
        private readonly string IDS_JournalBody = "IDS_JournalBody";
        private readonly string IDS_JournalSubjectOut = "IDS_JournalSubjectOut";
        private readonly string IDS_JournalSubject = "IDS_JournalSubject";

        // from addin
        private readonly IOutlookAddInOptionsKeeper confKeeper;

        // from provider
        private readonly IClientLineManagerAccessProvider clMgr;

        /// <summary>
        /// Source of number-to-contact matches. Lookups are skipped until its ListsLoaded is true.
        /// </summary>
        private readonly IPhoneNumList phoneNumList;

        // get from line via CLM
        private PubCLMgrLineState lineState;
        private bool isOutgoing;
        private bool isInternalCall;
        private bool isNumeric;
        private bool isConnected;
        private bool callSucceeded;
        private string peerNumber;
        private string peerName;
        /// <summary>
        /// strippedNumber is used for the contact lookup. canonicalNumber is used for the journal
        /// text and for new contacts.
        /// </summary>
        private string strippedNumber;
        private string canonicalNumber;

        // set on line active or ringing
        private DateTime? dtStart;

        // own stuff
        private ContactItem contact;
        /// <summary>
        /// At most one journal entry is held at a time. PopUpJournalEntry creates none while this
        /// is set, and the inactive handling writes its Duration and saves it.
        /// </summary>
        private JournalItem journalItem;

        /// <summary>
        /// Refresh runs at once, so the first OnLineStateChanged can compare the new peer number
        /// against the current one.
        /// </summary>
        public LineDetails(int lineId, IOutlookAddInOptionsKeeper addinConfigKeeper, IClientLineManagerAccessProvider clm, IPhoneNumList phoneNumList)
        {
            LineId = lineId;
            confKeeper = addinConfigKeeper;
            clMgr = clm;
            this.phoneNumList = phoneNumList;
            Refresh();
        }

        public int LineId { get; }

        /// <summary>
        /// Becomes true on the first active or ringing handling, even without a peer number, and
        /// becomes false again only when the call goes inactive or is terminated.
        /// </summary>
        public bool RequiresStateChangeNotification { get; private set; }

        /// <summary>
        /// Releases the COM references only. An open journal entry is neither given a duration nor
        /// saved here.
        /// </summary>
        public void Dispose()
        {
            ReleaseOutlookInterfaces();
        }

        /// <summary>
        /// Line of plugin has changed
        /// </summary>
        public void OnLineStateChanged()
        {
            Log.TraceInfo($"LineDetails.OnLineStateChanged: Line: {LineId}");

            // The old number is kept only if the old state was active or ringing, and it must be
            // read before Refresh overwrites it. Example: ringing with 123, then active with 123,
            // is skipped below, so no second lookup or journal entry happens when the call is
            // answered.
            var handledNumber = string.Empty;
            if (lineState == PubCLMgrLineState.PubLSActive || lineState == PubCLMgrLineState.PubLSRinging)
            {
                handledNumber = peerNumber;
            }

            Refresh();

            // Other states, such as hold, conference or transfer, fall through and change nothing.
            // If Refresh failed, lineState is PubLSNone and nothing happens either.
            switch (lineState)
            {
                case PubCLMgrLineState.PubLSAlerting: // short before ringing
                    OnPubLSAlertingState();
                    break;
                case PubCLMgrLineState.PubLSRinging:
                case PubCLMgrLineState.PubLSActive:
                    if (handledNumber != peerNumber)
                    {
                        OnPubLSActiveState();
                    }

                    break;
                case PubCLMgrLineState.PubLSInactive:
                case PubCLMgrLineState.PubLSTerminated:
                    OnPubLSInactiveState();
                    break;
            }
        }

        #region OutlookInterfaceHelper

        private void ReleaseContact()
        {
            lock (instanceAccess)
            {
                if (contact != null)
                    ComHelper.ReleaseComObject(contact);
                contact = null;
            }
        }

        private void ReleaseJournal()
        {
            lock (instanceAccess)
            {
                if (journalItem != null)
                    ComHelper.ReleaseComObject(journalItem);
                journalItem = null;
            }
        }

        private void ReleaseOutlookInterfaces()
        {
            ReleaseContact();
            ReleaseJournal();
        }

        /// <summary>
        /// Clears only the per-call data taken from the line. dtStart, isConnected and the COM
        /// objects survive, so a running call keeps its start time across refreshes.
        /// </summary>
        private void Reset()
        {
            peerName = string.Empty;
            peerNumber = string.Empty;
            strippedNumber = string.Empty;
            canonicalNumber = string.Empty;
            isOutgoing = false;
            isInternalCall = false;
            lineState = PubCLMgrLineState.PubLSNone;
            callSucceeded = false;
            isNumeric = false;
        }

        private void ResetTime()
        {
            dtStart = null;
            isConnected = false;
        }

        #endregion

        private void Refresh()
        {
            Reset();

            // If the update cannot be fetched, the fields keep the values Reset gave them.
            LineStateUpdate ld = null;
            try
            {
                ld = clMgr.GetLineStateUpdate(LineId);
            }
            catch (Exception e)
            {
                Log.TraceException(e, true);
            }

            if (ld == null)
            {
                Log.TraceError($"LineDetails[{LineId}]: Can not get line state update from CLMgr");
                return;
            }

            lineState = ld.State;
            // True only for the states that follow a connect. For an outgoing call, alerting and
            // ringing are not success, so the success-only journal waits for the active state.
            callSucceeded = (lineState == PubCLMgrLineState.PubLSActive ||
                             lineState == PubCLMgrLineState.PubLSOnHold ||
                             lineState == PubCLMgrLineState.PubLSConferenceActive ||
                             lineState == PubCLMgrLineState.PubLSConferenceOnHold ||
                             lineState == PubCLMgrLineState.PubLSTransferring ||
                             lineState == PubCLMgrLineState.PubLSDirectCall);
            isOutgoing = ld.IsOutgoing;
            isInternalCall = ld.IsInternal;
            peerName = ld.PeerName;
            peerNumber = ld.OriginalPeerNumber;

            strippedNumber = string.Empty;
            // Peer number "0" counts as internal and is used unchanged for the lookup.
            // canonicalNumber then stays empty.
            if ("0".Equals(peerNumber))
            {
                strippedNumber = peerNumber;
                isInternalCall = true;
            }
            else
            {
                if (!string.IsNullOrEmpty(ld.PlainPeerNumber))
                {
                    strippedNumber = ld.PlainPeerNumber;
                    float f;
                    // isNumeric gates creating a new contact: a plain digit string such as 4171234
                    // parses, while text with letters does not.
                    if (float.TryParse(strippedNumber, out f))
                    {
                        isNumeric = true;
                    }
                }

                if (!string.IsNullOrEmpty(ld.CanonicalPeerNumber)) canonicalNumber = ld.CanonicalPeerNumber;
            }

            Log.TraceInfo(
                $"LineDetails[{LineId}]: State={lineState}, peerNumber={peerNumber}, peerName={peerName}, isOutgoing={isOutgoing}");
        }

        private void OnPubLSActiveState()
        {
            Log.TraceInfo("LineDetails.OnPubLSActiveState");
            // Marks that the call was seen active or ringing. Only then is the journal duration
            // written when the call ends.
            if (!isConnected && (lineState == PubCLMgrLineState.PubLSActive || lineState == PubCLMgrLineState.PubLSRinging))
            {
                isConnected = true;
            }

            RequiresStateChangeNotification = true;

            if (string.IsNullOrEmpty(peerNumber))
            {
                Log.TraceWarning("LineDetails.OnPubLSActiveState > PeerNumber is empty");
                return;
            }

            // For an incoming call, the contact is looked up first so the contact display and the
            // journal entry can use it. A single catch covers all three steps, so an exception in
            // one skips the rest.
            if (!isOutgoing) // incoming call
            {
                try
                {
                    GetOutlookContact();
                    IsActiveCallShownOrCreatedAsOutlookContact();
                    IsActiveJournalCallEntryWritten();
                }
                catch (Exception e)
                {
                    Log.TraceException(e, true);
                }
            }
            else
            {
                if (callSucceeded && confKeeper.Config.JournalOutgoingCallSuccess)
                {
                    PopUpJournalEntry(confKeeper.Config.ShowJournalOutgoingCall);
                }
            }

            Log.TraceInfo("LineDetails.OnPubLSActiveState done");
        }

        private void OnPubLSInactiveState()
        {
            Log.TraceInfo("LineDetails.OnPubLSInactiveState");

            try
            {
                lock (instanceAccess)
                {
                    // An entry created while alerting for a call never seen active or ringing is
                    // not saved here. ReleaseOutlookInterfaces below drops it.
                    if (journalItem != null && isConnected)
                    {
                        // Duration is in whole minutes, at least 1: 30 seconds gives 0.5 and then
                        // 1; 150 seconds gives 2.5, which the cast truncates to 2. A missing
                        // dtStart gives 0 and then 1.
                        var duration = dtStart != null ? (DateTime.Now - dtStart.Value).TotalMinutes : 0;

                        journalItem.Duration = (int) (duration < 1 ? 1 : duration);
                        journalItem.Save();
                        ReleaseJournal();
                    }
                }
            }
            catch (Exception e)
            {
                Log.TraceException(e, true);
            }

            // Runs after the save attempt, even if it threw, so every call ends with no COM
            // objects held and cleared per-call state.
            ReleaseOutlookInterfaces();
            Reset();
            ResetTime();
            RequiresStateChangeNotification = false;
            Log.TraceInfo("LineDetails.OnPubLSInactiveState done");
        }

        private void OnPubLSAlertingState()
        {
            Log.TraceInfo("LineDetails.OnPubLSAlertingState");
            // With JournalOutgoingCallAlways, the entry is created before the peer answers. A
            // later success-only request then finds journalItem set and creates nothing.
            if (isOutgoing && confKeeper.Config.JournalOutgoingCallAlways)
            {
                PopUpJournalEntry(confKeeper.Config.ShowJournalOutgoingCall);
            }

            Log.TraceInfo("LineDetails.OnPubLSAlertingState done");
        }

        #region LostParts

        /// <param name="popUp">if true: journal entry will be shown</param>
        private void PopUpJournalEntry(bool popUp)
        {
            Log.TraceInfo("PopUpJournalEntry");

            // Body is the resource format filled with canonicalNumber, followed by the peer name
            // if there is one.
            var body = string.Format(Restrings.ResourceManager.GetString(IDS_JournalBody, Restrings.Culture) ??
                                     IDS_JournalBody, canonicalNumber);
            if (!string.IsNullOrEmpty(peerName))
            {
                body += " " + peerName;
            }

            // Subject text depends on direction and shows the peer name, or the canonical number
            // when there is no name.
            var subjectindex = isOutgoing ? IDS_JournalSubjectOut : IDS_JournalSubject;
            var subject = string.Format(Restrings.ResourceManager.GetString(subjectindex, Restrings.Culture) ??
                                        subjectindex, string.IsNullOrEmpty(peerName) ? canonicalNumber : peerName);

            // dtStart is set before the check below, so a second call while an entry is held still
            // moves the start used for the final duration.
            dtStart = DateTime.Now;

            lock (instanceAccess)
            {
                if (journalItem != null)
                {
                    return;
                }

                // contact may be null here, for example when no match was found. It is passed on
                // as it is.
                journalItem = OutlookAccessProvider.CreateJournalEntryWithContact(subject, body, dtStart.Value,
                    contact, popUp);
                Log.TraceInfo("PopUpJournalEntry: " + (journalItem != null ? "Success" : "Failed to create") + ": " + subject);
            }
        }

        private void IsActiveCallShownOrCreatedAsOutlookContact()
        {
            Log.TraceInfo("IsActiveCallShownOrCreatedAsOutlookContact");

            if (isOutgoing)
            {
                //you made the call, you dont need to know who you called ;)
                return;
            }

            // && binds tighter than ||, so this reads (external and IdentifyExternalCall) or
            // (internal and IdentifyInternalCall).
            if (!isInternalCall && confKeeper.Config.IdentifyExternalCall || isInternalCall && confKeeper.Config.IdentifyInternalCall)
            {
                // Only the ringing state shows or creates a contact. An incoming call first seen
                // as active gets no contact popup.
                if (lineState != PubCLMgrLineState.PubLSRinging)
                {
                    Log.TraceInfo(
                        "IsActiveCallShownOrCreatedAsOutlookContact done > Call is not in ringing state");
                    return;
                }

                lock(instanceAccess)
                {
                    if (contact != null)
                    {
                        OutlookAccessProvider.ShowContactDetails(contact);
                        Log.TraceInfo("IsActiveCallShownOrCreatedAsOutlookContact done > Result: Show");
                        return;
                    }
                }


                // not found but create it from external numbers if wanted
                if (isNumeric && confKeeper.Config.CreateNewContact)
                {
                    // Reached only when no contact was found, for a number that parsed as numeric
                    // and with CreateNewContact set. It uses the canonical number and the peer
                    // name.
                    OutlookAccessProvider.CreateNoSaveNewContact(canonicalNumber, peerName);
                    Log.TraceInfo("IsActiveCallShownOrCreatedAsOutlookContact done > Result: Create");
                    return;
                }
            }

            Log.TraceInfo("IsActiveCallShownOrCreatedAsOutlookContact done > Result: false");
        }

        private void IsActiveJournalCallEntryWritten()
        {
            Log.TraceInfo("IsActiveJournalCallEntryWritten");

            // res is used only for the trace output.
            var res = false;
            if (isOutgoing)
            {
                if (callSucceeded && confKeeper.Config.JournalOutgoingCallSuccess)
                {
                    PopUpJournalEntry(confKeeper.Config.ShowJournalOutgoingCall);
                    res = true;
                }
            }
            else
            {
                // Internal and external incoming calls each have their own enable flag and their
                // own flag for showing the entry.
                if (isInternalCall && confKeeper.Config.JournalInternalIncomingCall)
                {
                    PopUpJournalEntry(confKeeper.Config.ShowJournalInternalIncomingCall);
                    res = true;
                }
                else if (!isInternalCall && confKeeper.Config.JournalExternalIncomingCall)
                {
                    PopUpJournalEntry(confKeeper.Config.ShowJournalExternalIncomingCall);
                    res = true;
                }
            }

            Log.TraceInfo($"IsActiveJournalCallEntryWritten done > Result: {res}");
        }

        private void GetOutlookContact()
        {
            Log.TraceInfo("GetOutlookContact");

            // Releasing first means that every early return, or a failed lookup, leaves contact
            // null.
            ReleaseContact();
            if (string.IsNullOrEmpty(strippedNumber))
            {
                Log.TraceWarning("GetOutlookContact > LineDetails do not contain a number");
                return;
            }

            // While the lists are still loading, the call is handled as unmatched, and no retry
            // happens for this call.
            if (!phoneNumList.ListsLoaded)
            {
                Log.TraceWarning("GetOutlookContact > GAL not loaded completely. Please come back later.");
                return;
            }

            Log.TraceInfo("GetOutlookContact > Number: " + strippedNumber);

            // internal or from 3 digits upwards are called
            if (isInternalCall && !string.IsNullOrEmpty(strippedNumber) ||
                (!isInternalCall && strippedNumber != null && strippedNumber.Length > 2))
            {
                ContactWrapperExtract entry;

                if (phoneNumList.FindEntry(strippedNumber, isInternalCall, true, false, out entry) && entry != null)
                {
                    Log.TraceInfo(
                        $"GetOutlookContact > Name: {entry.Name}, EntryId: {entry.EntryId}, OutlookEntryId: {entry.OutlookEntryId}");

                    var c = OutlookAccessProvider.GetContact(entry.OutlookEntryId, entry.StoreId);
                    if (c != null)
                    {
                        Log.TraceInfo("GetOutlookContact > GetContact > Success");
                    }
                    else
                    {
                        Log.TraceWarning("GetOutlookContact > GetContact > Failed");
                    }

                    // The result is stored even when it is null, so a null contact means no usable
                    // match.
                    lock(instanceAccess)
                    {
                        contact = c;
                    }
                }
                else
                {
                    Log.TraceInfo("GetOutlookContact > No match found");
                }
            }

            Log.TraceInfo("GetOutlookContact done");
        }

        #endregion
    }
}
