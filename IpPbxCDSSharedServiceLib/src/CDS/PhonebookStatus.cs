/*
 * Defines the phonebook presence states for data-contract serialization, each pinned to a fixed
 * number and serialized under an explicit name equal to its member name.
 */
using IpPbxCDSSharedServiceLib.PresMgr;
using System;
using System.Runtime.Serialization;


namespace IpPbxCDSSharedServiceLib.CDS
{
    [DataContract(), Serializable()]
    public enum PhonebookStatus
    {
        /// <summary>
        /// The explicit Value keeps the serialized name fixed even if a member is later renamed.
        /// </summary>
        [EnumMember(Value = "LoggedOff")]
        LoggedOff = 0,
        [EnumMember(Value = "LoggedOn")]
        LoggedOn = 1,
        [EnumMember(Value = "Active")]
        Active = 2,
        [EnumMember(Value = "NoStatus")]
        NoStatus = 3,
        [EnumMember(Value = "Away")]
        Away = 4,
        [EnumMember(Value = "DoNotDisturb")]
        DoNotDisturb = 5,
    }
}
