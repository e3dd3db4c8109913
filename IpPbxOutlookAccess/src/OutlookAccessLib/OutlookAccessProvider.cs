/*
 * Wraps Outlook COM automation for a telephony client: loading the global address list, free/busy
 * lookups, resolving recipients, creating mail, task, meeting, journal and contact items, showing
 * items, reading the current appointment, and watching or enumerating contact folders. Apart from
 * IsOutlookRunning and IsOutlookReady, each public operation hands a delegate to OutlookAppAction.
 * That method attaches to the running Outlook through GetOutlookApplication, runs the delegate and
 * then releases the Application. If Outlook cannot be reached the delegate never runs, and the
 * method returns the defaults it set up in captured locals, which it copies into out parameters
 * afterwards. COM objects are released in finally blocks through ReleaseNonNullComObj, except
 * items handed back to callers, which the caller then owns.
 */
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using IpPbx.Client.Plugin.Outlook.RegistrySettings;
using SWConfigDataSharedLib;
using IpPbx.Client.Helpers;
using SWConfigDataSharedLib.Tracing;

namespace OutlookAccessLib
{
    /// <summary>
    /// WARNING: This code is ignorant of Outlook versions!
    /// Outlook guarantees us a downlevel compatibility and forward compatibility!
    /// The best VStudio downloading source for this interop is Microsoft Office 15.0 Primary Interop Assemblies.
    /// </summary>
    /// <remarks>
    /// This class is written to use the Front-door API for Timer ITemActions.  This interface is not preferred because of all the issues
    /// that can rise up when accessing Outlook object models from a background thread.  For better robustness is would be ideal to use the
    /// asynchronous API for has access to the Outlook ItemActions object that can be invoked from a different thread that the one hosting the Outlook process.
    /// The problem is that Async protocol was added in version 14.0 of Outlook.  This interface is to serve versions 12 and 14 that don't have the
    /// async support, therefore we are forced to use the slower way.
    /// </remarks>
    public static class OutlookAccessProvider
    {
        #region Trace services
        /// <summary>
        /// Shared trace sink used by every method here; the TraceSwitch named "Outlook" governs how
        /// much of the logging below is emitted.
        /// </summary>
        private static readonly STraceInfo Log = new STraceInfo(new TraceSwitch("Outlook", "Outlook", "2"),
                                                                typeof(OutlookAccessProvider), true);
        #endregion

        /// <summary>
        /// HRESULT recognised in GetOutlookApplication so that an Outlook that has no attachable
        /// object yet is logged as a warning rather than as a full exception.
        /// </summary>
        private const int MK_E_UNAVAILABLE = unchecked((int)0x800401E3);

        /// <summary>
        /// Cheap precheck that GetOutlookApplication runs before any attempt to attach.
        /// </summary>
        public static bool IsOutlookRunning()
        {
            // Checks for a process by name (or a client object registered in this process); a running process does not mean the object model
            // is reachable, which is what IsOutlookReady adds.
            return ComHelper.IsActiveObjectRegistered("Outlook.Application") || (Process.GetProcessesByName("OUTLOOK").Length > 0);
        }

        /// <summary>
        /// True only when GetOutlookApplication actually returned an Application; the object is
        /// released at once, so each call attaches and detaches and keeps nothing.
        /// </summary>
        public static bool IsOutlookReady()
        {
            Application app = GetOutlookApplication();
            bool retCode = (app != null);
            ReleaseNonNullComObj(app);
            return retCode;
        }

        /// <summary>
        /// Gets the global address list
        /// </summary>
        /// <param name="canceller">
        /// Values in a <see cref="CancellationTokenSource"/> instance which can be used to cancels the loading of the
        /// global address list from within this method.
        /// </param>
        /// <param name="maxEntries">
        /// Optional value which specifies the maximum number of GAL entries to load. Default = -1, which indicates that
        /// no maximum exists.
        /// </param>
        /// <returns>
        /// Returns a <see cref="IEnumerable{T}"/> enumeration from which a <code>foreach</code> over all loaded global
        /// address list entries can be made.
        /// </returns>
        /// <remarks>
        /// This method cancels the loading of the global address list if Outlook is closed.
        /// </remarks>
        public static IEnumerable<IpPbxGlobalAddressListEntry> GetGlobalAddressList(
            CancellationTokenSource canceller, int maxEntries = -1)
        {
            // Stays null unless the address list has at least one entry and no error occurs before
            // the list is created. Callers therefore get null, not an empty list, for a missing,
            // empty or unavailable address list, and also when Outlook is not reachable.
            List<IpPbxGlobalAddressListEntry> result = null;

            // The lambda runs only when OutlookAppAction obtains an Application; it communicates
            // back solely by assigning the captured result.
            OutlookAppAction(app =>
                {
                    AddressList addressList = null;
                    AddressEntries addressEntries = null;
                    // The security manager instance is kept in a variable because the loop polls
                    // its outlookHasClosed flag to stop loading when Outlook goes away mid-load.
                    using (OutlookSecurityManager securityLevel = new OutlookSecurityManager(true))
                    {
                        try
                        {
                            addressList = app.Session.GetGlobalAddressList();
                            // List and entries are held in separate variables so the finally block
                            // can release each one, even when only the list was obtained.
                            addressEntries = addressList == null ? null : addressList.AddressEntries;
                            if (addressEntries == null)
                            {
                                Log.TraceInfo("GetGlobalAddressList: GlobalAddressList is null");
                                return;
                            }
                            if (addressEntries.Count <= 0)
                            {
                                Log.TraceInfo("GetGlobalAddressList: GlobalAddressList is empty");
                                return;
                            }

                            // Count is read once and reused as the loop bound and for the log,
                            // instead of being queried again through COM on every pass.
                            int count = addressEntries.Count;
                            Log.TraceInfo(
                                string.Format("GetGlobalAddressList: Received {0} global address list entries", count));

                            // The list is created only after the null and empty checks, which is
                            // why those early returns leave result null.
                            result = new List<IpPbxGlobalAddressListEntry>();

                            //NOTE: Outlook RESTARTS the number index from 1 on global address list entries!
                            for (var n = 1; n <= count; ++n)
                            {
                                // Three stop conditions are checked before each entry, in this
                                // order: Outlook closed, caller cancellation, size limit. Any of
                                // them breaks the loop, and the entries collected so far are still
                                // returned.
                                if (securityLevel.outlookHasClosed)
                                {
                                    Trace.TraceWarning(
                                        "GetGlobalAddressList: Not loading GAL because Outlook has been closed!");
                                    break;
                                }

                                // A null canceller means the load cannot be cancelled from
                                // outside.
                                if (canceller != null && canceller.IsCancellationRequested)
                                {
                                    Trace.TraceWarning("GetGlobalAddressList: Cancellation is requested");
                                    break;
                                }

                                // A negative maxEntries, such as the default -1, disables this
                                // check. The test runs before an entry is added and fires only
                                // once result.Count exceeds maxEntries. With maxEntries = 0, one
                                // entry is added on the first pass and the loop breaks on the
                                // second.
                                if (maxEntries >= 0 && result.Count > maxEntries)
                                {
                                    Trace.TraceWarning(
                                        string.Format(
                                            "GetGlobalAddressList: Too many global address entries found. Limiting at {0}",
                                            maxEntries));
                                    break;
                                }

                                // The collection is indexed from 1, matching the loop bounds of 1
                                // to count inclusive.
                                AddressEntry addressEntry = addressEntries[n];
                                if (addressEntry == null)
                                    continue;

                                // Proceed to creating a GAL entry
                                ExchangeUser exchangeUser = null;

                                // The per-entry try block stops one bad entry from ending the
                                // whole load; its exception is logged and the loop continues with
                                // the next index.
                                try
                                {
                                    exchangeUser = addressEntry.GetExchangeUser();
                                    // Entries that yield no ExchangeUser are skipped with a
                                    // warning; the finally block below still releases
                                    // addressEntry, because finally runs on continue as well.
                                    if (exchangeUser == null)
                                    {
                                        Trace.TraceWarning(
                                            "GetGlobalAddressList: Non-Exchange user among GAL contacts: " +
                                            addressEntry.Name + ", ID=" + addressEntry.ID + ". Ignoring...");
                                        continue;
                                    }

                                    // The list entry is built from exchangeUser while that COM
                                    // object is still live; the finally block releases it straight
                                    // afterwards.
                                    result.Add(new IpPbxGlobalAddressListEntry(exchangeUser));
                                }
                                catch (Exception e)
                                {
                                    Log.TraceException(e);
                                }
                                finally
                                {
                                    // Released on every path, including the continue above and any
                                    // exception, so no per-entry COM reference outlives its
                                    // iteration.
                                    ReleaseNonNullComObj(exchangeUser);
                                    ReleaseNonNullComObj(addressEntry);
                                }
                            }
                        }
                        catch (COMException e)
                        {
                            // These two codes are treated as the address list not being ready yet
                            // and logged at info level. Any other COM error is logged with its
                            // code in hex and the full exception. In both cases result keeps
                            // whatever it already held.
                            if (e.ErrorCode == unchecked((int)0x80020009) || e.ErrorCode == unchecked((int)0x80040200))
                                Log.TraceInfo("GetGlobalAddressList: GlobalAddressList is not ready");
                            else
                            {
                                Log.TraceError(
                                    string.Format(
                                        "GetGlobalAddressList: Got COMException with ErrorCode=0x{0:X} while getting the GAL.",
                                        e.ErrorCode));
                                Log.TraceException(e);
                            }
                        }
                        catch (Exception e)
                        {
                            Log.TraceException(e);
                        }
                        finally
                        {
                            // Released in reverse order of acquisition, entries before the list
                            // they came from.
                            ReleaseNonNullComObj(addressEntries);
                            ReleaseNonNullComObj(addressList);
                        }
                    }
                });

            // The list is handed out typed as IEnumerable and may be null, as described above.
            return result;
        }

        /// <summary>
        /// Resolves name through GetResolvedRecipient, then asks Outlook for a free/busy string
        /// starting at start, with each character covering minPerChar minutes. For example,
        /// minPerChar = 30 gives 48 characters per day. Returns true only when resolution and the
        /// call both succeed; otherwise freeBusyResult is the empty string.
        /// </summary>
        public static bool FreeBusy(string name, DateTime start, int minPerChar, out string freeBusyResult)
        {
            Log.TraceInfo(string.Format("FreeBusy: Name: '{0}' / Start: {1} / MinPerChar: {2}", name, start, minPerChar));
            // Out parameters cannot be assigned inside a lambda, so captured locals carry the
            // results and are copied out after OutlookAppAction returns.
            string localFreeBusyResult = string.Empty;
            bool retCode = false;

            OutlookAppAction(app =>
                {
                    NameSpace session = null;
                    Recipient resolvedRecipient = null;
                    using (new OutlookSecurityManager(true))
                    {
                        try
                        {
                            session = app.Session;
                            if (session != null)
                            {
                                Log.TraceInfo("FreeBusy: Resolving...");
                                resolvedRecipient = GetResolvedRecipient(session, name);
                                if (resolvedRecipient == null)
                                    Log.TraceInfo("FreeBusy: Resolution failed");
                                else
                                {
                                    Log.TraceInfo("FreeBusy: Resolution succeeded");
                                    // The third argument asks for the complete format, where each
                                    // character is a busy-status digit rather than only free or
                                    // busy.
                                    localFreeBusyResult = resolvedRecipient.FreeBusy(start, minPerChar, true);
                                    retCode = true;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log.TraceError("Failed to FreeBusy(" + name + ")");
                            Log.TraceException(e);
                        }
                        finally
                        {
                            // The recipient is released before the session it was obtained
                            // through.
                            ReleaseNonNullComObj(resolvedRecipient);
                            ReleaseNonNullComObj(session);
                        }
                    }
                });

            freeBusyResult = localFreeBusyResult;
            return retCode;
        }

        /// <summary>
        /// Resolves searchText and reports the display name, an e-mail address and whether the
        /// recipient is an Exchange user. When showDetails is true and the recipient is an Exchange
        /// user, Outlook's details dialog is opened. Returns true once a recipient resolves, even
        /// if no address could be found; the out values stay empty or false when resolution fails.
        /// </summary>
        public static bool ResolveRecipient(
            string searchText, out string resolvedName, out string resolvedEMailAddress, out bool isExchangeUser,
            bool showDetails)
        {
            Log.TraceInfo(
                string.Format("ResolveRecipient: SearchText: {0} / ShowDetails: {1}", searchText, showDetails));
            // These defaults are what the caller receives when Outlook is unreachable or
            // resolution fails.
            string localResolvedName = string.Empty;
            string localResolvedEMailAddress = string.Empty;
            bool localIsExchangeUser = false;
            bool retCode = false;

            OutlookAppAction(app =>
                {
                    Microsoft.Office.Interop.Outlook.NameSpace session = null;
                    Microsoft.Office.Interop.Outlook.Recipient resolvedRecipient = null;
                    using (new OutlookSecurityManager(true))
                    {
                        try
                        {
                            session = app.Session;
                            if (session != null)
                            {
                                Log.TraceInfo("ResolveRecipient: Resolving...");
                                resolvedRecipient = GetResolvedRecipient(session, searchText);
                                if (resolvedRecipient == null)
                                    Log.TraceInfo("ResolveRecipient: Resolution failed");
                                else
                                {
                                    localResolvedName = resolvedRecipient.Name;
                                    Log.TraceInfo("ResolveRecipient: Resolution succeeded");

                                    Microsoft.Office.Interop.Outlook.AddressEntry entry = resolvedRecipient.AddressEntry;
                                    // The address entry type picks the source of the address. "EX"
                                    // entries are read through their ExchangeUser's primary SMTP
                                    // address, and "SMTP" entries use their own Address. Any other
                                    // type keeps only the resolved name.
                                    if (entry != null && entry.Type == "EX")
                                    {
                                        Microsoft.Office.Interop.Outlook.ExchangeUser user = entry.GetExchangeUser();
                                        if (user != null)
                                        {
                                            localIsExchangeUser = true;
                                            // An empty primary address leaves the e-mail result at
                                            // its empty default.
                                            if (!string.IsNullOrEmpty(user.PrimarySmtpAddress))
                                                localResolvedEMailAddress = user.PrimarySmtpAddress;
                                            // Type.Missing leaves the optional parent-window
                                            // argument of Details unspecified.
                                            if (showDetails)
                                                entry.Details(Type.Missing);
                                        }
                                    }
                                    else if (entry != null && entry.Type == "SMTP")
                                    {
                                        if (!string.IsNullOrEmpty(entry.Address))
                                            localResolvedEMailAddress = entry.Address;
                                        // For SMTP entries linked to a contact, a non-empty FileAs
                                        // of that contact replaces the resolved name.
                                        Microsoft.Office.Interop.Outlook.ContactItem contactItem = entry.GetContact();
                                        if (contactItem != null && !string.IsNullOrEmpty(contactItem.FileAs))
                                            localResolvedName = contactItem.FileAs;
                                    }

                                    Log.TraceInfo(
                                        string.Format("ResolveRecipient: '{0}' - Result: '{1}' / '{2}' / {3}",
                                                      searchText,
                                                      localResolvedName, localResolvedEMailAddress,
                                                      localIsExchangeUser));
                                    retCode = true;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log.TraceException(e);
                        }
                        finally
                        {
                            ReleaseNonNullComObj(resolvedRecipient);
                            ReleaseNonNullComObj(session);
                        }
                    }
                });

            resolvedName = localResolvedName;
            resolvedEMailAddress = localResolvedEMailAddress;
            isExchangeUser = localIsExchangeUser;
            return retCode;
        }

        /// <summary>
        /// Creates a new task, adds recipient as both its recipient and owner, fills in subject and
        /// body when they are not blank, and shows it for the user to finish. Nothing is sent or
        /// saved here; true means the task was displayed.
        /// </summary>
        public static bool CreateTaskRequest(string recipient, string subject, string body)
        {
            Log.TraceInfo("CreateTaskRequest: Recipient: '" + recipient + "' / Subject: '" + subject + "' / Body: '" +
                          body + "'");
            bool retCode = false;

            OutlookAppAction(app =>
                {
                    TaskItem task = null;
                    using (new OutlookSecurityManager(true))
                    {
                        try
                        {
                            // The as cast yields null if CreateItem returns something other than a
                            // TaskItem; nothing is shown in that case and false is returned.
                            task = app.CreateItem(OlItemType.olTaskItem) as TaskItem;
                            if (task != null)
                            {
                                // Unlike subject and body, recipient is used without a blank
                                // check; a failure here is caught below and the method returns
                                // false.
                                task.Recipients.Add(recipient);
                                task.Owner = recipient;
                                if (!string.IsNullOrWhiteSpace(subject))
                                    task.Subject = subject;
                                if (!string.IsNullOrWhiteSpace(body))
                                    task.Body = body;
                                task.Display(Type.Missing);
                                retCode = true;
                            }
                        }
                        catch (Exception e)
                        {
                            Log.TraceException(e);
                        }
                        finally
                        {
                            // Runs after Display, so only this process's reference is dropped once
                            // the task is already on screen.
                            ReleaseNonNullComObj(task);
                        }
                    }
                });

            return retCode;
        }

        /// <summary>
        /// Creates an appointment, turns it into a meeting with recipient as required attendee when
        /// not blank, and displays it without sending. Returns true once displayed.
        /// </summary>
        public static bool CreateMeetingRequest(string recipient, string subject, string body)
        {
            Log.TraceInfo("CreateMeetingRequest: Recipient: '" + recipient + "' / Subject: '" + subject + "' / Body: '" +
                          body + "'");
            bool result = false;

            OutlookAppAction(app =>
                {
                    AppointmentItem appointment = null;
                    using (new OutlookSecurityManager(true))
                    {
                        try
                        {
                            appointment = app.CreateItem(OlItemType.olAppointmentItem) as AppointmentItem;
                            if (appointment != null)
                            {
                                if (!string.IsNullOrWhiteSpace(recipient))
                                {
                                    // RequiredAttendees takes the raw recipient string, and
                                    // ResolveAll then tries to resolve the resulting recipients.
                                    // Its result is not checked, so the meeting is shown even if
                                    // some names stay unresolved.
                                    appointment.RequiredAttendees = recipient;
                                    appointment.Recipients.ResolveAll();
                                }
                                if (!string.IsNullOrWhiteSpace(subject))
                                    appointment.Subject = subject;
                                if (!string.IsNullOrWhiteSpace(body))
                                    appointment.Body = body;
                                // Setting olMeeting makes the item a meeting with attendees rather
                                // than a plain calendar entry.
                                appointment.MeetingStatus = OlMeetingStatus.olMeeting;
                                appointment.Display(Type.Missing);
                                result = true;
                            }
                        }
                        catch (Exception e)
                        {
                            Log.TraceException(e);
                        }
                        finally
                        {
                            ReleaseNonNullComObj(appointment);
                        }
                    }
                });

            return result;
        }

        /// <summary>
        /// Creates a mail item, fills in the non-blank fields and displays it without sending. Only
        /// the To assignment runs inside OutlookSecurityManager; subject, body and Display run
        /// outside it.
        /// </summary>
        public static bool CreateEmail(string recipient, string subject, string body)
        {
            Log.TraceInfo("CreateEmail: Recipient: '" + recipient + "' / Subject: '" + subject + "' / Body: '" + body +
                          "'");
            bool retCode = false;

            OutlookAppAction(app =>
                {
                    MailItem mailItem = null;

                    try
                    {
                        mailItem = app.CreateItem(OlItemType.olMailItem) as MailItem;
                        if (mailItem != null)
                        {
                            if (!string.IsNullOrWhiteSpace(recipient))
                            {
                                using (new OutlookSecurityManager(true))
                                {
                                    mailItem.To = recipient;
                                }
                            }

                            if (!string.IsNullOrWhiteSpace(subject))
                                mailItem.Subject = subject;
                            if (!string.IsNullOrWhiteSpace(body))
                                mailItem.Body = body;
                            mailItem.Display(Type.Missing);
                            retCode = true;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.TraceException(e);
                    }
                    finally
                    {
                        ReleaseNonNullComObj(mailItem);
                    }
                });

            return retCode;
        }

        /// <summary>
        /// Opens the recipient's shared default calendar in Outlook. Any failure while creating the
        /// recipient, fetching the shared folder or displaying it is caught and logged, and false
        /// is returned.
        /// </summary>
        public static bool OpenCalendar(string recipient)
        {
            Log.TraceInfo("OpenCalendar: Recipient: '" + recipient + "'");
            bool retCode = false;

            OutlookAppAction(delegate (Application app)
            {
                NameSpace mapiNameSpace = null;
                Recipient resRecip = null;
                MAPIFolder folder = null;

                using (new OutlookSecurityManager(true))
                {
                    try
                    {
                        // The MAPI namespace is obtained explicitly here so it can be released in
                        // the finally block along with the recipient and folder.
                        mapiNameSpace = app.GetNamespace("MAPI");
                        resRecip = mapiNameSpace.CreateRecipient(recipient);
                        folder = mapiNameSpace.GetSharedDefaultFolder(resRecip, OlDefaultFolders.olFolderCalendar);
                        folder.Display();
                        retCode = true;
                    }
                    catch (Exception e)
                    {
                        Log.TraceException(e);
                    }
                    finally
                    {
                        // Released in reverse order of acquisition.
                        ReleaseNonNullComObj(folder);
                        ReleaseNonNullComObj(resRecip);
                        ReleaseNonNullComObj(mapiNameSpace);
                    }
                }
            });
            return retCode;
        }

        /// <summary>
        /// Creates a "Phone Call" journal item with subject, body, billing information, duration
        /// and start, shows it when popUp is true, and then saves it. The item is released here, so
        /// the caller only learns through the flag whether the save went through.
        /// </summary>
        public static bool CreateJournalEntry(
            string subject, string body, int duration, string charging, DateTime startDate, bool popUp)
        {
            Log.TraceInfo("CreateJournalEntry: Subject: '" + subject + "'");
            bool retCode = false;

            OutlookAppAction(app =>
                {
                    JournalItem journalEntry = null;
                    using (new OutlookSecurityManager(true))
                    {
                        try
                        {
                            journalEntry = app.CreateItem(OlItemType.olJournalItem) as JournalItem;
                            if (journalEntry != null)
                            {
                                // The journal type is always the fixed "Phone Call" string,
                                // whatever the other arguments are.
                                journalEntry.Type = "Phone Call";
                                journalEntry.Subject = subject;
                                journalEntry.Body = body;
                                journalEntry.BillingInformation = charging;
                                journalEntry.Duration = duration;
                                journalEntry.Start = startDate;
                                // Display comes before Save. ShowOutlookObject logs its own
                                // failures instead of throwing, so a refused display still lets
                                // the entry be saved.
                                ShowOutlookObject(app, journalEntry, popUp);

                                journalEntry.Save();
                                Log.TraceInfo("CreateJournalEntry > Success > " + subject);
                                retCode = true;
                            }
                        }
                        catch (Exception e)
                        {
                            Log.TraceException(e);
                        }
                        finally
                        {
                            ReleaseNonNullComObj(journalEntry);
                        }
                    }
                });

            return retCode;
        }
        /// <summary>
        /// Like CreateJournalEntry but without duration or billing; when contact is given it is
        /// linked to the entry and its categories and company are copied. Returns the saved
        /// JournalItem, which is not released here, so the caller owns it. Returns null on any
        /// failure.
        /// </summary>
        public static JournalItem CreateJournalEntryWithContact(
            string subject, string body, DateTime startDate, ContactItem contact, bool popUp)
        {
            Log.TraceInfo("CreateJournalEntryWithContact: Subject: '" + subject + "'");
            JournalItem newJournalEntry = null;

            OutlookAppAction(app =>
            {
                using (new OutlookSecurityManager(true))
                {
                    Links links = null;
                    Link newContact = null;

                    try
                    {
                        var journalEntry = app.CreateItem(OlItemType.olJournalItem) as JournalItem;
                        // This return only leaves the delegate; newJournalEntry stays null and the
                        // method returns null.
                        if (journalEntry == null) return;
                        journalEntry.Type = "Phone Call";
                        journalEntry.Subject = subject;
                        journalEntry.Body = body;
                        journalEntry.Start = startDate;
                        if (contact != null)
                        {
                            Log.TraceInfo("CreateJournalEntryWithContact: Attaching contact");
                            // Links and the new Link are held for release in the finally block;
                            // the contact itself belongs to the caller and is not released.
                            links = journalEntry.Links;
                            // The null-conditional skips linking when there is no Links
                            // collection; categories and company are still copied from the
                            // contact.
                            newContact = links?.Add(contact);
                            journalEntry.Categories = contact.Categories;
                            journalEntry.Companies = contact.CompanyName;
                        }
                        Log.TraceInfo($"CreateJournalEntryWithContact: Displaying={popUp}");
                        ShowOutlookObject(app, journalEntry, popUp);
                        Log.TraceInfo("CreateJournalEntryWithContact: Saving journal entry");
                        journalEntry.Save();
                        Log.TraceInfo("CreateJournalEntryWithContact: Success: " + subject);
                        // Assigned only after Save has succeeded, so an exception anywhere above
                        // leaves the result null.
                        newJournalEntry = journalEntry;
                    }
                    catch (Exception e)
                    {
                        Log.TraceException(e);
                    }
                    finally
                    {
                        ReleaseNonNullComObj(newContact);
                        ReleaseNonNullComObj(links);
                    }
                }
            });

            return newJournalEntry;
        }
        
        
        /// <summary>
        /// Creates and saves a contact, using szName as FileAs and FullName and szCanonicalNumber
        /// as the business phone, each only when non-empty, and then optionally shows it. Returns
        /// the live ContactItem, which the caller owns, plus the StoreID of the folder holding it
        /// through storeId. On failure it returns null and an empty storeId.
        /// </summary>
        public static ContactItem CreateContactEntry(string szName, string szCanonicalNumber, bool popUp, out string storeId)
        {
            Log.TraceInfo("CreateContactEntry: Name: '" + szName + "'");
            string localStoreId = string.Empty;
            ContactItem retVal = null;

            OutlookAppAction(delegate(Application app)
                {
                    try
                    {
                        ContactItem contactEntry = app.CreateItem(OlItemType.olContactItem) as ContactItem;
                        if (contactEntry != null)
                        {
                            if (!string.IsNullOrEmpty(szName))
                            {
                                contactEntry.FileAs = szName;
                                contactEntry.FullName = szName;
                            }
                            if (!string.IsNullOrEmpty(szCanonicalNumber))
                                contactEntry.BusinessTelephoneNumber = szCanonicalNumber;
                            // Save runs before Parent is read and before display, so storeId
                            // describes where the stored item lives.
                            contactEntry.Save();
                            // If the cast of Parent to MAPIFolder throws, the contact has already
                            // been saved, but the method still returns null and an empty storeId.
                            localStoreId = ((MAPIFolder) contactEntry.Parent).StoreID;
                            ShowOutlookObject(app, contactEntry, popUp);
                            Log.TraceInfo("CreateContactEntry > Success > " + szName);
                            retVal = contactEntry;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.TraceException(e);
                    }
                });
            storeId = localStoreId;
            return retVal;
        }

        /// <summary>
        /// Opens an unsaved contact form prefilled with name and number, leaving it to the user to
        /// save. Returns true once the form has been requested.
        /// </summary>
        public static bool CreateNoSaveNewContact(string number, string name)
        {
            Log.TraceInfo("CreateNoSaveNewContact: Name: '" + name + "'");
            bool retCode = false;

            OutlookAppAction(app =>
                {
                    ContactItem contactEntry = null;
                    try
                    {
                        contactEntry = app.CreateItem(OlItemType.olContactItem) as ContactItem;
                        if (contactEntry != null)
                        {
                            // A null or empty name falls back to the number. For example, name ""
                            // and number "123" give FileAs and LastName "123".
                            if (string.IsNullOrEmpty(name))
                                name = number;
                            contactEntry.FileAs = name;
                            contactEntry.LastName = name;
                            contactEntry.BusinessTelephoneNumber = number;
                            // popUp defaults to true here, so the form is always shown.
                            ShowOutlookObject(app,contactEntry);
                            Log.TraceInfo("CreateNoSaveNewContact: Success: " + name);
                            retCode = true;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.TraceError("Failed to CreateNoSaveNewContact(name:" + name + ", number:" + number + ")");
                        Log.TraceException(e);
                    }
                    finally
                    {
                        ReleaseNonNullComObj(contactEntry);
                    }
                });

            return retCode;
        }

        /// <summary>
        /// Looks up a contact by entry ID and store ID. It returns null without touching Outlook
        /// when either ID is null or empty, and it skips the lookup for store ID "@". The returned
        /// ContactItem is not released here, so the caller owns it.
        /// </summary>
        public static ContactItem GetContact(string szOutlookEntryId, string szStoreId)
        {
            ContactItem returnValue = null;

            if (string.IsNullOrEmpty(szOutlookEntryId) || string.IsNullOrEmpty(szStoreId))
                return null;

            OutlookAppAction(delegate (Application app)
            {
                NameSpace mapiNameSpace = null;
                try
                {
                    mapiNameSpace = app.GetNamespace("MAPI");
                    if (!"@".Equals(szStoreId))
                    {
                        // The direct cast throws if the item is not a ContactItem; that exception
                        // is caught below, logged with its HResult, and null is returned.
                        returnValue = (ContactItem)mapiNameSpace.GetItemFromID(szOutlookEntryId, szStoreId);
                    }
                }
                catch (Exception e)
                {
                    Log.TraceError($"Failed (0x{e.HResult:X}) to GetContact(entryId:{szOutlookEntryId}, storeId:{szStoreId})");
                    Log.TraceException(e);
                }
                finally
                {
                    ReleaseNonNullComObj(mapiNameSpace);
                }
            });
            
            return returnValue;
        }

        /// <summary>
        /// Resolves name and opens Outlook's details dialog for its address entry. Returns true
        /// once the dialog call returns, and false when resolution fails or anything throws.
        /// </summary>
        public static bool ShowGalEntry(string name)
        {
            bool retCode = false;

            OutlookAppAction(delegate(Application app)
                {
                    NameSpace current = null;
                    Recipient currentUser = null;
                    AddressEntry addrEntry = null;

                    using (new OutlookSecurityManager(true))
                    {
                        try
                        {
                            current = app.Session;
                            if (current != null)
                            {
                                // currentUser holds the recipient resolved from name, which the
                                // finally block releases after the address entry.
                                currentUser = GetResolvedRecipient(current, name);
                                if (currentUser == null)
                                    Log.TraceInfo("ShowGalEntry: Resolution failed");
                                else
                                {
                                    addrEntry = currentUser.AddressEntry;
                                    // Type.Missing leaves the parent window unspecified.
                                    addrEntry.Details(Type.Missing);
                                    retCode = true;
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log.TraceException(e);
                        }
                        finally
                        {
                            // Released in reverse order: entry, then recipient, then session.
                            ReleaseNonNullComObj(addrEntry);
                            ReleaseNonNullComObj(currentUser);
                            ReleaseNonNullComObj(current);
                        }
                    }
                });

            return retCode;
        }

        /// <summary>
        /// Show a local contact
        /// </summary>
        /// <param name="outlookEntryId">The contact's ID for Outlook</param>
        /// <param name="storeId">string to decide to local contact or Gal entry</param>
        /// <returns>true if tasks are successful</returns>
        public static bool ShowLocalContact(string outlookEntryId, string storeId)
        {
            // Store ID "@" is rejected before Outlook is contacted, and false is returned.
            if ("@" == storeId)
            {
                Log.TraceWarning("ShowLocalContact: Global storeId is passed for a local contact.");
                return false;
            }

            bool retCode = false;

            OutlookAppAction(delegate(Application app)
                {
                    ContactItem contactItem = null;

                    try
                    {
                        // The item is fetched through app.Session and always shown, since popUp is
                        // passed as true.
                        contactItem = app.Session.GetItemFromID(outlookEntryId, storeId);
                        ShowOutlookObject(app, contactItem, true);
                        retCode = true;
                    }
                    catch (Exception e)
                    {
                        Log.TraceException(e);
                    }
                    finally
                    {
                        ReleaseNonNullComObj(contactItem);
                    }
                });

            return retCode;
        }

        /// <summary>
        /// Shows a contact the caller owns in a new inspector; it is not released here, and nothing
        /// happens when Outlook is unreachable.
        /// </summary>
        public static void ShowContactDetails(ContactItem contact)
        {
            OutlookAppAction(app => ShowOutlookObject(app, contact));
        }

        /// <summary>
        /// Reports whether the default calendar holds an appointment that covers the current moment
        /// and has one of the two BusyStatus values in the filter. On success the out values
        /// describe the appointment that ends first, with ties broken by the shorter duration.
        /// Returns false with default out values when nothing matches or Outlook is unreachable.
        /// </summary>
        public static bool HasAppointment(string name, out DateTime endTime, out bool isPrivate, out int apptType, out string subject)
        {
            Log.TraceInfo("HasAppointment: Name: '" + name + "'");
            DateTime localEndTime = default(DateTime);
            bool localIsPrivate = false;
            int localApptType = 0;
            string localSubject = string.Empty;
            bool retCode = false;

            OutlookAppAction(delegate(Application app)
                {
                    MAPIFolder calFolder = null;
                    Items items = null;
                    Items restrictItems = null;

                    try
                    {
                        calFolder = app.Session.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);
                        Log.TraceInfo("HasAppointment: folder.Name = '" + calFolder.Name + "'");

                        items = calFolder.Items;
                        Log.TraceInfo($"HasAppointment: items.Count = {items.Count}");
                        if (items.Count > 0)
                        {
                            // The collection is sorted by [Start] before IncludeRecurrences is
                            // set, which Outlook needs before recurring appointments are expanded
                            // into occurrences.
                            const string sortPropName = "[Start]";
                            items.Sort(sortPropName);
                            // "g" formats the current local time as short date plus short time in
                            // the current culture, so the filter compares at minute precision.
                            string now = DateTime.Now.ToString("g");
                            // Keeps items that have started at or before now and end at or after
                            // now, and whose BusyStatus equals either listed value.
                            string szFilter = "[Start] <= '" + now + "' AND [End] >= '" + now +
                                              "' AND ([BusyStatus] = 2 OR [BusyStatus] = 3)";
                            Log.TraceVerbose("HasAppointment: FilterString: '" + szFilter + "'");
                            items.IncludeRecurrences = true;
                            restrictItems = items.Restrict(szFilter);
                            if (restrictItems.Count == 0)
                                Log.TraceInfo("HasAppointment: Failed for '" + name + "' (Count 0)");
                            else
                            {
                                Log.TraceVerbose(
                                    $"HasAppointment: Appointments found: {restrictItems.Count}");
                                // The restricted result is sorted again by [Start], so GetFirst
                                // and GetNext walk it in start order.
                                restrictItems.Sort(sortPropName);
                                // default(DateTime) serves as the marker for "nothing chosen yet",
                                // which makes the first item always win.
                                DateTime timeNull = default(DateTime);
                                int shortestDuration = 0;
                                AppointmentItem newItem;
                                if ((newItem = restrictItems.GetFirst() as AppointmentItem) == null)
                                    Log.TraceInfo("HasAppointment: Failed for '" + name + "' (Item is NULL)");
                                else
                                {
                                    while (newItem != null)
                                    {
                                        Log.TraceVerbose(
                                            $"HasAppointment: {name} / {newItem.Subject} / {newItem.Start} / {newItem.End} / {newItem.Duration}");
                                        int duration = newItem.Duration;
                                        // Later items replace the choice when they end earlier, or
                                        // end at the same time with a shorter duration. Example: A
                                        // ends 11:00 (60 min), B ends 10:30 (90 min), C ends 10:30
                                        // (30 min); B replaces A, then C replaces B.
                                        if ((localEndTime == timeNull) || newItem.End < localEndTime ||
                                            (newItem.End == localEndTime && (duration < shortestDuration)))
                                        {
                                            localEndTime = newItem.End;
                                            shortestDuration = duration;
                                            // Any sensitivity above normal counts as private.
                                            if (newItem.Sensitivity > OlSensitivity.olNormal)
                                                localIsPrivate = true;
                                            localApptType = (int) newItem.BusyStatus;
                                            localSubject = newItem.Subject;
                                        }

                                        // Each appointment is released before the next is fetched,
                                        // so only one is held at a time.
                                        ComHelper.ReleaseComObject(newItem);
                                        newItem = restrictItems.GetNext() as AppointmentItem;
                                    }

                                    Log.TraceInfo("HasAppointment: Succeded for '" + name + "'");
                                    retCode = true;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.TraceException(e);
                    }
                    finally
                    {
                        // All three collections are released whichever path was taken.
                        ReleaseNonNullComObj(calFolder);
                        ReleaseNonNullComObj(items);
                        ReleaseNonNullComObj(restrictItems);
                    }
                });

            endTime = localEndTime;
            isPrivate = localIsPrivate;
            apptType = localApptType;
            subject = localSubject;
            return retCode;
        }

        /// <summary>
        /// Toggles monitoring of the default Contacts folder. If folderItems is null, it hooks
        /// eventSink's handlers to that folder's Items and returns the Items object through
        /// folderItems; otherwise it unhooks them and sets folderItems to null. Returns the
        /// folder's StoreID only when switching on and Initiator.IsNetworkDataFolder accepts the
        /// folder, an empty string otherwise, and null when eventSink is null.
        /// </summary>
        public static string SwitchFoldersMonitor(IPhoneNumListContactEvents eventSink, ref Items folderItems)
        {
            string storeId = string.Empty;

            if (eventSink == null)
            {
                Log.TraceError("SwitchFoldersMonitor: Wrong Parameter: eventSink can not be null");
                return null;
            }
            // The label comes from the incoming state: a null folderItems means monitoring is
            // being switched on.
            Log.TraceInfo("SwitchFoldersMonitor: Setting Contact Folder Monitor " + (folderItems == null ? "ON" : "OFF"));

            // A ref parameter cannot be captured by a lambda, so a local copy carries the value in
            // and out.
            Items localFolderItems = folderItems;

            OutlookAppAction(delegate(Application app)
                {
                    Items newFolderItems;
                    MAPIFolder calFolder = null;

                    try
                    {
                        //NOTE: OlDefaultFolders.olFolderContacts view only works for folders OWNED by the user (i.e. derived from root-Outlook-folder!). 
                        //      Shared folders cannot be handled this way. in that case look at the StartContactFolderEnumerator
                        calFolder = app.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
                        if (calFolder == null)
                        {
                            Log.TraceWarning("SwitchFolderMonitors: Unable to get DefaultContactsFolder");
                            return;
                        }

                        if (localFolderItems == null)
                        {
                            // This Items object is kept rather than released, because eventSink's
                            // handlers are attached to it and the same object is needed later to
                            // detach them.
                            newFolderItems = calFolder.Items;

                            newFolderItems.ItemAdd += eventSink.ItemAdd;
                            newFolderItems.ItemChange += eventSink.ItemChange;
                            newFolderItems.ItemRemove += eventSink.ItemRemove;
                            localFolderItems = newFolderItems;
                            if (Initiator.IsNetworkDataFolder(calFolder))
                                storeId = calFolder.StoreID;
                        }
                        else
                        {
                            // Handlers are detached from the same Items instance they were
                            // attached to, which is why the caller keeps it between calls.
                            localFolderItems.ItemAdd -= eventSink.ItemAdd;
                            localFolderItems.ItemChange -= eventSink.ItemChange;
                            localFolderItems.ItemRemove -= eventSink.ItemRemove;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.TraceException(e);
                    }
                    finally
                    {
                        // Only the folder is released; the Items object lives on through
                        // folderItems.
                        ReleaseNonNullComObj(calFolder);
                    }
                });

            // After switching off, the stored Items is cleared, even when Outlook was unreachable
            // and the delegate never ran. If switching on fails, localFolderItems stays null and
            // so does folderItems.
            if (folderItems != null && localFolderItems != null)
            {
                localFolderItems = null;
            }
            folderItems = localFolderItems;

            return storeId;
        }
        /// <summary>
        /// Calls doWithContact for each item of a contact folder, passing the folder's StoreID. It
        /// takes ownership of folder and releases it on every path, including when the folder is
        /// not a contact folder. Returns true once the folder is confirmed as a contact folder,
        /// whatever happens to individual items; returns false for a null or non-contact folder.
        /// </summary>
        private static bool EnumerateContactsInMapiFolder(MAPIFolder folder, Action<ContactItem, string> doWithContact,
                                                          CancellationToken cancelToken)
        {
            bool retCode = false;
            if (folder == null)
            {
                Log.TraceWarning("Attempt to EnumerateContacts in null MapiFolder");
                return false;
            }

            Items folderItems = null;

            try
            {
                // Folders whose default item type is not contact are skipped without enumerating
                // their items.
                if (folder.DefaultItemType != OlItemType.olContactItem)
                {
                    Log.TraceInfo("Folder <" + folder.Name + "> is not a contact folder. Skipping.");
                    return false;
                }

                string storeId = folder.StoreID;
                folderItems = folder.Items;
                retCode = true;

                Log.TraceInfo($"Items Count in folder <{folder.Name}>: {folderItems.Count}");
                // The collection is indexed from 1, and Count is re-read on every pass.
                for (int i = 1; i <= folderItems.Count; ++i)
                {
                    Log.TraceInfo($"Index: {i}");

                    ContactItem contact = null;
                    try
                    {
                        // An item that cannot be assigned to ContactItem throws here; that is
                        // logged for this item only, and the loop moves on.
                        contact = folderItems[i];
                        doWithContact(contact, storeId);
                    }
                    catch (Exception e)
                    {
                        Log.TraceException(e);
                    }
                    finally
                    {
                        ReleaseNonNullComObj(contact);
                    }

                    // Cancellation is checked after each item, so at least the first item is
                    // processed before the loop stops.
                    if (cancelToken.IsCancellationRequested)
                    {
                        Log.TraceInfo("Aborting MAPI folder enumeration on user request");
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Log.TraceException(e);
            }
            finally
            {
                ReleaseNonNullComObj(folderItems);
                ReleaseNonNullComObj(folder);
            }

            return retCode;
        }
 
        /// <summary>
        /// Enumerates the default Contacts folder first, then each folder in folderFilter, skipping
        /// the default one when both its entry ID and store ID match. Returns true if any of the
        /// folders was a contact folder.
        /// </summary>
        public static bool EnumerateContactsInFolders(IList<OutlookFolderId> folderFilter, Action<ContactItem,string> doWithContact, CancellationToken cancelToken)
        {
            Log.TraceInfo("EnumerateContactsInFolders");

            bool retCode = false;
            try
            {
                OutlookAppAction(delegate (Application app)
                {
                    using (new OutlookSecurityManager(true))
                    {
                        NameSpace session = null;
                        try
                        {
                            session = app.GetNamespace("MAPI");
                            Log.TraceInfo("Using default contact folder first");

                            // EntryID and StoreID are read before the enumeration call, because
                            // EnumerateContactsInMapiFolder releases the folder it receives.
                            var myContactFolder = session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);

                            var myContactFolderId = myContactFolder?.EntryID;
                            var myContactFolderStoreId = myContactFolder?.StoreID;
                            
                            retCode = EnumerateContactsInMapiFolder(myContactFolder, doWithContact, cancelToken);

                            // go over selected other folders
                            if (folderFilter != null && folderFilter.Count >= 1)
                            {
                                Log.TraceInfo("Going over other selected contact folders");
                                foreach (OutlookFolderId entryId in folderFilter)
                                {
                                    // skip my contact folder if it is part of the list
                                    if (!string.IsNullOrEmpty(myContactFolderId) && myContactFolderId == entryId.EntryId 
                                        && !string.IsNullOrEmpty(myContactFolderStoreId) && myContactFolderStoreId == entryId.StoreId)
                                        continue;

                                    // Each listed folder is fetched by its IDs and handed over for
                                    // enumeration and release. A lookup that throws ends the
                                    // remaining folders; the exception reaches OutlookAppAction's
                                    // handler.
                                    var folder = session.GetFolderFromID(entryId.EntryId, entryId.StoreId);
                                    
                                    // The |= keeps the result true once any folder has succeeded.
                                    retCode |= EnumerateContactsInMapiFolder(folder, doWithContact, cancelToken);

                                    // Cancellation also stops the loop over folders, not just the
                                    // items within one folder.
                                    if (cancelToken.IsCancellationRequested)
                                        break;
                                }
                            }
                        }
                        finally 
                        {
                            // There is no catch here: exceptions go to OutlookAppAction, which
                            // logs them, and retCode keeps whatever was set before the failure.
                            ReleaseNonNullComObj(session);
                        }
                    }
                });
            }
            catch (Exception e)
            {
                Log.TraceException(e);
            }
            return retCode;
        }

        /// <summary>
        /// Releases a non-null COM object
        /// </summary>
        /// <param name="o">The COM object instance to be released.</param>
        /// <remarks>
        /// The <code>o</code> parameter is declared as having type object. This is for that reason implicit. An object
        /// is in C#/.Net all-purpose class type. All classes directly or indirectly inherit from object.
        /// </remarks>
        private static void ReleaseNonNullComObj(object o)
        {
            // Skipping null lets finally blocks release variables that were never assigned because
            // an earlier step failed.
            if (o != null) ComHelper.ReleaseComObject(o);
        }

        /// <summary>
        /// Central gateway for the item operations. It obtains the Application, runs the delegate,
        /// and always releases the Application afterwards, even if the delegate throws. Every
        /// exception is logged and swallowed, so callers fall back to their pre-set results. A null
        /// delegate or an unreachable Outlook means nothing runs.
        /// </summary>
        private static void OutlookAppAction(Action<Application> doThisWithOutlookApp)
        {
            if (doThisWithOutlookApp == null) return;

            try
            {
                var app = GetOutlookApplication();
                if (app == null) return;

                try { doThisWithOutlookApp.Invoke(app); }
                finally
                {
                    ReleaseNonNullComObj(app);
                }
            }
            catch (Exception e) { Log.TraceException(e); }
        }

        /// <summary>
        /// Opens o in a new inspector window, displays it and brings it to the front, and does
        /// nothing when popUp is false. Failures are logged and never thrown, so callers carry on,
        /// for example on to Save.
        /// </summary>
        private static void ShowOutlookObject(Application app, object o, bool popUp = true)
        {
            if (!popUp) return;

            Inspectors inspectors = null;
            Inspector inspector = null;

            try
            {
                inspectors = app.Inspectors;
                inspector = inspectors.Add(o);
                inspector.Display(Type.Missing);
                inspector.Activate();
            }
            catch (Exception e)
            {
                // This HResult is logged as a warning that Outlook refused the display; any other
                // failure is logged as an error with the exception type, message and stack trace.
                if (unchecked((int) 0x80004005) == e.HResult)
                    Log.TraceWarning("Outlook has refused to display this object. Is there an Outlook dialog already open?");
                else Log.TraceError($"ShowOutlookObject failed with HResult=0x{e.HResult:X}\n{e.GetType().Name}: {e.Message}\n{e.StackTrace}");
            }
            finally
            {
                // The inspector is released before the Inspectors collection it came from.
                ReleaseNonNullComObj(inspector);
                ReleaseNonNullComObj(inspectors);
            }
        }

        /// <summary>
        /// Attaches to the running Outlook instance through the running object table. Returns null
        /// when no Outlook is running, when it has not registered yet (MK_E_UNAVAILABLE, logged as
        /// a warning) or on any other failure (logged). Callers must release the returned
        /// Application, as OutlookAppAction does.
        /// </summary>
        private static Application GetOutlookApplication()
        {
            // The process check avoids the GetActiveObject failure path when there is plainly no
            // Outlook to attach to.
            if (!IsOutlookRunning())
            {
                Log.TraceInfo("GetOutlookApplication: Outlook is not running");
                return null;
            }

            try
            {
                // QUESTIONABLE USAGE OF GetActiveObject: ROT entries are usually used in a one-to-one
                // relationship between client and object, but this is neither a one-to-one relationship nor
                // controlled by the IpPbxClient. This could therefore lead to unexpected connections of
                // the COM-object IpPbxClient to the wrong Outlook instance!
                return ComHelper.GetActiveObject("Outlook.Application") as Application;
            }
            catch (Exception e)
            {
                if (e is COMException comEx && comEx.ErrorCode == MK_E_UNAVAILABLE)
                {
                    Log.TraceWarning("Outlook is not ready");
                }
                else
                {
                    Log.TraceException(e);
                }
            }

            return null;
        }

        /// <summary>
        /// Tries each spelling that International.SpellingOptions yields for name, in order, and
        /// returns the first Recipient that resolves; the caller then owns it and must release it.
        /// Returns null when no spelling resolves or when an exception occurs.
        /// </summary>
        private static Recipient GetResolvedRecipient(NameSpace session, string name)
        {
            Recipient recipient = null;

            try
            {
                foreach (string nameSpelling in International.SpellingOptions(name))
                {
                    Log.TraceInfo("GetResolvedRecipient: Trying name spelling: " + nameSpelling);
                    recipient = session.CreateRecipient(nameSpelling);
                    // A resolved recipient is returned at once, so later spellings are never
                    // tried; a non-resolving one is released below before the next attempt.
                    if (recipient != null && recipient.Resolve()) return recipient;
                    ReleaseNonNullComObj(recipient);
                    recipient = null;
                }
            }
            catch (Exception ex)
            {
                Log.TraceException(ex);
                // Releases the recipient that was in flight when the exception occurred, so a
                // failed attempt leaves no COM reference behind.
                ReleaseNonNullComObj(recipient);
            }
            return null;
        }

    }
}
