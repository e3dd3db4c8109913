/*
 * Bit flags for port bundle kinds; SIP | ISDN gives 6.
 */
using System;

namespace IpPbx.Cloud.RegistrationApi.Model {
    [Flags]
    public enum PortBundleType {
        Analog = 1,
        ISDN = 2,
        SIP = 4,
        ENUM = 8,
        SWLink = 16,
        SIP_GW = 32
    }
}
