// The wizard shell's contract with its sheets (not in the code; written from ExcelImportForm).
using System.Windows.Forms;

namespace DirectoryHelper.Wizzard
{
    /// <summary>What a sheet sets on the wizard while it is shown: header, buttons, size.</summary>
    public interface IWizzard
    {
        /// <summary>True lets the wizard grow (a sheet with a list); false keeps its dialog size.</summary>
        void SetMaxSize(bool max);

        string SheetHeader { set; }

        bool closeEnabled { set; }

        DialogResult closeResult { set; }

        string closeText { set; }

        bool finishEnabled { set; }

        bool nextEnabled { set; }

        bool previousEnabled { set; }
    }

    /// <summary>
    /// A page of the wizard. onNext and onPrevious give how many sheets to move; onNext returns false
    /// to stay on the sheet.
    /// </summary>
    public interface IWizzardSheet
    {
        void onShow();

        void onHide();

        void onFinish();

        void onPrevious(out int offset);

        bool onNext(out int offset);

        void onCancel();

        Form Form { get; }
    }
}
