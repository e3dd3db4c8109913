// The rich text box of the welcome mail's template (not in the code): the import only reads the
// template's text through it.
using System.Windows.Forms;

namespace DirectoryHelper.Helper
{
    public class RichTextBoxPrintCtrl : RichTextBox
    {
    }
}
