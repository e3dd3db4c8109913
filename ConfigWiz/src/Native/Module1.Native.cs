// Stands for the module's missing native side (the real native code isn't in the repository): the
// decompiler-named native functions Module1 calls. Their bodies are native code that is absent, so
// each has the plainest body its callers need: nothing, the default value, or the object pointer it
// was given.
using System.Runtime.InteropServices;

namespace ConfigWiz
{
    internal unsafe partial class Module1
    {
        /// <summary>The SMTP port read by eap (native static).</summary>
        internal static int bhz;

        /// <summary>Re-entry guard of the drop-target registration (native static).</summary>
        internal static int bqe;

        /// <summary>
        /// The U1 return marshalling makes the bool cross the native boundary as one byte, as a C++
        /// bool does. btg always returns false and reads none of b, str or flags, so every caller
        /// sees the failure result.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool btg(CBinaryBuffer* b, std.al* str, uint flags)
        {
            return false;
        }

        /// <summary>
        /// Like btg, btq returns false for any input and writes nothing into buffer, so buffer
        /// keeps whatever the caller put there.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool btq(CCertificate* b, CBinaryBuffer* buffer, uint flags)
        {
            return false;
        }

        /// <summary>
        /// buy reports false whatever size and trim are, and *b is not touched.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool buy(std.al* b, uint size, bool trim)
        {
            return false;
        }

        /// <summary>
        /// Has no effect: b, built and newSize are all ignored.
        /// </summary>
        internal static void bvh(std.al* b, bool built, uint newSize)
        {
        }

        /// <summary>
        /// bvo, like every parameterless function here that returns AFX_MSGMAP*, gives null on each
        /// call, and no map is ever built or cached.
        /// </summary>
        internal static AFX_MSGMAP* bvo()
        {
            return null;
        }

        /// <summary>
        /// bwp returns null for every nID. C# concatenation treats null as empty, but calling a
        /// member such as Length on the result throws NullReferenceException.
        /// </summary>
        internal static string bwp(CConfigWizApp* b, uint nID)
        {
            return null;
        }

        /// <summary>
        /// Returns at once without touching *b.
        /// </summary>
        internal static void bwq(CConfigWizApp* b)
        {
        }

        /// <summary>
        /// bwu returns false for any service name, and bAskRetry and arguments are never read.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool bwu(CConfigWizApp* b, string serviceName, bool bAskRetry, string[] arguments)
        {
            return false;
        }

        /// <summary>
        /// cae, edx, eey, ehz, eul, euz, evv, eyc and faj all return a null CRuntimeClass pointer.
        /// </summary>
        internal static CRuntimeClass* cae()
        {
            return null;
        }

        /// <summary>
        /// cam yields 0 for any b.
        /// </summary>
        internal static int cam(CConfigWizPage* b)
        {
            return default;
        }

        /// <summary>
        /// flags is ignored.
        /// </summary>
        internal static void caq(CConfigWizPage* b, int flags)
        {
        }

        internal static AFX_MSGMAP* cbv()
        {
            return null;
        }

        internal static AFX_MSGMAP* ccp()
        {
            return null;
        }

        internal static AFX_MSGMAP* cdb()
        {
            return null;
        }

        /// <summary>
        /// count is not used, and nothing at b changes.
        /// </summary>
        internal static void ceh(std.eb* b, uint count)
        {
        }

        internal static AFX_MSGMAP* cff()
        {
            return null;
        }

        internal static AFX_MSGMAP* cfp()
        {
            return null;
        }

        internal static AFX_MSGMAP* cfz()
        {
            return null;
        }

        internal static AFX_MSGMAP* cgs()
        {
            return null;
        }

        internal static AFX_MSGMAP* chc()
        {
            return null;
        }

        /// <summary>
        /// cis does no work and changes no state.
        /// </summary>
        internal static void cis()
        {
        }

        /// <summary>
        /// ckc ignores p.
        /// </summary>
        internal static void ckc(uint p)
        {
        }

        /// <summary>
        /// clj leaves *b unchanged.
        /// </summary>
        internal static void clj(CUserBrowser* b)
        {
        }

        internal static AFX_MSGMAP* cll()
        {
            return null;
        }

        /// <summary>
        /// clw returns b itself and writes nothing to *b, so the object keeps whatever its memory
        /// already held. The same holds for the other functions here that take one object pointer
        /// and return that same pointer.
        /// </summary>
        internal static CWizPageAccount* clw(CWizPageAccount* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* cmb()
        {
            return null;
        }

        internal static CWizPageAdExtension* cmx(CWizPageAdExtension* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* cnc()
        {
            return null;
        }

        internal static CWizPageCAPIWarning* cnn(CWizPageCAPIWarning* b)
        {
            return b;
        }

        internal static CWizPageCertificateMode* coa(CWizPageCertificateMode* b)
        {
            return b;
        }

        internal static CWizPageCertificateAuto* cop(CWizPageCertificateAuto* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* cou()
        {
            return null;
        }

        /// <summary>
        /// cpo returns 0 for every thumbprint and reads neither b nor thumbprint.
        /// </summary>
        internal static int cpo(CCertificateList* b, CBinaryBuffer* thumbprint)
        {
            return default;
        }

        internal static CWizPageCertificateManual* cpx(CWizPageCertificateManual* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* cqf()
        {
            return null;
        }

        /// <summary>
        /// crf returns dest as given. first and last are never read, so nothing from that range
        /// reaches dest, and al, unused and tag are ignored. Example: if first and last span three
        /// entries, dest comes back pointing where it started and its memory is unchanged.
        /// </summary>
        internal static CCertificateEx* crf(CCertificateEx* first, CCertificateEx* last, CCertificateEx* dest, std.hu* al, int unused, std._Nonscalar_ptr_iterator_tag tag)
        {
            return dest;
        }

        internal static CWizPageConferenceMgr* crk(CWizPageConferenceMgr* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* crp()
        {
            return null;
        }

        internal static CWizPageDatabase* csa(CWizPageDatabase* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* csf()
        {
            return null;
        }

        internal static CWizPageError* ctf(CWizPageError* b)
        {
            return b;
        }

        internal static CWizPageExternal* ctp(CWizPageExternal* b)
        {
            return b;
        }

        internal static CWizPageFaxChannel* cub(CWizPageFaxChannel* b)
        {
            return b;
        }

        internal static CWizPageFaxFwdUpgrade0* cuo(CWizPageFaxFwdUpgrade0* b)
        {
            return b;
        }

        internal static CWizPageFaxFwdUpgrade1* cvq(CWizPageFaxFwdUpgrade1* b)
        {
            return b;
        }

        internal static CWizPageFaxFwdUpgrade2* cwg(CWizPageFaxFwdUpgrade2* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* cwl()
        {
            return null;
        }

        internal static CWizPageFaxJobsUpgrade* cwy(CWizPageFaxJobsUpgrade* b)
        {
            return b;
        }

        internal static CWizPageFaxProgress* cxo(CWizPageFaxProgress* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* cxt()
        {
            return null;
        }

        internal static CWizPageFaxSummary* cyf(CWizPageFaxSummary* b)
        {
            return b;
        }

        internal static CWizPageFeatureFallbackList* cyu(CWizPageFeatureFallbackList* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* cza()
        {
            return null;
        }

        internal static CWizPageFileDataPos* czl(CWizPageFileDataPos* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* czq()
        {
            return null;
        }

        internal static CWizPageFileDataPosDir* dah(CWizPageFileDataPosDir* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* dyw()
        {
            return null;
        }

        internal static CWizPageStandbySelect* dzf(CWizPageStandbySelect* b)
        {
            return b;
        }

        internal static CWizPageVelvodexServer* dzu(CWizPageVelvodexServer* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* eab()
        {
            return null;
        }

        internal static CWizPageVoiceMail* eaq(CWizPageVoiceMail* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* eav()
        {
            return null;
        }

        internal static CWizPageMobileClientsStandby* ebm(CWizPageMobileClientsStandby* b)
        {
            return b;
        }

        internal static AFX_MSGMAP* ebt()
        {
            return null;
        }

        internal static CWizPageWriteServer* ecg(CWizPageWriteServer* b)
        {
            return b;
        }

        internal static CRuntimeClass* edx()
        {
            return null;
        }

        internal static CGridCell* eec(CGridCell* b)
        {
            return b;
        }

        internal static CGridDefaultCell* eep(CGridDefaultCell* b)
        {
            return b;
        }

        internal static CRuntimeClass* eey()
        {
            return null;
        }

        internal static AFX_MSGMAP* egh()
        {
            return null;
        }

        internal static void ego(CInPlaceList* b)
        {
        }

        /// <summary>
        /// egp returns 0 whatever *b holds.
        /// </summary>
        internal static uint egp(CInPlaceList* b)
        {
            return default;
        }

        internal static AFX_MSGMAP* egs()
        {
            return null;
        }

        internal static CGridCellCombo* ehe(CGridCellCombo* b)
        {
            return b;
        }

        internal static CRuntimeClass* ehz()
        {
            return null;
        }

        /// <summary>
        /// eib returns b, and nRows, nCols, nFixedRows and nFixedCols are not stored, so nothing at
        /// b reflects them.
        /// </summary>
        internal static CGridCtrl* eib(CGridCtrl* b, int nRows, int nCols, int nFixedRows, int nFixedCols)
        {
            return b;
        }

        /// <summary>
        /// eih has no effect on *b.
        /// </summary>
        internal static void eih(CGridCtrl* b)
        {
        }

        /// <summary>
        /// No effect: bRedraw is not acted on, so nothing is repainted.
        /// </summary>
        internal static void eik(CGridCtrl* b, int nRow, int nCol, int bRedraw)
        {
        }

        internal static AFX_MSGMAP* eio()
        {
            return null;
        }

        /// <summary>
        /// eji ignores the range nMinRow..nMaxRow by nMinCol..nMaxCol and both flags.
        /// </summary>
        internal static void eji(CGridCtrl* b, int nMinRow, int nMinCol, int nMaxRow, int nMaxCol, int bForceRepaint, int bSelectCells)
        {
        }

        /// <summary>
        /// CCellID comes by value, so the callee works on its own copy. ejk, ejl and ejm all
        /// discard it together with a and c.
        /// </summary>
        internal static void ejk(CGridCtrl* b, CCellID cell, int a, int c)
        {
        }

        internal static void ejl(CGridCtrl* b, CCellID cell, int a, int c)
        {
        }

        internal static void ejm(CGridCtrl* b, CCellID cell, int a, int c)
        {
        }

        /// <summary>
        /// ekl leaves *b as it was.
        /// </summary>
        internal static void ekl(CGridCtrl* b)
        {
        }

        /// <summary>
        /// emg ignores the row and column it is given.
        /// </summary>
        internal static void emg(CGridCtrl* b, int nRow, int nCol)
        {
        }

        /// <summary>
        /// emd returns 0 for any row and column, including negative or out-of-range ones, since no
        /// bound is checked.
        /// </summary>
        internal static int emd(CGridCtrl* b, int nRow, int nCol)
        {
            return default;
        }

        internal static AFX_MSGMAP* epd()
        {
            return null;
        }

        /// <summary>
        /// There are two epk overloads. C# picks the CInPlaceEdit* one for a pointer argument and
        /// the uint one for an integer, and neither does anything.
        /// </summary>
        internal static void epk(CInPlaceEdit* b)
        {
        }

        internal static void epk(uint p)
        {
        }

        internal static AFX_MSGMAP* epq()
        {
            return null;
        }

        /// <summary>
        /// esc returns null whatever size is asked for, so no memory is ever handed out and nothing
        /// needs freeing.
        /// </summary>
        internal static void* esc(uint size)
        {
            return null;
        }

        /// <summary>
        /// esh and esi leave *b untouched.
        /// </summary>
        internal static void esh(std._Container_base12* b)
        {
        }

        internal static void esi(std._Container_base12* b)
        {
        }

        /// <summary>
        /// esk returns b itself for every nID.
        /// </summary>
        internal static CWnd* esk(CWnd* b, int nID)
        {
            return b;
        }

        /// <summary>
        /// text is neither read nor copied.
        /// </summary>
        internal static void esl(CWnd* b, char* text)
        {
        }

        /// <summary>
        /// The int and uint eso overloads both discard p. Which one runs depends only on the static
        /// type of the argument.
        /// </summary>
        internal static void eso(int p)
        {
        }

        internal static void eso(uint p)
        {
        }

        /// <summary>
        /// esp does nothing with b.
        /// </summary>
        internal static void esp(CDialog* b)
        {
        }

        /// <summary>
        /// esr yields a null char pointer, never a buffer.
        /// </summary>
        internal static char* esr(ATL.bw* b)
        {
            return null;
        }

        internal static void est(ATL.ct* b)
        {
        }

        /// <summary>
        /// esx is false for any b.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool esx(ATL.bw* b)
        {
            return false;
        }

        internal static void etf(CWnd* b)
        {
        }

        /// <summary>
        /// Both etk overloads ignore their second argument, whether it is text or n.
        /// </summary>
        internal static void etk(ATL.ct* b, char* text)
        {
        }

        internal static void etk(ATL.ct* b, int n)
        {
        }

        /// <summary>
        /// etn returns 0 and does not read handle.
        /// </summary>
        internal static int etn(CGdiObject* b, void* handle)
        {
            return default;
        }

        internal static void eto(CGdiObject* b)
        {
        }

        internal static void ets(ATL.bw* b)
        {
        }

        internal static void eua(int n)
        {
        }

        /// <summary>
        /// eud returns 0 for every b.
        /// </summary>
        internal static int eud(CDialog* b)
        {
            return default;
        }

        /// <summary>
        /// eug maps every hWnd, null or not, to a null CWnd pointer.
        /// </summary>
        internal static CWnd* eug(HWND__* hWnd)
        {
            return null;
        }

        internal static CRuntimeClass* eul()
        {
            return null;
        }

        /// <summary>
        /// eum returns 0 and writes nothing into buffer, whatever count is.
        /// </summary>
        internal static uint eum(CArchive* b, void* buffer, uint count)
        {
            return default;
        }

        /// <summary>
        /// eun reads nothing from buffer.
        /// </summary>
        internal static void eun(CArchive* b, void* buffer, uint count)
        {
        }

        internal static void euq(CWnd* b, int bEnable)
        {
        }

        internal static int eus(CWnd* b)
        {
            return default;
        }

        internal static CRuntimeClass* euz()
        {
            return null;
        }

        internal static void evg(CWnd* b, int n)
        {
        }

        internal static void evk(CWnd* b, int n)
        {
        }

        internal static void evn(CWnd* b, CCmdTarget* target, int n)
        {
        }

        internal static CRuntimeClass* evv()
        {
            return null;
        }

        /// <summary>
        /// ewh returns 0 without reading str, so a null str makes no difference.
        /// </summary>
        internal static int ewh(sbyte* str)
        {
            return default;
        }

        /// <summary>
        /// ewi and eym return 0 for any message. pMsg is never dereferenced, so null is accepted.
        /// </summary>
        internal static int ewi(CDialog* b, tagMSG* pMsg)
        {
            return default;
        }

        /// <summary>
        /// ext returns '\0' for every index. No range check applies, so negative or too-large
        /// indices give the same result.
        /// </summary>
        internal static char ext(ATL.bw* b, int index)
        {
            return default;
        }

        internal static uint eyd(CWnd* b)
        {
            return default;
        }

        internal static int eyk(CWnd* b)
        {
            return default;
        }

        internal static int eyl(CWnd* b)
        {
            return default;
        }

        internal static int eym(CWnd* b, tagMSG* pMsg)
        {
            return default;
        }

        internal static void eyx(CWnd* b, int a, int c)
        {
        }

        internal static CRuntimeClass* eyc()
        {
            return null;
        }

        internal static void ezc(COleDataObject* b)
        {
        }

        /// <summary>
        /// ezf returns 0 without comparing b against pClass, even when pClass is null.
        /// </summary>
        internal static int ezf(CObject* b, CRuntimeClass* pClass)
        {
            return default;
        }

        internal static void ezx(CWnd* b)
        {
        }

        internal static void faf(CObArray* b)
        {
        }

        internal static CRuntimeClass* faj()
        {
            return null;
        }

        internal static void fap(COleDropTarget* b)
        {
        }

        /// <summary>
        /// faq returns 0 for any pWnd.
        /// </summary>
        internal static int faq(COleDropTarget* b, CWnd* pWnd)
        {
            return default;
        }

        /// <summary>
        /// The bub and buu overloads return b unchanged and ignore _Ptr, _Ch, _Right, _Roff and
        /// _Count, so *b keeps its content.
        /// </summary>
        internal static std.al* bub(std.al* b, char* _Ptr, uint _Count)
        {
            return b;
        }

        internal static std.al* bub(std.al* b, uint _Count, char _Ch)
        {
            return b;
        }

        internal static std.al* buu(std.al* b, char* _Ptr, uint _Count)
        {
            return b;
        }

        internal static std.al* buu(std.al* b, std.al* _Right, uint _Roff, uint _Count)
        {
            return b;
        }

        /// <summary>
        /// bte is false even when b and other are the same pointer.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool bte(CBinaryBuffer* b, CBinaryBuffer* other)
        {
            return false;
        }

        /// <summary>
        /// ckb returns b without reading s1 or s2.
        /// </summary>
        internal static _bstr_t.Data_t* ckb(_bstr_t.Data_t* b, _bstr_t* s1, _bstr_t* s2)
        {
            return b;
        }
    }
}
