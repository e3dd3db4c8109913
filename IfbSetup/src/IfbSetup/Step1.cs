/*
 * First page of the setup wizard: shows the introductory texts, chooses the page that follows and
 * checks, when the page is left, whether the current user is a domain administrator. The next page
 * is step_requirements for a master installation and step_sqlacct_fss otherwise; the validate
 * handler replaces it with step_new_account when the check fails and stores the result in
 * IfbSetupMain.ms_bIsDomainAdminAccount. After a restart the page skips itself and moves straight
 * to that next page.
 */
using System;
using System.Windows.Forms;

namespace IfbSetup
{
    [System.ComponentModel.Localizable(true)]
    public class Step1 : TSWizards.BaseExteriorStep
    {
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.IContainer components = null;

        public Step1()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            this.SuspendLayout();
            this.ResumeLayout(false);

            // Wizard key of this page; it replaces the name Step1 that InitializeComponent set.
            this.Name = "step_start";
            this.StepTitle = Properties.Resources.step1_title;
            this.StepDescription = Properties.Resources.step1_description;
			
            this.label1.Text =  Properties.Resources.initial_info;
            this.label2.Text = Properties.Resources.click_next;

            // Read once, when the page is constructed, so the flag must be set before the page is
            // created.
            if(IfbSetupMain.ms_bMasterInstallation)
            {
                //Next step is the standard one
                this.NextStep = "step_requirements";
            }
            else
            {
                this.NextStep = "step_sqlacct_fss";
            }
            this.ValidateStep += new System.ComponentModel.CancelEventHandler(this.Step1_ValidateStep);

        }
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Step1));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Description
			// 
			resources.ApplyResources(this.Description, "Description");
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// Step1
			// 
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Name = "Step1";
			this.ShowStep += new TSWizards.ShowStepEventHandler(this.Step1_ShowStep);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.Description, 0);
			this.ResumeLayout(false);

        }
        #endregion




        /// <summary>
        /// Returns true only when the computer belongs to a domain and the current Windows user is
        /// in the Domain Admins group of that user's account domain. A computer outside a domain,
        /// where GetComputerDomain throws, or a role check that throws gives false.
        /// </summary>
        private bool AccountTest()
        {
            try
            {
                System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain();
            }
            catch (Exception)
            {
                return false;
            }

            // Makes Thread.CurrentPrincipal a WindowsPrincipal, which the cast below requires.
            System.Threading.Thread.GetDomain().SetPrincipalPolicy(
                System.Security.Principal.PrincipalPolicy.WindowsPrincipal);
            System.Security.Principal.SecurityIdentifier cDomainSid;
            System.Security.Principal.WindowsPrincipal cPrincpal = (System.Security.Principal.WindowsPrincipal)System.Threading.Thread.CurrentPrincipal;

            System.Security.Principal.NTAccount cAccountNT = new System.Security.Principal.NTAccount(cPrincpal.Identity.Name.ToString());

            cDomainSid = (System.Security.Principal.SecurityIdentifier)cAccountNT.Translate(typeof(System.Security.Principal.SecurityIdentifier));

            // AccountDomainSid drops the user's RID, leaving the domain part; the next line
            // combines it with the well-known Domain Admins RID to form the group SID.
            cDomainSid = cDomainSid.AccountDomainSid;
			
            cDomainSid = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.AccountDomainAdminsSid, cDomainSid);

            try
            {
                if (true == cPrincpal.IsInRole(cDomainSid))
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Next: a user who is no domain administrator goes on to the account page (Step1a).
        /// </summary>
        private void Step1_ValidateStep(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // When the check succeeds, NextStep keeps the value chosen in the constructor.
            IfbSetupMain.ms_bIsDomainAdminAccount = AccountTest();
            if (!IfbSetupMain.ms_bIsDomainAdminAccount) this.NextStep = "step_new_account";
        }

        private void Step1_ShowStep(object sender, TSWizards.ShowStepEventArgs e)
        {
            // When ms_bDoNotStart is set, the application closes as soon as this page appears.
            if (IfbSetupMain.ms_bDoNotStart == true)
            {
                System.Windows.Forms.Application.Exit();
                return;
            }

            // After a restart, the notice is shown only if an earlier validation chose the account
            // page. The flag is cleared so that the skip happens once.
            if (IfbSetupMain.ms_cInstance.m_bRestarted)
            {
                if (NextStep == "step_new_account")
                {
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.no_domain_admin);
                }
                IfbSetupMain.ms_cInstance.m_bRestarted = false;
                Wizard.MoveTo(NextStep);                
            }        
        }
    }
}
