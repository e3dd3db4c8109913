/*
 * Data contracts for gateway hardware: a board config holds boards, each board holds its ports
 * with channel count, channel mode, port id and slot, and TCardPortID names one port on one board.
 * None of these types contains logic.
 */
using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.Transport
{
    [DataContract]
    public class TGatewayPort
    {
        [DataMember]
        public int iNumBChannels;
        [DataMember]
        public DChannelNode eChannelMode;
        [DataMember]
        public int iGatewayPortID;
        [DataMember]
        public int iSlotID;
    }

    [DataContract]
    public class TGatewayBoard
    {
        [DataMember]
        public int iBoardID;
        [DataMember]
        public string strName;
        /// <summary>
        /// Stored separately from aPortList; nothing here keeps the two in step.
        /// </summary>
        [DataMember]
        public int iPortCount;
        [DataMember]
        public TGatewayPort[] aPortList;
        [DataMember]
        public int iHardwareID;
    }

    [DataContract]
    public class TGatewayBoardConfig
    {
        [DataMember]
        public TGatewayBoard[] aBoardList;
    }

    [DataContract]
    public class TCardPortID
    {
        [DataMember]
        public int iBoardID;
        [DataMember]
        public int iCardPortID;
    }
}
