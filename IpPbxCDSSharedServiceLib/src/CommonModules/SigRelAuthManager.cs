using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using SWConfigDataSharedLib.Tracing;

namespace IpPbxCDSSharedServiceLib.CommonModules
{
    /// <summary>
    /// This class is used to decide whether a given user is allowed to retrieve the status of another user
    /// </summary>
    public class SigRelAuthManager
    {
        /// <summary>
        /// Collection of all groups and their group members to speed up the determination of which users belong
        /// to which groups.
        /// </summary>
        private EntityMemberRelationList m_GroupMembers;

        /// <summary>
        /// Collection of all user groups a given user belongs to.
        /// </summary>
        private EntityMemberRelationList m_UserGroupsMembers;

        /// <summary>
        /// Stores the allowed signals between the various references entities.
        /// </summary>
        private EntitySignalRelationList m_SignalToRelations;

        /// <summary>
        /// Shared by all instances; the trace switch it holds also decides whether the verbose
        /// member lists are built during construction.
        /// </summary>
        private static STraceInfo ClassTrace = new STraceInfo(TraceModules.CDSTrace, typeof(SigRelAuthManager));

        /// <summary>
        /// Groups whose members are allowed to signal to each other, mapped to the signal types allowed
        /// within the group.
        /// </summary>
        private Dictionary<QualilifiedEntityID, SignalType> mutualSignallingMap;


        /// <summary>
        /// Builds an empty manager with no groups or relations, so every check between two
        /// different users returns false.
        /// </summary>
        public SigRelAuthManager()
        {
            m_GroupMembers = new EntityMemberRelationList(0);
            m_UserGroupsMembers = new EntityMemberRelationList(0);
            m_SignalToRelations = new EntitySignalRelationList(0);

            mutualSignallingMap = new Dictionary<QualilifiedEntityID, SignalType>();
        }


        /// <summary>
        /// Initialize a new manager to provide information about allowed status retrieval for user / user combinations.
        /// </summary>
        public SigRelAuthManager(TPresenceConfiguration.TSignalRelation[] aRelations, TPresenceConfiguration.TGroup[] aGroups, int iNumberOfUsers)
        {
            // Null relation or group arrays throw here, before any collection is built.
            ClassTrace.TraceInfo("ctor()", "{0} relations, {1} groups", aRelations.Length, aGroups.Length);

            // The extra 20 only sizes the dictionary up front; the collection still grows past it
            // if more owners are added.
            m_GroupMembers = new EntityMemberRelationList(aGroups.Length + 20);
            m_UserGroupsMembers = new EntityMemberRelationList(iNumberOfUsers);
            foreach (TPresenceConfiguration.TGroup GroupItem in aGroups)
            {
                QualilifiedEntityID GroupID = new QualilifiedEntityID(GroupItem.iSiteID, GroupItem.iGroupID, QualilifiedEntityType.Group);
                ClassTrace.TraceInfo("ctor()", "Adding group {0} with {1} members.", GroupID, GroupItem.asMembers.Length);

                // The member string is only built when verbose tracing is on, so large groups cost
                // nothing at lower trace levels.
                if (ClassTrace.TraceSwitch.TraceVerbose)
                {
                    StringBuilder asb = new StringBuilder("");

                    foreach (int Member in GroupItem.asMembers)
                    {
                        if (asb.Length > 0)
                        {
                            asb.Append(", ");
                        }
                        else
                        {
                            asb.Append("Members: ");
                        }

                        asb.AppendFormat("{0}", Member);
                    }

                    ClassTrace.WriteBlock(TraceLevel.Verbose, asb.ToString());
                }

                                
                // Members are qualified with the group's own site, so a group only ever holds
                // users of its own site. The same member listed twice is stored once, because both
                // sides are hash sets.
                foreach (int iUserID in GroupItem.asMembers)
                {
                    QualilifiedEntityID UserID = new QualilifiedEntityID(GroupItem.iSiteID, iUserID, QualilifiedEntityType.User);
                    // The capacity argument is passed through but not used when the member set is
                    // created.
                    m_GroupMembers.AddMembershipRelation(GroupID, UserID, GroupItem.asMembers.Length);
                    m_UserGroupsMembers.AddMembershipRelation(UserID, GroupID, 5);
                }
            }
            
            // A sender listed more than once keeps a single entry, and the signal types of
            // repeated sender/receiver pairs are OR-ed together.
            m_SignalToRelations = new EntitySignalRelationList(aRelations.Length);
            foreach (TPresenceConfiguration.TSignalRelation tRelationItem in aRelations)
            {
                QualilifiedEntityID SenderID;
                // The flag decides which ID field is read, so the unused user or group ID field of
                // a relation is ignored.
                if (tRelationItem.bSourceIsUser)
                {
                    SenderID = new QualilifiedEntityID(tRelationItem.iSourceSiteID, tRelationItem.iSourceUserID, QualilifiedEntityType.User);
                }
                else
                {
                    SenderID = new QualilifiedEntityID(tRelationItem.iSourceSiteID, tRelationItem.iSourceGroupID, QualilifiedEntityType.Group);
                }

                QualilifiedEntityID ReceiverID;
                if (tRelationItem.bDestinationIsUser)
                {
                    ReceiverID = new QualilifiedEntityID(tRelationItem.iDestinationSiteID, tRelationItem.iDestinationUserID, QualilifiedEntityType.User);
                }
                else
                {
                    ReceiverID = new QualilifiedEntityID(tRelationItem.iDestinationSiteID, tRelationItem.iDestinationGroupID, QualilifiedEntityType.Group);
                }

                // The 20 only sizes a new receiver dictionary and is ignored when the sender
                // already exists.
                m_SignalToRelations.AddSignalRelation(SenderID, ReceiverID, 20, tRelationItem.eSignalType);
                ClassTrace.TraceVerbose("ctor()", "Add Relation: Sender {0}, Receiver {1}, Type {2}", SenderID, ReceiverID, tRelationItem.eSignalType);                                
            }

            // Must run after all relations are added, because it only reads relations already
            // present. A group counts as mutual only if it has a relation whose sender and
            // receiver are that same group.
            mutualSignallingMap = m_SignalToRelations.GetMutualSignallingMap();

            ClassTrace.TraceInfo("ctor()", "done.");
        }



        /// <summary>
        /// Total number of user-groups present
        /// </summary>
        public int UserGroupCount
        {
            get
            {
                // Counts the users that belong to at least one group, not the number of groups.
                return m_UserGroupsMembers.Count;
            }
        }


        /// <summary>
        /// Determine whether user A is allowed to receive the status of user B.
        /// </summary>
        /// <param name="cUserA">User who is seeking permission to retrieve the status of another user</param>
        /// <param name="cUserB">User for whom the status shall be retrieved by cUserA</param>
        /// <param name="eSignalType">Signal type(s) to check for</param>
        /// <returns>True / false.</returns>
        public bool IsUserAAllowedToReceiveStatusFromUserB(EntityID cUserA, EntityID cUserB, SignalType eSignalType)
        {
            // Both users are recast as User entities, so the IDs are matched against user entries
            // only, never against groups with the same number.
            QualilifiedEntityID entityIDuserA = new QualilifiedEntityID(cUserA.m_iSiteID, cUserA.m_iEntityID, QualilifiedEntityType.User);
            QualilifiedEntityID entityIDuserB = new QualilifiedEntityID(cUserB.m_iSiteID, cUserB.m_iEntityID, QualilifiedEntityType.User);

            ClassTrace.TraceInfo("IsUserAAllowedToReceiveStatusFromUserB", "({0},{1},{2})", entityIDuserA, entityIDuserB, eSignalType);
            // A user may always see their own status, whatever signal type is asked for.
            if (entityIDuserA.Equals(entityIDuserB))
            {
                ClassTrace.TraceInfo("IsUserAAllowedToReceiveStatusFromUserB", "User can always receive own status");
                return true;
            }


            List<QualilifiedEntityID> CheckList = null;
            // Users that belong to no group skip this step and are checked only through their own
            // user entry further down.
            if (this.m_UserGroupsMembers.ContainsKey(entityIDuserB))
            {   // first of all, check whether the user B has a special priviledge due to a group he is in
                //  -> if a group mutually allows status signals of other payer, these need to be supplied

                foreach (EntityID groupID in m_UserGroupsMembers[entityIDuserB])
                {
                    QualilifiedEntityID groupQualID = new QualilifiedEntityID(groupID.iSiteID, groupID.iEntityID, QualilifiedEntityType.Group);
                    // Any single bit shared with eSignalType is enough. For example, a mutual map
                    // value of Status|UserState (0x21) checked against UserState (0x20) gives
                    // 0x20, which grants access.
                    if (mutualSignallingMap.ContainsKey(groupQualID) &&
                        this.m_GroupMembers[groupQualID].Contains(entityIDuserA) &&
                        ((mutualSignallingMap[groupQualID] & eSignalType) > 0))
                    {
                        ClassTrace.TraceInfo("IsUserAAllowedToReceiveStatusFromUserB", "Return true because of mutual status signaling on group {0}", groupQualID);
                        return true;
                    }
                    else
                    {
                        if (CheckList == null)
                        {
                            CheckList = new List<QualilifiedEntityID>(10);
                        }
                        // Groups that do not grant mutual access are kept, so relations sent from
                        // the group itself can still be checked below.
                        CheckList.Add(groupQualID);
                    }
                }                
            }


            if (CheckList == null)
            {
                CheckList = new List<QualilifiedEntityID>(1);
            }
            // User B's own entry is always checked last, after all of B's groups.
            CheckList.Add(new QualilifiedEntityID(entityIDuserB.iSiteID, entityIDuserB.iEntityID, QualilifiedEntityType.User));

            ClassTrace.TraceInfo("IsUserAAllowedToReceiveStatusFromUserB", "Found {0} user and group entities for user B", CheckList.Count);

            foreach (QualilifiedEntityID Check in CheckList)
            {
                ClassTrace.TraceInfo("IsUserAAllowedToReceiveStatusFromUserB", "Checking for qualified entity id: {0}", Check.ToString());
                // now start with the check as described above
                if (this.m_SignalToRelations.ContainsKey(Check))
                {
                    ClassTrace.TraceInfo("IsUserAAllowedToReceiveStatusFromUserB", "Entity found.({0})", Check.ToString());

                    // a) is a direct reference to the user available
                    foreach (QualilifiedEntityID qualilifiedEntityID in this.m_SignalToRelations[Check].Keys)
                    {
                        if (qualilifiedEntityID.eQualilifiedEntityType == QualilifiedEntityType.User)
                        {
                            // Matching is done on site and ID only, because the type was already
                            // tested just above.
                            if (entityIDuserA.iEntityID == qualilifiedEntityID.iEntityID && entityIDuserA.iSiteID == qualilifiedEntityID.iSiteID)
                            {
                                ClassTrace.TraceVerbose("IsUserAAllowedToReceiveStatusFromUserB", "Found matching user.({0})", qualilifiedEntityID.ToString());
                                if ((this.m_SignalToRelations[Check][qualilifiedEntityID] & eSignalType) > 0)
                                {
                                    return true;
                                }
                            }
                        }

                        // The signal mask is tested before the group members are scanned, so a
                        // group whose relation carries none of the asked bits is skipped. A
                        // receiver group with no members is never in m_GroupMembers and grants
                        // nothing.
                        if (qualilifiedEntityID.eQualilifiedEntityType == QualilifiedEntityType.Group &&
                            (m_SignalToRelations[Check][qualilifiedEntityID] & eSignalType) > 0 &&
                            this.m_GroupMembers.ContainsKey(qualilifiedEntityID))
                        {
                            ClassTrace.TraceVerbose("IsUserAAllowedToReceiveStatusFromUserB", "Found matching group");

                            foreach (QualilifiedEntityID userInGroup in m_GroupMembers[qualilifiedEntityID])
                            {
                                if (userInGroup.iSiteID == entityIDuserA.iSiteID && userInGroup.iEntityID == entityIDuserA.iEntityID)
                                {
                                    ClassTrace.TraceVerbose("IsUserAAllowedToReceiveStatusFromUserB", "Found matching user ({0}) by group {1}", userInGroup, qualilifiedEntityID.ToString());
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            // Reached when no group and no direct relation matched, including the case where no
            // entities are configured at all.
            return false;
        }        


        
        /// <summary>
        /// Purge all internal data
        /// </summary>
        public void Clear()
        {
            // After this call every check between two different users returns false, until a new
            // manager is built.
            this.m_GroupMembers.Clear();
            this.m_SignalToRelations.Clear();
            this.m_UserGroupsMembers.Clear();
            this.mutualSignallingMap.Clear();
        }


        /// <summary>
        /// Returns the base hash, so two managers that Equals reports as equal can still give
        /// different hash codes.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        /// <summary>
        /// Compares the three relation collections by content. The mutual map is left out because
        /// it is derived from the signal relations.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is SigRelAuthManager)
            {
                SigRelAuthManager SigRelAutManagerSecond = obj as SigRelAuthManager;

                // Check all internal collections
                if (!this.m_GroupMembers.Equals(SigRelAutManagerSecond.m_GroupMembers))
                {
                    return false;
                }
                if (!this.m_UserGroupsMembers.Equals(SigRelAutManagerSecond.m_UserGroupsMembers))
                {
                    return false;
                }
                if (!this.m_SignalToRelations.Equals(SigRelAutManagerSecond.m_SignalToRelations))
                {
                    return false;
                }
                // if no difference has been found return true
                return true;
            }
            else
            {
                // For any object that is not a manager this falls back to reference equality.
                return base.Equals(obj);
            }
        }



        /// <summary>
        /// New list type to hold a simple dictionary of user IDs to keep track of users in a given group or
        /// to keep track of groups that a user belongs to. Needs a class of its own to help with the compare 
        /// method.
        /// </summary>
        internal class EntityMemberRelationList : Dictionary<QualilifiedEntityID, HashSet<QualilifiedEntityID>>
        {
            /// <summary>
            /// Creates a new list used to keep track of user / group combinations and its reagards all users belonging to a certain
            /// group or all groups a given user belongs to.
            /// </summary>
            /// <param name="capacity">Inital size of the underlying list.</param>
            public EntityMemberRelationList(int capacity)
                : base(capacity)
            {
            }


            /// <summary>
            /// Puts or creates a new owner in / to the dictionary and associates the owned / 
            /// member entity with it.
            /// </summary>
            /// <param name="OwnerID">Group id of the group or user in case of a user object</param>
            /// <param name="OwnedEntityID">User id of the member or group id of a user if user is key</param>
            /// <param name="StartCapacityOfOwnedItemList">Initial capacity of the value list when this Owner is created</param>
            public void AddMembershipRelation(QualilifiedEntityID OwnerID, QualilifiedEntityID OwnedEntityID, int StartCapacityOfOwnedItemList)
            {
                // The owner's set is created lazily on its first member, so an owner never exists
                // with an empty set.
                if (!this.ContainsKey(OwnerID))
                {   // if there is no list yet, create one for this group
                    this.Add(OwnerID, new HashSet<QualilifiedEntityID>());
                }

                // add the user to the respective group's list of users
                base[OwnerID].Add(OwnedEntityID);
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            /// <summary>
            /// Compares by content: the same owners, the same set sizes, then every member of each
            /// set. Order does not matter.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is SigRelAuthManager.EntityMemberRelationList)
                {
                    SigRelAuthManager.EntityMemberRelationList oSecondMemberRelationList = obj as SigRelAuthManager.EntityMemberRelationList;

                    // First check whether both lists have the same number of elements
                    if (oSecondMemberRelationList.Count != this.Count)
                    {
                        return false;
                    }
                    // mare sure that each entry is present, that can also be tested by checking the number of items per entry
                    foreach (QualilifiedEntityID iThisKey in this.Keys)
                    {
                        // The counts were already found equal, so one-way key containment is
                        // enough to prove the key sets are the same.
                        if (!oSecondMemberRelationList.ContainsKey(iThisKey))
                        {
                            return false;
                        }

                        if (oSecondMemberRelationList[iThisKey].Count != this[iThisKey].Count)
                        {
                            return false;
                        }
                    }
                    // finaly compare the items of all entries to make sure the references are the same
                    foreach (QualilifiedEntityID iThisKey in this.Keys)
                    {
                        foreach (QualilifiedEntityID iThisListItem in this[iThisKey])
                        {
                            if (!oSecondMemberRelationList[iThisKey].Contains(iThisListItem))
                            {
                                return false;
                            }
                        }
                    }
                    // if no difference was found return true as the lists seem to be identical
                    return true;
                }
                else
                {
                    return base.Equals(obj);
                }
            }
        }



        /// <summary>
        /// New list type to hold a dictionary of sender entities, their receivers and the signal types allowed
        /// between them. Needs a class of its own to help with the compare method.
        /// </summary>
        internal class EntitySignalRelationList : Dictionary<QualilifiedEntityID, Dictionary<QualilifiedEntityID, SignalType>>
        {
            /// <summary>
            /// The capacity only sizes the outer dictionary up front.
            /// </summary>
            public EntitySignalRelationList(int capacity)
                : base(capacity)
            {
            }


            /// <summary>
            /// A new pair starts at Unknown (0), so the OR below leaves exactly the configured
            /// bits. Repeated calls add bits and never remove any.
            /// </summary>
            public void AddSignalRelation(QualilifiedEntityID SenderID, QualilifiedEntityID ReceiverID, int StartCapacityReceiverList, SignalType eSignalType)
            {
                if (!this.ContainsKey(SenderID))
                {
                    this.Add(SenderID, new Dictionary<QualilifiedEntityID, SignalType>(StartCapacityReceiverList));
                }
                if (!this[SenderID].ContainsKey(ReceiverID))
                {
                    this[SenderID].Add(ReceiverID, SignalType.Unknown);
                }

                this[SenderID][ReceiverID] |= eSignalType;
            }


            /// <summary>
            /// Returns a new dictionary on each call, so later relation changes do not update a map
            /// that was read earlier.
            /// </summary>
            public Dictionary<QualilifiedEntityID, SignalType> GetMutualSignallingMap ()
            {
                Dictionary<QualilifiedEntityID, SignalType> MutualSignallingMap = new Dictionary<QualilifiedEntityID, SignalType>();

                foreach (QualilifiedEntityID SenderID in this.Keys)
                {
                    // Only a relation from a group to that same group counts. User self-relations
                    // are left out.
                    if ((SenderID.eQualilifiedEntityType == QualilifiedEntityType.Group) && this[SenderID].ContainsKey(SenderID))
                    {                        
                        MutualSignallingMap[SenderID] = this[SenderID][SenderID];
                    }
                }
                return MutualSignallingMap;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            /// <summary>
            /// Two lists are equal only if they hold the same sender/receiver pairs with the same
            /// combined signal type on each pair.
            /// </summary>
            public override bool Equals(object obj)
            {
                if (obj is SigRelAuthManager.EntitySignalRelationList)
                {
                    SigRelAuthManager.EntitySignalRelationList oSecondObject = obj as SigRelAuthManager.EntitySignalRelationList;

                    // first check the primary dictionaries for size difference
                    if (oSecondObject.Count != this.Count)
                    {
                        return false;
                    }
                    // then check the list items in the primary keys to make sure they contain the same number of references
                    foreach (QualilifiedEntityID OuterKey in this.Keys)
                    {
                        if (!oSecondObject.ContainsKey(OuterKey))
                        {
                            return false;
                        }
                        if (oSecondObject[OuterKey].Count != this[OuterKey].Count)
                        {
                            return false;
                        }
                    }
                    // finaly iterate over all inner dictionaries and check whether they contain the same values
                    foreach (QualilifiedEntityID OuterKey in this.Keys)
                    {
                        foreach (QualilifiedEntityID InnerKey in this[OuterKey].Keys)
                        {
                            if (!oSecondObject[OuterKey].ContainsKey(InnerKey))
                            {
                                return false;
                            }
                            if (oSecondObject[OuterKey][InnerKey] != this[OuterKey][InnerKey])
                            {
                                return false;
                            }
                        }
                    }
                    // if no difference has been found it seems to be the same object
                    return true;
                }
                else
                {
                    return base.Equals(obj);
                }
            }
        }

    }
}
