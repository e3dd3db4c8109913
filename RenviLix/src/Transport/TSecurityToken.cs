/*
 * Each new token gets a fresh random GUID as its key when constructed.
 */
using System;
using System.Runtime.Serialization;

namespace RenviLix.Transport
{
    [DataContract]
    public class TSecurityToken
    {
        [DataMember]
        public Guid m_SecurityKey;

        public TSecurityToken()
        {
            m_SecurityKey = Guid.NewGuid();
        }
    }
}
