/*
 * Licence calls made on the connection inherited from SClPbx. Each public method first checks the
 * interface pointer it needs, then calls it with pointers to zeroed locals. It copies whatever the
 * server handed out into managed objects and frees the server's memory. Lists of licence records
 * pass through TakeLicenses, strings pass through TakeBSTR, and single structures are copied and
 * then released with FreeMembers. The server's HRESULT is returned unchanged. Most ref parameters
 * are replaced only when the server hands out data or the call succeeds, so the caller's old value
 * otherwise survives. Overloads are chosen by argument type, and each picks the version 4 or
 * version 8 interface.
 */
using System;
using System.Runtime.InteropServices;

namespace IpPbxSrvRCW
{
    /// <summary>
    /// The server's licences: installed licences and their totals, enabled features, customer data
    /// and licence requests, through the licence interfaces (version 4 and 8). Like SClPbx it
    /// connects in its constructor; a method whose interface the server lacks returns E_NOINTERFACE.
    /// </summary>
    unsafe public class SClLicense : SClPbx
    {
        /// <summary>
        /// The base constructor makes the connection; any of the interface pointers may still be
        /// null afterwards, which every method checks.
        /// </summary>
        public SClLicense(string ServerName) : base(ServerName) { }

        public int GetAllLicenses(ref TSCl4LicenseInfo[] Licenses)
        {
            if (m_pPbx4 == null)
            {
                return E_NOINTERFACE;
            }
            // Count and pointer start at zero and null, so a call that writes neither makes
            // TakeLicenses return null and leaves Licenses untouched.
            uint count = 0;
            __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057* pLicenses = null;
            int result = m_pPbx4->GetAllLicenses(&count, &pLicenses);
            // The handed-out block is taken and freed even when the HRESULT is a failure; the
            // caller's array is kept only when no block came back.
            Licenses = TakeLicenses(count, pLicenses) ?? Licenses;
            return result;
        }

        /// <summary>
        /// Same flow as GetAllLicenses, for the list the server returns from
        /// GetRequiredUpdateLicenses.
        /// </summary>
        public int GetRequiredUpdateLicenses(ref TSCl4LicenseInfo[] ReqLicenses)
        {
            if (m_pPbx4 == null)
            {
                return E_NOINTERFACE;
            }
            uint count = 0;
            __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057* pLicenses = null;
            int result = m_pPbx4->GetRequiredUpdateLicenses(&count, &pLicenses);
            ReqLicenses = TakeLicenses(count, pLicenses) ?? ReqLicenses;
            return result;
        }

        public int GetLicenseParameter(uint LicenseId, ref TSCl4LicenseInfo LicenseInfo)
        {
            if (m_pPbx4 == null)
            {
                return E_NOINTERFACE;
            }
            // The structure starts zeroed and is passed to FreeMembers whether or not the call
            // succeeded.
            __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057 info = default;
            int result = m_pPbx4->GetLicenseParameter(LicenseId, &info);
            // Any non-negative HRESULT counts as success, including S_FALSE; on failure the
            // caller's LicenseInfo is left as it was.
            if (result >= 0)
            {
                LicenseInfo = new TSCl4LicenseInfo();
                LicenseInfo.SetSCl4LicenseInfo(&info);
            }
            TSCl4LicenseInfo.FreeMembers(&info);
            return result;
        }

        /// <summary>
        /// Hands the key bytes to the server's DecodeLicenses and returns the licence records it
        /// reports, through TakeLicenses.
        /// </summary>
        public int DecodeLicenses(byte[] KeyBuffer, ref TSCl4LicenseInfo[] Licenses)
        {
            if (m_pPbx4 == null)
            {
                return E_NOINTERFACE;
            }
            uint count = 0;
            __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057* pLicenses = null;
            int result;
            // Pins KeyBuffer while the server reads it. KeyBuffer must not be null, since its
            // Length is read. An empty array pins to a null pointer with length 0.
            fixed (byte* pKey = KeyBuffer)
            {
                result = m_pPbx4->DecodeLicenses((uint)KeyBuffer.Length, pKey, &count, &pLicenses);
            }
            Licenses = TakeLicenses(count, pLicenses) ?? Licenses;
            return result;
        }

        /// <summary>
        /// Installs the licences of the key; Results holds one result per licence found in it.
        /// </summary>
        public int AddLicenses(byte[] KeyBuffer, ref TSCl4LicenseInfo[] Licenses, ref uint[] Results)
        {
            // Results and Licenses share the one count the server writes; for example, a count of
            // 3 yields three records and three results.
            if (m_pPbx4 == null)
            {
                return E_NOINTERFACE;
            }
            uint count = 0;
            __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057* pLicenses = null;
            uint* pResults = null;
            int result;
            fixed (byte* pKey = KeyBuffer)
            {
                result = m_pPbx4->AddLicenses((uint)KeyBuffer.Length, pKey, &count, &pLicenses, &pResults);
            }
            // Results is replaced only when the server hands out a results block, which is copied
            // element by element and then freed.
            if (pResults != null)
            {
                Results = new uint[count];
                for (int i = 0; i < count; i++)
                {
                    Results[i] = pResults[i];
                }
                Marshal.FreeCoTaskMem((IntPtr)pResults);
            }
            Licenses = TakeLicenses(count, pLicenses) ?? Licenses;
            return result;
        }

        public int RemoveLicense(uint LicenseId)
        {
            // Passes the identifier straight through; needs only the version 4 interface.
            return m_pPbx4 == null ? E_NOINTERFACE : m_pPbx4->RemoveLicense(LicenseId);
        }

        public int GetServerSerialNumber(ref string SerialNumber, ref uint LicenseResult)
        {
            if (m_pPbx4 == null)
            {
                return E_NOINTERFACE;
            }
            // The serial number arrives as a BSTR handle held in an int; zero means none, and
            // TakeBSTR then leaves SerialNumber unchanged.
            int serial = 0;
            // LicenseResult is both sent and received: its current value goes to the server, and
            // whatever the server leaves is written back even on failure.
            uint licenseResult = LicenseResult;
            int result = m_pPbx4->GetServerSerialNumber(&serial, &licenseResult);
            SerialNumber = TakeBSTR(serial) ?? SerialNumber;
            LicenseResult = licenseResult;
            return result;
        }

        /// <summary>
        /// The date the first licence expires; DateTime.MinValue when none expires.
        /// </summary>
        public int GetNextExpirationDate(ref DateTime ExpirationDate)
        {
            if (m_pPbx4 == null)
            {
                return E_NOINTERFACE;
            }
            // Starts zeroed; ExpirationDate is converted by TSCl4LicenseInfo.ToDateTime and
            // assigned only on success.
            SYSTEMTIME date = default;
            int result = m_pPbx4->GetNextExpirationDate(&date);
            if (result >= 0)
            {
                ExpirationDate = TSCl4LicenseInfo.ToDateTime(date);
            }
            return result;
        }

        /// <summary>
        /// The version 4 totals. Unlike the summary overloads, all four outputs are written even
        /// when the call fails, holding zero for any value the server did not write.
        /// </summary>
        public int GetTotalLicenses(ref uint EffectiveTotalUsers, ref uint EffectiveTotalChannels, ref uint UserResult, ref uint ChannelResult)
        {
            if (m_pPbx4 == null)
            {
                return E_NOINTERFACE;
            }
            uint users = 0, channels = 0, userResult = 0, channelResult = 0;
            int result = m_pPbx4->GetTotalLicenses(&users, &channels, &userResult, &channelResult);
            EffectiveTotalUsers = users;
            EffectiveTotalChannels = channels;
            UserResult = userResult;
            ChannelResult = channelResult;
            return result;
        }

        public int GetTotalLicenses(ref TSCl9TotalLicenseSummary TotalLicenseSummary)
        {
            // This overload and the two after it are chosen by the summary type and call
            // GetTotalLicenses9, 14 or 15 on the version 8 interface.
            if (m_pPbx8 == null)
            {
                return E_NOINTERFACE;
            }
            __MIDL___MIDL_itf_CLCOMApi8_0000_0003_0001 summary = default;
            int result = m_pPbx8->GetTotalLicenses9(&summary);
            if (result >= 0)
            {
                // A summary object the caller passes in is reused and filled in place; a new one
                // is created only when the reference is null.
                TotalLicenseSummary = TotalLicenseSummary ?? new TSCl9TotalLicenseSummary();
                TotalLicenseSummary.SetSCl9TotalLicenseSummary(&summary);
            }
            return result;
        }

        public int GetTotalLicenses(ref TSCl14TotalLicenseSummary TotalLicenseSummary)
        {
            if (m_pPbx8 == null)
            {
                return E_NOINTERFACE;
            }
            __MIDL___MIDL_itf_CLCOMApi8_0000_0009_0001 summary = default;
            int result = m_pPbx8->GetTotalLicenses14(&summary);
            if (result >= 0)
            {
                TotalLicenseSummary = TotalLicenseSummary ?? new TSCl14TotalLicenseSummary();
                TotalLicenseSummary.SetSCl14TotalLicenseSummary(&summary);
            }
            return result;
        }

        public int GetTotalLicenses(ref TSCl15TotalLicenseSummary TotalLicenseSummary)
        {
            if (m_pPbx8 == null)
            {
                return E_NOINTERFACE;
            }
            __MIDL___MIDL_itf_CLCOMApi8_0000_0010_0001 summary = default;
            int result = m_pPbx8->GetTotalLicenses15(&summary);
            if (result >= 0)
            {
                TotalLicenseSummary = TotalLicenseSummary ?? new TSCl15TotalLicenseSummary();
                TotalLicenseSummary.SetSCl15TotalLicenseSummary(&summary);
            }
            return result;
        }

        public int GetEnabledFeaturesList(ref TSClEnabledFeature[] EnabledFeatures)
        {
            if (m_pPbx8 == null)
            {
                return E_NOINTERFACE;
            }
            uint count = 0;
            __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0002* pFeatures = null;
            // EnabledFeatures is replaced only when a block comes back. Each entry is copied
            // before its members are freed, and then the whole block is freed.
            int result = m_pPbx8->GetEnabledFeaturesList(&count, &pFeatures);
            if (pFeatures != null)
            {
                EnabledFeatures = new TSClEnabledFeature[count];
                for (int i = 0; i < count; i++)
                {
                    EnabledFeatures[i] = new TSClEnabledFeature();
                    EnabledFeatures[i].SetSClEnabledFeature(&pFeatures[i]);
                    TSClEnabledFeature.FreeMembers(&pFeatures[i]);
                }
                Marshal.FreeCoTaskMem((IntPtr)pFeatures);
            }
            return result;
        }

        public int IsFeatureInstalled(string FeatureGUID, ref bool bResult)
        {
            if (m_pPbx8 == null)
            {
                return E_NOINTERFACE;
            }
            // The GUID string goes to the server as a BSTR created here and freed in the finally
            // block, even if the call throws.
            int guid = Marshal.StringToBSTR(FeatureGUID).ToInt32();
            try
            {
                int installed = 0;
                int result = m_pPbx8->IsFeatureInstalled(guid, &installed);
                // Assigned whatever the HRESULT; false if the server left installed at zero.
                bResult = installed != 0;
                return result;
            }
            finally
            {
                Marshal.FreeBSTR(new IntPtr(guid));
            }
        }

        /// <summary>
        /// The version 4 customer record; the overload below takes the version 6 record through the
        /// version 8 interface. Both replace Customer only on success and always free the
        /// structure's members.
        /// </summary>
        public int GetCustomerInformation(ref TSCl4LicenseCustomer Customer)
        {
            if (m_pPbx4 == null)
            {
                return E_NOINTERFACE;
            }
            __MIDL___MIDL_itf_CLCOMApi4_0000_0000_0002 customer = default;
            int result = m_pPbx4->GetCustomerInformation(&customer);
            if (result >= 0)
            {
                Customer = new TSCl4LicenseCustomer();
                Customer.SetSCl4LicenseCustomer(&customer);
            }
            TSCl4LicenseCustomer.FreeMembers(&customer);
            return result;
        }

        public int GetCustomerInformation(ref TSCl6LicenseCustomer Customer)
        {
            if (m_pPbx8 == null)
            {
                return E_NOINTERFACE;
            }
            __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0001 customer = default;
            int result = m_pPbx8->GetCustomerInformation(&customer);
            if (result >= 0)
            {
                Customer = new TSCl6LicenseCustomer();
                Customer.SetSCl6LicenseCustomer(&customer);
            }
            TSCl6LicenseCustomer.FreeMembers(&customer);
            return result;
        }

        /// <summary>
        /// Builds a licence request for the licence types in LicenseIds; the server mails it when
        /// bSentViaMail is set, and returns it in szPKRBuffer. Results gets one result per licence type.
        /// </summary>
        public int GenerateLicenseRequest(uint[] LicenseIds, TSCl4LicenseCustomer Customer, bool bSentViaMail, bool bCopyToSender, ref string szPKRBuffer, ref uint[] Results)
        {
            if (m_pPbx4 == null)
            {
                return E_NOINTERFACE;
            }
            // GetSCl4LicenseCustomer gives a native copy of Customer that this method owns; the
            // finally block frees its members and then the block itself. Customer and LicenseIds
            // must not be null.
            __MIDL___MIDL_itf_CLCOMApi4_0000_0000_0002* pCustomer = Customer.GetSCl4LicenseCustomer();
            int pkr = 0;
            // Sized to the number of licence types, so the server writes one result per identifier
            // into the pinned array; for example, two identifiers give two results. Results is
            // replaced by this array even on failure, and then holds zeros wherever nothing was
            // written.
            uint[] results = new uint[LicenseIds.Length];
            try
            {
                int result;
                fixed (uint* pIds = LicenseIds, pResults = results)
                {
                    result = m_pPbx4->GenerateLicenseRequest((uint)LicenseIds.Length, pIds, pCustomer, bSentViaMail ? 1 : 0, bCopyToSender ? 1 : 0, &pkr, pResults);
                }
                // The request text arrives as a BSTR; without one, szPKRBuffer keeps its value.
                szPKRBuffer = TakeBSTR(pkr) ?? szPKRBuffer;
                Results = results;
                return result;
            }
            finally
            {
                TSCl4LicenseCustomer.FreeMembers(pCustomer);
                Marshal.FreeCoTaskMem((IntPtr)pCustomer);
            }
        }

        /// <summary>
        /// Same steps as the version 4 overload, using the version 6 customer record and m_pPbx8.
        /// </summary>
        public int GenerateLicenseRequest(uint[] LicenseIds, TSCl6LicenseCustomer Customer, bool bSentViaMail, bool bCopyToSender, ref string szPKRBuffer, ref uint[] Results)
        {
            if (m_pPbx8 == null)
            {
                return E_NOINTERFACE;
            }
            __MIDL___MIDL_itf_CLCOMApi8_0000_0004_0001* pCustomer = Customer.GetSCl6LicenseCustomer();
            int pkr = 0;
            uint[] results = new uint[LicenseIds.Length];
            try
            {
                int result;
                fixed (uint* pIds = LicenseIds, pResults = results)
                {
                    result = m_pPbx8->GenerateLicenseRequest((uint)LicenseIds.Length, pIds, pCustomer, bSentViaMail ? 1 : 0, bCopyToSender ? 1 : 0, &pkr, pResults);
                }
                szPKRBuffer = TakeBSTR(pkr) ?? szPKRBuffer;
                Results = results;
                return result;
            }
            finally
            {
                TSCl6LicenseCustomer.FreeMembers(pCustomer);
                Marshal.FreeCoTaskMem((IntPtr)pCustomer);
            }
        }

        /// <summary>
        /// Copies and frees the licence records the server handed out; null when it handed out none.
        /// </summary>
        private static TSCl4LicenseInfo[] TakeLicenses(uint count, __MIDL___MIDL_itf_ClCOMApiCommon_0000_0000_0057* pLicenses)
        {
            // Takes ownership of the block. Each record is copied before its members are freed,
            // then the block is freed, so the pointer must not be used afterwards. A count of 0
            // with a non-null pointer gives an empty array, and the block is still freed.
            if (pLicenses == null)
            {
                return null;
            }
            TSCl4LicenseInfo[] licenses = new TSCl4LicenseInfo[count];
            for (int i = 0; i < count; i++)
            {
                licenses[i] = new TSCl4LicenseInfo();
                licenses[i].SetSCl4LicenseInfo(&pLicenses[i]);
                TSCl4LicenseInfo.FreeMembers(&pLicenses[i]);
            }
            Marshal.FreeCoTaskMem((IntPtr)pLicenses);
            return licenses;
        }
    }

    /// <summary>
    /// The server's alarms, a connection of its own like SClLicense.
    /// </summary>
    unsafe public class SClAlarms : SClPbx
    {
        /// <summary>
        /// Adds only the constructor; connecting is left to the base class.
        /// </summary>
        public SClAlarms(string ServerName) : base(ServerName) { }
    }
}
