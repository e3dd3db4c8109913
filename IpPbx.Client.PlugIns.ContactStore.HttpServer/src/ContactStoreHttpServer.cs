/*
 * Serves the contact-store web pages for the client's phone lines. Each request is routed by HTTP
 * verb and method name: POST handles searching, saving settings and selecting an entry, while GET
 * handles call events, settings pages, files, a version list and plugin methods. Pages are built
 * by serializing a page-data object to XML and transforming it with an XSLT file from the content
 * folder. Searches run against an LDAP contact repository, and their results are stored in the
 * line info of the line selected in the client line manager. Loaded plugins receive read-only
 * copies of each line's contact list and add per-contact actions and named methods. Error states
 * wait in the messageNumber/messageType fields until the next rendered page consumes them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using IpPbx.CLMgrLib;
using IpPbx.Client.PlugIns.ContactStore.Common.Interfaces;
using IpPbx.Client.PlugIns.ContactStore.Common.Plugin;
using IpPbx.Client.PlugIns.Contacts;
using IpPbx.Client.PlugIns.ContactStore.HttpServer.PageTemplateData;
using IpPbx.Client.PlugIns.ContactStore.LDAP;
using IpPbx.Client.PlugIns.Tools;

namespace IpPbx.Client.PlugIns.ContactStore.HttpServer
{
	/// <summary>
	/// Overrides OnRequest, IsAllowed, Dispose and ApplicationName of the base HTTP server; all
	/// page output goes through CreateHtmlResponse.
	/// </summary>
	public class ContactStoreHttpServer : Tools.HttpServer
	{
		/// <summary>
		/// NumberOrText lets SearchContacts choose the lookup by the shape of the text; Number and
		/// Text force a single kind of lookup.
		/// </summary>
		public enum ContactSearchType
		{
			NumberOrText,
			Number,
			Text,
		}

		private ContactStoreRessources contactStoreResources;
		private ContactStoreServerLineInfoDict lineInfoDict;
		/// <summary>
		/// Serializes the call-event handlers and DefaultHandler, which all read and write the
		/// shared per-line info and the pending message fields.
		/// </summary>
		private readonly object callEventSyncObject = new object();
		private ContactStoreServerPluginLoader pluginLoader;
		private ContactStoreSettings settings;
		private IContactDataRepository contactDataRepository;
		private IClientLineManager clmgr;

		/// <summary>
		/// Pending message for the next rendered page; FillGeneralPageContentData copies it and
		/// then resets it to None/Info, so each message is shown once.
		/// </summary>
		private MessageNumber messageNumber;
		private MessageType messageType;
		/// <summary>
		/// Set by the constructor to the "xslt" subfolder of the content folder; every template
		/// name passed to CreatePageByXSL is resolved against it.
		/// </summary>
		private string xsltPath = string.Empty;
		private const string XSLTFolderName = "xslt";
		private string resOEMCompanyName = string.Empty;
		private string resOEMProduct = string.Empty;
		private string instanceID = string.Empty;
		public const string PluginConfig = "Plugins";
		/// <summary>
		/// Meta tags placed in every page head (and in the version page) so the browser treats the
		/// page as already expired and does not cache it.
		/// </summary>
		private const string TagsAvoidIECaching = "<meta http-equiv=\"Expires\" content=\"Fri, 05 Mar 1999 06:00:00 GMT\"><meta http-equiv=\"Pragma\" content=\"no-cache\"><META HTTP-EQUIV=\"Expires\" CONTENT=\"-1\">";
		/// <summary>
		/// Starts non-empty, so settings are consulted only once an empty request method has
		/// overwritten it with whatever the settings return.
		/// </summary>
		private string skinVersion = "7";
		public string SkinVersion
		{
			get
			{
				// A null or empty value, e.g. after ReadSkinVersion returned nothing in OnRequest,
				// triggers another read on each access until a value is found.
				if (String.IsNullOrEmpty(skinVersion))
				{
					skinVersion = settings.ReadSkinVersion();
				}
				return skinVersion;
			}
		}

		public IContactDataRepository ContactDataRepository
		{
			get { return contactDataRepository; }
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="ContactStoreHttpServer"/> class.
		/// </summary>
		/// <param name="oemCompanyName">Name of the oem company.</param>
		/// <param name="oemProductName">Name of the oem product.</param>
		public ContactStoreHttpServer(IClientLineManager clmgr, String oemCompanyName, String oemProductName, string instanceID)
		{
			// The OEM company name also selects the settings location in ReadSettings,
			// ResetSettings and the settings calls below.
			this.resOEMCompanyName = oemCompanyName;
			this.resOEMProduct = oemProductName;
			this.instanceID = instanceID ?? String.Empty;
			this.clmgr = clmgr;
			// The line info dictionary is built from the line manager; GetCurrentLineInfo later
			// looks up entries by the displayed selected line number.
			lineInfoDict = new ContactStoreServerLineInfoDict(this.clmgr);
			// Must run before the following steps, because the content folder, HTTP port, resource
			// XML path and LDAP connection info all come from the settings object it creates.
			ReadSettings();
			LocalFilesFolder = settings.ContentFolder;
			Port = settings.HttpPort;
			xsltPath = Path.Combine(LocalFilesFolder, XSLTFolderName);
			// The order matters: the resource handler is passed into the LDAP store, the store is
			// passed into the plugin loader, and the plugin URL uses the Port set above.
			CreateXmlResourceHandler();
			// False, because no plugin loader exists yet whose plugins would need the new
			// repository.
			CreateContactStore(false);
			CreatePluginList();
			OnRequestException += ContactStoreHttpServer_OnRequestException;
		}

		public override string ApplicationName
		{
			get
			{
				var appName = "ContactStore";
				// With instanceID "2" this yields "ContactStore/2"; with no instance ID it is just
				// "ContactStore". The value is part of the plugin base URL and of every page's
				// data.
				return String.IsNullOrEmpty(instanceID) ? appName : string.Format("{0}/{1}", appName, instanceID);
			}
		}

		/// <summary>
		/// Maps the kind of the stored result list to the context handed to plugins: Manual stays
		/// Manual, Call and MissedCalls become CallEvent, and anything else (e.g. Undefined)
		/// becomes Unknown.
		/// </summary>
		private static ContactDataActionContext GetActionContextBySearchResultType(SearchResultType resultType)
		{
			switch (resultType)
			{
				case SearchResultType.Manual:
					{
						return ContactDataActionContext.Manual;
					}
				case SearchResultType.Call:
				case SearchResultType.MissedCalls:
					{
						return ContactDataActionContext.CallEvent;
					}
			}
			return ContactDataActionContext.Unknown;
		}

		/// <summary>
		/// Renders Default.xslt from the common page data, so any pending message or plugin result
		/// is shown on the default page.
		/// </summary>
		protected string GetDefaultPage(PluginMethodResult pluginResult = null)
		{
			var sb = new StringBuilder();
			var contentData = new GeneralPageContentData();
			FillGeneralPageContentData(contentData, pluginResult);
			var xmlData = ToolBox.SerializeObjectToXmlString(contentData);
			CreatePageByXSL("Default.xslt", xmlData, sb);
			return sb.ToString();
		}

		protected override bool IsAllowed(string path)
		{
			try
			{
				// Refuses any path ending in ".xslt" (case-insensitive) so the page templates are
				// not handed out as static files; if the check itself throws, the path is refused
				// as well.
				if (Path.GetExtension(path).ToLowerInvariant().Equals(".xslt"))
				{
					return false;
				}
				return base.IsAllowed(path);
			}
			catch (Exception ex)
			{
				Tracer.TraceException(ex, "IsAllowed", null);
				return false;
			}
		}

		protected override void OnRequest(string method, HttpListenerRequest request, HttpListenerResponse response)
		{
			if (method == null)
			{
				throw new ArgumentException("Parameter method is null.");
			}
			if (request == null)
			{
				throw new ArgumentException("Parameter request is null.");
			}
			if (response == null)
			{
				throw new ArgumentException("Parameter response is null.");
			}
			// An empty method is the root page; the skin version is re-read from settings on every
			// such request so a changed skin shows without a restart.
			if (method.Equals(String.Empty))
			{
				skinVersion = settings.ReadSkinVersion();
			}
			// The comparison is exact and case-sensitive; every other verb, HEAD included, is
			// treated as GET.
			if (request.HttpMethod.Equals("POST"))
			{
				OnPostRequest(method, request, response);
			}
			else
			{
				OnGetRequest(method, request, response);
			}
		}

		protected override void Dispose(bool disposing)
		{
			Tracer.TraceInformation("ContactStoreHttpServer - Dispose");
			if (disposing)
			{
				// The plugin loader is released only on explicit disposal; the finally block drops
				// the reference even if the loader's Dispose throws.
				if (pluginLoader != null)
				{
					try
					{
						pluginLoader.Dispose();
					}
					finally
					{
						pluginLoader = null;
					}
				}
			}

			// The line info is cleared and the line manager reference dropped on both disposal
			// paths before the base server disposes.
			lineInfoDict.Clear();
			lineInfoDict = null;
			clmgr = null;

			base.Dispose(disposing);
		}

		/// <summary>
		/// Returns all loaded assemblies in the current App Domain.
		/// </summary>
		private static List<AssemblyInformation> GetLoadedAssemblies()
		{
			// Returns an empty list, never null, when no domain or no assemblies are available.
			var assemblies = new List<AssemblyInformation>();
			var domain = AppDomain.CurrentDomain;
			if (domain != null)
			{
				var loadedAssemblies = domain.GetAssemblies();
				if (loadedAssemblies != null)
				{
					foreach (var assembly in loadedAssemblies)
					{
						assemblies.Add(new AssemblyInformation(assembly));
					}
				}
			}
			return assemblies;
		}

		private static void FillExceptionReportData(Exception e, ExceptionReportPageContent data)
		{
			// A null exception yields empty strings, so the report template still gets every
			// field.
			if (e == null)
			{
				data.Message = String.Empty;
				data.ExceptionType = String.Empty;
				data.StackTrace = String.Empty;
				return;
			}

			data.Message = e.Message;
			data.ExceptionType = e.GetType().ToString();
			data.StackTrace = e.StackTrace;
		}

		private void ReadSettings()
		{
			Tracer.TraceInformation("ReadSettings");
			// Replaces the settings object; exceptions from this call reach the caller, and only
			// the diagnostic trace below is guarded.
			settings = ContactStoreSettings.ReadSettings(clmgr.CurrentServer, resOEMCompanyName, clmgr.IsCloudConnectorActive);

			try
			{
				Tracer.TraceInformation("--- Current Settings ---");
				Tracer.TraceInformation("LDAP Auth:             {0}", settings.ConnectionInfo.Authentication);
				Tracer.TraceInformation("LDAP Base DN:          {0}", settings.ConnectionInfo.BaseDN);
				Tracer.TraceInformation("LDAP Host:             {0}", settings.ConnectionInfo.Host);
				Tracer.TraceInformation("LDAP Port:             {0}", settings.ConnectionInfo.Port);
				Tracer.TraceInformation("LDAP User:             {0}", settings.ConnectionInfo.Username);
				Tracer.TraceInformation("ConnectionTestTimeout: {0}", settings.ConnectionInfo.ConnectionTestTimeout);
				Tracer.TraceInformation("Content folder:        {0}", settings.ContentFolder);
				Tracer.TraceInformation("DebugFlag:             {0}", settings.DebugFlag);
				Tracer.TraceInformation("Http Port:             {0}", settings.HttpPort);
				Tracer.TraceInformation("Page Size:             {0}", settings.PageSize);
				Tracer.TraceInformation("Registry Root:         {0}", settings.RegistryRootKey);
				Tracer.TraceInformation("Resource XML:          {0}", settings.ResourceXmlPath);
				Tracer.TraceInformation("Size Limit:            {0}", settings.SizeLimit);
				Tracer.TraceInformation("UI LDAP:               {0}", settings.UILDAPEnabled);
				Tracer.TraceInformation("UI Login:              {0}", settings.UILoginEnabled);
				Tracer.TraceInformation("LDAP wo/RC:            {0}", settings.UILDAPEnabledWhenCloudActive);
				Tracer.TraceInformation("UseEnhancedSearch:     {0}", settings.UseEnhancedSearch);
				Tracer.TraceInformation("--- Currently loaded assemblies ---");
				// Lists every loaded assembly with version and file path in the trace, to show
				// which binaries are actually running.
				var assemblies = GetLoadedAssemblies();
				if (assemblies == null || (assemblies.Count == 0))
				{
					Tracer.TraceInformation("(no loaded assemblies could be referenced)");
				}
				else
				{
					foreach (var assembly in assemblies)
					{
						Tracer.TraceInformation("AssemblyName: {0} / Version: {1} / Filename: {2} / Filepath: {3}", assembly.AssemblyName, assembly.Version, assembly.FileName, assembly.FilePath);
					}
				}
			}

			catch (Exception ex)
			{
				Tracer.TraceExceptionAsWarning(ex, "ReadSettings - Settings Trace");
			}
		}

		private void ResetSettings()
		{
			Tracer.TraceInformation("ResetSettings");
			// Deletes the user's stored settings first, so the following read falls back to
			// whatever ContactStoreSettings provides when none exist.
			ContactStoreSettings.DeleteUserSettings(resOEMCompanyName);

			try
			{
				// If the read fails, the previous settings object stays in place and the next page
				// shows a SettingsLoadError message.
				ReadSettings();
			}
			catch (Exception ex)
			{
				Tracer.TraceException(ex, "ResetSettings");
				messageNumber = MessageNumber.SettingsLoadError;
				messageType = MessageType.Error;
			}

			// A fresh repository is created in every case and handed to all plugins, so they stop
			// using the one built from the old settings.
			CreateContactStore(true);
		}

		private void SaveSettings()
		{
			Tracer.TraceInformation("SaveSettings");
			// Exceptions from saving reach the caller; OnSaveOptions turns them into a
			// SettingsSaveError message.
			ContactStoreSettings.SaveSettings(settings, clmgr.CurrentServer, clmgr.IsCloudConnectorActive);

			try
			{
				ReadSettings();
			}
			catch (Exception ex)
			{
				Tracer.TraceException(ex, "SaveSettings");
				messageNumber = MessageNumber.SettingsLoadError;
				messageType = MessageType.Error;
			}

			CreateContactStore(true);
		}

		private void CreateXmlResourceHandler()
		{
			Tracer.TraceInformation("CreateXmlResourceHandler");

			try
			{
				// On failure the field stays null, and that null is what CreateContactStore passes
				// to the LDAP store.
				contactStoreResources = new ContactStoreRessources(settings.ResourceXmlPath);
			}
			catch (Exception ex)
			{
				Tracer.TraceException(ex, "Xml Resource Handler initialization");
			}
		}

		private void CreatePluginList()
		{
			Tracer.TraceInformation("CreatePluginList");

			try
			{
				// The plugin configuration key is the settings registry root followed by a
				// backslash and "Plugins".
				var configRootKey = String.Format(@"{0}\{1}", settings.RegistryRootKey, PluginConfig);
				pluginLoader = new ContactStoreServerPluginLoader(contactDataRepository, configRootKey, clmgr, String.Format("http://{0}:{1}/{2}", RegisterHost, Port, ApplicationName));
				pluginLoader.LoadPlugins();
				Tracer.TraceInformation("PluginLoader has {0} items.", pluginLoader.Plugins.Count);
			}
			catch (Exception ex)
			{
				// A failure is only logged; if the loader constructor threw, pluginLoader stays
				// null.
				Tracer.TraceException(ex, "plugin load process");
			}
		}

		private void CreateContactStore(bool updatePlugins)
		{
			Tracer.TraceInformation("CreateContactStore - Reading LDAP connection parameters.");
			// A new LDAP store replaces the previous repository each time; the casts below reach
			// store-specific paging, size limit and search options that the interface does not
			// expose.
			contactDataRepository = new LDAPContactStore(settings.ConnectionInfo, contactStoreResources);
			((LDAPContactStore)contactDataRepository).PageSize = settings.PageSize;
			((LDAPContactStore)contactDataRepository).SizeLimit = settings.SizeLimit;
			((LDAPContactStore)contactDataRepository).UseEnhancedSearch = settings.UseEnhancedSearch;
			if (!updatePlugins) return;
			if (pluginLoader == null) return;
			var plugins = pluginLoader.Plugins;
			if (plugins == null) return;
			// Null entries are skipped and each plugin's failure is logged on its own, so one
			// plugin cannot keep the others on the old repository.
			foreach (var plugin in plugins)
			{
				if (plugin == null) continue;
				try
				{
					plugin.SetContactDataRepository(contactDataRepository);
				}
				catch (Exception ex)
				{
					Tracer.TraceException(ex, "CreateContactStore - Plugin update (Item: {0})", plugin.Name ?? "(null)");
				}
			}
		}

		private void OnPostRequest(string method, HttpListenerRequest request, HttpListenerResponse response)
		{
			Tracer.TraceInformation("OnPostRequest: '{0}'", method);

			// POST method names are compared case-sensitively; an unknown name just renders the
			// default page.
			if (method.Equals("search"))
			{
				OnSearch(request, response);
				return;
			}

			if (method.Equals("saveSettings"))
			{
				OnSaveOptions(request, response);
				return;
			}

			if (method.Equals("selectItem"))
			{
				OnSelectItem(request, response);
				return;
			}
			
			CreateHtmlResponse(response, GetDefaultPage());
		}

		private void OnSelectItem(HttpListenerRequest request, HttpListenerResponse response)
		{
			Tracer.TraceInformation("OnSelectItem");
			if (!request.HasEntityBody)
			{
				// A POST without a body throws out of the handler before any response is written.
				throw new ContactStoreHttpServerException("No data in request (POST).");
			}

			// Never set to true here, so the default page is always written after the selection is
			// stored, including after an error.
			var pageNotYetCreated = false;

			try
			{
				using (var sr = new StreamReader(request.InputStream, request.ContentEncoding))
				{
					var query = sr.ReadToEnd();
					var output = ParseQueryString(query, false);
					if (output.Count > 0)
					{
						// The "id" form field is the EntryID of a contact;
						// CreateContactDataUIItemList later marks the matching entry as selected
						// when the list is rendered.
						var id = output["id"];

						var lineInfo = GetCurrentLineInfo();

						if (lineInfo != null)
						{

							// An empty or missing id clears the selection instead of storing an
							// empty string.
							if (string.IsNullOrEmpty(id))
							{
								lineInfo.SelectedItem = null;
							}
							else
							{
								lineInfo.SelectedItem = id;
							}
						}
					}
				}

			}
			catch (Exception ex)
			{
				Tracer.TraceException(ex, "Select item request");
				messageType = MessageType.Error;
				messageNumber = MessageNumber.GeneralError;
			}

			if (!pageNotYetCreated)
			{
				CreateHtmlResponse(response, GetDefaultPage());
			}
		}

		private void OnGetRequest(string method, HttpListenerRequest request, HttpListenerResponse response)
		{
			Tracer.TraceInformation("OnGetRequest: '{0}'", method);
			// Added to every GET response, including file requests, so browsers re-fetch each
			// page.
			response.AddHeader("Cache-Control", "no-store, no-cache, must-revalidate, post-check=0, pre-check=0");

			if (method.Equals("IncomingCall", StringComparison.InvariantCultureIgnoreCase))
			{
				// When the LDAP connection is invalid, an error page has already been written, so
				// nothing else may write to the response.
				if (!IsLdapConnectionValid(response)) return;
				// Call events change the line's contact list and message fields, so they run one
				// at a time with the other locked handlers.
				lock (callEventSyncObject)
				{
					OnIncomingCall(request, response);
				}
			}
			else if (method.Equals("LineDetailsChanged", StringComparison.InvariantCultureIgnoreCase))
			{
				if (!IsLdapConnectionValid(response)) return;
				lock (callEventSyncObject)
				{
					OnLineDetailsChanged(request, response);
				}
			}
			else if (method.Equals("showSettings", StringComparison.InvariantCultureIgnoreCase))
			{
				OnShowSettings(request, response);
			}
			else if (method.Equals("resetSettings", StringComparison.InvariantCultureIgnoreCase))
			{
				OnResetSettings(response);
			}
			else if (method.Equals("closeSettings", StringComparison.InvariantCultureIgnoreCase))
			{
				OnCloseSettings(response);
			}
			else if (method.StartsWith("files"))
			{
				// react on file requests
				OnFileRequest(request.Url.AbsolutePath, response);
			}
			else if (method.Equals("versions", StringComparison.InvariantCultureIgnoreCase) && settings.DebugFlag)
			{
				OnVersions(response);
			}
			else
			{
				// GUI-PlugIn messages and Default (no method)
				lock (callEventSyncObject)
				{
					DefaultHandler(method, request, response);
				}
			}
		}

		/// <summary>
		/// Returns false after writing a SearchFailed error page; callers must then stop handling
		/// the request.
		/// </summary>
		private bool IsLdapConnectionValid(HttpListenerResponse response)
		{
			if (contactDataRepository.IsLdapConnectionValid())
			{
				return true;
			}

			Tracer.TraceWarning("LDAP connection invalid > Showing error message in Web Extension");

			messageType = MessageType.Error;
			messageNumber = MessageNumber.SearchFailed;
			CreateHtmlResponse(response, GetDefaultPage());
			return false;
		}

		private void DefaultHandler(string method, HttpListenerRequest request, HttpListenerResponse response)
		{
			Tracer.TraceInformation("DefaultHandler > Checking method '{0}'", method);

			PluginMethodResult methodResult = null;
			// Fetched outside the try block, so a missing line or line object throws out of the
			// handler instead of being logged here.
			var lineInfo = GetCurrentLineInfo();

			Tracer.TraceInformation("DefaultHandler > Current Line: {0}  / Searchtext: '{1}' / ContactList Count: {2}", lineInfo.LineNo, lineInfo.CurrentSearchText, lineInfo.ContactList == null ? 0 : lineInfo.ContactList.Count);

			try
			{
				if (!string.IsNullOrWhiteSpace(method))
				{
					// The first plugin whose Methods list contains the exact method name wins; the
					// URL query parameters are parsed and passed to it.
					var pluginMethods = pluginLoader.Plugins.Where(p => p.Methods != null && p.Methods.Contains(method));

					if (pluginMethods.Any())
					{
						var match = pluginMethods.First();
						Tracer.TraceInformation("DefaultHandler > Calling method '{0}' on plugin '{1}'", method, match.GetType());
						var queryParams = ParseQueryString(request.Url.Query);
						methodResult = match.CallMethod(method, queryParams);
					}

					if (methodResult != null)
					{
						Tracer.TraceInformation("DefaultHandler > CallMethod > Method: '{0}' / Message: '{1}' / ResultCode: {2} / Success: {3}", methodResult.ActionName, methodResult.Message, methodResult.ResultCode, methodResult.Success);
					}
					else
					{
						Tracer.TraceInformation("DefaultHandler > Plugin result is null");
					}
				}
			}
			catch (NullReferenceException ex)
			{
				Tracer.TraceException(ex, "DefaultHandler");
			}
			catch (Exception ex)
			{
				Tracer.TraceExceptionAsWarning(ex, "DefaultHandler");
			}

			var resultList = new StringBuilder();
			// Re-renders the contact list already stored for the line, keeping the selected entry,
			// and passes the plugin result so the page can show its outcome.
			var contactItemList = CreateContactDataUIItemList(lineInfo.ContactList, lineInfo.ResultType, lineInfo.SelectedItem);
			CreateContactSelectionList(lineInfo.CurrentSearchText, contactItemList, resultList, methodResult);

			CreateHtmlResponse(response, resultList.ToString());
		}

		private void OnLineDetailsChanged(HttpListenerRequest request, HttpListenerResponse response)
		{
			Tracer.TraceInformation("OnLineDetailsChanged");

			// Reads the line info without refreshing it from the line manager, to capture the peer
			// number known before this event.
			var curLineInfo = GetCurrentLineInfo(false);
			var curLineNo = curLineInfo.LineNo;
			var curPeerNumber = curLineInfo.PeerNumber;

			Tracer.TraceInformation("OnLineDetailsChanged > Current peer number '{0}' (prev peer number: '{1}')", curLineNo, curPeerNumber);

			// This second call refreshes PeerNumber from the line details, so the two values can
			// be compared.
			curLineInfo = GetCurrentLineInfo();

			var skipNextStep = false;

			// Same peer number: only re-render. Changed to a non-empty number, e.g. "" to
			// "0301234": search as for a new call. Changed to empty, e.g. when the call ends:
			// re-render the list that is still stored.
			if (curPeerNumber.Equals(curLineInfo.PeerNumber))
			{
				Tracer.TraceInformation("OnLineDetailsChanged > Peer Number is the same - calling DefaultHandler");
				skipNextStep = true;
			}
			else
			{
				Tracer.TraceInformation("OnLineDetailsChanged > Peer Number changed - calling OnIncomingCall");

				if (!string.IsNullOrEmpty(curLineInfo.PeerNumber))
				{
					OnIncomingCall(request, response);
				}
				else
				{
					skipNextStep = true;
				}
			}
			if (skipNextStep)
			{
				DefaultHandler(String.Empty, request, response);
			}
		}

		private void OnVersions(HttpListenerResponse response)
		{
			// The version table is written as plain HTML, not through an XSLT template; the
			// handler is reached only when the debug flag is set.
			var assemblies = GetLoadedAssemblies();
			var strBuilder = new StringBuilder();
			strBuilder.Append("<html>");
			strBuilder.Append("<head>");
			strBuilder.Append(TagsAvoidIECaching);
			strBuilder.Append("</head>");
			strBuilder.Append("<body>");
			strBuilder.Append("<table width=\"100%\" border=\"1\">");

			foreach (var assembly in assemblies)
			{
				strBuilder.Append("<tr>");
				strBuilder.Append("<td>");
				strBuilder.Append(assembly.FileName);
				strBuilder.Append("</td>");
				strBuilder.Append("<td>");
				strBuilder.Append(assembly.Version);
				strBuilder.Append("</td>");
				strBuilder.Append("<td>");
				strBuilder.Append(assembly.FilePath);
				strBuilder.Append("</td>");
				strBuilder.Append("<td>");
				strBuilder.Append(assembly.AssemblyName);
				strBuilder.Append("</td>");
				strBuilder.Append("</tr>");
			}

			strBuilder.Append("</table>");
			strBuilder.Append("</body>");
			strBuilder.Append("</html>");

			CreateHtmlResponse(response, strBuilder.ToString());
		}

		private void OnShowSettings(HttpListenerRequest request, HttpListenerResponse response)
		{
			Tracer.TraceInformation("OnShowSettings");
			var result = new StringBuilder();
			// The settings page shows the values currently in memory, including the stored LDAP
			// password.
			CreateSettingsPage(result);
			CreateHtmlResponse(response, result.ToString());
		}

		private void OnResetSettings(HttpListenerResponse response)
		{
			Tracer.TraceInformation("OnResetSettings");
			// Rebuilds the settings and the repository before the default page is rendered, so
			// that page already reflects the reset.
			ResetSettings();
			Tracer.TraceInformation("Settings reset completed -> reloading settings page...");
			CreateHtmlResponse(response, GetDefaultPage());
		}

		private void OnCloseSettings(HttpListenerResponse response)
		{
			Tracer.TraceInformation("OnCloseSettings");
			((LDAPContactStore) contactDataRepository).ReactivateServerConnectionCheck();
			CreateHtmlResponse(response, GetDefaultPage());
		}

		private void OnIncomingCall(HttpListenerRequest request, HttpListenerResponse response)
		{
			Tracer.TraceInformation("OnIncomingCall");
			// For comming call: order contact list by given peer number and pass it to common method for creating the contact list
			var lineInfo = GetCurrentLineInfo();
			// The line's list is cleared and plugins are told so before searching, so a failing
			// search leaves no stale contacts behind.
			UpdateLineContactList(lineInfo, null);
			lineInfo.SetCurrentSearchData(String.Empty, SearchResultType.Undefined);
			// convert number by outgoing rules to make use of location code database
			var newNumber = clmgr.ConvertNumber(2u, lineInfo.PeerNumber);
			Tracer.TraceInformation("Number Conversion: {0} -> {1}", lineInfo.PeerNumber, newNumber);
			
			IList<IContactData> contactList = null;
			try
			{
				// A failed search records SearchFailed and rethrows, so this handler writes no
				// page of its own.
				contactList = SearchContacts(newNumber);
				Tracer.TraceInformation("SearchContacts returned {0} entries.", contactList == null ? "(null)" : contactList.Count.ToString());
			}
			catch (Exception e)
			{
				if (e is LdapException)
				{
					Tracer.TraceError("OnIncomingCall > {0}", e.Message);
				}
				else
				{
					Tracer.TraceException(e, "OnIncomingCall");
				}

				messageType = MessageType.Error;
				messageNumber = MessageNumber.SearchFailed;
				throw;
			}
			UpdateLineContactList(lineInfo, contactList);
			// The converted number, not the raw peer number, becomes the line's search text with
			// result type Call.
			lineInfo.SetCurrentSearchData(newNumber, SearchResultType.Call);
			var response2Browser = new StringBuilder();
			if ((lineInfo.ContactList == null) || (lineInfo.ContactList.Count == 0))
			{
				// When no contact matches, UnknownNumber.xslt is rendered with the raw peer number
				// as shown on the line.
				CreateContactNotFoundPage(lineInfo.PeerNumber, response2Browser);

			}	
			else
			{
				var itemList = CreateContactDataUIItemList(lineInfo.ContactList, lineInfo.ResultType);
				CreateContactSelectionList(lineInfo.CurrentSearchText, itemList, response2Browser);
			}
			
			CreateHtmlResponse(response, response2Browser.ToString());
		}

		private void UpdateLineContactList(LineInfo lineInfo, IList<IContactData> contacts)
		{
			// A null line info makes the whole update a no-op, so plugins are not notified either.
			if (lineInfo == null)
			{
				Tracer.TraceInformation("UpdateLineContactList > Skipped > LineInfo is null");
				return;
			}
			lineInfo.ContactList = contacts;
			UpdatePluginsContactList(lineInfo.LineNo, lineInfo.ContactList);
		}

		/// <summary>
		/// Hands every plugin the new list of one line; plugins get a separate list of read-only
		/// wrappers instead of the line's own list.
		/// </summary>
		private void UpdatePluginsContactList(int lineNo, IList<IContactData> contactList)
		{
			Tracer.TraceInformation("UpdatePluginsContactList > LineId: {0}", lineNo);

			if (pluginLoader == null)
			{
				Tracer.TraceWarning("UpdatePluginsContactList > PluginLoader is null");
				return;
			}

			if (pluginLoader.Plugins == null || pluginLoader.Plugins.Count == 0)
			{
				Tracer.TraceInformation("UpdatePluginsContactList > PluginLoader does not contain any plugins");
				return;
			}

			IList<IContactData> readonlyList = null;
			if (contactList != null)
			{
				Tracer.TraceInformation("UpdatePluginsContactList > Creating plugin contact list");
				readonlyList = new List<IContactData>();
				// Each entry is cast to ContactData, so every item in the list must be a
				// ContactData or this loop throws.
				foreach (ContactData data in contactList)
				{
					readonlyList.Add(new ReadOnlyContactData(data));
				}
				Tracer.TraceInformation("UpdatePluginsContactList > Plugin contact list created");
			}
			else
			{
				Tracer.TraceInformation("UpdatePluginsContactList > Plugin contact list is null");
			}

			// Each plugin's failure is logged as a warning and the loop goes on with the next
			// plugin; a null list is passed to plugins as null.
			foreach (var plugin in pluginLoader.Plugins)
			{
				try
				{
					plugin.OnContactListChanged(lineNo, readonlyList);
				}
				catch (Exception ex)
				{
					Tracer.TraceExceptionAsWarning(ex, "UpdatePluginsContactList");
				}
			}
		}

		/// <summary>
		/// Looks up the line info for the line currently selected in the line manager, and by
		/// default refreshes its PeerNumber from the line's details. It throws
		/// ContactStoreHttpServerException when no line info or no line object exists.
		/// </summary>
		private LineInfo GetCurrentLineInfo(bool updatePeerNumber = true)
		{
			Tracer.TraceInformation("GetCurrentLineInfo");
			LineInfo lineInfo = null;

			if (!lineInfoDict.TryGetValue(clmgr.DispSelectedLineNumber, out lineInfo))
			{
				Tracer.TraceWarning("GetCurrentLineInfo > Unexpected > Unable to get line info for line {0} (LineCount: {1}) - trying update of line information...", clmgr.DispSelectedLineNumber, clmgr.LineCount);

				// in the odd case on startup or after a CLMgr restart we call the first method of the web service and have no line lineInfo
				if (!lineInfoDict.TryGetValue(clmgr.DispSelectedLineNumber, out lineInfo))
				{
					throw new ContactStoreHttpServerException(String.Format("Unexpected: Unable to get line info for line {0}", clmgr.DispSelectedLineNumber));
				}
			}

			if (updatePeerNumber)
			{
				IClientLine2 clmgrLine = null;
				clmgr.GetLine(clmgr.DispSelectedLineNumber, out clmgrLine);
				if (clmgrLine == null)
				{
					throw new ContactStoreHttpServerException(String.Format("Unable to get Client line object for line {0}.", clmgr.DispSelectedLineNumber));
				}

				try
				{
					CLMgrLineDetails details;
					clmgrLine.GetDetails(out details);

					// Requires the stored PeerNumber to be non-null; the value is replaced only
					// when it differs, and the change is traced.
					if (!lineInfo.PeerNumber.Equals(details.m_sPeerNumber))
					{
						Tracer.TraceInformation("GetCurrentLineInfo > Updating peer number for line {0}: \"{1}\" -> \"{2}\"", lineInfo.LineNo, lineInfo.PeerNumber, details.m_sPeerNumber);
						lineInfo.PeerNumber = details.m_sPeerNumber;
					}
				}
				finally
				{
					// The line object is a COM object from the line manager; it is released in
					// finally so it is freed even when GetDetails throws.
					var refCnt = Marshal.IsComObject(clmgrLine) ? Marshal.ReleaseComObject(clmgrLine) : 0;
					clmgrLine = null;
					Tracer.TraceInformation("GetCurrentLineInfo > Release on line object: {0}", refCnt);
				}
			}
			return lineInfo;
		}

		private IList<IContactData> SearchContacts(string searchText, ContactSearchType searchType = ContactSearchType.NumberOrText)
		{
			Tracer.TraceInformation("SearchContacts");
			// Expects a non-null text; after trimming, an empty text returns null without querying
			// LDAP.
			searchText = searchText.Trim();
			if (string.IsNullOrEmpty(searchText))
			{
				return null;
			}

			IList<IContactData> contactList = null;

			var searchMethodList = new List<ContactSearchType>();

			// For NumberOrText, "0301234" counts as a phone number and is tried by number first
			// and then by name, while "abc" is tried by name only.
			if (searchType == ContactSearchType.NumberOrText)
			{
				if (ToolBox.IsTelNumber(searchText))
				{
					Tracer.TraceInformation("SearchContacts: \"{0}\" seems to be a telnumber.", searchText);
					searchMethodList.Add(ContactSearchType.Number);
					searchMethodList.Add(ContactSearchType.Text);
				}
				else
				{
					Tracer.TraceInformation("SearchContacts: \"{0}\" is not a telnumber.", searchText);
					searchMethodList.Add(ContactSearchType.Text);
				}
			}
			else if (searchType == ContactSearchType.Number)
			{
				searchMethodList.Add(ContactSearchType.Number);
			}
			else
			{
				searchMethodList.Add(ContactSearchType.Text);
			}

			// The loop stops at the first lookup that returns entries; if none does, the last
			// lookup's result, an empty list or null, is returned.
			foreach (var curSearchType in searchMethodList)
			{
				if (curSearchType == ContactSearchType.Number)
				{
					contactList = contactDataRepository.GetContactsByNumber(searchText);
					if (contactList == null || contactList.Count <= 0) continue;
					break;
				}
				contactList = contactDataRepository.GetContactsByName(searchText);
				if (contactList == null || contactList.Count <= 0) continue;
				break;
			}
			return contactList;
		}

		private void OnSearch(HttpListenerRequest request, HttpListenerResponse response)
		{
			Tracer.TraceInformation("OnSearch");
			if (!request.HasEntityBody)
			{
				throw new ContactStoreHttpServerException("No data in request (POST).");
			}

			var pageNotYetCreated = false;

			try
			{
				using (var sr = new StreamReader(request.InputStream, request.ContentEncoding))
				{
					var query = sr.ReadToEnd();
					var output = ParseQueryString(query, false);
					if (output.Count > 0)
					{
						// The search text comes from the "searchText" form field and is unescaped
						// before use.
						var searchText = output["searchText"];

						if (!String.IsNullOrEmpty(searchText))
						{
							var origSearchText = searchText;
							searchText = ToolBox.UnescapePostDataString(searchText);
							Tracer.TraceInformation("Searching for \"{0}\" (Unescaped: \"{1}\")", origSearchText, searchText);

							var lineInfo = GetCurrentLineInfo();
							// Clears the line's list and search data first, so a failed search
							// does not leave the previous results on the line.
							UpdateLineContactList(lineInfo, null);

							lineInfo.SetCurrentSearchData(String.Empty, SearchResultType.Undefined);

							// handle "Manual"-Search (the search has been done in GUI) or "Search"(search has been prompted by the user)
							IList<IContactData> contactList = SearchContacts(searchText);
							Tracer.TraceInformation("SearchContacts returned {0} entries.", contactList == null ? "(null)" : contactList.Count.ToString());

							// A search made during an active call is stored as a Call result, so
							// plugins offer call-event actions rather than manual ones.
							SearchResultType searchResultType = IsInCallSituation(lineInfo) ? SearchResultType.Call : SearchResultType.Manual;

							UpdateLineContactList(lineInfo, contactList);
							lineInfo.SetCurrentSearchData(searchText, searchResultType);

							var response2Browser = new StringBuilder();

							var itemList = CreateContactDataUIItemList(contactList, lineInfo.ResultType);

							CreateContactSelectionList(lineInfo.CurrentSearchText, itemList, response2Browser);

							CreateHtmlResponse(response, response2Browser.ToString());
							// Set only after this page is written, so the fallback default page
							// below is not written a second time.
							pageNotYetCreated = true;
						}
						else
						{
							var lineInfo = GetCurrentLineInfo();
							// An empty search text clears the line's results and marks them as
							// Manual with no text; the default page is then shown.
							lineInfo.SetCurrentSearchData(null, SearchResultType.Manual);
							UpdateLineContactList(lineInfo, null);
						}
					}
				}
			}
			catch(Exception e)
			{
				if (e is LdapException)
				{
					Tracer.TraceError("OnSearch > {0}", e.Message);
				}
				else
				{
					Tracer.TraceException(e, "OnSearch");
				}

				// Any failure, LDAP or other, ends with the default page showing SearchFailed;
				// LDAP errors are traced by message only.
				messageType = MessageType.Error;
				messageNumber = MessageNumber.SearchFailed;

			}

			if (!pageNotYetCreated)
			{
				CreateHtmlResponse(response, GetDefaultPage());
			}
		}

		/// <summary>
		/// Reports whether the given line has a peer and is in one of the listed call states; any
		/// exception while querying the line counts as not in a call.
		/// </summary>
		private bool IsInCallSituation(LineInfo lineInfo)
		{
			Tracer.TraceInformation("IsInCallSituation");
			bool isInCall = false;
			try
			{
				IClientLine2 clmgrLine = null;
				clmgr.GetLine(lineInfo.LineNo, out clmgrLine);

				if (clmgrLine != null)
				{
					try
					{
						CLMgrLineDetails details;
						clmgrLine.GetDetails(out details);

						// A missing or whitespace-only peer number returns false at once; the
						// finally block still releases the line object.
						if (string.IsNullOrEmpty(details.m_sPeerNumber) || details.m_sPeerNumber.Trim().Equals(string.Empty))
						{
							return false;
						}

						CLMgrLineStates state;
						clmgrLine.GetState(out state);
						// Dialing, ringing, held, transferring, conference and busy states all
						// count as being in a call, as do Inactive and PseudoCall.
						isInCall = (
									CLMgrLineStates.CLMgr_LineState_Call == state ||
									CLMgrLineStates.CLMgr_LineState_ConferenceSingleStep == state ||
									CLMgrLineStates.CLMgr_LineState_Conferencing == state ||
									CLMgrLineStates.CLMgr_LineState_ConferenceOnHold == state ||
									CLMgrLineStates.CLMgr_LineState_PortalConference == state ||
									CLMgrLineStates.CLMgr_LineState_EarlyMedia == state ||
									CLMgrLineStates.CLMgr_LineState_Inactive == state ||
									CLMgrLineStates.CLMgr_LineState_RingBack == state ||
									CLMgrLineStates.CLMgr_LineState_OnHold == state ||
									CLMgrLineStates.CLMgr_LineState_BlindTransfer == state ||
									CLMgrLineStates.CLMgr_LineState_ConsultTransfer == state ||
									CLMgrLineStates.CLMgr_LineState_ConsultTransferOnHold == state ||
									CLMgrLineStates.CLMgr_LineState_TransferOnHold == state ||
									CLMgrLineStates.CLMgr_LineState_BridgeConference == state ||
									CLMgrLineStates.CLMgr_LineState_Conferenced == state ||
									CLMgrLineStates.CLMgr_LineState_PartyOnHold == state ||
									CLMgrLineStates.CLMgr_LineState_PseudoCall == state ||
									CLMgrLineStates.CLMgr_LineState_DialtoneMic == state ||
									CLMgrLineStates.CLMgr_LineState_DigitsDialed == state ||
									CLMgrLineStates.CLMgr_LineState_DestinationBusy == state);
					}
					finally
					{
						var refCnt = Marshal.IsComObject(clmgrLine) ? Marshal.ReleaseComObject(clmgrLine) : 0;
						clmgrLine = null;
						Tracer.TraceInformation("IsInCallSituation > Release on line object: {0}", refCnt);
					}
				}
			}
			catch (Exception e)
			{
				Tracer.TraceException(e, "IsInCallSituation");
			}

			Tracer.TraceInformation("IsInCallSituation > Line: {0} / Result: {1}", lineInfo.LineNo, isInCall);
			return isInCall;
		}

		private void CreateContactSelectionList(string searchText, List<ContactDataUIItem> contactItems, StringBuilder response, PluginMethodResult pluginResult = null)
		{
			Tracer.TraceInformation("Entry CreateContactSelectionList");
			// The response buffer is cleared first because CreatePageByXSL appends to it.
			response.Clear();
			var xmlData = new SelectionListContentData();
			FillGeneralPageContentData(xmlData, pluginResult);
			xmlData.ContactList = contactItems;
			xmlData.SearchText = searchText;
			{
				var sb = new StringBuilder();
				// The extra types let XmlSerializer write the derived action classes that plugins
				// may return inside a contact's action list.
				var serializer = new XmlSerializer(xmlData.GetType(), new Type[] { typeof(ContactDataActionToggleButton), typeof(ContactDataActionWithIcon), typeof(ContactDataActionToggleButtonWithIcon) });
				using (StringWriter textWriter = new StringWriter(sb))
				{
					// The XML is written without a declaration or indentation before it is handed
					// to the XSLT transform.
					var xmlSettings = new XmlWriterSettings();
					xmlSettings.Encoding = new UTF8Encoding(false, false);
					xmlSettings.Indent = false;
					xmlSettings.OmitXmlDeclaration = true;
					using (XmlWriter writer = XmlWriter.Create(textWriter, xmlSettings))
					{
						serializer.Serialize(writer, xmlData);
					}
				}
				CreatePageByXSL("SelectionList.xslt", sb.ToString(), response);
			}
			Tracer.TraceInformation("Exit CreateContactSelectionList");
		}

		/// <summary>
		/// Builds one UI item per contact with the actions all plugins offer for it; a null list
		/// gives an empty list.
		/// </summary>
		private List<ContactDataUIItem> CreateContactDataUIItemList(IList<IContactData> contactList, SearchResultType listSearchResultType, string selectedEntry = null)
		{
			Tracer.TraceInformation("CreateContactDataUIItemList");
			var returnList = new List<ContactDataUIItem>();

			if (contactList == null)
			{
				return returnList;
			}

			foreach (var cData in contactList)
			{
				var data = cData as ContactData;

				// here we're going to aggregate all available actions for this contact
				var itemActions = new List<ContactDataAction>();
				foreach (var plugin in pluginLoader.Plugins)
				{
					try
					{
						// The action context follows the kind of the list, so the same contact can
						// get different actions for a call than for a manual search.
						var lookupType = GetActionContextBySearchResultType(listSearchResultType);
						var actions = plugin.GetContactDataItemActions(new ReadOnlyContactData(data), lookupType);
						itemActions.AddRange(actions);
					}
					catch (Exception ex)
					{
						// A plugin that throws only loses its own actions for this contact; the
						// other plugins' actions are still added.
						Tracer.TraceException(ex, "CreateContactDataUIItemList (Plugin Name: {0})", plugin.Name);
					}
				}

				var item = new ContactDataUIItem(data, itemActions);
				// An entry is selected when its EntryID equals the stored selection; a list with
				// exactly one contact always has that contact selected.
				if (!string.IsNullOrEmpty(selectedEntry) && selectedEntry.Equals(data.EntryID))
				{
					item.Selected = true;
				}
				if (contactList.Count == 1)
				{
					item.Selected = true;
				}

				returnList.Add(item);
			}
			return returnList;
		}

		/// <summary>
		/// Transforms the XML with the named template from the xslt folder and appends the output
		/// to result; the template is loaded and compiled on every call.
		/// </summary>
		private void CreatePageByXSL(string xsltFileName, string xmlData, StringBuilder result)
		{
			Tracer.TraceInformation("CreatePageByXSL");
			var xsltFilePath = Path.Combine(xsltPath, xsltFileName);

			// Verify that XSLT is available and not locked
			using (File.OpenRead(xsltFilePath))
			{
				using (var playListContentWriter = new StringWriter(result))
				{
					using (var reader = new XmlTextReader(new StringReader(xmlData)))
					{
						var xpathDoc = new XPathDocument(reader);
						var transform = new XslCompiledTransform();

						var xslSettings = new XmlUrlResolver
						{
							Credentials = CredentialCache.DefaultCredentials
						};
						var uri = new Uri(xsltFilePath, UriKind.RelativeOrAbsolute);

						// The template is loaded with trusted XSLT settings, which allow the
						// document() function and embedded script, using the process's default
						// credentials for resolving.
						transform.Load(uri.ToString(), XsltSettings.TrustedXslt, xslSettings);
						using (var xmlWriter = XmlWriter.Create(playListContentWriter, transform.OutputSettings))
						{
							transform.Transform(xpathDoc, null, xmlWriter);
						}
					}
				}
			}
		}

		/// <summary>
		/// Fills the fields every page template uses. A plugin result takes precedence over a
		/// pending message, which is then left for a later page.
		/// </summary>
		private void FillGeneralPageContentData(GeneralPageContentData data, PluginMethodResult pluginResult = null)
		{
			data.HeadTags = TagsAvoidIECaching;
			data.LineNumber = clmgr.DispSelectedLineNumber + 1;
			data.ServerPort = Port;
			data.ApplicationName = ApplicationName;
			data.LDAPHost = settings.ConnectionInfo.Host;
			data.LDAPPort = settings.ConnectionInfo.Port;
			data.InstanceID = instanceID;
			data.SkinVersion = SkinVersion;

			if (pluginResult != null)
			{
				data.ActionResult = pluginResult;
				if (!pluginResult.Success)
				{
					// One specific action name with result code 4 is shown as an informational
					// transfer warning; every other failed plugin result is a generic warning, and
					// a successful one adds no message.
					if (pluginResult.ActionName.Equals("DatevClick", StringComparison.InvariantCultureIgnoreCase) && pluginResult.ResultCode == 4)
					{
						data.MessageType = MessageType.Info;
						data.MessageNumber = MessageNumber.DatevCallDataTransferWarning;
					}
					else
					{
						data.MessageType = MessageType.Warning;
						data.MessageNumber = MessageNumber.PluginActionResultFailure;
					}
				}
			}
			else
			{
				if (messageNumber != MessageNumber.None)
				{
					try
					{
						data.MessageNumber = messageNumber;
						data.MessageType = messageType;
					}
					finally
					{
						// The pending message is reset in finally, so it is consumed even if
						// copying it fails.
						messageNumber = MessageNumber.None;
						messageType = MessageType.Info;
					}
				}
			}
		}

		private void CreateContactNotFoundPage(string no, StringBuilder response)
		{
			response.Clear();
			var xmlData = new SelectionListContentData();
			FillGeneralPageContentData(xmlData);
			xmlData.SearchText = no;
			var xml = ToolBox.SerializeObjectToXmlString(xmlData);
			CreatePageByXSL("UnknownNumber.xslt", xml, response);
		}

		private void CreateSettingsPage(StringBuilder response)
		{
			response.Clear();
			var xmlData = new SettingsPageContentData();
			FillGeneralPageContentData(xmlData);

			// A port of 0 or less is left out: host "dirsrv" with port 636 shows "dirsrv:636",
			// with port 0 just "dirsrv".
			var port = settings.ConnectionInfo.Port <= 0 ? String.Empty : string.Format(":{0}", settings.ConnectionInfo.Port);

			xmlData.LDAPServerAndPort = String.Format("{0}{1}", settings.ConnectionInfo.Host, port);
			xmlData.LDAPUsername = settings.ConnectionInfo.Username;
			xmlData.LDAPPassword = settings.ConnectionInfo.Password;
			xmlData.LDAPBaseDN = settings.ConnectionInfo.BaseDN;
			xmlData.AuthenticationTypes = settings.ConnectionInfo.Authentication;
			xmlData.LoginEnabled = settings.UILoginEnabled;
			xmlData.LDAPEnabled = settings.UILDAPEnabled;
			xmlData.CloudConnectorActive = settings.ConfigIsCloudConnectorActive;
			xmlData.LDAPEnabledWhenCloudActive = settings.UILDAPEnabledWhenCloudActive;

			var xml = ToolBox.SerializeObjectToXmlString(xmlData);
			CreatePageByXSL("Settings.xslt", xml, response);
		}

		private void OnSaveOptions(HttpListenerRequest request, HttpListenerResponse response)
		{
			Tracer.TraceInformation("OnSaveOptions");
			if (!request.HasEntityBody)
			{
				throw new ContactStoreHttpServerException("No data in request (POST).");
			}
			using (var sr = new StreamReader(request.InputStream, request.ContentEncoding))
			{
				var query = sr.ReadToEnd();
				var output = ParseQueryString(query, false);
				if (output.Count > 0)
				{
					var ldapConnection = output["ldapConnection"];
					var ldapUsername = output["ldapUsername"];
					var ldapPw = output["ldapPW"];
					var ldapBaseDN = output["ldapBaseDN"];
					var ldapEnabled = output["LDAPEnabled"];
					var loginEnabled = output["LoginEnabled"];

					string ldapHost = null;
					string ldapPort = null;
					Tracer.TraceInformation("OnSaveOptions - ldapConnection: {0}", ldapConnection);
					// An empty connection field is replaced by the settings' default host
					// placeholder before it is split.
					if (ldapConnection == string.Empty)
					{
						ldapConnection = settings.GetSetupHostDefaultPlaceholder;
					}
					else
					{
						ldapConnection = Uri.UnescapeDataString(ldapConnection);
					}

					// "dirsrv:636" splits into host "dirsrv" and port "636"; "dirsrv" leaves the
					// port empty. A lone ":" gives no parts, leaving both null, and only the
					// warning below is logged.
					var strArr = ldapConnection.Split(new[] {':'}, StringSplitOptions.RemoveEmptyEntries);
					if (strArr != null && strArr.Length > 0)
					{
						ldapHost = strArr[0];
						if (strArr.Length > 1)
						{
							ldapPort = strArr[1];
						}
						else
						{
							ldapPort = String.Empty;
						}
					}

					Tracer.TraceInformation("OnSaveOptions - ldapHost: {0}", ldapHost);
					Tracer.TraceInformation("OnSaveOptions - ldapPort: {0}", ldapPort);

					if (ldapHost != null && ldapPort != null)
					{
						ldapHost = ldapHost.Trim();
						ldapPort = ldapPort.Trim(); 
						// A host that is blank after trimming skips saving silently, with no
						// message.
						if (!string.IsNullOrEmpty(ldapHost))
						{
							ushort usPort;
							// A port that is empty, non-numeric or above 65535 becomes 0, which
							// the settings page then shows without a port.
							if (!ushort.TryParse(ldapPort, out usPort))
							{
								usPort = 0;
							}

							if (ldapUsername != null) ldapUsername = ToolBox.UnescapePostDataString(ldapUsername);
							if (ldapPw != null) ldapPw = ToolBox.UnescapePostDataString(ldapPw);
							if (ldapBaseDN != null) ldapBaseDN = ToolBox.UnescapePostDataString(ldapBaseDN);

							try
							{
								settings.ConnectionInfo.Host = ldapHost;
								settings.ConnectionInfo.Port = usPort;
								settings.ConnectionInfo.Username = ldapUsername ?? String.Empty;
								settings.ConnectionInfo.Password = ldapPw ?? String.Empty;
								settings.ConnectionInfo.BaseDN = ldapBaseDN ?? String.Empty;
								// HTML checkboxes send "on" only when ticked, so a missing field
								// means false.
								settings.UILDAPEnabled = ldapEnabled != null && ldapEnabled.ToString().ToLowerInvariant().Equals("on");
								settings.UILoginEnabled = loginEnabled != null && loginEnabled.ToString().ToLowerInvariant().Equals("on");
								// Saving also re-reads the settings and rebuilds the repository
								// for all plugins; any failure here shows SettingsSaveError on the
								// default page.
								SaveSettings();
							}
							catch (Exception ex)
							{
								Tracer.TraceException(ex, "OnSaveOptions");
								messageType = MessageType.Error;
								messageNumber = MessageNumber.SettingsSaveError;
							}
						}
					}
					else
					{
						Tracer.TraceWarning("saveOptions: Data was null.");
					}
				}
			}
			CreateHtmlResponse(response, GetDefaultPage());
		}

		/// <summary>
		/// Answers a failed request with a page: with the debug flag set, an exception report from
		/// ExceptionReport.xslt, otherwise the default page. Any exception while doing so is only
		/// traced.
		/// </summary>
		private void ContactStoreHttpServer_OnRequestException(object sender, ExceptionEventArgs e)
		{
			// HttpListener error - don't bother the GUI
			Tracer.TraceInformation("ContactStoreHttpServer_OnRequestException");
			try
			{
				Tracer.TraceWarning("Caught Exception event, message: \"{0}\"", e.Exception.Message);
				if (settings.DebugFlag)
				{
					var xmlData = new ExceptionReportPageContent();
					FillGeneralPageContentData(xmlData);
					FillExceptionReportData(e.Exception, xmlData);
					var xmlString = ToolBox.SerializeObjectToXmlString(xmlData);
					var result = new StringBuilder();
					CreatePageByXSL("ExceptionReport.xslt", xmlString, result);
					CreateHtmlResponse(e.Response, result.ToString());
				}
				else
				{
					CreateHtmlResponse(e.Response, GetDefaultPage());
				}
			}
			catch (Exception ex)
			{
				Tracer.TraceWarning("Exception {0} within event handler - ignored.", ex.Message);
			}
		}
	}
}
