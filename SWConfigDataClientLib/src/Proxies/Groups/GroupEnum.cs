// The product's client library (SWConfigDataClientLib), missing from the repository: the groups of
// the store over RenviLix's IGroupEnum, written from the callers in ConfigurationTasks and DirectoryHelper.
using System;
using System.Linq;
using RenviLix.Transport.Groups;
using RenviLix.WebServices.Interfaces;
using SWConfigDataClientLib.Data;
using SWConfigDataClientLib.Proxies.Users;
using UserMembership = RenviLix.Transport.Users.TMembershipEnum.TMembershipEntry;

namespace SWConfigDataClientLib.Proxies.Groups
{
    /// <summary>The groups a filter fetched.</summary>
    public class GroupEnum : SEnumProxy<IGroupEnum, TGroupEnum, TGroupEnum.TGroupEntry, GroupEntry, SEntryCollection<GroupEntry>>
    {
        /// <summary>
        /// Internal, so only code in this library creates it.
        /// </summary>
        internal GroupEnum(LibManager libManager) : base(libManager)
        {
        }

        /// <summary>Groups whose name matches <paramref name="filter"/> (% is a wildcard).</summary>
        public void ExecuteNameFilter(string filter, OrderByList orderBy)
        {
            // Passes Guid.Empty, 0 and -1 ahead of the filter, the same fixed values the other
            // filters here use. orderBy is converted for the service.
            Load(Call(c => c.getEnumByNameFilter(Guid.Empty, 0, -1, filter, OrderByList.ToTransport(orderBy))));
        }

        public void ExceuteInternalNameFilter(string internalName, OrderByList orderBy)
        {
            // Same call shape as ExecuteNameFilter, matching on the internal name instead.
            Load(Call(c => c.getEnumByInternalNameFilter(Guid.Empty, 0, -1, internalName, OrderByList.ToTransport(orderBy))));
        }

        /// <summary>The groups every user belongs to (<paramref name="isEveryoneGroup"/> true) or the others.</summary>
        public void ExceuteEveryoneGroupFilter(bool isEveryoneGroup, OrderByList orderBy)
        {
            // Sends only isEveryoneGroup with the fixed leading arguments; no ordering value
            // reaches the service.
            Load(Call(c => c.getEnumIsEveryoneGroups(Guid.Empty, 0, -1, isEveryoneGroup)));
        }

        internal TSignalRelationEnum GetSignalRelations(TGroupEnum.TGroupEntry entry)
        {
            // Sends the transport entry as given. GroupEntry.GetSignalRelations supplies it from
            // its ToTransport.
            return Call(c => c.GetSignalRelations(entry));
        }

        internal void SetSignalRelations(TGroupEnum.TGroupEntry entry, TSignalRelationEnum relations)
        {
            Call(c => c.SetSignalRelations(entry, relations));
        }

        protected override GroupEntry Wrap(TGroupEnum.TGroupEntry data)
        {
            return new GroupEntry(data);
        }

        protected override int Key(TGroupEnum.TGroupEntry data)
        {
            // Entries are keyed by m_GroupID.
            return data.m_GroupID;
        }

        protected override TGroupEnum UpdateEnum(TGroupEnum tEnum)
        {
            // The lambda captures tEnum, so what updateEnum writes back through ref is returned.
            Call(c => c.updateEnum(ref tEnum));
            return tEnum;
        }

        internal override TGroupEnum.TGroupEntry UpdateEntry(TGroupEnum.TGroupEntry data, bool validateAndSave)
        {
            // What updateEntry writes back into data through ref is returned.
            Call(c => c.updateEntry(ref data, validateAndSave));
            return data;
        }
    }

    /// <summary>A group, over RenviLix's TGroupEntry; its members are written with it.</summary>
    public class GroupEntry : SEnumEntry<TGroupEnum.TGroupEntry>
    {
        /// <summary>
        /// Null until MembershipEntryCollection is first read. ToTransport treats null as untouched
        /// and leaves m_TMembershipEnum as fetched.
        /// </summary>
        private SEntryCollection<MembershipEntry> m_Memberships;

        public GroupEntry()
        {
        }

        internal GroupEntry(TGroupEnum.TGroupEntry data) : base(data)
        {
        }

        /// <summary>
        /// Read-only here. ToTransport copies this value onto the group's membership entries.
        /// </summary>
        public int GroupID { get { return m_Data.m_GroupID; } }
        public string Name { get { return m_Data.m_Name; } set { m_Data.m_Name = value; m_Data.m_Name_Is_Null = false; } }
        public string Comment { get { return m_Data.m_Comment; } set { m_Data.m_Comment = value; m_Data.m_Comment_Is_Null = false; } }
        public string InternalName { get { return m_Data.m_InternalName; } set { m_Data.m_InternalName = value; m_Data.m_InternalName_Is_Null = false; } }
        public bool IsEveryoneGroup { get { return m_Data.m_IsEveryoneGroup; } set { m_Data.m_IsEveryoneGroup = value; m_Data.m_IsEveryoneGroup_Is_Null = false; } }

        /// <summary>The group's members (the same entries as a user's memberships).</summary>
        public SEntryCollection<MembershipEntry> MembershipEntryCollection
        {
            // Built once from m_TMembershipEnum, and each entry is copied into UserMembership so
            // the same MembershipEntry class used for a user's memberships can wrap it. Because of
            // the copy, edits change the collection and not m_Data until ToTransport writes them
            // back.
            get { return m_Memberships ?? (m_Memberships = TransportFields.Load(new SEntryCollection<MembershipEntry>(), m_Data.m_TMembershipEnum, (TMembershipEnum.TMembershipEntry e) => new MembershipEntry(TransportFields.Copy<UserMembership>(e)))); }
        }

        /// <summary>Who receives the signals of this group's members.</summary>
        public SignalRelationEntryCollection GetSignalRelations()
        {
            // Calls ToTransport first, which also rebuilds m_Data.m_TMembershipEnum if the
            // memberships were read. It then wraps each returned entry in a SignalRelationEntry.
            // It throws through Enum when the entry has no proxy.
            return TransportFields.Load(new SignalRelationEntryCollection(), Enum.GetSignalRelations(ToTransport()), (TSignalRelationEnum.TSignalRelationEntry e) => new SignalRelationEntry(e));
        }

        public void SetSignalRelations(SignalRelationEntryCollection relations)
        {
            TSignalRelationEnum tEnum = TransportFields.Enum<TSignalRelationEnum, SignalRelationEntry, TSignalRelationEnum.TSignalRelationEntry>(relations);
            Enum.SetSignalRelations(ToTransport(), tEnum);
            // Cleared only after the service call returns. If SetSignalRelations throws, the
            // removals stay queued for the next attempt; after success they are not sent a second
            // time.
            relations.m_Removed.Clear();
        }

        private GroupEnum Enum
        {
            get
            {
                // m_Enum is null for a GroupEntry made with the public constructor, which has no
                // proxy to call through.
                if (m_Enum == null)
                {
                    throw new SWConfigDataSharedLib.Exceptions.SConfigDataException("GroupEntry was not fetched from the store");
                }
                return (GroupEnum)m_Enum;
            }
        }

        internal override TGroupEnum.TGroupEntry ToTransport()
        {
            // Rebuilt only when the collection was read. Each current and each removed member is
            // copied back from the users' membership type into the type m_Data holds.
            if (m_Memberships != null)
            {
                TMembershipEnum.TMembershipEntry[] entries = m_Memberships.m_Items.Select(e => TransportFields.Copy<TMembershipEnum.TMembershipEntry>(e.ToTransport())).ToArray();
                TMembershipEnum.TMembershipEntry[] deleted = m_Memberships.m_Removed.Select(e => TransportFields.Copy<TMembershipEnum.TMembershipEntry>(e.ToTransport())).ToArray();
                m_Data.m_TMembershipEnum = TransportFields.Enum<TMembershipEnum, TMembershipEnum.TMembershipEntry>(entries, deleted);
                // Each current entry is given this group's m_GroupID, so a member added to group
                // 12 gets m_GroupID 12. The removed entries are not given it.
                foreach (TMembershipEnum.TMembershipEntry entry in entries)
                {
                    TransportFields.SetForeignKey(entry, "m_GroupID", m_Data.m_GroupID);
                }
            }
            return m_Data;
        }

        internal override void FromTransport(TGroupEnum.TGroupEntry data)
        {
            base.FromTransport(data);
            // Drops the cached collection so the next read rebuilds from the new data. Otherwise
            // ToTransport would write the old members back over it.
            m_Memberships = null;
        }
    }

    /// <summary>A signal relation: who receives the signals of a group's members.</summary>
    public class SignalRelationEntry : SEntry<TSignalRelationEnum.TSignalRelationEntry>
    {
        public SignalRelationEntry()
        {
        }

        internal SignalRelationEntry(TSignalRelationEnum.TSignalRelationEntry data) : base(data)
        {
        }

        /// <summary>
        /// Like the other fields here, setting the value clears its _Is_Null flag.
        /// </summary>
        public int GroupId { get { return m_Data.m_GroupId; } set { m_Data.m_GroupId = value; m_Data.m_GroupId_Is_Null = false; } }
        public int SiteId { get { return m_Data.m_SiteId; } set { m_Data.m_SiteId = value; m_Data.m_SiteId_Is_Null = false; } }
        public int SignalToGroupId { get { return m_Data.m_SignalToGroupId; } set { m_Data.m_SignalToGroupId = value; m_Data.m_SignalToGroupId_Is_Null = false; } }
        public int SignalToSiteId { get { return m_Data.m_SignalToSiteId; } set { m_Data.m_SignalToSiteId = value; m_Data.m_SignalToSiteId_Is_Null = false; } }
        /// <summary>
        /// Stored as an int, so GroupMutual is written as 1.
        /// </summary>
        public SignalType Type { get { return (SignalType)m_Data.m_Type; } set { m_Data.m_Type = (int)value; m_Data.m_Type_Is_Null = false; } }
    }

    /// <summary>A group's signal relations.</summary>
    public class SignalRelationEntryCollection : SEntryCollection<SignalRelationEntry>
    {
    }

    /// <summary>
    /// The kinds of signal relation the callers set: GroupMutual, the members of a group see each
    /// other's status (the store's Status signal).
    /// </summary>
    public enum SignalType
    {
        /// <summary>
        /// The number written to m_Type through SignalRelationEntry.Type.
        /// </summary>
        GroupMutual = 1,
    }
}
