using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace TraceTool.Forms.FormWizardAddFilesControls
{
    /// <summary>
    /// This class provides an base UserControl for wizard pages
    /// </summary>	
    public class UserControlAddFilesWiz : UserControl
    {
        #region Attributes

        /// <summary>
        /// Neighbouring pages in the wizard chain; both stay null until the hosting code links
        /// them.
        /// </summary>
        private UserControlAddFilesWiz nextControl;
        private UserControlAddFilesWiz backControl;
        private string heading = "";
        private string subHeading = "";

        #endregion

        /// <summary>
        /// Class constructor
        /// </summary>
        public UserControlAddFilesWiz()
        {
            // Pages start hidden, so only the page being driven through OnShow is ever on screen.
            Hide();
        }

        /// <summary>
        /// Get/Sets the next wizard page
        /// </summary>
        [Browsable(false)]
        public UserControlAddFilesWiz WizardNextControl
        {
            get { return nextControl; }
            set { nextControl = value; }
        }

        /// <summary>
        /// Get/Sets the previous wizard page
        /// </summary>
        [Browsable(false)]
        public UserControlAddFilesWiz WizardBackControl
        {
            get { return backControl; }
            set { backControl = value; }
        }

        /// <summary>
        /// Get/Sets the wizard heading
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [Description("The heading of this wizard page")]
        [Category("Wizard")]
        public string WizardHeading
        {
            get { return heading; }
            set { heading = value; }
        }

        /// <summary>
        /// Get/Sets the wizard sub heading
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [Description("The sub heading of this wizard page")]
        [Category("Wizard")]
        public string WizardSubHeading
        {
            get { return subHeading; }
            set { subHeading = value; }
        }

        /// <summary>
        /// Called immediatly before this page is displayed
        /// </summary>
        public virtual void OnShow()
        {
        }

        /// <summary>
        /// Called immediatly after this page is hidden
        /// </summary>
        public virtual void OnHide()
        {
        }

        /// <summary>
        /// Shows an exception messagebox to the user
        /// </summary>
        /// <param name="ex">The exception</param>
        protected virtual void HandleException(Exception ex)
        {
            // The product name is the caption only when no form is open; otherwise the first open
            // form's title is used.
            string sCaption = Application.ProductName;
            string sMesg = ex.Message;

            if (Application.OpenForms.Count > 0)
            {
                sCaption = Application.OpenForms[0].Text;
            }

            // The inner exception is appended only when its message differs, so the same text is
            // not shown twice. Concatenation uses its ToString, which adds the type and stack
            // trace.
            if (ex.InnerException != null && ex.InnerException.Message != sMesg)
            {
                sMesg += "\n" + ex.InnerException;
            }

            MessageBox.Show(sMesg, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
