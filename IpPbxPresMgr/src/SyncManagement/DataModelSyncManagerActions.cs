/*
 * Sends inter-site presence data (rich user statuses and avatar bitmaps) to the other sites over
 * their routing ports, and handles the same data when it arrives from another site. Local status
 * changes go through AddStatus into one shared pending SendIntersiteStatusActionWCF, one entry per
 * entity, and a one-shot timer later puts that batch on the SyncMessageManager queue. Each send
 * action builds its list of target routing ports, skips any that cannot carry presence, are marked
 * unreachable, have no site or have no trunk, and then tries that site's receivers. The receive
 * actions apply the incoming data and then queue a send action that excludes the arrival port and
 * adds the local site GUID to the history, so the data travels on to further sites.
 * ms_LocalStatusInformation is taken and replaced only under ms_Lock, and ms_bSendingInProgress
 * tells the timer to wait while a send is running.
 */
using System;
using System.Collections.Generic;
using System.Net;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.PresMgr.DataContracts;
using IpPbxPresMgr.PresentityManagement;
using System.ServiceModel;
using System.Timers;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using System.ServiceModel.Description;
using System.Diagnostics;
using SWConfigDataSharedLib.Globalization;
using SWConfigDataSharedLib.Tracing;
using System.Linq;
using IpPbxPresMgr.WCFPresenceSyncFacade;
using TGuid = System.Guid;

namespace IpPbxPresMgr.SyncManagement
{
	/// <summary>
	/// Sends one status batch to each eligible routing port; a single static instance also collects
	/// local changes until the batch timer flushes it.
	/// </summary>
	internal class SendIntersiteStatusActionWCF : SyncMessageAction
	{
		/// <summary>
		/// Pending batch of local changes, or null when none is collecting; AddStatus creates it
		/// and the timer handler detaches it, both under ms_Lock.
		/// </summary>
		private static SendIntersiteStatusActionWCF ms_LocalStatusInformation = null;
		private static object ms_Lock = new object();
		/// <summary>
		/// Starting interval in ms of the batch timer; each postponement doubles it, up to 10000.
		/// </summary>
		private static int ms_iStandardIntersiteSyncDelay = 500; //wait time after the last status change before informing else sites
		/// <summary>
		/// ProcessAction sets this for the duration of each trunk send; while it is true, the timer
		/// handler postpones the flush.
		/// </summary>
		private static bool ms_bSendingInProgress = false;

		/// <summary>
		/// Only the pending static instance has this timer; it is disposed and nulled when the
		/// batch is enqueued.
		/// </summary>
		private Timer m_EnqueueTimer;
		private int m_iDistinctPortID;
		private int m_iExcludePortID;
		/// <summary>
		/// Payload that is sent; for the pending batch it is filled from m_lStatus at flush time.
		/// </summary>
		private TRichUserStatus[] m_aStatus;
		/// <summary>
		/// Only set on the pending batch, holding one entry per EntityID.
		/// </summary>
		private Dictionary<EntityID, TRichUserStatus> m_lStatus;
		/// <summary>
		/// Site GUIDs the message has passed through, the local site always last.
		/// </summary>
		private List<TGuid> m_lHistory;

		//Sending an existing Sync Message

		public SendIntersiteStatusActionWCF(TGuid[] aHsitory, int iExcludePortID, TRichUserStatus[] aStatus)
			: base(string.Empty)
		{
			// Forwarding constructor: the port the data arrived on is excluded so it is not sent
			// straight back.
			m_iExcludePortID = iExcludePortID;
			m_aStatus = aStatus;
			// Copies the received path and appends this site; AddStatus passes an empty array, so
			// a local batch carries only the local site GUID.
			m_lHistory = new List<TGuid>(aHsitory);
			m_lHistory.Add(SipRealmList.GetGuidSiteID(PresentitiySiteManager.LocalPresentitySiteManager.iSiteID));
		}

		/// <summary>
		/// Restricts sending to one routing port; m_iExcludePortID stays 0.
		/// </summary>
		public SendIntersiteStatusActionWCF(int iDistinctPortID, TRichUserStatus[] aStatus)
			: base(string.Empty)
		{
			m_iDistinctPortID = iDistinctPortID;
			m_aStatus = aStatus;
			m_lHistory = new List<TGuid>();
			m_lHistory.Add(SipRealmList.GetGuidSiteID(PresentitiySiteManager.LocalPresentitySiteManager.iSiteID));
		}

		/// <summary>
		/// Adds a User status to the send queue
		/// </summary>
		internal static void AddStatus(EntityID id, TRichUserStatus cStatus)
		{
			lock (ms_Lock)
			{
				// The first change after a flush creates the batch and starts its timer; later
				// adds do not restart it, so a change at t=0 and one at t=300 ms both go out when
				// the timer fires at 500 ms.
				if (ms_LocalStatusInformation == null)
				{
					ms_LocalStatusInformation = new SendIntersiteStatusActionWCF(new TGuid[] { }, 0, new TRichUserStatus[] { });
					ms_LocalStatusInformation.m_EnqueueTimer = new Timer();
					ms_LocalStatusInformation.m_EnqueueTimer.Interval = ms_iStandardIntersiteSyncDelay;
					// One-shot timer; the handler either restarts it (postpone) or disposes it
					// (flush).
					ms_LocalStatusInformation.m_EnqueueTimer.AutoReset = false;
					ms_LocalStatusInformation.m_EnqueueTimer.Elapsed += new ElapsedEventHandler(m_EnqueueTimer_Elapsed);
					ms_LocalStatusInformation.m_EnqueueTimer.Start();
					ms_LocalStatusInformation.m_lStatus = new Dictionary<EntityID, TRichUserStatus>(100);
					SyncMessageManager.ClassTrace.TraceInfo("SendIntersiteStatusActionWCF", "First status added for send action");
				}
				// When the same entity changes twice before the flush, only the later status is
				// sent.
				if (!ms_LocalStatusInformation.m_lStatus.ContainsKey(id))
				{
					ms_LocalStatusInformation.m_lStatus.Add(id, cStatus);
				}
				else
				{
					ms_LocalStatusInformation.m_lStatus[id] = cStatus;
				}
			}
		}

		/// <summary>
		/// Timer callback; runs under ms_Lock, so AddStatus cannot add to a batch while it is being
		/// handed over.
		/// </summary>
		internal static void m_EnqueueTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			lock (ms_Lock)
			{
				// Postponement doubles the interval on each firing while a send is running: 500,
				// 1000, 2000, 4000, 8000, then capped at 10000; statuses added meanwhile join the
				// same batch.
				if ((ms_LocalStatusInformation != null) && ms_bSendingInProgress)
				{
					ms_LocalStatusInformation.m_EnqueueTimer.Interval = ms_LocalStatusInformation.m_EnqueueTimer.Interval * 2;
					if (ms_LocalStatusInformation.m_EnqueueTimer.Interval > 10000)
					{
						ms_LocalStatusInformation.m_EnqueueTimer.Interval = 10000;
					}
					// AutoReset is false, so the timer must be started again explicitly.
					ms_LocalStatusInformation.m_EnqueueTimer.Start();
					SyncMessageManager.ClassTrace.TraceInfo("SendIntersiteStatusActionWCF","Delay sending intersite message because another message is in sending process.");
					return;
				}

				if (ms_LocalStatusInformation != null)
				{
					SendIntersiteStatusActionWCF cSendIntersiteStatusAction = ms_LocalStatusInformation;
					// Detaching first means the next AddStatus starts a new batch and timer rather
					// than changing one already queued.
					ms_LocalStatusInformation = null;
					cSendIntersiteStatusAction.m_EnqueueTimer.Dispose();
					cSendIntersiteStatusAction.m_EnqueueTimer = null;
					// Snapshot of the collected statuses, which becomes the payload sent by
					// ProcessAction.
					cSendIntersiteStatusAction.m_aStatus = cSendIntersiteStatusAction.m_lStatus.Values.ToArray();
					SyncMessageManager.ClassTrace.TraceInfo("SendIntersiteStatusActionWCF", "Enqueued with {0} status infromation", cSendIntersiteStatusAction.m_aStatus.Length);
					//and send this message!
					SyncMessageManager.AddAction(cSendIntersiteStatusAction);
				}
			}

		}

		/// <summary>
		/// Process Action
		/// </summary>
		public override void ProcessAction(RetryQueue retryQueue)
		{
			try
			{
				SyncMessageManager.ClassTrace.TraceInfo("SendIntersiteStatusAction", "ProcessAction");
				PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
				// The port list is then narrowed: remove the excluded port, optionally reduce it
				// to the distinct port, then filter per port below.
				List<int> lstRoutingPortID = RoutingManager.GetAllRoutingPortIDs();

				//No Loops !!
				lstRoutingPortID.Remove(m_iExcludePortID);

				//is there a distinct trunk
				if (m_iDistinctPortID != 0)
				{
					//is it configured at all?
					if (lstRoutingPortID.Contains(m_iDistinctPortID))
					{
						//send only at this route
						lstRoutingPortID.Clear();
						// Sends only on the distinct port, provided it exists and is not the
						// excluded port.
						lstRoutingPortID.Add(m_iDistinctPortID);
						SyncMessageManager.ClassTrace.TraceInfo("SendIntersiteStatusAction", "Using distinct trunk {0}", m_iDistinctPortID);
					}
					else
					{
						// The distinct port is unknown or excluded, so the list is empty and
						// nothing is sent.
						lstRoutingPortID.Clear();
						SyncMessageManager.ClassTrace.TraceWarning("SendIntersiteStatusAction", "Distinct trunk {0} is not configured for presence data", m_iDistinctPortID);
					}
				}

				//over all trunk id's
				foreach (int iPortID in lstRoutingPortID)
				{
					//Check if presence is supported by this trunk
					if (!TrunkDeviceManager.IsPresenceActiveOnTrunk(iPortID))
					{
						SyncMessageManager.ClassTrace.TraceInfo(
							"SendIntersiteStatusAction",
							"Trunk with ID {0} can not be used for sending presence data", iPortID);
						continue;
					}

					//Check if port is down
					if (SyncMessageManager.IsPortUgly(iPortID))
					{
						SyncMessageManager.ClassTrace.TraceWarning(
							"SendIntersiteStatusAction",
							"Trunk with ID {0} is currently not usable for sending presence data. (No connection etc. check SIP registration)", iPortID);
						continue;
					}


					//get site ID of the routing port
					int iSiteID = RoutingManager.GetSiteIDByRoutingPortID(iPortID);
					// A site ID of 0 means the port has no site, so it is skipped without a trace.
					if (iSiteID == 0)
					{
						continue;
					}

					//get master and standby address of this routing port id
					string strMaster = cPresenceManager.GetMasterBySiteID(iSiteID);
					string strStandby = cPresenceManager.GetStandbyBySiteID(iSiteID);

					TPresenceConfiguration.TTrunk cTrunk = TrunkDeviceManager.GetTrunkByID(iPortID);
					if (cTrunk == null)
					{
						SyncMessageManager.ClassTrace.TraceError("SendIntersiteStatusAction", "Trunk with ID {0} not found!", iPortID);
						continue;
					}
					// The trunk name is sent along with the history and statuses.
					var strTrunkName = cTrunk.sName;

					// get callback IP address
					var callbackAddresses = MessageReceiver.FromAddresses(
						RoutingManager.GetCallbackAddressByRoutingPortId(cTrunk.iPortID),
						strMaster,
						strStandby);

					// The flag makes the batch timer postpone the next flush while this send is
					// running. If the send throws, the catch below resets it.
					ms_bSendingInProgress = true;

					// When the helper reports that no receiver took the message, lastException is
					// used to classify the failure.
					Exception lastException;
					if (!SendMessageToFirstPossibleReceiver(callbackAddresses, (remote, messageReceiver) =>
						{
							// Called once per receiver tried by the helper; the remaining
							// statements run only after this call returns.
							remote.IntersiteUserStatus2(
								m_lHistory.ToArray(),
								strTrunkName,
								m_aStatus);

							SyncMessageManager.ClassTrace.Trace(
								"SendIntersiteStatusActionWCF",
								"Sent to {0} using {2} done ({1} items)", strMaster, messageReceiver, m_aStatus.Length);

							// A successful send clears the port's unreachable mark.
							SyncMessageManager.RemovePortFromUglyList(iPortID);

							if (PresenceManager.ms_IntersiteNotifiesPerSecond != null)
							{
								PresenceManager.ms_IntersiteNotifiesPerSecond.IncrementBy(m_aStatus.Length);
							}

							// Writes the "restored" event only for hosts that previously got a
							// failure warning from OnHostNotReachable, so each outage produces one
							// warning and one restore entry.
							if (SyncMessageManager.HasIntersitePresenceWarningBeenShown(messageReceiver.Address))
							{
								SyncMessageManager.RemoveHostFromIntersitePresenceWarningList(messageReceiver.Address);

								SEventLog.Log(
									SEventLog.IpPbxService.IpPbxPresMgr,
									EventLogEntryType.Information,
									EventCategoryConfigDataStore.MessageIDs.eINTERSITE_CONNECTION_RESTORED_to_SyncData,
									messageReceiver.Address);
							}
						}, out lastException))
					{
						// Only connection-type failures (see IsUglyPortException) mark the port;
						// later sends skip it while it stays marked.
						if (SyncMessageManager.IsUglyPortException(lastException))
						{
							SyncMessageManager.AddUglyPort(iPortID);
						}
						// Every candidate address of this site is reported, not just the last one
						// tried.
						callbackAddresses.ForEach(x => OnHostNotReachable(x.Address, lastException));
					}

					// Reset after each trunk so the flag covers only the send that is running.
					ms_bSendingInProgress = false;
				}
			}
			//what if the CDS is not available?
			catch (Exception e)
			{
				// Reset here too; otherwise the batch timer would keep postponing after an
				// exception.
				ms_bSendingInProgress = false;
				SyncMessageManager.ClassTrace.TraceWarning("SendIntersiteStatusAction", "Cannot send message to CDS: {0}", e.Message);
				if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
				{
					SyncMessageManager.ClassTrace.TraceException(e);
				}
				// The batch is dropped; later status changes form a new batch.
				return;
			}

		}

		/// <summary>
		/// Writes at most one warning per host until a successful send removes the host from the
		/// warning list; null or empty hosts are ignored.
		/// </summary>
		private static void OnHostNotReachable(string host, Exception lastException)
		{
			if (string.IsNullOrEmpty(host)) return;

			if (!SyncMessageManager.HasIntersitePresenceWarningBeenShown(host))
			{
				SyncMessageManager.AddHostToIntersitePresenceWarningList(host);

				SEventLog.Log(
					SEventLog.IpPbxService.IpPbxPresMgr,
					EventLogEntryType.Warning,
					EventCategoryConfigDataStore.MessageIDs.eINTERSITE_CONNECTION_FAILED_to_SyncData,
					host ?? "",
					lastException.Message);
			}
		}

	}

	/// <summary>
	/// Same port selection as the status send, but with no batching and no sending flag; each
	/// failed trunk writes a warning event.
	/// </summary>
	internal class SendIntersiteBitmapActionWCF : SyncMessageAction
	{
		private int m_iDistinctPortID;			//Send only at this routing port (0 for all routing port id's) (T9)  
		private int m_iExcludePortID;			//Ignore this routing port (For looping prevention receive on port A -> send on port B not port A)
		/// <summary>
		/// Avatar bitmaps sent unchanged to each selected trunk.
		/// </summary>
		private TAvatarBitmap[] aBitmaps;
		private List<TGuid> m_lHistory;
		//Sending an existing Sync Message
		public SendIntersiteBitmapActionWCF(TGuid[] aHsitory, int iExcludePortID, TAvatarBitmap[] aBitmaps)
			: base(string.Empty)
		{
			m_iExcludePortID = iExcludePortID;
			this.aBitmaps = aBitmaps;
			m_lHistory = new List<TGuid>(aHsitory);
			m_lHistory.Add(SipRealmList.GetGuidSiteID(PresentitiySiteManager.LocalPresentitySiteManager.iSiteID));
		}
		/// <summary>
		/// Local send: nothing is excluded and m_iDistinctPortID stays 0, so every routing port is
		/// a candidate.
		/// </summary>
		public SendIntersiteBitmapActionWCF(TAvatarBitmap[] aBitmaps)
			: base(string.Empty)
		{
			this.aBitmaps = aBitmaps;
			m_lHistory = new List<TGuid>();
			m_lHistory.Add(SipRealmList.GetGuidSiteID(PresentitiySiteManager.LocalPresentitySiteManager.iSiteID));
		}

		/// <summary>
		/// Process Action
		/// </summary>
		public override void ProcessAction(RetryQueue retryQueue)
		{
			try
			{
				SyncMessageManager.ClassTrace.TraceInfo("SendIntersiteBitmapActionWCF", "ProcessAction");
				PresenceManager cPresentityManager = PresenceManager.GetPresentitiyManager();
				List<int> lstRoutingPortID = RoutingManager.GetAllRoutingPortIDs();
				// Removes the port the bitmaps arrived on, so they are not sent back.
				lstRoutingPortID.Remove(m_iExcludePortID);


				//is there a distinct trunk
				if (m_iDistinctPortID != 0)
				{
					//is it configured at all?
					if (lstRoutingPortID.Contains(m_iDistinctPortID))
					{
						//send only at this route
						lstRoutingPortID.Clear();
						lstRoutingPortID.Add(m_iDistinctPortID);
						SyncMessageManager.ClassTrace.TraceInfo("SendIntersiteBitmapActionWCF","Using distinct trunk {0}", m_iDistinctPortID);
					}
					else
					{
						lstRoutingPortID.Clear();
						SyncMessageManager.ClassTrace.TraceWarning("SendIntersiteBitmapActionWCF","Distinct trunk {0} is not configured for presence data", m_iDistinctPortID);
					}
				}

				foreach (int iPortID in lstRoutingPortID)
				{
					//Check if presence is supported by this trunk
					if (!TrunkDeviceManager.IsPresenceActiveOnTrunk(iPortID))
					{
						SyncMessageManager.ClassTrace.TraceInfo("SendIntersiteBitmapActionWCF", "Trunk with ID {0} can not be used for sending presence data", iPortID);
						continue;
					}

					//Check if port is down
					if (SyncMessageManager.IsPortUgly(iPortID))
					{
						SyncMessageManager.ClassTrace.TraceWarning("SendIntersiteBitmapActionWCF", "Trunk with ID {0} is currently not usable for sending presence data. (No connection etc. check SIP registration)", iPortID);
						continue;
					}


					//get site ID of the routing port
					int iSiteID = RoutingManager.GetSiteIDByRoutingPortID(iPortID);
					if (iSiteID == 0) continue;

					//get master and standby address of this routing port id
					string strMaster = cPresentityManager.GetMasterBySiteID(iSiteID);
					string strStandby = cPresentityManager.GetStandbyBySiteID(iSiteID);

					TPresenceConfiguration.TTrunk cTrunk = TrunkDeviceManager.GetTrunkByID(iPortID);
					if (cTrunk == null)
					{
						SyncMessageManager.ClassTrace.TraceError("SendIntersiteBitmapActionWCF", "Trunk with ID {0} not found!", iPortID);
						continue;
					}
					var strTrunkName = cTrunk.sName;

					// get callback IP address
					var callbackAddresses = MessageReceiver.FromAddresses(
						RoutingManager.GetCallbackAddressByRoutingPortId(cTrunk.iPortID),
						strMaster,
						strStandby);

					Exception lastException;
					// The lambda's second argument is the receiver object, used in the trace.
					if (!SendMessageToFirstPossibleReceiver(callbackAddresses, (remote, remoteAddress) =>
						{
							remote.IntersiteAvatarBitmaps(
								m_lHistory.ToArray(),
								strTrunkName,
								aBitmaps);
							SyncMessageManager.ClassTrace.Trace(
								"SendIntersiteBitmapActionWCF",
								"Sent to {0} done ({1} items)", remoteAddress, aBitmaps.Length);
							SyncMessageManager.RemovePortFromUglyList(iPortID);

						}, out lastException))
					{
						if (SyncMessageManager.IsUglyPortException(lastException))
						{
							SyncMessageManager.AddUglyPort(iPortID);
						}
						// Unlike the status path, this logs on every failure, naming master and
						// standby together.
						SEventLog.Log(
							SEventLog.IpPbxService.IpPbxPresMgr,
							EventLogEntryType.Warning,
							EventCategoryConfigDataStore.MessageIDs.eINTERSITE_CONNECTION_FAILED_to_SyncData,
							strMaster + "/" + strStandby, lastException.Message);
					}
				}
			}
			//what if the CDS is not available?
			catch (Exception e)
			{
				// Any fault, including a failed lookup, ends the action and drops the bitmaps.
				SyncMessageManager.ClassTrace.TraceWarning("SendIntersiteBitmapActionWCF", "Cannot send message to CDS: {0}", e.Message);
				if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
				{
					SyncMessageManager.ClassTrace.TraceException(e);
				}
				return;
			}

		}

	}


	/// <summary>
	/// Sync action for status updates received from other site
	/// </summary>
	internal class ReceiveIntersiteStatusAction : SyncMessageAction
	{
		/// <summary>
		/// Routing port the statuses arrived on; it becomes the excluded port when they are
		/// forwarded.
		/// </summary>
		private int m_iPortID;
		private TRichUserStatus[] m_aStatus;

		/// <summary>
		/// Path the message took so far; passed to the forward action, which appends the local
		/// site.
		/// </summary>
		private TGuid[] m_aHistory;
		/// <summary>
		/// Address to compare with the stored callback address of m_iPortID; null skips that check.
		/// </summary>
		private readonly IPAddress _callbackAddress;

		/// <summary>
		/// Accepts plain statuses and converts them to rich ones before they are applied and
		/// forwarded.
		/// </summary>
		public ReceiveIntersiteStatusAction(TGuid[] aHistory, int iPortID, TUserStatus[] aStatus, IPAddress callbackAddress)
			: base(string.Empty)
		{
			m_iPortID = iPortID;
			m_aStatus = TRichUserStatus.FromUserStatusArray(aStatus);
			m_aHistory = aHistory;
			_callbackAddress = callbackAddress;
		}

		public ReceiveIntersiteStatusAction(TGuid[] aHistory, int iPortID, TRichUserStatus[] aStatus, IPAddress callbackAddress)
			: base(string.Empty)
		{
			m_iPortID = iPortID;
			m_aStatus = aStatus;
			m_aHistory = aHistory;
			_callbackAddress = callbackAddress;
		}

		/// <summary>
		/// Process Action
		/// </summary>
		public override void ProcessAction(RetryQueue retryQueue)
		{
			try
			{
				SyncMessageManager.ClassTrace.TraceInfo("ReceiveIntersiteStatusAction", "ProcessAction");
				PresenceManager cPresenceManager = PresenceManager.GetPresentitiyManager();
				List<TRichUserStatus> lSendList = new List<TRichUserStatus>(m_aStatus.Length);
				// The try sits inside the loop, so one status without a presentity context does
				// not stop the rest.
				foreach (TRichUserStatus cStatus in m_aStatus)
				{
					try
					{
						// An ArgumentException from the lookup or the set is traced as a missing
						// context, and that status is not applied.
						if (cPresenceManager.GetPresentityContext(cStatus.gSiteID, cStatus.iUserID).SetExternalUserStateSync(cStatus))
							lSendList.Add(cStatus);
					}
					catch (ArgumentException ex)
					{
						SyncMessageManager.ClassTrace.TraceWarning("ReceiveIntersiteStatusAction",
							"No presentity context found for received status information. {0},{1}", cStatus.gSiteID, cStatus.iUserID);
						if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
						{
							SyncMessageManager.ClassTrace.TraceException(ex);
						}
					}
				}
	      
				// update callback IP address for routing port id
				if (_callbackAddress != null)
				{
					// Compares the stored string with the address text case-insensitively; an
					// update action is queued only when no address is stored or it differs.
					var currentAddress = RoutingManager.GetCallbackAddressByRoutingPortId(m_iPortID);
					if (string.IsNullOrEmpty(currentAddress) || 
						!currentAddress.Equals(_callbackAddress.ToString(), StringComparison.OrdinalIgnoreCase))
					{
						SyncMessageManager.AddAction(new UpdateCallbackAddressInInCDSAction(m_iPortID, _callbackAddress));
					}
				}

				//forward received status infromation
				SyncMessageManager.AddAction(new SendIntersiteStatusActionWCF(m_aHistory, m_iPortID, m_aStatus));
			}
			catch (Exception e)
			{
				// A failure here also skips forwarding, because the forward is queued at the end
				// of the try.
				SyncMessageManager.ClassTrace.TraceWarning("ReceiveIntersiteStatusAction", "Failed with {0}", e.Message);
				if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
				{
					SyncMessageManager.ClassTrace.TraceException(e);
				}
			}

		}

	}

	/// <summary>
	/// Sync action for avatar bitmap updates received from other site
	/// </summary>
	internal class ReceiveIntersiteBitmapAction : SyncMessageAction
	{
		/// <summary>
		/// Arrival port, passed to the configuration store and excluded when forwarding.
		/// </summary>
		private int m_iPortID;
		private TAvatarBitmap[] bitmaps;

		private TGuid[] m_aHistory;

		public ReceiveIntersiteBitmapAction(TGuid[] aHistory, int iPortID, TAvatarBitmap[] bitmaps)
			: base(string.Empty)
		{
			m_iPortID = iPortID;
			this.bitmaps = bitmaps;
			m_aHistory = aHistory;
		}

		/// <summary>
		/// Process Action
		/// </summary>
		public override void ProcessAction(RetryQueue retryQueue)
		{
			try
			{
				SyncMessageManager.ClassTrace.TraceInfo("ReceiveIntersiteBitmapAction", "ProcessAction");
				var cPresenceManager = PresenceManager.GetPresentitiyManager();
				// The facade is disposed after the single call; if the call throws, the catch
				// below runs and the bitmaps are not forwarded.
				using (var cWCF = ConnectionFactory.GetPresencePresMgrFacadeFromCDS())
					cWCF.ReceiveAvatarBitmapsMessage(m_iPortID, bitmaps);
				//forward received avatar bitmaps
				SyncMessageManager.AddAction(new SendIntersiteBitmapActionWCF(m_aHistory, m_iPortID, bitmaps));
			}
			catch (Exception e)
			{
				SyncMessageManager.ClassTrace.TraceWarning("ReceiveIntersiteStatusAction", "Failed with {0}", e.Message);
				if (SyncMessageManager.ClassTrace.TraceSwitch.TraceVerbose)
				{
					SyncMessageManager.ClassTrace.TraceException(e);
				}
			}
		}
	}
}
