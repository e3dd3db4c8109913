using System;
using System.Collections.Generic;

namespace IpPbx.Client.Plugin.Outlook.RegistrySettings
{
    /// <summary>
    /// The e-mail client link's options as kept in the registry: call identification, contact creation, call
    /// journal, the contact folders searched for names and the voicemail player.
    /// </summary>
    public class OutlookAddinOptions
    {
        /// <summary>
        /// Key under which the user's default contact folder is stored, whatever its localised name.
        /// </summary>
        public const string DefaultContactFolderName = "DefaultContactFolder";

        public bool IdentifyExternalCall { get; set; } = true;
        public bool IdentifyInternalCall { get; set; } = true;
        public bool CreateNewContact { get; set; }
        public bool JournalExternalIncomingCall { get; set; }
        public bool JournalInternalIncomingCall { get; set; }
        public bool JournalOutgoingCallSuccess { get; set; }
        public bool JournalOutgoingCallAlways { get; set; }
        public bool ShowJournalExternalIncomingCall { get; set; }
        public bool ShowJournalInternalIncomingCall { get; set; }
        public bool ShowJournalOutgoingCall { get; set; }
        public bool ReflectChangesOfDefaultFolder { get; set; } = true;
        public bool UseGlobalAddressBook { get; set; } = true;
        public bool UseVoiceMailPlayerInExplorer { get; set; } = true;
        public bool UseVoiceMailPlayerInInspector { get; set; } = true;
        public bool VoiceMailDeletingEnabled { get; set; }
        /// <summary>Seconds after start-up before played voicemail files are deleted.</summary>
        public int VoiceMailDeleteStartDelay { get; set; } = 60;

        /// <summary>
        /// The contact folders besides the default one, keyed by their path from the root ("Mailbox_Contacts");
        /// null until a folder is chosen.
        /// </summary>
        public Dictionary<string, OutlookFolderIdPack> ContactFolders { get; set; }

        public Dictionary<string, OutlookFolderIdPack> EnsureContactFolders()
        {
            return ContactFolders ?? (ContactFolders = new Dictionary<string, OutlookFolderIdPack>());
        }

        /// <summary>
        /// The default contact folder is stored under a fixed name, so a change of the client's language does not
        /// lose it; "_" joins path parts, so it is doubled inside a name.
        /// </summary>
        public static string AdjustContactFolderName(string folderName, bool isDefaultContactFolder)
        {
            if (isDefaultContactFolder) return DefaultContactFolderName;
            return (folderName ?? string.Empty).Replace("_", "__");
        }

        /// <summary>
        /// A folder is enabled when its path is stored and the stored IDs (where given) are its own.
        /// </summary>
        public OptionSearchResult IsOutlookFolderEnabled(string pathFromRoot, string storeId, string entryId)
        {
            if (ContactFolders == null || pathFromRoot == null ||
                !ContactFolders.TryGetValue(pathFromRoot, out OutlookFolderIdPack pack) || pack == null)
                return OptionSearchResult.NotFound;

            bool sameStore = string.IsNullOrEmpty(pack.StoreId) || pack.StoreId == storeId;
            bool sameEntry = string.IsNullOrEmpty(pack.EntryId) || pack.EntryId == entryId;
            return sameStore && sameEntry ? OptionSearchResult.SetValue : OptionSearchResult.ClearedValue;
        }

        /// <summary>
        /// Copies the options from source: with nameResolutionOnly (what the name resolution page hands back) only
        /// the global address book switch and the contact folders, otherwise all of them. The folder list is
        /// copied, not shared. A null source changes nothing.
        /// </summary>
        public void Assign(OutlookAddinOptions source, bool nameResolutionOnly = true)
        {
            if (source == null) return;

            UseGlobalAddressBook = source.UseGlobalAddressBook;
            ContactFolders = source.ContactFolders == null
                ? null
                : new Dictionary<string, OutlookFolderIdPack>(source.ContactFolders);
            if (nameResolutionOnly) return;

            IdentifyExternalCall = source.IdentifyExternalCall;
            IdentifyInternalCall = source.IdentifyInternalCall;
            CreateNewContact = source.CreateNewContact;
            JournalExternalIncomingCall = source.JournalExternalIncomingCall;
            JournalInternalIncomingCall = source.JournalInternalIncomingCall;
            JournalOutgoingCallSuccess = source.JournalOutgoingCallSuccess;
            JournalOutgoingCallAlways = source.JournalOutgoingCallAlways;
            ShowJournalExternalIncomingCall = source.ShowJournalExternalIncomingCall;
            ShowJournalInternalIncomingCall = source.ShowJournalInternalIncomingCall;
            ShowJournalOutgoingCall = source.ShowJournalOutgoingCall;
            ReflectChangesOfDefaultFolder = source.ReflectChangesOfDefaultFolder;
            UseVoiceMailPlayerInExplorer = source.UseVoiceMailPlayerInExplorer;
            UseVoiceMailPlayerInInspector = source.UseVoiceMailPlayerInInspector;
            VoiceMailDeletingEnabled = source.VoiceMailDeletingEnabled;
            VoiceMailDeleteStartDelay = source.VoiceMailDeleteStartDelay;
        }
    }

    /// <summary>
    /// The global address list options: how many entries are loaded at most (-1: no limit).
    /// </summary>
    public class GalOptions
    {
        public int GlobalAddressListLimit { get; set; } = 10000;
    }
}
