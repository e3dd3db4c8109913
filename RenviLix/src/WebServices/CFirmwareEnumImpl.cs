using System;
using System.Collections;
using System.Data;
using System.ServiceModel;

using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Exceptions;

using RenviLix.Transport;
using RenviLix.Transport.Firmware;

using RenviLix.Security;

using LanvaNex.Factories;
using LanvaNex.Datamanager;
using RenviLix.ChangeManagement;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;
using RenviLix.ChangeManagement.Detection;

using IpPbxCDSSharedServiceLib.Services.WCFUtils;

namespace RenviLix.WebServices
{
	/// <summary>
	/// Summary description for CFirmwareEnum.
	/// </summary>
	//currently enable changing of values (concurrency) in multithreading mode
	[ServiceBehavior(
		 IncludeExceptionDetailInFaults = true				// Specifies whether managed exceptions are automatically converted to
															//   SOAP faults when caught by WCF.
		,ConcurrencyMode = ConcurrencyMode.Multiple		// Single - single thread mode, better to track server side errors
		,InstanceContextMode = InstanceContextMode.Single	// One instance serves all calls.
		,MaxItemsInObjectGraph = 2147483647					// Sets the maximum number of items in a serialized object graph.
	)]
	public class CFirmwareEnumImpl : IFirmwareEnum
	{		
		private static STraceInfo	ClassTrace = new STraceInfo( TraceModules.WebServiceDebugging, typeof(CFirmwareEnumImpl) );
		/// <summary>
		/// Read operations accept either of these roles. updateEntry and updateEnum instead require
		/// BackupAndRestore alone, so a Backup-only caller can list and reload records but not
		/// change them.
		/// </summary>
		private static BuildInRoles[] accessRoles = 
					new BuildInRoles[] { BuildInRoles.Backup, BuildInRoles.BackupAndRestore};

		/// <summary>
		///		Pingmechanism: The client can verify if it can talk to this service.
		///		The caller is not authenticated during that method.
		/// </summary>
		public void Ping()
		{ }

		/// <summary>
		/// No role is asserted here, so the client can learn the supported versions before its
		/// roles are known.
		/// </summary>
		public string[] GetSupportedClientVersions()
		{
			SDiagnostics.OnCallReceived( ClassTrace, "GetSupportedClientVersions", false );		
			ClassTrace.TraceInfo( "GetSupportedClientVersions",  "()" );
			try
			{				
				return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "GetSupportedClientVersions",  "Failed with {0}", e.Message );
				// Every failure reaches the client as a typed TException fault rather than a plain
				// exception.
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		public int GetCurrentUserID()
		{
			SDiagnostics.OnCallReceived( ClassTrace, "GetCurrentUserID", false );		
			ClassTrace.TraceInfo( "GetCurrentUserID",  "()" );
			try
			{
				// A maintenance role is required to call this method
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.Maintenance);

				return CalleNex.GetCurrentIpPbxUserID(); 
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "GetCurrentUserID",  "Failed with {0}", e.Message );
				ClassTrace.TraceException(e, true);
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		public int GetCurrentUserName( out string UserName )
		{
			SDiagnostics.OnCallReceived( ClassTrace, "GetCurrentUserName", false );		
			ClassTrace.TraceInfo( "GetCurrentUserName",  "()" );
			try
			{
				// A maintenance role is required to call this method
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.Maintenance);

				// The ID and the name are read in two separate calls on the current caller.
				int ret = CalleNex.GetCurrentIpPbxUserID(); 
				UserName = CalleNex.GetCurrentIpPbxUserName();

				return ret;
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "GetCurrentUserName",  "Failed with {0}", e.Message );
				ClassTrace.TraceException(e, true);
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		public void CheckVersion()
		{
			SDiagnostics.OnCallReceived( ClassTrace, "CheckVersion", false );		
			ClassTrace.TraceInfo( "CheckVersion",  "()" );
			try
			{
				var ht = WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient);
				string clientVersion = SServerContext.Current.ClientVersion;
				// The client version must match a key of the supported-version table exactly. Any
				// other value, including one that differs only in formatting, fails with the
				// incompatible-version error.
				if ( !ht.ContainsKey(clientVersion))
				{
					throw new SConfigDataException( SMessageResources.IPPBX_S_CLIENTVERSION_INCOMPATIBLE,
						WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient), clientVersion);
				}					
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "CheckVersion",  "Failed with {0}", e.Message );
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		public bool HasRole( BuildInRoles role )
		{
			try
			{
				SDiagnostics.OnCallReceived( ClassTrace, "HasRole", false );
				CalleNex.AssertCallingPrincipalRole(role);
				return true;
			}
			catch(SSecurityAccessException)
			{
				// A missing role is an expected answer here and becomes false. Any other failure
				// still reaches the client as a fault.
				return false;
			}
			catch( Exception e )
			{
				ClassTrace.TraceError( "HasRole",  "Failed with {0}", e.Message );
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		/// <summary>
		/// No role is asserted here, unlike the other user queries.
		/// </summary>
		public string[] GetPossibleIpPbxUserNames()
		{
			SDiagnostics.OnCallReceived( ClassTrace, "GetPossibleIpPbxUserNames", false );
			try
			{
				return CalleNex.GetCurrentPossibleIpPbxUserNames();
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "GetPossibleIpPbxUserNames",  "Failed with {0}", e.Message );
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		public TimeSpan GetServerRequestTimeOut()
		{
			try
			{
				SDiagnostics.OnCallReceived( ClassTrace, "GetServerRequestTimeOut", false );
				return SCommon.GetServerRequestTimeOut(ClassTrace);
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "GetServerRequestTimeOut",  "Failed with {0}", e.Message );
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		public void Clear(Guid RowId)
		{
			try
			{
				SDiagnostics.OnCallReceived( ClassTrace, "Clear", false );
				// This drops the dataset stored under this row ID. Entries bound to it can no
				// longer be resolved afterwards.
				DataRowStore.Instance.RemoveDataSet(RowId);
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "Clear",  "Failed with {0}", e.Message );
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		/// <summary>
		/// Returns all available sorting fields (completely) including possible drill down fields.
		/// </summary>
		/// <returns>
		///		TOrderBy[] containing orderbyable fields and subfields.
		/// </returns>
		public TOrderBy[] getOrderByList()
		{
			ClassTrace.Function = "getOrderByList";
			ClassTrace.TraceVerbose( "Invoked");
			try
			{
				SDiagnostics.OnCallReceived( ClassTrace, "getOrderByList", false );
				// Must have one of the assigned roles
				CalleNex.AssertCallingPrincipalRole(accessRoles);				
				// A new, empty dataset is used only for its Firmware table schema, from which the
				// sortable fields are built.
				return TOrderBy.CreateTransportOrderByList(OrderByFactory.generateCompleteOrderByList(new DataSetFirmware().Firmware));
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "getOrderByList",  "Failed with {0}", e.Message );
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}			
		}

		/// <summary>
		/// Updates entry given by client to database.
		/// After storing the entry the updated entry is returned by updated parameter.
		/// </summary>
		/// <param name="entry">Entry given by the client application containing new cell values of the entry. Also contains information about version, ID</param>
		/// <param name="validateAndSave">Indicates whether given values should be validated and saved to the database. If set false only the latest values are out from datasets returned. Also multiple entries cannot be handled. This does not support dataset merge.</param>
		/// <returns>
		///		updated entry
		/// </returns>
		public void updateEntry(ref	TFirmwareEnum.TFirmwareEntry entry, bool validateAndSave)
		{
			ClassTrace.Function = "updateEntry";
			ClassTrace.TraceVerbose( "Invoked");
			try
			{				
				SDiagnostics.OnCallReceived( ClassTrace, "updateEntry", false );
				// Must have the assigned role
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.BackupAndRestore);
				DMFirmware	dm = new DMFirmware();
				if (validateAndSave)
				{
					// Get original datarow before changes are done.
					DataSetFirmware.FirmwareRow originalFirmwareRow = entry.GetBoundDataRow(false);
					// Add change detection mechanisms.
					FirmwareChangeDetection cdm = new FirmwareChangeDetection(originalFirmwareRow, entry);
				
					// The change detector was built from the row as it was before the client's
					// values were applied. This bound row carries the new values and its row state
					// after that.
					DataSetFirmware.FirmwareRow row = entry.GetBoundDataRow();
					DataSetFirmware ds = entry.GetBoundDataSet();
					// A deleted row can no longer be read into a transport entry. After saving,
					// the caller gets an empty entry instead of a re-initialised one.
					if (row.RowState == DataRowState.Deleted)
					{
						dm.updateDataSet(ds);
						entry = new TFirmwareEnum.TFirmwareEntry();
					}
					else
					{
						dm.updateDataSet(ds);						
						// The entry is refreshed from the saved row, so the caller sees the values
						// the data layer wrote back.
						entry.Init(row);
					} 					

					// Do the real changes using observer pattern.					
					cdm.DetectChanges(row);
				}
				else
				{
					DataSetFirmware ds;
					// An entry that is not bound to a stored dataset falls back to a new, empty
					// one. The record is then looked up by phone ID alone.
					try {ds = ds = entry.GetBoundDataSet();}
					catch {ds = new DataSetFirmware();}

					entry.Init(dm.selectSingleEntry(ref ds, entry.m_PhoneID, false));
				}
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "updateEntry",  "Failed with {0}", e.Message );
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		/// <summary>
		/// Updates entry given by client to database.
		/// After storing the entry the updated entry is returned by updated parameter.
		/// </summary>
		/// <param name="tEnum">Entry given by the client application containing new cell values of the entries. Also contains information about version, ID</param>		
		public void updateEnum( ref TFirmwareEnum tEnum )
		{
			ClassTrace.Function = "updateEnum";
			ClassTrace.TraceInfo( "invoked" );
			try
			{
				SDiagnostics.OnCallReceived( ClassTrace, "updateEnum", false );
				// Must have the assigned role
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.BackupAndRestore);				
				
				DMFirmware	dm = new DMFirmware();
				// An enum with neither deleted nor current entries is a no-op, and tEnum is
				// returned unchanged.
				TFirmwareEnum.TFirmwareEntry firstEntry = getFirstEntry(tEnum);
				if (null != firstEntry)
				{
					// Get original datarow before changes are done.
					DataSetFirmware originalFirmwareDataSet = CheckEnumDataSet(tEnum, true);
					// Add change detection mechanisms.
					FirmwareChangeDetection cdm = new FirmwareChangeDetection(originalFirmwareDataSet, tEnum);

					// The client's edits and deletions are merged into the one dataset that all
					// bound entries share. If no entry was bound, they go into a new, empty
					// dataset.
					tEnum.UpdateDataSet(ref originalFirmwareDataSet);
					dm.updateDataSet(originalFirmwareDataSet);
					// The caller receives the enum rebuilt from the saved dataset, not the one it
					// sent.
					tEnum = new TFirmwareEnum(originalFirmwareDataSet);

					// Do the real changes using observer pattern.					
					cdm.DetectChanges(originalFirmwareDataSet);
				}
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "updateEnum",  "Failed with {0}", e.Message );
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		public void reloadEnum( ref TFirmwareEnum tEnum )
		{
			ClassTrace.Function = "reloadEnum";
			ClassTrace.TraceInfo( "invoked" );
			try
			{
				SDiagnostics.OnCallReceived( ClassTrace, "reloadEnum", false );
				// Must have one of the assigned roles
				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMFirmware	dm = new DMFirmware();
				DataSetFirmware ds = new DataSetFirmware();
				// All entries are reloaded by entry ID into a single dataset. An empty entry list
				// yields an empty enum.
				foreach(TFirmwareEnum.TFirmwareEntry entry in tEnum.FirmwareEntries)
				{
					dm.fillDataSetByID(ref ds, entry.m_EntryID );
				}
				tEnum = new TFirmwareEnum(ds);
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "reloadEnum",  "Failed with {0}", e.Message );
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		/// <summary>
		/// The operation returns possible values from value list tables for firmware entries
		/// selected by <i>ValueLists</i>.
		/// </summary>
		/// <param name="ValueLists"></param>
		/// <returns></returns>
		public TValueList[] getValueLists( uint ValueLists )
		{
			ClassTrace.Function = "getValueLists";
			ClassTrace.TraceInfo( "invoked");
			try
			{	
				SDiagnostics.OnCallReceived( ClassTrace, "getValueLists", false );
				// Must have one of the assigned roles
				CalleNex.AssertCallingPrincipalRole(accessRoles);				
				// The bit mask from the client is cast straight to DMFirmware.ValueLists, so it
				// selects the lists by that enum's values.
				return TValueList.GetTransport( new DMFirmware().getValueLists( ( DMFirmware.ValueLists ) ValueLists ) );
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "getValueLists",  "Failed with {0}", e.Message );
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		public TFirmwareEnum getEnumByPhoneID(string PhoneID)
		{
			ClassTrace.Function = "getEnumByID";
			ClassTrace.TraceInfo( "invoked" );
			try
			{
				SDiagnostics.OnCallReceived( ClassTrace, "getEnumByPhoneID", false );
				// Must have one of the assigned roles
				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMFirmware	dm = new DMFirmware();
				DataSetFirmware ds = new DataSetFirmware();
				// Records are selected by phone ID, with the sub-tables listed in
				// embeddedSubTables filled as well.
				dm.fillDataSet(ref ds, PhoneID, DMFirmware.embeddedSubTables);						
				return new TFirmwareEnum(ds);
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "getEnumByPhoneID",  "Failed with {0}", e.Message );
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		/// <summary>
		/// Gets all entries from the backend and send effectivly 
		/// those ones accorind to the is defined in the orderByList
		/// </summary>
		public TFirmwareEnum getEnumAll(TOrderBy[] orderByList)
		{
			ClassTrace.Function = "getEnumAll";
			ClassTrace.TraceInfo( "invoked" );
			try
			{
				SDiagnostics.OnCallReceived( ClassTrace, "getEnumAll", false );
				// Must have one of the assigned roles
				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMFirmware	dm = new DMFirmware();				
				DataSetFirmware ds = new DataSetFirmware();
				// A null or empty sort list is passed on to the data layer as it is. The rows come
				// back in the order that list gives.
				dm.fillDataSet(ref ds, TOrderBy.FromTransportOrderByList(orderByList), DMFirmware.embeddedSubTables);
				return new TFirmwareEnum(ds);
			}
			catch ( Exception e )
			{
				ClassTrace.TraceError( "getEnumAll",  "Failed with {0}", e.Message );
				throw new FaultException<TException>( 
					SSoapException.CreateTException( e ) );
			}
		}

		private TFirmwareEnum.TFirmwareEntry getFirstEntry(TFirmwareEnum tEnum)
		{
			// Deleted entries are checked first, so an enum that only deletes records still counts
			// as having work to do.
			if (0 < tEnum.FirmwareDeletedEntries.Length)
			{
				return tEnum.FirmwareDeletedEntries[0];
			}

			if (0 < tEnum.FirmwareEntries.Length)
			{
				return tEnum.FirmwareEntries[0];
			}
			return null;
		}

		private DataSetFirmware CheckEnumDataSet(TFirmwareEnum tEnum, bool autoCreate)
		{
			DataSetFirmware ds = null;

			CheckEnumDataSet(ref ds, tEnum.FirmwareEntries);
			CheckEnumDataSet(ref ds, tEnum.FirmwareDeletedEntries);

			// If no entry is bound to a dataset, the result is null when autoCreate is false and a
			// new, empty dataset when it is true.
			if ( null == ds && autoCreate )
				return new DataSetFirmware();

			return ds;
		}

		private void CheckEnumDataSet(ref DataSetFirmware ds, TFirmwareEnum.TFirmwareEntry[] entries)
		{
			foreach(TFirmwareEnum.TFirmwareEntry entry in entries)
			{
				// Entries with an empty row ID are not bound to any stored dataset. They are
				// skipped and cannot decide which dataset is used.
				if (!entry.m_DataRowId.Equals(Guid.Empty))
				{
					// The first bound entry fixes the dataset. Every later bound entry must return
					// the very same dataset instance, compared by reference, or the update is
					// refused.
					if ( null == ds )
					{
						ds = entry.GetBoundDataSet();
					}
					else if ( ds != entry.GetBoundDataSet() )
					{
						throw new SSystemCodeException("Enum contains entries in more than one dataset. UpdateEnum is impossible.");
					}
				}
			}
		}
	}
}
