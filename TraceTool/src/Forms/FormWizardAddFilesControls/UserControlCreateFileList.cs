/*
 * Wizard page showing output in a read-only rich text box, laid out by InitializeComponent.
 */
namespace TraceTool.Forms.FormWizardAddFilesControls
{
    public partial class UserControlCreateFileList : TraceTool.Forms.FormWizardAddFilesControls.UserControlAddFilesWiz
    {
        public UserControlCreateFileList()
        {
            InitializeComponent();
        }
    }
}
