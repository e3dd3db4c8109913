/*
 * Defines the serialisable phonebook records the server keeps: a status entry, a common base
 * holding entity ID, reference ID and timestamp, and subclasses for sites, users, internal numbers
 * and public numbers. The static CreateTBXPhonebookDataEntry overloads turn each typed dataset row
 * into one record. Each draws a fresh reference ID from PhonebookManager.NextRefID and stamps the
 * caller's timestamp. A stored record is refreshed by passing a newly built record to its SetData,
 * which copies differing fields and adopts the new timestamp only when something changed. Equals
 * and GetHashCode use each record's identity fields, so a newly built record matches the stored
 * one with the same identity.
 */
using IpPbxCDSSharedServiceLib.CDS;
using IpPbxCDSSharedServiceLib.CommonModules;
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Enums;
using QualilifiedEntityType = IpPbxCDSSharedServiceLib.CommonModules.QualilifiedEntityType;
using SWConfigDataSharedLib.Tracing;
using RenviLix.ChangeManagement;
using RenviLix.Transport.UserPhoneBook;
using System;
using System.IO;
using System.Runtime.Serialization;

namespace RenviLix.Server.PhonebookManager
{
    /// <summary>
    /// Adds a number type and a number ID to the nested TPBXPhoneBookEnum.TPBXPhoneBookEntry it
    /// derives from.
    /// </summary>
    [DataContract]
    public class TPBXPhoneBookEntry : TPBXPhoneBookEnum.TPBXPhoneBookEntry
    {
        [DataMember]
        public QualilifiedEntityNumberType m_cNumberType;
        [DataMember]
        public int m_iNumberID;
    }

    /// <summary>
    /// Pairs a reference ID with a site, a user and a PhonebookStatus.
    /// </summary>
    [DataContract]
    public class TPBXPhonebookStatusEntry
    {
        [DataMember]
        public long m_lRefID;
        [DataMember]
        public int m_iSiteID;
        [DataMember]
        public int m_iUserID;
        [DataMember]
        public PhonebookStatus m_eStatus;

        public TPBXPhonebookStatusEntry()
        {
        }

        /// <summary>
        /// Sets all four fields; the parameterless constructor above leaves each at its default.
        /// </summary>
        internal TPBXPhonebookStatusEntry(long lRefID, int iSiteID, int iUserID, PhonebookStatus eStatus)
        {
            this.m_lRefID = lRefID;
            this.m_iUserID = iUserID;
            this.m_iSiteID = iSiteID;
            this.m_eStatus = eStatus;
        }
    }

    /// <summary>
    /// Common base for phonebook records. m_EntityID names the site, user, group or other object.
    /// m_lRefID is the value drawn from PhonebookManager.NextRefID when the record was built.
    /// m_lTimeStamp is the timestamp of the last load that built or changed it.
    /// </summary>
    [DataContract]
    public class TPBXPhonebookDataEntryBase
    {
        [DataMember]
        public QualilifiedEntityID m_EntityID;
        [DataMember]
        public long m_lRefID;
        [DataMember]
        public long m_lTimeStamp;

        /// <summary>
        /// Merges a freshly built record into this one. Here it does nothing, so each overriding
        /// subclass decides which fields count as a change.
        /// </summary>
        internal virtual void SetData(TPBXPhonebookDataEntryBase data)
        {

        }

        internal virtual void Notify(bool deleted=false)
        {

        }

        /// <summary>
        /// Builds an editable global phonebook entry from its row. A null Description becomes an
        /// empty string, while Hide, DialNumber, Name and Number are copied as they are.
        /// </summary>
        internal static TPBXPhonebookDataEntryBase CreateTBXPhonebookDataEntry(long lTimestamp, DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementEditableEntriesRow row)
        {
            TPBXEditablePhonebookEntryData data = new TPBXEditablePhonebookEntryData();
            data.m_bHide = row.Hide;
            data.m_EntityID = new QualilifiedEntityID(
                    row.iSiteID,
                    row.EditableEntryID,
                    QualilifiedEntityType.GlobalPhoneBookEntry);
            data.m_lRefID = PhonebookManager.NextRefID();
            data.m_lTimeStamp = lTimestamp;
            data.m_strDialNumber = row.DialNumber;
            data.m_strName = row.Name;
            data.m_strNumber = row.Number;
            if (!row.IsDescriptionNull())
            {
                data.m_strDescription = row.Description;
            }
            else
            {
                data.m_strDescription = string.Empty;
            }
            return data;
        }
        /// <summary>
        /// Builds an external number owned by a user or a group, keeping its ExternalNumberID and
        /// its IsInternal flag.
        /// </summary>
        internal static TPBXPhonebookDataEntryBase CreateTBXPhonebookDataEntry(long lTimestamp, DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementExternalNumbersRow row)
        {
            TPBXPhonebookExternalNumberData data = new TPBXPhonebookExternalNumberData();

            // OwnerType 0 gives a User entity; every other value, not only one specific code, is
            // treated as a Group.
            if (row.OwnerType == 0)// user
            {
                data.m_EntityID = new QualilifiedEntityID(row.iSiteID, row.OwnerID, QualilifiedEntityType.User);
            }
            else
                data.m_EntityID = new QualilifiedEntityID(row.iSiteID, row.OwnerID, QualilifiedEntityType.Group);

            data.m_lRefID = PhonebookManager.NextRefID();
            data.m_lTimeStamp = lTimestamp;
            data.m_strNumber = row.Number;
            data.m_bHide = row.Hide;
            data.m_iExternalNumberID = row.ExternalNumberID;
            data.m_bIsInternalNumber = row.IsInternal;

            return data;
        }
        /// <summary>
        /// Group internal numbers set no m_iInternalNumberId, so it stays 0, unlike the user
        /// variant further down.
        /// </summary>
        internal static TPBXPhonebookDataEntryBase CreateTBXPhonebookDataEntry(long lTimestamp, DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementGroupInternalNumbersRow row)
        {
            return new TPBXPhonebookInternalNumberData()
            {
                m_EntityID = new QualilifiedEntityID(row.iSiteID, row.GroupID, QualilifiedEntityType.Group),
                m_lRefID = PhonebookManager.NextRefID(),
                m_lTimeStamp = lTimestamp,
                m_strNumber = row.Number,
                m_bHide = row.Hide
            };
        }
        /// <summary>
        /// Group public numbers likewise leave m_iInternalNumberId at 0.
        /// </summary>
        internal static TPBXPhonebookDataEntryBase CreateTBXPhonebookDataEntry(long lTimestamp, DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementGroupPublicNumbersRow row)
        {
            return new TPBXPhonebookPublicNumberData()
            {
                m_EntityID = new QualilifiedEntityID(row.iSiteID, row.GroupID, QualilifiedEntityType.Group),
                m_lRefID = PhonebookManager.NextRefID(),
                m_lTimeStamp = lTimestamp,
                m_strNumber = row.Number,
                m_bHide = row.Hide
            };
        }
        /// <summary>
        /// Builds a group record. Its Comment column feeds m_strDescription, with null turned into
        /// an empty string.
        /// </summary>
        internal static TPBXPhonebookDataEntryBase CreateTBXPhonebookDataEntry(long lTimestamp, DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementGroupsRow row)
        {
            TPBXPhonebookGroupData data = new TPBXPhonebookGroupData();
            data.m_EntityID = new QualilifiedEntityID(row.iSiteID, row.GroupID, QualilifiedEntityType.Group);
            data.m_lRefID = PhonebookManager.NextRefID();
            data.m_lTimeStamp = lTimestamp;
            if (!row.IsCommentNull())
            {
                data.m_strDescription = row.Comment;
            }
            else
            {
                data.m_strDescription = string.Empty;
            }
            data.m_strName = row.Name;
            return data;
        }
        /// <summary>
        /// User internal numbers keep the row's InternalNumberID. SetData treats that value as a
        /// changeable field, not as part of equality.
        /// </summary>
        internal static TPBXPhonebookDataEntryBase CreateTBXPhonebookDataEntry(long lTimestamp, DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementUserInternalNumbersRow row)
        {
            return new TPBXPhonebookInternalNumberData()
            {
                m_EntityID = new QualilifiedEntityID(row.iSiteID, row.UserID, QualilifiedEntityType.User),
                m_lRefID = PhonebookManager.NextRefID(),
                m_lTimeStamp = lTimestamp,
                m_strNumber = row.Number,
                m_bHide = row.Hide,
                m_iInternalNumberId = row.InternalNumberID
            };
        }
        /// <summary>
        /// User public numbers also take m_iInternalNumberId from the row's InternalNumberID
        /// column.
        /// </summary>
        internal static TPBXPhonebookDataEntryBase CreateTBXPhonebookDataEntry(long lTimestamp, DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementUserPublicNumbersRow row)
        {
            return new TPBXPhonebookPublicNumberData()
            {
                m_EntityID = new QualilifiedEntityID(row.iSiteID, row.UserID, QualilifiedEntityType.User),
                m_lRefID = PhonebookManager.NextRefID(),
                m_lTimeStamp = lTimestamp,
                m_strNumber = row.Number,
                m_bHide = row.Hide,
                m_iInternalNumberId = row.InternalNumberID
            };
        }
        /// <summary>
        /// Builds a user record. Comment, EMailAddr and ChatUserId are nullable columns mapped to
        /// empty strings, so TPBXPhonebookUserData.SetData can call Equals on the stored
        /// description and e-mail without null checks.
        /// </summary>
        internal static TPBXPhonebookDataEntryBase CreateTBXPhonebookDataEntry(long lTimestamp, DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementUsersRow row)
        {
            TPBXPhonebookUserData data = new TPBXPhonebookUserData();
            data.m_EntityID = new QualilifiedEntityID(row.iSiteID, row.UserID, QualilifiedEntityType.User);
            data.m_lRefID = PhonebookManager.NextRefID();
            data.m_lTimeStamp = lTimestamp;
            if (!row.IsCommentNull())
            {
                data.m_strDescription = row.Comment;
            }
            else
            {
                data.m_strDescription = string.Empty;
            }
            data.m_strName = row.Name;
            if (!row.IsEMailAddrNull())
                data.m_strEmail = row.EMailAddr;
            else
                data.m_strEmail = string.Empty;

            if (!row.IsChatUserIdNull())
                data.m_strChatUserId = row.ChatUserId;
            else
                data.m_strChatUserId = string.Empty;

            return data;
        }
        /// <summary>
        /// Builds a site record for a connected IP PBX. The entity uses ConnectedIpPbxID as its
        /// site and 0 as its object ID, and the same ID is also copied into m_iSiteID.
        /// </summary>
        internal static TPBXPhonebookDataEntryBase CreateTBXPhonebookDataEntry(long lTimestamp, DataSetPBXPhoneBook.ConnectedSitesRow row)
        {
            return new TPBXPhonebookSiteData()
            {
                m_EntityID = new QualilifiedEntityID(row.ConnectedIpPbxID, 0, QualilifiedEntityType.Site),
                m_lRefID = PhonebookManager.NextRefID(),
                m_lTimeStamp = lTimestamp,
                m_gSiteID = row.SiteGUID,
                m_iSiteID = row.ConnectedIpPbxID,
                m_MasterServer = row.MasterServer,
                m_StandbyServer = row.StandbyServer,
                m_strSipRealm = row.SIPRealm
            };
        }
        /// <summary>
        /// Builds an e-mail address record. Its own entity is the address entry, while m_cUserID
        /// points to the owning user on the same site.
        /// </summary>
        internal static TPBXPhonebookDataEntryBase CreateTBXPhonebookDataEntry(long lTimestamp, DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookElementUserEmailAddressesRow row)
        {
            return new TPBXPhonebookUserEmailAddressData()
            {
                m_EntityID = new QualilifiedEntityID(row.iSiteID, row.EntryID, QualilifiedEntityType.UserEmailAddress),
                m_lRefID = PhonebookManager.NextRefID(),
                m_cUserID = new QualilifiedEntityID(row.iSiteID, row.UserID, QualilifiedEntityType.User),
                m_lTimeStamp = lTimestamp,
                m_strAddress = row.Address,
                m_iType = row.Type
            };
        }
        /// <summary>
        /// Builds a user picture record, or returns null when no non-zero site and user ID can be
        /// found, so callers of this overload must expect null.
        /// </summary>
        internal static TPBXPhonebookDataEntryBase CreateTBXPhonebookDataEntry(long lTimestamp, DataSetPBXPhoneBook.ixtenex_getPBXPhoneBookUserBitmapsRow row)
        {
            int iUserID = 0;
            int iSiteID = 0;
            // Without a UserID value, both the site and the user are parsed from the file name
            // instead.
            if (row.IsUserIDNull())
            {
                // get user info from name
                string sFileName = row.Name;
                try
                {
                    // FileInfo returns the extension with its dot, and that is cut off; a name
                    // without an extension stays unchanged. An exception here is swallowed, and
                    // the full name is parsed.
                    FileInfo fii = new FileInfo(sFileName);
                    if (fii.Extension != null)
                    {
                        sFileName = sFileName.Substring(0, sFileName.Length - fii.Extension.Length);
                    }
                }
                catch
                {

                }
                try
                {
                    // The name is read as AS<site>E<user>. For "AS12E345.png", the trimmed name is
                    // "AS12E345", iStart becomes 0+2=2 and iSep is 4, so the site is 12 and the
                    // user is 345. IndexOf finds the first E, so an E before the digits, or any
                    // non-digit text, makes Substring or Parse throw. That is traced, and both IDs
                    // stay 0.
                    int iStart = sFileName.IndexOf("AS");
                    int iSep = sFileName.IndexOf("E");
                    if (iStart >= 0 && iSep >= 0)
                    {
                        iStart = iStart + 2;
                        iSiteID = Int32.Parse(sFileName.Substring(iStart, iSep - iStart));
                        iUserID = Int32.Parse(sFileName.Substring(iSep + 1));
                    }
                }
                catch (Exception)
                {
                    PhonebookManager.ClassTrace.TraceError("CreateTBXPhonebookBitmapEntry", "Cannot parse file name {0}", row.Name);
                }
            }
            else
            {
                // With a UserID value, the site comes from SyncManager.SyncManager.iSideID rather
                // than from the row.
                iUserID = row.UserID;
                iSiteID = SyncManager.SyncManager.iSideID;
            }
            // A zero in either ID, whether from a missing marker or a failed parse, skips this
            // row.
            if (iUserID == 0 || iSiteID == 0)
            {
                return null;
            }
            // The record keeps the original file name with its extension, not the trimmed one used
            // for parsing.
            return new TPBXPhonebookUserBitmapData()
            {
                m_EntityID = new QualilifiedEntityID(iSiteID, iUserID, QualilifiedEntityType.UserBitmap),
                m_lRefID = PhonebookManager.NextRefID(),
                m_lTimeStamp = lTimestamp,
                FileId = row.FileID,
                FileName = row.Name,                
                LastModificationTime = row.LastModification,
                Compressed = row.Compressed
            };
        }
    }

    /// <summary>
    /// Site record identified by m_gSiteID alone; SetData refreshes only the realm and the two
    /// server names.
    /// </summary>
    [DataContract]
    public class TPBXPhonebookSiteData : TPBXPhonebookDataEntryBase
    {
        [DataMember]
        public Guid m_gSiteID;
        [DataMember]
        public int m_iSiteID;
        [DataMember]
        public string m_strSipRealm;
        [DataMember]
        public string m_MasterServer;
        [DataMember]
        public string m_StandbyServer;

        /// <summary>
        /// Copies the realm, master server and standby server from newData where they differ, and
        /// takes its timestamp only then. m_gSiteID and m_iSiteID are not copied; m_gSiteID is what
        /// Equals compares. Data of any other type goes to the base method.
        /// </summary>
        internal override void SetData(TPBXPhonebookDataEntryBase data)
        {
            if (data is TPBXPhonebookSiteData)
            {
                bool bChanged = false;

                TPBXPhonebookSiteData newData = (TPBXPhonebookSiteData)data;
                // Ordinal, case-sensitive string Equals is called on the stored values, so the
                // stored realm and server names must not be null.
                if (!m_strSipRealm.Equals(newData.m_strSipRealm))
                {
                    bChanged = true;
                    m_strSipRealm = newData.m_strSipRealm;
                }
                if (!m_MasterServer.Equals(newData.m_MasterServer))
                {
                    bChanged = true;
                    m_MasterServer = newData.m_MasterServer;
                }
                if (!m_StandbyServer.Equals(newData.m_StandbyServer))
                {
                    bChanged = true;
                    m_StandbyServer = newData.m_StandbyServer;
                }
                if (bChanged)
                {
                    m_lTimeStamp = newData.m_lTimeStamp;
                }
                PhonebookManager.ClassTrace.TraceVerbose("SetData", "{0}, {1}",
                    this.GetType().Name, bChanged);
                return;
            }
            base.SetData(data);
        }
        /// <summary>
        /// Two site records are equal when their site GUIDs match, whatever their other fields
        /// hold. Other objects go to the base Equals, which the base class here does not override.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is TPBXPhonebookSiteData)
            {
                return m_gSiteID.Equals(((TPBXPhonebookSiteData)obj).m_gSiteID);
            }
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return m_gSiteID.GetHashCode();
        }
    }

    /// <summary>
    /// User record identified by m_EntityID. SetData merges its name, description, e-mail and chat
    /// ID.
    /// </summary>
    [DataContract]
    public class TPBXPhonebookUserData : TPBXPhonebookDataEntryBase
    {
        [DataMember]
        public string m_strName;
        [DataMember]
        public string m_strDescription;
        [DataMember]
        public string m_strEmail;
        [DataMember]
        public string m_strChatUserId;

        /// <summary>
        /// Merges newData field by field. Any difference adopts the new timestamp and calls Notify.
        /// A chat ID change also queues UserNotifyQueue.NotifyChatUserIdChanged with this record,
        /// after Notify. Data of any other type goes to the base method.
        /// </summary>
        internal override void SetData(TPBXPhonebookDataEntryBase data)
        {
            if (data is TPBXPhonebookUserData)
            {
                bool bChanged = false;
                bool bChatIdChanged = false;

                TPBXPhonebookUserData newData = (TPBXPhonebookUserData)data;
                if (!m_strName.Equals(newData.m_strName))
                {
                    bChanged = true;
                    m_strName = newData.m_strName;
                }
                if (!m_strEmail.Equals(newData.m_strEmail))
                {
                    bChanged = true;
                    m_strEmail = newData.m_strEmail;
                }
                if (!m_strDescription.Equals(newData.m_strDescription))
                {
                    bChanged = true;
                    m_strDescription = newData.m_strDescription;
                }
                // Chat IDs compare ordinally and ignore case, so "Bob" replacing "bob" counts as
                // no change and the stored spelling stays. string.Compare also accepts null on
                // either side.
                if (string.Compare(newData.m_strChatUserId, m_strChatUserId, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    bChanged = true;
                    bChatIdChanged = true;
                    m_strChatUserId = newData.m_strChatUserId;
                }
                if (bChanged)
                {
                    m_lTimeStamp = newData.m_lTimeStamp;
                    Notify();
                }
                if (bChatIdChanged)
                {
                    // notify cloud of changed chat name
                    UserNotifyQueue.NotifyChatUserIdChanged(this);
                }
                PhonebookManager.ClassTrace.TraceVerbose("SetData", "{0}, {1}",
                    this.GetType().Name, bChanged);
                return;
            }
            base.SetData(data);
        }
        /// <summary>
        /// Equality and hash use only the entity ID, so a reloaded user with a new name or e-mail
        /// still matches the stored record.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is TPBXPhonebookUserData)
            {
                return m_EntityID.Equals(((TPBXPhonebookUserData)obj).m_EntityID);
            }
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return m_EntityID.GetHashCode();
        }
    }

    /// <summary>
    /// Equality and hash both use only the number and the entity, so changing m_bHide through
    /// SetData keeps the hash of an entry held in a hash set.
    /// </summary>
    [DataContract]
    public class TPBXPhonebookInternalNumberData : TPBXPhonebookDataEntryBase
    {
        [DataMember]
        public int m_iInternalNumberId;
        [DataMember]
        public string m_strNumber;
        [DataMember]
        public bool m_bHide;

        public override bool Equals(object obj)
        {
            if (obj is TPBXPhonebookInternalNumberData)
            {
                return m_strNumber.Equals(((TPBXPhonebookInternalNumberData)obj).m_strNumber) &&
                    m_EntityID.Equals(((TPBXPhonebookInternalNumberData)obj).m_EntityID);
            }
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return m_EntityID.GetHashCode() ^ m_strNumber.GetHashCode();
        }
        /// <summary>
        /// The base call is made before the comparison. The number and the entity ID are not copied
        /// because they make up the identity. Only a changed m_bHide or m_iInternalNumberId adopts
        /// the new timestamp.
        /// </summary>
        internal override void SetData(TPBXPhonebookDataEntryBase data)
        {
            base.SetData(data);
            bool bChanged = false;
            if (data is TPBXPhonebookInternalNumberData)
            {
                if (m_bHide != ((TPBXPhonebookInternalNumberData)data).m_bHide)
                {
                    m_bHide = ((TPBXPhonebookInternalNumberData)data).m_bHide;
                    bChanged = true;
                }
                if(m_iInternalNumberId != ((TPBXPhonebookInternalNumberData)data).m_iInternalNumberId)
                {
                    m_iInternalNumberId = ((TPBXPhonebookInternalNumberData)data).m_iInternalNumberId;
                    bChanged = true;
                }
            }
            // bChanged can only be true when data is a TPBXPhonebookInternalNumberData, so this
            // cast always succeeds.
            if (bChanged)
            {
                m_lTimeStamp = ((TPBXPhonebookInternalNumberData)data).m_lTimeStamp;
            }
            PhonebookManager.ClassTrace.TraceVerbose("SetData", "{0}, {1}",
                this.GetType().Name, bChanged);
        }
    }

    /// <summary>
    /// Same shape, identity and merge rules as the internal number record, used for public numbers.
    /// </summary>
    [DataContract]
    public class TPBXPhonebookPublicNumberData : TPBXPhonebookDataEntryBase
    {
        [DataMember]
        public int m_iInternalNumberId;
        [DataMember]
        public string m_strNumber;
        [DataMember]
        public bool m_bHide;

        public override bool Equals(object obj)
        {
            if (obj is TPBXPhonebookPublicNumberData)
            {
                return m_strNumber.Equals(((TPBXPhonebookPublicNumberData)obj).m_strNumber) &&
                    m_EntityID.Equals(((TPBXPhonebookPublicNumberData)obj).m_EntityID);
            }
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return m_EntityID.GetHashCode() ^ m_strNumber.GetHashCode();
        }
        /// <summary>
        /// Merges m_bHide and m_iInternalNumberId as the internal-number version does, leaving the
        /// number and entity ID as they are.
        /// </summary>
        internal override void SetData(TPBXPhonebookDataEntryBase data)
        {
            bool bChanged = false;
            base.SetData(data);
            if (data is TPBXPhonebookPublicNumberData)
            {
                if (m_bHide != ((TPBXPhonebookPublicNumberData)data).m_bHide)
                {
                    m_bHide = ((TPBXPhonebookPublicNumberData)data).m_bHide;
                    bChanged = true;
                }
                if (m_iInternalNumberId != ((TPBXPhonebookPublicNumberData)data).m_iInternalNumberId)
                {
                    m_iInternalNumberId = ((TPBXPhonebookPublicNumberData)data).m_iInternalNumberId;
                    bChanged = true;
                }
            }
            // Reaching this cast requires data to be a TPBXPhonebookPublicNumberData, since only
            // that branch sets bChanged.
            if (bChanged)
            {
                m_lTimeStamp = ((TPBXPhonebookPublicNumberData)data).m_lTimeStamp;
            }
            PhonebookManager.ClassTrace.TraceVerbose("SetData", "{0}, {1}",
                this.GetType().Name, bChanged);
        }
    }
}
