/*
 * Runs the wizard's final configuration page: once the page is shown, a worker thread checks the
 * SQL Server major version, then configures the SQL instance and its replication, then the DFS and
 * NtFrs services and DFS root and links, and on a master installation finally restarts a service.
 * Every helper appends a localized line to m_sResult and returns false on failure, and the caller
 * stops at the first false. Progress moves forward through ForwardProgressIndicator, which
 * marshals to the UI thread. When the worker ends it sets m_bResult and posts FinalUiUpdate to
 * enable Next, and ValidateStep then uses m_bResult to choose between the success and failure end
 * pages.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Security.Principal;

using IpPbx.Win32;

namespace IfbSetup
{
	/// <summary>
	/// Wizard page that does the actual setup work. Navigation stays locked while the worker thread
	/// runs, and the page's outcome is reported through Succeeded and Result.
	/// </summary>
	[Localizable(true)]
	public class StepProcessing : TSWizards.BaseInteriorStep
	{
		/// <summary>
		/// Shared trace source for this page, switched by the "DBConfig" trace switch; the helpers
		/// below log their arguments and failures through it.
		/// </summary>
		private static SWConfigDataSharedLib.Tracing.STraceInfo ClassTrace =
			new SWConfigDataSharedLib.Tracing.STraceInfo(
				new TraceSwitch("DBConfig", "DBConfig", "1"), typeof(StepProcessing), true);

		// define delegate:
		private delegate void SetValueDelegate(uint a_uValue);

		/// <summary>
		/// Major version number read in ThreadMain; it decides whether any configuration is
		/// attempted at all.
		/// </summary>
		private uint m_uSqlServerVersion = 0;

		private string[] m_asPrivileges = { "SeTcbPrivilege", "SeChangeNotifyPrivilege",
											"SeLockMemoryPrivilege", "SeBatchLogonRight",
											"SeServiceLogonRight", "SeAssignPrimaryTokenPrivilege" };
		
		/// <summary>
		/// Account rights granted to the SQL Agent account by AddPrivileges, one LSA.SetRight call
		/// per entry, in this order.
		/// </summary>
		private string[] m_asPrivileges2005 = { "SeTcbPrivilege", "SeChangeNotifyPrivilege",
											  "SeIncreaseQuotaPrivilege", "SeBatchLogonRight",
											  "SeServiceLogonRight", "SeAssignPrimaryTokenPrivilege" };

		/// <summary>
		/// Text report built up by the worker thread and exposed through Result. ThreadMain clears
		/// it at start, so only the latest run is reported.
		/// </summary>
		private string m_sResult = "";
		/// <summary>
		/// Stays false until ThreadMain finishes. ValidateStep reads it to pick the next page, so
		/// it must be set before Next is enabled.
		/// </summary>
		private bool m_bResult = false;
		/// <summary>
		/// Used for the TCP enabling, the internal instance name and registry view lookup, and the
		/// error text in final failure messages.
		/// </summary>
		CDatabaseConfig m_cDbConfig = new CDatabaseConfig();
		/// <summary>
		/// Shared SQL helper for the replication chain. StartConfigureReplicationSQL connects it,
		/// and the article and FinishConfigureReplicationSql calls reuse that connection, so they
		/// must come after it.
		/// </summary>
		DBConfigSQL m_cDbConfigSql = new DBConfigSQL();

		/// <summary>
		/// Get the result of the processing steps. True if no error occured.
		/// </summary>
		public bool Succeeded
		{
			get
			{
				return m_bResult;
			}
		}

		/// <summary>
		/// Get a string containing all information about the configuration process.
		/// </summary>
		public string Result
		{
			get
			{
				return m_sResult;
			}
		}

		/// <summary>
		/// Running progress count. Only ForwardProgressIndicator increases it, and the bar's
		/// maximum is set to 39 in ShowStep.
		/// </summary>
		uint	m_uProgressBarValue = 0;
		private System.Windows.Forms.ProgressBar progressBar1;
        private Label label1;
        private Label label2;
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Sets the step names used for navigation and wires ShowStep, which starts the work, and
		/// ValidateStep, which routes on the result.
		/// </summary>
		public StepProcessing()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.SuspendLayout();

			this.Name = "step_processing";

			// A master installation came through the summary page, so Back points there; any other
			// installation goes back to the start page.
			if( IfbSetupMain.ms_bMasterInstallation )
				PreviousStep = "step_summary";
			else
				PreviousStep = "step_start";

			NextStep = "step_end";

			StepDescription = IfbSetup.Properties.Resources.step_processing_description;
			label1.Text = IfbSetup.Properties.Resources.processing_explanation;
			label2.Text = "";
			StepTitle = IfbSetup.Properties.Resources.step_processing_title;

			ShowStep += new TSWizards.ShowStepEventHandler(StepProcessing_ShowStep);
			ValidateStep += new System.ComponentModel.CancelEventHandler(StepProcessing_ValidateStep);

			m_sResult = "";
			m_bResult = false;

			this.ResumeLayout(false);
		}

		/// <summary>
		/// Runs when the user presses Next. Next is only enabled by FinalUiUpdate, so m_bResult is
		/// final by then and picks the success or failed end page.
		/// </summary>
		private void StepProcessing_ValidateStep(object sender, CancelEventArgs e)
		{
			if( m_bResult )
				NextStep = "step_end";
			else
				NextStep = "step_end_failed";
		}

		//
		// Start processing here ...
		//
		private void StepProcessing_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
		{
			CDatabaseConfig cDbConfig = new CDatabaseConfig();

			// Back, Next, Cancel and the control box are disabled so the user cannot leave the
			// page while the worker thread runs; only Next is re-enabled, in FinalUiUpdate.
			Wizard.BackEnabled = false;
			Wizard.NextEnabled =false;
			Wizard.ShowCancelButton( false );
			Wizard.ControlBox = false;

			// 39 is the full scale of the bar; FinalUiUpdate and the failure paths in
			// FinishConfigureReplicationSql set this same value.
			progressBar1.Maximum = 39 ;
			progressBar1.Minimum = 0;
			progressBar1.Value = 0;

			Thread t1;
			// The configuration runs on its own thread so the UI keeps painting. All control
			// updates from it go through BeginInvoke.
			t1 = new Thread( new ThreadStart(ThreadMain) );
			t1.Start();
		}

		/// <summary>
		/// Enables TCP through m_cDbConfig. The success line is added only when TCP was newly
		/// enabled; on failure the helper's error text is appended and false is returned.
		/// </summary>
		private bool EnableTcp2000( ref bool rbTcpAlreadyEnabled )
		{
			ClassTrace.TraceInfo("EnableTcp2000", "");

			if( m_cDbConfig.EnableTcp( ref rbTcpAlreadyEnabled ) )
			{
				if( !rbTcpAlreadyEnabled )
					m_sResult += (IfbSetup.Properties.Resources.enable_tcp_ok + "\r\n");
				return true;
			}
			else
			{
				m_sResult += (IfbSetup.Properties.Resources.enable_tcp_failed + "\r\n" +
					m_cDbConfig.GetErrorText() + "\r\n");
				return false;
			}
		}

		/// <summary>
		/// Same pattern as EnableTcp2000, but for the given instance name. The ref flag tells the
		/// caller whether a service restart is needed.
		/// </summary>
		private bool EnableTcp2005( string sInstancename, ref bool rbTcpAlreadyEnabled, RegistryTargetView regTarget )
		{
			ClassTrace.TraceInfo("EnableTcp2005", "{0}", sInstancename );

			if( m_cDbConfig.EnableTcp2005( sInstancename, ref rbTcpAlreadyEnabled ) )
			{
				if( !rbTcpAlreadyEnabled )
					m_sResult += (IfbSetup.Properties.Resources.enable_tcp_ok + "\r\n");
				return true;
			}
			else
			{
				m_sResult += (IfbSetup.Properties.Resources.enable_tcp_failed + "\r\n" +
							m_cDbConfig.GetErrorText() + "\r\n");
				return false;
			}
		}

		/// <summary>
		/// Reads the service configuration first to learn whether the start mode was already
		/// automatic, so the success line appears only when something changed. A nonzero return
		/// code is reported in hexadecimal with the service name.
		/// </summary>
		private bool SetStartModeAutomatic( string sServiceName )
		{
			ClassTrace.TraceInfo("SetStartModeAutomatic", "{0}", sServiceName);

			//
			// Set service to start mode auomatic:
			//
			string sAccountName = "";
			bool bAlreadysAutomatic = false;
			uint uErrCode = 0;

			ServiceHandler.GetServiceConfig( sServiceName, ref sAccountName, ref bAlreadysAutomatic  );

			uErrCode = ServiceHandler.SetStartModeToAutomatic( sServiceName );

			if( uErrCode == 0 )
			{
				if( !bAlreadysAutomatic )
					m_sResult += (IfbSetup.Properties.Resources.service_cfg_ok_startmode + "\r\n  [" +
						sServiceName + "]\r\n" );
				
				return true;
			}
			else
			{
				m_sResult += (IfbSetup.Properties.Resources.service_cfg_error_startmode + " " + sServiceName +
							", (" + uErrCode.ToString("X") + ")" );
				return false;
			}
		}

		/// <summary>
		/// Restarts the service together with its dependent services (second argument true). A
		/// success line is written each time; on failure the handler's error text is appended.
		/// </summary>
		private bool RestartService( string sServiceName )
		{
			ServiceHandler ser = new ServiceHandler();

			if( ser.RestartServiceWithDependencies( sServiceName, true ) )
			{
				m_sResult += (IfbSetup.Properties.Resources.service_start_ok + "\r\n  [" +
					sServiceName + "]\r\n" );
				
				return true;
			}
			else
			{
				m_sResult += (IfbSetup.Properties.Resources.service_start_error + " " + sServiceName +
					"\r\n" + ser.GetErrorText() );
				return false;
			}
		}

		/// <summary>
		/// Changes the service logon account and password. Unlike the other helpers it advances the
		/// progress bar itself on success; a nonzero error code is reported with the service name.
		/// </summary>
		private bool SetStartAccount( string sService, string sAccount, string sPassword )
		{
			ClassTrace.TraceInfo("SetStartAccount", "{0}", sService);

			// set account:
			uint uErr = ServiceHandler.SetStartAccount( sService, sAccount, sPassword );

			if( uErr != 0 )
			{
				m_sResult += (IfbSetup.Properties.Resources.sql_agent_account_change_error + " " + uErr + "[" + sService + "]");
				return false;
			}

			ForwardProgressIndicator( );
			return true;
		}

		/// <summary>
		/// Convenience overload that never creates the key: a missing key gives false with only a
		/// trace warning.
		/// </summary>
		private bool AddGenericAllAccessRegistry( string sRegistryPath, string sAccount, RegistryTargetView regTarget )
		{
			return AddGenericAllAccessRegistry( sRegistryPath, sAccount, regTarget, false );
		}

		/// <param name="bCreateKey">If true and the key is not there: create it.</param>
		private bool AddGenericAllAccessRegistry( string sRegistryPath, string sAccount, RegistryTargetView regTarget, bool bCreateKey)
		{
			ClassTrace.TraceInfo("AddGenericAllAccessRegistry", "({0},{1},{2})", sRegistryPath, sAccount, regTarget);

			RegistryKey cRegKey;
			// Only paths under "MACHINE\\" (checked case-insensitively) are handled; the prefix is
			// stripped so that, for example, "MACHINE\\SOFTWARE\\Clients\\Mail" opens
			// "SOFTWARE\\Clients\\Mail" under LocalMachine. Any other path returns false without a
			// message.
			if( sRegistryPath.ToUpper().StartsWith( "MACHINE\\" ) )
			{
				cRegKey = Registry.LocalMachine;
				sRegistryPath = sRegistryPath.Substring( "MACHINE\\".Length );
			}
			else
				return false;

			try
			{
				// Opened writable in the requested 32/64-bit view. When the key is missing it is
				// either reported as missing or created with read/write access to the subtree.
				var cOacKey = cRegKey.OpenSubKey(sRegistryPath, true, regTarget);
				if (cOacKey == null)
				{
					if (!bCreateKey)
					{
						ClassTrace.TraceWarning("AddGenericAllAccessRegistry",
							"Registry Key '{0}' is missing. Cannot set registry rights.", sRegistryPath);
						return false;
					}

					cOacKey = cRegKey.CreateSubKey(sRegistryPath, Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree, regTarget );
				}

				var cRegSec = cOacKey.GetAccessControl(System.Security.AccessControl.AccessControlSections.Access);
				// Grants the account FullControl as an Allow rule, with ContainerInherit so
				// subkeys inherit it.
				var cFileAcc = 
					new IpPbx.Win32.AccessControl.RegistrySecurity.RegistryAccessRule ( sAccount,
																			System.Security.AccessControl.RegistryRights.FullControl, 
																			System.Security.AccessControl.InheritanceFlags.ContainerInherit,
																			System.Security.AccessControl.PropagationFlags.None,
																			System.Security.AccessControl.AccessControlType.Allow );
				// The rule is added to the key's existing access list and the whole list is
				// written back; nothing takes effect before SetAccessControl.
				cRegSec.AddAccessRule( cFileAcc );
				cOacKey.SetAccessControl( cRegSec );
			}
			catch(Exception e)
			{
				// Any failure is logged, with the full exception and inner exception only at
				// verbose level, and reported with the stripped key path.
				ClassTrace.TraceError("AddGenericAllAccessRegistry", "Failed: {0}", e.Message);
				if( ClassTrace.TraceSwitch.TraceVerbose )
				{
					ClassTrace.TraceException( e, true );
					if( e.InnerException != null )
					{
						ClassTrace.TraceException(e.InnerException);
					}
				}
				m_sResult += (IfbSetup.Properties.Resources.add_registry_rights_error + ": " +
					e.Message + "\r\n  [" + sRegistryPath + "]\r\n");
				
				return false;
			}
			
			return true;
		}

		/// <summary>
		/// Removes one trailing backslash, for example "C:\\Data\\" becomes "C:\\Data", then grants
		/// FullControl on the directory tree recursively. An exception is traced at info level and
		/// reported with the path and account.
		/// </summary>
		private bool AddGenericAllAccessDirectory( string sPath, string sAccount )
		{
			if( sPath.EndsWith("\\") )
				sPath = sPath.Substring( 0, sPath.Length-1);
			ClassTrace.TraceInfo("AddGenericAllAccessDirectory", "({0},{1})", sPath, sAccount);
			try
			{
				FileSecurity.AddDirectoryRightRecursive(sPath, sAccount, System.Security.AccessControl.FileSystemRights.FullControl);
			}
			catch( Exception e )
			{
				ClassTrace.TraceInfo("AddGenericAllAccessDirectory", "Failed {0}", e.Message);
				m_sResult += (IfbSetup.Properties.Resources.add_file_right_failed + ": " + e.Message+ ". \"" +
					sPath + "\" " + sAccount );
				return false;
			}

			return true;
		}

		/// <summary>
		/// Grants each right in order and stops at the first nonzero return code, reporting the
		/// code and the right's name. Rights granted before the failure stay in place.
		/// </summary>
		private bool AddPrivileges( string[] asPrivileges, string sAccountName )
		{
			ClassTrace.TraceInfo("AddPrivileges", "({0} privilges,{1})", asPrivileges.Length, sAccountName);

			long lRetVal;

			foreach( string sRight in asPrivileges )
			{
				ClassTrace.TraceInfo("AddPrivileges", "IpPbx.Win32.LSA.SetRight({0},{1}", sAccountName, sRight);
				lRetVal = LSA.SetRight( sAccountName, sRight );
				if( lRetVal != 0 )
				{
					ClassTrace.TraceError("AddPrivileges", "Failed with {0} for user {1}", lRetVal, sAccountName);
					m_sResult += ( IfbSetup.Properties.Resources.add_user_priv_failed + " " + lRetVal + ". [" + sRight + "]");
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Sets DCOM permissions for the application GUID. A false return gives false with no
		/// report text; only an exception adds a line, naming the description.
		/// </summary>
		private bool AddDcomRight( string sGuid, string sDescription, string sAccount, int uPermissions )
		{
			ClassTrace.TraceInfo("AddDcomRight", "({0},{1},{2},{3})", sGuid, sDescription, sAccount, uPermissions );

			try
			{
				if( !ServiceHandler.SetDcomRight( sGuid, sAccount, uPermissions ) )
				{
					return false;
				}
			}
			catch( Exception e )
			{
				ClassTrace.TraceError("AddDcomRight", "({0},{1},{2},{3}) failed with", sGuid, sDescription, sAccount, uPermissions, e.Message);
				m_sResult += ( IfbSetup.Properties.Resources.add_dcom_rights_failed + ": " + e.Message + ". [" + sDescription + "]" );
				return false;
			}

			return true;
		}

		/// <summary>
		/// Connects a separate DBConfigSQL to the instance's master database and adds the account
		/// as system administrator. It returns true once both calls return.
		/// </summary>
		private bool MakeSysAdmin( string sInstance, string sAccount )
		{
			ClassTrace.TraceInfo("MakeSysAdmin", "({0})", sAccount);
			DBConfigSQL cDbConfigSql = new DBConfigSQL();
			cDbConfigSql.Connect( sInstance, "master" );
			cDbConfigSql.MakeSysAdmin( sInstance, sAccount );

			return true;
		}

		/// <summary>
		/// Builds level-2 share information. Both strings get an explicit trailing null, MaxUses is
		/// 0xFFFFFFFF, and there is no comment or password. The zero server pointer makes
		/// NetShareAdd act on the local machine.
		/// </summary>
		private bool SharePath( string sShare, string sPath )
		{
			uint uParmErr = 0;
			DfsConfig.CShareInfo2 sShareInfo2;

			StringBuilder sbShareName = new StringBuilder( sShare );
			StringBuilder sbPath = new StringBuilder( sPath );

			sbShareName.Append('\0');
			sbPath.Append('\0');

			sShareInfo2.m_sShareName		= sbShareName.ToString();
			sShareInfo2.m_sPath 			= sbPath.ToString();
			sShareInfo2.m_Comment			= (IntPtr)0;
			sShareInfo2.m_u32Type 			= 0;
			sShareInfo2.m_u32Permissions 	= 0;
			sShareInfo2.m_u32MaxUses		= 0xFFFFFFFF;
			sShareInfo2.m_u32CurrentUses	= 0;
			sShareInfo2.m_Password			= (IntPtr)0;

			uint uErr = DfsConfig.NetShareAdd( (IntPtr)0, 2, ref sShareInfo2, ref uParmErr );
			// Besides 0, return code 2118 is also treated as success and reported with the success
			// line.
			if( uErr == 0 || uErr == 2118 )
			{
				m_sResult += (IfbSetup.Properties.Resources.share_dir_ok + "\r\n  [" + sPath + " => " + sShare + "]\r\n");
				return true;
			}
			else
			{
				m_sResult += ( IfbSetup.Properties.Resources.share_dir_err + " " + uErr + "\r\n  [" +
					sPath + " => " + sShare + "]\r\n" );
				return false;
			}
		}

		/// <summary>
		/// Creates a DFS root on the local host. Return codes 0 and 80 both count as success and
		/// both write the success line.
		/// </summary>
		private bool AddDfsRoot( string sLocalHost, string sNewDfsRoot )
		{
			uint uErr = DfsConfig.AddRoot( sLocalHost, sNewDfsRoot );
			if( uErr == 0  || uErr == 80 )
			{
				m_sResult += (IfbSetup.Properties.Resources.add_dfs_root_ok );
				m_sResult += ( "\r\n  [" + sNewDfsRoot + " on " + sLocalHost + "]\r\n");
				return true;
			}
			else
			{
				m_sResult += ( IfbSetup.Properties.Resources.add_dfs_root_err + " " + uErr + "." );
				m_sResult += ( "\r\n  " + sNewDfsRoot + " [" + sLocalHost + "]\r\n" );
				return false;
			}
		}

		/// <summary>
		/// Creates a DFS link target. Code 80 is accepted silently, and only code 0 writes the
		/// success line.
		/// </summary>
		private bool AddDfsLink( string sUncPath, string sLocalHost, string sLink )
		{
			uint uErr = DfsConfig.AddLink( sUncPath, sLocalHost, sLink );
			if( uErr == 0 || uErr == 80 )
			{
				if( uErr == 0 )
				{
					m_sResult += (IfbSetup.Properties.Resources.add_dfs_link_ok );
					m_sResult += ( "\r\n  [" + sUncPath + " on " + sLocalHost + "]\r\n");
				}
				
				return true;
			}
			else
			{
				m_sResult += ( IfbSetup.Properties.Resources.add_dfs_link_err + " " + uErr );
				m_sResult += ( "\r\n  [" + sUncPath + " on " + sLocalHost + "]\r\n" );
				return false;
			}
		}

		/// <summary>
		/// Reads the standby server name from the setup registry key in the 64-bit view. It is used
		/// as the second DFS link host and as the replication subscriber server.
		/// </summary>
		private string GetFssNameFromRegistry()
		{
			return (string) IpPbx.Win32.Registry.LocalMachine.OpenSubKey(IfbSetupMain.ms_sRegPathRoot, false, 
				RegistryTargetView.Target64Bit).GetValue(IfbSetupMain.ms_sRegistryKeyStandbyServer);
		}

		//
		// Configure SQL for MS 2005
		//
		private bool ConfigureSql2005()
		{
			// Configures the SQL instance in this order: TCP, start modes and restart, then either
			// the agent account setup and replication (master) or the SQL Browser and sysadmin
			// rights (other installations). Any failing step returns false at once, except the
			// registry-rights block, which defers its failure to the check after the DCOM step.
			ClassTrace.TraceInfo("ConfigureSql2005", "");

			bool bContinue = true;
			string sService;
			string sAgentService = null;
			string sPureInstanceName = IfbSetupMain.ms_sDbPureInstanceName;
			string sMssqlServiceName;
			bool bTcpAlreadyEnabled = false;
			ServiceHandler cSerHdl = new ServiceHandler();
			bool bTmpSerRunning = false;
			StepSqlAgentAccount cStepSqlAgentAccount = (StepSqlAgentAccount) Wizard.GetStep( "step_sqlacct" );
			RegistryTargetView regTarget;

			// Resolves the versioned internal instance name and the registry view of the instance.
			// An empty name aborts; regTarget is reused for every later registry access here.
			string sVersionedInstance = m_cDbConfig.GetInternalInstanceName( sPureInstanceName, out regTarget );
			if( sVersionedInstance.Length == 0 )
			{
				m_sResult += m_cDbConfig.GetErrorText();
				return false;
			}

			// MS Db configuration:
			// Enable protocol "Tcp"
			if( !IfbSetupMain.ms_bMasterInstallation )								// Do not enable Tcp on master DB
			{
				// TCP is only enabled on non-master installations; on a master bTcpAlreadyEnabled
				// stays false but the restart below is skipped as well.
				if( !EnableTcp2005( sPureInstanceName, ref bTcpAlreadyEnabled, regTarget ) )
					return false;
			}

			//
			// Set service 'mssql$ + ms_sDbInstance' to start mode auomatic:
			// 

			// Get Mssql$... service name
			if(sPureInstanceName == ".")
				sMssqlServiceName = "MSSQLSERVER";
			else 
				sMssqlServiceName = "MSSQL$" + sPureInstanceName;

			// The instance service name is "MSSQLSERVER" for the default instance "." and
			// otherwise "MSSQL$" plus the instance name, for example "MSSQL$FSS".
			if( SetStartModeAutomatic( sMssqlServiceName ) )
				ForwardProgressIndicator();
			else
				return false;

			// Restart Mssql$... service to enable tcp.
			if( !bTcpAlreadyEnabled && !IfbSetupMain.ms_bMasterInstallation )
			{
				// Restarting is needed only when TCP was newly enabled, so the instance picks up
				// the protocol change.
				if( RestartService( sMssqlServiceName ) )
					ForwardProgressIndicator();
				else
					return false;
			}
			//
			// Done configure MSSQL$
			//

			if( IfbSetupMain.ms_bMasterInstallation )
			{
				//
				// Configure agent:
				// 
				if(sPureInstanceName == ".")
					sService = "SQLSERVERAGENT";
				else 
					sService = "SQLAgent$" + sPureInstanceName;

				// Same naming rule as above; sMssqlServiceName is used again later to read the SQL
				// service's logon account for the snapshot-directory rights.
				if( sPureInstanceName == "." )
					sMssqlServiceName = "MSSQLSERVER";
				else 
					sMssqlServiceName = "MSSQL$" + sPureInstanceName;

				// sql2005 enable -> start automatic
				if( SetStartModeAutomatic( sService ) )
					ForwardProgressIndicator();
				else
					return false;

				SecurityIdentifier cAgentAccSid;

				bool bAlreadyAutomatic = false;
				string sOldAccount = null;
				// Reads the agent service's current account before it is replaced.
				ServiceHandler.GetServiceConfig( sService, ref sOldAccount, ref bAlreadyAutomatic  );

				NTAccount cNewaccount = new NTAccount( cStepSqlAgentAccount.GetAccount() );
				NTAccount cOldaccount = new NTAccount( sOldAccount );
				string sCurrentUser;

				try
				{
					// A current account that cannot be translated to a SID leaves sCurrentUser
					// empty instead of failing.
					sCurrentUser = cOldaccount.Translate( typeof(SecurityIdentifier) ).ToString();
				}
				catch( Exception )
				{
					sCurrentUser = "";
				}

				try
				{
					// The new agent account must resolve to a SID; if it does not, configuration
					// stops with the exception text.
					cAgentAccSid = (SecurityIdentifier)cNewaccount.Translate( typeof(SecurityIdentifier) );
					sAgentService = cAgentAccSid.ToString();
				}
				catch( Exception e )
				{
					m_sResult += ( IfbSetup.Properties.Resources.sql_agent_account_error + " " +
						IfbSetupMain.ms_sSqlAgentService + "\r\n" + e.Message + "\r\n" );
					return false;
				}

				// Stop agent service
				cSerHdl.StopService( sService, ref bTmpSerRunning );
				// The agent service was stopped just above, before its logon account is changed.
				// It is started again only by RestartService at the end of this branch.
				ForwardProgressIndicator();

				// Account for service
				if( !SetStartAccount( sService, cStepSqlAgentAccount.GetAccount(), cStepSqlAgentAccount.GetPassword() ) )
					return false;

				// Give user permissions for oac registry entry
				try
				{
					ClassTrace.TraceInfo("ConfigureSql2005", "Setting registry rights for SQL Agent Account");

					// The mail clients key is the only one created when missing; the SQL registry
					// keys below must already exist or the grant fails.
					if( !AddGenericAllAccessRegistry( "MACHINE\\SOFTWARE\\Clients\\Mail", cNewaccount.ToString(), regTarget, true) )
						return false;

					string sSqlRootRegPath = "SOFTWARE\\Microsoft\\Microsoft SQL Server\\" + sVersionedInstance;
					if( !AddGenericAllAccessRegistry( "MACHINE\\" + sSqlRootRegPath,
														cNewaccount.ToString(), regTarget ) )
						return false;

					if( !AddGenericAllAccessRegistry( "MACHINE\\" + sSqlRootRegPath + "\\MSSQLServer",
														cNewaccount.ToString(), regTarget ) )
						return false;

					if( !AddGenericAllAccessRegistry( "MACHINE\\" + sSqlRootRegPath + "\\Replication",
														cNewaccount.ToString(), regTarget ) )
						return false;

					if( !AddGenericAllAccessRegistry( "MACHINE\\" + sSqlRootRegPath + "\\Setup",
														cNewaccount.ToString(), regTarget ) )
						return false;

					if( !AddGenericAllAccessRegistry( "MACHINE\\" + sSqlRootRegPath + "\\SQLServerAgent",
														cNewaccount.ToString(), regTarget ) )
						return false;

					// The Providers and Cluster keys are optional, so each is probed first and
					// granted only if it exists.
					var myRootKey = IpPbx.Win32.Registry.LocalMachine.OpenSubKey(sSqlRootRegPath + "\\Providers", false, regTarget);
					if( myRootKey != null )
					{
						if( !AddGenericAllAccessRegistry( "MACHINE\\" + sSqlRootRegPath + "\\Providers",
															cNewaccount.ToString(), regTarget ) )
							return false;
					}

					myRootKey = IpPbx.Win32.Registry.LocalMachine.OpenSubKey(sSqlRootRegPath + "\\Cluster", false, regTarget);
					if( myRootKey != null )
					{
						if( !AddGenericAllAccessRegistry( "MACHINE\\" + sSqlRootRegPath + "\\Cluster",
															cNewaccount.ToString(), regTarget ) )
							return false;
					}
				}
				catch( Exception e )
				{
					// An exception in the registry block does not return here. It clears
					// bContinue, and the check after the DCOM step ends the method.
					m_sResult += ( IfbSetup.Properties.Resources.add_registry_rights_error + "\r\n  " +
									e.Message + "\r\n");
					bContinue = false;
				}
				ForwardProgressIndicator();

				// Give user permissions for full SQL path including database dir (if any)
				var cSetupKey = IpPbx.Win32.Registry.LocalMachine.OpenSubKey(
								"SOFTWARE\\Microsoft\\Microsoft SQL Server\\" + sVersionedInstance + "\\Setup", false, regTarget );
				// The SQL program directory from the instance's Setup key receives recursive
				// FullControl for the agent account.
				var sSqlPath = (string) cSetupKey.GetValue("SQLPath");
				if( !AddGenericAllAccessDirectory( sSqlPath, cStepSqlAgentAccount.GetAccount() ) )
					return false;

				var sDbPath = (string) cSetupKey.GetValue("SQLDataRoot");
				// The data root gets its own grant only if it lies outside SQLPath. For example,
				// SQLPath "D:\\SQL" with SQLDataRoot "E:\\SQLData" grants "E:\\SQLData\\Data", but
				// SQLDataRoot "D:\\SQL\\Root" is skipped because the first grant already covers
				// it.
				if( sDbPath != null && sDbPath.Length > 0 && !sDbPath.StartsWith(sSqlPath) )
				{
					sDbPath += "\\Data";
					if( !AddGenericAllAccessDirectory( sDbPath, cStepSqlAgentAccount.GetAccount() ) )
						return false;
				}
				ForwardProgressIndicator();

				// Add list of privileges for user
				if( !AddPrivileges( m_asPrivileges2005, cStepSqlAgentAccount.GetAccount() ) )
					return false;

				ForwardProgressIndicator();

				// Add dcom rights
				try
				{
					// Grants DCOM permissions for two applications identified by GUID; the value
					// 11 is passed through unchanged to ServiceHandler.SetDcomRight.
					if( !AddDcomRight( "74579061-d79e-4fdc-974e-b162755decfa",
						"Microsoft SQL Server Replication Merge Agent 9.0",
						cStepSqlAgentAccount.GetAccount(),
						11 ) )
						return false;

					if( !AddDcomRight( "722D5183-DD94-40DD-B4F1-91593F419EC1",
						"Microsoft SQL Server Replication Remote Merge Agent 9.0",
						cStepSqlAgentAccount.GetAccount(),
						11 ) )
						return false;
				}
				catch( Exception e )
				{
					m_sResult += ( IfbSetup.Properties.Resources.add_dcom_rights_failed + "\r\n" +
						e.Message );
					return false;
				}
				// A failure recorded in the registry-rights block ends the method here, after the
				// DCOM step.
				if( !bContinue )
				{
					m_sResult += ( IfbSetup.Properties.Resources.add_dcom_rights_failed );
					return false;
				}
				ForwardProgressIndicator();

				if( !MakeSysAdmin( IfbSetupMain.ms_sDbInstance, cStepSqlAgentAccount.GetAccount() ) )
					return false;

				ForwardProgressIndicator();

				// Restart server:
				if( RestartService( sService ) )
				{
					// Waits 30 seconds after the agent restart before reporting progress and
					// continuing.
					System.Threading.Thread.Sleep( 30000 );
					ForwardProgressIndicator();
				}
				else
					return false;
			} // if( IfbSetupMain.ms_bMasterInstallation )
			else
			{
				// Outside a master installation, a named instance also needs the SQL Browser
				// service set to automatic and started; the default instance "." skips this.
				if( IfbSetupMain.ms_sDbInstance != "." )
				{
					// Set SQL Browser to auto and start service 

					if( !SetStartModeAutomatic( IfbSetupMain.ms_sSqlBrowserService ) )
						return false;

					if( cSerHdl.StartService( IfbSetupMain.ms_sSqlBrowserService, ref bTmpSerRunning ) )
					{
						m_sResult += (IfbSetup.Properties.Resources.service_start_ok + "\r\n  [" +
							IfbSetupMain.ms_sSqlBrowserService + "]\r\n" );
						
						ForwardProgressIndicator();
					}
					else
					{
						m_sResult += ( IfbSetup.Properties.Resources.service_start_error + " " + IfbSetupMain.ms_sSqlBrowserService +
							"\r\n" + cSerHdl.GetErrorText() );
						return false;
					}
				}

				//
				// SQL 2005: give user system admin rights:
				//
				StepSqlAgentAccountFss cStepSqlAgentAccountFss = (StepSqlAgentAccountFss) Wizard.GetStep( "step_sqlacct_fss" );

				// On non-master installations the account from the step_sqlacct_fss page is made
				// sysadmin instead of the agent account.
				if( !MakeSysAdmin( IfbSetupMain.ms_sDbInstance, cStepSqlAgentAccountFss.GetAccount() ) )
					return false;

				ForwardProgressIndicator();

				// End SQL 2005
				//

			} // if( IfbSetupMain.ms_bMasterInstallation ) else

			//
			// Do distributor settings on master only
			//
			if( IfbSetupMain.ms_bMasterInstallation )
			{
				//
				// Create distribution directory on master
				//
				try
				{
					// The distribution working directory is created only if missing, and only
					// creation writes a line; progress advances either way.
					if( !System.IO.Directory.Exists( IfbSetupMain.ms_sDistributionWorkingDir ) )
					{
						System.IO.DirectoryInfo cNewDirectory = System.IO.Directory.CreateDirectory(IfbSetupMain.ms_sDistributionWorkingDir);
						m_sResult += ( IfbSetup.Properties.Resources.create_dir_ok + "\r\n  [" +
							IfbSetupMain.ms_sDistributionWorkingDir + "]\r\n");
					}

					ForwardProgressIndicator();
				}
				catch (Exception e)
				{
					m_sResult += ( IfbSetup.Properties.Resources.create_dir_err + "\r\n  [" + IfbSetupMain.ms_sDistributionWorkingDir + "]\r\n  " + e.Message + "\r\n" );
					return false;
				}

				if( !AddGenericAllAccessDirectory( IfbSetupMain.ms_sDistributionWorkingDir, cStepSqlAgentAccount.GetAccount() ) )
					return false;

				ForwardProgressIndicator();

				//
				// Give user theservice permissions for snapshot directory if not run as localsystem:
				//
				bool bTmpExecutionState = false;
				string sAccount = null;
				// Reads the SQL service's logon account. Directory rights are added for it only
				// when it is not LocalSystem, compared without regard to case.
				ServiceHandler.GetServiceConfig( sMssqlServiceName, ref sAccount, ref bTmpExecutionState );
				if( sAccount.ToLower() != "localsystem" && 
					!AddGenericAllAccessDirectory( IfbSetupMain.ms_sDistributionWorkingDir, sAccount ) )
					return false;

				ForwardProgressIndicator();

				//
				// Create and subscribe publication
				//
				if( bContinue )
				{
					// Replication chain, each part gated on the previous: distributor and
					// publication, merge articles, indexed-view articles, then snapshot and
					// subscription. The subscriber server comes from the registry and the instance
					// from the step_db_instance page.
					if( StartConfigureReplicationSQL(IfbSetupMain.ms_sDbInstance, IfbSetupMain.ms_sDistributionDb,
								IfbSetupMain.ms_sDistributionWorkingDir,
								IfbSetupMain.ms_sMergePublication, IfbSetupMain.ms_sDbName) )
					{
						bContinue = m_cDbConfigSql.CreateMergeArticles(
								IfbSetupMain.ms_asNotReplicatedTables, IfbSetupMain.ms_sMergePublication  );

						if( bContinue )
						{
							bContinue = m_cDbConfigSql.CreateMergeArticlesIndexedViews(
									IfbSetupMain.ms_asNotReplicatedTables, IfbSetupMain.ms_sMergePublication  );
						}

						ForwardProgressIndicator();

						string sJobOwner = "";
						if( bContinue )
						{
							sJobOwner = cStepSqlAgentAccount.GetAccount();

						}

						if( bContinue )
						{
							StepDbInstance cStepDbInst = (StepDbInstance) Wizard.GetStep( "step_db_instance" );
							bContinue = FinishConfigureReplicationSql(cStepSqlAgentAccount, IfbSetupMain.ms_sMergePublication,
											GetFssNameFromRegistry(), cStepDbInst.GetInstance(),
											IfbSetupMain.ms_sSubscriberDb, sJobOwner );
						}
					}
					else
						bContinue = false;

					// One summary line reports the whole replication outcome; on failure it uses
					// m_cDbConfig's error text.
					if( bContinue )
						m_sResult += IfbSetup.Properties.Resources.config_db_ok + "\r\n";
					else
						m_sResult += (IfbSetup.Properties.Resources.config_db_err + "\r\n  " +
							m_cDbConfig.GetErrorText() + "\r\n");
				} // if( bContinue )

			} // if( IfbSetupMain.ms_bMasterInstallation )

			return bContinue;
		}

		/// <summary>
		/// Sets the DFS and NtFrs services to automatic and starts them on every installation. A
		/// master installation then creates or selects a DFS root and adds a link for both the
		/// local and standby hosts.
		/// </summary>
		private bool ConfigureFileReplication()
		{
			bool bContinue = true;
			bool bTmpExecutionState = false;

			//
			// Distributed file system:
			// Status auto + start:
			//

			ServiceHandler cSerHdl = new ServiceHandler();

			//
			// Set service to start mode auomatic: (DfsService = distribute... (glogal DF tree)
			// 
			if( SetStartModeAutomatic( IfbSetupMain.ms_sDFService ) )
				ForwardProgressIndicator();
			else
				return false;

			bTmpExecutionState = false;
			// StartService sets the flag; the success line is written only when it comes back
			// true, but progress advances on any successful call.
			if( cSerHdl.StartService( IfbSetupMain.ms_sDFService, ref bTmpExecutionState ) )
			{
				if( bTmpExecutionState )
					m_sResult += (IfbSetup.Properties.Resources.service_start_ok + "\r\n  [" +
						IfbSetupMain.ms_sDFService + "]\r\n" );
				
				ForwardProgressIndicator();
			}
			else
			{
				m_sResult += ( IfbSetup.Properties.Resources.service_start_error + " " + IfbSetupMain.ms_sDFService +
					"\r\n" + cSerHdl.GetErrorText() );
				return false;
			}

			//
			// NtFrs:
			//  Set startmode auto
			//
			if( SetStartModeAutomatic( IfbSetupMain.ms_sNtFrs ) )
				ForwardProgressIndicator();
			else
				return false;

			// ntfrs start if not running:
			if( cSerHdl.StartService( IfbSetupMain.ms_sNtFrs, ref bTmpExecutionState ) )
			{
				if( bTmpExecutionState )
					m_sResult += (IfbSetup.Properties.Resources.service_start_ok + "\r\n  [" +
						IfbSetupMain.ms_sNtFrs + "]\r\n" );
				
				ForwardProgressIndicator();
			}
			else
			{
				m_sResult += ( IfbSetup.Properties.Resources.service_start_error + " " + IfbSetupMain.ms_sNtFrs +
					"\r\n" + cSerHdl.GetErrorText() );
				return false;
			}

			//
			// Do final directory sharing on master only. On subscriber machine the share is
			// available by the dfs.
			//
			if( IfbSetupMain.ms_bMasterInstallation )
			{
				//
				// Add sql hosts and local host to dfs link:
				//

				// Add the local host first. Then also add the path and link for the other host.

				//
				// Add dfs root:
				//
				string sLocalHost = System.Net.Dns.GetHostName();

				// Makes Thread.CurrentPrincipal a WindowsPrincipal so the logged-on identity can
				// be read. The domain is the part before the backslash, for example "CORP\\admin"
				// gives "CORP".
				AppDomain.CurrentDomain.SetPrincipalPolicy( PrincipalPolicy.WindowsPrincipal );
				WindowsPrincipal cPrincipal = (WindowsPrincipal) System.Threading.Thread.CurrentPrincipal;
				string sDomainName = cPrincipal.Identity.Name.ToString();
				sDomainName = sDomainName.Substring( 0, sDomainName.IndexOf('\\') );

				string sStandbyHost = GetFssNameFromRegistry();

				ForwardProgressIndicator();

				// A missing domain or host name skips all DFS work and reports a general link
				// error with the specific cause.
				if( sDomainName.Length == 0 )
				{
					m_sResult += ( IfbSetup.Properties.Resources.add_dfs_link_err_gen + "\r\n  "+IfbSetup.Properties.Resources.get_domain_name_err + "\r\n" );
					bContinue = false;
				}
				else if( sLocalHost == null  )
				{
					m_sResult += ( IfbSetup.Properties.Resources.add_dfs_link_err_gen + "\r\n  "+IfbSetup.Properties.Resources.get_host_name_err + "\r\n");
					bContinue = false;
				}
				else
				{
					string sDfsRootToUse = "";
					//
					// Add standard DF root
					//

					Step3a cStepNewRoot = (Step3a) Wizard.GetStep( "step_new_root");
					// A non-empty new root name from the step_new_root page means creating the
					// directory, sharing it under the root name, adding the DFS root and storing
					// it as "DfsRoot". Otherwise the root selected on the step_root page is used.
					string sNewDfsRoot = cStepNewRoot.GetNewDfsRoot();
					// createdir, dfs new root and share:
					if( sNewDfsRoot.Length > 0 )
					{
						// Create new dfs path:
						StepDfsRootPath cStepDfsRootPath = (StepDfsRootPath) Wizard.GetStep( "step_dfspath" );
						string sNewDfsRootPath = cStepDfsRootPath.DfsRootPath;
						// Directory creation and sharing happen only when a root path was entered;
						// with an empty path the root is added without them.
						if( sNewDfsRootPath != "" )
						{
							try
							{
								System.IO.DirectoryInfo cNewDir = System.IO.Directory.CreateDirectory(sNewDfsRootPath);
								m_sResult += (IfbSetup.Properties.Resources.create_dir_ok + 
									"\r\n  [" + sNewDfsRootPath + "]\r\n");
								ForwardProgressIndicator();
							}
							catch( Exception e )
							{
								bContinue = false;
								m_sResult += ( IfbSetup.Properties.Resources.create_dir_err+ 
									"\r\n  [" + sNewDfsRootPath + "]\r\n  " + e.Message + "\r\n");
							}

							if( bContinue )
							{
								if( SharePath( sNewDfsRoot, sNewDfsRootPath ) )
								{
									ForwardProgressIndicator();
								}
								else
								{
									bContinue = false;
								}
							}
						}

						if( bContinue )
						{
							if( AddDfsRoot( sLocalHost, sNewDfsRoot ) )
							{
								// Put new root into registry
								try
								{
									// Failures to record the new root in the registry are ignored
									// and do not affect the result.
									var RootKey = IpPbx.Win32.Registry.LocalMachine.CreateSubKey(IfbSetupMain.ms_sRegPathRoot,
											Microsoft.Win32.RegistryKeyPermissionCheck.Default, RegistryTargetView.Target64Bit);
									RootKey.SetValue("DfsRoot", sNewDfsRoot);
								}
								catch( Exception )
								{
								}
								ForwardProgressIndicator();
							}
							else
							{
								bContinue = false;
							}
							// Remember root to create a dfs link to:
							sDfsRootToUse = sNewDfsRoot;
						}
					} // if( sNewDfsRoot.Length > 0 )
					else
					{
						// Use selected dfs root for link:
						Step3 cStepDfsRoot = (Step3) Wizard.GetStep( "step_root" );
						sDfsRootToUse = cStepDfsRoot.GetSelectedDfsRoot();
					} // if( sNewDfsRoot.Length > 0 ) else..

					// Create dfs link:
					if( sDfsRootToUse.Length > 0 & bContinue )
					{
						string sLink = IfbSetup.Properties.Resources.dfs_link_name; // Name of dfs link on SQL2, fss2
						// The link UNC path is built from domain, root and link name; for example
						// domain "CORP", root "Root" and link "Link" give \\CORP\Root\Link. It is
						// added for the local host and then for the standby host, and the second
						// add is attempted even if the first fails.
						string sUncPath = @"\\" + sDomainName + @"\" + sDfsRootToUse + @"\" + sLink;

						if( AddDfsLink( sUncPath, sLocalHost, sLink ) )
						{
							ForwardProgressIndicator();
						}
						else
						{
							bContinue = false;
						}

						if( AddDfsLink( sUncPath, sStandbyHost, sLink ) )
						{
							ForwardProgressIndicator();
						}
						else
						{
							bContinue = false;
						}
					} // if( sNewDfsRoot.Length > 0 & bContinue )

				} // if( sDomainName.Length == 0 )
				//
				// end dfs
				//
			} // if( IfbSetupMain.ms_bMasterInstallation )

			return bContinue;
		}

		/// <summary>
		/// Worker thread body. Any exception becomes a report line and a false result, and the UI
		/// update is always posted at the end.
		/// </summary>
		private void ThreadMain()
		{
			bool bContinue = true;
			m_sResult = "";

			try
			{
				m_uSqlServerVersion = (uint)IfbSetupMain.GetSqlServerVersion().Major;
				// Only major versions 9 to 13 (and anything below 8) are configured; version 8 and
				// versions above 13 stop with a message.
				if( m_uSqlServerVersion == 8 )
				{
					m_sResult += "Microsoft SQL 2000 is not supported";
					bContinue = false;
				}
				else if( m_uSqlServerVersion > 13 )
				{
					m_sResult += "This SQL server version is not yet supported";
					bContinue = false;
				}
				else
				{
					// Configure SQL2005
					if( !ConfigureSql2005() )
					{
						bContinue = false;
					}
					// Distributed file system: the root, path and link of the DFS pages.
					else if( !ConfigureFileReplication() )
					{
						bContinue = false;
					}
					// Restart fss:
					else if( IfbSetupMain.ms_bMasterInstallation )
					{
						// On a master installation, the service named in the resources is
						// restarted last, after SQL and DFS succeeded.
						if( RestartService( IfbSetup.Properties.Resources.service_name ) )
						{
							ForwardProgressIndicator();
						}
						else
						{
							bContinue = false;
						}
					}
				} // else of if( m_uSqlServerVersion == 8 )				
			}
			catch(Exception e)
			{
				bContinue = false;
				m_sResult += e.Message + "\r\n";
			}

			// The result is stored before FinalUiUpdate is posted, so ValidateStep sees the final
			// value once Next becomes available.
			m_bResult = bContinue;

			// Modify UI thread:
			MethodInvoker cMethodInvoker = new MethodInvoker( this.FinalUiUpdate );
			Wizard.BeginInvoke( cMethodInvoker );
		}

		/// <summary>
		/// Runs as UI-Thread:
		/// </summary>
		private void FinalUiUpdate()
		{
			// Fills the bar to its maximum no matter how many steps actually ran, then re-enables
			// Next.
			progressBar1.Value = 39;
			Wizard.NextEnabled = true;
            label2.Text = IfbSetup.Properties.Resources.processing_finished;
		}

		/// <summary>
		/// Sets an absolute bar value; called from the worker thread, it re-posts itself to the UI
		/// thread with the same value.
		/// </summary>
		private void SetProgressIndicator( uint a_uValue )
		{
			if( progressBar1.InvokeRequired )
			{
				progressBar1.BeginInvoke( new SetValueDelegate(SetProgressIndicator), new object[] { a_uValue } );
				return;
			}
			progressBar1.Value = (int) a_uValue;
		}

		private void ForwardProgressIndicator()
		{
			// The counter is changed on the calling thread, and its current value is boxed into
			// the posted call, so each post carries the value of that moment.
			m_uProgressBarValue++;

			if( progressBar1.InvokeRequired )
			{
				progressBar1.BeginInvoke( new SetValueDelegate(SetProgressIndicator), new object[] { m_uProgressBarValue } );
				return;
			}
			progressBar1.Value = (int)m_uProgressBarValue;
		}

		/// <summary>
		/// Same as ForwardProgressIndicator(), but advances by a_uValue at once; it is called with
		/// 3 after the merge publication is added.
		/// </summary>
		private void ForwardProgressIndicator( uint a_uValue )
		{
			m_uProgressBarValue += a_uValue;

			if( progressBar1.InvokeRequired )
			{
				progressBar1.BeginInvoke( new SetValueDelegate(SetProgressIndicator), new object[] { m_uProgressBarValue } );
				return;
			}
			progressBar1.Value = (int)m_uProgressBarValue;
		}

		// distribution db createtion
		public bool StartConfigureReplicationSQL( string a_sServer, string a_sDistributionDb, string a_sDistributionWorkingDir,
												  string a_sMergePublication, string a_sDbName )
		{
			// finish = create publication on master
			if( !m_cDbConfigSql.Connect( a_sServer, a_sDbName) )
				return false;
			// Runs in fixed order on the shared m_cDbConfigSql: connect, create distributor,
			// create distribution database, add publisher, enable merge replication, add
			// publication. It stops at the first false, advances one step per success and three
			// after the last, eight in all.
			ForwardProgressIndicator();

			if( !m_cDbConfigSql.CreateDistributor( ) )
				return false;
			ForwardProgressIndicator();

			if( !m_cDbConfigSql.CreateDistributionDB( a_sDistributionDb ) )
				return false;
			ForwardProgressIndicator();

			if( !m_cDbConfigSql.AddDistributionPublisher( a_sDistributionDb, a_sDistributionWorkingDir ) )
				return false;
			ForwardProgressIndicator();

			if( !m_cDbConfigSql.EnableMergeReplication( a_sDistributionDb ) )
				return false;
			ForwardProgressIndicator();

			if( !m_cDbConfigSql.AddMergePublication( a_sMergePublication ) )
				return false;
			ForwardProgressIndicator( 3 );

			return true;
		}

		// subscriber
		public bool FinishConfigureReplicationSql( StepSqlAgentAccount cStepSqlAgentAccount, string a_sMergePublication,
				string a_sSubscriberServer, string a_sSubscriberInstance,
				string a_sSubscriberDb, string a_sJobOwner )
		{
			// create publication snapshot on master
			if( !m_cDbConfigSql.AddPublicationSnapshot( a_sMergePublication,
				cStepSqlAgentAccount.GetAccount(), cStepSqlAgentAccount.GetPassword() ) )
			{
				// A failed snapshot, agent job or subscription step jumps the bar to its maximum
				// of 39 before returning false.
				SetProgressIndicator( 39 );
				return false;
			}
			ForwardProgressIndicator();

			// finish - start snapshot agent job
			if( !m_cDbConfigSql.StartSnapshotAgentJob(a_sMergePublication) )
			{
				SetProgressIndicator( 39 );
				return false;
			}
			ForwardProgressIndicator();

			// subscribe
			if( !m_cDbConfigSql.CreateMergeSubscription( cStepSqlAgentAccount, a_sMergePublication, a_sSubscriberInstance, a_sSubscriberDb ) )
			{
				SetProgressIndicator( 39 );
				return false;
			}
			ForwardProgressIndicator();

			return true;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Frees the designer component container before the base class cleans up.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StepProcessing));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // StepProcessing
            // 
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.progressBar1);
            this.Name = "StepProcessing";
            this.Controls.SetChildIndex(this.progressBar1, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.Description, 0);
            this.ResumeLayout(false);
		}
		#endregion
	}
}
