/*
 * Supplies helpers for MFC wizard pages and their supporting objects, working directly on raw
 * memory. Fields are read and written at fixed byte offsets, with pointers and handles held as
 * 4-byte ints. Each wizard page type gets a factory that allocates a fixed-size block, runs a
 * constructor routine on it and unwinds the block if that routine throws, plus accessors for its
 * runtime class and message map. Several groups of GCHandle helpers let native memory hold a
 * managed object: Init allocates the handle, Assign and Get or Target set and read it, and Free
 * releases it last. Other helpers build and free _bstr_t string records, set grid cell fields,
 * select certificates in a combo box, and tear down containers and variants.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading;

namespace ConfigWiz
{
    internal unsafe partial class Module1
    {
        /// <summary>
        /// Returns true only when both parts match: the int at offset 0 of _Code must equal
        /// _Errval, and the int at offset 4 must equal the category pointer b taken as an int.
        /// Example: with 5 at offset 0, b's address at offset 4 and _Errval 5, the result is true;
        /// the same code with _Errval 6 gives false.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool ErrorCategoryEquivalent(std.error_category* b, std.error_code* _Code, int _Errval)
        {
            return (int)b == *(int*)((long)_Code + 4L) && *(int*)_Code == _Errval;
        }

        /// <summary>
        /// Empty body: disposing this type does no work.
        /// </summary>
        internal static void DisposeStdFa(std.fa* b)
        {
        }

        internal static void DisposeStdFb(std.fb* b)
        {
        }

        /// <summary>
        /// Builds the 12-byte string record behind a _bstr_t from a narrow string and stores its
        /// address in the first 4 bytes of b. The string slot at offset 0 receives what ewh returns
        /// for s, the slot at offset 4 starts at 0 and the slot at offset 8 starts at 1.
        /// </summary>
        internal static _bstr_t* BstrConstruct(_bstr_t* b, sbyte* s)
        {
            // The record is three 4-byte slots, hence the 12-byte request; @new may return null,
            // and that case is handled below rather than assumed away.
            _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
            _bstr_t.Data_t* initialized;
            // If ewh throws after the block exists, the catch deletes the raw block before
            // rethrowing, so a failed conversion does not leave the 12 bytes allocated.
            try
            {
                if (data != null)
                {
                    *(int*)((long)data + 4L) = 0;
                    *(int*)((long)data + 8L) = 1;
                    *(int*)data = (int)ewh(s);
                    initialized = data;
                }
                else
                {
                    initialized = null;
                }
            }
            catch
            {
                delete((void*)data);
                throw;
            }
            *(int*)b = (int)initialized;
            // A zero slot means the allocation returned null; b already holds 0 when
            // _com_issue_error is called with the code this class uses for failed allocations.
            if (*(int*)b == 0)
            {
                _com_issue_error(-2147024882);
            }

            return b;
        }

        /// <summary>
        /// Wide-string counterpart of the narrow overload, with the same 12-byte record and initial
        /// slot values; the string slot is filled by SysAllocString(s).
        /// </summary>
        internal static _bstr_t* BstrConstruct(_bstr_t* b, char* s)
        {
            _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
            _bstr_t.Data_t* initialized;
            try
            {
                if (data != null)
                {
                    *(int*)((long)data + 4L) = 0;
                    *(int*)((long)data + 8L) = 1;
                    char* value = SysAllocString(s);
                    *(int*)data = (int)value;
                    // A null copy is an error only when s itself was non-null; a null s yields a
                    // record with a null string slot and no error.
                    if (value == null && s != null)
                    {
                        _com_issue_error(-2147024882);
                    }

                    initialized = data;
                }
                else
                {
                    initialized = null;
                }
            }
            catch
            {
                // The raw block is deleted before rethrowing, whether the throw came from
                // SysAllocString or from _com_issue_error above.
                delete((void*)data);
                throw;
            }
            *(int*)b = (int)initialized;
            if (*(int*)b == 0)
            {
                _com_issue_error(-2147024882);
            }

            return b;
        }

        /// <summary>
        /// Releases the record held by b through ckc and then zeroes the slot, so a second call
        /// sees 0 and does nothing; an empty b is skipped.
        /// </summary>
        internal static void BstrRelease(_bstr_t* b)
        {
            uint data = (uint)(*(int*)b);
            if (data != 0)
            {
                ckc(data);
                *(int*)b = 0;
            }
        }

        /// <summary>
        /// Replaces b's record with a new one built by ckb from b and s, then releases b's old
        /// record. The new record is made first so ckb can still read b's current contents. If ckb
        /// throws, the block is deleted and b keeps its old record. A null allocation or a null ckb
        /// result reaches _com_issue_error before b is changed.
        /// </summary>
        internal static _bstr_t* BstrAppend(_bstr_t* b, _bstr_t* s)
        {
            _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
            _bstr_t.Data_t* appended;
            try
            {
                if (data != null)
                {
                    appended = ckb(data, b, s);
                }
                else
                {
                    appended = null;
                }
            }
            catch
            {
                delete((void*)data);
                throw;
            }
            if (appended == null)
            {
                _com_issue_error(-2147024882);
            }

            // Only once the new record exists is the old one released through ckc; the slot is
            // zeroed before the new pointer is written into it.
            uint oldData = (uint)(*(int*)b);
            if (oldData != 0)
            {
                ckc(oldData);
                *(int*)b = 0;
            }

            *(int*)b = (int)appended;
            return b;
        }

        /// <summary>
        /// Frees both buffers of a string record: the string at offset 0 through SysFreeString and
        /// the buffer at offset 4 through eso. Each slot is zeroed after its free, so a repeat call
        /// frees nothing, and a zero slot is skipped.
        /// </summary>
        internal static void BstrDataFree(_bstr_t.Data_t* b)
        {
            uint bstr = (uint)(*(int*)b);
            if (bstr != 0)
            {
                SysFreeString(bstr);
                *(int*)b = 0;
            }

            uint secondBuffer = (uint)(*(int*)((long)b + 4L));
            if (secondBuffer != 0)
            {
                eso(secondBuffer);
                *(int*)((long)b + 4L) = 0;
            }
        }

        /// <summary>
        /// Clears the variant in place with VariantClear, treating the _variant_t memory as its
        /// VARIANT.
        /// </summary>
        internal static void VariantDestroy(_variant_t* b)
        {
            VariantClear((tagVARIANT*)b);
        }

        /// <summary>
        /// Move-assigns _Right into b: bvh runs on b with true and 0, then buv is called with b and
        /// _Right. When b and _Right are the same object the method returns b untouched, because
        /// otherwise bvh would act on the very object buv is about to read.
        /// </summary>
        internal static std.al* MoveAssignAl(std.al* b, std.al* _Right)
        {
            if (b != _Right)
            {
                bvh(b, true, 0u);
                buv(b, _Right);
            }
            return b;
        }

        /// <summary>
        /// Passes the pointer in the first field to eso, the routine BstrDataFree uses for a
        /// record's second buffer; the field is not zeroed here.
        /// </summary>
        internal static void FreeMarshalBuffer(msclr.interop.details.gy* b)
        {
            eso(*(int*)b);
        }

        internal static void DisposeStdEz(std.ez* b)
        {
        }

        internal static void UserBrowserDoDataExchange(CUserBrowser* b, CDataExchange* pDX)
        {
        }

        /// <summary>
        /// Returns whatever the CDialog routine eud gives for this dialog.
        /// </summary>
        internal static int UserBrowserDoModal(CUserBrowser* b)
        {
            return eud((CDialog*)b);
        }

        /// <summary>
        /// Stores the filter as-is in the dword at offset 168; any value is accepted.
        /// </summary>
        internal static void UserBrowserSetUserFilter(CUserBrowser* b, uint dwUserFilter)
        {
            *(int*)((long)b + 168L) = (int)dwUserFilter;
        }

        /// <summary>
        /// The map comes from cll alone and does not depend on the instance.
        /// </summary>
        internal static AFX_MSGMAP* UserBrowserGetMessageMap(CUserBrowser* b)
        {
            return cll();
        }

        /// <summary>
        /// When the message field at offset 4 is 256 and the wParam field at offset 8 is 116, clj
        /// runs on the dialog first. Every message, matched or not, then goes to the base routine
        /// ewi, and its result is returned, so the special case never swallows the message.
        /// </summary>
        internal static int UserBrowserPreTranslateMessage(CUserBrowser* b, tagMSG* pMsg)
        {
            if (*(int*)((long)pMsg + 4L) == 256)
            {
                int wParam = *(int*)((long)pMsg + 8L);
                if (wParam == 116)
                {
                    clj(b);
                }
            }
            return ewi((CDialog*)b, pMsg);
        }

        /// <summary>
        /// Yields one selected entry per call, using *dwEnum as a cursor. The cursor is checked
        /// against the count at offset 20 and then against the array size at offset 8. The entry at
        /// the base pointer (offset 4) plus index times 4 is copied into csResult through etk, the
        /// cursor advances and 1 is returned. Example: count 3 and cursor 2 read entry 2, set the
        /// cursor to 3 and return 1; the next call returns 0 and leaves the cursor at 3.
        /// </summary>
        internal static int UserSelectionEnumNext(CUserSelection* b, uint* dwEnum, ATL.ct* csResult)
        {
            int result = 0;
            uint index = *dwEnum;
            if (index < (uint)(*(int*)((long)b + 20L)))
            {
                int signedIndex = (int)index;
                if (signedIndex >= 0 && signedIndex < *(int*)((long)b + 8L))
                {
                    etk(csResult, signedIndex * 4 + *(int*)((long)b + 4L));
                    *dwEnum = *dwEnum + 1;
                    result = 1;
                }
                else
                {
                    // The cursor is below the count at offset 20 but outside the array bounds, so
                    // the call throws instead of returning 0.
                    AfxThrowInvalidArgException();
                }
            }
            return result;
        }

        /// <summary>
        /// Factory for the account page: allocates 240 bytes, runs the constructor routine clw on
        /// them and returns the page as a CObject. A null allocation returns null without running
        /// clw. If clw throws, ___CxxCallUnwindDelDtor is given bwa and the block before the
        /// exception is rethrown. Every Create...Page method below follows this pattern and differs
        /// only in block size and constructor routine.
        /// </summary>
        internal static CObject* CreateAccountPage()
        {
            CWizPageAccount* page = (CWizPageAccount*)@new(240u);
            CWizPageAccount* result;
            try
            {
                if (page != null)
                {
                    result = clw(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        /// <summary>
        /// Each page type here returns the same runtime class from cae, so the result does not
        /// distinguish one page type from another.
        /// </summary>
        internal static CRuntimeClass* AccountPageGetRuntimeClass()
        {
            return cae();
        }

        /// <summary>
        /// The map comes from cmb alone; the page instance is not read.
        /// </summary>
        internal static AFX_MSGMAP* AccountPageGetMessageMap(CWizPageAccount* b)
        {
            return cmb();
        }

        /// <summary>
        /// Same factory pattern, with a 344-byte block constructed by cmx.
        /// </summary>
        internal static CObject* CreateAdExtensionPage()
        {
            CWizPageAdExtension* page = (CWizPageAdExtension*)@new(344u);
            CWizPageAdExtension* result;
            try
            {
                if (page != null)
                {
                    result = cmx(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* AdExtensionPageGetRuntimeClass()
        {
            return cae();
        }

        internal static AFX_MSGMAP* AdExtensionPageGetMessageMap(CWizPageAdExtension* b)
        {
            return cnc();
        }

        /// <summary>
        /// Same factory pattern, with a 232-byte block constructed by cnn.
        /// </summary>
        internal static CObject* CreateCapiWarningPage()
        {
            CWizPageCAPIWarning* page = (CWizPageCAPIWarning*)@new(232u);
            CWizPageCAPIWarning* result;
            try
            {
                if (page != null)
                {
                    result = cnn(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* CapiWarningPageGetRuntimeClass()
        {
            return cae();
        }

        /// <summary>
        /// Maps a mode string to its enum: exactly "auto" gives Auto, exactly "manual" gives
        /// Manual, anything else gives Unknown. The == comparison is ordinal and case-sensitive, so
        /// "Auto" or " auto" gives Unknown, and so does null.
        /// </summary>
        internal static CWizPageCertificateMode.Modes ParseCertificateMode(string str)
        {
            if (!(str == "auto"))
            {
                return (!(str == "manual")) ? CWizPageCertificateMode.Modes.Unknown : CWizPageCertificateMode.Modes.Manual;
            }
            return CWizPageCertificateMode.Modes.Auto;
        }

        /// <summary>
        /// Same factory pattern, with a 236-byte block constructed by coa.
        /// </summary>
        internal static CObject* CreateCertificateModePage()
        {
            CWizPageCertificateMode* page = (CWizPageCertificateMode*)@new(236u);
            CWizPageCertificateMode* result;
            try
            {
                if (page != null)
                {
                    result = coa(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* CertificateModePageGetRuntimeClass()
        {
            return cae();
        }

        /// <summary>
        /// caq runs with 1 on the page before cam, and the activation result is whatever cam
        /// returns.
        /// </summary>
        internal static int CertificateAutoPageOnSetActive(CWizPageCertificateAuto* b)
        {
            caq((CConfigWizPage*)b, 1);
            return cam((CConfigWizPage*)b);
        }

        /// <summary>
        /// Same factory pattern, with a 364-byte block constructed by cop.
        /// </summary>
        internal static CObject* CreateCertificateAutoPage()
        {
            CWizPageCertificateAuto* page = (CWizPageCertificateAuto*)@new(364u);
            CWizPageCertificateAuto* result;
            try
            {
                if (page != null)
                {
                    result = cop(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* CertificateAutoPageGetRuntimeClass()
        {
            return cae();
        }

        internal static AFX_MSGMAP* CertificateAutoPageGetMessageMap(CWizPageCertificateAuto* b)
        {
            return cou();
        }

        /// <summary>
        /// Allocates a normal GCHandle with no target and stores it in the first 4 bytes of b. Init
        /// must run before any Assign, Get or Target call on b, since those rebuild the GCHandle
        /// from this slot. A normal handle keeps any target assigned later alive until
        /// ThreadRootFree runs.
        /// </summary>
        [SecuritySafeCritical]
        [DebuggerStepThrough]
        internal static hi* ThreadRootInit(hi* b)
        {
            IntPtr handle = (IntPtr)GCHandle.Alloc(null);
            *(int*)b = (int)handle;
            return b;
        }

        [SecurityCritical]
        [DebuggerStepThrough]
        internal static void ThreadRootFree(hi* b)
        {
            // Frees the handle and zeroes the slot. Calling Free again, or Assign, Get or Target
            // afterwards, converts 0 back into a GCHandle, which throws InvalidOperationException.
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            gCHandle.Free();
            *(int*)b = 0;
        }

        /// <summary>
        /// Repoints the existing handle at t without allocating a new one; the previous target is
        /// dropped and stays alive only if something else refers to it.
        /// </summary>
        [DebuggerStepThrough]
        [SecurityCritical]
        internal static hi* ThreadRootAssign(hi* b, Thread t)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            gCHandle.Target = t;
            return b;
        }

        /// <summary>
        /// Returns the target cast to Thread; this is null after ThreadRootInit until
        /// ThreadRootAssign has run.
        /// </summary>
        [SecuritySafeCritical]
        internal static Thread ThreadRootGet(hi* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            return (Thread)gCHandle.Target;
        }

        /// <summary>
        /// Same handle-slot pattern as the Thread helpers, typed for the certificate worker: Init
        /// first, then Assign and Get or Target, then Free last.
        /// </summary>
        [SecuritySafeCritical]
        [DebuggerStepThrough]
        internal static hj* CertificateAutoWorkerRootInit(hj* b)
        {
            IntPtr handle = (IntPtr)GCHandle.Alloc(null);
            *(int*)b = (int)handle;
            return b;
        }

        [SecurityCritical]
        [DebuggerStepThrough]
        internal static void CertificateAutoWorkerRootFree(hj* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            gCHandle.Free();
            *(int*)b = 0;
        }

        [SecurityCritical]
        [DebuggerStepThrough]
        internal static hj* CertificateAutoWorkerRootAssign(hj* b, WizPageCertificateAuto.WorkThread t)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            gCHandle.Target = t;
            return b;
        }

        [SecuritySafeCritical]
        internal static WizPageCertificateAuto.WorkThread CertificateAutoWorkerRootGet(hj* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            return (WizPageCertificateAuto.WorkThread)gCHandle.Target;
        }

        /// <summary>
        /// Returns the same value as CertificateAutoWorkerRootGet; both read the handle's current
        /// target.
        /// </summary>
        [SecuritySafeCritical]
        internal static WizPageCertificateAuto.WorkThread CertificateAutoWorkerRootTarget(hj* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            return (WizPageCertificateAuto.WorkThread)gCHandle.Target;
        }

        /// <summary>
        /// Same activation sequence as the automatic certificate page: caq with 1, then cam's
        /// result.
        /// </summary>
        internal static int CertificateManualPageOnSetActive(CWizPageCertificateManual* b)
        {
            caq((CConfigWizPage*)b, 1);
            return cam((CConfigWizPage*)b);
        }

        /// <summary>
        /// Empty body: disposing this type does no work.
        /// </summary>
        internal static void DisposeStdHm(std.hm* b)
        {
        }

        internal static void DisposeStdHn(std.hn* b)
        {
        }

        internal static void DisposeStdHo(std.ho* b)
        {
        }

        /// <summary>
        /// Selects the combo item whose certificate matches Thumbprint. cpo searches the
        /// certificate list embedded at offset 116 and returns a negative index when nothing
        /// matches; in that case the selection is left alone and false is returned.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        internal static bool CertificateComboSelectByThumbprint(CCertificateComboBox* b, CBinaryBuffer* Thumbprint)
        {
            int certificateIndex = cpo((CCertificateList*)((long)b + 116L), Thumbprint);
            if (certificateIndex >= 0)
            {
                // Sends message 334 with the found index as wParam to the window handle stored at
                // offset 32, then reports success.
                SendMessageW(*(int*)((long)b + 32L), 334u, (uint)certificateIndex, 0);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Same factory pattern, with a 736-byte block constructed by cpx.
        /// </summary>
        internal static CObject* CreateCertificateManualPage()
        {
            CWizPageCertificateManual* page = (CWizPageCertificateManual*)@new(736u);
            CWizPageCertificateManual* result;
            try
            {
                if (page != null)
                {
                    result = cpx(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* CertificateManualPageGetRuntimeClass()
        {
            return cae();
        }

        internal static AFX_MSGMAP* CertificateManualPageGetMessageMap(CWizPageCertificateManual* b)
        {
            return cqf();
        }

        /// <summary>
        /// Passes 1 to caq only when esx returns false for both the string at offset 476 and the
        /// one at offset 732; otherwise it passes 0. Example: two fields that both fail esx give 1,
        /// and a single field that passes gives 0.
        /// </summary>
        internal static void CertificateManualPageUpdateButtons(CWizPageCertificateManual* b)
        {
            int buttonFlags = ((!esx((ATL.bw*)((long)b + 476L)) && !esx((ATL.bw*)((long)b + 732L))) ? 1 : 0);
            caq((CConfigWizPage*)b, buttonFlags);
        }

        /// <summary>
        /// Hands the container to esh as its base type; nothing else is freed here.
        /// </summary>
        internal static void ReleaseHtContainer(std.ht* b)
        {
            esh((std._Container_base12*)b);
        }

        /// <summary>
        /// Runs esi on the container base, then deletes the block pointed to by the first field and
        /// zeroes that field, so the object no longer points at freed memory.
        /// </summary>
        internal static void ReleaseHsContainer(std.hs* b)
        {
            esi((std._Container_base12*)b);
            delete((void*)*(int*)b);
            *(int*)b = 0;
        }

        /// <summary>
        /// Forwards the range [_First, _Last), the destination and the allocator to crf together
        /// with a default nonscalar-pointer tag and 0, and returns crf's result.
        /// </summary>
        internal static CCertificateEx* CertificateUninitializedCopy(CCertificateEx* _First, CCertificateEx* _Last, CCertificateEx* _Dest, std.hu* _Al)
        {
            std._Nonscalar_ptr_iterator_tag _Range_tag = default(std._Nonscalar_ptr_iterator_tag);
            return crf(_First, _Last, _Dest, _Al, 0, _Range_tag);
        }

        /// <summary>
        /// Same factory pattern, with a 236-byte block constructed by crk.
        /// </summary>
        internal static CObject* CreateConferenceMgrPage()
        {
            CWizPageConferenceMgr* page = (CWizPageConferenceMgr*)@new(236u);
            CWizPageConferenceMgr* result;
            try
            {
                if (page != null)
                {
                    result = crk(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* ConferenceMgrPageGetRuntimeClass()
        {
            return cae();
        }

        internal static AFX_MSGMAP* ConferenceMgrPageGetMessageMap(CWizPageConferenceMgr* b)
        {
            return crp();
        }

        /// <summary>
        /// Same factory pattern, with a 1532-byte block constructed by csa, the largest page here.
        /// </summary>
        internal static CObject* CreateDatabasePage()
        {
            CWizPageDatabase* page = (CWizPageDatabase*)@new(1532u);
            CWizPageDatabase* result;
            try
            {
                if (page != null)
                {
                    result = csa(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* DatabasePageGetRuntimeClass()
        {
            return cae();
        }

        internal static AFX_MSGMAP* DatabasePageGetMessageMap(CWizPageDatabase* b)
        {
            return csf();
        }

        /// <summary>
        /// Reads the target of the GCHandle stored in b's first 4 bytes as a string; a null target
        /// gives null, and a non-string target throws InvalidCastException.
        /// </summary>
        [SecuritySafeCritical]
        internal static string StringRootGet(cz* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            return (string)gCHandle.Target;
        }

        /// <summary>
        /// Same handle-slot pattern, typed for the database worker: Init, then Assign and Get or
        /// Target, then Free.
        /// </summary>
        [SecuritySafeCritical]
        [DebuggerStepThrough]
        internal static ic* DatabaseWorkerRootInit(ic* b)
        {
            IntPtr handle = (IntPtr)GCHandle.Alloc(null);
            *(int*)b = (int)handle;
            return b;
        }

        [SecurityCritical]
        [DebuggerStepThrough]
        internal static void DatabaseWorkerRootFree(ic* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            gCHandle.Free();
            *(int*)b = 0;
        }

        [DebuggerStepThrough]
        [SecurityCritical]
        internal static ic* DatabaseWorkerRootAssign(ic* b, WizPageDatabase.WorkThread t)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            gCHandle.Target = t;
            return b;
        }

        [SecuritySafeCritical]
        internal static WizPageDatabase.WorkThread DatabaseWorkerRootGet(ic* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            return (WizPageDatabase.WorkThread)gCHandle.Target;
        }

        [SecuritySafeCritical]
        internal static WizPageDatabase.WorkThread DatabaseWorkerRootTarget(ic* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            return (WizPageDatabase.WorkThread)gCHandle.Target;
        }

        /// <summary>
        /// Returns the same value as ThreadRootGet; both read the current target of the handle in
        /// b.
        /// </summary>
        [SecuritySafeCritical]
        internal static Thread ThreadRootTarget(hi* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            return (Thread)gCHandle.Target;
        }

        /// <summary>
        /// Same factory pattern, with a 232-byte block constructed by ctf.
        /// </summary>
        internal static CObject* CreateErrorPage()
        {
            CWizPageError* page = (CWizPageError*)@new(232u);
            CWizPageError* result;
            try
            {
                if (page != null)
                {
                    result = ctf(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* ErrorPageGetRuntimeClass()
        {
            return cae();
        }

        /// <summary>
        /// Same factory pattern, with a 364-byte block constructed by ctp.
        /// </summary>
        internal static CObject* CreateExternalPage()
        {
            CWizPageExternal* page = (CWizPageExternal*)@new(364u);
            CWizPageExternal* result;
            try
            {
                if (page != null)
                {
                    result = ctp(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* ExternalPageGetRuntimeClass()
        {
            return cae();
        }

        /// <summary>
        /// Same factory pattern, with a 236-byte block constructed by cub.
        /// </summary>
        internal static CObject* CreateFaxChannelPage()
        {
            CWizPageFaxChannel* page = (CWizPageFaxChannel*)@new(236u);
            CWizPageFaxChannel* result;
            try
            {
                if (page != null)
                {
                    result = cub(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* FaxChannelPageGetRuntimeClass()
        {
            return cae();
        }

        /// <summary>
        /// Same factory pattern, with a 232-byte block constructed by cuo.
        /// </summary>
        internal static CObject* CreateFaxFwdUpgrade0Page()
        {
            CWizPageFaxFwdUpgrade0* page = (CWizPageFaxFwdUpgrade0*)@new(232u);
            CWizPageFaxFwdUpgrade0* result;
            try
            {
                if (page != null)
                {
                    result = cuo(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* FaxFwdUpgrade0PageGetRuntimeClass()
        {
            return cae();
        }

        /// <summary>
        /// Writes nState unmasked into the state dword at offset 4 of the base cell.
        /// </summary>
        internal static void GridCellBaseSetState(CGridCellBase* b, uint nState)
        {
            *(int*)((long)b + 4L) = (int)nState;
        }

        /// <summary>
        /// Assigns the text through etk into the string object at offset 8. Each setter below
        /// writes one field at a fixed offset with no other step: data at 12, image at 16, format
        /// at 20, text color at 24, back color at 28, margin at 36 and grid at 44.
        /// </summary>
        internal static void GridCellSetText(CGridCell* b, char* szText)
        {
            etk((ATL.ct*)((long)b + 8L), szText);
        }

        internal static void GridCellSetImage(CGridCell* b, int nImage)
        {
            *(int*)((long)b + 16L) = nImage;
        }

        internal static void GridCellSetData(CGridCell* b, int lParam)
        {
            *(int*)((long)b + 12L) = lParam;
        }

        /// <summary>
        /// Stores the grid's address as a 4-byte int in the cell.
        /// </summary>
        internal static void GridCellSetGrid(CGridCell* b, CGridCtrl* pGrid)
        {
            *(int*)((long)b + 44L) = (int)pGrid;
        }

        internal static void GridCellSetFormat(CGridCell* b, uint nFormat)
        {
            *(int*)((long)b + 20L) = (int)nFormat;
        }

        internal static void GridCellSetTextClr(CGridCell* b, uint clr)
        {
            *(int*)((long)b + 24L) = (int)clr;
        }

        internal static void GridCellSetBackClr(CGridCell* b, uint clr)
        {
            *(int*)((long)b + 28L) = (int)clr;
        }

        internal static void GridCellSetMargin(CGridCell* b, uint nMargin)
        {
            *(int*)((long)b + 36L) = (int)nMargin;
        }

        /// <summary>
        /// Returns one of four default cells embedded in the grid 72 bytes apart, chosen by whether
        /// the row and column are fixed: neither gives offset 336, a fixed column only gives 408, a
        /// fixed row only gives 480, and both give 552. Any non-zero flag counts as fixed, so
        /// bFixedRow 2 with bFixedCol 0 returns offset 480.
        /// </summary>
        internal static CGridCellBase* GridGetDefaultCell(CGridCtrl* b, int bFixedRow, int bFixedCol)
        {
            if (bFixedRow == 0)
            {
                if (bFixedCol == 0)
                {
                    return (CGridCellBase*)((long)b + 336L);
                }

                return (CGridCellBase*)((long)b + 408L);
            }

            if (bFixedCol == 0)
            {
                return (CGridCellBase*)((long)b + 480L);
            }

            return (CGridCellBase*)((long)b + 552L);
        }

        /// <summary>
        /// The item is embedded at offset 12 of the display info, so this destroys the same string
        /// at offset 132 of that item that GridItemDestroy would.
        /// </summary>
        internal static void GridDispInfoDestroy(tagGV_DISPINFO* b)
        {
            _GV_ITEM* ptr = (_GV_ITEM*)((long)b + 12L);
            est((ATL.ct*)((long)ptr + 132L));
        }

        internal static void GridItemDestroy(_GV_ITEM* b)
        {
            est((ATL.ct*)((long)b + 132L));
        }

        /// <summary>
        /// Same factory pattern, with a 1348-byte block constructed by cvq.
        /// </summary>
        internal static CObject* CreateFaxFwdUpgrade1Page()
        {
            CWizPageFaxFwdUpgrade1* page = (CWizPageFaxFwdUpgrade1*)@new(1348u);
            CWizPageFaxFwdUpgrade1* result;
            try
            {
                if (page != null)
                {
                    result = cvq(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* FaxFwdUpgrade1PageGetRuntimeClass()
        {
            return cae();
        }

        /// <summary>
        /// Fills left, top, right and bottom at offsets 0, 4, 8 and 12 in argument order without
        /// normalizing, so RectInit(c, 10, 20, 5, 30) keeps right at 5, below left at 10.
        /// </summary>
        internal static CRect* RectInit(CRect* c, int l, int t, int r, int b)
        {
            *(int*)c = l;
            *(int*)((long)c + 4L) = t;
            *(int*)((long)c + 8L) = r;
            *(int*)((long)c + 12L) = b;
            return c;
        }

        /// <summary>
        /// Same factory pattern, with a 588-byte block constructed by cwg.
        /// </summary>
        internal static CObject* CreateFaxFwdUpgrade2Page()
        {
            CWizPageFaxFwdUpgrade2* page = (CWizPageFaxFwdUpgrade2*)@new(588u);
            CWizPageFaxFwdUpgrade2* result;
            try
            {
                if (page != null)
                {
                    result = cwg(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* FaxFwdUpgrade2PageGetRuntimeClass()
        {
            return cae();
        }

        internal static AFX_MSGMAP* FaxFwdUpgrade2PageGetMessageMap(CWizPageFaxFwdUpgrade2* b)
        {
            return cwl();
        }

        /// <summary>
        /// Same factory pattern, with a 1348-byte block constructed by cwy.
        /// </summary>
        internal static CObject* CreateFaxJobsUpgradePage()
        {
            CWizPageFaxJobsUpgrade* page = (CWizPageFaxJobsUpgrade*)@new(1348u);
            CWizPageFaxJobsUpgrade* result;
            try
            {
                if (page != null)
                {
                    result = cwy(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* FaxJobsUpgradePageGetRuntimeClass()
        {
            return cae();
        }

        /// <summary>
        /// Same factory pattern, with a 480-byte block constructed by cxo.
        /// </summary>
        internal static CObject* CreateFaxProgressPage()
        {
            CWizPageFaxProgress* page = (CWizPageFaxProgress*)@new(480u);
            CWizPageFaxProgress* result;
            try
            {
                if (page != null)
                {
                    result = cxo(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* FaxProgressPageGetRuntimeClass()
        {
            return cae();
        }

        internal static AFX_MSGMAP* FaxProgressPageGetMessageMap(CWizPageFaxProgress* b)
        {
            return cxt();
        }

        /// <summary>
        /// Same handle-slot pattern, typed for the fax progress worker: Init, then Assign and Get
        /// or Target, then Free.
        /// </summary>
        [SecuritySafeCritical]
        [DebuggerStepThrough]
        internal static ih* FaxProgressWorkerRootInit(ih* b)
        {
            IntPtr handle = (IntPtr)GCHandle.Alloc(null);
            *(int*)b = (int)handle;
            return b;
        }

        [DebuggerStepThrough]
        [SecurityCritical]
        internal static void FaxProgressWorkerRootFree(ih* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            gCHandle.Free();
            *(int*)b = 0;
        }

        [DebuggerStepThrough]
        [SecurityCritical]
        internal static ih* FaxProgressWorkerRootAssign(ih* b, FaxConfigProgress.WorkThread t)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            gCHandle.Target = t;
            return b;
        }

        [SecuritySafeCritical]
        internal static FaxConfigProgress.WorkThread FaxProgressWorkerRootGet(ih* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            return (FaxConfigProgress.WorkThread)gCHandle.Target;
        }

        [SecuritySafeCritical]
        internal static FaxConfigProgress.WorkThread FaxProgressWorkerRootTarget(ih* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            return (FaxConfigProgress.WorkThread)gCHandle.Target;
        }

        /// <summary>
        /// Same factory pattern, with a 344-byte block constructed by cyf.
        /// </summary>
        internal static CObject* CreateFaxSummaryPage()
        {
            CWizPageFaxSummary* page = (CWizPageFaxSummary*)@new(344u);
            CWizPageFaxSummary* result;
            try
            {
                if (page != null)
                {
                    result = cyf(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* FaxSummaryPageGetRuntimeClass()
        {
            return cae();
        }

        /// <summary>
        /// Reads the handle's target as ConfigFax; a null target gives null, and any other type
        /// throws InvalidCastException.
        /// </summary>
        [SecuritySafeCritical]
        internal static ConfigFax ConfigFaxRootGet(da* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            return (ConfigFax)gCHandle.Target;
        }

        /// <summary>
        /// Same factory pattern, with a 564-byte block constructed by cyu.
        /// </summary>
        internal static CObject* CreateFeatureFallbackListPage()
        {
            CWizPageFeatureFallbackList* page = (CWizPageFeatureFallbackList*)@new(564u);
            CWizPageFeatureFallbackList* result;
            try
            {
                if (page != null)
                {
                    result = cyu(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* FeatureFallbackListPageGetRuntimeClass()
        {
            return cae();
        }

        internal static AFX_MSGMAP* FeatureFallbackListPageGetMessageMap(CWizPageFeatureFallbackList* b)
        {
            return cza();
        }

        /// <summary>
        /// Same factory pattern, with a 368-byte block constructed by czl.
        /// </summary>
        internal static CObject* CreateFileDataPosPage()
        {
            CWizPageFileDataPos* page = (CWizPageFileDataPos*)@new(368u);
            CWizPageFileDataPos* result;
            try
            {
                if (page != null)
                {
                    result = czl(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }

        internal static CRuntimeClass* FileDataPosPageGetRuntimeClass()
        {
            return cae();
        }

        internal static AFX_MSGMAP* FileDataPosPageGetMessageMap(CWizPageFileDataPos* b)
        {
            return czq();
        }

        /// <summary>
        /// Same handle-slot pattern, typed for this page's worker: Init, then Assign and Get or
        /// Target, then Free.
        /// </summary>
        [SecuritySafeCritical]
        [DebuggerStepThrough]
        internal static il* FileDataPosWorkerRootInit(il* b)
        {
            IntPtr handle = (IntPtr)GCHandle.Alloc(null);
            *(int*)b = (int)handle;
            return b;
        }

        [DebuggerStepThrough]
        [SecurityCritical]
        internal static void FileDataPosWorkerRootFree(il* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            gCHandle.Free();
            *(int*)b = 0;
        }

        [SecurityCritical]
        [DebuggerStepThrough]
        internal static il* FileDataPosWorkerRootAssign(il* b, CWizPageFileDataPos.WorkThread t)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            gCHandle.Target = t;
            return b;
        }

        [SecuritySafeCritical]
        internal static CWizPageFileDataPos.WorkThread FileDataPosWorkerRootGet(il* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            return (CWizPageFileDataPos.WorkThread)gCHandle.Target;
        }

        [SecuritySafeCritical]
        internal static CWizPageFileDataPos.WorkThread FileDataPosWorkerRootTarget(il* b)
        {
            IntPtr intPtr = new IntPtr(*(int*)b);
            GCHandle gCHandle = (GCHandle)intPtr;
            return (CWizPageFileDataPos.WorkThread)gCHandle.Target;
        }

        /// <summary>
        /// Same factory pattern, with an 848-byte block constructed by dah.
        /// </summary>
        internal static CObject* CreateFileDataPosDirPage()
        {
            CWizPageFileDataPosDir* page = (CWizPageFileDataPosDir*)@new(848u);
            CWizPageFileDataPosDir* result;
            try
            {
                if (page != null)
                {
                    result = dah(page);
                }
                else
                {
                    result = null;
                }
            }
            catch
            {
                ___CxxCallUnwindDelDtor((delegate*<void*, void>)(&bwa), (void*)page);
                throw;
            }
            return (CObject*)result;
        }
    }
}
