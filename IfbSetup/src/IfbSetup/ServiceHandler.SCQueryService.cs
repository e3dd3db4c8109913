using System;
using System.Runtime.InteropServices;

namespace IfbSetup
{
    partial class ServiceHandler
    {
        /// <summary>
        /// QUERY_SERVICE_CONFIG as filled by QueryServiceConfig: a class, so PtrToStructure can
        /// fill an existing instance; the strings are copied out of the query buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class SCQueryService
        {
            public UInt32 dwServiceType;
            public UInt32 dwStartType;
            public UInt32 dwErrorControl;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpBinaryPathName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpLoadOrderGroup;
            public UInt32 dwTagId;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpDependencies;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpServiceStartName;
            [MarshalAs(UnmanagedType.LPWStr)]
            public string lpDisplayName;
        }
    }
}
