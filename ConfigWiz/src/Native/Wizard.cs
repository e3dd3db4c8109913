// Stands for the module's missing native side (the real native code isn't in the repository): the
// wizard's own native application, page, dialog and certificate classes. Fields are only those the code uses.

internal unsafe struct CConfigWizApp
{
}

internal unsafe struct CConfigWizPage
{
}

internal unsafe struct CWizPageAccount
{
}

internal unsafe struct CWizPageAdExtension
{
}

internal unsafe struct CWizPageCAPIWarning
{
}

internal unsafe struct CWizPageCertificateAuto
{
}

internal unsafe struct CWizPageCertificateManual
{
}

internal unsafe struct CWizPageConferenceMgr
{
}

internal unsafe struct CWizPageDatabase
{
}

internal unsafe struct CWizPageError
{
}

internal unsafe struct CWizPageExternal
{
}

internal unsafe struct CWizPageFaxChannel
{
}

internal unsafe struct CWizPageFaxFwdUpgrade0
{
}

internal unsafe struct CWizPageFaxFwdUpgrade1
{
}

internal unsafe struct CWizPageFaxFwdUpgrade2
{
}

internal unsafe struct CWizPageFaxJobsUpgrade
{
}

internal unsafe struct CWizPageFaxProgress
{
}

internal unsafe struct CWizPageFaxSummary
{
}

internal unsafe struct CWizPageFeatureFallbackList
{
}

internal unsafe struct CWizPageFileDataPosDir
{
}

internal unsafe struct CWizPageMobileClientsStandby
{
}

internal unsafe struct CWizPageSqlUserSelect
{
}

internal unsafe struct CWizPageStandbySelect
{
}

internal unsafe struct CWizPageVoiceMail
{
}

internal unsafe struct CWizPageWriteServer
{
}

internal unsafe struct CCancelDlg
{
}

internal unsafe struct CDialogAddKey
{
}

internal unsafe struct CDialogCertificatePassword
{
}

internal unsafe struct CDialogConfigureFaxFwd
{
}

internal unsafe struct CDialogDbError
{
}

internal unsafe struct CDialogDbWarning
{
}

internal unsafe struct CDialogEditFeatureFallback
{
}

internal unsafe struct CDialogUserPassword
{
}

internal unsafe struct CInfoDlg
{
}

internal unsafe struct CUserBrowser
{
}

internal unsafe struct CUserSelection
{
}

internal unsafe struct CBinaryBuffer
{
}

internal unsafe struct CCertificate
{
}

internal unsafe struct CCertificateEx
{
}

internal unsafe struct CCertificateList
{
}

internal unsafe struct CCertificateStore
{
}

internal unsafe struct CCertificateComboBox
{
}
internal unsafe struct CWizPageCertificateMode
{
    internal enum Modes
    {
        Unknown,
        Manual,
        Auto
    }
}

internal unsafe struct CWizPageVelvodexServer
{
    internal unsafe struct dt
    {
    }
}

internal unsafe struct CWizPageFileDataPos
{
    /// <summary>
    /// The data-folder page's background worker, held by the page through a gcroot slot (il).
    /// </summary>
    internal class WorkThread
    {
    }
}
