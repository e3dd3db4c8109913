/*
 * Serves port bundle configuration to admin clients over WCF. It handles reading and saving port
 * bundles, their routed numbers, provider and number-format profiles, and static port PSKs, and it
 * checks voice channel licenses. Most public methods follow one pattern: record the call with
 * SDiagnostics, assert the caller's roles through CalleNex, fill a typed DataSet with a
 * DMPortBundle or DMIppbxServer data manager, and wrap the result in a transport type. Reads mask
 * secure values with StringHide. Writes first restore those masked values, check channel licenses,
 * take a PortBundleEnumChangeDetector snapshot, apply the changes and save them, queue SyncManager
 * actions, and finally let the detector compare before and after. The service runs as a single
 * instance with concurrent calls, so the static trace object and role arrays are shared by every
 * call.
 */
using IpPbxCDSSharedServiceLib.Services.WCFUtils;
using IpPbx.Cloud.Configuration.Controller;
using IpPbx.Configuration.Controller.Info;
using IpPbx.Configuration.Model;
using IpPbx.Configuration.Model.Info;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using LanvaNex.Datamanager;
using LanvaNex.Factories;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.ChangeManagement.Detection;
using RenviLix.Security;
using RenviLix.Server.Licensing;
using RenviLix.Server.SyncManager;
using RenviLix.Transport;
using RenviLix.Transport.PortBundle;
using RenviLix.WebServices.Interfaces;
using RenviLix.WebServices.WCFUtils;

namespace RenviLix.WebServices
{
	/// <summary>
	/// perform method calls to operate PortBundleEnum in behalf of port bundle use-cases
	/// </summary>
	/// <seealso cref="RenviLix.WebServices.Interfaces.IPortBundleEnum" />
	[ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = int.MaxValue)]
	public class CPortBundleEnumImpl
		: IPortBundleEnum
	{
		/// <summary>
		/// Single trace source for all methods. Methods that assign ClassTrace.Function change this
		/// shared object for every concurrent call.
		/// </summary>
		private static STraceInfo ClassTrace = new STraceInfo(TraceModules.MID_PORTBUNDLE, typeof(CPortBundleEnumImpl));

		/// <summary>
		/// Roles accepted by the read operations: lookups, order-by and value lists, PSK reads,
		/// profiles and license queries. It is writeRoles plus ReadOnly.
		/// </summary>
		private static BuildInRoles[] accessRoles
			= { BuildInRoles.ReadOnly, BuildInRoles.Administrator, BuildInRoles.ViewUsers, BuildInRoles.ViewAdministrator, BuildInRoles.Users };

		/// <summary>
		/// Roles accepted by AddRoutedNumbers, DeleteRoutedNumbers, SetStaticPSK and
		/// DeleteStaticPSK. ReadOnly is absent, so read-only callers are refused here.
		/// </summary>
		private static BuildInRoles[] writeRoles
			= { BuildInRoles.Administrator, BuildInRoles.Users, BuildInRoles.ViewUsers, BuildInRoles.ViewAdministrator };

		#region IPortBundleEnum Members

		/// <summary>
		/// Connectivity probe. It has no role check and no tracing, and there is nothing in it that
		/// can throw.
		/// </summary>
		public void Ping()
		{
            //dummy, no calculation
		}

        public String[] GetSupportedClientVersions()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions");
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            try
            {
                // Returns the admin-client version strings, from the same WSConfig source
                // CheckVersion tests against.
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", ex.Message);
                // SSoapException.CreateTException turns any failure into a TException detail,
                // which is then thrown as a typed WCF fault. Most methods below end the same way.
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetCurrentUserID()
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID");
            ClassTrace.TraceInfo("GetCurrentUserID", "()");
            try
            {
                // The AdminClientUser role is required before the caller's ipPBX user ID is
                // revealed.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdminClientUser);
                return CalleNex.GetCurrentIpPbxUserID();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public int GetCurrentUserName(out String UserName)
        {
            SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName");
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
            try
            {
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.AdminClientUser);
                // The ID is the return value and the name goes back through the out parameter. If
                // either lookup throws, the client only receives the fault.
                int userid = CalleNex.GetCurrentIpPbxUserID();
                UserName = CalleNex.GetCurrentIpPbxUserName();
                return userid;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public void CheckVersion()
		{
            SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion");
			ClassTrace.TraceInfo("CheckVersion", "()");

			try
			{
                // Looks up the version the client sent, taken from the current server context,
                // among the keys of the supported-version dictionary. An unknown version raises
                // E_CLIENTSERVERINCOMPATIBLE with the supported list and the client's version as
                // arguments, and the catch below turns it into a fault.
                if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient).ContainsKey(SServerContext.Current.ClientVersion))
				{
					throw new SConfigDataException(SMessageResources.E_CLIENTSERVERINCOMPATIBLE, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient), SServerContext.Current.ClientVersion);
				}
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("CheckVersion", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		/// <summary>
		/// Asserts the calling users roles.
		/// </summary>
		/// <param name="role">Role to check</param>
		/// <returns>True only when calling user has the requested role,otherwise false</returns>
		public bool HasRole(BuildInRoles role)
		{
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "HasRole");
				// A missing role shows up as an SSecurityAccessException from the assert and
				// becomes false. Any other exception still goes back to the client as a fault, so
				// false means only that the role is missing.
				CalleNex.AssertCallingPrincipalRole(role);
				return true;
			}
			catch (SSecurityAccessException)
			{
				return false;
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("HasRole", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		/// <summary>
		/// Gets the possible ipPBX user names.
		/// </summary>
		/// <returns>Possible ipPBX user names</returns>
		public string[] GetPossibleIpPbxUserNames()
		{
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames");
				return CalleNex.GetCurrentPossibleIpPbxUserNames();
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		public TimeSpan GetServerRequestTimeOut()
		{
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut");

				// SCommon works out the timeout value; this method only passes the trace source
				// along.
				return SCommon.GetServerRequestTimeOut(ClassTrace);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		/// <summary>
		/// Clears the buffer data.
		/// </summary>
		/// <param name="RowId"></param>
		public void Clear(Guid RowId)
		{
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "Clear");
                // Removes the DataSet kept in the process-wide DataRowStore under this ID.
                DataRowStore.Instance.RemoveDataSet(RowId);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("Clear", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		/// <summary>
		/// Get the "order-by-list" valid for a user
		/// </summary>
		/// <returns>Current order-by-list</returns>
        public TOrderBy[] getOrderByList()
		{
			// The parameterless TraceVerbose call below writes under the function name set here.
			ClassTrace.Function = "getOrderByList";
			ClassTrace.TraceVerbose("Invoked");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "getOrderByList");
				CalleNex.AssertCallingPrincipalRole(accessRoles);

				// Built from a freshly created, still empty PortBundle table, so the order-by list
				// depends on the table and not on stored rows.
				IVOrderBy orderByList = OrderByFactory.generateCompleteOrderByList(new DataSetPortBundle().PortBundle);
				return TOrderBy.CreateTransportOrderByList(orderByList);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("getOrderByList", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		/// <summary>
		/// Retrieves an array containing specific value lists.
		/// </summary>
		/// <param name="ValueLists">Specifies which value lists should be contained in the return array.</param>
		/// <returns>An Array of TValueLists.</returns>
		/// <exception cref="FaultException&lt;TException&gt;">getValueLists Failed with " + ex.Message</exception>
        public TValueList[] getValueLists(uint ValueLists)
		{
			ClassTrace.Function = "getValueLists";
			ClassTrace.TraceInfo("invoked");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "getValueLists");
				CalleNex.AssertCallingPrincipalRole(accessRoles);

				// The uint is cast to DMPortBundle.ValueLists without any range check, so any
				// value the client sends reaches the data manager unchanged.
				return TValueList.GetTransport(new DMPortBundle().getValueLists((DMPortBundle.ValueLists)ValueLists));
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("getValueLists", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

        /// <summary>
        /// With validateAndSave true, the entry is written to the database and sent back refreshed
        /// through the ref parameter. With false, nothing is written: the entry is reloaded from
        /// the database and its secure values are masked again.
        /// </summary>
        public void updateEntry(ref TPortBundleEnum.TPortBundleEntry entry, Boolean validateAndSave)
		{
			ClassTrace.TraceVerbose("updateEntry", "({0})", validateAndSave);
			DataSetPortBundle ds = null;

			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "updateEntry");
				// Unlike writeRoles, the Service role is accepted here, but the branch below only
				// lets such callers change routed numbers.
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator, BuildInRoles.Service, BuildInRoles.Users, BuildInRoles.ViewUsers, BuildInRoles.ViewAdministrator);

				DMPortBundle dm = new DMPortBundle();
				if (validateAndSave)
				{
					int affectedRows = 0;
					// Earlier reads handed these values out masked. They must be restored before
					// the row is written, or the masked text would be stored in their place.
					StringHide.RevertSecureRelevantValues(ref entry); //Before updating hidden, original values needs to be restored
					// The license check runs before the row is touched, so an over-limit request
					// fails with nothing changed.
					ValidateChannelLicense(entry.m_TPortEnum);

	                // The detector is built from the bound row before ExecuteChanges, so it holds
	                // the state that detectChanges later compares against.
	                DataSetPortBundle.PortBundleRow row = entry.GetBoundDataRow(false);
					PortBundleEnumChangeDetector enumChangeDetector = new PortBundleEnumChangeDetector(row, entry);

					// Any of the four editing roles copies all of the entry's changes into the
					// row. Only when none of them matches and the caller has the Service role are
					// routed numbers alone written. A caller holding both kinds of role takes the
					// first branch.
					if (CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.Administrator.ToString()) ||
						CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.Users.ToString()) ||
						CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.ViewUsers.ToString()) ||
						CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.ViewAdministrator.ToString()))
					{
                        entry.ExecuteChanges(ref row);
                    }
					else if (CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.Service.ToString()))
					{
						//only the routed numbers are allowed to modified
						DataSetPortBundle portBundleDataSet = (DataSetPortBundle)row.Table.DataSet;
						// Only the routed-number data goes into the DataSet for service callers;
						// the entry's other fields are ignored.
						entry.m_TRoutedNumberEnum.UpdateDataSet(ref portBundleDataSet);
					}

					ds = entry.GetBoundDataSet();


					// ExecuteChanges can mark the row Deleted. The entry is then replaced by an
					// empty one, because no row is left to initialize it from, and removal of
					// disconnected sites is queued.
					if (row.RowState == DataRowState.Deleted)
					{
						affectedRows = dm.updateDataSet(ds, true);
						entry = new TPortBundleEnum.TPortBundleEntry();
						SyncManager.AddAction(new SyncManager.RemoveDisconnectedSitesAction());
					}
					else
					{
						// Checked before updateDataSet, while the DataSet still holds its pending
						// changes.
						var deleteOperationOccured = dm.ContainsDeleteOperation(ds);
						affectedRows = dm.updateDataSet(ds, false);
						// Rebuilds the entry from the saved row, so the client receives the row's
						// state after the save.
						entry.Init(row);
						// Site cleanup is queued when a delete was pending in any table of the
						// DataSet, or when any row was written.
						if (deleteOperationOccured || affectedRows > 0)
							SyncManager.AddAction(new SyncManager.RemoveDisconnectedSitesAction());
					}

					// Any written row queues an update message and a trunk data refresh. With zero
					// affected rows, for example when nothing changed, neither is queued.
					if (affectedRows > 0)
					{
						SyncManager.EnqueueSendUpdateMessage();
						SyncManager.AddAction(new SyncManager.UpdateTrunkDataAction());
					}

					// Compares the saved row with the snapshot taken before ExecuteChanges.
					enumChangeDetector.detectChanges(row);
				}
				else
				{
					//load entry
					try	{ ds = entry.GetBoundDataSet(); }
					catch { ds = new DataSetPortBundle(); }

					ClassTrace.TraceVerbose("updateEntry", "reload");
					// ds is either the entry's bound DataSet or, when that lookup threw, a new
					// empty one. The row for m_PortBundleID is loaded into it and the entry is
					// rebuilt from that row.
					entry.Init(dm.selectSingleEntry(ref ds, entry.m_PortBundleID, false));

					// The reloaded entry carries real secure values, so they are masked before it
					// goes back to the client.
					StringHide.HideSecureRelevantValues(entry);
				}
			}
			catch (Exception ex)
			{
                // Rolls back pending edits so a failed save leaves nothing half-applied in the
                // buffered DataSet. ds is null when the failure came before it was assigned, and
                // then there is nothing to roll back.
                if (ds != null) ds.RejectChanges();
				ClassTrace.TraceError("updateEntry", "Failed with {0}", ex.Message);
				// The full exception is traced only when verbose tracing is switched on.
				if (ClassTrace.TraceSwitch.TraceVerbose)
					ClassTrace.TraceException(ex);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

        /// <summary>
        /// Saves a whole enum of port bundles, including deleted entries, in one DataSet. An enum
        /// with no entries and no deleted entries is accepted and does nothing.
        /// </summary>
        public void updateEnum(ref TPortBundleEnum tEnum)
		{
			ClassTrace.TraceVerbose("updateEnum", "()");
			DataSetPortBundle ds = null;
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "updateEnum");
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator, BuildInRoles.ViewAdministrator, BuildInRoles.ViewUsers, BuildInRoles.Users);

				DMPortBundle dm = new DMPortBundle();

				// getFirstEntry returns null only when both entry arrays are empty, which skips
				// the whole save.
				if (getFirstEntry(tEnum) != null)
				{
					// Finds the one DataSet that all bound entries share, or creates a new one
					// when none is bound. Entries bound to two different DataSets throw.
					ds = CheckEnumDataSet(tEnum, true);
					StringHide.RevertSecureRelevantValues(ref tEnum); //Before updating hidden, original values needs to be restored
					ValidateChannelLicense(tEnum);

	                // The snapshot is taken from ds before UpdateDataSet applies the enum's
	                // changes.
	                PortBundleEnumChangeDetector enumChangeDetector = new PortBundleEnumChangeDetector(ds, tEnum);
					tEnum.UpdateDataSet(ref ds);

					var deleteOperationOccured = dm.ContainsDeleteOperation(ds);
					// updateDataSet is called with true on the whole DataSet.
					int affectedRows = dm.updateDataSet(ds, true);

					
					// Replaced by an enum built from the saved DataSet, so the client receives the
					// state after the save.
					tEnum = new TPortBundleEnum(ds);

					// Unlike updateEntry, site cleanup is queued here only for a pending delete,
					// not for every written row.
					if (deleteOperationOccured)
						SyncManager.AddAction(new SyncManager.RemoveDisconnectedSitesAction());

					if (affectedRows > 0)
					{
						SyncManager.EnqueueSendUpdateMessage();
						SyncManager.AddAction(new SyncManager.UpdateTrunkDataAction());
					}

					// Compares the saved DataSet with the snapshot taken before the changes were
					// applied.
					enumChangeDetector.detectChanges(ds);
				}
			}
			catch (Exception ex)
			{
                // Rolls back pending edits in the shared DataSet so that later calls on it do not
                // see a failed save.
                if (ds != null) ds.RejectChanges();
                
				ClassTrace.TraceError("updateEnum", "Failed with {0}", ex.Message);
				if (ClassTrace.TraceSwitch.TraceVerbose)
					ClassTrace.TraceException(ex);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

        /// <summary>
        /// Reloads every entry of the client's enum from the database and returns a new enum
        /// through the ref parameter.
        /// </summary>
        public void reloadEnum(ref TPortBundleEnum tEnum)
		{
			ClassTrace.TraceVerbose("reloadEnum", "()");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "reloadEnum");
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				
				DMPortBundle dm = new DMPortBundle();
				DataSetPortBundle ds = new DataSetPortBundle();

				foreach (TPortBundleEnum.TPortBundleEntry t in tEnum.PortBundleEntries)
				{
						// Every entry's bundle, with its embedded subtables, goes into the same
						// DataSet with no ordering. An empty enum therefore yields an enum built
						// from an empty DataSet.
						dm.fillDataSetByID(ref ds, new OrderBy[] { }, t.m_PortBundleID, DMPortBundle.embeddedSubTables);
				}

                tEnum = new TPortBundleEnum(ds);

				// Secure values are masked before the reloaded enum leaves the server.
				StringHide.HideSecureRelevantValues(tEnum);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("reloadEnum", "Failed with {0}", ex.Message);
				if (ClassTrace.TraceSwitch.TraceVerbose)
					ClassTrace.TraceException(ex);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		public TPortBundleEnum getEnumByID(Int32 PortBundleID)
		{
			ClassTrace.TraceVerbose("getEnumByID", "()");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumByID");
				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMPortBundle dm = new DMPortBundle();
				DataSetPortBundle ds = new DataSetPortBundle();

				// Loads one bundle by ID with its embedded subtables. An empty OrderBy array means
				// no particular order.
				dm.fillDataSetByID(ref ds, new OrderBy[] { }, PortBundleID, DMPortBundle.embeddedSubTables);
                var result = new TPortBundleEnum(ds);

                // Masks secure values in the result; updateEntry and updateEnum restore them when
                // the data comes back.
                StringHide.HideSecureRelevantValues(result);

                return result;
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("getEnumByID", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		public TPortBundleEnum getEnumByLocationID(Int32 LocationID, TOrderBy[] orderByList)
		{
			ClassTrace.TraceVerbose("getEnumByLocationID", "()");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumByLocationID");
				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMPortBundle dm = new DMPortBundle();
				DataSetPortBundle ds = new DataSetPortBundle();

				// The client's transport order-by list is converted to data-manager OrderBy items
				// before filtering by location.
				dm.fillDataSetByLocationID(ref ds, TOrderBy.FromTransportOrderByList(orderByList), LocationID, DMPortBundle.embeddedSubTables);
				var result = new TPortBundleEnum(ds);

				StringHide.HideSecureRelevantValues(result);

				return result;
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("getEnumByLocationID", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}


		public TPortBundleEnum getEnumByName(String name, TOrderBy[] orderByList)
		{
			ClassTrace.TraceVerbose("getEnumByName", "()");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumByName");
				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMPortBundle dm = new DMPortBundle();
				DataSetPortBundle ds = new DataSetPortBundle();

				// Same flow as getEnumByLocationID, filtered by bundle name instead.
				dm.fillDataSetByName(ref ds, TOrderBy.FromTransportOrderByList(orderByList), name, DMPortBundle.embeddedSubTables);
				var result = new TPortBundleEnum(ds);

				StringHide.HideSecureRelevantValues(result);

				return result;
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("getEnumByLocationName", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		public TPortBundleEnum getEnumAll(TOrderBy[] orderByList)
		{
			ClassTrace.TraceVerbose("getEnumAll", "()");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "getEnumAll");
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				DMPortBundle dm = new DMPortBundle();
				DataSetPortBundle ds = new DataSetPortBundle();

				// Loads every port bundle, in the client's chosen order, with its embedded
				// subtables.
				dm.fillDataSetAll(ref ds, TOrderBy.FromTransportOrderByList(orderByList), DMPortBundle.embeddedSubTables);
				var result = new TPortBundleEnum(ds);

				StringHide.HideSecureRelevantValues(result);

				return result;
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("getEnumAll", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		public void AddRoutedNumbers(TRoutedNumberEnum.TRoutedNumberEntry[] tEntries)
		{
			ClassTrace.Function = "AddRoutedNumbers";
			ClassTrace.TraceInfo("invoked");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "AddRoutedNumbers");
				CalleNex.AssertCallingPrincipalRole(writeRoles);
				DMPortBundle dm = new DMPortBundle();
				DataSetPortBundle ds = new DataSetPortBundle();
				// Loads every port bundle row, without subtables, into the DataSet that receives
				// the new routed-number rows.
				dm.fillDataSetAll(ref ds, new OrderBy[] { }, DMPortBundle.SubtableNames.None);


				// The detector gets an empty TPortBundleEnum and takes the loaded DataSet as the
				// state before the additions, the same form SetRoutedNumbers uses.
				PortBundleEnumChangeDetector enumChangeDetector = new PortBundleEnumChangeDetector(ds, new TPortBundleEnum());
				foreach (TRoutedNumberEnum.TRoutedNumberEntry t in tEntries)
				{
					t.AddToDataSet(ref ds);
				}
				// One save covers every added entry. No SyncManager actions are queued here,
				// unlike in updateEntry and updateEnum.
				dm.updateDataSet(ds);

				enumChangeDetector.detectChanges(ds);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("AddRoutedNumbers", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		public void DeleteRoutedNumbers(Int32[] RoutedNumberIDs)
		{
			ClassTrace.Function = "DeleteRoutedNumbers";
			ClassTrace.TraceInfo("invoked");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteRoutedNumbers");
				CalleNex.AssertCallingPrincipalRole(writeRoles);

				DMPortBundle dm = new DMPortBundle();
				// The data manager performs the deletion by ID. No change detector runs and no
				// sync actions are queued.
				dm.DeleteRoutedNumbers(RoutedNumberIDs);

			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("DeleteRoutedNumbers", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		public int[] GetRoutedNumberIDsWithDescriptionLike(String Description)
		{
			ClassTrace.Function = "GetRoutedNumberIDsWithDescriptionLike";
			ClassTrace.TraceInfo("invoked");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "GetRoutedNumberIDsWithDescriptionLike");
				CalleNex.AssertCallingPrincipalRole(accessRoles);

				//search for Description, append "%" if it does not already exist (because the user may want to give the extact Description).
				if (!Description.Trim().EndsWith("%"))
				{
					// Surrounding whitespace is always trimmed, and a trailing % is added only
					// when missing. Example: " Sales " becomes "Sales%", while "Sal%" stays
					// "Sal%". A null Description throws here and the client receives a fault.
					Description = Description.Trim() + "%";
				}
				else
				{
					Description = Description.Trim();
				}

				DMPortBundle dm = new DMPortBundle();
				int[] dataRow = dm.GetRoutedNumberIDsWithDescriptionLike(Description);

				return dataRow;
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("GetRoutedNumberIDsWithDescriptionLike", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		public TRoutedNumberEnum GetRoutedNumbers(TPortBundleEnum.TPortBundleEntry tEntry)
		{
			ClassTrace.Function = "GetRoutedNumbers";
			ClassTrace.TraceInfo("invoked");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "GetRoutedNumbers");

                //validate user and login datamanager
                CalleNex.AssertCallingPrincipalRole(accessRoles);
				DMPortBundle dm = new DMPortBundle();


				// Uses the row and DataSet the entry is already bound to. The routed numbers are
				// filled into that same DataSet and then read back as the row's child rows.
				DataSetPortBundle.PortBundleRow dataRowToLoad = tEntry.GetBoundDataRow();
				DataSetPortBundle ds = tEntry.GetBoundDataSet();
				//fill the DataSet with the routed numbers of the port bundle
				dm.fillDataSetWithChildData(ref ds, dataRowToLoad, DMPortBundle.SubtableNames.RoutedNumbers);

				//select the rows for collecting the routed numbers
				DataRow[] rows = dataRowToLoad.GetRoutedNumbersRows();

				// Builds the transport enum from the child rows of this one bundle only.
				return new TRoutedNumberEnum(rows);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("GetRoutedNumbers", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		public void SetRoutedNumbers(TPortBundleEnum.TPortBundleEntry tEntry, TRoutedNumberEnum tEntries)
		{
			DataSetPortBundle ds = null;
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "SetRoutedNumbers");
                // The same role set as writeRoles, listed explicitly.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.Administrator, BuildInRoles.Users, BuildInRoles.ViewAdministrator, BuildInRoles.ViewUsers); 


				DMPortBundle dm = new DMPortBundle();


				DataSetPortBundle.PortBundleRow dataRowToLoad = tEntry.GetBoundDataRow();
				ds = tEntry.GetBoundDataSet();
				// The snapshot is taken before the routed-number changes are applied to the
				// entry's bound DataSet.
				PortBundleEnumChangeDetector enumChangeDetector = new PortBundleEnumChangeDetector(ds, new TPortBundleEnum());
				tEntries.UpdateDataSet(ref ds);
				// The whole bound DataSet is saved, so any other pending changes it holds are
				// saved as well.
				dm.updateDataSet(ds);

				enumChangeDetector.detectChanges(ds);
			}
			catch (Exception ex)
			{
                // Rolls back the bound DataSet so a failed save does not leave pending
                // routed-number edits in it.
                if (ds != null) ds.RejectChanges();
                
				ClassTrace.TraceError("SetRoutedNumbers", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		//////////////////////////////////////////////////////////////////////////
		/// Private Helper Methodes
		/// ///////////////////////////////////////////////////////////////////////

		private TPortBundleEnum.TPortBundleEntry getFirstEntry(TPortBundleEnum tEnum)
		{
			// Deleted entries are checked first. updateEnum only uses the result to test whether
			// the enum holds any entry at all.
			if (tEnum.PortBundleDeletedEntries.Length != 0)
			{
				return tEnum.PortBundleDeletedEntries[0];
			}
			else if (tEnum.PortBundleEntries.Length != 0)
			{
				return tEnum.PortBundleEntries[0];
			}
			return null;
		}

		/// <summary>
		/// Returns the DataSet shared by all bound entries. When no entry is bound, the result is
		/// null, or a new DataSet if autoCreate is set.
		/// </summary>
		private DataSetPortBundle CheckEnumDataSet(TPortBundleEnum tEnum, bool autoCreate)
		{
			DataSetPortBundle ds = null;

			// Both arrays feed the same ds variable, so live and deleted entries must all be bound
			// to one DataSet.
			CheckEnumDataSet(ref ds, tEnum.PortBundleEntries);
			CheckEnumDataSet(ref ds, tEnum.PortBundleDeletedEntries);

			if (ds == null && autoCreate)
			{
				return new DataSetPortBundle();
			}
			return ds;
		}

		private void CheckEnumDataSet(ref DataSetPortBundle ds, TPortBundleEnum.TPortBundleEntry[] entries)
		{
			foreach (TPortBundleEnum.TPortBundleEntry entry in entries)
			{
				// Entries whose m_DataRowId is Guid.Empty are not bound to a DataSet and are
				// skipped. The first bound entry fixes ds, and every later one is compared to it
				// by reference.
				if (!entry.m_DataRowId.Equals(Guid.Empty))
				{
					if (ds == null)
					{
						ds = entry.GetBoundDataSet();
					}
					else if (ds != entry.GetBoundDataSet())
					{
						// Mixing DataSets would split one save across several DataSets, so the
						// whole update is refused.
						throw new SSystemCodeException("Enum contains entries in more than one dataset. UpdateEnum is impossible.");
					}
				}
			}
		}

		#region Port PSK Functions

		public TProviderProfileEnum GetAllProviderProfiles()
		{
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllProviderProfiles");
                CalleNex.AssertCallingPrincipalRole(accessRoles); 

				DMIppbxServer dm = new DMIppbxServer();
				DataSetIppbxServer dsIppbxServer = new DataSetIppbxServer();

				// Provider profiles come from the ipPBX server data manager, not from the port
				// bundle tables.
				dm.fillDataSetAllProviderProfiles(ref dsIppbxServer);

				return new TProviderProfileEnum(dsIppbxServer);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("GetAllProviderProfiles", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		public TProviderProfileEnum GetProviderProfileByID(String providerID)
		{
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "GetProviderProfileByID");
                CalleNex.AssertCallingPrincipalRole(accessRoles); 

				DMIppbxServer dm = new DMIppbxServer();

				DataSetIppbxServer dsIppbxServer = new DataSetIppbxServer();

				// The string ID is passed to the data manager as given; no validation happens
				// here.
				dm.fillDataSetProviderProfilesById(ref dsIppbxServer, providerID);

				return new TProviderProfileEnum(dsIppbxServer);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("GetProviderProfileByID", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}


		public TProviderProfileEnum GetProviderProfileByPortBundleType(int Type)
		{
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "GetProviderProfileByPortBundleType");
				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMIppbxServer dm = new DMIppbxServer();

				DataSetIppbxServer dsIppbxServer = new DataSetIppbxServer();

				// The int is cast to PortBundleType without any range check.
				dm.fillDataSetProviderProfilesByPortBundleType(ref dsIppbxServer, (PortBundleType)Type);

				return new TProviderProfileEnum(dsIppbxServer);
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("GetProviderProfileByPortBundleType", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

        public TNumberProfileEnum GetAllNumberFormatProfiles()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllNumberFormatProfiles");
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMIppbxServer dm = new DMIppbxServer();
                DataSetIppbxServer dsIppbxServer = new DataSetIppbxServer();

                // Fills and returns every number-format profile.
                dm.fillDataSetAllNumberFormatProfiles(ref dsIppbxServer);

                return new TNumberProfileEnum(dsIppbxServer);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllNumberFormatProfiles", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        public TNumberProfileEnum GetNumberFormatProfileByID(String providerID)
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetNumberFormatProfileByID");

                DMIppbxServer dm = new DMIppbxServer();

                DataSetIppbxServer dsIppbxServer = new DataSetIppbxServer();

                // Fills the DataSet with the number-format profiles matching the given profile ID.
                dm.fillDataSetNumberFormatProfilesByProfileID(ref dsIppbxServer, providerID);

                return new TNumberProfileEnum(dsIppbxServer);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetNumberFormatProfileByID", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Gets the static PSK of the PortBundle
        /// </summary>
        /// <param name="PortID">The port id.</param>
        /// <returns>A byte[] containing the PSK</returns>
        public byte[] GetStaticPSK(int PortID)
		{
			ClassTrace.TraceInfo("GetStaticPSK", "()");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "GetStaticPSK");
                CalleNex.AssertCallingPrincipalRole(accessRoles); 
				DMPortBundle dm = new DMPortBundle();
				var ds = new DataSetPortBundle();
				// Loads only the static-PSK row for this port; the DataSet stays empty when none
				// is stored.
				dm.FillDataSetWithPSK(ds, PortID, PSKType.StaticPSK);
				// A missing PSK raises E_PSKDOESNOTEXIST rather than returning null.
				if (ds.PortPSK.Rows.Count == 0)
				{
					throw new SConfigDataException(SMessageResources.E_PSKDOESNOTEXIST);
				}
				
				// Only the first matching row is read.
				var result = ds.PortPSK[0].PSK;

				// The key is masked before it is returned. SetStaticPSK restores it when the
				// masked value comes back.
				StringHide.HideSecureRelevantValues(ref result);
				
				return result;
			}
			catch (SConfigDataException ex)
			{
				// A missing PSK is an expected case and is traced at info level, not as an error.
				ClassTrace.TraceInfo("GetStaticPSK", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("GetStaticPSK", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		/// <summary>
		/// Sets the static PSK for the PortBundle
		/// </summary>
		/// <param name="PortID">The port id.</param>
		/// <param name="PSK">Content of the PSK byte[]</param>
		public void SetStaticPSK(int PortID, byte[] PSK)
		{
			ClassTrace.TraceInfo("SetStaticPSK", "()");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "SetStaticPSK");
                CalleNex.AssertCallingPrincipalRole(writeRoles); 
				DMPortBundle dm = new DMPortBundle();

				var ds = new DataSetPortBundle();
				dm.FillDataSetWithPSK(ds, PortID, PSKType.StaticPSK);

				// Restores the real key when the client sends back a masked value. The isPortPSK
				// flag selects the port PSK handling for this PortID.
				StringHide.RevertSecureRelevantValues(PortID, ref PSK, isPortPSK: true);

				bool changed = false;
				// With no stored row, a new static-PSK row is added and counted as a change.
				if (ds.PortPSK.Rows.Count == 0)
				{
					changed = true;
					ds.PortPSK.AddPortPSKRow(PortID, (short)PSKType.StaticPSK, PSK);
				}
				else
				{
					if (ds.PortPSK[0].PSK != PSK)
					{
						ds.PortPSK[0].PSK = PSK;
						changed = true;
					}
				}

				// The DataSet is saved whether or not anything changed. Only a change triggers the
				// port notification.
				dm.UpdateDataSetWithPSK(ds);

				if (changed)
				{
					// Tells ChangeManager that this port's PortPSK data changed.
					ChangeManager.NotifyPortChanged(PortID, "PortPSK");
				}
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("SetStaticPSK", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		/// <summary>
		/// Deletes the port's PSK
		/// </summary>
		/// <param name="PortID">The port id.</param>
		public bool DeleteStaticPSK(int PortID)
		{
			ClassTrace.TraceInfo("DeleteStaticPSK", "()");
			try
			{
                SDiagnostics.OnCallReceived(ClassTrace, "DeleteStaticPSK");
                CalleNex.AssertCallingPrincipalRole(writeRoles); 
				DMPortBundle dm = new DMPortBundle();
				DataSetPortBundle ds = new DataSetPortBundle();

				dm.FillDataSetWithPSK(ds, PortID, PSKType.StaticPSK);
				// Returns false, without saving or notifying, when the port has no static PSK.
				if (ds.PortPSK.Rows.Count == 0)
					return false;

				// Marks the row deleted, and the next save removes it from the database.
				ds.PortPSK[0].Delete();

				dm.UpdateDataSetWithPSK(ds);

				// A successful delete always notifies ChangeManager and returns true.
				ChangeManager.NotifyPortChanged(PortID, "PortPSK");

				return true;
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError("DeleteStaticPSK", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

        public ICollection<TrunkInfo> GetAllTrunkInfos()
        {
            ClassTrace.TraceVerbose("GetAllTrunkInfos", "");
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "GetAllTrunkInfos");
				CalleNex.AssertCallingPrincipalRole(accessRoles);

                var adapter = new TrunkDataAdapter();
				// TrunkDataAdapter supplies the trunk information, and it is returned as the
				// adapter yields it.
				return adapter.GetAllTrunkInfos();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAllTrunkInfos", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Checks the license for a single port enum, used by updateEntry, against the current
        /// channel data with that enum's changes applied.
        /// </summary>
        private void ValidateChannelLicense(TPortEnum portEnum)
        {
            List<TrunkChannelInfo> channelInfos = null; //null -> will be set in the first call of ApplyToChannelLicenseList
            // channelInfos starts as null, which makes ApplyToChannelLicenseList load the stored
            // channel data first.
            ApplyToChannelLicenseList(portEnum, ref channelInfos);

            // A refused check throws E_NOT_ENOUGH_CHANNELS_LIC, and the caller's catch turns it
            // into a fault.
            if (!CloudLicenseBroker.Get().CanEnableAndSetVoiceChannels(channelInfos))
                throw new SArgumentException(SMessageResources.E_NOT_ENOUGH_CHANNELS_LIC);
        }

        private void ValidateChannelLicense(TPortBundleEnum tEnum)
        {
            // With no live entries the check is skipped, even when the enum contains deleted
            // entries.
            if (tEnum.PortBundleEntries.Length == 0)
                return;

            List<TrunkChannelInfo> channelInfos = null; //null -> will be set in the first call of ApplyToChannelLicenseList

            // All bundles' port changes build up in one list, so the license check sees their
            // combined effect.
            foreach (var portBundleEntry in tEnum.PortBundleEntries)
            {
                ApplyToChannelLicenseList(portBundleEntry.m_TPortEnum, ref channelInfos);
            }

            if (!CloudLicenseBroker.Get().CanEnableAndSetVoiceChannels(channelInfos))
                throw new SArgumentException(SMessageResources.E_NOT_ENOUGH_CHANNELS_LIC);
        }

        /// <summary>
        /// Applies one port enum's changes to the channel list: deleted ports are removed, new
        /// ports are appended, and existing ports are updated in place.
        /// </summary>
        private void ApplyToChannelLicenseList(TPortEnum portEum, ref List<TrunkChannelInfo> channelInfos)
        {
            // The list is loaded from TrunkDataAdapter when it is null, and also when it is empty,
            // so an empty list is reloaded on the next call.
            if (channelInfos == null || channelInfos.Count == 0)
            {
                var trunkDataAdapter = new TrunkDataAdapter();
                channelInfos = trunkDataAdapter.GetTrunkChannelInfos().ToList();
            }

            // Only deleted ports that have an ID are collected, because a port without one was
            // never stored.
            var deletedPortIds = (from x in portEum.PortDeletedEntries
                                    where !x.m_PortID_Is_Null
                                    select x.m_PortID).ToList();

            // A null TrunkId counts as 0 here, so a deleted ID of 0 would also drop the new-port
            // entries. Example: stored trunks 3, 5 and 7 with port 5 deleted leave 3 and 7.
            channelInfos = (from x in channelInfos
                            where !deletedPortIds.Contains(x.TrunkId.GetValueOrDefault())
                            select x).ToList();

            // handle new ports
            foreach (var item in portEum.PortEntries.Where(x => (x.m_PortID_Is_Null || x.m_PortID == 0)))
            {
                // A port with a null or zero ID is new and is added without a TrunkId. Example: a
                // new enabled port with m_MaxCalls 10 adds 10 enabled channels.
                channelInfos.Add(new TrunkChannelInfo
                {
                    TrunkId = null,
                    Enabled = item.m_Enabled,
                    ChannelCount = item.m_MaxCalls,
                });
            }

            // handle existing ports
            foreach (var existingPortEntry in portEum.PortEntries.Where(x => !x.m_PortID_Is_Null && x.m_PortID > 0))
            {
                // An existing port that has no matching entry in the list is ignored.
                TrunkChannelInfo channelInfo = channelInfos.FirstOrDefault(x => x.TrunkId == existingPortEntry.m_PortID);
                
                if (channelInfo != null)
                {
                    // Enabled state and channel count replace the stored values, so the broker
                    // judges the edited figures.
                    channelInfo.Enabled = existingPortEntry.m_Enabled;
                    channelInfo.ChannelCount = existingPortEntry.m_MaxCalls;
                }
            }
        }

        public void VerifyCanCreateVoiceChannels(int amount)
        {
            int currentNumberVoiceChannels;
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, "VerifyCanCreateVoiceChannels");
                CalleNex.AssertCallingPrincipalRole(accessRoles);
                var adapter = new TrunkDataAdapter();
                // Reads the total number of channels now configured across all trunks.
                currentNumberVoiceChannels = adapter.GetAllTrunkChannels();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("VerifyCanCreateVoiceChannels", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }

            // The license check runs outside the try, so its SArgumentException is not wrapped in
            // a FaultException. Example: 30 licenses with 25 used allows amount 5 (30 - 30 = 0)
            // but refuses amount 6 (-1).
            if (CloudLicenseBroker.Get().GetVoiceChannelsAvailableLicenses() - (currentNumberVoiceChannels + amount) < 0)
                throw new SArgumentException(SMessageResources.E_NOT_ENOUGH_CHANNELS_LIC);
        }
        #endregion Port PSK Functions
        #endregion
	}

}
