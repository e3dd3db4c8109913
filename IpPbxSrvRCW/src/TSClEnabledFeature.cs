/*
 * Copies one enabled-feature record between a native structure and a managed object; the native
 * structure holds two 32-bit IDs and two 32-bit BSTR slots. The caller owns what Get allocates and
 * releases it with FreeMembers plus a separate free of the block.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbxSrvRCW
{
    public class TSClEnabledFeature
    {
        unsafe public void SetSClEnabledFeature(__MIDL___MIDL_itf_CLCOMApi8_0000_0004_0002* pInfo)
        {
            // The casts between int and uint reinterpret the bits in the default unchecked
            // context. A native -1 becomes 4294967295 here, and Get turns it back into -1.
            m_EntryID = (uint)pInfo->m_EntryID;
            m_ParentID = (uint)pInfo->m_ParentID;
            m_FeatureName = new string((char*)pInfo->m_bstrFeatureName);
            m_GUID = new string((char*)pInfo->m_bstrGUID);
        }
        unsafe public __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0002* GetSClEnabledFeature()
        {
            __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0002* pInfo;
            // 4 * 4 = 16 bytes: two ID ints and two string pointers.
            pInfo = (__MIDL___MIDL_itf_CLCOMApi8_0000_0004_0002*)
                    Module1.CoTaskMemAlloc(4 * 4);
            if (null != pInfo)
            {
                pInfo->m_EntryID = (int)m_EntryID;
                pInfo->m_ParentID = (int)m_ParentID;
                pInfo->m_bstrFeatureName = Marshal.StringToBSTR(m_FeatureName).ToInt32();
                pInfo->m_bstrGUID = Marshal.StringToBSTR(m_GUID).ToInt32();
            }
            return pInfo;
        }

        public uint m_EntryID;
        public string m_FeatureName;
        public string m_GUID;
        public uint m_ParentID;
        /// <summary>
        /// Frees only the two string slots, since the IDs need no release; a null pInfo is ignored.
        /// </summary>
        unsafe public static void FreeMembers(__MIDL___MIDL_itf_CLCOMApi8_0000_0004_0002* pInfo)
        {
            if (null != pInfo)
            {
                if (0 != pInfo->m_bstrFeatureName)
                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrFeatureName)));
                }
                if (0 != pInfo->m_bstrGUID)
                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrGUID)));
                }
            }
        }
    }
}
