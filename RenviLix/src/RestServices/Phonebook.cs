/*
 * Keeps process-wide LDAP settings, built once on first access, and serves the global phonebook to
 * callers with the User role. The settings holder reads four values from global config in its
 * private constructor and exposes them through properties with private setters. The endpoint
 * passes the client's timestamp to the phonebook manager and receives the server timestamp, the
 * entries and the removed reference ids. It then packs them into a Phonebook with the server
 * process reference. The two types do not call each other here.
 */
using IpPbx.Web.Model;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using RenviLix.RestServices.Interfaces;
using RenviLix.Security;
using System.ServiceModel;
using RenviLix.Server.PhonebookManager;
using System.Collections.Generic;
using System.Linq;
using SwaggerWcf.Attributes;

namespace RenviLix.RestServices
{
    using IpPbx.Configuration.Controller.Info;
    using SWConfigDataSharedLib.Security;
    using RenviLix.WebServices.WCFUtils;
    using WCFUtils = RenviLix.WebServices.WCFUtils;
    using System;

    /// <summary>
    /// Process-wide LDAP settings, read once from global config on first use and never reloaded.
    /// Changes need a process restart to take effect.
    /// </summary>
    public sealed class LdapConfigurationCache
    {
        /// <summary>
        /// Lazy&lt;T&gt; created with only a factory is thread-safe, so the constructor runs at
        /// most once even when threads race on first access. If it throws, Lazy caches that
        /// exception and rethrows it on every later access to Instance.
        /// </summary>
        static readonly Lazy<LdapConfigurationCache> lazyInit = new Lazy<LdapConfigurationCache>(()
            => new LdapConfigurationCache());
        public static LdapConfigurationCache Instance
        {
            get { return lazyInit.Value; }
        }
        private LdapConfigurationCache()
        {
            DMGlobalConfig config = new DMGlobalConfig();
            // Each item has a default that is used when the entry is absent from global config.
            LdapGlobalPhonebookPort = (int)config.ReadGlobalConfigItem("Server", "Ldap", "LdapPort", 389);
            // These explicit casts throw InvalidCastException when the stored value has another
            // type, and through Lazy that failure then repeats on every access.
            LdapGlobalPhonebookDistinguishedName = (string)config.ReadGlobalConfigItem("Server", "Ldap", "LdapGlobalPhonebookDn", "CN=GlobalPhonebook,O=velvodex");
            LdapReaderDistinguishedName = (string)config.ReadGlobalConfigItem("Server", "Ldap", "LdapReaderDn", "CN=Reader,O=velvodex");

            byte[] bLdapReaderPassword = (byte[])config.ReadGlobalConfigItem("Server", "Ldap", "LdapReaderPassword", new byte[0]);
            LdapReaderPassword = string.Empty;
            // The stored password is decrypted only when bytes are present. Otherwise it stays an
            // empty string.
            if (bLdapReaderPassword.Count() > 0)
            {
                SCrypt oCrypt = new SCrypt();
                LdapReaderPassword = oCrypt.DecryptDES(bLdapReaderPassword);
            }
        }
        /// <summary>
        /// All four values are assigned only in the constructor, so they stay fixed for the life of
        /// the process.
        /// </summary>
        public int LdapGlobalPhonebookPort { get; private set; }
        public string LdapGlobalPhonebookDistinguishedName { get; private set; }
        public string LdapReaderPassword { get; private set; }
        public string LdapReaderDistinguishedName { get; private set; }
    }

    /// <summary>
    /// A single instance serves every request concurrently, so the class keeps no per-request
    /// fields.
    /// </summary>
    [SwaggerWcfAttribute("/ippbx/client/v1.0/phonebook")]
    [ServiceBehavior(IncludeExceptionDetailInFaults = false,
            ConcurrencyMode = ConcurrencyMode.Multiple,
            InstanceContextMode = InstanceContextMode.Single,
            MaxItemsInObjectGraph = int.MaxValue)]
    public class PhonebookService : IPhonebookService
    {
        static STraceInfo ClassTrace = new STraceInfo(TraceModules.CTILIBModule, typeof(PhonebookService));

        [SwaggerWcfTag("Phonebook", false)]
        [SwaggerWcfHeader("Authorization", Required = true, DefaultValue = "bearer ")]
        public Phonebook GetPhonebook(long clientTimestamp = 0)
        {
            try
            {
                WCFUtils.SDiagnostics.OnWebMethodInvoked(ClassTrace, "GetPhonebook");
                // The role is asserted before any data is read. A refused caller ends in the catch
                // and gets null.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.User);
                // The 200 is only a starting capacity. The manager call fills this list in place.
                List<PhonebookEntry> globalPhonebookEntries = new List<PhonebookEntry>(200);
                long serverTimestamp;
                long[] removedGlobalPhonebookEntryReferenceIds;
                // Only the out values and the filled list are used afterwards.
                PhonebookManager.GetPublicPhonebook(
                    false,
                    clientTimestamp,
                    out serverTimestamp,
                    globalPhonebookEntries,
                    out removedGlobalPhonebookEntryReferenceIds,
                    true
                );

                var phonebook = new Phonebook();
                // The server process reference lets clients detect a server restart, after which
                // their timestamps no longer apply.
                phonebook.ServerProcessRef = RenviLix.WebServices.CUserPhoneBookEnumImpl.ms_lServerProcessRef;
                phonebook.Timstamp = serverTimestamp;
                phonebook.GlobalPhonebookEntries = globalPhonebookEntries;
                // The array is copied into a new list, so the response does not share it with the
                // manager.
                phonebook.RemovedGlobalPhonebookEntryReferenceIds = removedGlobalPhonebookEntryReferenceIds.ToList();
                return phonebook;
                
            }
            catch (Exception ex)
            {
                // Only the exception message is traced, not its stack trace.
                ClassTrace.TraceError(nameof(GetPhonebook), "Failed with {0}", ex.Message);
                WCFUtils.SDiagnostics.HandleException(ex);
                // Errors are traced and handled, and then null is returned instead of a fault.
                return null;
            }
        }
    }
}
