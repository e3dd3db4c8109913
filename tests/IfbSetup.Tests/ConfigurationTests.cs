/*
 * Checks three parts of the SQL host setup. The first is CDatabaseConfig.EnableTcp2005, run
 * against registry keys the test plants itself in the 64-bit HKLM view. The second is
 * SDBConnection.ConnectionString, parsed back with SqlConnectionStringBuilder. The third is
 * CTree's post-order and pre-order iterators. The registry test writes under HKLM, so it needs
 * write rights there, and it removes what it planted in a finally block even when an assertion
 * fails.
 */
using System.Collections.Generic;
using System.Data.SqlClient;
using IpPbx.Win32;
using SWConfigDataSharedLib.Config;
using Xunit;

namespace IfbSetup.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// SQL host configuration: TCP of a named instance is switched on in its registry keys,
        /// and a second run reports it as already enabled.
        /// </summary>
        [Fact]
        public void EnableTcp2005_SwitchesTcpOnOnceThenReportsItEnabled()
        {
            const string sNames = @"SOFTWARE\Microsoft\Microsoft SQL Server\Instance Names\SQL";
            const string sInternal = "MSSQL99.IFBTEST";
            // The TCP key sits under the internal id, not under the instance name, so
            // EnableTcp2005 can only find it by first reading the instance's value under Instance
            // Names.
            string sTcp = @"SOFTWARE\Microsoft\Microsoft SQL Server\" + sInternal + @"\MSSQLServer\SuperSocketNetLib\Tcp";
            // Target64Bit is used both here and in the later OpenSubKey, so the keys are written
            // and read in the same registry view. cNames stays open because the finally block
            // needs it.
            RegistryKey cNames = Registry.LocalMachine.CreateSubKey(sNames, Microsoft.Win32.RegistryKeyPermissionCheck.Default, RegistryTargetView.Target64Bit);
            try
            {
                cNames.SetValue("IFBTEST", sInternal);
                // Enabled starts at 0 so the first call has something to switch on.
                Registry.LocalMachine.CreateSubKey(sTcp, Microsoft.Win32.RegistryKeyPermissionCheck.Default, RegistryTargetView.Target64Bit)
                    .SetValue("Enabled", 0, RegistryValueKind.DWord);

                CDatabaseConfig cConfig = new CDatabaseConfig();
                // bAlready starts as true, so the later check that it is false proves the method
                // wrote it.
                bool bAlready = true;
                // The lower-case name must still find the IFBTEST value. If the call fails,
                // GetErrorText becomes the assertion message.
                Assert.True(cConfig.EnableTcp2005("ifbtest", ref bAlready), cConfig.GetErrorText());
                Assert.False(bAlready);
                RegistryKey cTcp = Registry.LocalMachine.OpenSubKey(sTcp, false, RegistryTargetView.Target64Bit);
                // DWORD values come back as a boxed int, so they compare equal to the literal 1.
                Assert.Equal(1, cTcp.GetValue("Enabled"));
                Assert.Equal(1, cTcp.GetValue("ListenOnAllIPs"));

                // The second call meets Enabled already set to 1 and reports this through bAlready
                // while still returning true.
                Assert.True(cConfig.EnableTcp2005("IFBTEST", ref bAlready));
                Assert.True(bAlready);
            }
            finally
            {
                cNames.DeleteValue("IFBTEST", false);
                // Removes the whole subtree under the internal id, including the TCP key. Passing
                // false means a missing key raises no error.
                Microsoft.Win32.Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Microsoft\Microsoft SQL Server\" + sInternal, false);
            }
        }

        /// <summary>
        /// Each row is one case. Integrated security means no user and no password. bMaster
        /// switches the catalog to master. bHide replaces the password with four asterisks.
        /// </summary>
        [Theory]
        [InlineData(true, false, false, "IpPbx", null)]
        [InlineData(false, false, true, "master", "secret")]
        [InlineData(false, true, false, "IpPbx", "****")]
        public void ConnectionString_ComposesDatabaseAndCredentials(bool bIntegrated, bool bHide, bool bMaster, string sCatalog, string sPassword)
        {
            SDBConnection cConnection = new SDBConnection(@"srv\SQLEXPRESS", "IpPbx");
            cConnection.IntegratedSecurity = bIntegrated;
            cConnection.UserName = "ippbx";
            cConnection.Password = "secret";

            // The string is parsed back, so the assertions compare values and do not depend on key
            // order or spelling.
            SqlConnectionStringBuilder cBuilder = new SqlConnectionStringBuilder(cConnection.ConnectionString(bHide, bMaster));
            Assert.Equal(@"srv\SQLEXPRESS", cBuilder.DataSource);
            Assert.Equal(sCatalog, cBuilder.InitialCatalog);
            Assert.Equal(bIntegrated, cBuilder.IntegratedSecurity);
            // A null in the row stands for no password, which the builder reports as an empty
            // string.
            Assert.Equal(sPassword ?? "", cBuilder.Password);
            Assert.Equal(bIntegrated ? "" : "ippbx", cBuilder.UserID);
        }

        /// <summary>
        /// Service restart order: running dependents are stopped before the service they depend
        /// on (post-order) and started after it (pre-order).
        /// </summary>
        [Fact]
        public void DependencyTree_StopsDependentsFirstAndStartsThemLast()
        {
            // Tree: MSSQL has the children Agent and Browser, and Agent has the child Job.
            CTree cRoot = new CTree("MSSQL");
            CTree cAgent = cRoot.Add("Agent");
            cRoot.Add("Browser");
            cAgent.Add("Job");

            List<object> cStop = new List<object>();
            // Both loops end when GetNode returns null after the last node.
            for (CTree.CIteratorPost i = new CTree.CIteratorPost(cRoot); i.GetNode() != null; i.Proceed()) cStop.Add(i.GetNode().GetData());
            List<object> cStart = new List<object>();
            for (CTree.CIteratorPre i = new CTree.CIteratorPre(cRoot); i.GetNode() != null; i.Proceed()) cStart.Add(i.GetNode().GetData());

            // Browser comes before Agent's subtree in both orders, so children are visited in
            // reverse order of Add. Post-order: Browser, Job, Agent, MSSQL. Pre-order: MSSQL,
            // Browser, Agent, Job.
            Assert.Equal(new object[] { "Browser", "Job", "Agent", "MSSQL" }, cStop);
            Assert.Equal(new object[] { "MSSQL", "Browser", "Agent", "Job" }, cStart);
        }
    }
}
