using System;
using System.Runtime.InteropServices;

namespace IpPbxSrvRCW
{
    /// <summary>
    /// Native memory helper of the wrapper: the records it hands to the server are COM task memory.
    /// </summary>
    internal static class Module1
    {
        /// <summary>
        /// Allocates cb bytes of COM task memory; the caller frees it with Marshal.FreeCoTaskMem.
        /// </summary>
        unsafe internal static void* CoTaskMemAlloc(uint cb)
        {
            return (void*)Marshal.AllocCoTaskMem((int)cb);
        }
    }
}
