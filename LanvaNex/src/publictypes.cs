/*
 * Declares the SIP transport choices and two bit-flag sets whose members combine with bitwise OR.
 */
using System;


namespace LanvaNex
{
    namespace Datamanager
    {
        public enum SipTransportType
        {
            NotSpecified = 0, 
            Udp = 1, 
            Tcp = 2, 
            Tls = 3
        }

        [Flags]
        public enum TransportDataType
        {
            Sync = 1,
            IM = 2,
            Voice = 4,
            Presence = 8,
            Video = 16,
            Collaboration = 32,
            ClientMeeting = 64,
            /// <summary>
            /// 0x7FFFFFFF sets every non-sign bit, so it covers all seven flags above (together
            /// 127) and any higher ones.
            /// </summary>
            All = 0x7FFFFFFF
        }

        [Flags]
        public enum SyncDataType
        {
            Internal = 1,
            Public = 2,
            Avatars = 4
        }
    }
}
