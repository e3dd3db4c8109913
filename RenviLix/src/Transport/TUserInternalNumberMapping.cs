/*
 * Serializable record linking a user id to one internal number and a flag marking it as a fax
 * number, copied from a user internal numbers row.
 */
using System;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.Transport
{
    [DataContract]
    public class TUserInternalNumberMapping
    {
        [DataMember]
        public String m_strInternalNumber;
        [DataMember]
        public int m_UserID;
        [DataMember]
        public bool m_bIsFaxNumber;

        public TUserInternalNumberMapping()
        {
        }

        internal TUserInternalNumberMapping(DataSetIppbxServer.UserInternalNumbersRow row)
        {
            // All three values come from typed accessors, so a DBNull in any of these columns
            // throws StrongTypingException.
            m_UserID = row.UserID;
            m_strInternalNumber = row.InternalNumber;
            m_bIsFaxNumber = row.IsFaxNumber;
        }
    }
}
