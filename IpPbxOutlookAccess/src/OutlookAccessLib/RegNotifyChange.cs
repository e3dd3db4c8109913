/*
 * Bit flags that can be OR-combined; for example, NAME | LAST_SET gives 5.
 */
using System;

namespace OutlookAccessLib
{
    [Flags]
    public enum RegNotifyChange : uint
    {
        NAME = 1,
        ATTRIBUTES = 2,
        LAST_SET = 4,
        SECURITY = 8
    }
}
