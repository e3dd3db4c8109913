/*
 * Builds, in its constructor, the server-side presence configuration that the CDS data contract
 * carries: sites, routings, users, groups, trunks and signal relations. The constructor loads sync
 * data through DMSyncManager into one DataSetSyncManager. It then builds per-site number maps and
 * per-user optional presence values, and collects disabled trunk ports to filter routings. Finally
 * it turns rows into contract objects through the *ServerImpl classes and stores the Clone of
 * each. The static helpers CreateTrunkList and CreateRoutingList rebuild only trunks or only
 * routings from fresh database reads. GetServerDefaultLoginDeviceType supplies the server-wide
 * login device mask for users flagged to take the default.
 */
using System;
using System.Collections.Generic;

using IpPbxCDSSharedServiceLib.CommonModules;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Tracing;
using CDS = IpPbxCDSSharedServiceLib.CDS;


namespace RenviLix.PresMgr.Transport
{
    /// <summary>
    /// The CDS's server side class for preparation of the presence configuration
    /// </summary>
    public class TPresenceConfigurationServerImpl : IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration
    {
        /// <summary>
        /// Enum to get the wished Presence-Configuration for the <see cref="TPresenceConfigurationServerImpl" />(<paramref name="eConfigType"/>.<see cref="PresenceConfigurationType.Full"/>)
        /// </summary>
        public enum PresenceConfigurationType
        {
            /// <summary>
            /// Full asks for every list. In the constructor each optional branch tests for either
            /// Full or SignalRelationsUsersAndGroups, so both values currently produce users,
            /// groups, trunks and signal relations alike.
            /// </summary>
            Full = 0,
            /// <summary>
            /// Only returns the following lists:
            /// <list type="bullet">
            ///     <item><see cref="IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration.TUser" /></item>
            ///     <item><see cref="IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration.TGroup" /></item>
            ///     <item><see cref="IpPbxCDSSharedServiceLib.CDS.DataContracts.TPresenceConfiguration.TSignalRelation" /></item>
            /// </list>
            /// </summary>
            SignalRelationsUsersAndGroups = 1,
        }

        /// <summary>
        /// Trace source for this class; the constructor uses it to report surplus local-site rows.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.KernelModuleLib, typeof(TPresenceConfigurationServerImpl));

        /// <summary>
        /// Sum of external and local user rows read by the constructor, exposed through iUserCount.
        /// It is set before any list is built and does not depend on the configuration type; for
        /// example, 12 local and 30 external rows give 42.
        /// </summary>
        private int m_iUserCount = 0;

        /// <summary>
        /// Generates a full presence configuration
        /// </summary>
        public   TPresenceConfigurationServerImpl() : this(PresenceConfigurationType.Full)
        {
        }
        /// <summary>
        /// Generates a presence configuration based on the <paramref name="eConfigType"/>
        /// </summary>
        /// <param name="eConfigType">The wished presence configuration type</param>
        public TPresenceConfigurationServerImpl(PresenceConfigurationType eConfigType)
        {
            CDS.DataContracts.TPresenceConfiguration temp = new CDS.DataContracts.TPresenceConfiguration();

            // initialize lists
            m_colSiteList = new List<CDS.DataContracts.TPresenceConfiguration.TIpPbxSite>();
            // Every list is created before any filling, so a list that the chosen configuration
            // type leaves untouched is empty rather than null.
            m_colUserList = new List<CDS.DataContracts.TPresenceConfiguration.TUser>();
            m_colGroupList = new List<CDS.DataContracts.TPresenceConfiguration.TGroup>();
            m_lcRoutings = new List<CDS.DataContracts.TPresenceConfiguration.TRouting>();
            m_colTrunks = new List<CDS.DataContracts.TPresenceConfiguration.TTrunk>();
            m_colSignalRelationList = new List<CDS.DataContracts.TPresenceConfiguration.TSignalRelation>();
            // end initialize lists

            // Fill in presence relevant configruation data
            DMSyncManager manager = new DMSyncManager();
            // All later steps in the constructor read their tables only from this single dataset.
            DataSetSyncManager configData = new DataSetSyncManager();

            // These four fill calls must run before anything reads configData. Sites, external
            // numbers, users, groups, memberships, sync ports, signal relations and presence rows
            // are all taken from what they load.
            manager.FillDataSetWithLocalItems(configData, 0, false);
            manager.fillDataSetWithConnectedSites(configData, 0, true, false, true);
            manager.fillDataSetWithConnectedSitesAndSyncPorts(configData, false);
            manager.fillDataSetLocalUserPresenceData(configData);

            m_iUserCount = configData.ExternalUsers.Count + configData.LocalUserList.Count;

            // temporary store for external user list as it could contain more ExternalNumberRows than allowed for a External user (murmur)
            Dictionary<int, Dictionary<int, List<string>>> externalUserNumbersDic = new Dictionary<int, Dictionary<int, List<string>>>(configData.ConnectedSites.Count);
            // temporary store for external group list as it could contain more ExternalNumberRows than allowed for a External group (murmur)
            Dictionary<int, Dictionary<int, List<string>>> externalGroupNumbersDic = new Dictionary<int, Dictionary<int, List<string>>>(configData.ConnectedSites.Count);

            // temporary store for local user data as there are optional
            Dictionary<int, string> userID2AwayTextDic = new Dictionary<int, string>(configData.UserPresenceData.Count);
            Dictionary<int, string> userID2AppointmentTextDic = new Dictionary<int, string>(configData.UserPresenceData.Count);
            Dictionary<int, bool> userID2IsAwayDic = new Dictionary<int, bool>(configData.UserPresenceData.Count);
            Dictionary<int, bool> userID2DnDDic = new Dictionary<int, bool>(configData.UserPresenceData.Count);
            Dictionary<int, DateTime> userID2ExpirationDateDic = new Dictionary<int, DateTime>(configData.UserPresenceData.Count);
            Dictionary<int, DateTime> userID2AppointmentExpirationDateDic = new Dictionary<int, DateTime>(configData.UserPresenceData.Count);

            m_iLocalSiteID = 0; // will be filled later again
            // The local site ID is the smallest ConnectedIpPbxID among rows flagged IsLocalSite,
            // with 0 meaning none found yet. For example, local rows with IDs 7 and 3 give 3. If
            // no row is local, the ID stays 0 and local users and groups get site 0.
            foreach (DataSetSyncManager.ConnectedSitesRow connectedSite in configData.ConnectedSites)
            {
                if (connectedSite.IsLocalSite)
                {
                    if (m_iLocalSiteID != 0)
                    {
                        if (m_iLocalSiteID > connectedSite.ConnectedIpPbxID)
                        {
                            m_iLocalSiteID = connectedSite.ConnectedIpPbxID;
                        }
                    }
                    else
                    {
                        m_iLocalSiteID = connectedSite.ConnectedIpPbxID;
                    }
                }
            }

            // A second pass is needed because the minimum is known only after the first pass.
            // Every site row, a surplus local one included, becomes a TIpPbxSite, and each site
            // gets empty user and group number maps keyed by owner ID. A repeated ConnectedIpPbxID
            // would make the outer Add throw.
            foreach (DataSetSyncManager.ConnectedSitesRow connectedSite in configData.ConnectedSites)
            {
                if (connectedSite.IsLocalSite && connectedSite.ConnectedIpPbxID != m_iLocalSiteID)
                {
                    // The row is only traced and is still added as a site below; with local rows 7
                    // and 3, the row with 7 is reported.
                    ClassTrace.TraceError("ctor", " Invalid local site with id {0} found.", connectedSite.ConnectedIpPbxID);
                }
                CDS.DataContracts.TPresenceConfiguration.TIpPbxSite site = new TIpPbxSiteServerImpl(connectedSite).Clone();
                m_colSiteList.Add(site);
                externalUserNumbersDic.Add(connectedSite.ConnectedIpPbxID, new Dictionary<int, List<string>>(connectedSite.GetExternalNumbersRows().Length));
                externalGroupNumbersDic.Add(connectedSite.ConnectedIpPbxID, new Dictionary<int, List<string>>(connectedSite.GetExternalNumbersRows().Length));
                foreach (DataSetSyncManager.ExternalNumbersRow r in connectedSite.GetExternalNumbersRows())
                {
                    // OwnerType 0 marks a user's number, and any other value files the number
                    // under groups. An owner with several rows collects all its numbers in row
                    // order.
                    if (r.OwnerType == 0)
                    {
                        if (!externalUserNumbersDic[connectedSite.ConnectedIpPbxID].ContainsKey(r.OwnerID))
                        {
                            externalUserNumbersDic[connectedSite.ConnectedIpPbxID].Add(r.OwnerID, new List<string>());
                        }
                        externalUserNumbersDic[connectedSite.ConnectedIpPbxID][r.OwnerID].Add(r.Number);
                    }
                    else
                    {
                        if (!externalGroupNumbersDic[connectedSite.ConnectedIpPbxID].ContainsKey(r.OwnerID))
                        {
                            externalGroupNumbersDic[connectedSite.ConnectedIpPbxID].Add(r.OwnerID, new List<string>());
                        }
                        externalGroupNumbersDic[connectedSite.ConnectedIpPbxID][r.OwnerID].Add(r.Number);
                    }
                }
            }
            
            // handle the possible not existing data
            foreach (DataSetSyncManager.UserPresenceDataRow data in configData.UserPresenceData)
            {
                // Nullable text and date columns enter their maps only when set, so a missing key
                // later means "use the default". IsAway and DoNotDisturb are always stored. Two
                // presence rows with the same UserID would make Add throw.
                if (!data.IsAwayTextNull())
                {
                    userID2AwayTextDic.Add(data.UserID, data.AwayText);
                }
                if (!data.IsAppointmentTextNull())
                {
                    userID2AppointmentTextDic.Add(data.UserID, data.AppointmentText);
                }
                if (!data.IsExpirationDateNull())
                {
                    userID2ExpirationDateDic.Add(data.UserID, data.ExpirationDate);
                }
                if (!data.IsAppointmentExpirationDateNull())
                {
                    userID2AppointmentExpirationDateDic.Add(data.UserID, data.AppointmentExpirationDate);
                }
                userID2IsAwayDic.Add(data.UserID, data.IsAway);
                userID2DnDDic.Add(data.UserID, data.DoNotDisturb);
            }

            // Collect the IDs of the disabled trunk ports
            DMPortManager tempPortManager = new DMPortManager();
            DataSetPortManager tempPorts = new DataSetPortManager();
            // Only trunk-component ports are read. Their disabled IDs filter the routings below,
            // so no routing goes over a switched-off trunk port.
            tempPortManager.fillDataSetWithPorts(ref tempPorts, PortBundleType.TrunkComponent);
            List<int> disabledPortIDs = new List<int>(tempPorts.Port.Count);
            foreach (DataSetPortManager.PortRow r in tempPorts.Port.Rows)
            {
                if (r.Enabled == false)
                {
                    disabledPortIDs.Add(r.PortID);
                }
            }

            // Replaces the list created above, sized to the sync port count. Each sync port row
            // whose port is not disabled becomes one routing, and a null callback address becomes
            // an empty string. CreateRoutingList repeats this step and has to be kept in line with
            // it.
            m_lcRoutings = new List<CDS.DataContracts.TPresenceConfiguration.TRouting>(configData.SyncPorts.Count);
            foreach (DataSetSyncManager.SyncPortsRow r in  configData.SyncPorts)
            {
                if (!disabledPortIDs.Contains(r.PortID))
                {
                    m_lcRoutings.Add(new TRoutingServerImpl(r.ConnectedIpPbxID, r.RoutingIpPbxID, r.PortID, r.Hops, r.IsCallbackIpAddressNull() ? "" : r.CallbackIpAddress).Clone());
                }
            }

            if (eConfigType == PresenceConfigurationType.Full || eConfigType == PresenceConfigurationType.SignalRelationsUsersAndGroups)
            {
                // Read once before the loop, since every local user carrying the default bit gets
                // the same value.
                CDS.DataContracts.LoginDeviceType iDefaultLoginDeviceType = GetServerDefaultLoginDeviceType();

                foreach (DataSetSyncManager.LocalUserListRow localUser in configData.LocalUserList)
                {
                    // Numbers keep their row order; a user with no number rows gets an empty
                    // array.
                    string[] numberArray = new string[localUser.GetLocalUserNumberListRows().Length];
                    int iCounter = 0;
                    foreach (DataSetSyncManager.LocalUserNumberListRow numberRow in localUser.GetLocalUserNumberListRows())
                    {
                        numberArray[iCounter++] = numberRow.Number;
                    }

                    CDS.DataContracts.LoginDeviceType loginDeviceType;
                    // When the LoginDeviceTypeDefault bit is set, the server-wide default replaces the
                    // whole value and the user's other bits are dropped.
                    if ( (localUser.LoginDeviceType & (int)CDS.DataContracts.LoginDeviceType.LoginDeviceTypeDefault) > 0 )
                    {
                        loginDeviceType = iDefaultLoginDeviceType;
                    }
                    else
                    {
                        loginDeviceType = (CDS.DataContracts.LoginDeviceType)localUser.LoginDeviceType;
                    }

                    // Each optional value falls back when the user has no presence row or the
                    // column was null: empty texts, not away, and no do-not-disturb.
                    string sAwayText = string.Empty;
                    if (userID2AwayTextDic.ContainsKey(localUser.UserID))
                    {
                        sAwayText = userID2AwayTextDic[localUser.UserID];
                    }
                    string sAppointmentText = string.Empty;
                    if (userID2AppointmentTextDic.ContainsKey(localUser.UserID))
                    {
                        sAppointmentText = userID2AppointmentTextDic[localUser.UserID];
                    }

                    bool bDoNotDisturb = false;
                    if (userID2DnDDic.ContainsKey(localUser.UserID))
                    {
                        bDoNotDisturb = userID2DnDDic[localUser.UserID];
                    }

                    bool bIsAway = false;
                    if (userID2IsAwayDic.ContainsKey(localUser.UserID))
                    {
                        bIsAway = userID2IsAwayDic[localUser.UserID];
                    }

                    // Away expiration defaults to DateTime.MaxValue, meaning no expiry. A stored
                    // value equal to either bound of the SqlDateTime range is treated as unset and
                    // is also mapped to DateTime.MaxValue.
                    DateTime dExpirationDate = DateTime.MaxValue;
                    if (userID2ExpirationDateDic.ContainsKey(localUser.UserID))
                    {
                        dExpirationDate = userID2ExpirationDateDic[localUser.UserID];
                    }
                    if (dExpirationDate.Equals(System.Data.SqlTypes.SqlDateTime.MaxValue.Value) || dExpirationDate.Equals(System.Data.SqlTypes.SqlDateTime.MinValue.Value))
                    {
                        dExpirationDate = DateTime.MaxValue;
                    }

                    // Appointment expiration uses the opposite default, DateTime.MinValue, and
                    // both SqlDateTime bounds map to it too. External users below get
                    // DateTime.MaxValue here instead.
                    DateTime dAppointmentExpirationDate = DateTime.MinValue;
                    if (userID2AppointmentExpirationDateDic.ContainsKey(localUser.UserID))
                    {
                        dAppointmentExpirationDate = userID2AppointmentExpirationDateDic[localUser.UserID];
                    }
                    if (dAppointmentExpirationDate.Equals(System.Data.SqlTypes.SqlDateTime.MaxValue.Value) || dAppointmentExpirationDate.Equals(System.Data.SqlTypes.SqlDateTime.MinValue.Value))
                    {
                        dAppointmentExpirationDate = DateTime.MinValue;
                    }

                    // Forwarding to number or voicemail must only be set if the string value is not null and the boolean value is 1
                    bool forwardingNumberSet = false;
                    bool forwardingVoiceMailSet = false;
                    string forwardingNumber = String.Empty;

                    // Both flags stay false when DefaultFwd is null or not positive, or when
                    // DefaultFwdNum is null. The literal "voicemail" is compared case-sensitively,
                    // and any other non-null string, an empty one included, becomes the forwarding
                    // number. For example, DefaultFwd 1 with "123" sets the number flag and number
                    // "123", while DefaultFwd 0 with "123" sets nothing.
                    if (!localUser.IsDefaultFwdNull() && localUser.DefaultFwd > 0) // has this forwarding number or voice mail set?
                    {
                        if (!localUser.IsDefaultFwdNumNull() && localUser.DefaultFwd > 0) // was this a forwarding number and not voice mail?
                        {
                            if (localUser.DefaultFwdNum.Equals("voicemail")) // voice mail is set in any case via string as ignore flag
                            {
                                forwardingVoiceMailSet = true;
                            }
                            else
                            {
                                // Number is set -> Forwarding # set
                                forwardingNumberSet = true;
                                forwardingNumber = localUser.DefaultFwdNum;
                            }

                        }// END: is forwarding number or voice mail set
                    }// END: has forwarding number or voice mail set
                    // Local users always carry m_iLocalSiteID as their site, so they depend on the
                    // site pass above having run first.
                    CDS.DataContracts.TPresenceConfiguration.TUser user = new TUserServerImpl(m_iLocalSiteID, localUser.Name, numberArray, localUser.UserID, loginDeviceType, sAwayText, forwardingNumberSet, forwardingNumber, forwardingVoiceMailSet, bIsAway, bDoNotDisturb, dExpirationDate, sAppointmentText, dAppointmentExpirationDate).Clone();
                    m_colUserList.Add(user);
                }

                // External users get only the numbers collected for their site, the external login
                // device type, and fixed defaults for every presence value. Indexing by
                // ConnectedIpPbxID assumes the user's site is among the ConnectedSites rows;
                // otherwise the dictionary indexer throws.
                foreach (DataSetSyncManager.ExternalUsersRow extUser in configData.ExternalUsers)
                {
                    string[] numberArray;
                    if (externalUserNumbersDic[extUser.ConnectedIpPbxID].ContainsKey(extUser.UserID))
                    {
                        numberArray = externalUserNumbersDic[extUser.ConnectedIpPbxID][extUser.UserID].ToArray();
                    }
                    else
                    {
                        numberArray = new string[0];
                    }

                    CDS.DataContracts.TPresenceConfiguration.TUser user = new TUserServerImpl(extUser.ConnectedIpPbxID, extUser.Name, numberArray, extUser.UserID, CDS.DataContracts.LoginDeviceType.LoginDeviceTypeExternal, string.Empty, false, string.Empty, false, false, false, DateTime.MaxValue, string.Empty, DateTime.MaxValue).Clone();
                    m_colUserList.Add(user);
                }
            }

            // External group memberships are grouped under a site-plus-group key, so equal group
            // IDs on different sites stay apart. The lookup below builds a new EntityID, so
            // matching relies on EntityID's equality. The capacity of 30 is only an initial list
            // size.
            if (eConfigType == PresenceConfigurationType.Full || eConfigType == PresenceConfigurationType.SignalRelationsUsersAndGroups)
            {
                Dictionary<EntityID, List<EntityID>> memberships = new Dictionary<EntityID,List<EntityID>>(configData.ExternalGroup.Count);
                foreach (DataSetSyncManager.ExternalMembershipRow r in configData.ExternalMembership)
                {
                    EntityID group = new EntityID(r.ConnectedIpPbxID, r.GroupID);
                    EntityID user  = new EntityID(r.ConnectedIpPbxID, r.UserID);
                    if (!memberships.ContainsKey(group))
                    {
                        memberships.Add(group, new List<EntityID>(30));
                    }
                    memberships[group].Add(user);
                }

                // Local groups list member user IDs only, and their site is implied by
                // m_iLocalSiteID.
                foreach (DataSetSyncManager.LocalGroupListRow localGroup in configData.LocalGroupList)
                {
                    string[] numberArray = new string[localGroup.GetLocalGroupNumberListRows().Length];
                    int iCounter = 0;
                    foreach (DataSetSyncManager.LocalGroupNumberListRow r in localGroup.GetLocalGroupNumberListRows())
                    {
                        numberArray[iCounter++] = r.Number;
                    }

                    int[] memberArray = new int[localGroup.GetMembershipRows().Length];
                    iCounter = 0;
                    foreach (DataSetSyncManager.MembershipRow m in localGroup.GetMembershipRows())
                    {
                        memberArray[iCounter++] = m.UserID;
                    }

                    CDS.DataContracts.TPresenceConfiguration.TGroup group = new TGroupServerImpl(m_iLocalSiteID, localGroup.Name, numberArray, localGroup.GroupID, memberArray).Clone();
                    m_colGroupList.Add(group);
                }

                // External group numbers come from the per-site map filled earlier, and members
                // come from the membership map. A group without membership rows keeps an empty
                // array. Only each member's iEntityID is copied into the array.
                foreach (DataSetSyncManager.ExternalGroupRow extGroup in configData.ExternalGroup)
                {
                    string[] numberArray;
                    if (externalGroupNumbersDic[extGroup.ConnectedIpPbxID].ContainsKey(extGroup.GroupID))
                    {
                        numberArray = externalGroupNumbersDic[extGroup.ConnectedIpPbxID][extGroup.GroupID].ToArray();
                    }
                    else
                    {
                        numberArray = new string[0];
                    }

                    int[] memberArray = new int[0]; // no members for external groups
                    EntityID groupID = new EntityID(extGroup.ConnectedIpPbxID, extGroup.GroupID);
                    if (memberships.ContainsKey(groupID))
                    {
                        memberArray = new int[memberships[groupID].Count];
                        for (int i = 0; i < memberships[groupID].Count; i++)
                        {
                            memberArray[i] = memberships[groupID][i].iEntityID;
                        }
                    }

                    CDS.DataContracts.TPresenceConfiguration.TGroup group = new TGroupServerImpl(extGroup.ConnectedIpPbxID, extGroup.Name, numberArray, extGroup.GroupID, memberArray).Clone();
                    m_colGroupList.Add(group);
                }
            }

            if (eConfigType == PresenceConfigurationType.Full || eConfigType == PresenceConfigurationType.SignalRelationsUsersAndGroups)
            {
                // Trunks are reread through CreateTrunkList rather than taken from the port data
                // loaded above.
                m_colTrunks = CreateTrunkList();
            }
            if (eConfigType == PresenceConfigurationType.Full || eConfigType == PresenceConfigurationType.SignalRelationsUsersAndGroups)
            {
                // Each signal relation row becomes one contract object, kept in row order.
                m_colSignalRelationList = new List<CDS.DataContracts.TPresenceConfiguration.TSignalRelation>(configData.SignalRelations.Count);
                foreach (DataSetSyncManager.SignalRelationsRow r in configData.SignalRelations)
                {
                    m_colSignalRelationList.Add(new TSignalRelationServerImpl(r).Clone());
                }
            }
        }// END: public TPresenceConfigurationServerImpl(PresenceConfigurationType eConfigType)

        /// <summary>
        /// Returns the <see cref="CDS.DataContracts.LoginDeviceType"/> of the server
        /// </summary>
        /// <returns></returns>
        internal static CDS.DataContracts.LoginDeviceType GetServerDefaultLoginDeviceType()
        {
            // The COM client, phone and SIP mask is used only when the global config table has no
            // row. Otherwise the first row's value is cast unchanged, whatever bits it holds.
            CDS.DataContracts.LoginDeviceType iDefaultLoginDeviceType = CDS.DataContracts.LoginDeviceType.LoginDeviceTypeCOMClient | CDS.DataContracts.LoginDeviceType.LoginDeviceTypePhone | CDS.DataContracts.LoginDeviceType.LoginDeviceTypeSIP; // fallback
            DMGlobalConfig dmGlobalConfig = new DMGlobalConfig();
            DataSetGlobalConfig sGlobalConfig = new DataSetGlobalConfig();
            dmGlobalConfig.fillDataSet(ref sGlobalConfig);
            if (sGlobalConfig.GlobalConfig.Count > 0)
            {
                iDefaultLoginDeviceType = (CDS.DataContracts.LoginDeviceType)sGlobalConfig.GlobalConfig[0].LoginDeviceType;
            }

            return iDefaultLoginDeviceType;
        }// END: internal static CDS.DataContracts.LoginDeviceType GetServerDefaultLoginDeviceType()

        /// <summary>
        /// The user count in the PC
        /// </summary>
        public int iUserCount 
        {
            get { return m_iUserCount; }
        }

        /// <summary>
        /// Create Trunk List, can be used form Presence Service
        /// </summary>
        /// <returns></returns>
        internal static List<CDS.DataContracts.TPresenceConfiguration.TTrunk> CreateTrunkList()
        {
	        // Each trunk-component port becomes one trunk, but only enabled ports are added, so
	        // disabled ones are built and then dropped. The list keeps port row order.
	        List<CDS.DataContracts.TPresenceConfiguration.TTrunk> colPrimarySiteList = new List<CDS.DataContracts.TPresenceConfiguration.TTrunk>();

            DataSetPortManager ds = new DataSetPortManager();
            DMPortManager dmPort = new DMPortManager();
            dmPort.fillDataSetWithPorts(ref ds, PortBundleType.TrunkComponent);

            foreach (DataSetPortManager.PortRow r in ds.Port)
            {
                string remoteMaster   = String.Empty;
                string remoteStandBy  = String.Empty;

                // Names are compared exactly, and if a parameter name repeats, the last row wins.
                // Missing parameters leave empty strings.
                foreach (DataSetPortManager.PortParametersRow prow in r.GetPortParametersRows())
                {
                    if (prow.Name.Equals("RemoteServer"))
                    {
                        remoteMaster  = prow.ValueString;
                    }
                    if (prow.Name.Equals("RemoteVelvodexStandByServer"))
                    {
                        remoteStandBy = prow.ValueString;
                    }
                }

                // Presence use and avatar sending are read from two separate bit masks; any
                // matching bit set turns the flag on.
                bool bUseForPresenceData = (r.TransportDataType & (int)TransportDataType.Presence) > 0;
                bool bUseForSendingAvatarBitmaps = (r.SyncDataType & (int)SyncDataType.Avatars) > 0;

                CDS.DataContracts.TPresenceConfiguration.TTrunk primary = new TTrunkServerImpl(r.PortID, getTrunkName(r), remoteMaster, remoteStandBy, bUseForPresenceData, bUseForSendingAvatarBitmaps).Clone();
                if (r.Enabled)
                {
                    colPrimarySiteList.Add(primary);
                }
            }

	        return colPrimarySiteList;
        }// END : CreateTrunkList()

        /// <summary>
        /// The display name is the first SIPUserID parameter with a non-null value, otherwise the
        /// port's own Name. A port without that parameter keeps its Name.
        /// </summary>
        private static string getTrunkName(DataSetPortManager.PortRow portRow)
        {
            foreach (DataSetPortManager.PortParametersRow prow in portRow.GetPortParametersRows())
            {
                if (prow.Name.Equals("SIPUserID") && !prow.IsValueStringNull())
                {
                    return prow.ValueString;
                }
            }

            return portRow.Name;
        }// END: private static string getTrunkName(DataSetPortManager.PortRow portRow)

        /// <summary>
        /// Builds only the routing list, loading just connected sites, sync ports and trunk ports.
        /// Unlike the constructor, it skips FillDataSetWithLocalItems and the presence data fill.
        /// Its filter and mapping match the constructor's routing step. It never returns null; with
        /// no sync rows the list is empty.
        /// </summary>
        internal static List<CDS.DataContracts.TPresenceConfiguration.TRouting> CreateRoutingList()
        {
            List<CDS.DataContracts.TPresenceConfiguration.TRouting> routingList = null;

            DMSyncManager manager = new DMSyncManager();
            DataSetSyncManager configData = new DataSetSyncManager();

            manager.fillDataSetWithConnectedSites(configData, 0, true, false, true);
            manager.fillDataSetWithConnectedSitesAndSyncPorts(configData, false);

            // Collect the IDs of the disabled trunk ports
            DMPortManager tempPortManager = new DMPortManager();
            DataSetPortManager tempPorts = new DataSetPortManager();
            tempPortManager.fillDataSetWithPorts(ref tempPorts, PortBundleType.TrunkComponent);
            List<int> disabledPortIDs = new List<int>(tempPorts.Port.Count);
            foreach (DataSetPortManager.PortRow r in tempPorts.Port.Rows)
            {
                if (r.Enabled == false)
                {
                    disabledPortIDs.Add(r.PortID);
                }
            }

            routingList = new List<CDS.DataContracts.TPresenceConfiguration.TRouting>(configData.SyncPorts.Count);
            foreach (DataSetSyncManager.SyncPortsRow r in configData.SyncPorts)
            {
                if (!disabledPortIDs.Contains(r.PortID))
                {
                    routingList.Add(new TRoutingServerImpl(r.ConnectedIpPbxID, r.RoutingIpPbxID, r.PortID, r.Hops, r.IsCallbackIpAddressNull() ? "" : r.CallbackIpAddress).Clone());
                }
            }
            return routingList;
        }
    }
}
