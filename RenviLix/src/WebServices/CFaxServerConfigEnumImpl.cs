/*
 * Serves fax server configuration, channel status and license counts to WCF clients through one
 * shared service object that many calls use at once. Most public methods follow the same path:
 * record the call with WCFUtils diagnostics, check the caller's role with CalleNex, do the work
 * through the DMFaxServer data mapper, FaxServerManager or a license source, and turn any
 * exception into a FaultException carrying a TException. The write methods, updateEntry and
 * updateEnum, run in a fixed order: check the channel license, take the dataset the entries are
 * bound to, set up a change detector on the old state, build the notify list, write through
 * updateDataSetServerSettings, queue the notifications and only then detect changes. The static
 * ClassTrace and accessRoles fields are the only state kept by the class, and every call shares
 * them.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;

using RenviLix.ChangeManagement.Detection;
using RenviLix.Transport.FaxServerConfig;
using RenviLix.Transport;
using RenviLix.Security;
using RenviLix.Server;
using RenviLix.Server.Licensing;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Exceptions;
using SWConfigDataSharedLib.Tracing;

using IpPbxSrvRCW;

/// <summary>
///     Implements I<class>FaxServerConfigEnum</class> Interface.
/// </summary>

namespace RenviLix.WebServices
{
    /// <summary>
    /// Single instance mode with Multiple concurrency means one object serves every client at the
    /// same time, so there is no per-session state. Anything kept in fields, such as the static
    /// ClassTrace, is shared across threads. MaxItemsInObjectGraph set to int.MaxValue lets large
    /// configuration enums serialize. IncludeExceptionDetailInFaults sends exception detail along
    /// with the faults that the methods below throw.
    /// </summary>
    [ServiceBehavior (ConcurrencyMode = ConcurrencyMode.Multiple, InstanceContextMode = InstanceContextMode.Single, MaxItemsInObjectGraph = int.MaxValue, IncludeExceptionDetailInFaults = true)]
    public class CFaxServerConfigEnumImpl: Interfaces.IFaxServerConfigEnum
    {
        /// <summary>
        /// Does nothing, checks no role and traces nothing, so the call succeeds whenever it
        /// reaches the service.
        /// </summary>
        public void Ping ()
        {
        }

        /// <summary>
        /// Needs no role. It returns the version strings that WSConfig lists for the ServerClient
        /// client type.
        /// </summary>
        public string[] GetSupportedClientVersions()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetSupportedClientVersions");
            ClassTrace.TraceInfo("GetSupportedClientVersions", "()");
            try {
                // The only step that can fail here is the WSConfig lookup, and its exception is
                // turned into a fault by the catch below.
                return WSConfig.GetSupportedClientVersionsStrings(WSConfig.ClientType.ServerClient);
            } catch (Exception ex) {
                ClassTrace.TraceError("GetSupportedClientVersions", "Failed with {0}", ex.Message);
                // SSoapException.CreateTException turns the exception into a TException that can
                // be serialized, so the client gets a typed FaultException<TException> instead of
                // an untyped fault. The methods below wrap their errors in the same way.
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the IP PBX user ID of the calling principal. Only callers holding
        /// PrivilegeFaxServerTerminal get past the assert.
        /// </summary>
        public int GetCurrentUserID()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserID");
            ClassTrace.TraceInfo("GetCurrentUserID", "()");

            try {
                // If the caller lacks the role, the assert throws before any user lookup happens.
                // That exception takes the same catch path as any other failure and reaches the
                // client as a fault.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.PrivilegeFaxServerTerminal);

                return CalleNex.GetCurrentIpPbxUserID ();
            } catch (Exception ex) {
                ClassTrace.TraceError("GetCurrentUserID", "Failed with {0}", ex.Message);
                // Besides the one-line error message, this also writes the full exception to the
                // trace, which GetSupportedClientVersions does not do.
                ClassTrace.TraceException(ex, true);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        //--<GetCurrentUserName>----------------------------------------------
        /// <summary>Same as GetCurrentUserID but also returns current user name</summary>
        public int GetCurrentUserName(
            out string UserName)
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetCurrentUserName");
            ClassTrace.TraceInfo("GetCurrentUserName", "()");

            try {
                // Uses the same terminal role check as GetCurrentUserID, so both methods accept
                // the same callers.
                CalleNex.AssertCallingPrincipalRole(BuildInRoles.PrivilegeFaxServerTerminal);

                // The ID and the name come from two separate CalleNex calls made one after the
                // other, both for the current principal.
                int currentID = CalleNex.GetCurrentIpPbxUserID ();
                UserName = CalleNex.GetCurrentIpPbxUserName ();
                return currentID;
            } catch (Exception ex) {
                ClassTrace.TraceError("GetCurrentUserName", "Failed with {0}", ex.Message);
                ClassTrace.TraceException(ex, true);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        //--<CheckVersion>--------------------------------------------------
        public void CheckVersion(
        )
        {
            // Has no role check. It only compares the version the client sent against a list of
            // supported versions.
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "CheckVersion");
            ClassTrace.TraceInfo("CheckVersion", "()");
            try {
                // The version comes from the current server context of the call. It is checked
                // against the keys of the supported-version map for the PhoneClient type, which is
                // a different client type from the one GetSupportedClientVersions reports.
                if (!WSConfig.GetSupportedClientVersions(WSConfig.ClientType.PhoneClient).ContainsKey(IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.ClientVersion)) {
                    // The exception carries both the supported-version string and the version the
                    // client sent. It is caught at once by the catch below and goes back to the
                    // client as a fault, so CheckVersion either returns normally or faults.
                    throw new SConfigDataException(SMessageResources.WrongClientVersion, WSConfig.GetSupportedClientVersionsString(WSConfig.ClientType.PhoneClient), IpPbxCDSSharedServiceLib.Services.WCFUtils.SServerContext.Current.ClientVersion);
                }
            } catch (Exception ex) {
                ClassTrace.TraceError("CheckVersion", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Turns the role assert into a yes/no answer. A caller without the role gets false instead
        /// of a fault, and any other error still becomes a fault.
        /// </summary>
        public bool HasRole(BuildInRoles role)
        {
            try {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "HasRole");
                // If the assert returns without throwing, the caller holds the role, so the method
                // returns true.
                CalleNex.AssertCallingPrincipalRole(role);
                return true;
            } catch (SSecurityAccessException) {
                // SSecurityAccessException is taken as the normal "role missing" outcome, so
                // nothing is traced for it.
                return false;
            } catch (Exception ex) {
                ClassTrace.TraceError("HasRole", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Has no role check. It returns whatever CalleNex reports as the possible IP PBX user
        /// names for the current call.
        /// </summary>
        public string[] GetPossibleIpPbxUserNames ()
        {
            try {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetPossibleIpPbxUserNames");

                return CalleNex.GetCurrentPossibleIpPbxUserNames ();
            } catch (Exception ex) {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Has no role check. It hands the trace object to WCFUtils.SCommon, which supplies the
        /// timeout value.
        /// </summary>
        public TimeSpan GetServerRequestTimeOut()
        {
            try
            {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetServerRequestTimeOut");

                return WCFUtils.SCommon.GetServerRequestTimeOut(ClassTrace);
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetServerRequestTimeOut", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Has no role check. It takes the Guid of a stored data set and removes that set from the
        /// shared DataRowStore.
        /// </summary>
        public void Clear(
            Guid RowId
            )
        {
            try {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "Clear");

                // DataRowStore.Instance is a single store shared by the whole process, so the
                // removal affects every later lookup under this RowId, whichever call made it.
                DataRowStore.Instance.RemoveDataSet (RowId);
            } catch (Exception ex) {
                ClassTrace.TraceError("GetPossibleIpPbxUserNames", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        //--<getOrderByList>-----------------------------------------------------
        /// <summary>
        /// Delivers TOrderBy list.
        /// </summary>
        public TOrderBy[] getOrderByList()
        {
            try {
                // ClassTrace is static and shared, so this sets the function name on an object
                // that every concurrent call also uses. The one-argument trace calls that follow
                // give no function name of their own.
                ClassTrace.Function = "getOrderByList";
                ClassTrace.TraceVerbose("Invoked");
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "getOrderByList");

                // accessRoles is the broad read-level role set declared at the end of the class.
                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The DataSetFaxServer is new and never filled from the database. The factory
                // therefore gets an empty FaxServerConfig table and builds the full order-by list
                // from the table's definition. The result is then converted to the transport
                // TOrderBy form.
                return TOrderBy.CreateTransportOrderByList(LanvaNex.Factories.OrderByFactory.generateCompleteOrderByList(new DataSetFaxServer().FaxServerConfig));
            } catch (Exception ex) {
                ClassTrace.TraceError("getOrderByList", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        //--<updateEntry>-----------------------------------------------------

        /// <summary>Configures one server. If the given entry is unknown, an ArgumentException will be thrown.</summary>
        /// <param name="entry">Contains new settings and will afterwards contain all current settings</param>
        /// <param name="validateAndSave">if true, the given settings are validated, written to database and sent to the server.
        /// if false the current server settings are returned.</param>
        public void updateEntry(ref TFaxServerConfigEnum.TFaxServerConfigEntry entry, bool validateAndSave)
        {
            // Has two modes. With validateAndSave true it writes the entry's settings and then
            // reloads them into the entry. With false it only reloads the current settings into
            // the entry. Because entry is passed by ref, the caller sees the refreshed entry.
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "updateEntry");
            try {
                ClassTrace.Function = "updateEntry";
                ClassTrace.TraceVerbose("Invoked");

                // if not save, then every server role can view the settings
                BuildInRoles[] neededRoles = { BuildInRoles.PrivilegeFaxServerManager, BuildInRoles.PrivilegeFaxServerConfig };
                // Saving checks the manager/config roles, while viewing checks the wider
                // accessRoles list. So a caller with only, for example, PrivilegeFaxServerViewOnly
                // can read but not write.
                if (validateAndSave) {
                    CalleNex.AssertCallingPrincipalRole(neededRoles);
                } else {
                    CalleNex.AssertCallingPrincipalRole(accessRoles);
                }

                // get current settings
                DataSetFaxServer ds;
                // One data mapper instance does both the subtable refresh and the final write for
                // this call.
                DMFaxServer dmFaxServer = new DMFaxServer();

                if (validateAndSave) {
                    // The license check runs before the dataset is touched. If the channel changes
                    // would go past the license limit, an SArgumentException
                    // (ReachedCurrentLicLimit) stops the call and nothing is written.
                    ValidateFaxChannelLicense(entry.m_TFaxChannelEnum);

                    // get dataset
                    ds = entry.GetBoundDataSet();

                    // Initialize the change detector with the existing ds (before update)
                    var changeDetector = new FaxServerConfigEnumChangeDetector(ds.FaxServerConfig[0], entry);

                    // refresh possibly 'old' subtables
                    dmFaxServer.fillDataSetWithServerSettings(ref ds, DMFaxServer.embeddedSubTables);

                    // update tenum to return correct Faulttolerant settings (#31057)
                    entry.Init(ds.FaxServerConfig[0]);

                    // check if FaxServer Service needs to be restarted
                    // return eventlogs
                    var eventlogs = dmFaxServer.GetFaxServerNotifyList(ds);

                    // This is true only when the caller holds PrivilegeFaxServerGlobalConfig. It
                    // is passed to updateDataSetServerSettings, in line with the rule that only
                    // global admins deal with password settings.
                    bool includePWs = CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.PrivilegeFaxServerGlobalConfig.ToString());

                    // update dataset with new entry
                    dmFaxServer.updateDataSetServerSettings(ds, includePWs); // throws argumentException

                    // Notifications are queued only after updateDataSetServerSettings returned
                    // without throwing, so a rejected update sends none. The notify list itself
                    // was built from the dataset before the write. Change detection comes last,
                    // comparing the saved row against the state the detector captured before the
                    // update.
                    FaxServerManager.AddFaxServerNotify(eventlogs);

                    //Detect changes
                    changeDetector.DetectChanges(ds.FaxServerConfig[0]);
                } else {
                    // refresh complete dataset
                    try {
                        // In read mode the entry need not be bound to a dataset. Any exception
                        // from GetBoundDataSet falls back to a new empty DataSetFaxServer, which
                        // is then filled from the server settings. If the database holds no server
                        // config row, the [0] index that follows throws and the caller gets a
                        // fault.
                        ds = entry.GetBoundDataSet();
                    } catch {
                        ds = new DataSetFaxServer();
                    }

                    // refresh possibly 'old' subtables
                    dmFaxServer.fillDataSetWithServerSettings(ref ds, DMFaxServer.embeddedSubTables);

                    // update tenum to return correct Faulttolerant settings (#31057)
                    entry.Init(ds.FaxServerConfig[0]);

                }
            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                // SArgumentException covers validation failures, such as the license limit or the
                // argument check in updateDataSetServerSettings. It is traced only as a warning,
                // but the client gets the same kind of fault as for any other error.
                ClassTrace.TraceWarning("updateEntry", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("updateEntry", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
            // This line is reached only on success, because every catch above rethrows.
            ClassTrace.TraceVerbose("Done");
        }

        //--<updateEnum>-----------------------------------------------------

        /// <summary>Configures one or more server and saves them to database. Is there are entries, the enum contains also values like the assigned database RowID.</summary>
        /// <param name="tEnum">Contains new settings and will afterwards contain all current settings</param>
        public void updateEnum(ref TFaxServerConfigEnum tEnum)
        {
            // Saves a whole enum of server entries, including entries marked as deleted, in one
            // dataset update. Afterwards it replaces the caller's enum with one rebuilt from the
            // saved data.
            try {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "updateEnum");

                ClassTrace.Function = "updateEnum";
                ClassTrace.TraceInfo("invoked");

                BuildInRoles[] neededRoles = { BuildInRoles.PrivilegeFaxServerManager, BuildInRoles.PrivilegeFaxServerConfig };
                // Writing requires the same manager/config role set as the save path of
                // updateEntry.
                CalleNex.AssertCallingPrincipalRole(neededRoles);

                DMFaxServer dmFaxServer = new DMFaxServer();

                // getFirstEntry returns a deleted entry first, otherwise the first live one. If
                // both arrays are empty it returns null and nothing below runs, so the caller's
                // enum comes back untouched.
                TFaxServerConfigEnum.TFaxServerConfigEntry entry = getFirstEntry(tEnum);
                if (entry != null) {
                    // Only the channel list of the entry chosen by getFirstEntry is checked
                    // against the license.
                    ValidateFaxChannelLicense(entry.m_TFaxChannelEnum);

                    // get dataset
                    DataSetFaxServer configDataSet = CheckEnumDataSet(tEnum, true);

                    // Initialize the change detector with the existing ds (before update)
                    FaxServerConfigEnumChangeDetector changeDetector = null;

                    // The detector is created only when the dataset already holds server rows.
                    // Example: if every entry has an empty m_DataRowId, CheckEnumDataSet returns a
                    // new empty dataset, Count is 0 and no detector exists. That is why the call
                    // at the end uses ?. on it.
                    if (configDataSet.FaxServerConfig.Count > 0) changeDetector = new FaxServerConfigEnumChangeDetector(configDataSet, tEnum);

                    // Copies the enum's live and deleted entries into the dataset by ref. The
                    // notify list and the write below therefore both see the pending changes.
                    tEnum.UpdateDataSet(ref configDataSet);

                    // check if FaxServer Service needs to be restarted
                    List<DMFaxServer.FaxServerNotify> eventlogs = dmFaxServer.GetFaxServerNotifyList(configDataSet);

                    // As in updateEntry, only PrivilegeFaxServerGlobalConfig holders get true
                    // here.
                    bool includePWs = CalleNex.GetCurrentPrincipal().IsInRole(BuildInRoles.PrivilegeFaxServerGlobalConfig.ToString());

                    // update dataset with new entry
                    dmFaxServer.updateDataSetServerSettings(configDataSet, includePWs); // throws argumentException

                    // Notifications are queued only after a successful write. Next, tEnum is
                    // rebuilt from configDataSet, so the caller's ref receives the values stored
                    // by the database, such as the assigned RowID noted in the summary. Change
                    // detection then runs only if a detector was created.
                    FaxServerManager.AddFaxServerNotify(eventlogs);

                    // refresh tEnum to get newly inserted locations
                    tEnum = new TFaxServerConfigEnum(configDataSet);

                    //Detect changes
                    changeDetector?.DetectChanges(configDataSet);
                }
            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("updateEnum", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("updateEnum", "Failed with {0}", ex.Message);
                // Besides the one-line error, this also writes the full exception at verbose
                // level.
                ClassTrace.TraceExceptionVerbose(ex, true);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        //--<reloadEnum>-----------------------------------------------------


        /// <summary>
        /// reloads all or a selection of fax server settings without submitting changes.
        /// </summary>
        public void reloadEnum(ref TFaxServerConfigEnum tEnum)
        {
            // Ignores whatever the caller's enum holds. It always reads every server with the
            // embeddedSubTables set and replaces tEnum with the result, so any unsaved client
            // edits in it are dropped.
            try {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "reloadEnum");
                ClassTrace.Function = "reloadEnum";
                ClassTrace.TraceInfo("invoked");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMFaxServer dmFaxServer = new DMFaxServer();

                DataSetFaxServer ds = new DataSetFaxServer();
                // A new dataset is used, so no rows from an earlier call can get mixed into the
                // reload.
                dmFaxServer.fillDataSetWithServerSettings(ref ds, DMFaxServer.embeddedSubTables);

                // update enum with (new) dataset to get correct skey values etc.
                tEnum = new TFaxServerConfigEnum(ds);

                // overwrite ChannelEntry's Status Attributes
                foreach (TFaxServerConfigEnum.TFaxServerConfigEntry entry in tEnum.FaxServerConfigEntries) {
                    // Stored channel rows do not hold the live channel state, so each channel's
                    // status fields are overwritten with the live values kept by FaxServerManager.
                    foreach (TFaxChannelEnum.TFaxChannelEntry channelEntry in entry.m_TFaxChannelEnum.FaxChannelsEntries) {
                        TFaxChannelStatusEnum.TFaxChannelStatusEntry statusEntry = FaxServerManager.GetFaxChannelStatus(channelEntry.m_ChannelID);
                        // A channel that FaxServerManager does not report (null) keeps the status
                        // values read from the database.
                        if (statusEntry != null) {
                            channelEntry.m_StatusString = statusEntry.m_StatusString;
                            channelEntry.m_Status = statusEntry.m_Status;
                        }
                    }
                }
            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("reloadEnum", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("reloadEnum", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        //--<getValueLists>-------------------------------------------------

        /// <summary>returns requested valuelist in transport format</summary>  
        public TValueList[] getValueLists(uint ValueLists)
        {
            try {
                ClassTrace.Function = "getValueLists";
                ClassTrace.TraceInfo("invoked");
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "getValueLists");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The uint is cast straight to the DMFaxServer.ValueLists enum type, so the mapper
                // decides which lists a given number selects. TValueList.GetTransport then
                // converts them to the transport array.
                return TValueList.GetTransport(new DMFaxServer().getValueLists((DMFaxServer.ValueLists)ValueLists));
            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("getValueLists", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("getValueLists", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Returns an enum which contains all Configured Servers including their Notification settings. Common user can only read; only global admins can see any password config</summary>
        public TFaxServerConfigEnum GetEnum(bool IncludeChannels, bool IncludePrinters)
        {
            // The public overload always asks for an enum built for update. GetEnumNotForUpdate is
            // the same call with false, and the TFaxServerConfigEnum constructor is what reads the
            // flag.
            return GetEnum(IncludeChannels, IncludePrinters, true);
        }

        /// <summary>
        /// This is the shared worker for both public GetEnum variants. It reads the server settings
        /// with only the chosen subtables, builds the transport enum and overlays the live channel
        /// status.
        /// </summary>
        private TFaxServerConfigEnum GetEnum(bool IncludeChannels, bool IncludePrinters, bool ForUpdate)
        {
            try {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetEnum");
                ClassTrace.TraceInfo("GetEnum", "{0},{1}, forUpdate: {2}", IncludeChannels, IncludePrinters, ForUpdate);

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMFaxServer dmFaxServer = new DMFaxServer();
                DataSetFaxServer dataSetFaxServer = new DataSetFaxServer();

                // Starts from None, so both flags false reads only the server config rows.
                // Example: IncludeChannels true and IncludePrinters false gives just
                // subFaxChannels, and the printer count traced below is 0.
                DMFaxServer.SubtableNames subtables = DMFaxServer.SubtableNames.None;
                if (IncludeChannels) subtables |= DMFaxServer.SubtableNames.subFaxChannels;
                if (IncludePrinters) subtables |= DMFaxServer.SubtableNames.subFaxPrinters;

                dmFaxServer.fillDataSetWithServerSettings(ref dataSetFaxServer, subtables);

                // The channel and printer tables exist in the typed dataset even when they were
                // not filled, so these counts can read 0 without failing.
                ClassTrace.TraceInfo("GetEnum", "Found {0} Server Config", dataSetFaxServer.FaxServerConfig.Rows.Count);
                ClassTrace.TraceInfo("GetEnum", "Found {0} Channels", dataSetFaxServer.FaxChannels.Rows.Count);
                ClassTrace.TraceInfo("GetEnum", "Found {0} Printers", dataSetFaxServer.FaxPrinters.Rows.Count);

                TFaxServerConfigEnum returnEnum = new TFaxServerConfigEnum(dataSetFaxServer, ForUpdate);

                // overwrite ChannelEntry's Status Attributes
                foreach (TFaxServerConfigEnum.TFaxServerConfigEntry entry in returnEnum.FaxServerConfigEntries) {
                    foreach (TFaxChannelEnum.TFaxChannelEntry channelEntry in entry.m_TFaxChannelEnum.FaxChannelsEntries) {
                        TFaxChannelStatusEnum.TFaxChannelStatusEntry statusEntry = FaxServerManager.GetFaxChannelStatus(channelEntry.m_ChannelID);
                        if (statusEntry != null) {
                            channelEntry.m_StatusString = statusEntry.m_StatusString;
                            channelEntry.m_Status = statusEntry.m_Status;
                        }
                    }
                }

                return returnEnum;
            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("GetEnum", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("GetEnum", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>Returns an enum which contains all Configured Servers including their Notification settings. Common user can only read; only global admins can see any password config</summary>
        public TFaxServerConfigEnum GetEnumNotForUpdate(bool IncludeChannels, bool IncludePrinters)
        {
            return GetEnum(IncludeChannels, IncludePrinters, false);
        }

        /// <summary>
        /// Has no role check, trace or fault wrapping. The result is whatever the
        /// TFaxChannelStatusEnum constructor puts into a new instance.
        /// </summary>
        public TFaxChannelStatusEnum GetFaxChannelStatusEnum()
        {
            return new TFaxChannelStatusEnum();
        }

        //--<GetServerInformation>-----------------------------------------------------
        /// <summary>
        /// Delivers a structure with configured address of business server, job server and fax hardware server
        /// </summary>
        public TFaxServerInfo GetServerInfo()
        {
            try {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetServerInfo");
                ClassTrace.Function = "GetServerInfo";
                ClassTrace.TraceInfo("invoked");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // The structure comes as it is from FaxServerManager. This method adds only the
                // role check and error handling.
                return FaxServerManager.GetServerInfo();
            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("GetServerInfo", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("GetServerInfo", "Failed with: {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        //--<GetServerStatus>-----------------------------------------------------
        /// <summary>
        /// Delivers an up to date status message of fax server.
        /// </summary>
        public string GetServerStatusString()
        {
            try {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetServerStatusString");
                ClassTrace.Function = "GetServerStatusString";
                ClassTrace.TraceInfo("invoked");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                // Returns the status string FaxServerManager holds at the moment of the call,
                // after the read-level role check.
                return FaxServerManager.ServerStatusString;
            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("GetServerStatusString", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("GetServerStatusString", "Failed with: {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        //--<getFaxChannelStatusEntry>-----------------------------------------------------
        /// <summary>
        /// Delivers an up to date information of a special faxchannel
        /// </summary>
        public TFaxChannelStatusEnum.TFaxChannelStatusEntry getFaxChannelStatusEntry(int ChannelID)
        {
            // Has no role check. It returns the live status of one channel from FaxServerManager.
            try {
                ClassTrace.Function = "getFaxChannelStatusEntry";
                ClassTrace.TraceInfo("invoked");
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "getFaxChannelStatusEntry");

                TFaxChannelStatusEnum.TFaxChannelStatusEntry statusEntry = FaxServerManager.GetFaxChannelStatus(ChannelID);

                if (statusEntry != null) {
                    // A non-null entry is returned at once. Only an unknown channel ID goes on to
                    // the throw below.
                    return statusEntry; // leave, on success
                }

                // Notexisting Channel
                throw new SWConfigDataSharedLib.Exceptions.SArgumentException(SMessageResources.ItemDoesNotExist, new object[] { });
            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("getFaxChannelStatusEntry", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("getFaxChannelStatusEntry", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        //--<setFaxChannelStatusEntry>-----------------------------------------------------
        /// <summary>
        /// Sets an defined status of a special faxchannel. If the given entry is of unknown ID, an GetFaultException will be thrown.
        /// </summary>
        public void setFaxChannelStatusEntry(int ChannelID, TFaxChannelStatusEnum.TFaxChannelStatusEntry entry)
        {
            try {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "setFaxChannelStatusEntry");
                ClassTrace.Function = "setFaxChannelStatusEntry";
                ClassTrace.TraceInfo("invoked");

                // Setting a channel status requires the global config or public folders roles, not
                // the manager/config roles that the update methods use.
                BuildInRoles[] neededRoles = { BuildInRoles.PrivilegeFaxServerGlobalConfig, BuildInRoles.PrivilegeFaxServerPublicFolders };
                CalleNex.AssertCallingPrincipalRole(neededRoles);

                DataSetFaxServer ds = new DataSetFaxServer();
                DMFaxServer dmFaxServer = new DMFaxServer();

                // FaxServerManager alone decides how an unknown ChannelID is handled. An exception
                // it throws comes back as a fault.
                FaxServerManager.SetFaxChannelStatus(ChannelID, entry);

            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("setFaxChannelStatusEntry", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("setFaxChannelStatusEntry", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        //--<FillFeatureList>----------------------------------------------------

        public string FillFeatureList(int UserID, ref TFeature[] Features)
        {
            // Marks each feature in the caller's array as enabled and/or licensed for one user and
            // returns the text listing the features LicenseManager reported as invalid.
            try {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "FillFeatureList");
                // This is the return value when UserID is 0.
                string InvalidFeatures = "";

                // Every feature starts disabled, so a feature comes back enabled only if
                // LicenseManager turns it on.
                for (int i = 0; i < Features.Length; i++) {
                    Features[i].Enabled = false;
                }

                // The indexer writes below compile only because TFeature is a reference type, so
                // the dictionary holds the same objects as the caller's array and changes made
                // through it reach the caller. A Guid that appears twice in Features makes Add
                // throw, and the call ends as a fault.
                Dictionary<Guid, TFeature> dicFeatures = new Dictionary<Guid, TFeature>();

                foreach (TFeature feature in Features) {
                    dicFeatures.Add(feature.Feature, feature);
                }

                // UserID 0 means no user is checked, so every feature stays disabled and
                // InvalidFeatures stays empty.
                if (UserID != 0) {
                    // InvalidFeatures is assigned both through the out parameter and from the
                    // return value. The return value is assigned last, so it is the one the method
                    // returns.
                    InvalidFeatures = LicenseManager.FillFeatureList(UserID, ref dicFeatures, out InvalidFeatures);
                } else {
                    foreach (Guid key in dicFeatures.Keys) {
                        dicFeatures[key].Enabled = false;
                    }
                }
                // The Licensed flag is copied from the global LicensedFeatureList whatever the
                // UserID. Example: a Guid missing from that list makes the indexer throw
                // KeyNotFoundException, and the whole call faults.
                foreach (Guid key in dicFeatures.Keys) {
                    dicFeatures[key].Licensed = LicenseManager.LicensedFeatureList[key].Licensed;
                }
                return InvalidFeatures;

            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("FillFeatureList", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("FillFeatureList", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Reads the fax forwarding table view into a new dataset and wraps it in the transport
        /// enum, after the read-level role check.
        /// </summary>
        public TFaxFwdTableViewEnum GetFaxFwdTableView()
        {
            try {
                ClassTrace.Function = "GetFaxFwdTableView";
                ClassTrace.TraceVerbose("Invoked");
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "FillFeatureList");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DMFaxServer dmFaxServer = new DMFaxServer();
                DataSetFaxServer dataSetFaxServer = new DataSetFaxServer();

                // This fills the given dataset object in place; unlike
                // fillDataSetWithServerSettings, no ref is passed.
                dmFaxServer.fillDataSetWithFwdTableView(dataSetFaxServer);

                return new TFaxFwdTableViewEnum(dataSetFaxServer);
            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("GetFaxFwdTableView", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("GetFaxFwdTableView", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        /// <summary>
        /// Returns the total license count of fax x and fax-o-mail users.
        /// Expired licenses are ignored.
        /// </summary>
        public int GetTotalLicenses(
            out uint EffectiveTotalFaxUsers,
            out uint EffectiveTotalFaxChannels)
        {
            // Asks the IP PBX server for its license summary and returns the effective fax user
            // and channel totals through the out parameters. The integer result of the PBX call is
            // returned unchanged.
            try {
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetTotalLicenses");
                ClassTrace.TraceInfo("GetTotalLicenses", "()");

                // Both out parameters are assigned before anything can throw, as C# requires them
                // to be assigned on every normal return.
                EffectiveTotalFaxUsers = 0;
                EffectiveTotalFaxChannels = 0;
                // Manager, view-only and terminal callers may read license totals, while
                // public-folders callers, who are in accessRoles, may not.
                CalleNex.AssertCallingPrincipalRole(
                    BuildInRoles.PrivilegeFaxServerManager,
                    BuildInRoles.PrivilegeFaxServerViewOnly,
                    BuildInRoles.PrivilegeFaxServerTerminal);
                
                // SClLicense connects to the PBX server address from the shared configuration.
                // Failures on this interop path show up as COMException and are handled by their
                // own catch.
                SClLicense pbxController = new SClLicense(SWConfigDataSharedLib.Config.Config.IpPbxServerAddress);
                TSCl9TotalLicenseSummary summary =
                    new TSCl9TotalLicenseSummary();

                // The summary is filled through ref. The integer status from the PBX is handed
                // back to the client unchanged.
                int result = pbxController.GetTotalLicenses(ref summary);

                pbxController.Disconnect();
                pbxController.Dispose();

                // Only the two effective totals are copied out. Other fields of the summary are
                // not passed on.
                EffectiveTotalFaxChannels = summary.m_EffectiveTotalFaxChannel;
                EffectiveTotalFaxUsers = summary.m_EffectiveTotalFaxUser;
                
                ClassTrace.TraceInfo("GetTotalLicenses", "done");
                return result;

            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("GetTotalLicenses", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (COMException ce) {
                // COM failures are traced as warnings, like argument errors, and wrapped the same
                // way.
                ClassTrace.TraceWarning("GetTotalLicenses", "{0}: {1}", ce.GetType().Name, ce.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ce));
            } catch (Exception ex) {
                ClassTrace.TraceError("GetTotalLicenses", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }

        }

        /// <summary>
        /// Returns how many more fax channels may be created or enabled. It picks the counting rule
        /// by server type: cloud and single tenant use the cloud broker, self hosted always gets 1,
        /// and any other type uses the PBX license summary.
        /// </summary>
        public int GetAvailableLicenses()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetAvailableLicenses");
            ClassTrace.TraceInfo("GetAvailableLicenses", "()");

            // The server type is read before the role check. The role check itself is not wrapped
            // in a try here.
            var serverType = LicenseManager.ServerType;
            
            CalleNex.AssertCallingPrincipalRole(
                BuildInRoles.PrivilegeFaxServerManager,
                BuildInRoles.PrivilegeFaxServerViewOnly,
                BuildInRoles.PrivilegeFaxServerTerminal);
            
            if (serverType == ServerType.CloudLicensed || serverType == ServerType.SINGLE_TENANT)
            {
                return GetAvailableLicensesCloudLicensed();
            }
            
            if (serverType == ServerType.SELF_HOSTED)
            {
                // A self-hosted server always reports exactly one available license, with no
                // counting.
                return 1;
            }
            
            return GetAvailableLicensesEnterprise();
        }

        /// <summary>
        /// Cloud rule: the broker's channel license count minus the channels currently enabled,
        /// never below zero. Example: 10 licenses with 7 enabled gives 3, and 10 with 12 enabled
        /// gives -2, clamped to 0.
        /// </summary>
        private int GetAvailableLicensesCloudLicensed()
        {
            int currentEnabledFaxChannels = 0;
            
            try
            {
                var dataAdapter = new IpPbx.Configuration.Controller.Adapter.FaxServerDataAdapter();
                // Only enabled channels count against cloud licenses. Disabled channels that exist
                // do not.
                currentEnabledFaxChannels =
                    dataAdapter.GetFaxChannelEnabledInfos().Where(f => f.Enabled).ToList().Count;
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAvailableLicenses", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }

            // The broker call sits outside the try above, so its exceptions are not turned into a
            // fault here.
            var availableCount =
                CloudLicenseBroker.Get()
                    .GetFaxChannelsAvailableLicenses() - currentEnabledFaxChannels; // totalFaxChannels

            availableCount = Math.Max(0, availableCount);

            return availableCount;
        }

        /// <summary>
        /// Enterprise rule: the PBX effective channel total minus every created channel, enabled or
        /// not, never below zero.
        /// </summary>
        private int GetAvailableLicensesEnterprise()
        {
            int currentCreatedFaxChannels = 0;

            try
            {
                var dataAdapter = new IpPbx.Configuration.Controller.Adapter.FaxServerDataAdapter();
                currentCreatedFaxChannels = dataAdapter.GetFaxChannelsCount();
            }
            catch (Exception ex)
            {
                ClassTrace.TraceError("GetAvailableLicenses", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
            
            SClLicense pbxController = new SClLicense(SWConfigDataSharedLib.Config.Config.IpPbxServerAddress);
            TSCl9TotalLicenseSummary summary = new TSCl9TotalLicenseSummary();

            // The integer result of the PBX call is not checked here. Only the summary fields are
            // used.
            pbxController.GetTotalLicenses(ref summary);

            pbxController.Disconnect();
            pbxController.Dispose();

            // m_EffectiveTotalFaxChannel is a uint and the subtrahend an int, so C# computes this
            // in long and it cannot wrap around. Example: a total of 8 with 10 created gives -2L,
            // which Math.Max clamps to 0 before the cast to int.
            var availableCount = summary.m_EffectiveTotalFaxChannel - currentCreatedFaxChannels; // totalFaxChannels
            
            availableCount = Math.Max(0, availableCount);

            return (int)availableCount;
        }

        /// <summary>
        /// Has no role check and no fault wrapping. It returns the broker's total channel license
        /// count, the same figure the cloud rule above subtracts from.
        /// </summary>
        public int GetTotalLicensesCloudLicensed()
        {
            WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetTotalLicensesCloudLicensed");
            ClassTrace.TraceInfo("GetTotalLicenses", "()");

            return CloudLicenseBroker.Get().GetFaxChannelsAvailableLicenses();
        }

        //--<GetLastJournalPrintTime>-----------------------------------------------------

        /// <summary>
        /// Read last fax journal print time.
        /// </summary>
        public DateTime GetLastJournalPrintTime()
        {
            // Reads the last journal print time from the first server config row.
            try {
                ClassTrace.Function = "GetLastJournalPrintTime";
                ClassTrace.TraceInfo("invoked");
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "GetLastJournalPrintTime");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DataSetFaxServer dataSetSystemConfig = new DataSetFaxServer();
                DMFaxServer dataMapperSystemConfig = new DMFaxServer();
                // The value 0 for the subtables selects no subtables, so only the server config
                // rows are loaded.
                dataMapperSystemConfig.fillDataSetWithServerSettings(ref dataSetSystemConfig, 0);

                // With no server row at all, the caller gets an ItemDoesNotExist fault instead of
                // an index error.
                if (dataSetSystemConfig.FaxServerConfig.Rows.Count == 0) {
                    throw new SWConfigDataSharedLib.Exceptions.SArgumentException(SMessageResources.ItemDoesNotExist);
                }
                // The typed row's property getter throws on a database null, so a null column is
                // returned as DateTime.MinValue instead.
                if (dataSetSystemConfig.FaxServerConfig[0].IsLastJournalPrintTimeNull()) {
                    return DateTime.MinValue;
                }
                // Only the first row is read. Any further server rows are ignored.
                return dataSetSystemConfig.FaxServerConfig[0].LastJournalPrintTime;
            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("GetLastJournalPrintTime", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("GetLastJournalPrintTime", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }

        //--<SetLastJournalPrintTime>-----------------------------------------------------

        public void SetLastJournalPrintTime(DateTime printTime)
        {
            // Writes the given time into the first server config row and saves it, after the
            // read-level role check.
            try {
                ClassTrace.Function = "SetLastJournalPrintTime";
                ClassTrace.TraceInfo("invoked");
                WCFUtils.SDiagnostics.OnCallReceived(ClassTrace, "SetLastJournalPrintTime");

                CalleNex.AssertCallingPrincipalRole(accessRoles);

                DataSetFaxServer dataSetSystemConfig = new DataSetFaxServer();
                DMFaxServer dataMapperSystemConfig = new DMFaxServer();

                dataMapperSystemConfig.fillDataSetWithServerSettings(ref dataSetSystemConfig, 0);

                if (dataSetSystemConfig.FaxServerConfig.Rows.Count == 0) {
                    throw new SWConfigDataSharedLib.Exceptions.SArgumentException(SMessageResources.ItemDoesNotExist);
                } else {
                    // Only the first row changes. The save passes true for the password flag,
                    // while the update methods derive that flag from the GlobalConfig role.
                    dataSetSystemConfig.FaxServerConfig[0].LastJournalPrintTime = printTime;
                    dataMapperSystemConfig.updateDataSetServerSettings(dataSetSystemConfig, true);
                }
            } catch (SWConfigDataSharedLib.Exceptions.SArgumentException ae) {
                ClassTrace.TraceWarning("SetLastJournalPrintTime", "{0}: {1}", ae.GetType().Name, ae.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ae));
            } catch (Exception ex) {
                ClassTrace.TraceError("SetLastJournalPrintTime", "Failed with {0}", ex.Message);
                throw new FaultException<SWConfigDataSharedLib.Exceptions.TException>(SSoapException.CreateTException(ex));
            }
        }
        
        /// <summary>
        /// Builds the enabled state that all channels would have after the requested change and
        /// asks the cloud broker whether that is allowed. Example: the database has channel 1
        /// enabled and channel 2 disabled, and the request deletes 1, sets 2 to receive and adds a
        /// new sending channel. The list then holds 2 enabled and the new channel enabled.
        /// </summary>
        private void ValidateFaxChannelLicense(TFaxChannelEnum faxChannelEnum)
        {
            // The starting point is the enabled state of every channel stored in the database,
            // read through the adapter.
            var dataAdapter = new IpPbx.Configuration.Controller.Adapter.FaxServerDataAdapter();
            var faxChannelEnables = dataAdapter.GetFaxChannelEnabledInfos();
            // Deleted entries without an ID never reached the database, so they have nothing to
            // remove.
            var deletedChannelIds = faxChannelEnum.FaxChannelsDeletedEntries
                .Where(x => !x.m_ChannelID_Is_Null).Select(x => x.m_ChannelID).ToList();

            // remove deleted channels
            faxChannelEnables = faxChannelEnables.Where(x => !deletedChannelIds.Contains(x.FaxChannelId.GetValueOrDefault())).ToList();

            // add new channels
            foreach (var newChannelEntry in faxChannelEnum.FaxChannelsEntries.Where(x => x.m_ChannelID_Is_Null || x.m_ChannelID == 0))
            {
                // An entry with a null or 0 ID counts as a new channel. It is enabled when it can
                // either receive or send, and it has no ID yet.
                faxChannelEnables.Add(new IpPbx.Configuration.Controller.Info.FaxChannelEnabledInfo()
                {
                    FaxChannelId = null,
                    Enabled = newChannelEntry.m_ReceiveMode || newChannelEntry.m_SendMode
                });
            }

            // update modified channels
            foreach (var existingChannelEntry in faxChannelEnum.FaxChannelsEntries.Where(x => !x.m_ChannelID_Is_Null && x.m_ChannelID > 0))
            {
                // An existing entry whose ID is not in the list, for example because it was
                // removed above, changes nothing.
                var faxChannel = faxChannelEnables.FirstOrDefault(
                    x => x.FaxChannelId == existingChannelEntry.m_ChannelID);
                if (faxChannel != null)
                    faxChannel.Enabled = existingChannelEntry.m_ReceiveMode || existingChannelEntry.m_SendMode;
            }

            // A refusal becomes an SArgumentException with ReachedCurrentLicLimit. The update
            // methods trace it as a warning and return it as a fault before writing.
            if (!CloudLicenseBroker.Get().CanEnableFaxChannels(faxChannelEnables))
            {
                throw new SWConfigDataSharedLib.Exceptions.SArgumentException(SMessageResources.ReachedCurrentLicLimit);
            }
        }
        
        /// <summary>
        /// Deleted entries come before live ones. updateEnum uses the result to decide whether
        /// there is any work and whose channel list to check against the license.
        /// </summary>
        private TFaxServerConfigEnum.TFaxServerConfigEntry getFirstEntry(TFaxServerConfigEnum tEnum)
        {
            if (tEnum.FaxServerConfigDeletedEntries.Length > 0) {
                return tEnum.FaxServerConfigDeletedEntries[0];
            } else if (tEnum.FaxServerConfigEntries.Length > 0) {
                return tEnum.FaxServerConfigEntries[0];
            } else {
                return null;
            }
        }

        /// <summary>
        /// Extracts DataSetFaxServer of enum.
        /// If enum is not bounded to a DataSet, a new DataSet will be created an bound to all entries.
        /// </summary>
        private DataSetFaxServer CheckEnumDataSet(TFaxServerConfigEnum tEnum, bool autoCreate)
        {
            // The same ref variable runs through both scans, so live and deleted entries must all
            // be bound to one dataset or the second scan throws.
            DataSetFaxServer dataSet = null;
            CheckEnumDataSet(ref dataSet, tEnum.FaxServerConfigEntries);
            CheckEnumDataSet(ref dataSet, tEnum.FaxServerConfigDeletedEntries);

            // With autoCreate true the caller always gets a dataset. It is a new empty one when no
            // entry is bound, and that is why updateEnum then skips change detection.
            if (dataSet == null && autoCreate) {
                return new DataSetFaxServer();
            } else {
                return dataSet;
            }
        }

        ///   <summary>
        /// Extracts DataSetFaxServer of an array of entries.
        /// If entries are not bounded to a DataSet, ds will be set to a new DataSet and bound to all entries.
        /// If entries are bounded to more than one DataSet, SSystemCodeException will be thrown.
        /// </summary>
        private void CheckEnumDataSet(ref DataSetFaxServer ds, TFaxServerConfigEnum.TFaxServerConfigEntry[] entries)
        {
            // Walks the entries and remembers the first bound dataset it finds in ds.
            foreach (var entry in entries) {
                // A Guid.Empty m_DataRowId marks an entry that is not bound to any dataset. Such
                // entries are skipped and never affect ds.
                if (!entry.m_DataRowId.Equals(Guid.Empty)) {
                    if (ds == null) {
                        // get dataset
                        ds = entry.GetBoundDataSet();
                    } else if (ds != entry.GetBoundDataSet()) {
                        // DataSet does not overload ==, so this compares object references.
                        // Example: entries taken from two separate GetEnum results are bound to
                        // two dataset instances and make updateEnum fail here.
                        throw new SSystemCodeException("Enum contains entries in more than one dataset. UpdateEnum is impossible.");
                    }
                }
            }
        }

        /// <summary>
        /// This is a single trace object shared by every call. Methods that set its Function
        /// property change it for all concurrent calls.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.WebServices, typeof(CFaxServerConfigEnumImpl));

        /// <summary>
        /// This is the read-level role set. The read methods and the read path of updateEntry use
        /// it, and it is wider than the manager/config pair required for writes.
        /// </summary>
        private static BuildInRoles[] accessRoles = { BuildInRoles.PrivilegeFaxServerViewOnly, BuildInRoles.PrivilegeFaxServerManager, BuildInRoles.PrivilegeFaxServerTerminal, BuildInRoles.PrivilegeFaxServerPublicFolders };
    }
}
