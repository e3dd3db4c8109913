/*
 * Serializable record linking a public number to a user's internal number and user id, with a fax
 * flag, copied from a user public numbers row.
 */
using System;
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.Transport
{
    [DataContract]
    public class TUserNumberMapping
    {
        [DataMember]
        public String m_strPublicNumber;
        [DataMember]
        public String m_strInternalNumber;
        [DataMember]
        public int m_UserID;
        [DataMember]
        public bool m_bIsFaxNumber;

        public TUserNumberMapping()
        {
        }

        internal TUserNumberMapping(DataSetIppbxServer.UserPublicNumbersRow row)
        {
            // All four values come from typed accessors, so a DBNull in any of these columns
            // throws StrongTypingException.
            m_strPublicNumber = row.PublicNumber;
            m_UserID = row.UserID;
            m_strInternalNumber = row.InternalNumber;
            m_bIsFaxNumber = row.IsFaxNumber;
        }
    }
}
