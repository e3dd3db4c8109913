/*
 * Mirrors phonebook entries into a global phonebook container in an LDAP directory, creating the
 * container and the entries as needed. The constructor reads the port, the DNs and the
 * DES-encrypted admin password from global configuration. When a password is stored, it test-binds
 * once to set the validation and reachability flags. Each public sync or removal call opens a
 * fresh binding to the container through LdapGlobalPhonebookDirectoryEntry. It then looks each
 * entry up by escaped CN with PerformLdapEntrySearch, updating a found entry in place or adding a
 * new one, and traces and swallows errors.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.DirectoryServices.Protocols;
using System.Linq;
using System.Net;

using IpPbx.Configuration.Model.Info;
using SWConfigDataSharedLib.Security;
using SWConfigDataSharedLib.Tracing;

namespace RenviLix.Server.LdapPhonebookSync
{

    public class LdapSynchronizer
    {
        // base path for performing LDAP operations
        private readonly string ldapRootPath;

        // administrator.DN for performing bind operation
        private readonly string ldapAdministratorDn;

        // host address of LDAP directory
        private readonly string ldapHost;

        // port used to bind to LDAP directory
        private readonly int ldapPort;

        // administrator password for performing LDAP operations
        private readonly string ldapAdminPassword;

        // a boolean to check if the user credentials are valid
        public bool AreCredentialsValidated { get; set; }

        // check if network is not reachable
        public bool IsServerUnreachable { get; set; }

        // LdapAdminPassword as set in the config (even invalid)
        public bool IsPasswordSet { get; set; }

        // container name for all synchronized entries
        private const string LdapGlobalPhonebookContainerName = "CN=GlobalPhonebook";

        // constants to check what type of exception occured
        private const int LDAP_INVALID_CREDENTIALS = 49;
        /// <summary>
        /// Both constants are compared against LdapException.ErrorCode in HandleLdapExceptions: 49
        /// is the standard LDAP invalidCredentials result and 81 the client-side server-down code.
        /// </summary>
        private const int LDAP_SERVER_DOWN = 81;

        private static readonly SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace =
            new SWConfigDataSharedLib.Tracing.STraceInfo(
                (TraceModules)(int)(TraceModules.TRACE_VELVODEX_MODULE_CONFIG_DATA_SERVICE |
                                    TraceModules.TRACE_VELVODEX_MODULE_CONFIG_DATA_SERVICE_PING), typeof(LdapSynchronizer));

        /// <summary>
        /// Field order matters here. ldapHost, ldapPort and ldapAdministratorDn are assigned before
        /// the password branch because ValidateUserCredentials binds with them, and ldapRootPath is
        /// built only afterwards. An empty stored password leaves both flags false and skips the
        /// bind.
        /// </summary>
        public LdapSynchronizer(string host)
        {
            ClassTrace.TraceVerbose("LdapSynchronizer", "Initializing LdapSynchronizer with: Host={0}", host);

            var globalConfig = new LanvaNex.Datamanager.DMGlobalConfig();

            // Each setting falls back to the given default when absent, and the casts expect the
            // stored values to have those types; 389 is the standard unencrypted LDAP port.
            var port = (int) globalConfig.ReadGlobalConfigItem("Server", "Ldap", "LdapPort", 389, false);
            var baseDn = (string) globalConfig.ReadGlobalConfigItem("Server", "Ldap", "LdapDn", "O=velvodex", false);
            var globalPhonebookDn = (string) globalConfig.ReadGlobalConfigItem("Server", "Ldap", "LdapGlobalPhonebookDn", "CN=GlobalPhonebook,O=velvodex", false);
            var encryptedPassword  = (byte[]) globalConfig.ReadGlobalConfigItem("Server", "Ldap", "LdapAdminPassword", new byte[0], false);
            
            ldapAdministratorDn = (string) globalConfig.ReadGlobalConfigItem("Server", "Ldap", "LdapAdminDn", "CN=Administrator,O=velvodex", false);
       
            ClassTrace.TraceVerbose("LdapSynchronizer", "Use Port = {0}", port);
            ClassTrace.TraceVerbose("LdapSynchronizer", "Use BaseDn = {0}", baseDn);
            ClassTrace.TraceVerbose("LdapSynchronizer", "Use GlobalPhonebookDn = {0}", globalPhonebookDn);
            ClassTrace.TraceVerbose("LdapSynchronizer", "Use AdministratorDn = {0}", ldapAdministratorDn);

            ldapHost = host;
            ldapPort = port;

            if (encryptedPassword.Length != 0) 
            {
                var scrypt = new SCrypt();
                
                // Only a non-empty stored value is decrypted. IsPasswordSet records that a
                // password exists even if the bind below rejects it.
                ldapAdminPassword = scrypt.DecryptDES(encryptedPassword);
                
                IsPasswordSet = true;
                AreCredentialsValidated = ValidateUserCredentials();
            }
            else
            {
                ldapAdminPassword = string.Empty;
                ClassTrace.TraceError("LdapSynchronizer", "LdapAdminPassword is not set");
            }

            ldapRootPath = $"LDAP://{ldapHost}:{ldapPort}/{baseDn}";
            var ldapGlobalPhonebookPath = $"LDAP://{ldapHost}:{ldapPort}/{globalPhonebookDn}";

            ClassTrace.TraceVerbose("LdapSynchronizer", "LdapRootPath={0}", ldapRootPath);
            ClassTrace.TraceVerbose("LdapSynchronizer", "LdapGlobalPhonebookPath={0}", ldapGlobalPhonebookPath);
        }

        /// <summary>
        /// Returns the LDAP directory entry for managing sytem entries.
        /// </summary>
        private DirectoryEntry LdapGlobalPhonebookDirectoryEntry
        {
            // Each read opens a new signed binding to the root and returns a new DirectoryEntry
            // that the caller must dispose; nothing is cached. Any failure, such as an unreachable
            // server or rejected credentials, is traced and returned as null. The public methods
            // turn that null into an exception inside their own try block.
            get
            {
                try
                {
                    ClassTrace.TraceVerbose("LdapGlobalPhonebookDirectoryEntry", "Getting LdapGlobalPhonebookDirectoryEntry");
                    using (var ldapDirectoryEntry = new DirectoryEntry(ldapRootPath, ldapAdministratorDn, ldapAdminPassword, AuthenticationTypes.Signing))
                    {
                        // RefreshCache forces the bind now, so connection and credential errors
                        // surface here inside the try rather than later during the search.
                        ldapDirectoryEntry.RefreshCache();
                        // The container name CN=GlobalPhonebook also serves as the search filter,
                        // so the first object with that CN found below the root is taken as the
                        // container.
                        var ldapGlobalPhonebookDirectoryEntry = PerformLdapEntrySearch(ldapDirectoryEntry, LdapGlobalPhonebookContainerName);

                        if (ldapGlobalPhonebookDirectoryEntry == null)
                        {
                            ClassTrace.TraceVerbose("LdapGlobalPhonebookDirectoryEntry", "Creating new LdapGlobalPhonebookDirectoryEntry");
                            var ldapNewGlobalPhonebookDirectoryEntry = ldapDirectoryEntry.Children.Add(LdapGlobalPhonebookContainerName, "container");
                            // ADSI sets the class from Children.Add; Mono's DirectoryEntry sends only the properties.
                            ldapNewGlobalPhonebookDirectoryEntry.Properties["objectClass"].Value = "container";
                            ldapNewGlobalPhonebookDirectoryEntry.CommitChanges();
                            // A new entry of its own: under Mono a child shares the connection the root closes.
                            return new DirectoryEntry(ldapNewGlobalPhonebookDirectoryEntry.Path, ldapAdministratorDn, ldapAdminPassword, AuthenticationTypes.Signing);
                        }
                        return ldapGlobalPhonebookDirectoryEntry;
                    }
                }
                catch (Exception ex)
                {
                    ClassTrace.TraceError("LdapGlobalPhonebookDirectoryEntry", "Could not get or create LdapGlobalPhonebookEntry: {0}", ex.Message);
                    return null;
                }
            }
        }

        /// <summary>
        /// Each entry is matched by its escaped name. A found entry is updated where a phone field
        /// differs; otherwise a new user object is created. One try surrounds the whole loop, so
        /// the first failing entry stops all remaining ones.
        /// </summary>
        public void PerformPhonebookSync(ICollection<LdapPhonebookEntry> entries)
        {
            ClassTrace.TraceVerbose("PerformPhonebookSync", "()");
            try
            {
                using (var ldapGlobalPhonebookDirectoryEntry = LdapGlobalPhonebookDirectoryEntry)
                {
                    if (ldapGlobalPhonebookDirectoryEntry == null)
                    {
                        throw new NullReferenceException("The AD LDS instance is not installed or configured.");
                    }
                    ldapGlobalPhonebookDirectoryEntry.RefreshCache();

                    foreach (var entry in entries)
                    {
                        var ldapUserName = "CN=" + EscapeSpecialCharacters(entry.Name);
                        ClassTrace.TraceVerbose("PerformPhonebookSync", "Synchronization running for {0}.", ldapUserName);

                        if (!ModifyLdapGlobalPhonebookEntry(ldapGlobalPhonebookDirectoryEntry, entry, ldapUserName))
                        {
                            CreateLdapGlobalPhonebookEntry(ldapGlobalPhonebookDirectoryEntry, entry, ldapUserName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceException(ex);
            }
        }

        /// <summary>
        /// Runs the same modify-or-create step as the batch overload for a single entry, with a
        /// container binding of its own.
        /// </summary>
        public void PerformPhonebookSync(LdapPhonebookEntry entry)
        {
            ClassTrace.TraceVerbose(nameof(PerformPhonebookSync), "(for one entry)");
            try
            {
                using (var ldapGlobalPhonebookDirectoryEntry = LdapGlobalPhonebookDirectoryEntry)
                {
                    if (ldapGlobalPhonebookDirectoryEntry == null)
                    {
                        throw new NullReferenceException("The AD LDS instance is not installed or configured.");
                    }
                    ldapGlobalPhonebookDirectoryEntry.RefreshCache();

                    {
                        var ldapUserName = "CN=" + EscapeSpecialCharacters(entry.Name);
                        ClassTrace.TraceVerbose("PerformPhonebookSync", "Synchronization running for {0}.", ldapUserName);

                        if (!ModifyLdapGlobalPhonebookEntry(ldapGlobalPhonebookDirectoryEntry, entry, ldapUserName))
                        {
                            CreateLdapGlobalPhonebookEntry(ldapGlobalPhonebookDirectoryEntry, entry, ldapUserName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceException(ex);
            }
        }

        /// <summary>
        /// Builds a user object under the container, with displayName set to the unescaped name.
        /// Empty ipPhone and telephoneNumber values are left out, and each list item becomes one
        /// value of the multi-valued otherIpPhone or otherTelephone attribute. Nothing reaches the
        /// directory until CommitChanges.
        /// </summary>
        private void CreateLdapGlobalPhonebookEntry(DirectoryEntry globalPhonebookDirectoryEntry, LdapPhonebookEntry entryToAdd,
            string ldapUserName)
        {
            ClassTrace.TraceVerbose("CreateLdapGlobalPhonebookEntry", "Create {0}", ldapUserName);
            // The entry is added through a parent of its own: under Mono a child shares its parent's connection
            // and closes it when disposed, which would end the caller's entry too.
            using (var parentDirectoryEntry = new DirectoryEntry(globalPhonebookDirectoryEntry.Path, ldapAdministratorDn, ldapAdminPassword, AuthenticationTypes.Signing))
            using (var ldapDirectoryEntry = parentDirectoryEntry.Children.Add(ldapUserName, "user"))
            {
                ldapDirectoryEntry.Properties["objectClass"].Value = "user";
                ldapDirectoryEntry.Properties["displayName"].Add(entryToAdd.Name);
                if (!string.IsNullOrEmpty(entryToAdd.IpPhone))
                {
                    ldapDirectoryEntry.Properties["ipPhone"].Add(entryToAdd.IpPhone);
                }

                foreach (var otherIpPhone in entryToAdd.OtherIpPhone)
                {
                    ldapDirectoryEntry.Properties["otherIpPhone"].Add(otherIpPhone);
                }

                if (!string.IsNullOrEmpty(entryToAdd.TelephoneNumber))
                {
                    ldapDirectoryEntry.Properties["telephoneNumber"].Add(entryToAdd.TelephoneNumber);
                }

                foreach (var otherTelephone in entryToAdd.OtherTelephone)
                {
                    ldapDirectoryEntry.Properties["otherTelephone"].Add(otherTelephone);
                }

                ldapDirectoryEntry.CommitChanges();
                ClassTrace.TraceVerbose("CreateLdapGlobalPhonebookEntry", "Creation of {0} is done.", ldapUserName);
            }
        }

        /// <summary>
        /// Returns false only when no entry with that CN exists, which makes the caller create it;
        /// true means the entry exists, whether or not anything was written. Each attribute is
        /// compared with the cached value and replaced only when it differs, and CommitChanges runs
        /// at most once.
        /// </summary>
        private bool ModifyLdapGlobalPhonebookEntry(DirectoryEntry ldapDirectoryEntry,
            LdapPhonebookEntry cachedEntryToModify, string ldapUserName)
        {
            ClassTrace.TraceVerbose("ModifyLdapGlobalPhonebookEntry", "Try modify {0} if needed.", ldapUserName);
            using (DirectoryEntry entry = PerformLdapEntrySearch(ldapDirectoryEntry, ldapUserName))
            {
                if (entry == null) return false;

                // A single-valued attribute reads as its string, or as null when the attribute is
                // absent.
                var currentIpPhone = (string)entry.Properties["ipPhone"].Value;
                var currentOtherIpPhone = new List<string>();
                {
                    // special handling because returned value can be an array or a string
                    var returnedPropertyValue = entry.Properties["otherIpPhone"].Value;
                    // Value is a string for one value, an object array for several, and null for
                    // none, which leaves the list empty.
                    var returnedString = returnedPropertyValue as string;
                    if (returnedString != null)
                    {
                        currentOtherIpPhone.Add(returnedString);
                    }

                    var returnedPropertyValues = returnedPropertyValue as object[];
                    if (returnedPropertyValues != null)
                    {
                        foreach (var value in returnedPropertyValues)
                        {
                            currentOtherIpPhone.Add((string)value);
                        }
                    }
                }

                var currentTelephoneNumber = (string)entry.Properties["telephoneNumber"].Value;
                var currentOtherTelephone = new List<string>();
                {
                    // special handling because returned value can be an array or a string
                    var returnedPropertyValue = entry.Properties["otherTelephone"].Value;

                    var returnedString = returnedPropertyValue as string;
                    if (returnedString != null)
                    {
                        currentOtherTelephone.Add(returnedString);
                    }

                    var returnedPropertyValues = returnedPropertyValue as object[];
                    if (returnedPropertyValues != null)
                    {
                        foreach (var value in returnedPropertyValues)
                        {
                            currentOtherTelephone.Add((string)value);
                        }
                    }
                }

                var modificationsNeeded = false;

                // Uses ordinal string comparison. An empty cached value clears the attribute
                // rather than writing an empty value.
                if (currentIpPhone != cachedEntryToModify.IpPhone)
                {
                    if (string.IsNullOrEmpty(cachedEntryToModify.IpPhone))
                    {
                        entry.Properties["ipPhone"].Clear();
                    }
                    else
                    {
                        ClassTrace.TraceVerbose("ModifyLdapGlobalPhonebookEntry", "IP-Phone number changed {0}.",cachedEntryToModify.IpPhone);
                        entry.Properties["ipPhone"].Value = cachedEntryToModify.IpPhone;
                    }

                    modificationsNeeded = true;
                }
                // SequenceEqual is order-sensitive: stored [A, B] against cached [B, A] counts as
                // a change, and the attribute is cleared and rewritten in the cached order.
                if (!currentOtherIpPhone.SequenceEqual(cachedEntryToModify.OtherIpPhone))
                {
                    ClassTrace.TraceVerbose("ModifyLdapGlobalPhonebookEntry", "Other IP-Phone numbers have changed.");
                    entry.Properties["otherIpPhone"].Clear();
                    foreach (var otherIpPhone in cachedEntryToModify.OtherIpPhone)
                    {
                        entry.Properties["otherIpPhone"].Add(otherIpPhone);
                    }

                    modificationsNeeded = true;
                }

                if (currentTelephoneNumber != cachedEntryToModify.TelephoneNumber)
                {
                    if (string.IsNullOrEmpty(cachedEntryToModify.TelephoneNumber))
                    {
                        entry.Properties["telephoneNumber"].Clear();
                    }
                    else
                    {
                        ClassTrace.TraceVerbose("ModifyLdapGlobalPhonebookEntry", "TelephoneNumber changed {0}.", cachedEntryToModify.TelephoneNumber);
                        entry.Properties["telephoneNumber"].Value = cachedEntryToModify.TelephoneNumber;
                    }

                    modificationsNeeded = true;
                }

                if (!currentOtherTelephone.SequenceEqual(cachedEntryToModify.OtherTelephone))
                {
                    ClassTrace.TraceVerbose("ModifyLdapGlobalPhonebookEntry", "Other TelephoneNumbers have changed.");
                    entry.Properties["otherTelephone"].Clear();
                    foreach (var otherTelephone in cachedEntryToModify.OtherTelephone)
                    {
                        entry.Properties["otherTelephone"].Add(otherTelephone);
                    }

                    modificationsNeeded = true;
                }

                // Skipping the commit when nothing differs avoids a directory write for unchanged
                // entries.
                if (modificationsNeeded)
                {
                    entry.CommitChanges();
                    ClassTrace.TraceVerbose("ModifyLdapGlobalPhonebookEntry", "Modifications done.");
                }

                return true;
            }
        }

        /// <summary>
        /// Deletes the entry with the given name, and a missing entry is a silent no-op. With
        /// onlyIfExternal, an entry that carries a non-empty ipPhone value is kept; without the
        /// flag, every match is removed.
        /// </summary>
        public void RemoveLdapPhonebookEntry(string userName, bool onlyIfExternal = false)
        {
            try
            {
                using (var ldapGlobalPhonebookDirectoryEntry = LdapGlobalPhonebookDirectoryEntry)
                {
                    if (ldapGlobalPhonebookDirectoryEntry == null)
                    {
                        throw new NullReferenceException("The AD LDS instance is not installed or configured.");
                    }
                    ldapGlobalPhonebookDirectoryEntry.RefreshCache();

                    var ldapUserName = "CN=" + EscapeSpecialCharacters(userName);
                    ClassTrace.TraceVerbose("RemoveLdapPhonebookEntry", "Removal running for {0}.", ldapUserName);
                    var entry = PerformLdapEntrySearch(ldapGlobalPhonebookDirectoryEntry, ldapUserName);

                    if (entry == null)
                        return;

                    // Cases: onlyIfExternal false removes; true with an empty or missing ipPhone
                    // removes; true with an ipPhone value keeps the entry.
                    if (!(onlyIfExternal && !string.IsNullOrEmpty(entry.Properties["ipPhone"].Value?.ToString())))
                    {
                        ldapGlobalPhonebookDirectoryEntry.Children.Remove(entry);
                        ldapGlobalPhonebookDirectoryEntry.CommitChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                ClassTrace.TraceException(ex);
            }
        }

        /// <summary>
        /// Searches for an LDAP directory entry.
        /// </summary>
        private DirectoryEntry PerformLdapEntrySearch(DirectoryEntry searchInDirectoryEntry, string ldapEntryName)
        {
            ClassTrace.TraceVerbose("PerformLdapEntrySearch", "Searching for {0} ...", ldapEntryName);

            // The CN string is used directly as the filter. Backslashes added by
            // EscapeSpecialCharacters are stripped, then *, ( and ) are written as hex escapes so
            // that they match literally. Example: 'Smith, John (HQ)' escapes to CN=Smith\, John
            // (HQ) and is searched with CN=Smith, John \28HQ\29.
            var search = ldapEntryName.Replace("\\", "").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29");
            using (var ldapSearcher =
                new DirectorySearcher(searchInDirectoryEntry) {Filter = search})
            {
                using (var allEntrys = ldapSearcher.FindAll())
                {
                    // When several objects match, only the first result is used; an empty result
                    // yields null, which ModifyLdapGlobalPhonebookEntry reads as the signal to
                    // create the entry.
                    if (allEntrys.Count == 0)
                    {
                        ClassTrace.TraceVerbose("PerformLdapEntrySearch", "Entry {0} wasn't found.", ldapEntryName);
                        return null;
                    }
                    ClassTrace.TraceVerbose("PerformLdapEntrySearch", "Found entry {0} with {1} entries.", ldapEntryName,
                        allEntrys.Count);
                    // The returned DirectoryEntry is independent of the result collection disposed
                    // here, and the caller must dispose it.
                    // Bound with the synchronizer's credentials, as ADSI's GetDirectoryEntry binds it; Mono's binds
                    // anonymously over the searcher's connection.
                    return new DirectoryEntry(allEntrys[0].Path, ldapAdministratorDn, ldapAdminPassword, AuthenticationTypes.Signing);
                }
            }
        }

        /// <summary>
        /// Escapes characters that are special in a DN value by putting a backslash before them.
        /// Backslashes are doubled first so that the ones inserted afterwards are not doubled
        /// again; for example, 'A+B#1' becomes 'A\+B\#1'.
        /// </summary>
        private string EscapeSpecialCharacters(string userName)
        {
            ClassTrace.TraceVerbose("EscapeSpecialCharacters", "()");

            userName = userName.Replace("\\", @"\\");
            const string specialCharacters = "/,#+<>;\"=";
            for (var i = 0; i < specialCharacters.Length; i++)
            {
                var current = specialCharacters[i];
                userName = userName.Replace(current.ToString(), @"\" + current);
            }

            return userName;
        }

        /// <summary>
        /// Performs authentication check with the configured administrator DN and password.
        /// Initiates a bind call to the LDAP server.
        /// </summary>
        /// <returns>true if authentication succeeds, else false if it fails</returns>
        private bool ValidateUserCredentials()
        {
            ClassTrace.TraceInfo("ValidateUserCredentials", "() begin");
            var isValidCredentials = false;
            try
            {
                // get a connection in which credentials need to validated
                using (var ldapConnection =
                    new LdapConnection(new LdapDirectoryIdentifier(ldapHost, ldapPort)))
                {
                    // Binds with simple authentication in plain text over LDAP v3, using the admin
                    // DN as the user name; the connection exists only for this test and is
                    // disposed right after.
                    var connectionCredentials = new NetworkCredential(ldapAdministratorDn, ldapAdminPassword);

                    ldapConnection.SessionOptions.SecureSocketLayer = false;
                    ldapConnection.AuthType = AuthType.Basic;
                    ldapConnection.SessionOptions.ProtocolVersion = 3;

                    // bind the network credentials to this request
                    ClassTrace.TraceInfo("ValidateUserCredentials", "Attempt to bind with username: {0}",
                        ldapAdministratorDn);
                    // Bind throws on failure, so reaching the line after the using block means the
                    // server accepted the credentials.
                    ldapConnection.Bind(connectionCredentials);
                }
                // if this step is passed, we can safely assume that the user can is a valid user
                isValidCredentials = true;
            }
            catch (LdapException ex)
            {
                // handle exceptions specific to LDAP
                HandleLdapExceptions("ValidateUserCredentials", ex);
            }
            catch (Exception ex)
            {
                // handle any other exceptions
                ClassTrace.TraceException(ex, true);
            }

            ClassTrace.TraceInfo("ValidateUserCredentials", "() end with value: {0}", isValidCredentials);
            return isValidCredentials;
        }

        /// <summary>
        /// This method is used to handle specific exceptions raised in LDAP for the authentication module.
        /// </summary>
        private void HandleLdapExceptions(string method, LdapException exception)
        {
            // Only the server-down code sets IsServerUnreachable, and no member here sets it back
            // to false; every other code, including invalid credentials, is only traced.
            switch (exception.ErrorCode)
            {
                // check to see if the user credentials are invalid
                case LDAP_INVALID_CREDENTIALS:
                {
                    ClassTrace.TraceError(method, "Invalid credentials. Please check your LDAP configuration");
                    break;
                }
                // check to see if the LDAP server is down
                case LDAP_SERVER_DOWN:
                {
                    IsServerUnreachable = true;
                    ClassTrace.TraceError(method,
                        "Cannot connect to the LDAP server. Server might be down or the specified hostname or port is incorrect");
                    break;
                }
                default:
                {
                    ClassTrace.TraceError(method, "Exception raised: {0}", exception.Message);
                    break;
                }
            }
        }
    }
}
