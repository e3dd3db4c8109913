/*
 * Converts product information between a native structure of eighteen 32-bit string pointers and a
 * managed object with one public string per field. SetIpPbxProductInformation copies each native
 * string into the managed fields. GetIpPbxProductInformation goes the other way: it allocates a
 * new structure with CoTaskMemAlloc and a new BSTR for every field. The caller owns what Get
 * returns. It must pass the structure to FreeMembers to release the BSTRs and then free the block
 * itself, because FreeMembers does not free it.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbxSrvRCW
{
    public class TIpPbxProductInformation3
    {
        /// <summary>
        /// Each slot is read as a pointer to a null-terminated UTF-16 string and copied up to the
        /// terminator; a zero slot yields an empty string rather than null. pInfo must not be null.
        /// The native strings stay owned by whoever supplied them and must be freed independently
        /// of this object.
        /// </summary>
        unsafe public void SetIpPbxProductInformation(__MIDL___MIDL_itf_swyxver_0000_0003_0001* pInfo)

        {

            m_sProdName = new string((char*)pInfo->m_sProdName);
            m_sProdVersion = new string((char*)pInfo->m_sProdVersion);
            m_sHelpLink = new string((char*)pInfo->m_sHelpLink);
            m_sHelpPhone = new string((char*)pInfo->m_sHelpPhone);
            m_sInstallLocation = new string((char*)pInfo->m_sInstallLocation);
            m_sInstallSource = new string((char*)pInfo->m_sInstallSource);
            m_sInstallDate = new string((char*)pInfo->m_sInstallDate);
            m_sPublisher = new string((char*)pInfo->m_sPublisher);
            m_sLocalPackage = new string((char*)pInfo->m_sLocalPackage);
            m_sURLInfoAbout = new string((char*)pInfo->m_sURLInfoAbout);
            m_sURLUpdateInfo = new string((char*)pInfo->m_sURLUpdateInfo);
            m_sVersionMajor = new string((char*)pInfo->m_sVersionMajor);
            m_sVersionMinor = new string((char*)pInfo->m_sVersionMinor);
            m_sTransforms = new string((char*)pInfo->m_sTransforms);
            m_sLanguage = new string((char*)pInfo->m_sLanguage);
            m_sAssigmentType = new string((char*)pInfo->m_sAssigmentType);
            m_sPackageCode = new string((char*)pInfo->m_sPackageCode);
            m_sPatches = new string((char*)pInfo->m_sPatches);

        }
        /// <summary>
        /// The block is 4 * 18 = 72 bytes, one 4-byte slot for each of the eighteen string pointers
        /// written below. If CoTaskMemAlloc returns null, no BSTRs are created and null is
        /// returned, so callers must check the result before use.
        /// </summary>
        unsafe public __MIDL___MIDL_itf_swyxver_0000_0003_0001* GetIpPbxProductInformation()

        {
            __MIDL___MIDL_itf_swyxver_0000_0003_0001* pInfo;
            pInfo = (__MIDL___MIDL_itf_swyxver_0000_0003_0001*)
                    Module1.CoTaskMemAlloc(4 * 18);
            if (null != pInfo)

            {
                // Each StringToBSTR call allocates a fresh BSTR, and a null managed string becomes
                // a zero slot that FreeMembers skips. ToInt32 narrows the address to the 32-bit
                // slot; in a 64-bit process it throws OverflowException when the address does not
                // fit in an int.
                pInfo->m_sProdName = Marshal.StringToBSTR(m_sProdName).ToInt32();
                pInfo->m_sProdVersion = Marshal.StringToBSTR(m_sProdVersion).ToInt32();
                pInfo->m_sHelpLink = Marshal.StringToBSTR(m_sHelpLink).ToInt32();
                pInfo->m_sHelpPhone = Marshal.StringToBSTR(m_sHelpPhone).ToInt32();
                pInfo->m_sInstallLocation = Marshal.StringToBSTR(m_sInstallLocation).ToInt32();
                pInfo->m_sInstallSource = Marshal.StringToBSTR(m_sInstallSource).ToInt32();
                pInfo->m_sInstallDate = Marshal.StringToBSTR(m_sInstallDate).ToInt32();
                pInfo->m_sPublisher = Marshal.StringToBSTR(m_sPublisher).ToInt32();
                pInfo->m_sLocalPackage = Marshal.StringToBSTR(m_sLocalPackage).ToInt32();
                pInfo->m_sURLInfoAbout = Marshal.StringToBSTR(m_sURLInfoAbout).ToInt32();
                pInfo->m_sURLUpdateInfo = Marshal.StringToBSTR(m_sURLUpdateInfo).ToInt32();
                pInfo->m_sVersionMajor = Marshal.StringToBSTR(m_sVersionMajor).ToInt32();
                pInfo->m_sVersionMinor = Marshal.StringToBSTR(m_sVersionMinor).ToInt32();
                pInfo->m_sTransforms = Marshal.StringToBSTR(m_sTransforms).ToInt32();
                pInfo->m_sLanguage = Marshal.StringToBSTR(m_sLanguage).ToInt32();
                pInfo->m_sAssigmentType = Marshal.StringToBSTR(m_sAssigmentType).ToInt32();
                pInfo->m_sPackageCode = Marshal.StringToBSTR(m_sPackageCode).ToInt32();
                pInfo->m_sPatches = Marshal.StringToBSTR(m_sPatches).ToInt32();
            }
            return pInfo;
        }

        /// <summary>
        /// Public fields, filled by SetIpPbxProductInformation or set directly by callers. Each
        /// maps by name to one slot of the native structure, so declaration order here has no
        /// effect on the native layout.
        /// </summary>
        public string m_sProdName;
        public string m_sProdVersion;
        public string m_sHelpLink;
        public string m_sHelpPhone;
        public string m_sInstallLocation;
        public string m_sInstallSource;
        public string m_sInstallDate;
        public string m_sPublisher;
        public string m_sLocalPackage;
        public string m_sURLInfoAbout;
        public string m_sURLUpdateInfo;
        public string m_sVersionMajor;
        public string m_sVersionMinor;
        public string m_sTransforms;
        public string m_sLanguage;
        public string m_sAssigmentType;
        public string m_sPackageCode;
        public string m_sPatches;
        /// <summary>
        /// Frees every nonzero BSTR slot; a null pInfo does nothing. Slots keep their old addresses
        /// after freeing, and the structure block stays allocated. A block must therefore go
        /// through here once and then be released with the COM task allocator.
        /// </summary>
        unsafe public static void FreeMembers(__MIDL___MIDL_itf_swyxver_0000_0003_0001* pInfo)

        {
            if (null != pInfo)

            {
                // A zero slot means no string was allocated for it, which is what StringToBSTR
                // returns for a null field, so it is skipped.
                if (0 != pInfo->m_sProdName)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sProdName)));
                }
                if (0 != pInfo->m_sProdVersion)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sProdVersion)));
                }
                if (0 != pInfo->m_sHelpLink)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sHelpLink)));
                }
                if (0 != pInfo->m_sHelpPhone)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sHelpPhone)));
                }
                if (0 != pInfo->m_sInstallLocation)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sInstallLocation)));
                }
                if (0 != pInfo->m_sInstallSource)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sInstallSource)));
                }
                if (0 != pInfo->m_sInstallDate)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sInstallDate)));
                }
                if (0 != pInfo->m_sPublisher)
                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sPublisher)));
                }
                if (0 != pInfo->m_sLocalPackage)
                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sLocalPackage)));
                }
                if (0 != pInfo->m_sURLInfoAbout)
                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sURLInfoAbout)));
                }
                if (0 != pInfo->m_sURLUpdateInfo)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sURLUpdateInfo)));
                }
                if (0 != pInfo->m_sVersionMajor)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sVersionMajor)));
                }
                if (0 != pInfo->m_sVersionMinor)
                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sVersionMinor)));
                }
                if (0 != pInfo->m_sTransforms)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sTransforms)));
                }
                if (0 != pInfo->m_sLanguage)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sLanguage)));
                }
                if (0 != pInfo->m_sAssigmentType)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sAssigmentType)));
                }
                if (0 != pInfo->m_sPackageCode)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sPackageCode)));
                }
                if (0 != pInfo->m_sPatches)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_sPatches)));
                }
            }
        }
    }
}
