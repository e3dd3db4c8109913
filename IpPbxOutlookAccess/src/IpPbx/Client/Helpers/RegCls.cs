/*
 * Bit flags mirroring the COM REGCLS values; because the enum is marked [Flags], they can be
 * combined.
 */
using System;

namespace IpPbx.Client.Helpers
{
    [Flags]
    public enum RegCls : uint
    {
        MultipleUse = 1,
        Suspended = 4
    }
}
