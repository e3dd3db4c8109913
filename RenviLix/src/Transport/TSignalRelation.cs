/*
 * Transport types that pair a signal type, sent as its integer value, with the user ids it relates
 * to, and that group such relations for one user into destinations and senders.
 */
using LanvaNex.Datamanager;
using SWConfigDataSharedLib.Config;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace RenviLix.Transport
{
    [DataContract]
    public class TSignalRelation
    {
        [DataMember]
        public int m_SignalType;
        [DataMember]
        public TUserID[] m_UserIDs;

        public TSignalRelation()
        {
        }

        internal TSignalRelation(SignalType Type, TUserID[] IDs)
        {
            // The enum is cast to int so the contract carries a plain number.
            m_SignalType = (int)Type;
            m_UserIDs = IDs;
        }
    }

    [DataContract]
    public class TSignalRelationForUser
    {
        [DataMember]
        public TSignalRelation[] SignalDestinations;
        [DataMember]
        public TSignalRelation[] SignalSender;

        public TSignalRelationForUser()
        {
        }

        internal TSignalRelationForUser(List<TSignalRelation> Destinations, List<TSignalRelation> Sender)
        {
            // Both lists are copied to arrays; passing a null list throws ArgumentNullException
            // from ToArray.
            SignalDestinations = Destinations.ToArray();
            SignalSender = Sender.ToArray();
        }
    }

}
