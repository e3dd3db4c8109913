using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.ServiceModel;
using SWConfigDataSharedLib.Tracing;
using SWConfigDataSharedLib.Exceptions;

using LanvaNex.Datamanager;
using LanvaNex.Factories;

using RenviLix.Transport;
using RenviLix.Security;
using RenviLix.Transport.InternalNumbers;
using RenviLix.ChangeManagement.Detection;
using RenviLix.ChangeManagement;
using RenviLix.Server.SyncManager;
using RenviLix.WebServices.WCFUtils;

namespace RenviLix.WebServices {
	/// <summary>
	/// WebService zur Behandlung von Anfragen bezogen auf interne Rufnummern
	/// </summary>
	/// <version name="Barcelona">
	/// </version>
	/// <version name="CPE">
	/// </version>
	/// <version name="Diamant">
	/// WS-03.00.00.00: Es wurden Hilfsmethoden aufgeteilt und in eigene Klassen aufgenommen
	/// </version>
	[ServiceBehavior(
		IncludeExceptionDetailInFaults = true,
		ConcurrencyMode = ConcurrencyMode.Multiple,
		InstanceContextMode = InstanceContextMode.Single,
		MaxItemsInObjectGraph = int.MaxValue
	)
	]
	public class CInternalNumberEnumImpl : WebServices.Interfaces.IInternalNumberEnum {
		/// <summary>
		/// One instance serves every call and calls run concurrently (InstanceContextMode.Single,
		/// ConcurrencyMode.Multiple), so per-call state must stay in locals; the fields here are
		/// only the role lists, which are never changed.
		/// </summary>
		private static STraceInfo ClassTrace = new STraceInfo(TraceModules.WSDataServiceTrace, typeof(CInternalNumberEnumImpl));

		#region Helpers
		/// <summary>accessRoles stores the accessrights for functions which access the InternalNumber List.</summary>
		private static BuildInRoles[] accessRoles = new BuildInRoles[] { BuildInRoles.Administrator, BuildInRoles.WebInterface };

		/// <summary>writeRoles stores the accessrights for functions which write data to the internal number list.</summary>
		private static BuildInRoles[] writeRoles = new BuildInRoles[] { BuildInRoles.WebInterface, BuildInRoles.SelfservicePortal };

		/// <summary>
		/// Returns the first entry of the TEnum.
		/// </summary>
		/// <param name="tEnum">The TEnum whose first entry should be returned</param>
		/// <returns>The first entry or null</returns>
		/// <version name="Diamant">
		/// Diamant AB-02.00.00.00: Von TInternalNumberEnum.CheckEnumDataSet hierher verschoben da es aus TInternalNumberEnum kein "first entry" gibt
		/// </version>
		private TInternalNumberEnum.TInternalNumberEntry getFirstEntry(TInternalNumberEnum tEnum) {
			// Deleted entries are looked at first. The result only tells whether the enum holds
			// any entry at all; callers compare it with null.
			if (tEnum.InternalNumbersDeletedEntries.Length > 0) {
				return tEnum.InternalNumbersDeletedEntries[0];
			}
			if (tEnum.InternalNumbersEntries.Length > 0) {
				return tEnum.InternalNumbersEntries[0];
			}
			return null;
		}

		/// <summary>
		/// Checks whether all entries of the Array are from a common (same) Dataset
		/// </summary>
		/// <param name="tEnum"></param>
		/// <param name="autoCreate"></param>
		/// <returns></returns>
		/// <version name="Diamant">
		/// Diamant AB-02.00.00.00: Von TInternalNumberEnum.CheckEnumDataSet hierher verschoben um gewisse Daten nicht aus den CPE extrathieren zu müssen
		/// </version>
		private DataSetInternalNumbers CheckEnumDataSet(TInternalNumberEnum tEnum, bool autoCreate){
			DataSetInternalNumbers ds = null;
			// Both arrays feed the same ds, so a live entry and a deleted entry bound to different
			// datasets are rejected as well.
			CheckEnumDataSet(ref ds, tEnum.InternalNumbersEntries);
			CheckEnumDataSet(ref ds, tEnum.InternalNumbersDeletedEntries);

			// If no entry is bound to a dataset (all are new), ds stays null; autoCreate then
			// supplies an empty dataset for the new rows.
			if ((ds == null) && (autoCreate)) {
				return new DataSetInternalNumbers();
			}
			else {
				return ds;
			}
		}

		/// <summary>
		/// Überprüft, ob die übergebenen Entries des (DeletedEntries) Array, in einem gemeinsamen DataSet beruhen.
		/// Falls bereits ein DataSet gespeichert ist und der Wert im Array von diesem DataSet abweicht, wird eine
		/// SSystemCodeException geworfen.
		/// </summary>
		/// <param version="Diamant" />
		private void CheckEnumDataSet(ref DataSetInternalNumbers ds, TInternalNumberEnum.TInternalNumberEntry[] entries) {
			foreach (TInternalNumberEnum.TInternalNumberEntry i in entries) {
				System.Diagnostics.Debug.Assert(i != null);
				// An entry whose m_DataRowId is Guid.Empty is not bound to a stored row and does
				// not take part in the check.
				if (!(i.m_DataRowId.Equals(Guid.Empty))) {
					if (ds == null) {
						ds = i.GetBoundDataSet();
					}
					else {
						// This compares references: two datasets with equal content still count as
						// different and cause the exception.
						if (!(ds == i.GetBoundDataSet()))
							throw new SSystemCodeException("Enum contains entries in more than one dataset. UpdateEnum is impossible.");
					}
				}
			}
		}
		#endregion Helpers



		#region Helpers (Validierung von InternalNumbers, Neu mit Resources, WEBPUB-1464)
		/// <summary>
		/// Checks the license, if the input InternalNumber can be passed.
		/// </summary>
		/// <param name="entry"></param>
		/// <param name="added"></param>
		/// <exception cref="SArgumentException">Wird geworfen, falls die Lizenz(en) keine weitere interne Nummer erlauben</exception>
		private static void ValidateInternalNumber(TInternalNumberEnum.TInternalNumberEntry entry, ref int added) {
			SMessageResources? message;
			// added is passed by ref so the broker can count numbers it already approved in the
			// same batch. With three new entries in one enum, the third is checked against the
			// limit with the first two already counted, not against the stored state alone.
			if (!RenviLix.Server.Licensing.CloudLicenseBroker.Get().CanCreateInternalNumber(entry.m_UserID, entry.m_Number, ref added, out message)) {
				// If the broker refuses without giving a message, the generic licence-limit
				// message is used.
				throw new SArgumentException(message ?? SMessageResources.CloudLicenseLimitExceeded);
			}
		}

		/// <summary>
		/// Checks the license, if the input InternalNumber can be passed.
		/// </summary>
		/// <param name="entry"></param>
		/// <exception cref="SArgumentException"></exception>
		private static void ValidateInternalNumber(TInternalNumberEnum.TInternalNumberEntry entry) {
			// A single entry is checked with a count of zero, so nothing from an earlier call
			// carries over.
			int added = 0;
			ValidateInternalNumber(entry, ref added);
		}
		#endregion


		#region Helpers
		/// <summary>
		/// Intentionally empty; a successful call only proves the service is reachable.
		/// </summary>
		public void Ping() {
		}
		#endregion
		public string[] GetSupportedClientVersions() {
            SDiagnostics.OnCallReceived(ClassTrace, nameof(GetSupportedClientVersions));
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
			try {
				return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.AdminClient);
			}

			catch (Exception ex) {
				ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", ex.Message);
				// Every public operation wraps any failure in FaultException<TException> so the
				// client gets a typed fault instead of a raw service exception.
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}


		/// <summary>
		/// Returns the ID of the user which is used to execute this call. The user is determined on the basis of the username
		/// found in the incoming message headers.
		/// </summary>
		/// <exception cref="SDataAccessException"><para>
		/// Thrown if no user with given username could be found in database.
		/// </para><para>
		/// Thrown if more than one user with given username could be found in database. This indicates a corrupt database.
		/// </para></exception>
		#region Helpers
		public int GetCurrentUserID()
		{
			SDiagnostics.OnCallReceived(ClassTrace, nameof(GetCurrentUserID));
			ClassTrace.TraceInfo("GetCurrentUserID", "()");
			try {
				// Only callers with the IpPbxUser role get an ID; otherwise the role assertion
				// throws and a fault is returned.
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.IpPbxUser);
				return CalleNex.GetCurrentIpPbxUserID();
			}
			catch (Exception ex) {
				ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", ex.Message);
				ClassTrace.TraceException(ex, true);

				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}
		#endregion
		/// <summary>
		/// Returns the ID of the user which is used to execute this call. The user is determined on the basis of the username
		/// found in the incoming message headers.
		/// </summary>
		/// <exception cref="SDataAccessException"><para>
		/// Thrown if no user with given username could be found in database.
		/// </para><para>
		/// Thrown if more than one user with given username could be found in database. This indicates a corrupt database.
		/// </para></exception>
		public int GetCurrentUserName(out string UserName)
		{
			SDiagnostics.OnCallReceived(ClassTrace, nameof(GetCurrentUserName));
            ClassTrace.TraceInfo("GetCurrentUserName", "()");
			try {
				CalleNex.AssertCallingPrincipalRole(BuildInRoles.IpPbxUser);
				int ret = CalleNex.GetCurrentIpPbxUserID();
				UserName = CalleNex.GetCurrentIpPbxUserName();
				return ret;
			}
			catch (Exception ex) {
				ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", ex.Message);
				ClassTrace.TraceException(ex, true);

				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		#region Helpers
		/// <summary>
		/// This operation checks whether the supplied client version is among the ones which are
		/// supported by the server. This is part of a mandatory protocol between server and client.
		/// </summary>
		/// <exception cref="SSecurityAccessException">Thrown if the supplied client version is not supported by the server.</exception>
		#endregion
		public void CheckVersion() {
			SDiagnostics.OnCallReceived(ClassTrace, nameof(CheckVersion));
			ClassTrace.TraceInfo("CheckVersion", "()");
			try {
				// The version the client sent in the server context must be a key of the supported
				// AdminClient versions; anything else ends in a WrongClientVersion fault.
				if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.AdminClient).ContainsKey(IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.ClientVersion))
					throw new SConfigDataException(SMessageResources.WrongClientVersion, new object[] { WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.AdminClient), IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.ClientVersion });
			}
			catch (Exception ex) {
				ClassTrace.TraceError("CheckVersion", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		#region Helpers
		/// <summary>
		/// Checks if the user has a role.
		/// </summary>
		/// <param name="role">Role to be checked</param>
		/// <returns>
		/// True if the user has the specified role.
		/// False if the choosen role is not in the users role collection (SSecurityAccessException)
		/// </returns>
		#endregion
		public bool HasRole(LanvaNex.Datamanager.BuildInRoles role) {
			try {
				try {
					SDiagnostics.OnCallReceived(ClassTrace, nameof(HasRole));

					// The inner catch turns only a missing role into false; any other failure
					// still leaves as a fault through the outer catch.
					CalleNex.AssertCallingPrincipalRole(role);
					return true;
				}
				catch (SSecurityAccessException) {
					return false;
				}
			}
			catch (Exception ex) {
				ClassTrace.TraceError("HasRole", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

        public string[] GetPossibleIpPbxUserNames()
        {
            try
            {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(GetPossibleIpPbxUserNames));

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
                SDiagnostics.OnCallReceived(ClassTrace, nameof(GetServerRequestTimeOut));

                return WebServices.WCFUtils.SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }

		public void Clear(Guid RowId) {
			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(Clear));
				// Drops the dataset kept for this row ID in the shared DataRowStore, so later
				// calls can no longer resolve entries bound to it.
				DataRowStore.Instance.RemoveDataSet(RowId);
			}
			catch (Exception ex) {
				ClassTrace.TraceError("Clear", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		#region TInternalNumber

		public TOrderBy[] getOrderByList() {
			ClassTrace.Function = "getOrderByList";
			ClassTrace.TraceVerbose("Invoked");
			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(getOrderByList));

				CalleNex.AssertCallingPrincipalRole(accessRoles);

				// The empty dataset is only used for its table schema to build the list of
				// sortable columns; no data is loaded.
				DataSetInternalNumbers ds = new DataSetInternalNumbers();
				return TOrderBy.CreateTransportOrderByList(OrderByFactory.generateCompleteOrderByList(ds.InternalNumbers));
			}
			catch (Exception ex) {
				ClassTrace.TraceError("getOrderByList", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}//getOrderByList

		#region getters
		/// <summary>
		/// Liefert die Liste der InternalNumbers im transportierbaren Format zurück.
		/// Dieses Liste kann von der Telefonanlage für Partnererkennung verwendet werden wobei die einzelnen Listeneinträge
		/// auch verändert und wieder an die ipPBX zurückgeliefert werden können.
		/// </summary>
		/// <param name="orderByList">Legt die Sortierung der InternalNumbers fest, ein schon angelegte Liste der ORderBy Klasse.
		/// </param>
		/// <returns>gibt eine InternalNumbersTransport-Klasse zurück welche die transportierbare Daten</returns>
		public TInternalNumberEnum getEnum(TOrderBy[] orderByList) {
			ClassTrace.Function = "getEnum";
			ClassTrace.TraceInfo("invoked");

			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(getEnum));
				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMInternalNumbers dm = new DMInternalNumbers();
				DataSetInternalNumbers ds = new DataSetInternalNumbers();
				dm.fillDataSet(ref ds, TOrderBy.FromTransportOrderByList(orderByList), DMInternalNumbers.embeddedSubTables);
				return new TInternalNumberEnum(ds);
			}
			catch (Exception ex) {
				ClassTrace.TraceError("getEnum", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		/// <summary>
		/// Liefert ein InternalNumberEnum welches alle mit der gesuchten UserId übereinstimmenden InternalNumbers enthält.
		/// </summary>
		/// <param name="UserID">Die Id des Users dessen Nummern gesucht werden.</param>
		/// <param name="orderByList">Legt die Sortierung der InternalNumbers fest, ein schon angelegte Liste der ORderBy Klasse.
		/// </param>
		/// <returns>gibt eine InternalNumberEnum-Klasse zurück welche die transportierbaren Daten enthält</returns>
		public TInternalNumberEnum getEnumByUserID(Int32 UserID, TOrderBy[] orderByList) {
			ClassTrace.Function = "getEnumByUserID";
			ClassTrace.TraceInfo("invoked");

			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(getEnumByUserID));

				// Callers may read their own numbers without a read role; reading another user's
				// numbers requires one of accessRoles.
				if (UserID != CalleNex.GetCurrentIpPbxUserID())
					CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMInternalNumbers dm = new DMInternalNumbers();
				DataSetInternalNumbers ds = new DataSetInternalNumbers();
				dm.fillDataSetByUserID(ref ds, TOrderBy.FromTransportOrderByList(orderByList), UserID, DMInternalNumbers.embeddedSubTables);
				return new TInternalNumberEnum(ds);
			}
			catch (Exception ex) {
				ClassTrace.TraceError("getEnumByUserID", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		/// <summary>
		/// Liefert ein InternalNumberEnum welches alle mit der gesuchten GroupID übereinstimmenden InternalNumbers enthält.
		/// </summary>
		/// <param name="GroupID">Die Id der Gruppe deren InternalNumbers gesucht werden.</param>
		/// <param name="orderByList">Legt die Sortierung der InternalNumbers fest, ein schon angelegte Liste der ORderBy Klasse.
		/// </param>
		/// <returns>gibt eine InternalNumberEnum-Klasse zurück welche die transportierbaren Daten enthält</returns>
		public TInternalNumberEnum getEnumByGroupID(Int32 GroupID, TOrderBy[] orderByList) {
			ClassTrace.Function = "getEnumByGroupID";
			ClassTrace.TraceInfo("invoked");

			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(getEnumByGroupID));

				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMInternalNumbers dm = new DMInternalNumbers();
				DataSetInternalNumbers ds = new DataSetInternalNumbers();
				dm.fillDataSetByGroupID(ref ds, TOrderBy.FromTransportOrderByList(orderByList), GroupID, DMInternalNumbers.embeddedSubTables);
				return new TInternalNumberEnum(ds);
			}
			catch (Exception ex) {
				ClassTrace.TraceError("getEnumByGroupID", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		/// <summary>
		/// Liefert ein InternalNumberEnum welches alle mit der angegebenen Rufnummer übereinstimmenden 
		/// InternalNumbers enthält.
		/// </summary>
		/// <param name="Number">Rufnummer, deren Daten ermittelt werden sollen.</param>
		/// <param name="orderByList">Legt die Sortierung der InternalNumbers fest, ein schon angelegte Liste der ORderBy Klasse.
		/// </param>
		/// <returns>gibt eine InternalNumberEnum-Klasse zurück welche die transportierbaren Daten enthält</returns>
		public TInternalNumberEnum getEnumByNumber(string Number, TOrderBy[] orderByList) {
			ClassTrace.Function = "getEnumByNumber";
			ClassTrace.TraceInfo("invoked");

			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(getEnumByNumber));
				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMInternalNumbers dm = new DMInternalNumbers();
				DataSetInternalNumbers ds = new DataSetInternalNumbers();
				dm.fillDataSetByNumber(ref ds, TOrderBy.FromTransportOrderByList(orderByList), Number, DMInternalNumbers.embeddedSubTables);
				return new TInternalNumberEnum(ds);
                
			}
			catch (Exception ex) {
				ClassTrace.TraceError("getEnumByNumber", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		/// <summary>
		/// Liefert ein InternalNumberEnum welches den InternalNumber mit der angegebenen ID enthält.
		/// </summary>
		/// <param name="InternalNumberID">Rufnummern Id, deren Daten ermittelt werden sollen.</param>
		/// <returns>gibt eine InternalNumberEnum-Klasse zurück welche die transportierbaren Daten des InternalNumber enthält</returns>
		public TInternalNumberEnum getEnumByID(int InternalNumberID) {
			ClassTrace.Function = "getEnumByID";
			ClassTrace.TraceInfo("invoked");

			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(getEnumByID));

				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DataSetInternalNumbers ds = new DataSetInternalNumbers();
				DMInternalNumbers dm = new DMInternalNumbers();
				dm.fillDataSetByID(ref ds, InternalNumberID, DMInternalNumbers.embeddedSubTables);
				return new TInternalNumberEnum(ds);
			}
			catch (Exception ex) {
				ClassTrace.TraceError("getEnumByID", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}
		#endregion

		#region updaters
		public bool CheckInternalNumber(string InternalNumber) {
			ClassTrace.Function = "CheckInternalNumber";
			ClassTrace.TraceInfo("invoked");

			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(CheckInternalNumber));

				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMInternalNumbers dm = new DMInternalNumbers();
				bool required;
				// Only the availability result is returned; whether a number is required at all is
				// discarded here.
				return dm.CheckInternalNumber(InternalNumber, out required);
			}
			catch (Exception ex) {
				ClassTrace.TraceError("CheckInternalNumber", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		public string GetNextInternalNumber(string InternalNumber) {
			ClassTrace.Function = "GetNextInternalNumber";
			ClassTrace.TraceInfo("invoked");

			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(GetNextInternalNumber));

				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMInternalNumbers dm = new DMInternalNumbers();
				bool required;

				string retval = InternalNumber;
				// The loop keeps increasing the number while it is taken. When the check fails
				// with required false, no following number can be used and the call fails instead
				// of looping.
				while (!dm.CheckInternalNumber(retval, out required)) {
					if (!required) {
						throw new SArgumentException("No following number is usable as an internal number");
					}
					else {
						try {
							// The number is treated as a long, so "100" taken gives "101". Leading
							// zeros are lost, "007" becomes "8", and text with non-digits ends in
							// "Invalid InternalNumber".
							retval = string.Format("{0}", long.Parse(retval) + 1);
						}
						catch (Exception ex) {
							throw new SArgumentException("Invalid InternalNumber", ex);
						}
					}
				}
				return retval;
			}
			catch (Exception ex) {
				ClassTrace.TraceError("GetNextInternalNumber", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		public ICollection<IpPbx.Configuration.Model.Info.InternalCollisionInfo> GetCollisionInfosForInternalNumber(string internalNumber)
		{
			// The trace name differs from the diagnostics name used below; search for both when
			// following this call in the logs.
			ClassTrace.TraceInfo(nameof(GetCollisionInfosForInternalNumber), "( Default: {0})", internalNumber);
			try
			{
				SDiagnostics.OnCallReceived(ClassTrace, "GetCollidingInternalNumbers");
				return IpPbx.Configuration.Controller.Adapter.InternalNumberDataAdapter.GetCollidingInternalNumbers(
				new IpPbx.Configuration.Controller.Adapter.InternalNumberDataAdapter().GetInternalNumberMap(),
				internalNumber,
				IpPbx.Configuration.Controller.Adapter.InternalNumberDataAdapter.UniqueInternalSourceTable.Internals,
				0)
				.Select(x => new IpPbx.Configuration.Model.Info.InternalCollisionInfo()
				{
					Number = x.Number,
					NumberType = x.SourceTable.ToString(),
				})
				.ToList();
			}
			catch (Exception ex)
			{
				ClassTrace.TraceError(nameof(GetCollisionInfosForInternalNumber), "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}

		/// <summary>
		/// Speichert einen einzelnen Eintrag oder liest ihn neu ein.
		/// </summary>
		/// <param name="entry">Der zu speichernde bzw. neu einzulesende Eintrag.</param>
		/// <param name="validateAndSave">true: Eintrag prüfen und speichern, false: Eintrag neu einlesen.</param>
		public void updateEntry(ref TInternalNumberEnum.TInternalNumberEntry entry, bool validateAndSave) {
			ClassTrace.Function = "updateEntry";
			ClassTrace.TraceVerbose("Invoked");
			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(updateEntry));
				// Saving needs a write role, while rereading only needs a read role.
				if (validateAndSave) {
					CalleNex.AssertCallingPrincipalRole(writeRoles);
				}
				else {
					CalleNex.AssertCallingPrincipalRole(accessRoles);
				}

				DMInternalNumbers dm = new DMInternalNumbers();
				DataSetInternalNumbers ds;
				if (validateAndSave) {
					// The change detector is created from the row obtained with false, before the
					// parameterless GetBoundDataRow call. Keep this order so the detector sees the
					// state before that call.
					DataSetInternalNumbers.InternalNumbersRow row = entry.GetBoundDataRow(false);
					InternalNumberEnumChangeDetector changeDetecter = new InternalNumberEnumChangeDetector(row, entry);
					row = entry.GetBoundDataRow();
					// The licence is checked before anything is written, so a refused number never
					// reaches the database.
					ValidateInternalNumber(entry);
					ds = entry.GetBoundDataSet();
					int result = 0;
					// A deleted row no longer exists after the update, so the entry is replaced by
					// an empty one and no change detection runs on it.
					if (row.RowState == DataRowState.Deleted) {
						result = dm.updateDataSet(ds);
						entry = new TInternalNumberEnum.TInternalNumberEntry();
					}
					else {
						result = dm.updateDataSet(ds);
						changeDetecter.DetectChanges(row);
						entry.Init(row);
					}

					// Phonebook, synchronisation and reload notifications are sent only when the
					// update changed at least one row.
					if (result > 0) {
						RenviLix.Server.PhonebookManager.PhonebookManager.SetDirty();
						SyncManager.EnqueueSendUpdateMessage();
						if (changeDetecter.IsPhonebookReloadRequired) {
							UserNotifyQueue.NotifyPhonebookReload();
						}
					}
				}
				else {
					try {
						ds = entry.GetBoundDataSet();
					}
					catch {
						ds = new DataSetInternalNumbers();
					}
					// The entry is refilled from the database by its ID, dropping any unsaved
					// changes the client made.
					entry.Init(dm.selectSingleEntry(entry.m_InternalNumberID));
				}
			}
			catch (Exception ex) {
				ClassTrace.TraceError("updateEntry", "Failed with {0}", ex.Message);
				ClassTrace.TraceExceptionStackTraceOnVerbose(ClassTrace.TraceSwitch.Level, ex);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}//updateEntry


		/// <summary>
		/// Aktualisiert die in TEnum enthaltenen InternalNumbers Werte.
		/// </summary>
		/// <param name="tEnum">die Informationen, die aktualisiert werden sollen.</param>
		public void updateEnum(ref TInternalNumberEnum tEnum) {
			ClassTrace.Function = "updateEnum";
			ClassTrace.TraceInfo("invoked");
			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(updateEnum));
				CalleNex.AssertCallingPrincipalRole(writeRoles);

				DMInternalNumbers dm = new DMInternalNumbers();
				// An enum with neither live nor deleted entries does nothing: no write and no
				// notifications.
				if (getFirstEntry(tEnum) != null) {
					// Throws if the entries are bound to more than one dataset, because a single
					// updateDataSet call can only save one.
					DataSetInternalNumbers ds = CheckEnumDataSet(tEnum, true);

					InternalNumberEnumChangeDetector changeDetecter = new InternalNumberEnumChangeDetector(ds, tEnum);
					int added = 0;
					// Only live entries are checked against the licence; deleted entries need no
					// check. The shared added counter makes the limit apply to the whole batch.
					foreach (TInternalNumberEnum.TInternalNumberEntry entry in tEnum.InternalNumbersEntries) {
						ValidateInternalNumber(entry, ref added);
					}
					// The client's values are copied into ds before saving, so ds holds the
					// pending changes that the detector compares below.
					tEnum.UpdateDataSet(ref ds);
					int result = dm.updateDataSet(ds);
					// changeDetecter should stick even after SetDirty so that LifecycleROPs will pick up any issues it found.
					changeDetecter.DetectChanges(ds);
					// Seems like the SetDirty in updateDataSet was not enough so start from scratch.
					tEnum = new TInternalNumberEnum(ds);

					if (result > 0) {
						RenviLix.Server.PhonebookManager.PhonebookManager.SetDirty();
						SyncManager.EnqueueSendUpdateMessage();
                        if (changeDetecter.IsPhonebookReloadRequired)
                        {
                            UserNotifyQueue.NotifyPhonebookReload();
                        }
					}
				}
			}

			catch (Exception ex) {
				ClassTrace.TraceError("updateEnum", "Failed with {0}", ex.Message);
				ClassTrace.TraceExceptionStackTraceOnVerbose(ClassTrace.TraceSwitch.Level, ex);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}//updateEnum

		/// <summary>
		/// Liest die InternalNumbers der in TEnum enthaltenen InternalNumbers Eintäge neu ein und schreibt sie in TEnum.
		/// </summary>
		/// <param name="tEnum">Transportklasse welche die neu einzulesenden Daten, sowie sein Datenobjekt enthält.</param>
		public void reloadEnum(ref TInternalNumberEnum tEnum) {
			ClassTrace.Function = "reloadEnum";
			ClassTrace.TraceInfo("invoked");
			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(reloadEnum));

				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMInternalNumbers dm = new DMInternalNumbers();
				DataSetInternalNumbers ds = new DataSetInternalNumbers();

				// All entries are reloaded into one dataset by ID; an enum without live entries
				// comes back empty, and deleted entries are not reloaded.
				foreach (TInternalNumberEnum.TInternalNumberEntry entry in tEnum.InternalNumbersEntries) {
					dm.fillDataSetByID(ref ds, entry.m_InternalNumberID, DMInternalNumbers.embeddedSubTables);
				}
				tEnum = new TInternalNumberEnum(ds);
			}

			catch (Exception ex) {
				ClassTrace.TraceError("reloadEnum", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}

		}//reloadEnum

		/// <summary>Liefert gewünschte Wertelisten zurück</summary>
		/// <param name="ValueLists">Bitmaske der abzurufenden Wertelisten</param>
		/// <returns>Array der abgerufenen Wertelisten</returns>
		public TValueList[] getValueLists(uint ValueLists) {
			ClassTrace.Function = "getValueLists";
			ClassTrace.TraceInfo("invoked");

			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(getValueLists));

				CalleNex.AssertCallingPrincipalRole(accessRoles);

				DMInternalNumbers dm = new DMInternalNumbers();
				// The uint is taken as a bitmask of DMInternalNumbers.ValueLists flags, so several
				// lists can be requested in one call.
				return TValueList.GetTransport(dm.getValueLists((DMInternalNumbers.ValueLists)ValueLists));
			}
			catch (Exception ex) {
				ClassTrace.TraceError("getValueLists", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}//getValueLists
		#endregion

		#region create/add
		/// <summary>
		///TEntry wird dem TEnum hinzugefügt.
		/// </summary>
		/// <param name="tEntry">Der neue Eintrag; wird nach dem Speichern aktualisiert.</param>
		public void addInternalNumberEntry(ref TInternalNumberEnum.TInternalNumberEntry tEntry) {
			ClassTrace.Function = "addInternalNumberEntry";
			ClassTrace.TraceInfo("invoked");

			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(addInternalNumberEntry));
				CalleNex.AssertCallingPrincipalRole(writeRoles);

				DMInternalNumbers dm = new DMInternalNumbers();
				DataSetInternalNumbers ds = new DataSetInternalNumbers();


				// The entry goes into a fresh dataset, so after the save its row is always
				// Rows[0].
				tEntry.AddToDataSet(ref ds);
				// The licence is checked after the row is built but before it is saved; a refusal
				// leaves the database untouched.
				ValidateInternalNumber(tEntry);
				dm.updateDataSet(ds);

				// The entry is refilled from the saved row so the client receives values set
				// during the save, such as the new ID.
				tEntry.Init((DataSetInternalNumbers.InternalNumbersRow)ds.InternalNumbers.Rows[0]);

				// Change handling for a new number runs only after a successful save.
				InternalNumberEnumChangeDetector.OnCreateNumber((DataSetInternalNumbers.InternalNumbersRow)ds.InternalNumbers.Rows[0]);
			}
			catch (Exception ex) {
				ClassTrace.TraceError("addInternalNumberEntry", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}
		#endregion

		#region delete
		/// <summary>
		/// TEntry wird aus dem TEnum entfernt.
		/// </summary>
		/// <param name="InternalNumberID">Die Id des zu löschenden Eintrags.</param>
		public void deleteInternalNumberEntry(int InternalNumberID) {
			ClassTrace.Function = "deleteInternalNumberEntry";
			ClassTrace.TraceInfo("invoked");

			try {
				SDiagnostics.OnCallReceived(ClassTrace, nameof(deleteInternalNumberEntry));

				CalleNex.AssertCallingPrincipalRole(writeRoles);

				DMInternalNumbers dm = new DMInternalNumbers();
				DataSetInternalNumbers ds = new DataSetInternalNumbers();

				// The row and all its child data are loaded first so the configuration captured
				// below is complete.
				DataSetInternalNumbers.InternalNumbersRow internalNumberRow = dm.selectSingleEntry(ref ds, InternalNumberID, true);
				dm.fillDataSetWithChildData(ref ds, internalNumberRow, DMInternalNumbers.SubtableNames.All);

				// The configuration has to be read before Delete, because the current values of a
				// deleted DataRow can no longer be accessed.
				var internalNumberConfigBeforeDelete = InternalNumberEnumChangeDetector.GetConfig(internalNumberRow);

				internalNumberRow.Delete();
				dm.updateDataSet(ds);

				// Delete handling runs only after the save has succeeded, using the configuration
				// captured before the delete.
				InternalNumberEnumChangeDetector.OnDeleteNumber(internalNumberConfigBeforeDelete);
			}
			catch (Exception ex) {
				ClassTrace.TraceError("deleteInternalNumberEntry", "Failed with {0}", ex.Message);
				throw new FaultException<TException>(SSoapException.CreateTException(ex));
			}
		}
		#endregion
		#endregion

		#region TValidPortBundle
        public TValidPortBundleEnum GetValidPortBundlesForPublicNumber(string number) {
            ClassTrace.Function = "GetValidPortBundlesForPublicNumber";
            ClassTrace.TraceVerbose("Invoked");
            try {
                SDiagnostics.OnCallReceived(ClassTrace, nameof(GetValidPortBundlesForPublicNumber));
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMInternalNumbers dm = new DMInternalNumbers();
                DataSetInternalNumbers ds = new DataSetInternalNumbers();
                // Only the valid port bundles for the given public number are loaded; the internal
                // number table stays empty.
                dm.fillDataSetWithValidPortBundles(ref ds, number);
                return new TValidPortBundleEnum(ds);
                
            }
            catch (Exception ex) {
                ClassTrace.TraceError("GetValidPortBundlesForPublicNumber", "Failed with {0}", ex.Message);
                throw new FaultException<TException>(SSoapException.CreateTException(ex));
            }
        }//GetValidPortBundlesForPublicNumber
		#endregion

	}//CInternalNumberEnumImpl
}//namespace WebServices
