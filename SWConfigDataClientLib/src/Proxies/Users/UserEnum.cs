// The product's client library (SWConfigDataClientLib), missing from the repository: the users of the
// store over RenviLix's IUserEnum, written from the callers in ConfigurationTasks, IpPbxConfig and DirectoryHelper.
using System;
using System.Collections.Generic;
using System.Linq;
using LanvaNex.Datamanager;
using RenviLix.Transport.Users;
using RenviLix.WebServices.Interfaces;
using SWConfigDataClientLib.Data;

namespace SWConfigDataClientLib.Proxies.Users
{
    /// <summary>The users a filter fetched.</summary>
    public class UserEnum : SEnumProxy<IUserEnum, TUserEnum, TUserEnum.TUserEntry, UserEntry, UserPrimaryCollection>
    {
        /// <summary>The store's value lists (DMUser.ValueLists) behind each list a caller asks for.</summary>
        private static readonly Dictionary<ValueLists, DMUser.ValueLists> s_ValueLists = new Dictionary<ValueLists, DMUser.ValueLists>
        {
            { ValueLists.Location, DMUser.ValueLists.LocationID },
            { ValueLists.Group, DMUser.ValueLists.GroupID },
            { ValueLists.CallPermissionProfile, DMUser.ValueLists.ProfileID },
            { ValueLists.FeatureAccessProfile, DMUser.ValueLists.FeatureProfileID },
            { ValueLists.FeatureProfilId, DMUser.ValueLists.FeatureProfileID },
        };

        internal UserEnum(LibManager libManager) : base(libManager)
        {
        }

        /// <summary>Users whose name matches <paramref name="filter"/> (% is a wildcard).</summary>
        public void ExecuteNameFilter(string filter, OrderByList orderBy = null)
        {
            Load(Call(c => c.getEnumByNameFilter(Guid.Empty, 0, -1, filter, OrderByList.ToTransport(orderBy))));
        }

        /// <summary>Users with the internal (short) name <paramref name="internalName"/>.</summary>
        public void ExecuteInternalNameFilter(string internalName, OrderByList orderBy = null)
        {
            Load(Call(c => c.getEnumByInternalNameFilter(Guid.Empty, 0, -1, internalName, OrderByList.ToTransport(orderBy))));
        }

        public void ExecuteIDFilter(int userID)
        {
            Load(Call(c => c.getEnumUserIDFilter(Guid.Empty, 0, -1, userID)));
        }

        public void ExecuteLocationFilter(int locationID, OrderByList orderBy = null)
        {
            Load(Call(c => c.getEnumByLocationFilter(Guid.Empty, 0, -1, locationID, OrderByList.ToTransport(orderBy))));
        }

        /// <summary>The value lists <paramref name="valueLists"/> asks for, by the name of each.</summary>
        public ValueListCollection getValueLists(ValueLists valueLists)
        {
            List<ValueLists> requested = s_ValueLists.Keys.Where(v => (valueLists & v) != 0).ToList();
            uint serverLists = requested.Aggregate(0u, (all, v) => all | (uint)s_ValueLists[v]);
            var lists = Call(c => c.getValueLists(serverLists));
            ValueListCollection result = new ValueListCollection();
            foreach (ValueLists list in requested)
            {
                string name = s_ValueLists[list].ToString();
                result[list.ToString()] = new ValueList(list.ToString(), lists.FirstOrDefault(l => l.Name == name));
            }
            return result;
        }

        public void SetSipCredentials(int userID, string sipUserID, string sipUserName, string sipPassword)
        {
            Call(c => c.SetSipCredentials(userID, sipUserID, sipUserName, sipPassword));
        }

        internal byte[] GetUserData(TUserEnum.TUserEntry entry)
        {
            return Call(c => c.getUserData(entry));
        }

        internal void SetUserData(TUserEnum.TUserEntry entry, byte[] data)
        {
            Call(c => c.setUserData(entry, data));
        }

        protected override UserEntry Wrap(TUserEnum.TUserEntry data)
        {
            return new UserEntry(data);
        }

        protected override int Key(TUserEnum.TUserEntry data)
        {
            return data.m_UserID;
        }

        protected override TUserEnum UpdateEnum(TUserEnum tEnum)
        {
            Call(c => c.updateEnum(ref tEnum));
            return tEnum;
        }

        internal override TUserEnum.TUserEntry UpdateEntry(TUserEnum.TUserEntry data, bool validateAndSave)
        {
            Call(c => c.updateEntry(ref data, validateAndSave));
            return data;
        }
    }

    /// <summary>The users of a UserEnum, with the look-ups callers make in them.</summary>
    public class UserPrimaryCollection : SEntryCollection<UserEntry>
    {
        public bool ContainsEntryInLocalCollectionByName(string name)
        {
            return GetEntryFromLocalCollectionByName(name) != null;
        }

        public bool ContainsEntryInLocalCollectionByObleRoPin(string obleRoPin)
        {
            return this.Any(e => !e.m_Data.m_ObleRoPin_Is_Null && e.ObleRoPin == obleRoPin);
        }

        /// <summary>The user named <paramref name="name"/> (case-insensitive), or null.</summary>
        public UserEntry GetEntryFromLocalCollectionByName(string name)
        {
            return this.FirstOrDefault(e => string.Equals(e.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The users in a list of their own, which a caller may sort and filter.</summary>
        public UserEntrySortableCollection CreateSortableFilterCollection()
        {
            UserEntrySortableCollection result = new UserEntrySortableCollection();
            result.AddRange(this);
            return result;
        }
    }

    /// <summary>A list of users taken from a UserEnum.</summary>
    public class UserEntrySortableCollection : List<UserEntry>
    {
    }

    /// <summary>The value lists of users' fields (flags: several may be asked for at once).</summary>
    [Flags]
    public enum ValueLists : uint
    {
        Location = 1,
        Group = 2,
        CallPermissionProfile = 4,
        FeatureAccessProfile = 8,
        FeatureProfilId = 16,
    }

    /// <summary>A user's fax type (the store's numbering, as LanvaNex's FaxType).</summary>
    public enum FaxType : byte
    {
        Disabled = 3,
        Bidirectional = 4,
        FAX_PASS_THROUGH = 5,
        OFF = 6,
        IpPbx = 7,
    }

    /// <summary>The kind of device a user signs in with (the store's numbering, as LanvaNex's LoginDeviceType).</summary>
    public enum LoginDeviceType : byte
    {
        LoginAll = 3,
        Service_3pcc = 4,
        Station = 5,
        LoginUserIpPbx = 6,
        DcfPool = 7,
        DeviceClass1 = 20,
    }

    /// <summary>Whether a user's media streams are encrypted (the store's numbering: 0 off, 2 mandatory).</summary>
    public enum UserMediaEncryptionType : short
    {
        NonSRTP = 0,
        AES_SRTPphonesAlways = 2,
    }

    /// <summary>Whether the password policy applies to a user (the store's numbering, as LanvaNex's PasswordPolicyEnabled).</summary>
    public enum PasswordPolicyEnabled : byte
    {
        Enabled = 0,
        NoTenant = 1,
    }
}
