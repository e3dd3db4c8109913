/*
 * Defines the phonebook record types that are serialized as data contracts, a wrapper that writes
 * one entity and its records as rows of the client phone book data set, and a dictionary that
 * stores every record by ref ID and indexes the records by entity ID under one lock. MergeList
 * uses each record type's Equals to decide which stored record an incoming one updates. It then
 * calls that record's SetData, which copies only changed fields and takes the incoming timestamp
 * only when something differed. GetAllEntries groups the stored records into
 * PBXPhonebookDataEntry2 objects. AddPBXPhonebookRows then applies the hidden, search and status
 * visibility rules while adding rows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;
using IpPbxCDSSharedServiceLib.CommonModules;
using IpPbxCDSSharedServiceLib.CDS;
using RenviLix.ChangeManagement;

namespace RenviLix.Server.PhonebookManager
{
    /// <summary>
    /// Phone number attached to an entity. Its identity is the pair of number and entity ID, so a
    /// changed number counts as a different entry and not as an update of this one.
    /// </summary>
    [DataContract]
    public class TPBXPhonebookExternalNumberData : TPBXPhonebookDataEntryBase
    {
        [DataMember]
        public string m_strNumber = null;
        [DataMember]
        public bool m_bHide = false;
        [DataMember]
        public bool m_bIsInternalNumber = false;
        [DataMember]
        public int m_iExternalNumberID = 0;

        /// <summary>
        /// Two external numbers match only when both m_strNumber and m_EntityID are equal. Any
        /// other kind of object falls through to the base comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is TPBXPhonebookExternalNumberData)
            {
                return m_strNumber.Equals(((TPBXPhonebookExternalNumberData)obj).m_strNumber) && m_EntityID.Equals(((TPBXPhonebookExternalNumberData)obj).m_EntityID);
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Runs base.SetData first, then copies the hide flag, internal flag and external number ID
        /// when they differ. m_strNumber is not copied because a record reaches this method through
        /// an Equals match, so the number is already the same.
        /// </summary>
        internal override void SetData(TPBXPhonebookDataEntryBase data)
        {
            bool bChanged = false;

            base.SetData(data);

            if (data is TPBXPhonebookExternalNumberData)
            {
                if(m_bHide != ((TPBXPhonebookExternalNumberData)data).m_bHide)
                {
                    m_bHide = ((TPBXPhonebookExternalNumberData)data).m_bHide;
                    bChanged = true;
                }
                
                if(m_bIsInternalNumber != ((TPBXPhonebookExternalNumberData)data).m_bIsInternalNumber)
                {
                    m_bIsInternalNumber = ((TPBXPhonebookExternalNumberData)data).m_bIsInternalNumber;
                    bChanged = true;
                }
                
                if (m_iExternalNumberID != ((TPBXPhonebookExternalNumberData)data).m_iExternalNumberID)
                {
                    m_iExternalNumberID = ((TPBXPhonebookExternalNumberData)data).m_iExternalNumberID;
                    bChanged = true; 
                }
                    
            }

            // bChanged can only become true inside the type check above, so this cast always meets
            // the type already tested. Changes made by base.SetData alone do not move the
            // timestamp here.
            if (bChanged)
            {            
                m_lTimeStamp = ((TPBXPhonebookExternalNumberData)data).m_lTimeStamp;
            }

            PhonebookManager.ClassTrace.TraceVerbose("SetData", "{0}, {1}", this.GetType().Name, bChanged);
        }

        /// <summary>
        /// XOR of the entity ID and number hashes, the same two fields that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return m_EntityID.GetHashCode() ^ m_strNumber.GetHashCode();
        }
    }

    /// <summary>
    /// Phonebook entry with its own name, numbers and description. It is stored as its own head
    /// entity in PhonebookEntryListEx and produces at most one row in AddPBXPhonebookRows.
    /// </summary>
    [DataContract]
    public class TPBXEditablePhonebookEntryData : TPBXPhonebookDataEntryBase
    {
        [DataMember]
        public string m_strName = null;
        [DataMember]
        public string m_strNumber = null;
        [DataMember]
        public string m_strDialNumber = null;
        [DataMember]
        public bool m_bHide = false;
        [DataMember]
        public string m_strDescription = null;

        /// <summary>
        /// Copies each field that differs from an incoming entry of the same type. An incoming
        /// entry of any other type goes to base.SetData instead.
        /// </summary>
        internal override void SetData(TPBXPhonebookDataEntryBase data)
        {
            if (data is TPBXEditablePhonebookEntryData)
            {
                bool bChanged = false;
                TPBXEditablePhonebookEntryData pbEntry = (TPBXEditablePhonebookEntryData)data;

                if (!m_strName.Equals(pbEntry.m_strName))
                {
                    bChanged = true;
                    m_strName = pbEntry.m_strName;
                }

                if (!m_strNumber.Equals(pbEntry.m_strNumber))
                {
                    bChanged = true;
                    m_strNumber = pbEntry.m_strNumber;
                }

                if (!m_strDialNumber.Equals(pbEntry.m_strDialNumber))
                {
                    bChanged = true;
                    m_strDialNumber = pbEntry.m_strDialNumber;
                }

                if (!m_bHide.Equals(pbEntry.m_bHide))
                {
                    bChanged = true;
                    m_bHide = pbEntry.m_bHide;
                }

                // The description is compared ignoring case under the invariant culture. For
                // example, "Sales" replacing "SALES" counts as no change, so the old text stays
                // and the incoming timestamp is not taken.
                if (!m_strDescription.Equals(pbEntry.m_strDescription, StringComparison.InvariantCultureIgnoreCase))
                {
                    bChanged = true;
                    m_strDescription = pbEntry.m_strDescription;
                }

                // otherwise it may trigger a new DataSet that contains outdated data
                if (bChanged)
                {
                    m_lTimeStamp = pbEntry.m_lTimeStamp;
                }

                PhonebookManager.ClassTrace.TraceVerbose("SetData", "{0}, {1}", this.GetType().Name, bChanged);
            }
            else
            {
                base.SetData(data);
            }
        }

        // only m_EntityID is checked to avoid unnecessary updates
        public override bool Equals(object obj)
        {
            if (obj is TPBXEditablePhonebookEntryData)
            {
                return m_EntityID.Equals(((TPBXEditablePhonebookEntryData)obj).m_EntityID);
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Hash built only from the entity ID, consistent with Equals above.
        /// </summary>
        public override int GetHashCode()
        {
            return m_EntityID.GetHashCode();
        }
    }
    
    /// <summary>
    /// Group head entity, matched by entity ID alone. A rename or description edit therefore
    /// reaches the stored group through SetData instead of adding a second group.
    /// </summary>
    [DataContract]
    public class TPBXPhonebookGroupData : TPBXPhonebookDataEntryBase
    {
        [DataMember]
        public string m_strName = null;
        [DataMember]
        public string m_strDescription = null;

        internal override void SetData(TPBXPhonebookDataEntryBase data)
        {
            if (data is TPBXPhonebookGroupData)
            {
                bool bChanged = false;
                TPBXPhonebookGroupData pbGroup = (TPBXPhonebookGroupData)data;

                // Both strings are compared ordinally and case-sensitively, unlike the editable
                // entry's description.
                if (!m_strName.Equals(pbGroup.m_strName))
                {
                    bChanged = true;
                    m_strName = pbGroup.m_strName;
                }

                if (!m_strDescription.Equals(pbGroup.m_strDescription))
                {
                    bChanged = true;
                    m_strDescription = pbGroup.m_strDescription;
                }

                if (bChanged)
                {
                    m_lTimeStamp = pbGroup.m_lTimeStamp;
                }

                PhonebookManager.ClassTrace.TraceVerbose("SetData", "{0}, {1}", this.GetType().Name, bChanged);
            }
            else
            {
                base.SetData(data);
            }
        }

        public override bool Equals(object obj)
        {
            if (obj is TPBXPhonebookGroupData)
            {
                return m_EntityID.Equals(((TPBXPhonebookGroupData)obj).m_EntityID);
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return m_EntityID.GetHashCode();
        }
    }

    /// <summary>
    /// E-mail address of a user. Its identity is the trimmed address plus m_iType, not the entity
    /// ID, so one entity can hold several addresses.
    /// </summary>
    [DataContract]
    public class TPBXPhonebookUserEmailAddressData : TPBXPhonebookDataEntryBase
    {
        [DataMember]
        public int m_iType = 0;
        [DataMember]
        public string m_strAddress = null;
        [DataMember]
        public QualilifiedEntityID m_cUserID;

        /// <summary>
        /// The incoming address is trimmed before it is compared and stored. A difference in type,
        /// address or user ID takes the incoming timestamp and raises a change notification.
        /// </summary>
        internal override void SetData(TPBXPhonebookDataEntryBase data)
        {
            if (data is TPBXPhonebookUserEmailAddressData)
            {
                bool bChanged = false;
                TPBXPhonebookUserEmailAddressData pbMailAccount = (TPBXPhonebookUserEmailAddressData)data;

                if (!m_iType.Equals(pbMailAccount.m_iType))
                {
                    bChanged = true;
                    m_iType = pbMailAccount.m_iType;
                }

                if (!m_strAddress.Equals(pbMailAccount.m_strAddress.Trim()))
                {
                    bChanged = true;
                    m_strAddress = pbMailAccount.m_strAddress.Trim();
                }

                if (!m_cUserID.Equals(pbMailAccount.m_cUserID))
                {
                    bChanged = true;
                    m_cUserID = pbMailAccount.m_cUserID;
                }

                if (bChanged)
                {
                    m_lTimeStamp = pbMailAccount.m_lTimeStamp;

                    // An update of this type is reported through the Notify override below, in the
                    // same way as a newly added record.
                    Notify(false);
                }

                PhonebookManager.ClassTrace.TraceVerbose("SetData", "{0}, {1}", this.GetType().Name, bChanged);
            }
            else
            {
                base.SetData(data);
            }
        }

        /// <summary>
        /// Queues a phonebook change for this record via UserNotifyQueue. MergeList calls
        /// Notify(false) when it adds a record, and SetData above calls it when fields change.
        /// </summary>
        internal override void Notify(bool deleted = false)
        {
            UserNotifyQueue.NotifyPhonebookChanged(this, deleted, false);
        }
        
        /// <summary>
        /// The addresses on both sides are trimmed before they are compared.
        /// " a@b" therefore matches "a@b" of the same type.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is TPBXPhonebookUserEmailAddressData)
            {
                return m_strAddress.Trim().Equals(((TPBXPhonebookUserEmailAddressData)obj).m_strAddress.Trim()) &&
                       m_iType.Equals(((TPBXPhonebookUserEmailAddressData)obj).m_iType);
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Hashes only the trimmed address, so two entries that differ only in type share a hash
        /// and Equals tells them apart.
        /// </summary>
        public override int GetHashCode()
        {
            return m_strAddress.Trim().GetHashCode();
        }
    }

    /// <summary>
    /// Picture file reference for an entity. Its identity is the file ID plus the entity ID, so a
    /// new FileId is added as a new record and the old one is deleted during a merge.
    /// </summary>
    [DataContract]
    public class TPBXPhonebookUserBitmapData : TPBXPhonebookDataEntryBase
    {
        [DataMember]
        public Guid FileId { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public DateTime LastModificationTime { get; set; }
        [DataMember]
        public bool Compressed { get; set; }

        public override bool Equals(object obj)
        {
            if (obj is TPBXPhonebookUserBitmapData)
            {
                return FileId.Equals(((TPBXPhonebookUserBitmapData)obj).FileId) && m_EntityID.Equals(((TPBXPhonebookUserBitmapData)obj).m_EntityID);
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return m_EntityID.GetHashCode() ^ FileId.GetHashCode() ^ LastModificationTime.GetHashCode();
        }

        /// <summary>
        /// Follows the same pattern as the external number: base.SetData runs first, then FileId,
        /// FileName, LastModificationTime and Compressed are each copied when they differ.
        /// </summary>
        internal override void SetData(TPBXPhonebookDataEntryBase data)
        {
            base.SetData(data);

            bool bDataModified = false;

            if (data is TPBXPhonebookUserBitmapData)
            {
                if (!FileId.Equals(((TPBXPhonebookUserBitmapData)data).FileId))
                {
                    FileId = ((TPBXPhonebookUserBitmapData)data).FileId;
                    bDataModified = true;
                }

                if (!FileName.Equals(((TPBXPhonebookUserBitmapData)data).FileName))
                {
                    FileName = ((TPBXPhonebookUserBitmapData)data).FileName;
                    bDataModified = true;
                }

                if (!LastModificationTime.Equals(((TPBXPhonebookUserBitmapData)data).LastModificationTime))
                {
                    LastModificationTime = ((TPBXPhonebookUserBitmapData)data).LastModificationTime;
                    bDataModified = true;
                }

                if (!Compressed.Equals(((TPBXPhonebookUserBitmapData)data).Compressed))
                {
                    Compressed = ((TPBXPhonebookUserBitmapData)data).Compressed;
                    bDataModified = true;
                }
            }

            // bDataModified is only set inside the type check, so the cast below is to the type
            // already tested.
            if (bDataModified)
            {
                m_lTimeStamp = ((TPBXPhonebookUserBitmapData)data).m_lTimeStamp;
            }

            PhonebookManager.ClassTrace.TraceVerbose("SetData", "{0}, {1}", this.GetType().Name, bDataModified);
        }
    }

    /// <summary>
    /// Presence status of one user. AddPBXPhonebookRows reads m_eStatus when the receiver is
    /// allowed to see it.
    /// </summary>
    [DataContract]
    public class TPBXPhonebookStatusEntry2 : TPBXPhonebookDataEntryBase
    {
        [DataMember]
        public PhonebookStatus m_eStatus;

        public TPBXPhonebookStatusEntry2() { }

        /// <summary>
        /// Builds the entity ID from the site and user ID. For example, site 1 and user 42 give
        /// QualilifiedEntityID(1, 42).
        /// </summary>
        internal TPBXPhonebookStatusEntry2(int iSiteID, int iUserID, PhonebookStatus eStatus)
        {
            m_EntityID = new QualilifiedEntityID(iSiteID, iUserID);
            m_eStatus = eStatus;
        }
    }

    /// <summary>
    /// Away text and forwarding settings of one user.
    /// </summary>
    [DataContract]
    public class TPBXPhonebookRichStatusEntry : TPBXPhonebookDataEntryBase
    {
        [DataMember]
        public string m_sAwayText = null;

        [DataMember]
        public bool m_bUnconditionalForwarding = false;

        [DataMember]
        public string m_sForwardingNumber = null;

        [DataMember]
        public bool m_bUnconditionalForwardingToVoiceMail = false;

        /// <summary>
        /// Only the away text starts as an empty string; the forwarding number stays null.
        /// </summary>
        public TPBXPhonebookRichStatusEntry() 
        {
            m_sAwayText = String.Empty;
        }

        internal TPBXPhonebookRichStatusEntry(int iSiteID, int iUserID, string sAwayText, bool bUnconditionalForwarding, string sForwardingNumber, bool bUnconditionalForwardingToVoiceMail)
        {
            m_EntityID = new QualilifiedEntityID(iSiteID, iUserID);

            m_sAwayText = sAwayText;
            m_bUnconditionalForwarding = bUnconditionalForwarding;
            m_bUnconditionalForwardingToVoiceMail = bUnconditionalForwardingToVoiceMail;
            m_sForwardingNumber = sForwardingNumber;
        }

        /// <summary>
        /// Compares the away text and forwarding number ordinally, then both forwarding flags. Any
        /// difference takes the incoming timestamp, and an incoming entry of another type goes to
        /// base.SetData.
        /// </summary>
        internal override void SetData(TPBXPhonebookDataEntryBase data)
        {
            if (data is TPBXPhonebookRichStatusEntry)
            {
                bool bChanged = false;
                TPBXPhonebookRichStatusEntry pbRichStatus = (TPBXPhonebookRichStatusEntry)data;
                                                                                                                              
                if (!m_sAwayText.Equals(pbRichStatus.m_sAwayText))
                {
                    bChanged = true;
                    m_sAwayText = pbRichStatus.m_sAwayText;
                }

                if (!m_sForwardingNumber.Equals(pbRichStatus.m_sForwardingNumber))
                {
                    bChanged = true;
                    m_sForwardingNumber = pbRichStatus.m_sForwardingNumber;
                }

                if (!m_bUnconditionalForwardingToVoiceMail.Equals(pbRichStatus.m_bUnconditionalForwardingToVoiceMail))
                {
                    bChanged = true;
                    m_bUnconditionalForwardingToVoiceMail = pbRichStatus.m_bUnconditionalForwardingToVoiceMail;
                }

                if (!m_bUnconditionalForwarding.Equals(pbRichStatus.m_bUnconditionalForwarding))
                {
                    bChanged = true;
                    m_bUnconditionalForwarding = pbRichStatus.m_bUnconditionalForwarding;
                }

                if (bChanged)
                {
                    m_lTimeStamp = pbRichStatus.m_lTimeStamp;
                }

                PhonebookManager.ClassTrace.TraceVerbose("SetData", "{0}, {1}", this.GetType().Name, bChanged);
            }
            else
            {
                base.SetData(data);
            }
        }
    }
    
    /// <summary>
    /// Pairs one head record (group, user or editable entry) with the other records stored under
    /// the same entity ID, so that they can be written as phone book rows.
    /// </summary>
    public class PBXPhonebookDataEntry2
    {
        private TPBXPhonebookDataEntryBase m_EntityData;
        private TPBXPhonebookDataEntryBase[] m_aElements = null;

        public PBXPhonebookDataEntry2(TPBXPhonebookDataEntryBase entityData, TPBXPhonebookDataEntryBase[] aElements)
        {
            m_aElements = aElements;
            m_EntityData = entityData;
        }

        /// <summary>
        /// Entity ID of the head record.
        /// </summary>
        public QualilifiedEntityID EntitiyID
        {
            get
            {
                return m_EntityData.m_EntityID;
            }
        }

        /// <summary>
        /// Name of the head for groups, users and editable entries. Any other head type gives an
        /// empty string.
        /// </summary>
        private string Name
        {
            get
            {
                if (m_EntityData is TPBXPhonebookGroupData)
                {
                    return ((TPBXPhonebookGroupData)m_EntityData).m_strName;
                }
                if (m_EntityData is TPBXPhonebookUserData)
                {
                    return ((TPBXPhonebookUserData)m_EntityData).m_strName;
                }
                if (m_EntityData is TPBXEditablePhonebookEntryData)
                {
                    return ((TPBXEditablePhonebookEntryData)m_EntityData).m_strName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Description for groups and users only. Editable entries get an empty comment, so their
        /// m_strDescription never reaches a row.
        /// </summary>
        private string Comment
        {
            get
            {
                if (m_EntityData is TPBXPhonebookGroupData)
                {
                    return ((TPBXPhonebookGroupData)m_EntityData).m_strDescription;
                }
                if (m_EntityData is TPBXPhonebookUserData)
                {
                    return ((TPBXPhonebookUserData)m_EntityData).m_strDescription;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Appends rows for this entity to ds.PBXPhoneBook after filtering. When both search flags
        /// are set, a row needs both its name and its number to match SearchString. statusEntry may
        /// be null; every row then carries NoStatus.
        /// </summary>
        public void AddPBXPhonebookRows(
            TPBXPhonebookStatusEntry2 statusEntry,
            int iReceiverSiteID, int iReceiverUserID,
            DataSetPhoneClient ds,
            bool bShowHidden, bool bSearchNumbers, bool bSearchNames, string SearchString)
        {
            // An editable entry yields at most one row, built from its own fields; m_aElements is
            // not read.
            if (m_EntityData is TPBXEditablePhonebookEntryData)
            {
                TPBXEditablePhonebookEntryData editablePhonebookEntry = (TPBXEditablePhonebookEntryData)m_EntityData;

                if (!bShowHidden && editablePhonebookEntry.m_bHide) return;
                // The hidden, number and name filters each return early, so a failed filter drops
                // the whole entry.
                if (bSearchNumbers && !PhonebookManager.IsSqlLikeMatch(editablePhonebookEntry.m_strNumber, SearchString)) return;
                if (bSearchNames && !PhonebookManager.IsSqlLikeMatch(editablePhonebookEntry.m_strName, SearchString)) return;

                PhonebookStatus eStatus = PhonebookStatus.NoStatus;
                // Editable rows always carry NoStatus and their own entity ID as the
                // editable entry ID.
                DataSetPhoneClient.PBXPhoneBookRow row = ds.PBXPhoneBook.AddPBXPhoneBookRow(Name, editablePhonebookEntry.m_strNumber, editablePhonebookEntry.m_bHide, true, Comment, ((EntityID)editablePhonebookEntry.m_EntityID).iEntityID, (short)eStatus);
                row.UserID = 0;
            }
            else
            {
                // For groups and users, the name filter is applied once to the head. If it fails,
                // none of the element rows are added.
                if (m_EntityData is TPBXPhonebookGroupData)
                {
                    if (bSearchNames && !PhonebookManager.IsSqlLikeMatch(Name, SearchString)) return;
                }
                if (m_EntityData is TPBXPhonebookUserData)
                {
                    if (bSearchNames && !PhonebookManager.IsSqlLikeMatch(Name, SearchString)) return;
                }

                // Adds one row per internal or external number element. Elements of other types
                // stored under the same entity, such as e-mail, bitmap or status records, add no
                // row.
                foreach (TPBXPhonebookDataEntryBase data in m_aElements)
                {
                    if (data is TPBXPhonebookInternalNumberData)
                    {
                        TPBXPhonebookInternalNumberData entryInternalNumber = (TPBXPhonebookInternalNumberData)data;

                        // The hidden and number filters skip only this element, not the whole
                        // entity.
                        if (!bShowHidden && entryInternalNumber.m_bHide) continue;
                        if (bSearchNumbers && !PhonebookManager.IsSqlLikeMatch(entryInternalNumber.m_strNumber, SearchString)) continue;

                        PhonebookStatus eStatus = PhonebookStatus.NoStatus;
                        if (m_EntityData is TPBXPhonebookUserData && statusEntry != null)
                        {
                            // Status is exposed only for users, and only when a status entry
                            // exists, the receiver is a real user (ID not 0) and the visibility
                            // rule allows it. Otherwise it stays NoStatus.
                            if ((iReceiverUserID != 0) &&
                                PhonebookManager.IsUserAAllowedToReceivePhonebookStatusFromUserB(
                                    iReceiverSiteID, iReceiverUserID,
                                    ((EntityID)data.m_EntityID).iSiteID, ((EntityID)data.m_EntityID).iEntityID))
                            {
                                eStatus = statusEntry.m_eStatus;
                            }
                        }
                        // Non-editable rows pass false and 0 where the editable row passes true
                        // and its entity ID. The editable entry ID column is then set to null
                        // below.
                        DataSetPhoneClient.PBXPhoneBookRow row = ds.PBXPhoneBook.AddPBXPhoneBookRow(Name, entryInternalNumber.m_strNumber, entryInternalNumber.m_bHide, false, Comment, 0, (short)eStatus);
                        row.UserID = 0;
                        // Row UserID is set to the head's entity ID only for user entities on the
                        // local site, SyncManager.SyncManager.iSideID. For example, user 42 on
                        // site 3 gets UserID 42 when the local site is 3, and UserID stays 0 on
                        // any other site.
                        if (m_EntityData.m_EntityID.eQualilifiedEntityType == QualilifiedEntityType.User)
                        {
                            if (((EntityID)m_EntityData.m_EntityID).iSiteID == SyncManager.SyncManager.iSideID)
                            {
                                row.UserID = ((EntityID)m_EntityData.m_EntityID).iEntityID;
                            }
                        }
                        row.SetEditableEntryIDNull();
                    }
                    // Same handling as for internal numbers, including the status visibility check
                    // and the UserID rule.
                    if (data is TPBXPhonebookExternalNumberData)
                    {
                        TPBXPhonebookExternalNumberData entryExternalNumber = (TPBXPhonebookExternalNumberData)data;

                        if (!bShowHidden && entryExternalNumber.m_bHide) continue;
                        if (bSearchNumbers && !PhonebookManager.IsSqlLikeMatch(entryExternalNumber.m_strNumber, SearchString)) continue;

                        PhonebookStatus eStatus = PhonebookStatus.NoStatus;
                        if (m_EntityData is TPBXPhonebookUserData && statusEntry != null)
                        {
                            if ((iReceiverUserID != 0) &&
                                PhonebookManager.IsUserAAllowedToReceivePhonebookStatusFromUserB(
                                    iReceiverSiteID, iReceiverUserID,
                                    ((EntityID)data.m_EntityID).iSiteID, ((EntityID)data.m_EntityID).iEntityID))
                            {
                                eStatus = statusEntry.m_eStatus;
                            }
                        }
                        DataSetPhoneClient.PBXPhoneBookRow row = ds.PBXPhoneBook.AddPBXPhoneBookRow(Name, entryExternalNumber.m_strNumber, entryExternalNumber.m_bHide, false, Comment, 0, (short)eStatus);
                        row.UserID = 0;
                        if (m_EntityData.m_EntityID.eQualilifiedEntityType == QualilifiedEntityType.User)
                        {
                            if (((EntityID)m_EntityData.m_EntityID).iSiteID == SyncManager.SyncManager.iSideID)
                            {
                                row.UserID = ((EntityID)m_EntityData.m_EntityID).iEntityID;
                            }
                        }
                        row.SetEditableEntryIDNull();
                    }
                }
            }
        }
    }

	/// <summary>
	/// Stores every phonebook record by ref ID in the dictionary itself and keeps two indexes by
	/// entity ID. m_dEntityMap holds the head record (group, user or editable entry), and
	/// m_dEntityElementsMap holds the ref IDs of all records under that entity, head included.
	/// </summary>
	internal class PhonebookEntryListEx : Dictionary<long, TPBXPhonebookDataEntryBase>
	{
		/// <summary>
		/// One head record per entity; a later head with the same entity ID replaces the earlier
		/// one.
		/// </summary>
		Dictionary<QualilifiedEntityID, TPBXPhonebookDataEntryBase> m_dEntityMap;
		/// <summary>
		/// Ref IDs of each entity in the order they were added, minus any that were removed.
		/// </summary>
		Dictionary<QualilifiedEntityID, List<long>> m_dEntityElementsMap;

		/// <summary>
		/// Guards the base dictionary and both indexes together. A C# lock is reentrant, so
		/// MergeList can call Add and Remove while holding it.
		/// </summary>
		private object m_Lock = new object();

		/// <summary>
		/// Default capacity of 100 for the ref ID dictionary.
		/// </summary>
		public PhonebookEntryListEx()
			: base(100)
		{
			m_dEntityMap = new Dictionary<QualilifiedEntityID, TPBXPhonebookDataEntryBase>();
			m_dEntityElementsMap = new Dictionary<QualilifiedEntityID, List<long>>();
		}

		public PhonebookEntryListEx(int capacity)
			: base(capacity)
		{
			m_dEntityMap = new Dictionary<QualilifiedEntityID, TPBXPhonebookDataEntryBase>(capacity);
			m_dEntityElementsMap = new Dictionary<QualilifiedEntityID, List<long>>(capacity);
		}

		/// <summary>
		/// Adds the record under its ref ID. Dictionary.Add throws ArgumentException if that ref ID
		/// is already stored, before either index changes. Every record, head or element, is
		/// appended to its entity's ref ID list, which is created with capacity 3 on first use.
		/// </summary>
		public void Add(TPBXPhonebookDataEntryBase entry)
		{
			lock (m_Lock)
			{
				PhonebookManager.ClassTrace.TraceVerbose("Add", "([{0},{1}]", entry.m_EntityID.ToString(), entry.GetType().Name);
				
				base.Add(entry.m_lRefID, entry);

				if (entry is TPBXPhonebookGroupData ||
					entry is TPBXPhonebookUserData ||
					entry is TPBXEditablePhonebookEntryData)
				{
					if (m_dEntityMap.ContainsKey(entry.m_EntityID))
					{
						m_dEntityMap[entry.m_EntityID] = entry;
					}
					else
					{
						m_dEntityMap.Add(entry.m_EntityID, entry);
					}
				}

				if (!m_dEntityElementsMap.ContainsKey(entry.m_EntityID))
				{
					m_dEntityElementsMap.Add(entry.m_EntityID, new List<long>(3));
				}

				m_dEntityElementsMap[entry.m_EntityID].Add(entry.m_lRefID);
			}
		}

		/// <summary>
		/// Gets List of RefIDs related to EntityID (UserID)
		/// </summary>
		/// <param name="iSiteID"></param>
		/// <param name="iUserID"></param>
		/// <returns></returns>
		public List<long> GetEntryRefIDByUserID(int iSiteID, int iUserID)
		{
			lock (m_Lock)
			{
				QualilifiedEntityID entryID = new QualilifiedEntityID(iSiteID, iUserID);

				// Returns the list stored in the index itself, so later calls to Add, Remove or
				// Clear change what the caller holds. An unknown ID gets a new empty list.
				return m_dEntityElementsMap.ContainsKey(entryID) ? m_dEntityElementsMap[entryID] : new List<long>(0);
			}
		}

		/// <summary>
		/// Reverses Add: drops the ref ID, the head mapping if the record is a head type, and the
		/// ref ID from the entity's list. The list is deleted once it is empty. Removing a head
		/// drops its m_dEntityMap entry even while element records remain, so GetAllEntries stops
		/// returning that entity.
		/// </summary>
		public void Remove(TPBXPhonebookDataEntryBase entry)
		{
			lock (m_Lock)
			{
				base.Remove(entry.m_lRefID);

				if (entry is TPBXPhonebookGroupData ||
					entry is TPBXPhonebookUserData ||
					entry is TPBXEditablePhonebookEntryData)
				{
					m_dEntityMap.Remove(entry.m_EntityID);
				}

				if (m_dEntityElementsMap.ContainsKey(entry.m_EntityID))
				{
					m_dEntityElementsMap[entry.m_EntityID].Remove(entry.m_lRefID);

					if (m_dEntityElementsMap[entry.m_EntityID].Count == 0)
					{
						m_dEntityElementsMap.Remove(entry.m_EntityID);
					}
				}
			}
		}

		/// <summary>
		/// Hides Dictionary.Clear so that all three collections are emptied under the lock. Each
		/// list is cleared first, so lists handed out earlier by GetEntryRefIDByUserID end up empty
		/// as well.
		/// </summary>
		public new void Clear()
		{
			lock (m_Lock)
			{
				base.Clear();
				m_dEntityMap.Clear();

				foreach (List<long> list in m_dEntityElementsMap.Values)
				{
					list.Clear();
				}
				m_dEntityElementsMap.Clear();
			}
		}

		/// <summary>
		/// Returns the first record in the entity's ref ID list that is still stored, whether head
		/// or element. This is the earliest added record that remains. Returns null when the entity
		/// is unknown.
		/// </summary>
		public TPBXPhonebookDataEntryBase GetEntry(QualilifiedEntityID entryID)
		{
			lock (m_Lock)
			{
				if (m_dEntityElementsMap.TryGetValue(entryID, out List<Int64> list))
				{
					foreach (Int64 iRefID in list)
					{
						if (this.TryGetValue(iRefID, out TPBXPhonebookDataEntryBase entry))
						{
							if (entry.m_EntityID.Equals(entryID))
							{
								return entry;
							}
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Gets one entry of type T for the given Entity ID.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="entryID"></param>
		/// <returns></returns>
		public T GetEntry<T>(QualilifiedEntityID entryID)
		{
			lock (m_Lock)
			{
				if (m_dEntityElementsMap.TryGetValue(entryID, out List<Int64> list))
				{
					foreach (Int64 iRefID in list)
					{
						if (this.TryGetValue(iRefID, out TPBXPhonebookDataEntryBase entry))
						{
							// The type must match exactly, so an object of a type derived from T
							// is not returned. A reference type T gives null when nothing matches.
							if (entry.m_EntityID.Equals(entryID) && entry.GetType() == typeof(T))
							{
								return (T)(object)entry;
							}
						}
					}
				}
			}
			return default;
		}

		/// <summary>
		/// Merges or adds the given entry list with the entries already in the phonebook.
		/// </summary>
		/// <param name="aMergeList"></param>
		/// <param name="aDeletedRefIDs"></param>
		/// <returns></returns>
		public bool MergeList(TPBXPhonebookDataEntryBase[] aMergeList, out List<long> aDeletedRefIDs)
		{
			// Returns true only when at least one record was added; updates through SetData and
			// removals leave it false. Stored records not matched by aMergeList are removed, and
			// their ref IDs are returned in aDeletedRefIDs.
			bool bChanged = false;

			// Takes a snapshot of all current ref IDs. Each match below removes its key, so the
			// keys left at the end belong to records absent from aMergeList.
			Dictionary<long, long> dAllRefIds = new Dictionary<long, long>(this.Count);
			lock (m_Lock)
			{
				foreach (TPBXPhonebookDataEntryBase entry in this.Values)
				{
					dAllRefIds.Add(entry.m_lRefID, entry.m_lRefID);
				}
			}

			foreach (TPBXPhonebookDataEntryBase newEntry in aMergeList)
			{
				lock (m_Lock)
				{
					bool bFound = false;

					// Only records under the same entity are candidates, and the record type's
					// Equals decides identity among them. For example, an external number with a
					// new number under the same entity matches nothing, so it is added and the old
					// number is deleted.
					if (m_dEntityElementsMap.ContainsKey(newEntry.m_EntityID))
					{
						foreach (long key in m_dEntityElementsMap[newEntry.m_EntityID])
						{
							if (this[key].Equals(newEntry))
							{
								dAllRefIds.Remove(key);
								bFound = true;

								// The stored record keeps its ref ID and takes over the changed
								// fields; the incoming object is not stored.
								this[key].SetData(newEntry);
								break;
							}
						}
					}
					if (!bFound)
					{
						// A new record is stored under its own m_lRefID; a ref ID that is already
						// present makes Add throw.
						this.Add(newEntry);

						newEntry.Notify(false);

						bChanged = true;
					}
				}
			}

			// Example: stored ref IDs are 1, 2 and 3, and aMergeList matches 1 and 3 and brings a
			// new record 7. dAllRefIds ends as {2}, record 2 is removed, aDeletedRefIDs is [2],
			// and the result is true because 7 was added.
			foreach (long lRefID in dAllRefIds.Keys)
			{
				lock (m_Lock)
				{
					// The lock is released between steps, so the record may already be gone; this
					// check keeps the indexer from throwing KeyNotFoundException.
					if (this.ContainsKey(lRefID))
					{
						TPBXPhonebookDataEntryBase entry = this[lRefID];

						this.Remove(entry);
					}
				}
			}

			// Lists every unmatched ref ID, including any whose record was already gone when
			// removal was attempted.
			aDeletedRefIDs = new List<long>(dAllRefIds.Values);

			PhonebookManager.ClassTrace.TraceInfo("MergeList", "{0} new or old entries, {1} removed entries", aMergeList.Length, aDeletedRefIDs.Count);

			return bChanged;
		}

		/// <summary>
		/// Builds one PBXPhonebookDataEntry2 per head entity, with an array of the other records
		/// stored under its entity ID. Entities that have records but no head are not returned.
		/// </summary>
		public PBXPhonebookDataEntry2[] GetAllEntries()
		{
			lock (m_Lock)
			{
				List<PBXPhonebookDataEntry2> aTmp = new List<PBXPhonebookDataEntry2>(m_dEntityMap.Count);

				foreach (TPBXPhonebookDataEntryBase entity in m_dEntityMap.Values)
				{
					if (m_dEntityElementsMap.ContainsKey(entity.m_EntityID))
					{
						List<TPBXPhonebookDataEntryBase> dataList = new List<TPBXPhonebookDataEntryBase>(m_dEntityElementsMap[entity.m_EntityID].Count);
						foreach (long lRefID in m_dEntityElementsMap[entity.m_EntityID])
						{
							// Skips elements that compare equal to the head. This keeps the head,
							// which Add also lists under its own entity ID, out of its own element
							// array.
							if (!this[lRefID].Equals(entity))
							{
								dataList.Add(this[lRefID]);
							}
						}

						aTmp.Add(new PBXPhonebookDataEntry2(entity, dataList.ToArray()));

                    }
				}

				return aTmp.ToArray();
			}
		}
	}
}
