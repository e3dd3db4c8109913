/*
 * Data contract linking a user id to a SIP user id, user name and realm, with no logic.
 */
using System.Runtime.Serialization;

namespace RenviLix.Transport
{
    [DataContract]
    public class TUserSipCredentialsShort
    {
        [DataMember]
        public int UserID;
        [DataMember]
        public string SipUserID;
        [DataMember]
        public string SipUserName;
        [DataMember]
        public string SipRealm;

    }
}
