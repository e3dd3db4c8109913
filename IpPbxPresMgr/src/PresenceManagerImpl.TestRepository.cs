using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using IpPbxCDSSharedServiceLib.CDS.DataContracts;
using IpPbxPresMgr.Config;
using IpPbxPresMgr.PresentityManagement;

namespace IpPbxPresMgr
{
    /// <summary>
    /// The test repository of IPresenceManager: replaces the presence data with a site of
    /// generated users, to measure how much memory the repository takes.
    /// </summary>
    public partial class PresenceManagerImpl
    {
        /// <summary>Site id of the generated test site.</summary>
        internal const int TestRepositorySiteID = 1;

        /// <summary>
        /// Loads a configuration of one site with <paramref name="times"/> users ("TestUser{n}",
        /// number 1000+n) into the presence manager, as if the configuration store had sent it, and
        /// returns the private bytes of the process afterwards (int.MaxValue when larger).
        /// </summary>
        public void CreateTestRepository(int times, out int iPrivateBytes)
        {
            ClassTrace.TraceInfo("CreateTestRepository", "({0})", times);
            try
            {
                if (times < 0)
                {
                    throw new COMException("Argument times is negative", Hresult.E_INVALIDARG);
                }
                PresenceManager.GetPresentitiyManager().InitWithConfigurationFromCDS(new TestConfiguration(times));

                GC.Collect();
                GC.WaitForPendingFinalizers();
                long lPrivateBytes;
                using (Process cProcess = Process.GetCurrentProcess())
                {
                    lPrivateBytes = cProcess.PrivateMemorySize64;
                }
                iPrivateBytes = (int)Math.Min(lPrivateBytes, int.MaxValue);
                ClassTrace.TraceInfo("CreateTestRepository", "{0} users, private bytes {1}", times, lPrivateBytes);
            }
            catch (COMException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new COMException(string.Format("Exception: {0} with {1} at {2}", e.GetType().Name, e.Message, e.StackTrace), Hresult.E_FAIL);
            }
        }

        /// <summary>A configuration with one local site and generated users, no groups, trunks or routings.</summary>
        private class TestConfiguration : TPresenceConfiguration
        {
            public TestConfiguration(int iUsers)
            {
                m_iLocalSiteID = TestRepositorySiteID;
                m_colSiteList = new List<TIpPbxSite> { new TestSite() };
                m_colUserList = new List<TUser>(iUsers);
                for (int i = 1; i <= iUsers; i++)
                {
                    m_colUserList.Add(new TestUser(i));
                }
                m_colGroupList = new List<TGroup>();
                m_colSignalRelationList = new List<TSignalRelation>();
                m_colTrunks = new List<TTrunk>();
                m_lcRoutings = new List<TRouting>();
            }
        }

        private class TestSite : TPresenceConfiguration.TIpPbxSite
        {
            public TestSite()
            {
                m_iSiteID = TestRepositorySiteID;
                m_gSiteID = new Guid("00000000-0000-0000-0000-000000000001");
                m_sSipRealm = "test.local";
                m_sServerHost = Environment.MachineName;
                m_sStandbyServerHost = string.Empty;
            }
        }

        private class TestUser : TPresenceConfiguration.TUser
        {
            public TestUser(int i)
            {
                m_iSiteID = TestRepositorySiteID;
                m_iUserID = i;
                m_sName = "TestUser" + i;
                m_asNumbers = new[] { (1000 + i).ToString(System.Globalization.CultureInfo.InvariantCulture) };
                m_asFaxNumbers = new string[0];
                m_iLoginDeviceType = (int)LoginDeviceType.LoginDeviceTypeDefault;
                m_sAwayText = string.Empty;
                m_sAppointmentText = string.Empty;
                m_sForwNum = string.Empty;
                m_dAwayExpirationDate = DateTime.MaxValue;
                m_dAppointmentExpirationDate = DateTime.MaxValue;
            }
        }
    }
}
