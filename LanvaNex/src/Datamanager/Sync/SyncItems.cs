using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LanvaNex.Datamanager.Sync
{
    /// <summary>Owner kind of a synchronized number or signal relation end (ExternalNumbers.OwnerType).</summary>
    public enum OwnerType
    {
        User = 0,
        Group = 1
    }

    /// <summary>
    /// Base of the items a site sends to the other sites in a sync message. The payloads are
    /// written with XmlSerializer, so every item has public fields and a parameterless constructor,
    /// and the derived kinds are declared here for arrays of the base type.
    /// </summary>
    [XmlInclude(typeof(SyncUserItem)), XmlInclude(typeof(SyncGroupItem)), XmlInclude(typeof(SyncUserEmailAddress))]
    [XmlInclude(typeof(UpdateSyncUserItem)), XmlInclude(typeof(UpdateSyncGroupItem)), XmlInclude(typeof(DeletedSyncUserItem))]
    public class SyncItem
    {
        /// <summary>Global ID of the site the item comes from.</summary>
        public Guid SiteID;

        public SyncItem() { }

        protected SyncItem(Guid siteID)
        {
            SiteID = siteID;
        }

        /// <summary>Splits the numbers of a user or group into shown, hidden and fax numbers.</summary>
        internal static void SplitNumbers(IEnumerable<Tuple<string, bool, bool, bool>> rows, bool bInternalNumbers, bool bPublicNumbers,
            out string[] numbers, out string[] hiddenNumbers, out string[] faxNumbers)
        {
            List<string> shown = new List<string>(), hidden = new List<string>(), fax = new List<string>();
            // Item1 number, Item2 internal number, Item3 fax number, Item4 hidden
            foreach (Tuple<string, bool, bool, bool> row in rows)
            {
                if (row.Item2 ? !bInternalNumbers : !bPublicNumbers)
                    continue;
                if (row.Item3)
                    fax.Add(row.Item1);
                else if (row.Item4)
                    hidden.Add(row.Item1);
                else
                    shown.Add(row.Item1);
            }
            numbers = shown.ToArray();
            hiddenNumbers = hidden.ToArray();
            faxNumbers = fax.ToArray();
        }
    }

    /// <summary>A site taking part in the sync: its global ID and the servers that answer for it.</summary>
    public class SyncServerItem
    {
        public Guid IpPbxSiteID;
        public string MasterServer;
        public string StandbyServer;
        public string SipRealm;

        public SyncServerItem() { }

        public SyncServerItem(DataSetSyncManager.ConnectedSitesRow row)
        {
            IpPbxSiteID = row.SiteGUID;
            MasterServer = row.IsMasterServerNull() ? string.Empty : row.MasterServer;
            StandbyServer = row.IsStandbyServerNull() ? string.Empty : row.StandbyServer;
            SipRealm = row.IsSIPRealmNull() ? string.Empty : row.SIPRealm;
        }
    }

    /// <summary>A user of the sending site with the numbers it may show to the other sites.</summary>
    public class SyncUserItem : SyncItem
    {
        public int UserID;
        public string Name;
        public string Comment;
        public string EMailAddr;
        public int LoginDeviceType;
        public string ChatUserId;
        public string[] Numbers = new string[0];
        public string[] HiddenNumbers = new string[0];
        public string[] FaxNumbers = new string[0];

        public SyncUserItem() { }

        /// <param name="siteID">global ID of the sending site</param>
        /// <param name="row">local user with its numbers</param>
        /// <param name="bInternalNumbers">whether internal numbers are sent</param>
        /// <param name="bPublicNumbers">whether public numbers are sent</param>
        public SyncUserItem(Guid siteID, DataSetSyncManager.LocalUserListRow row, bool bInternalNumbers, bool bPublicNumbers)
            : base(siteID)
        {
            UserID = row.UserID;
            Name = row.Name;
            Comment = row.IsCommentNull() ? null : row.Comment;
            EMailAddr = row.IsEMailAddrNull() ? null : row.EMailAddr;
            LoginDeviceType = row.IsLoginDeviceTypeNull() ? 0 : row.LoginDeviceType;
            ChatUserId = row.IsChatUserIdNull() ? null : row.ChatUserId;

            List<Tuple<string, bool, bool, bool>> rows = new List<Tuple<string, bool, bool, bool>>();
            foreach (DataSetSyncManager.LocalUserNumberListRow numberRow in row.GetLocalUserNumberListRows())
            {
                rows.Add(Tuple.Create(numberRow.Number, !numberRow.IsIsInternalNull() && numberRow.IsInternal,
                    !numberRow.IsIsFaxNumberNull() && numberRow.IsFaxNumber, !numberRow.IsHideNull() && numberRow.Hide));
            }
            SplitNumbers(rows, bInternalNumbers, bPublicNumbers, out Numbers, out HiddenNumbers, out FaxNumbers);
        }
    }

    /// <summary>A group of the sending site with its numbers and members (user IDs of that site).</summary>
    public class SyncGroupItem : SyncItem
    {
        public int GroupID;
        public string Name;
        public string Description;
        public string[] Numbers = new string[0];
        public string[] HiddenNumbers = new string[0];
        public int[] Members = new int[0];

        public SyncGroupItem() { }

        public SyncGroupItem(Guid siteID, DataSetSyncManager.LocalGroupListRow row, bool bInternalNumbers, bool bPublicNumbers)
            : base(siteID)
        {
            GroupID = row.GroupID;
            Name = row.Name;
            Description = row.IsCommentNull() ? null : row.Comment;

            List<Tuple<string, bool, bool, bool>> rows = new List<Tuple<string, bool, bool, bool>>();
            foreach (DataSetSyncManager.LocalGroupNumberListRow numberRow in row.GetLocalGroupNumberListRows())
            {
                rows.Add(Tuple.Create(numberRow.Number, !numberRow.IsIsInternalNull() && numberRow.IsInternal,
                    false, !numberRow.IsHideNull() && numberRow.Hide));
            }
            string[] faxNumbers;
            SplitNumbers(rows, bInternalNumbers, bPublicNumbers, out Numbers, out HiddenNumbers, out faxNumbers);

            DataSetSyncManager.MembershipRow[] memberRows = row.GetMembershipRows();
            Members = new int[memberRows.Length];
            for (int i = 0; i < memberRows.Length; i++)
                Members[i] = memberRows[i].UserID;
        }
    }

    /// <summary>An additional e-mail address of a user of the sending site.</summary>
    public class SyncUserEmailAddress : SyncItem
    {
        public int UserID;
        public string Address;
        public UserEmailAddressType AddressType;

        public SyncUserEmailAddress() { }

        public SyncUserEmailAddress(Guid siteID, DataSetSyncManager.LocalUserEmailAddressListRow row)
            : base(siteID)
        {
            UserID = row.UserID;
            Address = row.Address;
            AddressType = row.IsTypeNull() ? UserEmailAddressType.PersonalEmailAddress : (UserEmailAddressType)row.Type;
        }
    }

    /// <summary>
    /// A signal relation of which at least one end lies on another site; both ends are given by
    /// owner kind, the owner's ID on its site and the global ID of that site.
    /// </summary>
    public class SyncRelationItem
    {
        public Guid gGlobalID;
        public SignalType eType;
        public OwnerType eSenderType;
        public int iSenderID;
        public Guid gSenderSiteID;
        public OwnerType eReceiverType;
        public int iReceiverID;
        public Guid gReceiverSiteID;

        public SyncRelationItem() { }

        public SyncRelationItem(DataSetSyncManager.SignalRelationsRow row, Guid senderSiteID, Guid receiverSiteID)
        {
            gGlobalID = row.GlobalID;
            eType = (SignalType)row.Type;
            if (!row.IsGroupIdNull())
            {
                eSenderType = OwnerType.Group;
                iSenderID = row.GroupId;
            }
            else
            {
                eSenderType = OwnerType.User;
                iSenderID = row.IsUserIdNull() ? 0 : row.UserId;
            }
            if (!row.IsSignalToGroupIdNull())
            {
                eReceiverType = OwnerType.Group;
                iReceiverID = row.SignalToGroupId;
            }
            else
            {
                eReceiverType = OwnerType.User;
                iReceiverID = row.IsSignalToUserIdNull() ? 0 : row.SignalToUserId;
            }
            gSenderSiteID = senderSiteID;
            gReceiverSiteID = receiverSiteID;
        }
    }

    /// <summary>The avatar picture of a user of the sending site.</summary>
    public class SyncAvatarBitmap
    {
        public int m_iUserID;
        public byte[] m_aBitmap;
        public DateTime m_dLastModification;
        public string m_sExtension;
        public int m_iOrigSize;

        public SyncAvatarBitmap() { }

        public SyncAvatarBitmap(int iUserID, byte[] aBitmap, DateTime dLastModification, string sExtension, int iOrigSize)
        {
            m_iUserID = iUserID;
            m_aBitmap = aBitmap;
            m_dLastModification = dLastModification;
            m_sExtension = sExtension;
            m_iOrigSize = iOrigSize;
        }
    }

    /// <summary>A user changed since the last sync (update sync message).</summary>
    public class UpdateSyncUserItem : SyncUserItem
    {
    }

    /// <summary>A group changed since the last sync (update sync message).</summary>
    public class UpdateSyncGroupItem : SyncGroupItem
    {
    }

    /// <summary>A user removed since the last sync (update sync message).</summary>
    public class DeletedSyncUserItem : SyncUserItem
    {
    }
}
