/*
 * Wizard page with three checkboxes, all checked by default, built entirely by
 * InitializeComponent.
 */
namespace TraceTool.Forms.FormWizardAddFilesControls
{
    public partial class UserControlAddSysInfo : TraceTool.Forms.FormWizardAddFilesControls.UserControlAddFilesWiz
    {
        public UserControlAddSysInfo()
        {
            InitializeComponent();
        }
    }
}
