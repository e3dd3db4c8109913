/*
 * Converts license customer and dealer details between a native structure of twenty 32-bit BSTR
 * slots and a managed object with one public string per slot. SetSCl6LicenseCustomer copies each
 * native string into a managed field. GetSCl6LicenseCustomer allocates a new structure with
 * CoTaskMemAlloc and fills every slot with a freshly allocated BSTR. Whatever Get returns belongs
 * to the caller, who releases the strings through FreeMembers and then frees the block, because
 * FreeMembers leaves the block allocated.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbxSrvRCW
{
    public class TSCl6LicenseCustomer
    {
        /// <summary>
        /// Reads each slot as a pointer to a null-terminated UTF-16 string and copies it; a zero
        /// slot becomes an empty string, not null. pInfo must be non-null. The native BSTRs are
        /// copied rather than taken over, so they still need freeing by whoever supplied them.
        /// </summary>
        unsafe public void SetSCl6LicenseCustomer(__MIDL___MIDL_itf_CLCOMApi8_0000_0004_0001* pInfo)

        {

            // Example: a zero m_bstrCompanyName gives m_CompanyName == string.Empty. Get then
            // writes a zero-length BSTR instead of a zero slot, so the difference between null and
            // empty is not kept across a round trip.
            m_CompanyName = new string((char*)pInfo->m_bstrCompanyName);
            m_ContactName = new string((char*)pInfo->m_bstrContactName);
            m_EmailAddress = new string((char*)pInfo->m_bstrEmailAddress);
            m_StreetAddress = new string((char*)pInfo->m_bstrStreetAddress);
            m_ZIPCode = new string((char*)pInfo->m_bstrZIPCode);
            m_City = new string((char*)pInfo->m_bstrCity);
            m_State = new string((char*)pInfo->m_bstrState);
            m_ContactTitel = new string((char*)pInfo->m_bstrContactTitel);
            m_CompanyPhone = new string((char*)pInfo->m_bstrCompanyPhone);
            m_TotalEmployees = new string((char*)pInfo->m_bstrTotalEmployees);
            m_DealerID = new string((char*)pInfo->m_bstrDealerID);
            m_DealerCompanyName = new string((char*)pInfo->m_bstrDealerCompanyName);
            m_DealerContactName = new string((char*)pInfo->m_bstrDealerContactName);
            m_DealerEmailAddress = new string((char*)pInfo->m_bstrDealerEmailAddress);
            m_DealerStreetAddress = new string((char*)pInfo->m_bstrDealerStreetAddress);
            m_DealerZIPCode = new string((char*)pInfo->m_bstrDealerZIPCode);
            m_DealerCity = new string((char*)pInfo->m_bstrDealerCity);
            m_DealerState = new string((char*)pInfo->m_bstrDealerState);
            m_ResellerPhone = new string((char*)pInfo->m_bstrResellerPhone);
            // The spam flag is copied as text like every other slot; nothing here parses it into a
            // flag value.
            m_SpamFlag = new string((char*)pInfo->m_bstrSpamFlag);

        }
        /// <summary>
        /// The allocation is 4 * 4 * 5 = 80 bytes, which gives twenty 4-byte slots, one per string
        /// written below. When allocation fails, no BSTR is created and null is returned;
        /// FreeMembers accepts that null and does nothing.
        /// </summary>
        unsafe public __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0001* GetSCl6LicenseCustomer()

        {
            __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0001* pInfo;
            pInfo = (__MIDL___MIDL_itf_CLCOMApi8_0000_0004_0001*)
                    Module1.CoTaskMemAlloc(4 * 4 * 5);
            if (null != pInfo)

            {
                // Each StringToBSTR call allocates a new BSTR, and a null managed field produces a
                // zero slot. ToInt32 narrows the address to the 32-bit slot and, in a 64-bit
                // process, throws OverflowException when the address does not fit in an int.
                pInfo->m_bstrCompanyName = Marshal.StringToBSTR(m_CompanyName).ToInt32();
                pInfo->m_bstrContactName = Marshal.StringToBSTR(m_ContactName).ToInt32();
                pInfo->m_bstrEmailAddress = Marshal.StringToBSTR(m_EmailAddress).ToInt32();
                pInfo->m_bstrStreetAddress = Marshal.StringToBSTR(m_StreetAddress).ToInt32();
                pInfo->m_bstrZIPCode = Marshal.StringToBSTR(m_ZIPCode).ToInt32();
                pInfo->m_bstrCity = Marshal.StringToBSTR(m_City).ToInt32();
                pInfo->m_bstrState = Marshal.StringToBSTR(m_State).ToInt32();
                pInfo->m_bstrContactTitel = Marshal.StringToBSTR(m_ContactTitel).ToInt32();
                pInfo->m_bstrCompanyPhone = Marshal.StringToBSTR(m_CompanyPhone).ToInt32();
                pInfo->m_bstrTotalEmployees = Marshal.StringToBSTR(m_TotalEmployees).ToInt32();
                pInfo->m_bstrDealerID = Marshal.StringToBSTR(m_DealerID).ToInt32();
                pInfo->m_bstrDealerCompanyName = Marshal.StringToBSTR(m_DealerCompanyName).ToInt32();
                pInfo->m_bstrDealerContactName = Marshal.StringToBSTR(m_DealerContactName).ToInt32();
                pInfo->m_bstrDealerEmailAddress = Marshal.StringToBSTR(m_DealerEmailAddress).ToInt32();
                pInfo->m_bstrDealerStreetAddress = Marshal.StringToBSTR(m_DealerStreetAddress).ToInt32();
                pInfo->m_bstrDealerZIPCode = Marshal.StringToBSTR(m_DealerZIPCode).ToInt32();
                pInfo->m_bstrDealerCity = Marshal.StringToBSTR(m_DealerCity).ToInt32();
                pInfo->m_bstrDealerState = Marshal.StringToBSTR(m_DealerState).ToInt32();
                pInfo->m_bstrResellerPhone = Marshal.StringToBSTR(m_ResellerPhone).ToInt32();
                pInfo->m_bstrSpamFlag = Marshal.StringToBSTR(m_SpamFlag).ToInt32();
            }
            return pInfo;
        }

        /// <summary>
        /// These public fields map by name to the native slots. Their declaration order, such as
        /// m_ContactTitel coming before m_EmailAddress, does not affect the native layout, because
        /// every copy is done field by field.
        /// </summary>
        public string m_CompanyName;
        public string m_ContactName;
        public string m_ContactTitel;
        public string m_EmailAddress;
        public string m_StreetAddress;
        public string m_ZIPCode;
        public string m_City;
        public string m_State;
        public string m_CompanyPhone;
        public string m_TotalEmployees;
        public string m_DealerID;
        public string m_DealerCompanyName;
        public string m_DealerContactName;
        public string m_DealerEmailAddress;
        public string m_DealerStreetAddress;
        public string m_DealerZIPCode;
        public string m_DealerCity;
        public string m_DealerState;
        public string m_ResellerPhone;
        public string m_SpamFlag;
        /// <summary>
        /// Frees each nonzero BSTR slot; a null pInfo does nothing. Slots are not reset to zero
        /// afterwards, and the 80-byte block is not freed. A block must pass through here exactly
        /// once and then be released with the COM task allocator.
        /// </summary>
        unsafe public static void FreeMembers(__MIDL___MIDL_itf_CLCOMApi8_0000_0004_0001* pInfo)

        {
            if (null != pInfo)

            {
                // Zero means no string was ever allocated for this slot, which is what
                // StringToBSTR returns for a null field, so it is skipped.
                if (0 != pInfo->m_bstrCompanyName)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrCompanyName)));
                }
                if (0 != pInfo->m_bstrContactName)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrContactName)));
                }
                if (0 != pInfo->m_bstrEmailAddress)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrEmailAddress)));
                }
                if (0 != pInfo->m_bstrStreetAddress)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrStreetAddress)));
                }
                if (0 != pInfo->m_bstrZIPCode)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrZIPCode)));
                }
                if (0 != pInfo->m_bstrCity)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrCity)));
                }
                if (0 != pInfo->m_bstrState)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrState)));
                }
                if (0 != pInfo->m_bstrContactTitel)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrContactTitel)));
                }
                if (0 != pInfo->m_bstrCompanyPhone)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrCompanyPhone)));
                }
                if (0 != pInfo->m_bstrTotalEmployees)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrTotalEmployees)));
                }
                if (0 != pInfo->m_bstrDealerID)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrDealerID)));
                }
                if (0 != pInfo->m_bstrDealerCompanyName)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrDealerCompanyName)));
                }
                if (0 != pInfo->m_bstrDealerContactName)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrDealerContactName)));
                }
                if (0 != pInfo->m_bstrDealerEmailAddress)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrDealerEmailAddress)));
                }
                if (0 != pInfo->m_bstrDealerStreetAddress)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrDealerStreetAddress)));
                }
                if (0 != pInfo->m_bstrDealerZIPCode)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrDealerZIPCode)));
                }
                if (0 != pInfo->m_bstrDealerCity)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrDealerCity)));
                }
                if (0 != pInfo->m_bstrDealerState)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrDealerState)));
                }
                if (0 != pInfo->m_bstrResellerPhone)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrResellerPhone)));
                }
                if (0 != pInfo->m_bstrSpamFlag)

                {
                    Marshal.FreeBSTR((new System.IntPtr(pInfo->m_bstrSpamFlag)));
                }
            }
        }
    }
}
