/*
 * Drives the IfbSetup wizard in-process. BuildWizard registers every step under its name, Input
 * types text into a named control of a step, and MasterSetup fills the static IfbSetupMain fields
 * that the steps read and write for a master installation. Those fields are static and shared, so
 * each test calls MasterSetup first to start from the same values. The Wizard collection keeps
 * these tests from running in parallel with other tests of that collection.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SWConfigDataSharedLib.Config;
using TSWizards;
using Xunit;

namespace IfbSetup.Tests
{
    [Collection("Wizard")]
    public class WizardTests
    {
        /// <summary>The wizard with the steps IfbSetupMain_LoadSteps adds.</summary>
        private static BaseWizard BuildWizard()
        {
            BaseWizard w = new BaseWizard();
            w.AddStep("step_start", new Step1());
            w.AddStep("step_new_account", new Step1a());
            w.AddStep("step_requirements", new StepRequirements());
            w.AddStep("step_sqlacct", new StepSqlAgentAccount());
            w.AddStep("step_sqlacct_fss", new StepSqlAgentAccountFss());
            w.AddStep("step_snapshotpath", new StepSnapshotPath());
            w.AddStep("step_root", new Step3());
            w.AddStep("step_new_root", new Step3a());
            w.AddStep("step_dfspath", new StepDfsRootPath());
            w.AddStep("step_db_instance", new StepDbInstance());
            w.AddStep("step_summary", new Step4());
            w.AddStep("step_processing", new StepProcessing());
            w.AddStep("step_end", new Step5());
            w.AddStep("step_end_failed", new StepFinalFailed());
            return w;
        }

        private static void Input(BaseWizard w, string sStep, string sControl, string sText)
        {
            // Find with true also searches nested containers. Indexing with [0] throws if no
            // control has that name, so a renamed control fails the test at once.
            w.GetStep(sStep).Controls.Find(sControl, true)[0].Text = sText;
        }

        private static void MasterSetup()
        {
            IfbSetupMain.ms_bMasterInstallation = true;
            IfbSetupMain.ms_sDbInstance = "MASTER1\\SQLEXPRESS";
            IfbSetupMain.ms_sDbPureInstanceName = "SQLEXPRESS";
            IfbSetupMain.ms_sDbName = IfbSetupMain.ms_sSubscriberDb = "IpPbx";
            IfbSetupMain.ms_sStandbyServerName = "STANDBY1";
            IfbSetupMain.ms_sSqlAgentAccount = "DOM\\agent";
            // The three paths start empty so the tests can see which values a page writes back, as
            // the snapshot page does with the working directory.
            IfbSetupMain.ms_sDfsRoot = IfbSetupMain.ms_sDistributionWorkingDir = IfbSetupMain.ms_sRegPathRoot = "";
        }

        [Fact]
        public void MasterPath_WalksPagesWithChecksAndBack()
        {
            MasterSetup();
            string sSnap = Path.Combine(Path.GetTempPath(), "ifb_snap");
            string sRoot = Path.Combine(Path.GetTempPath(), "ifb_dfsroot");
            using (BaseWizard w = BuildWizard())
            {
                // In master mode the start page leads straight to the requirements page. The test
                // then jumps there with MoveTo rather than pressing Next.
                Assert.Equal("step_requirements", w.GetStep("step_start").NextStep);
                w.MoveTo("step_requirements");
                w.Next();
                Assert.Equal("step_sqlacct", w.CurrentStepName);

                Input(w, "step_sqlacct", "textPassword", "pw");
                Input(w, "step_sqlacct", "textRepeat", "other");
                // The password and its repeat differ, so Next must leave the wizard on the same
                // page. Once they match, it moves on.
                w.Next();
                Assert.Equal("step_sqlacct", w.CurrentStepName);
                Input(w, "step_sqlacct", "textRepeat", "pw");
                w.Next();

                Assert.Equal("step_snapshotpath", w.CurrentStepName);
                Input(w, "step_snapshotpath", "textBox1", sSnap);
                w.Next();
                // Leaving the snapshot page stores the typed path in the static working-directory
                // field.
                Assert.Equal(sSnap, IfbSetupMain.ms_sDistributionWorkingDir);

                Assert.Equal("step_root", w.CurrentStepName);
                w.Next();
                // Two presses of Next lead from step_root through one page to the DFS path page.
                w.Next();
                Assert.Equal("step_dfspath", w.CurrentStepName);
                Input(w, "step_dfspath", "textBox1", sRoot);
                w.Next();

                // The instance page proposes the standby server joined with the pure instance
                // name: STANDBY1 and SQLEXPRESS give STANDBY1\SQLEXPRESS.
                Assert.Equal("STANDBY1\\SQLEXPRESS", ((StepDbInstance)w.CurrentStep).GetInstance());
                w.Next();
                Assert.Equal("step_summary", w.CurrentStepName);
                string sSummary = ((Step4)w.CurrentStep).Summary;
                Assert.Contains("DOM\\agent", sSummary);
                Assert.Contains(IfbSetupMain.ms_sDefaultDfsRootName, sSummary);
                // The summary must show the agent account, the default DFS root name and the typed
                // root path.
                Assert.Contains(sRoot, sSummary);

                w.Back();
                // Back retraces the path from the summary to the instance page and then to the DFS
                // path page. Afterwards the summary still leads to processing.
                w.Back();
                Assert.Equal("step_dfspath", w.CurrentStepName);
                Assert.Equal("step_processing", w.GetStep("step_summary").NextStep);
            }
        }

        [Fact]
        public void Processing_UnreachableSqlServer_EndsOnFailedPageWithTheError()
        {
            MasterSetup();
            // Port 1 on the loopback address with a one-second connect timeout, so the processing
            // page's connection fails quickly.
            IfbSetupMain.ms_cProductionDBConnection = new SDBConnection("127.0.0.1,1", "IpPbx") { ConnectTimeout = 1 };
            using (BaseWizard w = BuildWizard())
            {
                w.Show();
                w.MoveTo("step_processing");
                // The processing page disables Back while it runs.
                Assert.False(w.BackEnabled);
                // The loop pumps messages with Application.DoEvents until the page enables Next or
                // 40 seconds pass. If the deadline is reached, the assertions below run against an
                // unfinished page.
                DateTime tEnd = DateTime.Now.AddSeconds(40);
                while (!w.NextEnabled && DateTime.Now < tEnd) Application.DoEvents();

                StepProcessing cProcessing = (StepProcessing)w.CurrentStep;
                Assert.False(cProcessing.Succeeded);
                Assert.NotEqual("", cProcessing.Result);
                w.Next();
                Assert.Equal("step_end_failed", w.CurrentStepName);
                // The failed page must show the same Result text the processing page produced.
                Assert.Equal(cProcessing.Result, ((StepFinalFailed)w.CurrentStep).Result);
                // Closes the shown form before the using block disposes it.
                w.Close();
            }
        }
    }
}
