// The per-user REST API model (IpPbx.Web.Model), written from its callers (IpPbx.Web.Client, IpPbx.Web.Controller) and the
// REST contracts of RenviLix (RestServices/Interfaces).
using System;

namespace IpPbx.Web.Model
{
    /// <summary>
    /// The kinds of device whose login counts for the user's presence, as bits of the user's
    /// one-byte login device type. WinRt is kept by the server and cannot be set by a client.
    /// </summary>
    [Flags]
    public enum LoginDeviceType : byte
    {
        None = 0,
        WinRt = 0x80
    }
}
