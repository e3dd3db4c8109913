// The COM client's part of the e-mail client link, in one process: what the phone client does after COM has
// started IpPbxOutlookAccess.exe and handed it a ClientAddInLoader. The e-mail client, the line manager and
// the Global Interface Table are the stand-ins (stubs/Microsoft.Office.Interop.Outlook, StandIns.cs), made
// known to the link as COM would: the running e-mail client as active object "Outlook.Application", the line
// manager and the table as registered class objects.
using System;
using System.Linq;
using System.Threading;
using IpPbx.Client.Helpers;
using IpPbx.Client.Interfaces;
using IpPbx.Client.Plugin.Outlook;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using OutlookAccessLib.StandIn;
using IpPbx.CLMgrLib.StandIn;

/// <summary>
/// Runs the link's COM-facing add-in interfaces in order against in-process objects and prints each
/// result, with HRESULTs in hex.
/// </summary>
static class ClientExample
{
    /// <summary>
    /// The running e-mail client and the class objects are registered before the loader is created.
    /// ComHelper.GetActiveObject and CreateInstance consult these registrations before they go to
    /// the running object table or to COM activation.
    /// </summary>
    static void Main()
    {
        // The e-mail client with two contacts, and a directory user with a meeting now.
        var outlook = new StandInApplication();
        outlook.StandInSession.AddContact(c => { c.FullName = "Ann Smith"; c.FileAs = "Smith, Ann"; c.BusinessTelephoneNumber = "+49 30 1234-56"; c.Email1Address = "ann@example.org"; });
        outlook.StandInSession.AddContact(c => { c.FullName = "Jörg Müller"; c.FileAs = "Müller, Jörg"; c.MobileTelephoneNumber = "+49 171 555 0101"; });
        var bob = outlook.StandInSession.AddExchangeUser("Bob Mueller", "bob@example.org", e => { e.Alias = "bobm"; e.BusinessTelephoneNumber = "+49 30 999-20"; });
        // The busy appointment runs from 30 minutes ago to 30 minutes from now, so it covers the
        // moment FreeBusy is called.
        bob.AddAppointment("Team meeting", DateTime.Now.AddMinutes(-30), DateTime.Now.AddMinutes(30), OlBusyStatus.olBusy);
        // An appointment of the user's own, from five minutes ago to twenty minutes ahead, so it
        // overlaps the time when HasAppointment("me") runs.
        dynamic own = outlook.CreateItem(OlItemType.olAppointmentItem);
        own.Subject = "Doctor"; own.Start = DateTime.Now.AddMinutes(-5); own.End = DateTime.Now.AddMinutes(20); own.Save();
        // The ProgID lookup ignores case, so any casing of this name finds the object.
        ComHelper.RegisterActiveObject("Outlook.Application", outlook);

        var lineManager = new StandInClientLineManager(2);
        // The factory returns the same instance on every call, so the SetLine calls below act on
        // the line manager the link obtained.
        ComHelper.RegisterClassObject(StandInClientLineManager.Clsid, () => lineManager);
        // Each call creates a new table, but the table's cookies live in a static dictionary, so
        // all instances share them.
        ComHelper.RegisterClassObject(StandInGlobalInterfaceTable.Clsid, () => new StandInGlobalInterfaceTable());

        var loader = new ClientAddInLoader();
        // One loader object implements every add-in interface, and each assignment or cast selects
        // one. An explicit cast to an interface it lacked would throw InvalidCastException.
        IClientAddInLoader addIn = loader;
        Console.WriteLine($"Initialize -> 0x{addIn.Initialize(0):X}");
        addIn.GetName(out string name); addIn.GetVersion(out string version);
        Console.WriteLine($"GetName -> {name}, GetVersion -> {version}");

        // The contact cache fills in the background.
        IClientResolverAddIn resolver = loader;
        // The initial value is needed to compile: the compiler cannot prove the loop's call runs,
        // so resolved is not definitely assigned after it.
        string resolved = string.Empty;
        // Retries up to 100 times with a 100 ms sleep after each nonzero result, roughly 10 s at
        // most, until ResolveNumber returns 0. The number is written differently from the
        // contact's stored "+49 30 1234-56".
        for (int i = 0; i < 100 && resolver.ResolveNumber("+493012345 6", out resolved) != 0; i++) Thread.Sleep(100);
        Console.WriteLine($"ResolveNumber(+493012345 6) -> '{resolved}'");
        resolver.GetPreferredNumberStyle(out int style);
        Console.WriteLine($"GetPreferredNumberStyle -> {style}");

        ICalenderSearchAddIn calendar = loader;
        calendar.FreeBusy("Bob Mueller", out int state, out double till, out int next, out double nextTill);
        Console.WriteLine($"FreeBusy(Bob Mueller) -> state {state} till {DateTime.FromOADate(till):t}, then {next}");
        ((ICalenderSearchAddIn2)loader).HasAppointment("me", out double end, out bool isPrivate, out int type, out string subject);
        Console.WriteLine($"HasAppointment -> type {type}, subject '{subject}' till {DateTime.FromOADate(end):t}");
        Console.WriteLine($"OpenCalendar(bobm) -> 0x{calendar.OpenCalendar("bobm"):X}");
        calendar.IsOfficeRunning(out bool running);
        Console.WriteLine($"IsOfficeRunning -> {running}");

        // A second reference of the same interface as calendar.
        ICalenderSearchAddIn recipients = loader;
        recipients.ResolveRecipient("Bob Müller", out string rName, out string rMail, out bool isResolved, out bool isExchange, false);
        Console.WriteLine($"ResolveRecipient(Bob Müller) -> {isResolved}: '{rName}' <{rMail}> exchange={isExchange}");
        Console.WriteLine($"CreateMeetingRequest -> 0x{calendar.CreateMeetingRequest("bob@example.org", "Call back", "About the offer"):X}");
        Console.WriteLine($"CreateTaskRequest -> 0x{recipients.CreateTaskRequest("Bob Mueller", "Send offer", "Today"):X}");
        Console.WriteLine($"CreateEMail -> 0x{recipients.CreateEMail("ann@example.org", "Hello", "Text"):X}");
        Console.WriteLine($"ShowContact(new number) -> 0x{((IClientContactAddIn)loader).ShowContact("+49 40 7777", "New Caller", true, true):X}");
        Console.WriteLine($"CreateJournalEntry -> 0x{((IClientJournalAddIn)loader).CreateJournalEntry("Call", "Talked", 5, "0.12", DateTime.Now.ToOADate(), false):X}");

        // The hits are added to this collection, and its Items are read after the call.
        var results = new StandInSearchResultCollection();
        ((IFulltextSearchAddIn)loader).FulltextSearchInContacts("smi", false, results);
        foreach (var r in results.Items) Console.WriteLine($"FulltextSearchInContacts(smi) -> {r.Name} {r.Number} ({r.Description})");

        IContactDataPlugin plugin = loader;
        plugin.GetContactDataPluginID(out string pluginId);
        plugin.SearchContacts("Müller", out object found);
        // The cast throws if SearchContacts hands back any other type.
        var entries = ((OutlookAccessLib.ContactDataEntryCollectionWrapper)found).ContactDataList;
        Console.WriteLine($"GetContactDataPluginID -> {pluginId}; SearchContacts(Müller) -> {entries.Count}: {string.Join(", ", entries.Select(e => e.DisplayName))}");

        // An incoming external call on line 1: the link looks the caller up and shows the contact.
        int shownBefore = outlook.Shown.Count;
        lineManager.SetLine(1, (int)PubCLMgrLineState.PubLSRinging, "+4930123456", "", false, false);
        lineManager.SetLine(1, (int)PubCLMgrLineState.PubLSActive, "+4930123456", "", false, false);
        lineManager.SetLine(1, (int)PubCLMgrLineState.PubLSTerminated, "+4930123456", "", false, false);
        for (int i = 0; i < outlook.Shown.Count; i++)
            Console.WriteLine($"Shown: {outlook.Shown[i].Key} {Describe(outlook.Shown[i].Value)}");
        // Counts the items in the journal folder after the call.
        Console.WriteLine($"Journal entries: {outlook.StandInSession.DefaultFolder(OlDefaultFolders.olFolderJournal).StandInItems.Count}");

        // UnInitialize comes last, after every other interface call.
        Console.WriteLine($"UnInitialize -> 0x{addIn.UnInitialize(0):X}");
    }

    /// <summary>
    /// The type tests run in order and the first match wins. Anything else falls back to ToString,
    /// and null gives null.
    /// </summary>
    static string Describe(object o)
    {
        if (o is ContactItem) return "contact " + ((ContactItem)o).FileAs;
        if (o is AppointmentItem) return "meeting " + ((AppointmentItem)o).Subject + " with " + ((AppointmentItem)o).RequiredAttendees;
        if (o is TaskItem) return "task " + ((TaskItem)o).Subject + " for " + ((TaskItem)o).Owner;
        if (o is MailItem) return "e-mail to " + ((MailItem)o).To;
        if (o is JournalItem) return "journal " + ((JournalItem)o).Subject;
        if (o is MAPIFolder) return "folder " + ((MAPIFolder)o).FolderPath;
        if (o is AddressEntry) return "address entry " + ((AddressEntry)o).Name;
        return o?.ToString();
    }
}
