using System.Runtime.Serialization;
using LanvaNex.Datamanager;

namespace RenviLix.ChangeManagement
{
    /// <summary>
    /// The part of a trunk the PBX server needs to run it: host, enabled state, bundle type and
    /// channel limits (TPort::HostEmulationEnabled).
    /// </summary>
    [DataContract]
    public class TPortHostEnabled : TConfigBase
    {
        [DataMember]
        public int PortID { get { return m_PortID; } set { Set(ref m_PortID, value); } }
        private int m_PortID;

        [DataMember]
        public int PortBundleID { get { return m_PortBundleID; } set { Set(ref m_PortBundleID, value); } }
        private int m_PortBundleID;

        [DataMember]
        public string Name { get { return m_Name; } set { Set(ref m_Name, value); } }
        private string m_Name;

        [DataMember]
        public string Host { get { return m_Host; } set { Set(ref m_Host, value); } }
        private string m_Host;

        [DataMember]
        public bool Enabled { get { return m_Enabled; } set { Set(ref m_Enabled, value); } }
        private bool m_Enabled;

        [DataMember]
        public short PortBundleType { get { return m_PortBundleType; } set { Set(ref m_PortBundleType, value); } }
        private short m_PortBundleType;

        [DataMember]
        public int MaxVoiceChannels { get { return m_MaxVoiceChannels; } set { Set(ref m_MaxVoiceChannels, value); } }
        private int m_MaxVoiceChannels;

        [DataMember]
        public int MaxFaxChannels { get { return m_MaxFaxChannels; } set { Set(ref m_MaxFaxChannels, value); } }
        private int m_MaxFaxChannels;

        /// <summary>
        /// Sets the voice and fax channel limits, which the builder derives from the port's
        /// MaxCalls and codecs (they are no columns of the row).
        /// </summary>
        public void SetMaxCallInfo(int maxVoiceChannels, int maxFaxChannels)
        {
            MaxVoiceChannels = maxVoiceChannels;
            MaxFaxChannels = maxFaxChannels;
        }

        protected override KindOfChange ChangeKind { get { return KindOfChange.PortChanged_PropertyValue; } }
    }
}
