/*
 * Decodes keep-alive status from native memory into managed objects. TSClKeepAliveStates reads the
 * server-wide record, then reads the per-client records laid out directly after it, handing each
 * one to TSClKeepAliveClientStates. Several fields are reached by raw byte offsets rather than by
 * member access: four 16-bit version parts at offset 8, a 16-byte server address at 42, and
 * 52-byte client records starting at 68. The matching FreeMembers methods release BSTRs in the
 * same layout and zero the freed slots, but never free the memory block.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbxSrvRCW
{
    public class TSClKeepAliveClientStates
    {
        /// <summary>
        /// Copies one client record. The two string slots are read as null-terminated UTF-16 text,
        /// with a zero slot giving an empty string. The 16 address bytes are copied into a new
        /// array, so the managed object keeps no pointer into native memory.
        /// </summary>
        unsafe public void SetSClKeepAliveClientStates(__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0002* pInfo)

        {

            m_eClientType = (ushort)pInfo->m_eClientType;
            m_sName = new string((char*)pInfo->m_sName);
            m_sPrimaryInstance = new string((char*)pInfo->m_sPrimaryInstance);
            m_uTimeout = pInfo->m_uTimeout;
            m_bBoundToMss = pInfo->m_bBoundToMss;
            m_bBoundToSss = pInfo->m_bBoundToSss;
            m_u16Port = pInfo->m_u16Port;
            m_bActive = pInfo->m_bActive;
            m_bIsAlive = pInfo->m_bIsAlive;
            m_IpAddress = new byte[16];
            for (int i = 0; i < 16; ++i)

            {
                m_IpAddress[i] = pInfo->m_IpAddress[i];
            }
        }
        /// <summary>
        /// Unlike the other FreeMembers methods, this one does not check pInfo for null. Zeroing
        /// both slots after freeing makes a repeated call on the same record free nothing.
        /// </summary>
        unsafe public static void FreeMembers(__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0002* pInfo)

        {

            if (0 != pInfo->m_sName)

            {
                Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sName)));
            }
            if (0 != pInfo->m_sPrimaryInstance)

            {
                Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sPrimaryInstance)));
            }
            pInfo->m_sPrimaryInstance = 0;
            pInfo->m_sName = 0;
        }

        public ushort m_eClientType;
        public string m_sName;
        public string m_sPrimaryInstance;
        public uint m_uTimeout;
        public int m_bBoundToMss;
        public int m_bBoundToSss;
        public ushort m_u16Port;
        public int m_bActive;
        public int m_bIsAlive;
        public byte[] m_IpAddress;

    }

    public class TSClKeepAliveStates
    {
        unsafe public void SetSClKeepAliveStates(__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003* pInfo)

        {

            m_uTimeoutIntervalMilliSeconds = pInfo->m_uTimeoutIntervalMilliSeconds;
            m_bIsMss = pInfo->m_bIsMss;
            m_Version = new int[4];
            int j = 0;
            // Version parts are read as four consecutive 16-bit values, starting 8 bytes into the
            // record and stepping 2 bytes each time: offsets 8, 10, 12 and 14. Each value is
            // widened from ushort to int.
            __MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003* pVersionPart = (__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003*)((int)pInfo + 8);
            for (; j < 4; pVersionPart = (__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003*)((int)pVersionPart + 2))

            {
                m_Version[j] = *(ushort*)pVersionPart;
                j++;
            }
            m_bActive = pInfo->m_bActive;
            m_u16Port = pInfo->m_u16Port;
            m_bSendKeepAliveMessages = pInfo->m_bSendKeepAliveMessages;
            m_bConnectedToPeerServer = pInfo->m_bConnectedToPeerServer;
            m_u32ActiveSince = pInfo->m_u32ActiveSince;
            m_sRemoteServer = new string((char*)pInfo->m_sRemoteServer);
            m_u16RemoteServersPort = pInfo->m_u16RemoteServersPort;
            __MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003* pAddressByte;
            m_ServerIpAddress = new byte[16];
            j = 0;
            // The server address is 16 bytes starting at byte 42, that is, bytes 42 through 57,
            // copied one at a time.
            pAddressByte = (__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003*)((int)pInfo + 42);
            for (; j < 16; pAddressByte = (__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003*)((int)pAddressByte + 1))

            {
                m_ServerIpAddress[j] = *(byte*)pAddressByte;
                j++;
            }
            m_bPeerServerAuthenticated = pInfo->m_bPeerServerAuthenticated;
            m_uNumConnectedClients = pInfo->m_uNumConnectedClients;
            // With zero clients the array is empty and the loop below is skipped.
            m_ascList = new TSClKeepAliveClientStates[pInfo->m_uNumConnectedClients];
            uint ii = 0;
            if (ii < pInfo->m_uNumConnectedClients)

            {
                // Client i starts at byte 68 + 52 * i of the record; for example, client 2 starts
                // at byte 172. The address arithmetic goes through int, so the record must sit at
                // an address that fits in 32 bits.
                for (__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003* pClient = (__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003*)((int)pInfo + 68); ii < pInfo->m_uNumConnectedClients; pClient = (__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003*)((int)pClient + 52))

                {
                    m_ascList[(int)ii] = new TSClKeepAliveClientStates();
                    m_ascList[(int)ii].SetSClKeepAliveClientStates((__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0002*)pClient);
                    ii++;
                }
            }
        }

        unsafe public static void FreeMembers(__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003* pInfo)

        {
            if (0 != pInfo->m_sRemoteServer)

            {
                Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sRemoteServer)));
            }
            pInfo->m_sRemoteServer = 0;
            uint n = 0;
            uint numClients = pInfo->m_uNumConnectedClients;
            if (n < numClients)

            {
                // Walks the same 68 + 52 * i client layout as SetSClKeepAliveStates and frees each
                // client's two strings. Those slots are zeroed, like the remote-server slot above,
                // so a second call frees nothing.
                for (__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003* p = (__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003*)((int)pInfo + 68); n < pInfo->m_uNumConnectedClients; p = (__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0003*)((int)p + 52))

                {
                    TSClKeepAliveClientStates.FreeMembers((__MIDL___MIDL_itf_SnapinIfKeepAlive_0000_0000_0002*)p);
                    n++;
                }
            }
        }

        public uint m_uTimeoutIntervalMilliSeconds;
        public int m_bIsMss;
        public int[] m_Version;
        public int m_bActive;
        public ushort m_u16Port;
        public int m_bSendKeepAliveMessages;
        public int m_bConnectedToPeerServer;
        public uint m_u32ActiveSince;
        public string m_sRemoteServer;
        public ushort m_u16RemoteServersPort;
        public byte[] m_ServerIpAddress;
        public int m_bPeerServerAuthenticated;
        public uint m_uNumConnectedClients;
        public TSClKeepAliveClientStates[] m_ascList;

    }
}
