using System;
using System.Windows.Forms;

namespace TraceTool.Forms.FormMainControls
{
    /// <summary>
    /// Base of the main window's pages. FormMain shows one page at a time: it asks the active page
    /// whether it may be hidden, tells pages when they are shown or hidden and passes Accept on.
    /// </summary>
    public class UserControlTraceTool : UserControl
    {
        public UserControlTraceTool()
        {
            // Pages start hidden; FormMain shows the one it selects.
            Hide();
        }

        /// <summary>
        /// Called after the page is shown
        /// </summary>
        public virtual void OnShow()
        {
        }

        /// <summary>
        /// Called after the page is hidden
        /// </summary>
        public virtual void OnHide()
        {
        }

        /// <summary>
        /// False keeps the page shown (and the main window open)
        /// </summary>
        public virtual bool CanHide()
        {
            return true;
        }

        /// <summary>
        /// Called when the user accepts the page
        /// </summary>
        public virtual void OnAccept()
        {
        }

        /// <summary>
        /// Shows an exception messagebox to the user
        /// </summary>
        /// <param name="ex">The exception</param>
        protected virtual void HandleException(Exception ex)
        {
            string sCaption = Application.ProductName;
            string sMesg = ex.Message;

            if (Application.OpenForms.Count > 0)
            {
                sCaption = Application.OpenForms[0].Text;
            }

            if (ex.InnerException != null && ex.InnerException.Message != sMesg)
            {
                sMesg += "\n" + ex.InnerException.Message;
            }

            MessageBox.Show(sMesg, sCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
