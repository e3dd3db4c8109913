using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using IpPbx.Client.PlugIns.ContactStore.Common.Interfaces;
using IpPbx.Client.PlugIns.Contacts;

namespace IpPbx.Client.PlugIns.ContactStore.Common.Plugin
{
    /// <summary>
    /// Base class of an add-on of the contact-store web server, loaded by <see cref="ContactStoreServerPluginLoader"/>.
    /// It names the methods it answers (GET /ContactStore/{method}), offers actions per contact and hears when the
    /// contact list of a line changes.
    /// </summary>
    public abstract class ContactStoreServerPlugin : IDisposable
    {
        private readonly List<string> methods = new List<string>();

        public virtual string Name
        {
            get { return GetType().Name; }
        }

        /// <summary>Names of the methods this plug-in answers.</summary>
        public IList<string> Methods
        {
            get { return methods; }
        }

        protected IContactDataRepository ContactDataRepository { get; private set; }

        protected IClientLineManager ClientLineManager { get; private set; }

        /// <summary>Registry key (below HKCU/HKLM) of this plug-in's configuration.</summary>
        protected string ConfigKeyPath { get; private set; }

        /// <summary>Base URL of the web server, e.g. http://localhost:8996/ContactStore.</summary>
        protected string ServerUrl { get; private set; }

        public virtual void Initialize(IContactDataRepository repository, IClientLineManager clmgr, string configKeyPath, string serverUrl)
        {
            ContactDataRepository = repository;
            ClientLineManager = clmgr;
            ConfigKeyPath = configKeyPath;
            ServerUrl = serverUrl;
        }

        public virtual void SetContactDataRepository(IContactDataRepository repository)
        {
            ContactDataRepository = repository;
        }

        /// <summary>Runs a method named in <see cref="Methods"/> with the query parameters of the request.</summary>
        public virtual PluginMethodResult CallMethod(string method, NameValueCollection parameters)
        {
            return new PluginMethodResult(method, false, -1, "Method not implemented.");
        }

        /// <summary>The contact list of a line changed (null: no list).</summary>
        public virtual void OnContactListChanged(int lineNo, IList<IContactData> contactList)
        {
        }

        public virtual IEnumerable<ContactDataAction> GetContactDataItemActions(IContactData contact, ContactDataActionContext context)
        {
            return new ContactDataAction[0];
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
