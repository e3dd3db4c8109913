// Stands in for the enumerations of the e-mail client's object model interop (Microsoft.Office.Interop.Outlook):
// only the members the callers use, with the values the object model gives them.
namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
        olJournalItem = 4,
        olNoteItem = 5,
        olPostItem = 6,
        olDistributionListItem = 7
    }

    /// <summary>
    /// Only part of Outlook's OlDefaultFolders is declared; folders such as olFolderJunk have no
    /// member here.
    /// </summary>
    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderOutbox = 4,
        olFolderSentMail = 5,
        olFolderInbox = 6,
        olFolderCalendar = 9,
        olFolderContacts = 10,
        olFolderJournal = 11,
        olFolderNotes = 12,
        olFolderTasks = 13,
        olFolderDrafts = 16
    }

    public enum OlMeetingStatus
    {
        olNonMeeting = 0,
        olMeeting = 1,
        olMeetingReceived = 3,
        olMeetingCanceled = 5
    }

    public enum OlSensitivity
    {
        olNormal = 0,
        olPersonal = 1,
        olPrivate = 2,
        olConfidential = 3
    }

    public enum OlBusyStatus
    {
        olFree = 0,
        olTentative = 1,
        olBusy = 2,
        olOutOfOffice = 3,
        olWorkingElsewhere = 4
    }

    /// <summary>
    /// Fewer members than Outlook's OlObjectClass, which also names olPost and olDistributionList;
    /// such values still cast here but print as bare numbers.
    /// </summary>
    public enum OlObjectClass
    {
        olApplication = 0,
        olNamespace = 1,
        olFolder = 2,
        olAppointment = 26,
        olContact = 40,
        olJournal = 42,
        olMail = 43,
        olTask = 48,
        olMeetingRequest = 53,
        olReport = 46,
        olExplorer = 34,
        olInspector = 35
    }

    public enum OlAddressEntryUserType
    {
        olExchangeUserAddressEntry = 0,
        olExchangeDistributionListAddressEntry = 1,
        olOutlookContactAddressEntry = 10,
        olSmtpAddressEntry = 30,
        olOtherAddressEntry = 40
    }

    public enum OlStoreType
    {
        olStoreDefault = 1,
        olStoreUnicode = 2,
        olStoreANSI = 3
    }

    public enum OlExchangeStoreType
    {
        olPrimaryExchangeMailbox = 0,
        olExchangeMailbox = 1,
        olExchangePublicFolder = 2,
        olNotExchange = 3,
        olAdditionalExchangeMailbox = 4
    }
}
