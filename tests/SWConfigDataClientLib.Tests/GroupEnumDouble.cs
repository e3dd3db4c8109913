/*
 * Implements the group enumeration contract in memory for hosted client tests. The everyone-group
 * filter returns one group with two memberships, and updateEnum records what the client sends.
 * Every other member throws, so any unexpected call from the client library fails the test. The
 * recorded list is static and shared with the test class, which clears it before hosting.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using LanvaNex.Datamanager;
using RenviLix.Transport;
using RenviLix.Transport.Groups;
using RenviLix.WebServices.Interfaces;
using TGroupMembershipEnum = RenviLix.Transport.Groups.TMembershipEnum;

namespace SWConfigDataClientLib.Tests
{
    /// <summary>
    /// Stands in for the store's group enumeration: the everyone group with two members, and the
    /// enumeration it receives back.
    /// </summary>
    public class CGroupEnumImpl : IGroupEnum
    {
        /// <summary>
        /// The host is given only this type and creates instances itself, so whatever arrives is
        /// kept in a static list the test can read after the call returns.
        /// </summary>
        internal static readonly List<TGroupEnum> ReceivedEnums = new List<TGroupEnum>();

        /// <summary>
        /// The row id, paging and other arguments are ignored, and with IsEveryoneGroup false an
        /// empty enumeration comes back. The positions 0 and 4 let a test compute the next position
        /// as 4 + 1 = 5.
        /// </summary>
        public TGroupEnum getEnumIsEveryoneGroups(Guid aRowId, int firstRow, int maxRows, bool IsEveryoneGroup)
        {
            var members = new[]
            {
                new TGroupMembershipEnum.TMembershipEntry { m_DataRowId = Guid.NewGuid(), m_GroupID = 1, m_UserID = 7, m_Position = 0 },
                new TGroupMembershipEnum.TMembershipEntry { m_DataRowId = Guid.NewGuid(), m_GroupID = 1, m_UserID = 9, m_Position = 4 },
            };
            // Every call creates new row ids, so the fetched group and its memberships always look
            // bound to stored rows, unlike entries the client adds itself.
            var everyone = new TGroupEnum.TGroupEntry
            {
                m_DataRowId = Guid.NewGuid(), m_GroupID = 1, m_Name = "Everyone", m_IsEveryoneGroup = true,
                m_TMembershipEnum = new TGroupMembershipEnum { MembershipEntries = members, MembershipDeletedEntries = new TGroupMembershipEnum.TMembershipEntry[0] },
            };
            // Both arrays are always non-null, and the deleted list is always empty.
            return new TGroupEnum { GroupsEntries = IsEveryoneGroup ? new[] { everyone } : new TGroupEnum.TGroupEntry[0], GroupsDeletedEntries = new TGroupEnum.TGroupEntry[0] };
        }

        /// <summary>
        /// The enumeration is recorded and left as received, so the client gets back exactly what
        /// it sent.
        /// </summary>
        public void updateEnum(ref TGroupEnum tEnum)
        {
            ReceivedEnums.Add(tEnum);
        }

        /// <summary>
        /// The remaining members all throw NotImplementedException; when hosted, such a call
        /// reaches the client as a failure.
        /// </summary>
        void IGroupEnum.Ping() { throw new NotImplementedException(); }
        String[] IGroupEnum.GetSupportedClientVersions() { throw new NotImplementedException(); }
        int IGroupEnum.GetCurrentUserID() { throw new NotImplementedException(); }
        int IGroupEnum.GetCurrentUserName(out string UserName) { throw new NotImplementedException(); }
        void IGroupEnum.CheckVersion() { throw new NotImplementedException(); }
        bool IGroupEnum.HasRole(BuildInRoles role) { throw new NotImplementedException(); }
        string[] IGroupEnum.GetPossibleIpPbxUserNames() { throw new NotImplementedException(); }
        TimeSpan IGroupEnum.GetServerRequestTimeOut() { throw new NotImplementedException(); }
        void IGroupEnum.Clear(Guid RowId) { throw new NotImplementedException(); }
        TOrderBy[] IGroupEnum.getOrderByList() { throw new NotImplementedException(); }
        void IGroupEnum.updateEntry(ref TGroupEnum.TGroupEntry tEntry, bool validateAndSave) { throw new NotImplementedException(); }
        void IGroupEnum.reloadEnum(ref TGroupEnum tEnum) { throw new NotImplementedException(); }
        TValueList[] IGroupEnum.getValueLists(uint ValueLists) { throw new NotImplementedException(); }
        TGroupEnum.TGroupEntry IGroupEnum.addGroupByGroupID(Guid DataRowID, int GroupID) { throw new NotImplementedException(); }
        TGroupEnum.TGroupEntry IGroupEnum.addGroupByGroupName(Guid DataRowID, String GroupName) { throw new NotImplementedException(); }
        TSignalRelationEnum IGroupEnum.GetSignalRelations(TGroupEnum.TGroupEntry tEntry) { throw new NotImplementedException(); }
        void IGroupEnum.SetSignalRelations(TGroupEnum.TGroupEntry tEntry, TSignalRelationEnum tEntries) { throw new NotImplementedException(); }
        TGroupEnum IGroupEnum.getEnumByNameFilter(Guid aRowId, int firstRow, int maxRows, String szFilter, TOrderBy[] orderByList) { throw new NotImplementedException(); }
        TGroupEnum IGroupEnum.getEnumByInternalNameFilter(Guid aRowId, int firstRow, int maxRows, string szFilter, TOrderBy[] orderByList) { throw new NotImplementedException(); }
        TGroupEnum IGroupEnum.getEnumByGroupIDFilter(Guid aRowId, int firstRow, int maxRows, int GroupID) { throw new NotImplementedException(); }
        TPublicNumbersWithOwnersViewEnum IGroupEnum.GetPublicNumberWithOwnerView() { throw new NotImplementedException(); }
        TInternalNumbersWithOwnersViewEnum IGroupEnum.GetInternalNumberWithOwnerView() { throw new NotImplementedException(); }
        int IGroupEnum.GetLocalSiteID() { throw new NotImplementedException(); }
    }
}
