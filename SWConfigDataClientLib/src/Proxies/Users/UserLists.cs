// The product's client library (SWConfigDataClientLib), missing from the repository: the lists a
// user entry carries (RenviLix's transport entries in TUserEnum.TUserEntry), with the fields callers use.
using System;
using RenviLix.Transport.Users;

namespace SWConfigDataClientLib.Proxies.Users
{
    /// <summary>A Windows account (its SID) that signs in as the user.</summary>
    public class UserNTAccountEntry : SEntry<TUserNTAccountEnum.TUserNTAccountEntry>, IDisposable
    {
        public UserNTAccountEntry()
        {
        }

        internal UserNTAccountEntry(TUserNTAccountEnum.TUserNTAccountEntry data) : base(data)
        {
        }

        public string NTAccount { get { return m_Data.m_NTAccount; } set { m_Data.m_NTAccount = value; m_Data.m_NTAccount_Is_Null = false; } }

        /// <summary>Clears the entry's values.</summary>
        public void SetDefaultValues()
        {
            TransportFields.SetAllNull(m_Data);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>An internal number of the user.</summary>
    public class InternalNumberEntry : SEntry<TInternalNumberEnum.TInternalNumberEntry>
    {
        public InternalNumberEntry()
        {
        }

        internal InternalNumberEntry(TInternalNumberEnum.TInternalNumberEntry data) : base(data)
        {
        }

        public int InternalNumberID { get { return m_Data.m_InternalNumberID; } }
        public string Number { get { return m_Data.m_Number; } set { m_Data.m_Number = value; m_Data.m_Number_Is_Null = false; } }
        public bool Hide { get { return m_Data.m_Hide; } set { m_Data.m_Hide = value; m_Data.m_Hide_Is_Null = false; } }
        public bool IsFaxNumber { get { return m_Data.m_IsFaxNumber; } set { m_Data.m_IsFaxNumber = value; m_Data.m_IsFaxNumber_Is_Null = false; } }
    }

    /// <summary>A membership of a user in a group (the same entry in a group's member list).</summary>
    public class MembershipEntry : SEntry<TMembershipEnum.TMembershipEntry>
    {
        public MembershipEntry()
        {
        }

        internal MembershipEntry(TMembershipEnum.TMembershipEntry data) : base(data)
        {
        }

        public int UserID { get { return m_Data.m_UserID; } set { m_Data.m_UserID = value; m_Data.m_UserID_Is_Null = false; } }
        public int GroupID { get { return m_Data.m_GroupID; } set { m_Data.m_GroupID = value; m_Data.m_GroupID_Is_Null = false; } }
        public int Position { get { return m_Data.m_Position; } set { m_Data.m_Position = value; m_Data.m_Position_Is_Null = false; } }
    }

    /// <summary>Where the user's received faxes are forwarded.</summary>
    public class FaxForwardingEntry : SEntry<TFaxForwardingEnum.TFaxForwardingEntry>
    {
        public FaxForwardingEntry()
        {
        }

        internal FaxForwardingEntry(TFaxForwardingEnum.TFaxForwardingEntry data) : base(data)
        {
        }

        public int UserID { get { return m_Data.m_UserID; } set { m_Data.m_UserID = value; m_Data.m_UserID_Is_Null = false; } }
        public short Type { get { return m_Data.m_Type; } set { m_Data.m_Type = value; m_Data.m_Type_Is_Null = false; } }
        public string Address { get { return m_Data.m_Address; } set { m_Data.m_Address = value; m_Data.m_Address_Is_Null = false; } }
        public string Data { get { return m_Data.m_Data; } set { m_Data.m_Data = value; m_Data.m_Data_Is_Null = false; } }
    }

    /// <summary>An e-mail address of the user.</summary>
    public class UserEmailAddressesEntry : SEntry<TUserEmailAddressesEnum.TUserEmailAddressesEntry>
    {
        public UserEmailAddressesEntry()
        {
        }

        internal UserEmailAddressesEntry(TUserEmailAddressesEnum.TUserEmailAddressesEntry data) : base(data)
        {
        }

        public int UserID { get { return m_Data.m_UserID; } set { m_Data.m_UserID = value; m_Data.m_UserID_Is_Null = false; } }
        public short Type { get { return m_Data.m_Type; } set { m_Data.m_Type = value; m_Data.m_Type_Is_Null = false; } }
        public string Address { get { return m_Data.m_Address; } set { m_Data.m_Address = value; m_Data.m_Address_Is_Null = false; } }
    }

    /// <summary>The user's e-mail addresses.</summary>
    public class UserEmailAddressesEntryCollection : SEntryCollection<UserEmailAddressesEntry>
    {
    }
}
