/*
 * Exposes administration operations for substituted numbers, change-log reading and purging,
 * connected-site sync and deletion, gateway board configuration and the user web admin view. Most
 * operations follow one pattern: report the call to SDiagnostics, trace the arguments, assert a
 * caller role, fill a typed dataset through a DM* data manager or call an adapter, and wrap the
 * result in a transport type. Any exception is traced and rethrown as FaultException<TException>,
 * so clients see only the converted fault. The methods share the class-wide ClassTrace, the
 * ms_Serializer used for board configuration, the accessRoles used by the user view methods, and
 * the static SyncManager and PhonebookManager state that DeleteConnectedSite refreshes.
 */
using IpPbx.Web.Controller;
using IpPbx.Web.Model;
using IpPbxSrvRCW;
using LanvaNex.Datamanager;
using LanvaNex.Datamanager.ChangeLog;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Server.Devices;
using RenviLix.Server.Licensing;
using RenviLix.Server.PhonebookManager;
using RenviLix.Server.SyncManager;
using RenviLix.Transport;
using RenviLix.Transport.Admin;
using RenviLix.Transport.Security;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using RenviLix.WCFPresMgrCDSFacade;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.ServiceModel;
using System.Security;
using System.Security.AccessControl;
using System.Xml;
using System.Xml.Serialization;

namespace RenviLix.WebServices
{
	public partial class CAdminFacadeImpl : IAdminFacade
	{
		/// <summary>
		///  Get all Substituted Numbers use by User.
		/// </summary>
		public TUsedSubstitutionNumberEnum GetUsedSubstitutedNumbersByUser( int UserID ) {
			// Any exception from the role check or from the query is caught below, so a rejected
			// caller gets the same fault shape as a failed query.
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "GetUsedSubstitutedNumbersByUser" );
				ClassTrace.TraceInfo( "GetUsedSubstitutedNumbersByUser", "({0})", new object[] { UserID } );

                DMAdmin m = new DMAdmin();
                DataSetAdmin d = new DataSetAdmin();
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_ADMINISTRATORS );
				// The dataset is passed by ref, so the manager may replace it, and the wrapper is
				// built from whatever d refers to after the call.
				m.fillDataSetWithWithUsedSubstitutedNumbersByUserID( ref d, UserID );
				return (new TUsedSubstitutionNumberEnum( d ));
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "GetUsedSubstitutedNumbersByUser", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				// Only the message is logged at error level, and the full exception only when
				// verbose tracing is on; the original exception is not rethrown, so clients
				// receive only the TException built from it.
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}

		/// <summary>
		/// Gibt alle Internen Nummern zurück die von einer internen Nummer ( die Internrufnummer ist verschieden zu dieser internen Nummer ) angerufen werden kann.
		/// </summary>
		public TUsedSubstitutionNumberEnum GetUsedSubstitutedNumbersByInternalNumber( int InternalNumberID ) {
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "GetUsedSubstitutedNumbersByInternalNumber" );
				ClassTrace.TraceInfo( "GetUsedSubstitutedNumbersByInternalNumber", "({0})", new object[] { InternalNumberID } );

                DMAdmin m = new DMAdmin();
                DataSetAdmin d = new DataSetAdmin();
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_ADMINISTRATORS );
				m.fillDataSetWithWithUsedSubstitutedNumbersByInternalNumberID( ref d, InternalNumberID );
				return (new TUsedSubstitutionNumberEnum( d ));
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "GetUsedSubstitutedNumbersByInternalNumber", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}




		#region ChangeLog

		/// <summary>
		/// Requires only the config-viewer role and returns the periods directly from
		/// LicenseManager, with no change-log query here.
		/// </summary>
		public TReportingPeriod[] GetChangeLogPeriods() {
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "GetChangeLogPeriods" );
				ClassTrace.TraceInfo( "GetChangeLogPeriods", "Invoked" );
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_CONFIG_VIEWERS );
				return LicenseManager.GetReportingPeriods();
            }
			catch ( Exception ex ) {
				ClassTrace.TraceError( "GetChangeLogPeriods", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}

		public TChangeLogEnum GetChangeLog( DateTime start, DateTime end ) {
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "GetChangeLog" );
				ClassTrace.TraceInfo( "GetChangeLog", "({0},{1})", new object[] { start, end } );
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_CONFIG_VIEWERS );

				DMChangeLog m = new DMChangeLog();
				DataSetChangeLog d = new DataSetChangeLog();
				// The manager fills the change-log table for the given range; the boundary
				// handling is decided inside DMChangeLog.
				m.fillDataSet( d, start, end );

				return ( new TChangeLogEnum( d ));
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "GetChangeLog", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}

		#region Licensing




		public TChangeLogEnum GetLicenseSystemChangeLog() {
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "GetLicenseSystemChangeLog" );
				ClassTrace.TraceInfo( "GetLicenseSystemChangeLog", "()" );
				// Needs the config-administrator role, whereas the paged web variant below needs
				// only the config-viewer role.
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_CONFIG_ADMINISTRATORS );

				DMChangeLog m = new DMChangeLog();
				DataSetChangeLog d = new DataSetChangeLog();
				// Filters by the CloudLicenseBroker change-log user instead of by date, so there
				// is no range limit and no paging.
				m.fillDataSet(d, Server.Licensing.CloudLicenseBroker.ChangeLogUser );

				return ( new TChangeLogEnum( d ));
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "GetLicenseSystemChangeLog", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}









		/// <summary>
		/// Paged web variant of the license change log: page and pageSize are nullable and are
		/// passed through unchanged to the adapter, which also sets totalCount.
		/// </summary>
		public ICollection<IpPbx.Configuration.Model.ChangeLogEntry> GetLicenseSystemChangeLogWebView(DateTime start, DateTime end, int? page, int? pageSize, out int totalCount)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, nameof(GetLicenseSystemChangeLogWebView));
				ClassTrace.TraceInfo("GetChangeLogWebView", "({0},{1})", new object[] { start, end });
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.IPPBX_CONFIG_VIEWERS);

				var changeLogAdapter = new IpPbx.Configuration.Controller.Adapter.PlatformDataAdatper();

				// totalCount is assigned only by the adapter; if an exception occurs, the method
				// throws instead of returning, so no count reaches the caller.
				return changeLogAdapter.GetChangeLog(Server.Licensing.CloudLicenseBroker.ChangeLogUser, start, end, page, pageSize, out totalCount);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("GetLicenseSystemChangeLogWebView", "Failed with {0}", new object[] { ex.Message });
				if (ClassTrace.TraceSwitch.TraceVerbose) ClassTrace.TraceException(ex, true);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}



		#endregion Licensing


		/// <summary>
		/// Reads a range and then deletes the same range, so a caller holding the web-service
		/// access role drains the log in one call.
		/// </summary>
		public TChangeLogEnum GetAndDeleteChangeLog( DateTime start, DateTime end ) {
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "GetAndDeleteChangeLog" );
				ClassTrace.TraceInfo( "GetAndDeleteChangeLog", "({0},{1})", new object[] { start, end } );
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_WS_ACCESS );

				DMChangeLog m = new DMChangeLog();
				DataSetChangeLog d = new DataSetChangeLog();
				m.fillDataSet( d, start, end );

				// The wrapper is built before DeletePeriod runs, so the returned object carries
				// the rows that were read, whatever the delete then does.
				TChangeLogEnum te = new TChangeLogEnum( d );

				// Logging the read count before the delete and the deleted count after lets the
				// two numbers be compared in the trace.
				ClassTrace.TraceInfo( "GetAndDeleteChangeLog", "Deleting rows: {0}", new object[] { d.ChangeLog.Count } );
				int deleted = m.DeletePeriod( start, end );
				ClassTrace.TraceInfo( "GetAndDeleteChangeLog", "Deleted rows: {0}", new object[] { deleted } );

				return te;
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "GetAndDeleteChangeLog", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}

        #endregion ChangeLog

        /// <summary>
        /// Gets the local site identifier. (SiteID)
        /// </summary>
        /// <returns>The internal SiteID as recognized by the IpPBX system.</returns>
        public int GetLocalSiteID() {
			// No role is asserted here; only the call is reported before the static site ID is
			// returned from SyncManager.
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "GetLocalSiteID" );

				return SyncManager.iSideID;
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "GetLocalSiteID", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}

		}




		public TConnectedSiteEnum GetConnectedSites() {
			try {
				ClassTrace.TraceInfo("GetConnectedSites", "()");
				SDiagnostics.OnCallReceived( ClassTrace, "GetUsedSubstitutedNumbersByInternalNumber" );
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_CONFIG_ADMINISTRATORS );

                DataSetSyncManager d = new DataSetSyncManager();
                DMSyncManager m = new DMSyncManager();
                // Unlike DeleteConnectedSite, this call passes 0 as the site ID and false as the
                // second flag.
                m.fillDataSetWithConnectedSites( d, 0, false, true, false );

				return new TConnectedSiteEnum(d);
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "GetLocalSiteID", "Failed with {0}", new object[] { ex.Message } );
				if( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}



		public void  StartFullSync(bool bRequestReply ) {
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "StartFullSync" );
				ClassTrace.TraceInfo("StartFullSync", "()");
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_CONFIG_ADMINISTRATORS );

				// The action is handed to SyncManager.AddAction, and the method returns once
				// AddAction returns; bRequestReply is passed to the action unchanged.
				SyncManager.AddAction( new SyncManager.BroadcastSyncMessageAction( bRequestReply ) );
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "StartFullSync", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}

		public bool  DeleteConnectedSite(int iSiteID) {
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "DeleteConnectedSite" );
				ClassTrace.TraceInfo("DeleteConnectedSite", "({0})", new object[] { iSiteID });
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_CONFIG_ADMINISTRATORS );

                DataSetSyncManager d = new DataSetSyncManager();
                DMSyncManager m = new DMSyncManager();
                // Loads the site with this ID together with its related tables, which the deletes
                // below mark for removal.
                m.fillDataSetWithConnectedSites(d, iSiteID, true, true, false);

				// Proceeds only when exactly one site row came back; zero rows, or any other
				// count, take the "not found" branch and return false.
				if(d.ConnectedSites.Count == 1)
				{
					// The local site is refused with false, and nothing is marked or written.
					if(d.ConnectedSites[0].IsLocalSite)
					{
						ClassTrace.TraceWarning("DeleteConnectedSite", "Cannot delete local site");
						return false;
					}

						// SyncPorts
					foreach( DataSetSyncManager.SyncPortsRow rowSyncPorts in d.SyncPorts )
						rowSyncPorts.Delete();
					
						// SignalRelations
					foreach(DataSetSyncManager.SignalRelationsRow rowSignalRelations in d.SignalRelations )
						rowSignalRelations.Delete();

						// ExternalNumbers
					foreach( DataSetSyncManager.ExternalNumbersRow rowExternalNumbers in d.ExternalNumbers )
						rowExternalNumbers.Delete();
						// ExternalUserEmailAddresses
					foreach( DataSetSyncManager.ExternalUserEmailAddressesRow rowExternalUserEmailAddresses in d.ExternalUserEmailAddresses  )
						rowExternalUserEmailAddresses.Delete();
						// Membership
					foreach( object row in d.Membership.Rows ) {
						( (DataSetSyncManager.ExternalMembershipRow)row ).Delete();
					}
						// ExternalGroup
					foreach( DataSetSyncManager.ExternalGroupRow rowExternalGroup in d.ExternalGroup )
						rowExternalGroup.Delete();
						// ExternalUsers
					foreach( DataSetSyncManager.ExternalUsersRow rowExternalUsers in d.ExternalUsers )
						rowExternalUsers.Delete();

					// For ConnectedSites Row
					d.ConnectedSites[0].Delete();

					// Update the database with all the updated/deleted rows
					m.UpdateDataSet( d );

					//Clean Up Avatar Bitmaps
					AvatarBitmapManager.DeleteAvatarBitmaps(iSiteID);

					// The reinitialisation and the phonebook reload come after the write, so both
					// read the state without the deleted site.
					ClassTrace.TraceInfo("DeleteConnectedSite", "Succeeded");

					//let the syncManager update its internal ConnectedSites list!
					SyncManager.ReInit();

					//Reload the Phonebook!
					PhonebookManager.SetDirty();
					return true;
				}
				else
				{
					ClassTrace.TraceWarning("DeleteConnectedSite", "Failed Site not found");
					return false;
				}
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "DeleteConnectedSite", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}

		public int[]  GetLooseConnectedSiteIDs() {
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "GetLooseConnectedSiteIDs" );
				ClassTrace.TraceInfo("GetLooseConnectedSiteIDs", "()");
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_CONFIG_ADMINISTRATORS );

				DMAdmin dmAdmin = new DMAdmin();
				// Pure passthrough: the array from DMAdmin is returned as is, after the
				// administrator role check.
				int[] aLooseSiteIDs = dmAdmin.GetLooseConnectedSiteIDs();

				return( aLooseSiteIDs );
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "GetLooseConnectedSiteIDs", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}










		/// <summary>
		/// Returns the stored board configuration for a gateway host and the card ports already in
		/// use on that host.
		/// </summary>
		public void  GetBoardConfig(string strHostname, out RenviLix.Transport.TGatewayBoardConfig tBoardConfig, out RenviLix.Transport.TCardPortID[] aTUsedPorts ) {
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "GetBoardConfig" );
				ClassTrace.TraceInfo("GetBoardConfig", "({0})", new object[] { strHostname });
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_CONFIG_ADMINISTRATORS );

				// The out parameters are set before any read, so an empty stored value, or a value
				// of an unexpected type, still yields a default TGatewayBoardConfig and an empty
				// port list.
				tBoardConfig = new TGatewayBoardConfig();
				aTUsedPorts = new RenviLix.Transport.TCardPortID[0];//not really necessary

				DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
				// Reads section "Gateway", key strHostname, item "BoardConfig" with an
				// empty-string default, so a missing entry gives Length 0 and skips parsing.
				string config = dmGlobalConfig.ReadGlobalConfigItem( "Gateway", strHostname, "BoardConfig", string.Empty ).ToString();
				if ( config.Length > 0 ) {
					#region Setup parsing context
					// The stored text is parsed as an element fragment, with a context that binds
					// the "bk" prefix so that elements using it resolve without a declaration in
					// the text.
					XmlNamespaceManager namespaceManager = new XmlNamespaceManager(new NameTable());
					namespaceManager.AddNamespace("bk", "urn:sample");

					// declare parser context
					XmlParserContext context = new XmlParserContext(null, namespaceManager, null, XmlSpace.None);

					// parse using context which defines bk prefix
					XmlTextReader reader = new XmlTextReader(config, XmlNodeType.Element, context);
					// With DTD processing prohibited, stored text that contains a DTD makes the
					// reader throw XmlException, which ends in the fault path.
					reader.DtdProcessing = DtdProcessing.Prohibit;
					#endregion
					object deserializedObject = ms_Serializer.Deserialize( reader );
					// The type test keeps the default configuration when the class's ms_Serializer
					// produces some other object.
					if ( deserializedObject is RenviLix.Transport.TGatewayBoardConfig ) {
						tBoardConfig = (RenviLix.Transport.TGatewayBoardConfig)deserializedObject;
					}
				}

				DMPortManager dmPort = new DMPortManager();
				DataSetPortManager dsPort = new DataSetPortManager();

				dmPort.fillDataSetWithUsedCardPortIDs( dsPort, strHostname );
				// The list is presized to the row count, and each CardID/CardPortID pair is
				// copied; for example, rows (0,23) and (1,5) become two TCardPortID entries with
				// iBoardID 0/iCardPortID 23 and 1/5.
				List<TCardPortID> listUsedPorts = new List<TCardPortID>( dsPort.CardPortIDs.Count );
				foreach ( DataSetPortManager.CardPortIDsRow row in dsPort.CardPortIDs ) {
					TCardPortID tCardPortID = new TCardPortID();
					tCardPortID.iBoardID = row.CardID;
					tCardPortID.iCardPortID = row.CardPortID;
					listUsedPorts.Add( tCardPortID );
				}
				aTUsedPorts = listUsedPorts.ToArray();
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "GetBoardConfig", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}

		#region CSTA Wrapper Interface Implementation




		#endregion CSTA Wrapper Interface Implementation











        /// <summary>
        /// Triggers the LED for specific port on specific board.
        /// </summary>
        /// <param name="strHostname">The host that should handle the request</param>
        /// <param name="iCardID">The number of the board, e.g. 0</param>
        /// <param name="iCardPortID">The port number on the board, e.g. 23</param>
        public void ActivatePortLED( string strHostname, int iCardID, int iCardPortID ) {
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "ActivatePortLED" );
				ClassTrace.TraceInfo( "ActivatePortLED", "({0},{1},{2})", new object[] { strHostname, iCardID, iCardPortID } );
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_CONFIG_ADMINISTRATORS );

				// The request is handed to ChangeManager, and strHostname selects the host that
				// should act on it.
				ChangeManager.NotifyActivatePortLed( strHostname, iCardID, iCardPortID );
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "ActivatePortLED", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}

		public TInternalAndExternalNumbersViewEnum GetInternalAndExternalNumbersView() {
			try {
				SDiagnostics.OnCallReceived( ClassTrace, "GetInternalAndExternalNumbersView" );
				ClassTrace.TraceInfo( "GetInternalAndExternalNumbersView", "()" );

				DMAdmin m = new DMAdmin();
				DataSetAdmin d = new DataSetAdmin();
				// The role is asserted after the manager and dataset are created but before the
				// query, so a rejected caller causes no database read.
				CalleNex.AssertCallingPrincipalRole( BuildInRoles.IPPBX_ADMINISTRATORS );
				m.fillDataSetWithInternalAndExternalNumberView( ref d );
				return (new TInternalAndExternalNumbersViewEnum( d ));
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "GetInternalAndExternalNumbersView", "Failed with {0}", new object[] { ex.Message } );
				if ( ClassTrace.TraceSwitch.TraceVerbose ) ClassTrace.TraceException( ex, true );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
		}

		/// <summary>
		/// Performs no role check of its own.
		/// </summary>
		private void UnregisterAllMobileDevices( int userId ) {
			SDiagnostics.OnCallReceived( ClassTrace, "UnregisterAllMobileDevices" );
			ClassTrace.TraceInfo( "UnregisterAllMobileDevices", "userID: {0}", new object[] { userId } );

			// The client is obtained outside the try, so an exception from ConnectionFactory
			// propagates as it is, without being converted to a fault, and there is no client to
			// close.
			WCFCDSFacadeClient presenceFacade = ConnectionFactory.GetPresencePresMgrFacadeFromCDS();
			try {
				presenceFacade.UnregisterAllMobileDevices( userId );
			}
			catch ( Exception ex ) {
				ClassTrace.TraceError( "UnregisterAllMobileDevices", "Failed with {0}", new object[] { ex.Message } );
				throw new FaultException<TException>( SSoapException.CreateTException( ex ) );
			}
			finally {
				// The client is closed whether the unregister call succeeds or fails.
				presenceFacade.Close();
			}
		}











        /// <summary>
        /// Holt die Combi-View für das User-Admin-Fenster.
        /// </summary>
        /// <returns>Die Combi-View Einträge.</returns>
        /// <remarks>
        /// Dafür ist die VIEW UserAdminView zuständig.</remarks>
        public IpPbx.Configuration.Model.Entities.UserWebInfo GetUserWebAdminViewEntry(int userId)
        {
			// The call is reported before the try, so it is counted even when the lookup below
			// fails.
			SDiagnostics.OnCallReceived(ClassTrace, nameof(GetUserWebAdminViewEntry));
			try
            {
				// A userId of 0 means the calling user; for example, a caller with ID 17 who
				// passes 0 gets their own entry.
				if(userId == 0)
				{
					userId = CalleNex.GetCurrentIpPbxUserID();
				}

				// Roles are asserted only when the requested entry belongs to someone else:
				// passing 17 or 0 as user 17 skips the check, while passing 42 requires
				// accessRoles.
				if (CalleNex.GetCurrentIpPbxUserID() != userId)
				{
					CalleNex.AssertCallingPrincipalRole(accessRoles);
				}

				var userAdapter = new IpPbx.Configuration.Controller.UserDataAdapter();
				var data = userAdapter.GetUserWebAdminViewEntry(userId);

				return (data);
			}
			catch (Exception ex)
            {
				ClassTrace.TraceError(nameof(GetUserWebAdminViewEntry), "Failed with {0}", new object[] { ex.Message });
				ClassTrace.TraceExceptionVerbose( ex );
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}



		public IpPbx.Configuration.Model.Entities.UserWebInfo GetFirstAdminUserWebViewEntry()
		{
			SDiagnostics.OnCallReceived(ClassTrace, nameof(GetFirstAdminUserWebViewEntry));
			try
			{
				// Always asserts accessRoles, because this entry is never the caller's own.
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				var userAdapter = new IpPbx.Configuration.Controller.UserDataAdapter();
				var data = userAdapter.GetFirstAdminUserWebViewEntry();

				return data;

			}
			catch (Exception ex)
			{
				ClassTrace.TraceError(nameof(GetUserWebAdminViewEntry), "Failed with {0}", new object[] { ex.Message });
				ClassTrace.TraceExceptionVerbose(ex);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}




		/// <summary>
		/// Holt die Combi-View für das User-Admin-Fenster.
		/// </summary>
		/// <param name="parameters">The parameters for filtering the result set.</param>
		/// <returns>Die Combi-View Einträge.</returns>
		/// <remarks>
		/// Dafür ist die VIEW UserAdminView zuständig.</remarks>
		public ICollection<IpPbx.Configuration.Model.Entities.UserWebInfo> GetUserWebAdminView(IpPbx.Configuration.Model.Parameters.UserViewParameters parameters)
        {
			SDiagnostics.OnCallReceived(ClassTrace, nameof(GetUserWebAdminView));
			try
			{
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				var userAdapter = new IpPbx.Configuration.Controller.UserDataAdapter();

				var data = userAdapter.GetUserWebAdminView(parameters);

				// Each returned user gets one login-time lookup; LoggedOn is true when that time
				// is not null, so a page of 50 users makes 50 lookups.
				foreach( var u in data)
				{
					u.LoggedOn = !DeviceListManager.GetLatestUserLoginTime (u.UserID).IsNull;
				}

				// Written only at verbose level; parameters.ToString() is still evaluated to build
				// the argument.
				ClassTrace.TraceVerbose (nameof (GetUserWebAdminView), " (paramter: {0}) Count: {1}", parameters.ToString(), data.Count);
				return (data);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError(nameof(GetUserWebAdminView), "Failed with {0}", new object[] { ex.Message });
				ClassTrace.TraceExceptionVerbose( ex );
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}





		/// <summary>
		/// Holt die Anzahl der Einträge für die Combi-View für das User-Admin-Fenster.
		/// </summary>
		/// <returns>Die Anzahl der Combi-View Einträge.</returns>
		public int GetUserWebAdminViewCount(string name, bool onlyAdmins)
		{
			SDiagnostics.OnCallReceived(ClassTrace, nameof(GetUserWebAdminViewCount));
			try
			{
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				int result;
				IpPbx.Configuration.Controller.UserDataAdapter userAdatper = new IpPbx.Configuration.Controller.UserDataAdapter();
				// A null or empty name selects the overload without a name filter; for example,
				// ("", true) counts all admin entries, while ("mil", false) counts the entries
				// that match the name.
				if (string.IsNullOrEmpty(name))
				{
					result = userAdatper.GetUserWebAdminViewCount(onlyAdmins);
				}
				else
				{
					result = userAdatper.GetUserWebAdminViewCount(name, onlyAdmins);
				}

				ClassTrace.TraceVerbose(nameof(GetUserWebAdminViewCount), "(name: '{0}', onlyAdmins: {1}) Count: {2})", new object[] { name, onlyAdmins, result });
				return (result);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError(nameof(GetUserWebAdminViewCount), "Failed with {0}", new object[] { ex.Message });
				ClassTrace.TraceExceptionVerbose(ex);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}
	}
}
