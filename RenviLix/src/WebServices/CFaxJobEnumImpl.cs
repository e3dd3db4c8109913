/*
 * Exposes fax job data and fax job control as a WCF service that runs as one shared instance
 * serving concurrent calls. Each operation records the call with SDiagnostics, traces it, checks
 * the caller's roles through CalleNex, and then hands the work to the DMFaxJob or DMFaxServer data
 * managers or to FaxServerManager. Any exception is traced and rethrown as
 * FaultException<TException>, so clients only ever see typed faults. Fax job entries travel as
 * TFaxJobEnum objects that can stay bound to a server-side DataSetFaxServer held in DataRowStore
 * under a row Guid. updateEntry, updateEnum, getEnumByID and Clear reuse or release those
 * datasets, while the read-only views build a fresh dataset for every call.
 */
namespace RenviLix.WebServices
{
	using System;
	using System.ServiceModel;
	using LanvaNex.Datamanager;
	using LanvaNex.Factories;
	using SWConfigDataSharedLib.Exceptions;
	using SWConfigDataSharedLib.Tracing;
	using RenviLix.Security;
	using RenviLix.Server;
	using RenviLix.Transport;
	using RenviLix.Transport.FaxJobs;
	using System.Data;
	using RenviLix.WebServices.Interfaces;
	using RenviLix.WebServices.WCFUtils;
	using IpPbxCDSSharedServiceLib.Services.WCFUtils;


	// CFaxJobEnum WCF-Service Implementation

	[ServiceBehavior(IncludeExceptionDetailInFaults = true, ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = Int32.MaxValue)]
	public class CFaxJobEnumImpl : IFaxJobEnum
	{
		#region Member Declarations

		/// <summary>
		/// Static and shared by every call on the single service instance; several methods also
		/// assign its Function property before tracing.
		/// </summary>
		private static STraceInfo ClassTrace = new STraceInfo(TraceModules.IpPbxCDSWebServicesLib, typeof(CFaxJobEnumImpl));
		/// <summary>
		/// Default role set passed to AssertCallingPrincipalRole by most operations; the lock,
		/// unlock and journal operations pass their own role sets instead.
		/// </summary>
		private static BuildInRoles[] accessRoles = new BuildInRoles[] { BuildInRoles.EverybodyRole, BuildInRoles.FaxServerClient };
		#endregion

		#region Service Functions


		#region ClientVersionCheck implementation
		/// <summary>
		/// Has no diagnostics, no tracing and no role check, so a normal return only shows that the
		/// service answers.
		/// </summary>
		public void Ping()
		{
		}
		public string[] GetSupportedClientVersions()
		{
			SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions", false);
			ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
			try
			{
				// Uses the PhoneClient client type, the same type CheckVersion checks against, so
				// this list matches what CheckVersion accepts.
				return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.PhoneClient);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", e.Message);
				// Every catch block in this class converts the exception with
				// SSoapException.CreateTException, so callers get a FaultException<TException> and
				// never the raw exception.
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		public int GetCurrentUserID()
		{
			SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID", false);
			ClassTrace.TraceInfo("GetCurrentUserID", "()");
			try
			{
				// Needs only EverybodyRole, which is a looser check than the accessRoles set used
				// by the job operations.
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.EverybodyRole);
				return CalleNex.GetCurrentIpPbxUserID();
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", e.Message);
				ClassTrace.TraceException(e, true);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}

		public int GetCurrentUserName(out string UserName)
		{
			SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName", false);
			ClassTrace.TraceInfo("GetCurrentUserName", "()");
			try
			{
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.EverybodyRole);
				int userid = CalleNex.GetCurrentIpPbxUserID();
				// UserName is assigned only on success; when anything throws, the method leaves
				// through the fault and the out value is never read.
				UserName = CalleNex.GetCurrentIpPbxUserName();
				return userid;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", e.Message);
				ClassTrace.TraceException(e, true);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}

		public void CheckVersion()
		{
			SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion", false);
			ClassTrace.TraceInfo("CheckVersion", "()");
			try
			{				
				// Looks up the caller's SServerContext.Current.ClientVersion as a key in the
				// supported-versions dictionary. When there is no match, it throws
				// SConfigDataException carrying the ClientUpdate message, the supported versions
				// and the client's version, and the catch below turns that into a fault like any
				// other error.
				if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.PhoneClient).ContainsKey(SServerContext.Current.ClientVersion))
					throw new SConfigDataException(SMessageResources.ClientUpdate, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.PhoneClient), SServerContext.Current.ClientVersion);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("CheckVersion", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		public bool HasRole(BuildInRoles role)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "HasRole", false);
				// A missing role surfaces here as SSecurityAccessException, which is turned into
				// false instead of a fault; any other exception still becomes a fault. The caller
				// may probe any role and needs no role of its own to do so.
				CalleNex.AssertCallingPrincipalRole(role);
				return true;
			}
			catch (SSecurityAccessException)
			{
				return false;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("HasRole", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}

		}
		public string[] GetPossibleIpPbxUserNames()
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames", false);
				// No role check runs before the possible user names are returned.
				return CalleNex.GetCurrentPossibleIpPbxUserNames();
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		public TimeSpan GetServerRequestTimeOut()
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut", false);
				return SCommon.GetServerRequestTimeOut(ClassTrace);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}

		}
		#endregion

		#region Generic Entry Service

		public void Clear(Guid RowId)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "Clear", false);
				// Drops the dataset stored under RowId from DataRowStore, so a later getEnumByID
				// that passes the same id gets a new, empty dataset.
				DataRowStore.Instance.RemoveDataSet(RowId);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}

		/// <summary>
		/// Sends a list of sortable fields for Faxjobs to the client.
		/// </summary>
		public TOrderBy[] getOrderByList()
		{
			try
			{
				ClassTrace.Function = "getOrderByList";
				ClassTrace.TraceVerbose("Invoked");
				SDiagnostics.OnCallReceived(ClassTrace, "getOrderByList", false);
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				// The DataSetFaxServer is created empty only to hand its FaxJobs table to
				// OrderByFactory; no rows are loaded.
				return TOrderBy.CreateTransportOrderByList(OrderByFactory.generateCompleteOrderByList(new DataSetFaxServer().FaxJobs));
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("getOrderByList", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			};
		}





		/// <summary>
		/// Server Function which updates a single Entry
		/// </summary>
		/// <param name="entry">Object of type TFaxJobEnum.TFaxJobEntry representing the Generic Entry in the Database</param>
		/// <param name="validateAndSave">boolean indicating if the given object should modify the database, or if we only want to retrieve the specified entry from the database</param>
		public void updateEntry(ref TFaxJobEnum.TFaxJobEntry entry, bool validateAndSave)
		{


			try
			{
				// With validateAndSave false, entry is only refreshed from the database; with
				// true, its bound dataset is written.
				SDiagnostics.OnCallReceived(ClassTrace, "updateEntry", false);

				ClassTrace.Function = "updateEntry";
				ClassTrace.TraceVerbose("Invoked");
				if (validateAndSave)
				{
					CalleNex.AssertCallingPrincipalRole(accessRoles);
				}
				else
				{
					CalleNex.AssertCallingPrincipalRole(accessRoles);
				};

				DMFaxJob dm = new DMFaxJob();
				DataSetFaxServer ds;

				if (validateAndSave)
				{
					// Saving needs the entry to be bound to a server-side row and dataset. The
					// whole bound dataset is passed to updateDataSet, not just this one row.
					DataSetFaxServer.FaxJobsRow row = entry.GetBoundDataRow();
					ds = entry.GetBoundDataSet();
					// A deleted row cannot be read back after the update, so the caller gets an
					// empty entry. Otherwise the entry is rebuilt from the same row after saving,
					// so the client sees the row as it stands after the update.
					if (row.RowState == DataRowState.Deleted)
					{
						dm.updateDataSet(ds);
						entry = new TFaxJobEnum.TFaxJobEntry();
					}
					else
					{
						dm.updateDataSet(ds);
						entry.Init(row);
					};
				}
				else
				{
					// Any exception from GetBoundDataSet, for example on an unbound entry, is
					// swallowed here and a new dataset is used instead.
					try
					{
						// try to use the same dataset as previously (if existent).
						ds = entry.GetBoundDataSet();
					}
					catch
					{
						// if there is no old Dataset, create a new one.
						ds = new DataSetFaxServer();
					};
					// selectSingleEntry reloads the row by m_JobID into ds, passed by ref, and the
					// entry is rebuilt from the returned row.
					entry.Init(dm.selectSingleEntry(ref ds, entry.m_JobID, false));
				};
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("updateEntry", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			};
		}
		#endregion

		#region GenericEntryEnum Service
		/// <summary>
		/// Server Function which updates a whole Enum.
		/// Takes out the current database view and inserts it into the dataset contained by the given enum.
		/// </summary>
		/// <param name="tEnum">Object of type TFaxJobEnum representing a Generic Entry Enumeration</param>
		public void updateEnum(ref TFaxJobEnum tEnum)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "updateEnum", false);
				ClassTrace.Function = "updateEnum";
				ClassTrace.TraceInfo("invoked");
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				DMFaxJob dm = new DMFaxJob();
				// An enum with neither live nor deleted entries skips the save and returns tEnum
				// unchanged.
				if (getFirstEntry(tEnum) != null)
				{
					// Returns the one dataset that all bound entries share; when no entry is
					// bound, autoCreate supplies a new dataset. Entries bound to different
					// datasets throw before anything is written.
					DataSetFaxServer ds = CheckEnumDataSet(tEnum, true);
					// The enum's changes are first applied to ds, then written. tEnum is then
					// rebuilt from ds so the client receives the saved state.
					tEnum.UpdateDataSet(ref ds);
					dm.updateDataSet(ds);
					tEnum = new TFaxJobEnum(ds);
				};
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("updateEnum", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));

			}
		}
		public void reloadEnum(ref TFaxJobEnum tEnum)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "reloadEnum", false);
				ClassTrace.Function = "reloadEnum";
				ClassTrace.TraceInfo("invoked");
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				DMFaxJob dm = new DMFaxJob();
				// Ignores any dataset the entries are bound to. Each entry's JobID is reloaded,
				// with embedded sub tables, into one new dataset, so the returned enum is bound to
				// that new dataset. An empty enum comes back as an empty enum.
				DataSetFaxServer ds = new DataSetFaxServer();
				foreach (TFaxJobEnum.TFaxJobEntry tEntry in tEnum.FaxJobsEntries)
				{
					dm.fillDataSetByJobID(ds, tEntry.m_JobID, LanvaNex.Datamanager.DMFaxJob.embeddedSubTables);
				};
				tEnum = new TFaxJobEnum(ds);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("reloadEnum", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));

			}
		}

		public TValueList[] getValueLists(uint ValueLists)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "getValueLists", false);
				ClassTrace.Function = "getValueLists";
				ClassTrace.TraceInfo("invoked");
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				DMFaxJob dm = new DMFaxJob();
				// Casting the uint to DMFaxJob.ValueLists does not check that the value is defined
				// in that enum.
				return TValueList.GetTransport(dm.getValueLists((DMFaxJob.ValueLists)ValueLists));
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("getValueLists", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));

			}
		}
		#endregion

		#region UserSpecific Functions

		public TFaxJobStatusEnum getFaxJobStatusEnum()
		{
			// Returns a new, empty status enum without diagnostics or a role check.
			return new TFaxJobStatusEnum();
		}

		public TFaxJobStatusEnum.TFaxJobStatusEntry getFaxJobStatusEntry(int JobID)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "getFaxJobStatusEntry", false);
				ClassTrace.Function = "getFaxJobStatusEntry";
				ClassTrace.TraceInfo("invoked");
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				DataSetFaxServer ds = new DataSetFaxServer();
				DMFaxJob dm = new DMFaxJob();
				dm.fillDataSetWithFaxJobStatusByJobID(ds, JobID);
				// Exactly one status row must match. Zero rows (an unknown JobID) or more than one
				// row throw SArgumentException with InvalidJobID, which the catch turns into a
				// fault.
				if (ds.FaxJobStatus.Rows.Count == 1)
				{
					return (new TFaxJobStatusEnum.TFaxJobStatusEntry(ds.FaxJobStatus[0]));
				}
				else
				{
					throw new SArgumentException(SMessageResources.InvalidJobID);
				}
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("getFaxJobStatusEntry", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}

		public void setFaxJobStatusEntry(int JobID, TFaxJobStatusEnum.TFaxJobStatusEntry entry)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "setFaxJobStatusEntry", false);
				ClassTrace.Function = "setFaxJobStatusEntry";
				ClassTrace.TraceInfo("invoked");
				// accesscheck
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				DataSetFaxServer ds = new DataSetFaxServer();
				DMFaxJob dm = new DMFaxJob();
				dm.fillDataSetWithFaxJobStatusByJobID(ds, JobID);
				if (ds.FaxJobStatus.Rows.Count == 1)
				{
					DataSetFaxServer.FaxJobStatusRow row = ds.FaxJobStatus[0];
					// The JobID parameter, not anything inside entry, chooses the row. The
					// client's changes are applied to the freshly loaded row, and only the status
					// table is then written back.
					entry.ExecuteChanges(ref row);
					dm.updateDataSetWithFaxJobStatus(ds);
				}
				else
				{
					throw new SArgumentException(SMessageResources.InvalidJobID);
				}
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("setFaxJobStatusEntry", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}

		public void LockJob(int JobID,bool value)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "LockJob", false);
				ClassTrace.TraceInfo("LockJob", "({0},{1}", JobID, value);
				// Locking and unlocking need SystemAdministrator, not the default accessRoles.
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemAdministrator);
				FaxServerManager.SetLockFaxJob(JobID, value);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("LockJob", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		public int UnlockAllJobs()
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "UnlockAllJobs", false);
				ClassTrace.TraceInfo("UnlockAllJobs", "()");
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.SystemAdministrator);
				// Returns whatever count FaxServerManager.UnlockAllFaxJobs reports.
				return FaxServerManager.UnlockAllFaxJobs();
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("LockJob", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		#endregion
		#region Readonly EnumServices
		/// <summary>
		/// Returns the current total fax job database entry count.
		/// </summary>
		/// <returns>Total number of fax job entries.</returns>
		public int GetTotalNumberofFaxJobs()
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "GetTotalNumberofFaxJobs", false);
				ClassTrace.TraceInfo("GetTotalNumberofFaxJobs", "()");
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				DataSetFaxServer ds = new DataSetFaxServer();
				DMFaxServer dm = new DMFaxServer();
				// The total comes from DMFaxServer.GetFaxJobCount, not from a loaded dataset.
				return dm.GetFaxJobCount();
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("LockJob", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}

		public TFaxJobEnum getEnumByID(int JobID, Guid lastDataRowID)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "getEnumByID", false);
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				DMFaxJob dm = new DMFaxJob();
				// Reuses the dataset bound to lastDataRowID when DataRowStore still holds it, and
				// otherwise uses a new one; Guid.Empty always gives a new one. Clear empties it
				// before the fill, so rows from an earlier enum in that dataset are dropped and
				// the returned enum is bound to the reused dataset.
				DataSetFaxServer ds = GetBoundDataSet(lastDataRowID);
				ds.Clear();
				dm.fillDataSetByJobID(ds, JobID, DMFaxJob.embeddedSubTables);
				return new TFaxJobEnum(ds);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("getEnumByID", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		public TFaxServerQueueViewEnum getFaxServerQueueView(int PriorityMask, int StatusMask)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "getFaxServerQueueView", false);
				ClassTrace.TraceInfo("getFaxServerQueueView", "({0},{1})", PriorityMask, StatusMask);
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				DataSetFaxServer ds = new DataSetFaxServer();
				DMFaxJob dm = new DMFaxJob();
				dm.fillDataSetWithFaxServerQueueView(ds, PriorityMask, StatusMask);
				// ds.Clear() runs only after the transport enum has been built from the dataset;
				// the other view methods below keep the same order.
				TFaxServerQueueViewEnum tEnum = new TFaxServerQueueViewEnum(ds);
				ds.Clear();
				return tEnum;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("getFaxServerQueueView", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		public TFaxAdminJobQueueViewEnum getFaxAdminJobQueueView(int StatusMask,int Top, bool OldestOnTop)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "getFaxAdminJobQueueView", false);
				ClassTrace.TraceInfo("getFaxAdminJobQueueView", "({0},{1},{2})",StatusMask,Top,OldestOnTop);
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				DataSetFaxServer ds = new DataSetFaxServer();
				DMFaxJob dm = new DMFaxJob();
				dm.fillDataSetWithFaxAdminQueueView(ds, StatusMask, Top,OldestOnTop);
				TFaxAdminJobQueueViewEnum tEnum = new TFaxAdminJobQueueViewEnum(ds);
				ds.Clear();
				return tEnum;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("getFaxAdminJobQueueView", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}

		public TFaxClientInboxViewEnum getFaxclientInboxView(int StatusMask)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "getFaxclientInboxView", false);
				ClassTrace.TraceInfo("getFaxclientInboxView", "({0})", StatusMask);
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				// A user ID of 0 is rejected with AccessDenied. Any other ID filters the inbox, so
				// a caller only receives rows for its own PBX user.
				int userid = CalleNex.GetCurrentIpPbxUserID();
				if (userid == 0)
				{
					throw new SArgumentException(SMessageResources.AccessDenied);
				}
				DataSetFaxServer ds = new DataSetFaxServer();
				DMFaxJob dm = new DMFaxJob();
				dm.fillDataSetWithFaxClientInboxView(ds, userid, StatusMask);
				TFaxClientInboxViewEnum tEnum = new TFaxClientInboxViewEnum(ds);
				ds.Clear();
				return tEnum;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("getFaxclientInboxView", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}

		public TFaxClientOutboxViewEnum getFaxclientOutboxView(int StatusMask)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "getFaxclientOutboxView", false);
				ClassTrace.TraceInfo("getFaxclientOutboxView", "({0})", StatusMask);
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				// Same user-ID rule as the inbox view: 0 is rejected, and any other ID limits the
				// outbox to the caller's jobs.
				int userid = CalleNex.GetCurrentIpPbxUserID();
				if (userid == 0)
				{
					throw new SArgumentException(SMessageResources.AccessDenied);
				}
				DataSetFaxServer ds = new DataSetFaxServer();
				DMFaxJob dm = new DMFaxJob();
				dm.fillDataSetWithFaxClientOutboxView(ds, userid, StatusMask);
				TFaxClientOutboxViewEnum tEnum = new TFaxClientOutboxViewEnum(ds);
				ds.Clear();
				return tEnum;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("getFaxclientOutboxView", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}

		public TFaxClientArchiveViewEnum getFaxclientArchiveView(int StatusMask)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "getFaxclientArchiveView", false);
				ClassTrace.TraceInfo("getFaxclientArchiveView", "({0})", StatusMask);
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				// Same user-ID rule as the inbox view, applied to the archive.
				int userid = CalleNex.GetCurrentIpPbxUserID();
				if (userid == 0)
				{
					throw new SArgumentException(SMessageResources.AccessDenied);
				}
				DataSetFaxServer ds = new DataSetFaxServer();
				DMFaxJob dm = new DMFaxJob();
				dm.fillDataSetWithFaxClientArchiveView(ds, userid, StatusMask);
				TFaxClientArchiveViewEnum tEnum = new TFaxClientArchiveViewEnum(ds);
				ds.Clear();
				return tEnum;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("getFaxclientArchiveView", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}


		public TFaxPrinterGatewayViewEnum getFaxPrinterGatewayView(int StatusMask, string strGatewayName)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "getFaxPrinterGatewayView", false);
				ClassTrace.TraceInfo("getFaxPrinterGatewayView", "({0},{1})", StatusMask, strGatewayName);
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				DataSetFaxServer ds = new DataSetFaxServer();
				DMFaxJob dm = new DMFaxJob();
				// StatusMask and strGatewayName go to the data manager unchanged; nothing here
				// checks them.
				dm.fillDataSetWithFaxPrinterGatewayView(ds, StatusMask, strGatewayName);
				TFaxPrinterGatewayViewEnum tEnum = new TFaxPrinterGatewayViewEnum(ds);
				ds.Clear();
				return tEnum;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("getFaxPrinterGatewayView", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		#endregion

		#region ControlFunctions
		public void ControlFaxJob(int JobID, uint Action, string Reason)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "ControlFaxJob", false);
				ClassTrace.TraceInfo("ControlFaxJob", "({0},{1},{2}", JobID, Action, Reason);
				CalleNex.AssertCallingPrincipalRole(accessRoles);
				// The uint Action is cast to EFaxJobControlAction without checking that the value
				// is defined in that enum.
				FaxServerManager.ControlFaxJob(JobID, (EFaxJobControlAction)Action, Reason);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("ControlFaxJob", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		#endregion

		#region Journalfunctions
		public TFaxJournalEnum getFaxJournal(DateTime LimitDate, int LimitCount)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "ControlFaxJob", false);
				ClassTrace.Function = "getFaxJournal";
				ClassTrace.TraceInfo("invoked");
				// Journal reads need FaxServerClient or FaxServer; EverybodyRole is not part of
				// this set.
				CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.FaxServerClient, BuildInRoles.FaxServer });
				DataSetFaxServer ds = new DataSetFaxServer();
				DMFaxServer dm = new DMFaxServer();
				dm.fillDataSetWithFaxJournalView(ds, LimitDate, LimitCount);
				TFaxJournalEnum tEnum = new TFaxJournalEnum(ds);
				ds.Clear();
				return tEnum;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("getFaxJournal", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		public void addFaxJournalEntry(TFaxJournalEnum.TFaxJournalEntry tEntry)
		{
			// These calls run before the try, so a failure here is not converted into a fault.
			SDiagnostics.OnCallReceived(ClassTrace, "addFaxJournalEntry", false);
			ClassTrace.Function = "addFaxJournalEntry";
			ClassTrace.TraceInfo("invoked");
			try
			{
				CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.FaxServer }); // Only the Faxserver is allowed to add Journal entries.
				DataSetFaxServer ds = new DataSetFaxServer();
				DMFaxServer dm = new DMFaxServer();
				// The entry is added to a new, empty dataset, so the update writes just this one
				// journal row.
				tEntry.AddToDataSet(ref ds);
				dm.updateDataSetWithFaxJournalView(ds);
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("addFaxJournalEntry", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		public int deleteFaxJournalUpToDate(System.DateTime LimitDateUTC)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "deleteFaxJournalUpToDate", false);
				ClassTrace.Function = "deleteFaxJournalUpToDate";
				ClassTrace.TraceInfo("invoked");
				CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.FaxServer, BuildInRoles.FaxServerClient });
				DMFaxServer dm = new DMFaxServer();
				// Returns the number of entries that DMFaxServer.DeleteJournalUpToDate reports.
				return dm.DeleteJournalUpToDate(LimitDateUTC);

			}
			catch (Exception e)
			{
				ClassTrace.TraceError("deleteFaxJournalUpToDate", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		public int deleteOldestFaxJournalEntries(int Count)
		{
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "deleteFaxJournalUpToDate", false);
				ClassTrace.Function = "deleteOldestFaxJournalEntries";
				ClassTrace.TraceInfo("invoked");
				CalleNex.AssertCallingPrincipalRole(new BuildInRoles[] { BuildInRoles.FaxServerClient, BuildInRoles.FaxServer });
				DataSetFaxServer ds = new DataSetFaxServer();
				DMFaxServer dm = new DMFaxServer();
				// DateTime.MaxValue removes the date limit, so only Count bounds the rows. Which
				// rows come back is decided by fillDataSetWithFaxJournalView.
				dm.fillDataSetWithFaxJournalView(ds, DateTime.MaxValue, Count);
				// Captured before the deletes. If Count is 50 but only 20 rows exist, 20 is
				// returned.
				int deleteCount = ds.FaxJournal.Count;
				// Calling Delete on a row loaded unchanged from the database marks it Deleted
				// instead of removing it from Rows. The loop therefore walks every row, and the
				// update then sends the deletes.
				foreach (DataSetFaxServer.FaxJournalRow row in ds.FaxJournal.Rows)
				{
					row.Delete();
				};
				dm.updateDataSetWithFaxJournalView(ds);
				return deleteCount;
			}
			catch (Exception e)
			{
				ClassTrace.TraceError("deleteOldestFaxJournalEntries", "Failed with {0}", e.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(e));
			}
		}
		#endregion

		#endregion

		#region Helper Functions
		/// <summary>
		/// Prefers live entries, then deleted ones, and returns null when both arrays are empty.
		/// updateEnum uses it only to test whether the enum is empty.
		/// </summary>
		TFaxJobEnum.TFaxJobEntry getFirstEntry(TFaxJobEnum tEnum)
		{
			if (tEnum.FaxJobsEntries.Length != 0)
			{
				return tEnum.FaxJobsEntries[0];
			}
			else if (tEnum.FaxJobsDeletedEntries.Length != 0)
			{
				return tEnum.FaxJobsDeletedEntries[0];
			}
			else
			{
				return null;
			};
		}

		/// <summary>
		/// With autoCreate false, null is returned when no entry is bound to a dataset.
		/// </summary>
		DataSetFaxServer CheckEnumDataSet(TFaxJobEnum tEnum, bool autoCreate)
		{
			DataSetFaxServer ds = null;
			// Deleted entries are checked before live ones; whichever bound entry comes first sets
			// ds, and every later bound entry must match it.
			CheckEnumDataSet(ref ds, tEnum.FaxJobsDeletedEntries);
			CheckEnumDataSet(ref ds, tEnum.FaxJobsEntries);
			if (ds == null && autoCreate)
			{
				return new DataSetFaxServer();
			}
			else
			{
				return ds;
			};
		}


		void CheckEnumDataSet(ref DataSetFaxServer ds, TFaxJobEnum.TFaxJobEntry[] entries)
		{
			foreach (TFaxJobEnum.TFaxJobEntry tEntry in entries)
			{
				// Entries with an empty m_DataRowId are unbound and skipped. The comparison is by
				// reference, so entries bound to two different dataset objects throw
				// SSystemCodeException.
				if (!tEntry.m_DataRowId.Equals(Guid.Empty))
				{
					if (ds == null)
					{
						ds = tEntry.GetBoundDataSet();
					}
					else if (ds != tEntry.GetBoundDataSet())
					{
						throw new SSystemCodeException("Enum contains entries in more than one dataset. UpdateEnum is impossible.");
					};
				};
			};
		}

		/// <summary>
		/// Returns the DataSet, bound to the given RowId. To catch DataRowContainer Exceptions
		/// </summary>
		DataSetFaxServer GetBoundDataSet(Guid rowID)
		{
			// Returns a new dataset in three cases: Guid.Empty, an id that DataRowStore does not
			// hold, or a lookup or cast failure that is swallowed by the catch below.
			if (rowID.Equals(Guid.Empty))
			{
				return new DataSetFaxServer();
			};
			if (DataRowStore.Instance.Contains(rowID))
			{
				try
				{
					return (LanvaNex.Datamanager.DataSetFaxServer)DataRowStore.Instance[rowID].dataRow.Table.DataSet;
				}
				catch { };
			};
			return new DataSetFaxServer();
		}

		#endregion




	}
}
